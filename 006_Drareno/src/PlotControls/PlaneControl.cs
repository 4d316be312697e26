/*
 * Draws the points of a Point3dList as a 3D scene inside a shaded bounding box, mapped to screen
 * through a Projection (a TriParProjection from the constructor). Property setters store clamped
 * values and call OnLayoutChanged or Invalidate, and the list's events also invalidate, so each
 * change ends in a new OnPaint. OnPaint computes the data extents, optionally reserves a table of
 * them at the bottom, hands the remaining area and extents to the projection via SetBounds, then
 * paints hidden box faces, the z plane with its grid, the points, and the near faces in that
 * order. Mouse clicks step the two angles.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Drareno.PlotControls.Data;

namespace Drareno.PlotControls
{
    /// <summary>
    /// 3d view plane with axis orientation
    /// </summary>
    public class PlaneControl : ControlBase
    {
        /// <summary>
        /// Bounds enforced by the GridCount setter; the default of 10 is applied in the
        /// constructor.
        /// </summary>
        public static readonly int MinGridCount = 2;
        public static readonly int MaxGridCount = 25;
        public static readonly int DefaultGridCount = 10;
        /// <summary>
        /// Shared centred format for the table's labels and values, built once in the static
        /// constructor.
        /// </summary>
        static StringFormat SF_CENTER;

        /// <summary>
        /// Data source; its events are wired in the constructor and it is locked while painting.
        /// </summary>
        private Point3dList _list;

        private Color _cube, _back, _horPlane, _vertPlane, _axisPlane;
        private int _grid;
        private float _zAxis;
        private bool _autoZ;
        private bool _filled;
        private bool _drawHull;
        private bool _drawTable;
        /// <summary>
        /// Maps data points to screen; its bounds are set again on every paint and its angles are
        /// exposed as RotateX and RotateZ.
        /// </summary>
        private Projection _project;
        /// <summary>
        /// Kept in the range 0 to 1; OnPaint turns it into an alpha that caps the pens of the grid
        /// and points drawn over the near faces.
        /// </summary>
        private float _transp;

        static PlaneControl()
        {
            SF_CENTER = new StringFormat();
            SF_CENTER.Alignment = StringAlignment.Center;
        }

        /// <summary>
        /// Create plane control
        /// </summary>
        public PlaneControl()
        {
            _list = new Point3dList();
            // Both value and selection changes only repaint, since OnPaint derives everything from
            // the list each time.
            _list.ValuesChanged += OnListChanged;
            _list.SelectionChanged += OnListChanged;

            _cube = Color.DarkSlateGray;
            _back = Color.AntiqueWhite;
            _horPlane = Color.Beige;
            _vertPlane = Color.AliceBlue;
            _axisPlane = Color.White;
            _grid = DefaultGridCount;
            _zAxis = 0f;
            _autoZ = true;
            _filled = false;
            _drawHull = true;
            _drawTable = false;
            _transp = 0.3f;
            _project = new TriParProjection();
        }

        /// <summary>
        /// Collection of points
        /// </summary>
        [Category("Content")]
        public Point3dList Points
        {
            get { return _list; }
        }

        /// <summary>
        /// Transparency of 3d box
        /// </summary>
        [Category("Format")]
        public float Transparency
        {
            get { return _transp; }
            set
            {
                // Out-of-range input is clamped, so 1.5 becomes 1 and -0.2 becomes 0; layout is
                // refreshed only when the clamped value differs.
                float val = Math.Min(Math.Max(value, 0), 1);
                if (val != _transp)
                {
                    _transp = val;
                    OnLayoutChanged();
                }
            }
        }

        /// <summary>
        /// Draws 3d bounding box
        /// </summary>
        [Category("Format")]
        public bool DrawHull
        {
            get { return _drawHull; }
            set
            {
                if (value != _drawHull)
                {
                    _drawHull = value;
                    OnLayoutChanged();
                }
            }
        }

        /// <summary>
        /// Draws table with 3d extents
        /// </summary>
        [Category("Format")]
        public bool DrawTable
        {
            get { return _drawTable; }
            set
            {
                // This setter repaints on every assignment without a layout change; OnPaint reads
                // the flag and shrinks the plot area to make room.
                _drawTable = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Draws filled axis arrows
        /// </summary>
        [Category("Format")]
        public bool FilledArrows
        {
            get { return _filled; }
            set
            {
                if (_filled != value)
                {
                    _filled = value;
                    OnLayoutChanged();
                }
            }
        }

        /// <summary>
        /// Overrides ZAxis with data z-axis's middle point
        /// </summary>
        [Category("Format")]
        public bool AutoScaleZ
        {
            get { return _autoZ; }
            set
            {
                // When on, OnPaint ignores ZAxis and uses the middle of the data's Z range.
                if (_autoZ != value)
                {
                    _autoZ = value;
                    OnLayoutChanged();
                }
            }
        }

        /// <summary>
        /// Z-point of plane
        /// </summary>
        [Category("Format")]
        public float ZAxis
        {
            get { return _zAxis; }
            // Used only while AutoScaleZ is false, and then clamped in OnPaint to the data's Z
            // range.
            set
            {
                if (_zAxis != value)
                {
                    _zAxis = value;
                    OnLayoutChanged();
                }
            }
        }

        /// <summary>
        /// Normal-Xz orientation of plane
        /// </summary>
        [Category("Format")]
        public float RotateX
        {
            get { return _project.RotateX; }
            set
            {
                // Stored in the projection itself; layout is refreshed on every set, even for an
                // unchanged angle. The sign of the angle also decides which box faces OnPaint
                // paints behind and in front of the points.
                _project.RotateX = value;
                OnLayoutChanged();
            }
        }

        /// <summary>
        /// Normal-Xy orientation of plane
        /// </summary>
        [Category("Format")]
        public float RotateZ
        {
            get { return _project.RotateZ; }
            set
            {
                _project.RotateZ = value;
                OnLayoutChanged();
            }
        }

        /// <summary>
        /// Grid count
        /// </summary>
        [Category("Format")]
        public int GridCount
        {
            get { return _grid; }
            set
            {
                // Clamped to MinGridCount..MaxGridCount, so 0 becomes 2 and 40 becomes 25;
                // DrawGrid draws one more line than this count in each direction.
                int val = Math.Min(Math.Max(value, MinGridCount), MaxGridCount);
                if (val != _grid)
                {
                    _grid = val;
                    OnLayoutChanged();
                }
            }
        }

        /// <summary>
        /// Cube line color
        /// </summary>
        [Category("Colors")]
        public Color CubeColor
        {
            get { return _cube; }
            set
            {
                if (value != _cube)
                {
                    _cube = value;
                    OnLayoutChanged();
                }
            }
        }

        /// <summary>
        /// Color of back plane
        /// </summary>
        [Category("Colors")]
        public Color BackPlane
        {
            get { return _back; }
            set
            {
                if (value != _back)
                {
                    _back = value;
                    OnLayoutChanged();
                }
            }
        }

        /// <summary>
        /// Color of xy and x/y-crossed planes
        /// </summary>
        [Category("Colors")]
        public Color HorPlane
        {
            get { return _horPlane; }
            set
            {
                if (value != _horPlane)
                {
                    _horPlane = value;
                    OnLayoutChanged();
                }
            }
        }

        /// <summary>
        /// Color of side-walls
        /// </summary>
        [Category("Colors")]
        public Color VertPlane
        {
            get { return _vertPlane; }
            set
            {
                if (value != _vertPlane)
                {
                    _vertPlane = value;
                    OnLayoutChanged();
                }
            }
        }

        /// <summary>
        /// Color of xry axis-plane, i.e. zAxis plane
        /// </summary>
        [Category("Colors")]
        public Color AxisPlane
        {
            get { return _axisPlane; }
            set
            {
                if (value != _axisPlane)
                {
                    _axisPlane = value;
                    OnLayoutChanged();
                }
            }
        }

        protected override bool DrawZoomOut
        {
            get { return false; }
        }

        private void OnListChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// On paint notification
        /// </summary>
        /// <param name="e">Contains Graphics</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Point3d min;
            Point3d max;

            try
            {
                // With one point or none, GetMinMax widens the extents by 0.001 each way, so the
                // box and the projection scales never collapse to zero.
                _list.GetMinMax(out min, out max);

                float left = LeftMargin;
                float right = RightMargin;
                float top = TopMargin;
                float bottom = BottomMargin;

                // Alpha for the overlay pens: 0.3 gives 76, 1 gives 255.
                int alpha = (int)(_transp * 255);

                // The list stays locked for all drawing that enumerates it, including both
                // DrawPoints calls.
                lock (_list.SyncRoot)
                {
                    // The table needs the axis colour for its lines; afterwards the plot area is
                    // cut by three text rows.
                    if (DrawTable && !IsEmptyColor(_axis))
                    {
                        // draw table above and make it smaller
                        float height = Font.Height + 1;

                        // The width is split into nine units: X, Y and Z each get a two-unit value
                        // block starting at units 1, 4 and 7, with the axis letter in a half unit
                        // before it. A 900-pixel area gives units of 100, blocks starting 50, 350
                        // and 650 past left, letters in the 50 pixels before each.
                        float width = (right - left) / 9;
                        // Two rows, min and max, end exactly at the bottom margin.
                        float y = bottom - 2f * height;
                        float x0 = width * 0.5f;
                        float x = left - x0;
                        // Width of the row captions; the values fill the rest of each two-unit
                        // block.
                        float hw = g.MeasureString("max:", Font).Width + 2;

                        using (Brush b = new SolidBrush(ForeColor))
                        {
                            using (Pen p = new Pen(_axis))
                            {
                                // i takes the values 1, 4 and 7, one per axis.
                                for (int i = 1; i <= 9; i += 3)
                                {
                                    float x1 = x + i * width;

                                    DrawLine(g, p, x1, y, x1, bottom);
                                    DrawLine(g, p, x1 + width + width, y, x1 + width + width, bottom);

                                    // Three horizontal lines form the top, middle and bottom edges
                                    // of the two rows.
                                    for (int j = 0; j < 3; j++)
                                    {
                                        float y1 = y + j * height;
                                        DrawLine(g, p, x1, y1, x1 + width + width, y1);
                                    }

                                    DrawString(g, "min:", b, new RectangleF(x1, y, hw, height), SF_CENTER);
                                    DrawString(g, "max:", b, new RectangleF(x1, y + height, hw, height), SF_CENTER);
                                    string s;
                                    switch(i)
                                    {
                                        case 1:
                                            s = "X";
                                            break;
                                        case 4:
                                            s = "Y";
                                            break;
                                        default:
                                            s = "Z";
                                            break;
                                    }
                                    // The letter box starts half a row down, so it sits between
                                    // the min and max rows.
                                    DrawString(g, s, b, new RectangleF(x1 - x0, y + height * 0.5f, x0, height), SF_CENTER);
                                }
                            }

                            DrawString(g, Format(min.X), b, new RectangleF(x + 1 * width + hw, y, width + width - hw, height), SF_CENTER);
                            DrawString(g, Format(max.X), b, new RectangleF(x + 1 * width + hw, y + height, width + width - hw, height), SF_CENTER);

                            DrawString(g, Format(min.Y), b, new RectangleF(x + 4 * width + hw, y, width + width - hw, height), SF_CENTER);
                            DrawString(g, Format(max.Y), b, new RectangleF(x + 4 * width + hw, y + height, width + width - hw, height), SF_CENTER);

                            DrawString(g, Format(min.Z), b, new RectangleF(x + 7 * width + hw, y, width + width - hw, height), SF_CENTER);
                            DrawString(g, Format(max.Z), b, new RectangleF(x + 7 * width + hw, y + height, width + width - hw, height), SF_CENTER);
                        }

                        // Raises the plot's bottom by three rows, leaving one free row between
                        // plot and table.
                        bottom -= 3 * height;
                    }

                    // The projection needs the area and extents before any Project call below.
                    _project.SetBounds(left, right, top, bottom, min, max);

                    // With Z from 2 to 10, automatic mode gives 6; a fixed ZAxis of 15 is clamped
                    // to 10 and one of -3 to 2.
                    float zAxis = _autoZ ? (max.Z + min.Z) * 0.5f : Math.Max(Math.Min(_zAxis, max.Z), min.Z);

                    // Full-colour pens for the points drawn behind the near faces; they are
                    // replaced by alpha-capped ones before the second pass when the hull is drawn.
                    Pen sp0 = new Pen(_select);
                    Pen up0 = new Pen(_unselect);

                    if (DrawHull)
                    {
                        Pen pr = null;
                        Pen pr1 = null;
                        if (!IsEmptyColor(_cube))
                        {
                            pr = new Pen(_cube);
                            // Lighter outline for the hidden faces: 128 is added to each channel,
                            // capped at 255, so DarkSlateGray (47, 79, 79) gives (175, 207, 207).
                            pr1 = new Pen(Color.FromArgb(_cube.A, Math.Min(_cube.R + 128, 255), Math.Min(_cube.G + 128, 255), Math.Min(_cube.B + 128, 255)));
                        }

                        using (Brush backb = new SolidBrush(_back))
                        using (Brush horb = new SolidBrush(_horPlane))
                        using (Brush vertb = new SolidBrush(_vertPlane))
                        {
                            // Indices 0-3 have Y = min.Y and 4-7 have Y = max.Y; within each group
                            // X and Z run min/min, max/min, max/max, min/max.
                            Point3d[] pts = new Point3d[]{
                                new Point3d(min.X, min.Y, min.Z), // bottom-left
                                new Point3d(max.X, min.Y, min.Z), // bottom-right
                                new Point3d(max.X, min.Y, max.Z), // bottom-top-right
                                new Point3d(min.X, min.Y, max.Z), // bottom-top-left

                                new Point3d(min.X, max.Y, min.Z), // top-left
                                new Point3d(max.X, max.Y, min.Z), // top-right
                                new Point3d(max.X, max.Y, max.Z), // top-top-right
                                new Point3d(min.X, max.Y, max.Z)  // top-top-left
                            };

                            PointF[] pprs = _project.Project(pts);
                            PointF[] ppt;

                            // The Y = max face is always filled first, with the back colour.
                            ppt = new PointF[] { pprs[4], pprs[5], pprs[6], pprs[7] };	// top
                            FillPolygon(g, backb, ppt);
                            if (pr != null)
                                DrawPolygon(g, pr1, ppt);

                            // The sign of RotateX picks which Z face is hidden and painted now (Z
                            // = max for negative angles, Z = min otherwise); the other one is
                            // painted after the points.
                            if (RotateX < 0)
                                ppt = new PointF[] { pprs[3], pprs[2], pprs[6], pprs[7] };	// front
                            else
                                ppt = new PointF[] { pprs[0], pprs[1], pprs[5], pprs[4] };	// back

                            FillPolygon(g, horb, ppt);
                            if (pr != null)
                                DrawPolygon(g, pr1, ppt);

                            // Likewise RotateZ picks the hidden X face: X = min for non-negative
                            // angles, X = max for negative ones.
                            if (RotateZ >= 0)
                                ppt = new PointF[] { pprs[0], pprs[3], pprs[7], pprs[4] };	// left
                            else
                                ppt = new PointF[] { pprs[1], pprs[2], pprs[6], pprs[5] };	// right
                            FillPolygon(g, vertb, ppt);
                            if (pr != null)
                                DrawPolygon(g, pr1, ppt);

                            // z-Axis plane
                            if (!IsEmptyColor(_axisPlane))
                            {
                                // Rectangle spanning the full X and Y range at the chosen zAxis
                                // height.
                                Point3d p0 = new Point3d(min.X, min.Y, zAxis);
                                Point3d p1 = new Point3d(max.X, min.Y, zAxis);
                                Point3d p2 = new Point3d(max.X, max.Y, zAxis);
                                Point3d p3 = new Point3d(min.X, max.Y, zAxis);

                                ppt = new PointF[] { _project.Project(p0), _project.Project(p1), _project.Project(p2), _project.Project(p3) };

                                using (Brush axisb = new SolidBrush(_axisPlane))
                                {
                                    FillPolygon(g, axisb, ppt);
                                }
                            }

                            // First grid and point pass, drawn with full-colour pens over the
                            // hidden faces.
                            if (!IsEmptyColor(_axis))
                                DrawGrid(g, min, max, zAxis, new Pen(_axis));

                            DrawPoints(g, zAxis, sp0, up0);

                            // The near X and Z faces are the opposites of those chosen above;
                            // filling them covers whatever of the first pass lies behind, and they
                            // are outlined with the darker cube pen.
                            if (RotateZ < 0)
                                ppt = new PointF[] { pprs[0], pprs[3], pprs[7], pprs[4] };	// left
                            else
                                ppt = new PointF[] { pprs[1], pprs[2], pprs[6], pprs[5] };	// right
                            FillPolygon(g, vertb, ppt);
                            if (pr1 != null)
                                DrawPolygon(g, pr, ppt);

                            if (RotateX >= 0)
                                ppt = new PointF[] { pprs[3], pprs[2], pprs[6], pprs[7] };	// front
                            else
                                ppt = new PointF[] { pprs[0], pprs[1], pprs[5], pprs[4] };	// back

                            FillPolygon(g, horb, ppt);
                            if (pr1 != null)
                                DrawPolygon(g, pr, ppt);

                            // The Y = min face is only outlined, never filled.
                            ppt = new PointF[] { pprs[0], pprs[1], pprs[2], pprs[3] };	// bottom
                            if (pr1 != null)
                                DrawPolygon(g, pr, ppt);

                        }

                        // pr and pr1 are created together, so both exist whenever pr does.
                        if (pr != null)
                        {
                            pr.Dispose();
                            pr1.Dispose();
                        }
                    }

                    // Second grid pass with alpha capped by the transparency, so the grid shows
                    // through the near faces; this is also the only grid pass when the hull is
                    // off.
                    if (!IsEmptyColor(_axis))
                    {
                        // z-Axis grid
                        Pen p = new Pen(Color.FromArgb(Math.Min(_axis.A, alpha), _axis.R, _axis.G, _axis.B));
                        DrawGrid(g, min, max, zAxis, p);
                        p.Dispose();
                    }

                    // The alpha-capped pens are used only with a hull; without one, the
                    // full-colour pens draw the points once here.
                    if (DrawHull)
                    {
                        sp0 = new Pen(Color.FromArgb(Math.Min(_select.A, alpha), _select.R, _select.G, _select.B));
                        up0 = new Pen(Color.FromArgb(Math.Min(_unselect.A, alpha), _unselect.R, _unselect.G, _unselect.B));
                    }

                    DrawPoints(g, zAxis, sp0, up0);
                    sp0.Dispose();
                    up0.Dispose();
                }

                using (Brush b = new SolidBrush(ForeColor))
                {
                    // α shows RotateX at the top left, and β shows RotateZ right-aligned at the
                    // top right using its measured width.
                    string s = @"α = " + FormatInv(RotateX) + @"°";
                    DrawString(g, s, b, left + 2, top);

                    s = @"β = " + FormatInv(RotateZ) + @"°";
                    float w = g.MeasureString(s, Font).Width;
                    DrawString(g, s, b, right - w - 2, top);
                }
            }
            catch (Exception ex)
            {
                // A failure while painting is shown as red text instead of propagating, and the
                // base paint still runs.
                g.DrawString(ex.Message, Font, Brushes.Red, 0, 10);
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Each point gets a stem from its projection onto the zAxis plane to its real position, a
        /// 4-pixel dot at the stem's foot, and a chevron tipped at the point.
        /// </summary>
        private void DrawPoints(Graphics g, float zAxis, Pen sp0, Pen up0)
        {
            float lineH = ItemSize;
            // Chevron half-width, about a third of ItemSize.
            float w = lineH * 0.333f;

            foreach (Point3d p in _list)
            {
                float sx, sy, x, y;
                _project.Project(new Point3d(p.X, p.Y, zAxis), out sx, out sy);
                _project.Project(p, out x, out y);

                DrawLine(g, up0, sx, sy, x, y);
                FillEllipse(g, up0.Brush, sx - 2, sy - 2, 4, 4);

                // If the foot lies above the point on screen, the chevron's arms rise toward it;
                // otherwise they drop.
                float y2 = sy < y ? y - lineH : y + lineH;
                PointF[] pprs = new PointF[] { new PointF(x - w, y2), new PointF(x, y), new PointF(x + w, y2) };

                // FilledArrows chooses between a filled triangle and an open two-segment line.
                if (_filled)
                    FillPolygon(g, sp0.Brush, pprs);
                else
                    DrawLines(g, sp0, pprs);
            }
        }

        /// <summary>
        /// Draws _grid + 1 lines parallel to Y and _grid + 1 parallel to X on the plane Z = zAxis
        /// across the box. With X from 0 to 5 and 10 cells, dx is 0.5 and lines fall at 0, 0.5, up
        /// to 5.
        /// </summary>
        private void DrawGrid(Graphics g, Point3d min, Point3d max, float zAxis, Pen p)
        {
            float dx = (max.X - min.X) / _grid;
            for (int i = 0; i <= _grid; i++)
            {
                Point3d pt0 = new Point3d(min.X + i * dx, min.Y, zAxis);
                Point3d pt1 = new Point3d(min.X + i * dx, max.Y, zAxis);
                DrawLine(g, p, _project.Project(pt0), _project.Project(pt1));
            }

            dx = (max.Y - min.Y) / _grid;
            for (int i = 0; i <= _grid; i++)
            {
                Point3d pt0 = new Point3d(min.X, min.Y + i * dx, zAxis);
                Point3d pt1 = new Point3d(max.X, min.Y + i * dx, zAxis);
                DrawLine(g, p, _project.Project(pt0), _project.Project(pt1));
            }
        }

        /// <summary>
        /// Left clicks either reset the projection when the base class's Rescale flag is set, or
        /// step an angle by 5 degrees according to the Shift flags, checked in that order; the
        /// angle setters refresh the layout.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs mea)
        {
            if (mea.Button == MouseButtons.Left)
            {
                if (Rescale)
                {
                    // Reset only repaints here; OnLayoutChanged is not called.
                    _project.Reset();
                    this.Invalidate();
                }
                else if (ShiftUp)
                    RotateX += 5;
                else if (ShiftDown)
                    RotateX -= 5;
                else if (ShiftLeft)
                    RotateZ += 5;
                else if (ShiftRight)
                    RotateZ -= 5;
            }
            
            base.OnMouseUp(mea);
        }
    }
}
