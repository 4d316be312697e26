/*
 * Wraps the CyveRio web browser control as a designer dialog element: it adds design-time
 * properties under a "Quindos specific" category, holds language-dependent texts and tooltips, and
 * exposes its location and size through IDialog. The designer and type-converter attributes attach
 * QWebBrowserDesigner and PropertyConverterWebBrowser. RefList names the properties handled for
 * this control, and each instance creates its own BindTo from its runtime type.
 */
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using CyveRio.DsgControls;
using RalreRix.QDesigner;

namespace RalreRix.QControls.Dialog
{
	[DesignerAttribute(typeof(QWebBrowserDesigner))]
	[TypeConverter(typeof(PropertyConverterWebBrowser))]
	public class WebBrowser: CyveRio.DsgControls.WebBrowser, IDialog
	{
		/// <summary>
		/// Shared by every instance: it is built once in the static constructor and RefList returns
		/// this same list object.
		/// </summary>
		private static ArrayList refList;

		static WebBrowser()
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
			refList.Add("Url");
		}

		public WebBrowser()
		{
			// Uses GetType() rather than typeof, so a subclass gets a BindTo for its own type.
			bindTo = new BindTo(this.GetType());
		}
		#region Struktur f. QDesigner
		[System.ComponentModel.Description("DsgName")]
		[System.ComponentModel.Category("Quindos specific")]
		public new string DsgName
		{
			// Reads the design-time site, so the control must be sited in a designer container
			// before DsgName is used.
			get{ return this.Site.Name;}
			set
			{
				// A name already taken in the container is refused with a message, and the current
				// name is kept.
				if(this.Site.Container.Components[value] != null) 
				{
					MessageBox.Show(value.ToString()+Util.GetLng(" already exists!"));
					return;
				}
				this.Site.Name = value;
			}
		}
		private CyveRio.DsgControls.LanguageContainer lngC = new LanguageContainer();
		private CyveRio.DsgControls.LanguageContainer lngT = new LanguageContainer();
		private string selLang = "de";
		private string xpoName = "";
		private string helpKwd = "";
		private BindTo bindTo;
		[System.ComponentModel.Description("HelpKeyword")]
		[System.ComponentModel.Category("Quindos specific")]
		public string HelpKwd
		{
			get{return helpKwd;}
			set{helpKwd=value;}
		}

		[System.ComponentModel.Category("Quindos specific")]
		[System.ComponentModel.Description("sprachabhängige Texte")]
		[TypeConverter(typeof(LngTextConverter))]
		[EditorAttribute(typeof(NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public LanguageContainer LanguageText
		{
			get {return lngC;}
			set {lngC=value;}
		}
		[System.ComponentModel.Description("sprachabhängige ToolTips")]
		[TypeConverter(typeof(LngTextConverter))]
		[EditorAttribute(typeof(NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.Category("Quindos specific")]
		public new LanguageContainer ToolTipText
		{
			get{return lngT;}
			set{lngT = value;}
		}
		
		[System.ComponentModel.Category("Quindos specific")]
		[System.ComponentModel.Description("Export Name für Process Instructions")]
		public string XpoName
		{
			get{return xpoName;}
			set{
					string val = value;
					// A name that XpoNameValid accepts is stored as given; otherwise the text that
					// call left in val is stored instead.
					xpoName=Util.XpoNameValid(value, ref val)?value:val;
			}
		}
		[Browsable(false)]
		public string SelectedLanguage
		{
			get {return selLang;}
			set {selLang = value;}
		}


		[Browsable(false)]
		public ArrayList RefList
		{
			get {return refList;}
		}

		[Browsable(false)]
		public BindTo BindTo
		{
			get { return bindTo; }
			set { bindTo = value; }
		}

		public void UpdateLang(string lng)
		{
		}
		#endregion
		public void PropertyValueChanged(PropertyValueChangedEventArgs e)
		{
		}
		#region IDialog
		/// <summary>
		/// These explicit IDialog members forward straight to the base control's Location and Size.
		/// </summary>
		Point IDialog.Location{get{return base.Location;}set{base.Location=value;}}
		Size IDialog.Size{get{return base.Size;}set{base.Size = value;}}
		#endregion
	}
}
