/*
 * Represents an SVG image element that keeps its position in a transformation matrix, builds a
 * hit-test region from its rectangle and draws a picture scaled to fit that rectangle. The
 * constructors set or read x, y, width and height and then call CreateRegion. The picture comes
 * from SetImage, which reads the href value: a file path after "file:", a database lookup for
 * "Img:" references, or otherwise a gray bitmap the size of the element. DrawMe paints the picture
 * centred in the box with its aspect ratio kept.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using System.ComponentModel;
using System.IO;

namespace Svg
{
    public class SvgImageElement : SvgElement
    {
        string _href;
        Image _img;
        GraphicsPath _path = new GraphicsPath();
        /// <summary>
        /// Assigned only when width and height are both positive; until then it stays null.
        /// </summary>
        Region _reg;

        public SvgImageElement(XmlNode xn, SvgProperties inhProps)
            : base(xn, inhProps)
        {
            CreateRegion();

            // A missing or empty href leaves _img null, so DrawMe draws only the base element.
            XmlNode hrefNode = xn.Attributes.GetNamedItem("href");
            if (hrefNode != null && !string.IsNullOrEmpty(hrefNode.Value))
            {
                _href = hrefNode.Value;
                SetImage();
            }
        }

        public SvgImageElement(Rectangle r)
        {
            SetValue("x", r.X);
            SetValue("y", r.Y);
            SetValue("width", r.Width);
            SetValue("height", r.Height);

            CreateRegion();
        }

        [Category("SVG Element Image")]
        [Description("Breite und Höhe des Bildbereichs")]
        public Size Size
        {
            get { return new Size(GetIntValue("width"), GetIntValue("height")); }
            set
            {
                SetValue("width", value.Width);
                SetValue("height", value.Height);
                // Rebuilds the region so hit-testing follows the new size.
                CreateRegion();
            }
        }

        [Description("Image")]
        [Category("SVG Element Image")]
        public string Picture
        {
            get
            {
                return _href;
            }
            set
            {
                _href = value;
                props.Set("href", _href);
                SetImage();
            }
        }

        [Browsable(false)]
        public override Region Region
        {
            get { return _reg; }
        }

        public override XmlNode FormatMe(XmlNode xn)
        {
            XmlElement node = xn.OwnerDocument.CreateElement("image");
            xn.AppendChild(base.FormatMe(node));
            return xn;
        }

        public override void CreateRegion()
        {
            float x = GetValue("x");
            float y = GetValue("y");

            float dx = GetValue("width");
            float dy = GetValue("height");
            if (dx > 0 && dy > 0)
            {
                // Moves a nonzero offset into TransMatrix and zeroes x and y. For example, x=10,
                // y=20 becomes Translate(10, 20), so a later call finds 0, 0 and does not
                // translate again.
                if (x != 0 || y != 0)
                {
                    TransMatrix.Translate(x, y);
                    SetValue("x", 0f);
                    SetValue("y", 0f);
                }

                _path.Reset();
                RectangleF r = new RectangleF(0, 0, dx, dy);
                _path.AddRectangle(r);

                // Transforms a copy so _path keeps the untransformed rectangle for the next
                // rebuild.
                using (GraphicsPath gpTmp = new GraphicsPath())
                {
                    gpTmp.AddPath(_path, false);
                    gpTmp.Transform(TransMatrix);
                    _reg = new Region(gpTmp);
                }
            }
        }

        public override void DrawMe(Graphics g, bool selected)
        {
            base.DrawMe(g, selected);

            if (_img != null)
            {
                float x = GetValue("x");
                float y = GetValue("y");

                float dx = GetValue("width");
                float dy = GetValue("height");

                float d1 = _img.Width;
                float d2 = _img.Height;
                // Fits the picture inside the box. For a 200x100 image in a 100x100 box, fRatio=2,
                // rHeigth=min(200,100)=100 is the drawn width and rWidth=min(50,100)=50 is the
                // drawn height. posX=x and posY=25+y centre it vertically.
                float fRatio =  d1/ d2;

                float rHeigth =System.Math.Min(dy*fRatio,dx);
                float rWidth =System.Math.Min(dx/fRatio,dy);

                float posX = 0;
                float posY = 0;

                posX = (dx - rHeigth)/2+x;
                posY = (dy - rWidth)/2+y;

                g.DrawImage(_img, posX, posY,  rHeigth, rWidth);
            }
        }

        private void SetImage()
        {
            if (!string.IsNullOrEmpty(_href))
            {
                if (_href.StartsWith("file:"))
                {
                    // Strips the five-character "file:" prefix. If the path does not exist, _img
                    // keeps its previous value.
                    string fi = _href.Substring(5);

                    if(File.Exists(fi))
                    {
                        _img = Image.FromFile(fi);
                    }
                }
                else if(_href.StartsWith("Img:"))
                {
                    if(SvgObject.DBsMgr!=null)
                    {
                        // The full href, prefix included, is passed as the lookup key.
                        _img = SvgObject.DBsMgr.LoadImgFromDBs(_href);
                    }
                }
                else
                {
                    // Width and height are truncated to whole pixels for the gray placeholder
                    // bitmap.
                    int dx = (int)GetValue("width");
                    int dy = (int)GetValue("height");

                    Bitmap b = new Bitmap(dx, dy);

                    for (int i = 0; i < b.Width; i++)
                    {
                        for (int j = 0; j < b.Height; j++)
                        {
                            b.SetPixel(i, j, Color.Gray);
                        }
                    }

                    _img = b;
                }
            }
        }
    }
}
