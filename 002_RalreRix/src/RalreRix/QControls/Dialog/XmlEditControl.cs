/*
 * Adds designer properties to the base XML editor control so a form designer can host it as a
 * dialog element. These cover language-dependent texts and tooltips, a binding descriptor, an
 * export name, a help keyword and an XML object reference. Setting XmlObj to a value that contains
 * "XML:" loads that text through DatabaseManager and parses it into the base control's XmlDoc. The
 * static property-name list is shared by every instance and returned through RefList. The IDialog
 * members pass Location and Size straight through to the control's own values.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using RalreRix.QDesigner;
using CyveRio.DsgControls;
using static RalreRix.Designer;

namespace RalreRix.QControls.Dialog
{
	[System.ComponentModel.Designer(typeof(XmlEditControlDesigner))]
  [TypeConverter(typeof(PropertyConverter))]
	public class XmlEditControl: CyveRio.DsgControls.XmlEditControl, IDialog
    {
      /// <summary>
      /// Store behind LanguageText; lngT below stores the per-language tooltips behind ToolTipText.
      /// </summary>
      private LanguageContainer lngC = new LanguageContainer();
      private LanguageContainer lngT = new LanguageContainer();
      
      /// <summary>
      /// Read and written only through SelectedLanguage; no other member of this class uses it.
      /// </summary>
      private string selLang="de";

      /// <summary>
      /// Shared by every instance and filled once by the static constructor, so changes made
      /// through RefList show up on all controls.
      /// </summary>
      private static ArrayList refList=null;

      private BindTo bindTo;

      private string xpoName="";
      private string helpKwd="";
      private string xmlObj="";
     
      static XmlEditControl()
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
          refList.Add("ShowEndTag");
          refList.Add("AttForName");
          refList.Add("ToolStripVisible");
          refList.Add("StartExpandLevel");
          refList.Add("AttsToShow");
          refList.Add("AttsTextOnly");
          refList.Add("StartLevel");

        }

      public XmlEditControl()
        {
          // Built from the runtime type rather than typeof(XmlEditControl), so a subclass gets a
          // BindTo for its own type.
          bindTo= new BindTo(this.GetType());
        }

      [Category("Quindos specific")]
      [Description("DsgName")]
		public string DsgName
			{
				// The name lives on the designer Site, so reading or writing this before the
				// control is sited throws a NullReferenceException.
				get{return this.Site.Name;}
				// If the container already holds a component with that name, a message is shown
				// and the current name is kept; otherwise the Site is renamed.
				set{if(this.Site.Container.Components[value]!=null){MessageBox.Show(value.ToString()+Util.GetLng(" already exists!"));return;}this.Site.Name=value;}
			}

      	[DescriptionAttribute("HelpKeyword")]
      	[Category("Quindos specific")]
		public string HelpKwd
			{
				get{return helpKwd;}
				set{helpKwd=value;}
		}
       
      [TypeConverter(typeof(LngTextConverter))]
      [Editor(typeof(NullEditor),typeof(System.Drawing.Design.UITypeEditor))]
      [Category("Quindos specific")]
      [Description("sprachabhängige Texte")]
			public LanguageContainer LanguageText
			{
				get{return lngC;}
				set{lngC=value;}
			}
       
       
      [Editor(typeof(NullEditor),typeof(System.Drawing.Design.UITypeEditor))]
      [Category("Quindos specific")]
      [Description("sprachabhängige ToolTips")]
      [TypeConverter(typeof(LngTextConverter))]
			public LanguageContainer ToolTipText
			{
				get{return lngT;}
				set{lngT=value;}
			}
          
      [Category("Quindos specific")]
      [Description("Export Name für Process Instructions")]
           public string XpoName
      {
        get{return xpoName;}
        set
          {
            string newVal=value; 
            // If XpoNameValid returns true, the value is stored exactly as given; otherwise the
            // replacement it wrote into newVal is stored instead.
            xpoName=Util.XpoNameValid(value,ref newVal)
              ?value:newVal;
          }
      }
        
        [Description("Xml Object")]
        [Category("Quindos specific")]
        public string XmlObj
        {
            get { return xmlObj; }
            set
            {
                xmlObj = value;
                // The document is cleared first, so a value without "XML:" or a load that fails
                // leaves the control with no document rather than the old one.
                XmlDoc = null;
                try
                {
                    // if no "xmlFileObj='XML:HWINFO'" then nothing
                    if (xmlObj.IndexOf("XML:") > -1)
                    {
                        // The whole XmlObj string, prefix included, is the key passed to the
                        // database lookup.
                        string xml = DatabaseManager.LoadSysStringFromDBs(xmlObj);
                        System.IO.StringReader sr = new System.IO.StringReader(xml);
                        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                        doc.XmlResolver = null;      // risk: opens other files, that are refered in DTD -URL!!
                        doc.Load(sr);
                        if (doc != null)
                        {
                            // XmlDoc is only assigned after the parse succeeds; any exception
                            // above goes to the empty catch, and XmlDoc stays null.
                            XmlDoc = doc;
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
            get{return selLang;}
            set{selLang=value;}
        }

        [Browsable(false)]
		public ArrayList RefList
			{
				get{return refList;}
			}

			[Browsable(false)]
			public BindTo BindTo
			{
				get{return bindTo;}
				set
        {
          bindTo=value;
        }
			}

			public void UpdateLang(string lng)
        {

        }

        public void PropertyValueChanged(PropertyValueChangedEventArgs e)
        {

        }

        /// <summary>
        /// These explicit implementations forward to the control's inherited Location and Size, so
        /// reads and writes through IDialog move and resize the control itself.
        /// </summary>
        Point IDialog.Location
        {
            get { return Location; }
            set { Location = value; }
        }

        Size IDialog.Size
        {
            get { return Size; }
            set { Size = value; }
        }
    }
}
