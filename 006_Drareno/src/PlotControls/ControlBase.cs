/*
 * Provides the shared base for the plot controls. Its settings are colours, padding, item size and
 * precision, and each one asks for a repaint when it changes. Margin geometry comes from the
 * current control size, and hot zones along the edges and corners pick the cursor. A rubber-band
 * rectangle is drawn with reversible frames, and numbers are formatted for display. Drawing
 * wrappers turn a failed GDI+ call into a red dashed outline. The rubber band expects InitRect,
 * then any number of MoveRect calls, then FinishRect, with _blocking marking the span between.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Drareno.PlotControls.Data;
using TalteTia;

namespace Drareno.PlotControls
{
	// === ControlBase ===
	public abstract class ControlBase : Control
	{
		/// <summary>
		/// Colours for axes, unselected and selected items, the corner ticks and the curve; a
		/// border colour with zero alpha turns the corner ticks off in OnPaint.
		/// </summary>
		protected Color _axis, _unselect, _select, _border, _curveCol;

		/// <summary>
		/// Padding is a fraction of width and height; the setters clamp padding to
		/// MinPadding..MaxPadding and item size to MinItemSize..MaxItemSize.
		/// </summary>
		protected float _padX, _padY, _itemSize;
		/// <summary>
		/// Digit count used by Format for decimals or mantissa.
		/// </summary>
		private int _prec;
		private bool _drawCurve = false;

		/// <summary>
		/// Zero alpha counts as empty, so Color.Empty and Color.Transparent both qualify whatever
		/// their RGB.
		/// </summary>
		public static bool IsEmptyColor( Color c ) { return c.A == 0; }
		//
		// --- .ctor
		//

		public ControlBase()
		{
			_axis   = Color.Black;
			_select = Color.Red;
			_unselect = Color.Blue;
			_border = Color.LightGray;
			_curveCol = Color.MediumVioletRed;

			_padX = DefaultPadd;
			_padY = DefaultPadd;

			_itemSize = DefaultItemSize;
			_prec     = DefaultPrecision;

			BackColor = Color.White;
			ForeColor = Color.Black;

			Font      = new Font( "Courier New", 7.8f );
			// UserPaint with AllPaintingInWmPaint routes all drawing through OnPaint, DoubleBuffer
			// avoids flicker, and ResizeRedraw repaints on resize, which the size-relative margins
			// need.
			SetStyle( ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true );
		}

		//
		// --- Visible properties
		//

		[Category( "Design" )]
		public bool DoubleBuffer
		{
			get { return GetStyle( ControlStyles.DoubleBuffer ); }
			set { SetStyle( ControlStyles.DoubleBuffer, value ); }
		}

		[Category("Format")]
		public float ItemSize
		{
			get { return _itemSize; }
			set
			{
				// Clamped before comparing, so 50 becomes 20 and 0.5 becomes 2; a repaint is
				// requested only when the clamped value differs.
				float temp = Math.Min( Math.Max( value, MinItemSize ), MaxItemSize );
				if( temp != _itemSize )
				{
					_itemSize = temp;
					OnLayoutChanged();
				}
			}
		}

		[Category("Format")]
		public bool DrawCurve
		{
			get { return _drawCurve; }
			set
			{
				if( value != _drawCurve )
				{
					_drawCurve = value;
					OnLayoutChanged();
				}
			}
		}

		[Category("Colors")]
		public Color AxisColor
		{
			get { return _axis; }
			set
			{
				if( value != _axis )
				{
					_axis = value;
					OnLayoutChanged();
				}
			}
		}

		[Category("Colors")]
		public Color CurveColor
		{
			get { return _curveCol; }
			set
			{
				if( value != _curveCol )
				{
					_curveCol = value;
					OnLayoutChanged();
				}
			}
		}

		[Category("Colors")]
		public Color SelectedColor
		{
			get { return _select; }
			set
			{
				if( value != _select )
				{
					_select = value;
					OnLayoutChanged();
				}
			}
		}

		[Category("Colors")]
		public Color UnselectedColor
		{
			get { return _unselect; }
			set
			{
				if( value != _unselect )
				{
					_unselect = value;
					OnLayoutChanged();
				}
			}
		}

		[Category("Colors")]
		public Color BorderColor
		{
			get { return _border; }
			set
			{
				if( value != _border )
				{
					_border = value;
					OnLayoutChanged();
				}
			}
		}

		public static readonly float DefaultPadd = 0.05f;
		public static readonly float MinPadding  = 0.025f;
		public static readonly float MaxPadding  = 0.25f;

		[Category("Padding")]
		public float PadX
		{
			get { return _padX; }
			set
			{
				// Same clamp for padding: 0.01 becomes 0.025 and 0.4 becomes 0.25, so each margin
				// stays between 2.5% and 25% of its side.
				float temp = Math.Min( Math.Max( value, MinPadding ), MaxPadding );
				if( temp != _padX )
				{
					_padX = temp;
					OnLayoutChanged();
				}
			}
		}

		[Category("Padding")]
		public float PadY
		{
			get { return _padY; }
			set
			{
				float temp = Math.Min( Math.Max( value, MinPadding ), MaxPadding );
				if( temp != _padY )
				{
					_padY = temp;
					OnLayoutChanged();
				}
			}
		}

		[Category("Format")]
		public int Precision
		{
			get { return _prec; }
			set
			{
				if( _prec != value )
				{
					_prec = value;
					OnLayoutChanged();
				}
			}
		}

		//
		// --- General properties
		//

		protected float Middle { get { return Width * 0.5f; } }

		/// <summary>
		/// Margins scale with size: width 400 with _padX 0.05 puts the plot between x 20 and 380.
		/// </summary>
		protected float LeftMargin { get { return Width * _padX; } }

		protected float RightMargin { get { return Width * ( 1.0f - _padX ); } }

		protected float Center { get { return Height * 0.5f; } }

		protected float TopMargin { get { return Height * _padY; } }

		protected float BottomMargin { get { return Height * ( 1.0f - _padY ); } }

		//
		// --- Control points properties
		//

		private float MinBorder { get { return Math.Min( LeftMargin, TopMargin ) * 0.75f; } }

		/// <summary>
		/// 2.5% of the shorter side, clamped to 5..10 pixels: 300×200 gives 5, 600×500 gives 12.5
		/// clamped to 10.
		/// </summary>
		protected float ArrowLength { get { float temp = Math.Min( Width, Height ) * 0.025f; return Math.Min( Math.Max( temp, 5 ), 10 ); } }

		/// <summary>
		/// Hot-zone depth is MinBorder, three quarters of the smaller of the left and top margins:
		/// 400×300 with both paddings 0.05 gives min(20, 15)×0.75 = 11.25 pixels.
		/// </summary>
		protected virtual bool ShiftLeft
		{
			get
			{
				Point p = PointToClient( Control.MousePosition );
				int d = p.X;
				return ( d >= 0 ) && ( d <= MinBorder );
			}
		}

		/// <summary>
		/// Distance from the right edge; a pointer beyond either side falls outside 0..MinBorder
		/// and gives false.
		/// </summary>
		protected virtual bool ShiftRight
		{
			get
			{
				Point p = PointToClient( Control.MousePosition );
				int d = Width - p.X;
				return ( d >= 0 ) && ( d <= MinBorder );
			}
		}

		protected virtual bool ShiftUp
		{
			get
			{
				Point p = PointToClient( Control.MousePosition );
				int d = p.Y, y = Height;
				float border = MinBorder;

				return ( d >= 0 ) && ( d <= border );
			}
		}

		/// <summary>
		/// True in the band of depth MinBorder along the bottom edge, both bounds included.
		/// </summary>
		protected virtual bool ShiftDown
		{
			get
			{
				Point p = PointToClient( Control.MousePosition );
				int d = p.Y, y = Height;
				float border = MinBorder;

				return ( d >= (y - border) ) && ( d <= y );
			}
		}

		/// <summary>
		/// Top-right square of side MinBorder, right edge excluded, where OnPaint draws the rescale
		/// button.
		/// </summary>
		protected bool Rescale
		{
			get
			{
				Point p = PointToClient( Control.MousePosition );
				int x = p.X, y = p.Y, w = Width;
				float border = MinBorder;

				return ( x < w && x >= w - border && y >= 0 && y <= border );
			}
		}

		/// <summary>
		/// Top-left square of side MinBorder, where the zoom-out button is drawn.
		/// </summary>
		protected bool ZoomOut
		{
			get
			{
				Point p = PointToClient( Control.MousePosition );
				int x = p.X, y = p.Y;
				float border = MinBorder;

				return ( x >= 0 && x <= border && y >= 0 && y <= border );
			}
		}

		/// <summary>
		/// Both sides must reach MinDragSize (8 pixels); _rect keeps its last size after
		/// FinishRect, so this can stay true until the next InitRect.
		/// </summary>
		protected bool IsScaling { get{return _rect.Width >= MinDragSize && _rect.Height >= MinDragSize;} }

		/// <summary>
		/// Also needs _blocking, so it turns false once FinishRect has run.
		/// </summary>
		protected bool IsDragging { get { return _blocking && IsScaling; } }

		/// <summary>
		/// Overriding these to false hides a button: OnPaint draws corner ticks in its place and
		/// UpdateCursor no longer shows the arrow there.
		/// </summary>
		protected virtual bool DrawZoomOut { get{ return true; } }
		protected virtual bool DrawRescale { get{ return true; } }

		//
		// --- Paint
		//

		protected virtual void OnLayoutChanged()
		{
			// Every setter above ends here; invalidating schedules a repaint.
			Invalidate();
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			Graphics g = e.Graphics;

			// Button geometry from MinBorder: with 11.25, half is 3.75, so hi 3, lo 7, lo1 2,
			// lo3_5 11 and, at width 400, hi3_5 = 400 − 2 − 11 + 1 = 388.
			float border = MinBorder;
			float half = border / 3;
			int hi = (int) half;
			int lo = (int) ( half + half );
			int w = Width;
			int h = Height;
			int lo1   = hi  - 1;
			int lo3_5 = lo  + 4;
			int hi3_5 = w   - lo1 - lo3_5 + 1;

			if( DrawZoomOut )
			{
				// A lo×lo dark square inset by hi, with a raised 3D border one pixel outside it.
				FillRectangle( g, SystemBrushes.ControlDark, hi, hi, lo, lo );
				ControlPaint.DrawBorder3D( g, lo1, lo1, lo3_5, lo3_5, Border3DStyle.Raised );

				// White triangle near the button's top-left plus a line to the opposite corner,
				// all scaled by 0.175 of the button size.
				float s = lo * 0.175f;
				float s2 = s + s;
				float s4 = s2 + s2;
				PointF[] mag = new PointF[]
				{
					new PointF( hi + s,  hi + s ),
					new PointF( hi + s4, hi + s2 ),
					new PointF( hi + s2, hi + s4 ),
				};
				FillPolygon( g, Brushes.White, mag );
				DrawLine( g, Pens.White, hi + s2, hi + s2, hi + lo - s, hi + lo - s );
			}

			if( DrawRescale )
			{
				FillRectangle( g, SystemBrushes.ControlDark, hi3_5, hi, lo, lo );
				ControlPaint.DrawBorder3D( g, hi3_5 - 1, lo1, lo3_5, lo3_5, Border3DStyle.Raised );

				// Two diagonals draw a white cross on the right-hand button.
				DrawLine( g, Pens.White, hi3_5, hi, hi3_5 + lo, hi + lo );
				DrawLine( g, Pens.White, hi3_5 + lo, hi, hi3_5, hi + lo );
			}

			// Ticks of half ArrowLength mark where the MinBorder lines meet the edges; the two top
			// corners get ticks only when their button is hidden.
			if( !IsEmptyColor( _border ) )
			{
				using( Pen pen = new Pen( _border ) )
				{
					float  aLen = ArrowLength * 0.5f,
					dim0 = border,
					dim1 = w - border,
					dim2 = h - border;

					if( !DrawZoomOut )
					{
						DrawLine( g, pen, dim0, aLen, dim0, 0.0f );
						DrawLine( g, pen, 0.0f, dim0, aLen, dim0 );
					}

					if( !DrawRescale )
					{
						DrawLine( g, pen, dim1, aLen, dim1, 0 );
						DrawLine( g, pen, w, dim0, w - aLen, dim0 );
					}

					DrawLine( g, pen, dim0, h - aLen, dim0, h );
					DrawLine( g, pen, 0, dim2, aLen, dim2 );
					DrawLine( g, pen, w - aLen, dim2, w, dim2 );
					DrawLine( g, pen, dim1, h, dim1, h - aLen );
				}
			}

			// Raises the Paint event after the frame is drawn, so subscribers paint over it.
			base.OnPaint(e);
		}

		private void UpdateCursor()
		{
			// Priority: buttons, then an active drag, then edge bands with vertical before
			// horizontal, so the bottom-left corner shows the south cursor.
			if(	( ZoomOut && DrawZoomOut ) || ( Rescale && DrawRescale ) )
			{
				Cursor = Cursors.Arrow;
			}
			else if( IsDragging )
			{
				Cursor = Cursors.Hand;
			}
			else if( ShiftUp )
			{
				Cursor = MyCursors.North;
			}
			else if( ShiftDown )
			{
				Cursor = MyCursors.South;
			}
			else if( ShiftLeft )
			{
				Cursor = MyCursors.West;
			}
			else if( ShiftRight )
			{
				Cursor = MyCursors.East;
			}
			else
			{
				Cursor = Cursors.Default;
			}
		}

		protected override void OnMouseMove( MouseEventArgs e )
		{
			// The cursor is refreshed on every move, so hot zones respond before any click.
			UpdateCursor();
			base.OnMouseMove(e);	
		}

		public static readonly int   MinDragSize = 8, DefaultPrecision = 4;
		public static readonly float DefaultItemSize = 4.0f, MinItemSize = 2.0f, MaxItemSize = 20.0f;

		//
		// --- Rect dragging
		//

		private Point _start;
		protected Rectangle _rect = new Rectangle();

		/// <summary>
		/// Normalises two corners: p (50,40) and q (10,70) give (10,40) with size 40×30, clipped to
		/// the client area and returned in screen coordinates, which DrawReversibleFrame expects.
		/// </summary>
		public Rectangle ToRect( Point p, Point q )
		{
			int x = Math.Min( p.X, q.X );
			int y = Math.Min( p.Y, q.Y );
			int dx = Math.Abs( p.X - q.X );
			int dy = Math.Abs( p.Y - q.Y );
			Rectangle r = new Rectangle( x, y, dx, dy );
			r.Intersect( this.ClientRectangle );
			return this.RectangleToScreen( r );
		}

		protected bool _blocking = false;

		/// <summary>
		/// Starts a zero-size band at the press point; setting _blocking lets MoveRect and
		/// FinishRect act.
		/// </summary>
		protected void InitRect( int x, int y )
		{
			_start = new Point( x, y );
			_rect = ToRect( _start, _start );
			_blocking = true;
			ControlPaint.DrawReversibleFrame( _rect, SystemColors.Control, FrameStyle.Dashed );
		}

		/// <summary>
		/// A reversible frame drawn twice cancels itself, so the old frame is redrawn to erase it
		/// before the new one is drawn.
		/// </summary>
		protected void MoveRect( int x, int y )
		{
			if( _blocking )
			{
				ControlPaint.DrawReversibleFrame( _rect, SystemColors.Control, FrameStyle.Dashed );
				_rect = ToRect( _start, new Point( x, y ) );
				ControlPaint.DrawReversibleFrame( _rect, SystemColors.Control, FrameStyle.Dashed );
			}
		}

		/// <summary>
		/// Erases the last frame and ends the drag; x and y are not read, so _rect keeps its last
		/// extent.
		/// </summary>
		protected void FinishRect( int x, int y )
		{
			if( _blocking )
			{
				ControlPaint.DrawReversibleFrame( _rect, SystemColors.Control, FrameStyle.Dashed );
				_blocking = false;
			}
		}

		//
		// === Utils
		//

		protected string Format( double v )
		{
			string res;
			// Above 0.001 in magnitude, fixed point with _prec decimals; otherwise scientific with
			// _prec − 1 decimals. With _prec 4, 3.14159 gives +3.1416, 0.0005 gives +5.000E-004
			// and −2 gives -2.0000.
			if( Math.Abs( v ) > 1e-3 )
				res = string.Format( System.Globalization.CultureInfo.InvariantCulture, "{0:F" + _prec + "}", v );
			else
				res = string.Format( System.Globalization.CultureInfo.InvariantCulture, "{0:E" + (_prec-1) + "}", v );

			// Zero and positive values get a leading plus, so they align with negatives.
			if( v >= 0 )
				res = "+" + res;

			return res;
		}

		protected string FormatInv( double v )
		{
			// Up to six decimals with trailing zeros dropped: 2.5 gives 2.5 and 1/3 gives
			// 0.333333.
			return v.ToString( "0.######", System.Globalization.CultureInfo.InvariantCulture ); 
		}

		//
		// === Graphical helpers
		//

		protected void FillPolygon( Graphics g, Brush b, PointF[] pts )
		{
			// Each wrapper catches any exception from its GDI+ call so the rest of the paint
			// continues; most mark the control with SignalError, while DrawPolygon and the float
			// DrawLine ignore the error.
			try
			{
				g.FillPolygon( b, pts );
			}
			catch( Exception )
			{
				SignalError( g );
			}
		}

		protected void FillRectangle( Graphics g, Brush b, float x, float y, float w, float h )
		{
			try
			{
				g.FillRectangle( b, x, y, w, h );
			}
			catch( Exception )
			{
				SignalError( g );
			}
		}

		protected void FillEllipse( Graphics g, Brush b, float x, float y, float w, float h )
		{
			try
			{
				g.FillEllipse( b, x, y, w, h );
			}
			catch( Exception )
			{
				SignalError( g );
			}
		}

		protected void FillPath( Graphics g, Brush b, GraphicsPath p )
		{
			try
			{
				g.FillPath( b, p );
			}
			catch( Exception )
			{
				SignalError( g );
			}
		}

		protected void DrawPolygon( Graphics g, Pen p, PointF[] pts )
		{
			try
			{
				g.DrawPolygon( p, pts );
			}
			catch( Exception )
			{}
		}

		protected void DrawEllipse( Graphics g, Pen p, float x, float y, float w, float h )
		{
			try
			{
				g.DrawEllipse( p, x, y, w, h );
			}
			catch( Exception )
			{
				SignalError( g );
			}
		}

		protected void DrawLine( Graphics g, Pen p, float x1, float y1, float x2, float y2 )
		{
			try
			{
				g.DrawLine( p, x1, y1, x2, y2 );
			}
			catch( Exception )
			{}
		}

		protected void DrawLine( Graphics g, Pen p, PointF p1, PointF p2 )
		{
			try
			{
				g.DrawLine( p, p1, p2 );
			}
			catch( Exception )
			{
				SignalError( g );
			}
		}

		protected void DrawLines( Graphics g, Pen p, PointF[] pts )
		{
			try
			{
				g.DrawLines( p, pts );
			}
			catch( Exception )
			{
				SignalError( g );
			}
		}

		protected void DrawRectangle( Graphics g, Pen p, float x, float y, float w, float h )
		{
			try
			{
				g.DrawRectangle( p, x, y, w, h );
			}
			catch( Exception )
			{
				SignalError( g );
			}
		}

		protected void DrawString( Graphics g, string s, Brush b, float x, float y )
		{
			try
			{
				g.DrawString( s, Font, b, x, y );
			 }
			catch( Exception )
			{
				SignalError( g );
			}
		}

		protected void DrawString( Graphics g, string s, Brush b, RectangleF r, StringFormat f )
		{
			try
			{
				g.DrawString( s, Font, b, r, f );
			}
			catch( Exception )
			{
				SignalError( g );
			}
		}

		/// <summary>
		/// Outlines the client area in red with 12-pixel dashes and 8-pixel gaps; its own failures
		/// are swallowed because it runs from inside a catch.
		/// </summary>
		private void SignalError( Graphics g )
		{
			// === Paint in a weird fashion to notify the error....

			try
			{
				using( Pen p = new Pen( Color.Red ) )
				{
					p.DashStyle = DashStyle.Custom;
					p.DashPattern = new float[] { 12.0f, 8.0f };
					g.DrawRectangle( p, 0, 0, Width - 1, Height - 1 );
				}
			}
			catch( Exception )
			{
			}
		}
	}
}
