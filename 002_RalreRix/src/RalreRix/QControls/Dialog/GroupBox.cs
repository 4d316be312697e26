/*
 * Defines the designer's group box control and the list of binding names that goes with it. The
 * control derives from the WinForms GroupBox, implements IDialog, and uses a parent-control
 * designer so other controls can be placed inside it. Its settings, including the Include string,
 * are stored as plain fields behind the properties. One static property-name list is shared by all
 * instances, and DsgName works through the design-time Site.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CyveRio.DsgControls;
using DsgControls = CyveRio.DsgControls;
namespace RalreRix.QControls.Dialog
{
    /// <summary>
    /// Maps the GroupBox type to its five binding names. Because the array is returned as the
    /// IList, callers get a fixed-size list that cannot grow.
    /// </summary>
    public class GroupBoxBindable : IBindable
    {
        private string[] _bindings = new string[5] { "Descriptor", "HelpUrl", "ObjIndex", "IsEnabled", "TextBinding" };
        public Type Type => typeof(GroupBox);
        public IList Bindings => _bindings;
    }
}

namespace RalreRix.QControls.Dialog
{
    /// <summary>
    /// QParentControlDesigner is the designer attached here, so the box can hold child controls at
    /// design time.
    /// </summary>
    [Designer(typeof(QDesigner.QParentControlDesigner))]
    [TypeConverter(typeof(PropertyConverter))]
    public class GroupBox : System.Windows.Forms.GroupBox, IDialog
    {
        private static ArrayList refList;
        /// <summary>
        /// Holds the Include setting, which is null until it is set; nothing in this class reads
        /// it.
        /// </summary>
        private string include;
        private BindTo bindTo;

        private DsgControls.LanguageContainer lngC = new DsgControls.LanguageContainer();
        private DsgControls.LanguageContainer lngT = new DsgControls.LanguageContainer();
        private string selLang = "de";

        private string xpoName = "";
        private string helpKwd = "";
        /// <summary>
        /// Fills the shared name list once, before the first GroupBox is created. Unlike the combo
        /// box list, it includes LanguageText and Include.
        /// </summary>
        static GroupBox()
        {
            refList = new ArrayList();
            refList.Add("DsgName");
            refList.Add("LanguageText");
            refList.Add("Location");
            refList.Add("Size");
            refList.Add("BackColor");
            refList.Add("ForeColor");
            refList.Add("Font");
            refList.Add("AutoSize");
            refList.Add("Include");
            refList.Add("Anchor");
            refList.Add("TabIndex");
            refList.Add("ToolTipText");
            refList.Add("Visible");
            refList.Add("XpoName");
            refList.Add("HelpKwd");
        }
        public GroupBox()
        {
            // Built from the runtime type, so subclasses bind under their own type.
            this.bindTo = new BindTo(this.GetType());
        }

        // dialog control properties
        [Category("Quindos specific")]
        [Description("DsgName")]
        public string DsgName
        {
            // Needs a Site; the name is read from and written to the design container.
            get { return this.Site.Name; }
            set
            {
                // A name already taken in the container, including this control's own current
                // name, brings up the message and leaves Site.Name unchanged.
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
                // Keeps the typed value when XpoNameValid returns true; otherwise stores the
                // string that the call wrote back into tstName.
                xpoName = Util.XpoNameValid(value, ref tstName) ? value : tstName;
            }
        }
        [Category("Quindos specific")]
        [Description("Include")]
        public string Include
        {
            get { return this.include; }
            set
            {
                this.include = value;
            }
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
            // Every instance returns the same static list.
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
            // Sets the group caption to lngC's text for the language passed in; selLang plays no
            // part.
            this.Text = lngC.Text(lng);
        }

        public void PropertyValueChanged(PropertyValueChangedEventArgs e)
        {
        }
        /// <summary>
        /// Explicit IDialog members forward to the inherited Location and Size.
        /// </summary>
        Point IDialog.Location { get { return this.Location; } set { this.Location = value; } }
        Size IDialog.Size { get { return this.Size; } set { this.Size = value; } }
    }
}
