/*
 * Turns SVG colour text into a Color and back: GetColor tries hex, then rgb(), then a known colour
 * name, and gives Color.Empty for anything it cannot read; ColorToRgbString writes six hex digits.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace Svg
{
	/// <summary>
	/// SVG colour values: names, #rgb, #rrggbb and rgb(r,g,b) (numbers or percentages, separated
	/// by commas or spaces).
	/// "none", empty and unknown values give Color.Empty.
	/// </summary>
	public class SvgColor
	{
		private SvgColor() { }

		public static Color GetColor(string s)
		{
			if (s == null)
				return Color.Empty;
			s = s.Trim();
			if (s.Length == 0 || s == "none")
				return Color.Empty;
			try
			{
				if (s.StartsWith("#"))
				{
					string h = s.Substring(1);
					// Three digits are doubled, so "#f80" reads as "ff8800"; any length other than
					// six is refused.
					if (h.Length == 3)
						h = new string(new char[] { h[0], h[0], h[1], h[1], h[2], h[2] });
					if (h.Length != 6)
						return Color.Empty;
					int v = int.Parse(h, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
					return Color.FromArgb((v >> 16) & 0xff, (v >> 8) & 0xff, v & 0xff);
				}
				if (s.StartsWith("rgb(") && s.EndsWith(")"))
				{
					string[] parts = s.Substring(4, s.Length - 5).Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
					if (parts.Length != 3)
						return Color.Empty;
					int[] c = new int[3];
					for (int i = 0; i < 3; i++)
					{
						string p = parts[i].Trim();
						double d;
						// A percentage is scaled to 0..255, so "50%" gives 127.5.
						if (p.EndsWith("%"))
							d = double.Parse(p.TrimEnd('%'), CultureInfo.InvariantCulture) * 255.0 / 100.0;
						else
							d = double.Parse(p, CultureInfo.InvariantCulture);
						// Values are clamped before rounding, so 300 becomes 255 and 127.5 rounds
						// to 128.
						c[i] = (int)Math.Round(Math.Max(0, Math.Min(255, d)));
					}
					return Color.FromArgb(c[0], c[1], c[2]);
				}
			}
			catch (FormatException)
			{
				// Reached from either branch when a number does not parse, such as "#ggg000".
				return Color.Empty;
			}
			Color named = Color.FromName(s);
			if (named.IsKnownColor)
				return named;
			return Color.Empty;
		}

		/// <summary>
		/// "#rrggbb"; an empty or fully transparent colour gives "none".
		/// </summary>
		public static string ColorToRgbString(Color c)
		{
			if (c.IsEmpty || c.A == 0)
				return "none";
			// The alpha channel is not written.
			return "#" + c.R.ToString("x2") + c.G.ToString("x2") + c.B.ToString("x2");
		}
	}
}
