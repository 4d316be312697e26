/*
 * Shows table objects held in a GSysDataBuffer as rows, 1-based, with one cell per visible header
 * column. A cell's text is the row object's ToString for that column's descriptor. Marking rows
 * decides what the page offers for dragging: the indexer and ItemsToDrop count marked rows and
 * fall back to the active object. The edited cell text lives in _ActiveCellText: LoadActiveCell
 * fills it from the active row and SaveActiveCell writes it back. The object dialog page is
 * static, so one instance serves every table page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DBs;
using GSys;

namespace Apl
{
    /// <summary>
    /// Table page of the program: one row per table object (GQTblObj) of TblObjects, one cell per visible
    /// column of the table header, whose column descriptors say which field of the object a cell shows.
    /// The evaluation, NPt and measuring pages derive from it.
    /// </summary>
    public partial class GQTablePage : GSysTablePage
    {
        /// <summary>
        /// Copied into the data buffer only when TblObjects is set, so a later change is not seen
        /// by the buffer until TblObjects is assigned again.
        /// </summary>
        protected Type _TypeOfItems;

        protected GSysDataBuffer _TblObjects;

        /// <summary>
        /// UpdActiveLine reads FrsDBA from this buffer to choose the active row.
        /// </summary>
        protected GKQRAB _RAB;

        /// <summary>
        /// Dialog page showing the active row's object; shared by all table pages.
        /// </summary>
        protected static GQTableObjDialogPage _TableObjDialogPage;

        /// <summary>
        /// Holds the active cell's text between LoadActiveCell and SaveActiveCell; it is never
        /// null, since CellText returns "" instead of null.
        /// </summary>
        private string _ActiveCellText;

        public GQTablePage(GXmlElement xml)
        {
            // Must be set before AddDataBuffer, because the TblObjects setter copies it into the
            // new buffer.
            _TypeOfItems = typeof(GQTblObj);
            _RAB = new GKQRAB();
            _ActiveCellText = "";
            SizeF csz = _CharBox;
            // The header is 1.5 character boxes high; a box 12 high gives a header 18 high.
            _TblHeader = new GQTableHeader(UseFont(), csz.Height * 1.5f, csz);
            AddDataBuffer();
            if (xml != null)
                _TblHeader.StateFromXmlDoc(xml);
        }

        public override Type TypeOfItems { get { return _TypeOfItems; } }

        public GSysDataBuffer TblObjects
        {
            get { return _TblObjects; }
            // Dereferences value, so assigning null throws.
            set { _TblObjects = value; _TblObjects.TypeOfItems = _TypeOfItems; }
        }

        public override uint Lines { get { return _TblObjects.Count; } }

        /// <summary>
        /// ActiveLine 0 means no active row.
        /// </summary>
        public override bool ActiveLineOk { get { return ActiveLine != 0 && ActiveLine <= Lines; } }

        public override bool ActiveObjOk { get { return ActiveObj != null; } }

        /// <summary>
        /// The "as" cast gives null for a row object that is not a GQTblObj.
        /// </summary>
        public GQTblObj ActiveObj { get { return ActiveLineOk ? ValidObjAtn((int)ActiveLine) as GQTblObj : null; } }

        /// <summary>Object of row n (1-based), or null.</summary>
        public object ValidObjAtn(int n) { return _TblObjects.get_DataItemAtn((uint)n); }

        public bool MarkedItemsFound
        {
            get
            {
                // Each row is cast to GSysDscData; a row of another type throws
                // InvalidCastException.
                for (uint n = 1; n <= Lines; n++)
                    if (((GSysDscData)ValidObjAtn((int)n)).Marked) return true;
                return false;
            }
        }

        public override uint ActiveLineLen { get { return (uint)CharColumns; } }

        public override bool IsDragDropDestination { get { return false; } }

        public override int ItemsToDrop
        {
            get
            {
                int c = 0;
                for (uint n = 1; n <= Lines; n++)
                    if (((GSysDscData)ValidObjAtn((int)n)).Marked) c++;
                // With 3 rows marked this gives 3; with none marked it gives 1 if there is an
                // active object, else 0, matching the indexer's fallback.
                return c == 0 && ActiveObjOk ? 1 : c;
            }
        }

        public override object FirstItemToDrop { get { return this[1]; } }

        /// <summary>The i-th marked object, or the active one when none is marked.</summary>
        public override object this[uint i]
        {
            get
            {
                uint m = 0;
                for (uint n = 1; n <= Lines; n++)
                {
                    GSysDscData d = (GSysDscData)ValidObjAtn((int)n);
                    if (d.Marked && ++m == i) return d;
                }
                // With rows 2 and 5 marked, this[2] returns row 5. With none marked, this[1]
                // returns ActiveObj. this[0] always gives null, because m is already 1 at its
                // first comparison.
                return m == 0 && i == 1 ? ActiveObj : null;
            }
        }

        // Data buffer and result-address buffer.

        public virtual void AddDataBuffer()
        {
            TblObjects = new GSysDataBuffer();
        }

        /// <summary>Drops the kernel's result-address buffer and starts an empty one.</summary>
        public void NewRAB()
        {
            _RAB.NewRAB();
        }

        /// <summary>Inserts obj as row at (from 1; past the end it is appended).</summary>
        public void InsTblObj(int at, GQTblObj obj, bool paint)
        {
            // Turns the 1-based position into the buffer's 0-based index and clamps it. With 4
            // rows, at=0 inserts first and at=9 appends at index 4.
            int i = Math.Max(0, Math.Min(at - 1, (int)Lines));
            _TblObjects.InsertItem(i, obj);
            CollectionChanged();
            if (paint)
                PaintAll();
        }

        /// <summary>A new, empty table object of type t (not yet in the table).</summary>
        public GQTblObj CreateNewObj(Type t)
        {
            // Needs a public parameterless constructor; a type that is not a GQTblObj yields null.
            return Activator.CreateInstance(t) as GQTblObj;
        }

        /// <summary>
        /// Removes the marked rows (all rows with all = true) and reports the change.
        /// </summary>
        public void DeleteMarkedLines(bool all)
        {
            bool any = false;
            // Walks from the last row down, so removing a row does not shift the rows still to be
            // checked. With no rows, n starts at 0 and the loop does not run.
            for (uint n = Lines; n >= 1; n--)
            {
                GSysDscData d = (GSysDscData)ValidObjAtn((int)n);
                if (all || d.Marked)
                {
                    _TblObjects.RemoveAtn(n);
                    any = true;
                }
            }
            if (any)
            {
                // The active row may have been removed, so the active line is cleared.
                SetActiveLineUdf();
                CollectionChanged();
                PaintAll();
            }
        }

        /// <summary>Makes the row holding DB address dba the active one.</summary>
        public void UpdActiveLineFromDBA(uint dba)
        {
            // The first row with a matching DBA wins; with no match, ActiveLine stays unchanged.
            for (uint n = 1; n <= Lines; n++)
            {
                if (((GSysDscData)ValidObjAtn((int)n)).DBA == dba)
                {
                    ActiveLine = n;
                    return;
                }
            }
        }

        public virtual void UpdActiveLine()
        {
            UpdActiveLineFromDBA(_RAB.FrsDBA);
        }

        public void CreateTableObjDialogPage()
        {
            // Created once; it waits until the page exists before hiding it, and stays hidden
            // until shown elsewhere.
            if (_TableObjDialogPage == null)
            {
                _TableObjDialogPage = new GQTableObjDialogPage();
                Module1.GetMainWnd().AddToContainer("TableObjDialog", _TableObjDialogPage, ContainerIndex.DialogWIdx);
                _TableObjDialogPage.WaitForCreated();
                _TableObjDialogPage.HidePage();
            }
        }

        // Events of the table: the derived pages react.

        public override void CollectionChanged() { }
        /// <summary>
        /// Tells the shared dialog page that the object it shows is now a different one.
        /// </summary>
        public override void ActiveLineChanged() { if (_TableObjDialogPage != null) _TableObjDialogPage.InvalidateActiveObj(); }
        public override void ObjectsChanged() { }
        /// <summary>
        /// Clearing the active line is the only exit step; BeforeDeletePage runs it too.
        /// </summary>
        public override void PrepareToExitPage() { SetActiveLineUdf(); }
        public virtual void SelectionChanged() { }
        public virtual void Leaving() { }

        // Cells.

        public override int GetCellDsc(int i) { return i >= 1 && i <= _TblHeader.VisiColumns ? _TblHeader.GetVisiColumnDsc((uint)i) : 0; }

        public string CellText(int line, int dsc)
        {
            // Rows outside 1..Lines and rows of other types give an empty cell.
            GSysDscData d = ValidObjAtn(line) as GSysDscData;
            if (d == null) return "";
            GSysString s = d.ToString(dsc);
            return s != null && s.Value != null ? s.Value : "";
        }

        public override uint CellLen(int line, int dsc) { return (uint)CellText(line, dsc).Length; }

        public override uint CellTrimLen(int line, int dsc) { return (uint)CellText(line, dsc).TrimEnd().Length; }

        /// <summary>
        /// True when the cursor lies past the trimmed text. For "ab  ", the trimmed length is 2, so
        /// position 3 returns true.
        /// </summary>
        public override bool AdjActiveCellCharPos() { return ActiveCellCharPos > (int)ActiveCellTrimLen; }

        public override uint MoveCharPosInCell(uint chapos, bool curt) { return _TblHeader.MoveCharPosInColumn(chapos, curt); }

        public override bool CanUpdCursorPos() { return ActiveLineOk; }

        public override void CharPosChanged(int cpo) { }

        public override void ResetSelecting() { }

        public override uint LoadActiveCell(int dsc)
        {
            // Without a valid active line, the cell starts empty and its length is 0.
            _ActiveCellText = ActiveLineOk ? CellText((int)ActiveLine, dsc) : "";
            return (uint)_ActiveCellText.Length;
        }

        /// <summary>Writes the edited text of the active cell back into the active object.</summary>
        public override void SaveActiveCell()
        {
            GQTblObj o = ActiveObj;
            // Edits on a read-only object are dropped; the text remains only in _ActiveCellText.
            if (o != null && !o.IsReadOnly)
                o.StringToAnyFld(ActiveCellDsc, null, _ActiveCellText);
        }

        public void SaveActiveCell(string text)
        {
            // Stores the text first, because the parameterless overload writes _ActiveCellText.
            _ActiveCellText = text;
            SaveActiveCell();
        }

        // Moving.

        public override void GoToNextLine(KeyEventArgs ea, int dlt) { GoToNextLine(dlt); }
        public override void GoToNextLine(int dlt) { ChangeActiveLine(dlt); }
        /// <summary>
        /// First gives row 1, or 0 on an empty table; last gives Lines, which is also 0 when empty.
        /// </summary>
        public override void GoToFiLaLine(KeyEventArgs ea, bool fi) { ActiveLine = fi ? (Lines > 0 ? 1u : 0u) : Lines; }
        public override void GoToNextColumn(bool left) { ChangeCell(left ? -1 : 1); }
        public override void GoToFiLaColumn(bool fi) { FiLaCell(fi); }

        public override int GetValidDragDropDst(DragEventArgs ea, IDragDropSource dds) { return 0; }

        // Painting.

        public override void PaintAll() { Invalidate(); }

        public override void PaintActiveLine() { PaintLine((int)ActiveLine); }

        /// <summary>Draws the type mark of row line into the marker area.</summary>
        public void DrawTypeMarkAt(Graphics gc, int line, float y)
        {
            GSysDscData d = ValidObjAtn(line) as GSysDscData;
            // Only marked rows get the marker area filled, 2 pixels short of the edit area.
            if (d != null && d.Marked)
                gc.FillRectangle(MarkAreaBrush, 0, y, EditAreaLeft - 2, LineHeight);
        }

        protected override void OnPaint(PaintEventArgs ea)
        {
            base.OnPaint(ea);
            Graphics gc = ea.Graphics;
            _TblHeader.Paint(gc);
            Font f = UseFont();
            // Bounded by Lines as well as by the visible range, so the painter never asks for rows
            // past the end.
            for (int l = FirstVisibleLine; l <= LastVisibleLine && l <= Lines; l++)
            {
                // Skips a first visible line of 0, which would not name a row.
                if (l < 1) continue;
                float y = LineTop(l);
                DrawTypeMarkAt(gc, l, y);
                if (l == ActiveLine)
                    gc.FillRectangle(Brushes.LightYellow, EditAreaLeft, y, Width, LineHeight);
                for (uint c = 1; c <= _TblHeader.VisiColumns; c++)
                    gc.DrawString(CellText(l, GetCellDsc((int)c)), f, Brushes.Black, EditAreaLeft + _TblHeader.get_BoxX(c) - _TblHeader.get_BoxX(1), y);
            }
        }

        public override void BeforeDeletePage()
        {
            // Clears the active line before the base class tears the page down.
            PrepareToExitPage();
            base.BeforeDeletePage();
        }
    }
}
