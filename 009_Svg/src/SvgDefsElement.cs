/*
 * Keeps one defs child as its XML node and turns its stop children into a GDI+ brush on demand.
 * GetBrush gathers the stops through Stops, reads coordinates through Num and Attr, and builds a
 * linear or path gradient, falling back to a solid brush on degenerate geometry. FormatMe copies
 * the stored node into the target document on save.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Xml;

namespace Svg
{
	/// <summary>
	/// One child of &lt;defs&gt;, kept as markup so it is written back unchanged. Gradients also
	/// give a brush: linearGradient and radialGradient in user space coordinates are drawn as
	/// gradients, others with the colour of their first stop.
	/// </summary>
	public class SvgDefsElement
	{
		private XmlNode _node;

		public SvgDefsElement(XmlNode xn)
		{
			_node = xn;
		}

		public XmlNode FormatMe(XmlNode xn)
		{
			XmlDocument doc = xn.OwnerDocument;
			xn.AppendChild(doc.ImportNode(_node, true));
			return xn;
		}

		public object GetBrush()
		{
			ArrayList stops = Stops();
			// Without stop children there is no brush, so the element is left unfilled.
			if (stops.Count == 0)
				return null;
			if (stops.Count == 1 || Attr("gradientUnits") != "userSpaceOnUse")
				return new SolidBrush(((Stop)stops[0]).Color);

			ColorBlend blend = new ColorBlend(stops.Count);
			for (int i = 0; i < stops.Count; i++)
			{
				Stop s = (Stop)stops[i];
				blend.Colors[i] = s.Color;
				blend.Positions[i] = s.Offset;
			}
			// ColorBlend must start at 0 and end at 1, so stops at 0.2 and 0.8 are stretched to 0
			// and 1.
			blend.Positions[0] = 0f;
			blend.Positions[stops.Count - 1] = 1f;

			if (_node.Name == "linearGradient")
			{
				PointF p1 = new PointF(Num("x1", 0), Num("y1", 0));
				// With no coordinates set, the gradient runs left to right over one user unit.
				PointF p2 = new PointF(Num("x2", 1), Num("y2", 0));
				// Equal end points give no direction, so the last stop's colour is used.
				if (p1 == p2)
					return new SolidBrush(((Stop)stops[stops.Count - 1]).Color);
				LinearGradientBrush lgb = new LinearGradientBrush(p1, p2, blend.Colors[0], blend.Colors[stops.Count - 1]);
				lgb.InterpolationColors = blend;
				lgb.WrapMode = WrapMode.TileFlipXY;
				return lgb;
			}
			if (_node.Name == "radialGradient")
			{
				float cx = Num("cx", 0), cy = Num("cy", 0), r = Num("r", 0);
				if (r <= 0)
					return new SolidBrush(((Stop)stops[stops.Count - 1]).Color);
				GraphicsPath gp = new GraphicsPath();
				gp.AddEllipse(cx - r, cy - r, 2 * r, 2 * r);
				PathGradientBrush pgb = new PathGradientBrush(gp);
				pgb.CenterPoint = new PointF(cx, cy);
				// A path gradient runs from the rim (position 0) to the centre (position 1).
				ColorBlend inv = new ColorBlend(stops.Count);
				// Colours and positions are mirrored: stops A at 0, B at 0.25, C at 1 become C at
				// 0, B at 0.75, A at 1, so the first stop stays at the centre.
				for (int i = 0; i < stops.Count; i++)
				{
					inv.Colors[i] = blend.Colors[stops.Count - 1 - i];
					inv.Positions[i] = 1f - blend.Positions[stops.Count - 1 - i];
				}
				pgb.InterpolationColors = inv;
				return pgb;
			}
			return new SolidBrush(((Stop)stops[0]).Color);
		}

		private class Stop
		{
			public float Offset;
			public Color Color;
		}

		private ArrayList Stops()
		{
			ArrayList al = new ArrayList();
			foreach (XmlNode n in _node.ChildNodes)
			{
				if (n.NodeType != XmlNodeType.Element || n.Name != "stop")
					continue;
				SvgProperties p = new SvgProperties(n, null);
				Stop s = new Stop();
				s.Offset = Math.Max(0f, Math.Min(1f, SvgValue.GetFloat(p.GetValue("offset"))));
				Color c = SvgColor.GetColor(p.GetValue("stop-color"));
				if (c.IsEmpty)
					c = Color.Black;
				float o = SvgValue.GetFloat(p.GetValue("stop-opacity"));
				// Opacity is clamped to 0..1 and scaled, so 0.5 gives alpha 128.
				s.Color = Color.FromArgb((int)Math.Round(Math.Max(0f, Math.Min(1f, o)) * 255), c);
				al.Add(s);
			}
			return al;
		}

		private string Attr(string name)
		{
			XmlElement e = _node as XmlElement;
			// A non-element node yields empty strings, so Num falls back to its default.
			return e == null ? "" : e.GetAttribute(name);
		}

		private float Num(string name, float def)
		{
			string s = Attr(name);
			return SvgValue.NotEmpty(s) ? SvgValue.GetFloat(s) : def;
		}
	}
}
