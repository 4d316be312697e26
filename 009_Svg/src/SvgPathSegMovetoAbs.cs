/*
 * An absolute move-to whose end point is exactly its stored x and y, whatever the earlier segments
 * are.
 */
using System.Drawing;

namespace Svg {
	public class SvgPathSegMovetoAbs : SvgPathSegMoveto {

		internal SvgPathSegMovetoAbs(float x, float y) : base (SvgPathSegType.MoveToAbs, x, y) {}

		public override PointF AbsXY {
			get {
				return new PointF(X, Y);
			}
		}
	}
}
