using System;
using System.Drawing;

namespace GSys
{
    public abstract partial class GSysEditLinePage
    {
        private static readonly Brush _SelectedBrush = new SolidBrush(Color.FromArgb(80, SystemColors.Highlight));

        /// <summary>
        /// Shades the selected part of line (drawn at x, y): the whole line when it lies between
        /// the anchor line and the active line, or the characters between the anchor and the
        /// cursor on the active line.
        /// </summary>
        protected void PaintSelected(Graphics g, int line, float x, float y)
        {
            if (SelectingLines)
            {
                int a = (int)_LastDownLine, b = (int)ActiveLine;
                if (line >= Math.Min(a, b) && line <= Math.Max(a, b))
                    g.FillRectangle(_SelectedBrush, x, y, Math.Max(Width - x, 0f), LineHeight);
            }
            else if (SelectingChars && line == (int)ActiveLine)
            {
                int c0 = Math.Min(_LastDownCharPos, ActiveCharPos), c1 = Math.Max(_LastDownCharPos, ActiveCharPos);
                float x0 = CharPosX(c0), x1 = CharPosX(c1);
                if (x1 > x0)
                    g.FillRectangle(_SelectedBrush, x0, y, x1 - x0, LineHeight);
            }
        }
    }
}
