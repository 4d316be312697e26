/*
 * A tab page for the form designer that adds extra property-grid properties: a caption and tooltip
 * text per language, an export name and a help keyword. The caption is kept in a
 * LanguageContainer, and setting LanguageText or calling UpdateLang works out Text for a language.
 * A static list shared by every page names the properties offered for referencing. The IDialog
 * position and size members pass through to the underlying control.
 */
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using CyveRio.DsgControls;
using RalreRix.QDesigner;
using RalreRix.QControls.PropertyFormatter;

namespace RalreRix.QControls.Dialog
{
	[DesignerAttribute(typeof(QParentControlDesigner))]
	[TypeConverterAttribute(typeof(PropertyConverter))]
	public class TabPage : System.Windows.Forms.TabPage, IDialog 
	{
		/// <summary>
		/// Filled once by the static constructor and shared by every instance; RefList returns this
		/// same list object, so a change made through one page shows on all pages.
		/// </summary>
		private static ArrayList refList;
		private string xpoName = "";
		private string helpKwd = "";

		static TabPage() 
		{
			refList = new ArrayList();
			refList.Add("BackColor");
			refList.Add("DsgName");
			refList.Add("Font");
			refList.Add("ForeColor");
			refList.Add("LanguageText");
			refList.Add("ToolTipText");
			refList.Add("XpoName");
			refList.Add("HelpKwd");
			
		}
		
		private LanguageContainer lngC = new LanguageContainer();
		private LanguageContainer lngT = new LanguageContainer();
		/// <summary>
		/// Starts as "de" and is only stored and returned here; UpdateLang takes its language as a
		/// parameter instead.
		/// </summary>
		private string selLang = "de";
		private BindTo bindTo;

		private string content;
		
		
		public TabPage()
		{
			// BindTo is built from the runtime type, so a subclass gets bindings for its own type
			// rather than for TabPage.
			bindTo = new BindTo(this.GetType());		
		}

		public TabPage(string text)
		{	
			bindTo = new BindTo(this.GetType());			
			// The given text fills every language of the caption container through AllText and is
			// also shown at once as the caption.
			lngC.AllText = text;
			this.Text = text;
		}			

		[System.ComponentModel.Category("Quindos specific")]
		[System.ComponentModel.Description("DsgName")]
		public string DsgName 
		{
			get
			{
				// The design name is read from and written to the component's Site, so this
				// property works only while the page is sited in a designer container.
				return this.Site.Name;
			}
			set
			{
				// A name already held by any component in the same container, this page included,
				// is refused with a message box, and the current name stays.
				if (this.Site.Container.Components[value] != null)
				{
					MessageBox.Show(value.ToString() + Util.GetLng(" already exists!"));
					return;
				}
				this.Site.Name = value;
			}
		}		

		[System.ComponentModel.Description("HelpKeyword")]
		[System.ComponentModel.Category("Quindos specific")]
		public string HelpKwd 
		{
			get
			{
				return helpKwd;
			}
			set
			{
				helpKwd = value;
			}
		}		

		[System.ComponentModel.Category("Quindos specific")]
		[System.ComponentModel.Description("sprachabhängige Texte")]
		[System.ComponentModel.TypeConverterAttribute(typeof(LngTextConverter))]
		[System.ComponentModel.Editor(typeof(NullEditor), typeof(System.Drawing.Design.UITypeEditor))]				
		public LanguageContainer LanguageText
		{
			get
			{
				return this.lngC;
			}
			set
			{
				this.lngC = value;
				// A new container replaces the caption straight away with its text in the active
				// language.
				UpdateText();
			}
		}

		[System.ComponentModel.TypeConverterAttribute(typeof(LngTextConverter))]
		[System.ComponentModel.Category("Quindos specific")] 
		[System.ComponentModel.Description("sprachabhängige ToolTips")]
		[System.ComponentModel.Editor(typeof(NullEditor), typeof(System.Drawing.Design.UITypeEditor))]											
		public LanguageContainer ToolTipText 
		{
			get
			{
				return this.lngT;
			}
			set
			{
				this.lngT = value;
			}
		}
		
		[System.ComponentModel.Category("Quindos specific")] 
		[System.ComponentModel.Description("Export Name für Process Instructions")]
		public string XpoName
		{
			get
			{
				return xpoName;
			}
			set
			{
				// validName starts as the input and XpoNameValid may replace it through the ref
				// parameter; the replacement is stored only when the input is judged invalid.
				string validName = value;
				xpoName  = Util.XpoNameValid(value,ref validName) ? value : validName;
			}
		} 
		
		[System.ComponentModel.Browsable(false)]
		public string SelectedLanguage
		{
			get
			{
				return this.selLang;
			}
			set
			{
				this.selLang = value;
			}
		}		

		[System.ComponentModel.Browsable(false)]
		public System.Collections.ArrayList RefList
		{
			get
			{	
				return TabPage.refList;
			}
		}	

		[System.ComponentModel.Browsable(false)]
		public BindTo BindTo
		{
			get
			{
				return this.bindTo;
			}
			set
			{
                this.bindTo = value;
			}
		}

		private void UpdateText()
		{		
			UpdateLang(Util.ActiveLng);
		}

		public void UpdateLang(string lng)
		{
			// Content that is null or shorter than five characters counts as none, so the caption
			// comes from lngC for lng; otherwise the string is loaded from the databases, and if
			// that throws, lngC is used after all.
			if (this.content == null || this.content.Length < 5)
				this.Text = this.lngC.Text(lng);
			else
			{
				try
				{			
					this.Text = Designer.DatabaseManager.LoadSysStringFromDBs(this.content);			
				}
				catch
				{
					this.Text = this.lngC.Text(lng);
				}
			}
		}
		public void PropertyValueChanged(PropertyValueChangedEventArgs e)
		{

		}

		/// <summary>
		/// Explicit IDialog members that forward to the control's own Location and Size.
		/// </summary>
		System.Drawing.Point IDialog.Location 
		{ 
			get
			{
				return this.Location;
			}
			set
			{
				Location = value;
			}
		}

		System.Drawing.Size IDialog.Size
		{ 
			get
			{
				return this.Size;
			}
			set
			{
                this.Size = value;
			}
		}
	}
}
