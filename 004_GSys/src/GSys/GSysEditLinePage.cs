/*
 * Renders a line-oriented edit page by asking subclasses for each line's text and brushes, then
 * painting either one line through its own Graphics or every visible row from a paint event.
 * Subclasses implement NthLine, NthLineSec, the two brush methods and ActiveLineLen. This class
 * turns them into a background fill, text, selection overlay and markers, in that order.
 * Horizontal layout is character counts times CharWidth, and MaxLineLen only grows, widening the
 * page through AdjustWidthToColumns. PaintAll does not draw: it saves the active cell and bumps
 * the update count, and ExecTriggerRefresh calls Refresh only when UpdateRefreshCount returns
 * true.
 */
namespace GSys
{
    // line access model 
    //  - implementors override NthLine interface
    // char position access model 
    //  - implementors get/put char position as needed used ActiveCharPos
    public abstract partial class GSysEditLinePage : GSysEditPage
    {
        /// <summary>
        /// Backing store for ActiveCharPos; writing it directly skips the CharPosChanged
        /// notification.
        /// </summary>
        protected int _ActiveCharPos;
        public GSysEditLinePage()
        {
        }
        public override int ActiveCharPos
        {
            get
            {
                return this._ActiveCharPos;
            }
            // Assigning the value already held does nothing, so CharPosChanged fires only on an
            // actual change.
            set
            {
                if ((value != this._ActiveCharPos))
                {
                    this._ActiveCharPos = value;
                    this.CharPosChanged(value);
                }
            }
        }
        public abstract uint ActiveLineLen
        {
            get;
        }
        public abstract string NthLine(int line, int fc, int vc);
        public unsafe abstract string NthLineSec(int line, int* secbgn, int* secend);
        public abstract System.Drawing.Brush LineBackBrush(int line);
        public abstract System.Drawing.Brush LineForeBrush(int line);
        /// <summary>
        /// Convenience overload that passes 0 and -1 for the two extra arguments; StringToPrint and
        /// both paint paths use it.
        /// </summary>
        public string NthLine(int line)
        {
            return this.NthLine(line, 0, -1);
        }
        /// <summary>
        /// Width of n characters plus one extra cell, never negative: with CharWidth 8, n = 3 gives
        /// 32, and n = -2 gives 0 instead of -8.
        /// </summary>
        public float StringBoxWidth(int n)
        {
            return System.Math.Max(0f, ((this.CharWidth * ((float)(n + 1)))));
        }
        /// <summary>
        /// Like StringBoxWidth but with only 0.4 of an extra character: CharWidth 8 and n = 3 give
        /// 27.2.
        /// </summary>
        public float StringRecWidth(int n)
        {
            return System.Math.Max(0f, ((this.CharWidth * (((float)(n)) + 0.4f))));
        }
        public int UpdMaxLineLen()
        {
            int l = ((int)(this.ActiveLineLen));
            return this.UpdMaxLineLen(l);
        }
        /// <summary>
        /// MaxLineLen only grows: a shorter l leaves it and the page width untouched, but l is
        /// returned either way.
        /// </summary>
        public int UpdMaxLineLen(int l)
        {
            if ((l > this.MaxLineLen))
            {
                this.MaxLineLen = l;
                this.AdjustWidthToColumns(l);
            }
            return l;
        }
        /// <summary>
        /// Sets the host's horizontal scroll to the pixel offset of column cpo, clamped to
        /// MaxLineLen: with MaxLineLen 40, cpo 55 and CharWidth 7, cp is 40 and XScrollPos becomes
        /// 280. Nothing happens without a HostTabPage.
        /// </summary>
        public void MakeCharPosVisible(int cpo)
        {
            System.Int32 cp;
            System.Int32 xsp;
            int v1 = this.MaxLineLen;
            if ((cpo < v1))
            {
                cp = cpo;
            }
            else
            {
                cp = v1;
            }
            if ((this.HostTabPage != null))
            {
                xsp = Module1.RoundToInt((this.CharWidth * ((float)(cp))));
                this.HostTabPage.XScrollPos = xsp;
            }
        }
        public override void PaintAll()
        {
            this.SaveActiveCell();
            this.IncUpdateCount();
        }
        /// <summary>
        /// Repaints only the active line, and only when ActiveLineOk holds.
        /// </summary>
        public override void PaintActiveLine()
        {
            int L = ((int)(this.ActiveLine));
            if (this.ActiveLineOk)
            {
                this.PaintLine(L);
            }
        }
        protected override void ExecTriggerRefresh()
        {
            if (this.UpdateRefreshCount())
            {
                this.Refresh();
            }
        }
        protected string StringToPrint(int line)
        {
            return this.NthLine(line);
        }
        /// <summary>
        /// Draws one line outside a paint event with a Graphics it creates and disposes itself;
        /// lines that LineIsVisible rejects are skipped. The cursor is hidden before drawing and
        /// its position updated afterwards.
        /// </summary>
        protected void PaintLine(int line)
        {
            if (this.LineIsVisible(line))
            {
                this.HideCursor();
                System.Drawing.Graphics g = this.CreateGraphics();
                float y = this.LineTop(line);
                string s = this.NthLine(line);
                System.Int32 l = s.Length;
                System.Drawing.RectangleF rc = new System.Drawing.RectangleF(this.EditAreaLeft, y, ((float)(this.Width)), this.LineHeight);
                System.Drawing.Brush P = this.LineBackBrush(line);
                System.Drawing.Brush fb = this.LineForeBrush(line);
                // Background first, then text, selection and markers, so each later layer draws
                // over the earlier ones; the rectangle spans the full control width starting at
                // EditAreaLeft.
                g.FillRectangle(P, rc);
                g.DrawString(s, this.Font, fb, rc, GSysLineControl.StringFormat);
                this.PaintSelected(g, line, rc.X, rc.Y);
                this.DrawAllMarkers(g, line, rc.Y);
                g.Dispose();
                this.UpdCursorPos();
            }
        }
        /// <summary>
        /// Paints every visible row during a paint event; the Graphics belongs to the event args,
        /// so it is not disposed here.
        /// </summary>
        protected void PaintVisibleLines(System.Windows.Forms.PaintEventArgs ea)
        {
            this.HideCursor();
            System.Drawing.Graphics g = ea.Graphics;
            System.Single y;
            y = this.EditAreaTop;
            int ls = ((int)(this.Lines));
            // An empty page still shows a line marker at the top row.
            if ((ls == 0))
            {
                this.DrawLineMarker(g, 0, y);
            }
            else
            {
                System.Drawing.RectangleF rc = new System.Drawing.RectangleF(this.EditAreaLeft, y, ((float)(this.Width)), this.LineHeight);
                System.Int32 vl = this.VisibleLines;
                System.Int32 fl = this.FirstVisibleLine;
                System.Int32 t0;
                if ((vl < ls))
                {
                    t0 = vl;
                }
                else
                {
                    t0 = ls;
                }
                System.Int32 xl = t0;
                if (((fl + xl) - 1) > ls)
                    xl = ((ls - fl) + 1);
                int c = 0;
                // The guard keeps the do-while from drawing a row when xl is zero or negative.
                if ((0 < xl))
                {
                    int L = fl;
                    int last = xl;
                    do
                    {
                        string s = this.NthLine(L);
                        System.Int32 l = s.Length;
                        // rc.Y is measured from the top of the client area, so the first line
                        // drawn is at EditAreaTop.
                        rc.Y = y + this.LineHeight * ((float)(c));
                        System.Drawing.Brush P = this.LineBackBrush(L);
                        System.Drawing.Brush fb = this.LineForeBrush(L);
                        g.FillRectangle(P, rc);
                        g.DrawString(s, this.Font, fb, rc, GSysLineControl.StringFormat);
                        this.PaintSelected(g, L, rc.X, rc.Y);
                        this.DrawAllMarkers(g, L, rc.Y);
                        c += 1;
                        L += 1;
                    }while ((c < last))
                    ;
                }
                // When ActiveLine is 0, a marker is drawn at row VLine(ls) - 1 below EditAreaTop
                // instead of updating the cursor; with LineHeight 16 and VLine(ls) 4 it sits 48
                // pixels below.
                if ((((uint)(this.ActiveLine)) == 0))
                {
                    float y1 = this.LineHeight;
                    float vm = ((((float)(((this.VLine(ls) - 1)) * ((float)(y1))))) + y);
                    this.DrawLineMarker(g, 0, vm);
                }
                else
                {
                    this.UpdCursorPos();
                }
            }
        }
    }
}
