/*
 * Renders an SVG XML node into an image of the given size, using a temporary SvgObject that is
 * disposed after rendering. A null node returns null.
 */
namespace Svg
{
    using System.Xml;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;

    public class SvgToImg
    {
        /// <summary>
        /// The private constructor blocks instances, because GetImg is static.
        /// </summary>
        private SvgToImg() { }

        public static Image GetImg(XmlNode sourceXml, int width, int height)
        {
            Image img = null;
            if (sourceXml != null)
            {
                using (SvgObject sobj = new SvgObject())
                {
                    sobj.SvgNode = sourceXml;
                    // The image is obtained before the using block disposes sobj.
                    img = SvgExec.GetImage(sobj, width, height);
                }
            }
            return img;
        }
    }
}
