/*
 * An absolute vertical line-to segment. Its end point takes x from the previous segment's absolute
 * point, or 0 when there is none, and uses its own y unchanged.
 */
using System.Text;
using System.Drawing;

namespace Svg {
	public class SvgPathSegLinetoVerticalAbs : SvgPathSegLineto {
		private float y;

		internal SvgPathSegLinetoVerticalAbs(float y) : base (SvgPathSegType.LineToVerticalAbs) {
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
				PointF pt = (prevSeg == null) ? new PointF(0f, 0f) : prevSeg.AbsXY;
				return new PointF(pt.X, Y);
			}
		}
		
		/// <summary>
		/// Writes the type letter followed by y.
		/// </summary>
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
