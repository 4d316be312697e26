using System;
using System.Drawing;
using System.Windows.Forms;

namespace Svg
{
	internal partial class DesignPanel
	{
		/// <summary>
		/// Starts what OnMouseMove carries on and OnMouseUp finishes: a zoom rectangle, dragging
		/// the view (middle button), a new shape in insert mode, or a transform of the selection.
		/// A press on a corner handle sizes (the handle chose the kind), on a selected shape
		/// moves it (the right button rotates), on another shape selects it (with Ctrl in
		/// addition) and moves it; elsewhere the selection is cleared.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
			double sc = _scale;
			RectangleF r = GetBounds();
			Point c = new Point(
				Util.Range(e.X, (int) r.X, (int) (r.X + r.Width - 1)),
				Util.Range(e.Y, (int) r.Y, (int) (r.Y + r.Height - 1)));
			PointF p = new Point(
				(int) ((c.X - r.X) / sc),
				(int) ((c.Y - r.Y) / sc));
			PointF pg = SetToGrid(p);
			Point rp = new Point((int) (c.X - r.X), (int) (c.Y - r.Y));
			_start = new Point(e.X, e.Y);
			if ( _zoomrect )
			{
				_blocking = true;
				_rect = ToRect(_start, _start);
				ControlPaint.DrawReversibleFrame(_rect, SystemColors.Control, FrameStyle.Dashed);
			}
			else if ( _insert )
			{
				if ( e.Button == MouseButtons.Left )
				{
					newShape = new NewShape(pg, newElementTyp);
					newShape.MoveNew(pg);
				}
			}
			else if ( e.Button == MouseButtons.Middle )
			{
				_dragging = true;
			}
			else
			{
				BaseShapeArray shapes = _svgObject.BaseShapes;
				PointF tp = e.Button == MouseButtons.Right ? p : pg;
				if ( shapes.FindEdgeNodes(rp) != Svg.Cursors.SCursors.Default )
				{
					transformer = shapes;
					transformer.StartTransform(tp);
				}
				else if ( shapes.FindSelected(new Point((int) p.X, (int) p.Y)) != Svg.Cursors.SCursors.Default )
				{
					transformer = shapes;
					transformer.StartTransform(tp);
				}
				else
				{
					BaseShape bs = shapes.FindSelectable(p, pointDistance);
					if ( (Control.ModifierKeys & Keys.Control) == 0 )
					{
						shapes.DeselectAll();
					}
					if ( bs != null )
					{
						bs.IsSelected = true;
						transformer = shapes;
						shapes.StartTransform(tp, TransTyp.Move);
					}
					else
					{
						SetSelectedObject(null);
					}
				}
				Invalidate();
			}
			base.OnMouseDown(e);
		}
	}
}
