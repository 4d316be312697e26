/*
 * Models an SVG circle stored as cx, cy and r strings in props. CreateRegion moves the circle's
 * top-left corner into transMatrix so the outline itself sits at 0,0. It keeps that untransformed
 * outline in pointsPath for drawing and builds the Region from a transformed copy. Both
 * constructors and the Radius setter rebuild through CreateRegion, and DrawMe depends on the base
 * call having multiplied transMatrix into the Graphics.
 */
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using System.Drawing.Drawing2D;
using System.Collections;

namespace Svg {
	public class SvgCircleElement : SvgElement {
		private Region reg;
		private GraphicsPath pointsPath = new GraphicsPath ();

		public SvgCircleElement(XmlNode xn, SvgProperties inhProps) : base (xn, inhProps) {

			CreateRegion();
		}

		public SvgCircleElement(float cx, float cy, float r) {
			props.Set("cx", cx.ToString(CultureInfo.InvariantCulture));
			props.Set("cy", cy.ToString(CultureInfo.InvariantCulture));
			props.Set("r", r.ToString(CultureInfo.InvariantCulture));
			CreateRegion();
		}

		public override void CreateRegion() {
			float cx = SvgValue.GetFloat (props.GetValue("cx"));
			float cy = SvgValue.GetFloat (props.GetValue("cy"));
			float r = SvgValue.GetFloat (props.GetValue("r"));
			float x = cx - r;
			float y = cy - r;
			float dim = 2*r;

			// Example: cx 50, cy 30, r 10 give x 40, y 20, so the matrix is shifted by 40,20 and
			// cx and cy become 10. A later call then gets x = y = 0 and adds no further shift
			// unless r has changed.
			if (x != 0 || y != 0) {		//bring the circle into into 0,0
				
				transMatrix.Translate(x,y);
				props.Set("cx",r.ToString(CultureInfo.InvariantCulture));
				props.Set("cy",r.ToString(CultureInfo.InvariantCulture));
				x = 0; y = 0;
			}

			pointsPath.Reset();				//erzeugt den Kreis
			pointsPath.AddEllipse(x, y, dim, dim);
			// Transforming a copy keeps pointsPath in local coordinates for DrawMe, while the
			// Region is in transformed coordinates.
			GraphicsPath p = new GraphicsPath();
			p.AddPath(pointsPath, false);
			if (transMatrix != null) {
				p.Transform(transMatrix); //erzeugt das Matrix-tansformierte GraphicsPath
			}
			reg = new Region(p);
		}

		[Category("SVG Element Circle"), Description("Radius des Kreises")]
		public float Radius {
			
			get {
				return SvgValue.GetFloat(props.GetValue("r"));
			}
			// With cx and cy already equal to the old r, CreateRegion prepends a shift of old
			// minus new r. For example, changing r from 10 to 15 shifts by -5,-5, which keeps the
			// centre where it was.
			set {
				props.Set("r", value.ToString(CultureInfo.InvariantCulture));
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
			XmlElement el = doc.CreateElement("circle");
			xn.AppendChild(base.FormatMe(el));
			return xn;
		}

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
