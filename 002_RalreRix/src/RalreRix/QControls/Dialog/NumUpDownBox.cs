/*
 * Supplies a numeric up/down field for the dialog designer, with the same naming, export-name,
 * help-keyword, language and binding properties as the other dialog controls. Minimum, Maximum,
 * Increment and DecimalPlaces are redeclared as strings that hide the inherited numeric properties
 * of the same names. The designer therefore edits and stores text kept in private fields, and
 * nothing here copies it into the base NumericUpDown. RefList is again one static list of property
 * names shared by all instances.
 */
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using CyveRio;
using CyveRio.DsgControls;
using RalreRix.QDesigner;

namespace RalreRix.QControls.Dialog
{
	/// <summary>
	/// NumUpDownBox ist ein von NumericUpDown abgeleitetes Steuerelement. 
	/// Es dient der Steuerung von numerischen Eingaben.
	/// </summary>

	[Designer(typeof(QControlDesigner)),TypeConverter(typeof(PropertyConverter))]
	public class NumUpDownBox : System.Windows.Forms.NumericUpDown , IDialog
	{
		private static ArrayList refList;
		/// <summary>
		/// Text values behind the hiding string properties; they start as null until the designer
		/// sets them.
		/// </summary>
		private string minimum;
		private string maximum;
		private string increment;
		private string decimalPlaces;

		static NumUpDownBox()
		{
			// Built once for the class; RefList returns this same object to every instance.
			refList = new ArrayList();
			refList.Add("DsgName");
			refList.Add("Location");
			refList.Add("Size");
			refList.Add("BackColor");
			refList.Add("ForeColor");
			refList.Add("TabIndex");
			refList.Add("Font");
			refList.Add("BindTo");
			refList.Add("TabIndex");
			refList.Add("TabStop");
			refList.Add("Anchor");
			refList.Add("Minimum");
			refList.Add("Maximum");
			refList.Add("Increment");
			refList.Add("DecimalPlaces");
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

		public NumUpDownBox()
		{
			// The bindTo field is declared further down the class, and that position has no effect
			// on this assignment. GetType() gives a derived class a BindTo for its own type.
			bindTo = new BindTo(this.GetType());
		}

		[Category("Quindos specific"),Description("DsgName")]
		public string DsgName
		{
			get{return this.Site.Name;}
			set	
			{
				// Requires the control to be sited. An existing component with the same name
				// triggers a message, and the old name is kept.
				if(this.Site.Container.Components[value]!=null)
				{
					MessageBox.Show(value.ToString() + Util.GetLng(" already exists!") );
					return;
				}			
				this.Site.Name = value; 
			}
		}

		[Category("Quindos specific"),Description("HelpKeyword")]
		public string HelpKwd
		{
			get{return helpKwd;}
			set{helpKwd=value;}
		}

		[Category("Quindos specific"),Description("sprachabhängige Texte"),TypeConverter(typeof(LngTextConverter)), Editor(typeof(NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public LanguageContainer LanguageText
		{
			get{return lngC;}
			set{lngC=value;}
		}

		[Category("Quindos specific"),Description("sprachabhängige ToolTips"),TypeConverter(typeof(LngTextConverter)), Editor(typeof(NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public LanguageContainer ToolTipText
		{
			get{return lngT;}
			set{lngT=value;}
		}

		[Category("Quindos specific"),Description("Export Name für Process Instructions")]
		public string XpoName
		{
			get{return (xpoName);}
			set
			{
				string clean = value;
				// Keeps the input when XpoNameValid accepts it; otherwise stores the corrected
				// value it returned in clean.
				xpoName = (Util.XpoNameValid(value, ref clean)) ? value : clean;
			}
		}

		[Category("Quindos specific"),Description("Minimum")]
		public string Minimum
		{
			// Code typed as NumUpDownBox gets this string. Code typed as NumericUpDown still
			// reaches the inherited decimal limit, which these setters never change.
			get{return minimum;}
			set{minimum = value;}
		}

		[Category("Quindos specific"),Description("Maximum")]
		public string Maximum
		{
			get{return maximum;}
			set{maximum = value;}
		}

		[Category("Quindos specific"),Description("Increment")]
		public string Increment
		{
			get{return increment;}
			set{increment = value;}
		}

		[Category("Quindos specific"),Description("DecimalPlaces")]
		public string DecimalPlaces
		{
			get{return decimalPlaces;}
			set{decimalPlaces = value;}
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

		public void UpdateLang(string lng)
		{
			// Writes the LanguageText entry for lng into the inherited Text; the tooltip container
			// is not used here.
			this.Text = lngC.Text(lng);
		}

		public void PropertyValueChanged(PropertyValueChangedEventArgs e)
		{
		}

		private BindTo bindTo;

		[ Browsable(false)]
		public BindTo BindTo
		{
			get{ return bindTo; }
			set{ bindTo = value; }
		}

		Point IDialog.Location
		{
			get
			{
				return this.Location;
			}
			set
			{
				this.Location = value;
			}
		}

		Size IDialog.Size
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
