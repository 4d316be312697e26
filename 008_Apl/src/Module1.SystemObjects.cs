/*
 * Low-level helpers over the raw memory of the application's native objects: accessors for the
 * global singletons, initializers and destructors that write fixed field offsets, and a family of
 * growable 1-based arrays. The arrays share one layout: element count at offset 4, capacity at 8,
 * grow step at 12 and a 32-bit data pointer at 16. The CopyRange methods check the source range,
 * grow the destination through a type-specific capacity routine and then move bytes with memmove.
 * The Wkp thunks step from an embedded part back to its owner, stamp an operation code into the
 * call record, and run database read, write, update and exchange steps. Those steps keep a
 * three-int record in step with an int array.
 */
using System.Windows.Forms;
using System.Data.OracleClient;
using CyveRio;
using DBs;
using IppDME;
using ValteTec;

unsafe partial class Module1
{
    /// <summary>
    /// Error class ids passed to LogFatalError: the first when a source range runs past the source
    /// count, the second when the destination still lacks capacity after growing, the third for the
    /// range check in AogCopyRange.
    /// </summary>
    const DrareNoClassId ArrayRangeClassId = (DrareNoClassId)57483;
    const DrareNoClassId ArrayGrowClassId = (DrareNoClassId)57355;
    const DrareNoClassId ArrayPartRangeClassId = (DrareNoClassId)57486;
    /// <summary>
    /// Part selector passed to bgox by BaseSysUpdateFileName.
    /// </summary>
    const KFileName.FileNamePart BaseSysFileNamePart = (KFileName.FileNamePart)8;

