/*
 * Holds the state for editing a section interactively and exposes native point and vector memory
 * as named double properties. The state is a position, three angle accumulators in degrees, a
 * current and a base direction, width and radius, height, step sizes and a step mode. MoveSec and
 * StepMoveSec shift the position, ZoomSec and StepZoomSec change the sizes, RotSec turns the
 * current direction step by step, and GetRot rebuilds it from the accumulated angles and the base
 * direction. Boundary data holds a point, a vector and cylinder sizes, and trihedron data holds
 * one size that defaults to 50.
 */
using System;

namespace DalviVo
{
    internal static unsafe class NativeVector
    {
        // Koordinaten x, y, z der nativen Vektorklasse liegen ab Byte 4
        public static double* Coord(void* vec, int index)
        {
            // Returns a pointer to the index-th double, with the three coordinates packed one
            // after another from byte 4: index 0 is at byte 4, 1 at byte 12, 2 at byte 20. Nothing
            // checks the range, so callers must pass 0, 1 or 2 and a pointer to such a native
            // vector.
            return (double*)((byte*)vec + 4 + 8 * index);
        }

        public static double SignOf(double value)
        {
            // Never returns 0: anything not below Module.blo, including a value equal to it,
            // counts as positive and gives +1.
            return value < Module.blo ? -1.0 : 1.0;
        }
    }

    public unsafe partial class DalviVoInterSecData
    {
        /// <summary>
        /// Smallest positive normalized double, used as the threshold below which lengths, sizes
        /// and step widths count as zero.
        /// </summary>
        private const double MinDouble = 2.2250738585072014e-308;

        public K3DP* _Pxyz;
        /// <summary>
        /// Angle accumulators in degrees: RotSec adds or subtracts PRotStep here, and GetRot turns
        /// them into radians.
        /// </summary>
        public K3DP* _PxyzA;
        /// <summary>
        /// Current direction of the section; RotSec and GetRot overwrite it, but only with a result
        /// of non-zero length.
        /// </summary>
        public KD3* _Pijk;
        /// <summary>
        /// Base direction that GetRot rotates and RplCyl hands to Module.jfr; neither method
        /// changes it.
        /// </summary>
        public KD3* _Pijk1;
        public double _PHeight;
        public double _PWidth;
        public double _CRadius;
        public double _PRotStep;
        public double _PMovStep;
        public uint _PModeStep;
        public uint _PNumStep;

        public DalviVoInterSecData()
        {
            InitInst();
        }

        public double PX
        {
            get { return *NativeVector.Coord(_Pxyz, 0); }
            set { *NativeVector.Coord(_Pxyz, 0) = value; }
        }

        public double PY
        {
            get { return *NativeVector.Coord(_Pxyz, 1); }
            set { *NativeVector.Coord(_Pxyz, 1) = value; }
        }

        public double PZ
        {
            get { return *NativeVector.Coord(_Pxyz, 2); }
            set { *NativeVector.Coord(_Pxyz, 2) = value; }
        }

        public double PXA
        {
            get { return *NativeVector.Coord(_PxyzA, 0); }
            set { *NativeVector.Coord(_PxyzA, 0) = value; }
        }

        public double PYA
        {
            get { return *NativeVector.Coord(_PxyzA, 1); }
            set { *NativeVector.Coord(_PxyzA, 1) = value; }
        }

        public double PZA
        {
            get { return *NativeVector.Coord(_PxyzA, 2); }
            set { *NativeVector.Coord(_PxyzA, 2) = value; }
        }

        public double PI
        {
            get { return *NativeVector.Coord(_Pijk, 0); }
            set { *NativeVector.Coord(_Pijk, 0) = value; }
        }

        public double PJ
        {
            get { return *NativeVector.Coord(_Pijk, 1); }
            set { *NativeVector.Coord(_Pijk, 1) = value; }
        }

        public double PK
        {
            get { return *NativeVector.Coord(_Pijk, 2); }
            set { *NativeVector.Coord(_Pijk, 2) = value; }
        }

        public double PI1
        {
            get { return *NativeVector.Coord(_Pijk1, 0); }
            set { *NativeVector.Coord(_Pijk1, 0) = value; }
        }

        public double PJ1
        {
            get { return *NativeVector.Coord(_Pijk1, 1); }
            set { *NativeVector.Coord(_Pijk1, 1) = value; }
        }

        public double PK1
        {
            get { return *NativeVector.Coord(_Pijk1, 2); }
            set { *NativeVector.Coord(_Pijk1, 2) = value; }
        }

        public KD3* PIJK
        {
            get { return _Pijk; }
            // The stored pointer is not replaced: Module.grn receives both the existing pointer
            // and the new one.
            set { Module.grn(_Pijk, value); }
        }

