/*
 * Base for SVG elements, exposing style attributes kept as strings in props as editable
 * properties. Rotation and translation are kept in transMatrix, and the transform setters change
 * it and then call CreateRegion so subclasses rebuild their region. FormatMe stores the matrix as
 * the transform attribute before serializing props, and DrawMe multiplies it into the Graphics.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Xml;
using System.Globalization;
using System.Drawing.Drawing2D;

namespace Svg {
	public abstract partial class SvgElement {

		public SvgProperties props;
		public Object P;
		public Object B;
		public Point rP;
		public System.Drawing.Drawing2D.Matrix transMatrix;

		[Category("SVG Basic")]
		public Color FillColor {

			get {
				return SvgColor.GetColor(props.GetValue("fill"));
			}
			set {
				props.Set("fill", SvgColor.ColorToRgbString(value));
			}
		}

		[Category("SVG Basic")]
		public Color StrokeColor {

			get {
				return SvgColor.GetColor(props.GetValue("stroke"));
			}
			set {
				props.Set ("stroke", SvgColor.ColorToRgbString(value));
			}
		}

		[Category("SVG Basic")]
		public float StrokeWidth {

			get {
				return SvgValue.GetFloat(props.GetValue("stroke-width"));
			}
			set {
				props.Set("stroke-width", value.ToString(CultureInfo.InvariantCulture));
			}
		}

		[Category("SVG Basic")]
		public String StrokeDasharray
		{
			get {
				return props.GetValue("stroke-dasharray");
				}
			set {
				props.Set ("stroke-dasharray", value.ToString());
			}
		}

		[Category("SVG Transform"), Description("Drehpunkt für Rotation")]
		public System.Drawing.Point RotationCentre {

			get {
				return new System.Drawing.Point(rP.X, rP.Y);
			}
			// Only stores the point and rebuilds the region; the RotationAngle setter pivots on
			// half the width and height, not on this point.
			set {
				
				rP = value;
				CreateRegion();
			}
		}

		[Category("SVG Transform")]
		public float RotationAngle {
			get {
				float[] f = transMatrix.Elements;
				// The first element is the cosine; rounding it to 4 places keeps float error from
				// pushing it outside Acos's range. The sign of the third element picks which
				// half-turn the angle lies in.
				double a = Math.Acos(Math.Round(f[0],4)) * 180 / Math.PI;
				a = (Math.Sign(f[2])<0) ? 360-a : a;
				a = Math.Round(a,1);
				if (a == 360) {
					a = 0;
				}
				return (float)a;
				}
			set {
				
				float x = SvgValue.GetFloat(props.GetValue("width")) / 2;
				float y = SvgValue.GetFloat(props.GetValue("height")) / 2;
				// Turns the current matrix to the given angle, pivoting about half of the width and
				// height values.
				float current = RotationAngle;
				transMatrix.Translate(x,y);
				// Rotating by current minus value matches the getter's sign rule. For example,
				// from 0 to 90 it calls Rotate(-90), leaving f[0] = 0 and f[2] = 1, which the
				// getter reads back as 90.
				transMatrix.Rotate(current - value);
				transMatrix.Translate(-x,-y);
				CreateRegion();
				}
		}

		[Category("SVG Transform")]
		public System.Drawing.Point Translate {
			get {
				float[] f = transMatrix.Elements;
				return new System.Drawing.Point((int)f[4], (int)f[5]);
				}
			set {
				
				System.Drawing.Point p = value;
				float[] f = transMatrix.Elements;
				// Keeps the first four elements and replaces the offset, so the new point is an
				// absolute position, not added to the old one. The getter truncates the float
				// offset to int.
				transMatrix = new System.Drawing.Drawing2D.Matrix(f[0],f[1],f[2],f[3],p.X,p.Y);
				CreateRegion();
				}
		}

		public abstract Region Region { get;}

		public virtual void CreateRegion() {}

		public virtual XmlNode FormatMe (XmlNode xn) {

			// The transform attribute is set before props is serialized so it is included in the
			// output.
			SvgTransform tf = new SvgTransform(transMatrix);
			props.Set("transform",tf.ToString());
			props.FormatMe(xn);
			return xn;
		}

		public virtual void DrawMe (Graphics g, bool selected) {

			// Subclasses call this first so their untransformed paths are drawn through
			// transMatrix.
			if (transMatrix != null) {
				g.MultiplyTransform(transMatrix); //t anwenden der Transformation auf Graphics
			}
		}
	}
}
