/*
 * A design-time parent designer draws a dashed rectangle around the control's client area so the
 * container stays visible on the design surface.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace CyveRio.DsgControls
{
	public class LineContainerDesigner : ParentControlDesigner
	{
		private DesignerVerbCollection verbs;
		private IComponent comp;
		
		public LineContainerDesigner()
		{
		}
		
		protected override void OnPaintAdornments(PaintEventArgs pe)
		{
			DrawBorder(pe.Graphics);
			base.OnPaintAdornments(pe);
		}
		
		private void DrawBorder(Graphics graphics)
		{
			Control c = this.Control;
			Rectangle rect = c.ClientRectangle;
			
			Color lineColor;
			// Dark backgrounds get a lighter line and light ones a darker line, so the border
			// contrasts either way.
			if (c.BackColor.GetBrightness() < 0.5)
				lineColor = ControlPaint.Light(c.BackColor);
			else
				lineColor = ControlPaint.Dark(c.BackColor);
			
			Pen p = new Pen(lineColor);
			// The dash pattern is 3 units drawn and 1 unit skipped.
			p.DashPattern = new float[]{3,1};
			
			// DrawRectangle covers Width+1 by Height+1 pixels, so shrinking by one keeps the right
			// and bottom edges inside the client area.
			rect.Width -= 1;
			rect.Height -= 1;
			
			graphics.DrawRectangle(p, rect);
			
			p.Dispose();
		}
	}
}
