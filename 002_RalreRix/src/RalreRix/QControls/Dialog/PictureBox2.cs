/*
 * Defines a designer picture control that shows either a bitmap or an SVG drawing, selected by a
 * reference string in Picture. Setting Picture finds a marker in the string, loads the bitmap or
 * the SVG XML through Designer.DatabaseManager, and then calls RecalculatePictureSize to put the
 * result into Image. A bitmap is shown as loaded, while an SVG is rendered to a bitmap sized from
 * the control's size minus padding. The orgImg and orgSvg fields hold the loaded source between
 * these steps, and Dispose releases both the source and the shown image. Like the other dialog
 * controls, it shares one static property-name list and renames itself through the design-time
 * Site.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Svg;
using CyveRio.DsgControls;
using DsgControls = CyveRio.DsgControls;
using Util = CyveRio.DsgControls.Util;
namespace RalreRix.QControls.Dialog
{
    /// <summary>
    /// Maps PictureBox2 to its four binding names; the array is returned as a fixed-size IList.
    /// </summary>
    public class PictureBox2Bindable : IBindable
    {
        private string[] _bindings = new string[4] { "Descriptor", "HelpUrl", "ObjIndex", "PictList" };
        public Type Type => typeof(PictureBox2);
        public IList Bindings => _bindings;
    }
}

namespace RalreRix.QControls.Dialog
{
    [Designer(typeof(QDesigner.PictureBox2Designer))]
    [TypeConverter(typeof(PropertyConverter))]
    public class PictureBox2 : System.Windows.Forms.PictureBox, IDialog, IPictureControl
    {
        private DsgControls.LanguageContainer lngC = new DsgControls.LanguageContainer();
        private DsgControls.LanguageContainer lngT = new DsgControls.LanguageContainer();
        private static ArrayList refList;
        private BindTo bindTo;
        private string selLang = "de";
        /// <summary>
        /// Raw reference string; the Picture setter uses the "Img:" or "SVG:" marker in it to
        /// choose how to load.
        /// </summary>
        private string picture;
        /// <summary>
        /// Source bitmap from the last "Img:" load; it can be the same object as Image.
        /// </summary>
        private Image orgImg;
        /// <summary>
        /// Parsed svg element from the last "SVG:" load; it is rendered again each time
        /// RecalculatePictureSize runs.
        /// </summary>
        private System.Xml.XmlElement orgSvg;

        private string xpoName = "";
        private string helpKwd = "";

        /// <summary>
        /// Fills the shared name list once, before the first instance exists.
        /// </summary>
        static PictureBox2()
        {
            refList = new ArrayList();
            refList.Add("Anchor");
            refList.Add("BackColor");
            refList.Add("BindTo");
            refList.Add("BorderStyle");
            refList.Add("DsgName");
            refList.Add("ForeColor");
            refList.Add("Location");
            refList.Add("Padding");
            refList.Add("Picture");
            refList.Add("Size");
            refList.Add("SizeMode");
            refList.Add("TabIndex");
            refList.Add("ToolTipText");
            refList.Add("Visible");
            refList.Add("XpoName");
            refList.Add("HelpKwd");
        }
        public PictureBox2()
        {
            // Zoom scales the image to fit the control while keeping its aspect ratio.
            this.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;

            this.bindTo = new BindTo(this.GetType());
            // New instances start at 200 by 200 pixels.
            this.Size = new Size(200, 200);
            this.Resize += new EventHandler(PictureBox_Resize);
        }
        protected override void Dispose(bool disposing)
        {
            // After an "Img:" load, Image and orgImg are one object, so the reference check keeps
            // it from being disposed twice; only a separate source bitmap is released here.
            if (this.orgImg != null && !ReferenceEquals(this.orgImg, this.Image))
            {
                this.orgImg.Dispose();
                this.orgImg = null;
            }
            // Releases whatever is shown, either the loaded bitmap or an SVG rendering, and clears
            // the reference before base disposal runs.
            if (this.Image != null)
            {
                this.Image.Dispose();
                this.Image = null;
            }
            base.Dispose(disposing);
        }

        // dialog control properties
        [Category("Quindos specific")]
        [Description("DsgName")]
        public string DsgName
        {
            // Works only when the control is sited; the name lives in the design container.
            get { return this.Site.Name; }
            set
            {
                // A name found in the container, even this control's own, shows the message and
                // keeps the old name.
                if (this.Site.Container.Components[value] != null)
                {
                    MessageBox.Show(value.ToString() + Util.GetLng(" already exists!"));
                    return;
                }
                this.Site.Name = value;
            }
        }
        [Category("Quindos specific")]
        [Description("HelpKeyword")]
        public string HelpKwd
        {
            get { return this.helpKwd; }
            set { this.helpKwd = value; }
        }
        [TypeConverter(typeof(LngTextConverter))]
        [Editor(typeof(NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("sprachabhängige Texte")]
        [Category("Quindos specific")]
        public DsgControls.LanguageContainer LanguageText
        {
            get { return this.lngC; }
            set
            {
                this.lngC = value;
            }
        }
        [TypeConverter(typeof(LngTextConverter))]
        [Editor(typeof(NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("sprachabhängige ToolTips")]
        [Category("Quindos specific")]
        public DsgControls.LanguageContainer ToolTipText
        {
            get { return this.lngT; }
            set
            {
                this.lngT = value;
            }
        }
        [Category("Quindos specific")]
        [Description("Export Name für Process Instructions")]
        public string XpoName
        {
            get { return this.xpoName; }
            set
            {
                string tstName = value;
                // Stores the value as typed when XpoNameValid returns true, otherwise the
                // replacement left in tstName.
                xpoName = Util.XpoNameValid(value, ref tstName) ? value : tstName;
            }
        }
        [Category("Quindos specific")]
        [Description("Picture")]
        public string Picture
        {
            get { return this.picture; }
            set
            {
                // The string is stored before loading, so Picture keeps the new value even if the
                // load below fails.
                this.picture = value;
                this.orgImg = null;
                // Any exception here, including the one raised when the value is null, is caught
                // and ignored, leaving Image as it was.
                try
                {
                    // The marker may appear anywhere in the string, not only at its start; when
                    // both markers are present, "Img:" is checked first and wins.
                    if (this.picture.IndexOf("Img:") > -1)
                    {
                        this.orgSvg = null;
                        this.orgImg = Designer.DatabaseManager.LoadImgFromDBs(this.picture);
                    }
                    else if (this.picture.IndexOf("SVG:") > -1)
                    {
                        this.orgImg = null;
                        string strXML = Designer.DatabaseManager.LoadSysStringFromDBs(this.picture);
                        System.IO.StringReader stringReader = new System.IO.StringReader(strXML);
                        // Create the XML document container.
                        System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                        // With no resolver, loading does not fetch external DTDs or entities named
                        // in the XML.
                        xmlDoc.XmlResolver = null;
                        // Load the XML into the document container.
                        xmlDoc.Load(stringReader);
                        // the svg element may be wrapped in one or two "Root" elements
                        System.Xml.XmlElement root = xmlDoc["Root"];
                        if (root != null)
                        {
                            System.Xml.XmlElement root2 = root["Root"];
                            if (root2 != null)
                            {
                                this.orgSvg = root2["svg"];
                            }
                            else
                            {
                                this.orgSvg = root["svg"];
                            }
                        }
                        else
                        {
                            this.orgSvg = xmlDoc["svg"];
                        }
                    }
                    // Runs only after a load without an exception, turning the loaded source into
                    // the shown Image.
                    this.RecalculatePictureSize();
                }
                catch
                {
                }
            }
        }
        [Browsable(false)]
        public string SelectedLanguage
        {
            get { return this.selLang; }
            set
            {
                this.selLang = value;
            }
        }
        // end of dialog control properties
        //--------------------------------

        //--------------------------------
        // dialog control interface
        [Browsable(false)]
        public ArrayList RefList
        {
            get { return refList; }
        }

        [Browsable(false)]
        public BindTo BindTo
        {
            get { return this.bindTo; }
            set
            {
                this.bindTo = value;
            }
        }

        public void UpdateLang(string lng)
        {
            this.Text = lngC.Text(lng);
        }

        public void PropertyValueChanged(PropertyValueChangedEventArgs e)
        {
        }
        // end of dialog control interface
        //--------------------------------

        private void RecalculatePictureSize()
        {
            // A loaded bitmap takes priority and is shown as the very same object, without a copy.
            if (this.orgImg != null)
            {
                this.Image = this.orgImg;
            }
            else if(this.orgSvg != null)
            {
                // Padding.Horizontal is already Left plus Right, and it is subtracted twice; with
                // a 200 by 200 control and 5 pixels of padding on each side, w and h are 200 - 2 *
                // 10 = 180.
                int w = this.Width - 2 * this.Padding.Horizontal;
                int h = this.Height - 2 * this.Padding.Vertical;
                this.Image = SvgToImg.GetImg(this.orgSvg, w, h);
            }
        }
        private void PictureBox_Resize(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Explicit IDialog members pass through to the inherited Location and Size.
        /// </summary>
        Point IDialog.Location { get { return this.Location; } set { this.Location = value; } }
        Size IDialog.Size { get { return this.Size; } set { this.Size = value; } }
    }
}