    /// <summary>
    /// Hands the string at offset 88 and the file-name object at offset 4 to bgox with
    /// BaseSysFileNamePart, then calls bhqh on the whole object, so bhqh runs after the name is
    /// updated.
    /// </summary>
    static internal void BaseSysUpdateFileName(KBaseSys* a)
    {
        KString* name = ((byte*)a + 56) != null ? (KString*)((byte*)a + 88) : null;
        bgox((KFileName*)((byte*)a + 4), name, BaseSysFileNamePart);
        bhqh(a);
    }
    /// <summary>
    /// Boolean views of single bytes in the system object; any nonzero byte reads as true.
    /// </summary>
    static internal bool SysFlagAt112(KSys* a) { return *((byte*)a + 112) != 0; }
    static internal bool SysFlagAt113(KSys* a) { return *((byte*)a + 113) != 0; }
    static internal bool SysFlagAt109(KSys* a) { return *((byte*)a + 109) != 0; }
    /// <summary>
    /// Clears the byte read by SysFlagAt112 and sets the one read by SysFlagAt113, so those then
    /// report false and true.
    /// </summary>
    static internal void SysSwitchFlags(KSys* a) { *((byte*)a + 112) = 0; *((byte*)a + 113) = 1; }
    static internal KSioDevTbl* ToSioDevTbl(KQDevTbl* a) { return (KSioDevTbl*)a; }
    static internal int SocketCleanup() { return WSACleanup(); }
    /// <summary>
    /// Same sub-object that TraChain returns for the global engine, at offset 36.
    /// </summary>
    static internal IppDME.KTraChain* DmeTraChain(KQDMEXeEng* a) { return (IppDME.KTraChain*)((byte*)a + 36); }
    static internal KQIpCycleTimes* InitCycleTimes(KQIpCycleTimes* a) { bhpt(a); return a; }
    static internal void DisposeCycleTimes(KQIpCycleTimes* a) { }
    /// <summary>
    /// Starts with the cycle-times initializer because the time-stats object begins with that
    /// layout, then prepares two timestamps, clears ten slots and finishes with bhpo.
    /// </summary>
    static internal KQTimeStats* InitTimeStats(KQTimeStats* a)
    {
        bhpt((KQIpCycleTimes*)a);
        byte* p = (byte*)a;
        // The first int of each timestamp is zeroed before bgvu runs on it.
        KTimeStamp* start = (KTimeStamp*)(p + 120);
        *(int*)start = 0;
        bgvu(start);
        KTimeStamp* stop = (KTimeStamp*)(p + 160);
        *(int*)stop = 0;
        bgvu(stop);
        // Slots are 24 bytes apart from offset 352, so slot 9 starts at 568; only the 8 bytes at
        // +8 and the int at +16 of each slot are cleared.
        for (int k = 0; k < 10; k++)
        {
            byte* slot = p + 352 + 24 * k;
            *(long*)(slot + 8) = 0L;
            *(int*)(slot + 16) = 0;
        }
        bhpo(a);
        return a;
    }
    static internal void DisposeTimeStats(KQTimeStats* a) { }
    static internal void DisposeQdsDataBaseTable(KQdsDataBaseTable* a) { azhr((DBs.KQDataBaseTable*)a); }
    static internal void AssignUhnFromUhd() { uhn = uhd; }
    /// <summary>
    /// Multiplying by 0.01666… divides by 60: a uvn of 120 gives 2. SetUiqFromUvn does the same for
    /// uiq.
    /// </summary>
    static internal void SetUfqFromUvn() { ufq = uvn * 0.016666666666666666; }
    static internal void SetUiqFromUvn() { uiq = uvn * 0.016666666666666666; }
    static internal KQStackItm* StackItmSelf(KQStackItm* a) { return a; }
    /// <summary>
    /// Forwards to azye on the array embedded at offset 4.
    /// </summary>
    static internal void I2VecSet(KI2Vec* a, uint i, uint j) { azye((bka*)((byte*)a + 4), i, j); }
    static internal void DisposeIpArgList(KQIpArgList* a) { }
    /// <summary>
    /// The argument list is embedded at offset 8 and the branch value sits at offset 4; QIpArgList
    /// and GetBranchValue read the same places from the global interpreter.
    /// </summary>
    static internal KQIpArgList* IpArgList(KQIp* a) { return (KQIpArgList*)((byte*)a + 8); }
    static internal uint IpBranch(KQIp* a) { return *(uint*)((byte*)a + 4); }
    /// <summary>
    /// Each Rab helper copies exactly three ints; RabSet and RabGet behave the same as
    /// RabSetFromArray and RabCopyToArray.
    /// </summary>
    static internal void RabSetFromArray(Cq_rab* a, int* p) { int* r = (int*)a; r[0] = p[0]; r[1] = p[1]; r[2] = p[2]; }
    static internal void RabCopyToArray(Cq_rab* a, int* p) { int* r = (int*)a; p[0] = r[0]; p[1] = r[1]; p[2] = r[2]; }
    static internal void RabSet(Cq_rab* a, int* @set) { int* r = (int*)a; r[0] = @set[0]; r[1] = @set[1]; r[2] = @set[2]; }
    static internal void RabGet(Cq_rab* a, int* @set) { int* r = (int*)a; @set[0] = r[0]; @set[1] = r[1]; @set[2] = r[2]; }
    /// <summary>
    /// The data type is read from an int stored 12 bytes before the object pointer, so the pointer
    /// must lie inside a larger block that has that header.
    /// </summary>
    static internal TypeId.QDaTy NamedObjDataType(Cq_NamedObj* a) { return (TypeId.QDaTy)(*(int*)((byte*)a - 12)); }
    static internal void DisposeGpt(KQGpt* a) { azly((KI2Vec*)a); }
    static internal KQSecurity* SecuritySelf(KQSecurity* a) { return a; }
    /// <summary>
    /// Grows only when the value at offset 4 divided by 44 is below n. The size asked for is (value
    /// at offset 20 + n) * 44 + 1: a value of 3 with n = 2 gives 221. arlg is called only if that
    /// exceeds the value at offset 8.
    /// </summary>
    static internal void PpsBufReserve(KQPPSBuf* a, uint n)
    {
        byte* p = (byte*)a;
        if (*(uint*)(p + 4) / 44u < n)
        {
            uint size = (*(uint*)(p + 20) + n) * 44u + 1u;
            if (size > *(uint*)(p + 8))
                arlg((aw*)a, size);
        }
    }
    /// <summary>
    /// Writes fixed start values into the server object and also resets the shared global aqky, so
    /// every call clears that global too.
    /// </summary>
    static internal KPriPloSrv* InitPriPloSrv(KPriPloSrv* a)
    {
        byte* p = (byte*)a;
        *(int*)p = 0;
        *(int*)(p + 4) = 1;
        *(int*)(p + 8) = -1;
        *(int*)(p + 16) = 0;
        p[21] = 0;
        p[20] = 1;
        p[12] = 1;
        p[13] = 1;
        aqky = 0;
        return a;
    }
    static internal KQNGraph* InitNGraph(KQNGraph* a) { return a; }
    static internal void DisposeNGraph(KQNGraph* a) { }
    /// <summary>
    /// Writes the same field values and does the same aqky reset as InitPriPloSrv, on a different
    /// type.
    /// </summary>
    static internal KQPriSrv* InitPriSrv(KQPriSrv* a)
    {
        byte* p = (byte*)a;
        *(int*)p = 0;
        *(int*)(p + 4) = 1;
        *(int*)(p + 8) = -1;
        *(int*)(p + 16) = 0;
        p[21] = 0;
        p[20] = 1;
        p[12] = 1;
        p[13] = 1;
        aqky = 0;
        return a;
    }
    /// <summary>
    /// Assigns through StringAssign into the string at offset 4 rather than replacing it.
    /// </summary>
    static internal void EnvSetString(KEnv* a, KString* s) { StringAssign((KString*)((byte*)a + 4), s); }
    static internal void EnvSetWindow(KEnv* a, HWND__* h) { *(HWND__**)((byte*)a + 140) = h; }
    static internal bool EnvFlagAt162(KEnv* a) { return *((byte*)a + 162) != 0; }
    /// <summary>
    /// InitKynstv and InitCprccm only run axqn on the string embedded at the given offset and
    /// return the same pointer.
    /// </summary>
    static internal qds_kynstv_t* InitKynstv(qds_kynstv_t* a) { axqn((Cqstrg*)((byte*)a + 28)); return a; }
    static internal qds_cprccm_t* InitCprccm(qds_cprccm_t* a) { axqn((Cqstrg*)a); return a; }
    /// <summary>
    /// Each thunk gets a pointer to a part 60 bytes into its Cq_wkp and steps back to the owner. It
    /// then writes a fixed code into the int at offset 12 of ioc and forwards to the matching
    /// operation.
    /// </summary>
    static internal int WkpThunkCall13(Cq_wkp* a, KQIpArgsEco* eco, Cq_ioc* ioc) { *(int*)((byte*)ioc + 12) = 13; return bhpz((Cq_wkp*)((byte*)a - 60), eco, ioc); }
    static internal int WkpThunkRead(Cq_wkp* a, KQIpArgsEco* eco, Cq_ioc* ioc) { *(int*)((byte*)ioc + 12) = 1; return WkpOpRead((Cq_wkp*)((byte*)a - 60), eco, ioc); }
    static internal int WkpThunkWrite(Cq_wkp* a, KQIpArgsEco* eco, Cq_ioc* ioc) { *(int*)((byte*)ioc + 12) = 3; return WkpOpWrite((Cq_wkp*)((byte*)a - 60), eco, ioc); }
    static internal int WkpThunkUpdate(Cq_wkp* a, KQIpArgsEco* eco, Cq_ioc* ioc) { *(int*)((byte*)ioc + 12) = 5; return WkpOpUpdate((Cq_wkp*)((byte*)a - 60), eco, ioc); }
    static internal int WkpThunkExchange(Cq_wkp* a, KQIpArgsEco* eco, Cq_ioc* ioc) { *(int*)((byte*)ioc + 12) = 2; return WkpOpExchange((Cq_wkp*)((byte*)a - 60), eco, ioc); }
    /// <summary>
    /// Reads through the database object at offset 60. Only when the int at offset 40 of eco is
    /// zero afterward are the three ints at offset 136 copied into the record at 112. Returns 0
    /// whatever bhhq did.
    /// </summary>
    static internal int WkpOpRead(Cq_wkp* a, KQIpArgsEco* eco, Cq_ioc* ioc)
    {
        bhhq((Cq_dbobj*)((byte*)a + 60), eco, ioc);
        if (*(int*)((byte*)eco + 40) == 0)
            RabSetFromArray((Cq_rab*)((byte*)a + 112), (int*)((byte*)a + 136));
        return 0;
    }
    /// <summary>
    /// The record's three ints are copied to the array at offset 136 before bhhr runs, so it sees
    /// current values; its result is passed back.
    /// </summary>
    static internal int WkpOpWrite(Cq_wkp* a, KQIpArgsEco* eco, Cq_ioc* ioc)
    {
        RabCopyToArray((Cq_rab*)((byte*)a + 112), (int*)((byte*)a + 136));
        return bhhr((Cq_dbobj*)((byte*)a + 60), eco, ioc);
    }
    /// <summary>
    /// Same preparation as WkpOpWrite, then bhhs.
    /// </summary>
    static internal int WkpOpUpdate(Cq_wkp* a, KQIpArgsEco* eco, Cq_ioc* ioc)
    {
        RabCopyToArray((Cq_rab*)((byte*)a + 112), (int*)((byte*)a + 136));
        return bhhs((Cq_dbobj*)((byte*)a + 60), eco, ioc);
    }
    /// <summary>
    /// Combines both directions: the record goes to the array before bhht, and comes back from the
    /// array only if eco's int at offset 40 is zero. Returns 0 whatever bhht returns.
    /// </summary>
    static internal int WkpOpExchange(Cq_wkp* a, KQIpArgsEco* eco, Cq_ioc* ioc)
    {
        Cq_rab* rab = (Cq_rab*)((byte*)a + 112);
        int* values = (int*)((byte*)a + 136);
        RabCopyToArray(rab, values);
        bhht((Cq_dbobj*)((byte*)a + 60), eco, ioc);
        if (*(int*)((byte*)eco + 40) == 0)
            RabSetFromArray(rab, values);
        return 0;
    }
    /// <summary>
    /// Runs axqn on the string at offset 8 and returns the same pointer.
    /// </summary>
    static internal qds_diofs_t* InitDiofs(qds_diofs_t* a) { axqn((Cqstrg*)((byte*)a + 8)); return a; }
    /// <summary>
    /// Accessors for the process-wide objects; each Base variant returns the same pointer cast to
    /// the base type, so both views share one object.
    /// </summary>
    static internal KQSioChannels* SioChannels() { return _SioChannels; }
    static internal KQDevTbl* DevTbl() { return _QDeviceTable; }
    static internal KSioDevTbl* BaseDevTbl() { return (KSioDevTbl*)_QDeviceTable; }
    static internal KQDataTypeDef* DataTypeDef() { return _DataTypeDef; }
    static internal KSys* Sys() { return _System; }
    static internal KBaseSys* BaseSys() { return (KBaseSys*)_System; }
    static internal KEnv* Env() { return _Environment; }
    static internal KBaseEnv* BaseEnv() { return (KBaseEnv*)_Environment; }
    static internal KCmm* Cmm() { return _Machine; }
    static internal KBaseCmm* BaseCmm() { return (KBaseCmm*)_Machine; }
    static internal KQPloSrv* PlS() { return _PriPloSrv; }
    static internal KQPriSrv* PrS() { return _PriSrv; }
    static internal KQNGraph* NGF() { return _NGraph; }
    static internal KQStack* Stk() { return _Stack; }
    static internal KQTimeStats* TimeStats() { return _TimeStats; }
    static internal KQGpt* QGpt() { return _QGpt; }
    static internal KVarTable* VarTable() { return (KVarTable*)_VarTable; }
    static internal KAllUnits* GblUnits() { return _GlobalUnits; }
    static internal IppDME.KDMEQualAtf* QualAtf() { return _QualAtf; }
    static internal KQDMEXeEng* DME() { return _DME; }
    static internal IppDME.KBaseDMEXeEng* BaseDME() { return (IppDME.KBaseDMEXeEng*)_DME; }
    static internal IppDME.KTraChain* TraChain() { return (IppDME.KTraChain*)((byte*)_DME + 36); }
    static internal KQSecurity* QSecurity() { return _Security; }
    static internal KGlobalEventFlagAry* GlobalEventFlags() { return _GlobalEventFlags; }
    /// <summary>
    /// Both return the same global uxr, one cast to the DBs base table type.
    /// </summary>
    static internal DBs.KQDataBaseTable* DataBaseTable() { return (DBs.KQDataBaseTable*)uxr; }
    static internal KQdsDataBaseTable* QdsDBsTbl() { return uxr; }
    static internal KQIp* QIp() { return _Interpreter; }
    static internal KQIpPhaseQueues* QIpPhaseQueues() { return _IpPhaseQueues; }
    static internal KQHistory* QHistory() { return _History; }
    static internal KQRelations* QRelations() { return _Relations; }
    static internal KQIpArgList* QIpArgList() { return (KQIpArgList*)((byte*)_Interpreter + 8); }
    static internal uint GetBranchValue() { return *(uint*)((byte*)_Interpreter + 4); }
    static internal IppDME.KDMEKMG* KMG() { return _KMG; }

