/*
 * Prepares the GCad data objects in two steps. InitInMemory gives the native pointer fields it
 * lists their own blocks from Module1.@new, each sized at its type's size but never under 64
 * bytes, and some classes keep an empty body. InitInst copies stored real values into managed
 * fields through GetRVal, one integer key per field, and writes a field only when GetRVal reports
 * a value. The blocks are later released with Module1.delete by DisposeInst, biqu and _endend,
 * each of which nulls the pointer after freeing it.
 */
using Apl;
using DBs;
using GSys;
using OCAS;

// The set-up of the GCad data classes: InitInMemory gives the native members their blocks, InitInst reads
// the values the setters write (SetRVal) back from the data record.
namespace GCad
{
    public unsafe partial class GCadAcno2dData
    {
        /// <summary>
        /// The 64-byte floor applies to sizes, not counts: a type of 24 bytes gets a 64-byte block,
        /// while one of 100 bytes gets 100. DisposeInst frees these four blocks, checking each
        /// pointer for null first.
        /// </summary>
        private void InitInMemory()
        {
            _DevColorTbl = (KOCColorTable*)Module1.@new((uint)(sizeof(KOCColorTable) < 64 ? 64 : sizeof(KOCColorTable)));
            _DevColorXml = (KQColorXml*)Module1.@new((uint)(sizeof(KQColorXml) < 64 ? 64 : sizeof(KQColorXml)));
            _EleAct = (KQName*)Module1.@new((uint)(sizeof(KQName) < 64 ? 64 : sizeof(KQName)));
            _Prb = (KQName*)Module1.@new((uint)(sizeof(KQName) < 64 ? 64 : sizeof(KQName)));
        }

        private void InitInst()
        {
            double v;
            // When GetRVal returns false, _ActiveoTol keeps whatever it held before, so an earlier
            // value survives a record that lacks this key.
            if (GetRVal(24868, &v)) _ActiveoTol = v;
            if (GetRVal(25124, &v)) _ActiveuTol = v;
            // The cast truncates toward zero: a stored 7.9 becomes a frequency of 7, and -2.5
            // becomes -2.
            if (GetRVal(26148, &v)) _ActiveFreq = (int)v;
        }
    }
    public unsafe partial class GCadBoundData
    {
        private void InitInMemory()
        {
            // The boundary data keeps no native members.
        }
    }
    public unsafe partial class GCadEvaPntsData
    {
        private void InitInMemory()
        {
            _DevColorTbl = (KOCColorTable*)Module1.@new((uint)(sizeof(KOCColorTable) < 64 ? 64 : sizeof(KOCColorTable)));
            _DevColorXml = (KQColorXml*)Module1.@new((uint)(sizeof(KQColorXml) < 64 ? 64 : sizeof(KQColorXml)));
            // setLevVals later writes a count at byte 8 and an address at byte 20 of this block,
            // so with the 64-byte floor those writes stay inside it whatever sizeof(KVec) is. biqu
            // frees all three blocks.
            _DevLevels = (KVec*)Module1.@new((uint)(sizeof(KVec) < 64 ? 64 : sizeof(KVec)));
        }

        private void InitInst()
        {
            double v;
            if (GetRVal(24868, &v)) _ActiveoTol = v;
            if (GetRVal(25124, &v)) _ActiveuTol = v;
            if (GetRVal(26148, &v)) _ActiveFreq = (int)v;
        }
    }
    public unsafe partial class GCadGenCirPntsData
    {
        private void InitInst()
        {
            double v;
            // Each read is independent and writes only its own field, so the order of these lines
            // carries no meaning. A missing key leaves just that field unchanged.
            if (GetRVal(29220, &v)) _ActiveNbrOfLin = (int)v;
            if (GetRVal(28452, &v)) _ActiveLineBtmDist = v;
            if (GetRVal(27940, &v)) _ActiveLineTopDist = v;
            if (GetRVal(29732, &v)) _ActiveZHeight = v;
            if (GetRVal(27172, &v)) _ActiveLineAngle = v;
            if (GetRVal(25892, &v)) _ActiveDistClpSE = v;
            if (GetRVal(26148, &v)) _ActiveDiaSafCyl = v;
            if (GetRVal(26404, &v)) _Abmass = v;
            if (GetRVal(27684, &v)) _ActiveDeltaPnts = v;
            if (GetRVal(28196, &v)) _ActiveNbrOfPnts = (int)v;
            if (GetRVal(25124, &v)) _ActiveAngleE = v;
            if (GetRVal(24868, &v)) _ActiveAngleS = v;
        }
    }
    public unsafe partial class GCadGenCylPntsData
    {
        private void InitInst()
        {
            double v;
            if (GetRVal(24868, &v)) _ActiveAngleS = v;
            if (GetRVal(25124, &v)) _ActiveAngleE = v;
            if (GetRVal(25892, &v)) _ActiveDistClpSE = v;
            if (GetRVal(26148, &v)) _ActiveDiaSafCyl = v;
            if (GetRVal(26404, &v)) _Abmass = v;
            if (GetRVal(28452, &v)) _ActiveBtmDist = v;
            if (GetRVal(27940, &v)) _ActiveTopDist = v;
            if (GetRVal(27428, &v)) _ActiveDeltaSE = v;
            if (GetRVal(29220, &v)) _ActiveDeltaTB = v;
            if (GetRVal(29476, &v)) _ActiveLead = v;
            if (GetRVal(29732, &v)) _ActiveNbrOfHlx = v;
        }
    }
    public unsafe partial class GCadGenPlaPntsData
    {
        private void InitInst()
        {
            double v;
            if (GetRVal(25892, &v)) _ActiveDistClpSE = v;
        }
    }
    public unsafe partial class GCadGenPntsData
    {
        private void InitInst()
        {
            double v;
            if (GetRVal(26916, &v)) _ActiveCenterPX = v;
            if (GetRVal(27172, &v)) _ActiveCenterPY = v;
            if (GetRVal(27428, &v)) _ActiveCenterPZ = v;
            if (GetRVal(28452, &v)) _ActiveStartPX = v;
            if (GetRVal(28708, &v)) _ActiveStartPY = v;
            if (GetRVal(28964, &v)) _ActiveStartPZ = v;
            if (GetRVal(29220, &v)) _ActiveEndPX = v;
            if (GetRVal(29476, &v)) _ActiveEndPY = v;
            if (GetRVal(29732, &v)) _ActiveEndPZ = v;
            if (GetRVal(25892, &v)) _ActiveDistClpSE = v;
        }
    }
    public unsafe partial class GCadGenSnglPtData
    {
        private void InitInMemory()
        {
            // The boundary data keeps no native members.
        }

