/*
 * Adds a point list and mouse actions on top of ControlBase. Changes to the list's values or
 * selection repaint the control. A left press, move and release run ControlBase's rubber band, and
 * the release dispatches to one abstract action that derived controls implement.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;

using Drareno.PlotControls.Data;

namespace Drareno.PlotControls
{
	// === PlotControlBase ===

	public abstract class PlotControlBase : ControlBase
	{
		protected Point2dList _list;
		protected Color _devCol, _fillCol;

		//
		// --- .ctor
		//

		public PlotControlBase()
		{
			_list = new Point2dList();
			_list.ValuesChanged    += new EventHandler(OnListChanged);
			_list.SelectionChanged += new EventHandler(OnListChanged);

			_devCol  = Color.SkyBlue;
			// Zero alpha, so the fill counts as empty for IsEmptyColor.
			_fillCol = Color.Empty;
		}

		//
		// --- Visible properties
		//

		[Category("Content")]
		public Point2dList Points { get { return _list; } }

		[Category("Colors")]
		public Color DeviationColor
		{
			get { return _devCol; }
			set
			{
				if( value != _devCol )
				{
					_devCol = value;
					OnLayoutChanged();
				}
			}
		}

		[Category("Colors")]
		public Color FillColor
		{
			get { return _fillCol; }
			set
			{
				if( value != _fillCol )
				{
					_fillCol = value;
					OnLayoutChanged();
				}
			}
		}

		//
		// --- List
		//

		private void OnListChanged( object sender, EventArgs e ) { OnListChanged(); }

		protected virtual void OnListChanged()
		{
			Invalidate();
		}

		//
		// --- Mouse handling
		//

		protected override void OnMouseDown( MouseEventArgs mea )
		{
			if( mea.Button == MouseButtons.Left )
			{
				InitRect( mea.X, mea.Y );
			}
			base.OnMouseDown( mea );
		}

		protected override void OnMouseMove( MouseEventArgs mea )
		{
			// MoveRect does nothing unless a left press started a band; the base call then
			// refreshes the cursor.
			MoveRect( mea.X, mea.Y );
			base.OnMouseMove( mea );
		}

		protected override void OnMouseUp( MouseEventArgs mea )
		{
			if( mea.Button == MouseButtons.Left )
			{
				// A drag with Shift goes to DoDragging, and a click without a drag is resolved by
				// hot zone in the order below, falling back to a selection change.
				if( !IsDragging || ( ModifierKeys & Keys.Shift ) != 0 )
				{
					if( IsDragging )
					{
						DoDragging();
					}
					else if( ZoomOut )
					{
						DoZoomOut();
					}
					else if( Rescale )
					{
						DoRescale();
					}
					else if( ShiftLeft )
					{
						DoShiftLeft();
					}
					else if( ShiftRight )
					{
						DoShiftRight();
					}
					else if( ShiftUp )
					{
						DoShiftUp();
					}
					else if( ShiftDown )
					{
						DoShiftDown();
					}
					else
					{
						ChangeSelection();
					}
				}
				else if( IsScaling )
				{
					ChangeScale();
				}

				// Runs after the action so that IsDragging, which depends on _blocking, is still
				// true while the handlers above run.
				FinishRect( mea.X, mea.Y );
			}

			base.OnMouseUp( mea );
		}
				
		protected abstract void DoDragging();

		protected abstract void DoZoomOut();

		protected abstract void DoRescale();

		protected abstract void DoShiftLeft();

		protected abstract void DoShiftRight();

		protected abstract void DoShiftUp();

		protected abstract void DoShiftDown();

		protected abstract void ChangeSelection();

		protected abstract void ChangeScale();
	}
}
