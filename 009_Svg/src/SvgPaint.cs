using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Svg
{
	/// <summary>
	/// Fill of an element: fill, fill-opacity and opacity. "none" gives no brush; url(#id) takes
	/// the brush of the definition with that id.
	/// </summary>
	public class SvgBrush
	{
		private ArrayList _brushes = new ArrayList();

		public SvgBrush(SvgProperties props)
		{
			string fill = props.GetValue("fill");
			float opacity = Opacity(props, "fill-opacity");
			Brush b = SvgPaintServer.GetBrush(fill, opacity);
			if (b != null)
				_brushes.Add(b);
		}

		public ArrayList Brushes
		{
			get { return _brushes; }
		}

		internal static float Opacity(SvgProperties props, string name)
		{
			float o = Value(props.GetValue(name), 1f) * Value(props.GetValue("opacity"), 1f);
			return Math.Max(0f, Math.Min(1f, o));
		}

		private static float Value(string s, float def)
		{
			try
			{
				return SvgValue.NotEmpty(s) ? SvgValue.GetFloat(s.Trim()) : def;
			}
			catch (FormatException)
			{
				return def;
			}
		}
	}

	/// <summary>
	/// Stroke of an element: stroke, stroke-opacity, stroke-width, stroke-dasharray,
	/// stroke-linecap and stroke-linejoin. "none" gives no pen.
	/// </summary>
	public class SvgPen
	{
		private ArrayList _pens = new ArrayList();

		public SvgPen(SvgProperties props)
		{
			string stroke = props.GetValue("stroke");
			Brush b = SvgPaintServer.GetBrush(stroke, SvgBrush.Opacity(props, "stroke-opacity"));
			if (b == null)
				return;
			float width = 1f;
			string w = props.GetValue("stroke-width");
			if (SvgValue.NotEmpty(w))
				width = SvgValue.GetFloat(w.Trim());
			Pen p;
			SolidBrush sb = b as SolidBrush;
			if (sb != null)
			{
				p = new Pen(sb.Color, width);
				sb.Dispose();
			}
			else
			{
				p = new Pen(b, width);
			}

			switch (props.GetValue("stroke-linecap"))
			{
				case "round":
					p.StartCap = p.EndCap = LineCap.Round;
					p.DashCap = DashCap.Round;
					break;
				case "square":
					p.StartCap = p.EndCap = LineCap.Square;
					break;
				default:
					p.StartCap = p.EndCap = LineCap.Flat;
					break;
			}
			switch (props.GetValue("stroke-linejoin"))
			{
				case "round": p.LineJoin = LineJoin.Round; break;
				case "bevel": p.LineJoin = LineJoin.Bevel; break;
				default: p.LineJoin = LineJoin.Miter; break;
			}
			string ml = props.GetValue("stroke-miterlimit");
			if (SvgValue.NotEmpty(ml))
				p.MiterLimit = SvgValue.GetFloat(ml.Trim());

			string dash = props.GetValue("stroke-dasharray");
			if (SvgValue.NotEmpty(dash) && dash.Trim() != "none")
			{
				string[] parts = dash.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
				ArrayList vals = new ArrayList();
				foreach (string s in parts)
				{
					// GDI+ dash lengths are multiples of the pen width.
					float v = SvgValue.GetFloat(s) / Math.Max(width, 0.0001f);
					vals.Add(Math.Max(v, 0.0001f));
				}
				// An odd count is repeated to give an even one, as SVG says.
				if (vals.Count % 2 == 1)
					vals.AddRange((ArrayList)vals.Clone());
				if (vals.Count > 0)
					p.DashPattern = (float[])vals.ToArray(typeof(float));
			}
			_pens.Add(p);
		}

		public ArrayList Pens
		{
			get { return _pens; }
		}
	}

	internal class SvgPaintServer
	{
		/// <summary>
		/// A colour, "none" or url(#id) to a brush; null when nothing is to be painted.
		/// </summary>
		internal static Brush GetBrush(string paint, float opacity)
		{
			if (!SvgValue.NotEmpty(paint))
				return null;
			paint = paint.Trim();
			if (paint == "none")
				return null;
			if (paint.StartsWith("url("))
			{
				int i = paint.IndexOf('#');
				int j = paint.IndexOf(')');
				if (i < 0 || j < i)
					return null;
				string id = paint.Substring(i + 1, j - i - 1).Trim();
				SvgDefsElement def = SvgObject.Defs[id] as SvgDefsElement;
				return def == null ? null : def.GetBrush() as Brush;
			}
			Color c = SvgColor.GetColor(paint);
			if (c.IsEmpty)
				return null;
			return new SolidBrush(Color.FromArgb((int)Math.Round(opacity * c.A), c));
		}
	}

	/// <summary>
	/// Font of a text element from font-family, font-size (user units), font-weight and font-style.
	/// </summary>
	public class SvgFont
	{
		private Font _font;

		public SvgFont(SvgProperties props)
		{
			string family = props.GetValue("font-family");
			if (!SvgValue.NotEmpty(family))
				family = "Arial";
			family = family.Split(',')[0].Trim().Trim('\'', '"');
			float size = 10f;
			string fs = props.GetValue("font-size");
			if (SvgValue.NotEmpty(fs))
				size = SvgValue.GetFloat(fs.Trim());
			if (size <= 0)
				size = 10f;
			FontStyle style = FontStyle.Regular;
			string weight = props.GetValue("font-weight");
			if (weight == "bold" || weight == "bolder" || weight == "600" || weight == "700" || weight == "800" || weight == "900")
				style |= FontStyle.Bold;
			string st = props.GetValue("font-style");
			if (st == "italic" || st == "oblique")
				style |= FontStyle.Italic;
			_font = new Font(family, size, style, GraphicsUnit.Pixel);
		}

		public Font Font
		{
			get { return _font; }
		}
	}
}
