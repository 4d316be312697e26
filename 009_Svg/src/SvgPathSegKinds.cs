/*
 * Concrete path segment kinds. Each one stores the numbers read from path data and resolves them
 * into absolute points; relative kinds add PrevPosition, the end point of the segment linked as
 * PreviousSeg. Curves give their control points as absolute cubic control points (CubicX1Y1,
 * CubicX2Y2), so a quadratic is expressed as its equivalent cubic and a smooth cubic mirrors its
 * predecessor's second control point. The arc converts its endpoint form into the centre form that
 * a GDI+ arc needs. Every point getter walks the predecessor chain on each call, so PreviousSeg
 * must be set before any point is read, and PathText writes each segment back in path data syntax.
 */
using System;
using System.Drawing;
using System.Text;

namespace Svg
{
	public class SvgPathSegLinetoAbs : SvgPathSegLineto
	{
		private float _x, _y;

		internal SvgPathSegLinetoAbs(float x, float y) : base(SvgPathSegType.LineToAbs)
		{
			_x = x;
			_y = y;
		}

		public override float X { get { return _x; } }
		public override float Y { get { return _y; } }

		public override string PathText
		{
			// Writes the command letter followed by X and Y joined by a comma.
			get { return PathSegTypeAsLetter + SvgValue.Format(X) + "," + SvgValue.Format(Y); }
		}
	}

	/// <summary>
	/// Absolute "H" stores only X, and Y stays at the previous end point, so after an end point of
	/// (3,7) the command "H10" ends at (10,7).
	/// </summary>
	public class SvgPathSegLinetoHorizontalAbs : SvgPathSegLineto
	{
		private float _x;

		internal SvgPathSegLinetoHorizontalAbs(float x) : base(SvgPathSegType.LineToHorizontalAbs)
		{
			_x = x;
		}

		public override float X { get { return _x; } }

		public override PointF Position
		{
			get { return new PointF(X, PrevPosition.Y); }
		}

		public override string PathText
		{
			get { return PathSegTypeAsLetter + SvgValue.Format(X); }
		}
	}

	/// <summary>
	/// "C" and "c" share this class, and the type passed to the constructor picks the letter and
	/// decides whether Offset adds the previous end point.
	/// </summary>
	public class SvgPathSegCurvetoCubicAbs : SvgPathSegCurvetoCubic
	{
		private float _x, _y, _x1, _y1, _x2, _y2;

		/// <summary>
		/// This constructor is protected so the relative subclass can pass its own type. Its
		/// arguments take the end point first and the two control points after it, which is the
		/// reverse of their order in path text.
		/// </summary>
		protected SvgPathSegCurvetoCubicAbs(SvgPathSegType type, float x, float y, float x1, float y1, float x2, float y2) : base(type)
		{
			_x = x; _y = y; _x1 = x1; _y1 = y1; _x2 = x2; _y2 = y2;
		}

		internal SvgPathSegCurvetoCubicAbs(float x, float y, float x1, float y1, float x2, float y2)
			: this(SvgPathSegType.CurveToCubicAbs, x, y, x1, y1, x2, y2) { }

		public override float X { get { return _x; } }
		public override float Y { get { return _y; } }
		public float X1 { get { return _x1; } }
		public float Y1 { get { return _y1; } }
		public float X2 { get { return _x2; } }
		public float Y2 { get { return _y2; } }

		/// <summary>
		/// This is the first control point as an absolute point: for "c" after an end point of
		/// (10,10), x1,y1 = (2,3) gives (12,13).
		/// </summary>
		public override PointF CubicX1Y1
		{
			get { return Offset(X1, Y1); }
		}

		public override PointF CubicX2Y2
		{
			get { return Offset(X2, Y2); }
		}

		/// <summary>Control points of a relative segment count from the previous end point.</summary>
		protected PointF Offset(float x, float y)
		{
			// IsRelative comes from the letter of the segment's type, so this one method serves
			// both the absolute and the relative kind.
			if (!IsRelative)
				return new PointF(x, y);
			PointF p = PrevPosition;
			return new PointF(p.X + x, p.Y + y);
		}

		public override string PathText
		{
			get
			{
				// The control points come before the end point, in the same order CreateSeg read
				// them.
				return PathSegTypeAsLetter + SvgValue.Format(X1) + "," + SvgValue.Format(Y1) + " " +
					SvgValue.Format(X2) + "," + SvgValue.Format(Y2) + " " + SvgValue.Format(X) + "," + SvgValue.Format(Y);
			}
		}
	}

