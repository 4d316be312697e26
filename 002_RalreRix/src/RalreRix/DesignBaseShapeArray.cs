/*
 * Keeps a design-time shape list in which each shape stores its own IsSelected flag. It draws
 * selection handles, hit-tests the mouse against those handles and against shapes, reorders
 * selected shapes, and moves, rotates and resizes them. DrawSelectionFrame has to run before
 * FindEdgeNodes and Transform, because it fills the handle rectangles, the polygon points and
 * rSelected that those methods read. A drag is StartTransform, then Transform once per mouse
 * position, then EndTransform. Transform advances transformStart after each step, so each call
 * applies only the change since the previous one.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;

using Svg;
using RalreRix.Cursors;


namespace RalreRix
{
	public class DesignBaseShapeArray : BaseShapeArray, ITransformer
	{
		public DesignBaseShapeArray()
		{
			// A pen width of 0 makes GDI+ draw a one-pixel line whatever transform is active.
			P = new Pen( Brushes.Blue, 0 );
			PW = new Pen( Brushes.White, 0 );
			PB = P.Brush;
			BW = Brushes.White;
			pa = new PointF[4];
		}


		// index access
		public new DesignBaseShape this[int index]
		{
			// The `as` cast yields null for any element that is not a DesignBaseShape, which is
			// why every loop below checks for null.
			get { return base[index] as DesignBaseShape; }
			set { base[index] = value; }
		}


		protected override Svg.BaseShape CreateBaseShape( ISvgElement elt )
		{
			// Shapes built through this factory are DesignBaseShape instances, so the indexer's
			// cast succeeds for them.
			return new DesignBaseShape( elt );
		}


		#region FindEdgeNodes, FindSelected, FindSelectable
		// Find the selection arrow, if any.
		public Cursor FindEdgeNodes( Point mouseLocation )
		{
			// The handle rectangles come from the last DrawSelectionFrame. That method resets
			// unused handles to empty, and an empty rectangle contains no point. The corners are
			// tested first, then the line ends, then the polygon points.
			Cursor nocurs = SCursors.Default;
			if (SelectedShapes.Count > 0)
			{
				if (rNW.Contains( mouseLocation ))
					return SCursors.SizeNW;
				if (rNE.Contains( mouseLocation ))
					return SCursors.SizeNE;
				if (rSE.Contains( mouseLocation ))
					return SCursors.SizeSE;
				if (rSW.Contains( mouseLocation ))
					return SCursors.SizeSW;
				if (rP1.Contains( mouseLocation ))
					return SCursors.MovePoint;
				if (rP2.Contains( mouseLocation ))
					return SCursors.MovePoint;

				if (pArr.Length > 0)
				{
					RectangleF r = new RectangleF();
					foreach (Point p in pArr)
					{
						PointF pf = (PointF)(p);
						// This is an 8 by 8 box centred on the point: with siz 6, a point at
						// (10,10) gives the box from (6,6) to (14,14).
						r = new RectangleF(
							pf.X - (siz + 2) / 2, pf.Y - (siz + 2) / 2, siz + 2, siz + 2 );
						if (r.Contains( mouseLocation ))
							return SCursors.MovePoint;
					}
				}
			}
			return nocurs;
		}

		// find if any of the selected shape is under the mouse
		public DesignBaseShape FindSelected( PointF mouseLocation, Graphics g, double distance )
		{
			if (SelectedShapes.Count > 0)
			{
				foreach (DesignBaseShape dbs in SelectedShapes)
				{
					if (dbs.IsTouching( mouseLocation, g, distance ))
						return dbs;
				}
			}
			return null;
		}

		// find any shape under the mouse pointer
		public DesignBaseShape FindSelectable( PointF mouseLocation, Graphics g, double distance )
		{
			// The search runs from the end of the list, where ToFront puts shapes, so a later
			// shape wins over an earlier one it overlaps.
			for (int ix = Count - 1; ix >= 0; ix--)
			{
				DesignBaseShape dbs = this[ix];
				if (dbs != null && dbs.IsTouching( mouseLocation, g, distance ))
					return dbs;
			}
			return null;
		}
		#endregion


		#region Select methods
		// return the array of DBS that are selected
		public ArrayList SelectedShapes
		{
			get 
			{
				// The list is rebuilt on each read, so callers that read it several times walk the
				// whole collection each time.
				ArrayList a = new ArrayList();
				for (int ix = 0; ix < Count; ix++)
				{
					DesignBaseShape dbs = this[ix];
					if (dbs != null && dbs.IsSelected)
						a.Add( dbs );
				}
				return a;
			}
		}

		public void DeleteSelected()
		{
			// Removing from the back keeps the indices of shapes not yet visited valid.
			for (int ix = Count - 1; ix >= 0; ix--)
			{
				DesignBaseShape dbs = this[ix];
				if (dbs != null && dbs.IsSelected)
					this.RemoveAt( ix );
			}
		}

		// deselect everything
		public void DeselectAll()
		{
			for (int ix = 0; ix < Count; ix++)
			{
				DesignBaseShape dbs = this[ix];
				if (dbs != null)
					dbs.IsSelected = false;
			}
		}

		public void SelectAll()
		{
			for (int ix = 0; ix < Count; ix++)
			{
				DesignBaseShape dbs = this[ix];
				if (dbs != null)
					dbs.IsSelected = true;
			}
		}
		#endregion


		#region ToFront(),ToBack()
		public void ToFront()
		{
			// The walk goes backwards with inserts at 0, so temp keeps the original relative
			// order. For example, selected shapes at indices 1 and 3 end up appended as 1 then 3.
			ArrayList temp = new ArrayList();
			for (int ix = Count-1; ix >= 0; ix--)
			{
				DesignBaseShape dbs = this[ix];
				if (dbs != null && dbs.IsSelected)
				{
					temp.Insert( 0, dbs );
					RemoveAt( ix );
				}
			}
			this.AddRange( temp );
		}

		public void ToBack()
		{
			ArrayList temp = new ArrayList();
			for (int ix = Count-1; ix >= 0; ix--)
			{
				DesignBaseShape dbs = this[ix];
				if (dbs != null && dbs.IsSelected)
				{
					temp.Insert( 0, dbs );
					RemoveAt( ix );
				}
			}
			// Same collection pass as ToFront, but the selected shapes go to the start of the list
			// instead of the end.
			this.InsertRange( 0, temp );
		}
		#endregion


		#region DrawSelectionFrame
		// draw the selection indicators
		public void DrawSelectionFrame( Graphics g )
		{
			// Clearing first stops handles from a previous frame being hit-tested after the
			// selection changes.
			rNW = rNE = rSE = rSW = rP1 = rP2 = RectangleF.Empty;
			pArr = new Point[0];
			// Two or more selected shapes share one frame. Exactly one takes the per-type branch
			// below, and none draws nothing.
			if (SelectedShapes.Count > 1)
			{
				DrawAllBoundSelection( g );
				return;
			}

			ISvgLine  l;
			ISvgPoly  p;
			ISvgElement svgE;
			foreach (DesignBaseShape dbs in SelectedShapes)
			{
				l = dbs.SVG as ISvgLine;
				p = dbs.SVG as ISvgPoly;
				if (l != null)
					DrawX1X2Selection( g, l );
				else if (p != null)
					DrawXnSelection( g, p );
				else
				{
					svgE = dbs.SVG;
					if (svgE != null)
						DrawSingleBoundSelection( g, svgE );
				}
			}
		}

		void DrawXnSelection( Graphics g, ISvgPoly svgP )
		{
			// The dots are drawn in the shape's own coordinates. The container restores the
			// caller's transform afterwards.
			Matrix m = svgP.TransMatrix;
			GraphicsContainer gCont = g.BeginContainer();
			g.Transform = m;

			// Stored so that FindEdgeNodes can test the same points.
			pArr = svgP.PointsArr;
			RectangleF r = new RectangleF();
			PointF pf;
			foreach (Point p in pArr)
			{
				pf = (PointF)p;
				r = new RectangleF(
					pf.X - (siz + 2) / 2, pf.Y - (siz + 2) / 2, siz + 2, siz + 2 );
				// A white 8 by 8 dot with a blue 6 by 6 dot on top leaves a white ring.
				g.FillEllipse( BW, r ); 
				r.Inflate( -1, -1 );
				g.FillEllipse( PB, r );
			}
			g.EndContainer( gCont );
		}

		void DrawX1X2Selection( Graphics g, ISvgLine svgL )
		{
			// The end points are kept untransformed; only the drawing below applies TransMatrix.
			rP1 = new RectangleF(
				svgL.P1.X - (siz + 2) / 2, svgL.P1.Y - (siz + 2) / 2, siz + 2, siz + 2 );
			rP2 = new RectangleF(
				svgL.P2.X - (siz + 2) / 2, svgL.P2.Y - (siz + 2) / 2, siz + 2, siz + 2 );

			Matrix m = svgL.TransMatrix;
			GraphicsContainer gCont = g.BeginContainer();
			g.Transform = m;

			g.FillEllipse( BW, rP1 ); g.FillEllipse( BW, rP2 );
			// The shrink also changes the stored rectangles, so FindEdgeNodes tests 6 by 6 squares
			// for the line ends.
			rP1.Inflate( -1, -1 ); rP2.Inflate( -1, -1 );
			g.FillEllipse( PB, rP1 ); g.FillEllipse( PB, rP2 );

			g.EndContainer( gCont );
		}

		private void DrawSingleBoundSelection( Graphics g, ISvgElement svgE )
		{
			float x,y;
			if (svgE.Region != null)
			{
				r1 = svgE.Region.GetBounds( g );
				r1.Inflate( 1, 1 );

				gp1 = new GraphicsPath();
				gp1.AddRectangle( r1 );
				g.DrawPath( P, gp1 );
				rSelected = gp1.GetBounds();
				// A rectangle added to a path gives its points clockwise from the top-left: NW,
				// NE, SE, SW, matching pa[0] to pa[3].
				pa = gp1.PathPoints;

				rNW = new RectangleF(
					pa[0].X - 3, pa[0].Y - 3, siz, siz );
				rNE = new RectangleF( 
					pa[1].X - 2, pa[1].Y - 3, siz, siz );
				rSE = new RectangleF( 
					pa[2].X - 2, pa[2].Y - 2, siz, siz );
				rSW = new RectangleF( 
					pa[3].X - 3, pa[3].Y - 2, siz, siz );

				g.FillRectangle( BW, rNW );
				g.FillRectangle( BW, rNE );
				g.FillRectangle( BW, rSE );
				g.FillRectangle( BW, rSW );

				rNW.Inflate( -1, -1 );
				rNE.Inflate( -1, -1 );
				rSE.Inflate( -1, -1 );
				rSW.Inflate( -1, -1 );

				g.FillRectangle( PB, rNW );
				g.FillRectangle( PB, rNE );
				g.FillRectangle( PB, rSE );
				g.FillRectangle( PB, rSW );

				// The cross sits at the frame centre: with NW (10,20), NE (50,20) and SW (10,60)
				// it gives x 30, y 40, with arms 4 long.
				x = pa[0].X + (pa[1].X - pa[0].X) / 2;
				y = pa[0].Y + (pa[3].Y - pa[0].Y) / 2;
				g.DrawLine( P, x, y - 4, x, y + 4 );
				g.DrawLine( P, x - 4, y, x + 4, y );

			}
			else
			{
				// A text element without a region gets only a cross at P1 and no handles, so it
				// cannot be resized from the frame.
				SvgTextElement svgT = svgE as SvgTextElement;
				if (svgT != null)
				{
					Point p = svgT.P1;
					x = p.X;
					y = p.Y;
					g.DrawLine( P, x, y - 4, x, y + 4 );
					g.DrawLine( P, x - 4, y, x + 4, y );
				}
			}

		}

		private void DrawAllBoundSelection( Graphics g )
		{
			RectangleF r = new RectangleF();
			// The frame is the union of every selected region's bounds, each inflated by 1, and
			// the whole is then inflated by 2.
			float minX = 5000, minY = 5000, maxX = 0, maxY = 0;
			foreach (DesignBaseShape dbs in SelectedShapes)
			{
				ISvgElement svgE = dbs.SVG;
				if (svgE != null && svgE.Region != null)
				{
					r = svgE.Region.GetBounds( g );
					r.Inflate( 1, 1 );

					minX = Math.Min( minX, r.X );
					minY = Math.Min( minY, r.Y );
					maxX = Math.Max( maxX, r.X + r.Width );
					maxY = Math.Max( maxY, r.Y + r.Height );
				}
			}
			r1 = new RectangleF( minX, minY, maxX-minX, maxY-minY );
			r1.Inflate( 2, 2 );

			gp1 = new GraphicsPath();
			gp1.AddRectangle( r1 );
			g.DrawPath( P, gp1 );
			rSelected = gp1.GetBounds();
			pa = gp1.PathPoints;

			rNW = new RectangleF( pa[0].X - 3, pa[0].Y - 3, siz, siz );
			rNE = new RectangleF( pa[1].X - 2, pa[1].Y - 3, siz, siz );
			rSE = new RectangleF( pa[2].X - 2, pa[2].Y - 2, siz, siz );
			rSW = new RectangleF( pa[3].X - 3, pa[3].Y - 2, siz, siz );

			g.FillRectangle( BW, rNW );
			g.FillRectangle( BW, rNE );
			g.FillRectangle( BW, rSE );
			g.FillRectangle( BW, rSW );

			rNW.Inflate( -1, -1 );
			rNE.Inflate( -1, -1 );
			rSE.Inflate( -1, -1 );
			rSW.Inflate( -1, -1 );

			g.FillRectangle( PB, rNW );
			g.FillRectangle( PB, rNE );
			g.FillRectangle( PB, rSE );
			g.FillRectangle( PB, rSW );

			float x = pa[0].X + (pa[1].X - pa[0].X) / 2;
			float y = pa[0].Y + (pa[3].Y - pa[0].Y) / 2;
			g.DrawLine( P, x, y - 4, x, y + 4 );
			g.DrawLine( P, x - 4, y, x + 4, y );
		}
		#endregion


		#region Transformation
		public bool IsTransforming 
		{
			get { return this.transforming; }
		}

		/// <summary>
		/// Records the anchor and the kind of change that Transform applies until EndTransform.
		/// </summary>
		public void StartTransform( PointF p, TransTyp tt )
		{
			this.transforming = true;
			this.transformStart = p;
			this.transTyp = tt;
		}

		public void Transform( PointF p, double fac )
		{
			// The delta is measured from the last applied position, not from the drag's first
			// point.
			float deltaX = p.X - this.transformStart.X;
			float deltaY = p.Y - this.transformStart.Y;

			if (deltaX == 0 && deltaY == 0)
				return;

			if (SelectedShapes.Count <= 0)
			{
				// With nothing selected the anchor still follows the mouse, so the next call
				// measures from here.
				this.transformStart.X += deltaX;
				this.transformStart.Y += deltaY;
				return;
			}

			// Line end points are whole units, so a selection holding a line moves by whole units
			// and the remainder is kept for the next call.
			if (this.transTyp == TransTyp.Move)
				foreach (DesignBaseShape dbs in SelectedShapes)
					if (dbs.SVG is ISvgLine)
					{
						// The cast truncates toward zero: a delta of 2.7 becomes 2, and -2.7
						// becomes -2.
						deltaX = (int)deltaX;
						deltaY = (int)deltaY;
						break;
					}

			foreach (DesignBaseShape dbs in SelectedShapes)
			{
				ISvgElement svgE = dbs.SVG;
				if (svgE != null)
				{
					// Circles and lines ignore rotation and are skipped.
					if (svgE.GetType() == typeof(SvgCircleElement) && this.transTyp == TransTyp.Rotate)
						continue;
					if (svgE.GetType() == typeof(SvgLineElement) && this.transTyp == TransTyp.Rotate)
						continue;
					if (svgE.GetType() == typeof(SvgMarkerLine) && this.transTyp == TransTyp.Rotate)
						continue;

					Matrix mtr = new Matrix();
					float x = 0, y = 0;
					float sx = 1, sy = 1;
					// The last drawn frame is divided by fac to get the matrix units: with fac 2,
					// a frame at X 100 gives x0 50.
					float x0 = rSelected.X / (float)fac;
					float y0 = rSelected.Y / (float)fac;
					float w0 = rSelected.Width / (float)fac;
					float h0 = rSelected.Height / (float)fac;
					switch (this.transTyp)
					{
						#region cases
						case TransTyp.Move :
                            ISvgLine line = svgE as ISvgLine;
                            if (line != null)
                            {
                                Point p1 = line.P1;
                                Point p2 = line.P2;
                                p1.X += (int)deltaX;
                                p1.Y += (int)deltaY;
                                p2.X += (int)deltaX;
                                p2.Y += (int)deltaY;
                                line.P1 = p1;
                                line.P2 = p2;
                            }
                            else
                            {
                                mtr.Translate(deltaX, deltaY);
                                MultiplyMatrix(svgE, mtr);
                            }
							break;
						case TransTyp.Rotate :
							x = x0 + w0/2;
							y = y0 + h0/2;
							// Matrix calls prepend by default, so points are moved to the centre,
							// rotated, then moved back, which rotates about the frame centre.
							mtr.Translate( x, y );
							PointF rP = new PointF( x, y );
							// Atan2 gives the angle of the line from the frame centre
							// to the mouse, in the range -180 to 180 degrees. The rotation step is
							// the change between the previous and the current mouse position.
							double startAngle = Math.Atan2( rP.Y - this.transformStart.Y, rP.X - this.transformStart.X ) * 180 / Math.PI;
							double actualAngle = Math.Atan2( rP.Y - this.transformStart.Y - deltaY, rP.X - this.transformStart.X - deltaX ) * 180 / Math.PI;
							// Example: centre (0,0) and anchor (10,0) give a start angle of 180.
							// Moving to (0,10) gives -90, so rotAngle is -270, which turns the
							// same as 90.
							float rotAngle = (float)(actualAngle - startAngle);
							mtr.Rotate( rotAngle );
							mtr.Translate( -x, -y );
							MultiplyMatrix( svgE, mtr ); 
							break;
						case TransTyp.SizeNW :
							// Circles get the same delta on both axes. Here it is the smaller one:
							// dx -10 and dy -4 both become -10.
							if (svgE.GetType() == typeof(SvgCircleElement))
								deltaY = deltaX = Math.Min(deltaX, deltaY);
							x = x0 + w0;
							y = y0 + h0;
							mtr.Translate( x, y );
							// The SE corner stays fixed. With w0 100, dragging left by 10 gives sx
							// 1.1, so the width grows by 10 toward the left.
							sx = 1 - deltaX / w0;
							sy = 1 - deltaY / h0;
							mtr.Scale( sx, sy );
							mtr.Translate( -x, -y );
							MultiplyMatrix( svgE, mtr );
							break;
						case TransTyp.SizeNE :
							if (svgE.GetType() == typeof(SvgCircleElement))
							{
								// For the NE handle, upward motion has a negative Y, so -deltaY is
								// compared with deltaX, and Y is given the opposite sign again.
								float dd = Math.Min(deltaX, -deltaY);
								deltaX = dd; deltaY = -dd;
							}

							x = x0;
							y = y0 + h0;
							mtr.Translate( x, y );
							// The SW corner is the fixed point; moving the NE handle right or up
							// grows the shape.
							sx = deltaX / w0 + 1;
							sy = 1 - deltaY / h0;
							mtr.Scale( sx, sy );
							mtr.Translate( -x, -y );
							MultiplyMatrix( svgE, mtr );
							break;
						case TransTyp.SizeSE :
							if (svgE.GetType() == typeof(SvgCircleElement))
								deltaY = deltaX = Math.Max(deltaX, deltaY);
							x = x0;
							y = y0;
							mtr.Translate( x, y );
							sx = deltaX / w0 + 1;
							sy = deltaY / h0 + 1;
							mtr.Scale( sx, sy );
							mtr.Translate( -x, -y );
							MultiplyMatrix( svgE, mtr );
							break;
						case TransTyp.SizeSW :
							if (svgE.GetType() == typeof(SvgCircleElement))
							{
								float dd = Math.Min(deltaX, -deltaY);
								deltaX = dd; deltaY = -dd;
							}
							x = x0 + w0;
							y = y0;
							mtr.Translate( x, y );
							// The NE corner stays fixed, so a drag to the left (negative deltaX)
							// widens the shape.
							sx = 1 - deltaX / w0;
							sy = deltaY / h0 + 1;
							mtr.Scale( sx, sy );
							mtr.Translate( -x, -y );
							MultiplyMatrix( svgE, mtr );
							break;
						case TransTyp.MovePoint :
							Point pt = dbs.GetPoint( this.transformStart );
							pt.X += (int)deltaX;
							pt.Y += (int)deltaY;
							dbs.SetPoint( this.transformStart, pt );

							break;
						#endregion
					}
					// The region is rebuilt so that the next selection frame and hit tests see the
					// new geometry.
					svgE.CreateRegion();
				}
			}
			// The anchor is advanced by the delta actually applied, so any truncated remainder is
			// carried into the next call.
			this.transformStart.X += deltaX;
			this.transformStart.Y += deltaY;
		} 

		static readonly double EPS = 0.025;
		/// <summary>
		/// Elements is m11, m12, m21, m22, dx, dy; the two norms are the lengths of the X and Y
		/// basis vectors. A step is dropped when either product falls to 0.025 or below: a current
		/// X scale of 0.1 times a step of 0.2 gives 0.02, so that step is skipped.
		/// </summary>
		private static void MultiplyMatrix( ISvgElement elt, Matrix m2 )
		{
			Matrix m1 = elt.TransMatrix;
			float[] el1 = m1.Elements;
			float[] el2 = m2.Elements;
			double scaleMatX1 = Norm( el1[0], el1[1] );
			double scaleMatY1 = Norm( el1[2], el1[3] );
			double scaleMatX2 = Norm( el2[0], el2[1] );
			double scaleMatY2 = Norm( el2[2], el2[3] );
			if (Math.Abs(scaleMatX1 * scaleMatX2) > EPS && Math.Abs(scaleMatY1 * scaleMatY2) > EPS)
			{
				// Append applies the new step after the shape's existing transform, in frame
				// space. The multiply works on the matrix object that TransMatrix returned.
				m1.Multiply( m2, MatrixOrder.Append );
			}
		}

		private static double Norm( double a, double b )
		{
			return Math.Sqrt(a*a + b*b);
		}

		public void EndTransform()
		{
			// Transform does not check this flag; it only feeds IsTransforming.
			this.transforming = false;
		} 
		#endregion


		// the pen used to draw selection outline
		Pen P;
		Pen PW;   
		// the brush for selection arrows
		Brush PB;
		Brush BW;

		/// <summary>
		/// The frame's four corners in NW, NE, SE, SW order, set by the bound-drawing methods.
		/// </summary>
		PointF[] pa;
		GraphicsPath gp1;

		// selection handle rectangles
		RectangleF rNW, rNE, rSW, rSE;
		/// <summary>
		/// rSelected is the last frame's bounds, read by Transform as the resize and rotate
		/// reference.
		/// </summary>
		RectangleF rSelected, r1, rP1, rP2;

		/// <summary>
		/// Starts empty so that FindEdgeNodes can run before anything is drawn.
		/// </summary>
		private Point[] pArr = new Point[0];
		/// <summary>
		/// The handle size in pixels; point hit boxes use siz + 2.
		/// </summary>
		private float siz = 6;

		#region Transformation
		private PointF transformStart;
		private bool transforming;

		private TransTyp transTyp;
		#endregion
	}
}
