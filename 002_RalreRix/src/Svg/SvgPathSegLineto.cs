/*
 * Gives a straight segment's direction in degrees from the previous point to its position, the
 * opposite direction, and its Euclidean length.
 */
using System;
using System.Drawing;

namespace Svg
{
	public abstract class SvgPathSegLineto : SvgPathSeg
	{

		protected SvgPathSegLineto( SvgPathSegType type )
			: base( type )
		{

		}

		public override float StartAngle
		{
			get
			{
				PointF prevPosition = this.PrevPosition;
				PointF position = this.Position;

				float dx = position.X - prevPosition.X;
				float dy = position.Y - prevPosition.Y;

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
				// The reverse direction: 300 becomes 480, then 120. Coincident points give length
				// 0 and Atan2(0, 0) = 0, so start 270 and end 90.
				float angle = this.StartAngle;
				angle += 180;
				angle %= 360;
				return angle;
			}
		}

		public override float Length
		{
			get
			{
				PointF prevPosition = this.PrevPosition;
				PointF position = this.Position;

				float dx = position.X - prevPosition.X;
				float dy = position.Y - prevPosition.Y;

				return (float)Math.Sqrt( dx * dx + dy * dy );
			}
		}
	}
}
