/*
 * Keeps a table header's columns in two lists, visible and hidden, plus a float array of pixel x
 * bounds. Entry 0 of that array is the left edge, and entry n is the right edge of visible column
 * n. Hit-testing, painting and character-position helpers all read those bounds using 1-based
 * column numbers. ShowColumn and HideColumn move headers between the lists by their Dsc and then
 * call UpdColumnBounds, keeping the visible list ordered by Pos. Restoring from XML creates or
 * updates headers child by child, then calls UpdColumnBounds and clears the dirty flag. Dispose
 * empties both lists and disposes the context menu.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace GSys
{
    public partial class GSysTableHeader : IXmlFormatted, IDisposable
    {
        protected Boolean _GridLines;
        protected Font _HdrFont;
        protected float _Height;
        private StringFormat _SF;
        protected Boolean _Dirty;
        /// <summary>
        /// Pixel size of one character; dividing pixel widths by its Width turns them into
        /// character counts.
        /// </summary>
        private SizeF _CharBox;
        protected float _HdrWidth;
        /// <summary>
        /// ShowColumn keeps this list ordered by each header's Pos; the hidden list is kept in the
        /// order headers were added.
        /// </summary>
        private GArrayList _VisiColHeaders;
        private GArrayList _HidnColHeaders;
        /// <summary>
        /// Entry 0 is the left edge set by SetLeft, and entry n is the right edge of visible column
        /// n, so column n spans entries n-1 to n. InitInst gives it 256 slots.
        /// </summary>
        private float[] _ColumnBounds;
        protected Type _TypeOfItems;
        /// <summary>
        /// Stays null until set from outside; ShowContextMenu checks for null, and XML restore
        /// passes the ContextMenu element to it.
        /// </summary>
        public GSysContextMenu _ContextMenu;
        private enum IdProp
        {
            TableColHdr         =  1,
            ContextMenu         =  2,
            AllowColumnReorder  =  3,
            GridLines           =  4
        }
        private enum IdAttr
        {
            NoOp = 1
        }

        /// <summary>
        /// InitInst must run here because every other member expects the two lists, the bounds
        /// array and the string format to exist.
        /// </summary>
        public GSysTableHeader(Font hdrFont, float hdrhgt, SizeF charsz)
        {
            _HdrFont = hdrFont;
            _Height = hdrhgt;
            _CharBox = charsz;
            InitInst();
        }
        /// <summary>
        /// Called only through Dispose(true); it deletes every header in both lists, drops the
        /// bounds array and disposes the context menu if one is assigned.
        /// </summary>
        private void zil()
        {
            _VisiColHeaders.DeleteAllObjects();
            _HidnColHeaders.DeleteAllObjects();
            if (_ColumnBounds != null)
            {
                _ColumnBounds = null;
            }
            _ColumnBounds = null;
            GSysContextMenu gscm = _ContextMenu;
            if (gscm  != null )
                ((IDisposable)gscm).Dispose();
            _ContextMenu = null;
        }
        public System.Type TypeOfItems
        {
            get
            {
                return _TypeOfItems;
            }
            set
            {
                _TypeOfItems = value;
            }
        }
        public float Height
        {
            get
            {
                return _Height;
            }
        }
        public float CharWidth
        {
            get
            {
                return _CharBox.Width;
            }
        }
        public float CharHeight
        {
            get
            {
                return _CharBox.Height;
            }
        }
        /// <summary>
        /// Left edge of 1-based column n, read from entry n-1 of the bounds array.
        /// </summary>
        public float get_BoxX(uint n)
        {
            return _ColumnBounds[(int)n - 1];
        }
        /// <summary>
        /// Right edge minus left edge; for example, bounds 10 and 80 give 70 pixels.
        /// </summary>
        public float get_BoxW(uint n)
        {
            return (float)((double)_ColumnBounds[(int)n] - (double)_ColumnBounds[(int)n - 1]);
        }
        /// <summary>
        /// Column width in characters. For example, bounds 10 and 80 with a character width of 7
        /// give 70 / 7 = 10, converted by Module1.RoundToInt.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("BoxCW")]
        public int this[uint n]
        {
            get
            {
                float width = (float)((double)_ColumnBounds[(int)n] - (double)_ColumnBounds[(int)n - 1]);
                return Module1.RoundToInt((double)width / (double)_CharBox.Width);
            }
        }
        public float HdrWidth
        {
            get
            {
                return _HdrWidth;
            }
        }
        /// <summary>
        /// Header width in characters; for example, 700 pixels with a character width of 7 gives
        /// 100.
        /// </summary>
        public uint MaxCharPos
        {
            get
            {
                return (uint)Module1.RoundToInt((double)_HdrWidth / (double)_CharBox.Width);
            }
        }
        public bool Dirty
        {
            get
            {
                return _Dirty;
            }
        }
        public uint VisiColumns
        {
            get
            {
                return (uint)_VisiColHeaders.Count;
            }
        }
        public uint HidnColumns
        {
            get
            {
                return (uint)_HidnColHeaders.Count;
            }
        }
        /// <summary>
        /// Clamps n to the visible column count and returns that column's left edge as an int; for
        /// example, with 3 visible columns, n = 5 reads entry 2.
        /// </summary>
        public int GetBoxEnd(uint n)
        {
            uint visibleCount = (uint)_VisiColHeaders.Count;
            uint column = (n < visibleCount) ? n : visibleCount;
            return (int)_ColumnBounds[(int)column - 1];
        }
        /// <summary>
        /// Searches the visible list first and returns the 1-based visible position, for example 2.
        /// If not found there, it returns the negated 1-based hidden position, for example -3. It
        /// returns 0 when no header carries that Dsc.
        /// </summary>
        public int FindColumn(int dsc)
        {
            int result = 0;
            bool found = false;
            int visibleCount = _VisiColHeaders.Count;
            int visibleIndex = 0;
            while (visibleIndex < visibleCount && !found)
            {
                visibleIndex++;
                found = (_VisiColHeaders[visibleIndex - 1] as GSysTableColHdr).Dsc == dsc;
            }
            if (found)
            {
                result = visibleIndex;
            }
            else
            {
                int hiddenCount = _HidnColHeaders.Count;
                int hiddenIndex = 0;
                while (hiddenIndex < hiddenCount && !found)
                {
                    hiddenIndex++;
                    found = (_HidnColHeaders[hiddenIndex - 1] as GSysTableColHdr).Dsc == dsc;
                }
                if (found)
                {
                    result = -hiddenIndex;
                }
            }
            return result;
        }
        /// <summary>
        /// Moves the first hidden header with this Dsc into the visible list, before the first
        /// visible header whose Pos is larger, or to the end when none is larger. A header with
        /// equal Pos therefore goes after the existing one. UpdColumnBounds runs whether or not
        /// anything moved.
        /// </summary>
        public bool ShowColumn(int dsc)
        {
            bool result = false;
            int hiddenCount = _HidnColHeaders.Count;
            int i = 0;
            while (i < hiddenCount && !result)
            {
                i++;
                result = (_HidnColHeaders[i - 1] as GSysTableColHdr).Dsc == dsc;
            }
            if (result)
            {
                GSysTableColHdr gSysTableColHdr = this.RemHidnColumn((uint)i);
                int pos = gSysTableColHdr.Pos;
                int visibleCount = _VisiColHeaders.Count;
                // The flag is reused for the position search, so it must be cleared before that
                // search starts.
                result = false;
                int j = 0;
                while (j < visibleCount && !result)
                {
                    j++;
                    result = pos < (_VisiColHeaders[j - 1] as GSysTableColHdr).Pos;
                }
                if (result)
                {
                    // j - 1 is the index of the first larger Pos; for example, with visible Pos
                    // values 0, 20, 40, a header with Pos 30 stops at j = 3 and is inserted at
                    // index 2.
                    _VisiColHeaders.Insert(j - 1, gSysTableColHdr);
                }
                else
                {
                    _VisiColHeaders.Add(gSysTableColHdr);
                }
                gSysTableColHdr.IsVisible = true;
            }
            this.UpdColumnBounds();
            return result;
        }
        /// <summary>
        /// Moves the first visible header with this Dsc to the end of the hidden list and marks it
        /// invisible; returns whether one was found. The bounds are updated in either case.
        /// </summary>
        public bool HideColumn(int dsc)
        {
            bool result = false;
            int visibleCount = _VisiColHeaders.Count;
            int i = 0;
            while (i < visibleCount && !result)
            {
                i++;
                result = (_VisiColHeaders[i - 1] as GSysTableColHdr).Dsc == dsc;
            }
            if (result)
            {
                GSysTableColHdr gSysTableColHdr = this.RemVisiColumn((uint)i);
                _HidnColHeaders.Add(gSysTableColHdr);
                gSysTableColHdr.IsVisible = false;
            }
            this.UpdColumnBounds();
            return result;
        }
        /// <summary>
        /// Returns the 1-based column whose right edge lies within two character widths of x, or 0.
        /// The scan stops at the first edge that x is not past. With char width 7 and edges 80,
        /// 150, x = 90 gives 1. x = 120 misses edge 80, then misses edge 150, and stops with 0.
        /// </summary>
        public uint IsOnSep(int x)
        {
            uint visibleCount = (uint)_VisiColHeaders.Count;
            uint column = 0u;
            bool found = false;
            bool beyond = true;
            while (!found && beyond && column < visibleCount)
            {
                column += 1u;
                float edge = _ColumnBounds[(int)column];
                float position = (float)x;
                found = ((position >= edge - _CharBox.Width * 2.0) && (position <= _CharBox.Width * 2.0 + edge));
                beyond = (position > edge);
            }
            if (!found)
            {
                column = 0u;
            }
            return column;
        }
        /// <summary>
        /// Returns 0 when x is at or left of the left edge, and n for the first column whose right
        /// edge lies beyond x. It returns minus the visible count when x is at or past the last
        /// right edge. For example, with bounds 10, 80, 150, x = 5 gives 0, x = 100 gives 2 and x =
        /// 200 gives -2.
        /// </summary>
        public int IsInColumn(int x)
        {
            int column = 0;
            if (x > _ColumnBounds[0])
            {
                bool found = false;
                int visibleCount = _VisiColHeaders.Count;
                while (column < visibleCount && !found)
                {
                    column += 1;
                    found = ((float)x < _ColumnBounds[column]);
                }
                if (!found)
                {
                    column = -column;
                }
            }
            return column;
        }
        /// <summary>
        /// Only a positive IsInColumn result maps to a header, so x outside the columns yields
        /// null.
        /// </summary>
        public GSysTableColHdr GetColHdr(int x)
        {
            int column = this.IsInColumn(x);
            GSysTableColHdr result = null;
            if (column > 0)
            {
                result = _VisiColHeaders[column - 1] as GSysTableColHdr;
            }
            return result;
        }
        /// <summary>
        /// For n &gt; 0 it returns column n's left edge and writes its right edge through xr. For
        /// zero or negative n it uses the last visible column's bounds instead.
        /// </summary>
        public unsafe int GetColBounds(int n, int* xr)
        {
            int result;
            if (n > 0)
            {
                result = (int)_ColumnBounds[n - 1];
                *xr = (int)_ColumnBounds[n];
            }
            else
            {
                uint visibleCount = (uint)_VisiColHeaders.Count;
                result = (int)_ColumnBounds[(int)visibleCount - 1];
                *xr = (int)_ColumnBounds[(int)visibleCount];
            }
            return result;
        }
        /// <summary>
        /// The IsInColumn result is returned as unsigned, so a negative value such as -2 reaches
        /// the caller as 4294967294.
        /// </summary>
        public unsafe uint GetColAndBounds(int x, int* xl, int* xr)
        {
            int column = this.IsInColumn(x);
            *xl = this.GetColBounds(column, xr);
            return (uint)column;
        }
        /// <summary>
        /// Left edge of column n in characters, measured from the header's left edge; column 1
        /// always gives 0.
        /// </summary>
        public uint ColumnCharPos(int n)
        {
            float charWidth = this.CharWidth;
            return (uint)Module1.RoundToInt(((double)_ColumnBounds[n - 1] - (double)_ColumnBounds[0]) / charWidth);
        }
        /// <summary>
        /// Returns 0 when x is not inside any visible column.
        /// </summary>
        public int DscFromX(int x)
        {
            int result = 0;
            GSysTableColHdr colHdr = this.GetColHdr(x);
            if (colHdr != null)
            {
                result = colHdr.Dsc;
            }
            return result;
        }
        public GSysTableColHdr GetVisiColumn(uint n)
        {
            return _VisiColHeaders[(int)n - 1] as GSysTableColHdr;
        }
        public int GetVisiColumnDsc(uint n)
        {
            return (_VisiColHeaders[(int)n - 1] as GSysTableColHdr).Dsc;
        }
        public GSysTableColHdr GetHidnColumn(uint n)
        {
            return _HidnColHeaders[(int)n - 1] as GSysTableColHdr;
        }
        public int GetHidnColumnDsc(uint n)
        {
            return (_HidnColHeaders[(int)n - 1] as GSysTableColHdr).Dsc;
        }
        /// <summary>
        /// Moves only entry 0 of the bounds; the other edges keep their values.
        /// </summary>
        public virtual void SetLeft(int x)
        {
            _ColumnBounds[0] = x;
        }
        /// <summary>
        /// Moves every visible header to the end of the hidden list, then restores the visible ones
        /// one at a time. Each pass finds the first hidden header still flagged IsVisible and shows
        /// it through ShowColumn, which reinserts it by Pos. The loop stops when a pass finds none
        /// or the hidden list is empty. The result of UpdColumnBounds becomes the header width.
        /// </summary>
        public float CheckVisibility()
        {
            while (_VisiColHeaders.Count > 0)
            {
                GSysTableColHdr first = _VisiColHeaders[0] as GSysTableColHdr;
                _VisiColHeaders.RemoveAt(0);
                _HidnColHeaders.Add(first);
            }
            uint hiddenCount = (uint)_HidnColHeaders.Count;
            bool isVisible = true;
            if (hiddenCount > 0u)
            {
                while (isVisible)
                {
                    GSysTableColHdr gSysTableColHdr;
                    uint index = 0u;
                    do
                    {
                        index += 1u;
                        gSysTableColHdr = _HidnColHeaders[(int)index - 1] as GSysTableColHdr;
                        isVisible = gSysTableColHdr.IsVisible;
                    }
                    while (!isVisible && index < hiddenCount);
                    if (isVisible)
                    {
                        this.ShowColumn(gSysTableColHdr.Dsc);
                    }
                    // ShowColumn shrinks the hidden list, so the count is read again before the
                    // next pass.
                    hiddenCount = (uint)_HidnColHeaders.Count;
                    if (hiddenCount == 0u)
                    {
                        break;
                    }
                }
            }
            float width = this.UpdColumnBounds();
            _HdrWidth = width;
            return width;
        }
        /// <summary>
        /// Fills each visible column in gray, inset by one pixel on each side, and draws its
        /// caption with that column's own alignment. Captions are centred vertically through the
        /// shared string format, whose Alignment is overwritten for every column.
        /// </summary>
        public void Paint(Graphics gc)
        {
            RectangleF rectangleF = new RectangleF(0f, 0f, 0f, _Height);
            uint visibleCount = (uint)_VisiColHeaders.Count;
            for (uint column = 1u; column <= visibleCount; column += 1u)
            {
                GSysTableColHdr gSysTableColHdr = _VisiColHeaders[(int)column - 1] as GSysTableColHdr;
                _SF.Alignment = gSysTableColHdr._CaptionAlign;
                rectangleF.X = _ColumnBounds[(int)column - 1] + 1f;
                rectangleF.Width = (float)((double)_ColumnBounds[(int)column] - (double)_ColumnBounds[(int)column - 1]) - 2f;
                gc.FillRectangle(Brushes.Gray, rectangleF);
                gc.DrawString(gSysTableColHdr._Caption, _HdrFont, Brushes.Black, rectangleF, _SF);
            }
        }
        /// <summary>
        /// The character position is scaled to pixels and offset by the left edge. A position
        /// inside a column is returned unchanged. Otherwise it snaps to edge |IsInColumn| (or the
        /// next one when curt is set and it exists), expressed in characters from the left edge.
        /// </summary>
        public uint MoveCharPosInColumn(uint chapos, bool curt)
        {
            uint result = chapos;
            float charWidth = this.CharWidth;
            // For example, with char width 7, bounds 10, 80, 150 and chapos 30, the pixel is 220.
            // IsInColumn gives -2, so edge 150 is used (curt cannot step past the last edge), and
            // the result is 140 / 7 = 20.
            int pixel = Module1.RoundToInt((double)(float)chapos * (double)charWidth + (double)_ColumnBounds[0]);
            int column = IsInColumn (pixel);
            if (column <= 0)
            {
                uint edgeIndex = (uint)Math.Abs(column);
                float edge;
                // A position left of the left edge gives index 0, which snaps to the left edge, or
                // with curt to the first column's right edge.
                if (curt && edgeIndex < (uint)_VisiColHeaders.Count)
                {
                    edge = _ColumnBounds[(int)edgeIndex + 1];
                }
                else
                {
                    edge = _ColumnBounds[(int)edgeIndex];
                }
                float offset = (float)((double)edge - (double)_ColumnBounds[0]);
                result = (uint)Module1.RoundToInt((double)offset / (double)_CharBox.Width);
            }
            return result;
        }
        /// <summary>
        /// Refreshes the menu through UpdateState, then shows it at p relative to ctr; nothing
        /// happens when no menu is assigned.
        /// </summary>
        public void ShowContextMenu(System.Windows.Forms.Control ctr, System.Drawing.Point p)
        {
            if (_ContextMenu != null)
            {
                _ContextMenu.UpdateState();
                _ContextMenu.Show(ctr, p);
            }
        }
        /// <summary>
        /// True only for a 1-based index within the visible columns.
        /// </summary>
        public bool CellIndexOk(int ci)
        {
            return (ci > 0 && ci <= _VisiColHeaders.Count);
        }
        public virtual void StateFromXmlDoc(GXmlElement inxml)
        {
            ExecStateFromXmlDoc(inxml);
        }
        public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
            ExecStateToXmlDoc(inxml, fmt);
        }
        /// <summary>
        /// A null element counts as zero children, so the loop is skipped, but bounds are still
        /// updated and Dirty is still cleared. Children are read by 1-based index, and each one's
        /// kind comes from GetXmlProp.
        /// </summary>
        protected virtual void ExecStateFromXmlDoc(GXmlElement inxml)
        {
            int childCount;
            if (inxml == null)
            {
                childCount = 0;
            }
            else
            {
                childCount = inxml.Childs;
            }
            uint childIndex = 1u;
            if (childIndex <= (uint)childCount)
            {
                do
                {
                    GXmlElement gXmlElement = null;
                    XmlElement xmlElement = inxml.NthXmlEle(childIndex);
                    if (xmlElement != null)
                    {
                        gXmlElement = new GXmlElement(xmlElement);
                    }
                    IdProp prop = (IdProp)GetXmlProp(gXmlElement);
                    switch (prop)
                    {
                        case IdProp.TableColHdr:
                            {
                                GSysTableColHdr gSysTableColHdr;

                                // An unknown Dsc creates a new header and parks it in the hidden
                                // list; the IsVisible check below then shows or keeps it hidden. A
                                // Pos of 0 is replaced by 20 times the visible count, for example
                                // 60 when 3 columns are visible.
                                int dsc = gXmlElement.GetSAttr("Dsc").IntDsc();
                                int column = FindColumn(dsc);
                                if (column == 0)
                                {
                                    gSysTableColHdr = new GSysTableColHdr(gXmlElement);
                                    if (gSysTableColHdr.Pos == 0)
                                    {
                                        gSysTableColHdr.Pos = _VisiColHeaders.Count * 20;
                                    }
                                    _HidnColHeaders.Add(gSysTableColHdr);
                                }
                                else
                                {
                                    uint n = (uint)Math.Abs(column);
                                    if (column > 0)
                                    {
                                        gSysTableColHdr = GetVisiColumn(n);
                                    }
                                    else
                                    {
                                        gSysTableColHdr = GetHidnColumn(n);
                                    }
                                    // A known header, visible or hidden, updates itself in place
                                    // from the element before being shown or hidden.
                                    gSysTableColHdr.StateFromXmlDoc(gXmlElement);
                                }
                                if (gSysTableColHdr.IsVisible)
                                {
                                    ShowColumn(dsc);
                                }
                                else
                                {
                                    // For a header already in the hidden list, HideColumn finds
                                    // nothing to move, so only the bounds update.
                                    HideColumn(dsc);
                                }
                                break;
                            }
                        case IdProp.ContextMenu:
                            // The ContextMenu element goes to the current menu; AllowColumnReorder
                            // and any other kinds are ignored.
                            _ContextMenu.StateFromXmlDoc(gXmlElement);
                            break;
                        case IdProp.GridLines:
                            _GridLines = gXmlElement.ParseInTxtTrue();
                            break;
                        default:
                            break;
                    }
                    childIndex += 1u;
                }
                while (childIndex <= (uint)childCount);
            }
            UpdColumnBounds();
            _Dirty = false;
        }
        /// <summary>
        /// Walks the existing children and writes state only into TableColHdr elements whose Dsc
        /// matches a known header. No elements are added for headers absent from the XML, and the
        /// menu and grid lines are not written.
        /// </summary>
        protected virtual void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
            int childCount;
            if (inxml == null)
            {
                childCount = 0;
            }
            else
            {
                childCount = inxml.Childs;
            }
            uint childIndex = 1u;
            if (childIndex <= (uint)childCount)
            {
                do
                {
                    GXmlElement gXmlElement = null;
                    XmlElement xmlElement = inxml.NthXmlEle(childIndex);
                    if (xmlElement != null)
                    {
                        gXmlElement = new GXmlElement(xmlElement);
                    }
                    if ((IdProp)GetXmlProp(gXmlElement) == IdProp.TableColHdr)
                    {
                        int dsc = gXmlElement.GetSAttr("Dsc").IntDsc();
                        int column = FindColumn(dsc);
                        if (column != 0)
                        {
                            uint n = (uint)Math.Abs(column);
                            GSysTableColHdr gSysTableColHdr;
                            if (column > 0)
                            {
                                gSysTableColHdr = GetVisiColumn(n);
                            }
                            else
                            {
                                gSysTableColHdr = GetHidnColumn(n);
                            }
                            gSysTableColHdr.StateToXmlDoc(gXmlElement, fmt);
                        }
                    }
                    childIndex += 1u;
                }
                while (childIndex <= (uint)childCount);
            }
        }
        /// <summary>
        /// n is 1-based; the removed header is returned so the caller can place it in the other
        /// list.
        /// </summary>
        protected GSysTableColHdr RemVisiColumn(uint n)
        {
            uint index = n - 1u;
            GSysTableColHdr gSysTableColHdr = _VisiColHeaders[(int)index] as GSysTableColHdr;
            _VisiColHeaders.RemoveAt((int)index);
            return gSysTableColHdr;
        }
        protected GSysTableColHdr RemHidnColumn(uint n)
        {
            uint index = n - 1u;
            GSysTableColHdr gSysTableColHdr = _HidnColHeaders[(int)index] as GSysTableColHdr;
            _HidnColHeaders.RemoveAt((int)index);
            return gSysTableColHdr;
        }
        private void InitInst()
        {
            StringFormat sf = new StringFormat();
            _SF = sf;
            _SF.LineAlignment = StringAlignment.Center;
            _ContextMenu = null;
            _VisiColHeaders = new GArrayList();
            _HidnColHeaders = new GArrayList();
            _ColumnBounds = new float[256];
        }
        /// <summary>
        /// Writes the attribute id from GetXmlAttr through a and returns that attribute's value. An
        /// id of 0 returns null without reading, and a null value resets the written id to 0.
        /// </summary>
        private unsafe GSysString GetNthAttr(GXmlElement x, int n, int* a)
        {
            GSysString result = null;
            int xmlAttr = GetXmlAttr(x, n);
            *a = xmlAttr;
            if (xmlAttr != 0)
            {
                result = x.NthAttrValue(n);
                if (result == null)
                {
                    *a = 0;
                }
            }
            return result;
        }
        /// <summary>
        /// Cleanup runs only when called with true; false does nothing.
        /// </summary>
        protected virtual void Dispose(bool a)
        {
            if (a)
                zil();
        }
        /// <summary>
        /// Runs the cleanup once and tells the runtime that no finalizer call is needed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
