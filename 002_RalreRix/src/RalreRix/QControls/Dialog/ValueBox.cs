using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing.Design;
using System.Windows.Forms;
using Microsoft.Win32;

using CyveRio.DsgControls;
using static CyveRio.DsgControls.Util;
using RalreRix.QControls.Dialog;
using RalreRix.QDesigner;

namespace RalreRix.QControls.Dialog {
	/// <summary>
	/// Lists the ValueBox fields offered in the binding dialog. Bindings hands out the array itself
	/// as a fixed-size list: adding throws, and setting an entry changes it for every caller.
	/// </summary>
	public class ValueBoxBindable : IBindable {
		private string[] _bindings = new string[] {"Descriptor",
													  "HelpUrl",
													  "ObjIndex",
													  "UpdImm",
													  "MultiString",
													  "MultiDelimiter",
													  "Position",
													  "Brackets",
													  "Quotes",
													  "Apostrophes"};

		public Type Type {
			get { return typeof(ValueBox); }
		}

		public IList Bindings {
			get { return _bindings; }
		}

	}


	/// <summary>
	/// The TextBox for editing an element
	/// </summary>
	[Designer(typeof(QControlDesigner))]
	[TypeConverter(typeof(PropertyConverter))]
	public class ValueBox : TextBox, IDialog {

		/// <summary>
		/// Limits, increment and decimal places are kept as text exactly as entered. Nothing in
		/// this class checks that they are numeric or ordered.
		/// </summary>
		private string minimum, maximum, increment;

		/// <summary>
		/// Texts and tooltips live in separate containers. Only the texts are shown by UpdateLang.
		/// </summary>
		private LanguageContainer lngC = new LanguageContainer();
		private LanguageContainer lngT = new LanguageContainer();

		private string selLang = "de";
		private string decimalPlaces;
		private string xpoName = "";

		/// <summary>
		/// Shared by every ValueBox. RefList returns this one instance, so a change made through it
		/// reaches all boxes.
		/// </summary>
		private static ArrayList refList;
		static ValueBox() {
			refList = new ArrayList();
			refList.Add("Anchor");
			refList.Add("BackColor");
			refList.Add("BindTo");
			refList.Add("BorderStyle");
			refList.Add("DecimalPlaces");
			refList.Add("DsgName");
			refList.Add("EnableMouseWheel");
			refList.Add("Font");
			refList.Add("ForeColor");
			refList.Add("Increment");
			refList.Add("Location");
			refList.Add("Minimum");
			refList.Add("Maximum");
			refList.Add("Size");
			refList.Add("TabIndex");
			refList.Add("TabStop");
			refList.Add("TextAlign");
			refList.Add("ToolTipText");
			refList.Add("Visible");
			refList.Add("XpoName");
			refList.Add("Units");
			refList.Add("HelpKwd");
		}

		private string helpKwd="";
		/// <summary>
		/// Created in the constructor from the runtime type, so a subclass is bound as its own
		/// type.
		/// </summary>
		private BindTo bindTo;

		/// <summary>
		/// Initializes a new instance of the <see cref="ValueBox"/> class.
		/// Erstellt eine neue Instanz der Klasse ValueBox.
		/// </summary>
		public ValueBox() {
			//BindTo creation
			bindTo = new BindTo(this.GetType());
		}

		/// <summary>
		/// Returns or sets the name of this control.
		/// </summary>
		[Description("DsgName"), Category("Quindos specific")]
		public string DsgName {get{return this.Site.Name;}
			   // Both getter and setter use Site, so this works only while the control is sited in
			   // a designer container.
			   set{
				   // A name already used in the container is refused with a message, and the
				   // current name stays.
				   if(this.Site.Container.Components[value] != null){
					   MessageBox.Show(value.ToString() + Util.GetLng(" already exists!"));
					   return;
				   }
				   this.Site.Name = value;
			   }
		}

		/// <summary>
		/// Returns or sets a keyword for the helpfile.
		/// </summary>
		[Category("Quindos specific"), Description("HelpKeyword")]
		public string HelpKwd {
			get {
				return helpKwd;
			}
			set {
				helpKwd = value;
			}
		}

		/// <summary>
		/// Gets or sets the object that holds the text for every possible language.
		/// Ruft das Objekt ab, das die Texte für alle möglichen Sprachen hält bzw. legt es fest.
		/// </summary>
		/// <value>A LanguageContainer object.</value>
		[Description("sprachabhängige Texte"), TypeConverter(typeof(LngTextConverter)), Editor(typeof(NullEditor), typeof(UITypeEditor)), Category("Quindos specific")]
		public LanguageContainer LanguageText {
			get { return lngC; }
			set { lngC = value; }
		}

		/// <summary>
		/// Gets or sets the object that holds the tooltip for every possible language.
		/// Ruft das Objekt ab, das den Tooltip für alle möglichen Sprachen hält bzw. legt es fest.
		/// </summary>
		/// <value>A LanguageContainer object.</value>