        public KD3* PIJK1
        {
            get { return _Pijk1; }
            set { Module.grn(_Pijk1, value); }
        }

        public double PHeight
        {
            get { return _PHeight; }
            set { _PHeight = value; }
        }

        public double PWidth
        {
            get { return _PWidth; }
            set
            {
                // Width and radius are kept equal through either setter, so a width change also
                // resizes the cylinder radius used by RplCyl.
                _PWidth = value;
                _CRadius = _PWidth;
            }
        }

        public double CRadius
        {
            get { return _CRadius; }
            set
            {
                _CRadius = value;
                _PWidth = _CRadius;
            }
        }

        public double PRotStep
        {
            get { return _PRotStep; }
            set { _PRotStep = value; }
        }

        public double PMovStep
        {
            get { return _PMovStep; }
            set { _PMovStep = value; }
        }

        public uint PModeStep
        {
            get { return _PModeStep; }
            set { _PModeStep = value; }
        }

        public uint PNumStep
        {
            get { return _PNumStep; }
            set { _PNumStep = value; }
        }

        public K3DP* Pxyz
        {
            get { return _Pxyz; }
        }

        public K3DP* PxyzA
        {
            get { return _PxyzA; }
        }

        public void RplCyl(GPrsAisShape Cyl)
        {
            OCAS.KOCAISConstructShape* shape = Cyl.Shape;
            // The cylinder is built from the base direction _Pijk1, not the current _Pijk,
            // together with the stored radius and height.
            Module.jfr(shape, _Pijk1, _CRadius, _PHeight);
        }

        public void MoveSec(K3DP* R, K3DP* P, int n)
        {
            double tolerance = 0.001;
            double step = _PMovStep;
            bool stepMode = step != 0.0;
            double dx = *NativeVector.Coord(P, 0) - *NativeVector.Coord(R, 0);
            double dy = *NativeVector.Coord(P, 1) - *NativeVector.Coord(R, 1);
            double dz = *NativeVector.Coord(P, 2) - *NativeVector.Coord(R, 2);
            // The value of n picks the plane of motion: |n| 1 moves Y and Z, |n| 2 moves X and Z,
            // and any other value moves X and Y. The third coordinate stays as it is.
            if (Math.Abs(n) == 1)
            {
                // In step mode each moved axis advances by exactly ±step, and only when P and R
                // differ there by more than 0.001. For example, step 5, n 1 and P−R of (0, −12,
                // 0.0005) lower PY by 5 and leave PZ unchanged.
                if (stepMode)
                {
                    if (Math.Abs(dy) > tolerance)
                    {
                        PY = PY + NativeVector.SignOf(dy) * step;
                    }
                    if (Math.Abs(dz) > tolerance)
                    {
                        PZ = PZ + NativeVector.SignOf(dz) * step;
                    }
                }
                else
                {
                    // Without a step width the section follows the full difference between P and
                    // R.
                    PY = PY + dy;
                    PZ = PZ + dz;
                }
            }
            else if (Math.Abs(n) == 2)
            {
                if (stepMode)
                {
                    if (Math.Abs(dx) > tolerance)
                    {
                        PX = PX + NativeVector.SignOf(dx) * step;
                    }
                    if (Math.Abs(dz) > tolerance)
                    {
                        PZ = PZ + NativeVector.SignOf(dz) * step;
                    }
                }
                else
                {
                    PX = PX + dx;
                    PZ = PZ + dz;
                }
            }
            else if (stepMode)
            {
                if (Math.Abs(dx) > tolerance)
                {
                    PX = PX + NativeVector.SignOf(dx) * step;
                }
                if (Math.Abs(dy) > tolerance)
                {
                    PY = PY + NativeVector.SignOf(dy) * step;
                }
            }
            else
            {
                PX = PX + dx;
                PY = PY + dy;
            }
            *NativeVector.Coord(P, 0) = PX;
            *NativeVector.Coord(P, 1) = PY;
            *NativeVector.Coord(P, 2) = PZ;
        }

