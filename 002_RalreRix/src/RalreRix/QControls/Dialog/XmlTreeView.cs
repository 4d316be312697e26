/*
 * Wraps the shared XmlTreeView as a designer dialog control that shows an XML document chosen by a
 * reference string. Setting XmlObj clears the current XmlDoc, then loads the XML text through
 * Designer.DatabaseManager when the string contains "XML:", parses it, and hands the result to the
 * base control. Like the other dialog controls, it has one static property-name list, renames
 * itself through the design-time Site, and stores its remaining settings as plain fields.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using CyveRio.DsgControls;
using DsgControls = CyveRio.DsgControls;
namespace RalreRix.QControls.Dialog
{
    [TypeConverter(typeof(PropertyConverter))]
    [Designer(typeof(QDesigner.XmlTreeViewDesigner))]
    public class XmlTreeView : DsgControls.XmlTreeView, IDialog
    {
        private DsgControls.LanguageContainer lngC = new DsgControls.LanguageContainer();
        private DsgControls.LanguageContainer lngT = new DsgControls.LanguageContainer();
        private static ArrayList refList;
        private string selLang = "de";
        private string xpoName = "";
        private string helpKwd = "";
        /// <summary>
        /// Reference string for the shown XML; it starts empty, so no document is loaded until
        /// XmlObj is set.
        /// </summary>
        private string xmlObj = "";
        private BindTo bindTo = null;

        /// <summary>
        /// Fills the shared name list once per type before first use; it includes the TreeViewMode
        /// and XmlObj names.
        /// </summary>
        static XmlTreeView()
        {
            refList = new ArrayList();
            refList.Add("DsgName");
            refList.Add("Dock");
            refList.Add("BorderStyle");
            refList.Add("Location");
            refList.Add("Size");
            refList.Add("BindTo");
            refList.Add("Anchor");
            refList.Add("TabIndex");
            refList.Add("TabStop");
            refList.Add("ToolTipText");
            refList.Add("Visible");
            refList.Add("XpoName");
            refList.Add("HelpKwd");
            refList.Add("TreeViewMode");
            refList.Add("XmlObj");
        }
        public XmlTreeView()
        {
            // Replaces the null starting value with a BindTo made for the runtime type.
            this.bindTo = new BindTo(this.GetType());
        }

        // dialog control properties
        [Category("Quindos specific")]
        [Description("DsgName")]
        public string DsgName
        {
            // Works through the design-time Site, so it needs the control to be placed in a
            // designer container.
            get { return this.Site.Name; }
            set
            {
                // Any component with that name, this control included, triggers the message and
                // leaves the name as it was.
                if (this.Site.Container.Components[value] != null)
                {
                    MessageBox.Show(value + Util.GetLng(" already exists!"));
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
        [Editor(typeof(DsgControls.NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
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
        [Editor(typeof(DsgControls.NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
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
                // If XpoNameValid returns false, the string the call left in tstName is stored
                // instead of the typed value.
                xpoName = Util.XpoNameValid(value, ref tstName) ? value : tstName;
            }
        }
        [Category("Quindos specific")]
        [Description("Xml Object")]
        public string XmlObj
        {
            get { return this.xmlObj; }
            set
            {
                this.xmlObj = value;
                // Clearing XmlDoc first means a failed load or a value without the marker leaves
                // the tree with no document, not the previous one.
                this.XmlDoc = null;
                // Exceptions from the lookup, the parse, or a null value are caught and ignored,
                // so the tree just stays empty.
                try
                {
                    if (this.xmlObj.IndexOf("XML:") > -1)
                    {
                        string strXML = Designer.DatabaseManager.LoadSysStringFromDBs(this.xmlObj);
                        StringReader stringReader = new StringReader(strXML);
                        // Create the XML document container.
                        XmlDocument xmlDoc = new XmlDocument();
                        // No resolver, so external DTDs or entities named in the loaded XML are
                        // not fetched.
                        xmlDoc.XmlResolver = null;
                        // Load the XML into the document container.
                        xmlDoc.Load(stringReader);
                        if (xmlDoc != null)
                        {
                            this.XmlDoc = xmlDoc;
                        }
                    }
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
            // Every XmlTreeView returns the same static list object.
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

        /// <summary>
        /// Does nothing, so a language switch leaves this control's text unchanged.
        /// </summary>
        public void UpdateLang(string lng)
        {
        }

        public void PropertyValueChanged(PropertyValueChangedEventArgs e)
        {
        }
        /// <summary>
        /// Explicit IDialog members forward to the inherited Location and Size.
        /// </summary>
        Point IDialog.Location { get { return this.Location; } set { this.Location = value; } }
        Size IDialog.Size { get { return this.Size; } set { this.Size = value; } }
    }
}
