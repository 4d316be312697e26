using System.Drawing;
using System.Windows.Forms;

namespace GSys
{
    /// <summary>Box asking for a text; the base of the text and name input boxes.</summary>
    public class GSysTextInputBox : GSysBaseForm
    {
        protected Label _InfoText;
        protected TextBox _IOText;

        public GSysTextInputBox()
        {
            ClientSize = new Size(400, 130);
            _InfoText = new Label { Location = new Point(10, 10), Size = new Size(380, 40) };
            _IOText = new TextBox { Location = new Point(10, 55), Width = 380 };
            Controls.Add(_InfoText);
            Controls.Add(_IOText);
            CreateOkButton(ClientSize.Width, ClientSize.Height, "Ok");
            CreateCancelButton(ClientSize.Width, ClientSize.Height, "Cancel");
        }

        /// <summary>The text the user typed (or the text to start with).</summary>
        public string IOText { get { return _IOText.Text; } set { _IOText.Text = value; } }

        /// <summary>Asks for a text with info under title.</summary>
        public unsafe DialogResult Show(KString* info, KString* title)
        {
            _InfoText.Text = (info == null) ? "" : new GSysString(info->p).Value;
            Text = (title == null) ? "" : new GSysString(title->p).Value;
            return ShowForm();
        }

        /// <summary>Asks for a text for data item name (unit u, type typ, item idx when above 0).</summary>
        public unsafe DialogResult Show(int u, int typ, KString* name, int idx, KString* title)
        {
            string n = (name == null) ? "" : new GSysString(name->p).Value;
            _InfoText.Text = (idx > 0) ? n + "(" + idx + ")" : n;
            Text = (title == null) ? "" : new GSysString(title->p).Value;
            return ShowForm();
        }
    }

    /// <summary>Box asking for a number; the typed text is read back as the value.</summary>
    public class GSysValueInputBox : GSysTextInputBox
    {
        /// <summary>The typed value; 0 when the text is no number.</summary>
        public double Value
        {
            get
            {
                double v;
                return double.TryParse(IOText.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : 0.0;
            }
        }
    }

    /// <summary>Box asking whether to apply something to a data object, with an option check box.</summary>
    public class GSysApplyBox : GSysBaseForm
    {
        private Label _InfoText, _ObjectName;
        private CheckBox _CheckBx;

        public GSysApplyBox()
        {
            ClientSize = new Size(400, 140);
            _InfoText = new Label { Location = new Point(10, 10), Size = new Size(380, 30) };
            _ObjectName = new Label { Location = new Point(10, 45), Size = new Size(380, 20) };
            _CheckBx = new CheckBox { Location = new Point(10, 70), AutoSize = true };
            Controls.AddRange(new Control[] { _InfoText, _ObjectName, _CheckBx });
            CreateOkButton(ClientSize.Width, ClientSize.Height, "Ok");
            CreateCancelButton(ClientSize.Width, ClientSize.Height, "Cancel");
        }

        public Label InfoText { get { return _InfoText; } }
        public Label ObjectName { get { return _ObjectName; } }
        public CheckBox CheckBx { get { return _CheckBx; } }

        /// <summary>Asks about data object name (of type typ in DB u, item idx when above 0) with info.</summary>
        public unsafe DialogResult Show(DBs.DBsU u, DBs.TypeId.QDaTy typ, KString* name, int idx, GSysString info)
        {
            string n = (name == null) ? "" : new GSysString(name->p).Value;
            _ObjectName.Text = (idx > 0) ? n + "(" + idx + ")" : n;
            _InfoText.Text = (info == null) ? "" : info.Value;
            return ShowForm();
        }
    }
}
