/*
 * Models an SVG ellipse stored as cx, cy, rx and ry strings in props. Unlike the circle,
 * CreateRegion leaves the centre in place and builds pointsPath at the ellipse's real position.
 * The Region comes from a copy transformed by transMatrix. The coordinate constructor turns a
 * bounding box into centre and radii, and each radius setter rebuilds the region.
 */
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using System.Drawing.Drawing2D;
using System.Collections;

namespace Svg {
	public class SvgEllipseElement : SvgElement {
		private Region reg;
		private GraphicsPath pointsPath = new GraphicsPath();

		public SvgEllipseElement (XmlNode xn, SvgProperties inhProps) : base (xn, inhProps) {

			CreateRegion();
		}

		public SvgEllipseElement(float x, float y, float width, float height) {

			// Example: x 10, y 20, width 40, height 30 give cx 30, cy 35, rx 20, ry 15.
			float cx = x + width/2;
			float cy = y + height/2;
			float rx = width/2;
			float ry = height/2;
			props.Set("cx", cx.ToString(CultureInfo.InvariantCulture));
			props.Set("cy", cy.ToString(CultureInfo.InvariantCulture));
			props.Set("rx", rx.ToString(CultureInfo.InvariantCulture));
			props.Set("ry", ry.ToString(CultureInfo.InvariantCulture));
			CreateRegion();
		}

		public override void CreateRegion() {

			float cx = SvgValue.GetFloat(props.GetValue("cx"));
			float cy = SvgValue.GetFloat(props.GetValue("cy"));
			float rx = SvgValue.GetFloat(props.GetValue("rx"));
			float ry = SvgValue.GetFloat(props.GetValue("ry"));

			pointsPath.Reset();
			// AddEllipse takes a bounding box, so the centre minus each radius is the top-left
			// corner and twice each radius is the size.
			pointsPath.AddEllipse(cx-rx, cy-ry, 2*rx, 2*ry);//erzeugt die Ellipse
			// Transforming a copy leaves pointsPath untransformed for DrawMe, while the Region is
			// in transformed coordinates.
			GraphicsPath p = new GraphicsPath();
			p.AddPath(pointsPath, false);
			if (transMatrix != null) {
				p.Transform(transMatrix); //erzeugt das Matrix-tansformierte GraphicsPath
			}
			reg = new Region(p);
		}
		
		[Category("SVG Element Ellipse"), Description("Radius in X der Ellipse")]
		public float RadiusX {
			
			get {
				return SvgValue.GetFloat(props.GetValue("rx"));
			}
			set {
				props.Set("rx", value.ToString(CultureInfo.InvariantCulture));
				CreateRegion();
			}
		}
			
		[Category("SVG Element Ellipse"), Description("Radius in Y der Ellipse")]
		public float RadiusY {
			get {
				return SvgValue.GetFloat(props.GetValue("ry"));
			}
			set {
				props.Set("ry", value.ToString(CultureInfo.InvariantCulture));
				CreateRegion();
			}
		}

		[Browsable(false)]
		public override Region Region {
			get {
				return reg;
			}
		}

		public override XmlNode FormatMe (XmlNode xn) {

			XmlDocument doc = xn.OwnerDocument;
			XmlElement el = doc.CreateElement("ellipse");
			xn.AppendChild(base.FormatMe(el));
			return xn;
		}

		/// <summary>
		/// The base call has already multiplied transMatrix into g. Each brush then fills, and each
		/// pen then strokes, the untransformed pointsPath.
		/// </summary>
		public override void DrawMe (Graphics g, bool selected) {

			base.DrawMe(g, selected);
			IEnumerator e = props.Brushes.GetEnumerator();
			while(e.MoveNext()) {
				g.FillPath((Brush)e.Current, pointsPath);
			}
			e = props.Pens.GetEnumerator();
			while(e.MoveNext()) {
				g.DrawPath((Pen)e.Current, pointsPath);
			}
		}
	}
}
