/*
 * A light gray, borderless panel 28 pixels high that lays out registered toolbar buttons and combo
 * boxes in one row from left to right. AddItem only stores a control. The control is positioned
 * and added to the panel's Controls on each paint, so a new item appears only after the next
 * repaint. Items of any other type are stored but never placed.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Collections;
using System.Windows.Forms;
using Svg.ToolBar;

namespace RalreRix.MyToolBar
{
	public class MyToolBar : System.Windows.Forms.Panel
	{
		private const int BDIS = 1; //Borderdistanz
		private ArrayList tbControls;
		private int wCount;
		public ToolTip toolTip;

		public MyToolBar()
		{
			this.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.BackColor = System.Drawing.Color.FromArgb(219, 216, 209);
			this.Height = 28;

			tbControls = new ArrayList();
			toolTip = new ToolTip();
		}


		//**************************************************************************
		//******** Hier werden die Controls in eine ArrayList aufgenommen **********
		//**************************************************************************

		public void AddItem(Control c)
		{
			tbControls.Add(c);
		}


		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// Reset on every paint so the layout always restarts at the left edge. For example, a
			// 23-wide button lands at 2 and leaves the cursor at 26. A combo box after it lands at
			// 30, and the cursor then advances by the combo's width plus 5.
			wCount = 2;


			foreach (object o in tbControls)
			{
				MyToolBarButton Button = o as MyToolBarButton;

				if (Button != null)
				{
					Button.Left = wCount;
					Button.Top = 2;
					this.Controls.Add(Button);
					wCount += Button.Width + 1;
				}

				MyToolBarComboBox Combo = o as MyToolBarComboBox;

				if (Combo != null)
				{
					Combo.Left = wCount + 4;
					Combo.Top = 3;
					this.Controls.Add(Combo);
					wCount += Combo.Width + 1 + 4;
				}

			}

		}
	}

}
