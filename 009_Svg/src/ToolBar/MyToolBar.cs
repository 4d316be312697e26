/*
 * Holds toolbar items in the order they are added and lays them out only when the panel paints.
 * Buttons and combo boxes are placed left to right from x = 2 and added to the panel's child
 * controls. Any other control is stored but never positioned or shown.
 */
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace Svg.ToolBar
{
	public class MyToolBar : Panel
	{
		private const int BDIS=1;							// Button distance
		private int wCount=0;										// counter for control position
		private ArrayList tbControls;						// Arraylist to store toolbar controls in
		public ToolTip toolTip;									// The toolbars tooltip
		
		public MyToolBar()
		{
			BorderStyle = BorderStyle.None;
			BackColor=Color.FromArgb(219,216,209);
			Height=28;
			tbControls = new ArrayList();
			toolTip = new ToolTip();
		}

		#region Methods
		public void AddItem(Control c)
		{
			tbControls.Add(c);
		}
		#endregion
		#region Events
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			wCount = 2;
			foreach (object o in tbControls) {
				MyToolBarButton b = o as MyToolBarButton;
				if (b != null) {
					b.Left = wCount;
					b.Top = 2;
					Controls.Add(b);
					wCount += b.Width + BDIS;
				}
				MyToolBarComboBox comboBox = o as MyToolBarComboBox;
				if (comboBox != null) {
					// A combo box gets four extra gaps in front of it. After a 24-wide button at x
					// = 2, wCount is 2 + 24 + 1 = 27, so the box is placed at x = 31.
					comboBox.Left = wCount + BDIS * 4;
					comboBox.Top = 2 + BDIS;
					Controls.Add(comboBox);
					wCount += comboBox.Width + BDIS + BDIS * 4;
				}
			}
		}
		#endregion
	}
}
