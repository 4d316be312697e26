/*
 * Modal prompt that closes with an OK result on a key press or on a click that reaches the form
 * itself.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GSys
{
    /// <summary>"Press any key" box: any key or click closes it.</summary>
    public class GSysAnyKey : GSysBaseForm
    {
        public GSysAnyKey()
        {
            Text = "Press any key";
            // With KeyPreview on, the form's OnKeyDown gets key events even when a child control
            // has focus.
            KeyPreview = true;
            ClientSize = new Size(300, 80);
            Controls.Add(new Label { Text = "Press any key to continue", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }

        protected override void OnKeyDown(KeyEventArgs ea)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it; base handling still
            // runs afterward.
            DialogResult = DialogResult.OK;
            base.OnKeyDown(ea);
        }

        protected override void OnClick(System.EventArgs ea)
        {
            DialogResult = DialogResult.OK;
            base.OnClick(ea);
        }
    }
}
