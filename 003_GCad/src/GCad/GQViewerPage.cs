/*
 * Dialog page that lists the descriptor objects of a GQViewBox's worker and hosts extra controls
 * in _dlgPanel. UpdatePge stores the view box and calls UpdateState, which rebuilds the dialog
 * object list and reloads the page. Every control added through AddControl, with all its children,
 * gets OnCtrlMouseDown, so a click anywhere in the panel makes this the focus page; Clear unhooks
 * and removes those controls. Close is the only menu action this page handles.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using GSys;

namespace GCad
{
	public partial class GQViewerPage : Apl.GQDialogPage
	{
		GQViewBox       _source;
		object                _dialog;

		IDialogPanel          _propPanel;
		IDialogPanel          _bndPanel;
		IDialogPanel          _isPanel;
		IDialogPanel          _cylPanel;

		Panel                   _dlgPanel;
        
		int                     _state;                         //current active dlg id.
		bool                    _disableModeSelection;          //disable mode selection while panel is active.

		public override ActionCode this[ActionId i]
		{
			get
			{
				ActionCode code = 0;

				switch(i)
				{
					case ActionId.AcIdClose:
						code = ActionCode.AcCodeEnb;
						break;
					case ActionId.AcIdLoad:
					case ActionId.AcIdSave:
						// Load and save acted on the 003 properties panel, which this page no longer has.
						code = ActionCode.AcCodeDsb;
						break;
					default:
						break;
				}

				return code;
			}
		}

		public override bool HandleMenuItemAction(GSysMenuItem mi, GMenuItemActionInfo ai)
		{
			bool result = true;

			switch(ai.ActionId)
			{
				case ActionId.AcIdClose:
					PerformClose();
					break;
				default:
					// Every action but Close is reported as not handled by this page.
					result = false;
					break;
			}
			
			return result;
		}

		/// <summary>
		/// Shows the descriptor objects of the view's current worker; a null view empties the page.
		/// </summary>
		public void UpdatePge(GQViewBox src, GVBWorker w)
		{
			_source = src;
			UpdateState(w);
		}

		public void UpdateState(GVBWorker w)
		{
			// The list is cleared first, so a null view box or a null worker leaves the page
			// empty; ReloadData and MustUpdate run in either case.
			ClearDialogObjects();
			if(_source != null && w != null)
			{
				// Descriptor indices run from 0 to GetDscCnt()-1; a count of 0 adds nothing.
				for(uint i = 0; i < w.GetDscCnt(); i++)
				{
					AddDialogObject(w.GetDscObj(i));
				}
			}
			ReloadData();
			MustUpdate();
		}

		public bool DisableModeSelection
		{
			get { return _disableModeSelection; }
		}

		public void AddControl(Control ctrl)
		{
			if(ctrl != null)
			{
				AddDelegates(ctrl);
				_dlgPanel.Controls.Add(ctrl);
			}
		}

		private void Clear(Control ctrl)
		{
			Control child = null;
			RemoveDelegates(ctrl);

			// Children are removed from the last index down, so a removal never shifts an index
			// still to be visited; each child is cleared recursively before it is removed.
			for(int k = ctrl.Controls.Count - 1;k >= 0; k--)
			{
				child = ctrl.Controls[k];
				Clear(child);
				ctrl.Controls.Remove(child);		
			}
		}

		public void Clear()
		{
			Clear(_dlgPanel);
			// Clear(_dlgPanel) also unhooks the panel itself, so the handler is hooked again to
			// keep clicks on the empty panel focusing the page.
			AddDelegates(_dlgPanel);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			HandleMouseDown();
			base.OnMouseDown (e);
		}

		void OnCtrlMouseDown(object sender, MouseEventArgs e)
		{
			HandleMouseDown();
		}

		void HandleMouseDown()
		{
			if(base.IsTheFocusPage == false)
				MakeFocusPage();
		}

		void AddDelegates(Control ctrl)
		{
			ctrl.MouseDown += new MouseEventHandler(OnCtrlMouseDown);

			for(int k = 0;k < ctrl.Controls.Count; k++)
			{
				AddDelegates(ctrl.Controls[k]);
			}
		}

		void RemoveDelegates(Control ctrl)
		{
			ctrl.MouseDown -= new MouseEventHandler(OnCtrlMouseDown);

			for(int k = 0;k < ctrl.Controls.Count; k++)
			{
				RemoveDelegates(ctrl.Controls[k]);
			}
		}

		void PerformClose()
		{
			// With a view box, the box closes the dialog; without one, the page only hides itself.
			if(_source != null)
			{
				_source.CloseDialog();
			}
			else
			{
				HidePage();
			}
		}

	}
}
