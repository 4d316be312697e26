using System;
using Apl;
using DBs;
using GSys;
using OCAS;

// Members the point-generation and feature data call on themselves that no file held.
namespace GCad
{
    public unsafe partial class GCadGenCirPntsData
    {
        // The end angle used for spans: an end below the start lies one turn further on.
        private void UpdateUseAngleE()
        {
            _UseAngleE = (_ActiveAngleE < _ActiveAngleS) ? _ActiveAngleE + 360.0 : _ActiveAngleE;
        }

        // The span between start and end angle (a zero span is the full circle), then the point spacing.
        private void GetDeltaFromSE()
        {
            UpdateUseAngleE();
            _ActiveDeltaSE = _UseAngleE - _ActiveAngleS;
            if (_ActiveDeltaSE < 0.001)
                _ActiveDeltaSE = 360;
            UpdatePntsDelta();
        }
    }

    public unsafe partial class GCadGenCylPntsData
    {
        private void UpdateUseAngleE()
        {
            _UseAngleE = (_ActiveAngleE < _ActiveAngleS) ? _ActiveAngleE + 360.0 : _ActiveAngleE;
        }

        // As on the circle: a full turn has as many gaps as points, an open span one fewer.
        private void GetDeltaFromPnts()
        {
            if (_ActiveDeltaSE < 0.001) _ActiveDeltaSE = 360;
            int i = _ActiveNbrOfPnts < 2 ? 2 : _ActiveNbrOfPnts;
            _ActiveNbrOfPnts = i;
            _ActiveAngleStep = (Math.Abs(_ActiveDeltaSE - 360) < 0.001) ? _ActiveDeltaSE / i : _ActiveDeltaSE / (i - 1);
        }

        private void GetPntsFromDelta()
        {
            double d = _UseAngleE - _ActiveAngleS;
            if (d < 0.001) d = 360;
            if (_ActiveAngleStep > 0.0)
                _ActiveNbrOfPnts = (Math.Abs(d - 360) < 0.001) ? (int)(d / _ActiveAngleStep) : (int)(d / _ActiveAngleStep) + 1;
        }
    }

    public unsafe partial class GCadEvaPntsData
    {
        // The colour-table name: a native zero-terminated copy the record points to.
        private void SetClrNam(string name)
        {
            byte[] b = System.Text.Encoding.Default.GetBytes(name ?? "");
            byte* buf = (byte*)Module1.@new((uint)b.Length + 1);
            for (int i = 0; i < b.Length; i++) buf[i] = b[i];
            _DevColorXml->NameA = (int)buf;
        }

        /// <summary>
        /// The levels from the level string: numbers separated by ';', ',' or blanks. An empty string
        /// takes them from the colour table.
        /// </summary>
        private void setLevVals()
        {
            if (_DevGString == null || _DevGString.LenIs0())
            {
                getLevValsFromClrTbl();
                return;
            }
            System.Collections.Generic.List<double> l = new System.Collections.Generic.List<double>();
            foreach (string t in _DevGString.Value.Split(new char[] { ';', ',', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
            {
                double v;
                if (double.TryParse(t, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v))
                    l.Add(v);
            }
            double* vals = (double*)Module1.@new((uint)(l.Count * 8 + 8));
            for (int i = 0; i < l.Count; i++) vals[i] = l[i];
            *(int*)((byte*)_DevLevels + 8) = l.Count;
            *(int*)((byte*)_DevLevels + 20) = (int)vals;
        }

        private void biqu()
        {
            if (_DevLevels != null) { Module1.delete(_DevLevels); _DevLevels = null; }
            if (_DevColorXml != null) { Module1.delete(_DevColorXml); _DevColorXml = null; }
            if (_DevColorTbl != null) { Module1.delete(_DevColorTbl); _DevColorTbl = null; }
        }
    }

    public unsafe partial class GCadAcno2dData
    {
        private void DisposeInst()
        {
            if (_DevColorXml != null) { Module1.delete(_DevColorXml); _DevColorXml = null; }
            if (_DevColorTbl != null) { Module1.delete(_DevColorTbl); _DevColorTbl = null; }
            if (_EleAct != null) { Module1.delete(_EleAct); _EleAct = null; }
            if (_Prb != null) { Module1.delete(_Prb); _Prb = null; }
        }
    }

    public unsafe partial class GCadInterSecData
    {
        // Modes 4, 5 and 6 step the rotation about X, Y and Z by one rotation step.
        private void StepRotSec(bool fwd)
        {
            double delta;
            RotSec((int)PModeStep - 3, fwd ? 1.0 : -1.0, &delta);
        }

        private void _endend()
        {
            if (_Pxyz != null) { Module1.delete(_Pxyz); _Pxyz = null; }
            if (_PxyzA != null) { Module1.delete(_PxyzA); _PxyzA = null; }
            if (_Pijk != null) { Module1.delete(_Pijk); _Pijk = null; }
            if (_Pijk2 != null) { Module1.delete(_Pijk2); _Pijk2 = null; }
            if (_tra != null) { Module1.delete(_tra); _tra = null; }
        }
    }

    public unsafe partial class GCadSafData
    {
        // The safety plane: position, previous position, normal (+Z) and second direction (+X), and its transformation.
        private void InitInst()
        {
            _Pxyz = (K3DP*)Module1.@new((uint)sizeof(K3DP));
            _PxyzA = (K3DP*)Module1.@new((uint)sizeof(K3DP));
            _Pijk = (KD3*)Module1.@new((uint)sizeof(KD3));
            _Pijk2 = (KD3*)Module1.@new((uint)sizeof(KD3));
            _tra = (KT33*)Module1.@new((uint)(sizeof(KT33) < 128 ? 128 : sizeof(KT33)));
            _Pijk->K = 1.0;
            _Pijk2->I = 1.0;
        }

        private void biwy()
        {
            if (_Pxyz != null) { Module1.delete(_Pxyz); _Pxyz = null; }
            if (_PxyzA != null) { Module1.delete(_PxyzA); _PxyzA = null; }
            if (_Pijk != null) { Module1.delete(_Pijk); _Pijk = null; }
            if (_Pijk2 != null) { Module1.delete(_Pijk2); _Pijk2 = null; }
            if (_tra != null) { Module1.delete(_tra); _tra = null; }
        }

        /// <summary>The plane takes the direction as its normal (unit length); a zero direction is ignored.</summary>
        public void InitDir(KD3* dir, int type)
        {
            double l = Math.Sqrt(dir->I * dir->I + dir->J * dir->J + dir->K * dir->K);
            if (l > DblMin)
            {
                _Pijk->I = dir->I / l; _Pijk->J = dir->J / l; _Pijk->K = dir->K / l;
                TestPIJK2();
            }
        }

        /// <summary>The plane moves to P; R, where the move started, becomes the previous position. Nothing moves when the view check failed.</summary>
        public void MoveSaf(K3DP* R, K3DP* P, int ok, int type)
        {
            if (ok != 0)
            {
                *_PxyzA = *R;
                *_Pxyz = *P;
            }
        }

        public void GetPIJK2(KD3* xd)
        {
            *xd = *_Pijk2;
        }
    }
}
