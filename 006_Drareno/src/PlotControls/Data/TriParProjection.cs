/*
 * Projects 3D points into an inherited screen box as an oblique view, with two angles setting a
 * rotation and a tilt. Each data axis is normalised to 0..1, and the eight box corners are
 * projected to find the 2D extent, so the whole box fills _width by _height. Changing either angle
 * refreshes the cached products and refits. Project then maps any point with that fit.
 */
using System;

namespace Drareno.PlotControls.Data
{
	// === TriParProjection ===
	internal class TriParProjection : Projection
	{
		/// <summary>
		/// Data extent per axis, used to normalise coordinates.
		/// </summary>
		private double _scaleX, _scaleY, _scaleZ;
		/// <summary>
		/// Minimum raw projected coordinates and pixels per raw unit from the last fit.
		/// </summary>
		private float _xmin, _ymin, _screenX, _screenY;

		private double _sinX, _cosX;
		private double _sinZ, _cosZ;

		private double _sinXsinZ;
		private double _sinXcosZ;
		private double _cosXsinZ;
		private double _cosXcosZ;

		//
		// --- .ctor
		//

		public TriParProjection()
		{}

		//
		// --- Updates
		//

		protected override void UpdateX( float x )
		{
			// The X angle is shifted by −90 before its sine and cosine are taken.
			_sinX = Utils.SinD( x - 90.0f );
			_cosX = Utils.CosD( x - 90.0f );
			UpdateCache();
		}

		protected override void UpdateZ( float z )
		{
			_sinZ = Utils.SinD( -z );
			_cosZ = Utils.CosD( -z );
			UpdateCache();
		}

		private void UpdateCache()
		{
			_sinXsinZ = _sinX * _sinZ;
			_sinXcosZ = _sinX * _cosZ;
			_cosXsinZ = _cosX * _sinZ;
			_cosXcosZ = _cosX * _cosZ;
			Update();
		}

		/// <summary>
		/// Refits only once both bounds are set.
		/// </summary>
		protected override void Update()
		{
			if( _pmax != null && _pmin != null )
			{
				_scaleX = _pmax.X - _pmin.X;
				_scaleY = _pmax.Y - _pmin.Y;
				_scaleZ = _pmax.Z - _pmin.Z;

				Point3d[] cube = new Point3d[]
				{
					new Point3d( _pmin.X, _pmin.Y, _pmin.Z ),
					new Point3d( _pmax.X, _pmin.Y, _pmin.Z ),
					new Point3d( _pmax.X, _pmin.Y, _pmax.Z ),
					new Point3d( _pmin.X, _pmin.Y, _pmax.Z ),
					new Point3d( _pmin.X, _pmax.Y, _pmin.Z ),
					new Point3d( _pmax.X, _pmax.Y, _pmin.Z ),
					new Point3d( _pmax.X, _pmax.Y, _pmax.Z ),
					new Point3d( _pmin.X, _pmax.Y, _pmax.Z ),
				};

				_xmin = float.MaxValue;
				_ymin = float.MaxValue;
				float xmax = float.MinValue;
				float ymax = float.MinValue;

				foreach( var pt in cube )
				{
					float px, py;
					ProjectRaw( pt, out px, out py );

					_xmin = Math.Min( _xmin, px );
					xmax  = Math.Max( xmax,  px );

					_ymin = Math.Min( _ymin, py );
					ymax  = Math.Max( ymax,  py );
				}

				// Pixels per raw unit: raw x spanning −1..1 on a width of 200 gives 100, so raw 0
				// lands at _left + 100.
				_screenX = _width  / ( xmax - _xmin );
				_screenY = _height / ( ymax - _ymin );
			}
		}

		//
		// --- Raw projection
		//

		private void ProjectRaw( Point3d pt, out float px, out float py )
		{
			double  dx = ( ( pt.X - _pmin.X ) / _scaleX ),
					dy = ( ( pt.Y - _pmin.Y ) / _scaleY ),
					dz = ( ( pt.Z - _pmin.Z ) / _scaleZ );

			px =  (float) ( _cosZ      * dx -  _sinZ      * dy );
			py =  (float) ( _cosXsinZ  * dx + _cosXcosZ   * dy - _sinX * dz );
		}	

		//
		// --- Projection to screen
		//

		public override void Project( Point3d pt, out float px, out float py )
		{
			ProjectRaw( pt, out px, out py ); 

			px = _left   + ( px - _xmin ) * _screenX;
			// Subtracted from _bottom because screen y grows downward, so the lowest raw y lands
			// on _bottom.
			py = _bottom - ( py - _ymin ) * _screenY;
		}
	}
}
