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

        /// <summary>
        /// The element's points go into the actual-points buffer; the kernel calculates the actual form
        /// from them (when calculating is enabled) and gives each point its deviation.
        /// </summary>
        public unsafe bool CalculateAct(K3DActPts* pts)
        {
            if (_Ele == null)
                return false;
            uint n = CountPoints;
            Module1.ActPtsSetSize(pts, n);
            for (uint i = 1; i <= n; i++)
            {
                KV3 xyz;
                GetNthV3Pt(i, &xyz);
                Module1.ActPtsSetPosition(pts, i, &xyz);
            }
            _CalculateOk = _EnableCalculate && Module1.EleCalculateAct(_Ele, pts);
            return _CalculateOk;
        }

        /// <summary>The kernel hands over the element whose points are measured (null: none).</summary>
        public unsafe void UseEle(K3DEle* ele)
        {
            _Ele = ele;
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

        /// <summary>
        /// Fills the plots anew from the element's actual points: each point's place along the form and
        /// deviation (polar and linear plots), its position with the deviation (plane plot) and the
        /// deviations (deviation and histogram plots), tagged with the point's DB address.
        /// </summary>
        private unsafe void UpdControls()
        {
            LockAndClearAllControls();
            if (VisuPtsEleOk)
            {
                uint n = Math.Min(Module1.ActPtsCount(_actpts), _VisuPtsEle.CountPoints);
                for (uint i = 1; i <= n; i++)
                {
                    K3DActPnt* p = Module1.ActPtsPointAt(_actpts, i);
                    KV3 xyz;
                    Module1.ActPntGetPosition(p, &xyz);
                    float dev = (float)Module1.ActPntDeviation(p);
                    float place = (float)Module1.ActPntPlace(p);
                    int tag = (int)_VisuPtsEle.get_PointAtn(i).DBA;
                    _PolarPlotControl.Points.Add(new Drareno.PlotControls.Data.Point2d(tag, place, dev));
                    _LinearPlotControl.Points.Add(new Drareno.PlotControls.Data.Point2d(tag, place, dev));
                    _PlaneControl.Points.Add(new Drareno.PlotControls.Data.Point3d(tag, (float)xyz.x, (float)xyz.y, dev));
                    _DevControl.Deviations.Add(new Drareno.PlotControls.Data.Deviation(tag, dev));
                    _HistControl.Deviations.Add(new Drareno.PlotControls.Data.Deviation(tag, dev));
                }
            }
            UnLockAllControls();
            _QuadControl.Invalidate(true);
        }

        /// <summary>The element's constant data (nominal form) changed: the plots are drawn anew.</summary>
        private void UpdateConstantData()
        {
            UpdControls();
        }
    }

    public partial class GKQEva
    {
        /// <summary>The evaluation's symbol name.</summary>
        public unsafe string EsyNameStr()
        {
            KString s = default(KString);
            Module1.EvaEsyName(&_eva->Nbase, &s);
            string n = KStrings.Text(&s);
            KStrings.Clear(&s);
            return n;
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
