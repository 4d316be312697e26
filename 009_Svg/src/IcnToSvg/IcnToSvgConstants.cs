namespace Svg.IcnToSvg
{
	/// <summary>
	/// Style fragments for the icon text commands (S_FG, S_FC, S_TL, S_FS, S_LW, S_FO, S_DS, S_CS,
	/// S_JS). The icon palette is not part of the code, so colour numbers map to a plain 16-colour
	/// palette (taken modulo 16).
	/// </summary>
	public class IcnToSvgConstants
	{
		/// <summary>Second argument of GetFill/GetStroke: the colour was set for the stroke.</summary>
		public const int IcnStroke = 0;
		/// <summary>Second argument of GetFill/GetStroke: the colour was set for the fill.</summary>
		public const int IcnFill = 1;

		private static readonly string[] Palette = {
			"#000000", "#ffffff", "#ff0000", "#00ff00", "#0000ff", "#ffff00", "#00ffff", "#ff00ff",
			"#808080", "#800000", "#008000", "#000080", "#808000", "#008080", "#800080", "#c0c0c0" };

		private IcnToSvgConstants() { }

		private static string Color(int c)
		{
			if (c < 0) c = -c;
			return Palette[c % Palette.Length];
		}

		public static string GetStroke(int c)
		{
			return "stroke:" + Color(c) + ";";
		}

		/// <summary>The colour set by the other command (kind) also applies to the stroke.</summary>
		public static string GetStroke(int c, int kind)
		{
			return GetStroke(c);
		}

		public static string GetFill(int c)
		{
			return "fill:" + Color(c) + ";";
		}

		public static string GetFill(int c, int kind)
		{
			return GetFill(c);
		}

		/// <summary>Pattern fill: drawn as the colour at half opacity.</summary>
		public static string GetFill2(int c)
		{
			return "fill:" + Color(c) + ";fill-opacity:0.5;";
		}

		/// <summary>0 hollow (""), 1 solid ("Fill"), anything else a pattern ("Pattern").</summary>
		public static string GetFillStyle(int s)
		{
			switch (s)
			{
				case 0: return "";
				case 1: return "Fill";
				default: return "Pattern";
			}
		}

		public static string GetStrokeWidth(int w)
		{
			if (w < 1) w = 1;
			return "stroke-width:" + w.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";";
		}

		/// <summary>Font number n gives Arial at 8 + 2n points (14pt for 3).</summary>
		public static string GetFont(int n)
		{
			if (n < 0) n = 0;
			return "font-family:Arial;font-size:" + (8 + 2 * n).ToString(System.Globalization.CultureInfo.InvariantCulture) + "pt;";
		}

		public static string GetStrokeDash(int d)
		{
			switch (d)
			{
				case 1: return "stroke-dasharray:4,2;";
				case 2: return "stroke-dasharray:1,2;";
				case 3: return "stroke-dasharray:4,2,1,2;";
				case 4: return "stroke-dasharray:4,2,1,2,1,2;";
				default: return "";
			}
		}

		public static string GetStrokeLineCap(int c)
		{
			switch (c)
			{
				case 1: return "stroke-linecap:round;";
				case 2: return "stroke-linecap:square;";
				default: return "stroke-linecap:butt;";
			}
		}

		public static string GetStrokeLineJoin(int j)
		{
			switch (j)
			{
				case 1: return "stroke-linejoin:round;";
				case 2: return "stroke-linejoin:bevel;";
				default: return "stroke-linejoin:miter;";
			}
		}
	}
}
