/*
 * Makes the Windows Forms radio button usable as a designable dialog control. It carries the same
 * property list as the check box, LanguageText included. Per-instance fields back the extra
 * designer properties. DsgName goes through the site, so it needs a designer container. UpdateLang
 * copies the text stored for a given language into the button's Text, so the shown caption follows
 * the language container.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using CyveRio.DsgControls;
using RalreRix.QDesigner;

namespace RalreRix.QControls.Dialog
{
	/// <summary>
	/// Dialog radio button of the designer (as TextBox): the properties in RefList are written to
	/// the DLP element.
	/// </summary>
	[TypeConverter(typeof(PropertyConverter))]
	[Designer(typeof(QDesigner.QControlDesigner))]
	public class RadioButton : System.Windows.Forms.RadioButton, IDialog
	{
		/// <summary>
		/// This list is shared across all radio buttons and is set once by the static constructor.
		/// RefList exposes the same object, so an edit through one instance shows in every other.
		/// </summary>
		private static ArrayList refList;

		static RadioButton()
		{
			refList = new ArrayList(new string[] {"Anchor", "Appearance", "BackColor", "BindTo", "CheckAlign", "DsgName", "Font", "ForeColor", "HelpKwd", "LanguageText", "Location", "Size", "TabIndex", "TabStop", "TextAlign", "ToolTipText", "Visible", "XpoName", "XpoNameResolution"});
		}

		private LanguageContainer lngC = new LanguageContainer();
		private LanguageContainer lngT = new LanguageContainer();
		private BindTo bindTo;
		private string xpoName = "";
		private bool xpoNameResolution;
		private string helpKwd = "";

		public RadioButton()
		{
			// The binding is made for the runtime type, so derived classes get their own binding
			// type.
			bindTo = new BindTo(this.GetType());
		}

		[Category("Quindos specific"), Description("DsgName")]
		public string DsgName
		{
			get {return this.Site.Name;}
			set
			{
				// A duplicate name causes a message and an early return, leaving the site name
				// untouched.
				if (this.Site.Container.Components[value] != null)
				{
					MessageBox.Show(value.ToString() + Util.GetLng(" already exists!"));
					return;
				}
				else this.Site.Name = value;
			}
		}

		[Category("Quindos specific"), Description("HelpKeyword")]
		public string HelpKwd
		{
			get{return helpKwd;}
			set{helpKwd = value;}
		}

		[Editor(typeof(NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(LngTextConverter))]
		[Category("Quindos specific"), Description("sprachabhängige Texte")]
		public LanguageContainer LanguageText
		{
			get{return lngC;}
			set{lngC = value;}
		}

		[Editor(typeof(NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(LngTextConverter))]
		[Category("Quindos specific"), Description("sprachabhängige ToolTips")]
		public LanguageContainer ToolTipText
		{
			get{return lngT;}
			set{lngT = value;}
		}

		[Category("Quindos specific"), Description("Export Name für Process Instructions")]
		public string XpoName
		{
			get{return xpoName;}
			set
			{
				string strMod = value;
				// strMod starts equal to value. If Util.XpoNameValid rejects the value, whatever
				// it wrote back to strMod is stored.
				xpoName = Util.XpoNameValid(value, ref strMod) ? value : strMod;
			}
		}

		[Category("Quindos specific"), Description("Name Resolution for Export Name")]
		public bool XpoNameResolution
		{
			get{return xpoNameResolution;}
			set{xpoNameResolution = value;}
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
			set{bindTo = value;}
		}

		public void PropertyValueChanged(PropertyValueChangedEventArgs e)
		{
		}

		public void UpdateLang(string lng)
		{
			// The caption changes only when this is called; editing the language container alone
			// does not update Text.
			this.Text = lngC.Text(lng);
		}
	}
}
