/*
 * Adapts the dash-style combo into a dialog-designer control: it adds a design name held in the
 * designer Site, language-keyed text and tooltip containers, an export name, a help keyword and a
 * BindTo binding. The static refList holds the property names for this type, and every instance
 * returns it through RefList. UpdateLang fills Text from the text container for one language. The
 * IDialog Location and Size pass straight through to the control's own values.
 */
using System.Collections;

using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using CyveRio.DsgControls;


namespace RalreRix.QControls.Dialog
{
	#region ComboDashStyle
	[Designer(typeof(QDesigner.QButtonDesigner))]
	[TypeConverter(typeof(PropertyConverter))]						// extract own property
	public class ComboDashStyle :	CyveRio.DsgControls.ComboDashStyle,
		IDialog
	{
		/// <summary>
		/// Static, so all instances share one list; RefList returns this same object.
		/// </summary>
		private	static	ArrayList	refList;					// Reflection refList
		private BindTo	bindTo	= null;							// Binding

		/// <summary>
		/// lngC feeds Text through UpdateLang; lngT is exposed as ToolTipText.
		/// </summary>
		private	LanguageContainer	lngC	= new LanguageContainer();		// sprachabhängige Container
		private	LanguageContainer	lngT	= new LanguageContainer();		// sprachabhängige Container
		private	string				selLang	= "de";							// vorselektierte Sprache

		private string				xpoName;								// XPO Export Name
		private string				helpKwd = "";							// Help Keyword


		/// <summary>
		/// The names are held in the order added, and they include base-class properties such as
		/// DashStyleFilter, CustomDashStyles and MaxDropDownItems.
		/// </summary>
		static ComboDashStyle()
		{
			refList = new ArrayList();

			refList.Add("Anchor");

			refList.Add("BindTo");
			refList.Add("DsgName");
			refList.Add("Location");
			refList.Add("Size");
			refList.Add("BackColor");
			refList.Add("ForeColor");
			refList.Add("FlatStyle");
			refList.Add("Font");
			refList.Add("TabIndex");
			refList.Add("TabStop");
			refList.Add("ToolTipText");
			refList.Add("Visible");
			refList.Add("XpoName");
			refList.Add("HelpKwd");
			refList.Add("DashStyleFilter");
			refList.Add("CustomDashStyles");
			refList.Add("MaxDropDownItems");
		}

		public ComboDashStyle() : base()
		{
			 // Built from the runtime type, so a subclass gets a binding for its own type.
			 bindTo	= new BindTo (this.GetType());
		}


		#region IDialog Members

		// DesignName
		[Category("Quindos specific"),Description("DsgName")]
		public string DsgName
		{
			// Needs the control to be sited in a designer container; Site is dereferenced without
			// a check.
			get	{ return Site.Name; }
			set {
				// A name already present in the container is refused with a message, and the old
				// name is kept.
				if (Site.Container.Components[value] != null)
				{
					MessageBox.Show (value.ToString()+Util.GetLng(" already exists!"));
					return;
				}
				Site.Name = value;
			}
		}


		// Help Keyword -------------------------------------------
		[Category("Quindos specific"),Description("HelpKeyword")]
		public string HelpKwd
		{
			get {
				return helpKwd;
			}
			set {
				helpKwd = value;
			}
		}


		// Text abhängig erweitern -------------------------------------------
		[Category("Quindos specific"),Description("sprachabhängige Texte")]
		[TypeConverter(typeof(LngTextConverter))]
		[Editor(typeof(NullEditor), typeof(UITypeEditor))]
		public LanguageContainer	LanguageText
		{
			get	{ return lngC; }
			set	{ lngC = value ; }
		}

		// ToolTipText abhängig erweitern -------------------------------------------
		[Category("Quindos specific"),Description("sprachabhängige ToolTips")]
		[TypeConverter(typeof(LngTextConverter))]
		[Editor(typeof(NullEditor), typeof(UITypeEditor))]
		public LanguageContainer ToolTipText
		{
			get	{ return lngT; }
			set	{ lngT = value ; }
		}


		[Category("Quindos specific"),Description("Export Name für Process Instructions")]
		public string XpoName
		{
			get	{ return xpoName; }
			set {
					string dummy = value;
					// XpoNameValid gets both the value and a copy by ref; when it reports the
					// value invalid, whatever it left in dummy is stored instead.
					xpoName = Util.XpoNameValid (value, ref dummy) ? value : dummy;
				}
		}


		/// <summary>
		/// vorselektierte Sprache
		/// </summary>
		[Browsable(false)]
		public string SelectedLanguage
		{
			get	{ return selLang; }
			set	{ selLang = value; }
		}


		[Browsable(false)]
		public ArrayList RefList
		{
			get	{ return refList;}
		}

		[Browsable(false)]
		public	BindTo	BindTo
		{
			get	{return bindTo;}
			set	{bindTo = value;}
		}

		public void UpdateLang(string lng)
		{
			// Only Text is changed; the tooltip container and SelectedLanguage stay as they were.
			Text = lngC.Text(lng);
		}

		public	void PropertyValueChanged(PropertyValueChangedEventArgs	e)
		{
			// nüscht
		}

		#endregion


		#region IDialog interface

		/// <summary>
		/// Explicit implementations that just forward to the control's own Location and Size.
		/// </summary>
		System.Drawing.Point IDialog.Location
		{
			get	{ return Location;		}
			set	{ Location = value;		}
		}
		System.Drawing.Size IDialog.Size
		{
			get	{ return Size;	}
			set	{ Size = value;	}
		}
		#endregion
	}
	#endregion
}