	/// <summary>
	/// This class adds only the type CurveToCubicRel, whose lower-case letter makes IsRelative
	/// true.
	/// </summary>
	public class SvgPathSegCurvetoCubicRel : SvgPathSegCurvetoCubicAbs
	{
		internal SvgPathSegCurvetoCubicRel(float x, float y, float x1, float y1, float x2, float y2)
			: base(SvgPathSegType.CurveToCubicRel, x, y, x1, y1, x2, y2) { }
	}

	/// <summary>
	/// "S": the first control point is the previous cubic's second control point mirrored through
	/// the current point, or the current point itself after any other segment.
	/// </summary>
	public class SvgPathSegCurvetoCubicSmoothAbs : SvgPathSegCurvetoCubic
	{
		/// <summary>
		/// Only the second control point is stored, because the first is derived from the previous
		/// segment.
		/// </summary>
		private float _x, _y, _x2, _y2;

		protected SvgPathSegCurvetoCubicSmoothAbs(SvgPathSegType type, float x, float y, float x2, float y2) : base(type)
		{
			_x = x; _y = y; _x2 = x2; _y2 = y2;
		}

		internal SvgPathSegCurvetoCubicSmoothAbs(float x, float y, float x2, float y2)
			: this(SvgPathSegType.CurveToCubicSmoothAbs, x, y, x2, y2) { }

		public override float X { get { return _x; } }
		public override float Y { get { return _y; } }
		public float X2 { get { return _x2; } }
		public float Y2 { get { return _y2; } }

		public override PointF CubicX1Y1
		{
			get
			{
				PointF p0 = PrevPosition;
				// If the previous segment is not an SvgPathSegCurvetoCubic, or there is none, the
				// first control point is the current point itself.
				SvgPathSegCurvetoCubic prev = PreviousSeg as SvgPathSegCurvetoCubic;
				if (prev == null)
					return p0;
				PointF c = prev.CubicX2Y2;
				// The control point is reflected through p0: a previous end of (10,10) and a
				// previous second control of (8,6) give (12,14).
				return new PointF(2 * p0.X - c.X, 2 * p0.Y - c.Y);
			}
		}

		public override PointF CubicX2Y2
		{
			get
			{
				// Relative "s" measures x2,y2 from the previous end point, the same origin its end
				// point uses.
				if (!IsRelative)
					return new PointF(X2, Y2);
				PointF p = PrevPosition;
				return new PointF(p.X + X2, p.Y + Y2);
			}
		}

		public override string PathText
		{
			get
			{
				return PathSegTypeAsLetter + SvgValue.Format(X2) + "," + SvgValue.Format(Y2) + " " +
					SvgValue.Format(X) + "," + SvgValue.Format(Y);
			}
		}
	}

	public class SvgPathSegCurvetoCubicSmoothRel : SvgPathSegCurvetoCubicSmoothAbs
	{
		internal SvgPathSegCurvetoCubicSmoothRel(float x, float y, float x2, float y2)
			: base(SvgPathSegType.CurveToCubicSmoothRel, x, y, x2, y2) { }
	}

	/// <summary>
	/// This class handles relative "q" only: both the control point and the end point are measured
	/// from the previous end point.
	/// </summary>
	public class SvgPathSegCurvetoQuadraticRel : SvgPathSegCurvetoQuadratic
	{
		private float _x, _y, _x1, _y1;

		internal SvgPathSegCurvetoQuadraticRel(float x, float y, float x1, float y1) : base(SvgPathSegType.CurveToQuadraticRel)
		{
			_x = x; _y = y; _x1 = x1; _y1 = y1;
		}

		public override float X { get { return _x; } }
		public override float Y { get { return _y; } }
		public float X1 { get { return _x1; } }
		public float Y1 { get { return _y1; } }

		public override PointF QuadraticX1Y1
		{
			get
			{
				PointF p = PrevPosition;
				return new PointF(p.X + X1, p.Y + Y1);
			}
		}

		public override PointF CubicX1Y1
		{
			get
			{
				PointF p0 = PrevPosition;
				PointF q = QuadraticX1Y1;
				// Degree elevation puts the first cubic control point two thirds of the way from
				// the start to the quadratic control point; a start of (0,0) and a control of
				// (3,6) give (2,4).
				return new PointF(p0.X + (q.X - p0.X) * 2 / 3, p0.Y + (q.Y - p0.Y) * 2 / 3);
			}
		}

