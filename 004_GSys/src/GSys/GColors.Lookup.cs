using System;
using System.Drawing;
using System.Globalization;

namespace GSys
{
	public partial class GColors
	{
		// Colours of the one-digit ids ('1' to '9') that pen and brush names start with.
		private static readonly string[] _IdColors = { "Black", "Red", "Green", "Blue", "Yellow", "Magenta", "Cyan", "Gray", "White" };

		/// <summary>
		/// Name of the colour with id character id ('1' to '9') into name; other ids give Black.
		/// </summary>
		public void GetColorNameFromId(int id, GSysString name)
		{
			int i = id - '1';
			name.Value = (i >= 0 && i < _IdColors.Length) ? _IdColors[i] : _IdColors[0];
		}

		/// <summary>
		/// Colour of name: a colour added under that name, a known colour name, "#aarrggbb" or
		/// "r,g,b"; anything else gives Black.
		/// </summary>
		public Color GetColor(string name)
		{
			int i = IndexOfKey(name ?? "");
			if (i >= 0)
				return (Color)GetByIndex(i);
			return ParseColor(name);
		}

		/// <summary>
		/// Keeps the colour defined by coldef (as GetColor reads it) under name; an existing name
		/// keeps its colour. Returns the colour of name.
		/// </summary>
		public Color AddColor(GSysString name, GSysString coldef)
		{
			string key = name.Value;
			if (IndexOfKey(key) < 0)
				Add(key, GetColor(coldef.Value));
			return (Color)this[key];
		}

		private static Color ParseColor(string s)
		{
			s = (s ?? "").Trim();
			int argb;
			if (s.StartsWith("#") && int.TryParse(s.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out argb))
				return s.Length <= 7 ? Color.FromArgb(255, Color.FromArgb(argb)) : Color.FromArgb(argb);
			string[] p = s.Split(',');
			int r, g, b;
			if (p.Length == 3 && int.TryParse(p[0], out r) && int.TryParse(p[1], out g) && int.TryParse(p[2], out b))
				return Color.FromArgb(Math.Min(Math.Max(r, 0), 255), Math.Min(Math.Max(g, 0), 255), Math.Min(Math.Max(b, 0), 255));
			Color c = Color.FromName(s);
			return c.IsKnownColor ? c : Color.Black;
		}
	}
}
