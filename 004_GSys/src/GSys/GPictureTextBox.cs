/*
 * A read-only, multiline, non-wrapping text box with both scroll bars. It holds three fonts:
 * small, large and user. The application can switch between these fonts, reload them from status
 * variables, or grow the box to fit its text. Font changes go through public methods that marshal
 * to the control's thread with Invoke before running the protected Exec methods. The parent
 * control sees key presses first when it implements IHandleEvents.
 */
using System.Windows.Forms;
using System.Drawing;

namespace GSys
{
    public partial class GPictureTextBox : TextBox {
        public GPictureTextBox() {
            // If InitInst throws, the finally block disposes the half-built control before the
            // exception propagates; ok is set only after InitInst succeeds.
            bool ok = false;
            try {
                InitInst();
                ok = true;
            } finally {
                if (!ok)
                    Dispose(true);
            }
        }

        public bool Empty {
            get { return this.Text.Length == 0 ? true : false; }
        }

        public bool BoxVisible {
            get { return _boxVisible; }
            set { _boxVisible = value; }
        }

        public bool BoxAutoSize {
            get { return _boxAutoSize; }
            set { _boxAutoSize = value; }
        }


        /// <summary>
        /// Goes through ResizeBox, so nothing is cleared while BoxVisible is false.
        /// </summary>
        public void ClearText() {
            this.ResizeBox("");
        }

        /// <summary>
        /// Does nothing at all, not even set Text, unless BoxVisible is true. With BoxAutoSize, the
        /// new height is the measured text height plus 10.5, truncated, plus the border (Height
        /// minus ClientSize.Height). For example, text measuring 30 with a border of 4 gives
        /// (int)40.5 + 4 = 44.
        /// </summary>
        public void ResizeBox(string s) {
            if (this.BoxVisible) {
                this.Text = s;
                if (this.BoxAutoSize) {
                    Size clsz = this.ClientSize;
                    int db = this.Height - clsz.Height;
                    SizeF sz = this.CreateGraphics().MeasureString(s, this.Font);
                    this.Height = (int)(sz.Height + 10.5) + db;
                }
                // Collapses the selection to the start so the new text is not shown highlighted.
                this.SelectionStart = 0;
                this.SelectionLength = 0;
            }
        }

        /// <summary>
        /// When called off the control's thread, the call is marshalled through Invoke, which
        /// blocks until ExecApplyFont has run on the UI thread.
        /// </summary>
        public void ApplyFont(int v) {
            if (this.InvokeRequired)
                this.Invoke(new SimpleI4Dlg(this.ExecApplyFont), v);
            else
                this.ExecApplyFont(v);
        }

        public void ApplyFonts() {
            if (this.InvokeRequired)
                this.Invoke(new MethodInvoker(this.ExecApplyFonts));
            else
                this.ExecApplyFonts();
        }

        /// <summary>
        /// Ids other than 0, 1 and 2 are ignored. Id 0 keeps the current font while no user font
        /// has been loaded.
        /// </summary>
        protected void ExecApplyFont(int fid) {
            switch (fid) {
            default:
                break;
            case 0: {
                Font f = _UserFont;
                if (f != null)
                    this.Font = f;
                break;
            }
            case 1:
                this.Font = _SmallFont;
                break;
            case 2:
                this.Font = _LargeFont;
                break;
            }
        }

        /// <summary>
        /// Each font is replaced only when its status variable yields a font; otherwise the
        /// previous one stays. The displayed Font does not change until ApplyFont selects one.
        /// </summary>
        protected void ExecApplyFonts() {
            Font f;

            f = FromStatusVariable("SmallPicTextFont");
            if (f != null)
                _SmallFont = f;
            f = FromStatusVariable("LargePicTextFont");
            if (f != null)
                _LargeFont = f;
            f = FromStatusVariable("UserPicTextFont");
            if (f != null)
                _UserFont = f;
        }

        /// <summary>
        /// The parent's handler runs before the base class raises KeyDown.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs ea) {
            IHandleEvents ihe = this.Parent as IHandleEvents;
            if (ihe != null)
                ihe.HandleKeyDown(ea);
            base.OnKeyDown(ea);
        }

        private void InitInst() {
            this.BoxAutoSize = false;
            this.BoxVisible = false;
            this.ReadOnly = true;
            this.AutoSize = false;
            this.Multiline = true;
            this.WordWrap = false;
            // AutoSize is turned off above, so this fixed height takes effect.
            this.Height = 250;
            this.ScrollBars = ScrollBars.Both;

            _UserFont = null;
            _SmallFont = Module1.GetFonts().GetFontOrDef(new GSysString("BB"), 2f);
            // The large font is the one shown at first; the user font starts null.
            Font f = Module1.GetFonts().GetFontOrDef(new GSysString("AB"), -18f);
            _LargeFont = f;
            this.Font = f;
        }

        /// <summary>
        /// A size of zero or less returns false and leaves _UserFont untouched. Otherwise _UserFont
        /// is replaced even when no font is found (null), and the result is true only if a font was
        /// applied. The bool comes back boxed as object.
        /// </summary>
        private object ExecApplyNativeFont(string fna, string style, string us, double fsz) {
            bool lr = fsz > 0;
            if (lr) {
                Font ff = Module1.GetFonts().GetNativeFont(fna, style, us, (float)fsz);
                _UserFont = ff;
                lr = ff != null;
                if (lr)
                    this.Font = ff;
            }
            return lr;
        }

        /// <summary>
        /// Its signature matches ExecApplyNativeFont, so that method can be passed to Invoke.
        /// </summary>
        private delegate object ApplyNativeFontDlg(string fna, string style, string us, double fsz);

        protected Font _UserFont;
        protected Font _SmallFont;
        protected Font _LargeFont;
        private bool _boxVisible;
        private bool _boxAutoSize;
    }
}
