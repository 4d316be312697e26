/*
 * Declares the protected instance state of GCad point-generation, display and selection data
 * classes and of several creator and view-box workers. The fields are numbers, flags, strings,
 * enum values, native pointers and references to other GCad data objects. Each class is unsafe
 * partial so that pointer-typed fields such as KQName* and KD3* can sit beside members declared in
 * its other parts. Static GEnumProp fields exist once per class and are shared by all its
 * instances, while the enum-typed fields beside them are per instance. No field here has an
 * initialiser, so each starts at the language default: 0, false or null.
 */
using Apl;
using DBs;
using GSys;
using OCAS;

// The backing fields and lookup tables of the GCad data classes and workers: the members their
// properties read and write, with the types those properties give them.
namespace GCad
{
    public unsafe partial class GCadAcno2dData
    {
        /// <summary>
        /// Being protected, these fields are open to derived classes; the ints and doubles start at
        /// 0 and the flags at false until something assigns them.
        /// </summary>
        protected int _ActiveFreq;
        protected int _ActiveMagni;
        protected bool _ActiveSPC;
        protected bool _ActiveSPK;
        protected ActiveTextFlags _ActiveTextFlag;
        protected int _ActiveWarn;
        protected double _ActiveoTol;
        protected double _ActiveuTol;
        /// <summary>
        /// The pointer fields start null, and nothing in this class part allocates or frees the
        /// native memory they may point at, so reads through them must allow for null.
        /// </summary>
        protected KOCColorTable* _DevColorTbl;
        protected KQColorXml* _DevColorXml;
        protected KQName* _EleAct;
        protected KQName* _Prb;
        protected bool _noCLP;
        protected bool _refreshDevAct;
    }
    public unsafe partial class GCadEvaPntsData
    {
        protected bool _ActiveASF;
        protected int _ActiveFreq;
        protected bool _ActiveLVB;
        protected bool _ActiveLVL;
        protected bool _ActiveMSH;
        protected int _ActiveMagni;
        protected bool _ActiveSPC;
        protected bool _ActiveSPK;
        protected ActiveTextFlags _ActiveTextFlag;
        /// <summary>
        /// Static, so one GEnumProp serves every GCadEvaPntsData, while _ActiveTextFlag above holds
        /// each instance's own ActiveTextFlags value.
        /// </summary>
        protected static GEnumProp _ActiveTextFlags;
        protected bool _ActiveWCT;
        protected int _ActiveWarn;
        protected double _ActiveoTol;
        protected double _ActiveuTol;
        protected string _ClrTblImg;
        protected KOCColorTable* _DevColorTbl;
        protected KQColorXml* _DevColorXml;
        protected GSysString _DevGString;
        /// <summary>
        /// _DevLevels is held by address like the colour table pointers, so it is null until
        /// assigned.
        /// </summary>
        protected KVec* _DevLevels;
        protected bool _noCLP;
        protected bool _refreshDevAct;
    }
    public unsafe partial class GCadGenCirPntsData
    {
        protected double _Abmass;
        /// <summary>
        /// _ActiveAngType and _ActivePntType share the enum type ActiveParTypes but are set
        /// independently.
        /// </summary>
        protected ActiveParTypes _ActiveAngType;
        protected double _ActiveAngleE;
        protected double _ActiveAngleS;
        protected double _ActiveAngleStep;
        protected bool _ActiveCClockwise;
        protected bool _ActiveCalcRtp;
        protected bool _ActiveClpFrsLst;
        protected bool _ActiveClpSafCyl;
        protected bool _ActiveClpTop;
        protected double _ActiveDeltaPnts;
        protected double _ActiveDeltaSE;
        protected double _ActiveDiaSafCyl;
        protected double _ActiveDistClpSE;
        protected string _ActiveElenam;
        protected bool _ActiveGenBrd;
        protected bool _ActiveGenImmediately;
        protected ActiveGenTypes _ActiveGenType;
        /// <summary>
        /// The single static GEnumProp for ActiveGenTypes is shared by the _ActiveGenType of every
        /// instance of this class.
        /// </summary>
        protected static GEnumProp _ActiveGenTypes;
        protected double _ActiveLineAngle;
        protected double _ActiveLineBtmDist;
        protected double _ActiveLineTopDist;
        protected bool _ActiveMeander;
        protected int _ActiveNbrOfLin;
        protected int _ActiveNbrOfPnts;
        protected ActiveParTypes _ActivePntType;
        protected bool _ActiveShowSafCyl;
        protected bool _ActiveShowSafPla;
        protected double _ActiveTransStep;
        protected double _ActiveZHeight;
        /// <summary>
        /// _LengthCyl and _UseAngleE carry no Active prefix, unlike the other settings in this
        /// class.
        /// </summary>
        protected double _LengthCyl;
        protected double _UseAngleE;
    }
    public unsafe partial class GCadGenCylPntsData
    {
        protected double _Abmass;
        protected ActiveParTypes _ActiveAngType;
        protected double _ActiveAngleE;
        protected double _ActiveAngleS;
        protected double _ActiveAngleStep;
        protected double _ActiveBtmDist;
        protected bool _ActiveCClockwise;
        protected bool _ActiveCalcRtp;
        protected bool _ActiveClpFrsLst;
        protected bool _ActiveClpSafCyl;
        protected bool _ActiveClpTop;
        protected double _ActiveDeltaSE;
        protected double _ActiveDeltaTB;
        protected double _ActiveDiaSafCyl;
        /// <summary>
        /// _ActiveAngType, _ActiveDisType and _ActivePntType are three per-instance ActiveParTypes
        /// values that share the one static _ActiveParTypes declared below.
        /// </summary>
        protected ActiveParTypes _ActiveDisType;
        protected double _ActiveDistClpSE;
        protected string _ActiveElenam;
        protected bool _ActiveGenBrd;
        protected bool _ActiveGenImmediately;
        protected ActiveGenTypes _ActiveGenType;
        protected static GEnumProp _ActiveGenTypes;
        protected bool _ActiveHlxLst;
        protected double _ActiveLead;
        protected int _ActiveLinAll;
        protected bool _ActiveMeander;
        protected int _ActiveNbrOfCir;
        /// <summary>
        /// _ActiveNbrOfHlx is a double, not an int like _ActiveNbrOfCir or _ActiveNbrOfPnts, so it
        /// can hold a fractional value such as 2.5.
        /// </summary>
        protected double _ActiveNbrOfHlx;
        protected int _ActiveNbrOfPnts;
        protected static GEnumProp _ActiveParTypes;
        protected ActiveParTypes _ActivePntType;
        protected bool _ActiveShowSafCyl;
        protected bool _ActiveShowSafPla;
        protected double _ActiveTopDist;
        protected double _ActiveTransStep;
        protected double _LengthCyl;
        protected double _UseAngleE;
    }
    public unsafe partial class GCadGenPlaPntsData
    {
        protected double _ActiveBOFDist;
        protected double _ActiveBtmDist;
        protected bool _ActiveCClockwise;
        protected bool _ActiveClpFrsLst;
        protected double _ActiveDistClpSE;
        protected string _ActiveElenam;
        protected bool _ActiveGenImmediately;
        protected bool _ActiveGenLins;
        protected ActiveGenTypes _ActiveGenType;
        /// <summary>
        /// As in the other generator data classes, one static GEnumProp is paired with the
        /// per-instance _ActiveGenType.
        /// </summary>
        protected static GEnumProp _ActiveGenTypes;
        protected bool _ActiveLinEql;
        protected bool _ActiveMeander;
        protected int _ActiveNbrOfLin;
        protected int _ActiveNbrOfPnts;
        protected double _ActiveRadOfCor;
        protected bool _ActiveShowSafPla;
        protected bool _ActiveShwQdsPnts;
        protected double _ActiveTopDist;
        protected double _ActiveTransStep;
    }
    public unsafe partial class GCadGenPntsData
    {
        /// <summary>
        /// Each point is kept as three separate doubles, for example the start as _ActiveStartPX,
        /// _ActiveStartPY and _ActiveStartPZ, so setting one point means writing three fields.
        /// </summary>
        protected double _ActiveAngle;
        protected double _ActiveCenterPX;
        protected double _ActiveCenterPY;
        protected double _ActiveCenterPZ;
        protected double _ActiveClpPntsDist;
        /// <summary>
        /// _ActiveClpPntsNbr is an int count, while _ActiveClpPntsDist beside it is a double
        /// distance.
        /// </summary>
        protected int _ActiveClpPntsNbr;
        protected double _ActiveDense;
        protected double _ActiveDistClpSE;
        protected double _ActiveEndPX;
        protected double _ActiveEndPY;
        protected double _ActiveEndPZ;
        protected bool _ActiveGenImmediately;
        protected ActiveGenTypes _ActiveGenType;
        protected static GEnumProp _ActiveGenTypes;
        protected double _ActiveMxTurn;
        protected double _ActiveScaDens;
        protected int _ActiveScaPer;
        protected double _ActiveScaSpeed;
        protected int _ActiveSize;
        protected double _ActiveStartPX;
        protected double _ActiveStartPY;
        protected double _ActiveStartPZ;
    }
    public unsafe partial class GCadGenSnglPtData
    {
        protected double _ActiveClpPntsDist;
        protected bool _ActiveHasRtp;
        protected double _ActiveOffsRtp;
        protected ActivePntTypes _ActivePntType;
        /// <summary>
        /// The enums ActivePntTypes and ActivePosTypes are nested in GCadGenSnglPtData, which is
        /// why GVBPnts below names them as GCadGenSnglPtData.ActivePntTypes and
        /// GCadGenSnglPtData.ActivePosTypes.
        /// </summary>
        protected static GEnumProp _ActivePntTypes;
        protected ActivePosTypes _ActivePosType;
        protected static GEnumProp _ActivePosTypes;
        protected double _ActivePrbrad;
        protected double _ClpBndsDist;
        protected bool _NrmOrBnd;
        protected bool _measSeqOn;
    }
    public unsafe partial class GCadGenSurfPntsData
    {
        protected double _ActiveAngleStep;
        protected double _ActiveBtmDist;
        protected bool _ActiveCClockwise;
        protected bool _ActiveClpFrsLst;
        protected double _ActiveDistClpSE;
        protected ActiveGenTypes _ActiveGenType;
        /// <summary>
        /// One static GEnumProp serves the _ActiveGenType of every GCadGenSurfPntsData.
        /// </summary>
        protected static GEnumProp _ActiveGenTypes;
        protected bool _ActiveMeander;
        protected int _ActiveNbrOfLin;
        protected int _ActiveNbrOfPnts;
        protected bool _ActiveShowAdjPla;
        protected bool _ActiveShowLns;
        protected bool _ActiveShowPts;
        protected bool _ActiveShowSafPla;
        protected double _ActiveTopDist;
        protected double _ActiveTransStep;
    }
    public unsafe partial class GCadInterSecData
    {
        protected bool _ActiveGenLins;
        /// <summary>
        /// This class uses the enum types GenTypeId and SecTypeId, each with its own static
        /// GEnumProp shared by all instances.
        /// </summary>
        protected GenTypeId _ActiveGenType;
        protected static GEnumProp _ActiveGenTypes;
        protected string _ActiveNamLine;
        protected SecTypeId _ActiveSecType;
        protected static GEnumProp _ActiveSecTypes;
        protected double _CHeight;
        protected double _CRadius;
        protected double _CornerRadius;
        protected double _DistBnd;
        protected double _DistPoE;
        protected double _FDist;
        protected double _FScale;
        protected double _PHeight;
        /// <summary>
        /// _PModeStep and _PNumStep are uint, so they cannot be negative; in unchecked code,
        /// decrementing either from 0 wraps to 4294967295.
        /// </summary>
        protected uint _PModeStep;
        protected uint _PNumStep;
        protected double _PRotStep;
        protected double _PTransStep;
        protected double _PWidth;
        /// <summary>
        /// The direction, position and KT33 pointers all start null and must be set before anything
        /// reads through them.
        /// </summary>
        protected KD3* _Pijk;
        protected KD3* _Pijk2;
        protected K3DP* _Pxyz;
        protected K3DP* _PxyzA;
        protected bool _RotPla;
        protected KT33* _tra;
    }
    public unsafe partial class GCadPnt
    {
        /// <summary>
        /// A GCadPnt holds one GQActNomPoint reference, null until assigned.
        /// </summary>
        protected GQActNomPoint _actnom;
    }
    public unsafe partial class GCadProfilData
    {
        protected ActivePropTypes _ActiveProfType;
        /// <summary>
        /// _ActiveProfType and _ActivePropType are both ActivePropTypes values and share the one
        /// static _ActivePropTypes.
        /// </summary>
        protected ActivePropTypes _ActivePropType;
        protected static GEnumProp _ActivePropTypes;
        /// <summary>
        /// Colours are held as GSysString values rather than System.Drawing.Color, and each
        /// transparency is a separate double.
        /// </summary>
        protected GSysString _backColor;
        protected GSysString _backColorPlot;
        protected GSysString _groupColor;
        protected double _groupTransp;
        protected GSysString _hiColor;
        protected double _imageScale;
        protected GSysString _material;
        protected GSysString _partColor;
        protected double _partTransp;
        protected GSysString _profilName;
        protected GSysString _remainColor;
        protected double _remainTransp;
        protected GSysString _selColor;
    }
    public unsafe partial class GCadQdsPntsData
    {
        protected bool _CsyFitUse;
        protected bool _CsyTxtUse;
        protected GSysString _CsyXColor;
        protected GSysString _CsyYColor;
        protected GSysString _CsyZColor;
        protected GSysString _PrsLinColor;
        protected double _PrsLinWdt;
        /// <summary>
        /// _QdsPntArr is a uint and so cannot go below 0.
        /// </summary>
        protected uint _QdsPntArr;
        protected GSysString _QdsPntColor;
        protected double _QdsPntLen;
        protected double _QdsPntWdt;
        protected double _QdsTxtSze;
        protected GSysString _TmpPntColor;
        protected double _TrihedronSize;
        /// <summary>
        /// _deciFacC and _deciFacP are signed ints with no range enforced by these declarations.
        /// </summary>
        protected int _deciFacC;
        protected int _deciFacP;
    }
    public unsafe partial class GCadSelectPntsData
    {
        protected bool _ActiveApnd;
        protected string _ActiveCpyElenam;
        protected string _ActiveElenam;
        protected int _ActiveFbz;
        protected string _ActiveFbzVal;
        /// <summary>
        /// The per-instance _ActiveSelType is paired with the one static _ActiveSelTypes shared by
        /// every GCadSelectPntsData.
        /// </summary>
        protected ActiveSelTypes _ActiveSelType;
        protected static GEnumProp _ActiveSelTypes;
    }
    public unsafe partial class GCadShtMtlPntsData
    {
        protected bool _ActiveClpFrsLst;
        protected double _ActiveCntDist;
        protected double _ActiveCntDist2;
        protected bool _ActiveCreEvaRp;
        protected bool _ActiveCreEvaUp;
        protected bool _ActiveDelCnt;
        protected bool _ActiveDelRef;
        protected bool _ActiveDelSrf;
        protected double _ActiveDense;
        protected double _ActiveEndPX;
        protected double _ActiveEndPY;
        protected double _ActiveEndPZ;
        protected bool _ActiveFindRP;
        protected ActiveGenTypes _ActiveGenType;
        /// <summary>
        /// _ActiveGenType and _ActiveGenType2 are separate per-instance values that share the one
        /// static _ActiveGenTypes.
        /// </summary>
        protected ActiveGenTypes _ActiveGenType2;
        protected static GEnumProp _ActiveGenTypes;
        protected double _ActiveMxTurn;
        /// <summary>
        /// GSys.GSysString is written fully qualified here but is the same GSysString type used
        /// unqualified elsewhere, because the file imports GSys.
        /// </summary>
        protected GSys.GSysString _ActiveNamCntLst;
        protected GSys.GSysString _ActiveNamCntPnt;
        protected GSys.GSysString _ActiveNamELEPnt;
        protected GSys.GSysString _ActiveNamRPSPnt;
        protected GSys.GSysString _ActiveNamRefLst;
        protected GSys.GSysString _ActiveNamRefPnt;
        protected GSys.GSysString _ActiveNamSrfLst;
        protected GSys.GSysString _ActiveNamSrfPnt;
        protected int _ActiveNbrOfRP;
        protected int _ActivePFmt;
        protected double _ActiveRbgDist;
        protected double _ActiveRefDist;
        protected double _ActiveRefDist2;
        protected ActiveSMtTypes _ActiveSMtType;
        protected static GEnumProp _ActiveSMtTypes;
        protected bool _ActiveShowSafPla;
        protected int _ActiveSize;
        /// <summary>
        /// _ActiveSortCnt and _ActiveSortSrf are independent ActiveSortTypes values that share the
        /// one static _ActiveSortTypes.
        /// </summary>
        protected ActiveSortTypes _ActiveSortCnt;
        protected ActiveSortTypes _ActiveSortSrf;
        protected static GEnumProp _ActiveSortTypes;
        protected double _ActiveStartPX;
        protected double _ActiveStartPY;
        protected double _ActiveStartPZ;
    }
    public unsafe partial class GEvBevGearCreator
    {
        /// <summary>
        /// Each creator holds one reference to its data object, null until assigned.
        /// </summary>
        protected GCadBevGearData _BevGearData;
    }
    public unsafe partial class GEvGearCreator
    {
        protected GCadGearData _GearData;
    }
    public unsafe partial class GEvScrCmpCreator
    {
        protected GCadScrCmpData _ScrCmpData;
    }
    public unsafe partial class GEvSprocketCreator
    {
        protected GCadSprocketData _SprocketData;
    }
    public unsafe partial class GVBBoundaries
    {
        /// <summary>
        /// GVBBoundaries keeps its GCadBoundData as a protected reference, so derived view boxes
        /// can reach it directly.
        /// </summary>
        protected GCadBoundData _BoundData;
    }
    public unsafe partial class GVBPnts
    {
        /// <summary>
        /// These two per-instance fields hold the point and position types, using the enums
        /// declared in GCadGenSnglPtData.
        /// </summary>
        protected GCadGenSnglPtData.ActivePntTypes _pType;
        protected GCadGenSnglPtData.ActivePosTypes _posType;
    }
    public unsafe partial class GVBPntsOnPla
    {
        /// <summary>
        /// GVBPntsOnPla holds a reference to a GCadGenPlaPntsData, null until assigned.
        /// </summary>
        protected GCadGenPlaPntsData _PlaPtsData;
    }
}
