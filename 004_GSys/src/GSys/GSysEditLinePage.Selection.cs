using System;
using System.Drawing;

namespace GSys
{
    public abstract partial class GSysEditLinePage
    {
        private static readonly Brush _SelectedBrush = new SolidBrush(Color.FromArgb(80, SystemColors.Highlight));

        /// <summary>
        /// Shades the selected part of line (drawn at x, y): while characters are selected, the marked
        /// columns (NthLineSec) of the active line. Marked lines show by their LineBackBrush.
        /// </summary>
        protected unsafe void PaintSelected(Graphics g, int line, float x, float y)
        {
            if (SelectingChars && line == (int)ActiveLine)
            {
                int c0, c1;
                NthLineSec(line, &c0, &c1);
                float x0 = CharPosX(c0 - 1), x1 = CharPosX(c1);
                if (x1 > x0)
                    g.FillRectangle(_SelectedBrush, x0, y, x1 - x0, LineHeight);
            }
        }
    }
}