		public override PointF CubicX2Y2
		{
			get
			{
				PointF p = Position;
				PointF q = QuadraticX1Y1;
				// The second cubic control point lies one third of the way from the quadratic
				// control point to the end; a control of (3,6) and an end of (9,0) give (5,4).
				return new PointF(q.X + (p.X - q.X) / 3, q.Y + (p.Y - q.Y) / 3);
			}
		}

		public override string PathText
		{
			get
			{
				return PathSegTypeAsLetter + SvgValue.Format(X1) + "," + SvgValue.Format(Y1) + " " +
					SvgValue.Format(X) + "," + SvgValue.Format(Y);
			}
		}
	}

	/// <summary>
	/// Elliptical arc ("A"/"a"): radii R1/R2, x-axis rotation Angle, the two flags and the end point.
	/// </summary>
	public class SvgPathSegArc : SvgPathSeg
	{
		private float _x, _y, _r1, _r2, _angle;
		private bool _largeArcFlag, _sweepFlag;

		/// <summary>
		/// The relative argument picks ArcRel ('a') instead of ArcAbs ('A'), and both use this
		/// class.
		/// </summary>
		internal SvgPathSegArc(bool relative, float x, float y, float r1, float r2, float angle, bool largeArcFlag, bool sweepFlag)
			: base(relative ? SvgPathSegType.ArcRel : SvgPathSegType.ArcAbs)
		{
			_x = x; _y = y; _r1 = r1; _r2 = r2; _angle = angle;
			_largeArcFlag = largeArcFlag;
			_sweepFlag = sweepFlag;
		}

		public override float X { get { return _x; } }
		public override float Y { get { return _y; } }
		public float R1 { get { return _r1; } }
		public float R2 { get { return _r2; } }
		public float Angle { get { return _angle; } }
		public bool LargeArcFlag { get { return _largeArcFlag; } }
		public bool SweepFlag { get { return _sweepFlag; } }

