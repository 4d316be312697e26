/*
 * A relative move-to whose end point is its x,y offset added to the previous segment's absolute
 * point, or to 0,0 when there is no previous segment.
 */
using System.Drawing;

namespace Svg {
	public class SvgPathSegMovetoRel : SvgPathSegMoveto {

		internal SvgPathSegMovetoRel(float x, float y) : base (SvgPathSegType.MoveToRel, x, y) {}
		
		public override PointF AbsXY {
			get {
				SvgPathSeg prevSeg = this.PreviousSeg;
				PointF pt = (prevSeg == null) ? new PointF(0f, 0f) : prevSeg.AbsXY;
				return new PointF(pt.X + X, pt.Y + Y);
			}
		}
	}
}
