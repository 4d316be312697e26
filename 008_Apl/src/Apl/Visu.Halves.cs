using System;
using GSys;

namespace Apl
{
    /// <summary>
    /// The kinds of change of a points element, as the visualise events carry them.
    /// </summary>
    internal static class VisuPtsEleChangeCode
    {
        public const CCId core = CCId.NewCollection;
        public const CCId calculation = CCId.Recalculate;
        public const CCId plottouse = CCId.Recalculated;
        public const CCId all = CCId.CollectionChanged;
    }

    public partial class GQVisuPtsEle
    {
        /// <summary>The element exists, so points can be projected onto its actual form.</summary>
        public unsafe bool ActDataValid { get { return _Ele != null; } }

        /// <summary>The element has its nominal form, so points can be projected onto the nominal shape.</summary>
        public unsafe bool NomShapeIdOk() { return _Ele != null && _Ele->HasNomPosition(); }

        public unsafe bool MorePointsRequired(K3DActPts* pts)
        {
            return _Ele != null && Module1.EleMorePtsRequired(_Ele, pts);
        }

        public unsafe bool CalculateAct(K3DActPts* pts)
        {
            return _EnableCalculate && _Ele != null && Module1.EleCalculateAct(_Ele, pts);
        }

        private void bioy()
        {
            DeleteAllPoints();
        }

        /// <summary>Nominal point n for display: its position and direction, in this element's mode.</summary>
        private GCad.GVisuPoint NewVisuNPt(uint n)
        {
            return NewVisuPt(n);
        }

        /// <summary>Actual point n for display: its position and direction, in this element's mode.</summary>
        private GCad.GVisuPoint NewVisuAPt(uint n)
        {
            return NewVisuPt(n);
        }

        private unsafe GCad.GVisuPoint NewVisuPt(uint n)
        {
            KV3 xyz;
            KD3 uvw;
            GetNthV3Pt(n, &xyz);
            GetNthUVW(n, &uvw);
            return new GCad.GVisuPoint(&xyz, (KV3*)&uvw, 0.0, global::DBs.NPtType.XYZ, _VisuMode);
        }
    }

    public partial class GQVisuMeasPage
    {
        /// <summary>Frees the native points buffer (also on the finaliser path; the CAD link is dropped by the owner page).</summary>
        private unsafe void bipj()
        {
            if (_actpts != null)
            {
                Module1.delete(_actpts);
                _actpts = null;
            }
        }

        /// <summary>Redraws the plots and the data box after the points changed.</summary>
        private void UpdControls()
        {
            if (_VisuDataBox != null)
                _VisuDataBox.Invalidate(true);
            if (_QuadControl != null)
                _QuadControl.Invalidate(true);
        }

        /// <summary>The element's constant data (nominal form) changed: the plots are drawn anew.</summary>
        private void UpdateConstantData()
        {
            UpdControls();
        }
    }

    public abstract partial class GQTblObj
    {
        /// <summary>Sets field dsc from the text in s (values in the kernel's base units).</summary>
        public unsafe void KStringToFld(int dsc, AllUnits un, KStr* s)
        {
            StringToAnyFld(dsc, null, s == null || s->CharBuff == null ? "" : new string(s->CharBuff));
        }
    }

    public partial class GQTablePage
    {
        /// <summary>The row (from 1) whose object has DB address dba, or 0.</summary>
        public uint FindDBALineInBuf(uint dba)
        {
            for (uint n = 1; n <= Lines; n++)
                if (((GSysDscData)ValidObjAtn((int)n)).DBA == dba)
                    return n;
            return 0;
        }
    }
}
