/*
 * Provides a panel that a designer hosts inside a dialog and that carries the same kind of naming,
 * help, language text and binding data as the dialog form. A static constructor fills one shared
 * list of property names that RefList returns to every instance. Each instance creates its BindTo
 * from its own runtime type at construction. Unlike the dialog's export name, this one is checked
 * and corrected through Util.XpoNameValid before it is stored. The IDialog members forward to the
 * panel's Location and Size.
 */
using CyveRio.DsgControls;
using RalreRix.QControls.Dialog;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Security.Permissions;
using RalreRix.QDesigner;

namespace RalreRix.QControls.Dialog
{
	/// <summary>
	/// Summary description for LineContainer.
	/// </summary>
	/// 
	[Designer(typeof(QControlDesigner))]
	[TypeConverter(typeof(PropertyConverter))]
	public class LineContainer:CyveRio.DsgControls.LineContainer, IDialog
	{
		/// <summary>
		/// Property names offered for this control, in this order; unlike the dialog's list it
		/// includes layout and tab properties such as Dock, Anchor and TabIndex.
		/// </summary>
		private static ArrayList refList;
		static LineContainer(){
			refList = new ArrayList();
			refList.Add("DsgName");
			refList.Add("Dock");
			refList.Add("Location");
			refList.Add("Size");
			refList.Add("BackColor");
			refList.Add("ForeColor");
			refList.Add("BindTo");
			refList.Add("Anchor");
			refList.Add("BorderStyle");
			refList.Add("TabIndex");			
			refList.Add("TabStop");			
			refList.Add("ToolTipText");			
			refList.Add("Visible");			
			refList.Add("XpoName");
			refList.Add("HelpKwd");
		}
		private LanguageContainer lngC = new LanguageContainer();
		private LanguageContainer lngT = new LanguageContainer();
		private string selLang = "de";
		private string xpoName = "";
		private string helpKwd = "";
		
		#region Constructors

		public LineContainer()
		{
			// GetType gives the runtime type, so a subclass gets a BindTo built for itself rather
			// than for LineContainer.
			bindTo = new BindTo(this.GetType());
		}

		#endregion

		#region Overrides

		#endregion

		#region Events

		#endregion Events

		#region Methods

		#region QuindosDesigner implementation

		/// <summary>
		/// Gets or sets the Line container's unique name
		/// </summary>
		
		[Category("Quindos specific")]
		[Description("DsgName")]
		public string DsgName{
			// Same container check as the dialog: a name already taken shows a message and is not
			// applied.
			set{
				//Validation: name must not exist yet
				if (this.Site.Container.Components[value] !=null){
					MessageBox.Show(value.ToString() + Util.GetLng(" already exists!"));
					return;
				}
				this.Site.Name = value;
			}
			get{return this.Site.Name;}
		}

		[Category("Quindos specific")]
		[Description("HelpKeyword")]
		public string HelpKwd{
			get{ return helpKwd;}
			set{ helpKwd = value;}
		}

		/// <summary>
		/// Gets or sets the Line container's language dependent texts
		/// </summary>
		/// 		
		[Category("Quindos specific")]
		[Editor(typeof(NullEditor),typeof(UITypeEditor))] 
		[TypeConverter(typeof(LngTextConverter))]
		[Description("sprachabhängige Texte")]
		public LanguageContainer LanguageText{
			get{return lngC;}
			set{lngC=value;}
		}

		/// <summary>
		/// Gets or sets the Line container's language dependent ToolTips
		/// </summary>
		/// 		
		[Category("Quindos specific")]
		[Editor(typeof(NullEditor),typeof(UITypeEditor))]
		[TypeConverter(typeof(LngTextConverter))] 
		[Description("sprachabhängige ToolTips")]
		public LanguageContainer ToolTipText{
			get{return lngT;}
			set{lngT=value;}
		}

		[Category("Quindos specific")]
		[Description("Export Name für Process Instructions")]
		public string XpoName{
			// XpoNameValid gets a copy of the value through fix. If it reports the value invalid,
			// whatever it left in fix is stored instead; otherwise the value is kept as given.
			set{
				string fix = value;
				if (Util.XpoNameValid(value, ref fix)){
					xpoName = value;
				}else{
					xpoName = fix;
				}
			}
			get{return xpoName;}
		}

		[Browsable(false)]
		public string SelectedLanguage{
			set{selLang = value;}
			get{return selLang;}
		}

		[Browsable(false)]
		public ArrayList RefList{
			get{return refList;}
		}

		private BindTo bindTo;
		[Browsable(false)]
		public BindTo BindTo{
			get{return bindTo;}
			set{bindTo = value;}
		}

		public void UpdateLang(string lng){
			// Sets the panel's Text from the LanguageText entry for the given language code.
			Text = lngC.Text(lng);
		}

		public void PropertyValueChanged(PropertyValueChangedEventArgs e){
		}

		#endregion
		#endregion Methods
		
		#region IDialog Members

		Point IDialog.Location {
			get {
				return this.Location;
			}
			set {
				this.Location = value;
			}
		}
		
		Size IDialog.Size {
			get {
				return this.Size;
			}
			set {
				this.Size = value;
			}
		}
		#endregion
	}
}
