/*
 * Provides a table edit page whose rows are navigated through a 1-based ActiveLine, where 0 means
 * none, and whose columns are cells numbered 1 to LastCell, with geometry read from _TblHeader.
 * Row moves go through ChangeLine and ChangeLineAbs, which assign ActiveLine. Its setter saves the
 * active cell, runs ObjectsChanged and reloads the cell on the old row before switching, then
 * loads the same cell index on the new row and repaints. Character moves in ChangeCharPosAbs spill
 * into the neighbouring cell, and cell moves in ChangeCellAbs spill into the neighbouring row and
 * reset the in-cell position to 0.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GSys
{
    public abstract class GSysTablePage : GSysEditTablePage
    {
        /// <summary>
        /// Active row, 1-based; 0 means no row is active.
        /// </summary>
        private uint _ActiveLine;
        /// <summary>
        /// Backing flag for MB1Enabled; InitInst sets it to true.
        /// </summary>
        private bool _MB1Enabled;
        /// <summary>
        /// Value returned by ActiveLineAtExit; this class only reads it.
        /// </summary>
        protected uint _ActiveLineAtExit;

        public abstract void CollectionChanged();
        /// <summary>
        /// Raised by the ActiveLine setter after both rows are repainted.
        /// </summary>
        public abstract void ActiveLineChanged();
        /// <summary>
        /// Raised while leaving a valid row, between SaveActiveCell and LoadActiveCell.
        /// </summary>
        public abstract void ObjectsChanged();
        public abstract void PrepareToExitPage();
        /// <summary>
        /// Called by ChangeLineAbs after every row change and before scrolling.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public abstract bool AdjActiveCellCharPos();
        /// <summary>
        /// If InitInst throws, base.Dispose(true) runs and the exception still propagates.
        /// </summary>
        public GSysTablePage()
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

        public override int EditAreaLeft
        {
            get
            {
                return 25;
            }


        } //Property EditAreaLeft
        /// <summary>
        /// Header height, converted to an int by Module1.RoundToInt.
        /// </summary>
        public override int EditAreaTop
        {
            get
            {
                return Module1.RoundToInt(_TblHeader.Height);
            }


        } //Property EditAreaTop
        public virtual uint ActiveLineAtExit
        {
            get
            {
                return _ActiveLineAtExit;
            }


        } //Property ActiveLineAtExit
        public override int CharColumns
        {
            get
            {
                return (int)_TblHeader.MaxCharPos;
            }


        } //Property CharColumns
        /// <summary>
        /// Highest cell number ChangeCellAbs accepts without moving to the next row.
        /// </summary>
        public virtual int LastCell
        {
            get
            {
                return (int)_TblHeader.VisiColumns;
            }
        } //Property LastCell
        public override bool IsDragDropSource
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get
            {
                return true;
            }


        } //Property IsDragDropSource

        public override uint ActiveLine
        {
            get
            {
                return _ActiveLine;
            }
            // Ignores unchanged values and values above Lines. Before switching, a valid old row
            // gets SaveActiveCell, ObjectsChanged, LoadActiveCell and a repaint, in that order.
            // The cell index is read before any of these calls, and the same index is then loaded
            // on the new row unless the new row is 0.
            set
            {
                if (value != _ActiveLine && value <= Lines)
                {
                    uint oldLine = _ActiveLine;
                    int cell = ActiveCellDsc;
                    bool oldLineInRange = oldLine <= Lines;
                    if (oldLine != 0 && oldLineInRange)
                    {
                        SaveActiveCell();
                        ObjectsChanged();
                        LoadActiveCell(cell);
                        PaintActiveLine();
                    }
                    // value <= Lines is always true here, because the setter only proceeds for
                    // values that do not exceed Lines.
                    if (value <= Lines)
                    {
                        _ActiveLine = value;
                    }
                    else
                    {
                        _ActiveLine = 0;
                    }
                    if (value != 0)
                    {
                        LoadActiveCell(cell);
                    }
                    // A previous value of 0 is repainted as the last row.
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
        /// <summary>
        /// Reads true while the flag is set or while GSysSWFControl.CtrlDown is true, so the Ctrl
        /// state overrides a false setting; the setter changes only the flag.
        /// </summary>
        public bool MB1Enabled
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get
            {
                return (byte)(((_MB1Enabled || GSysSWFControl.CtrlDown)) ? 1 : 0)!= 0;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    set
            {
                _MB1Enabled = value;
            }
        } //Property MB1Enabled
        /// <summary>
        /// NextLine, PrevLine, ThisLine and GoToLine return true when the move scrolled the page.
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
        /// <summary>
        /// fi true targets row 1, and false targets the last row.
        /// </summary>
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

            return ChangeLine(0, false);

        } //Public Function ThisLine() As Boolean
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool GoToLine(int l)
        {

            return ChangeLineAbs(l, false);

        } //Public Function GoToLine(ByVal l As Integer) As Boolean

        public override void ChangeActiveLine(int d)
        {

            ChangeLine(d, false);

        } //Public Overrides Sub ChangeActiveLine(ByVal d As Integer)
        /// <summary>
        /// The character and cell helpers return nothing; ChangeCharPosAbs and ChangeCellAbs decide
        /// any spill into another cell or row.
        /// </summary>
        public void NextCharPos()
        {

            ChangeCharPos(1);

        } //Public Sub NextCharPos()
        /// <summary>
        /// lf true moves one character left, and false moves one character right.
        /// </summary>
        public void NextCharPos([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool lf)
        {

            int step = -1;
            if (!lf)
            {
                step = -step;
            }
            int delta = step;
            ChangeCharPos(delta);

        } //Public Sub NextCharPos(ByVal lf As Boolean)
        public void FiLaCharPos([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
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
            ChangeCharPosAbs((int)cpo);

        } //Public Sub FiLaCharPos(ByVal fi As Boolean)
        public void PrevCharPos()
        {

            ChangeCharPos(-1);

        } //Public Sub PrevCharPos()
        public void ThisCharPos()
        {

            ChangeCharPos(0);

        } //Public Sub ThisCharPos()
        public void NextCell()
        {

            ChangeCell(1);

        } //Public Sub NextCell()
        /// <summary>
        /// lf true moves one cell left, and false moves one cell right.
        /// </summary>
        public void NextCell([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool lf)
        {

            int step = -1;
            if (!lf)
            {
                step = -step;
            }
            int dlt = step;
            ChangeCell(dlt);

        } //Public Sub NextCell(ByVal lf As Boolean)
        /// <summary>
        /// fi true passes 0, which ChangeCellAbs raises to cell 1.
        /// </summary>
        public void FiLaCell([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool fi)
        {

            uint cpo;
            if (fi)
            {
                cpo = 0;
            }
            else
            {
                cpo = (uint)LastCell;
            }
            // LastCell is passed as the cell number, so the cursor stays on the active row.
            ChangeCellAbs((int)cpo);

        } //Public Sub FiLaCell(ByVal fi As Boolean)
        public void PrevCell()
        {

            ChangeCell(-1);

        } //Public Sub PrevCell()
        public void ThisCell()
        {

            ChangeCell(0);

        } //Public Sub ThisCell()
        public void ChangeCharPos(int delta)
        {

            int cpo = ActiveCharPos + delta;
            ChangeCharPosAbs(cpo);

        } //Public Sub ChangeCharPos(ByVal delta As Integer)
        public void ChangeCell(int delta)
        {

            int d = (int)ActiveCell + delta;
            ChangeCellAbs(d);

        } //Public Sub ChangeCell(ByVal delta As Integer)
        /// <summary>
        /// Does nothing unless ActiveLineOk. Column 0 jumps to cell 1. Any other column is taken
        /// relative to the active cell. Before the cell, the caret moves to the previous cell and
        /// then the column is set. Past the limit, it moves to the next cell at in-cell position 0.
        /// Inside the cell, only the column is set.
        /// </summary>
        public void ChangeCharPosAbs(int cpo)
        {

            int cellLen;
            int maxRelPos;
            int relPos;
            if (ActiveLineOk)
            {
                if (cpo == 0)
                {
                    ChangeCellAbs(0);
                }
                else
                {
                    relPos = CharPosRelToCell(cpo, (int)ActiveCell);
                    if (relPos < 0)
                    {
                        PrevCell();
                        ActiveCharPos = cpo;
                        UpdCursorPos();
                    }
                    else
                    {
                        // The limit is the smaller of the cell's content length and the indexer
                        // value for the cell minus one. For example, content 3 and indexer 10 give
                        // a limit of 3, so relPos 4 moves on to the next cell.
                        maxRelPos = this[(int)ActiveCell] - 1;
                        cellLen = (int)ActiveCellLen;
                        int x;
                        if (cellLen < maxRelPos)
                        {
                            x = cellLen;
                        }
                        else
                        {
                            x = maxRelPos;
                        }
                        maxRelPos = x;
                        if (relPos > maxRelPos)
                        {
                            NextCell();
                        }
                        else
                        {
                            ActiveCharPos = cpo;
                            UpdCursorPos();
                        }
                    }
                }
            }

        } //Public Sub ChangeCharPosAbs(ByVal cpo As Integer)
        /// <summary>
        /// A negative cell moves to the previous row unless on row 1, and a cell above LastCell
        /// moves to the next row unless on the last row; both cases land on cell 1. Other values
        /// are raised to at least 1, so 0 becomes cell 1. With LastCell 4, NextCell on cell 4 gives
        /// 5 and moves to cell 1 of the next row.
        /// </summary>
        public void ChangeCellAbs(int newcell)
        {
            int x;
            if (newcell < 0)
            {
                if (ActiveLine > 1)
                {
                    ChangeLine(-1, true);
                }
                ActiveCell = 1;
            }
            else if (newcell > LastCell)
            {
                if (ActiveLine < Lines)
                {
                    ChangeLine(1, false);
                }
                ActiveCell = 1;
            }
            else
            {
                if (newcell > 1)
                {
                    x = newcell;
                }
                else
                {
                    x = 1;
                }
                ActiveCell = (uint)x;
            }
            // Every cell change resets the in-cell position and scrolls horizontally to the cell
            // before updating the caret.
            ActiveCellCharPos = 0;
            MakeCellVisible((int)ActiveCell);
            UpdCursorPos();

        } //Public Sub ChangeCellAbs(ByVal newcell As Integer)
        public override void SaveObjectInDB()
        {

        } //Public Overrides Sub SaveObjectInDB()
        /// <summary>
        /// Bypasses the ActiveLine setter, so there is no cell save or load, no repaint and no
        /// ActiveLineChanged.
        /// </summary>
        public void SetActiveLineUdf()
        {

            _ActiveLine = 0;
            SetActiveCellUdf();

        } //Public Sub SetActiveLineUdf()
        protected void ShowContextMenu(Point p)
        {

            _TblHeader.ShowContextMenu(this, p);

        } //Protected Sub ShowContextMenu(ByVal p As Point)
        /// <summary>
        /// Maps pixel x to a column and a cell, selects that cell, then places the caret at the
        /// column relative to the cell, clamped to 0..ActiveCellTrimLen; relPos 7 with trim length
        /// 5 gives 5, and -2 gives 0. The clamp is applied after ChangeCellAbs because that call
        /// resets the in-cell position to 0.
        /// </summary>
        protected void ChangeActiveCell(int x)
        {
            int trimLen;
            int relPos;
            uint charPos = (uint)CsrCharPos(x);
            int cell = CharPosToCell((int)charPos);
            ChangeCellAbs(cell);
            relPos = CharPosRelToCell((int)charPos, cell);
            trimLen = (int)ActiveCellTrimLen;
            int limited;
            if (relPos < trimLen)
            {
                limited = relPos;
            }
            else
            {
                limited = trimLen;
            }
            int clamped;
            if (0 <= limited)
            {
                clamped = limited;
            }
            else
            {
                clamped = 0;
            }
            int cpo = clamped;
            ActiveCellCharPos = cpo;
            UpdCursorPos();

        } //Protected Sub ChangeActiveCell(ByVal x As Integer)
        /// <summary>
        /// Scrolls only when the page is hosted in a tab page, setting XScrollPos to CellRight of
        /// the cell.
        /// </summary>
        protected void MakeCellVisible(int cell)
        {

            if (HostTabPage != null)
            {
                HostTabPage.XScrollPos = CellRight(cell);
            }

        } //Protected Sub MakeCellVisible(ByVal cell As Integer)

        /// <summary>
        /// With no active row, a negative delta starts at the last row, and any other delta targets
        /// Lines + 1, which ChangeLineAbs turns into 0. Otherwise the target is the active row plus
        /// delta.
        /// </summary>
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
        /// A target above Lines sets the row to 0; any other target passes through MakeLineInRange.
        /// The setter saves and loads cells, and AdjActiveCellCharPos then adjusts the cell
        /// position. The page is then repainted fully after a scroll, or only the old and new row
        /// markers are redrawn. Returns whether the page scrolled.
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
            AdjActiveCellCharPos();
            scrolled = ScrollLineInVArea();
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
        private void InitInst()
        {

            _MB1Enabled = true;

        } //Private Sub InitInst()
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool a)
        {

            if (a)
            {
                base.Dispose(true);
            }
            else
            {
                base.Dispose(false);
            }

        } //Protected Overrides Sub Dispose

    } //Public MustInherit Class GSysTablePage

} //Namespace GSys
