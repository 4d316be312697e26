/*
 * Defines the designer's combo box control and the companion class that lists the names it can be
 * bound by. The control derives from the WinForms ComboBox, implements IDialog, and holds its
 * Quindos-specific settings as plain fields behind properties the designer's property grid shows.
 * A static list of property names, built once, is shared by every instance through RefList.
 * Renaming goes through the design-time Site, so DsgName only works once the control is sited in a
 * designer container. Language texts live in two LanguageContainer objects, and UpdateLang copies
 * one of them into Text.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CyveRio.DsgControls;
using DsgControls = CyveRio.DsgControls;
namespace RalreRix.QControls.Dialog
{
    /// <summary>
    /// Pairs the ComboBox type with its 15 binding names. Bindings hands out the array itself as an
    /// IList, so it is fixed-size: Add or Remove throw NotSupportedException, while writing an
    /// element changes what every later caller of this instance sees.
    /// </summary>
    public class ComboBoxBindable : IBindable
    {
        private string[] _bindings = new string[15]
        {
            "Descriptor", "HelpUrl", "ObjIndex", "UpdImm", "MultiString", "Sorted", "MultiDelimiter", "Position", "Brackets", "Quotes",
            "Apostrophes", "IsEnabled", "ItemList", "PopupList", "MultiExtended"
        };
        public Type Type => typeof(ComboBox);
        public IList Bindings => _bindings;
    }
}
namespace RalreRix.QControls.Dialog
{
    [Designer(typeof(QDesigner.QControlDesigner))]
    [TypeConverter(typeof(PropertyConverter))]
    public class ComboBox : System.Windows.Forms.ComboBox, IDialog
    {
        /// <summary>
        /// One list for the whole type, filled by the static constructor; every instance returns
        /// this same object from RefList.
        /// </summary>
        private static ArrayList refList;
        private BindTo bindTo;

        /// <summary>
        /// lngC supplies the text that UpdateLang writes into Text and is exposed as LanguageText;
        /// lngT is exposed as ToolTipText.
        /// </summary>
        private DsgControls.LanguageContainer lngC = new DsgControls.LanguageContainer();
        private DsgControls.LanguageContainer lngT = new DsgControls.LanguageContainer();
        /// <summary>
        /// Defaults to "de" and is only stored; UpdateLang takes its language from its argument,
        /// not from this field.
        /// </summary>
        private string selLang = "de";

        private string xpoName = "";
        private string inputPatternType = "None";
        private string helpKwd = "";
        /// <summary>
        /// These fields back the designer properties below; this class only stores them and never
        /// reads them itself.
        /// </summary>
        private bool exact;
        private bool showValueMbr;
        private bool initItemList;
        private bool reloadItemList;
        private string decimalPlaces;
        private bool onlyUppercase;
        private bool enableMouseWheel;
        private bool enableCursorKeys;
        private bool appendItems;
        /// <summary>
        /// Runs once, before the first instance is created or a static member is used, so refList
        /// is filled before any RefList call; entries come back in the order they are added here.
        /// </summary>
        static ComboBox()
        {
            refList = new ArrayList();
            refList.Add("Anchor");
            refList.Add("AppendItems");
            refList.Add("AutoSize");
            refList.Add("BackColor");
            refList.Add("BindTo");
            refList.Add("CheckAlign");
            refList.Add("DecimalPlaces");
            refList.Add("DsgName");
            refList.Add("DropDownWidth");
            refList.Add("DropDownStyle");
            refList.Add("Exact");
            refList.Add("Font");
            refList.Add("ForeColor");
            refList.Add("InitItemList");
            refList.Add("ReloadItemList");
            refList.Add("InputPatternType");
            refList.Add("Location");
            refList.Add("MaxDropDownItems");
            refList.Add("SelectedIndex");
            refList.Add("ShowValueMbr");
            refList.Add("Size");
            refList.Add("TabIndex");
            refList.Add("TabStop");
            refList.Add("ToolTipText");
            refList.Add("Visible");
            refList.Add("XpoName");
            refList.Add("HelpKwd");
            refList.Add("EnableMouseWheel");
            refList.Add("EnableCursorKeys");
            refList.Add("OnlyUppercase");
        }
        public ComboBox()
        {
            // GetType() gives the runtime type, so a subclass of this control gets a BindTo built
            // for its own type rather than for ComboBox.
            this.bindTo = new BindTo(this.GetType());
            // Sets a starting height of 21 pixels for each new instance.
            this.Height = 21;
        }

        // dialog control properties
        [Category("Quindos specific")]
        [Description("DsgName")]
        public string DsgName
        {
            // Reads the name from the design-time Site, so it needs the control to be sited in a
            // designer container.
            get { return this.Site.Name; }
            set
            {
                // The container's Components indexer looks components up by name and yields null
                // when none has it. Any match shows the message and keeps the old name, including
                // when the control's own current name is entered again.
                if (this.Site.Container.Components[value] != null)
                {
                    MessageBox.Show(value.ToString() + Util.GetLng(" already exists!"));
                    return;
                }
                this.Site.Name = value;
            }
        }
        [Category("Quindos specific")]
        [Description("HelpKeyword")]
        public string HelpKwd
        {
            get { return this.helpKwd; }
            set { this.helpKwd = value; }
        }
        [TypeConverter(typeof(LngTextConverter))]
        [Editor(typeof(NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("sprachabhängige Texte")]
        [Category("Quindos specific")]
        public DsgControls.LanguageContainer LanguageText
        {
            get { return this.lngC; }
            set
            {
                this.lngC = value;
            }
        }
        [TypeConverter(typeof(LngTextConverter))]
        [Editor(typeof(NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("sprachabhängige ToolTips")]
        [Category("Quindos specific")]
        public DsgControls.LanguageContainer ToolTipText
        {
            get { return this.lngT; }
            set
            {
                this.lngT = value;
            }
        }
        [Category("Quindos specific")]
        [Description("Export Name für Process Instructions")]
        public string XpoName
        {
            get { return this.xpoName; }
            set
            {
                string tstName = value;
                // tstName starts as the entered value. If XpoNameValid returns true the value is
                // stored as typed; otherwise whatever the call left in tstName is stored instead.
                xpoName = Util.XpoNameValid(value, ref tstName) ? value : tstName;
            }
        }
        [Category("Quindos specific")]
        [Description("bestimmt, ob eigene Werte eingegeben werden dürfen")]
        public bool Exact
        {
            get { return this.exact; }
            set { this.exact = value; }
        }
        [Category("Quindos specific")]
        [Description("bestimmt, ob Scrollrad wirkt")]
        public bool EnableMouseWheel
        {
            get { return this.enableMouseWheel; }
            set { this.enableMouseWheel = value; }
        }
        [Category("Quindos specific")]
        [Description("bestimmt, ob Cursortasten wirken")]
        public bool EnableCursorKeys
        {
            get { return this.enableCursorKeys; }
            set { this.enableCursorKeys = value; }
        }
        [Category("Quindos specific")]
        [Description("bestimmt, ob ItemList sofort erzeugt wird")]
        public bool InitItemList
        {
            get { return this.initItemList; }
            set { this.initItemList = value; }
        }
        [Category("Quindos specific")]
        [Description("bestimmt, ob ItemList immer neu geladen wird")]
        public bool ReloadItemList
        {
            get { return this.reloadItemList; }
            set { this.reloadItemList = value; }
        }
        [Category("Quindos specific")]
        [Description("Einschränkung der Eingaben")]
        [TypeConverter(typeof(InputPatternTypeConverter))]
        public string InputPatternType
        {
            get { return this.inputPatternType; }
            set { this.inputPatternType = value; }
        }
        [Category("Quindos specific")]
        [Description("only uppercase characters possible")]
        public bool OnlyUppercase
        {
            get { return this.onlyUppercase; }
            set { this.onlyUppercase = value; }
        }
        [Category("Quindos specific")]
        [Description("DecimalPlaces")]
        public string DecimalPlaces
        {
            get { return this.decimalPlaces; }
            set { this.decimalPlaces = value; }
        }
        [Category("Quindos specific")]
        [Description("bestimmt, ob direkt die Werte angezeigt werden")]
        public bool ShowValueMbr
        {
            get { return this.showValueMbr; }
            set { this.showValueMbr = value; }
        }
        [Category("Quindos specific")]
        [Description("bestimmt, ob neue Eingaben an die ItemList angehangen werden")]
        public bool AppendItems
        {
            get { return this.appendItems; }
            set { this.appendItems = value; }
        }
        [Browsable(false)]
        public string SelectedLanguage
        {
            get { return this.selLang; }
            set
            {
                this.selLang = value;
            }
        }
        // end of dialog control properties
        //--------------------------------

        //--------------------------------
        // dialog control interface
        [Browsable(false)]
        public ArrayList RefList
        {
            // Every ComboBox returns the same static list, so a change made through one instance
            // shows up in all of them.
            get { return refList; }
        }

        [Browsable(false)]
        public BindTo BindTo
        {
            get { return this.bindTo; }
            set
            {
                this.bindTo = value;
            }
        }

        public void UpdateLang(string lng)
        {
            // Takes the text for the requested language from lngC and replaces the control's
            // current Text with it.
            this.Text = lngC.Text(lng);
        }

        /// <summary>
        /// Does nothing for this control; property grid changes need no follow-up here.
        /// </summary>
        public void PropertyValueChanged(PropertyValueChangedEventArgs e)
        {
        }
        /// <summary>
        /// These explicit IDialog members pass straight through to the inherited Control Location
        /// and Size, so code holding an IDialog moves and resizes the real control.
        /// </summary>
        Point IDialog.Location { get { return this.Location; } set { this.Location = value; } }
        Size IDialog.Size { get { return this.Size; } set { this.Size = value; } }
    }
}
