/*
 * Manages the measuring points attached to one 3D element, kept in a 1-based GSysDataBuffer whose
 * item type shows whether it holds nominal (GKQNPt) or actual (GKQAPt) points. Element-dependent
 * queries guard on the raw _Ele pointer and fall back to null, false or 0 when it is absent.
 * Nominal points can be projected onto the element or shape in actual or nominal form, chosen by
 * PtsProjMode or passed in explicitly. Display refresh, coordinate-system transforms, name copying
 * and bulk edits of marked table cells all read the same buffer and settings. The constructor sets
 * the defaults and allocates the name block, which Dispose hands to bioy.
 */
using System;
using System.Runtime.CompilerServices;
using DBs;
using GCad;
using GSys;

namespace Apl
{
    public partial class GQVisuPtsEle : IDisposable
    {
        /// <summary>
        /// Name block allocated by the constructor; GetEleName copies both its name part and the
        /// block itself into the caller's KQName.
        /// </summary>
        private unsafe KQName* _EleName;

        /// <summary>
        /// Element the points belong to; the constructor leaves it null, and every element query
        /// checks it first.
        /// </summary>
        private unsafe K3DEle* _Ele;

        /// <summary>
        /// Point container indexed from 1 to Count; its TypeOfItems decides between the nominal and
        /// actual code paths.
        /// </summary>
        private GSysDataBuffer _Points;

        /// <summary>
        /// Only the constructor writes this, setting it false; UpdatePointAtn uses _VisuMode as the
        /// target mode only when this and _EnableCalculate are both true.
        /// </summary>
        private bool _CalculateOk;

        private bool _CreateEmbdAPts;

        /// <summary>
        /// GetCsyName reads the name block 8 bytes into this structure, or passes null while it is
        /// null, as it is after construction.
        /// </summary>
        private unsafe KQCsyName* _CsyName;

        private unsafe KQDataBase* _DBs;

        private VisuMode _VisuMode;

        private PtsProjModes _PtsProjMode;

        private bool _OnNoMeasTree;

        private bool _UseToolName;

        private bool _DoRadCor;

        private CsyTyp _CsyType;

        private UnsolMeasMode _UnsolPtMeasMode;

        private bool _EnableCalculate;

        public unsafe KT33* TraToCadCsy
        {
            // Returns a KT33 pointer 328 bytes past the address held in qtracsy, or null when
            // there is no element or qtracsy is zero.
            get
            {
                KT33* result = null;
                K3DEle* ele = _Ele;
                K3DEle* k3DEle = ele;
                if (ele != null)
                {
                    uint tracsy = (uint)k3DEle->qtracsy;
                    result = null;
                    if (tracsy != 0)
                    {
                        result = (KT33*)(tracsy + 328u);
                    }
                }
                return result;
            }
        }

        public unsafe bool EleOk
        {
            get
            {
                return _Ele != null;
            }
        }

        public unsafe bool IsInner
        {
            get
            {
                // The element counts as inner when EleAddAng lies within 1e-12 of 180; for
                // example, 180.0 passes and 179.9999 does not.
                K3DEle* ele = _Ele;
                return ele != null && Math.Abs(ele->EleAddAng - 180.0) < 1E-12;
            }
        }

        public unsafe K3DEle* Ele
        {
            get
            {
                return _Ele;
            }
        }

        public uint CountPoints
        {
            get
            {
                return _Points.Count;
            }
        }

        public GSysDataBuffer DataBuffer
        {
            get
            {
                return _Points;
            }
        }

        public GQActNomPoint get_PointAtn(uint n)
        {
            return _Points.get_DataItemAtn(n) as GQActNomPoint;
        }

        public GKQNPt get_GKQNPtAtn(uint n)
        {
            return _Points.get_DataItemAtn(n) as GKQNPt;
        }

        /// <summary>
        /// Picks the nominal constructor only when the buffer holds GKQNPt items; any other item
        /// type, including an empty or untyped buffer, goes to NewVisuAPt.
        /// </summary>
        public GVisuPoint get_NewVisuPoint(uint n)
        {
            return (!(_Points.TypeOfItems == typeof(GKQNPt))) ? NewVisuAPt(n) : NewVisuNPt(n);
        }

