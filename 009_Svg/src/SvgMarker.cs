using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Xml;

namespace Svg
{
	/// <summary>Shape drawn at a line end.</summary>
	public enum Marker
	{
		None = 0,
		Arrow = 1
	}

	/// <summary>
	/// Arrow head at the start (first) or end of a line. Its size follows the stroke width; it is
	/// filled with the line's stroke colour and written as a polygon after the line.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class SvgMarker
	{
		private SvgLineElement _line;
		private bool _first;
		private Marker _marker = Marker.Arrow;
		private PointF[] _points = new PointF[0];

		public SvgMarker(SvgLineElement line, bool first)
		{
			_line = line;
			_first = first;
		}

		[Description("Form der Linienspitze")]
		public Marker Marker
		{
			get { return _marker; }
			set { _marker = value; }
		}

		public override string ToString()
		{
			return _marker.ToString();
		}

		/// <summary>
		/// Triangle with its tip on the line end, pointing away from the line: length 4 and half
		/// width 1.5 stroke widths (at least 1).
		/// </summary>
		public void SetPointsArr()
		{
			Point a = _line.P1, b = _line.P2;
			PointF tip = _first ? a : b;
			PointF from = _first ? b : a;
			float dx = tip.X - from.X, dy = tip.Y - from.Y;
			float len = (float)Math.Sqrt(dx * dx + dy * dy);
			if (len == 0 || _marker == Marker.None)
			{
				_points = new PointF[0];
				return;
			}
			dx /= len;
			dy /= len;
			float w = Math.Max(1f, _line.StrokeWidth);
			float l = 4 * w, h = 1.5f * w;
			PointF bas = new PointF(tip.X - dx * l, tip.Y - dy * l);
			_points = new PointF[] {
				tip,
				new PointF(bas.X - dy * h, bas.Y + dx * h),
				new PointF(bas.X + dy * h, bas.Y - dx * h) };
		}

		public void DrawMe(Graphics g)
		{
			if (_points.Length < 3)
				return;
			Color c = _line.StrokeColor;
			if (c.IsEmpty)
				return;
			using (SolidBrush b = new SolidBrush(c))
			{
				g.FillPolygon(b, _points);
			}
		}

		public XmlNode FormatMe(XmlNode xn)
		{
			SetPointsArr();
			if (_points.Length < 3)
				return xn;
			XmlElement poly = xn.OwnerDocument.CreateElement("polygon");
			string pts = "";
			foreach (PointF p in _points)
				pts += (pts.Length > 0 ? " " : "") + SvgValue.Format(p.X) + "," + SvgValue.Format(p.Y);
			poly.SetAttribute("points", pts);
			poly.SetAttribute("fill", SvgColor.ColorToRgbString(_line.StrokeColor));
			if (!_line.TransMatrix.IsIdentity)
				poly.SetAttribute("transform", new SvgTransform(_line.TransMatrix).ToString());
			xn.AppendChild(poly);
			return xn;
		}
	}
}
