/*
 * Base for cubic Bézier segments that requires subclasses to supply both cubic control points.
 */
namespace Svg
{
	public abstract class SvgPathSegCurvetoCubic : SvgPathSegCurveto
	{
		protected SvgPathSegCurvetoCubic(SvgPathSegType type)
			: base(type)
		{
		}

		public abstract override System.Drawing.PointF CubicX1Y1 { get; }
		public abstract override System.Drawing.PointF CubicX2Y2 { get; }
	}
}
