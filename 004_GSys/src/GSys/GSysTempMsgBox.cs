using System;
using System.Drawing;
using System.Windows.Forms;

namespace GSys
{
    /// <summary>
    /// Borderless message shown for a while on top of the main window; ShowBox with a time of 0 or
    /// less keeps it until HideBox.
    /// </summary>
    public class GSysTempMsgBox : Form
    {
        private Label _Text;
        private Timer _Timer;

        public GSysTempMsgBox()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = SystemColors.Info;
            ClientSize = new Size(320, 60);
            _Text = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Controls.Add(_Text);
            _Timer = new Timer();
            _Timer.Tick += (s, e) => HideBox();
        }

        public void ShowBox(string s, int ms)
        {
            _Timer.Stop();
            _Text.Text = s;
            Show();
            if (ms > 0) { _Timer.Interval = ms; _Timer.Start(); }
        }

        public void HideBox()
        {
            _Timer.Stop();
            Hide();
        }
    }
}
