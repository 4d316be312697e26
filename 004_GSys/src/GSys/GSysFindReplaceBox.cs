/*
 * Builds a fixed-layout tool window with find and replace fields, two check boxes and three
 * buttons. Each button hands the current field texts to whichever IFindReplace target UseTarget
 * last set, and does nothing while that target is null. UseTarget also pulls the target's own
 * search text into the find field and shows or hides the replace controls. A close by the user
 * only hides the window, so the same instance can be shown again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GSys
{
    /// <summary>
    /// Owned find/replace box of the main window. It works on one IFindReplace target at a time;
    /// replace mode shows the replace field and buttons.
    /// </summary>
    public class GSysFindReplaceBox : Form
    {
        private IFindReplace _Target;
        private TextBox _Find, _Replace;
        private CheckBox _MatchCase, _SearchUp;
        private Button _FindNext, _ReplaceBtn, _ReplaceAll;
        private Label _ReplaceLabel;

        public GSysFindReplaceBox()
        {
            Text = "Find";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 110);
            Controls.Add(new Label { Text = "Find:", Location = new Point(8, 10), AutoSize = true });
            _Find = new TextBox { Location = new Point(80, 8), Width = 200 };
            _ReplaceLabel = new Label { Text = "Replace:", Location = new Point(8, 38), AutoSize = true };
            _Replace = new TextBox { Location = new Point(80, 36), Width = 200 };
            _MatchCase = new CheckBox { Text = "Match case", Location = new Point(8, 70), AutoSize = true };
            _SearchUp = new CheckBox { Text = "Search up", Location = new Point(120, 70), AutoSize = true };
            _FindNext = new Button { Text = "Find next", Location = new Point(290, 6) };
            _ReplaceBtn = new Button { Text = "Replace", Location = new Point(290, 34) };
            _ReplaceAll = new Button { Text = "Replace all", Location = new Point(290, 62) };
            // The handlers read the text boxes at click time, so anything typed after UseTarget is
            // what the target receives.
            _FindNext.Click += (s, e) => { if (_Target != null) _Target.FindNext(StringToFind); };
            _ReplaceBtn.Click += (s, e) => { if (_Target != null) _Target.Replace(StringToFind, _Replace.Text); };
            _ReplaceAll.Click += (s, e) => { if (_Target != null) _Target.ReplaceAll(StringToFind, _Replace.Text); };
            Controls.AddRange(new Control[] { _Find, _ReplaceLabel, _Replace, _MatchCase, _SearchUp, _FindNext, _ReplaceBtn, _ReplaceAll });
            // Pressing Enter anywhere in the box runs Find next.
            AcceptButton = _FindNext;
        }

        public bool MatchCase { get { return _MatchCase.Checked; } }
        public bool SearchUp { get { return _SearchUp.Checked; } }
        public string StringToFind { get { return _Find.Text; } }
        public string StringToReplace { get { return _Replace.Text; } set { _Replace.Text = value; } }

        /// <summary>Works on fr from now on; mode true shows the replace part.</summary>
        public void UseTarget(IFindReplace fr, bool mode)
        {
            _Target = fr;
            // A null or empty StringToFind on the target keeps the text already in the find field,
            // so switching targets carries the last search over.
            if (fr != null && !string.IsNullOrEmpty(fr.StringToFind)) _Find.Text = fr.StringToFind;
            // The client size stays the same, so in find-only mode the replace row is left blank
            // rather than collapsed.
            _ReplaceLabel.Visible = _Replace.Visible = _ReplaceBtn.Visible = _ReplaceAll.Visible = mode;
            Text = mode ? "Find and replace" : "Find";
        }

        /// <summary>Closing only hides the box, so the main window can show it again.</summary>
        protected override void OnFormClosing(FormClosingEventArgs ea)
        {
            // Only user closes are cancelled. Closes for other reasons, such as the application
            // exiting, go through. The base call comes after, so its handlers see the Cancel flag
            // already set.
            if (ea.CloseReason == CloseReason.UserClosing) { ea.Cancel = true; Hide(); }
            base.OnFormClosing(ea);
        }
    }
}
