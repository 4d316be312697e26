/*
 * An SVG ellipse stored as center (cx, cy) and radii (rx, ry). Both constructors and both radius
 * setters call CreateRegion, so the drawing path and the region are rebuilt from the current
 * values after every change.
 */
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Xml;

using Svg.Transforms;

namespace Svg
{
	/// <summary>
	/// A SVG Ellipse (&lt;ellipse&gt;) element.
	/// </summary>
	public class SvgEllipseElement : SvgElement
	{
		public SvgEllipseElement(XmlNode xn, SvgProperties inhProps)
			: base(xn, inhProps)
		{
			CreateRegion();
		}

		/// <summary>
		/// Turns a bounding box into a center and radii. For example, x=10, y=20, width=40,
		/// height=10 gives cx 30, cy 25, rx 20, ry 5.
		/// </summary>
		public SvgEllipseElement(float x, float y, float width, float height)
		{
			SetValue("cx", x + width / 2);
			SetValue("cy", y + height / 2);
			SetValue("rx", width / 2);
			SetValue("ry", height / 2);
			CreateRegion();
		}

		[Category("SVG Element Ellipse")]
		[Description("Radius in X der Ellipse")]
		public float RadiusX
		{
			get
			{
				return this.GetValue("rx");
			}
			set
			{
				this.SetValue("rx", value);
				this.CreateRegion();
			}
		}

		[
Category("SVG Element Ellipse"),
		Description("Radius in Y der Ellipse")]
		public float RadiusY
		{
			get
			{
				return this.GetValue("ry");
			}
			set
			{
				this.SetValue("ry", value);
				this.CreateRegion();
			}
		}

		protected override string RootName
		{
			get
			{
				return "ellipse";
			}
		}

		public override void CreateRegion()
		{
			float cx = this.GetValue("cx");
			float cy = this.GetValue("cy");
			float rx = this.GetValue("rx");
			float ry = this.GetValue("ry");

			InitPath();
			// Rebuilds the bounding box from the center and radii. The example above gives back
			// (10, 20, 40, 10).
			_path.AddEllipse(cx - rx, cy - ry, 2 * rx, 2 * ry);
			// The region is built from a temporary copy of _path, which is disposed when the block
			// ends.
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddPath(_path, false);
				InitRegion(path);
			}
		}
	}
}
