using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Svg
{
	/// <summary>
	/// Adding elements through a hook that subclasses override, and the selection frame whose
	/// handle rectangles FindEdgeNodes and Transform read.
	/// </summary>
	public partial class BaseShapeArray
	{
		private static readonly Pen framePen = new Pen(Color.Blue, 0);
		private const float handleSize = 6;

		public void Add(ISvgElement elt)
		{
			base.Add(CreateBaseShape(elt));
		}

		/// <summary>
		/// Override to wrap elements in a BaseShape subclass.
		/// </summary>
		protected virtual BaseShape CreateBaseShape(ISvgElement elt)
		{
			return new BaseShape(elt);
		}

		/// <summary>
		/// Draws one frame around the bounds of all selected shapes, with a handle at each corner,
		/// and keeps the frame and the handles for hit testing. The regions go through the given
		/// zoom matrix; the Graphics holds only the panel offset, so all is in panel pixels.
		/// </summary>
		public void DrawSelectionFrame(Graphics g, Matrix m)
		{
			RectangleF bounds = RectangleF.Empty;
			foreach (BaseShape b in ALSelected)
			{
				if (b.SVG == null || b.SVG.Region == null)
					continue;
				using (Region r = b.SVG.Region.Clone())
				{
					if (m != null)
						r.Transform(m);
					RectangleF rb = r.GetBounds(g);
					bounds = bounds.IsEmpty ? rb : RectangleF.Union(bounds, rb);
				}
			}
			if (bounds.IsEmpty)
			{
				rSelected = rNW = rNE = rSE = rSW = RectangleF.Empty;
				return;
			}
			bounds.Inflate(2, 2);
			rSelected = bounds;
			float h = handleSize / 2;
			rNW = new RectangleF(bounds.Left - h, bounds.Top - h, handleSize, handleSize);
			rNE = new RectangleF(bounds.Right - h, bounds.Top - h, handleSize, handleSize);
			rSE = new RectangleF(bounds.Right - h, bounds.Bottom - h, handleSize, handleSize);
			rSW = new RectangleF(bounds.Left - h, bounds.Bottom - h, handleSize, handleSize);

			g.DrawRectangle(framePen, bounds.X, bounds.Y, bounds.Width, bounds.Height);
			foreach (RectangleF r in new RectangleF[] { rNW, rNE, rSE, rSW })
			{
				g.FillRectangle(Brushes.White, r);
				g.FillRectangle(Brushes.Blue, r.X + 1, r.Y + 1, r.Width - 2, r.Height - 2);
			}
		}
	}
}
