using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Svg
{
	/// <summary>
	/// Zeicheneditorpanel
	/// </summary>
	internal partial class DesignPanel : Panel
	{
		/// <summary>
		/// In pixels: a zoom rectangle needs at least this width and height, and the drawing is
		/// only painted when both bounds exceed twice this.
		/// </summary>
		private const int MIN_SIZE = 12; // the smallest size will show
		// Werte für das Editiertwerkzeug
		private const double pointDistance = 2.0; // maximale Klickabweichung
		// von der Linie
		private Panel _outerPanel = null;

		// Member
		private SvgObject _svgObject = null;
		private SvgEditor _svgEditor = null;
		private bool _autoScale = true;    // Skalieren bis ganzer Svg-Bereich in den Client
		private bool _dblBuffer = false;   // kein flickernder repaint
		private double _scale = 1.0;       // Scalefaktor
		private Point _start = new Point(0, 0); // Anfangskoordinate
		private Rectangle _rect = new Rectangle(0, 0, 0, 0); // Rect für Rechteckanzeige
		private SizeF _imageSize = new SizeF(0, 0); // Skalieren bis ganzer Svg-Bereich in den Client
		// Steuerungsvariablen
		private bool _zoomrect = false;
		private bool _blocking = false;
		private bool _dragging = false;
		private bool _insert = false;
		private bool _snap = false;
		private ITransformable transformer = null;
		private NewShape newShape = null;
		// Zeichnungsmember
		private string newElementTyp = "";

		// Scaling event
		private ScaleHandler scaleFactorChanged;

		/// <summary>
		/// Synchronized accessors lock on this instance while the delegate is combined or removed.
		/// </summary>
		public event ScaleHandler ScaleFactorChanged
		{
			[System.Runtime.CompilerServices.MethodImpl
			(
			   System.Runtime.CompilerServices.MethodImplOptions.Synchronized
			)]
			add
			{
				scaleFactorChanged += value;
			}

			[System.Runtime.CompilerServices.MethodImpl
			(
			   System.Runtime.CompilerServices.MethodImplOptions.Synchronized
			)]
			remove
			{
				scaleFactorChanged -= value;
			}
		}


		/// <summary>
		/// Initialisierung
		/// </summary>
		public DesignPanel(SvgEditor parent, SvgObject svgO, Control parentC) : base()
		{
			// All painting happens in WM_PAINT, and this control draws everything itself in
			// OnPaintBackground. ResizeRedraw repaints on resize because the centring in GetBounds
			// depends on the panel size.
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			svgO.Changed += new EventHandler(OnSvgChanged);
			Dock = DockStyle.Fill;
			// _dblBuffer starts false, so this call passes the change check and turns the style
			// on.
			DoubleBuffer = true;
			Visible = true;
			this.TabStop = true;
			_svgEditor = parent;
			_svgObject = svgO;
			// The outer panel owns the scrollbars; this panel fills it and only draws.
			_outerPanel = new Panel();
			_outerPanel.Dock = DockStyle.Fill;
			_outerPanel.AutoScrollPosition = new Point(0, 0);
			_outerPanel.AutoScrollMinSize = new Size(0, 0);
			_outerPanel.AutoScroll = false;
			_outerPanel.TabStop = true;
			_outerPanel.Controls.Add(this);
			parentC.Controls.Add(_outerPanel);
			// Index 0 brings the outer panel to the front of the z-order. WinForms docks from the
			// back, so this Fill panel gets the space the other docked siblings leave.
			parentC.Controls.SetChildIndex(_outerPanel, 0);
		}

		/// <summary>
		/// SVG-Objekt
		/// </summary>
		internal SvgObject SvgObject
		{
			get { return _svgObject; }
			set
			{
				_svgObject = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// SVG-Editor
		/// </summary>
		internal SvgEditor Editor
		{
			get { return _svgEditor; }
		}

		public bool Snap
		{
			get
			{ return _snap; }
			set
			{ _snap = value; }
		}

		public bool ZoomRect
		{
			get
			{ return _zoomrect; }
			set
			{ _zoomrect = value; }
		}

		public bool AutoScale
		{
			get
			{ return _autoScale; }
			set
			{
				if ( _autoScale != value )
				{
					// _autoScale must change before both calls: SetAutoScrollValues chooses
					// scrollbars or none from it, and SetScale reads bounds through GetBounds,
					// which branches on it.
					_autoScale = value;
					SetAutoScrollValues();
					SetScale();
					this.Invalidate();
				}
			}

		}

		public double ScaleFactor
		{
			get
			{ return _scale; }
			set
			{
				// Clamped to 0.125 .. 8.0. While AutoScale is on, the Refresh below runs SetScale
				// and replaces this value with the fit scale, so it only sticks with AutoScale
				// off.
				_scale = Math.Max(Math.Min(value, Scaling.DefaultMaxScale), Scaling.DefaultMinScale);
				OnScaleFactorChanged(_scale);
				SetAutoScrollValues();
				Refresh();
			}
		}

		public bool DoubleBuffer
		{
			get
			{ return _dblBuffer; }
			set
			{
				if ( _dblBuffer != value )
				{
					_dblBuffer = value;
					SetStyle(ControlStyles.DoubleBuffer, value);
				}
			}
		}

		public void NewSvgElement(string typ)
		{
			_insert = true;
			newElementTyp = typ;
		}

		protected virtual void OnScaleFactorChanged(double sc)
		{
			if ( scaleFactorChanged != null )
			{
				scaleFactorChanged(this, sc);
			}
		}

		#region Panel-Actions

		private void DeleteSelected()
		{
			this.SvgObject.DeleteSelected();
			SetSelectedObject(null);
			Invalidate();
		}

		private void DeselectAll()
		{
			this.SvgObject.DeselectAll();
			SetSelectedObject(null);
			Invalidate();
		}

		private void ClearAllShapes()
		{
			this.SvgObject.Clear();
			SetSelectedObject(null);
			Invalidate();
		}

		#endregion

		#region Editor-Actions

		private void SetSelectedObject(Object obj)
		{
			Editor.SetSelectedObject(obj);
		}

		/// <summary>
		/// Beendet Zoom oder Selektion mit drag and drop und 
		/// bereitet die Weiterverarbeitung der Daten vor
		/// </summary>
		private void StopBlocking()
		{
			// Auto-scaling is turned off first so the ScaleFactor set below is kept and GetBounds
			// uses _scale.
			_autoScale = false;
			_blocking = false;
			_zoomrect = false;
			// tempäres Rechteck löschen
			ControlPaint.DrawReversibleFrame(_rect, SystemColors.Control, FrameStyle.Dashed);
			// _rect is in screen coordinates because ToRect converts it, so it goes back to client
			// coordinates before being compared with the drawing bounds.
			RectangleF rect1 = (RectangleF) this.RectangleToClient(_rect);
			RectangleF rect2 = GetBounds();
			RectangleF rect3 = RectangleF.Intersect(rect1, rect2);
			if ( rect3.Width >= MIN_SIZE && rect3.Height >= MIN_SIZE )
			{
				// Fraction of the drawing at the rectangle's top-left corner, kept so that spot
				// can be scrolled to after zooming.
				double x1 = (rect1.X - rect2.X) / rect2.Width;
				double y1 = (rect1.Y - rect2.Y) / rect2.Height;
				double w = this._outerPanel.Width - SystemInformation.VerticalScrollBarWidth;
				double h = this._outerPanel.Height - SystemInformation.HorizontalScrollBarHeight;

				// Factor that makes the selected area fill the visible area less the scrollbars.
				// For example, 783 x 583 visible and a 261 x 145 selection give fx 3.0, fy 4.02,
				// zf 3.0.
				double fx = w / rect3.Width;
				double fy = h / rect3.Height;
				double zf = Math.Min(fx, fy);
				// Never zooms out; the ScaleFactor setter then caps the product at 8.0.
				zf = Math.Max(zf, 1.0);
				this.ScaleFactor *= zf;
				// Bounds are read again after the scale change so the saved fractions map onto the
				// enlarged drawing.
				RectangleF rect4 = GetBounds();
				double newx = rect4.X + x1 * rect4.Width;
				double newy = rect4.Y + y1 * rect4.Height;
				_outerPanel.AutoScrollPosition = new Point((int) newx, (int) newy);
				this.Invalidate();
			}
		}

		/// <summary>
		/// Where the drawing sits in panel pixels. With AutoScale it keeps the drawing's aspect
		/// ratio and centres it on the other axis: a 400 x 300 panel and a 200 x 100 drawing (ratio
		/// 2) give width 600 &gt; 400, so width 400, height 200, y 50. Otherwise the size is the
		/// drawing times _scale, centred only on an axis where it is smaller than the panel, and at
		/// 0 where scrolling is needed.
		/// </summary>
		private RectangleF GetBounds()
		{
			float panelWidth = Width;
			float panelHeight = Height;
			float x = 0;
			float y = 0;
			float width;
			float height;
			if ( _autoScale )
			{
				float ratio = ((float) _svgObject.Width) / ((float) _svgObject.Height);
				width = panelHeight * ratio;
				height = panelWidth / ratio;
				if ( width > panelWidth )
				{
					y = (panelHeight - height) / 2;
					width = panelWidth;
				}
				else
				{
					x = (panelWidth - width) / 2;
					height = panelHeight;
				}
			}
			else
			{
				width = (float)(_scale * _svgObject.Width);
				height = (float)(_scale * _svgObject.Height);
				if ( panelWidth > width )
				{
					x = (panelWidth - width) / 2;
				}
				if ( panelHeight > height )
				{
					y = (panelHeight - height) / 2;
				}
			}
			return new RectangleF(x, y, width, height);
		}

		/// <summary>
		/// Liefert ein Rechteck mit positiver width und height
		/// </summary>
		private Rectangle ToRect(Point p, Point q)
		{
			// Normalises two corners, clips them to the client area and returns screen
			// coordinates, which DrawReversibleFrame works in.
			int x = Math.Min(p.X, q.X);
			int y = Math.Min(p.Y, q.Y);
			int width = Math.Abs(p.X - q.X);
			int height = Math.Abs(p.Y - q.Y);
			Rectangle rect = new Rectangle(x, y, width, height);
			rect.Intersect(this.ClientRectangle);
			return RectangleToScreen(rect);

		}

		private void SetScale()
		{
			// Autoscale on ? Berechne Skalierungsfaktor aus Bilderformat und Zielrechteck
			if ( _svgObject != null )
			{
				// With AutoScale off, GetBounds already uses _scale, so fx and fy reproduce the
				// current scale up to float rounding; with it on, the result is the fit factor.
				// ScaleFactorChanged is raised every time.
				RectangleF rect = GetBounds();
				float width = rect.Width;
				float height = rect.Height;
				float fx = width / _svgObject.Width;
				float fy = height / _svgObject.Height;
				_scale = Math.Min(fx, fy);
				// Float division does not throw. A zero-sized drawing or panel can produce 0/0 =
				// NaN, which Math.Min passes on, so the scale falls back to 1.
				if ( double.IsNaN(_scale) )
				{
					_scale = 1;
				}
			}
			else
				_scale = 1;

			OnScaleFactorChanged(_scale);
		}

		private void SetAutoScrollValues()
		{
			if ( _autoScale )
			{
				_outerPanel.AutoScrollMinSize = new Size(0, 0);
				_outerPanel.AutoScroll = false;
			}
			else
			{
				// AutoScrollPosition is read as negative offsets but set with positive ones.
				Point p = _outerPanel.AutoScrollPosition;
				SetAutoScrollPosition(p);
				// The scroll extent equals the drawing size at the current scale, truncated to
				// whole pixels.
				int i = (int) (_svgObject.Width * _scale);
				int j = (int) (_svgObject.Height * _scale);
				_outerPanel.AutoScrollMinSize = new Size(i, j);
			}
		}


		private void SetAutoScrollPosition(Point po)
		{
			Size scrollMin = _outerPanel.AutoScrollMinSize;
			// Does nothing, and leaves AutoScroll unchanged, until a positive scroll extent
			// exists.
			if ( scrollMin.Width > 0 && scrollMin.Height > 0 )
			{
				int dCurrentnWidth = _outerPanel.Width;
				// Half of the visible size, less a scrollbar's width on an axis where the content
				// overflows.
				if ( dCurrentnWidth < scrollMin.Width )
				{
					dCurrentnWidth -= SystemInformation.VerticalScrollBarWidth;
				}
				dCurrentnWidth /= 2;
				int dCurrentnHeight = _outerPanel.Height;
				if ( dCurrentnHeight < scrollMin.Height )
				{
					dCurrentnHeight -= SystemInformation.HorizontalScrollBarHeight;
				}
				dCurrentnHeight /= 2;

				Size min = _outerPanel.AutoScrollMinSize;
				// min and scrollMin come from the same property, so the ratio is 1 and each result
				// is the negated input position.
				po.X = (-po.X + dCurrentnWidth) * min.Width / scrollMin.Width - dCurrentnWidth;
				po.Y = (-po.Y + dCurrentnHeight) * min.Height / scrollMin.Height - dCurrentnHeight;
				_outerPanel.AutoScrollPosition = po;
				_outerPanel.AutoScroll = true;
			}
		}

		#endregion

		#region zeichenaktionen

		/// <summary>
		/// Füllt den Bereich außerhalb des sichtbaren Svg-Rechtecks mit der Hintergrundfarbe
		/// </summary>
		private void FillBackground(Graphics g, RectangleF r)
		{
			// Paints the margins around the drawing in the panel's BackColor. A side is only
			// filled when the drawing's offset on that axis is not negative.
			if ( g != null )
			{
				SolidBrush brush = new SolidBrush(this.BackColor);
				float panelWidth = Width;
				float panelHeight = Height;
				float pvalw = r.X;
				float pvalh = r.Y;
				float prectw = r.Width;
				float precth = r.Height;

				if ( pvalh >= 0 )
				{
					float pvalh2 = pvalh + precth - 1;
					g.FillRectangle(brush, 0, 0, panelWidth, pvalh + 2);
					g.FillRectangle(brush, 0, pvalh2, panelWidth, pvalh + 2);
				}
				if ( pvalw >= 0 )
				{
					float pvalw2 = pvalw + prectw - 2;
					g.FillRectangle(brush, 0, 0, pvalw, panelHeight);
					g.FillRectangle(brush, pvalw2, 0, panelWidth - pvalw2, panelHeight);
				}
			}
		}




		private PointF SetToGrid(PointF s)
		{
			// Koordinate an das Raster
			if ( _snap && _svgObject.GridSize > 0 )
			{
				// Rounds to the nearest grid multiple with Math.Round's default banker's rounding:
				// grid 10 maps (23, 27) to (20, 30), and 25 maps to 20 because 2.5 rounds to the
				// even 2.
				int grid = _svgObject.GridSize;
				double xk = s.X / grid;
				int x = ((int) Math.Round(xk)) * grid;
				double yk = s.Y / grid;
				int y = ((int) Math.Round(yk)) * grid;
				return new PointF(x, y);
			}
			return s;
		}

		#endregion

		#region Events

		/// <summary>
		/// Aufräumen
		/// </summary>
		protected override void Dispose(Boolean d)
		{
			_svgObject = null;
			_outerPanel = null;
			base.Dispose(d);
		}

		/// <summary>
		/// Setzt die richtige Skalierung bei Größenänderung
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			// Only auto-scaling depends on the panel size; a fixed scale keeps its value and the
			// outer panel scrolls.
			if ( _autoScale && (_svgObject != null) )
			{
				SetScale();
			}
			base.OnSizeChanged(e);
		}

		/// <summary>
		/// Zeichenakt
		/// </summary>
		public override void Refresh()
		{
			// Recomputes the scale before the synchronous repaint so painting uses the current
			// bounds.
			SetScale();
			base.Refresh();
		}

		/// <summary>
		/// Hintergrundbehandlung und Initialisierung
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Any exception ends this paint pass without being rethrown, and whatever was drawn so
			// far stays.
			try
			{
				Graphics g = e.Graphics;
				g.PageScale = 1;
				// An empty SVG background colour falls back to the design colour.
				Color c = _svgObject.SvgBackColor == Color.Empty ? _svgObject.DesignBackColor : _svgObject.SvgBackColor;
				using ( SolidBrush brush = new SolidBrush(c) )
				{
					RectangleF bounds = GetBounds();
					FillBackground(g, bounds);
					// At 24 px or less on either side, only the bounds are filled and no content
					// is drawn.
					if ( bounds.Height > MIN_SIZE * 2 && bounds.Width > MIN_SIZE * 2 )
					{
						// Skalierte Daten Zeichnen wenn bounds ok ist
						GraphicsContainer gCont;
						gCont = g.BeginContainer();
						// Inside this container the drawing is painted in its own units: offset to
						// the bounds, then scaled.
						g.TranslateTransform(bounds.X, bounds.Y);
						g.ScaleTransform((float) _scale, (float) _scale);
						Rectangle svgRect = new Rectangle(0, 0, _svgObject.Width, _svgObject.Height);
						// Den vom Svg überdeckten Rectangle ausfüllen
						g.FillRectangle(brush, svgRect);
						// Clipping keeps shapes and the back image from spilling past the drawing
						// into the margins.
						g.SetClip(svgRect);
						// Grafiken zeichnen
						DrawBackImage(g);
						_svgObject.Draw(g);
						if ( _insert && newShape != null )
						{
							newShape.DrawMe(g);
						}
						// The container ends before the grid, so grid lines are drawn at pixel
						// scale and their width does not grow with zoom.
						g.EndContainer(gCont);

						// Grafiknullpunkt plus Container zeichnen
						DrawGrid(g, bounds);
						// Selektionsmarken zeichnen
						gCont = g.BeginContainer();
						// Truncated to whole pixels here, while the content above uses the
						// unrounded offset.
						g.TranslateTransform((int) bounds.X, (int) bounds.Y);
						// Only the translation goes onto the Graphics; DrawSelectionFrame is
						// handed the scale as a matrix instead.
						System.Drawing.Drawing2D.Matrix mat = new System.Drawing.Drawing2D.Matrix();
						mat.Scale((float) _scale, (float) _scale);
						_svgObject.BaseShapes.DrawSelectionFrame(g, mat);
						g.EndContainer(gCont);

					}
					else
					{
						// nur den Panelrect ausfüllen
						g.FillRectangle(brush, bounds.X, bounds.Y, bounds.Width, bounds.Height);
					}
				}
			}
			catch
			{
				// der GDI++ Mist kann alles werfen
			}
		}

		/// <summary>
		/// Hintergrundbild zeichnen.
		/// </summary>
		/// <param name="g"></param>
		private void DrawBackImage(Graphics g)
		{
			// The whole image, at its full pixel size, is scaled into Box, with the opacity taken
			// from ImgAtt.
			if ( _svgObject.BackImage.Image != null && !_svgObject.BackImage.Hide )
			{
				Image bitmap = _svgObject.BackImage.Image;
				int width = bitmap.Width;
				int height = bitmap.Height;
				// Übermittel an DrawImage die originalen Bildwerte => i.O!?
				g.DrawImage(_svgObject.BackImage.Image, _svgObject.BackImage.Box,
				   0, 0, width, height, GraphicsUnit.Pixel,
				   _svgObject.BackImage.ImgAtt);

			}

		}

		private void DrawGrid(Graphics g, RectangleF r)
		{
			int gridWidth = _svgObject.GridSize;
			if ( !_svgObject.HideGrid && gridWidth > 0 )
			{
				GraphicsContainer gCont = g.BeginContainer();
				Rectangle rect = new Rectangle(0, 0, (int) r.Width, (int) r.Height);
				g.TranslateTransform((int) r.X, (int) r.Y);
				// Grid spacing in pixels, truncated: grid 10 gives 15 px at scale 1.5 and 1 px at
				// scale 0.15.
				ControlPaint.DrawGrid(g, rect, new Size((int) (gridWidth * _scale),
				   (int) (gridWidth * _scale)), Color.Blue);
				g.EndContainer(gCont);
			}
		}

		/// <summary>
		/// Hier spielt sich die Bewegung ab...
		/// die Koordinaten:
		/// _svgObject: die Größe des Objektes (innere Koordinaten)
		/// r: Der sichtbare Bereich
		/// c: Die Bewegung des Zeigers im Ape(!innerhalb)
		/// p: Die auf das _svgObject bezogene Koordinate
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// c is the pointer clamped to the drawing's on-screen bounds, p is the same point in
			// drawing units (truncated), and pg is p snapped to the grid when Snap is on. For
			// example, bounds at x 50, scale 2 and pointer at 151 give c 151 and p (151-50)/2 =
			// 50.5, so 50. Modes are tested in a fixed order (zoom rectangle, scroll drag, insert,
			// transform, then hover feedback), and only the first active one acts.
			double sc = _scale;
			// Sichtbarer Bereich
			RectangleF r = GetBounds();
			// relative Position des Zeigers
			Point c = new Point(
				Util.Range(e.X, (int) r.X, (int) (r.X + r.Width - 1)),
				Util.Range(e.Y, (int) r.Y, (int) (r.Y + r.Height - 1)));
			// Punkt des Zeigers auf das _svgObject bezogen
			PointF p = new Point(
				(int) ((c.X - r.X) / sc),
				(int) ((c.Y - r.Y) / sc));
			PointF pg = SetToGrid(p);
			// rp stays in pixels: edge handles are hit-tested in pixels, while shapes are
			// hit-tested in drawing units through p.
			Point rp = new Point((int) (c.X - r.X), (int) (c.Y - r.Y));
			// Move in Action ?
			if ( _zoomrect )
			{
				// Zoom Rect in Action - ok?
				this.Cursor = System.Windows.Forms.Cursors.Cross;
				if ( _blocking )
				{
					// Anfängl. Rechteck löschen falls ein Rect gezeichnet wurde
					ControlPaint.DrawReversibleFrame(_rect, SystemColors.Control, FrameStyle.Dashed);
					// _rect is built from the raw pointer; ToRect clips it to the client area.
					_rect = ToRect(_start, new Point(e.X, e.Y));
					ControlPaint.DrawReversibleFrame(_rect, SystemColors.Control, FrameStyle.Dashed);
				}
			}
			else if ( _dragging )
			{
				// AutoScrollPosition reads back negative; adding the pointer movement and negating
				// gives the positive value the setter takes.
				Point position = this._outerPanel.AutoScrollPosition;
				position.X += e.X - _start.X;
				position.Y += e.Y - _start.Y;
				this._outerPanel.AutoScrollPosition = new Point(-position.X, -position.Y);
			}
			else if ( _insert )
			{
				// einfügen Ausschnitt
				this.Cursor = Svg.Cursors.SCursors.New;
				if ( newShape != null && e.Button == MouseButtons.Left )
				{
					// Size ziehen
					newShape.MoveNew(pg);
					Invalidate();
				}
			}
			else if ( transformer != null )
			{
				// A left drag transforms with the snapped point, and a right drag rotates with the
				// unsnapped one.
				if ( e.Button == MouseButtons.Left )
					transformer.Transform(pg, sc);
				else if ( e.Button == MouseButtons.Right )
					transformer.Transform(p, sc, TransTyp.Rotate);
				Invalidate();
			}
			else
			{
				// auf Handle?
				Cursor handle = _svgObject.BaseShapes.FindEdgeNodes(
				   new Point(rp.X, rp.Y));
				if ( handle != Svg.Cursors.SCursors.Default )
				{
					this.Cursor = handle;
				}
				else
				{
					// in selektiertem Objekt ?
					handle = _svgObject.BaseShapes.FindSelected(new Point((int) p.X, (int) p.Y));
					if ( handle != Svg.Cursors.SCursors.Default )
					{
						this.Cursor = handle;
					}
					else
					{
						// im selektierbarem Objekt?
						BaseShape bs = _svgObject.BaseShapes.FindSelectable((PointF) new Point((int) p.X, (int) p.Y), pointDistance);
						if ( bs != null )
						{
							this.Cursor = Svg.Cursors.SCursors.DefaultSelectable;
						}
						else
						{
							// Irgendwo außerhalb ..
							this.Cursor = Svg.Cursors.SCursors.Default;
						}
					}
				}
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// übernehmen was gezeichnet wurde, und für das nächste neu initialisieren
			double sc = _scale;
			// Sichtbarer Bereich
			RectangleF r = GetBounds();
			// relative Position des Zeigers
			Point c = new Point(
				Util.Range(e.X, (int) r.X, (int) (r.X + r.Width - 1)),
				Util.Range(e.Y, (int) r.Y, (int) (r.Y + r.Height - 1)));
			// Punkt des Zeigers auf das _svgObject bezogen
			PointF p = new Point(
				(int) ((c.X - r.X) / sc),
				(int) ((c.Y - r.Y) / sc));
			PointF pg = SetToGrid(p);
			// Same precedence as in OnMouseMove, with the zoom drag checked through _blocking.
			if ( _blocking )
			{
				StopBlocking();
			}
			else if ( _dragging )
			{
				_dragging = false;
			}
			else if ( _insert )
			{
				// Element fertig stellen
				if ( newShape != null )
				{
					// The element is built from the last point passed to MoveNew; the mouse-up
					// position itself is not used.
					SvgElement newElement = newShape.GetSvgElement();
					BaseShape s = new BaseShape(newElement);
					_svgObject.BaseShapes.Add(s);
					// The new shape becomes the selection, so To Front, To Back and Delete act on it
					// (the shape selected before the drawing stayed selected).
					_svgObject.BaseShapes.DeselectAll();
					s.IsSelected = true;
					Editor.SetSelectedObject(newElement);
				}
				// Insert mode ends after one shape, whether or not a shape was started.
				newShape = null;
				_insert = false;
				this.Cursor = Svg.Cursors.SCursors.Default;
			}
			else if ( transformer != null )
			{
				// ein selectables Objekt soll selektiert werden, wenn vorhanden
				BaseShape bc = _svgObject.BaseShapes.FindSelectable(
					new PointF(p.X, p.Y), pointDistance);
				// kam bei mouse down ein selectabler Punkt raus?
				if ( bc != null )
				{
					// Selektiertes Objekt anzeigen
					Editor.SetSelectedObject(bc.SVG);
				}
				else
				{
					// Das evtl. vorhandene Selectionsobjekt löschen
					Editor.SetSelectedObject(null);
				}
				// fertig machen
				transformer.EndTransform();
				// Cleared so the next mouse move returns to hover feedback.
				transformer = null;
			} // transformations
			// alles neu zeichnen
			this.Invalidate();
			base.OnMouseUp(e);
		}

		/// <summary>
		/// das Editieren in dieser Maske übernehmen
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			System.Windows.Forms.Keys key = e.KeyCode;
			if ( key == Keys.Delete )
			{
				_svgObject.DeleteSelected();
				this.Invalidate();
			}
			base.OnKeyDown(e);
		}

		/// <summary>
		/// keine Behandlung
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
		}

		#endregion

		#region Callback

		private void OnSvgChanged(object sender, EventArgs e)
		{
			Invalidate();
		}

		#endregion

	} // class DesignPanel

} // Namespace Svg
