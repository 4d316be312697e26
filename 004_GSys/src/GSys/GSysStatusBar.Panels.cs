using System.Drawing;
using System.Windows.Forms;

namespace GSys
{
	public partial class GSysStatusBar
	{
		/// <summary>
		/// Eight panels; panel 7 is the Continue panel a paused caller waits on, panel 8 shows the
		/// line and column. Nothing is paused at first.
		/// </summary>
		private void InitInst()
		{
			ShowPanels = true;
			_Panels = new System.Collections.ArrayList();
			_ShowPanel = new bool[8];
			for (int i = 0; i < 8; i++)
			{
				StatusBarPanel p = new StatusBarPanel();
				p.Style = StatusBarPanelStyle.OwnerDraw;
				p.AutoSize = (i == 0) ? StatusBarPanelAutoSize.Spring : StatusBarPanelAutoSize.None;
				_Panels.Add(p);
				Panels.Add(p);
			}
			_ShowPanel[6] = true;
			_Pause = new System.Threading.ManualResetEvent(true);
			_Pan7Text = "Continue";
			_Pan7CharW = 7.5f;
			SetContinue();
			UpdP8();
		}

		/// <summary>
		/// Panel 8 shows the current line and column.
		/// </summary>
		private void UpdP8()
		{
			this[8].Text = "Ln " + _Line + ", Col " + _Column;
		}

		/// <summary>
		/// Panel 7 goes back to its quiet look once the waiting caller may go on.
		/// </summary>
		private void SetContinue()
		{
			this[7].Text = "";
			this[7].Width = 10;
			_BackBrush = SystemBrushes.Control;
			_FrontBrush = SystemBrushes.ControlText;
			this.Refresh();
		}
	}
}
