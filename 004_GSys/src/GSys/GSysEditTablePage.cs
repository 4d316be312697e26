using System;
using System.Drawing;

namespace GSys
{
    /// <summary>
    /// Edit page whose lines are rows of cells laid out by a table header (_TblHeader). Cells and
    /// character positions are 1-based; a character position counts from the header's left edge.
    /// </summary>
    public abstract class GSysEditTablePage : GSysEditPage
    {
        protected GSysTableHeader _TblHeader;

        public abstract uint ActiveLineLen { get; }

        /// <summary>Width of visible cell n in characters.</summary>
        [System.Runtime.CompilerServices.IndexerName("CellWidth")]
        public int this[int cell] { get { return _TblHeader[(uint)cell]; } }

        /// <summary>Right edge of cell n in pixels from the header's left edge.</summary>
        public int CellRight(int cell)
        {
            return Module1.RoundToInt(_TblHeader.get_BoxX((uint)cell) + _TblHeader.get_BoxW((uint)cell) - _TblHeader.get_BoxX(1));
        }

        /// <summary>Visible cell holding character position cpo, or 0 when none does.</summary>
        public int CharPosToCell(int cpo)
        {
            uint n = _TblHeader.VisiColumns;
            for (int c = 1; c <= n; c++)
            {
                int left = (int)_TblHeader.ColumnCharPos(c);
                if (cpo > left && cpo <= left + this[c]) return c;
            }
            return 0;
        }

        /// <summary>Position of cpo inside cell (1 = its first character); below 1 when cpo lies left of it.</summary>
        public int CharPosRelToCell(int cpo, int cell)
        {
            return cpo - (int)_TblHeader.ColumnCharPos(cell);
        }

        /// <summary>Repaints row line when it is visible.</summary>
        protected void PaintLine(int line)
        {
            if (LineIsVisible(line))
                Invalidate(new Rectangle(EditAreaLeft, (int)LineTop(line), Width, (int)Math.Ceiling(LineHeight)));
        }
    }
}
