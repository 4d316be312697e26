/*
 * Adds XML-driven appearance to a check box. ExecStateFromXmlDoc first hands the element to
 * GSysCtrl, then scans its attributes for an image list, an image and picture names. It then reads
 * child elements for flat style, alignments, appearance, auto-check, picture size and checked back
 * colour. Names are matched through a GXmlEnumProps table built once from the two private enums,
 * and the resulting codes select the switch cases. Picture names and the checked colour are kept
 * in protected fields, so a derived class can build checked and unchecked visuals from them.
 * Writing state back only delegates to GSysCtrl.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;


namespace GSys
{
    public abstract class GBaseCheckBox : ActionCheckBase
    {
        /// <summary>
        /// Shared by all instances and built by the static constructor before any instance exists.
        /// </summary>
        private static GXmlEnumProps _Props;
        /// <summary>
        /// The values are the switch codes. Enum.GetNames orders names by value, so each value
        /// equals the index of its name in the Props array.
        /// </summary>
        private enum IdProp : int
        {
            PIdBackColorChecked = 8,
            PIdPictureSize      = 7,
            PIdThreeState       = 6,
            PIdCheckAlign       = 5,
            PIdAutoCheck        = 4,
            PIdAppearance       = 3,
            PIdTextAlign        = 2,
            PIdImageAlign       = 1,
            PIdFlatStyle        = 0
        };
        /// <summary>
        /// As with IdProp, each value equals the position of its name in the Attrs array.
        /// </summary>
        private enum IdAttr : int
        {
            AIdPictureChecked = 3,
            AIdPicture        = 2,
            AIdImage          = 1,
            AIdImageList      = 0
        };

        // The 'added' attrs and props :
        protected GSysString _picnam, _picnamChecked;
        /// <summary>
        /// Assigned only when a PictureSize child is read.
        /// </summary>
        protected GSize _pictureSize;
        /// <summary>
        /// Color.Empty means no checked colour was configured.
        /// </summary>
        protected Color _BackColorChecked;



        static GBaseCheckBox()
        {
            InitStatic();
        }

        public GBaseCheckBox()
            : base()
        {
            try
            {
                InitInst();
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// The image list is cleared before base disposal, and the finally ensures
        /// base.Dispose(true) still runs if clearing throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ClearImageList();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else base.Dispose(false);
        }
        private void ClearImageList()
        {
            // Detaches the list from the control; the list object itself is not disposed here.
            this.ImageList = null;
        }
        protected override void ExecStateFromXmlDoc(GXmlElement inxml)
        {
            GSysCtrl.StateFromXmlDoc(inxml);

            // Reset on every load, so names from an earlier element do not carry over.
            _picnam = _picnamChecked = null;
            _BackColorChecked = Color.Empty;

            // A null element yields zero attributes and zero children, so both loops are skipped.
            int attrs = inxml == null ? 0 : inxml.Attrs;

            for (UInt32 i = 1u;
                 i <= attrs;
                 i++)
            {
                // Attributes are handled before children, which matters because the PictureSize
                // child scales the image named by the Picture attribute read here.
                switch (_Props.GetXmlAttr(i, inxml))
                {
                    case (int)IdAttr.AIdImageList:
                        {
                            GSysString imlnam = inxml.GetSAttr("ImageList");
                            // Looks up the named list, attaches it, and takes the image index from
                            // the element relative to that list.
                            GImageList imlst = Module1.GetImageLists().GetImageList(imlnam);
                            this.ImageList = imlst.List;
                            this.ImageIndex = inxml.GetImageIndex(imlst, null);
                        }
                        break;
                    case (int)IdAttr.AIdImage:
                        {
                            GSysString picnam = inxml.GetSAttr("Picture");
                            this.Image = Module1.GetPictureList().GetPicture(picnam);
                        }
                        break;
                    case (int)IdAttr.AIdPicture:
                        // Only the name is stored; the image is produced from it later.
                        _picnam = inxml.GetSAttr("Picture");
                        break;
                    case (int)IdAttr.AIdPictureChecked:
                        _picnamChecked = inxml.GetSAttr("PictureChecked");
                        break;
                }
            }


            int n = inxml == null ? 0 : inxml.Childs;

            for (UInt32 i = 1u;
                 i <= n;
                 i++)
            {
                XmlElement xmle = inxml.NthXmlEle(i);
                GXmlElement ge = null;
                if (xmle != null) ge = new GXmlElement(xmle);

                switch (_Props.GetXmlProp(ge))
                {
                    case (int)IdProp.PIdFlatStyle:
                        this.FlatStyle = ge.GetFlatStyle();
                        break;
                    case (int)IdProp.PIdImageAlign:
                        {
                            ContentAlignment c = ImageAlign;
                            ImageAlign = ge.GetContentAln(c);
                        }
                        break;
                    case (int)IdProp.PIdTextAlign:
                        {
                            ContentAlignment c = TextAlign;
                            TextAlign = ge.GetContentAln(c);
                        }
                        break;
                    case (int)IdProp.PIdAppearance:
                        this.Appearance = ge.GetAppearance();
                        break;
                    case (int)IdProp.PIdAutoCheck:
                        this.AutoCheck = ge.ParseInTxtTrue();
                        break;
                    case (int)IdProp.PIdCheckAlign:
                        {
                            ContentAlignment c = CheckAlign;
                            CheckAlign = ge.GetContentAln(c);
                        }
                        break;
                    // ThreeState is a recognised name but changes nothing.
                    case (int)IdProp.PIdThreeState:
                        break;
                    // Scales the Picture named earlier to W by H. If no image comes back, the
                    // current Image is kept, but the size is still stored.
                    case (int)IdProp.PIdPictureSize:
                        {
                            GSize siz = new GSize(ge);
                            Image pic = Module1.GetDbsManager().GetScaledImage(_picnam, siz.W, siz.H);
                            _pictureSize = siz;
                            if (pic != null) Image = pic;
                        }
                        break;
                    // Resolves the inner text through the shared colour table.
                    case (int)IdProp.PIdBackColorChecked:
                        {
                            GSysString s = ge.SysInText;
                            Color c = Module1.GetColors().GetColor(s);
                            _BackColorChecked = c;
                        }
                        break;
                }
            }
        }

        protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
            GSysCtrl.StateToXmlDoc(inxml, fmt);
        }




        private void InitInst()
        {
            _picnam = _picnamChecked = null;
            _BackColorChecked = Color.Empty;
        }
        /// <summary>
        /// Runs once per type, from the static constructor.
        /// </summary>
        private static void InitStatic()
        {
            _Props = new GXmlEnumProps();

            _Props.Props = Enum.GetNames(typeof(IdProp));
            _Props.Attrs = Enum.GetNames(typeof(IdAttr));
        }

    }
}
