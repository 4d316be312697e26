using System;
using System.Drawing;

namespace Drareno.PlotControls.Data
{
    abstract class Projection
    {
        public const float EPS = 0.000001f;

        protected Point3d _pmin;
        protected Point3d _pmax;
        protected float _left;
        protected float _bottom;
        protected float _width;
        protected float _height;
        private float _rotateX = 0;
        private float _rotateZ = 0;

        /// <summary>
        /// Update the projection. Called by SetBounds.
        /// </summary>
        protected abstract void Update();

        /// <summary>
        /// Project a point.
        /// </summary>
        /// <param name="pt">Point to project.</param>
        /// <param name="px">Screen x coordinate</param>
        /// <param name="py">Screen y coordinate</param>
        public abstract void Project(Point3d pt, out float px, out float py);

        public Projection()
        {
            // Reset goes through the virtual UpdateX and UpdateZ, so overrides run from the base
            // constructor before any derived constructor body has run.
            Reset();
        }

        /// <summary>
        /// Reset the rotations to their default values.
        /// </summary>
        public void Reset()
        {
            RotateX = 10;
            RotateZ = 10;
        }

        public float RotateX
        {
            get { return _rotateX; }
            set
            {
                // Limit rotation to -90 .. 90 degrees:
                _rotateX = Math.Min(Math.Max(value, -90f), 90f);
                // Derived classes get the clamped angle, never the raw value.
                UpdateX(_rotateX);
            }
        }

        public float RotateZ
        {
            get { return _rotateZ; }
            set
            {
                // Same ±90 limit as RotateX, so 120 is stored as 90.
                _rotateZ = Math.Min(Math.Max(value, -90f), 90f);
                UpdateZ(_rotateZ);
            }
        }

        protected virtual void UpdateX(float x)
        {
        }

        protected virtual void UpdateZ(float z)
        {
        }

        /// <summary>
        /// Set the bounds.
        /// </summary>
        /// <param name="left">The left limit.</param>
        /// <param name="right">The right limit.</param>
        /// <param name="top">The top limit.</param>
        /// <param name="bottom">The bottom limit.</param>
        /// <param name="min">Minimum world coordinate.</param>
        /// <param name="max">Maximum world coordinate.</param>
        public void SetBounds(float left, float right, float top, float bottom,
            Point3d min, Point3d max)
        {
            // Bounds may come in either order. Left becomes the smaller x and bottom the larger y.
            // For example, left 100, right 20, top 10, bottom 200 gives left 20, width 80, bottom
            // 200, height 190.
            _left = Math.Min(left, right);
            _bottom = Math.Max(top, bottom);
            _width = Math.Max(left, right) - _left;
            _height = _bottom - Math.Min(top, bottom);
            _pmin = min;
            _pmax = max;
            // Update runs last so it sees the new bounds and data range together.
            Update();
        }

        public PointF[] Project(Point3d[] points)
        {
            // An empty array gives an empty result.
            PointF[] pts = new PointF[points.Length];

            for (int i = 0; i < points.Length; i++)
            {
                pts[i] = Project(points[i]);
            }
            return pts;
        }

        /// <summary>
        /// Convert world coordinates to screen coordinates.
        /// </summary>
        /// <param name="pt">World coordinates.</param>
        /// <returns>Screen coordinates</returns>
        public PointF Project(Point3d pt)
        {
            float px, py;
            Project(pt, out px, out py);
            return new PointF(px, py);
        }
    }
}
