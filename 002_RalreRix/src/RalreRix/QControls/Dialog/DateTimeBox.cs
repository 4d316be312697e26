/*
 * Makes a date/time input usable in the dialog designer. DateTimeBoxBindable tells the binding
 * system which binding names apply to DateTimeBox. DateTimeBox adds designer-editable properties
 * on top of TextDateTimeBox: renames are checked against the designer container, export names go
 * through Util.XpoNameValid, and language-dependent texts are held in LanguageContainer objects
 * that UpdateLang reads from. RefList publishes one class-wide list of property names, and the
 * IDialog members pass position and size straight through to the control.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using CyveRio.DsgControls;
using RalreRix.QDesigner;

namespace RalreRix.QControls.Dialog
{
	public class DateTimeBoxBindable : IBindable
	{
		/// <summary>
		/// Binding names offered for DateTimeBox. Bindings returns this array itself, and an array
		/// seen as IList is fixed-size, so Add or Remove on it throws NotSupportedException.
		/// </summary>
		private string[] _bindings = new string[]{"Descriptor", "HelpUrl", "ObjIndex", "NameResolution", "UpdImm", "MultiString", "Position", "Brackets", "Quotes", "Apostrophes", "MultiDelimiter"};

		public DateTimeBoxBindable()
		{
		}

		public Type Type
		{
			get{return typeof(DateTimeBox);}
		}

		public IList Bindings
		{
			get{return _bindings;}
		}
	}

	/// <summary>
	/// DateTimeBox ist von DateTimePicker abgeleitet. Sie dient zur Eingabe und zum Anzeigen
	/// von Datum- und Zeitinformationen in einem definierten Format.
	/// </summary>
	[Designer(typeof(QControlDesigner)),TypeConverter(typeof(PropertyConverter))]
	public class DateTimeBox : CyveRio.DsgControls.TextDateTimeBox , IDialog
	{
		/// <summary>
		/// Filled once by the static constructor and shared by every instance. RefList returns this
		/// same object, so a change made through one control is seen by all of them.
		/// </summary>
		private static ArrayList refList;

		static DateTimeBox()
		{
			refList = new ArrayList();
			refList.Add("Anchor");
			refList.Add("BackColor");
			refList.Add("BindTo");
			refList.Add("CustomFormat");
			refList.Add("Culture");
			refList.Add("DsgName");
			refList.Add("Font");
			refList.Add("CalendarFont");
			refList.Add("ForeColor");
			refList.Add("Location");
			refList.Add("Size");
			refList.Add("ShowUpDown");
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

		private BindTo bindTo;

		private string xpoName = "";
		private string helpKwd ="";

		public DateTimeBox()
		{
			// Using GetType() instead of typeof(DateTimeBox) gives a derived class a BindTo for
			// its own type.
			bindTo = new BindTo(this.GetType());
		}

		/// <summary>
		/// Redeclared only to attach the custom type converter; reads and writes go straight to the
		/// base property.
		/// </summary>
		[TypeConverter(typeof(CustomFormatTypeConverter))]
		public new string CustomFormat
		{
			get{ return( base.CustomFormat ); }
			set{ base.CustomFormat = value; }
		}

		[Category("Quindos specific"),Description("Export Name für Process Instructions")]
		public string XpoName
		{
			get{return xpoName;}
			set
			{
				string clean = value;
				// If XpoNameValid returns true the input is kept as given; otherwise the value it
				// wrote back into clean is stored.
				xpoName = (Util.XpoNameValid(value, ref clean)) ? value : clean;
			}
		}

		[Category("Quindos specific"),Description("DsgName")]
		public string DsgName
		{
			get{return this.Site.Name;}
			set	
			{
				// Site is used directly, so the control must be sited in a designer container. If
				// another component already has the requested name, a message is shown and the
				// current name is kept.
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

		[Category("Quindos specific"),Description("sprachabhängige Texte"),TypeConverter(typeof(LngTextConverter)), Editor(typeof(NullEditor), typeof(UITypeEditor))]
		public LanguageContainer LanguageText
		{
			get{return lngC;}
			set{lngC=value;}
		}

		[Category("Quindos specific"),Description("sprachabhängige ToolTips"),TypeConverter(typeof(LngTextConverter)), Editor(typeof(NullEditor), typeof(UITypeEditor))]
		public LanguageContainer ToolTipText
		{
			get{return lngT;}
			set{lngT=value;}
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

		[ Browsable(false)]
		public BindTo BindTo
		{
			get{ return bindTo; }
			set{ bindTo = value; }
		}

		public void UpdateLang(string lng)
		{
			// Shows the LanguageText entry for lng as the control's text; the ToolTipText
			// container is not read here.
			this.Text = lngC.Text(lng);
		}

		public void PropertyValueChanged(PropertyValueChangedEventArgs e)
		{
		}

		#region IDialog Members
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
		#endregion
		}
}	