    /// <summary>
    /// Runs startup steps in this order: Winsock cleanup, bhps, math utilities, static system
    /// setup, then random seeding.
    /// </summary>
    static internal void InitAppl()
    {
        WSACleanup();
        bhps();
        InitMathUtil();
        InitKSysStatic();
        RandSeed();
    }
    /// <summary>
    /// Does nothing with the file name.
    /// </summary>
    static internal void HandleDebug(KString* fnam)
    {
    }

    /// <summary>
    /// Bit 0 of b decides whether the memory is freed; the pointer is returned either way.
    /// DeleteKmg and DeletePloSrv run their cleanup call before that check, so cleanup happens even
    /// when the memory is kept.
    /// </summary>
    static internal void* DeleteKmg(IppDME.KDMEKMG* a, uint b) { azwu(a); if ((b & 1u) != 0u) @delete(a); return a; }
    static internal void* DeleteTimeStats(KQTimeStats* a, uint b) { if ((b & 1u) != 0u) @delete(a); return a; }
    static internal void* DeleteNGraph(KQNGraph* a, uint b) { if ((b & 1u) != 0u) @delete(a); return a; }
    static internal void* DeletePloSrv(KQPloSrv* a, uint b) { azww(a); if ((b & 1u) != 0u) @delete(a); return a; }

