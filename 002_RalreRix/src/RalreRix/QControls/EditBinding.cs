/*
 * Edits the binding settings of one BindTo object for a designer control type. Assigning BindTo
 * first rebuilds the child set from the names that the type's IBindable lists, stacks those rows
 * vertically and resizes the control to fit, then copies the object's values into the fields. Flag
 * values travel as "Y"/"N" strings in both directions. GetBindFromForm writes every field back and
 * then asks the six nested sub-editors to do the same, and CheckInputs validates before the caller
 * keeps the result. Checkbox and position handlers keep the multi-string, checked/unchecked and
 * click fields consistent, enabling, disabling and clearing them as the mode changes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Util = CyveRio.DsgControls.Util;
using static CyveRio.DsgControls.Util;

namespace RalreRix.QControls
{
    /// <summary>
    /// Implements IToolTip so the host can hand in a shared ToolTip through the toolTip property.
    /// </summary>
    public class EditBinding : System.Windows.Forms.UserControl, IToolTip
	{
        /// <summary>
        /// The binding being edited; null until the BindTo setter runs, and every read-back method
        /// dereferences it.
        /// </summary>
        private BindTo bindTo = null;
        private RalreRix.Controls.LabeledTextBox lbtDescriptor;
        private RalreRix.Controls.LabeledComboBox lbcPosition;
        private RalreRix.Controls.LabeledTextBox lbtOnUncheckedRemove;
        private RalreRix.Controls.LabeledTextBox lbtOnUncheckedAdd;
        private RalreRix.Controls.LabeledTextBox lbtOnCheckedRemove;
        private RalreRix.Controls.LabeledTextBox lbtOnCheckedAdd;
        private RalreRix.Controls.LabeledTextBox lbtIsEnabled;
        private RalreRix.Controls.LabeledTextBox lbtIsUnchecked;
        private RalreRix.Controls.LabeledTextBox lbtIsChecked;
        private RalreRix.Controls.LabeledTextBox lbtOnUnchecked;
        private RalreRix.Controls.LabeledTextBox lbtOnChecked;
        private CheckBox chbQuotes;
        private CheckBox chbBrackets;
        private CheckBox chbMultiString;
        private CheckBox chbChecked;
        private CheckBox chbApostrophes;
        private System.Windows.Forms.Button btmDescriptor;
        private CheckBox chbOnCheckedEmpty;
        private CheckBox chbOnUncheckedEmpty;
        private CheckBox chbTextBinding;
        private CheckBox chbClickBinding;
        private CheckBox chbOnClickedEmpty;
        private RalreRix.Controls.LabeledTextBox lbtOnClicked;
        private RalreRix.Controls.LabeledComboBox lbcObjIndex;
        private CheckBox chbNameResolution;
        private System.Windows.Forms.ToolTip toolTip1;
        private CheckBox chbUpdImm;
        /// <summary>
        /// Nested sub-editors for list, picture, XML-object, table-header and execute settings;
        /// they are created in the constructor and become children only when the bindable lists
        /// their name.
        /// </summary>
        private EditXmlObjListTyp ucEditXmlObjListTyp = null;
		private EditPictListTyp ucEditPictListTyp = null;
		private EditListTyp ucEditItemListTyp = null;
        private EditTableHeaderTyp ucEditTableHeaderTyp = null;
        private EditListTyp ucEditPopupListTyp = null;
        private EditToExecute ucEditToExecute = null;
        private RalreRix.Controls.LabeledTextBox lbtHelpUrl;
        private RalreRix.Controls.LabeledTextBox lbtMultiDelimiter;
        private RalreRix.Controls.LabeledTextBox lbtTableItems;
        private CheckBox chbSaveNotIfDef;
        private CheckBox chbSorted;
        private RalreRix.Controls.LabeledTextBox lbtIsVisible;
        private System.Windows.Forms.Panel pnlOnUnchecked;
        private System.Windows.Forms.Panel pnlOnChecked;
        private System.Windows.Forms.Panel pnlMultiString;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Builds the designer fields first, then the sub-editors, which all share this control's
        /// width so that their Left|Right anchors stretch them along with it.
        /// </summary>
        public EditBinding(int width)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            
            // A width of zero or less falls back to 600, for example EditBinding(0) gives Width
            // 600.
            this.Width = width > 0 ? width : 600;
            ucEditItemListTyp = new EditListTyp(this.Width, ItemListListTyp.ItemList);
            ucEditPopupListTyp = new EditListTyp(this.Width, ItemListListTyp.PopupList);
            ucEditPictListTyp = new EditPictListTyp(this.Width);
            ucEditXmlObjListTyp = new EditXmlObjListTyp(this.Width);
            ucEditToExecute = new EditToExecute(this.Width);
            ucEditTableHeaderTyp = new EditTableHeaderTyp(this.Width);
            this.SuspendLayout();

            // 
            // ucEditTableHeaderTyp
            // 
            ucEditTableHeaderTyp.Location = new System.Drawing.Point(0, 0);
            ucEditTableHeaderTyp.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ucEditTableHeaderTyp.Visible = false;

            // 
            // ucEditItemListTyp
            // 
            ucEditItemListTyp.Location = new System.Drawing.Point(0, 0);
            ucEditItemListTyp.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ucEditItemListTyp.Visible = false;
            ucEditItemListTyp.SizeChanged += new System.EventHandler(this.ucEditItemListTyp_SizeChanged);

            // 
            // ucEditPictListTyp
            // 
            ucEditPictListTyp.Location = new System.Drawing.Point(0, 0);
            ucEditPictListTyp.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ucEditPictListTyp.Visible = false;
            
            // 
            // ucEditXmlObjListTyp
            // 
            ucEditXmlObjListTyp.Location = new System.Drawing.Point(0, 0);
            ucEditXmlObjListTyp.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ucEditXmlObjListTyp.Visible = false;

            // 
            // ucEditToExecute
            // 
            ucEditToExecute.Location = new System.Drawing.Point(0, 0);
            ucEditToExecute.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ucEditToExecute.Visible = false;
            
            // ucEditTableHeaderTyp
            ucEditTableHeaderTyp.SizeChanged += new System.EventHandler(this.ucEditTableHeaderTyp_SizeChanged);
            // ucEditPopupListTyp
            ucEditPopupListTyp.SizeChanged += new System.EventHandler(this.ucEditPopupListTyp_SizeChanged);
            
            this.ResumeLayout();

            // Overrides the designer's DropDown style, so Position can only be picked from the
            // list, empty or 1 to 32.
            lbcPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            Util.SetLanguageDependStrings(this);
        }

        /// <summary>
        /// Exposes the designer-created ToolTip; assigning replaces the field only, without moving
        /// tips already set on the old one.
        /// </summary>
        public ToolTip toolTip
        {
            get { return toolTip1; }
            set { toolTip1 = value; }
        }


        public BindTo BindTo
        {
            get {return bindTo;}
            // Order matters: the visible rows must be rebuilt before values are loaded, and
            // SetBindToForm reads bindTo's members directly, so a non-null value is expected here.
            set 
            {
                bindTo = value;
                this.SetControlsDependOnType();
                this.SetBindToForm();
            }
        }

        /// <summary>
        /// Pushes the binding to all sub-editors, then fills every field, visible or not. Setting a
        /// checkbox raises CheckedChanged when its value changes, so chbMultiString and
        /// chbClickBinding can run SetStatus and clear fields part way through. The fields assigned
        /// after them (delimiter, Sorted, OnChecked and the others, OnClicked) are then reloaded
        /// from bindTo.
        /// </summary>
        private void SetBindToForm()
        {
            ucEditItemListTyp.BindTo = bindTo;
            ucEditPopupListTyp.BindTo = bindTo;
            ucEditPictListTyp.BindTo = bindTo;
            ucEditXmlObjListTyp.BindTo = bindTo;
            ucEditToExecute.BindTo = bindTo;
            ucEditTableHeaderTyp.BindTo = bindTo;

            lbtDescriptor.Text = bindTo.Descriptor;
            lbcObjIndex.Text = bindTo.ObjIndex;
            // A flag is on only for exactly "Y"; empty, null or "N" all load as unchecked.
            chbChecked.Checked = bindTo.Checked == "Y" ? true : false;
            chbClickBinding.Checked = bindTo.ClickBinding == "Y" ? true : false;
            chbMultiString.Checked = bindTo.MultiString == "Y" ? true : false;
            lbtMultiDelimiter.Text = bindTo.MultiDelimiter;
            chbSorted.Checked = bindTo.Sorted == "Y" ? true : false;
            chbNameResolution.Checked = bindTo.NameResolution == "Y" ? true : false;
            
            chbApostrophes.Checked = bindTo.Apostrophes == "Y" ? true : false;
            chbBrackets.Checked = bindTo.Brackets == "Y" ? true : false;
            chbQuotes.Checked = bindTo.Quotes == "Y" ? true : false;
            
            lbcPosition.Text = bindTo.Position;
            lbtOnChecked.Text = bindTo.OnChecked;
            chbOnCheckedEmpty.Checked = bindTo.OnCheckedEmpty == "Y" ? true : false;
            lbtOnCheckedAdd.Text = bindTo.OnCheckedAdd;
            lbtOnCheckedRemove.Text = bindTo.OnCheckedRemove;
            lbtOnUnchecked.Text = bindTo.OnUnchecked;
            chbOnUncheckedEmpty.Checked = bindTo.OnUncheckedEmpty == "Y" ? true : false;
            lbtOnUncheckedAdd.Text = bindTo.OnUncheckedAdd;
            lbtOnUncheckedRemove.Text = bindTo.OnUncheckedRemove;
            
            lbtIsChecked.Text = bindTo.IsChecked;
            lbtIsUnchecked.Text = bindTo.IsUnchecked;
            lbtIsEnabled.Text = bindTo.IsEnabled;
            lbtIsVisible.Text = bindTo.IsVisible;
            chbSaveNotIfDef.Checked = bindTo.SaveNotIfDef == "Y" ? true : false;
           
            chbTextBinding.Checked = bindTo.TextBinding == "Y" ? true : false;
            lbtOnClicked.Text = bindTo.OnClicked;
            chbOnClickedEmpty.Checked = bindTo.OnClickedEmpty == "Y" ? true : false;
            // UpdImm is the exception: anything except "N", including empty or null, loads as
            // checked.
            chbUpdImm.Checked = bindTo.UpdImm != "N" ? true : false;
            
            lbtHelpUrl.Text = bindTo.HelpUrl;
            lbtTableItems.Text = bindTo.TableItems;
		}

        /// <summary>
        /// Writes every field back, whether or not it was shown, so hidden fields return what
        /// SetBindToForm loaded unless SetStatus cleared them. Flags always become "Y" or "N", so a
        /// flag that was empty in the source comes back as "N".
        /// </summary>
        public void GetBindFromForm()
        {
            bindTo.Apostrophes = chbApostrophes.Checked ? "Y" : "N";
            bindTo.Brackets = chbBrackets.Checked ? "Y" : "N";
            bindTo.Checked = chbChecked.Checked ? "Y" : "N";
            bindTo.ClickBinding = chbClickBinding.Checked ? "Y" : "N";

            bindTo.Descriptor = lbtDescriptor.Text;

            bindTo.IsChecked = lbtIsChecked.Text;
            bindTo.IsUnchecked = lbtIsUnchecked.Text;
            bindTo.IsEnabled = lbtIsEnabled.Text;
            bindTo.IsVisible = lbtIsVisible.Text;
            bindTo.MultiString = chbMultiString.Checked ? "Y" : "N";
            // Only the first character is kept: ";;x" is stored as ";" and an empty box as "".
            bindTo.MultiDelimiter = lbtMultiDelimiter.Text.Length > 0 ? lbtMultiDelimiter.Text.Substring(0,1) : "";
            bindTo.Sorted = chbSorted.Checked ? "Y" : "N";
            bindTo.NameResolution = chbNameResolution.Checked ? "Y" : "N";
            bindTo.ObjIndex = lbcObjIndex.Text;

            bindTo.OnChecked = lbtOnChecked.Text;
            bindTo.OnCheckedEmpty = chbOnCheckedEmpty.Checked ? "Y" : "N";
            bindTo.OnCheckedAdd = lbtOnCheckedAdd.Text;
            bindTo.OnCheckedRemove = lbtOnCheckedRemove.Text;

            bindTo.OnClicked = lbtOnClicked.Text;
            bindTo.OnClickedEmpty = chbOnClickedEmpty.Checked ? "Y" : "N";

            bindTo.OnUnchecked = lbtOnUnchecked.Text;
            bindTo.OnUncheckedEmpty = chbOnUncheckedEmpty.Checked ? "Y" : "N";
            bindTo.OnUncheckedAdd = lbtOnUncheckedAdd.Text;
            bindTo.OnUncheckedRemove = lbtOnUncheckedRemove.Text;

            bindTo.Position = lbcPosition.Text;
            bindTo.Quotes = chbQuotes.Checked ? "Y" : "N";
            bindTo.SaveNotIfDef = chbSaveNotIfDef.Checked ? "Y" : "N";

            bindTo.TextBinding = chbTextBinding.Checked ? "Y" : "N";
            bindTo.UpdImm = chbUpdImm.Checked ? "Y" : "N";

            bindTo.HelpUrl = lbtHelpUrl.Text;
            bindTo.TableItems = lbtTableItems.Text;

            // Each sub-editor writes its own part into the shared bindTo after the plain fields
            // are done.
            ucEditPictListTyp.GetBindFromForm();
            ucEditXmlObjListTyp.GetBindFromForm();
            ucEditItemListTyp.GetBindFromForm();
            ucEditPopupListTyp.GetBindFromForm();
            ucEditToExecute.GetBindFromForm();
            ucEditTableHeaderTyp.GetBindFromForm();
        }

        /// <summary>
        /// Hides and removes every child, then adds back only the rows the control type asks for.
        /// With no IBindable found, SetControls still runs on an empty collection and the height
        /// collapses to 5.
        /// </summary>
        private void SetControlsDependOnType()
        {
            this.SuspendLayout();

            foreach (Control c in this.Controls)
            {
                c.Visible = false;
            }
            this.Controls.Clear();
            
            if (bindTo != null)
            {
                // The bindable is looked up by the control type's full name; the "as" cast turns a
                // missing or non-IBindable entry into null.
                IBindable ib = bindTo.Bindables[bindTo.CtrlType.FullName] as IBindable;
                if (ib != null)
                {
                    ArrayList ctrls = new ArrayList();
                    // The order of ib.Bindings becomes the order in Controls and so the
                    // top-to-bottom order after SetControls; names without a match here are
                    // ignored.
                    foreach (string s in ib.Bindings)
                    {
                        // Several names map to panels that group related fields: "MultiString"
                        // brings in the delimiter and Sorted as well, and
                        // "OnChecked"/"OnUnchecked" each bring their empty flag and their
                        // Add/Remove boxes.
                        if (s == "Descriptor") ctrls.Add(lbtDescriptor);
                        else if (s == "Position") ctrls.Add(lbcPosition);
                        else if (s == "ObjIndex") ctrls.Add(lbcObjIndex);

                        else if (s == "Apostrophes") ctrls.Add(chbApostrophes);
                        else if (s == "Brackets") ctrls.Add(chbBrackets);
                        else if (s == "Quotes") ctrls.Add(chbQuotes);
                        else if (s == "Checked") ctrls.Add(chbChecked);
                        else if (s == "IsChecked") ctrls.Add(lbtIsChecked);
                        else if (s == "IsUnchecked") ctrls.Add(lbtIsUnchecked);
                        else if (s == "MultiString") ctrls.Add(pnlMultiString);
                        else if (s == "NameResolution") ctrls.Add(chbNameResolution);

                        else if (s == "OnChecked") ctrls.Add(pnlOnChecked);
                        else if (s == "OnUnchecked") ctrls.Add(pnlOnUnchecked);

                        else if (s == "ClickBinding") ctrls.Add(chbClickBinding);
                        else if (s == "OnClicked") ctrls.Add(lbtOnClicked);
                        else if (s == "OnClickedEmpty") ctrls.Add(chbOnClickedEmpty);

                        else if (s == "IsEnabled") ctrls.Add(lbtIsEnabled);
                        else if (s == "IsVisible") ctrls.Add(lbtIsVisible);

                        else if (s == "SaveNotIfDef") ctrls.Add(chbSaveNotIfDef);

                        else if (s == "TextBinding") ctrls.Add(chbTextBinding);

                        else if (s == "PictList") ctrls.Add(ucEditPictListTyp);
                        else if (s == "XmlObjList") ctrls.Add(ucEditXmlObjListTyp);
                        else if (s == "ItemList") ctrls.Add(ucEditItemListTyp);
                        else if (s == "PopupList") ctrls.Add(ucEditPopupListTyp);
                        else if (s == "ToExecute") ctrls.Add(ucEditToExecute);
                        else if (s == "TableHeader") ctrls.Add(ucEditTableHeaderTyp);

                        else if (s == "UpdImm") ctrls.Add(chbUpdImm);
                        else if (s == "HelpUrl") ctrls.Add(lbtHelpUrl);
                        else if (s == "TableItems") ctrls.Add(lbtTableItems);
                    }
                    this.SetVisible(ctrls);
                }
                this.SetControls();
            }
            this.ResumeLayout();
            this.Invalidate();
        }

        /// <summary>
        /// Adds in list order and makes each control visible again, since SetControlsDependOnType
        /// hid it before removing it.
        /// </summary>
        private void SetVisible(ArrayList ctrls)
        {
            foreach(Control c in ctrls)
            {
                this.Controls.Add(c);
                c.Visible = true;
            }
        }

        /// <summary>
        /// Stacks the children in Controls order, 4 pixels apart, and numbers TabIndex from 1. Only
        /// the exact type CheckBox is indented to x=138; panels, labeled boxes and sub-editors sit
        /// at x=0. Example: a 20-high text box lands at y=4 (bottom 24), then a 20-high checkbox at
        /// (138,28) with bottom 48, so Height becomes 53.
        /// </summary>
        private void SetControls()
        {
            int tabIndex = 1;
            int mnLocation = 0;
            
            foreach (Control c in this.Controls)
            {
                // Visible reads false for every child while this control itself is not shown, so
                // then every child is stacked, as only the listed fields are in Controls.
                if(c.Visible || !this.Visible)
                {
                    c.TabIndex = tabIndex;
                    tabIndex++;
                    if(c.GetType() == typeof(CheckBox))
                    {
                        c.Location = new Point(138, mnLocation + 4);    
                    }
                    else
                    {
                        c.Location = new Point(0, mnLocation + 4);    
                    }
                    // Positions only grow, so this ends as the bottom edge of the last placed
                    // control.
                    mnLocation = Math.Max(mnLocation, c.Location.Y + c.Height);
                }
            }
            this.Height = mnLocation + 5;
        }

        /// <summary>
        /// The handler is detached while SetControls repositions the sub-editor, so a size change
        /// raised during relayout cannot re-enter it, and it is reattached afterwards. The
        /// table-header and popup handlers below follow the same pattern.
        /// </summary>
        private void ucEditItemListTyp_SizeChanged(object sender, EventArgs e)
        {
            ucEditItemListTyp.SizeChanged -= new System.EventHandler(this.ucEditItemListTyp_SizeChanged);
            this.SetControls();
            ucEditItemListTyp.SizeChanged += new System.EventHandler(this.ucEditItemListTyp_SizeChanged);
        }

        private void ucEditTableHeaderTyp_SizeChanged(object sender, EventArgs e)
        {
            ucEditTableHeaderTyp.SizeChanged -= new System.EventHandler(this.ucEditTableHeaderTyp_SizeChanged);
            this.SetControls();
            ucEditTableHeaderTyp.SizeChanged += new System.EventHandler(this.ucEditTableHeaderTyp_SizeChanged);
        }

        private void ucEditPopupListTyp_SizeChanged(object sender, EventArgs e)
        {
            ucEditPopupListTyp.SizeChanged -= new System.EventHandler(this.ucEditPopupListTyp_SizeChanged);
            this.SetControls();
            ucEditPopupListTyp.SizeChanged += new System.EventHandler(this.ucEditPopupListTyp_SizeChanged);
        }

        /// <summary>
        /// Reads Position as an integer; text that is not a number, or that overflows Int32, throws
        /// inside the try and leaves 0, and so does "-2" through posExists. Without MultiString the
        /// single-value fields are enabled, the Add/Remove boxes and Sorted are disabled, Sorted is
        /// unchecked and the delimiter is cleared. With MultiString and no position, the Add/Remove
        /// boxes and Sorted are enabled, and IsChecked, OnChecked and OnUnchecked are emptied. With
        /// MultiString and Position "3", the single-value fields apply and the Add/Remove texts are
        /// emptied.
        /// </summary>
        private void SetStatus()
        {
            int position = 0;
            if (lbcPosition.Text.Length > 0)
            {
                try { position = Convert.ToInt32(lbcPosition.Text); }
                catch { }
            }
            bool posExists = position > 0;
            bool multiString = chbMultiString.Checked;
            
            lbtMultiDelimiter.Enabled = multiString;
            
            lbtIsChecked.Enabled = (!multiString || posExists);
            lbtOnChecked.Enabled = (!multiString || posExists);
            chbOnCheckedEmpty.Enabled = (!multiString || posExists);
            lbtOnUnchecked.Enabled = (!multiString || posExists);
            chbOnUncheckedEmpty.Enabled = (!multiString || posExists);

            lbtOnCheckedAdd.Enabled = (multiString && !posExists);
            lbtOnCheckedRemove.Enabled = (multiString && !posExists);

            lbtOnUncheckedAdd.Enabled = (multiString && !posExists);
            lbtOnUncheckedRemove.Enabled = (multiString && !posExists);
            
            chbSorted.Enabled = (multiString && !posExists);
            if(!multiString || posExists) chbSorted.Checked = false;

            // Both "empty" flags are unchecked in either multi-string case, which also raises
            // their handlers when they were checked.
            if(multiString)
            {
                chbOnCheckedEmpty.Checked = false;
                chbOnUncheckedEmpty.Checked = false;
                if(!posExists)
                {
                    lbtIsChecked.Text = "";
                    lbtOnChecked.Text = "";
                    lbtOnUnchecked.Text = "";
                }
                else
                {
                    lbtOnCheckedAdd.Text = "";
                    lbtOnCheckedRemove.Text = "";
                    lbtOnUncheckedAdd.Text = "";
                    lbtOnUncheckedRemove.Text = "";
                }
            }
            else
            {
                lbtMultiDelimiter.Text = "";
            }
            // Re-applies the click-binding rule after the changes above; the handler ignores its
            // sender and args, so nulls are fine.
            this.chbClickBinding_CheckedChanged(null,null);
		}

        private void chbMultiString_CheckedChanged(object sender, EventArgs e)
        {
            this.SetStatus();
        }

        private void lbcPosition_TextChange(object sender, EventArgs e)
        {
            this.SetStatus();
        }

        private void lbcPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetStatus();
        }

        /// <summary>
        /// Checking "empty" only disables OnChecked; its text is kept and still written back by
        /// GetBindFromForm.
        /// </summary>
        private void chbOnCheckedEmpty_CheckedChanged(object sender, EventArgs e)
        {
            lbtOnChecked.Enabled = !chbOnCheckedEmpty.Checked;
        }

        private void chbOnUncheckedEmpty_CheckedChanged(object sender, EventArgs e)
        {
            lbtOnUnchecked.Enabled = !chbOnUncheckedEmpty.Checked;
        }

        /// <summary>
        /// Unchecking ClickBinding empties OnClicked and unchecks its empty flag. That uncheck runs
        /// chbOnClickedEmpty_CheckedChanged, which re-enables lbtOnClicked, so the Enabled lines
        /// must come after it to have the last word.
        /// </summary>
        private void chbClickBinding_CheckedChanged(object sender, EventArgs e)
        {
            if(!chbClickBinding.Checked)
            {
                lbtOnClicked.Text = "";
                chbOnClickedEmpty.Checked = false;
            }
            chbOnClickedEmpty.Enabled = chbClickBinding.Checked;
            lbtOnClicked.Enabled = chbClickBinding.Checked;
        }

        /// <summary>
        /// Unlike the checked/unchecked empty flags, this one also wipes the OnClicked text when
        /// checked.
        /// </summary>
        private void chbOnClickedEmpty_CheckedChanged(object sender, EventArgs e)
        {
            lbtOnClicked.Enabled = !chbOnClickedEmpty.Checked;
            lbtOnClicked.Text = chbOnClickedEmpty.Checked ? "" : lbtOnClicked.Text;
        }

        /// <summary>
        /// The descriptor rule applies only when its row is visible, which also needs this control
        /// to be shown, and only for types other than the three Dialog button and menu types. A
        /// one-character descriptor such as "A" fails with a message box.
        /// </summary>
        public bool CheckInputs()
        {
            bool ret = true;

            if(
                    (bindTo.CtrlType != typeof(RalreRix.QControls.Dialog.Button)) &&
                    (bindTo.CtrlType != typeof(RalreRix.QControls.Dialog.SVGButton)) &&
                    (bindTo.CtrlType != typeof(RalreRix.QControls.Dialog.MenuTextBox)) &&
                    lbtDescriptor.Visible && lbtDescriptor.Text.Length < 2
                )
            {
                ret = false;	
                MessageBox.Show(this, Util.GetLng("noDescriptor"),Util.GetLng("Error"),MessageBoxButtons.OK,MessageBoxIcon.Error);
            }

            // The &= keeps every check running after an earlier failure, so each sub-editor can
            // still report its own errors.
            ret &= ucEditItemListTyp.CheckInputs();
            ret &= ucEditPictListTyp.CheckInputs();
            ret &= ucEditXmlObjListTyp.CheckInputs();
            ret &= ucEditTableHeaderTyp.CheckInputs();

            return ret;
        } 
        #region Komponenten-Designer generierter Code
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing components also disposes toolTip1, which was created inside that
            // container.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout. Positions and TabIndex values here are replaced by SetControls once
        /// BindTo is set, and only the arrangement inside the three panels lasts.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.chbQuotes = new System.Windows.Forms.CheckBox();
            this.chbBrackets = new System.Windows.Forms.CheckBox();
            this.chbMultiString = new System.Windows.Forms.CheckBox();
            this.chbChecked = new System.Windows.Forms.CheckBox();
            this.btmDescriptor = new System.Windows.Forms.Button();
            this.chbOnCheckedEmpty = new System.Windows.Forms.CheckBox();
            this.chbOnUncheckedEmpty = new System.Windows.Forms.CheckBox();
            this.chbTextBinding = new System.Windows.Forms.CheckBox();
            this.chbClickBinding = new System.Windows.Forms.CheckBox();
            this.chbOnClickedEmpty = new System.Windows.Forms.CheckBox();
            this.chbNameResolution = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.chbUpdImm = new System.Windows.Forms.CheckBox();
            this.chbApostrophes = new System.Windows.Forms.CheckBox();
            this.chbSaveNotIfDef = new System.Windows.Forms.CheckBox();
            this.chbSorted = new System.Windows.Forms.CheckBox();
            this.pnlOnUnchecked = new System.Windows.Forms.Panel();
            this.lbtOnUnchecked = new RalreRix.Controls.LabeledTextBox();
            this.lbtOnUncheckedRemove = new RalreRix.Controls.LabeledTextBox();
            this.lbtOnUncheckedAdd = new RalreRix.Controls.LabeledTextBox();
            this.pnlOnChecked = new System.Windows.Forms.Panel();
            this.lbtOnChecked = new RalreRix.Controls.LabeledTextBox();
            this.lbtOnCheckedAdd = new RalreRix.Controls.LabeledTextBox();
            this.lbtOnCheckedRemove = new RalreRix.Controls.LabeledTextBox();
            this.pnlMultiString = new System.Windows.Forms.Panel();
            this.lbtMultiDelimiter = new RalreRix.Controls.LabeledTextBox();
            this.lbtIsVisible = new RalreRix.Controls.LabeledTextBox();
            this.lbtTableItems = new RalreRix.Controls.LabeledTextBox();
            this.lbtHelpUrl = new RalreRix.Controls.LabeledTextBox();
            this.lbtOnClicked = new RalreRix.Controls.LabeledTextBox();
            this.lbcObjIndex = new RalreRix.Controls.LabeledComboBox();
            this.lbtDescriptor = new RalreRix.Controls.LabeledTextBox();
            this.lbcPosition = new RalreRix.Controls.LabeledComboBox();
            this.lbtIsEnabled = new RalreRix.Controls.LabeledTextBox();
            this.lbtIsUnchecked = new RalreRix.Controls.LabeledTextBox();
            this.lbtIsChecked = new RalreRix.Controls.LabeledTextBox();
            this.pnlOnUnchecked.SuspendLayout();
            this.pnlOnChecked.SuspendLayout();
            this.pnlMultiString.SuspendLayout();
            this.SuspendLayout();
            // 
            // chbQuotes
            // 
            this.chbQuotes.Location = new System.Drawing.Point(92, 460);
            this.chbQuotes.Name = "chbQuotes";
            this.chbQuotes.Size = new System.Drawing.Size(492, 20);
            this.chbQuotes.TabIndex = 102;
            this.chbQuotes.Text = "Quotes ( i.g. \"YNNC\" )";
            // 
            // chbBrackets
            // 
            this.chbBrackets.Location = new System.Drawing.Point(92, 434);
            this.chbBrackets.Name = "chbBrackets";
            this.chbBrackets.Size = new System.Drawing.Size(492, 20);
            this.chbBrackets.TabIndex = 101;
            this.chbBrackets.Text = "Brackets ( i.g. (YNNC) )";
            // 
            // chbMultiString
            // 
            this.chbMultiString.Location = new System.Drawing.Point(138, 0);
            this.chbMultiString.Name = "chbMultiString";
            this.chbMultiString.Size = new System.Drawing.Size(540, 20);
            this.chbMultiString.TabIndex = 100;
            this.chbMultiString.Text = "MultiString with MultiDelimiter ( NOC,NOM,NOE ) or without MultiDelimiter ( YNNY " +
                ")";
            this.chbMultiString.CheckedChanged += new System.EventHandler(this.chbMultiString_CheckedChanged);
            // 
            // chbChecked
            // 
            this.chbChecked.Location = new System.Drawing.Point(92, 328);
            this.chbChecked.Name = "chbChecked";
            this.chbChecked.Size = new System.Drawing.Size(492, 20);
            this.chbChecked.TabIndex = 117;
            this.chbChecked.Text = "Checked";
            this.chbChecked.Visible = false;
            // 
            // btmDescriptor
            // 
            this.btmDescriptor.CausesValidation = false;
            this.btmDescriptor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btmDescriptor.Location = new System.Drawing.Point(296, 8);
            this.btmDescriptor.Name = "btmDescriptor";
            this.btmDescriptor.Size = new System.Drawing.Size(20, 20);
            this.btmDescriptor.TabIndex = 105;
            this.btmDescriptor.TabStop = false;
            this.btmDescriptor.Text = "X";
            // 
            // chbOnCheckedEmpty
            // 
            this.chbOnCheckedEmpty.Location = new System.Drawing.Point(350, 0);
            this.chbOnCheckedEmpty.Name = "chbOnCheckedEmpty";
            this.chbOnCheckedEmpty.Size = new System.Drawing.Size(104, 20);
            this.chbOnCheckedEmpty.TabIndex = 119;
            this.chbOnCheckedEmpty.Text = "empty";
            this.chbOnCheckedEmpty.CheckedChanged += new System.EventHandler(this.chbOnCheckedEmpty_CheckedChanged);
            // 
            // chbOnUncheckedEmpty
            // 
            this.chbOnUncheckedEmpty.Location = new System.Drawing.Point(350, 0);
            this.chbOnUncheckedEmpty.Name = "chbOnUncheckedEmpty";
            this.chbOnUncheckedEmpty.Size = new System.Drawing.Size(104, 20);
            this.chbOnUncheckedEmpty.TabIndex = 120;
            this.chbOnUncheckedEmpty.Text = "empty";
            this.chbOnUncheckedEmpty.CheckedChanged += new System.EventHandler(this.chbOnUncheckedEmpty_CheckedChanged);
            // 
            // chbTextBinding
            // 
            this.chbTextBinding.Location = new System.Drawing.Point(92, 512);
            this.chbTextBinding.Name = "chbTextBinding";
            this.chbTextBinding.Size = new System.Drawing.Size(492, 20);
            this.chbTextBinding.TabIndex = 121;
            this.chbTextBinding.Text = "TextBinding";
            this.chbTextBinding.Visible = false;
            // 
            // chbClickBinding
            // 
            this.chbClickBinding.Location = new System.Drawing.Point(92, 538);
            this.chbClickBinding.Name = "chbClickBinding";
            this.chbClickBinding.Size = new System.Drawing.Size(492, 20);
            this.chbClickBinding.TabIndex = 122;
            this.chbClickBinding.Text = "ClickBinding";
            this.chbClickBinding.Visible = false;
            this.chbClickBinding.CheckedChanged += new System.EventHandler(this.chbClickBinding_CheckedChanged);
            // 
            // chbOnClickedEmpty
            // 
            this.chbOnClickedEmpty.Location = new System.Drawing.Point(448, 591);
            this.chbOnClickedEmpty.Name = "chbOnClickedEmpty";
            this.chbOnClickedEmpty.Size = new System.Drawing.Size(104, 20);
            this.chbOnClickedEmpty.TabIndex = 124;
            this.chbOnClickedEmpty.Text = "empty";
            this.chbOnClickedEmpty.CheckedChanged += new System.EventHandler(this.chbOnClickedEmpty_CheckedChanged);
            // 
            // chbNameResolution
            // 
            this.chbNameResolution.Location = new System.Drawing.Point(92, 615);
            this.chbNameResolution.Name = "chbNameResolution";
            this.chbNameResolution.Size = new System.Drawing.Size(492, 20);
            this.chbNameResolution.TabIndex = 125;
            this.chbNameResolution.Text = "NameResolution";
            this.chbNameResolution.Visible = false;
            // 
            // chbUpdImm
            // 
            this.chbUpdImm.Location = new System.Drawing.Point(92, 639);
            this.chbUpdImm.Name = "chbUpdImm";
            this.chbUpdImm.Size = new System.Drawing.Size(492, 20);
            this.chbUpdImm.TabIndex = 126;
            this.chbUpdImm.Text = "UpdateImmediately";
            this.chbUpdImm.Visible = false;
            // 
            // chbApostrophes
            // 
            this.chbApostrophes.Location = new System.Drawing.Point(92, 486);
            this.chbApostrophes.Name = "chbApostrophes";
            this.chbApostrophes.Size = new System.Drawing.Size(492, 20);
            this.chbApostrophes.TabIndex = 128;
            this.chbApostrophes.Text = "Apostrophes ( i.g. \'CNNC\' )";
            // 
            // chbSaveNotIfDef
            // 
            this.chbSaveNotIfDef.Location = new System.Drawing.Point(92, 564);
            this.chbSaveNotIfDef.Name = "chbSaveNotIfDef";
            this.chbSaveNotIfDef.Size = new System.Drawing.Size(492, 20);
            this.chbSaveNotIfDef.TabIndex = 131;
            this.chbSaveNotIfDef.Text = "SaveNotIfDef";
            this.chbSaveNotIfDef.Visible = false;
            // 
            // chbSorted
            // 
            this.chbSorted.Location = new System.Drawing.Point(362, 20);
            this.chbSorted.Name = "chbSorted";
            this.chbSorted.Size = new System.Drawing.Size(182, 20);
            this.chbSorted.TabIndex = 132;
            this.chbSorted.Text = "Sorted";
            // 
            // pnlOnUnchecked
            // 
            this.pnlOnUnchecked.Controls.Add(this.lbtOnUnchecked);
            this.pnlOnUnchecked.Controls.Add(this.chbOnUncheckedEmpty);
            this.pnlOnUnchecked.Controls.Add(this.lbtOnUncheckedRemove);
            this.pnlOnUnchecked.Controls.Add(this.lbtOnUncheckedAdd);
            this.pnlOnUnchecked.Location = new System.Drawing.Point(8, 224);
            this.pnlOnUnchecked.Name = "pnlOnUnchecked";
            this.pnlOnUnchecked.Size = new System.Drawing.Size(696, 68);
            this.pnlOnUnchecked.TabIndex = 134;
            // 
            // lbtOnUnchecked
            // 
            this.lbtOnUnchecked.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbtOnUnchecked.Horizontal = 130;
            this.lbtOnUnchecked.Label = "OnUnchecked";
            this.lbtOnUnchecked.Location = new System.Drawing.Point(0, 0);
            this.lbtOnUnchecked.Name = "lbtOnUnchecked";
            this.lbtOnUnchecked.Size = new System.Drawing.Size(312, 20);
            this.lbtOnUnchecked.TabIndex = 107;
            this.lbtOnUnchecked.TextBackColor = System.Drawing.Color.White;
            this.lbtOnUnchecked.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbtOnUnchecked.ToolTipText = "";
            // 
            // lbtOnUncheckedRemove
            // 
            this.lbtOnUncheckedRemove.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbtOnUncheckedRemove.Horizontal = 250;
            this.lbtOnUncheckedRemove.Label = "OnUnchecked Remove";
            this.lbtOnUncheckedRemove.Location = new System.Drawing.Point(0, 48);
            this.lbtOnUncheckedRemove.Name = "lbtOnUncheckedRemove";
            this.lbtOnUncheckedRemove.Size = new System.Drawing.Size(432, 20);
            this.lbtOnUncheckedRemove.TabIndex = 115;
            this.lbtOnUncheckedRemove.TextBackColor = System.Drawing.Color.White;
            this.lbtOnUncheckedRemove.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbtOnUncheckedRemove.ToolTipText = "";
            // 
            // lbtOnUncheckedAdd
            // 
            this.lbtOnUncheckedAdd.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbtOnUncheckedAdd.Horizontal = 250;
            this.lbtOnUncheckedAdd.Label = "OnUnchecked Add";
            this.lbtOnUncheckedAdd.Location = new System.Drawing.Point(0, 24);
            this.lbtOnUncheckedAdd.Name = "lbtOnUncheckedAdd";
            this.lbtOnUncheckedAdd.Size = new System.Drawing.Size(432, 20);
            this.lbtOnUncheckedAdd.TabIndex = 114;
            this.lbtOnUncheckedAdd.TextBackColor = System.Drawing.Color.White;
            this.lbtOnUncheckedAdd.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbtOnUncheckedAdd.ToolTipText = "";
            // 
            // pnlOnChecked
            // 
            this.pnlOnChecked.Controls.Add(this.lbtOnChecked);
            this.pnlOnChecked.Controls.Add(this.chbOnCheckedEmpty);
            this.pnlOnChecked.Controls.Add(this.lbtOnCheckedAdd);
            this.pnlOnChecked.Controls.Add(this.lbtOnCheckedRemove);
            this.pnlOnChecked.Location = new System.Drawing.Point(8, 152);
            this.pnlOnChecked.Name = "pnlOnChecked";
            this.pnlOnChecked.Size = new System.Drawing.Size(696, 68);
            this.pnlOnChecked.TabIndex = 135;
            // 
            // lbtOnChecked
            // 
            this.lbtOnChecked.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbtOnChecked.Horizontal = 130;
            this.lbtOnChecked.Label = "OnChecked";
            this.lbtOnChecked.Location = new System.Drawing.Point(0, 0);
            this.lbtOnChecked.Name = "lbtOnChecked";
            this.lbtOnChecked.Size = new System.Drawing.Size(312, 20);
            this.lbtOnChecked.TabIndex = 106;
            this.lbtOnChecked.TextBackColor = System.Drawing.Color.White;
            this.lbtOnChecked.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbtOnChecked.ToolTipText = "";
            // 
            // lbtOnCheckedAdd
            // 
            this.lbtOnCheckedAdd.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbtOnCheckedAdd.Horizontal = 250;
            this.lbtOnCheckedAdd.Label = "OnChecked Add";
            this.lbtOnCheckedAdd.Location = new System.Drawing.Point(0, 24);
            this.lbtOnCheckedAdd.Name = "lbtOnCheckedAdd";
            this.lbtOnCheckedAdd.Size = new System.Drawing.Size(432, 20);
            this.lbtOnCheckedAdd.TabIndex = 112;
            this.lbtOnCheckedAdd.TextBackColor = System.Drawing.Color.White;
            this.lbtOnCheckedAdd.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbtOnCheckedAdd.ToolTipText = "";
            // 
            // lbtOnCheckedRemove
            // 
            this.lbtOnCheckedRemove.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbtOnCheckedRemove.Horizontal = 250;
            this.lbtOnCheckedRemove.Label = "OnChecked Remove";
            this.lbtOnCheckedRemove.Location = new System.Drawing.Point(0, 48);
            this.lbtOnCheckedRemove.Name = "lbtOnCheckedRemove";
            this.lbtOnCheckedRemove.Size = new System.Drawing.Size(432, 20);
            this.lbtOnCheckedRemove.TabIndex = 113;
            this.lbtOnCheckedRemove.TextBackColor = System.Drawing.Color.White;
            this.lbtOnCheckedRemove.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbtOnCheckedRemove.ToolTipText = "";
            // 
            // pnlMultiString
            // 
            this.pnlMultiString.Controls.Add(this.chbMultiString);
            this.pnlMultiString.Controls.Add(this.lbtMultiDelimiter);
            this.pnlMultiString.Controls.Add(this.chbSorted);
            this.pnlMultiString.Location = new System.Drawing.Point(8, 351);
            this.pnlMultiString.Name = "pnlMultiString";
            this.pnlMultiString.Size = new System.Drawing.Size(696, 40);
            this.pnlMultiString.TabIndex = 136;
            // 
            // lbtMultiDelimiter
            // 
            this.lbtMultiDelimiter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbtMultiDelimiter.Horizontal = 130;
            this.lbtMultiDelimiter.Label = "MultiDelimiter";
            this.lbtMultiDelimiter.Location = new System.Drawing.Point(138, 20);
            this.lbtMultiDelimiter.Name = "lbtMultiDelimiter";
            this.lbtMultiDelimiter.Size = new System.Drawing.Size(170, 20);
            this.lbtMultiDelimiter.TabIndex = 129;
            this.lbtMultiDelimiter.TextBackColor = System.Drawing.Color.White;
            this.lbtMultiDelimiter.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbtMultiDelimiter.ToolTipText = "";
            // 
            // lbtIsVisible
            // 
            this.lbtIsVisible.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbtIsVisible.Horizontal = 130;
            this.lbtIsVisible.Label = "IsVisible";
            this.lbtIsVisible.Location = new System.Drawing.Point(8, 130);
            this.lbtIsVisible.Name = "lbtIsVisible";
            this.lbtIsVisible.Size = new System.Drawing.Size(576, 20);
            this.lbtIsVisible.TabIndex = 133;
            this.lbtIsVisible.TextBackColor = System.Drawing.Color.White;
            this.lbtIsVisible.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbtIsVisible.ToolTipText = "";
            this.lbtIsVisible.Visible = false;
            // 
            // lbtTableItems
            // 
            this.lbtTableItems.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbtTableItems.Horizontal = 130;
            this.lbtTableItems.Label = "TableItems";
            this.lbtTableItems.Location = new System.Drawing.Point(4, 669);
            this.lbtTableItems.Name = "lbtTableItems";
            this.lbtTableItems.Size = new System.Drawing.Size(432, 20);
            this.lbtTableItems.TabIndex = 130;
            this.lbtTableItems.TextBackColor = System.Drawing.Color.White;
            this.lbtTableItems.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbtTableItems.ToolTipText = "";
            this.lbtTableItems.Visible = false;
            // 
            // lbtHelpUrl
            // 
            this.lbtHelpUrl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbtHelpUrl.Horizontal = 130;
            this.lbtHelpUrl.Label = "HelpUrl";
            this.lbtHelpUrl.Location = new System.Drawing.Point(8, 302);
            this.lbtHelpUrl.Name = "lbtHelpUrl";
            this.lbtHelpUrl.Size = new System.Drawing.Size(432, 20);
            this.lbtHelpUrl.TabIndex = 127;
            this.lbtHelpUrl.TextBackColor = System.Drawing.Color.White;
            this.lbtHelpUrl.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbtHelpUrl.ToolTipText = "";
            this.lbtHelpUrl.Visible = false;
            // 
            // lbtOnClicked
            // 
            this.lbtOnClicked.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbtOnClicked.Horizontal = 130;
            this.lbtOnClicked.Label = "OnClicked";
            this.lbtOnClicked.Location = new System.Drawing.Point(4, 591);
            this.lbtOnClicked.Name = "lbtOnClicked";
            this.lbtOnClicked.Size = new System.Drawing.Size(432, 20);
            this.lbtOnClicked.TabIndex = 123;
            this.lbtOnClicked.TextBackColor = System.Drawing.Color.White;
            this.lbtOnClicked.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbtOnClicked.ToolTipText = "";
            this.lbtOnClicked.Visible = false;
            // 
            // lbcObjIndex
            // 
            this.lbcObjIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.lbcObjIndex.Horizontal = 130;
            this.lbcObjIndex.Items = new string[] {
        "",
        "1",
        "2",
        "3",
        "4",
        "5",
        "6",
        "7",
        "8",
        "9",
        "10"};
            this.lbcObjIndex.Label = "ObjIndex";
            this.lbcObjIndex.Location = new System.Drawing.Point(8, 32);
            this.lbcObjIndex.Name = "lbcObjIndex";
            this.lbcObjIndex.Size = new System.Drawing.Size(264, 21);
            this.lbcObjIndex.TabIndex = 104;
            this.lbcObjIndex.TextBackColor = System.Drawing.SystemColors.Window;
            this.lbcObjIndex.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbcObjIndex.ToolTipText = "";
            this.lbcObjIndex.Visible = false;
            // 
            // lbtDescriptor
            // 
            this.lbtDescriptor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbtDescriptor.Horizontal = 130;
            this.lbtDescriptor.Label = "Feldbezeichner";
            this.lbtDescriptor.Location = new System.Drawing.Point(8, 8);
            this.lbtDescriptor.Name = "lbtDescriptor";
            this.lbtDescriptor.Size = new System.Drawing.Size(264, 20);
            this.lbtDescriptor.TabIndex = 103;
            this.lbtDescriptor.TextBackColor = System.Drawing.Color.White;
            this.lbtDescriptor.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbtDescriptor.ToolTipText = "";
            // 
            // lbcPosition
            // 
            this.lbcPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.lbcPosition.Horizontal = 130;
            this.lbcPosition.Items = new string[] {
        "",
        "1",
        "2",
        "3",
        "4",
        "5",
        "6",
        "7",
        "8",
        "9",
        "10",
        "11",
        "12",
        "13",
        "14",
        "15",
        "16",
        "17",
        "18",
        "19",
        "20",
        "21",
        "22",
        "23",
        "24",
        "25",
        "26",
        "27",
        "28",
        "29",
        "30",
        "31",
        "32"};
            this.lbcPosition.Label = "Position";
            this.lbcPosition.Location = new System.Drawing.Point(4, 407);
            this.lbcPosition.Name = "lbcPosition";
            this.lbcPosition.Size = new System.Drawing.Size(200, 21);
            this.lbcPosition.TabIndex = 116;
            this.lbcPosition.TextBackColor = System.Drawing.SystemColors.Window;
            this.lbcPosition.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbcPosition.ToolTipText = "";
            this.lbcPosition.Visible = false;
            this.lbcPosition.SelectedIndexChanged += new RalreRix.Controls.LbcEventHandler(this.lbcPosition_SelectedIndexChanged);
            this.lbcPosition.TextChange += new RalreRix.Controls.LbcEventHandler(this.lbcPosition_TextChange);
            // 
            // lbtIsEnabled
            // 
            this.lbtIsEnabled.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbtIsEnabled.Horizontal = 130;
            this.lbtIsEnabled.Label = "IsEnabled";
            this.lbtIsEnabled.Location = new System.Drawing.Point(8, 104);
            this.lbtIsEnabled.Name = "lbtIsEnabled";
            this.lbtIsEnabled.Size = new System.Drawing.Size(576, 20);
            this.lbtIsEnabled.TabIndex = 110;
            this.lbtIsEnabled.TextBackColor = System.Drawing.Color.White;
            this.lbtIsEnabled.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbtIsEnabled.ToolTipText = "";
            this.lbtIsEnabled.Visible = false;
            // 
            // lbtIsUnchecked
            // 
            this.lbtIsUnchecked.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbtIsUnchecked.Horizontal = 130;
            this.lbtIsUnchecked.Label = "IsUnchecked";
            this.lbtIsUnchecked.Location = new System.Drawing.Point(8, 80);
            this.lbtIsUnchecked.Name = "lbtIsUnchecked";
            this.lbtIsUnchecked.Size = new System.Drawing.Size(576, 20);
            this.lbtIsUnchecked.TabIndex = 109;
            this.lbtIsUnchecked.TextBackColor = System.Drawing.Color.White;
            this.lbtIsUnchecked.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbtIsUnchecked.ToolTipText = "";
            this.lbtIsUnchecked.Visible = false;
            // 
            // lbtIsChecked
            // 
            this.lbtIsChecked.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbtIsChecked.Horizontal = 130;
            this.lbtIsChecked.Label = "IsChecked";
            this.lbtIsChecked.Location = new System.Drawing.Point(8, 56);
            this.lbtIsChecked.Name = "lbtIsChecked";
            this.lbtIsChecked.Size = new System.Drawing.Size(576, 20);
            this.lbtIsChecked.TabIndex = 108;
            this.lbtIsChecked.TextBackColor = System.Drawing.Color.White;
            this.lbtIsChecked.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbtIsChecked.ToolTipText = "";
            this.lbtIsChecked.Visible = false;
            // 
            // EditBinding
            // 
            this.BackColor = System.Drawing.Color.LightGray;
            this.Controls.Add(this.pnlMultiString);
            this.Controls.Add(this.pnlOnChecked);
            this.Controls.Add(this.pnlOnUnchecked);
            this.Controls.Add(this.lbtIsVisible);
            this.Controls.Add(this.chbSaveNotIfDef);
            this.Controls.Add(this.lbtTableItems);
            this.Controls.Add(this.chbApostrophes);
            this.Controls.Add(this.lbtHelpUrl);
            this.Controls.Add(this.chbUpdImm);
            this.Controls.Add(this.chbNameResolution);
            this.Controls.Add(this.chbOnClickedEmpty);
            this.Controls.Add(this.lbtOnClicked);
            this.Controls.Add(this.chbClickBinding);
            this.Controls.Add(this.chbTextBinding);
            this.Controls.Add(this.chbChecked);
            this.Controls.Add(this.lbcObjIndex);
            this.Controls.Add(this.lbtDescriptor);
            this.Controls.Add(this.lbcPosition);
            this.Controls.Add(this.lbtIsEnabled);
            this.Controls.Add(this.lbtIsUnchecked);
            this.Controls.Add(this.lbtIsChecked);
            this.Controls.Add(this.btmDescriptor);
            this.Controls.Add(this.chbQuotes);
            this.Controls.Add(this.chbBrackets);
            this.Name = "EditBinding";
            this.Size = new System.Drawing.Size(800, 726);
            this.pnlOnUnchecked.ResumeLayout(false);
            this.pnlOnChecked.ResumeLayout(false);
            this.pnlMultiString.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
