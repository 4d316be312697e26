/*
 * Wraps the table panel for the dialog designer, adding the language-dependent texts and tooltips,
 * an export name, a help keyword, binding data and the IDialog location and size. refList is
 * static, so every instance shares one list of the property names it offers. DsgName reads and
 * writes the designer site's name and rejects any name that is already in the container.
 * UpdateLang sets Text from the language container for a given language code.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CyveRio;
using CyveRio.Common;
using CyveRio.DsgControls;

namespace RalreRix.QControls.Dialog
{
	/// <summary>
	/// Summary for SlcTable
	/// </summary>
	[Designer(typeof(RalreRix.QDesigner.QControlDesigner))]
	[TypeConverterAttribute(typeof(RalreRix.QControls.PropertyConverter))]
	public class SlcTable : CyveRio.DsgControls.SlcTable, IDialog
	{
		#region members

		private LanguageContainer lngC = new LanguageContainer();
		private LanguageContainer lngT = new LanguageContainer();
		private string selLang = "de";
		private string xpoName   = "";
		private string helpKwd   = "";

		/// <summary>
		/// Filled once by the static constructor and returned by RefList, so any change to it is
		/// seen by every instance.
		/// </summary>
		private static ArrayList refList;
		private BindTo bindTo;
		#endregion
		#region construction
        static SlcTable()
		{
			refList = new ArrayList();

			refList.Add("Anchor");
			refList.Add("BackColor");
			refList.Add("BorderStyle");
			refList.Add("BindTo");
			refList.Add("DsgName");
			refList.Add("Dock");
			refList.Add("Font");
			refList.Add("ForeColor");
			refList.Add("Location");
			refList.Add("TableStyle");
			refList.Add("Size");
			refList.Add("TabIndex");
			refList.Add("TabStop");
			refList.Add("ToolTipText");
			refList.Add("Visible");
			refList.Add("XpoName");
			refList.Add("HelpKwd");
			refList.Add("DrawGrid");
			refList.Add("Distance");
		}
		public SlcTable()
		{
			// The binding description is keyed by the runtime type, so a subclass gets its own.
			bindTo = new BindTo(this.GetType());
		}
		#endregion
		#region properties

		/// <summary>
		/// DsgName
		/// </summary>
		[Category("Quindos specific")]
		[DescriptionAttribute("DsgName")]
		public string DsgName
        {
			get
            {
				// Needs the control to be sited, as it is in the designer.
				return this.Site.Name;
			}
			set
            {
				// A name that is already taken shows a message and leaves the current name as it
				// was.
				if(this.Site.Container.Components[value] != null)
                {
					MessageBox.Show(value.ToString() + Util.GetLng(" already exists!"));
					return;
				}
				this.Site.Name = value;
			}
		}
		/// <summary>
		///  Help Keyword
		/// </summary>
		[Category("Quindos specific")]
		[DescriptionAttribute("HelpKeyword")]
		public string HelpKwd
		{
			get{ return helpKwd;}
			set{ helpKwd = value;}
		}

		/// <summary>
		/// LanguageText
		/// </summary>
		[Category("Quindos specific")]
		[DescriptionAttribute("sprachabhängige Texte")]
		[Editor(typeof(NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverterAttribute(typeof(LngTextConverter))]
		public LanguageContainer LanguageText
        {
			get{ return lngC;}
			set{ lngC = value;}
		}
		/// <summary>
		/// ToolTipText
		/// </summary>
		[Category("Quindos specific")]
		[DescriptionAttribute("sprachabhängige ToolTips")]
		[Editor(typeof(NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverterAttribute(typeof(LngTextConverter))]
		public LanguageContainer ToolTipText
        {
			get{ return lngT;}
			set{ lngT = value;}
		}		
		/// <summary>
		/// XpoName
		/// </summary>
		[Category("Quindos specific")]
		[DescriptionAttribute("Export Name für Process Instructions")]
		public string XpoName
        {
			get
            {
				return xpoName;
			}
			set
            {
				String s = value;
				// Keeps value when Util.XpoNameValid accepts it, and otherwise stores the string
				// the call wrote back through s.
				xpoName = Util.XpoNameValid(value, ref s) ? value : s;
			}
		}
		/// <summary>
		/// Emulate active language for typesetting dialog
		/// independently of Quindos.
		/// </summary>
		[BrowsableAttribute(false)]
		public string SelectedLanguage
        {
			get
            {
				return selLang;
			}
			set
            {
				selLang = value;
			}
		}
		[BrowsableAttribute(false)]
		public ArrayList RefList
        {
			get
            {
				return refList;
			}
		}
		[BrowsableAttribute(false)]
		public BindTo BindTo
		{
			get
			{
				return bindTo;
			}
			set
			{
				bindTo = value;
			}
		}
		#endregion
		#region methods
		private void UpdateText()
        {
			// Uses the language that is active in the application rather than SelectedLanguage.
			UpdateLang(Util.ActiveLng);
		}

		public void UpdateLang(string lng)
        {
			Text = lngC.Text(lng);
		}
		#endregion
		#region IDialog
		public void PropertyValueChanged(System.Windows.Forms.PropertyValueChangedEventArgs e)
		{

		}

		#endregion
		#region IDialog Members

		/// <summary>
		/// The explicit IDialog members pass straight through to the control's own Location and
		/// Size.
		/// </summary>
		Point IDialog.Location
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

		Size IDialog.Size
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
