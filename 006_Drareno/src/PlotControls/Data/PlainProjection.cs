/*
 * Maps 3D data points to screen coordinates as an oblique view: X runs across and Z upward, while
 * Y depth shifts points sideways and vertically by amounts derived from the RotateZ and RotateX
 * angles. Update precomputes offsets and scales from the bounds, and Project applies them.
 */
using System;

namespace Drareno.PlotControls.Data
{
    /// <summary>
    /// Orthogonal top projection
    /// </summary>
    class PlainProjection : Projection
    {
        float _x1, _y1, _sxx, _szy, _syx, _syy;

        /// <summary>
        /// Constructor
        /// </summary>
        public PlainProjection():
            base()
        {
        }

        protected override void Update()
        {
            // At 45 degrees and a width of 200, 100 pixels go to the Y shift and 100 remain for X.
            _x1 = Math.Abs(RotateZ / 90) * _width;
            float w1 = _width - _x1;

            _y1 = Math.Abs(RotateX / 90) * _height;
            float h1 = _height - _y1;

            // EPS keeps each span above zero, so flat data never divides by zero.
            float dX = Math.Max(_pmax.X - _pmin.X, EPS);
            float dY = Math.Max(_pmax.Y - _pmin.Y, EPS);
            float dZ = Math.Max(_pmax.Z - _pmin.Z, EPS);

            _sxx = w1 / dX; 
            _szy = h1 / dZ;
            _syx = _x1 / dY; 
            _syy = _y1 / dY;
        }


        /// <summary>
        /// Data projection to normal plane
        /// </summary>
        /// <param name="pt">Data point</param>
        /// <param name="px">Projected x-point</param>
        /// <param name="py">Projected y-point</param>
        public override void Project(Point3d pt, out float px, out float py)
        {
            px = ProjectX(pt);
            py = ProjectY(pt);
        }

        private float ProjectX(Point3d pt)
        {
            float x = _left;
            // Negative angles flip the direction of the Y shift.
            if (RotateZ >= 0)
                x += (pt.Y - _pmin.Y) * _syx;
            else
                x += _x1 - (pt.Y - _pmin.Y) * _syx;

            x += (pt.X - _pmin.X) * _sxx;
            return x;
        }

        private float ProjectY(Point3d pt)
        {
            float y = _bottom;
            if (RotateX >= 0)
                y += -(pt.Y - _pmin.Y) * _syy;
            else
                y += -_y1 + (pt.Y - _pmin.Y) * _syy;

            y += -(pt.Z - _pmin.Z) * _szy;

            return y;
        }
    }
}
