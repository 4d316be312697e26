/*
 * Extends the standard ComboBox with designer properties: a checked component name, a help
 * keyword, language-dependent texts and tooltips, an export name, an Exact flag and a binding
 * descriptor. PairsComboBoxBindable pairs the control type with the binding names it accepts,
 * including ItemList. The static RefList holds the property names listed for the control, among
 * them Exact and MaxDropDownItems.
 */
using System;
using System.Collections;
using System.ComponentModel;
using CyveRio.DsgControls;
using System.Windows.Forms;


namespace RalreRix.QControls.Dialog
{

	public class PairsComboBoxBindable: IBindable
	{
		#region IBindingControl Members
		/// <summary>
		/// Bindings returns this array as it is; being fixed-size, it rejects Add or Remove with
		/// NotSupportedException.
		/// </summary>
		private string[] _bindings = new string[] { "Descriptor", "HelpUrl", "ObjIndex", "UpdImm", "IsEnabled", "ItemList"};
		public Type Type { get { return typeof(PairsComboBox); } }
		public IList Bindings { get { return _bindings; } }

		#endregion
		public PairsComboBoxBindable()
		{
		}
	}

	/// <summary>
	/// Summary description for PairsComboBox.
	/// </summary>
	[TypeConverter(typeof(PropertyConverter))]
	[System.ComponentModel.Designer(typeof(RalreRix.QDesigner.QControlDesigner))]
	public class PairsComboBox : System.Windows.Forms.ComboBox, IDialog
	{
		/// <summary>
		/// Built once in the static constructor and returned by RefList as the same instance for
		/// every control.
		/// </summary>
		private static ArrayList refList;

		static PairsComboBox()
		{
			refList = new ArrayList();
			refList.Add("Anchor");
			refList.Add("AutoSize");
			refList.Add("BackColor");
			refList.Add("BindTo");
			refList.Add("DsgName");
			refList.Add("Exact");
			refList.Add("Font");
			refList.Add("ForeColor");
			refList.Add("Location");
			refList.Add("MaxDropDownItems");
			refList.Add("Size");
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
		private BindTo bindTo;
		private bool exact;



		public PairsComboBox()
		{
			bindTo = new BindTo(GetType());
		}

		[Category("Quindos specific")]
		[Description("DsgName")]
		public string DsgName 
		{
			set 
			{
				// Needs the control to be sited in a design container, since Site and
				// Site.Container are read directly; a name already taken by another component is
				// refused with a message and the old name is kept.
				if (Site.Container.Components[value] != null)
				{
					MessageBox.Show(value.ToString() + Util.GetLng(" already exists!"));
					return;
				}
				Site.Name = value;
			}
			get { return Site.Name; }
		}

		[Category("Quindos specific")]
		[Description("HelpKeyword")]
		public string HelpKwd
		{
			set {helpKwd = value;}
			get {return helpKwd;}
		}

		[Category("Quindos specific")]
		[Description("sprachabhängige Texte")]
		[TypeConverter(typeof(CyveRio.DsgControls.LngTextConverter))]
		[EditorAttribute(typeof(CyveRio.DsgControls.NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public LanguageContainer LanguageText
		{
			set
			{
				lngC = value;
			}
			get
			{
				return lngC;
			}
		}

		[Category("Quindos specific")]
		[Description("sprachabhängige ToolTips")]
		[TypeConverter(typeof(CyveRio.DsgControls.LngTextConverter))]
		[EditorAttribute(typeof(CyveRio.DsgControls.NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public LanguageContainer ToolTipText
		{
			set
			{
				lngT = value;
			}
			get
			{
				return lngT;
			}
		}
		
		[Category("Quindos specific")]
		[Description("Export Name für Process Instructions")]
		public string XpoName
		{
			set
			{
				string newXpoName = value;
				// When Util.XpoNameValid rejects the value, the name it wrote into newXpoName is
				// stored instead.
				xpoName = Util.XpoNameValid(value, ref newXpoName) ? value : newXpoName;
			}
			get
			{
				return xpoName;
			}
		}

		[Category("Quindos specific")]
		[Description("bestimmt, ob eigene Werte eingegeben werden dürfen")]
		public bool Exact
		{
			set { exact = value; }
			get { return exact; }
		}

		[Browsable(false)]
		public string SelectedLanguage
		{
			set 
			{
				selLang = value;
			}
			get
			{
				return selLang;
			}
		}

		[Browsable(false)]
		public System.Collections.ArrayList RefList
		{
			get
			{
				return refList;
			}
		}

		[Browsable(false)]
		public BindTo BindTo
		{
			set { bindTo = value; }
			get { return bindTo; }
		}

		public void UpdateLang(string lng)
		{
			// Replaces the edit text with the caption for the given language code taken from
			// LanguageText; the item list is not touched.
			Text = lngC.Text(lng);
		}

		public void PropertyValueChanged(System.Windows.Forms.PropertyValueChangedEventArgs e)
		{

		}

		#region IDialog Members

		/// <summary>
		/// These explicit IDialog members forward to the control's own Location and Size, so layout
		/// set through the interface moves the real control.
		/// </summary>
		System.Drawing.Point IDialog.Location
		{
			get
			{
				return Location;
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
				return Size;
			}
			set
			{
				Size = value;
			}
		}

		#endregion
	}
}