        /// <summary>
        /// Like get_APt, this assumes item n is a GQActNomPoint; the cast gives null for any other
        /// item type.
        /// </summary>
        public unsafe KQDBNPt* get_NPt(uint n)
        {
            return (_Points.get_DataItemAtn(n) as GQActNomPoint).NPt;
        }

        public unsafe KQDBAPt* get_APt(uint n)
        {
            return (_Points.get_DataItemAtn(n) as GQActNomPoint).APt;
        }

        public bool VisuNPts
        {
            get
            {
                return _Points.TypeOfItems == typeof(GKQNPt);
            }
        }

        public bool VisuAPts
        {
            get
            {
                return _Points.TypeOfItems == typeof(GKQAPt);
            }
        }

        public unsafe bool NomDataValid
        {
            get
            {
                K3DEle* ele = _Ele;
                return ele != null && ele->HasNomPosition();
            }
        }

        [IndexerName("UniqueKey")]
        public IUniqueKey this[uint n]
        {
            get
            {
                return _Points.get_DataItemAtn(n) as IUniqueKey;
            }
        }

        public unsafe int PlotToUse
        {
            // Maps the element type to a plot code: parallel and two-sided cylinder give 3, ring
            // 34, plane and box 1, the three sphere kinds 17. Any other type, or no element, gives
            // 0.
            get
            {
                int result = 0;
                K3DEle* ele = _Ele;
                if (ele != null)
                {
                    switch (ele->EleType)
                    {
                        case EleTypes.T_PARA:
                        case EleTypes.T_CY2S:
                            result = 3;
                            break;
                        case EleTypes.T_RING:
                            result = 34;
                            break;
                        case EleTypes.T_PLAN:
                        case EleTypes.T_BOX:
                            result = 1;
                            break;
                        case EleTypes.T_SPHS:
                        case EleTypes.T_SPHSE:
                        case EleTypes.T_SPHSE2:
                            result = 17;
                            break;
                    }
                }
                return result;
            }
        }

        public bool CreateEmbdAPts
        {
            get
            {
                return _CreateEmbdAPts;
            }
        }

        public unsafe KQDataBase* DBs
        {
            get
            {
                return _DBs;
            }
            set
            {
                _DBs = value;
            }
        }

        public VisuMode visuMode
        {
            get
            {
                return _VisuMode;
            }
            set
            {
                _VisuMode = value;
            }
        }

        public PtsProjModes PtsProjMode
        {
            get
            {
                return _PtsProjMode;
            }
            set
            {
                _PtsProjMode = value;
            }
        }

        public bool OnNoMeasTree
        {
            get
            {
                return _OnNoMeasTree;
            }
            set
            {
                _OnNoMeasTree = value;
            }
        }

        public bool UseToolName
        {
            get
            {
                return _UseToolName;
            }
            set
            {
                _UseToolName = value;
            }
        }

        public bool DoRadCor
        {
            get
            {
                return _DoRadCor;
            }
            set
            {
                _DoRadCor = value;
            }
        }

        public CsyTyp CsyType
        {
            get
            {
                return _CsyType;
            }
            set
            {
                _CsyType = value;
            }
        }

        public UnsolMeasMode UnsolPtMeasMode
        {
            get
            {
                return _UnsolPtMeasMode;
            }
            set
            {
                _UnsolPtMeasMode = value;
            }
        }

        public bool EnableCalculate
        {
            get
            {
                return _EnableCalculate;
            }
            set
            {
                _EnableCalculate = value;
            }
        }

        public unsafe void UpdTraFromToCadCsy(KT33* tra)
        {
            // Passes the transform to TraApplyCsy together with the element's qtracsy value; with
            // no element or a zero qtracsy it does nothing.
            K3DEle* ele = _Ele;
            if (ele != null)
            {
                uint tracsy = (uint)ele->qtracsy;
                if (tracsy != 0)
                {
                    Module1.TraApplyCsy(tracsy, tra);
                }
            }
        }

