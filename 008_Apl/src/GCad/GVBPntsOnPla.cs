/*
 * Drives an interactive view-box tool that builds lines over a plane held in a native KGenPtsOnPla
 * object, marks their start points and fills a temporary point pool along them. The generation
 * type in _PlaPtsData picks the branch: LINGRD and LINCLN work from the first line, while LINBOF
 * walks every line that has sections. Many public entry points do nothing unless the _IO flag
 * (exposed as PlaSel) is set, so it must be set before menu actions, selection updates or index
 * changes take effect. Lines live in _PrsArray as PrsLine entries holding GPrsSecLine sections.
 * Their selected flags, set by FindIdxFromWire and counted by ResetIdxUdf, decide which start
 * points are drawn or flipped. Deactivation tears down points, lines, start markers and bound
 * lines before writing back the stored selection mode.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Apl;
using GCad;
using GSys;
using OCAS;


namespace GCad
{
    public partial class GVBPntsOnPla : GVBPnts, IDisposable
    {
        /// <summary>
        /// Selection mode that OnDeActivate writes back to the viewer when the tool is left.
        /// </summary>
        private int _selMode;
        private GShapeGroup _PlaGrp;
        /// <summary>
        /// Gate flag, also exposed as PlaSel; while false, deactivation skips cleanup, and menu
        /// actions, selection-mode and point updates and the index helpers do nothing.
        /// </summary>
        private bool _IO;
        /// <summary>
        /// One PrsLine per built line; section 0 of each entry supplies that line's start point.
        /// </summary>
        private ArrayList _PrsArray;
        /// <summary>
        /// Last start point added to _cpAry; in LINBOF mode it ends up as the start of the last
        /// line that was added.
        /// </summary>
        private GCadPnt _start;
        private GCadPnt _end;
        private GCadPnt _null;
        /// <summary>
        /// Start-point markers drawn through VisuDisplayPtAry, emptied and rebuilt by TestStartEnd
        /// and ChangeStartEnd.
        /// </summary>
        private GCadPntAry _cpAry;
        /// <summary>
        /// Native plane object read for m_distClpSE and the inside tests, so it must point to a
        /// live object before UpdateGenPts or PntInsideShape runs.
        /// </summary>
        private unsafe KGenPtsOnPla* _pla;
        private GCadLinAry _LinesPool;
        /// <summary>
        /// Bound data, cleared only when ClearBound is called with del = true; _BoundPool below is
        /// emptied on every ClearBound call.
        /// </summary>
        private GArrayList _BndArray;
        private GCadLinAry _BoundPool;
        /// <summary>
        /// Set when CreateLinesBnd runs, so DisplayLinesBnd builds the bound lines again only after
        /// ClearBound resets it.
        /// </summary>
        private bool _hasBound;
        private bool _movClr;
        private bool _isActive;
        private bool _mustupd;
        private PrsLine _noRad;

        /// <summary>
        /// Base setup runs first, then Init; later methods use _PrsArray, _LinesPool, _BoundPool
        /// and _BndArray without null checks.
        /// </summary>
        public GVBPntsOnPla(GQBaseViewBox vb) : base(vb)
        {
            Init();
        }

        /// <summary>
        /// Cleanup runs only while _IO is set, in this order: temp points, lines, start markers,
        /// bounds together with their data, then the plane display. Restoring the selection mode,
        /// deselecting and refreshing happen in every case, and the method always returns true.
        /// </summary>
        public override bool OnDeActivate()
        {
            if (_IO)
            {
                DeleteTempPts();
                ClearLines();
                ClearStartEnd();
                ClearBound(true);
                RemoveSafPla();
                InitShowSaf(false);
            }
            Viewer.SelectionMode = _selMode;
            Viewer.Deselect();
            ViewBox.ReFresh(false);
            return true;
        }
        public override void HandleMenuItemAction(ActionId acId)
        {
            if (_IO)
            {
                switch (acId)
                {
                    case ActionId.AcIdApply:
                        AppendTempPts();
                        // With GenImmediately off, later GeneratePoints calls only drop the temp
                        // points and make no new ones until the flag is set again.
                        _PlaPtsData.GenImmediately = false;
                        GCadStatic.DialogPage.ReloadData();
                        GCadStatic.DialogPage.MustUpdate();
                        break;
                    case ActionId.AcIdClose:
                        ViewBox.CloseDialog();
                        break;
                    case ActionId.AcIdExtra1:
                        KeepLines();
                        break;
                    case ActionId.AcIdExtra2:
                        EdgeRoundingBOF();
                        break;
                }
            }
        }
        /// <summary>
        /// Reports every mouse-up as not handled.
        /// </summary>
        public override bool HandleMouseUp(MouseEventArgs e)
        {
            return false;
        }
        /// <summary>
        /// The index is ignored; every n returns the same plane-points data object.
        /// </summary>
        public override GKQDBUVS GetDscObj(uint n)
        {
            return _PlaPtsData;
        }
        /// <summary>
        /// LINPTS, LINGRD and LINCLN switch the viewer to face-in-group selection. Any other type,
        /// LINBOF included, gets mode 5, which is written only when the current mode differs.
        /// </summary>
        public void UpdateSelectionMode()
        {
            if (_IO)
            {
                if (_PlaPtsData.GenType != GCadGenPlaPntsData.ActiveGenTypes.LINPTS &&
                    _PlaPtsData.GenType != GCadGenPlaPntsData.ActiveGenTypes.LINGRD &&
                    _PlaPtsData.GenType != GCadGenPlaPntsData.ActiveGenTypes.LINCLN)
                {
                    if (Viewer.SelectionMode != 5)
                        Viewer.SelectionMode = 5;
                }
                else
                {
                    Viewer.SetActionSelectFacesInGroups();
                }
            }
        }
        /// <summary>
        /// Calls UpdateGenSnglPtsData on the data, then pushes DistClpSE to the native plane only
        /// when it differs by more than 0.001: against 2.0, a value of 2.0005 is left alone while
        /// 2.002 is written. The plane display is refreshed with both flags false before UpdateSaf
        /// applies the dialog's show flag.
        /// </summary>
        public unsafe void UpdateGenPts()
        {
            if (_IO)
            {
                UpdateGenSnglPtsData(_PlaPtsData);
                double cur = _pla->m_distClpSE;
                double dist = _PlaPtsData.DistClpSE;
                if (Math.Abs(dist - cur) > 0.001)
                    _pla->m_distClpSE = dist;
                UpdateSafPla(false, false);
                UpdateSaf();
            }
        }
        /// <summary>
        /// Bound lines are cleared but their data kept (del = false). They are redrawn, and the
        /// dialog reloaded, only when the new type is LINBOF. The method runs whether or not _IO is
        /// set.
        /// </summary>
        public void UpdateGenType()
        {
            ClearBound(false);
            if (_PlaPtsData.GenType == GCadGenPlaPntsData.ActiveGenTypes.LINBOF)
            {
                DisplayLinesBnd();
                GCadStatic.DialogPage.ReloadData();
                GCadStatic.DialogPage.MustUpdate();
            }
            ViewBox.ReFresh(false);
        }
        /// <summary>
        /// Scans every section of every line and marks the owning PrsLine selected whenever MIsSame
        /// matches wire. It does not stop at the first hit, so several lines can be marked, and
        /// earlier flags are never cleared here. Returns false when nothing matched or _IO is
        /// false.
        /// </summary>
        public unsafe bool FindIdxFromWire(KOCTDSShape* wire)
        {
            bool found = false;
            if (_IO)
            {
                uint n1 = (uint)_PrsArray.Count;
                for (uint n2 = 0; n2 < n1; ++n2)
                {
                    var prs = _PrsArray[(int)n2] as PrsLine;
                    uint n = (uint)prs.PrsLines.Count;
                    for (uint m = 0; m < n; ++m)
                    {
                        if ((prs.PrsLines[(int)m] as GPrsSecLine).Shape->MIsSame(wire))
                        {
                            found = true;
                            prs.selected = true;
                        }
                    }
                }
            }
            return found;
        }
        /// <summary>
        /// Sets selected to true on every line while _IO is set.
        /// </summary>
        public void ResetIdxAll()
        {
            if (_IO)
            {
                uint n1 = (uint)_PrsArray.Count;
                for (uint n2 = 0; n2 < n1; ++n2)
                {
                    (_PrsArray[(int)n2] as PrsLine).selected = true;
                }
            }
        }
        /// <summary>
        /// Counts the selected lines and clears every flag in the same pass: flags true, false,
        /// true give 2 and leave all three false. Returns 0 without touching the flags when _IO is
        /// false.
        /// </summary>
        public int ResetIdxUdf()
        {
            int cnt = 0;
            if (_IO)
            {
                uint n1 = (uint)_PrsArray.Count;
                for (uint n2 = 0; n2 < n1; ++n2)
                {
                    var prs = _PrsArray[(int)n2] as PrsLine;
                    if (prs.selected)
                        ++cnt;
                    prs.selected = false;
                }
            }
            return cnt;
        }
        /// <summary>
        /// The point is ignored; the same offset from the data is returned for any point.
        /// </summary>
        public unsafe override double GetRtp(K3DP* Pnt)
        {
            return _PlaPtsData.OffsRtp;
        }
        public unsafe bool PntInsideShape(K3DP* P)
        {
            return _pla->MIsPntInsideShape(P);
        }
        /// <summary>
        /// The face argument is ignored; the test always runs against the native plane, the same as
        /// the one-argument overload.
        /// </summary>
        public unsafe override bool PntInsideShape(K3DP* P, KOCTDSShape* fc)
        {
            return _pla->MIsPntInsideShape(P);
        }
        /// <summary>
        /// Private indexer over _PrsArray, named Lin; an entry that is not a PrsLine yields null,
        /// and an index past the end throws from the ArrayList.
        /// </summary>
        [IndexerName("Lin")]
        private PrsLine this[uint n]
        {
            get { return _PrsArray[(int)n] as PrsLine; }
        }
        protected GCadGenPlaPntsData PlaPtsData
        {
            get { return _PlaPtsData; }
        }
        protected GShapeGroup PlaGrp
        {
            get { return _PlaGrp; }
            set { _PlaGrp = value; }
        }
        protected bool PlaSel
        {
            get { return _IO; }
            set { _IO = value; }
        }
        void CreateStartEnd(int idx)
        {
        }
        void TestStartEnd()
        {
            ClearStartEnd();
            uint n1 = (uint)_PrsArray.Count;
            if (n1 > 0)
            {
                GCadPnt sp;
                if (_PlaPtsData.GenType == GCadGenPlaPntsData.ActiveGenTypes.LINGRD)
                {

                    _start = ((_PrsArray[0] as PrsLine).PrsLines[0] as GPrsSecLine).GetStartPnt();
                    _cpAry.AddCadPnt(_start);
                }
                else if (_PlaPtsData.GenType == GCadGenPlaPntsData.ActiveGenTypes.LINBOF)
                {
                    for (uint n2 = 0; n2 < n1; ++n2)
                    {
                        if ((_PrsArray[(int)n2] as PrsLine).PrsLines.Count > 0 &&
                            (_PrsArray[(int)n2] as PrsLine).selected == true)
                        {
                            _start = ((_PrsArray[(int)n2] as PrsLine).PrsLines[0] as GPrsSecLine).GetStartPnt();
                            _cpAry.AddCadPnt(_start);
                        }
                    }
                }
                else if (_PlaPtsData.GenType == GCadGenPlaPntsData.ActiveGenTypes.LINCLN)
                {
                    sp = (this[0].PrsLines[0] as GPrsSecLine).GetStartPnt();
                    _start = sp;
                    _cpAry.AddCadPnt(sp);
                }
                Viewer.VisuDisplayPtAry(_cpAry);
            }
        }
        /// <summary>
        /// Skips the viewer call when the marker array is null or already empty.
        /// </summary>
        void ClearStartEnd()
        {
            var cpa = _cpAry;
            if (cpa is not null && cpa.Count > 0)
            {
                _cpAry.ClearPnts();
                Viewer.VisuDisplayPtAry(_cpAry);
            }
        }
        /// <summary>
        /// LINBOF only: for each line with sections, a selected line gets ChangeStartEnd on its
        /// first section before its start is read, and an unselected line just adds its current
        /// start. Every line with sections therefore gets a marker. For other types the markers
        /// stay cleared, yet the viewer is still redrawn.
        /// </summary>
        void ChangeStartEnd()
        {
            ClearStartEnd();
            uint n1 = (uint)_PrsArray.Count;
            if (n1 > 0 && _PlaPtsData.GenType == GCadGenPlaPntsData.ActiveGenTypes.LINBOF)
            {
                for (uint n2 = 0; n2 < n1; ++n2)
                {
                    if ((_PrsArray[(int)n2] as PrsLine).PrsLines.Count > 0)
                    {
                        if ((_PrsArray[(int)n2] as PrsLine).selected == true)
                        {
                            var pl = (_PrsArray[(int)n2] as PrsLine).PrsLines[0] as GPrsSecLine;
                            pl.ChangeStartEnd();
                            _start = pl.GetStartPnt();
                            _cpAry.AddCadPnt(_start);
                        }
                        else
                        {
                            _start = ((_PrsArray[(int)n2] as PrsLine).PrsLines[0] as GPrsSecLine).GetStartPnt();
                            _cpAry.AddCadPnt(_start);
                        }
                    }
                }
            }
            Viewer.VisuDisplayPtAry(_cpAry);
        }
        /// <summary>
        /// Any existing temp points are dropped first, even when _IO or GenImmediately is false, so
        /// a call with generation off leaves the pool empty.
        /// </summary>
        void GeneratePoints()
        {
            if (TmpPtsPool.Count > 0)
            {
                DeleteTempPts();
            }
            if (_IO && _PlaPtsData.GenImmediately)
            {
                uint n1 = (uint)_PrsArray.Count;
                if (n1 > 0)
                {
                    uint n2;
                    int gp = _PlaPtsData.NbrOfPnts;
                    // Reserves NbrOfPnts + 1 points per line: 10 points and 3 lines reserve 33.
                    TmpPtsPool.Alloc((uint)(gp + 1) * n1);
                    if (_PlaPtsData.GenType == GCadGenPlaPntsData.ActiveGenTypes.LINGRD)
                    {
                        GetPntsOnGrd((int)n1, (uint)(_PlaPtsData.NbrOfLin));
                    }
                    else if (_PlaPtsData.GenType == GCadGenPlaPntsData.ActiveGenTypes.LINBOF)
                    {
                        for (n2 = 0; n2 < n1; ++n2)
                        {
                            if ((_PrsArray[(int)n2] as PrsLine).PrsLines.Count > 0)
                            {
                                var prsLine = this[n2].PrsLines[0] as GPrsSecLine;
                                GetPntsOnBOF(prsLine);
                            }
                        }
                    }
                    else if (_PlaPtsData.GenType == GCadGenPlaPntsData.ActiveGenTypes.LINCLN)
                    {
                        // LINCLN reuses the grid routine with a fixed line count of 2, where
                        // LINGRD passes NbrOfLin.
                        GetPntsOnGrd((int)n1, 2);
                    }
                    TmpPtsPool.UpdatePath(GenPntsData.measSeqOn);
                    DisplayTmpPts();
                }
            }
        }
        /// <summary>
        /// Clears markers and the viewer selection first, then empties each line's section list
        /// before dropping the lines. With no lines, the line pool is neither reset nor redrawn.
        /// </summary>
        void ClearLines()
        {
            ClearStartEnd();
            Viewer.Deselect();
            uint n = (uint)_PrsArray.Count;
            if (n > 0)
            {
                for (uint m = 0; m < n; ++m)
                {
                    (_PrsArray[(int)m] as PrsLine).PrsLines.Clear();
                }
                _PrsArray.Clear();
                _LinesPool.ResetLines();
                Viewer.VisuDisplayLnAry(_LinesPool);
            }
        }

        /// <summary>
        /// Copies every section whose shape reports valid data into a new GPrsSecLine bound to the
        /// current group and adds it to the viewer's section lines. The _PrsArray entries stay in
        /// place. The display and the view are refreshed even when nothing was added.
        /// </summary>
        unsafe void KeepLines()
        {
            uint i;
            uint n;
            GPrsSecLine prsLine;
            uint n1 = (uint)_PrsArray.Count;
            if (n1 > 0)
            {
                for (uint j = 0; j < n1; ++j)
                {
                    n = (uint)(_PrsArray[(int)j] as PrsLine).PrsLines.Count;
                    if (n > 0)
                    {
                        for (i = 0; i < n; ++i)
                        {
                            prsLine = (_PrsArray[(int)j] as PrsLine).PrsLines[(int)i] as GPrsSecLine;
                            var h = prsLine.Shape;
                            if (h->ValidData())
                            {

                                var kdoc = SelectedDoc;
                                // With no selected document a null table is passed instead of
                                // failing.
                                KOCOriTbl* kori = (kdoc == null) ? null : kdoc->GetOriTbl();
                                var group = _PlaGrp;
                                prsLine = new GPrsSecLine(h, group, kori);

                                Viewer.AddSecLine(prsLine);
                            }
                        }
                    }
                }
            }
            Viewer.VisuDisplayPrsLnAry();
            ViewBox.ReFresh(false);
        }
        /// <summary>
        /// Reads the single-point flag before AlignPlane runs, then updates the plane display using
        /// the dialog's ShowSafPla setting.
        /// </summary>
        void UpdateSaf() //_IO == TRUE
        {
            if (_IO)
            {
                GCadGenPlaPntsData gpd;

                bool SingleActived = GetSafSngl();
                AlignPlane();
                gpd = _PlaPtsData;
                UpdateSafPla(gpd.ShowSafPla, SingleActived);
            }
        }
        /// <summary>
        /// Switches the data to LINPTS with LPTCLS and LPSEDT, then reruns the chain in order: push
        /// data to the plane, rebuild lines, regenerate points, pick the selection mode, reload the
        /// dialog. Because LPSEDT is set, GetSafSngl returns false afterwards.
        /// </summary>
        void ChgToSngl()
        {
            _PlaPtsData.GenType = GCadGenPlaPntsData.ActiveGenTypes.LINPTS;
            _PlaPtsData.actPntTyp = GCadGenSnglPtData.ActivePntTypes.LPTCLS;
            _PlaPtsData.actPntPos = GCadGenSnglPtData.ActivePosTypes.LPSEDT;
            UpdateGenPts();
            GenerateLines();
            GeneratePoints();
            UpdateSelectionMode();
            GCadStatic.DialogPage.ReloadData();
            GCadStatic.DialogPage.MustUpdate();
        }
        bool GetSafSngl()
        {
            // True only for LINPTS with a position that is neither the zero value nor LPSEDT; any
            // other type, such as LINGRD, gives false.
            var y = _PlaPtsData.GenType == GCadGenPlaPntsData.ActiveGenTypes.LINPTS &&
                   _PlaPtsData.actPntPos != 0 &&
                   _PlaPtsData.actPntPos != GCadGenSnglPtData.ActivePosTypes.LPSEDT ? true : false;
            return y;
        }
        /// <summary>
        /// Builds the bound lines at most once until ClearBound resets _hasBound; the pool is
        /// redrawn on every call.
        /// </summary>
        void DisplayLinesBnd()
        {
            if (_hasBound == false)
            {
                _hasBound = true;
                CreateLinesBnd();
            }
            Viewer.VisuDisplayLnAry(_BoundPool);
        }
        /// <summary>
        /// With del = true the bound data is dropped as well; false keeps _BndArray while the
        /// displayed pool is emptied and redrawn.
        /// </summary>
        void ClearBound(bool del)
        {
            if (del)
                _BndArray.Clear();
            _BoundPool.ResetLines();
            _hasBound = false;
            Viewer.VisuDisplayLnAry(_BoundPool);
        }
        private partial class PrsLine : IDisposable
        {
            private unsafe K3DP* _h;
            private double _startpt;
            private double _endpt;
            private bool _cclockwise;
            private int _nbrOfPts;
            /// <summary>
            /// Set by FindIdxFromWire and ResetIdxAll, cleared by ResetIdxUdf, and read when
            /// choosing start markers and lines to flip.
            /// </summary>
            private bool _selected;
            /// <summary>
            /// Sections of this line as GPrsSecLine items; the first one supplies the line's start
            /// point.
            /// </summary>
            private ArrayList _PrsLines;
            public ArrayList PrsLines { get { return _PrsLines; } }
            public unsafe K3DP* hpt { get { return _h; } }
            public double startpt { get { return _startpt; } set { _startpt = value; } }
            public double endpt { get { return _endpt; } set { _endpt = value; } }
            public bool cclockwise { get { return _cclockwise; } set { _cclockwise = value; } }
            public int nbrOfPts { get { return _nbrOfPts; } set { _nbrOfPts = value; } }
            public bool selected { get { return _selected; } set { _selected = value; } }

            /// <summary>
            /// true routes to ReleaseManaged and false to ReleaseUnmanaged; the two branches never
            /// both run in one call.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                    ReleaseManaged();
                else
                    ReleaseUnmanaged();
            }

            /// <summary>
            /// Runs the managed branch and suppresses finalization for this object.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }
        /// <summary>
        /// Empty hook that subclasses can override.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
        //调用弃构函数
        public void Dispose()
        {

            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

}
