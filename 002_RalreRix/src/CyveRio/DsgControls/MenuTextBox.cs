/*
 * Builds a composite input row from four child controls: a caption shown as a plain label or a
 * button, then a text box or a combo box that share one text. The constructor creates the
 * children, wires their events back to this control and applies starting fonts and colours.
 * ArrangeControls then sets visibility, tab stops, flat styling and pixel layout from the current
 * style fields. Text edits are mirrored between the two input children under a re-entrancy flag,
 * and focus is tracked so that painting can show an active background and a triangular marker.
 * Enter, cursor-up and cursor-down keys from any child raise ButtonClick or move focus to the
 * previous or next control in the parent.
 */
namespace CyveRio.DsgControls
{
    using System;

    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// A user control that owns its child controls and repaints its own background and marker; most
    /// style properties only store a value that the next ArrangeControls call applies.
    /// </summary>
    public class MenuTextBox : UserControl
    {
        /// <summary>
        /// Caption shown in MenuActionStyle.Button mode; its colours follow label1 through the
        /// label colour handlers.
        /// </summary>
        private EnterButton button1;
        /// <summary>
        /// Input shown in MenuInputStyle.Text mode; its text and colours are copied to comboBox1.
        /// </summary>
        private ExtTextBox textBox1;

        /// <summary>
        /// Caption shown in MenuActionStyle.Label mode; the LabelText and LabelTextAlign setters
        /// write it and button1 together, so both captions stay the same.
        /// </summary>
        private Label label1;
        private ToolTip toolTip1;
        /// <summary>
        /// Holds toolTip1, so Dispose releases the tooltip through this container.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Input shown in MenuInputStyle.Combo mode; its text, colours and font track textBox1.
        /// </summary>
        private ExtComboBox comboBox1;

        /// <summary>
        /// Re-entrancy guard for text mirroring: true only while one input child is copying its
        /// text into the other, so the copy's own TextChanged is ignored and OnTextChanged runs
        /// once per edit.
        /// </summary>
        private bool stopChanged = false;
        /// <summary>
        /// Set by the child GotFocus handlers and cleared by the LostFocus handlers; IsActive uses
        /// it as well as the real Focused flags.
        /// </summary>
        private bool hasFocus = false;

        /// <summary>
        /// Ширина области метки
        /// </summary>        
        private int labelWidth = 100;

        /// <summary>
        /// Border and hover colours copied onto button1.FlatAppearance in ArrangeControls; its
        /// BorderSize also feeds the height calculation.
        /// </summary>
        private FlatAppearance flatAppearanceButton;
        /// <summary>
        /// Appearance object handed to both textBox1 and comboBox1; its BorderSize feeds the height
        /// calculation.
        /// </summary>
        private FlatAppearance flatAppearanceText;

        private string toolTipText = "";
        private MenuActionStyle menuActionStyle = MenuActionStyle.Button;
        private MenuInputStyle menuInputStyle = MenuInputStyle.Text;

        private FlatStyle menuFlatStyle = FlatStyle.Standard;

        private bool showActiveMarker = true;

        private bool labelBold = false;

        /// <summary>
        /// Color.Empty means no separate active colour, so ActBackColor falls back to BackColor.
        /// </summary>
        private Color backColorActive = Color.Empty;

        //-------------------------------------------------------------

