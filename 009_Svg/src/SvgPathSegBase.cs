using System;
using System.Drawing;

namespace Svg
{
	/// <summary>
	/// The kinds of SVG path segments, one per path command letter.
	/// </summary>
	public enum SvgPathSegType
	{
		Unknown = 0,
		ClosePath = 1,
		MoveToAbs = 2,
		MoveToRel = 3,
		LineToAbs = 4,
		LineToRel = 5,
		CurveToCubicAbs = 6,
		CurveToCubicRel = 7,
		CurveToQuadraticAbs = 8,
		CurveToQuadraticRel = 9,
		ArcAbs = 10,
		ArcRel = 11,
		LineToHorizontalAbs = 12,
		LineToHorizontalRel = 13,
		LineToVerticalAbs = 14,
		LineToVerticalRel = 15,
		CurveToCubicSmoothAbs = 16,
		CurveToCubicSmoothRel = 17,
		CurveToQuadraticSmoothAbs = 18,
		CurveToQuadraticSmoothRel = 19
	}

	/// <summary>
	/// Base of all path segments. AbsXY is the absolute end point; Position defaults to X,Y for
	/// absolute kinds and to the previous end point plus X,Y for relative kinds (lower-case letters).
	/// </summary>
	public abstract class SvgPathSeg
	{
		private const string Letters = "?zMmLlCcQqAaHhVvSsTt";

		private SvgPathSegType _type;
		private SvgPathSeg _prev;

		protected SvgPathSeg(SvgPathSegType type)
		{
			_type = type;
		}

		public string PathSegTypeAsLetter
		{
			get { return Letters[(int)_type].ToString(); }
		}

		internal bool IsRelative
		{
			get { return char.IsLower(Letters[(int)_type]); }
		}

		public SvgPathSeg PreviousSeg
		{
			get { return _prev; }
			set { _prev = value; }
		}

		public virtual PointF AbsXY
		{
			get { return Position; }
		}

		public virtual PointF Position
		{
			get { return IsRelative ? RelPosition : new PointF(X, Y); }
		}

		public virtual float X
		{
			get { return 0f; }
		}

		public virtual float Y
		{
			get { return 0f; }
		}

		public virtual float StartAngle
		{
			get { return 0f; }
		}

		public virtual float EndAngle
		{
			get { return 0f; }
		}

		public virtual float Length
		{
			get { return 0f; }
		}

		public PointF PrevPosition
		{
			get { return _prev == null ? new PointF(0f, 0f) : _prev.AbsXY; }
		}

		public PointF RelPosition
		{
			get
			{
				PointF p = PrevPosition;
				return new PointF(p.X + X, p.Y + Y);
			}
		}

		public abstract string PathText { get; }
	}
}
