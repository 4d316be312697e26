/*
 * Abstract base for move-to segments, storing x and y as given and leaving the rule for the
 * absolute end point to its subclasses. A move has no direction, so both start and end angles are
 * 0. PathText writes the type letter, then x and y separated by a comma.
 */
using System.Text;
using System.Drawing;

namespace Svg {
	public abstract class SvgPathSegMoveto : SvgPathSeg {
		protected float x;
		protected float y;

		protected SvgPathSegMoveto(SvgPathSegType type, float x, float y) : base (type) {
			this.x = x;
			this.y = y;
		}
		
		public abstract override PointF AbsXY {
			get;
		}

		public override float StartAngle {
			get {
				return 0f;
			}
		}

		public override float EndAngle {
			get {
				return 0f;
			}
		}
		
		public override string PathText {
			get {
				StringBuilder ret = new StringBuilder();
				ret.Append(PathSegTypeAsLetter);
				ret.Append(x);
				ret.Append(",");
				ret.Append(y);
				return ret.ToString();
			}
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
	}
}