        public MenuTextBox()
        {
            // Must run first, because every child control and the components container are created
            // there.
            this.InitializeComponent();

            // Стиль границ
            this.BorderStyle = BorderStyle.None;

            // Created after InitializeComponent and before ArrangeControls, which reads both
            // objects.
            flatAppearanceButton = new FlatAppearance();
            flatAppearanceText = new FlatAppearance();


            //--------------------------------
            // Обработчики событий нужны для 
            // того, чтобы извещать наследников
            // данного класса о событиях с 
            // внутренним компонентом
            //--------------------------------
            this.comboBox1.TextChanged += new EventHandler(comboBox1_TextChanged);
            this.textBox1.TextChanged += new EventHandler(textBox1_TextChanged);
            this.button1.Click += new EventHandler(button1_Click);

            textBox1.EnterPressed += new EventHandler(textBox1_EnterPressed);
            comboBox1.EnterPressed += new EventHandler(comboBox1_EnterPressed);
            button1.EnterPressed += new EventHandler(button1_EnterPressed);

            textBox1.CuupPressed += new EventHandler(textBox1_CuupPressed);
            comboBox1.CuupPressed += new EventHandler(comboBox1_CuupPressed);
            button1.CuupPressed += new EventHandler(button1_CuupPressed);

            textBox1.CudwPressed += new EventHandler(textBox1_CudwPressed);
            comboBox1.CudwPressed += new EventHandler(comboBox1_CudwPressed);
            button1.CudwPressed += new EventHandler(button1_CudwPressed);

            textBox1.GotFocus += new EventHandler(textBox1_GotFocus);
            comboBox1.GotFocus += new EventHandler(comboBox1_GotFocus);
            button1.GotFocus += new EventHandler(button1_GotFocus);
            textBox1.LostFocus += new EventHandler(textBox1_LostFocus);
            comboBox1.LostFocus += new EventHandler(comboBox1_LostFocus);
            button1.LostFocus += new EventHandler(button1_LostFocus);
            //-------------------------------
            // BackColorChanged для обеспечения 
            // того, чтобы textBox1 и comboBox1
            // были одного цвета фона
            //-------------------------------
            textBox1.BackColorChanged += new EventHandler(textBox1_BackColorChanged);
            // These handlers are wired before TextBackColor is assigned below, so comboBox1 picks
            // up the same colour and the red placeholder set in InitializeComponent is replaced on
            // both inputs.
            textBox1.ForeColorChanged += new EventHandler(textBox1_ForeColorChanged);

            //-------------------------------
            // Цвета button1 следуют за цветами label1
            //-------------------------------
            label1.BackColorChanged += new EventHandler(label1_BackColorChanged);
            // Wired before LabelBackColor is assigned below, so button1 gets the same starting
            // colour as label1.
            label1.ForeColorChanged += new EventHandler(label1_ForeColorChanged);

            //-------------------------------
            // События MouseEnter/MouseLeave внутренних
            // элементов передаются самому компоненту
            //-------------------------------
            textBox1.MouseEnter += new EventHandler(MenuTextBox_MouseEnter);
            comboBox1.MouseEnter += new EventHandler(MenuTextBox_MouseEnter);
            button1.MouseEnter += new EventHandler(MenuTextBox_MouseEnter);
            //-------------------------------
            textBox1.MouseLeave += new EventHandler(MenuTextBox_MouseLeave);
            comboBox1.MouseLeave += new EventHandler(MenuTextBox_MouseLeave);
            button1.MouseLeave += new EventHandler(MenuTextBox_MouseLeave);

            // Later font changes go through MenuTextBox_FontChanged; the fonts below are set
            // directly because this handler is not run for the starting font.
            this.FontChanged += new EventHandler(MenuTextBox_FontChanged);


            // || Теперь реально инициализируем необходимые поля
            textBox1.ScrollBars = ScrollBars.None;
            textBox1.Multiline = false;
            textBox1.Text = "";

            label1.Font = this.Font;
            button1.Font = this.Font;
            textBox1.Font = this.Font;
            comboBox1.Font = this.Font;

            this.BackColor = SystemColors.Control;

            // Through textBox1_BackColorChanged this also recolours comboBox1.
            this.TextBackColor = SystemColors.Window;
            this.LabelBackColor = SystemColors.Control;

            // Applies the default styles (Button action, Text input, Standard flat style) and
            // sizes the control; it also runs again on every SizeChanged.
            ArrangeControls();

        }

