/*
 * A designer-hosted text box with a label and an action element, which carries menu command
 * settings and binding data and chooses its input style and action style from them. The static
 * constructor fills a property-name list shared by every instance. The constructor creates the
 * binding before calling SetBoxStyle. A binding change, a new BindTo value or a designer property
 * edit reruns SetBoxStyle. SetBoxStyle sets BoxInputStyle and BoxActionStyle and then calls
 * ArrangeControls to lay out the parts.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using RalreRix.QDesigner;
using CyveRio.Common;
using CyveRio.DsgControls;

namespace RalreRix.QControls.Dialog
{
    [TypeConverter(typeof(PropertyConverter))]
    [Designer(typeof(QControlDesigner))]
    public class MenuTextBox : CyveRio.DsgControls.MenuTextBox, IDialog
    {
        private CyveRio.Common.XSType	menuObjXS;

        /// <summary>
        /// Static field initializers run before this body, so refList already exists here. Each
        /// entry matches a property name on this control. Because the list is static, the class
        /// fills it once.
        /// </summary>
        static MenuTextBox()
        {
            refList.Add("Action");
            refList.Add("Anchor");
            refList.Add("BackColor");
            refList.Add("BackColorActive");
            refList.Add("LabelBackColor");
            refList.Add("TextBackColor");
            refList.Add("LabelForeColor");
            refList.Add("TextForeColor");
            refList.Add("BindTo");
            refList.Add("DsgName");
            refList.Add("Font");
            refList.Add("Location");
            refList.Add("Size");
            refList.Add("TabIndex");
            refList.Add("TextAlign");
            refList.Add("ToolTipText");
            refList.Add("Visible");
            refList.Add("XpoName");
            refList.Add("HelpKwd");
            refList.Add("ReadOnly");
            refList.Add("PasswordChar");
            refList.Add("LabelWidth");
            refList.Add("LabelText");
            refList.Add("LabelTextAlign");
            refList.Add("LabelFont");
            refList.Add("TextFont");
            refList.Add("MenuCmd");
            refList.Add("MenuPrc");
            refList.Add("MenuEHlp");
            refList.Add("MenuObj");
            refList.Add("MenuFmt1");
            refList.Add("MenuFmt2");
            refList.Add("MenuHlp");
            refList.Add("MenuErr");
            refList.Add("MenuErrCtl");
            refList.Add("FlatStyle");
            refList.Add("FlatAppearanceButton");
            refList.Add("FlatAppearanceText");
            refList.Add("LabelBold");
            refList.Add("ShowActiveMarker");
        }

        /// <summary>
        /// The menu fields start empty rather than null, so SetBoxStyle can read their Length
        /// without a null check.
        /// </summary>
        private string menuCmd    = "";
        private string menuPrc    = "";
        private string menuEHlp    = "";
        private string menuObj    = "";
        private string menuFmt1    = "";
        private string menuFmt2    = "";
        private string menuHlp    = "";
        private string menuErr    = "";
        private string menuErrCtl    = "";
        /// <summary>
        /// The three containers hold per-language texts: lngC is exposed as LanguageText, lngT as
        /// ToolTipText and lngL as LabelText.
        /// </summary>
        protected CyveRio.DsgControls.LanguageContainer       lngC    = new CyveRio.DsgControls.LanguageContainer();
        protected CyveRio.DsgControls.LanguageContainer     lngT    = new CyveRio.DsgControls.LanguageContainer();
        protected CyveRio.DsgControls.LanguageContainer     lngL    = new CyveRio.DsgControls.LanguageContainer();
        protected string        selLang = "de";
        protected string        xpoName = "";
        protected string        inputPatternType = "None";
        protected string        helpKwd = "";
        private string action = "Execute";

        protected static ArrayList        refList = new ArrayList();
        protected BindTo              bindTo;
        protected bool                xpoNameResolution;

        /// <summary>
        /// bindTo must be assigned before SetBoxStyle, because SetBoxStyle reads its Descriptor,
        /// ItemList and ToExecute. The handler keeps the box styles in step with later binding
        /// changes. Any exception from CreateHandle is caught, so construction goes on to
        /// SetBoxStyle.
        /// </summary>
        public MenuTextBox() 
        {
            Text = "";
            Width = 260;
            bindTo = new BindTo(GetType());
            bindTo.BindToTyp = BindToTyp.LocalBinding;
            bindTo.BindToChanged += new BindTo.BindToChangeHandler(bindTo_BindToChanged);
            lngL.AllText = "Label";
            try{CreateHandle();}catch{}
            SetBoxStyle();
        }
        private void bindTo_BindToChanged()
        {
            SetBoxStyle();
        }
        /// <summary>
        /// Reads and writes the name through the component's Site, so it works only while the
        /// control is sited. A name already present in the site's container shows a message and
        /// leaves the current name unchanged.
        /// </summary>
        [Description("DsgName"),Category("Quindos specific")]
        public string DsgName 
        {
            get {return Site.Name;}
            set 
            {
                if(Site.Container.Components[value] != null)
                {
                    MessageBox.Show(value.ToString()+Util.GetLng(" already exists!"));
                    return;
                }
                Site.Name = value;
            }
        }

        [Description("HelpKeyword"), Category("Quindos specific")]
        public string HelpKwd 
        {
            get {return helpKwd;}
            set {helpKwd = value;}
        }

        [Description("sprachabhängige Texte Label"), Category("Quindos specific"), TypeConverter(typeof(LngTextConverter)),Editor(typeof(NullEditor), typeof(UITypeEditor))]
        public LanguageContainer LabelText
        {
            get{return lngL;}
            set{lngL = value;}
        }

        [Description("sprachabhängige ToolTips"), Category("Quindos specific"), TypeConverter(typeof(LngTextConverter)),Editor(typeof(NullEditor), typeof(UITypeEditor))]
        public LanguageContainer ToolTipText
        {
            get{return lngT;}
            set{lngT = value;}
        }

        /// <summary>
        /// error starts out equal to the value. A valid name is stored as given. An invalid one
        /// stores whatever the helper leaves in error, which is the raw value if the helper does
        /// not replace it.
        /// </summary>
        [Description("Export Name für Process Instructions"), Category("Quindos specific")]
        public string XpoName
        {
            get{return xpoName;}
            set
            {
                string error = value;
                xpoName = Util.XpoNameValid(value, ref error) ? value : error;
            }
        }
        
        [TypeConverter(typeof(ActionConverter)), Browsable(false), Category("Quindos specific"), ReadOnly(true)]
        public string Action
        {
            get{return action;}
            set {action = value;}
        }
        
        /// <summary>
        /// This setter does not call SetBoxStyle, so a change from code shows no new action style
        /// until SetBoxStyle runs through PropertyValueChanged, a binding change or a direct call.
        /// </summary>
        [Description("auszuführendes Kommando"), Category("Quindos specific")]
        public string MenuCmd
        {
            get {return menuCmd;}
            set {menuCmd = value;
            }
        }

        [Description("auszuführende Prozedur"), Category("Quindos specific")]
        public string MenuPrc 
        {
            get {return menuPrc;}
            set {menuPrc = value;
            }
        }

        [Description("Helptext zur Eingabe"), Category("Quindos specific")]
        public string MenuEHlp 
        {
            get {return menuEHlp;}
            set {menuEHlp = value;
            }
        }

        [Description("Zielobjekt"), Category("Quindos specific")]
        public string MenuObj 
        {
            get { return menuObj;}
            set {menuObj = value;}
        }

        [Description("Typ der Eingaben  X-REA/S-STR"), Category("Quindos specific")]
        public CyveRio.Common.XSType MenuObjXS 
        {
            get {return menuObjXS;}
            set
            {
                menuObjXS = value;
            }
        }

        [Description("Erlaubte der Eingaben C*,Cx,F*,Fx.x,I*,Ix"), Category("Quindos specific")]
        public string MenuFmt1
        {
            get { return menuFmt1;}
            set {menuFmt1 = value;}
        }

        [Description("Formatierungsvorschrift 0|360 'A,B,C'"), Category("Quindos specific")]
        public string MenuFmt2
        {
            get { return menuFmt2;}
            set {menuFmt2 = value;}
        }

        [Description("Helptext zur Eingabe"), Category("Quindos specific")]
        public string MenuHlp 
        {
            get {return menuHlp;}
            set {menuHlp = value;}
        }
        
        [Description("Name der Fehlermeldung"), Category("Quindos specific")]
        public string MenuErr 
        {
            get {return menuErr;}
            set {menuErr = value;}
        }

        [Description("QdsName des Controls zur Anzeige der Fehlermeldung"), Category("Quindos specific")]
        public string MenuErrCtl 
        {
            get {return menuErrCtl;}
            set {menuErrCtl = value;}
        }

        [Browsable(false)]
        public CyveRio.DsgControls.LanguageContainer LanguageText
        {
            get{return lngC;}
            set{lngC = value;}
        }

        [Browsable(false)]
        public string SelectedLanguage
        {
            get{return selLang;}
            set{selLang = value;}
        }

        /// <summary>
        /// Returns the static list, so every instance hands out the same object.
        /// </summary>
        [Browsable(false)]
        public ArrayList RefList { get { return refList; }}
        [Browsable(false)]
        public BindTo BindTo
        {
            get{return bindTo;}
            // A replacement binding restyles the box at once. The handler from the constructor
            // stays attached to the old binding and is not moved to the new one.
            set
            {
                bindTo = value;
                SetBoxStyle();
            }
        }

        /// <summary>
        /// A descriptor other than empty or "$." picks Text when the binding's item list type is
        /// NoList and Combo otherwise. An empty descriptor or "$." picks None. For example, "$."
        /// with a Combo list still gives None. The action part becomes a Button if MenuCmd or
        /// MenuPrc is non-empty or the binding has at least one ToExecute entry, and a Label
        /// otherwise.
        /// </summary>
        public void SetBoxStyle()
        {
            string descr = bindTo.Descriptor;
            DBListTyp dlTyp = bindTo.ItemList.Typ;
            if(descr.Length > 0 && descr != "$.")
                BoxInputStyle = dlTyp == DBListTyp.NoList? MenuInputStyle.Text : MenuInputStyle.Combo;
            else
                BoxInputStyle = MenuInputStyle.None;
            bool execute = bindTo.ToExecute.Count>0;
            if(menuCmd.Length>0 || menuPrc.Length>0 || execute)
                BoxActionStyle = MenuActionStyle.Button;
            else
                BoxActionStyle = MenuActionStyle.Label;

            ArrangeControls();
        }
        /// <summary>
        /// Writes the base class's string LabelText, which this class's LanguageContainer property
        /// of the same name hides. The text comes from lngL for the language passed in, not from
        /// selLang.
        /// </summary>
        public void UpdateLang(string lng)
        {
            base.LabelText = lngL.Text(lng);
        }
        public void PropertyValueChanged(PropertyValueChangedEventArgs e) 
        {
            SetBoxStyle();
        }

        /// <summary>
        /// The explicit IDialog members pass straight through to the control's own Location and
        /// Size.
        /// </summary>
        Point IDialog.Location { get {return Location;} set {Location = value;}}
        Size  IDialog.Size     { get {return Size;}     set {Size = value;}}
    }
}
