/*
 * Draws a histogram of the shared list _list in a configurable number of bars. It can also show a
 * table of bin labels, counts and percentages below the bars, a bell curve, a finer step curve,
 * and the mean, spread and count as text. UpdateFrequencies fills _frequencies and _maxFrequency
 * whenever the layout or the list changes, and OnPaint scales every bar and curve against that
 * single maximum. A left-button release can change the bar count by one through NumberOfBars,
 * whose change in turn recomputes the frequencies.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Drareno.PlotControls
{
    public class HistControl : DevControlBase
    {
        /// <summary>
        /// Bar-count limits that the NumberOfBars setter enforces.
        /// </summary>
        public static readonly int DefaultNumberOfBars = 6;
        public static readonly int MinNumberOfBars = 4;
        public static readonly int MaxNumberOfBars = 11;

        private static readonly string NEG_INFTY = "-∞";
        private static readonly string POS_INFTY = "+∞";
        /// <summary>
        /// Shared format that centers each table cell's text within its column; the static
        /// constructor sets its alignment once.
        /// </summary>
        private static readonly StringFormat SF_CENTER = new StringFormat();
        static HistControl()
        {
            SF_CENTER.Alignment = StringAlignment.Center;
        }
        
        private int _bars;

        /// <summary>
        /// _frequencies holds one count per bar. _maxFrequency is the count that maps to the full
        /// plot height, and UpdateFrequencies raises it when the step curve needs more room.
        /// </summary>
        private int[] _frequencies;
        private int _maxFrequency;
        /// <summary>
        /// Index of the highlighted bar and table column; the start value -1 matches no bar.
        /// </summary>
        private int _selected;
        private bool _drawTable;
        private Color  _distCol;
        /// <summary>
        /// Number of fine intervals per RMS width in the step curve, kept within 1 .. 25 by
        /// CurveRaster.
        /// </summary>
        private int _raster;

        public HistControl()
        {
            _bars   = DefaultNumberOfBars;

            _selected = -1;
            _drawTable = true;

            this.UnselectedColor = Color.LightYellow;
            _distCol = Color.Blue;
            _raster = 1;

            UpdateFrequencies();
        }

        #region properties

        [System.ComponentModel.Category("Colors")]
        public Color DistributionColor
        {
            get
            {
                return _distCol;
            }
            set
            {
                if(value != _distCol)
                {
                    _distCol = value;
                    OnLayoutChanged();
                }
            }
        }

        [System.ComponentModel.Category("Format")]
        public int NumberOfBars
        {
            get
            {
                return _bars;
            }
            set
            {
                // Values outside 4 .. 11 are clamped, so setting 20 gives 11. A real change goes
                // through OnLayoutChanged, which in this class recomputes the frequencies.
                int n = Math.Min(Math.Max(value, MinNumberOfBars), MaxNumberOfBars);

                if(n != _bars)
                {
                    _bars = n;
                    OnLayoutChanged();
                }
            }
        }

        [System.ComponentModel.Category("Format")]
        public int CurveRaster
        {
            get
            {
                return _raster;
            }
            set
            {
                int n = Math.Min(Math.Max(value, 1), 25);

                if (n != _raster)
                {
                    _raster = n;
                    OnLayoutChanged();
                }
            }
        }

        [System.ComponentModel.Category("Format")]
        public int SelectedBar
        {
            get
            {
                return _selected;
            }
            set
            {
                // Not range-checked; a value that matches no bar index highlights nothing.
                _selected = value;
                this.Invalidate();
            }
        }

        [System.ComponentModel.Category("Format")]
        public bool DrawTable
        {
            get
            {
                return _drawTable;

            }
            set
            {
                _drawTable = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Zoom-out, rescale and vertical shifts are all disabled for this plot.
        /// </summary>
        protected override bool DrawZoomOut
        {
            get { return false; }
        }

        protected override bool DrawRescale
        {
            get { return false; }
        }

        protected override bool ShiftUp
        {
            get { return false; }
        }

        protected override bool ShiftDown
        {
            get { return false; }
        }

        #endregion

        /// <summary>
        /// Both overrides recompute the frequencies before notifying the base, so the next paint
        /// sees counts for the current list and bar count.
        /// </summary>
        protected override void OnLayoutChanged()
        {
            this.UpdateFrequencies();

            base.OnLayoutChanged ();
        }

        protected override void OnListChanged()
        {
            this.UpdateFrequencies();

            base.OnListChanged ();
        }

        /// <summary>
        /// CalculateFrequencies fills one count per bar and returns their maximum. When the step
        /// curve is shown and the spread exceeds 1e-11, values are also counted in _raster * _bars
        /// intervals of width RMS / _raster, starting _bars * RMS / 2 below the mean. The largest
        /// of these counts is scaled up by _raster so it compares with one-RMS-wide counts.
        /// Example: raster 2 and a largest fine count of 10 give 20, which becomes _maxFrequency if
        /// it exceeds the bar maximum.
        /// </summary>
        private void UpdateFrequencies()
        {
            _frequencies = new int[_bars];
            _maxFrequency = _list.CalculateFrequencies(_frequencies);

            if(DrawCurve && !IsEmptyColor(_curveCol))
            {
                double E = _list.ExpectedValue;
                double RMS = _list.RootMeanSquare;

                if(RMS > 0.00000000001)
                {
                    float ax = (float) (E - _bars * RMS * 0.5);
                    float di = (float) (RMS / _raster);
                    int max = 0;

                    for(int i = 0; i < _raster * _bars; i++)
                    {
                        float bx = ax + di;
                        int n = _list.CountInInterval(ax, bx);
                        max = Math.Max(max, n);
                        ax = bx;
                    }

                    max = (int) (max * (RMS / di)) + 0;

                    _maxFrequency = Math.Max(_maxFrequency, max);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            try
            {
                float left = LeftMargin;
                float right = RightMargin;
                float top   = TopMargin;
                float bottom = BottomMargin;

                // dx is the pixel width of one bar and also of one table column.
                float width  = right - left;
                float dx     = width / _bars;

                double E     = _list.ExpectedValue;
                double RMS   = _list.RootMeanSquare;

                int[] cols = _frequencies;

                // Show table
                if(this.DrawTable)
                {
                    // The table takes three rows of font height + 1 at the bottom. Afterwards
                    // bottom is raised by four such rows, which leaves one free row between the
                    // bars and the table.
                    float h = this.Font.Height + 1;
                    float header = 3 * h;

                    float y  = bottom - header;

                    using (Brush brush = new SolidBrush(ForeColor))
                    using (Brush selBrush = new SolidBrush(_select))
                    {
                        float textWidth = g.MeasureString("#", Font).Width + 2;

                        this.DrawString(g, "σ", brush, left - textWidth, y);
                        this.DrawString(g, "#", brush, left - textWidth, y + h);
                        this.DrawString(g, "%", brush, left - textWidth, y + h + h);

                        float x = left;

                        for(int i = 0; i < _bars; i++)
                        {
                            string s;

                            // The first and last columns are open-ended. The inner columns are
                            // numbered outward from the middle, and 0 is skipped when the bar
                            // count is even. Example: 6 bars give -∞, -2, -1, 1, 2, +∞, and 5 bars
                            // give -∞, -1, 0, 1, +∞.
                            if(i == 0)
                            {
                                s = NEG_INFTY;
                            }
                            else if(i == _bars - 1)
                            {
                                s = POS_INFTY;
                            }
                            else
                            {
                                int d = _bars / 2;
                                int b = i - d;

                                if (_bars % 2 == 0 && i >= d)
                                {
                                    b++;
                                }

                                s = b.ToString();
                            }

                            Brush b2 = (i == this.SelectedBar) ? selBrush : brush;

                            this.DrawString(g, s, b2, new RectangleF(x, y, dx, h), SF_CENTER);
                                    
                            s   = cols[i].ToString();
                            this.DrawString(g, s, b2, new RectangleF(x, y + h, dx, h), SF_CENTER);

                            if(_list.Count > 0)
                            {
                                // Percentages are rounded by adding 0.5 before truncating: 1 of 3
                                // values gives 33.33 + 0.5, shown as 33.
                                int perc = (int) (cols[i] * 100.0 / _list.Count + 0.5);
                                s  = perc.ToString();
                            }
                            else
                            {
                                s = "0";
                            }

                            this.DrawString(g, s, b2, new RectangleF(x, y + h + h, dx, h), SF_CENTER);

                            x += dx;
                        }

                        // draw Grafic

                        if(!IsEmptyColor(_axis))
                        {
                            using(Pen pen = new Pen(_axis))
                            {
                                this.DrawRectangle(g, pen, left, y, width, header);

                                float ax = left;

                                // Vertical separators run from the table top down to the original
                                // bottom and sit only between columns, so the last column has none
                                // on its right.
                                for(int i = 0; i < _bars; i++)
                                {
                                    ax += dx;

                                    if(i < _bars - 1)
                                    {
                                        DrawLine(g, pen, ax, y, ax, bottom);
                                    }
                                }

                                y += h;

                                this.DrawLine(g, pen, left, y, right, y);

                                y += h;

                                this.DrawLine(g, pen, left, y, right, y);
                            }
                        }

                        bottom -= 4 * (this.Font.Height + 1);
                    }
                }

                float height = bottom - top;

                if(_list.Count > 0)
                {
                    // Draw the the graphic bars

                    Pen axisPen = (IsEmptyColor(_axis)) ? null : new Pen(_axis);

                    using(Brush unsel = new SolidBrush(_unselect))
                    using(Brush sel   = new SolidBrush(_select))
                    {
                        float x = left;

                        for(int i = 0; i < _bars; i++)
                        {
                            if(_frequencies[i] > 0)
                            {
                                // Bar height is the count's share of _maxFrequency, and each bar
                                // is inset by one pixel on both sides. An empty bar draws only a
                                // baseline segment, and only when an axis color is set.
                                float size = height * _frequencies[i] / _maxFrequency;

                                Brush brush = (i == this.SelectedBar) ? sel : unsel;
                                this.FillRectangle(g, brush, x + 1, bottom - size, dx - 2, size);

                                if(axisPen != null)
                                {
                                    this.DrawRectangle(g, axisPen, x + 1, bottom - size, dx - 2, size);
                                }
                            }
                            else
                            {
                                if(axisPen != null)       
                                {
                                    DrawLine(g, axisPen, x + 1, bottom, x + dx - 1, bottom);
                                }
                            }

                            x += dx;
                        }
                    }

                    if(axisPen != null)
                    {
                        axisPen.Dispose();
                        axisPen = null;
                    }

                    if(!IsEmptyColor(_distCol))
                    {
                        using(Pen pen2 = new Pen(_distCol))
                        {
                            // The normal density is sampled at 101 points from z = -_bars/2 to
                            // +_bars/2 across the full width and scaled to Count / _maxFrequency
                            // of the height. When _maxFrequency equals Count, prop is 1 and the
                            // peak reaches the top. Otherwise the 1/sqrt(2π) factor applies,
                            // giving a peak of about 0.4 times Count in bar units.
                            if(RMS > 0.00000000001)
                            {
                                int n = 100;
                                double prop = (_list.Count != _maxFrequency) ? Math.Sqrt(2.0 * Math.PI) : 1;
                                double norm = height * _list.Count / _maxFrequency;
                                double filter = _bars;

                                // distribution.
                                float x0 = 0;
                                float y0 = 0;

                                for(int i = 0; i <= n; i++)
                                {
                                    double z    = -filter * 0.5  + (i * filter / n);
                                    double a    = Math.Exp((-z * z) * 0.5) / prop;

                                    float x     = (float) (left + i * width / n);
                                    float y     = (float) (bottom - a * norm);

                                    if(i > 0)
                                    {
                                        DrawLine(g, pen2, x, y, x0, y0);
                                    }

                                    x0 = x;
                                    y0 = y;
                                }
                            }
                            else
                            {
                                // With almost no spread, the distribution is drawn as a flat line
                                // on the baseline.
                                DrawLine(g, pen2, left, bottom, right, bottom);
                            }
                        }
                    }

                    // Draw Graph

                    if(DrawCurve && ! IsEmptyColor(_curveCol) && RMS > 0.00000000001)
                    {
                        using(Pen pen = new Pen(_curveCol))
                        {
                    
                            // Draws a staircase over the same span that UpdateFrequencies counted,
                            // one step of width / (_bars * _raster) pixels per interval. norm
                            // works out to height * _raster / _maxFrequency, which matches the
                            // scaling there, so the highest step fits within the plot height.
                            // Vertical risers join each step to the previous one.
                            float intervalStart = (float) (E - _bars * RMS * 0.5);
                            float step = (float) (RMS / _raster);

                            float x0 = left;
                            float stepWidth = width / (_bars * _raster);

                            float y0 = 0;

                            double norm = height * RMS / (step * _maxFrequency);

                            for(int i = 0; i < _raster * _bars; i++)
                            {
                                float a = intervalStart + step;
                                float x = x0 + stepWidth;

                                int c = _list.CountInInterval(intervalStart, a);

                                float y = (float) (bottom - norm * c);

                                DrawLine(g, pen, x0, y, x,  y);

                                if(i > 0)
                                {
                                    DrawLine(g, pen, x0, y0, x0,  y);
                                }
                      
                                intervalStart = a;
                                x0 = x;
                                y0   = y;
                            }
                        }
                    }
                }

                // finally draw summary, mean and sigma

                using(Brush brush = new SolidBrush(ForeColor))
                {
                    // Mean and spread are drawn at the top and the count on the bar baseline. All
                    // three are right-aligned to the widest of the strings, 2 pixels inside the
                    // right margin.
                    float w = Font.Height * 1.2F;

                    string mean = "μ = " + Format(E);

                    string sigma = "σ = " + Format(RMS);

                    string count = "Σ = " + _list.Count;


                    float dxTxt = Math.Max(g.MeasureString(mean,  Font).Width, g.MeasureString(sigma, Font).Width);
                    dxTxt = Math.Max(g.MeasureString(count, Font).Width, dxTxt);

                    float xx = right - dxTxt - 2;

                    this.DrawString(g, mean,  brush, xx, top);
                    this.DrawString(g, sigma, brush, xx, top + w);
                    this.DrawString(g, count, brush, xx, top + height);
                }
                }
            catch(Exception ex) 
            {
                // A painting error is shown as red text, and the base paint below still runs.
                g.DrawString(ex.Message, this.Font, Brushes.Red, 0, 10);
            }
            
            base.OnPaint (e);
        }

        protected override void OnMouseUp(MouseEventArgs mea)
        {
            // On a left release, the base's shift flags step the bar count down or up by one; the
            // setter clamps it to 4 .. 11 and recomputes the frequencies.
            if (mea.Button == MouseButtons.Left)
            {
                if (ShiftDown) SelectedBar = -1;
                else if (ShiftLeft) NumberOfBars--;
                else if (ShiftRight) NumberOfBars++;
            }

            base.OnMouseUp (mea);
        }

    }
}
