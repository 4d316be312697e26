/*
 * Gives a cubic segment's tangent angles in degrees: the start from the previous point toward the
 * first control point, the end from the end point toward the second.
 */
using System;
using System.Drawing;

namespace Svg
{
	public abstract class SvgPathSegCurveto : SvgPathSeg
	{
		public abstract PointF CubicX1Y1 { get; }
		public abstract PointF CubicX2Y2 { get; }

		protected SvgPathSegCurveto( SvgPathSegType type )
			: base( type )
		{

		}

		public override float StartAngle
		{
			get
			{
				PointF prevPosition = this.PrevPosition;
				PointF position = this.CubicX1Y1;

				float dx = position.X - prevPosition.X;
				float dy = position.Y - prevPosition.Y;

				// Atan2 gives -180 to 180, so +270 then % 360 lands in 0 to 360: dx 0, dy 1 gives
				// 360, then 0.
				float angle = (float)( Math.Atan2( dy, dx ) * 180 / Math.PI );
				angle += 270f;
				angle %= 360;

				return angle;
			}
		}

		public override float EndAngle
		{
			get
			{
				PointF prevPosition = this.CubicX2Y2;
				PointF position = this.Position;

				float dx = prevPosition.X - position.X;
				float dy = prevPosition.Y - position.Y;

				float angle = (float)( Math.Atan2( dy, dx ) * 180 / Math.PI );
				angle += 270f;
				angle %= 360;

				return angle;
			}
		}
	}
}
