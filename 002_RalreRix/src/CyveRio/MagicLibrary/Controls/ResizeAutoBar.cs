/*
 * Paints a thin edge on the resize bar, on the side its Dock style selects, using shades of
 * BackColor; the constructor leaves everything else to ResizeBar.
 */
using CyveRio.Common;

namespace CyveRio.MagicLibrary.Controls
{
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;

	[ToolboxItem(false)]
	public class ResizeAutoBar : ResizeBar
	{
		public ResizeAutoBar(Direction direction, IResizeSource resizeSource) : base(direction, resizeSource)
		{
		
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Color c = this.BackColor;
			// Right and Bottom get two dark lines on the last two pixel columns or rows, Left and
			// Top get one light line at offset 1, and other Dock values draw nothing.
			switch (this.Dock)
			{
				case DockStyle.Right:
					using(Pen pen = new Pen(ControlPaint.Dark(c)))
					{
						using (Pen penl = new Pen(ControlPaint.DarkDark(c)))
						{
							// With Width 6 the Dark line lands at x=4 and the darker DarkDark line
							// at x=5, the outermost column.
							e.Graphics.DrawLine(pen, this.Width-2, 0, this.Width-2, this.Height);
							e.Graphics.DrawLine(penl, this.Width-1, 0, this.Width-1, this.Height);
						}
					}
					break;
				case DockStyle.Left:
					using(Pen pen = new Pen(ControlPaint.LightLight(c)))
					{
						e.Graphics.DrawLine(pen, 1, 0, 1, this.Height);
					}
					break;
				case DockStyle.Bottom:
					using(Pen pen = new Pen(ControlPaint.Dark(c)))
					{
						using (Pen penl = new Pen(ControlPaint.DarkDark(c)))
						{
							e.Graphics.DrawLine(pen, 0, this.Height-2, this.Width, this.Height-2);
							e.Graphics.DrawLine(penl, 0, this.Height-1, this.Width, this.Height-1);
						}
					}
					break;
				case DockStyle.Top:
					using(Pen pen = new Pen(ControlPaint.LightLight(c)))
					{
						e.Graphics.DrawLine(pen, 0, 1, this.Width, 1);
					}
					break;
			}
		}
	}
}
