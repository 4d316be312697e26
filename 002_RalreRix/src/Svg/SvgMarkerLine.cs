/*
 * Extends the SVG line with one marker at each end. The second marker starts as Marker.None. A
 * marker is written to XML and drawn only when its kind is not None, and always after the base
 * line.
 */
namespace Svg
{
    using System.Drawing;
    using System.Xml;
    using System.ComponentModel;
    using System.Drawing.Drawing2D;

    public class SvgMarkerLine : SvgLineElement
    {
        SvgMarker marker1;
        SvgMarker marker2;

        public SvgMarkerLine(XmlNode xn, SvgProperties inhProps)
            : base(xn, inhProps)
        {
            // The two markers differ only in the boolean passed to SvgMarker, and each keeps a
            // reference to this line.
            this.marker1 = new SvgMarker(this, true);
            this.marker2 = new SvgMarker(this, false);
            // Only the first marker keeps the default kind that SvgMarker gives it.
            this.marker2.Marker = Marker.None;
        }

        public SvgMarkerLine(float x1, float y1, float x2, float y2)
            : base(x1, y1, x2, y2)
        {
            this.marker1 = new SvgMarker(this, true);
            this.marker2 = new SvgMarker(this, false);
            this.marker2.Marker = Marker.None;
        }

        [Browsable(true)]
        [Category("SVG ArrowLine")]
        [Description("Koordinaten des ersten Markers")]
        public SvgMarker Marker1
        {
            get { return this.marker1; }
            // The setters accept any value. A null marker would throw in FormatMe or DrawMe, which
            // dereference both fields.
            set { this.marker1 = value; }
        }

        [Browsable(true)]
        [Category("SVG ArrowLine")]
        [Description("Koordinaten des zweiten Markers")]
        public SvgMarker Marker2
        {
            get { return this.marker2; }
            set { this.marker2 = value; }
        }

        /// <summary>
        /// The base node is returned, while the markers are written into xn, the node passed in.
        /// </summary>
        public override XmlNode FormatMe(XmlNode xn)
        {
            XmlNode node = base.FormatMe(xn);
            if (this.marker1.Marker != Marker.None) this.marker1.FormatMe(xn);
            if (this.marker2.Marker != Marker.None) this.marker2.FormatMe(xn);
            return node;
        }

        public override void DrawMe(Graphics g, bool selected)
        {
            base.DrawMe(g, selected);
            if (this.marker1.Marker != Marker.None)
            {
                // SetPointsArr runs on each draw, just before DrawMe, so the marker is built from
                // the line's current endpoints.
                this.marker1.SetPointsArr();
                this.marker1.DrawMe(g);
            }

            if (this.marker2.Marker != Marker.None)
            {
                this.marker2.SetPointsArr();
                this.marker2.DrawMe(g);
            }
        }
    }
}
