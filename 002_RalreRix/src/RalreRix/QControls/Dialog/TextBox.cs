/*
 * Defines a designer text box that adds language-dependent texts and tooltips, an export name,
 * input restrictions and binding data on top of the Windows Forms TextBox. TextBoxBindable and
 * LabelBindable list the binding names offered for their types. The static refList names the
 * properties that RefList exposes for this control. Location and Size are also served through the
 * IDialog interface by forwarding to the control's own members. Some properties depend on the
 * control being sited in a designer container.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using CyveRio.DsgControls;
using RalreRix.QControls.PropertyFormatter;
using RalreRix.QDesigner;

namespace RalreRix.QControls.Dialog
{
	public class TextBoxBindable : IBindable
	{
        /// <summary>
        /// Bindings returns this array itself, not a copy.
        /// </summary>
        private string[] _bindings = new string[] {"Descriptor", "HelpUrl", "ObjIndex", "NameResolution", "UpdImm", "MultiString", "MultiDelimiter", "Position", "Brackets", "Quotes", "Apostrophes", "PopupList", "MultiExtended"};

		public Type Type
		{
			// Inside this namespace TextBox resolves to the class declared below, not
			// System.Windows.Forms.TextBox.
			get{	return typeof(TextBox);	}
		}

		public IList Bindings
		{
			get{	return _bindings;	}
		}
	}

	[TypeConverter(typeof(PropertyConverter))]
	[Designer(typeof(QDesigner.QControlDesigner))]
	public class TextBox:System.Windows.Forms.TextBox, IDialog
	{
		private static ArrayList refList;

        /// <summary>
        /// Runs once before first use, so every instance shares the one list returned by RefList.
        /// </summary>
        static TextBox()
		{
            refList = new ArrayList();
			refList.Add("Anchor");
			refList.Add("BackColor");
			refList.Add("BindTo");
			refList.Add("BorderStyle");
			refList.Add("DsgName");
			refList.Add("Font");
			refList.Add("ForeColor");
			refList.Add("InputPatternType");
			refList.Add("Location");
			refList.Add("Size");
			refList.Add("TabIndex");
			refList.Add("TabStop");
			refList.Add("TextAlign");
			refList.Add("ToolTipText");
			refList.Add("Visible");
			refList.Add("XpoName");
			refList.Add("XpoNameResolution");
			refList.Add("HelpKwd");
			refList.Add("Multiline");
			refList.Add("ScrollBars");
			refList.Add("ReadOnly");
			refList.Add("PasswordChar");
			refList.Add("WordWrap");
			refList.Add("OnlyUppercase");
			refList.Add("MaxDropDownItems");
		}

		private LanguageContainer lngC = new LanguageContainer();
		private LanguageContainer lngT = new LanguageContainer();
		private string selLang = "de";
		private BindTo bindTo;
		private string xpoName = "";
		private bool xpoNameResolution;
		private string inputPatternType = "None";
		private string helpKwd = "";
		private bool onlyUppercase;
		private int maxDropDownItems = 8;

		
		public TextBox()
		{
			// GetType gives the runtime type, so a subclass gets a BindTo for itself rather than
			// for this class.
			bindTo = new BindTo(this.GetType());
		}

		[Category("Quindos specific"), Description("DsgName")]
		public string DsgName
		{
			// Both accessors need Site and its container, so they only work while the control is
			// sited, as in a designer.
			get {return this.Site.Name;}
			set
			{
				// A name already held by any component in the container is refused with a message
				// and the old name kept; giving the current name again also finds this control and
				// is refused.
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
				// When the validator returns false, the value it wrote into strMod replaces the
				// input.
				xpoName = Util.XpoNameValid(value, ref strMod) == true ? value : strMod;
			}
		}

		[Category("Quindos specific"), Description("Name Resolution for Export Name")]
		public bool XpoNameResolution
		{
			get{return xpoNameResolution;}
			set{xpoNameResolution = value;}
		}

		[Category("Quindos specific"), Description("Einschränkung der Eingaben")]
		[TypeConverter(typeof(InputPatternTypeConverter))]
		public string InputPatternType
		{
			get{return inputPatternType;}
			set{inputPatternType = value;}
		}

		[Category("Quindos specific"), Description("only uppercase characters possible")]
		public bool OnlyUppercase
		{
			get{return onlyUppercase;}
			set{onlyUppercase = value;}
		}

		[Category("Quindos specific"), Description("visible number of items for PopupList")]
		public int MaxDropDownItems
		{
			get{return maxDropDownItems;}
			set{maxDropDownItems = value;}
		}

		[Browsable(false)]
		public string SelectedLanguage
		{
			get{return selLang;}
			set{selLang = value;}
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

		public void UpdateLang(string lng)
		{
			// Only the text container is applied here; the tooltip container is not read.
			this.Text = lngC.Text(lng);
		}

		public void PropertyValueChanged(PropertyValueChangedEventArgs e)
		{
		}

		#region IDialog Member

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

	public class LabelBindable : IBindable
	{
		private string[] _bindings = new string[] {"Descriptor", "HelpUrl", "ObjIndex", "NameResolution"};

		public Type Type
		{
			get{	return typeof(Label);	}
		}

		public IList Bindings
		{
			get{	return _bindings;	}
		}
	}
}
