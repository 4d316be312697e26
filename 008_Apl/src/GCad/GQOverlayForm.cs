using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace GCad
{
	/// <summary>
	///  provides an overlay on a IQProjection instance being used to show
	///  and interact with the projection legends.
	/// </summary>
	public partial class GQOverlayForm
	{

		/// <summary>
		/// Full turn in radians, used to wrap angle differences that exceed half a turn.
		/// </summary>
		private static double PI2 = 2.0 * Math.PI;
		/// <summary>
		/// One slot of the legend ring: its bounds, its position in the grid, its angle from the
		/// center and the index of the legend placed in it, or -1 while free.
		/// </summary>
		private class GridItem
		{
	
			public RectangleF Bounds;
			public int Index;
			public double Angle;
			public int LgdId;

			public GridItem(RectangleF bnds, int index, double angle)
			{
				this.Bounds = bnds;
				this.Index = index;
				this.Angle = angle;
				this.LgdId = -1;
			}	
		}

		private static double ArcTan(double y, double x)
		{
			return Math.Atan2(y, x);
		}

		private IQProjection _project;

		private Pen _gridPen;
		private Pen _edgePen;

		private int _gridTarget;
		private float _edgeLen;

		private float _xoffs, _yoffs;
		private float _hoffs, _voffs;
		private float _roffs, _boffs;

		private SizeF _padding;
		private SizeF _spacing;

		/// <summary>
		/// Slot rectangles in ring order: top row, right column, bottom row, left column.
		/// </summary>
		private ArrayList _gridBnds;

		/// <summary>
		///  Constructor.
		/// </summary>
		/// <param name="project"> the projection being overlaid. </param>
		public GQOverlayForm(IQProjection project)
		{
			_project = project;

			_gridPen = new Pen(Color.FromArgb(0xff, 0x40,0x40,0x40), 1.0f);
			_gridPen.DashStyle = DashStyle.Dash;
			_gridTarget = -1;
	
			_edgeLen = 25f;
			_edgePen = new Pen(Color.FromArgb(0x80,0x0,0x0,0xff), 1f);

			_gridBnds = new ArrayList();
			_padding = new SizeF(1f, 1f);
			_spacing = new SizeF(10f, 20f);
		}

		//note: we're assuming a solid Pen and thus only return the Color
		/// <summary>
		///  Get/set the color for drawing legend grid points
		/// </summary>
		public virtual Color GridColor
		{
			get
			{
				return _gridPen.Color;
			}
			set
			{
				_gridPen.Color = value;
			}

		}

		// we are asssuming the Pen is a solid pen and thus returns Color
		/// <summary>
		///  Get/set the color for drawing edge ticks for legends.
		/// </summary>
		public virtual Color EdgeColor
		{
			get
			{
				return _edgePen.Color;
			}
			set
			{
				_edgePen.Color = value;
			}
		}

		/// <summary>
		///  Get/set the legend length from its edge of contact to the 
		///  targeted point.
		/// </summary>
		public virtual float EdgeLength
		{
			get
			{
				return _edgeLen;
			}
			set
			{
				// Negative lengths are clamped to zero.
				_edgeLen = Math.Max(value, 0f);
			}
		}

		/// <summary>
		///  Get/set the padding around the boundary of the viewbox.
		/// </summary>
		public virtual SizeF Padding
		{
			get
			{
				return _padding;
			}
			set
			{
				_padding = value;
			}
		}

		/// <summary>
		///  Get/set  the allowable space from the viewbox around which
		///  a legend can be laid.
		/// </summary>
		public virtual SizeF Spacing
		{
		
			get
			{
				return _spacing;
			}
			set
			{
				_spacing = value;
				// Changing the spacing rebuilds the grid at once, so existing slot rectangles are
				// discarded.
				CreateGridBounds();
			}
		}

		/// <summary>
		///  Remove the currently selected point from selected legend.
		/// </summary>
		/// <returns> true if point removed. </returns>
		public virtual bool RemoveSelectedPoint()
		{
			GQLegend lgd;
			bool ans = false;
			IList legends = _project.Legends;
			int len = legends.Count;

			for (int i = 0; i < len; ++i)
			{
				lgd = (GQLegend)legends[i];
				if (lgd.IsLineSelected)
				{
					// Only the last legend with a selected line decides the result, though points
					// are removed from every such legend.
					ans = lgd.IsPointSelected;
					if (ans)
						lgd.RemoveSelectedPoint();
				}
			}

			return ans;
		}
	
		/// <summary>
		///  Remove delta change on selected line
		/// </summary>
		/// <returns> true if delta points were cleared. </returns>
		public bool ClearSelectedLine()
		{
			GQLegend lgd;
			bool ans = false;
			IList legends = _project.Legends;
			int len = legends.Count;

			for (int i = 0; i < len; ++i)
			{
				lgd = (GQLegend)legends[i];
				if (lgd.IsLineSelected)
				{
					// As with point removal, the result reflects only the last selected legend in
					// the list.
					ans = (lgd.DeltaPoints.Count > 0);
					if (ans)
						lgd.ClearDeltaPoints();
				}
			}

			return ans;
		}

		/// <summary>
		///  Create a grid of bounds to guide placement of legends, based on
		///  the viewbox and allowable padding and spacing between legends.
		/// </summary>
		public void CreateGridBounds()
		{
			// The grid is cleared first, so with no legends, or a view too small for two slots per
			// side, it stays empty.
			_gridBnds.Clear();
			ICollection legends = (ICollection)_project.Legends;

			if ((legends != null) && (legends.Count > 0))
			{
				float width, height;
				float maxW, maxH;
				float xoffs, yoffs;
				float hoffs, voffs;
				float roffs, boffs;
				float w, h;

				int i, j, k;
				int rn, bn;
				float dw, dh;

				RectangleF bnds;
				float d_x;
				float d_y;

				double tmpd;
				int tmpd_x;
				int tmpd_y;

				// Every slot gets the size of the largest legend, so no legend overflows a slot.
				maxW = float.MinValue;
				maxH = float.MinValue;

				// size all bounds to largest legend
				foreach (GQLegend lgd in legends)
				{
					bnds = lgd.Bounds;
					maxW = Math.Max(maxW, bnds.Width);
					maxH = Math.Max(maxH, bnds.Height);
				}

				width = (float)(_padding.Width + maxW);
				height = (float)(_padding.Height + maxH);

				// grid of this space
				d_x = _project.ViewBounds.Width;
				d_y = _project.ViewBounds.Height;

				// Total ring extent is the view plus one slot on each side plus spacing and
				// padding; e.g. view width 200, slot width 41, spacing 10, padding 1 gives w = 1 +
				// 10 + 200 + 82 = 293.
				tmpd = (_spacing.Width + d_x + width + width);
				w = (float)(_padding.Width + tmpd);
				tmpd = (_spacing.Height + d_y + height + height);
				h = (float)(_padding.Height + tmpd);

				// add the new bounds to the grid array

				tmpd = ((double)w / (double)width);
				tmpd_x = (int)tmpd;
				tmpd = ((double)h / (double)height);
				tmpd_y = (int)tmpd;

                // Legends will be created in a circular fashion around the project
                if (tmpd_x > 1 && tmpd_y > 1)
                {
                    // add four columns of bounds to our grid then
                    // layout around a 'rectangle' hole in the middle
                    dw = (width);
                    dh = (height);

                    // One fewer step than slots, so the loops stop one step short and each corner
                    // is shared by the row and the column that meet there; 7 columns give 6 steps
                    // of (293 - 41) / 6 = 42.
                    rn = tmpd_x - 1;
                    _hoffs = (float)((w - dw) / (float)rn);
                    bn = tmpd_y - 1;
                    _voffs = (float)((h - dh) / (float)bn);

                    // start the legend matrix left of and above the view bounds
                    tmpd = ((double)_project.ViewBounds.Left - (double)dw);
                    // The ring starts one slot up and left of the view, shifted by half the
                    // spacing.
                    _xoffs = (float)(tmpd - _spacing.Width * 0.5);
                    tmpd = ((double)_project.ViewBounds.Top - (double)dh);
                    _yoffs = (float)(tmpd - _spacing.Height * 0.5);
                    xoffs = _xoffs;
                    yoffs = _yoffs;

                    //===TOP ROW OF LEGENDS
                    // top row - left to right
                    for (i = rn; i > 0; --i)
                    {
                        bnds = new RectangleF(xoffs, yoffs, maxW, maxH);
                        _gridBnds.Add(bnds);
                        xoffs = (float)(_hoffs + xoffs);
                    }


                    // right most column - bottom to top
                    for (j = bn; j > 0; --j)
                    {
                        bnds = new RectangleF(xoffs, yoffs, maxW, maxH);
                        _gridBnds.Add(bnds);
                        yoffs = (float)(_voffs + yoffs);
                    }

                    // Right and bottom edges of the ring, read by UpdateAnchor to tell columns
                    // from rows.
                    _roffs = (float)xoffs;
                    _boffs = (float)yoffs;

                    //===BOTTOM ROW OF LEGENDS
                    // bottom row - right to left
                    for (i = rn; i > 0; --i)
                    {
                        bnds = new RectangleF(xoffs, yoffs, maxW, maxH);
                        _gridBnds.Add(bnds);
                        xoffs = (float)(xoffs - _hoffs);
                    }

                    // left most column - top to bottom
                    for (j = bn; j > 0; --j)
                    {
                        bnds = new RectangleF(xoffs, yoffs, maxW, maxH);
                        _gridBnds.Add(bnds);
                        yoffs = (float)(yoffs - _voffs);
                    }
                }
			}
		}

		/// <summary>
		///  Assigns the legend at the given index to the grid item closest in
		///  angle to the legend's target angle, moving already placed legends
		///  along the grid where needed. Legends beyond the number of grid
		///  bounds are placed along their target angle instead.
		/// </summary>
		/// <param name="lnr"> the index value for this legend in the legends 
		///  collection. </param>
		/// <param name="legends"> the list of legends for the current projection. </param>
		/// <param name="items"> the grid items available for placement. </param>
		private void LayoutLegend(int lnr, IList legends, IList items)
		{
			GQOverlayForm.GridItem gi;
			double frst, scnd;
			double diff;
			GQOverlayForm.GridItem nxt;
			GQOverlayForm.GridItem item;

			double ang;
			int nip, lgdctr, offs, delta, span;
			RectangleF bound;
			GQLegend lgd;
			GQLegend alt;


			// Legends at or past the slot count skip the grid and are pushed out from their target
			// along the target angle.
			lgd = legends[lnr] as GQLegend;
			ang = lgd.TargetAngle;

			// if we have more legends than grid items we have no free space to
			// position the remainders so just use legend angle and let them 
			// fall where they may.
			if (lnr >= _gridBnds.Count)
			{
				RectangleF lgdBounds;

				float rw, rh;
				float qq, px, py;
				float x, y;
				double c, s;
				PointF pt;

				lgdBounds = lgd.Bounds;
				rw = lgdBounds.Width;
				// Offset distance is the legend's diagonal, sqrt(w*w + h*h), so the box clears its
				// target point; e.g. 30 by 40 gives 50.
				qq = (rw * lgdBounds.Width);
				rh = lgdBounds.Height;
				qq = (lgdBounds.Height * rh) + qq;
				qq = (float)Math.Sqrt(qq);

				px = (lgdBounds.Width * 0.5f);
				py = (lgdBounds.Height * 0.5f);

				pt = lgd.TargetPointF;

				s = Math.Cos(ang);
				c = (s * qq);

				x = (float)((pt.X - px) + c);

				c = Math.Sin(ang);
				c = (c * qq);

				y = (float)((pt.Y - py) + c);

				lgdBounds = new RectangleF(x, y, 
					lgdBounds.Width, lgdBounds.Height);

				lgd.Bounds = lgdBounds;
			}
			else
			{
				item = null;

				// find grid item closest in angle to the legend
				diff = double.MaxValue;
				// Compares raw angle differences without wrapping, so angles near +PI and -PI
				// count as far apart here.
				foreach (GQOverlayForm.GridItem gitem in items)
				{
					double d;
					d = Math.Abs(ang - gitem.Angle);
					if (d < diff)
					{
						diff = d;
						item = gitem;
					}
				}

				if (item != null)
				{
					lgdctr = item.LgdId;

					if (lgdctr < 0)
					{
						item.LgdId = lnr;
					}
					else
					{
						frst = ((GQLegend)legends[lgdctr]).TargetAngle;
						// The occupant's angle is shifted by a full turn when the two lie on
						// opposite sides of the +/-PI seam, so the direction test compares
						// neighbours.
						if (Math.Abs(ang - frst) > Math.PI)
						{
							if (frst < 0.0)
								frst = (GQOverlayForm.PI2 + frst);
							else
								frst = (frst - GQOverlayForm.PI2);
						}

						nip = items.IndexOf(item);
						span = items.Count;

						lgdctr = lnr;
                        if (ang > frst)
                            delta = 1;
                        else
                            delta = -1;

						// Adding span keeps the modulo non-negative when stepping backwards.
						offs = (span + delta);

						// Walks the ring in one direction until a free slot is found, carrying
						// along whichever legend belongs farther out; this never ends if every
						// slot is taken, which holds only while lnr is below the slot count.
						while (true)
						{
							nip = ((nip + offs) % span);

							nxt = items[nip] as GQOverlayForm.GridItem;

							// the new space can accept this legend, break loop
							if (nxt.LgdId < 0)
								break;

							lgd = legends[lgdctr] as GQLegend;
							alt = legends[nxt.LgdId] as GQLegend;

							frst = lgd.TargetAngle;
							scnd = alt.TargetAngle;

							if (Math.Abs(frst - scnd) > Math.PI)
							{
								if (scnd < 0.0)
									scnd = (GQOverlayForm.PI2 + scnd);
								else
									scnd = (scnd - GQOverlayForm.PI2);
							}

							if ((delta > 0 && scnd > frst) ||
								(delta < 0 && frst > scnd)) 
							{
								// Swap: the carried legend takes this slot and the displaced one
								// travels on.
								diff = nxt.LgdId;
								nxt.LgdId = lgdctr;
								lgdctr = (int)diff;
							}
						}

						nxt.LgdId = lgdctr;
					}
				}
			}
		}

		/// <summary>
		///  Updates each legend to the current projection and calculates the
		///  mean of their target points.
		/// </summary>
		/// <returns> the center of all legend target points. </returns>
		private PointF CalcCenter()
		{
			int len;
			float fx, fy;
			int i;
			PointF ans;

			IList legends = _project.Legends;

			fx = 0f;
			fy = 0f;

			len = legends.Count;

			for (i = 0; i < len; ++i)
			{
				GQLegend lgd;
				lgd = legends[i] as GQLegend;
				lgd.UpdateProjection(_project);

				PointF pt = lgd.TargetPointF;
				fx = pt.X + fx;
				fy = pt.Y + fy;
			}

			// An empty legend list divides by zero, giving NaN coordinates.
			ans = new PointF((float)fx / len, (float)fy / len);

			return ans;
		}

		/// <summary>
		///  Update the contained legends by positioning them within the form 
		///  based on our calculations relative to the current projection.
		/// </summary>
		/// <param name="legends"> the list of legends to update. </param>
		/// <param name="items"> the grid bounds for the current configuration.
		///  </param>
		private void UpdateLegends(IList legends, ICollection items)
		{
			GQLegend lgd;
			int nip;

			RectangleF bnds;
			RectangleF std;

			// poll the bounds rectangle for each legend
			foreach (GQOverlayForm.GridItem nxt in items)
			{
				nip = nxt.LgdId;
				if (nip >= 0)
				{
					std = nxt.Bounds;
					lgd = legends[nip] as GQLegend;

					bnds = new RectangleF(std.X, std.Y, std.Width, std.Height);
					lgd.Bounds = bnds;
					this.UpdateAnchor(lgd);
				}
			}
		}

		/// <summary>
		///  Update the anchor of the given legend based on the location of
		///  its bounds within the current projection.
		/// </summary>
		/// <param name="lgd"> the legend whose anchor to update </param>
		private void UpdateAnchor(GQLegend lgd)
		{
			Anchors anchor;
			RectangleF bnds;
			double d;

			bnds = lgd.Bounds;
			anchor = lgd.Anchor;

			d = (double)_xoffs;
			// The 1-pixel tolerance absorbs float drift from the repeated offset additions that
			// placed the slots.
			if (bnds.X < (d + 1.0))
			{
				// The anchor faces the view: left column slots anchor on their right side, top row
				// slots on their bottom, and so on.
				if (bnds.Y < (double)_yoffs + 1.0)
					anchor = Anchors.BottomRight;

				else if (bnds.Y < ((double)_boffs - 1.0))
					anchor = Anchors.MiddleRight;

				else
					anchor = Anchors.TopRight;
			}
			else if (bnds.X < ((double)_roffs - 1.0))
			{
				if (bnds.Y < (double)_yoffs + 1.0)
					anchor = Anchors.BottomCenter;

				else if (bnds.Y < ((double)_boffs - 1.0))
					anchor = Anchors.Center;

				else
					anchor = Anchors.TopCenter;
			}
			else
			{
				if (bnds.Y < (double)_yoffs + 1.0)
					anchor = Anchors.BottomLeft;

				else if (bnds.Y < ((double)_boffs - 1.0))
					anchor = Anchors.MiddleLeft;

				else
					anchor = Anchors.TopLeft;
			}

			lgd.Anchor = anchor;
		}

		/// <summary>
		///  Sets the target angle of the legend to the mean of its angle from
		///  the given center and the angle of the nearest grid item.
		/// </summary>
		/// <param name="lgd"> the legend whose angle to update. </param>
		/// <param name="items"> the grid items. </param>
		/// <param name="x"> x coordinate of the center. </param>
		/// <param name="y"> y coordinate of the center. </param>
		private void UpdateAngle(GQLegend lgd, ICollection items, float x, float y)
		{
			double ans, dt;
			double dist;
			double d, ang;
			float qy, px;
			RectangleF bnds;
			float qx, py;

			PointF pt;

			pt = lgd.TargetPointF;
			qx = pt.X;
			qy = pt.Y;
			ang = Math.Atan2((double)qy - (double)y, (double)qx - (double)x);
			ans = ang;
	
			dist = double.MaxValue;
			foreach (GQOverlayForm.GridItem gitem in (ICollection)items)
			{
				bnds = gitem.Bounds;
				px = (float)(bnds.X + bnds.Width * 0.5) - qx;
				py = (float)(bnds.Y + bnds.Height * 0.5) - qy;

				d = (py * py + px * px);
				d = Math.Sqrt(d);

				if (dist > d)
				{
					dist = d;
					ans = gitem.Angle;
				}
			}

			// When the two angles straddle the +/-PI seam, one is lifted by a full turn before
			// averaging and the mean is wrapped back; e.g. 3.0 and -3.0 average to PI rather than
			// 0.
			if (Math.Abs(ang - ans) > Math.PI)
			{
				dt = (GQOverlayForm.PI2 + (ans + ang)) * 0.5;
				if (dt > Math.PI)
					dt = (dt - GQOverlayForm.PI2);

				lgd.TargetAngle = dt;
			}
			else
			{
				// Plain mean of the center angle and the nearest slot angle; with no slots both
				// are the center angle.
				lgd.TargetAngle = ((ans + ang) * 0.5);
			}
		}
	}
}