        public void ZoomSec(K3DP* R, K3DP* P, double dx, double dy)
        {
            double diffX = *NativeVector.Coord(P, 0) - *NativeVector.Coord(R, 0);
            double diffY = *NativeVector.Coord(P, 1) - *NativeVector.Coord(R, 1);
            double diffZ = *NativeVector.Coord(P, 2) - *NativeVector.Coord(R, 2);
            // Fallback step is a third of the distance from R to P; a distance of 9 gives a step
            // of 3.
            double defaultStep = Math.Sqrt(diffX * diffX + diffY * diffY + diffZ * diffZ) / 3.0;
            double step = _PMovStep;
            if (Math.Abs(step) < MinDouble)
            {
                step = defaultStep;
            }
            // A mostly horizontal drag (|dx| > |dy|) resizes width and radius, and otherwise
            // height; a tie goes to height.
            if (Math.Abs(dx) > Math.Abs(dy))
            {
                step = NativeVector.SignOf(dx) * step;
                // With a negative step the size must exceed |step| by at least MinDouble, so it
                // never drops to zero or below. For example, width 2 with step −3 stays 2.
                if (_PWidth > MinDouble - step)
                {
                    _PWidth = _PWidth + step;
                }
                if (_CRadius > MinDouble - step)
                {
                    _CRadius = _CRadius + step;
                }
            }
            else
            {
                step = NativeVector.SignOf(dy) * step;
                if (_PHeight > MinDouble - step)
                {
                    _PHeight = _PHeight + step;
                }
            }
        }

        public void RotSec(int n, double dx, double* delta)
        {
            *delta = Math.PI * PRotStep / 180.0;
            // A drag with dx of 0 gives n·dx = 0 and turns the section in the positive direction.
            // The signed angle is handed back through delta.
            if (n * dx < 0.0)
            {
                *delta = -*delta;
            }
            double i, j, k;
            if (Math.Abs(n) == 1)
            {
                if (n * dx < 0.0)
                {
                    PXA = PXA - PRotStep;
                }
                else
                {
                    PXA = PXA + PRotStep;
                }
                i = PI;
                // Rotation of the direction about the X axis. For example, PRotStep 90 with
                // positive n·dx turns (0,1,0) into about (0,0,1).
                j = PJ * Math.Cos(*delta) - PK * Math.Sin(*delta);
                k = PJ * Math.Sin(*delta) + PK * Math.Cos(*delta);
            }
            else if (Math.Abs(n) == 2)
            {
                if (n * dx < 0.0)
                {
                    PYA = PYA - PRotStep;
                }
                else
                {
                    PYA = PYA + PRotStep;
                }
                // Rotation about the Y axis.
                i = PI * Math.Cos(*delta) + PK * Math.Sin(*delta);
                j = PJ;
                k = -PI * Math.Sin(*delta) + PK * Math.Cos(*delta);
            }
            else
            {
                if (n * dx < 0.0)
                {
                    PZA = PZA - PRotStep;
                }
                else
                {
                    PZA = PZA + PRotStep;
                }
                // Rotation about the Z axis.
                i = PI * Math.Cos(*delta) - PJ * Math.Sin(*delta);
                j = PI * Math.Sin(*delta) + PJ * Math.Cos(*delta);
                k = PK;
            }
            // A degenerate result of zero length is dropped, so the previous direction survives.
            if (Math.Sqrt(i * i + j * j + k * k) > MinDouble)
            {
                PI = i;
                PJ = j;
                PK = k;
            }
        }

        public void GetRot()
        {
            double ax = Math.PI * PXA / 180.0;
            double ay = Math.PI * PYA / 180.0;
            double az = Math.PI * PZA / 180.0;
            // Matrix for the combined rotation Rz(az)·Ry(ay)·Rx(ax). It is applied to the base
            // direction, so the current direction is rebuilt from scratch and not built up step by
            // step as in RotSec.
            double m11 = Math.Cos(ay) * Math.Cos(az);
            double m12 = Math.Cos(az) * Math.Sin(ax) * Math.Sin(ay) - Math.Cos(ax) * Math.Sin(az);
            double m13 = Math.Cos(ax) * Math.Cos(az) * Math.Sin(ay) + Math.Sin(ax) * Math.Sin(az);
            double m21 = Math.Cos(ay) * Math.Sin(az);
            double m22 = Math.Cos(ax) * Math.Cos(az) + Math.Sin(ax) * Math.Sin(ay) * Math.Sin(az);
            double m23 = -Math.Cos(az) * Math.Sin(ax) + Math.Cos(ax) * Math.Sin(ay) * Math.Sin(az);
            double m31 = -Math.Sin(ay);
            double m32 = Math.Cos(ay) * Math.Sin(ax);
            double m33 = Math.Cos(ax) * Math.Cos(ay);
            double i = m11 * PI1 + m12 * PJ1 + m13 * PK1;
            double j = m21 * PI1 + m22 * PJ1 + m23 * PK1;
            double k = m31 * PI1 + m32 * PJ1 + m33 * PK1;
            if (Math.Sqrt(i * i + j * j + k * k) > MinDouble)
            {
                PI = i;
                PJ = j;
                PK = k;
            }
        }