    /// <summary>
    /// Most containers keep their count at offset 4, while aod, aof and cb keep it at offset 12.
    /// </summary>
    static internal uint BoCount(bo* a) { return *(uint*)((byte*)a + 4); }
    static internal uint AodCount(aod* a) { return *(uint*)((byte*)a + 12); }
    static internal uint CaCount(ca* a) { return *(uint*)((byte*)a + 4); }
    static internal uint BjyCount(bjy* a) { return *(uint*)((byte*)a + 4); }
    /// <summary>
    /// The EnsureCapacity and Grow helpers only enlarge, through the type's own resize routine, and
    /// return the capacity afterward; a len at or below capacity changes nothing.
    /// </summary>
    static internal uint BjyEnsureCapacity(bjy* a, uint len) { if (len > *(uint*)((byte*)a + 8)) baap(a, len); return *(uint*)((byte*)a + 8); }
    static internal uint BkaCount(bka* a) { return *(uint*)((byte*)a + 4); }
    /// <summary>
    /// A grow step of 0 is stored as 1.
    /// </summary>
    static internal void BkaSetGrowBy(bka* a, uint x) { *(int*)((byte*)a + 12) = (int)(x < 1u ? 1u : x); }
    /// <summary>
    /// The data pointer is stored as a 32-bit int at offset 16.
    /// </summary>
    static internal short* BkaData(bka* a) { return (short*)*(int*)((byte*)a + 16); }
    static internal void OeSetGrowBy(oe* a, uint x) { *(int*)((byte*)a + 12) = (int)(x < 1u ? 1u : x); }
    static internal uint AofCount(aof* a) { return *(uint*)((byte*)a + 12); }
    static internal uint CaEnsureCapacity(ca* a, uint len) { if (len > *(uint*)((byte*)a + 8)) baai(a, len); return *(uint*)((byte*)a + 8); }
    static internal uint CbCount(cb* a) { return *(uint*)((byte*)a + 12); }
    static internal uint BxCount(bx* a) { return *(uint*)((byte*)a + 4); }
    static internal uint BjyGrow(bjy* a, uint len) { if (len > *(uint*)((byte*)a + 8)) baap(a, len); return *(uint*)((byte*)a + 8); }
    /// <summary>
    /// Indexing is 1-based: element i sits at data + (i - 1) * 2, so i = 1 gives the first short.
    /// There is no bounds check.
    /// </summary>
    static internal short* BkaAt(bka* a, uint i) { return (short*)(*(int*)((byte*)a + 16) + (int)(i * 2u) - 2); }
    static internal short* BkaAtConst(bka* a, uint i) { return (short*)(*(int*)((byte*)a + 16) + (int)(i * 2u) - 2); }
    /// <summary>
    /// Sets the count to len after growing if needed, so a smaller len shortens the count without
    /// freeing storage.
    /// </summary>
    static internal uint BkaResize(bka* a, uint len) { if (len > *(uint*)((byte*)a + 8)) baar(a, len); *(uint*)((byte*)a + 4) = len; return *(uint*)((byte*)a + 8); }
    /// <summary>
    /// Same 1-based scheme with 4-byte pointer slots: i = 3 gives data + 8.
    /// </summary>
    static internal DBs.DBsU** AohAt(aoh* a, uint i) { return (DBs.DBsU**)(*(int*)((byte*)a + 16) + (int)(i * 4u) - 4); }
    static internal DBs.DBsU** AohAtConst(aoh* a, uint i) { return (DBs.DBsU**)(*(int*)((byte*)a + 16) + (int)(i * 4u) - 4); }
    static internal uint CaGrow(ca* a, uint len) { if (len > *(uint*)((byte*)a + 8)) baai(a, len); return *(uint*)((byte*)a + 8); }
    static internal int** BxAt(bx* a, uint i) { return (int**)(*(int*)((byte*)a + 16) + (int)(i * 4u) - 4); }
    static internal int** BxAtConst(bx* a, uint i) { return (int**)(*(int*)((byte*)a + 16) + (int)(i * 4u) - 4); }
    static internal uint BxEnsureCapacity(bx* a, uint len) { if (len > *(uint*)((byte*)a + 8)) BxSetCapacity(a, len); return *(uint*)((byte*)a + 8); }
    static internal uint CcEnsureCapacity(cc* a, uint len) { if (len > *(uint*)((byte*)a + 8)) baan(a, len); return *(uint*)((byte*)a + 8); }
    static internal uint BkaEnsureCapacity(bka* a, uint len) { if (len > *(uint*)((byte*)a + 8)) baar(a, len); return *(uint*)((byte*)a + 8); }
    static internal uint BxGrow(bx* a, uint len) { if (len > *(uint*)((byte*)a + 8)) BxSetCapacity(a, len); return *(uint*)((byte*)a + 8); }
    static internal uint CcGrow(cc* a, uint len) { if (len > *(uint*)((byte*)a + 8)) baan(a, len); return *(uint*)((byte*)a + 8); }

