/*
 * Represents an SVG line whose endpoints are stored as the attribute values x1, y1, x2 and y2.
 * Every constructor and endpoint setter ends by calling CreateRegion, which rebuilds the drawing
 * path and hit region from those values. A non-identity transform is first applied to the
 * endpoints, written back, and then reset to identity.
 */
namespace Svg
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Xml;
    using System.ComponentModel;

    /// <summary>
    /// The property grid uses this converter to show and edit the element.
    /// </summary>
    [TypeConverter(typeof(SvgLineElementObjectConverter))]
    public class SvgLineElement : SvgElement, ISvgLine
    {
        public SvgLineElement(XmlNode xn, SvgProperties inhProps)
            : base(xn, inhProps)
        {
            this.CreateRegion();
        }

        /// <summary>
        /// Stores the four coordinates before CreateRegion reads them back.
        /// </summary>
        public SvgLineElement(float x1, float y1, float x2, float y2)
        {
            this.SetValue("x1", x1);
            this.SetValue("y1", y1);
            this.SetValue("x2", x2);
            this.SetValue("y2", y2);
            this.CreateRegion();
        }

        [Category("SVG Element Line")]
        [Description("Koordinaten des ersten Punktes")]
        public Point P1
        {
            get
            {
                // Reading returns integer coordinates. Setting writes both attributes and rebuilds
                // the region.
                return new Point(this.GetIntValue("x1"), this.GetIntValue("y1"));
            }
            set
            {
                this.SetValue("x1", value.X);
                this.SetValue("y1", value.Y);
                this.CreateRegion();
            }
        }

        [Category("SVG Element Line")]
        [Description("Koordinaten des zweiten Punktes")]
        public Point P2
        {
            get
            {
                return new Point(this.GetIntValue("x2"), this.GetIntValue("y2"));
            }
            set
            {
                this.SetValue("x2", value.X);
                this.SetValue("y2", value.Y);
                this.CreateRegion();
            }
        }

        protected override string RootName{get{return "line";}}

        public override void CreateRegion()
        {
            float sx, sy, ex, ey;
            sx = this.GetValue("x1");
            sy = this.GetValue("y1");
            ex = this.GetValue("x2");
            ey = this.GetValue("y2");
            // Example: with a translate(5,0) matrix, the line (0,0)-(10,0) becomes (5,0)-(15,0)
            // and is saved into the attributes.
            if (!this.TransMatrix.IsIdentity)
            {
                using (GraphicsPath gp = new GraphicsPath())
                {
                    gp.AddLine(sx, sy, ex, ey);
                    this.ApplyTransform(gp);
                    // Resetting to identity keeps a later CreateRegion from applying the same
                    // transform a second time.
                    this.TransMatrix = new Matrix(1, 0, 0, 1, 0, 0);
                    sx = gp.PathPoints[0].X;
                    sy = gp.PathPoints[0].Y;
                    ex = gp.PathPoints[1].X;
                    ey = gp.PathPoints[1].Y;
                    this.SetValue("x1", sx);
                    this.SetValue("y1", sy);
                    this.SetValue("x2", ex);
                    this.SetValue("y2", ey);
                }
            }
            // Runs before the line is added, so that _path is set up before it holds this line.
            this.InitPath();
            this._path.AddLine(sx, sy, ex, ey);
            // A separate temporary path builds the region and is disposed once InitRegion returns.
            using (GraphicsPath gp = new GraphicsPath())
            {
                gp.AddLine(sx, sy, ex, ey);
                this.InitRegion(gp);
            }
        }

        public override string ToString()
        {
            return "";  
        }
    }
}
