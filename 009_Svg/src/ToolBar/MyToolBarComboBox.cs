/*
 * Combo box type that MyToolBar places with extra spacing; its paint overrides are empty.
 */
using System.Windows.Forms;

namespace Svg.ToolBar
{
	public class MyToolBarComboBox : ComboBox
	{
		public MyToolBarComboBox()
		{
		}
		
		protected override void OnPaint(PaintEventArgs e) {
		}

		protected override void OnPaintBackground(PaintEventArgs pevent) {
  		}
	}
}
