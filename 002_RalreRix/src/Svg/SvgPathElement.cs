/*
 * Represents an SVG path whose "d" string is parsed into a segment list and turned into a
 * GraphicsPath, which is then copied into the element's region. The path is built by walking the
 * segments while tracking the current point and the start of the current subpath. The fill-rule
 * property sets the FillMode afterwards. Building the element from XML or assigning D both trigger
 * this rebuild.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Svg
{
    /// <summary>
    /// The &lt;path> element is the generic element to define a shape. All the basic shapes can be created with the path element.
    /// </summary>
    public class SvgPathElement : SvgElement
    {

        #region " Construktor / Destruktor "

        /// <summary>
        /// The base constructor fills the properties from the node and the inherited properties, so
        /// "d" is already readable when CreateRegion runs here.
        /// </summary>
        public SvgPathElement(XmlNode xn, SvgProperties inhProps) : base(xn, inhProps)
        {

            this.CreateRegion();

        }

        public SvgPathElement(string d)
        {

            // Going through the D setter, not the store directly, is what builds the path and
            // region for this constructor.
            this.D = d;

        }

        #endregion

        #region " Properties "

        [Category("SVG Element Path"), Description("Pfadbeschreibung")]
        public string D
        {
            get { return _props.GetString("d"); }
            // Every assignment rebuilds the path and region, so the geometry follows the new
            // string.
            set { _props.SetString("d", value); this.CreateRegion(); }
        }

        #endregion

        #region " overrides "

        protected override string RootName
        {
            get { return "path"; }
        }

        public override void CreateRegion()
        {

            string strData = _props.GetString("d");

            SvgPathSegList newPathList = new SvgPathSegList(strData, false);
            this.CreateGraphicsPath(newPathList);

            using (GraphicsPath path = new GraphicsPath())
            {
                // The shape is copied into a temporary path that is disposed after InitRegion; an
                // empty _path is not copied, so the region is built from an empty path.
                if (_path.PointCount > 0) path.AddPath(_path, false);
                this.InitRegion(path);
            }

        }

        #endregion

        #region " Private Implementation "

        private void CreateGraphicsPath(SvgPathSegList pathSegList)
        {

            this.InitPath();

            // ptStart remembers where the current subpath began, for close-path, and ptCur is the
            // point each segment starts from; both begin at the origin, so a path that opens with
            // a lineto draws from (0,0).
            PointF ptStart = new PointF(0, 0);
            PointF ptCur = new PointF(0, 0);

            foreach (SvgPathSeg oPathSeg in pathSegList.Segments)
            {

                if (oPathSeg is SvgPathSegMoveto)
                {
                    SvgPathSegMoveto oMove = (SvgPathSegMoveto)oPathSeg;

                    // Starting a new figure keeps the next segment from being joined to the
                    // previous subpath.
                    _path.StartFigure();
                    ptCur = ptStart = oMove.Position;

                }
                else if (oPathSeg is SvgPathSegLineto)
                {
                    SvgPathSegLineto oLine = (SvgPathSegLineto)oPathSeg;

                    PointF ptNow = oLine.Position;
                    // Lines start from the tracked current point, so "M 10 10 L 20 10" adds a line
                    // from (10,10) to (20,10).
                    _path.AddLine(ptCur.X, ptCur.Y, ptNow.X, ptNow.Y);
                    ptCur = ptNow;

                }
                else if (oPathSeg is SvgPathSegCurveto)
                {
                    SvgPathSegCurveto oArc = (SvgPathSegCurveto)oPathSeg;

                    PointF ptEnd = oArc.Position;
                    PointF ctrlPt1 = oArc.CubicX1Y1;
                    PointF ctrlPt2 = oArc.CubicX2Y2;
                    _path.AddBezier(ptCur.X, ptCur.Y, ctrlPt1.X, ctrlPt1.Y, ctrlPt2.X, ctrlPt2.Y, ptEnd.X, ptEnd.Y);
                    ptCur = ptEnd;

                }
                else if (oPathSeg is SvgPathSegArc)
                {

                    SvgPathSegArc oArc = (SvgPathSegArc)oPathSeg;
                    PointF ptEnd = oArc.Position;
                    // An arc ending at the current point adds nothing, but ptCur is still updated
                    // below.
                    if (!ptCur.Equals(ptEnd))
                    {

                        // Sonderfall (falls die Radien 0 sind wird nur eine Linie gezeichnet)
                        if ((oArc.R1 == 0) || (oArc.R2 == 0))
                        {
                            _path.AddLine(ptCur, ptEnd);
                        }
                        else
                        {

                            CalculatedArcValues c = oArc.GetCalculatedArcValues();

                            using (GraphicsPath gp = new GraphicsPath())
                            {

                                gp.StartFigure();
                                // Bogen über die großen Achsen aufspannen
                                gp.AddArc(c.Cx - c.CorrRx, c.Cy - c.CorrRy, c.CorrRx * 2f, c.CorrRy * 2f, c.AngleStart, c.AngleExtent);

                                // Bogen an den Ursprung schieben
                                Matrix m = new Matrix();
                                m.Translate(-c.Cx, -c.Cy);
                                gp.Transform(m);

                                // Bogen um seinen Ursprung drehen um
                                // der Ellipse mit angulärem Offset abzubilden
                                m = new Matrix();
                                m.Rotate(oArc.Angle);
                                gp.Transform(m);

                                // Bogen wieder an seinen Ursprungt schieben
                                m = new Matrix();
                                m.Translate(c.Cx, c.Cy);
                                gp.Transform(m);

                                // und endlich zum GraphicsPath dazu
                                _path.AddPath(gp, true);
                            }
                        }
                    }
                    // Set for every arc, whether drawn as an arc, a line or not at all, so the
                    // next segment starts at the arc's end point.
                    ptCur = ptEnd;

                }
                else if (oPathSeg is SvgPathSegClosePath)
                {
                    _path.CloseFigure();
                    // CloseFigure joins the subpath back to its start, and ptCur returns there so
                    // a following segment begins at that start point.
                    ptCur = ptStart;
                }
            }

            // FillRule
            string fillRule = _props.GetString("fill-rule");
            // Only "evenodd" selects Alternate; every other value, including "nonzero", maps to
            // Winding.
            _path.FillMode = (fillRule == "evenodd") ? FillMode.Alternate : FillMode.Winding;

            // SetDefaultFillColor runs only when fill-rule is exactly "nonzero", not when it is
            // absent or has any other value.
            if (fillRule == "nonzero")
                this.SetDefaultFillColor();

        }

        #endregion

    }
}
