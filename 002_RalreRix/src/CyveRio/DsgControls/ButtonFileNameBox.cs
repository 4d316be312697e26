/*
 * Builds a file or folder path input from either a combo box holding a recent list or a plain text
 * box, with a fixed 25-pixel browse button on the right. Events from whichever child is active are
 * raised again as the control's own events, so callers subscribe once whatever the mode. The
 * button opens no dialog itself; it only raises DialogButtonClick, while filter, directory, root
 * folder, style and existence-check settings are stored for that handler to read. _AllowRecentList
 * picks the active editor, _DialogStyle picks the button image, and ArrangeControls redoes the
 * layout after size, font or mode changes. Keystroke pre-processing in the control and in each
 * child goes to Util.ProcessNumericKeypadKeys before the base handling.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CyveRio.DsgControls
{
    /// <summary>
    /// Either comboBox1 or textBox1 is visible, enabled and a tab stop at any one time; button1
    /// always sits to their right.
    /// </summary>
    public class ButtonFileNameBox : System.Windows.Forms.UserControl
    {
        #region Constructor

        public ButtonFileNameBox()
        {
            // Must run first, because it creates the child controls that the following lines
            // configure.
            InitializeComponent();
            button1.TabStop = false;
            // The button is taken out of the tab order and the control itself is a tab stop, so
            // tabbing in goes to Select, which forwards focus to the active editor.
            TabStop = true;
            items = new string[0];
            ResizeRedraw = true;
            // Drops are accepted by the UserControl while every child refuses them, so
            // drag-and-drop events arrive at this control rather than at a child.
            AllowDrop = true;
            textBox1.AllowDrop = false;
            comboBox1.AllowDrop = false;
            button1.AllowDrop = false;
        }

        #endregion

        #region Tabs

        public override bool PreProcessMessage(ref Message m)
        {
            // Short-circuit: the base pre-processing runs only when Util.ProcessNumericKeypadKeys
            // returns false.
            return Util.ProcessNumericKeypadKeys(ref m) || base.PreProcessMessage(ref m);
        }

        #endregion

        #region Eventhandling

        /// <summary>
        /// Raised from comboBox1_SelectionChangeCommitted, so it fires only for user commits in the
        /// combo box, never in text box mode.
        /// </summary>
        public new event EventHandler SelectionChangeCommitted;
        protected virtual void OnSelectionChangeCommitted(EventArgs e)
        {
            if (SelectionChangeCommitted != null) SelectionChangeCommitted(this, e);
        }

        public new event EventHandler SelectedIndexChanged;
        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, e);
        }

        public event EventHandler DropDown;
        protected virtual void OnDropDown(EventArgs e)
        {
            if (DropDown != null) DropDown(this, e);
        }

        public event EventHandler DropDownClosed;
        protected virtual void OnDropDownClosed(EventArgs e)
        {
            if (DropDownClosed != null) DropDownClosed(this, e);
        }

        public event EventHandler DialogButtonClick;
        protected virtual void OnDialogButtonClick(EventArgs e)
        {
            if (DialogButtonClick != null) DialogButtonClick(this, e);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Cleared while the combo drop-down is open and set again when it closes or when a key is
        /// pressed in either editor.
        /// </summary>
        protected bool _AllowLeave
        {
            get { return allowLeave; }
            set { allowLeave = value; }
        }

        public new string Text
        {
            // Because this hides Control.Text with new, code holding the object as a Control or
            // UserControl reaches the base Text, not the editor's text.
            get { return _allowRecentList ? comboBox1.Text : textBox1.Text; }
            set
            {
                if (_allowRecentList)
                    comboBox1.Text = value;
                else
                    textBox1.Text = value;
            }
        }

        private bool _showNewFolderButton = true;
        public bool _ShowNewFolderButton
        {
            get { return _showNewFolderButton; }
            set { _showNewFolderButton = value; }
        }

        private bool _allowRecentList = true;
        public bool _AllowRecentList
        {
            get { return _allowRecentList; }
            set
            {
                // Visible, Enabled and TabStop are flipped together; Select uses comboBox1.Enabled
                // to choose its target, so these must stay in step.
                _allowRecentList = value;
                textBox1.Visible = !_allowRecentList;
                comboBox1.Visible = _allowRecentList;
                textBox1.Enabled = !_allowRecentList;
                comboBox1.Enabled = _allowRecentList;
                textBox1.TabStop = !_allowRecentList;
                comboBox1.TabStop = _allowRecentList;
                // The control's height follows the active editor, so the layout is recomputed
                // immediately.
                ArrangeControls();
            }
        }

        public ComboBoxStyle DropDownStyle
        {
            get
            {
                return comboBox1.DropDownStyle;
            }
            set
            {
                comboBox1.DropDownStyle = value;
            }
        }

        public int DropDownWidth
        {
            get
            {
                return comboBox1.DropDownWidth;
            }
            set
            {
                comboBox1.DropDownWidth = value;
            }
        }

        public int DropDownHeight
        {
            get
            {
                return comboBox1.DropDownHeight;
            }
            set
            {
                comboBox1.DropDownHeight = value;
            }
        }

        public int MaxDropDownItems
        {
            get
            {
                return comboBox1.MaxDropDownItems;
            }
            set
            {
                comboBox1.MaxDropDownItems = value;
            }
        }

        public new ComboBox.ObjectCollection Items
        {
            get
            {
                return comboBox1.Items;
            }
            set
            {
                // Replaces the list with copies of the references in value, keeping their order; a
                // null value throws when the foreach starts.
                comboBox1.Items.Clear();
                foreach (object item in value)
                    comboBox1.Items.Add(item);
            }
        }

        public new int SelectedIndex
        {
            get
            {
                return comboBox1.SelectedIndex;
            }
            set
            {
                // Passed straight to the combo box, where -1 clears the selection and an index
                // outside the list throws.
                comboBox1.SelectedIndex = value;
            }

        }

        private string filter = "";
        public string _Filter
        {
            get { return filter; }
            set { filter = value; }
        }

        private int filterIndex = 0;
        public int _FilterIndex
        {
            get { return filterIndex; }
            set { filterIndex = value; }
        }

        private string initialFileName = "";
        public string _InitialFileName
        {
            get { return initialFileName; }
            set { initialFileName = value; }
        }

        private string initialDir = "";
        public string _InitialDir
        {
            get { return initialDir; }
            set { initialDir = value; }
        }

        private Environment.SpecialFolder rootFolder = Environment.SpecialFolder.MyComputer;
        public Environment.SpecialFolder _RootFolder
        {
            get { return rootFolder; }
            set { rootFolder = value; }
        }

        private FileDialogStyle _dialogStyle;
        public FileDialogStyle _DialogStyle
        {
            get { return _dialogStyle; }
            set
            {
                _dialogStyle = value;
                // The browse button's image changes as soon as the style is set, not only at the
                // next layout.
                SetImageIndex();
            }
        }

        private string _selectedPath = "";
        public string _SelectedPath
        {
            get { return _selectedPath; }
            set { _selectedPath = value; }
        }

        private bool _checkFileExists = true;
        public bool _CheckFileExists
        {
            get { return _checkFileExists; }
            set { _checkFileExists = value; }
        }

        #endregion

        #region Eventhandling

        private void ButtonFileNameBox_BackColorChanged(object sender, EventArgs e)
        {
            // Transparent is not passed on because TextBox and ComboBox do not accept a
            // transparent background; the button is always reset to the system control colour.
            if (BackColor != Color.Transparent)
            {
                comboBox1.BackColor = BackColor;
                textBox1.BackColor = BackColor;
            }
            button1.BackColor = SystemColors.Control;
        }

        private void ButtonFileNameBox_ForeColorChanged(object sender, EventArgs e)
        {
            // Chained assignment gives both editors the same fore colour, whichever of them is
            // visible.
            comboBox1.ForeColor = textBox1.ForeColor = ForeColor;
        }

        private void ButtonFileNameBox_FontChanged(object sender, EventArgs e)
        {
            ArrangeControls();
        }

        private void ButtonFileNameBox_SizeChanged(object sender, EventArgs e)
        {
            ArrangeControls();
        }

        #region comboBox1

        void comboBox1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            OnSelectionChangeCommitted(e);
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnSelectedIndexChanged(e);
        }

        private void comboBox1_TextChanged(object sender, EventArgs e)
        {
            OnTextChanged(e);
        }

        private void comboBox1_DropDownClosed(object sender, EventArgs e)
        {
            // Leaving is allowed again once the list has closed.
            allowLeave = true;
            OnDropDownClosed(e);
        }

        private void comboBox1_DropDown(object sender, EventArgs e)
        {
            // Leaving is held back for as long as the drop-down list is open.
            allowLeave = false;
            // auffrischen der liste
            MouseEventArgs mouea = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 1);
            // A synthetic single left click at (0,0) is raised as this control's MouseDown before
            // DropDown, so a MouseDown handler can fill Items while the list opens.
            OnMouseDown(mouea);
            OnDropDown(e);
        }

        private void comboBox1_Enter(object sender, EventArgs e)
        {
            OnEnter(e);
        }

        private void comboBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // A key press in the editor counts as the user taking control again, so leaving is
            // re-enabled before the key is passed on.
            allowLeave = true;
            OnKeyDown(e);
        }

        private void comboBox1_SizeChanged(object sender, EventArgs e)
        {
            // The combo box can change its own height, for example after a font change, and the
            // layout must follow it.
            ArrangeControls();
        }

        #endregion

        #region button1

        private void button1_KeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        private void button1_Enter(object sender, EventArgs e)
        {
            OnEnter(e);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            OnDialogButtonClick(e);
        }

        #endregion

        #region textBox1

        private void textBox1_Enter(object sender, EventArgs e)
        {
            OnEnter(e);
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            OnTextChanged(e);
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            allowLeave = true;
            OnKeyDown(e);
        }

        #endregion

        #endregion

        #region Private Methoden

        /// <summary>
        /// Both arguments are ignored; focus always goes to the enabled editor, with the text box
        /// as the fallback.
        /// </summary>
        protected override void Select(bool directed, bool forward)
        {
            if (comboBox1.Enabled)
                comboBox1.Select();
            else
                textBox1.Select();
        }

        /// <summary>
        /// Example: with Width 200 both editors are 175 wide at x 0, and the button sits at x 175
        /// with size 25 by the editor height.
        /// </summary>
        private void ArrangeControls()
        {
            comboBox1.Location = new Point(0, 0);
            textBox1.Location = new Point(0, 0);
            button1.Location = new Point(Width - 25, 0);
            comboBox1.Width = Width - 25;
            textBox1.Width = Width - 25;
            // Setting Height raises SizeChanged, which calls this method again; that nested pass
            // assigns the same height, so no further size change follows.
            Height = _allowRecentList ? comboBox1.Height : textBox1.Height;
            button1.Size = new Size(25, Height);
            // The drop-down list is kept as wide as the editor, which overrides any DropDownWidth
            // set earlier each time the layout runs.
            comboBox1.DropDownWidth = comboBox1.Width;
        }

        private bool stopTextChange = false;

        private bool allowLeave = true;

        private string[] items;

        private Font font;

        private void SetImageIndex()
        {
            // Indexes match the keys given to imageList1 in InitializeComponent: 0 folder, 1 save,
            // 2 open; any other style uses 2, the same image the designer sets at start.
            switch (_dialogStyle)
            {
                case FileDialogStyle.Folder:
                    button1.ImageIndex = 0;
                    break;
                case FileDialogStyle.SaveBox:
                    button1.ImageIndex = 1;
                    break;
                default:
                    button1.ImageIndex = 2;
                    break;
            }
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private PreButton button1;
        private System.Windows.Forms.ImageList imageList1;
        private PreTextBox textBox1;
        private PreComboBox comboBox1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns imageList1, so disposing the container releases the button images.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ButtonFileNameBox));
            this.comboBox1 = new PreComboBox();
            this.button1 = new PreButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.textBox1 = new PreTextBox();
            this.SuspendLayout();
            // 
            // comboBox1
            // 
            this.comboBox1._EnableCursorKeys = false;
            this.comboBox1._EnableMouseWheel = false;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(19, 12);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(342, 21);
            this.comboBox1.TabIndex = 1;
            this.comboBox1.SelectionChangeCommitted += new System.EventHandler(this.comboBox1_SelectionChangeCommitted);
            this.comboBox1.Enter += new System.EventHandler(this.comboBox1_Enter);
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            this.comboBox1.SizeChanged += new System.EventHandler(this.comboBox1_SizeChanged);
            this.comboBox1.TextChanged += new System.EventHandler(this.comboBox1_TextChanged);
            this.comboBox1.DropDownClosed += new System.EventHandler(this.comboBox1_DropDownClosed);
            this.comboBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox1_KeyDown);
            this.comboBox1.DropDown += new System.EventHandler(this.comboBox1_DropDown);
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ImageIndex = 2;
            this.button1.ImageList = this.imageList1;
            this.button1.Location = new System.Drawing.Point(386, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(25, 21);
            this.button1.TabIndex = 2;
            this.button1.TabStop = false;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Enter += new System.EventHandler(this.button1_Enter);
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.button1_KeyDown);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "FolderBrowserDlg Kopie.gif");
            this.imageList1.Images.SetKeyName(1, "SaveFileDlg Kopie.gif");
            this.imageList1.Images.SetKeyName(2, "OpenFileDlg Kopie.gif");
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(19, 39);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(342, 20);
            this.textBox1.TabIndex = 3;
            this.textBox1.TabStop = false;
            this.textBox1.Visible = false;
            this.textBox1.Enter += new System.EventHandler(this.textBox1_Enter);
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            // 
            // ButtonFileNameBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.comboBox1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ButtonFileNameBox";
            this.Size = new System.Drawing.Size(447, 79);
            this.FontChanged += new System.EventHandler(this.ButtonFileNameBox_FontChanged);
            this.ForeColorChanged += new System.EventHandler(this.ButtonFileNameBox_ForeColorChanged);
            this.BackColorChanged += new System.EventHandler(this.ButtonFileNameBox_BackColorChanged);
            this.SizeChanged += new System.EventHandler(this.ButtonFileNameBox_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Tabs

        /// <summary>
        /// The three nested classes repeat the same pre-processing, so the numeric keypad handling
        /// applies whichever child has focus.
        /// </summary>
        private class PreTextBox : TextBox
        {
            public override bool PreProcessMessage(ref Message m)
            {
                return Util.ProcessNumericKeypadKeys(ref m) || base.PreProcessMessage(ref m);
            }
        }

        private class PreComboBox : ComboBoxWithoutMouseWheel
        {
            public override bool PreProcessMessage(ref Message m)
            {
                return Util.ProcessNumericKeypadKeys(ref m) || base.PreProcessMessage(ref m);
            }
        }

        private class PreButton : Button
        {
            public override bool PreProcessMessage(ref Message m)
            {
                return Util.ProcessNumericKeypadKeys(ref m) || base.PreProcessMessage(ref m);
            }
        }

        #endregion
    }
}