        private void InitInst()
        {
            double v;
            if (GetRVal(25636, &v)) _ActiveClpPntsDist = v;
            if (GetRVal(25380, &v)) _ActivePrbrad = v;
            if (GetRVal(26660, &v)) _ActiveOffsRtp = v;
        }
    }
    public unsafe partial class GCadGenSurfPntsData
    {
        private void InitInMemory()
        {
            // The boundary data keeps no native members.
        }

        private void InitInst()
        {
            double v;
        }
    }
    public unsafe partial class GCadInterSecData
    {
        private void InitInMemory()
        {
            // _endend frees these five blocks and nulls each pointer, so a second call finds
            // nothing left to free.
            _Pijk = (KD3*)Module1.@new((uint)(sizeof(KD3) < 64 ? 64 : sizeof(KD3)));
            _Pijk2 = (KD3*)Module1.@new((uint)(sizeof(KD3) < 64 ? 64 : sizeof(KD3)));
            _Pxyz = (K3DP*)Module1.@new((uint)(sizeof(K3DP) < 64 ? 64 : sizeof(K3DP)));
            _PxyzA = (K3DP*)Module1.@new((uint)(sizeof(K3DP) < 64 ? 64 : sizeof(K3DP)));
            _tra = (KT33*)Module1.@new((uint)(sizeof(KT33) < 64 ? 64 : sizeof(KT33)));
        }

        private void InitInst()
        {
            double v;
            if (GetRVal(27684, &v)) _PHeight = v;
            if (GetRVal(27940, &v)) _PWidth = v;
            if (GetRVal(27172, &v)) _CHeight = v;
            if (GetRVal(27428, &v)) _CRadius = v;
            if (GetRVal(26148, &v)) _PRotStep = v;
            if (GetRVal(26404, &v)) _PTransStep = v;
            // The conversion to uint drops the fraction: a stored 3.7 gives 3 steps.
            if (GetRVal(26916, &v)) _PNumStep = (uint)v;
        }
    }
    public unsafe partial class GCadProfilData
    {
        private void InitInMemory()
        {
            // The boundary data keeps no native members.
        }

        private void InitInst()
        {
            double v;
        }
    }
    public unsafe partial class GCadQdsPntsData
    {
        private void InitInMemory()
        {
            // The boundary data keeps no native members.
        }

        private void InitInst()
        {
            double v;
            // Keys only have meaning together with their class: 25124 fills _QdsPntWdt here,
            // _ActiveuTol in GCadAcno2dData and _ActiveAngleE in GCadGenCirPntsData.
            if (GetRVal(25124, &v)) _QdsPntWdt = v;
            if (GetRVal(26148, &v)) _QdsTxtSze = v;
            if (GetRVal(25892, &v)) _TrihedronSize = v;
            if (GetRVal(26660, &v)) _PrsLinWdt = v;
        }
    }
    public unsafe partial class GCadSelectPntsData
    {
        private void InitInMemory()
        {
            // The boundary data keeps no native members.
        }

        private void InitInst()
        {
            double v;
        }
    }
    public unsafe partial class GCadShtMtlPntsData
    {
        private void InitInst()
        {
            double v;
            // Each coordinate is read on its own, so a record holding only some of these keys
            // yields a start or end point with some axes from the record and others left as they
            // were.
            if (GetRVal(28964, &v)) _ActiveStartPX = v;
            if (GetRVal(29220, &v)) _ActiveStartPY = v;
            if (GetRVal(29476, &v)) _ActiveStartPZ = v;
            if (GetRVal(29732, &v)) _ActiveEndPX = v;
            if (GetRVal(29988, &v)) _ActiveEndPY = v;
            if (GetRVal(30244, &v)) _ActiveEndPZ = v;
        }
    }
}
