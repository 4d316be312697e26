/*
 * Adds top-view tracking and drop handling to the base tree view. Selecting the page or pressing a
 * mouse button makes this view the static TopBaseView and stores its unit in _TopDBsU, which
 * IsTopView compares against. Drops are accepted only into writable units. A native
 * cross-reference list pointer can be cleared, which also resets the background colour and removes
 * all marks.
 */
using GDef;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using GSys;
using CyveRio;
using ValteTec;
using DBs;

namespace Apl
{
	// Declarations:
	public unsafe partial class GQDBsView : GQDBsBaseView, IDragDropDestination
	{
		//privates
		private static DBs.DBsU	_TopDBsU;
		/// <summary>
		/// Set to null in InitInst; CrossReferenceListEmpty and ClearCrossReferenceList both check
		/// for null first.
		/// </summary>
		private KStringStringMap*
								_EleNameBindCrossReferenceList;

		// Constructors:
		public unsafe GQDBsView(GSys.GXmlElement xml) : base(xml)
		{
			InitInst();
		}

		// Cleanup:
		private void CleanUp()
		{
			FreeResources();
		}

		// Static Publics:

		public static DBs.DBsU TopDBsU { get { return _TopDBsU; } }

		// Publics:

		public bool		IsTopView { get { return DBsUnit == TopDBsU; } }
		public bool	CrossRefListOk
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return _EleNameBindCrossReferenceList != null;
			}
		}

		// IDragDropDestination 

		public virtual bool	IsDragDropDestination { get { return true; } }

		public virtual unsafe bool DragDropDataValid(DragEventArgs ea, GSys.IDragDropSource dds)
		{
			if (dds == null)
				return false;
			GQDBsNameDataNode	ft = dds.FirstItemToDrop as GQDBsNameDataNode;
			if (ft == null)
				return false;

			DBsU	tUnit = GetUnit();
			// Bit 8 of KeyState is the Ctrl key, so a drop into the item's own unit needs Ctrl
			// held. For example, unit 3 onto unit 3 without Ctrl is refused. Any drop that passes
			// this check still needs a writable target unit.
			if ((ea.KeyState & 8) == 0 && ft.Unit == tUnit)
				return false;
			return !Module1.DBsUnitIsReadOnly(Module1.GetDataBaseTable(), tUnit);
		}

		public void DeSelectAll()
		{
			UnMarkAllNodes();
			UpdateView();
		}
		public override void OnPageDeselected()
		{
		}
		public override unsafe void OnPageSelected()
		{
			// SetTop runs first so the read-only check uses this view's unit.
			SetTop();
			if (! Module1.DBsUnitIsReadOnly(Module1.GetDataBaseTable(), _TopDBsU))
			{
				UpdateView();
			}

		}
		public void SelectFromShapeId(string s, int v)
		{
			// Calls from another thread are marshalled to the control's thread with Invoke, which
			// blocks until ExecSelectFromShapeId returns.
			if (InvokeRequired)
			{
				object[]	param = new object [2];
				param[0] = s;
				param[1] = v;
				Invoke(new SimpleStringIntDlg(ExecSelectFromShapeId), param);
			}
			else
				ExecSelectFromShapeId(s, v);
		}

		// Impl:
		protected override void OnKeyPress(KeyPressEventArgs ea)
		{
			if (!ea.Handled)
			{
				switch ((char) ea.KeyChar)
				{
					case (char) ActionId.AcIdCrossRefList:
						// The cross-reference action character opens the main search page.
						// Backspace is swallowed so it triggers nothing else, but base.OnKeyPress
						// still runs for every key.
						ea.Handled = true;
						Module1.GetMainWnd().MainDBsSearch.ShowSearchPage();
						break;
					case (char) ConstKC.KC_BackSpace:
						ea.Handled = true;
						break;
					default:
						ea.Handled = false;
						break;
				}
			}
			base.OnKeyPress(ea); // Windows will also get it
		}
		protected override void OnMouseDown(MouseEventArgs ea)
		{
			// SetTop runs before the base handler, which then records DBsTopPageId.
			SetTop();
			base.OnMouseDown(ea);
		}
		protected unsafe bool CrossReferenceListEmpty()
		{
			// Empty when no list is attached, or when an int at a fixed offset in the list is 0.
			return _EleNameBindCrossReferenceList == null || *((int *) _EleNameBindCrossReferenceList + 4) == 0;
		}
		protected unsafe void ClearCrossReferenceList()
		{
			if (_EleNameBindCrossReferenceList != null)
			{
				Module1.CrossReferenceListClear((ars *) ((byte *) _EleNameBindCrossReferenceList + 4));
				BackColor = System.Drawing.Color.White;
				DeSelectAll();
			}
		}

		// Misc
		private void SetTop()
		{
			this.MakeFocusPage();
			TopBaseView = this;
			SearchOnTop = false;
			_TopDBsU = TreeDataNode.Unit;
		}
		private void InitInst()
		{
			SearchOnTop = false;
			_EleNameBindCrossReferenceList = null;
		}

		// Misc
		protected override void Dispose(bool disposing)
		{
			// FreeResources runs on both paths, directly when finalizing and through CleanUp when
			// disposing, and base disposal follows either way.
			if (disposing)
                try
                {
					CleanUp();
				}
				finally
				{
					base.Dispose(true);
				}
			else
                try
                {
					FreeResources();
				}
				finally
				{
					base.Dispose(false);
				}
		}

	} // class GQDBsView End
}