		[Description("sprachabhängige ToolTips"), TypeConverter(typeof(LngTextConverter)), Editor(typeof(NullEditor), typeof(UITypeEditor)), Category("Quindos specific")]
		public LanguageContainer ToolTipText {
			get {
				return lngT;
			}
			set {
				lngT = value;
			}
		}

		/// <summary>
		/// Gets or sets the name used during XPO export.
		/// Ruft den Namen ab der beim Process Instruction Export verwendet wird.
		/// </summary>
		/// <value>XPO-Name.</value>
		[Description("Export Name für Process Instructions"), Category("Quindos specific")]
		public string XpoName {
			get { return xpoName; }
			set {
				// oldValue starts as the new value. When validation fails, whatever
				// Util.XpoNameValid leaves in it is stored instead.
				string oldValue = value;
				// Validate the XPO name
				xpoName = (Util.XpoNameValid(value, ref oldValue)) ? value : oldValue;
			}
		}

		/// <summary>
		/// Returns or sets the type of the box (e.g. Date, Number, Characters).
		/// Gibt den Datentyp der TextBox zurück bzw. legt ihn fest.
		/// </summary>
		[Category("Quindos specific"), Description("Units")]
		public Units Units {
			get {
				return units;
			}
			set {
				units = value;
			}
		}
		private Units units;

		/// <summary>
		/// Returns or sets the minimum value that should be allowed in the box.
		/// Gibt den minimalen Wert an, mit dem die TextBox arbeiten darf.
		/// </summary>
		[Description("Minimum"), Category("Quindos specific")]
		public string Minimum {
			get {
				return minimum;
			}
			set {
				minimum = value;
			}
		}


		/// <summary>
		/// Returns or sets the maximum value that should be allowed in the box.
		/// Gibt den maximal möglichen Wert an, mit dem die TextBox arbeiten darf.
		/// </summary>
		[Category("Quindos specific"), Description("Maximum")]
		public string Maximum {
			get {
				return maximum;
			}
			set {
				maximum = value;
			}
		}


		/// <summary>
		/// Returns or sets the increment value used by the UpDown control when the up or down buttons are clicked.
		/// Gibt die Incremet an, die das UpDownControll beim klicken auf oben bzw. unten nutzen soll.
		/// </summary>
		[Category("Quindos specific"), Description("Increment")]
		public string Increment {
			get {
				return increment;
			}
			set {
				increment = value;
			}
		}

		/// <summary>
		/// Returns or sets the number of decimal places.
		/// Gibt die Anzahl der gewünschten Dezimalstellen zurück bzw. legt sie fest.
		/// </summary>
		[Description("DecimalPlaces"), Category("Quindos specific")]
		public string DecimalPlaces {
			get {
				return decimalPlaces;
			}
			set {
				decimalPlaces = value;
			}
		}

		/// <summary>
		/// Returns or sets the scroll wheel behavor for this control. 
		/// </summary>
		[Description("bestimmt, ob Scrollrad wirkt"), Category("Quindos specific")]
		public bool EnableMouseWheel {
			// Only stored. This control does not act on the setting itself.
			get {
				return enableMouseWheel;
			}
			set {
				enableMouseWheel = value;
			}
		} 
		private bool enableMouseWheel;



		/// <summary>
		/// Gets or sets the current language for this control.
		/// Gibt die aktuelle Sprache zurück für die der Inhalt dieser TextBox zuur zeit angezeigt wird bzw. legt sie fest. (Wird nicht geändert. Ändern sollte nur change() diesen Wert)
		/// </summary>
		/// <value>A string with a two character language code.</value>
		[Browsable(false)]
		public string SelectedLanguage {
			get {
				return selLang;
			}
			// UpdateLang does not change this value, so it changes only through this setter.
			set {
				selLang = value;
			}
		}

		[Browsable(false)]
		public ArrayList RefList {
			get {
				return refList;
			}
		}

		/// <summary>
		/// Returns or sets the contents of the BindTo property.
		/// </summary>
		[Browsable(false)]
		public BindTo BindTo {
			get {
				return bindTo;
			}
			set {
				bindTo = value;
			}
		}

		/// <summary>
		/// Updates the the content of this text box to the given language.
		/// Aktualisiert den Inhalt dieser TextBox. Der Dialog zeigt die gegebene Sprachversion an.
		/// </summary>
		/// <param name="lng">The shortcut for a language, e. g. de.</param>
		public void UpdateLang(string lng) {
			//Updating the language
			Text = lngC.Text(lng);
		}

		/// <summary>
		/// Called by a designer to update the design view.
		/// </summary>
		/// <param name="e">Contains the old and new value of the changed property. </param>
		public void PropertyValueChanged(PropertyValueChangedEventArgs e) {
		}

		/// <summary>
		/// Explicit IDialog members forward to the control's own bounds, so moving the dialog item
		/// moves this text box.
		/// </summary>
		System.Drawing.Point IDialog.Location{
			get{
				return this.Location;
			}
			set{
				this.Location = value;
			}
		}

		System.Drawing.Size IDialog.Size{
			get{
				return this.Size;
			}
			set{
				this.Size = value;
			}
		}

	}//class
}//namespace