        protected override void Dispose(bool disposing)
        {
            // Only managed resources are released on an explicit dispose; the child controls are
            // left to the base class.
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
        /// Creates the children with placeholder positions and sizes that ArrangeControls
        /// overwrites. The red input back colours are replaced in the constructor. SizeChanged is
        /// wired here, so any resize from now on relays out the children.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.label1 = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.comboBox1 = new ExtComboBox();
            this.button1 = new EnterButton();
            this.textBox1 = new ExtTextBox();
            this.SuspendLayout();


            //label1
            this.label1.Location = new Point(24, 14);
            this.label1.Name = "label1";
            this.label1.Size = new Size(271, 20);
            this.label1.TabIndex = 1;
            this.label1.TextAlign = ContentAlignment.MiddleLeft;

            //comboBox1
            this.comboBox1.BackColor = Color.Red;
            this.comboBox1.Location = new Point(27, 120);
            this.comboBox1.MaxLength = 0;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.SelectionLength = 0;
            this.comboBox1.SelectionStart = 0;
            this.comboBox1.Size = new Size(268, 21);
            this.comboBox1.TabIndex = 4;
            this.comboBox1.Visible = false;
            this.comboBox1.SelectedIndexChanged +=
                new EventHandler(comboBox1_SelectedIndexChanged);

            //button1
            this.button1.Location = new Point(27, 64);
            this.button1.Name = "button1";
            this.button1.Size = new Size(268, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "button1";
            this.button1.TextAlign = ContentAlignment.MiddleLeft;
            this.button1.UseVisualStyleBackColor = true;


            //textBox1
            this.textBox1.BackColor = Color.Red;
            this.textBox1.BorderStyle = BorderStyle.Fixed3D;
            this.textBox1.Location = new Point(27, 37);
            this.textBox1.MaxLength = 32767;
            this.textBox1.Multiline = false;
            this.textBox1.Name = "textBox1";
            this.textBox1.PasswordChar = '\0';
            this.textBox1.ReadOnly = false;
            this.textBox1.ScrollBars = ScrollBars.None;
            this.textBox1.SelectionLength = 0;
            this.textBox1.SelectionStart = 0;
            this.textBox1.Size = new Size(268, 20);
            this.textBox1.TabIndex = 0;
            this.textBox1.TextAlign = HorizontalAlignment.Left;

            //MenuTextBox
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Name = "MenuTextBox";
            this.SizeChanged +=
                new EventHandler(MenuTextBox_SizeChanged);

            this.ResumeLayout(false);

        }

        //-------------------------------------------------------------
        // || Методы-обертки для внутренних компонентов

        public override string Text
        {
            // Reads from textBox1 only; the text-change handlers keep comboBox1 equal to it
            // whichever input is visible.
            get
            {
                return textBox1.Text;
            }
            set
            {
                // Assigning textBox1 first fires textBox1_TextChanged, which mirrors the value
                // into comboBox1 and raises TextChanged for this control.
                textBox1.Text = value;
                comboBox1.Text = value;
            }
        }

        /// <summary>
        /// Жирный шрифт для метки
        /// </summary>
        public bool LabelBold
        {
            get { return labelBold; }
            set
            {
                labelBold = value;
                // Rebuilds the caption fonts straight away; the handler ignores its arguments, so
                // nulls are passed.
                MenuTextBox_FontChanged(null, null);
            }
        }

        /// <summary>
        /// Показывает/скрывает маркер активного элемента
        /// </summary>
        public bool ShowActiveMarker
        {
            get { return showActiveMarker; }
            // Only stored; it affects painting and the left offset, which ArrangeControls
            // computes.
            set { showActiveMarker = value; }
        }

        /// <summary>
        /// Выравнивание текста в области ввода
        /// </summary>
        public HorizontalAlignment TextAlign
        {
            get
            {
                return textBox1.TextAlign;
            }
            set
            {
                textBox1.TextAlign = value;
            }
        }

        /// <summary>
        /// Выравнивание текста в области метки
        /// </summary>
        public ContentAlignment LabelTextAlign
        {
            get
            {
                return label1.TextAlign;
            }
            set
            {
                label1.TextAlign = value;
                // Kept in step with label1 so switching between Label and Button modes keeps the
                // alignment.
                button1.TextAlign = value;
            }
        }

        public string ToolTipText
        {
            get { return toolTipText; }
            set
            {
                toolTipText = value;
                // The tip is attached to the combo box, text box, label and the control itself.
                toolTip1.SetToolTip(this.comboBox1, toolTipText);
                toolTip1.SetToolTip(this.textBox1, toolTipText);
                toolTip1.SetToolTip(this.label1, toolTipText);
                toolTip1.SetToolTip(this, toolTipText);
            }
        }

        /// <summary>
        /// Текст, отображаемый в левой части области ввода
        /// </summary>
        public string LabelText
        {
            get
            {
                return label1.Text;
            }
            set
            {
                label1.Text = value;
                button1.Text = value;
            }
        }

        /// <summary>
        /// Ссылка на свойство ReadOnly элемента textBox
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return textBox1.ReadOnly;
            }
            set
            {
                // Affects IsActive, the marker offset in ArrangeControls and TabStop when there is
                // no action style; ArrangeControls must be called again for the layout part to
                // change.
                textBox1.ReadOnly = value;
            }
        }

