/*
 * Plots each value of the shared list _list as a dot at equal horizontal steps, with an optional
 * vertical deviation line to the center line, an optional connecting curve, a filled area and
 * labelled axes. The visible slice of item positions is kept in _minScale and _maxScale, and
 * OnPaint and both hit-tests turn it into pixels through XOffset and the same zero-point formula.
 * OnPaint stores each dot's pixel center in _areas, which the mouse handlers later read to select
 * dots by click or by rectangle. A left-button release changes the selection, runs a zoom-out,
 * rescale or shift command flagged by the base class, or narrows the range to a dragged rectangle.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

namespace Drareno.PlotControls
{
    public class DevControl : DevControlBase
    {
        /// <summary>
        /// Pen color for the vertical line from each dot down or up to the center line; an empty
        /// color makes OnPaint skip these lines.
        /// </summary>
        private Color _devColor;
        /// <summary>
        /// Fill color for the area between the curve and the center line; it starts as Color.Empty,
        /// so nothing is filled until it is set.
        /// </summary>
        private Color _fillCol;

        /// <summary>
        /// center coordinates of the items
        /// </summary>
        private ArrayList _areas;
        /// <summary>
        /// Visible range in item-position units, where item i sits at position i + 1. Both bounds
        /// at -1 mean the full range 0 .. Count + 1; otherwise SetScale keeps them inside that
        /// range.
        /// </summary>
        private float _minScale;
        private float _maxScale;

        /// <summary>
        /// Starts in full view, with both scale bounds at -1, sky-blue deviation lines and no fill.
        /// </summary>
        public DevControl()
        {
            _devColor  = Color.SkyBlue;
            _fillCol   = Color.Empty;
            _areas    = new ArrayList();
            
            this.ResetScale();
        }

        #region properties

        [System.ComponentModel.Category("Colors")]
        public Color DeviationColor
        {
            get
            {
                return _devColor;
            }
            set
            {
                // Only a real change calls OnLayoutChanged, so assigning the same color again
                // triggers no relayout.
                if(value != _devColor)
                {
                    _devColor = value;
                    OnLayoutChanged();
                }
            }
        }

        [System.ComponentModel.Category("Colors")]
        public Color FillColor
        {
            get
            {
                return _fillCol;
            }
            set
            {
                if(value != _fillCol)
                {
                    _fillCol = value;
                    OnLayoutChanged();
                }
            }
        }

        /// <summary>
        /// Vertical shifting is turned off here; ChangeSelection handles only left and right
        /// shifts.
        /// </summary>
        protected override bool ShiftUp
        {
            get { return false; }
        }

        protected override bool ShiftDown
        {
            get { return false; }
        }

        /// <summary>
        /// Pixels per item position, used by painting and by both hit-tests. It first clamps
        /// _maxScale to Count + 1, so a range left over from a longer list shrinks with the list.
        /// Example: Width 500, _padX 0.1 and 9 items in full view give 500 * 0.8 / 10 = 40 pixels
        /// per item.
        /// </summary>
        private float XOffset
        {
            get
            {
                _maxScale = Math.Min(_maxScale, _list.Count + 1);

                float width = (_minScale < 0 && _maxScale < 0)
                            ? _list.Count + 1
                            : (_maxScale - _minScale);

                return this.Width * (1 - _padX -_padX) / width;
            }
        }

        #endregion

        /// <summary>
        /// Both bounds at -1 is the full-view marker that the other methods test for with checks
        /// such as _minScale &lt; 0.
        /// </summary>
        private void ResetScale()
        {
            _minScale = _maxScale = -1;
        }

        /// <summary>
        /// Clamps the requested range to 0 .. Count + 1 and, if the result covers all of it, falls
        /// back to the full-view marker. Example with 9 items: SetScale(-2, 4) gives 0 .. 4, while
        /// SetScale(0, 12) resets both bounds to -1.
        /// </summary>
        private void SetScale(float min, float max)
        {
            int n = _list.Count + 1;
            _minScale = Math.Max(min, 0);
            _maxScale = Math.Min(max, n);

            if(_minScale <= 0 && _maxScale >= n)
            {
                ResetScale();
            }
        }

        /// <summary>
        /// Runs on a left-button release. A drag selects the dots inside the rectangle. Otherwise
        /// the base flags ZoomOut, Rescale, ShiftLeft and ShiftRight are checked in that order and
        /// the first one set is applied. With none set, the click toggles the dot under the cursor.
        /// </summary>
        private void ChangeSelection()
        {
            if(this.IsDragging)
            {
                if(_list.Count > 0)
                {
                    lock (_list.SyncRoot)
                    {
                        _list.Locked = true;

                        // The rectangle is converted to client pixels, and zero is the pixel x of
                        // position 0, moved left by _minScale steps when zoomed, using the same
                        // formula as OnPaint.
                        Rectangle r  = this.RectangleToClient(_rect);
                        float left   = LeftMargin;
                        float offset = this.XOffset;
                        float zero   = (_minScale < 0) ? left : left - _minScale * offset;
                        float min    = r.X - zero;
                        float max    = min + r.Width;
                        // Only indexes whose slot can fall inside the rectangle are scanned. The
                        // upper bound is clamped to Count and to the centers of the last paint, so
                        // _areas is not read past its end.
                        int imin     = (int) Math.Max(min / offset, 0);
                        int imax     = (int) Math.Min(Math.Min(max / offset, _list.Count), _areas.Count);
                        
                        // With Ctrl held, the rectangle adds to the existing selection instead of
                        // replacing it.
                        bool ctrl    = (Control.ModifierKeys & Keys.Control) == Keys.Control;

                        if(!ctrl)
                        {
                            _list.ClearSelected();
                        }

                        for(int i = imin; i < imax; i++)
                        {
                            PointF p = (PointF) _areas[i];

                            // The index range already limits the horizontal extent, so each stored
                            // center is tested only for its vertical position.
                            if(r.Y <= p.Y && p.Y <= r.Y + r.Height)
                            {
                                _list.SetSelected(i, true);
                            }
                        }

                        _list.Locked = false;
                    }
                }
            }
            else if(this.ZoomOut)
            {
                // Acts only when zoomed in; in full view there is no wider range to show.
                if(_minScale >= 0 || _maxScale >= 0)
                {
                    // Zooming out widens the range by half its width on each side. Whatever cannot
                    // be taken at the left because of the 0 limit is added to the right. Example:
                    // a range of 1..5 gives d = 2, min = 0, delta = 1, max = 8.
                    float d = 0.5f * (_maxScale - _minScale);

                    float min   = Math.Max(_minScale - d, 0);
                    float delta = min - (_minScale - d);
                    float max   = _maxScale + d + delta;

                    this.SetScale(min, max);
                    this.Invalidate();
                }
            }
            else if(this.Rescale)
            {
                if(_minScale >= 0 || _maxScale >= 0)
                {
                    this.ResetScale();
                    this.Invalidate();
                }
            }
            else if(this.ShiftLeft)
            {
                // Moves the range left by half its width but never past position 0. delta is then
                // recomputed as the distance actually moved, so the width stays the same. Example:
                // 1 .. 5 asks for 2 but can move only 1, giving 0 .. 4. In full view both bounds
                // are -1, delta comes out as -1 and nothing happens.
                float delta = 0.5f * (_maxScale - _minScale);
                float min = Math.Max(_minScale - delta, 0);

                delta = _minScale - min;

                if(delta > 0)
                {
                    this.SetScale(min, _maxScale - delta);
                    this.Invalidate();
                }
            }
            else if(this.ShiftRight)
            {
                // Mirror of the left shift, limited by Count + 1. Example with 9 items: 6 .. 9
                // asks for 1.5 but can move only 1, giving 7 .. 10, which SetScale keeps because
                // it does not start at 0.
                int n = _list.Count + 1;
                float delta = 0.5f * (_maxScale - _minScale);
                float max = Math.Min(_maxScale + delta, n);

                delta = max - _maxScale;

                if(delta > 0)
                {
                    this.SetScale(_minScale + delta, max);
                    this.Invalidate();
                }
            }
            else if(_list.Count > 0)
            {
                // A plain click is hit-tested against the dot centers stored by the last paint.
                lock (_list.SyncRoot)
                {
                    _list.Locked = true;

                    Point p = this.PointToClient(Control.MousePosition);
                    int mx  = p.X;
                    int my  = p.Y;

                    // A dot is hit when the cursor lies within half a step of its center in both x
                    // and y, which is a square box; at 40 pixels per item that is 20 pixels each
                    // way. The loop stops at the first hit, so overlapping dots resolve to the
                    // lowest index.
                    float tol = this.XOffset * 0.5f;

                    int index = -1;

                    for(int i = 0; i < _list.Count && i < _areas.Count && index < 0; i++)
                    {
                        PointF _pt = (PointF) _areas[i];

                        if((Math.Abs(mx - _pt.X) < tol) && (Math.Abs(my - _pt.Y) < tol))
                        {
                            index = i;
                        }
                    }

                    bool ctrl = (Control.ModifierKeys & Keys.Control) == Keys.Control;

                    if(index >= 0)
                    {
                        // The dot's state is read before any clearing, so a click without Ctrl on
                        // an already selected dot deselects it and leaves nothing selected.
                        bool b = _list.IsSelected(index);

                        if(!ctrl)
                        {
                            _list.ClearSelected();
                        }

                        _list.SetSelected(index, !b);
                    }
                    else if(!ctrl)
                    {
                        // A click on empty space clears the selection only without Ctrl; with Ctrl
                        // it changes nothing.
                        _list.ClearSelected();
                    }

                    _list.Locked = false;
                }
            }
        }

        /// <summary>
        /// Zooms to a dragged rectangle by converting its left and right pixel edges into item
        /// positions, using the same zero and step as OnPaint. A span of one position or less is
        /// ignored. Example: zero 50, 40 pixels per item and a rectangle from x 130 to 290 give
        /// positions 2 .. 6.
        /// </summary>
        private void ChangeScale()
        {
            if(_list.Count > 0)
            {
                Rectangle r  = this.RectangleToClient(_rect);

                float left   = LeftMargin;
                float offset = this.XOffset;
                float zero   = (_minScale < 0) ? left : left - _minScale * offset;

                float min    = (r.X            - zero) / offset;
                float max    = (r.X + r.Width  - zero) / offset;

                if(max - min > 1)
                {
                    this.SetScale(min, max);
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Paints the fill area, the axis lines, the curve, the deviation lines and dots, then the
        /// tick marks and labels, all inside the list's lock. Any exception is caught and its
        /// message is drawn in red in place of the rest of the plot.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            try
            {
                int n      = _list.Count;
                float left = LeftMargin;
                float right = RightMargin;
                float top   = TopMargin;
                float center = Center;
                float bottom = BottomMargin;

                float arrow = ArrowLength;

                float d     = 0.5F * arrow;

                float min   =  float.MaxValue;
                float max   =  float.MinValue;

                lock(_list.SyncRoot)
                {
                    for(int i = 0; i < n; i++)
                    {
                        float x = _list[i].Value;
                        
                        min = Math.Min(min, x);
                        max = Math.Max(max, x);
                    }

                    // The vertical scale is symmetric about the center line. The largest absolute
                    // value maps to the distance from center to top, so a value of len lands on
                    // the top margin and -len lands the same distance below center.
                    float len = Math.Max(Math.Abs(min), Math.Abs(max));

                    // don't allow all zeros as presentable data
                    len = Math.Max(len, 0.001F);

                    float zoom  = (center - top) / len;
                    
                    // Get the view offsets
                    float offset = this.XOffset;
                    float zero   = (_minScale < 0) ? left : left - _minScale * offset;

                    // draw filling area
                    if(_list.Count > 1 && !IsEmptyColor(_fillCol))
                    {
                        // The fill polygon runs through the dots, then to the center line under
                        // the last dot, then back along the center line to the first dot's x, and
                        // CloseFigure joins it up to the first dot.
                        using(System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath())
                        {
                            PointF _p0 = PointF.Empty;
                            PointF _pN = PointF.Empty;

                            // bloop marks the first item, whose point is only remembered as _pN;
                            // each later item adds a segment from the previous point.
                            bool bloop = true;

                            for(int i = 0; i < _list.Count; i++)
                            {
                                float x = zero + offset * (i + 1);
                                float y = center - _list[i].Value * zoom;

                                if (bloop)
                                {
                                    _pN = new PointF(x, y);
                                    bloop = false;
                                }
                                else
                                {
                                    path.AddLine(_p0.X, _p0.Y, x, y);
                                }

                                _p0 = new PointF(x, y);
                            }

                            path.AddLine(_p0.X, center, _pN.X, center);
                            path.CloseFigure();

                            using(Brush brush = new SolidBrush(_fillCol))
                            {
                                this.FillPath(g, brush, path);
                            }
                        }
                    }

                    if (!IsEmptyColor(_axis))
                    {
                        using (Pen pen = new Pen(_axis))
                        {
                            // The vertical axis runs from half the top margin down to half a top
                            // margin below the bottom margin, and the horizontal axis spans the
                            // full width at the center line.
                            float h = top * 0.5F;
                            float t = bottom + h;

                            DrawLine(g, pen, left, t, left, h);
                            DrawLine(g, pen, 0, center, Width, center);
                        }
                    }
                    
                    if(n > 0)
                    {
                        float itemSize = 0.5F * _itemSize;

                        Pen devPen = IsEmptyColor(_devColor) ? null : new Pen(_devColor);
                        
                        // _areas is rebuilt in item order on each paint that has items, so index i
                        // holds the center last drawn for item i, which both hit-tests rely on.
                        _areas.Clear();

                        // Draw the "Graph"

                        if(DrawCurve && !IsEmptyColor(_curveCol))
                        {
                            // draw Graph
                            using(Pen pen = new Pen(_curveCol))
                            {
                                float oldx = 0;
                                float oldy = 0;

                                for(int i = 0; i < n; i++)
                                {
                                    float x = zero + offset * (i + 1);
                                    float y = center - _list[i].Value * zoom;

                                    // The curve begins at the first dot, so segments are drawn
                                    // only from the second item on.
                                    if(i > 0)
                                    {
                                        DrawLine(g, pen, oldx, oldy, x, y);
                                    }
                                    
                                    oldx = x;
                                    oldy = y;
                                }
                            }
                        }

                        // Draw the Shape
                        using(Brush sel = new SolidBrush(_select))
                        using(Brush unsel = new SolidBrush(_unselect))
                        {
                            for(int i = 0; i < n; i++)
                            {
                                float x = zero + offset * (i + 1);
                                float y = center - _list[i].Value * zoom;

                                _areas.Add(new PointF(x, y));

                                if (devPen != null)
                                {
                                    DrawLine(g, devPen, x, y, x, center);
                                }

                                Brush b = this._list.IsSelected(i)
                                        ? sel
                                        : unsel;

                                // The brush follows the list's selection state, and each dot is a
                                // circle of diameter _itemSize centered on its point.
                                FillEllipse(g, b, x - itemSize, y - itemSize, _itemSize, _itemSize);
                            }
                        }    

                        // Draw the Axis
                        if(!IsEmptyColor(_axis))
                        {
                            using(Brush brush = new SolidBrush(ForeColor))
                            {
                                float textoffset = Font.Height * 0.5F;
                                // Tick spacing aims at about five steps over len, rounded up to 1,
                                // 2.5, 5 or 10 times a power of ten. Example: len 7 gives step
                                // 1.4, which rounds to 2.5, so ticks fall at ±2.5 and ±5.
                                double step = len / 5.0;
                                double log = Math.Log10(step);
                                double integrity = Math.Floor(log);
                                double reminder  = Math.Pow(10, log - integrity);
                                
                                if (reminder <= 1)
                                {
                                    reminder = 1;
                                }
                                else if (reminder <= 2.5)
                                {
                                    reminder = 2.5;
                                }
                                else if (reminder <= 5)
                                {
                                    reminder = 5;
                                }
                                else
                                {
                                    reminder = 10;
                                }

                                float dx    = (float) (reminder * Math.Pow(10, integrity));
                                float first = dx;
                                float max2  = (float) (Math.Floor(len / dx) * dx);
                                
                                using(Pen pen = new Pen(_axis))
                                {
                                    float previous = float.MinValue;

                                    for(float x = first; x <= max2; x += dx)
                                    {
                                        float y = center - x * zoom;

                                        DrawLine(g, pen, left - d, y, left + d, y);
                                        // A label pair is drawn only when the tick is more than
                                        // half a font height from the last labelled one, so dense
                                        // ticks keep their marks but lose their text.
                                        bool dots = Math.Abs(y - previous) > textoffset;

                                        if(dots) 
                                        {
                                            DrawString(g, this.FormatInv(x), brush, left + arrow, y - textoffset);
                                            previous = y;
                                        }

                                        y = center + x * zoom;

                                        DrawLine(g, pen, left - d, y, left + d, y);

                                        if(dots) 
                                        {
                                            DrawString(g, this.FormatInv(-x), brush, left + arrow, y - textoffset);
                                        }
                                    }

                                    // Draw the "Time Line"
                                    DrawLine(g, pen, left - arrow, top, left + arrow, top);
                                    DrawLine(g, pen, left - arrow, bottom, left + arrow, bottom);
                                    // The same markers are repeated one pixel outside the top and
                                    // bottom margins, which makes each marker two pixels thick.
                                    DrawLine(g, pen, left - arrow, top    - 1, left + arrow, top    - 1);
                                    DrawLine(g, pen, left - arrow, bottom + 1, left + arrow, bottom + 1);
                                }

                                // The item count is right-aligned to the right margin, level with
                                // the bottom margin.
                                string s = "Σ = " + n;
                                float sx = right - g.MeasureString(s, Font).Width;

                                this.DrawString(g, s, brush, sx, bottom - textoffset);

                                // Draw the X-Axis

                                double begin = (_minScale < 0) ? 0 : _minScale;
                                // The x labels cover the visible range in about ten steps, rounded
                                // up to 1, 2, 5 or 10 times a power of ten and never below 1. A
                                // tick at value x lies where item x - 1 is drawn, so the labels
                                // count items from 1. Example: 37 items in full view give step
                                // 3.7, which rounds to 5, with ticks at 0, 5, ..., 35.
                                double end   = (_maxScale < 0) ? _list.Count : _maxScale;

                                step = (end - begin) / 10;

                                log = Math.Log10(step);
                                integrity = Math.Floor(log);
                                reminder  = Math.Pow(10, log - integrity);
                                
                                if (reminder <= 1)
                                {
                                    reminder = 1;
                                }
                                else if (reminder <= 2)
                                {
                                    reminder = 2;
                                }
                                else if (reminder <= 5)
                                {
                                    reminder = 5;
                                }
                                else
                                {
                                    reminder = 10;
                                }

                                dx          = (float) Math.Max(1, reminder * Math.Pow(10, integrity));
                                first       = (float) (Math.Ceiling(begin / dx) * dx);

                                max2        = (float) (Math.Floor(end / dx) * dx);
                                
                                using(Pen pen = new Pen(_axis))
                                {
                                    for(float x = first; x <= max2; x += dx)
                                    {
                                        float xb = zero + offset * x;
                                        DrawLine(g, pen, xb, center - d, xb, center + d);
                                    }
                                }

                                // old_xb is the right edge of the last drawn label, and a label
                                // whose left edge would not clear it is skipped.
                                float old_xb = 0;

                                for(float x = first; x <= max2; x += dx)
                                {
                                    float xb = zero + offset * x;
                                    s      = this.FormatInv(x);
                                    sx     = g.MeasureString(s, Font).Width * 0.5F;

                                    if(xb - sx > old_xb)
                                    {
                                        this.DrawString(g, s, brush, xb - sx, center + textoffset);
                                        old_xb = xb + sx;
                                    }
                                }
                            }
                        }

                        if(devPen != null)
                        {
                            devPen.Dispose();
                        }
                    }
                }
            }
            catch(Exception ex) 
            {
                g.DrawString(ex.Message, this.Font, Brushes.Red, 0, 10);
            }

            // The base paint runs after the plot, also when painting failed.
            base.OnPaint (e);
        }

        #region Mouse Handling

        protected override void OnMouseDown(MouseEventArgs mea)
        {
            // Only the left button starts a rectangle; MoveRect is called on every move.
            if (mea.Button == MouseButtons.Left) this.InitRect(mea.X, mea.Y);

            base.OnMouseDown (mea);
        }

        protected override void OnMouseMove(MouseEventArgs mea)
        {
            this.MoveRect(mea.X, mea.Y);

            base.OnMouseMove(mea);
        }

        protected override void OnMouseUp(MouseEventArgs mea)
        {
            if (mea.Button == MouseButtons.Left)
            {
                // A release without a drag, or with Shift held, goes to ChangeSelection; a drag
                // while the base reports scaling becomes a zoom. Both run before FinishRect
                // receives the release point.
                if(!this.IsDragging || ((ModifierKeys & Keys.Shift) != 0))
                {
                    this.ChangeSelection();
                }
                else if(this.IsScaling)
                {
                    this.ChangeScale();
                }

                this.FinishRect(mea.X, mea.Y);
            }

            base.OnMouseUp (mea);
        }

        #endregion
    }
}
