/*
 * Draws a list of 2-D points as dots, with an optional joining curve, a fill and drop lines,
 * against an x axis at y = 0, and lets the user select points and zoom or pan along x. OnPaint
 * maps each point from data to pixels using the visible x range (_minx.._maxx) and a y range
 * stretched to include zero. It stores each point's pixel position in _areas in list order.
 * ChangeSelection and DoDragging hit-test against those stored positions, so they act on the
 * layout of the last paint. The zoom and shift handlers change only the x range, clamp it to the
 * data's extent and turn auto scaling off until DoRescale turns it back on.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Drareno.PlotControls
{
	public class LinearPlotControl : PlotControlBase
	{
		// Fields
		private System.Collections.ArrayList _areas;
		/// <summary>
		/// While true, OnPaint and ChangeScale reset the visible x range to the data's full x
		/// extent before using it; SetScale clears it.
		/// </summary>
		private bool _autoScale;
		private float _minx;
		private float _maxx;

		// Methods
		public LinearPlotControl()
		{
			_areas = new ArrayList();

			// ResetScale reads _list, so it needs the base constructor to have set _list up; the
			// control starts with auto scaling on.
			ResetScale();
		}

		/// <summary>
		/// Both vertical shift flags return false and DoShiftUp/DoShiftDown are empty, because the
		/// y range is always derived from the data in OnPaint.
		/// </summary>
		protected override bool ShiftUp
		{
			// Properties
			get
			{
				return false;
			}
		}
		protected override bool ShiftDown
		{
			// Properties
			get
			{
				return false;
			}
		}

		// Methods
		private void ResetScale()
		{
			Drareno.PlotControls.Data.Point2d ptMin;
			Drareno.PlotControls.Data.Point2d ptMax;
			_list.GetMinMax(out ptMin, out ptMax);
			// SetScale clears _autoScale, so the flag has to be set back after this call, not
			// before it.
			this.SetScale(ptMin.X , ptMax.X);
			this._autoScale = true;
		}

		private void SetScale(float min, float max)
		{
			this._minx = min;
			this._maxx = max;
			this._autoScale = false;
		}

		protected override void DoDragging()
		{
			if (_list.Count > 0)
			{
				lock(_list.SyncRoot)
				{
					// Monitor syncronization!!!
					_list.Locked = true;
					// Without Ctrl the rubber-band selection replaces the current one; with Ctrl
					// it adds to it.
					bool ctrl = ((Control.ModifierKeys & Keys.Control)  == Keys.Control);
					if (!ctrl) _list.ClearSelected();
					// _rect is converted with RectangleToClient so it is in the same client pixels
					// as the positions stored in _areas.
					Rectangle rect = this.RectangleToClient(_rect);
					// Index i in _areas matches index i in _list because OnPaint adds positions in
					// list order; points on the rectangle's edge count as inside.
					for(int i = 0; i <_areas.Count; i++)
					{
						PointF loc = (PointF) _areas[i];
						if (rect.X <= loc.X && loc.X <= rect.X + rect.Width &&
							rect.Y <= loc.Y && loc.Y <= rect.Y + rect.Height)
							_list.SetSelected(i, true);
					}
					_list.Locked = false;
				}
			}
		}

		protected override void DoZoomOut()
		{
			if (! this._autoScale)
			{
				Drareno.PlotControls.Data.Point2d ptMin;
				Drareno.PlotControls.Data.Point2d ptMax;
				this._list.GetMinMax(out ptMin, out ptMax);
				// Doubles the range width and moves any growth that the data minimum blocks on the
				// left over to the right. Range [10,20] with data [0,100] gives [5,25]; with data
				// minimum 8, minX is 8, halfWidth grows to 8, and the result is [8,28].
				float halfWidth = 0.5f * (this._maxx - this._minx);
				float minX = Math.Max((float)(this._minx - halfWidth), ptMin.X);
				halfWidth += minX - (this._minx - halfWidth);
				float maxX = Math.Min((float)(this._maxx + halfWidth), ptMax.X);
				this.SetScale(minX, maxX);
				this.Invalidate();
			}
		}

		protected override void DoRescale()
		{
			if (!_autoScale)
			{
				ResetScale();
				Invalidate();
			}
		}

		protected override void DoShiftLeft()
		{
			if (! this._autoScale)
			{
				Drareno.PlotControls.Data.Point2d ptMin;
				Drareno.PlotControls.Data.Point2d ptMax;
				this._list.GetMinMax(out ptMin, out ptMax);
				float halfWidth = 0.5f * (this._maxx - this._minx);
				float minX = Math.Max((float)(this._minx - halfWidth), ptMin.X);
				// Moves the window left by half its width and keeps the width unless a data limit
				// clamps it. Range [10,20] with data [0,100] gives [5,15]; with data minimum 8 it
				// gives [8,18].
				float maxX = Math.Min((float)((minX + (0.5f * (this._maxx - this._minx))) + (0.5f * (this._maxx - this._minx))), ptMax.X);
				// A zero-width range is left unchanged instead of being set again.
				if (halfWidth > 0f)
				{
					this.SetScale(minX, maxX);
					this.Invalidate();
				}
			}
		}

		protected override void DoShiftRight()
		{
			if (! this._autoScale)
			{
				Drareno.PlotControls.Data.Point2d ptMin;
				Drareno.PlotControls.Data.Point2d ptMax;
				this._list.GetMinMax(out ptMin, out ptMax);
				float halfWidth = 0.5f * (this._maxx - this._minx);
				// Mirror of DoShiftLeft. Range [10,20] with data [0,100] becomes [15,25].
				float maxX = Math.Min((float)(this._maxx + halfWidth), ptMax.X);
				float minX = Math.Max((float)((maxX - (0.5f * (this._maxx - this._minx))) - (0.5f * (this._maxx - this._minx))), ptMin.X);
				if (halfWidth > 0f)
				{
					this.SetScale(minX, maxX);
					this.Invalidate();
				}
			}
		}

		protected override void DoShiftUp()
		{
			
		}

		protected override void DoShiftDown()
		{
			
		}

		protected override void ChangeSelection()
		{
			if(_list.Count > 0)
			{
				lock(_list.SyncRoot)
				{	
					// Monitor syncronization!!
					_list.Locked = true;
					Point location = this.PointToClient(Control.MousePosition);
					int x = location.X;
					int y = location.Y;
					// The tolerance is ItemSize in each direction, twice the radius of the drawn
					// dot, and the first match in list order wins.
					float halfsize = this.ItemSize;
					int pos = -1;
					for (int i = 0; i < this._areas.Count && pos < 0; i++)
					{
						PointF loc = (PointF) this._areas[i];
						if (Math.Abs(x - loc.X) < halfsize &&
							Math.Abs(y - loc.Y) < halfsize)
							pos = i;
					}
					// A hit point toggles. Ctrl keeps the other selections. A click on empty space
					// clears the selection without Ctrl and changes nothing with Ctrl.
					bool ctrl = ((Control.ModifierKeys & Keys.Control)  == Keys.Control);
					if (pos >= 0)
					{
						bool b = _list.IsSelected(pos);
						if (!ctrl) _list.ClearSelected();
						_list.SetSelected(pos, !b);
					}
					else
						if (!ctrl) _list.ClearSelected();
					_list.Locked = false;
				}
			}
		}

		protected override void ChangeScale()
		{
			if(_list.Count > 0)
			{
				Rectangle rect = this.RectangleToClient(_rect);
				float minH = this.LeftMargin;
				float maxH = this.RightMargin;
				Drareno.PlotControls.Data.Point2d ptMin;
				Drareno.PlotControls.Data.Point2d ptMax;
				this._list.GetMinMax(out ptMin, out ptMax);
				if (this._autoScale)
				{
					this._minx = ptMin.X;
					this._maxx = ptMax.X;
				}
				float lenh = maxH - minH;
				float lenx = this._maxx - this._minx;
				// qx is pixels per data unit; the rectangle's left and right pixel columns are
				// mapped back to data x. With margins 50..450 and range 0..100, qx = 4, so a
				// rectangle over pixels 150..250 gives xl = 25 and xr = 50.
				float qx = lenh / lenx;
				float xl = this._minx + ((rect.X - minH) / qx);
				float xr = this._minx + (((rect.X + rect.Width) - minH) / qx);
				xl = Math.Max(xl, ptMin.X);
				xr = Math.Min(xr, ptMax.X);
				// Zooms only if the new width exceeds the average point spacing. With a data span
				// of 100 and 10 points the threshold is 10, so [25,50] is applied.
				if (xr - xl > (float)((ptMax.X - ptMin.X) / ((float)this._list.Count)))
				{
					this.SetScale(xl, xr);
					this.Invalidate();
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			try
			{
				Drareno.PlotControls.Data.Point2d ptMin;
				Drareno.PlotControls.Data.Point2d ptMax;
				this._list.GetMinMax(out ptMin, out ptMax);
				if (this._autoScale)
				{
					this._minx = ptMin.X;
					this._maxx = ptMax.X;
				}
				float minH = this.LeftMargin;
				float maxH = this.RightMargin;
				float minV = this.TopMargin;
				float maxV = this.BottomMargin;
				float lenH = maxH - minH;
				float lenV = maxV - minV;
				// The y range always includes zero, so the x axis row xzero lies inside the plot
				// and leny is never zero.
				float maxy = Math.Max(ptMax.Y, 0.001f);
				float miny = Math.Min(ptMin.Y, -0.001f);
				float lenx = this._maxx - this._minx;
				float leny = maxy - miny;
				float qx = lenH / lenx;
				float qy = lenV / leny;
				int length = (int) this.ArrowLength;
				int halflength = length / 2;
				float size = this.ItemSize;
				float halfsize = size * 0.5f;
				// Pixel row of y = 0; screen y grows downward, hence the subtraction from maxV.
				float xzero = maxV - ((0f - miny) * qy);
				lock(this._list.SyncRoot)
				{	
					// Monitor syncronization!!!		
					if ((this._list.Count > 1) && !ControlBase.IsEmptyColor( _fillCol ))
					{
						// The polygon runs through the points in list order, then back along the y
						// = 0 row from the last x to the first, so the filled area lies between
						// the curve and the x axis.
						GraphicsPath path = new GraphicsPath();
						try
						{
							PointF pt = new PointF();
							PointF location = new PointF();
							bool first = true;
							foreach (Drareno.PlotControls.Data.Point2d pnt in this._list )
							{
								float xx = minH + ((pnt.X - this._minx) * qx);
								float yy = maxV - ((pnt.Y - miny) * qy);
								if (first)
								{
									location = new PointF(xx, yy);
									first = false;
								}
								else path.AddLine(pt.X, pt.Y, xx, yy);
								pt = new PointF(xx, yy);
							}
							path.AddLine(pt.X, xzero, location.X, xzero);
							path.CloseFigure();
							Brush brush = new SolidBrush( _fillCol );
							try
							{
								this.FillPath(g, brush, path);
							}
							finally
							{
								brush.Dispose();
							}
						}
						finally
						{
							path.Dispose();
						}
					}
					if (!ControlBase.IsEmptyColor(_axis) )
					{
						Pen penp = new Pen(_axis);
						try
						{
							// Vertical axis at the left margin, from the bottom margin plus half
							// the top margin up to half the top margin, with an arrowhead at its
							// top.
							int ix = (int) minH;
							int min = (int) (minV * 0.5f);
							int max = (int) (maxV + min);
							this.DrawLine(g, penp, ix, max, ix, min);
							this.DrawLine(g, penp, ix - halflength, min + length, ix, min);
							this.DrawLine(g, penp, ix + halflength, min + length, ix, min);
							// Horizontal axis along the zero row, overshooting both margins by
							// half the left margin, with an arrowhead at its right end.
							int iy = (int) (minH * 0.5f);
							int may = (int) (maxH + iy);
							int y = (int) xzero;
							this.DrawLine(g, penp, iy, y, may, y);
							this.DrawLine(g, penp, may - length, y - halflength, may, y);
							this.DrawLine(g, penp, may - length, y + halflength, may, y);
						}
						finally
						{
							penp.Dispose();
						}
					}
					if (this._list.Count > 0)
					{
						Pen dev = ControlBase.IsEmptyColor(_devCol) ? null : new Pen(_devCol);
						// Rebuilt on every paint in list order; selection and dragging use these
						// positions.
						_areas.Clear();

						PointF pt = new PointF();
						Pen selP = new Pen(_select);
						try
						{
							Pen unselP = new Pen(_unselect);
							try
							{
								if (DrawCurve && !ControlBase.IsEmptyColor(_curveCol))
								{
									Pen curveCol = new Pen(_curveCol);
									try
									{
										bool first = true;
										foreach (Drareno.PlotControls.Data.Point2d pnt in this._list )
										{
											float xx = minH + ((pnt.X - this._minx) * qx);
											float yy = maxV - ((pnt.Y - miny) * qy);
											if (first)
												first = false;
											else
												this.DrawLine(g, curveCol, xx, yy, pt.X, pt.Y);
											pt = new PointF(xx, yy);
										}
									}
									finally
									{
										curveCol.Dispose();
									}
								}
								// Dots are drawn after the curve so they lie on top of it;
								// selected points use the _select colour.
								foreach (Drareno.PlotControls.Data.Point2d pnt in this._list )
								{
									float xx = minH + ((pnt.X - this._minx) * qx);
									float yy = maxV - ((pnt.Y - miny) * qy);
									this._areas.Add(new PointF(xx, yy));
									if (dev!= null)
										this.DrawLine(g, dev, xx, xzero, xx, yy);
									Pen pen = (pnt.Selected ? selP : unselP);
									this.FillEllipse(g, pen.Brush, xx - halfsize, yy - halfsize, size, size);
								}
							}
							finally
							{
								unselP.Dispose();
							}
						}
						finally
						{
							selP.Dispose();
						}
						if (dev!=null) dev.Dispose();
						if (!ControlBase.IsEmptyColor(_axis))
						{
							int ioffset = length / 2;
							Brush brush = new SolidBrush( this.ForeColor );
							try
							{
								float vertFormatOffset = this.Font.Height * 0.5f;
								// Picks a tick step of 1, 2.5, 5 or 10 times a power of ten, close
								// to a fifth of the larger y magnitude. With maxy 37 the rough
								// step is 7.4, which rounds up to 10, giving ticks at 0, 10, 20
								// and 30.
								double roughStep = Math.Max(Math.Abs(maxy), Math.Abs(miny)) / 5.0;
								double log = Math.Log10(roughStep);
								double power = Math.Floor(log);
								double mantissa = Math.Pow(10.0, log - power);
								if (mantissa <= 1)
									mantissa = 1.0;
								else if (mantissa <= 2.5)
									mantissa = 2.5;
								else if (mantissa <= 5)
									mantissa = 5.0;
								else
									mantissa = 10.0;
								double len = mantissa * Math.Pow(10.0, power);
								double ymin = Math.Ceiling(miny / len) * len;
								double ymax = Math.Floor(maxy / len) * len;
								Pen pen = new Pen(_axis);
								try
								{
									float lastY = Single.MinValue;
									for(double y = ymin; y <= ymax; y += len)
									{
										float yy = (float) (maxV - ((y - miny) * qy));
										// Ticks within 1 px of the x axis are skipped. Labels are
										// skipped within 5 px of it or closer than half a font
										// height to the previous label.
										if (Math.Abs(yy - xzero) > 1.0)
											this.DrawLine(g, pen, minH - ioffset, yy, minH + ioffset, yy);
										if ((Math.Abs(yy - xzero) > 5.0) && (Math.Abs(lastY - yy) > vertFormatOffset))
										{
											this.DrawString(g, this.FormatInv(y), brush, minH + length, yy - vertFormatOffset);
											lastY = yy;
										}
									}
									// Paired lines one pixel apart mark the top and bottom edges
									// of the plot area on the y axis.
									this.DrawLine(g, pen, minH - length, minV, minH + length, minV);
									this.DrawLine(g, pen, minH - length, minV - 1f, minH + length, minV - 1f);
									this.DrawLine(g, pen, minH - length, maxV, minH + length, maxV);
									this.DrawLine(g, pen, minH - length, maxV + 1f, minH + length, maxV + 1f);
								}
								finally
								{
									pen.Dispose();
								}
								// Same step rule for x, aimed at about ten ticks across the
								// visible range.
								roughStep = (this._maxx - this._minx) / 10.0;
								log = Math.Log10(roughStep);
								power = Math.Floor(log);
								mantissa = Math.Pow(10.0, log - power);
								if (mantissa <= 1)
									mantissa = 1.0;
								else if (mantissa <= 2.5)
									mantissa = 2.5;
								else if (mantissa <= 5)
									mantissa = 5.0;
								else
									mantissa = 10.0;
								len = mantissa * Math.Pow(10.0, power);
								double xmin = Math.Ceiling(this._minx / len) * len;
								double xmax = Math.Floor(this._maxx / len) * len;
								// Point count, right-aligned at the right margin near the bottom
								// row.
								string text = "Σ = " + this._list.Count.ToString();
								float x = maxH - g.MeasureString(text, this.Font).Width;
								this.DrawString(g, text, brush, x, maxV - vertFormatOffset);
								float lastX = 0f;
								pen = new Pen( _axis );
								try
								{
									for(double xi = xmin; xi <= xmax; xi += len)
									{
										float xxx = (float) (minH + ((xi - this._minx) * qx));
										if (Math.Abs(xxx - minH) > 1.0)
											this.DrawLine(g, pen, xxx, xzero - ioffset, xxx, xzero + ioffset);
										x = g.MeasureString(text=FormatInv(xi),Font).Width * 0.5f;
										// A label is drawn only if it starts right of the previous
										// label's right edge; lastX starts at 0, so a label
										// reaching left of pixel 0 is skipped.
										if (xxx - x > lastX)
										{
											this.DrawString(g, text, brush, xxx - x, xzero + vertFormatOffset);
											lastX = xxx + x;
										}
									}
								}
								finally
								{
									pen.Dispose();
								}
							}
							finally
							{
								brush.Dispose();
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception while painting is shown as red text at the top left instead of
				// leaving the paint handler.
				g.DrawString(ex.Message, this.Font, Brushes.Red, 0f, 10f);
			}
			// Called after all drawing, so Paint event handlers draw on top of the plot.
			base.OnPaint(e);
		}
	}
}