        /// <summary>
        /// Ссылка на свойство PasswordChar элемента textBox
        /// </summary>
        public char PasswordChar
        {
            get
            {
                return textBox1.PasswordChar;
            }
            set
            {
                textBox1.PasswordChar = value;
            }
        }

        /// <summary>
        /// Ширина области метки
        /// </summary>
        public int LabelWidth
        {
            get { return labelWidth; }
            // Clamped to at least 100; for example, setting 60 stores 100. The new width is used
            // on the next ArrangeControls call.
            set { labelWidth = Math.Max(100, value); }

        }

        /// <summary>
        /// Режим активации
        /// </summary>
        public MenuActionStyle BoxActionStyle
        {
            get { return menuActionStyle; }
            // Only stored; label1 and button1 visibility changes on the next ArrangeControls call.
            set { menuActionStyle = value; }
        }

        /// <summary>
        /// Режим ввода
        /// </summary>
        public MenuInputStyle BoxInputStyle
        {
            get { return menuInputStyle; }
            // Only stored; the choice of visible input changes on the next ArrangeControls call,
            // although SelectionStart, SelectionLength and SelectText read it at once.
            set { menuInputStyle = value; }
        }

        /// <summary>
        /// Стиль границ
        /// </summary>
        public FlatStyle FlatStyle
        {
            get { return menuFlatStyle; }
            set { menuFlatStyle = value; }
        }

        /// <summary>
        /// Настройки появления для кнопки
        /// </summary>
        public FlatAppearance FlatAppearanceButton
        {
            get { return flatAppearanceButton; }
            // Replacing the object takes effect in ArrangeControls, which copies its values onto
            // button1.
            set { flatAppearanceButton = value; }
        }

        /// <summary>
        /// Настройки появления для текстового поля/выпадающего списка
        /// </summary>
        public FlatAppearance FlatAppearanceText
        {
            get { return flatAppearanceText; }
            // Replacing the object takes effect in ArrangeControls, which hands it to both inputs.
            set { flatAppearanceText = value; }
        }


        public Color LabelBackColor
        {
            get
            {
                return label1.BackColor;
            }
            set
            {
                // Transparent is ignored, leaving the old colour; any other colour also reaches
                // button1 through label1_BackColorChanged.
                if (value != Color.Transparent)
                {
                    label1.BackColor = value;
                }
            }
        }

        public Color LabelForeColor
        {
            get
            {
                return label1.ForeColor;
            }
            set
            {
                if (value != Color.Transparent)
                {
                    label1.ForeColor = value;
                }
            }
        }

        public Color TextBackColor
        {
            get
            {
                return textBox1.BackColor;
            }
            set
            {
                // Transparent is ignored; any other colour also reaches comboBox1 through
                // textBox1_BackColorChanged.
                if (value != Color.Transparent)
                {
                    textBox1.BackColor = value;
                }
            }
        }

        public Color TextForeColor
        {
            get
            {
                return textBox1.ForeColor;
            }
            set
            {
                if (value != Color.Transparent)
                {
                    textBox1.ForeColor = value;
                }
            }
        }

        public Color BackColorActive
        {
            get { return backColorActive; }
            set
            {
                // Transparent is stored as Empty, which ActBackColor treats as "use BackColor".
                backColorActive = (value == Color.Transparent) ? Color.Empty : value;
            }
        }


        //-------------------------------------------------------------
        [Browsable(false)]
        public int SelectionStart
        {
            get
            {
                int ret = 0;
                // Reads from whichever input the current input style shows; with
                // MenuInputStyle.None the result is 0.
                switch (menuInputStyle)
                {
                    case MenuInputStyle.Text:
                        ret = textBox1.SelectionStart;
                        break;
                    case MenuInputStyle.Combo:
                        ret = comboBox1.SelectionStart;
                        break;
                    default:
                        break;
                }
                return ret;
            }
            set
            {
                // With MenuInputStyle.None the value is dropped.
                switch (menuInputStyle)
                {
                    case MenuInputStyle.Text:
                        textBox1.SelectionStart = value;
                        break;
                    case MenuInputStyle.Combo:
                        comboBox1.SelectionStart = value;
                        break;
                    default:
                        break;
                }
            }
        }

