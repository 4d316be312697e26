/*
 * Draws a DeviationList as a polar plot and lets the user zoom, pan and select points. Each
 * Point2d is drawn with X as the angle in degrees and Y as a radius between the inner ring and the
 * outer ring. OnPaint works out the pixel scale, draws rings, axes, ticks, curve, markers and
 * labels, and records each point's screen position in _areas. DoDragging and ChangeSelection use
 * those positions from the last paint to decide which points are hit. The zoom commands change a
 * zoom window given by a centre and a radius in normalized units, and TransformPoint applies that
 * window to every drawn coordinate.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using Drareno.PlotControls.Data;

namespace Drareno.PlotControls
{
	public class PolarPlotControl : PlotControlBase
	{
		// configuration constants
		public static readonly float MinZoomScale = 0.02f;
		/// <summary>
		/// Bounds for InnerRadius, which is the fraction of _delta at which the smallest value is
		/// drawn.
		/// </summary>
		public static readonly float MinInnerRadius = 0.2f;
		public static readonly float MaxInnerRadius = 0.8f;
		public static readonly float DefaultInnerRadius = 0.5f;
		/// <summary>
		/// Threshold on pixels per normalized unit (_delta/_zoomRad). At or above it, one-degree
		/// ticks and angle labels are drawn; at twice this value, the labels come every 5 degrees
		/// instead of every 15.
		/// </summary>
		private static readonly float SCALE_FACTOR = 400.0f;
		// format fields
		private float _inner;
		private Color _maxCol;
		private Color _minCol;
		private Color _rngCol;
		private bool _closed;
		// drawing fields
		private ArrayList _areas;
		/// <summary>
		/// Zoom window in units of _delta: centre (0,0) with radius 1 shows the whole plot, and
		/// radius 0.5 magnifies it twice.
		/// </summary>
		private float _zoomCtrX;
		private float _zoomCtrY;
		private float _zoomRad;
		/// <summary>
		/// Set at the start of OnPaint: _mid and _center are the screen centre, and _delta is half
		/// the smaller side of the plot area in pixels.
		/// </summary>
		private float _mid;
		private float _center;
		private float _delta;
		/// <summary>
		/// Position and half-width of the last axis label drawn, so that overlapping labels can be
		/// skipped.
		/// </summary>
		private float _oldX;
		private float _oldY;
		private float _oldW2;
		/// <summary>
		/// Initializes a new polar plot control.
		/// </summary>
		public PolarPlotControl()
		{
			// init format fields
			_inner = DefaultInnerRadius;
			_maxCol = Color.LightSteelBlue;
			_minCol = Color.LightSteelBlue;
			_rngCol = Color.Transparent;
			_closed = false;
			// init drawing fields
			_areas = new ArrayList();
			_zoomCtrX = 0;
			_zoomCtrY = 0;
			_zoomRad = 1;
		}

		[Category("Format")]
		public float InnerRadius
		{
			get { return _inner; }

			set
			{
				// Clamps the value to [0.2, 0.8] and re-lays out only on a change, so setting 0.9
				// stores 0.8.
				float r = Math.Min(Math.Max(value, MinInnerRadius), MaxInnerRadius);
				if (r != _inner) {
					_inner = r;
					OnLayoutChanged();
				}
			}
		}

		[Category("Format")]
		public bool IsClosed
		{
			get { return _closed; }

			set
			{
				if (value != _closed) {
					_closed = value;
					OnLayoutChanged();
				}
			}
		}

		[Category("Colors")]
		public Color OuterColor
		{
			get { return _maxCol; }

			set
			{
				if (value != _maxCol) {
					_maxCol = value;
					OnLayoutChanged();
				}
			}
		}

		[Category("Colors")]
		public Color InnerColor
		{
			get { return _minCol; }

			set
			{
				if (value != _minCol) {
					_minCol = value;
					OnLayoutChanged();
				}
			}
		}

		[Category("Colors")]
		public Color RangeColor
		{
			get { return _rngCol; }

			set
			{
				if (value != _rngCol) {
					_rngCol = value;
					OnLayoutChanged();
				}
			}
		}

		/// <summary>
		/// The radius is clamped to [MinZoomScale, 1], and the centre is pulled back toward the
		/// origin so the window stays inside the unit disk. With rad 0.5 and centre (0.8, 0), maxr
		/// is 0.5 and the centre becomes (0.5, 0).
		/// </summary>
		private void SetZoom(float cx, float cy, float rad)
		{
			// calculate new radius
			rad = Math.Min(Math.Max(rad, MinZoomScale), 1.0f);
			// calculate new center
			float maxr = 1.0f - rad;
			float r = (float)Math.Sqrt(cx*cx + cy*cy);
			float f = Math.Min(r, maxr);
			// A zero-length centre vector would divide by zero, so it maps straight to the origin.
			_zoomCtrX = (r > 0.0f) ? (cx/r)*f : 0.0f;
			_zoomCtrY = (r > 0.0f) ? (cy/r)*f : 0.0f;
			_zoomRad = rad;
			// apply
			Invalidate();
		}
		
		protected override void DoDragging()
		{
			// Rubber-band selection. While the list lock is held and Locked is true, every marker
			// whose cached screen position lies inside the dragged rectangle is selected.
			if (_list.Count > 0) {
				lock (_list.SyncRoot) { // synchronized
					_list.Locked = true;
					bool ctrl = ((ModifierKeys & Keys.Control) == Keys.Control);
					// Without Ctrl the rectangle replaces the current selection; with Ctrl it adds
					// to it.
					if (!ctrl)
						_list.ClearSelected();
					Rectangle selectRect = RectangleToClient(_rect);
					// Index i of _areas is used as a list index, which relies on OnPaint adding
					// positions in list order.
					for (int i = 0; i < _areas.Count; i++) {
						PointF loc = (PointF)_areas[i];
						if (selectRect.X <= loc.X && loc.X <= selectRect.X+selectRect.Width &&
							selectRect.Y <= loc.Y && loc.Y <= selectRect.Y+selectRect.Height)
						{
							_list.SetSelected(i, true);
						}
					}
					_list.Locked = false;
				} // synchronized
			}
		}
		
		/// <summary>
		/// Click selection. The first marker whose cached position lies less than ItemSize from the
		/// mouse on both axes is toggled.
		/// </summary>
		protected override void ChangeSelection()
		{
			if (_list.Count > 0) {
				lock (_list.SyncRoot) { // synchronized
					_list.Locked = true;
					// find measure point near mouse location
					Point mpos = PointToClient(Control.MousePosition);
					int mx = mpos.X;
					int my = mpos.Y;
					float r2 = ItemSize;
					// search matching point
					int idx = -1;
					for (int i = 0; i < _areas.Count && idx < 0; i++) {
						PointF loc = (PointF)_areas[i];
						if (Math.Abs(mx - loc.X) < r2 && Math.Abs(my - loc.Y) < r2)
							idx = i;
					}
					bool ctrl = ((ModifierKeys & Keys.Control) == Keys.Control);
					if (idx >= 0) {
						// The old state is read before clearing. Without Ctrl, clicking a selected
						// point therefore leaves nothing selected, and clicking an unselected one
						// leaves only it selected.
						bool curSel = _list.IsSelected(idx);
						if (!ctrl)
							_list.ClearSelected();
						_list.SetSelected(idx, !curSel);
					} else {
						if (!ctrl)
							_list.ClearSelected();
					}
					_list.Locked = false;
				} // synchronized
			}
		}
		
		protected override void DoZoomOut()
		{
			if (_zoomRad < 1.0f) {
				// Doubles the window radius; SetZoom caps it at 1 and re-centres it.
				SetZoom(_zoomCtrX, _zoomCtrY, _zoomRad*2.0f);
			}
		}

		protected override void DoRescale()
		{
			if (_zoomRad < 1.0f) {
				SetZoom(0, 0, 1);
			}
		}

		protected override void DoShiftLeft()
		{
			if (_zoomRad < 1.0f) {
				// Each shift moves the window centre by half its radius, and SetZoom keeps it
				// inside the disk.
				SetZoom(_zoomCtrX - _zoomRad*0.5f, _zoomCtrY, _zoomRad);
			}
		}

		protected override void DoShiftRight()
		{
			if (_zoomRad < 1.0f) {
				SetZoom(_zoomCtrX + _zoomRad*0.5f, _zoomCtrY, _zoomRad);
			}
		}

		protected override void DoShiftUp()
		{
			if (_zoomRad < 1.0f) {
				SetZoom(_zoomCtrX, _zoomCtrY - _zoomRad*0.5f, _zoomRad);
			}
		}

		protected override void DoShiftDown()
		{
			if (_zoomRad < 1.0f) {
				SetZoom(_zoomCtrX, _zoomCtrY + _zoomRad*0.5f, _zoomRad);
			}
		}

		protected override void ChangeScale()
		{
			// Zooms to the dragged rectangle. The rectangle is clipped to the plot area, and its
			// centre and half-size are converted to normalized units relative to the current
			// window.
			Rectangle sr = RectangleToClient(_rect);
			// calculate dimensions
			float l = LeftMargin;
			float t = TopMargin;
			float cw = RightMargin - l;
			float ch = BottomMargin - t;
			// calculate screen size
			float rad = cw*0.5f;
			float cy = ch*0.5f;
			// scr is the pixel radius of the unit circle: half the smaller side of the plot area.
			float scr = Math.Min(cy, rad);
			// evaluate selection
			float l1 = Math.Max(sr.X - l, 0.0f);
			float t1 = Math.Max(sr.Y - t, 0.0f);
			float r1 = Math.Min(sr.X - l + sr.Width, cw);
			float b1 = Math.Min(sr.Y - t + sr.Height, ch);
			// Offset of the rectangle's centre from the plot centre, in units of scr, clamped to
			// [-1, 1].
			float ncx = ((l1 + r1)*0.5f - rad)/scr;
			float ncy = ((t1 + b1)*0.5f - cy)/scr;
			ncx = Math.Max(Math.Min(ncx, 1.0f), -1.0f);
			ncy = Math.Max(Math.Min(ncy, 1.0f), -1.0f);
			float nr = Math.Max(r1 - l1, b1 - t1)*0.5f/scr;
			// apply
			if (_zoomRad*nr >= MinZoomScale) {
				// The new window is composed with the current one. With _zoomRad 0.5 and a
				// rectangle of half-size 0.4·scr centred 0.2·scr right of the middle, the centre
				// moves by 0.1 and the radius becomes 0.2. The step is skipped if the result would
				// fall below MinZoomScale.
				SetZoom(_zoomCtrX + ncx*_zoomRad, _zoomCtrY + ncy*_zoomRad, _zoomRad*nr);
			}
		}

		private Pen GetDashedPen(Color col)
		{
			// The pen is created 5 wide and scaled by 0.2, so the dashed stroke is drawn one unit
			// wide.
			Pen pen = new Pen(col, 5);
			pen.DashStyle = DashStyle.Dash;
			pen.ScaleTransform(0.2f, 0.2f);
			return pen;
		}

		private void TransformPoint(ref float x, ref float y)
		{
			// Maps a coordinate given in pixels around the plot centre at full view into pixels in
			// the zoomed view. With _zoomRad 0.5 and centre (0,0), a point at _delta/2 lands at
			// _delta.
			float f = _delta/_zoomRad;
			x = (x/_delta - _zoomCtrX)*f;
			y = (y/_delta - _zoomCtrY)*f;
		}
		
		private void DrawLinePol(Graphics g, Pen p, float x0, float y0, float x1, float y1)
		{
			TransformPoint(ref x0, ref y0);
			TransformPoint(ref x1, ref y1);
			DrawLine(g, p, _mid + x0, _center + y0, _mid + x1, _center + y1);
		}

		private void DrawRelLine(Graphics g, Pen p, float x0, float y0, float dx, float dy)
		{
			TransformPoint(ref x0, ref y0);
			DrawLine(g, p, 
				_mid + x0 - dx, _center + y0 - dy, 
				_mid + x0 + dx, _center + y0 + dy);
		}

		private void DrawRadLine(Graphics g, Pen p, float phi, float rad, float drad)
		{
			float cy = (float)Utils.SinD(phi);
			float cx = (float)Utils.CosD(phi);
			float r0 = rad-drad;
			float x0 = r0*cx;
			// Y is negated because screen y grows downward, so 0° points right and 90° points up.
			float y0 = -r0*cy;
			float r1 = rad+drad;
			float x1 = r1*cx;
			float y1 = -r1*cy;
			DrawLinePol(g, p, x0, y0, x1, y1);
		}

		private void DrawCircle(Graphics g, Pen p, float rad)
		{
			float x = -rad, y = -rad;
			// The diameter is divided by _zoomRad to match the magnification that TransformPoint
			// applies.
			float size = (rad + rad)/_zoomRad;
			TransformPoint(ref x, ref y);
			DrawEllipse(g, p, _mid + x, _center + y, size, size);
		}

		private void FillCircle(Graphics g, Brush b, float rad)
		{
			float x = -rad, y = -rad;
			float size = (rad + rad)/_zoomRad;
			TransformPoint(ref x, ref y);
			FillEllipse(g, b, _mid + x, _center + y, size, size);
		}

		private void FillCircle(Graphics g, Brush b, float x, float y)
		{
			// transform coordinates
			float size = ItemSize;
			// The markers keep a fixed ItemSize diameter at any zoom; only their centre is
			// transformed.
			float r2 = size*0.5f;
			TransformPoint(ref x, ref y);
			FillEllipse(g, b, _mid + x - r2, _center + y - r2, size, size);
		}

		private void ResetDrawStringState()
		{
			// Clears the last-label memory so the next pass along an axis starts without
			// collisions.
			_oldX = float.MinValue;
			_oldY = float.MinValue;
			_oldW2 = 0;
		}

		/// <summary>
		/// Draws one scale value twice: under the horizontal axis at (x, 0) and beside the vertical
		/// axis at (0, -x).
		/// </summary>
		private void DrawString(Graphics g, string cs, Brush br, float x)
		{
			// calculate basic values
			float cy = Font.Height*0.5f;
			float cx = g.MeasureString(cs, Font).Width*0.5f;
			// calculate position on the horizontal axis
			float x1 = x;
			float y1 = 0.0f;
			TransformPoint(ref x1, ref y1);
			// calculate position on the vertical axis
			float x2 = 0.0f;
			float y2 = -x;
			TransformPoint(ref x2, ref y2);
			// calculate minimum vertical distance
			float mindy = Font.Height*0.75f;
			// draw single strings
			if (_oldX == float.MinValue || Math.Abs(x1 - _oldX) > cx + _oldW2) {
				// The horizontal label is skipped if it would overlap the previous one, judged by
				// the two half-widths.
				DrawString(g, cs, br, _mid + x1 - cx, _center + y1 + cy);
				_oldX = x1;
				_oldW2 = cx;
			}
			// The vertical label is skipped if it lies within 0.75 font heights of the previous
			// one.
			if (_oldY == float.MinValue || Math.Abs(y2 - _oldY) > mindy) {
				DrawString(g, cs, br, _mid + x2 + cy, _center + y2 - cy);
				_oldY = y2;
			}
		}

		/// <summary>
		/// Writes an angle just outside the angle tick at phi. It shifts left in the left half and
		/// upward in the upper half, and is not drawn at multiples of 90°, where the axes lie.
		/// </summary>
		private void DrawLabel(Graphics g, Brush br, float phi, float rad, float drad)
		{
			// transform polar coordinates
			float cy = (float)Utils.SinD(phi);
			float cx = (float)Utils.CosD(phi);
			float r1 = rad+drad;
			float x1 = r1*cx;
			float y1 = -r1*cy;
			TransformPoint(ref x1, ref y1);
			// transform sign to coordinates
			string cs = ((int)phi).ToString();
			if (phi > 90 && phi <= 270)
				x1 -= g.MeasureString(cs, Font).Width;
			if (phi < 180)
				y1 -= Font.Height;
			// draw annotation
			if (phi/90 != Math.Round(phi/90))
				DrawString(g, cs, br, _mid + x1, _center + y1);
		}

		private string FormatUnsInv(double val)
		{
			// Scale labels show magnitudes without a sign.
			return FormatInv(Math.Abs(val));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Get the used graphics context
			Graphics g = e.Graphics;
			// Any exception while painting is caught and its message is drawn in red, and
			// base.OnPaint still runs.
			try {
				// calculate min/max
				Point2d min, max;
				// Only min.Y and max.Y are used below; they set the radial value range.
				_list.GetMinMax(out min, out max);
				// calculate dimensions
				_mid = Middle;
				_center = Center;
				float L = LeftMargin, R = RightMargin;
				float T = TopMargin, B = BottomMargin;
				float W = R - L;
				float H = B - T;
				// calculate scale and limits
				_delta = Math.Min(W, H)*0.5f;
				float m2 = _delta;
				float mrad = _delta*_inner;
				// Forcing smin ≤ -0.001 and smax ≥ 0.001 keeps zero inside the range and makes sdy
				// positive, so the division that follows cannot be by zero.
				float smin = Math.Min(min.Y, -0.001f);
				float smax = Math.Max(max.Y, 0.001f);
				float sdy = smax - smin;
				// dy is pixels per value unit, so a value v is drawn at radius (v - smin)·dy +
				// mrad and smin lands on the inner ring.
				float dy = (m2 - mrad)/sdy;
				// abase is the radius of the value zero, used as the baseline circle.
				float abase = ((float)0 - smin)*dy + mrad;
				float s2 = ArrowLength;
				float s05 = s2*0.5f;
				// lock synchronized
				lock (_list.SyncRoot) {
					// draw ranges
					if (!IsEmptyColor(_rngCol)) {
						// The band between the inner and outer rings is filled by painting the
						// outer disk and then covering the inner disk with the background colour.
						Brush lb = new SolidBrush(_rngCol);
						FillCircle(g, lb, m2);
						lb.Dispose();
						lb = new SolidBrush(BackColor);
						FillCircle(g, lb, mrad);
						lb.Dispose();
					}
					// draw graph
					if (_list.Count > 2 && !IsEmptyColor(_fillCol)) {
						// The zero circle and the polyline through the points go into one path.
						// With the path's default alternate fill mode, the overlap cancels, so the
						// area between the curve and the zero circle is filled. This needs at
						// least three points.
						GraphicsPath path = new GraphicsPath();
						float f1 = -abase;
						float f2 = -abase;
						float f3 = (abase + abase)/_zoomRad;
						TransformPoint(ref f1, ref f2);
						path.AddEllipse(_mid + f1, _center + f2, f3, f3);
						path.CloseFigure();
						Point2d lval = null;
						foreach (Point2d val in _list) {
							if (lval != null) {
								float x, y, r, x1, y1, x2, y2;
								x = (float)Utils.SinD(lval.X);
								y = (float)Utils.CosD(lval.X);
								r = (lval.Y - smin)*dy + mrad;
								x1 = r*y;
								y1 = -r*x;
								x = (float)Utils.SinD(val.X);
								y = (float)Utils.CosD(val.X);
								r = (val.Y - smin)*dy + mrad;
								x2 = r*y;
								y2 = -r*x;
								TransformPoint(ref x1, ref y1);
								TransformPoint(ref x2, ref y2);
								path.AddLine(_mid + x1, _center + y1, _mid + x2, _center + y2);
							}
							lval = val;
						}
						path.CloseFigure();
						Brush bFill = new SolidBrush(_fillCol);
						FillPath(g, bFill, path);
						bFill.Dispose();
						path.Dispose();
					}
					// draw axes
					if (!IsEmptyColor(_axis)) {
						Pen pen = new Pen(_axis);
						// The axes run from half a margin beyond the plot edges, with arrowheads
						// at the top and the right, written in full-view pixel coordinates before
						// transformation.
						float cy0 = T*0.5f;
						float cy2 = -_center + cy0;
						float cy3 = B - _center + cy0;
						DrawLinePol(g, pen, 0, cy3, 0, cy2);
						DrawLinePol(g, pen, -s05, cy2 + s2, 0, cy2);
						DrawLinePol(g, pen, s05, cy2 + s2, 0, cy2);
						float cx0 = L*0.5f;
						float cx2 = -_mid + cx0;
						float cx3 = R - _mid + cx0;
						DrawLinePol(g, pen, cx2, 0, cx3, 0);
						DrawLinePol(g, pen, cx3 - s2, -s05, cx3, 0);
						DrawLinePol(g, pen, cx3 - s2, +s05, cx3, 0);
						// The circle at abase marks the value zero.
						DrawCircle(g, pen, abase);
						pen.Dispose();
					}
					// draw ranges
					if (!IsEmptyColor(_minCol)) {
						Pen pd = GetDashedPen(_minCol);
						DrawCircle(g, pd, mrad);
						pd.Dispose();
					}
					if (!IsEmptyColor(_maxCol)) {
						Pen pd = GetDashedPen(_maxCol);
						DrawCircle(g, pd, m2);
						pd.Dispose();
					}
					// draw curve
					if (_list.Count > 0 && DrawCurve && !IsEmptyColor(_curveCol)) {
						// create pen
						Pen pen = new Pen(_curveCol);
						// iterate all values
						PointF last = new PointF();
						bool firstFix = true;
						foreach (Point2d val in _list) {
							// calculate coordinate
							float cx = (float)Utils.SinD(val.X);
							float cy = (float)Utils.CosD(val.X);
							float r = (val.Y-smin)*dy + mrad;
							float x = r*cy;
							float y = -r*cx;
							// draw line to last coordinate
							if (firstFix)
								firstFix = false;
							else
								DrawLinePol(g, pen, x, y, last.X, last.Y);
							last = new PointF(x, y);
						}
						// close curve
						if (_closed && _list.Count > 1) {
							// When IsClosed is set, the last point is joined back to the first.
							Point2d first = _list[0];
							float cx = (float)Utils.SinD(first.X);
							float cy = (float)Utils.CosD(first.X);
							float r = (first.Y-smin)*dy + mrad;
							float fx = r*cy;
							float fy = -r*cx;
							DrawLinePol(g, pen, fx, fy, last.X, last.Y);
						}
						// release resources
						pen.Dispose();
					}
					// iterate scale x-axis
					double range = Math.Max(Math.Abs(smax), Math.Abs(smin))/8.0;
					// The step is found from one eighth of the largest magnitude. Its mantissa is
					// rounded up to 1, 2.5, 5 or 10 and doubled.
					double lgrg = Math.Log10(range);
					double plgrg = Math.Floor(lgrg);
					double fplgrg = Math.Pow(10.0, lgrg-plgrg);
					if (fplgrg <= 1.0)
						fplgrg = 1.0;
					else if (fplgrg <= 2.5)
						fplgrg = 2.5;
					else if (fplgrg <= 5.0)
						fplgrg = 5.0;
					else
						fplgrg = 10.0;
					// For smax 37 and smin -0.001: range 4.625 gives mantissa 5 and step 10, so s0
					// is 0 and s1 is 30.
					double stepsz = (2.0*fplgrg)*Math.Pow(10.0, plgrg);
					double s0 = Math.Ceiling(smin/stepsz)*stepsz;
					double s1 = Math.Floor(smax/stepsz)*stepsz;
					if (!IsEmptyColor(_axis)) {
						Pen pen = new Pen(_axis);
						// draw scale on x-axis
						for (double s = s0; s <= s1; s += stepsz) {
							float sv = (float)((s-smin)*dy + mrad);
							// Ticks within 5 pixels of the zero circle are left out, so the tick
							// for value 0 is never drawn.
							if (Math.Abs(sv - abase) > 5) {
								DrawRelLine(g, pen, sv, 0, 0, s05);
								DrawRelLine(g, pen, 0, -sv, s05, 0);
								// The negative halves of the axes get ticks only when zoomed in to
								// a radius of 0.5 or less.
								if (_zoomRad <= 0.5f) {
									DrawRelLine(g, pen, -sv, 0, 0, s05);
									DrawRelLine(g, pen, 0, sv, s05, 0);
								}
							}
						}
						// draw angular scale
						for (int sv = 0; sv < 360; sv += 15) {
							DrawRadLine(g, pen, sv, abase, s05);
						}
						// Once the magnification reaches SCALE_FACTOR, one-degree ticks are added,
						// and every fifth one is longer.
						if (_delta/_zoomRad >= SCALE_FACTOR) {
							float s1s = s05*0.5f;
							float s2s = s05*0.25f;
							for (int sv = 0; sv < 360; sv++) {
								DrawRadLine(g, pen, sv, abase, sv % 5 == 0 ? s1s : s2s);
							}
						}
						pen.Dispose();
					}
					// draw data
					Pen pd2 = (!IsEmptyColor(_devCol) ? new Pen(_devCol) : null);
					// Each marker's screen position is stored after drawing, for later hit tests.
					_areas.Clear();
					Pen selPen = new Pen(_select);
					Pen unselPen = new Pen(_unselect);
					foreach (Point2d val in _list) {
						float cx = (float)Utils.SinD(val.X);
						float cy = (float)Utils.CosD(val.X);
						float r = (val.Y - smin)*dy + mrad;
						float x = r*cy;
						float y = -r*cx;
						float bx = abase*cy;
						float by = -abase*cx;
						if (pd2 != null) {
							DrawLinePol(g, pd2, x, y, bx, by);
						}
						Pen kp = val.Selected ? selPen : unselPen;
						FillCircle(g, kp.Brush, x, y);
						TransformPoint(ref x, ref y);
						PointF pt = new PointF(x + _mid, y + _center);
						// The stored position is the marker's centre in client pixels.
						_areas.Add(pt);
					}
					unselPen.Dispose();
					selPen.Dispose();
					if (pd2 != null) 
						pd2.Dispose();
					// draw string
					Brush pb = new SolidBrush(ForeColor);
					// Negative values are labelled from s0 upward and positive values from s1
					// downward. Each pass therefore starts at the outer end, and the overlap
					// checks drop labels toward zero.
					ResetDrawStringState();
					// iterate scale x-axis
					for (double s = s0; s < 0; s += stepsz) {
						float sv = (float)((s-smin)*dy + mrad);
						if (Math.Abs(sv - abase) > 5) {
							DrawString(g, FormatUnsInv(s), pb, sv);
						}
					}
					// Positive labels start from a fresh last position carried over from the
					// negative pass, so the two passes can also suppress each other near zero.
					for (double s = s1; s > 0; s -= stepsz) {
						float sv = (float)((s-smin)*dy + mrad);
						if (Math.Abs(sv - abase) > 5) {
							DrawString(g, FormatUnsInv(s), pb, sv);
						}
					}
					// iterate scale y-axis
					if (_zoomRad <= 0.5f) {
						// The opposite axis halves are labelled (via -sv) only when their ticks
						// are drawn.
						ResetDrawStringState();
						for (double s = s0; s < 0; s += stepsz) {
							float sv = (float)((s-smin)*dy + mrad);
							if (Math.Abs(sv - abase) > 5) {
								DrawString(g, FormatUnsInv(s), pb, -sv);
							}
						}
						for (double s = s1; s > 0; s -= stepsz) {
							float sv = (float)((s-smin)*dy + mrad);
							if (Math.Abs(sv - abase) > 5) {
								DrawString(g, FormatUnsInv(s), pb, -sv);
							}
						}
					}
					if (_delta/_zoomRad >= SCALE_FACTOR) {
						// Angle labels appear every 15°, or every 5° once the magnification
						// doubles SCALE_FACTOR.
						int incr = _delta/_zoomRad >= SCALE_FACTOR*2.0f ? 5 : 15;
						for (int angle = 0; angle < 360; angle += incr) {
							DrawLabel(g, pb, angle, abase, s05);
						}
					}
					// draw label
					string label = "Σ = " + _list.Count.ToString();
					float sx = R - g.MeasureString(label, Font).Width;
					DrawString(g, label, pb, sx, B - Font.Height*0.5f);
					pb.Dispose();
				} // endof synchronized
			} catch (Exception ex) {
				// The error text replaces the rest of the plot drawing for this paint.
				g.DrawString(ex.Message, Font, Brushes.Red, 0, 10);
			}
			// forward call
			base.OnPaint(e);
		}
	}
}
