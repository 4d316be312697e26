/*
 * A relative vertical line-to segment that stores a y offset. Its end point keeps the previous
 * segment's absolute x and adds the offset to its y; for example, a previous point of 4,10 and y
 * -3 give 4,7.
 */
using System.Text;
using System.Drawing;

namespace Svg {
	public class SvgPathSegLinetoVerticalRel : SvgPathSegLineto {
		private float y;

		internal SvgPathSegLinetoVerticalRel(float y) : base (SvgPathSegType.LineToVerticalRel) {
			this.y = y;
		}

		public float Y {
			get {
				return y;
			}
		}

		public override PointF AbsXY {
			get {
				SvgPathSeg prevSeg = this.PreviousSeg;
				// With no previous segment the start is taken as 0,0.
				PointF pt = (prevSeg == null) ? new PointF(0f, 0f) : prevSeg.AbsXY;
				return new PointF(pt.X, pt.Y + Y);
			}
		}
		
		public override string PathText {
			get {
				StringBuilder ret = new StringBuilder();
				ret.Append(PathSegTypeAsLetter);
				ret.Append(Y);
				return ret.ToString();
			}
		}
	}
}
