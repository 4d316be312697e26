/*
 * Static helpers for loading SVG markup from a file or a TextReader, returning the root XML
 * element, or null when loading fails. They also render an SvgObject into a bitmap of at least
 * 16×16 pixels. The remaining helpers read a color or width back from a SolidBrush, an
 * SvgDefsElement or a Pen, and fall back to Color.Empty or 0 for anything else.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace Svg
{
    /// <summary>
    /// Simple wrapper for XmlDocument
    /// </summary>
    public class SvgExec : SvgValue
    {

        #region " Construktor / Destruktor "

        /// <summary>
        /// The private constructor means no instance can be created outside the class, so only the
        /// static members are used.
        /// </summary>
        private SvgExec()
        {
        }

        #endregion

        #region " Public & protected interface "

        /// <summary>
        /// Returns null when the filename is null, when the file does not exist, or when loading
        /// throws, for example on malformed XML or an IO error, so callers must test for null.
        /// </summary>
        public static XmlNode GetSvgNode(string filename)
        {

            XmlNode xOut = null;

            if (filename != null)
            {
                if (System.IO.File.Exists(filename))
                {
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        // With no resolver, external DTDs and entities are not fetched while the
                        // document loads.
                        doc.XmlResolver = null;
                        doc.Load(filename);
                        xOut = doc.DocumentElement;
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return xOut;
        }

        /// <summary>
        /// Any exception while reading or parsing from the reader is swallowed and null is
        /// returned.
        /// </summary>
        public static XmlNode GetSvgNode(TextReader tr)
        {

            XmlNode xOut = null;

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(tr);
                xOut = doc.DocumentElement;
            }
            catch (Exception)
            {
            }

            return xOut;
        }

        public static Image GetImage(SvgObject svgObject, float width, float height)
        {

            // Each dimension is raised to at least 16 before it is truncated to int, so 10.7 ×
            // 40.9 gives a 16 × 40 bitmap, while Scale still receives the float 40.9.
            width = Math.Max(width, 16);
            height = Math.Max(height, 16);
            Bitmap bmp = new Bitmap((int)width, (int)height);

            try
            {
                using (Graphics graph = Graphics.FromImage(bmp))
                {
                    // die Figur stets bei (0|0) zeichnen
                    svgObject.Scale(graph, width, height);
                    svgObject.BaseShapes.Draw(graph);
                }

            }
            catch (Exception)
            {
                // If scaling or drawing throws, the partly drawn bitmap is disposed and null is
                // returned instead.
                bmp.Dispose();
                bmp = null;
            }

            return bmp;

        }

        public static Color GetColorFromBrush(object obj)
        {

            // Gesetztes StopColor (Brush) aus dem GraphicsPath wieder zurückgeben
            SolidBrush b = obj as SolidBrush;
            // A null or unrelated object fails both casts and falls through to Color.Empty.
            if (b != null)
                return b.Color;

            // für Gradienten
            SvgDefsElement d = obj as SvgDefsElement;
            if (d != null)
                return d.StopColor;

            return Color.Empty;

        }

        public static float GetWidthFromPen(object obj)
        {

            // Gesetztes FillColor (Pen) aus dem GraphicsPath wieder zurückgeben
            Pen p = obj as Pen;
            // Any non-Pen object, including null, yields a width of 0.
            if (p != null)
                return p.Width;

            return 0;

        }

        public static Color GetColorFromPen(object obj)
        {

            // Gesetztes FillColor (Pen) aus dem GraphicsPath wieder zurückgeben
            Pen p = obj as Pen;
            if (p != null)
                return p.Color;

            return Color.Empty;

        }

        #endregion

    }
}
