/*
 * Path segments for vertical line-tos and smooth quadratic curve-tos, absolute and relative. Each
 * relative class reuses the absolute one's stored numbers and overrides only Position, while the
 * smooth quadratic derives its control point from the segment before it and turns itself into
 * cubic control points.
 */
using System.Drawing;

namespace Svg
{
	public class SvgPathSegLinetoVerticalAbs : SvgPathSegLineto {

		private float _y;

		protected SvgPathSegLinetoVerticalAbs(SvgPathSegType type, float y): base(type) {
			_y = y;
		}
		
		internal SvgPathSegLinetoVerticalAbs(float y): this(SvgPathSegType.LineToVerticalAbs, y) { }

		public override float X {
			get { return 0f; }
		}

		public override float Y {
			get { return _y; }
		}

		/// <summary>
		/// Keeps the previous point's x and takes the stored y; from (10,20) with y 5 this gives
		/// (10,5), and the relative class below gives (10,25).
		/// </summary>
		public override PointF Position {
			get {
				return new PointF(PrevPosition.X, this.Y);
			}
		}

		public override string PathText {
			get {
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				sb.Append(PathSegTypeAsLetter);
				sb.Append(this.Y);
				return sb.ToString();
			}
		}
	}

	public class SvgPathSegLinetoVerticalRel : SvgPathSegLinetoVerticalAbs {
		internal SvgPathSegLinetoVerticalRel(float y): base(SvgPathSegType.LineToVerticalRel, y) { }

		public override PointF Position {
			get {
				PointF point = this.PrevPosition;
				return new PointF(point.X, point.Y + this.Y);
			}
		}
	}

	public abstract class SvgPathSegCurvetoQuadratic : SvgPathSegCurveto {
		public abstract PointF QuadraticX1Y1 {
			get;
		}

		protected SvgPathSegCurvetoQuadratic(SvgPathSegType type): base(type) { }

	}


	public class SvgPathSegCurvetoQuadraticSmoothAbs : SvgPathSegCurvetoQuadratic {

		private float _x;
		private float _y;

		protected SvgPathSegCurvetoQuadraticSmoothAbs(SvgPathSegType type, float x, float y): base(type) {
			_x = x;
			_y = y;
		}
		
		internal SvgPathSegCurvetoQuadraticSmoothAbs(float x, float y): this(SvgPathSegType.CurveToQuadraticSmoothAbs, x, y) { }

		public override float X {
			get { return _x; }
		}

		public override float Y {
			get { return _y; }
		}

		/// <summary>
		/// Reflects the previous quadratic's control point through that segment's end point; with
		/// end (10,10) and control (5,0) this gives (15,20). After any other segment the control
		/// point is the previous end, and with no previous segment it is the origin. Chains of
		/// smooth quadratics recurse back through every earlier one.
		/// </summary>
		public override PointF QuadraticX1Y1 {
			get {
				SvgPathSeg prev = this.PreviousSeg;
				if (prev==null)
					return new PointF(0, 0);
				SvgPathSegCurvetoQuadratic curveto = prev as SvgPathSegCurvetoQuadratic;
				if (curveto==null)
					return prev.Position;
				PointF prevPt = curveto.Position;
				PointF prevQuad = curveto.QuadraticX1Y1;
				return new PointF(2 * prevPt.X - prevQuad.X, 2 * prevPt.Y - prevQuad.Y);
			}
		}

		public override PointF CubicX1Y1 {
			get {
				PointF p0 = this.PrevPosition;
				PointF p1 = this.QuadraticX1Y1;
				// Raises the quadratic to a cubic: the first cubic control lies two thirds of the
				// way from the start to the quadratic control; with start (0,0), control (3,6) and
				// end (6,0) this gives (2,4), and CubicX2Y2 gives (4,4).
				float x1 = p0.X + (p1.X - p0.X) * 2 / 3;
				float y1 = p0.Y + (p1.Y - p0.Y) * 2 / 3;
				return new PointF(x1, y1);
			}
		}

		public override PointF CubicX2Y2 {
			get {
				PointF p0 = this.Position;
				PointF p1 = this.QuadraticX1Y1;
				float x1 = p1.X + (p0.X - p1.X) / 3;
				float y1 = p1.Y + (p0.Y - p1.Y) / 3;
				return new PointF(x1, y1);
			}
		}

		public override string PathText {
			get {
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				sb.Append(PathSegTypeAsLetter);
				sb.Append(this.X);
				sb.Append(",");
				sb.Append(this.Y);
				return sb.ToString();
			}
		}
	}
	
	public class SvgPathSegCurvetoQuadraticSmoothRel : SvgPathSegCurvetoQuadraticSmoothAbs {

		internal SvgPathSegCurvetoQuadraticSmoothRel(float x, float y): base(SvgPathSegType.CurveToQuadraticSmoothRel, x, y) { }

		public override PointF Position {
			get {
				return this.RelPosition;
			}
		}
	}
}
