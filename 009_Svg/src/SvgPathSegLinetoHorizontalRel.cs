/*
 * A relative horizontal line-to segment that stores only an x offset. Its absolute end point adds
 * that offset to the previous segment's absolute point and keeps that point's y.
 */
using System.Text;
using System.Drawing;

namespace Svg {
	public class SvgPathSegLinetoHorizontalRel : SvgPathSegLineto {
		private float x;

		internal SvgPathSegLinetoHorizontalRel(float x) : base (SvgPathSegType.LineToHorizontalRel) {
			this.x = x;
		}

		public override float X {
			get {
				return x;
			}
		}

		public override PointF AbsXY {
			get {
				SvgPathSeg prevSeg = this.PreviousSeg;
				// With no previous segment the start is 0,0; otherwise the lookup walks back
				// through earlier segments' AbsXY.
				PointF pt = (prevSeg == null) ? new PointF(0f, 0f) : prevSeg.AbsXY;
				return new PointF(pt.X + X, pt.Y);
			}
		}
		
		public override string PathText {
			get {
				StringBuilder ret = new StringBuilder();
				ret.Append(PathSegTypeAsLetter);
				ret.Append(X);
				return ret.ToString();
			}
		}
	}
}
