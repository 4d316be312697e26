/*
 * A relative line-to segment holding x and y offsets. AbsXY adds both to the previous segment's
 * absolute point, or to 0,0 when there is none. For example, a previous point of 5,5 and offsets
 * 2,-3 give 7,2.
 */
using System.Text;
using System.Drawing;

namespace Svg {
	public class SvgPathSegLinetoRel : SvgPathSegLineto {
		private float x;
		private float y;

		internal SvgPathSegLinetoRel(float x, float y) : base (SvgPathSegType.LineToRel) {
			this.x = x;
			this.y = y;
		}

		public override float X {
			get {
				return x;
			}
		}

		public override float Y {
			get {
				return y;
			}
		}

		public override PointF AbsXY {
			get {
				SvgPathSeg prevSeg = this.PreviousSeg;
				PointF pt = (prevSeg == null) ? new PointF(0f, 0f) : prevSeg.AbsXY;
				return new PointF(pt.X + X, pt.Y + Y);
			}
		}
		
		/// <summary>
		/// Writes the type letter, then x and y separated by a comma.
		/// </summary>
		public override string PathText {
			get {
				StringBuilder ret = new StringBuilder();
				ret.Append(PathSegTypeAsLetter);
				ret.Append(X);
				ret.Append(",");
				ret.Append(Y);
				return ret.ToString();
			}
		}
	}
}
