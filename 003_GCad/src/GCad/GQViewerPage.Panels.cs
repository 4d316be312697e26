/*
 * Switches the viewer page between its dialog panels by the integer _state: 1, 2, 4 and 5 select
 * the four IDialogPanel fields and 99 the plain control panel. UpdateVisible shows only the panel
 * that matches _state, and SelectDialog clears the panel and shows the page before it initialises
 * the chosen panel from _source.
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
	// Built out (b): these members need the 003-only dialog panels and DlgID, and nothing calls them.
	public partial class GQViewerPage
	{
		public void UpdateState(DlgID id)
		{
			if(_source != null)
			{
				switch(_state)
				{
					case 1:
						_propPanel.Init(_source);
						break;
					case 2:
						_bndPanel.Init(_source);
						break;
					case 4:
						_isPanel.Init(_source);
						break;
					case 5:
						_cylPanel.Init(_source);
						break;
					// State 99 passes on to UpdatePage only for the intersection dialog id; any
					// other id leaves the page as it is.
					case 99:
						if(id == DlgID.DlgInterSec)
							UpdatePage(_source, id);
						break;
					default:
						break;

				}
			}
		}

		void PerformLoad()
		{
			OcViewPropPanel panel = _propPanel as OcViewPropPanel;
			panel.Load();
		}

		void PerformSave()
		{
			OcViewPropPanel panel = _propPanel as OcViewPropPanel;
			panel.Save();
		}

		void UpdateVisible()
		{
			_dlgPanel.Visible = (_state == 99);
			_propPanel.SetVisible(_state == 1);
			_bndPanel.SetVisible(_state == 2);
			_isPanel.SetVisible(_state == 4);
			_cylPanel.SetVisible(_state == 5);
		}

		void SelectDialog(IDialogPanel panel, string title)
		{
			Clear();
			UpdateVisible();
			P10Text = title;
			ShowPage();
			panel.Init(_source);
			MakeTopPage();
		}

	}
}