        [Browsable(false)]
        public int SelectionLength
        {
            get
            {
                int ret = 0;
                switch (menuInputStyle)
                {
                    case MenuInputStyle.Text:
                        ret = textBox1.SelectionLength;
                        break;
                    case MenuInputStyle.Combo:
                        ret = comboBox1.SelectionLength;
                        break;
                    default:
                        break;
                }
                return ret;
            }
            set
            {
                switch (menuInputStyle)
                {
                    case MenuInputStyle.Text:
                        textBox1.SelectionLength = value;
                        break;
                    case MenuInputStyle.Combo:
                        comboBox1.SelectionLength = value;
                        break;
                    default:
                        break;
                }
            }
        }

        [Browsable(false)]
        public int MaxLength
        {
            get
            {
                // Both children get the same limit in the setter, so reading textBox1 is enough.
                return textBox1.MaxLength;
            }
            set
            {
                textBox1.MaxLength = value;
                comboBox1.MaxLength = value;
            }
        }

        [Browsable(false)]
        public ComboBox.ObjectCollection Items
        {
            get
            {
                // Only the combo box has items; they matter only in MenuInputStyle.Combo.
                return comboBox1.Items;
            }
        }

        [Browsable(false)]
        public string DisplayMember
        {
            get
            {
                return comboBox1.DisplayMember;
            }
            set
            {
                comboBox1.DisplayMember = value;
            }
        }

        [Browsable(false)]
        public string ValueMember
        {
            get
            {
                return comboBox1.ValueMember;
            }
            set
            {
                comboBox1.ValueMember = value;
            }
        }

        public void SelectText(int start, int length)
        {
            // Picks the input by the current input style; in None mode nothing is selected.
            switch (menuInputStyle)
            {
                case MenuInputStyle.Text:
                    textBox1.Select(start, length);
                    return;
                case MenuInputStyle.Combo:
                    comboBox1.Select(start, length);
                    break;
                default:
                    break;
            }
        }

        //-------------------------------------------------------------