        public void StepMoveSec(KD3* D)
        {
            double tolerance = 0.001;
            double step = _PMovStep;
            // The position only moves when a step width is set. Each component of D is scaled by
            // the step and skipped if its magnitude is 0.001 or less. For example, D of (1, 0,
            // 0.0005) with step 2 adds 2 to PX only.
            if (step != 0.0)
            {
                double di = *NativeVector.Coord(D, 0);
                if (Math.Abs(di) > tolerance)
                {
                    PX = PX + di * step;
                }
                double dj = *NativeVector.Coord(D, 1);
                if (Math.Abs(dj) > tolerance)
                {
                    PY = PY + dj * step;
                }
                double dk = *NativeVector.Coord(D, 2);
                if (Math.Abs(dk) > tolerance)
                {
                    PZ = PZ + dk * step;
                }
            }
        }

        public void StepZoomSec()
        {
            switch (PModeStep)
            {
            case 7:
                // Mode 7 grows the height and mode 8 the width, which through the PWidth setter
                // also resizes the radius. Any other mode changes nothing.
                PHeight = PHeight + PMovStep;
                break;
            case 8:
                PWidth = PWidth + PMovStep;
                break;
            }
        }

        public bool ZoomMode()
        {
            // True exactly for the two modes that StepZoomSec handles.
            return PModeStep >= 7u && PModeStep <= 8u;
        }
    }

    public unsafe partial class DalviVoBoundData
    {
        /// <summary>
        /// Boundary point, read and written through BX, BY and BZ.
        /// </summary>
        public K3DP* _Bxyz;
        /// <summary>
        /// Boundary vector, read and written through BI, BJ and BK, which maxDir also reads.
        /// </summary>
        public KV3* _Bijk;
        public double _BHght;
        public double _BRad;
        public double _BXt;
        public double _BYt;
        public double _BZt;
        public double _BHeight;
        public double _BRadius;
        public int _BCylAxis;

        public DalviVoBoundData()
        {
            InitInst();
        }

        public double BX
        {
            get { return *NativeVector.Coord(_Bxyz, 0); }
            set { *NativeVector.Coord(_Bxyz, 0) = value; }
        }

        public double BY
        {
            get { return *NativeVector.Coord(_Bxyz, 1); }
            set { *NativeVector.Coord(_Bxyz, 1) = value; }
        }

        public double BZ
        {
            get { return *NativeVector.Coord(_Bxyz, 2); }
            set { *NativeVector.Coord(_Bxyz, 2) = value; }
        }

        public double BI
        {
            get { return *NativeVector.Coord(_Bijk, 0); }
            set { *NativeVector.Coord(_Bijk, 0) = value; }
        }

        public double BJ
        {
            get { return *NativeVector.Coord(_Bijk, 1); }
            set { *NativeVector.Coord(_Bijk, 1) = value; }
        }

        public double BK
        {
            get { return *NativeVector.Coord(_Bijk, 2); }
            set { *NativeVector.Coord(_Bijk, 2) = value; }
        }

        public double BHght
        {
            get { return _BHght; }
            set { _BHght = value; }
        }

        public double BRad
        {
            get { return _BRad; }
            set { _BRad = value; }
        }

        public double BXt
        {
            get { return _BXt; }
            set { _BXt = value; }
        }

        public double BYt
        {
            get { return _BYt; }
            set { _BYt = value; }
        }

        public double BZt
        {
            get { return _BZt; }
            set { _BZt = value; }
        }

        public double BHeight
        {
            get { return _BHeight; }
            set { _BHeight = value; }
        }

        public double BRadius
        {
            get { return _BRadius; }
            set { _BRadius = value; }
        }

        public int BCylAxis
        {
            get { return _BCylAxis; }
            set { _BCylAxis = value; }
        }

        public K3DP* Bxyz
        {
            get { return _Bxyz; }
        }

        public KV3* Bijk
        {
            get { return _Bijk; }
        }

        public double maxDir()
        {
            double max = Math.Abs(BI);
            if (Math.Abs(BJ) > max)
            {
                max = Math.Abs(BJ);
            }
            if (Math.Abs(BK) > max)
            {
                max = Math.Abs(BK);
            }
            // Half of the largest absolute component of the boundary vector: for (0.2, −3, 1) this
            // gives 1.5.
            return 0.5 * max;
        }
    }

    public class DalviVoTrihdrData
    {
        public double _TrihedronSize;

        public DalviVoTrihdrData()
        {
            InitInst();
        }

        public double sz
        {
            get { return _TrihedronSize; }
            set { _TrihedronSize = value; }
        }

        private void InitInst()
        {
            double factor = 0.25;
            // Default trihedron size is 0.25 · 200 = 50.
            _TrihedronSize = factor * 200.0;
        }
    }
}