        /// <summary>
        /// Returns true only when point p was rebuilt from nominal item n; buffers of actual points
        /// are never updated here.
        /// </summary>
        public bool UpdatePointAtn(uint n, GVisuPoint p)
        {
            bool result = false;
            if (_Points.TypeOfItems == typeof(GKQNPt))
            {
                VisuMode visuMode = p.visuMode;
                // The target mode is PntDir unless calculation both succeeded and is enabled, in
                // which case it is the configured _VisuMode.
                VisuMode visuMode2 = VisuMode.PntDir;
                if (_CalculateOk && _EnableCalculate)
                {
                    visuMode2 = _VisuMode;
                }
                // DevFromAct always rebuilds because its values depend on current data. For
                // example, with calculation off and p already in PntDir, nothing changes and false
                // is returned.
                if (visuMode != visuMode2 || visuMode2 == VisuMode.DevFromAct)
                {
                    result = true;
                    GVisuPoint src = NewVisuNPt(n);
                    p.Update(src);
                }
            }
            return result;
        }

        public void DeleteAllPoints()
        {
            _Points.DeleteAllObjects();
        }

        public void ClearPoints()
        {
            _Points.ClearAllObjects();
        }

        /// <summary>
        /// Indices are 1-based, so 0 and anything above Count are ignored silently instead of being
        /// forwarded to the buffer.
        /// </summary>
        public void RemovePointAtn(uint n)
        {
            if (n > _Points.Count || n <= 0u)
            {
                return;
            }
            _Points.RemoveAtn(n);
        }

        /// <summary>
        /// Uses the stored projection mode; with the default PtsProjOff no projection runs and the
        /// result is true.
        /// </summary>
        public bool ProjToSurface(GKQNPt gnpt)
        {
            PtsProjModes ptsProjModes = _PtsProjMode;
            return ProjToSurface(gnpt, ptsProjModes);
        }

        public bool ProjToSurface(GKQNPt gnpt, PtsProjModes mode)
        {
            // Modes not listed, such as PtsProjOff, leave the point unchanged and still report
            // success.
            bool result = true;
            switch (mode)
            {
                case PtsProjModes.PtsProjToActEle:
                    result = MakeSurfacePointOnActEle(gnpt);
                    break;
                case PtsProjModes.PtsProjToNomEle:
                    result = MakeSurfacePointOnNomEle(gnpt);
                    break;
                case PtsProjModes.PtsProjToActShape:
                    result = MakeSurfacePointOnActShape(gnpt);
                    break;
                case PtsProjModes.PtsProjToNomShape:
                    result = MakeSurfacePointOnNomShape(gnpt);
                    break;
            }
            return result;
        }

        public unsafe bool MakeSurfacePointOnActEle(GKQNPt gnpt)
        {
            bool result = false;
            KQDBNPt* nPt = gnpt.NPt;
            // Every condition must hold, checked left to right: the bati check on the base block
            // 92 bytes into the point, then ActDataValid, then the projection itself. A failed
            // earlier check skips the projection.
            if (Module1.bati((KQBaseNPt*)((byte*)nPt + 92)) && ActDataValid && Module1.NPtProjToActEle(nPt, _Ele, false))
            {
                result = true;
            }
            return result;
        }

        public unsafe bool MakeSurfacePointOnNomEle(GKQNPt gnpt)
        {
            bool result = false;
            KQDBNPt* nPt = gnpt.NPt;
            // The nominal variants replace ActDataValid with a direct check that the element
            // exists and has a nominal position, which is the same test NomDataValid makes.
            if (Module1.bati((KQBaseNPt*)((byte*)nPt + 92)))
            {
                K3DEle* ele = _Ele;
                if (ele != null && ele->HasNomPosition() && Module1.NPtProjToNomEle(nPt, _Ele, false))
                {
                    result = true;
                }
            }
            return result;
        }

        public unsafe bool MakeSurfacePointOnActShape(GKQNPt gnpt)
        {
            bool result = false;
            KQDBNPt* nPt = gnpt.NPt;
            // Same sequence as MakeSurfacePointOnActEle, except that the shape projection gets the
            // extra arguments true and 0.0.
            if (Module1.bati((KQBaseNPt*)((byte*)nPt + 92)) && ActDataValid && Module1.NPtProjToActShape(nPt, _Ele, true, 0.0))
            {
                result = true;
            }
            return result;
        }

