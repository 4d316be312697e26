/*
 * Provides a line-oriented edit page whose lines are the entries of _Statements, with a 1-based
 * active line where 0 means no line is active. Vertical navigation goes through ChangeLine and
 * ChangeLineAbs, and horizontal navigation through ChangeCharPosAbs. All of them assign the
 * ActiveLine property, whose setter repaints the old and new lines and raises the abstract
 * ActiveLineChanged. VerifyCharPosBounds keeps the caret inside the active line and uses _Shorter
 * and _PrevStmCharPos to remember a wanted column across shorter lines. Each line item also
 * carries a Marked flag that the mark helpers set, clear and count, repainting only the lines
 * whose flag changed.
 */
using System;
using System.Windows.Forms;


namespace GSys
{
    public abstract class GSysLSEPage : GSysEditLinePage
    {
        /// <summary>
        /// Active line number, 1-based; 0 means no line is active, which ChangeLineAbs sets when a
        /// move goes past the last line.
        /// </summary>
        private int _ActiveLine;
        /// <summary>
        /// Line items of the page; line n is stored at index n-1, and Lines is the count of this
        /// list.
        /// </summary>
        private GArrayList _Statements;
        /// <summary>
        /// Only the emptiness and clearing of these two buffers happen here: PasteEmpty and
        /// DeleteEmpty test their counts, and DeleteAll empties them.
        /// </summary>
        protected GArrayList _CutPasteBuffer;
        protected GArrayList _DeleteBuffer;
        /// <summary>
        /// Column the caret wanted before VerifyCharPosBounds pulled it back on a shorter line; it
        /// is only meaningful while _Shorter is true.
        /// </summary>
        protected int _PrevStmCharPos;
        /// <summary>
        /// True while the caret sits at a line end because the wanted column in _PrevStmCharPos
        /// lies beyond it; ChangeCharPosAbs clears it, so a horizontal move forgets the wanted
        /// column.
        /// </summary>
        protected bool _Shorter;
        /// <summary>
        /// One-shot request consumed by MakeActiveLineVisible, which clears it before scrolling.
        /// </summary>
        protected bool _MakeActiveLineVisible;

        /// <summary>
        /// Called by the ActiveLine setter after every change of the active line, once the old and
        /// new lines have been repainted.
        /// </summary>
        public abstract void ActiveLineChanged();
        /// <summary>
        /// Builds the lists through InitInst. If that throws, base.Dispose(true) is called
        /// directly, so the overriding Dispose is skipped (its CleanUp would touch lists that may
        /// not exist yet), and the exception still propagates.
        /// </summary>
        public GSysLSEPage()
        {
            bool initialized = false;

            try
            {
                InitInst();
                initialized = true;
            }
            finally
            {
                if (!initialized)
                {
                    base.Dispose(true);
                }
            }
        } //Public Sub New()

        /// <summary>
        /// Empties both buffers and the statement list; Dispose(true) runs it.
        /// </summary>
        private void CleanUp()
        {

            DeleteAll();

        } //Private Sub CleanUp()