        /// <summary>
        /// Производит расстановку внутренних компонентов на экране;
        /// метод вызывается в конструкторе, однако если лепить 
        /// несколько экземпляров данного класса по форме дизайнера,
        /// придется вручную вызывать данный метод
        /// у каждого экземпляра
        /// </summary>
        public void ArrangeControls()
        {
            // Copies values field by field into button1's own FlatAppearance object rather than
            // replacing it.
            button1.FlatAppearance.BorderColor = flatAppearanceButton.BorderColor;
            button1.FlatAppearance.BorderSize = flatAppearanceButton.BorderSize;
            button1.FlatAppearance.MouseOverBackColor = flatAppearanceButton.MouseOverBackColor;
            button1.FlatAppearance.MouseDownBackColor = flatAppearanceButton.MouseDownBackColor;
            textBox1.FlatAppearance = flatAppearanceText;
            comboBox1.FlatAppearance = flatAppearanceText;


            // Layout work order: visibility, tab stops, flat style, overall height, child heights,
            // then horizontal positions that depend on the final Height.
            int butsize, tbsize, cbsize, delta, height;
            //-------------------------------------------------------------
            // Видимость внутренних элементов управления по режиму ввода
            //-------------------------------------------------------------
            switch (menuInputStyle)
            {
                case MenuInputStyle.None:
                    {
                        textBox1.Visible = false;
                        comboBox1.Visible = false;
                        break;
                    }
                case MenuInputStyle.Text:
                    {
                        textBox1.Visible = true;
                        comboBox1.Visible = false;
                        break;
                    }
                case MenuInputStyle.Combo:
                    {
                        textBox1.Visible = false;
                        comboBox1.Visible = true;
                        break;
                    }
                default:
                    break;
            }

            //-------------------------------------------------------------
            // Видимость внутренних элементов управления по режиму активации
            //-------------------------------------------------------------
            switch (menuActionStyle)
            {
                // Action styles not listed here, such as None, leave label1 and button1 with the
                // visibility they already had.
                case MenuActionStyle.Label:
                    {
                        label1.Visible = true;
                        button1.Visible = false;
                        break;
                    }
                case MenuActionStyle.Button:
                    {
                        label1.Visible = false;
                        button1.Visible = true;
                        break;
                    }
                default:
                    break;
            }

            //-------------------------------------------------------------
            // TabStop
            this.TabStop = true;
            // The control drops out of tab order when it has nothing to act on: no caption action
            // and no input, or no action and only a read-only text box.
            if (menuActionStyle == MenuActionStyle.None &&
                menuInputStyle == MenuInputStyle.None)
            {
                this.TabStop = false;
            }

            if (menuActionStyle == MenuActionStyle.None &&
                menuInputStyle == MenuInputStyle.Text &&
                textBox1.ReadOnly == true)
            {
                this.TabStop = false;
            }

            // When an input is shown, tabbing lands on the input and skips the caption button.
            if (menuInputStyle == MenuInputStyle.Text ||
                menuInputStyle == MenuInputStyle.Combo)
            {
                button1.TabStop = false;
            }
            else
            {
                button1.TabStop = true;
            }


            //-------------------------------------------------------------
            // FlatStyle применяется ко всем внутренним компонентам
            switch (menuFlatStyle)
            {
                // Flat is passed on as Flat; every other FlatStyle value is mapped to Standard on
                // all three children.
                case FlatStyle.Flat:
                    {
                        button1.FlatStyle = FlatStyle.Flat;
                        textBox1.FlatStyle = FlatStyle.Flat;
                        comboBox1.FlatStyle = FlatStyle.Flat;
                        break;
                    }
                default:
                    {
                        button1.FlatStyle = FlatStyle.Standard;
                        textBox1.FlatStyle = FlatStyle.Standard;
                        comboBox1.FlatStyle = FlatStyle.Standard;
                        break;
                    }
            }



            //-------------------------------------------------------------
            butsize = this.flatAppearanceButton.BorderSize;
            tbsize = this.flatAppearanceText.BorderSize;
            cbsize = this.flatAppearanceText.BorderSize;

            // Twice the widest border, covering both the top and bottom edges.
            delta = 2 * Math.Max(Math.Max(butsize, tbsize), cbsize);
            // For example, a font height of 13 gives 13 + 8 + 2 = 23; in Flat mode with border
            // sizes of 1, delta is 2 and the height becomes 25.
            height = (this.Font.Height + 8) + 2;

            if (FlatStyle == FlatStyle.Flat)
            {
                height = height + delta;
            }

            // Setting Height raises SizeChanged, which calls ArrangeControls again; in that nested
            // call the height already matches, so it does not recurse further.
            if (this.Height != height)
            {
                this.Height = height;

            }

            //-------------------------------------------------------------
            // Некоторые позиционные настройки
            //-------------------------------------------------------------
            label1.Height = height - 2;
            button1.Height = height - 2;
            textBox1.Height = height - 2;
            comboBox1.Height = height - 2;


            //-------------------------------------------------------------
            // Границы для элемента управления label1
            // При показе маркера активности крайний левый элемент сдвигается
            // на ширину высоты всего компонента
            //-------------------------------------------------------------            
            int leftAct = (ShowActiveMarker && !ReadOnly) ? this.Height : 1;

            // Элемент Label отдельно (Window Style)
            label1.Left = leftAct + 4;
            label1.Top = 1;
            label1.Width = this.labelWidth - 6;

            // Элемент Button отдельно (WebForm Style)
            button1.Left = leftAct;
            button1.Top = 1;
            button1.Width = this.labelWidth - 2;


            switch (menuFlatStyle)
            {
                case FlatStyle.Flat:
                    {
                        // The input starts 5 pixels past the caption area and stretches to 1 pixel
                        // before the right edge; with offset 23, labelWidth 100 and Width 300 it
                        // starts at 128 and is 171 wide.
                        textBox1.Left = leftAct + this.labelWidth + 5;
                        textBox1.Top = 1;
                        textBox1.Width = this.Width - textBox1.Left - 1;

                        // ComboBox не разрешает задавать высоту
                        comboBox1.Left = leftAct + this.labelWidth + 5;
                        comboBox1.Top = 1;
                        comboBox1.Width = this.Width - comboBox1.Left - 1;
                        break;
                    }
                default:
                    {
                        textBox1.Left = leftAct + this.labelWidth + 5;
                        textBox1.Top = 1;
                        textBox1.Width = this.Width - textBox1.Left - 1;

                        // ComboBox не разрешает задавать высоту
                        comboBox1.Left = leftAct + this.labelWidth + 5;
                        comboBox1.Top = 1;
                        comboBox1.Width = this.Width - comboBox1.Left - 1;
                        break;
                    }
            }

            // Forces a repaint so that the background and the marker reflect the new layout.
            this.Invalidate();
        }