    /// <summary>
    /// Copies count elements from 1-based index bfrom in b to index ato in a. A len of 0 means
    /// through the end of b: with 10 elements and bfrom 4, count is 7. The destination count
    /// becomes ato + count - 1, even below its old count, and that value is returned. With count 0
    /// the old destination count is returned unchanged.
    /// </summary>
    static internal uint BoCopyRange(bo* a, bo* b, uint len, uint bfrom, uint ato)
    {
        byte* dst = (byte*)a;
        byte* src = (byte*)b;
        uint srcCount = *(uint*)(src + 4);
        uint count = len == 0u ? srcCount - bfrom + 1u : len;
        // For example, bfrom 4 with count 8 in a 10-element source gives 11 > 10 and logs
        // ArrayRangeClassId.
        if (bfrom + count - 1u > srcCount)
            LogFatalError(ArrayRangeClassId, 2, 0);
        uint last = *(uint*)(dst + 4);
        if (count > 0u)
        {
            last = ato + count - 1u;
            // Grows only when needed, then checks again and logs ArrayGrowClassId if capacity is
            // still short.
            if (last > *(uint*)(dst + 8))
                baab(a, last);
            if (last > *(uint*)(dst + 8))
                LogFatalError(ArrayGrowClassId, 2, 0);
            *(uint*)(dst + 4) = last;
            // Elements are 12 bytes, so index ato starts (ato - 1) * 12 bytes into the data.
            // memmove allows overlapping ranges, so a and b may be the same array.
            memmove((void*)(*(int*)(dst + 16) + (int)(ato * 12u) - 12), (void*)(*(int*)(src + 16) + (int)(bfrom * 12u) - 12), count * 12u);
        }
        return last;
    }
    /// <summary>
    /// Same algorithm as BoCopyRange with 4-byte elements and BqSetCapacity as the grow step.
    /// </summary>
    static internal uint BqCopyRange(bq* a, bq* b, uint len, uint bfrom, uint ato)
    {
        byte* dst = (byte*)a;
        byte* src = (byte*)b;
        uint srcCount = *(uint*)(src + 4);
        uint count = len == 0u ? srcCount - bfrom + 1u : len;
        if (bfrom + count - 1u > srcCount)
            LogFatalError(ArrayRangeClassId, 2, 0);
        uint last = *(uint*)(dst + 4);
        if (count > 0u)
        {
            last = ato + count - 1u;
            if (last > *(uint*)(dst + 8))
                BqSetCapacity(a, last);
            if (last > *(uint*)(dst + 8))
                LogFatalError(ArrayGrowClassId, 2, 0);
            *(uint*)(dst + 4) = last;
            memmove((void*)(*(int*)(dst + 16) + (int)(ato * 4u) - 4), (void*)(*(int*)(src + 16) + (int)(bfrom * 4u) - 4), count << 2);
        }
        return last;
    }
    /// <summary>
    /// Reallocates storage for len elements. Below the current capacity it shrinks to exactly len
    /// and keeps the first min(len, count) values; len 0 frees storage and leaves a null pointer.
    /// Otherwise it rounds len up to a multiple of the grow step, at least one step: len 10 with
    /// step 4 gives 12. The count field is not changed.
    /// </summary>
    static internal void BqSetCapacity(bq* a, uint len)
    {
        byte* p = (byte*)a;
        int* oldData = (int*)*(int*)(p + 16);
        int* newData = null;
        uint capacity = 0u;
        uint copyCount = 0u;
        if (len < *(uint*)(p + 8))
        {
            if (len > 0u)
            {
                capacity = len;
                uint count = *(uint*)(p + 4);
                copyCount = len < count ? len : count;
            }
        }
        else
        {
            uint growBy = *(uint*)(p + 12);
            uint rounded = len % growBy == 0u ? len : (len / growBy + 1u) * growBy;
            capacity = growBy > rounded ? growBy : rounded;
            copyCount = *(uint*)(p + 4);
        }
        if (capacity > 0u)
        {
            // Above 1073741823, capacity * 4 would overflow, so uint.MaxValue bytes are requested
            // instead of a wrapped size.
            newData = (int*)@new(capacity <= 1073741823u ? capacity << 2 : uint.MaxValue);
            for (uint k = 0u; k < copyCount; k++)
                newData[k] = oldData[k];
        }
        // Old storage is freed after copying, and also when the new capacity is 0.
        @delete(oldData);
        *(int*)(p + 16) = (int)newData;
        *(uint*)(p + 8) = capacity;
    }
    /// <summary>
    /// Same copy as BqCopyRange, growing through baaz.
    /// </summary>
    static internal uint AoeCopyRange(aoe* a, aoe* b, uint len, uint bfrom, uint ato)
    {
        byte* dst = (byte*)a;
        byte* src = (byte*)b;
        uint srcCount = *(uint*)(src + 4);
        uint count = len == 0u ? srcCount - bfrom + 1u : len;
        if (bfrom + count - 1u > srcCount)
            LogFatalError(ArrayRangeClassId, 2, 0);
        uint last = *(uint*)(dst + 4);
        if (count > 0u)
        {
            last = ato + count - 1u;
            if (last > *(uint*)(dst + 8))
                baaz(a, last);
            if (last > *(uint*)(dst + 8))
                LogFatalError(ArrayGrowClassId, 2, 0);
            *(uint*)(dst + 4) = last;
            memmove((void*)(*(int*)(dst + 16) + (int)(ato * 4u) - 4), (void*)(*(int*)(src + 16) + (int)(bfrom * 4u) - 4), count << 2);
        }
        return last;
    }
    /// <summary>
    /// Same copy over 4-byte pointer slots, growing through baba; AogCopyRange reuses it on the
    /// array inside aog.
    /// </summary>
    static internal uint AohCopyRange(aoh* a, aoh* b, uint len, uint bfrom, uint ato)
    {
        byte* dst = (byte*)a;
        byte* src = (byte*)b;
        uint srcCount = *(uint*)(src + 4);
        uint count = len == 0u ? srcCount - bfrom + 1u : len;
        if (bfrom + count - 1u > srcCount)
            LogFatalError(ArrayRangeClassId, 2, 0);
        uint last = *(uint*)(dst + 4);
        if (count > 0u)
        {
            last = ato + count - 1u;
            if (last > *(uint*)(dst + 8))
                baba(a, last);
            if (last > *(uint*)(dst + 8))
                LogFatalError(ArrayGrowClassId, 2, 0);
            *(uint*)(dst + 4) = last;
            memmove((void*)(*(int*)(dst + 16) + (int)(ato * 4u) - 4), (void*)(*(int*)(src + 16) + (int)(bfrom * 4u) - 4), count << 2);
        }
        return last;
    }
    /// <summary>
    /// Works on the aoh embedded at offset 8 of each aog, so offset 12 of aog is that array's
    /// count. A range fault logs ArrayPartRangeClassId with code 6 instead of the general range id.
    /// </summary>
    static internal uint AogCopyRange(aog* a, aog* b, uint len, uint bfrom, uint ato)
    {
        uint srcCount = *(uint*)((byte*)b + 12);
        uint count = len == 0u ? srcCount - bfrom + 1u : len;
        if (bfrom + count - 1u > srcCount)
            LogFatalError(ArrayPartRangeClassId, 6, 0);
        uint last = *(uint*)((byte*)a + 12);
        if (count > 0u)
        {
            last = ato + count - 1u;
            aoh* dst = (aoh*)((byte*)a + 8);
            aoh* src = (aoh*)((byte*)b + 8);
            if (last > *(uint*)((byte*)dst + 8))
                baba(dst, last);
            if (last > *(uint*)((byte*)dst + 8))
                LogFatalError(ArrayGrowClassId, 2, 0);
            *(uint*)((byte*)dst + 4) = last;
            memmove((void*)(*(int*)((byte*)dst + 16) + (int)ato * 4 - 4), (void*)(*(int*)((byte*)src + 16) + (int)(bfrom * 4u) - 4), count << 2);
        }
        return last;
    }
    /// <summary>
    /// 12-byte elements like BoCopyRange, growing through baai.
    /// </summary>
    static internal uint CaCopyRange(ca* a, ca* b, uint len, uint bfrom, uint ato)
    {
        byte* dst = (byte*)a;
        byte* src = (byte*)b;
        uint srcCount = *(uint*)(src + 4);
        uint count = len == 0u ? srcCount - bfrom + 1u : len;
        if (bfrom + count - 1u > srcCount)
            LogFatalError(ArrayRangeClassId, 2, 0);
        uint last = *(uint*)(dst + 4);
        if (count > 0u)
        {
            last = ato + count - 1u;
            if (last > *(uint*)(dst + 8))
                baai(a, last);
            if (last > *(uint*)(dst + 8))
                LogFatalError(ArrayGrowClassId, 2, 0);
            *(uint*)(dst + 4) = last;
            memmove((void*)(*(int*)(dst + 16) + (int)(ato * 12u) - 12), (void*)(*(int*)(src + 16) + (int)(bfrom * 12u) - 12), count * 12u);
        }
        return last;
    }
    /// <summary>
    /// 4-byte elements, growing through BxSetCapacity.
    /// </summary>
    static internal uint BxCopyRange(bx* a, bx* b, uint len, uint bfrom, uint ato)
    {
        byte* dst = (byte*)a;
        byte* src = (byte*)b;
        uint srcCount = *(uint*)(src + 4);
        uint count = len == 0u ? srcCount - bfrom + 1u : len;
        if (bfrom + count - 1u > srcCount)
            LogFatalError(ArrayRangeClassId, 2, 0);
        uint last = *(uint*)(dst + 4);
        if (count > 0u)
        {
            last = ato + count - 1u;
            if (last > *(uint*)(dst + 8))
                BxSetCapacity(a, last);
            if (last > *(uint*)(dst + 8))
                LogFatalError(ArrayGrowClassId, 2, 0);
            *(uint*)(dst + 4) = last;
            memmove((void*)(*(int*)(dst + 16) + (int)(ato * 4u) - 4), (void*)(*(int*)(src + 16) + (int)(bfrom * 4u) - 4), count << 2);
        }
        return last;
    }
    /// <summary>
    /// Same algorithm as BqSetCapacity, for bx arrays.
    /// </summary>
    static internal void BxSetCapacity(bx* a, uint len)
    {
        byte* p = (byte*)a;
        int* oldData = (int*)*(int*)(p + 16);
        int* newData = null;
        uint capacity = 0u;
        uint copyCount = 0u;
        if (len < *(uint*)(p + 8))
        {
            if (len > 0u)
            {
                capacity = len;
                uint count = *(uint*)(p + 4);
                copyCount = len < count ? len : count;
            }
        }
        else
        {
            uint growBy = *(uint*)(p + 12);
            uint rounded = len % growBy == 0u ? len : (len / growBy + 1u) * growBy;
            capacity = growBy > rounded ? growBy : rounded;
            copyCount = *(uint*)(p + 4);
        }
        if (capacity > 0u)
        {
            newData = (int*)@new(capacity <= 1073741823u ? capacity << 2 : uint.MaxValue);
            for (uint k = 0u; k < copyCount; k++)
                newData[k] = oldData[k];
        }
        @delete(oldData);
        *(int*)(p + 16) = (int)newData;
        *(uint*)(p + 8) = capacity;
    }
}
