/*
 * Moveto segment of type MoveToRel whose Position property returns the inherited RelPosition
 * value.
 */
namespace Svg
{
	using System.Drawing.Drawing2D;

	public class SvgPathSegMovetoRel : SvgPathSegMoveto
	{
		internal SvgPathSegMovetoRel(float x, float y) : base(SvgPathSegType.MoveToRel, x, y)
		{
		}

		public override System.Drawing.PointF Position
		{
			get
			{
				return this.RelPosition;
			}
		}
	}
}
