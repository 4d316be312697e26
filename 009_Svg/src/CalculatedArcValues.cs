/*
 * Value holder for arc radii, centre coordinates, start angle and extent.
 */
namespace Svg
{
	internal struct CalculatedArcValues
	{
		public float CorrRx;
		public float CorrRy;
		public float Cx;
		public float Cy;
		public float AngleStart ;
		public float AngleExtent;
	}
}