        //-------------------------------------------------------------

        public event EventHandler ButtonClick;
        protected virtual void OnButtonClick(EventArgs ea)
        {
            // Raised by button1 clicks and by Enter from any child or from this control's own key
            // handling.
            if (ButtonClick != null)
            {
                ButtonClick(this, ea);
            }
        }
        //-------------------------------------------------------------

        #region Обработчики событий внутренних элементов управления

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // The copy into comboBox1 fires comboBox1_TextChanged; because stopChanged is true at
            // that moment, that handler does nothing and the event is raised only once.
            if (!stopChanged)
            {
                stopChanged = true;
                comboBox1.Text = textBox1.Text;
                stopChanged = false;

                this.OnTextChanged(e);
            }
        }

        private void comboBox1_TextChanged(object sender, EventArgs e)
        {
            if (!stopChanged)
            {
                stopChanged = true;
                textBox1.Text = comboBox1.Text;
                stopChanged = false;

                this.OnTextChanged(e);
            }
        }

        /// <summary>
        /// A list selection updates the combo text; this copies it into textBox1 under the same
        /// guard and reports a text change.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!stopChanged)
            {
                stopChanged = true;
                textBox1.Text = comboBox1.Text;
                stopChanged = false;

                this.OnTextChanged(e);
            }
        }

        private void EnterPressed()
        {
            OnButtonClick(EventArgs.Empty);
        }

        /// <summary>
        /// Validate runs first so that validation happens before focus moves; the call then asks
        /// the parent for the previous tab-stop control, descending into nested containers and
        /// wrapping at the start.
        /// </summary>
        private void CuupPressed()
        {
            this.Validate();
            this.Parent.SelectNextControl(this,
                                                   false,
                                                   true,
                                                   true,
                                                   true);
        }

        /// <summary>
        /// Same as CuupPressed but moves forward to the next control.
        /// </summary>
        private void CudwPressed()
        {
            this.Validate();
            this.Parent.SelectNextControl(this,
                                                   true,
                                                   true,
                                                   true,
                                                   true);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            OnButtonClick(e);
        }

        private void MenuTextBox_SizeChanged(object sender, EventArgs e)
        {
            ArrangeControls();
        }

        /// <summary>
        /// The three LostFocus handlers clear hasFocus and report the loss as this control's own
        /// LostFocus with null arguments. Refresh repaints at once so the marker and active
        /// background disappear.
        /// </summary>
        private void button1_LostFocus(object sender, EventArgs e)
        {
            hasFocus = false;
            OnLostFocus(null);
            Refresh();
        }

        private void comboBox1_LostFocus(object sender, EventArgs e)
        {
            hasFocus = false;
            OnLostFocus(null);
            Refresh();
        }

        private void textBox1_LostFocus(object sender, EventArgs e)
        {
            hasFocus = false;
            OnLostFocus(null);
            Refresh();

        }

        /// <summary>
        /// The three GotFocus handlers set hasFocus, raise this control's GotFocus with null
        /// arguments and repaint so the marker and active colour appear.
        /// </summary>
        private void button1_GotFocus(object sender, EventArgs e)
        {
            hasFocus = true;
            OnGotFocus(null);
            Refresh();
        }

        private void comboBox1_GotFocus(object sender, EventArgs e)
        {
            hasFocus = true;
            OnGotFocus(null);
            Refresh();
        }

        private void textBox1_GotFocus(object sender, EventArgs e)
        {
            hasFocus = true;
            OnGotFocus(null);
            Refresh();
        }

        private void label1_ForeColorChanged(object sender, EventArgs e)
        {
            button1.ForeColor = label1.ForeColor;
        }

        private void label1_BackColorChanged(object sender, EventArgs e)
        {
            button1.BackColor = label1.BackColor;
        }

        private void textBox1_ForeColorChanged(object sender, EventArgs e)
        {
            comboBox1.ForeColor = textBox1.ForeColor;
        }

        private void textBox1_BackColorChanged(object sender, EventArgs e)
        {
            comboBox1.BackColor = textBox1.BackColor;
        }

        /// <summary>
        /// Also called directly by the LabelBold setter. Only the captions get a bold copy of the
        /// font; the inputs always use the control's own font.
        /// </summary>
        private void MenuTextBox_FontChanged(object sender, EventArgs e)
        {
            Font useFont;
            if (labelBold)
                useFont = new Font(this.Font.FontFamily, this.Font.Size, FontStyle.Bold);
            else
                useFont = this.Font;

            label1.Font = useFont;
            button1.Font = useFont;
            textBox1.Font = this.Font;
            comboBox1.Font = this.Font;
        }

        private void button1_CudwPressed(object sender, EventArgs e)
        {
            CudwPressed();
        }

        private void comboBox1_CudwPressed(object sender, EventArgs e)
        {
            CudwPressed();
        }

        private void textBox1_CudwPressed(object sender, EventArgs e)
        {
            CudwPressed();
        }

        private void button1_CuupPressed(object sender, EventArgs e)
        {
            CuupPressed();
        }

        private void comboBox1_CuupPressed(object sender, EventArgs e)
        {
            CuupPressed();
        }

        private void textBox1_CuupPressed(object sender, EventArgs e)
        {
            CuupPressed();
        }

        private void button1_EnterPressed(object sender, EventArgs e)
        {
            EnterPressed();
        }

        private void comboBox1_EnterPressed(object sender, EventArgs e)
        {
            EnterPressed();
        }

        private void textBox1_EnterPressed(object sender, EventArgs e)
        {
            EnterPressed();
        }

        private void MenuTextBox_MouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave(e);
        }

        private void MenuTextBox_MouseEnter(object sender, EventArgs e)
        {
            this.OnMouseEnter(e);
        }

        #endregion

        private bool IsActive
        {
            get
            {
                bool ret = false;
                bool controlFocused = false;

                // Checks only direct children; any one focused child is enough.
                foreach (Control c in this.Controls)
                {
                    if (c.Focused)
                    {
                        controlFocused = true;
                    }
                }

                // hasFocus counts only while the control is not read-only, so a read-only box
                // whose child still reports focus through hasFocus alone is not shown as active.
                if (this.Focused || controlFocused || (hasFocus && ReadOnly == false))
                {
                    ret = true;
                }

                return ret;
            }
        }

        /// <summary>
        /// Возвращает активный цвет фона
        /// </summary>
        private Color ActBackColor
        {
            get
            {
                // The active colour is used only while IsActive is true and an active colour has
                // been set; otherwise BackColor is used.
                return (this.IsActive == true && backColorActive != Color.Empty) ? backColorActive : this.BackColor;
            }
        }

        protected override bool ProcessKeyEventArgs(ref Message m)
        {
            // LParam is truncated to its low 32 bits, in the Windows layout (Util.KeyLParam).
            int eventcode = Util.KeyLParam(m);
            // The values are compared exactly, so the same key with a different repeat count or
            // flag bits does not match.
            if (eventcode == 0x11C0001)             // Enter - 28
            {
                OnButtonClick(EventArgs.Empty);
            }
            else if (eventcode == 0x1480001)        // Cursor UP - 72
            {
                this.CuupPressed();
            }
            else if (eventcode == 0x1500001)        // Cursor DOWN - 80
            {
                this.CudwPressed();
            }

            // The base handler always runs afterwards, so the key still reaches normal processing.
            return base.ProcessKeyEventArgs(ref m);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Also reached from the child GotFocus handlers, so hasFocus is set on both paths.
            hasFocus = true;
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            hasFocus = false;
            // Invalidate schedules a repaint that removes the marker and the active background.
            Invalidate();
            base.OnLostFocus(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // Fills only the clip rectangle and does not call the base method, so ActBackColor is
            // the only background painted.
            using (Brush b = new SolidBrush(ActBackColor))
            {
                g.FillRectangle(b, e.ClipRectangle);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The marker is drawn only while active and ShowActiveMarker is on; unlike the layout
            // offset, ReadOnly is not checked here.
            if (IsActive == true && ShowActiveMarker)
            {
                Graphics g = e.Graphics;

                Point[] points = new Point[3];

                // A right-pointing triangle inset 5 pixels; with Height 23 its corners are (5,5),
                // (5,18) and (18,11), which fits inside the left offset that ArrangeControls
                // reserves.
                points[0] = new Point(5, 5);
                points[1] = new Point(5, this.Height - 5);
                points[2] = new Point(this.Height - 5, this.Height / 2);

                g.FillPolygon(Brushes.Black, points);
            }
            base.OnPaint(e);
        }

    }
}
