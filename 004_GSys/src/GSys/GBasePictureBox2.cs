/*
 * Keeps the same bitmap or SVG sources as GBasePictureBox but assigns the chosen image to
 * PictureBox.Image and lets the base control draw it. SetPicToImg picks the source, renders an SVG
 * at client size when needed, and owns only that render in _ImgSvg. OnResize calls it with null so
 * that an SVG is rendered again at the new size. ReleaseImages frees the sources during Dispose.
 */
namespace GSys
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using System.Xml;
    
    using Svg;

    /// <summary>
    /// Variant built on the standard PictureBox, which zooms the image itself. It reads only the
    /// shared control state from XML and writes text, border and padding back.
    /// </summary>
    public abstract class GBasePictureBox2
        : SysActionPictureBox
    {
        private static GXmlEnumProps _Props;

        static GBasePictureBox2()
        {
            InitStatic();
        }
        
        /// <summary>
        /// The original and the last SVG render assigned to Image are disposed.
        /// </summary>
        private void ReleaseImages()
        {
            if (_ImgOrg != null)
                _ImgOrg.Dispose();

            if (_ImgSvg != null)
                _ImgSvg.Dispose();

            _ImgSvg = null;

            _ImgOrg = null;
            _SvgOrg = null;
        }

        public GBasePictureBox2()
            : base()
        {
            // If InitInst throws, the control is disposed before the exception leaves the
            // constructor.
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
        
        public virtual bool NameId
        {
            get
            {
                return _NameId;
            }
        }
        
        protected override void ExecStateFromXmlDoc(GXmlElement inxml)
        {
            // Only the shared control state is read, so this variant takes no picture, text or
            // padding from its own XML.
            GSysCtrl.StateFromXmlDoc(inxml);
        }

        protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
            GXmlElement gxe;
            uint n;
            int cnt;
            
            GSysCtrl.StateToXmlDoc(inxml, fmt);
                        
            // Writes only into children already present in inxml whose names map to an IdProp
            // value; missing ones are not created.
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
                        // The border comes from the PictureBox.BorderStyle property, since this
                        // class keeps no border field of its own.
                        GBorderStyle.FmtStyle(this.BorderStyle, gxe);
                        break;

                    case (int)(IdProp.PIdPadding):
                        GPadding.FmtPadding(this.Padding, gxe);
                        break;
                }
            }
        }
        
        protected override void OnResize(EventArgs ea)
        {
            //force recalc I hope
            SetPicToImg(null);
        }

        /// <summary>
        /// Returns true only when pic was non-null and a source exists. A null pic keeps the stored
        /// source and only renders it again.
        /// </summary>
        protected bool SetPicToImg(object pic)
        {
            bool ok = (pic != null);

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
                // A bitmap source is shown directly, and any earlier SVG render stays in _ImgSvg
                // until the next render or ReleaseImages.
                this.Image = _ImgOrg;
            }
            else
            {
                if (_SvgOrg == null)
                    ok = false;
                else
                {
                    int nw, nh;
                    
                    nw = Width - Padding.Left - Padding.Right;
                    nh = Height - Padding.Top - Padding.Bottom;
                    
                    // The new render is assigned to Image before the old one is disposed, so the
                    // PictureBox never points at a disposed bitmap during the swap.
                    Image old = _ImgSvg;
                    _ImgSvg = SvgToImg.GetImg(_SvgOrg.XmlEle, nw, nh);
                    this.Image = _ImgSvg;
                    if (old != null && old != _ImgSvg)
                        old.Dispose();
                }
            }
            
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

        protected GXmlElement _SvgOrg;
        protected Image _ImgOrg;
        private Image _ImgSvg;
        private bool _NameId;
        
        private void InitInst()
        {
            TabStop = false;
            // Zoom makes the base PictureBox scale the image to fit while keeping its aspect
            // ratio.
            this.SizeMode = PictureBoxSizeMode.Zoom;
            _NameId = false;

            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
        }

        private static void InitStatic()
        {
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
