/*
 * A picture control that paints its own background, border and a fitted image, where the image
 * comes either from a bitmap or from an SVG element rendered at the control's size. Settings are
 * read from and written to XML through the _Props name table. A Picture attribute is resolved
 * through the database manager and handed to SetPicToImg, which picks the source and derives
 * _Image. OnResize and OnPaintBackground then use _Image to redraw. ReleaseImages and Dispose free
 * what the control holds.
 */
namespace GSys
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    
    using System.Xml;
    
    using Svg;

    public abstract class GBasePictureBox
        : ActionControl
    {
        /// <summary>
        /// Name table shared by every instance and built once by the static constructor; it maps
        /// XML element and attribute names to the IdProp and IdAttr values used by the switches.
        /// </summary>
        private static GXmlEnumProps _Props;

        static GBasePictureBox()
        {
            InitStatic();
        }
        
        /// <summary>
        /// When _ImgOrg and _Image are the same object it is disposed once; otherwise each non-null
        /// image is disposed separately. The SVG source element is only dropped, not disposed.
        /// </summary>
        private void ReleaseImages()
        {
            if (_ImgOrg == _Image)
            {
                if (_ImgOrg != null)
                    _ImgOrg.Dispose();
                _ImgOrg = _Image = null;
            }
            else
            {
                if (_ImgOrg != null)
                    _ImgOrg.Dispose();
                if (_Image != null)
                    _Image.Dispose();
                _ImgOrg = _Image = null;
            }
            _SvgOrg = null;
        }

        public GBasePictureBox()
            : base()
        {
            // If InitInst throws, the half-built control is disposed and the exception still
            // propagates.
            bool ok = false;

            try
            {
                InitInst();
                ok = true;
            }
            finally
            {
                if (!ok)
                    base.Dispose(true);
            }
        }
        
        public virtual bool NameId { get { return _NameId; } }
        
        /// <summary>
        /// Returns a new Bitmap that keeps the aspect ratio, fits inside bw by bh and is never
        /// larger than the source; the caller owns it, and a null img gives null. Example: 400x200
        /// into 100x100 gives ratio 2, a=200 and b=50; a exceeds 100, so width is 100 and the
        /// result is 100x50.
        /// </summary>
        public static Image ScaleImageToWH(Image img, int bw, int bh)
        {
            Image otm = null;

            if (img != null)
            {
                double a, b, c, d, e, f, g, h, i;
                int j;

                i = img.Width;
                i /= (double)img.Height;
                h = (double)bh;
                a = h * i;
                c = (double)bw;
                b = c / i;

                if (a > c)
                {     //fit w
                    a = c;
                }
                else
                {     //fit h
                    b = h;
                }

                g = (double)img.Width;
                // Each side is capped at the source size, so 400x200 into 1000x1000 stays 400x200.
                f = (a < g) ? a : g;

                j = (int)f;

                e = (double)img.Height;
                d = (b < e) ? b : e;

                otm = new Bitmap(img, j, (int)d);
            }

            return otm;
        }
        
        protected override void ExecStateFromXmlDoc(GXmlElement inxml)
        {
            GXmlElement gxe;
            uint n;
            int cnt;
            string s;
            object pic;
            int nprp;
            GSysString gso2;

            // Shared control state is read first; the loops below then read only this class's own
            // children and attributes, and with a null inxml both loops run zero times.
            GSysCtrl.StateFromXmlDoc(inxml);

            cnt = (inxml != null) ? inxml.Childs : 0;
            for (n = 1; n <= cnt; n++)
            {
                XmlElement xe = inxml.NthXmlEle(n);

                gxe = null;
                if (xe != null)
                    gxe = new GXmlElement(xe);

                // Children are visited by 1-based index, and a null child is passed on as a null
                // gxe; names that map to no IdProp value fall through the switch.
                switch (nprp = _Props.GetXmlProp(gxe))
                {
                    case (int)(IdProp.PIdText):
                        gso2 = new GLanString(gxe);
                        this.Text = gso2.Value;
                        break;
            
                    case (int)(IdProp.PIdBorderStyle):
                        this._BorderStyle = GBorderStyle.Style(_BorderStyle, gxe);
                        break;

                    case (int)(IdProp.PIdSizeMode):
                        //no longer used
                        break;
                        
                    case (int)(IdProp.PIdPadding):
                        Padding pad = GPadding.GetPadding(gxe);
                        this.Padding = pad;
                        break;
                } //end switch
            }

            //attributes
            cnt = (inxml != null) ? inxml.Attrs : 0;
            for (n = 1; n <= cnt; n++)
            {
                switch (_Props.GetXmlAttr(n, inxml))
                {
                    case (int)IdAttr.AIdPicture:
                        // The stored name is resolved first, and the resulting picture (an Image
                        // or an SVG element) becomes the new source.
                        gso2 = inxml.GetSAttr("Picture");
                        s = Module1.GetDbsManager().ResolveName(gso2.Value);
                        pic = Module1.GetDbsManager().GetPicture(s);
                        SetPicToImg(pic);
                        break;

                    case (int)IdAttr.AIdNameId:
                        _NameId = inxml.GetBoolAttr("NameId", false);
                        break;
                        
                } //don't do unknown
            }
        }
        
        /// <summary>
        /// Fills in only the child elements already present in inxml whose names match an IdProp;
        /// missing ones are not created, and SizeMode and the attributes are not written.
        /// </summary>
        protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
            GXmlElement gxe;
            uint n;
            int cnt;
            
            GSysCtrl.StateToXmlDoc(inxml, fmt);
                        
            cnt = (inxml != null) ? inxml.Childs : 0;
            for (n = 1; n <= cnt; n++)
            {
                XmlElement xe = inxml.NthXmlEle(n);

                gxe = null;
                if (xe != null)
                    gxe = new GXmlElement(xe);

                switch (_Props.GetXmlProp(gxe))
                {
                    case (int)(IdProp.PIdText):
                        string st1 = this.Text;
                        GLanString.FmtLanString(gxe, st1);
                        break;

                    case (int)(IdProp.PIdBorderStyle):
                        GBorderStyle.FmtStyle(_BorderStyle, gxe);
                        break;

                    case (int)(IdProp.PIdPadding):
                        GPadding.FmtPadding(Padding, gxe);
                        break;
                } //end switch
            }
        }
        
        protected override void OnPaintBackground(PaintEventArgs pea)
        {
            // The whole visible clip area is filled with BackColor before the border and image are
            // drawn, because UserPaint and AllPaintingInWmPaint leave all painting to this
            // control.
            RectangleF clr = pea.Graphics.VisibleClipBounds;
            Graphics g = pea.Graphics;
            int n;
            SolidBrush brs1;

            brs1 = new SolidBrush(BackColor);
            g.FillRectangle(brs1, clr);
            brs1.Dispose();

            // Inset of the image from the edge: 1 for a single-line border, 2 for a 3D border or
            // none.
            n = 2;
            
            if (_BorderStyle == BorderStyle.FixedSingle)
                n = 1;

            Rectangle r = new Rectangle(0, 0, Width, Height);
            
            if (_BorderStyle == BorderStyle.FixedSingle)
            {
                Color c1 = Color.Black;
                ControlPaint.DrawBorder(g, r, c1, ButtonBorderStyle.Solid);
            }

            if (_BorderStyle == BorderStyle.Fixed3D)
            {
                ControlPaint.DrawBorder3D(g, r, Border3DStyle.Sunken, Border3DSide.All);
            }
            
            if (_Image != null)
            {
                float a, b, c, d, e, i;
                int nw, nh;

                // Example: Width 100, Height 50, FixedSingle and no padding give a 97x47 box. A
                // 200x100 image (ratio 2) gives c=min(94,97)=94 and b=min(48.5,47)=47, so it is
                // drawn 94x47 at (2.5, 1).
                nw = Width - 2 - n - Padding.Left - Padding.Right;
                nh = Height - 2 - n - Padding.Top - Padding.Bottom;

                i = (float)_Image.Width / (float)_Image.Height;
                e = (float)nh;
                d = (float)nw;

                a = e * i;
                c = (a < d) ? a : d;

                b = d / i;
                b = (b < e) ? b : e;

                float x, y;
                // Leftover space on each axis is split evenly, which centres the image inside the
                // padded box.
                x = (float)(Padding.Left + (d - c) * 0.5 + n);
                y = (float)(Padding.Top + (e - b) * 0.5 + n);

                g.DrawImage(_Image, x, y, c, b);
            }
        }

        protected override void OnResize(EventArgs ea)
        {
            //force recalc I hope
            SetPicToImg(null);
        }

        /// <summary>
        /// Stores pic as the new source when it is an SVG element or an Image (any other type
        /// leaves the sources as they were), then rebuilds _Image from them. Returns true only when
        /// pic was non-null and a source exists.
        /// </summary>
        protected bool SetPicToImg(object pic)
        {
            bool ok = (pic != null);
            // Only a derived render is held for disposal; _ImgOrg itself is never disposed here.
            Image prev = (_Image != _ImgOrg) ? _Image : null;

            if (ok)
            {
                if (pic is GXmlElement)
                {
                    _SvgOrg = (GXmlElement)pic;
                    _ImgOrg = null;
                }
                else if (pic is Image)
                {
                    _ImgOrg = (Image)pic;
                    _SvgOrg = null;
                }
            }

            if (_ImgOrg != null)
            {
                _Image = _ImgOrg;
            }
            else
            {
                if (_SvgOrg == null)
                    ok = false;
                else
                {
                    int nw, nh;
                    
                    // SVG output is sized to the client area minus padding, with no allowance for
                    // the border.
                    nw = Width - Padding.Left - Padding.Right;
                    nh = Height - Padding.Top - Padding.Bottom;
                    
                    _Image = SvgToImg.GetImg(_SvgOrg.XmlEle, nw, nh);
                }
            }
            
            if (prev != null && prev != _Image)
                prev.Dispose();

            Invalidate();

            return ok;
        }

        protected override void Dispose(bool If1)
        {
            if (If1)
            {
                try
                {
                    ReleaseImages();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        private double _Imgw;
        private double _Imgh;
        private int _Left;
        private int _Top;
        private int _Width;
        private int _Height;
        /// <summary>
        /// Source SVG element; set only when _ImgOrg is cleared, so at most one source is active.
        /// </summary>
        protected GXmlElement _SvgOrg;
        protected Image _ImgOrg;
        /// <summary>
        /// Image that gets painted: either _ImgOrg itself or an SVG render made from _SvgOrg.
        /// </summary>
        protected Image _Image;
        protected BorderStyle _BorderStyle;
        private bool _NameId;
        
        private void InitInst()
        {
            TabStop = false;

            _BorderStyle = BorderStyle.FixedSingle;
            _NameId = false;

            // Together these send all drawing through the paint handlers, repaint on every resize
            // and draw off-screen to avoid flicker.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
        }

        private static void InitStatic()
        {
            // Enum.GetNames lists names in order of value, so each name's position in these arrays
            // equals the enum value the switches test for.
            _Props = new GXmlEnumProps();
            _Props.Attrs = Enum.GetNames(typeof(IdAttr));
            _Props.Props = Enum.GetNames(typeof(IdProp));
        }

        private enum IdAttr
        {
            AIdNameId = 1,
            AIdPicture = 0,
        }

        private enum IdProp
        {
            PIdText = 0,
            PIdPadding = 3,
            PIdSizeMode = 2,
            PIdBorderStyle = 1,
        }
    }
}