        public unsafe bool MakeSurfacePointOnNomShape(GKQNPt gnpt)
        {
            bool result = false;
            KQDBNPt* nPt = gnpt.NPt;
            if (Module1.bati((KQBaseNPt*)((byte*)nPt + 92)))
            {
                K3DEle* ele = _Ele;
                if (ele != null && ele->HasNomPosition() && Module1.NPtProjToNomShape(nPt, _Ele, true, 0.0))
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// No bounds check is made here; n must be a valid 1-based index of a GQActNomPoint item.
        /// </summary>
        public unsafe void GetNthV3Pt(uint n, KV3* xyz)
        {
            (_Points.get_DataItemAtn(n) as GQActNomPoint).GetV3Pt(xyz);
        }

        public unsafe void GetNthUVW(uint n, KD3* uvw)
        {
            (_Points.get_DataItemAtn(n) as GQActNomPoint).GetUVW(uvw);
        }

        public unsafe void GetEleName(KQName* elenam)
        {
            // The name part 12 bytes into _EleName is assigned first, with null passed through
            // when there is no name block, and then the block itself.
            Module1.NameAssign((KName*)((byte*)elenam + 12), (KName*)((_EleName == null) ? null : ((byte*)_EleName + 12)));
            Module1.QNameAssignBlock(elenam, (KIQNamBlk*)_EleName);
        }

        public unsafe void GetCsyName(KQName* csynam)
        {
            KQCsyName* csyName = _CsyName;
            KQCsyName* k = ((csyName != null) ? (KQCsyName*)((byte*)csyName + 8) : null);
            Module1.NameAssign((KName*)((byte*)csynam + 12), (KName*)((k == null) ? null : ((byte*)k + 12)));
            Module1.QNameAssignBlock(csynam, (KIQNamBlk*)k);
        }

        /// <summary>
        /// Walks items 1..Count and writes val to field dsc only on points marked as selected;
        /// Count is read again on each pass, and an empty buffer skips the loop.
        /// </summary>
        public void UpdCellInSelectedObjects(int dsc, double val)
        {
            uint i = 1u;
            if (1u <= _Points.Count)
            {
                do
                {
                    GQTblObj gQTblObj = _Points.get_DataItemAtn(i) as GQActNomPoint;
                    if (gQTblObj.Marked)
                    {
                        gQTblObj.ValueToFld(dsc, val);
                    }
                    i = i + 1u;
                }
                while (i <= _Points.Count);
            }
        }

        /// <summary>
        /// Same walk as the numeric overload, but the field value is taken from string s read with
        /// unit un.
        /// </summary>
        public unsafe void UpdCellInSelectedObjects(int dsc, AllUnits un, KStr* s)
        {
            uint i = 1u;
            if (1u <= _Points.Count)
            {
                do
                {
                    GQTblObj gQTblObj = _Points.get_DataItemAtn(i) as GQActNomPoint;
                    if (gQTblObj.Marked)
                    {
                        gQTblObj.KStringToFld(dsc, un, s);
                    }
                    i = i + 1u;
                }
                while (i <= _Points.Count);
            }
        }

        /// <summary>
        /// Cleanup through bioy runs only when disposing is true; a call with false does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                bioy();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public unsafe GQVisuPtsEle()
        {
            // Defaults: calculation not yet successful but enabled, tool names and radius
            // correction on, unsolved measurements in Add mode, actual coordinate system.
            _CalculateOk = false;
            _OnNoMeasTree = false;
            _CreateEmbdAPts = false;
            _CsyType = CsyTyp.CsyAct;
            _UseToolName = true;
            _DoRadCor = true;
            _UnsolPtMeasMode = UnsolMeasMode.Add;
            _EnableCalculate = true;
            _DBs = null;
            // The raw 100-byte block is freed in the finally if QNameConstruct throws, so a failed
            // initialisation leaks nothing. If the allocation returns null, _EleName stays null.
            KQName* mem = (KQName*)Module1.@new(100u);
            bool ok = false;
            KQName* eleName;
            try
            {
                eleName = (mem != null) ? Module1.QNameConstruct(mem, 1) : null;
                ok = true;
            }
            finally
            {
                if (!ok)
                {
                    Module1.delete(mem);
                }
            }
            _EleName = eleName;
            _CsyName = null;
            _Ele = null;
            // Projection starts off and the display mode starts as DevFromAct, so UpdatePointAtn
            // rebuilds nominal points on every call until the settings change.
            _PtsProjMode = PtsProjModes.PtsProjOff;
            _VisuMode = VisuMode.DevFromAct;
            // The buffer is created empty without an item type, so VisuNPts and VisuAPts are both
            // false until items are added.
            _Points = new GSysDataBuffer();
        }
    }
}
