/*
 * Draws a small blue-on-white tooltip label that hides itself a few seconds after being shown. A
 * one-second Forms timer increments _TickCount on the UI thread. ShowToolTip sets a deadline three
 * ticks ahead, and EndShowToolTip calls StopShowToolTip once the count passes it. OnPaint sizes
 * the label to its text and pulls it up to stay inside the parent.
 */
using System;

namespace GSys
{
    using System.Windows.Forms;
    using System.Drawing;

    public class GSysToolTipLabel : System.Windows.Forms.Label
    {
        private System.Windows.Forms.Timer _WFTimer;
        /// <summary>
        /// Counts timer ticks since creation and is never reset; deadlines are measured against it.
        /// </summary>
        private int _TickCount;
        private int _ShowCount;
        private int _EndShowCount;

        public GSysToolTipLabel()
        {
            InitInst();
        }

        public void ShowToolTip(int x, int y, string s)
        {
            // A null or empty s still shows the label but neither moves it nor sets a new
            // deadline.
            if (s != null && s.Length > 0)
            {
                _WFTimer.Start();
                this.Left = x;
                this.Top = y;
                // Example: shown at tick 10, the deadline is 13 and the label hides on tick 14,
                // about three to four seconds later.
                _EndShowCount = _TickCount + 3;
            }
            Text = s;
            this.Visible = true;
            this.BringToFront();
        }

        public void StopShowToolTip()
        {
            _WFTimer.Stop();
            this.Visible = false;
            // Zero means no deadline, which EndShowToolTip ignores.
            _EndShowCount = 0;
        }

        protected void EndShowToolTip(object s, System.EventArgs ea)
        {
            int tct = ++ _TickCount;
            int esc = _EndShowCount;
            if (esc > 0 && tct > esc)
            {
                StopShowToolTip();
            }
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs ea)
        {
            if (Text != null && Text.Length > 0)
            {
                System.Drawing.Graphics g = ea.Graphics;
                System.Drawing.SizeF rs = g.MeasureString(Text, Font);
                Width = Module1.RoundToInt(rs.Width) + 2;
                Height = Module1.RoundToInt(rs.Height) + 2;
                int pht = (Parent.Height);
                if (Top + Height > pht)
                {
                    // Example: parent height 100, Top 90 and Height 20 give 110 > 100, so Top
                    // becomes 100 - 20 - 2 = 78; a label taller than the parent is pinned at 0.
                    pht = -2 - Height + pht;
                    if (0 > pht)
                    {
                        pht = 0;
                    }
                    Top = pht;
                }
                g.DrawString(Text, Font, Brushes.Blue, 0.0f, 0.0f);
            }
        }

        private void DisposeTimer()
        {
            if (_WFTimer != null)
            {
                _WFTimer.Stop();
                _WFTimer.Tick -= new System.EventHandler(this.EndShowToolTip);
                System.Windows.Forms.Timer wf = _WFTimer;
                if (wf != null) wf.Dispose(); _WFTimer = null;
            }
        }

        private void InitInst()
        {
            Font = Module1.GetFonts().GetFontOrDef(new GSysString("B"), -8.0f);
            this.AutoSize = false;
            System.Drawing.Color c = Color.White;
            BackColor = (c);
            this.BorderStyle = BorderStyle.FixedSingle;
            {
                System.Windows.Forms.Timer ti = new System.Windows.Forms.Timer();
                _WFTimer = ti;
                ti.Interval = 1000;
                ti.Tick += new System.EventHandler(this.EndShowToolTip);
            }
        }
        protected override void Dispose(bool fDiz)
        {
            // The timer is released only on explicit disposal; the finally block makes the base
            // dispose run even if that throws.
            if (fDiz)
            {
                try { DisposeTimer(); }
                finally { base.Dispose(true); }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }

}
