/*
 * An absolute quadratic Bézier segment with end point (X, Y) and control point (X1, Y1). It can be
 * drawn as a cubic through degree elevation, which places each cubic control point two thirds of
 * the way from an end point toward the quadratic control point.
 */
using System.Text;
using System.Drawing;

namespace Svg
{
	public class SvgPathSegCurvetoQuadraticAbs : SvgPathSegCurvetoQuadratic
	{
		private float _x, _y;
		private float _x1, _y1;

		protected SvgPathSegCurvetoQuadraticAbs(SvgPathSegType type, float x, float y, float x1, float y1)
			: base(type)
		{
			_x = x;
			_y = y;
			_x1 = x1;
			_y1 = y1;
		}
		internal SvgPathSegCurvetoQuadraticAbs(float x, float y, float x1, float y1)
			: this(SvgPathSegType.CurveToQuadraticAbs, x, y, x1, y1)
		{
		}

		public override float X
		{
			get { return _x; }
		}

		public override float Y
		{
			get { return _y; }
		}

		public float X1
		{
			get { return _x1; }
		}

		public float Y1
		{
			get { return _y1; }
		}

		public override PointF QuadraticX1Y1
		{
			get { return new PointF(X1, Y1); }
		}

		public override PointF CubicX1Y1
		{
			get
			{
				PointF cur = PrevPosition;
				// Works from the start point PrevPosition. For example, start (0,0) and control
				// (3,6) give (2,4).
				float x1 = cur.X + (X1 - cur.X) * 2 / 3;
				float y1 = cur.Y + (Y1 - cur.Y) * 2 / 3;
				return new PointF(x1, y1);
			}
		}

		public override PointF CubicX2Y2
		{
			get
			{
				// Equivalent to end + 2/3·(control − end). For example, control (3,6) and end
				// (9,0) give (5,4).
				float x2 = X1 + (X - X1) / 3;
				float y2 = Y1 + (Y - Y1) / 3;
				return new PointF(x2, y2);
			}
		}

		public override string PathText
		{
			get
			{
				// Writes the segment letter, then the control point, then the end point, separated
				// by commas; for example, control (3,6) and end (9,0) give "3,6,9,0" after the
				// letter.
				StringBuilder sb = new StringBuilder();
				sb.Append(PathSegTypeAsLetter);
				sb.Append(X1);
				sb.Append(",");
				sb.Append(Y1);
				sb.Append(",");
				sb.Append(X);
				sb.Append(",");
				sb.Append(Y);
				return sb.ToString();
			}
		}
	}
}