		/// <summary>
		/// Endpoint to centre conversion (SVG implementation notes F.6.5/F.6.6): corrected radii,
		/// the centre in the unrotated frame of the ellipse's own axes rotated back, and start angle
		/// and extent in degrees as GDI+ AddArc takes them (clockwise, angles of points on the ellipse).
		/// </summary>
		internal CalculatedArcValues GetCalculatedArcValues()
		{
			// p1 is where the arc starts (the previous end point) and p2 is its absolute end.
			PointF p1 = PrevPosition;
			PointF p2 = AbsXY;
			double phi = _angle * Math.PI / 180.0;
			double cosPhi = Math.Cos(phi), sinPhi = Math.Sin(phi);
			// Half the chord between the two points is turned by minus Angle into the frame of the
			// ellipse's own axes, giving x1' and y1'.
			double dx2 = (p1.X - p2.X) / 2.0, dy2 = (p1.Y - p2.Y) / 2.0;
			double x1p = cosPhi * dx2 + sinPhi * dy2;
			double y1p = -sinPhi * dx2 + cosPhi * dy2;

			double rx = Math.Abs(_r1), ry = Math.Abs(_r2);
			// Radii too small to reach both points are scaled up by sqrt(lambda). For example,
			// from (0,0) to (10,0) with radii 2,2, x1' is -5, so lambda is 6.25 and both radii
			// become 5.
			double lambda = (x1p * x1p) / (rx * rx) + (y1p * y1p) / (ry * ry);
			if (lambda > 1)
			{
				double s = Math.Sqrt(lambda);
				rx *= s;
				ry *= s;
			}

			double num = rx * rx * ry * ry - rx * rx * y1p * y1p - ry * ry * x1p * x1p;
			double den = rx * rx * y1p * y1p + ry * ry * x1p * x1p;
			// den is zero only when x1' and y1' are both zero, meaning start and end coincide, and
			// the centre offset is then 0. Math.Max stops rounding from producing the root of a
			// tiny negative number.
			double coef = den == 0 ? 0 : Math.Sqrt(Math.Max(0, num / den));
			// Equal flags put the centre on the other side of the chord.
			if (_largeArcFlag == _sweepFlag)
				coef = -coef;
			// This is the centre in the ellipse's frame; in the example num is 0, so the centre is
			// the chord's midpoint (5,0).
			double cxp = coef * (rx * y1p / ry);
			double cyp = coef * -(ry * x1p / rx);

			// The caller draws the arc axis-aligned around (Cx,Cy) and then rotates it by Angle
			// about that point, so the centre is the real one.
			double cx = cosPhi * cxp - sinPhi * cyp + (p1.X + p2.X) / 2.0;
			double cy = sinPhi * cxp + cosPhi * cyp + (p1.Y + p2.Y) / 2.0;

			// theta1 is the parametric start angle and dTheta the parametric sweep, both in
			// radians; in the example each is π.
			double theta1 = VectorAngle(1, 0, (x1p - cxp) / rx, (y1p - cyp) / ry);
			double dTheta = VectorAngle((x1p - cxp) / rx, (y1p - cyp) / ry, (-x1p - cxp) / rx, (-y1p - cyp) / ry);
			// The sweep flag sets the sign: without it the sweep must be negative, so the
			// example's π becomes -π; with it, a negative sweep gains a full turn.
			if (!_sweepFlag && dTheta > 0)
				dTheta -= 2 * Math.PI;
			else if (_sweepFlag && dTheta < 0)
				dTheta += 2 * Math.PI;

			// GDI+ takes the angle of the point on the ellipse, not the parametric angle.
			double start = GeoAngle(theta1, rx, ry);
			double end = GeoAngle(theta1 + dTheta, rx, ry);
			// Converting each end on its own can wrap the difference across ±180°, so the extent
			// is pushed back to the sign of dTheta. With the sweep flag set, the example's ends
			// come out at about 180° and 0°, and an extent of -180 becomes +180.
			double extent = end - start;
			if (dTheta > 0 && extent < 0) extent += 360;
			if (dTheta < 0 && extent > 0) extent -= 360;

			CalculatedArcValues cav = new CalculatedArcValues();
			// Only the corrected radii are returned; R1 and R2 keep their values as written, and
			// those are what PathText writes back.
			cav.CorrRx = (float)rx;
			cav.CorrRy = (float)ry;
			cav.Cx = (float)cx;
			cav.Cy = (float)cy;
			cav.AngleStart = (float)start;
			cav.AngleExtent = (float)extent;
			return cav;
		}

		/// <summary>
		/// Returns the polar angle in degrees of the point (rx·cos t, ry·sin t), which equals t
		/// only when rx and ry are equal.
		/// </summary>
		private static double GeoAngle(double t, double rx, double ry)
		{
			return Math.Atan2(ry * Math.Sin(t), rx * Math.Cos(t)) * 180.0 / Math.PI;
		}

		/// <summary>
		/// Returns the signed angle from u to v in radians, between -π and π, computed from the
		/// cross product and the dot product.
		/// </summary>
		private static double VectorAngle(double ux, double uy, double vx, double vy)
		{
			return Math.Atan2(ux * vy - uy * vx, ux * vx + uy * vy);
		}

		public override string PathText
		{
			get
			{
				// The flags are written as 1 or 0, the only characters Flag accepts when the text
				// is parsed again.
				return PathSegTypeAsLetter + SvgValue.Format(R1) + "," + SvgValue.Format(R2) + " " + SvgValue.Format(Angle) + " " +
					(LargeArcFlag ? "1" : "0") + "," + (SweepFlag ? "1" : "0") + " " + SvgValue.Format(X) + "," + SvgValue.Format(Y);
			}
		}
	}

	/// <summary>
	/// "Z": returns the current point to the start of the sub-path.
	/// </summary>
	public class SvgPathSegClosePath : SvgPathSeg
	{
		internal SvgPathSegClosePath() : base(SvgPathSegType.ClosePath) { }

		public override PointF Position
		{
			get
			{
				// Walks back to the nearest moveto, whose end point starts the current sub-path,
				// and falls back to the origin if there is none.
				for (SvgPathSeg s = PreviousSeg; s != null; s = s.PreviousSeg)
				{
					if (s is SvgPathSegMoveto)
						return s.AbsXY;
				}
				return new PointF(0f, 0f);
			}
		}

		public override string PathText
		{
			// Always the lower-case letter, since closepath takes no coordinates and both cases
			// mean the same.
			get { return "z"; }
		}
	}
}
