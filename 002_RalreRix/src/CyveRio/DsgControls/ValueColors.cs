using System;
using System.Drawing;

namespace CyveRio.DsgControls
{
	/// <summary>
	/// One key of a colour table: the colours below and above a value, and its legend label.
	/// </summary>
	public class ValueColors
	{
		private double value;
		private Color lowerColor = Color.Gray;
		private Color upperColor = Color.Gray;
		private string allocation = "";
		private string stringToDraw = "";

		public ValueColors(double value)
		{
			this.value = value;
		}

		public ValueColors(double value, Color lowerColor, Color upperColor, string allocation)
		{
			this.value = value;
			this.lowerColor = lowerColor;
			this.upperColor = upperColor;
			this.allocation = (allocation == null) ? "" : allocation;
		}

		public double Value
		{
			get { return value; }
			set { this.value = value; }
		}

		public Color LowerColor
		{
			get { return lowerColor; }
			set { lowerColor = value; }
		}

		public Color UpperColor
		{
			get { return upperColor; }
			set { upperColor = value; }
		}

		public string Allocation
		{
			get { return allocation; }
			set { allocation = value; }
		}

		public string StringToDraw
		{
			get { return stringToDraw; }
			set { stringToDraw = value; }
		}

		/// <summary>
		/// The number the label shows; the key's own value when the label is no number.
		/// </summary>
		public double ValueToDraw
		{
			get
			{
				double d;
				return double.TryParse(stringToDraw, out d) ? d : value;
			}
		}
	}

	/// <summary>
	/// Colour names as the dialogs store them: a known colour by its name, any other as "#RRGGBB".
	/// </summary>
	public class ColorHelper
	{
		/// <summary>
		/// "#..." is read as an HTML colour, anything else as a colour name; bad HTML gives Black.
		/// </summary>
		public static Color GetColor(string s)
		{
			Color cn;
			try
			{
				s = s.Trim();
				if (s.StartsWith("#"))
					cn = ColorTranslator.FromHtml(s);
				else
					cn = Color.FromName(s);
			}
			catch
			{
				cn = Color.Black;
			}
			return cn;
		}

		public static string FormatColor(Color c)
		{
			if (c.IsNamedColor)
				return c.Name;
			return String.Format("#{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B);
		}

		/// <summary>
		/// Lays upper over lower with the opacity alpha (0 = lower only, 255 = upper only).
		/// </summary>
		public static Color CalculateColor(Color lower, Color upper, int alpha)
		{
			int r = (upper.R * alpha + lower.R * (255 - alpha)) / 255;
			int g = (upper.G * alpha + lower.G * (255 - alpha)) / 255;
			int b = (upper.B * alpha + lower.B * (255 - alpha)) / 255;
			return Color.FromArgb(r, g, b);
		}
	}

	public class ColorChangedEventArgs : EventArgs
	{
		private Color color;

		public ColorChangedEventArgs(Color color)
		{
			this.color = color;
		}

		public Color Color
		{
			get { return color; }
		}
	}
}
