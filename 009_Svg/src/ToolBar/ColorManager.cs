/*
 * Static factories for the toolbar's drawing colours. Each call builds a new Pen or Brush from
 * fixed RGB values, and some are vertical gradients over a rectangle the caller passes. Nothing is
 * cached, so the caller owns every result and disposes it after drawing.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Svg.ToolBar
{
	/// <summary>
	/// Pens and brushes of the toolbar buttons, one factory per use. Each call returns a new
	/// object that the caller disposes. Gradients run top to bottom over the given rectangle.
	/// </summary>
	public class ColorManager
	{
		/// <summary>
		/// The constructor is private because the class only holds static factories and is never
		/// instantiated.
		/// </summary>
		private ColorManager() { }

		/// <summary>
		/// r is a copy of the caller's rectangle, so the clamps below never change the caller's
		/// value.
		/// </summary>
		private static LinearGradientBrush Gradient(Rectangle r, Color c1, Color c2)
		{
			// LinearGradientBrush throws ArgumentException for a rectangle with zero width or
			// height, so each side is clamped to at least 1; a 0×20 rectangle becomes 1×20, and a
			// collapsed button still draws.
			if (r.Width <= 0) r.Width = 1;
			if (r.Height <= 0) r.Height = 1;
			// Vertical mode places c1 along the top edge and c2 along the bottom edge.
			return new LinearGradientBrush(r, c1, c2, LinearGradientMode.Vertical);
		}

		private static Pen GradientPen(Rectangle r, Color c1, Color c2)
		{
			// A pen one unit wide painted with the gradient, so an outline drawn over r shades
			// from c1 at the top to c2 at the bottom.
			return new Pen(Gradient(r, c1, c2), 1);
		}

		/// <summary>
		/// Gradient brushes shade across the rectangle they are given, so passing the area being
		/// painted keeps the shading aligned with it.
		/// </summary>
		public static LinearGradientBrush Brush00(Rectangle r) { return Gradient(r, Color.FromArgb(255, 255, 255), Color.FromArgb(219, 216, 209)); }
		public static LinearGradientBrush Brush01(Rectangle r) { return Gradient(r, Color.FromArgb(252, 252, 251), Color.FromArgb(236, 235, 230)); }
		public static LinearGradientBrush Brush02(Rectangle r) { return Gradient(r, Color.FromArgb(255, 255, 255), Color.FromArgb(214, 208, 197)); }
		public static LinearGradientBrush Brush03(Rectangle r) { return Gradient(r, Color.FromArgb(246, 245, 244), Color.FromArgb(220, 216, 207)); }
		/// <summary>
		/// Solid brushes take no rectangle because their colour does not vary.
		/// </summary>
		public static SolidBrush Brush04() { return new SolidBrush(Color.FromArgb(193, 210, 238)); }
		public static LinearGradientBrush Brush05(Rectangle r) { return Gradient(r, Color.FromArgb(236, 235, 230), Color.FromArgb(214, 208, 197)); }
		public static SolidBrush Brush06() { return new SolidBrush(Color.FromArgb(236, 235, 230)); }
		public static LinearGradientBrush Brush07(Rectangle r) { return Gradient(r, Color.FromArgb(245, 244, 242), Color.FromArgb(230, 228, 223)); }
		public static SolidBrush Brush08() { return new SolidBrush(Color.FromArgb(182, 189, 210)); }
		public static LinearGradientBrush Brush09(Rectangle r) { return Gradient(r, Color.FromArgb(239, 237, 232), Color.FromArgb(224, 221, 214)); }
		/// <summary>
		/// Plain pens are one unit wide, which is the default of the Pen(Color) constructor.
		/// </summary>
		public static Pen Pen01() { return new Pen(Color.FromArgb(10, 36, 106)); }
		public static Pen Pen02() { return new Pen(Color.FromArgb(122, 149, 219)); }
		public static Pen Pen03() { return new Pen(Color.FromArgb(165, 165, 151)); }
		/// <summary>
		/// Gradient pens need the rectangle of the outline they draw, for the same reason as the
		/// gradient brushes.
		/// </summary>
		public static Pen Pen04(Rectangle r) { return GradientPen(r, Color.FromArgb(214, 208, 197), Color.FromArgb(190, 185, 170)); }
		public static Pen Pen05(Rectangle r) { return GradientPen(r, Color.FromArgb(203, 199, 184), Color.FromArgb(170, 165, 150)); }
		public static Pen Pen06() { return new Pen(Color.FromArgb(255, 255, 255)); }
		public static Pen Pen07() { return new Pen(Color.FromArgb(226, 223, 214)); }
		public static Pen Pen08() { return new Pen(Color.FromArgb(214, 208, 197)); }
		public static Pen Pen09() { return new Pen(Color.FromArgb(203, 199, 184)); }
		public static Pen Pen10() { return new Pen(Color.FromArgb(198, 195, 186)); }
		public static Pen Pen11() { return new Pen(Color.FromArgb(184, 180, 165)); }
		public static Pen Pen12() { return new Pen(Color.FromArgb(128, 128, 128)); }
		public static Pen Pen13() { return new Pen(Color.FromArgb(170, 170, 170)); }
		public static Pen Pen14() { return new Pen(Color.FromArgb(250, 250, 248)); }
		public static Pen Pen15() { return new Pen(Color.FromArgb(241, 239, 226)); }
		public static Pen Pen16() { return new Pen(Color.FromArgb(190, 190, 190)); }
		public static Pen Pen17(Rectangle r) { return GradientPen(r, Color.FromArgb(255, 255, 255), Color.FromArgb(226, 223, 214)); }
		public static Pen Pen18(Rectangle r) { return GradientPen(r, Color.FromArgb(241, 239, 226), Color.FromArgb(214, 208, 197)); }
		public static Pen Pen19() { return new Pen(Color.FromArgb(236, 233, 216)); }
		public static Pen Pen20() { return new Pen(Color.FromArgb(201, 199, 186)); }
		public static Pen Pen21() { return new Pen(Color.FromArgb(133, 146, 181)); }
		public static Pen Pen22() { return new Pen(Color.FromArgb(182, 189, 210)); }
		public static Pen Pen23() { return new Pen(Color.FromArgb(202, 200, 187)); }
		public static Pen Pen24() { return new Pen(Color.FromArgb(161, 161, 146)); }

		/// <summary>Shadow fill of a disabled button.</summary>
		public static SolidBrush _Brush01() { return new SolidBrush(Color.FromArgb(64, 128, 128, 128)); }
		/// <summary>Background of a disabled button.</summary>
		public static SolidBrush _Brush02() { return new SolidBrush(Color.FromArgb(236, 235, 230)); }
		/// <summary>Separator line and border of a disabled button.</summary>
		public static Pen _Pen01() { return new Pen(Color.FromArgb(165, 165, 151)); }
		/// <summary>Rounded corners of a disabled button.</summary>
		public static Pen _Pen02() { return new Pen(Color.FromArgb(201, 199, 186)); }
	}
}
