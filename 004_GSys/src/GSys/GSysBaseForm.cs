using System.Drawing;
using System.Windows.Forms;

namespace GSys
{
    /// <summary>Base of the small modal boxes: Ok/Cancel buttons at the bottom right, shown modally.</summary>
    public class GSysBaseForm : Form
    {
        public GSysBaseForm()
        {
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
        }

        public virtual DialogResult ShowForm() { return ShowDialog(); }

        /// <summary>Ok button in the bottom right corner of a w x h client area.</summary>
        public Button CreateOkButton(int w, int h, string text)
        {
            Button b = CreateButton(w - 180, h, text, DialogResult.OK);
            AcceptButton = b;
            return b;
        }

        public Button CreateCancelButton(int w, int h, string text)
        {
            Button b = CreateButton(w - 90, h, text, DialogResult.Cancel);
            CancelButton = b;
            return b;
        }

        private Button CreateButton(int x, int h, string text, DialogResult dr)
        {
            Button b = new Button { Text = text, DialogResult = dr, Size = new Size(80, 24) };
            b.Location = new Point(x, h - 32);
            b.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Controls.Add(b);
            return b;
        }
    }
}
