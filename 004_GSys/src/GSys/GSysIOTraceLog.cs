using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GSys
{
    /// <summary>
    /// Page of an IO trace: a GSysTraceControl painting the lines, with a vertical scroll bar. Each
    /// line remembers the side (left = sent, right = received) it came from. Line numbers are 1-based.
    /// </summary>
    public class GSysIOTraceLog : GSysSWFControl
    {
        private readonly List<string> _Lines = new List<string>();
        private readonly List<bool> _Left = new List<bool>();
        private readonly object _Lock = new object();
        private GSysTraceControl _Trace;
        private GSysVScrollBar _VScB;

        public GSysIOTraceLog()
        {
            _VScB = new GSysVScrollBar();
            _VScB.Scroll += (s, ea) => _Trace.Refresh();
            _Trace = new GSysTraceControl(this);
            _Trace.Dock = DockStyle.Fill;
            Controls.Add(_Trace);
            Controls.Add(_VScB);
        }

        public uint Lines { get { return (uint)_Lines.Count; } }
        public bool LinesNot0 { get { return _Lines.Count != 0; } }

        public int VisibleLines
        {
            get { return _Trace.LineHeight > 0 ? (int)(_Trace.ClientSize.Height / _Trace.LineHeight) : 0; }
        }

        public int FirstVisibleLine
        {
            get { return _VScB.Visible ? _VScB.Value : 1; }
            set { if (_VScB.Visible) _VScB.Val = value; }
        }

        public void Lock() { System.Threading.Monitor.Enter(_Lock); }
        public void UnLock() { System.Threading.Monitor.Exit(_Lock); }

        public bool LineIsLeft(int n) { return n >= 1 && n <= _Left.Count && _Left[n - 1]; }

        /// <summary>Line n from column fc (1-based), at most cnt characters when cut is set.</summary>
        public string NthLine(bool cut, int n, int fc, int cnt)
        {
            if (n < 1 || n > _Lines.Count) return "";
            string s = _Lines[n - 1];
            int start = Math.Max(fc, 1) - 1;
            if (start >= s.Length) return "";
            s = s.Substring(start);
            return (cut && cnt >= 0 && s.Length > cnt) ? s.Substring(0, cnt) : s;
        }

        /// <summary>
        /// Appends a line (left = sent side) and, once the page exists, scrolls so the last line shows.
        /// Callable from any thread.
        /// </summary>
        public void AddKTraceLine(string s, bool left)
        {
            Lock();
            try { _Lines.Add(s ?? ""); _Left.Add(left); }
            finally { UnLock(); }
            if (IsHandleCreated) BeginInvoke(new MethodInvoker(ShowLastLine));
        }

        private void ShowLastLine()
        {
            SetVScroll();
            FirstVisibleLine = (int)Lines - VisibleLines + 1;
            _Trace.Refresh();
        }

        public void SetVScroll() { _VScB.UpdateRange(Lines, (uint)Math.Max(VisibleLines, 1)); }

        public void MakeHorzScrollable() { _Trace.SetHScroll(); }

        public new void OnMouseWheel(MouseEventArgs ea) { _VScB.IncVal(-Math.Sign(ea.Delta) * 3); _Trace.Refresh(); }
        public new void OnKeyPress(KeyPressEventArgs ea) { base.OnKeyPress(ea); }
        public new void OnKeyDown(KeyEventArgs ea) { base.OnKeyDown(ea); }
    }
}
