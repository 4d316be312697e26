/*
 * Provides Windows Forms controls and helpers: a combo box that raises a command event when Enter
 * is pressed, a panel that pairs that box with a label, a list-control wrapper for XML state, and
 * dialog wrappers. The dialog wrappers get their owner window from Module1.GetGuis() and call
 * KeepFocus(true) before showing and KeepFocus(false) after. It also has a blinking caret drawn by
 * screen inversion, a byte buffer that compresses, expands and SHA-256 hashes data, and a memory
 * stream filled from an image. The classes share no state with each other beyond what Module1
 * returns.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Text;
using System.Threading;
using System.IO;
using System.Security.Cryptography;

namespace GSys {
    public class GSysExecBox : GSimpleComboBox
    {
        /// <summary>
        /// Command kind copied into every ExecCmdEventArgs this box raises; it stays 0 until the
        /// write-only Type setter changes it.
        /// </summary>
        private int _Type;
        public GSysExecBox()
        {
            // Disposes the partly built control if initialisation throws, then rethrows the
            // exception to the caller.
            try {
	            _Type = 0;
            }
            catch {
                Dispose(true);
                throw;
            }
        }
        public virtual int Type { set { _Type = value; } }
        public event ExecCmdEventHandler ExecCmd;
        protected void raise_ExecCmd(object value0, ExecCmdEventArgs value1)
        {
            ExecCmd?.Invoke(value0,value1);
        }
        protected override bool ProcessKeyEventArgs(ref Message m)
        {
            // If Module1.FilterEnterKey reports the message as handled, the base key processing is
            // skipped for it.
            bool ret = Module1.FilterEnterKey(ref m);
            if (!(ret))
            {
	            ret = base.ProcessKeyEventArgs(ref m);
            }
            return (ret);
        }
        protected override bool ProcessDialogKey(Keys k)
        {
            bool ret = false;
            
            switch (k) {
	            // Execute and Return return true, so the key is consumed here and the form's own
	            // dialog-key handling does not also act on it.
	            case Keys.Execute:
            	case Keys.Return:
                ret = true;
                this.OnExecCmd();
                break;
	            // F4 calls Module1.ExitProcess(1), leaves ret false and does not reach the base
	            // handler.
	            case Keys.F4:
                Module1.ExitProcess(1);
                break;
	            default:
                ret = base.ProcessDialogKey(k);
                break;
            }
            return (ret);
        }
        /// <summary>
        /// Does nothing on empty text. Otherwise the text goes through AddUniqueItem and is then
        /// sent with the current _Type to ExecCmd subscribers, with this box as sender.
        /// </summary>
        protected virtual void OnExecCmd()
        {
            if (Text.Length > 0) {
	            AddUniqueItem(Text,true);
                ExecCmdEventArgs e = new ExecCmdEventArgs(Text, _Type);
                raise_ExecCmd(this,e);
            }
        }
    }

    public class GSysLabeledExecBox : Panel
    {
        private Label _Label;
        private GSysExecBox _ExecBox;
        public GSysLabeledExecBox()
        {
            try {
	            InitInst();
            }
            catch {
                Dispose(true);
                throw;
            }
        }
        /// <summary>
        /// Forwards to the inner box, so the value set here is the one carried by later ExecCmd
        /// events.
        /// </summary>
        public virtual int ExecType { set { _ExecBox.Type = value; } }

        public virtual string NewLabel { set { _Label.Text = value; } }

        public virtual int LabelWidth { set { _Label.Width = value; } }

        public GSysExecBox ExecBox { get { return (_ExecBox); } }

        /// <summary>
        /// WinForms lays out docked controls from the end of the Controls collection. The label,
        /// added last, takes its left strip first and the fill-docked box gets the remaining width;
        /// swapping the two Add calls would let the box cover the whole panel.
        /// </summary>
        private void InitInst()
        {
            _ExecBox = new GSysExecBox();
            _ExecBox.Dock = DockStyle.Fill;
            Controls.Add(_ExecBox);

            _Label = new Label();
            Color n = Color.LightGray;
            _Label.BackColor = n;
            _Label.Dock = DockStyle.Left;
            Controls.Add(_Label);
        }
    }
    public class GSysListControl : GSysControl
    {
        /// <summary>
        /// Runs once per type, before first use, so _Props is filled before any instance exists.
        /// </summary>
        static GSysListControl()
        {
            InitStatic();
        }

        public GSysListControl(Control c) : base(c) { }
        protected enum IdAttr
        {
            AttributeNone = 0
        }
        protected enum IdProp
        {
            PropertyNone = 0
        }
        private static GXmlEnumProps _Props = null;
        public ListControl BBaseCtrl { get { return (BaseCtrl as ListControl); } }

        public override void StateFromXmlDoc(GXmlElement inxml)
        {
            ExecStateFromXmlDoc(inxml);
        }

        public override void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
            ExecStateToXmlDoc(inxml, fmt);
        }

        protected override void ExecStateFromXmlDoc(GXmlElement inxml)
        {
            base.ExecStateFromXmlDoc(inxml);
        }

        protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
            base.ExecStateToXmlDoc(inxml, fmt);
        }

        /// <summary>
        /// Fills the shared property and attribute name lists from the enums; with the enums as
        /// they are, each list holds a single name (PropertyNone, AttributeNone).
        /// </summary>
        protected static void InitStatic()
        {
            _Props = new GXmlEnumProps();
            _Props.Props = Enum.GetNames(typeof(IdProp));
            _Props.Attrs = Enum.GetNames(typeof(IdAttr));
        }

    }
    public class GSysFolderBrowserDialog
    {
        /// <summary>
        /// Result of the last ShowIt call; it is the default DialogResult value until a dialog has
        /// been shown.
        /// </summary>
        protected DialogResult _res;
        protected FolderBrowserDialog _dlg;
        public GSysFolderBrowserDialog()
        {
            _dlg = new FolderBrowserDialog();
        }
        /// <summary>
        /// Returns the stored result boxed as an Enum rather than as the DialogResult type.
        /// </summary>
        public Enum DialogResult
        {
            get { return ((Enum)_res); }
        }
        public string SelectedPath
        {
            get { return (_dlg.SelectedPath); }
            set { _dlg.SelectedPath = value; }
        }
        public virtual bool ShowNewFolderButton
        {
            get { return _dlg.ShowNewFolderButton; }
            set { _dlg.ShowNewFolderButton = value; }
        }
        public Environment.SpecialFolder RootFolder
        {
            get { return (_dlg.RootFolder); }
            set { _dlg.RootFolder = value; }
        }
        /// <summary>
        /// Picks the owner from the window that GuiHost reports as focused. With none, the dialog
        /// is unowned; a plain window becomes the owner; a GSysMainWindow shows the dialog through
        /// its own ShowCommonDialog. It returns true only for OK; Cancel or any other result gives
        /// false.
        /// </summary>
        public bool ShowIt()
        {
            IWin32Window win;
            GuiHost gs = Module1.GetGuis();
            gs.KeepFocus(true);
            win = gs.Win32FocusWnd();
            if (win == null)
                _res = _dlg.ShowDialog();
            else
            {
                GSysMainWindow w = win as GSysMainWindow;
                if (w == null)
                    _res = _dlg.ShowDialog(win);
                else
			        _res = w.ShowCommonDialog(_dlg);
            }
            gs.KeepFocus(false);
            return (_res == System.Windows.Forms.DialogResult.OK);
        }
        private void InitInst()
        {
            _dlg = new FolderBrowserDialog();
        }
    }
    public class GSysMessageBox
    {
        protected DialogResult _res;
        public GSysMessageBox() { }
        /// <summary>
        /// Chooses the owner the same way as the folder dialog, except that a focused window that
        /// is not a GSysMainWindow still gets an unowned box. Only the GSysMainWindow path sets the
        /// OK button and the Asterisk icon explicitly.
        /// </summary>
        public DialogResult Show(GSysString text, GSysString caption)
        {
            GuiHost gs = Module1.GetGuis();
            gs.KeepFocus(true);
            IWin32Window win = gs.Win32FocusWnd();
            DialogResult ret;
            if (win == null)
                ret = MessageBox.Show(text.Value, caption.Value);
            else
            {
                GSysMainWindow w = win as GSysMainWindow;
                if (w == null)
                    ret = MessageBox.Show(text.Value, caption.Value);
                else
                    ret = w.ShowMessageBox(text.Value, caption.Value,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk, null);
            }
            gs.KeepFocus(false);
            return ret;
        }
    }
    public class GSysOpenFileDialog : GSysFileDialog
    {
        public GSysOpenFileDialog(string inidir) : base(inidir) { }
        public GSysOpenFileDialog() { }
        /// <summary>
        /// Factory hook for the GSysFileDialog base, which supplies an OpenFileDialog for this
        /// subclass.
        /// </summary>
        protected override FileDialog CreateFileDialog()
        {
            return (new OpenFileDialog());
        }
        protected override bool IsOpenDialog()
        {
            return (true);
        }
    }
    public class GSysBlinkCursor
    {
        /// <summary>
        /// Control the caret belongs to; its BackColor picks the inversion colour and its Visible
        /// state gates drawing.
        /// </summary>
        private Control _c;
        private System.Windows.Forms.Timer _WFTimer;
        /// <summary>
        /// Tracks whether the inverted frame is currently on screen. A second DrawReversibleFrame
        /// on the same rectangle restores the pixels, so this flag decides whether a redraw shows
        /// or erases the caret.
        /// </summary>
        private bool _drawn;
        private bool _Run;
        private Point _Orig;
        /// <summary>
        /// Screen-coordinate rectangle, because DrawReversibleFrame draws on the screen, not in the
        /// control.
        /// </summary>
        private Rectangle _ScreenOrig;
        public GSysBlinkCursor(Control c)
        {
	        InitInst(c);
        }
        public System.Windows.Forms.Timer Timer { get { return (_WFTimer);}}
        /// <summary>
        /// Changes only the height, so it takes effect at the next draw; a caret already on screen
        /// is erased with the new height, which may not match the old frame.
        /// </summary>
        public void SetLen(int l)
        {
            _ScreenOrig.Height = l;
        }
        public void Hide()
        {
            _Run = false;
            Remove();
        }
        /// <summary>
        /// Erases the caret at its old place first so no inverted trail is left behind. For x=10,
        /// y=5 the local point becomes (11,5) before conversion to screen coordinates, and the
        /// caret is then drawn at once.
        /// </summary>
        public void ChangePos(int x, int y)
        {
            _Run = false;
            Remove();
            _Orig.X = x + 1;
            _Orig.Y = y;
            Point p = _c.PointToScreen(_Orig);
            _ScreenOrig.Location = p;
            _Run = true;
            Blink();
        }
        /// <summary>
        /// Each call flips the caret on or off while running and visible; calls made while hidden
        /// leave _drawn unchanged.
        /// </summary>
        public void Blink()
        {
            if (_Run && _c.Visible) {
                Color bkc = _c.BackColor;
	            ControlPaint.DrawReversibleFrame(_ScreenOrig, bkc, FrameStyle.Thick);
                _drawn = !_drawn;
            }
        }
        private void Remove()
        {
            if (_drawn)
            {
                Color bc = _c.BackColor;
                ControlPaint.DrawReversibleFrame(_ScreenOrig, bc, FrameStyle.Thick);
            }
            _drawn = false;
        }
        private void PaintIt()
        {
            Color bc = _c.BackColor;
            ControlPaint.DrawReversibleFrame(_ScreenOrig, bc, FrameStyle.Thick);
        }

        private void InitInst(Control c)
        {
	        _c = c;
	        _drawn = false;
	        _Run = false;
	        // Starts as a frame 1 pixel wide and 10 pixels tall.
	        _ScreenOrig.Width = 1;
	        _ScreenOrig.Height = 10;


            // The timer starts at 500 ms, but no Tick handler is attached here; callers get it
            // through the Timer property.
            _WFTimer = new System.Windows.Forms.Timer();
            _WFTimer.Interval = 500;
            _WFTimer.Start();
        }
    }
    public class GSysByteArray
    {
        public byte[] _Bytes;
        public int CompressionLevel;
        public GSysByteArray(int cmp)
        {
            CompressionLevel = cmp;
        }
        public GSysByteArray()
        {
            CompressionLevel = 5;
        }
        /// <summary>
        /// Reads _Bytes.Length, so it throws while _Bytes is null, for example after Zip of an
        /// empty string.
        /// </summary>
        public virtual int Count { get { return _Bytes.Length;}}
        /// <summary>
        /// For a null or empty string, clears _Bytes and returns 0; otherwise stores the compressed
        /// bytes and returns their length.
        /// </summary>
        public uint Zip(string s)
        {
            byte[] b;
            uint res = 0;
            uint sz = (s == null) ? 0u : (uint)s.Length;
            
            if ((s != null) && (sz != 0 ))
            {
                b = ZipUtil.CompressZip(s, CompressionLevel);
                _Bytes = b;
                res = (uint)b.Length;
            }
            else {
                _Bytes = null;
            }
            return (res);
        }
        public uint Zip(GSysByteArray a)
        {
            byte[] b;
            uint res = 0;
            // The _Bytes null check has to come before Count, because Count would throw on a null
            // array.
            if ((a != null) && (a._Bytes != null) && (a.Count != 0))
            {
                b = ZipUtil.Zip(a._Bytes, CompressionLevel);
                _Bytes = b;
                res = (uint)b.Length;
            }
            else {
                _Bytes = null;
            }
            return res;
        }

        /// <summary>
        /// Returns an empty string when nothing is stored instead of calling the decompressor.
        /// </summary>
        public string UnZipToString()
        {
            var res = "";
            var b = _Bytes;
            if (b != null) {
                res = ZipUtil.UncompressZip(b);
            }
            return (res);
        }
        public GSysString UnZipToGSysString()
        {
            var res = "";
            var b = _Bytes;
            if (b != null) {
                res = ZipUtil.UncompressZip(b);
            }
            return(new GSysString(res));
        }
        /// <summary>
        /// Always returns a new array object; its _Bytes stays null when this one holds nothing.
        /// </summary>
        public GSysByteArray UnZipToByteAry()
        {
            byte[] b;
            GSysByteArray res = new GSysByteArray();
            b = _Bytes;
            if (b != null)
            {
                res._Bytes = ZipUtil.UnzipToBytes(b);
            }
            return res;
        }
        public byte[] UnZipthisToByte()
        {
	        return(ZipUtil.UnzipToBytes(_Bytes));
        }
        public char[] UnZipthisToChar()
        {
	        return(ZipUtil.UnzipToChars(_Bytes));
        }
        /// <summary>
        /// Returns an empty string for a null or empty buffer; otherwise it returns the array's own
        /// ToString, which for byte[] is the type name rather than the contents (ToHexString
        /// renders the contents).
        /// </summary>
        public override string ToString()
        {
            var b = _Bytes; var res = "";
            if ((b == null) || (b.Length == 0)) {
                res = "";
            }
            else {
                res = b.ToString();
            }
            return (res);
        }
        /// <summary>
        /// Hashes the UTF-16 little-endian bytes of s, replacing _Bytes with the 32-byte SHA-256
        /// digest, and returns 32.
        /// </summary>
        public uint HashString(string s)
        {
            byte[] b;
            byte[] a;
            Encoding codUni = new UnicodeEncoding();
            b = codUni.GetBytes(s);

            var sha256Mgd = new SHA256Managed();
            a = sha256Mgd.ComputeHash(b);
            _Bytes = a;
            return ((uint)a.Length);
        }
        /// <summary>
        /// Writes two upper-case hex digits per byte, so a byte of 10 becomes "0A" and a 32-byte
        /// digest becomes 64 characters.
        /// </summary>
        public string ToHexString()
        {
            var b = _Bytes;  int c = (b == null) ? 0 : b.Length; string res = null;
            if (c == 0) {
                res = "";
            }
            else {
	            StringBuilder stb = new StringBuilder();
                for (int i = 0; i < c; ++i) {
                    var u = b[i];
		            stb.Append(u.ToString("X2"));
                }
                res = stb.ToString();
            }
            return (res);
        }
        /// <summary>
        /// Overwrites _Bytes with the SHA-256 of s, as HashString does, and then returns its
        /// 64-character hex form.
        /// </summary>
        public string ToHashedHexString(string s)
        {
            byte[] b;
            Encoding codUni = new UnicodeEncoding();
            b = codUni.GetBytes(s);
            var sha256Mgd = new SHA256Managed();
            _Bytes = sha256Mgd.ComputeHash(b);
            return (this.ToHexString());
        }

    }
    public class GSysByteStream : MemoryStream
    {
        private ImageFormat _ImgFormat;
        /// <summary>
        /// Wraps the given array directly as the stream's buffer.
        /// </summary>
        public GSysByteStream(byte[] bytes) : base(bytes) { }

        /// <summary>
        /// Uses JPEG when no format is given; if encoding fails, the stream is disposed before the
        /// exception propagates.
        /// </summary>
        public GSysByteStream(Image img)
        {
            try {	
                _ImgFormat = ImageFormat.Jpeg;
                FromImage(img);
            }
            catch {
                Dispose(true);
                throw;
            }
        }
        public GSysByteStream(Image img, ImageFormat ifmt)
        {
            try {
	            _ImgFormat = ifmt;
                FromImage(img);
            }
            catch {
                Dispose(true);
                throw;
            }
        }

        public GSysByteStream() { }
        /// <summary>
        /// Encodes the image at the current stream position using _ImgFormat, which is unset after
        /// the parameterless or byte-array constructors.
        /// </summary>
        public void FromImage(Image img)
        {
            try {
	            img.Save(this, _ImgFormat);
            }
            catch {
                throw;
            }
        }
    }
}