        public override uint ActiveLine
        {
            get
            {
                return (uint)_ActiveLine;
            }
            set
            {
                uint oldLine;
                int previous = _ActiveLine;
                if ((int)value != previous)
                {
                    oldLine = (uint)previous;
                    _ActiveLine = (int)value;
                    if (oldLine == 0)
                    {
                        oldLine = Lines;
                    }
                    if (LineIsInRange((int)oldLine))
                    {
                        PaintLine((int)oldLine);
                    }
                    PaintLine((int)value);
                    ActiveLineChanged();
                }
            }


        } //Property ActiveLine
        public override int EditAreaLeft
        {
            get
            {
                return 25;
            }


        } //Property EditAreaLeft
        public override int EditAreaTop
        {
            get
            {
                return 0;
            }


        } //Property EditAreaTop
        public override uint Lines
        {
            get
            {
                return (uint)_Statements.Count;
            }


        } //Property Lines
        public override bool ActiveObjOk
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get
            {
                return ActiveLineOk;
            }


        } //Property ActiveObjOk
        public override int CharColumns
        {
            get
            {
                return MaxLineLen;
            }


        } //Property CharColumns
        public override bool IsDragDropSource
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get
            {
                return true;
            }


        } //Property IsDragDropSource
        /// <summary>
        /// Scans every line from 1 to Lines and counts the items whose Marked flag is set, giving 0
        /// when there are no lines. Each read is a full pass, and MarkedLinesFound and
        /// NoMarkedLinesFound each trigger one.
        /// </summary>
        public virtual uint MarkedLinesCount
        {
            get
            {
                uint line;
                uint count = 0;
                uint lastLine = Lines;
                line = 1;
                if (1 <= lastLine)
                {
                    for (; ; )
                    {
                        if (DataItemAtn(line).Marked)
                        {
                            count++;
                        }
                        if (line == lastLine)
                        {
                            break;
                        }
                        line++;
                    }
                }
                return count;
            }


        } //Property MarkedLinesCount
        public virtual bool MarkedLinesFound
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get
            {
                return (byte)(((MarkedLinesCount != 0)) ? 1 : 0)!= 0;
            }


        } //Property MarkedLinesFound
        public virtual bool NoMarkedLinesFound
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get
            {
                return (byte)(((MarkedLinesCount == 0)) ? 1 : 0)!= 0;
            }


        } //Property NoMarkedLinesFound
        public virtual bool PasteEmpty
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get
            {
                return (byte)(((_CutPasteBuffer.Count == 0)) ? 1 : 0)!= 0;
            }


        } //Property PasteEmpty
        public virtual bool DeleteEmpty
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get
            {
                return (byte)(((_DeleteBuffer.Count == 0)) ? 1 : 0)!= 0;
            }


        } //Property DeleteEmpty
        /// <summary>
        /// Skips painting when no line is active (0).
        /// </summary>
        public override void PaintActiveLine()
        {

            int line = (int)ActiveLine;
            if (line != 0)
            {
                PaintLine(line);
            }

        } //Public Overrides Sub PaintActiveLine()
        public override void ChangeActiveLine(int dlta)
        {

            ChangeLine(dlta, false);

        } //Public Overrides Sub ChangeActiveLine(ByVal dlta As Integer)
        /// <summary>
        /// Keeps the previous selection mode in _LastSelecting before switching to not selecting,
        /// then clears every mark, repainting each line that was marked.
        /// </summary>
        public override void ResetSelecting()
        {

            _LastSelecting = _Selecting;
            _Selecting = GSysEditPage.Selecting.IdNotSelecting;
            UnMarkAllLines();

        } //Public Overrides Sub ResetSelecting()
        /// <summary>
        /// Repaints the whole page when ScrollLineInVArea reports a scroll, because every visible
        /// line moved; otherwise only the active line is redrawn.
        /// </summary>
        public void ScrollLinAndPaint()
        {

            if (ScrollLineInVArea())
            {
                PaintAll();
            }
            else
            {
                PaintActiveLine();
            }

        } //Public Sub ScrollLinAndPaint()
        /// <summary>
        /// Acts once per request: the flag is cleared before scrolling, and the page is repainted
        /// only if a scroll happened.
        /// </summary>
        public void MakeActiveLineVisible()
        {

            if (_MakeActiveLineVisible)
            {
                _MakeActiveLineVisible = false;
                if (ScrollLineInVArea())
                {
                    PaintAll();
                }
            }

        } //Public Sub MakeActiveLineVisible()
        /// <summary>
        /// NextLine, PrevLine and ThisLine return ChangeLine's result, which is true when the move
        /// scrolled the page.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool NextLine()
        {

            return ChangeLine(1, false);

        } //Public Function NextLine() As Boolean
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool NextLine(int dlt)
        {

            return ChangeLine(dlt, false);

        } //Public Function NextLine(ByVal dlt As Integer) As Boolean
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool FiLaLine([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool fi)
        {

            uint line;
            if (fi)
            {
                line = 1;
            }
            else
            {
                line = Lines;
            }
            return ChangeLineAbs((int)line, false);

        } //Public Function FiLaLine(ByVal fi As Boolean) As Boolean
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool PrevLine()
        {

            return ChangeLine(-1, false);

        } //Public Function PrevLine() As Boolean
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool ThisLine()
        {

            // A zero delta re-applies the current line, which re-runs VerifyCharPosBounds and the
            // repaint. When no line is active it targets Lines + 1, so the line stays 0.
            return ChangeLine(0, false);

        } //Public Function ThisLine() As Boolean
        /// <summary>
        /// Clears the Marked flag on every line and returns how many lines were marked before. Only
        /// those lines are repainted, so a page with nothing marked draws nothing.
        /// </summary>
        public uint UnMarkAllLines()
        {
            uint line;
            uint count = 0;
            GSysDscData item;
            uint lastLine = Lines;
            line = 1;
            if (1 <= lastLine)
            {
                for (; ; )
                {
                    item = DataItemAtn(line);
                    bool wasMarked = item.Marked;
                    item.Marked = false;
                    if (wasMarked)
                    {
                        count++;
                        PaintLine((int)line);
                    }
                    if (line == lastLine)
                    {
                        break;
                    }
                    line++;
                }
            }
            return count;

        } //Public Function UnMarkAllLines() As UInteger
        /// <summary>
        /// Mirror of UnMarkAllLines: sets every flag and returns how many lines were newly marked;
        /// with 3 of 10 lines already marked it returns 7.
        /// </summary>
        public uint MarkAllLines()
        {
            uint line;
            uint count = 0;
            GSysDscData item;
            uint lastLine = Lines;
            line = 1;
            if (1 <= lastLine)
            {
                for (; ; )
                {
                    item = DataItemAtn(line);
                    bool wasUnmarked = (!item.Marked);
                    item.Marked = true;
                    if ((byte)(((wasUnmarked)) ? 1 : 0)!= 0)
                    {
                        count++;
                        PaintLine((int)line);
                    }
                    if (line == lastLine)
                    {
                        break;
                    }
                    line++;
                }
            }
            return count;

        } //Public Function MarkAllLines() As UInteger
        /// <summary>
        /// An out-of-range n is ignored. The line is repainted only when its flag actually changed
        /// and paint is true, so a caller marking many lines can pass false and repaint once
        /// afterwards.
        /// </summary>
        public void MarkLine(int n, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool paint)
        {

            if (LineIsInRange(n))
            {
                GSysDscData item = DataItemAtn((uint)n);
                bool wasUnmarked = (!item.Marked);
                item.Marked = true;
                if ((byte)(((wasUnmarked)) ? 1 : 0)!= 0 && paint)
                {
                    PaintLine(n);
                }
            }

        } //Public Sub MarkLine(ByVal n As Integer, ByVal paint As Boolean)
        /// <summary>
        /// Same rules as MarkLine, but clears the flag.
        /// </summary>
        public void UnMarkLine(int n, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool paint)
        {

            if (LineIsInRange(n))
            {
                GSysDscData item = DataItemAtn((uint)n);
                bool wasMarked = item.Marked;
                item.Marked = false;
                if (wasMarked && paint)
                {
                    PaintLine(n);
                }
            }

        } //Public Sub UnMarkLine(ByVal n As Integer, ByVal paint As Boolean)
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool NextCharPos()
        {

            return ChangeCharPos(1);

        } //Public Function NextCharPos() As Boolean
        /// <summary>
        /// lf true moves one character left (delta -1), and false moves one character right (+1).
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool NextCharPos([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool lf)
        {

            int step = -1;
            if (!lf)
            {
                step = -step;
            }
            int delta = step;
            return ChangeCharPos(delta);

        } //Public Function NextCharPos(ByVal lf As Boolean) As Boolean
        /// <summary>
        /// fi true puts the caret at column 0, and false puts it at ActiveLineLen.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool FiLaCharPos([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool fi)
        {

            uint cpo;
            if (fi)
            {
                cpo = 0;
            }
            else
            {
                cpo = ActiveLineLen;
            }
            return ChangeCharPosAbs((int)cpo);

        } //Public Function FiLaCharPos(ByVal fi As Boolean) As Boolean
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool PrevCharPos()
        {

            return ChangeCharPos(-1);

        } //Public Function PrevCharPos() As Boolean
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool ThisCharPos()
        {

            return ChangeCharPos(0);

        } //Public Function ThisCharPos() As Boolean
        /// <summary>
        /// Relative move; the target may fall outside the line, and ChangeCharPosAbs decides
        /// whether it wraps to another line.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool ChangeCharPos(int delta)
        {

            int newPos = ActiveCharPos + delta;
            return ChangeCharPosAbs(newPos);

        } //Public Function ChangeCharPos(ByVal delta As Integer) As Boolean
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool ChangeCharPosAbs(int cpo)
        {
            // Clearing the flag makes a horizontal move drop any remembered column, so the next
            // vertical move starts from the real caret column.
            _Shorter = false;
            if (cpo < 0)
            {
                if (ActiveLine > 1)
                {
                    // toend true makes ChangeLineAbs place the caret at the end of the previous
                    // line.
                    ChangeLine(-1, true);
                }
                else
                {
                    ActiveCharPos = 0;
                    VerifyCharPosBounds();
                }
            }
            else if (cpo> (int)ActiveLineLen)
            {
                // The column is reset before the line change, so VerifyCharPosBounds sees column 0
                // on the next line. From the last line this move sets ActiveLine to 0, because
                // ChangeLine targets Lines + 1.
                ActiveCharPos = 0;
                ChangeLine(1, false);
            }
            else
            {
                ActiveCharPos = cpo;
            }
            // Runs on every path, so the displayed caret follows the new position.
            UpdCursorPos();
            return false;

        } //Public Function ChangeCharPosAbs(ByVal cpo As Integer) As Boolean
        /// <summary>
        /// This page has no cells to save or load, and LoadActiveCell always reports 0.
        /// </summary>
        public override void SaveActiveCell()
        {

        } //Public Overrides Sub SaveActiveCell()
        public override uint LoadActiveCell(int i)
        {

            return 0;

        } //Public Overrides Function LoadActiveCell(ByVal i As Integer) As UInteger
        /// <summary>
        /// Writes the field directly instead of using the ActiveLine setter, so no line is
        /// repainted and ActiveLineChanged is not called.
        /// </summary>
        public void SetActiveLineUdf()
        {

            _ActiveLine = 0;
            SetActiveCellUdf();

        } //Public Sub SetActiveLineUdf()
        /// <summary>
        /// Picks the mouse cursor from the area under the pointer before the base handler runs.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs ea)
        {
            GSysEditPage.Area area = GetArea(ea);
            switch (area)
            {
                case GSysEditPage.Area.ArBreak:
                    Cursor = Cursors.Default;
                    break;
                case GSysEditPage.Area.ArSelect:
                    Cursor = _SelectCursor;
                    break;
                default:
                    Cursor = Cursors.IBeam;
                    break;
            }
            base.OnMouseMove(ea);

        } //Protected Overrides Sub OnMouseMove(ByVal ea As System.Windows.Forms.MouseEventArgs)
        /// <summary>
        /// Only a left press on a non-empty page moves the caret. CsrLine maps Y to a line,
        /// CsrCharPos maps X to a column, and HandleGoTo does the move; the base handler runs in
        /// every case.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs ea)
        {

            if (ea.Button == MouseButtons.Left && Lines > 0)
            {
                int line = CsrLine(ea.Y);
                uint col = (uint)CsrCharPos(ea.X);
                HandleGoTo(line, (int)col);
            }
            base.OnMouseDown(ea);

        } //Protected Overrides Sub OnMouseDown(ByVal ea As System.Windows.Forms.MouseEventArgs)
        /// <summary>
        /// Linear search for the first line whose item has DBA equal to adr. It returns that
        /// 1-based line number, or 0 when nothing matches or there are no lines. An adr of 1
        /// returns 0 without searching.
        /// </summary>
        protected uint FindDBALineInBuf(uint adr)
        {
            uint line = 0;
            if (adr != 1)
            {
                uint lastLine = Lines;
                if (lastLine > 0)
                {
                    for (; ; )
                    {
                        line++;
                        bool found;
                        GSysDscData item = DataItemAtn(line);
                        found = (byte)(((adr == item.DBA)) ? 1 : 0)!= 0;
                        if (found)
                        {
                            break;
                        }
                        if (line != lastLine)
                        {
                            continue;
                        }
                        line = 0;
                        break;
                    }
                }
            }
            return line;

        } //Protected Function FindDBALineInBuf(ByVal adr As UInteger) As UInteger
        /// <summary>
        /// Same search, but matching by reference identity with obj; a null obj returns 0.
        /// </summary>
        protected uint FindObjLineInBuf(GSysDscData obj)
        {
            uint line = 0;
            if ((byte)((!((obj == null))) ? 1 : 0)!= 0)
            {
                uint lastLine = Lines;
                if (lastLine > 0)
                {
                    for (; ; )
                    {
                        line++;
                        bool found = (byte)(((((object)DataItemAtn(line)) == ((object)obj))) ? 1 : 0)!= 0;
                        if (found)
                        {
                            break;
                        }
                        if (line != lastLine)
                        {
                            continue;
                        }
                        line = 0;
                        break;
                    }
                }
            }
            return line;

        } //Protected Function FindObjLineInBuf(ByVal obj As GSysDscData) As UInteger
        /// <summary>
        /// Empties the line list and resets MaxLineLen, which CharColumns reports, so the width no
        /// longer reflects the removed lines.
        /// </summary>
        protected void DeleteStatements()
        {

            _Statements.DeleteAllObjects();
            ResetMaxLineLen();

        } //Protected Sub DeleteStatements()
        /// <summary>
        /// Clears both buffers as well as the lines.
        /// </summary>
        protected void DeleteAll()
        {

            _CutPasteBuffer.DeleteAllObjects();
            _DeleteBuffer.DeleteAllObjects();
            DeleteStatements();

        } //Protected Sub DeleteAll()
        /// <summary>
        /// Changes line only when line differs from the active one, then clamps col to the active
        /// line's length; col 30 on a 12-character line gives 12. The result is also stored in
        /// _LastDownCharPos, and the active line is repainted.
        /// </summary>
        protected void HandleGoTo(int line, int col)
        {

            if ((int)ActiveLine != line)
            {
                ChangeLineAbs(line, false);
            }
            int newPos;
            int lineLen = (int)ActiveLineLen;
            if (col < lineLen)
            {
                newPos = col;
            }
            else
            {
                newPos = lineLen;
            }
            ActiveCharPos = newPos;
            _LastDownCharPos = ActiveCharPos;
            PaintActiveLine();

        } //Protected Sub HandleGoTo(ByVal line As Integer, ByVal col As Integer)

        /// <summary>
        /// Appends a line item, which becomes line number Lines.
        /// </summary>
        protected void ApnData(GSysDscData d)
        {

            _Statements.Add(d);

        } //Protected Sub ApnData(ByVal d As GSysDscData)
        /// <summary>
        /// at is passed to the list unchanged, whereas ValidObjAtn maps line numbers to index n-1.
        /// </summary>
        protected void InsData(int at, object d)
        {

            _Statements.Insert(at, d);

        } //Protected Sub InsData(ByVal at As Integer, ByVal d As Object)
        protected void RmvData(GSysDscData d)
        {

            _Statements.Remove(d);

        } //Protected Sub RmvData(ByVal d As GSysDscData)
        /// <summary>
        /// True for 1-based line numbers from 1 to Lines; 0, negative numbers and any n on an empty
        /// page are rejected.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected bool Validn(int n)
        {
            int valid;
            int lineCount = (int)Lines;
            if (n > 0 && lineCount > 0 && n <= lineCount)
            {
                valid = 1;
            }
            else
            {
                valid = 0;
            }
            return (byte)valid != 0;

        } //Protected Function Validn(ByVal n As Integer) As Boolean
        /// <summary>
        /// Converts the 1-based line number n to list index n-1, returning null instead of indexing
        /// out of range.
        /// </summary>
        protected object ValidObjAtn(int n)
        {

            if (!Validn(n))
            {
                return null;
            }
            return _Statements[n - 1];

        } //Protected Function ValidObjAtn(ByVal n As Integer) As Object
        /// <summary>
        /// Returns null when n is out of range or the entry is not a GSysDscData. A uint above
        /// int.MaxValue turns negative in the cast, so Validn rejects it.
        /// </summary>
        protected GSysDscData DataItemAtn(uint n)
        {

            return ValidObjAtn((int)n) as GSysDscData;

        } //Protected Function DataItemAtn(ByVal n As UInteger) As GSysDscData

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool ChangeLine(int delta, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool toend)
        {

            int line;
            int lineCount = (int)Lines;
            line = (int)ActiveLine;
            if (line == 0)
            {
                int x;
                if (delta < 0)
                {
                    x = lineCount;
                }
                else
                {
                    x = lineCount + 1;
                }
                line = x;
            }
            else
            {
                line = line + delta;
            }
            return ChangeLineAbs(line, toend);

        } //Private Function ChangeLine(ByVal delta As Integer, ByVal toend As Boolean) As Boolean
        /// <summary>
        /// A target above Lines sets the active line to 0; any other target goes through
        /// MakeLineInRange first. The setter repaints both lines, then the page scrolls if needed
        /// and the caret column is fitted to the new line. Finally either the whole page is redrawn
        /// or only the line markers of the old and new line. Returns whether the page scrolled.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool ChangeLineAbs(int line, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool toend)
        {
            bool scrolled;
            int line_LAST;
            int lineCount = (int)Lines;
            line_LAST = (int)ActiveLine;
            if (line > lineCount)
            {
                ActiveLine = 0;
            }
            else
            {
                ActiveLine = (uint)MakeLineInRange(line);
            }
            scrolled = ScrollLineInVArea();
            if (toend)
            {
                // When this value exceeds the line length, VerifyCharPosBounds clamps it to
                // ActiveLineLen and stores it in _PrevStmCharPos. Later vertical moves then keep
                // the caret at each line's end until a line is longer than this value.
                ActiveCharPos = 268427264;
            }
            // Runs before painting, so the repaint shows the fitted column.
            VerifyCharPosBounds();
            if (scrolled)
            {
                PaintAll();
            }
            else
            {
                PaintLineMarker(line_LAST, (int)ActiveLine);
            }
            return scrolled;

        } //Private Function ChangeLineAbs(ByVal line As Integer, ByVal toend As Boolean) As Boolean
        /// <summary>
        /// Fits ActiveCharPos to the active line, using length 0 when ActiveLineOk is false and
        /// turning negative positions into 0, and tracks a wanted column. Going from column 10 to a
        /// 4-character line stores 10 and gives 4. Moving on to a 12-character line restores 10 and
        /// clears _Shorter, while a 6-character line gives 6 and keeps _Shorter set.
        /// </summary>
        private void VerifyCharPosBounds()
        {
            uint newPos = 0;
            uint lineLen;
            if (ActiveCharPos >= 0)
            {
                newPos = (uint)ActiveCharPos;
                if (ActiveLineOk)
                {
                    lineLen = ActiveLineLen;
                }
                else
                {
                    lineLen = 0;
                }
                if (ActiveCharPos > (int)lineLen)
                {
                    // Only the first clamp stores the column, so passing through several short
                    // lines keeps the original wanted column.
                    if (!_Shorter)
                    {
                        _Shorter = true;
                        _PrevStmCharPos = ActiveCharPos;
                    }
                    newPos = lineLen;
                }
                else if (_Shorter)
                {
                    byte stillShorter;
                    int line_LAST = _PrevStmCharPos;
                    stillShorter = (byte)((line_LAST > (int)lineLen) ? 1 : 0);
                    _Shorter = (stillShorter != 0);
                    uint x;
                    if (stillShorter != 0)
                    {
                        x = lineLen;
                    }
                    else
                    {
                        x = (uint)line_LAST;
                    }
                    newPos = x;
                }
            }
            ActiveCharPos = (int)newPos;

        } //Private Sub VerifyCharPosBounds()

        /// <summary>
        /// Creates the three lists and starts with no active line and no pending visibility
        /// request.
        /// </summary>
        private void InitInst()
        {

            _Statements = new GArrayList();
            _CutPasteBuffer = new GArrayList();
            _DeleteBuffer = new GArrayList();
            _MakeActiveLineVisible = false;
            _PrevStmCharPos = 0;
            _ActiveLine = 0;

        } //Private Sub InitInst()
        /// <summary>
        /// CleanUp runs inside try, so base.Dispose(true) still runs if it throws; when a is false,
        /// CleanUp is skipped and the call is only forwarded.
        /// </summary>
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool a)
        {
            if (a)
            {
                try
                {
                    CleanUp();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }

        } //Protected Overrides Sub Dispose

    } //Public MustInherit Class GSysLSEPage

} //Namespace GSys
