/*
 * Gives pointer-level access to fields of several database record types, each at a fixed byte
 * offset from the pointer passed in. Many offsets are negative, so the field lies before that
 * address. Each record type repeats one set of helpers: a flag byte, a 32-bit value read back as
 * an address, a KUIVec and a KString at fixed offsets, a type-id constant, and arithmetic on
 * descriptor positions. The KQDBEle getters follow an address stored in the element and copy three
 * consecutive doubles into bytes 8, 16 and 24 of a vector; the direction variants then pass the
 * vector to NormalizeD3. Further routines fill static fields from square roots or float casts,
 * step a KTag counter, copy a zero-terminated byte string, and close a KFile handle or record its
 * last Win32 error.
 */
using System; using DBs;

internal partial class Module1 {

internal static unsafe KUIVec *
ashs(DBs.KQDBSND* a) {
    // The KUIVec sits 84 bytes before a, and nothing is checked, so a must point inside a larger
    // object.
    return ((KUIVec*)((byte*)(((void*)a)) - 84));
}

internal static unsafe byte *
asht(DBs.KQDBSND* a) {
    // The 32-bit value 88 bytes before a is turned into an address and returned without being
    // dereferenced; a stored zero yields null.
    return ((byte*)(*(int*)((byte*)(((void*)a)) - 88)));
}

internal static unsafe KString *
ashu(DBs.KQDBSND* a) {
    return ((KString*)((byte*)(((void*)a)) - 104));
}

internal static unsafe KString *
ashv(DBs.KQDBSND* a) {
    // Same address as ashu, so writes through either reach the same KString.
    return ((KString*)((byte*)(((void*)a)) - 104));
}

internal static unsafe void *
ashx(DBs.KQRAB* a, uint b) {
    // Bit 0 of b decides whether a is deleted; a is returned in both cases, so after a delete the
    // returned pointer must not be used.
    if ((b & 1) != 0) {
        delete(((void*)a));
    }
    return ((void*)a);
}

internal static unsafe void
asie(DBs.KQDBWkP* a, DBs.DBsU u) {
    // bgra receives the record type as the constant kuiQVWkP instead of reading it from a.
    bgra(((DBs.KQDBObj*)a), u, DBs.TypeId.QDaTy.kuiQVWkP);
}

internal static unsafe DBs.KQRAB *
asif(DBs.KQDBWkP* a) {
    // The KQRAB is embedded at a+0xa8 (168 bytes in); atfa for KQDBHrc instead reads an address
    // stored at that offset.
    return ((DBs.KQRAB*)((byte*)(((void*)a)) + 0xa8));
}

internal static unsafe DBs.KQRAB *
asig(DBs.KQDBWkP* a) {
    return ((DBs.KQRAB*)((byte*)(((void*)a)) + 0xa8));
}

internal static unsafe DBs.KQHdr *
asii(DBs.KQDBWkP* a) {
    // A null a yields null rather than the offset 0xa4; otherwise the header lies 4 bytes before
    // the KQRAB that asif returns.
    if (a != null) {
        return ((DBs.KQHdr*)((byte*)(((void*)a)) + 0xa4));
    };
    return default;
}

internal static unsafe int
asij(DBs.KQDBWkP* a) {
    return 0;
}

internal static unsafe bool
asik(DBs.KQDBWkP* a, int dsc, KString* s) {
    // Returns false and writes nothing to s, so callers must not read s after this call.
    return false;
}

internal static unsafe bool
asil(DBs.KQDBWkP* a, int dsc, KString* s) {
    return false;
}

internal static unsafe bool
asim(DBs.KQDBWkP* a, int dsc, double* v) {
    // Leaves v unwritten and reports false for any dsc.
    return false;
}

internal static unsafe bool
asis(DBs.KQDBWkP* a) {
    // Any nonzero byte 180 bytes before a counts as true.
    return (*(byte*)((byte*)(((void*)a)) - 180) != 0);
}

internal static unsafe uint
asit(DBs.KQDBWkP* a, uint dscpos) {
    return 0;
}

internal static unsafe uint
asiu(DBs.KQDBWkP* a, uint dscpos) {
    return 0;
}

internal static unsafe uint
asiv(DBs.KQDBWkP* a, uint dscpos) {
    // Gives the first position of a 64-wide block counted from 1: dscpos 1 gives 1 and dscpos 3
    // gives 129. In unsigned arithmetic dscpos 0 wraps: (0-1)*64+1 is 4294967233.
    return (dscpos - 1) * 64 + 1;
}

internal static unsafe uint
asiw(DBs.KQDBWkP* a, uint dscpos) {
    // Gives the last position of the same block: dscpos 3 gives 192, so asiv and asiw bound
    // 129..192, 64 positions inclusive.
    return dscpos * 64;
}

internal static unsafe bool
asiz(DBs.KQDBWkP* a) {
    return true;
}

internal static unsafe DBs.TypeId.QDaTy
asja(DBs.KQDBWkP* a) {
    return DBs.TypeId.QDaTy.kuiQVWkP;
}

/// <summary>
/// Sets the value at offset 0 to 0, the step at 4 to 1 and the modulus at 8 to mt, then returns a;
/// asjg divides by mt, so mt must be nonzero.
/// </summary>
internal static unsafe KTag *
asjd(KTag* a, uint mt) {
    *(int*)(((void*)a)) = 0;
    *(int*)((byte*)(((void*)a)) + 4) = 1;
    *(int*)((byte*)(((void*)a)) + 8) = (int)mt;
    return a;
}

internal static unsafe void
asje(KTag* a, uint i) {
    *(int*)((byte*)(((void*)a)) + 4) = (int)i;
}

/// <summary>
/// Stores i as the value with no reduction by the modulus, so a value at or above mt stays until
/// asjg next runs.
/// </summary>
internal static unsafe void
asjf(KTag* a, uint i) {
    *(int*)(((void*)a)) = (int)i;
}

internal static unsafe uint
asjg(KTag* a) {
    // Adds the step to the value as uint, takes the remainder by the modulus, then stores and
    // returns it: value 3, step 2, modulus 4 gives 1. The sum wraps at 2^32 before the remainder
    // is taken.
    return (uint)(*(int*)(((void*)a)) = (int)((((uint)(*(int*)((byte*)(((void*)a)) + 4))) + ((uint)(*(int*)(((void*)a))))) % ((uint)(*(int*)((byte*)(((void*)a)) + 8)))));
}

internal static unsafe CsyTyp
asjj(KCsyType* a) {
    return (CsyTyp)(*(int*)((byte*)(((void*)a)) + 4));
}

internal static unsafe void
asjj(KCsyType* a, CsyTyp t) {
    // Values below 1 are ignored and the stored type is kept; 1 and above are written to offset 4.
    if (((int)t) >= 1) {
        *(int*)((byte*)(((void*)a)) + 4) = (int)t;
    };
}

internal static unsafe bool
asjk(KCsyType* a) {
    // True only when the stored int is above 1, so a stored 1 reads as false.
    return (((*(int*)((byte*)(((void*)a)) + 4)) > 1) ? ((byte)1) : ((byte)0)) != 0;
}

internal static unsafe KBaseGeoEle.GeoTyp
asjr(KBaseGeoEle* a) {
    return (KBaseGeoEle.GeoTyp)(*(int*)((byte*)(((void*)a)) + 8));
}

internal static unsafe void
asju(KI3DBaseEle* a) {
}

internal static unsafe KBaseGeoEle.GeoTyp
asjx(DBs.KQBaseEle* a) {
    // The geometry type is read 48 bytes before a, not at offset 8 as in asjr.
    return (KBaseGeoEle.GeoTyp)(*(int*)((byte*)(((void*)a)) - 48));
}

internal static unsafe void
askh(KI3DPoint* a) {
}

internal static unsafe void
askl(DBs.KIDBs3DPoint* a) {
}

internal static unsafe bool
asko(KI3DDir* a, KD3* di) {
    // askn fills di through a KV3 cast, so KD3 must share the KV3 layout; whatever NormalizeD3
    // reports is returned.
    askn(a, ((KV3*)di));
    return NormalizeD3(di);
}

internal static unsafe void
askr(KI3DDir* a) {
}

internal static unsafe void
askt(DBs.KIDBs3DPtDi* a, KV3* pt, KD3* di) {
    // The point starts at a and the direction at a+8. Only the direction is normalized, and
    // NormalizeD3's result is discarded here, unlike in asko.
    aske(((KI3DPoint*)a), pt);
    askn(((KI3DDir*)((byte*)(((void*)a)) + 8)), ((KV3*)di));
    NormalizeD3(di);
}

internal static unsafe void
askw(DBs.KIDBs3DPtDi* a) {
}

internal static unsafe CsyTyp
askz(DBs.KQBaseANPt* a) {
    return (CsyTyp)(*(int*)((byte*)(((void*)a)) - 52));
}

internal static unsafe bool
asla(DBs.KQBaseANPt* a) {
    // Same test as asjk, applied to the int 52 bytes before a.
    return (((*(int*)((byte*)(((void*)a)) - 52)) > 1) ? ((byte)1) : ((byte)0)) != 0;
}

/// <summary>
/// Leaves lmn as 1, 0, 0 in the doubles at 8, 16 and 24: all three are zeroed, then the first is
/// set to 1.
/// </summary>
internal static unsafe void
asli(DBs.KQBaseANPt* a, KV3* lmn) {
    *(double*)((byte*)(((void*)lmn)) + 8) = 0;
    *(double*)((byte*)(((void*)lmn)) + 16) = 0;
    *(double*)((byte*)(((void*)lmn)) + 24) = 0;
    *(double*)((byte*)(((void*)lmn)) + 8) = 1;
}

/// <summary>
/// Sets all three components of abc to zero.
/// </summary>
internal static unsafe void
aslj(DBs.KQBaseANPt* a, KV3* abc) {
    *(double*)((byte*)(((void*)abc)) + 8) = 0;
    *(double*)((byte*)(((void*)abc)) + 16) = 0;
    *(double*)((byte*)(((void*)abc)) + 24) = 0;
}

internal static unsafe void
aslk(DBs.KQBaseANPt* a, IppDME.KDMEAlignment* aln) {
}

internal static unsafe void
asll(DBs.KQBaseANPt* a, IppDME.KDMEAlignment* aln) {
}

internal static unsafe bool
aslt(DBs.KQBaseAPt* a) {
    return false;
}

internal static unsafe double
aslw(DBs.KQBaseAPt* a) {
    // Halves what asky gives for the KQBaseANPt 16 bytes before a: 3.0 becomes 1.5.
    return asky(((DBs.KQBaseANPt*)((byte*)(((void*)a)) - 16))) * 0.5;
}

internal static unsafe DBs.NPtType
asly(DBs.KQBaseAPt* a) {
    // Always returns the value -2 cast to NPtType, whatever a holds.
    return (DBs.NPtType)(-(int)2);
}

internal static unsafe void
aslz(DBs.KQBaseAPt* a, DBs.NPtType t) {
}

internal static unsafe void
asma(DBs.KQBaseAPt* a) {
}

internal static unsafe int
asmb(DBs.KQBaseAPt* a) {
    return 0;
}

internal static unsafe bool
asmc(DBs.KQBaseAPt* a, int dsc, KString* s) {
    return false;
}

internal static unsafe bool
asmd(DBs.KQBaseAPt* a, int dsc, KString* s) {
    return false;
}

internal static unsafe bool
asme(DBs.KQBaseAPt* a, int dsc, double* v) {
    return false;
}

internal static unsafe uint
asmk(DBs.KQBaseAPt* a, uint dscpos) {
    // Gives the byte offset of a 4-byte slot counted from 1: dscpos 1 gives 0, dscpos 3 gives 8,
    // and dscpos 0 wraps to 4294967292.
    return dscpos * 4 - 4;
}

internal static unsafe uint
asml(DBs.KQBaseAPt* a, uint dscpos) {
    // Eight times dscpos with no shift back by one: dscpos 1 gives 8, where asmk gives 0.
    return dscpos << 3;
}

internal static unsafe DBs.TypeId.QDaTy
asmo(DBs.KQBaseAPt* a) {
    return DBs.TypeId.QDaTy.kuiQVAPt;
}

internal static unsafe bool
asna(DBs.KQDBAPt* a) {
    return (*(byte*)((byte*)(((void*)a)) - 144) != 0);
}

internal static unsafe byte *
asnd(DBs.KQDBAPt* a) {
    // The int 100 bytes before a is returned as an address.
    return ((byte*)(*(int*)((byte*)(((void*)a)) - 100)));
}

internal static unsafe KUIVec *
asne(DBs.KQDBAPt* a) {
    return ((KUIVec*)((byte*)(((void*)a)) - 120));
}

internal static unsafe KUIVec *
asnf(DBs.KQDBAPt* a) {
    // Same KUIVec as asne, 120 bytes before a.
    return ((KUIVec*)((byte*)(((void*)a)) - 120));
}

internal static unsafe byte *
asng(DBs.KQDBAPt* a) {
    return ((byte*)(*(int*)((byte*)(((void*)a)) - 124)));
}

internal static unsafe KString *
asnh(DBs.KQDBAPt* a) {
    return ((KString*)((byte*)(((void*)a)) - 140));
}

internal static unsafe KString *
asni(DBs.KQDBAPt* a) {
    // Same KString as asnh, 140 bytes before a.
    return ((KString*)((byte*)(((void*)a)) - 140));
}

internal static unsafe bool
asno(DBs.KQBaseNPt* a) {
    return true;
}

internal static unsafe void
asnr(DBs.KQBaseNPt* a) {
}

internal static unsafe bool
asns(DBs.KQBaseNPt* a) {
    return true;
}

internal static unsafe DBs.TypeId.QDaTy
asnt(DBs.KQBaseNPt* a) {
    return DBs.TypeId.QDaTy.kuiQVNPt;
}

internal static unsafe int
asnu(DBs.KQBaseNPt* a) {
    return 0;
}

internal static unsafe bool
asnv(DBs.KQBaseNPt* a, int dsc, KString* s) {
    return false;
}

internal static unsafe bool
asnw(DBs.KQBaseNPt* a, int dsc, KString* s) {
    return false;
}

internal static unsafe bool
asnx(DBs.KQBaseNPt* a, int dsc, double* v) {
    return false;
}

internal static unsafe uint
asod(DBs.KQBaseNPt* a, uint dscpos) {
    return dscpos * 4 - 4;
}

internal static unsafe uint
asoe(DBs.KQBaseNPt* a, uint dscpos) {
    // dscpos 1 gives 20 and each further position adds 8.
    return dscpos * 8 + 12;
}

internal static unsafe void
asoj(DBs.KQBaseNPt* a) {
    // aslo gets a reinterpreted at the same address, whereas aslw moves back 16 bytes before the
    // cast.
    aslo(((DBs.KQBaseANPt*)a));
}

internal static unsafe bool
asow(DBs.KQDBNPt* a) {
    return (*(byte*)((byte*)(((void*)a)) - 152) != 0);
}

internal static unsafe byte *
asoz(DBs.KQDBNPt* a) {
    // The int 108 bytes before a is returned as an address; the KUIVec is 128 bytes before a and
    // the second address 132.
    return ((byte*)(*(int*)((byte*)(((void*)a)) - 108)));
}

internal static unsafe KUIVec *
aspa(DBs.KQDBNPt* a) {
    return ((KUIVec*)((byte*)(((void*)a)) - 128));
}

internal static unsafe KUIVec *
aspb(DBs.KQDBNPt* a) {
    return ((KUIVec*)((byte*)(((void*)a)) - 128));
}

internal static unsafe byte *
aspc(DBs.KQDBNPt* a) {
    return ((byte*)(*(int*)((byte*)(((void*)a)) - 132)));
}

internal static unsafe KString *
aspd(DBs.KQDBNPt* a) {
    return ((KString*)((byte*)(((void*)a)) - 148));
}

internal static unsafe KString *
aspe(DBs.KQDBNPt* a) {
    // Same KString as aspd, 148 bytes before a.
    return ((KString*)((byte*)(((void*)a)) - 148));
}

internal static unsafe DBs.TypeId.QDaTy
aspk(DBs.KQBaseEva* a) {
    return DBs.TypeId.QDaTy.kuiQVEva;
}

internal static unsafe int
aspl(DBs.KQBaseEva* a) {
    return 0;
}

internal static unsafe bool
aspm(DBs.KQBaseEva* a, int dsc, KString* s) {
    return false;
}

internal static unsafe bool
aspn(DBs.KQBaseEva* a, int dsc, KString* s) {
    // Returns true for any input and leaves s as it was, while aspm returns false.
    return true;
}

internal static unsafe uint
aspt(DBs.KQBaseEva* a, uint dscpos) {
    return dscpos * 4 - 4;
}

internal static unsafe uint
aspu(DBs.KQBaseEva* a, uint dscpos) {
    // Eight bytes per position counted from 1: dscpos 2 gives 8.
    return dscpos * 8 - 8;
}

internal static unsafe bool
asqg(DBs.KQDBEva* a) {
    return (*(byte*)((byte*)(((void*)a)) - 120) != 0);
}

internal static unsafe void
asqh(DBs.KQDBEva* a) {
}

internal static unsafe DBs.TypeId.QDaTy
asqj(DBs.KQDBEva* a) {
    return DBs.TypeId.QDaTy.kuiQVEva;
}

internal static unsafe byte *
asql(DBs.KQDBEva* a) {
    // The address is read 76 bytes before a; the KUIVec is at -96, the second address at -100 and
    // the KString at -116.
    return ((byte*)(*(int*)((byte*)(((void*)a)) - 76)));
}

internal static unsafe KUIVec *
asqm(DBs.KQDBEva* a) {
    return ((KUIVec*)((byte*)(((void*)a)) - 96));
}

internal static unsafe KUIVec *
asqn(DBs.KQDBEva* a) {
    return ((KUIVec*)((byte*)(((void*)a)) - 96));
}

internal static unsafe byte *
asqo(DBs.KQDBEva* a) {
    return ((byte*)(*(int*)((byte*)(((void*)a)) - 100)));
}

internal static unsafe KString *
asqp(DBs.KQDBEva* a) {
    return ((KString*)((byte*)(((void*)a)) - 116));
}

internal static unsafe KString *
asqq(DBs.KQDBEva* a) {
    return ((KString*)((byte*)(((void*)a)) - 116));
}

internal static unsafe bool
asqv(DBs.KQCsyName* a) {
    // The flag byte sits at a+0x40 (64).
    return (*(byte*)((byte*)(((void*)a)) + 0x40) != 0);
}

/// <summary>
/// Sets the int at 4 to 1, clears the byte at 0x40 so asqv then reads false, and sets the byte at
/// 0x41 to 1.
/// </summary>
internal static unsafe void
asqw(DBs.KQCsyName* a) {
    *(int*)((byte*)(((void*)a)) + 4) = 1;
    *(sbyte*)((byte*)(((void*)a)) + 0x40) = 0;
    *(sbyte*)((byte*)(((void*)a)) + 0x41) = 1;
}

internal static unsafe int
asrb(DBs.KQDBEle* a) {
    return (*(int*)((byte*)(((void*)a)) - 1044));
}

internal static unsafe bool
asrc(DBs.KQDBEle* a, KString* s) {
    // asrr receives the address 1052 bytes before a, recast as KQDBEle, and its result is passed
    // back.
    return asrr(((DBs.KQDBEle*)((byte*)(((void*)a)) - 1052)), s);
}

internal static unsafe DBs.KQPtsRAB *
asro(DBs.KQDBEle* a) {
    // The addresses at 0x364, 0x368 and 0x36c are consecutive 4-byte slots, read by asro, asrp and
    // asrq in turn.
    return ((DBs.KQPtsRAB*)(*(int*)((byte*)(((void*)a)) + 0x364)));
}

internal static unsafe DBs.KQPtsRAB *
asrp(DBs.KQDBEle* a) {
    return ((DBs.KQPtsRAB*)(*(int*)((byte*)(((void*)a)) + 0x368)));
}

internal static unsafe DBs.KQPtsRAB *
asrq(DBs.KQDBEle* a) {
    return ((DBs.KQPtsRAB*)(*(int*)((byte*)(((void*)a)) + 0x36c)));
}

internal static unsafe int
asrx(DBs.KQDBEle* a) {
    return 0;
}

internal static unsafe bool
asry(DBs.KQDBEle* a, int dsc, double* v) {
    return false;
}

internal static unsafe bool
asrz(DBs.KQDBEle* a) {
    return (*(byte*)((byte*)(((void*)a)) - 284) != 0);
}

internal static unsafe uint
assa(DBs.KQDBEle* a, uint dscpos) {
    return dscpos * 4 - 4;
}

internal static unsafe uint
assb(DBs.KQDBEle* a, uint dscpos) {
    // dscpos 1 gives 12, whereas assa gives 0 for the same position.
    return dscpos * 8 + 4;
}

internal static unsafe void
asse(DBs.KQDBEle* a, KV3* xyz) {
    // The int at 0x3cc is the address of a block of double triples at 0, 24, 48, 72 and 96; the
    // first triple goes to bytes 8, 16 and 24 of xyz.
    byte* v = ((byte*)(*(int*)((byte*)(((void*)a)) + 0x3cc)));
    *(double*)((byte*)(((void*)xyz)) + 8) = *(double*)(((void*)v));
    *(double*)((byte*)(((void*)xyz)) + 16) = *(double*)((byte*)(((void*)v)) + 8);
    *(double*)((byte*)(((void*)xyz)) + 24) = *(double*)((byte*)(((void*)v)) + 16);
}

internal static unsafe void
assf(DBs.KQDBEle* a, KV3* uvw) {
    // Copies the second triple, 24 bytes into the block.
    byte* v = ((byte*)(((void*)(*(int*)((byte*)(((void*)a)) + 0x3cc)))) + 24);
    *(double*)((byte*)(((void*)uvw)) + 8) = *(double*)(((void*)v));
    *(double*)((byte*)(((void*)uvw)) + 16) = *(double*)((byte*)(((void*)v)) + 8);
    *(double*)((byte*)(((void*)uvw)) + 24) = *(double*)((byte*)(((void*)v)) + 16);
}

internal static unsafe void
assg(DBs.KQDBEle* a, KV3* lmn) {
    // Copies the third triple, 48 bytes in.
    byte* v = ((byte*)(((void*)(*(int*)((byte*)(((void*)a)) + 0x3cc)))) + 48);
    *(double*)((byte*)(((void*)lmn)) + 8) = *(double*)(((void*)v));
    *(double*)((byte*)(((void*)lmn)) + 16) = *(double*)((byte*)(((void*)v)) + 8);
    *(double*)((byte*)(((void*)lmn)) + 24) = *(double*)((byte*)(((void*)v)) + 16);
}

internal static unsafe void
assh(DBs.KQDBEle* a, KV3* abc) {
    // Copies the fourth triple, 72 bytes in.
    byte* v = ((byte*)(((void*)(*(int*)((byte*)(((void*)a)) + 0x3cc)))) + 72);
    *(double*)((byte*)(((void*)abc)) + 8) = *(double*)(((void*)v));
    *(double*)((byte*)(((void*)abc)) + 16) = *(double*)((byte*)(((void*)v)) + 8);
    *(double*)((byte*)(((void*)abc)) + 24) = *(double*)((byte*)(((void*)v)) + 16);
}

internal static unsafe void
assi(DBs.KQDBEle* a, KV3* def) {
    // Copies the fifth triple, 96 bytes in.
    byte* v = ((byte*)(((void*)(*(int*)((byte*)(((void*)a)) + 0x3cc)))) + 96);
    *(double*)((byte*)(((void*)def)) + 8) = *(double*)(((void*)v));
    *(double*)((byte*)(((void*)def)) + 16) = *(double*)((byte*)(((void*)v)) + 8);
    *(double*)((byte*)(((void*)def)) + 24) = *(double*)((byte*)(((void*)v)) + 16);
}

/// <summary>
/// Like assf, but the result is a direction, so NormalizeD3 is called on it after the copy.
/// </summary>
internal static unsafe void
assk(DBs.KQDBEle* a, KD3* uvw) {
    byte* v = ((byte*)(((void*)(*(int*)((byte*)(((void*)a)) + 0x3cc)))) + 24);
    *(double*)((byte*)(((void*)uvw)) + 8) = *(double*)(((void*)v));
    *(double*)((byte*)(((void*)uvw)) + 16) = *(double*)((byte*)(((void*)v)) + 8);
    *(double*)((byte*)(((void*)uvw)) + 24) = *(double*)((byte*)(((void*)v)) + 16);
    NormalizeD3(uvw);
}

internal static unsafe void
assl(DBs.KQDBEle* a, KD3* lmn) {
    byte* v = ((byte*)(((void*)(*(int*)((byte*)(((void*)a)) + 0x3cc)))) + 48);
    *(double*)((byte*)(((void*)lmn)) + 8) = *(double*)(((void*)v));
    *(double*)((byte*)(((void*)lmn)) + 16) = *(double*)((byte*)(((void*)v)) + 8);
    *(double*)((byte*)(((void*)lmn)) + 24) = *(double*)((byte*)(((void*)v)) + 16);
    // Normalizes the same triple assg copies; the bool from NormalizeD3 is discarded.
    NormalizeD3(lmn);
}

internal static unsafe void
assm(DBs.KQDBEle* a, KD3* rdcdir) {
    // Uses a different block, whose address is at 0x3c4, and takes its first triple.
    byte* v = ((byte*)(*(int*)((byte*)(((void*)a)) + 0x3c4)));
    *(double*)((byte*)(((void*)rdcdir)) + 8) = *(double*)(((void*)v));
    *(double*)((byte*)(((void*)rdcdir)) + 16) = *(double*)((byte*)(((void*)v)) + 8);
    *(double*)((byte*)(((void*)rdcdir)) + 24) = *(double*)((byte*)(((void*)v)) + 16);
    NormalizeD3(rdcdir);
}

internal static unsafe void
assn(DBs.KQDBEle* a, KD3* prodir) {
    // Takes the triple 24 bytes into the block whose address is at 0x3bc.
    byte* v = ((byte*)(((void*)(*(int*)((byte*)(((void*)a)) + 0x3bc)))) + 24);
    *(double*)((byte*)(((void*)prodir)) + 8) = *(double*)(((void*)v));
    *(double*)((byte*)(((void*)prodir)) + 16) = *(double*)((byte*)(((void*)v)) + 8);
    *(double*)((byte*)(((void*)prodir)) + 24) = *(double*)((byte*)(((void*)v)) + 16);
    NormalizeD3(prodir);
}

internal static unsafe void
asso(DBs.KQDBEle* a, KP3D3* propla) {
    // asfm is given the raw int at 0x3bc, the same address assn follows, and not a typed pointer.
    asfm(propla, (*(int*)((byte*)(((void*)a)) + 0x3bc)));
}

internal static unsafe bool
assp(DBs.KQDBEle* a) {
    bool b;
    // The element 716 bytes before a is tested with bgsj; bgsk runs on it only when that test
    // passes, and the test result is returned either way.
    DBs.KQDBEle* g = ((DBs.KQDBEle*)((byte*)(((void*)a)) - 716));
    b = bgsj(g);
    if (b) {
        bgsk(g);
    };
    return b;
}

internal static unsafe bool
asst(DBs.KQDBEle* a) {
    return true;
}

internal static unsafe DBs.TypeId.QDaTy
assu(DBs.KQDBEle* a) {
    return DBs.TypeId.QDaTy.kuiQVEle;
}

internal static unsafe bg *
assx(bg* a, bg* b) {
    // arly runs only when the pointers differ, so assigning a to itself does nothing; a is
    // returned for chaining.
    if ((((byte)(((((void*)a)) == ((void*)b)) ? ((byte)1) : ((byte)0)))) == 0) {
        arly(a, b);
    };
    return a;
}

internal static unsafe bool
assy(bg* a, bg* b) {
    // Compares addresses only, not contents.
    return (((byte)(((((void*)a)) == ((void*)b)) ? ((byte)1) : ((byte)0)))) != 0;
}

internal static bool
assz(uint bits, uint at) {
    int t;
    // Tests one bit: for bits 5 (binary 101), at 2 is true and at 1 is false. C# masks an int
    // shift count to 5 bits, so at 33 tests bit 1.
    if ((((int)(((1 << (int)at)) & ((int)bits)))) == 0) {
        t = 0;
    }else {
        t = 1;
    };
    return (((byte)t)) != 0;
}

internal static void
atcv() {
    // hrm gets the square root of 2, about 1.41421.
    hrm = (System.Math.Sqrt(2));
}

internal static void
atcw() {
    hqt = (System.Math.Sqrt(3));
}

internal static void
atcx() {
    // Needs atcv first: while hrm still holds its default 0, the division gives positive infinity.
    hrj = (1 / hrm);
}

internal static void
atcy() {
    // Narrowing to float keeps only about 7 significant digits of the double.
    hrb = ((float)hth);
}

internal static void
atcz() {
    hqv = ((float)hta);
}

internal static void
atda() {
    htj = ((float)hqe);
}

internal static void
atdb() {
    hqk = ((float)hrv);
}

internal static unsafe KString *
aqqu(KString* a, byte* b) {
    byte* c;
    uint t = 0;
    // A null b gives length 0 and is passed on as null.
    if (b != null) {
        c = b;
        // The scan stops at the first zero byte, which is not counted: three nonzero bytes then a
        // zero give 3.
        if (*(sbyte*)(((void*)b)) != 0) {
            do {
                c = ((byte*)(((void*)c)) + 1);
            } while (*(sbyte*)(((void*)c)) != 0);
        };
        t = ((uint)(((int)(((long)c) - ((long)b)))));
    };
    return StringAssignBytes(a, b, t);
}

internal static void
atdq() {
    // Copies hqx as it is now; later changes to hqx do not reach hqz.
    hqz = hqx;
}

internal static void
atdr() {
    // Multiplies hta by 1/60: 120 gives 2.
    hqm = (hta * 0.016666666666666666);
}

internal static void
atds() {
    hre = (hta * 0.016666666666666666);
}

internal static unsafe bool
atdv(DBs.KQDBHis* a) {
    return true;
}

internal static unsafe void
atdz(DBs.KQDBHis* a) {
}

internal static unsafe DBs.TypeId.QDaTy
atea(DBs.KQDBHis* a) {
    return DBs.TypeId.QDaTy.kuiQVHis;
}

internal static unsafe int
ated(DBs.KQDBHis* a) {
    return 0;
}

internal static unsafe bool
atee(DBs.KQDBHis* a, int dsc, KString* s) {
    return false;
}

internal static unsafe bool
atef(DBs.KQDBHis* a, int dsc, KString* s) {
    return false;
}

internal static unsafe bool
ateg(DBs.KQDBHis* a, int dsc, double* v) {
    return false;
}

internal static unsafe bool
atel(DBs.KQDBHis* a) {
    return true;
}

internal static unsafe uint
atem(DBs.KQDBHis* a, uint dscpos) {
    // dscpos 3 gives 8; dscpos 0 wraps to 4294967292.
    return dscpos * 4 - 4;
}

internal static unsafe uint
aten(DBs.KQDBHis* a, uint dscpos) {
    // dscpos 3 gives 16.
    return dscpos * 8 - 8;
}

internal static unsafe uint
ateo(DBs.KQDBHis* a, uint dscpos) {
    return 0;
}

internal static unsafe uint
atep(DBs.KQDBHis* a, uint dscpos) {
    return 0;
}

internal static unsafe byte *
ateq(DBs.KQDBHis* a) {
    // The address is read 60 bytes before a; the KUIVec is at -80, the second address at -84 and
    // the KString at -100.
    return ((byte*)(*(int*)((byte*)(((void*)a)) - 60)));
}

internal static unsafe KUIVec *
ater(DBs.KQDBHis* a) {
    return ((KUIVec*)((byte*)(((void*)a)) - 80));
}

internal static unsafe KUIVec *
ates(DBs.KQDBHis* a) {
    return ((KUIVec*)((byte*)(((void*)a)) - 80));
}

internal static unsafe byte *
atet(DBs.KQDBHis* a) {
    return ((byte*)(*(int*)((byte*)(((void*)a)) - 84)));
}

internal static unsafe KString *
ateu(DBs.KQDBHis* a) {
    return ((KString*)((byte*)(((void*)a)) - 100));
}

internal static unsafe KString *
atev(DBs.KQDBHis* a) {
    return ((KString*)((byte*)(((void*)a)) - 100));
}

internal static unsafe DBs.KQRAB *
atfa(DBs.KQDBHrc* a) {
    // Reads the int stored at a+0xa8 as an address, unlike asif, which returns a+0xa8 itself.
    return ((DBs.KQRAB*)(*(int*)((byte*)(((void*)a)) + 0xa8)));
}

internal static unsafe int
atfb(DBs.KQDBHrc* a) {
    // Unsigned right shift by 2: 40 gives 10, and a negative stored value becomes a large positive
    // count, -4 giving 1073741823.
    return ((*(int*)((byte*)(((void*)a)) + 0xdc)) >>> 2);
}

internal static unsafe bool
atfc(DBs.KQDBHrc* a, int n, KString* s) {
    // atdo gets the KDscString at a+0xd8 with n and s; the int read by atfb at 0xdc lies 4 bytes
    // into that KDscString.
    return atdo(((KDscString*)((byte*)(((void*)a)) + 0xd8)), n, s);
}

internal static unsafe DBs.KQRAB *
atfg(DBs.KQDBHrc* a) {
    return ((DBs.KQRAB*)(*(int*)((byte*)(((void*)a)) + 0xa8)));
}

internal static unsafe DBs.KQRAB *
atfh(DBs.KQDBHrc* a) {
    return ((DBs.KQRAB*)(*(int*)((byte*)(((void*)a)) + 0xa8)));
}

internal static unsafe DBs.KQHdr *
atfj(DBs.KQDBHrc* a) {
    if (a != null) {
        // A null a yields null; otherwise the header is at a+0xa4.
        return ((DBs.KQHdr*)((byte*)(((void*)a)) + 0xa4));
    };
    return default;
}

internal static unsafe int
atfk(DBs.KQDBHrc* a) {
    return 0;
}

internal static unsafe bool
atfl(DBs.KQDBHrc* a, int dsc, KString* s) {
    return false;
}

internal static unsafe bool
atfm(DBs.KQDBHrc* a, int dsc, KString* s) {
    return false;
}

internal static unsafe bool
atfn(DBs.KQDBHrc* a, int dsc, double* v) {
    return false;
}

internal static unsafe KDscString *
atfo(DBs.KQDBHrc* a) {
    // Four KDscStrings lie 20 bytes apart at -148, -128, -108 and -88, and a KString follows at
    // -68.
    return ((KDscString*)((byte*)(((void*)a)) - 148));
}

internal static unsafe KDscString *
atfp(DBs.KQDBHrc* a) {
    return ((KDscString*)((byte*)(((void*)a)) - 128));
}

internal static unsafe KDscString *
atfq(DBs.KQDBHrc* a) {
    return ((KDscString*)((byte*)(((void*)a)) - 108));
}

internal static unsafe KDscString *
atfr(DBs.KQDBHrc* a) {
    return ((KDscString*)((byte*)(((void*)a)) - 88));
}

internal static unsafe KString *
atfs(DBs.KQDBHrc* a) {
    return ((KString*)((byte*)(((void*)a)) - 68));
}

internal static unsafe bool
atft(DBs.KQDBHrc* a) {
    return (*(byte*)((byte*)(((void*)a)) - 244) != 0);
}

internal static unsafe uint
atfu(DBs.KQDBHrc* a, uint dscpos) {
    return 0;
}

internal static unsafe uint
atfv(DBs.KQDBHrc* a, uint dscpos) {
    return 0;
}

internal static unsafe uint
atfw(DBs.KQDBHrc* a, uint dscpos) {
    // Same 64-wide blocks as asiv: dscpos 2 gives 65.
    return (dscpos - 1) * 64 + 1;
}

internal static unsafe uint
atfx(DBs.KQDBHrc* a, uint dscpos) {
    // dscpos 2 gives 128, ending the block that atfw starts.
    return dscpos * 64;
}

internal static unsafe DBs.TypeId.QDaTy
atga(DBs.KQDBHrc* a) {
    return DBs.TypeId.QDaTy.kuiQVHrc;
}

internal static unsafe bool
atgb(DBs.KQDBHrc* a) {
    return true;
}

internal static unsafe uint
atge(aw* a, uint l) {
    // Subtracts l from the uint at offset 4, then stores and returns the result: 10 minus 3 gives
    // 7, and 2 minus 5 wraps to 4294967293.
    return (uint)(*(int*)((byte*)(((void*)a)) + 4) = (int)(((uint)(*(int*)((byte*)(((void*)a)) + 4)))-l));
}

internal static void
atio() {
    hvb = (System.Math.Sqrt(2));
}

internal static void
atip() {
    hum = (System.Math.Sqrt(3));
}

internal static void
atiq() {
    // Needs atio first, for the same reason atcx needs atcv.
    huz = (1 / hvb);
}

internal static void
atir() {
    hut = ((float)hwg);
}

internal static void
atis() {
    hup = ((float)hwa);
}

internal static void
atit() {
    hwj = ((float)hub);
}

internal static void
atiu() {
    huh = ((float)hvg);
}

internal static unsafe bool
atiw(KBytes* a, KBytes* b) {
    // bgsz is called with a third argument of 1.
    return bgsz(a, b, 1);
}

internal static unsafe bool
atix(KBytes* a, KBytes* b) {
    // Negates the same bgsz call that atiw makes.
    return (((byte)((!(bgsz(a, b, 1)) ? ((byte)1) : ((byte)0))))) != 0;
}

internal static unsafe KBytes *
atiy(KBytes* a) {
    return a;
}

internal static unsafe void
atjd(KBaseSio* a, KStringAry* defs) {
}

internal static unsafe void
atjg(KFile* a) {
    // The handle is kept at offset 32, and the value uint.MaxValue means no handle is open.
    uint t = ((uint)(*(int*)((byte*)(((void*)a)) + 32)));
    // A zero return from CloseHandle is a failure, logged as fatal with the int at 0x6c.
    if ((t != uint.MaxValue) && (0 == CloseHandle(t))) {
        LogFatalError(((DrareNoClassId)57399), 6, (*(int*)((byte*)(((void*)a)) + 0x6c)));
    };
    *(int*)((byte*)(((void*)a)) + 32) = -1;
}

internal static unsafe void
atjh(KFile* a, uint ep) {
    *(sbyte*)((byte*)(((void*)a)) + 5) = 0;
    int t;
    // t is 1 only when the int at offset 28 is nonzero.
    if ((*(int*)((byte*)(((void*)a)) + 28)) == 0) {
        t = 0;
    }else {
        t = 1;
    };
    if ((((byte)t)) != 0) {
        // The list at offset 8 is emptied and the count at 28 is reset, so a second call skips
        // this step.
        ListTruncate(((be*)((byte*)(((void*)a)) + 8)), 0);
        *(int*)((byte*)(((void*)a)) + 28) = 0;
    };
    // The Win32 error is read after the buffer release, so ListTruncate must not change the thread's last
    // error or the reported code will be wrong.
    int ec = GetLastW32Error();
    // The error is recorded on a itself, recast as KState at the same address, with ep passed
    // through.
    StateAddError(((KState*)a), ec, ep, ((ErrSevCode)4), ((DrareNoClassId)57399), ((Facility)61440));
}
}
