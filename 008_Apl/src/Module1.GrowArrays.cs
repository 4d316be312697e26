/*
 * Gives typed access to raw structures by reading and writing fields at fixed byte offsets, and
 * manages a family of growable arrays that share one header layout: used length at offset 4,
 * capacity at 8, grow step at 12 and data pointer at 16, with elements counted from 1. The
 * range-copy routines check the source range, grow the target through its resize routine, set the
 * target length to the last written element and move the bytes with memmove. Many small setters
 * fill statics with square roots, a reciprocal, float copies or one-sixtieth scalings of other
 * statics; each reciprocal setter reads the field its matching square-root setter fills, so that
 * one must run first. The rest are file-name checks that report errors into a state, CAD
 * view-service calls and copy helpers that return their target for chaining.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1 {

    /// <summary>
    /// Copies a value of this layout field by field: the int at offset 0 goes through bgwn, the
    /// location list at offset 4 through bgwk, and the int at offset 8 is copied directly; self is
    /// returned so calls can be chained.
    /// </summary>
    internal static unsafe TopoDS_Vertex* awqz(TopoDS_Vertex* self, TopoDS_Vertex* src) {
        bgwn((Handle_Standard_Transient*)self, *((int*)src));
        bgwk((TopLoc_SListOfItemLocation*)(((nint)self) + (nint)4U), (TopLoc_SListOfItemLocation*)(((nint)src) + (nint)4U));
        *((int*)((nint)self + (nint)8U)) = *((int*)((nint)src + (nint)8U));
        return self;
    }

    /// <summary>
    /// Copies only the int at offset 4; the first four bytes of self keep their value.
    /// </summary>
    internal static unsafe BRepLib_Command* awra(BRepLib_Command* self, BRepLib_Command* src) {
        *((int*)((nint)self + (nint)4U)) = *((int*)((nint)src + (nint)4U));
        return self;
    }

    /// <summary>
    /// Passes the handle, viewed as a Handle_Standard_Transient, to bgwp.
    /// </summary>
    internal static unsafe void awre(Handle_BRepTools_Modification* handle) {
        bgwp((Handle_Standard_Transient*)handle);
    }

    internal static unsafe void awrf(KDB* db) {
        *((int*)((nint)db + (nint)28U)) = -1;
    }

    /// <summary>
    /// Stores the result of awrk in the int at offset 12 before calling awri, so awri runs with
    /// that value already in place; the result of awri is returned unchanged.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool awrg(KDB* db, KString* s) {
        *((int*)((nint)db + (nint)12U)) = awrk(db);
        return awri(db, s);
    }

    /// <summary>
    /// Element addresses are counted from 1: the data pointer at offset 16 plus (i - 1) * 32 bytes,
    /// so i = 1 gives the data pointer itself and i = 3 lies 64 bytes in; i = 0 yields an address
    /// 32 bytes before the data.
    /// </summary>
    internal static unsafe KV3* awrh(KDBGeoPois* pois, uint i) {
        return (KV3*)(*((int*)((nint)pois + (nint)16U)) + (int)(i * 32U) - 32);
    }

    /// <summary>
    /// The int at offset 32 holds an error code: this returns true when it is zero, awrl resets it
    /// to zero and awrm stores the given code.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool awrj(KDB* db) {
        return (byte)((*((int*)((nint)db + (nint)32U)) == 0 ? 1 : 0)) != 0;
    }

    internal static unsafe void awrl(KDB* db) {
        *((int*)((nint)db + (nint)32U)) = 0;
    }

    internal static unsafe void awrm(KDB* db, int err) {
        *((int*)((nint)db + (nint)32U)) = err;
    }

    /// <summary>
    /// awtd divides by mku, so awtb has to run before it; if mku is still zero, mks becomes
    /// positive infinity.
    /// </summary>
    internal static void awtb() {
        mku = System.Math.Sqrt(2.0);
    }

    internal static void awtc() {
        mkm = System.Math.Sqrt(3.0);
    }

    internal static void awtd() {
        mks = 1.0 / mku;
    }

    /// <summary>
    /// The float casts round each double to single precision, so the copy can differ from its
    /// source in the low digits.
    /// </summary>
    internal static void awte() {
        mkp = (float)mlm;
    }

    internal static void awtf() {
        mko = (float)mlk;
    }

    internal static void awtg() {
        mlo = (float)mkf;
    }

    internal static void awth() {
        mkj = (float)mkz;
    }

    internal static void awti() {
        mmk = System.Math.Sqrt(2.0);
    }

    internal static void awtj() {
        mmc = System.Math.Sqrt(3.0);
    }

    internal static void awtk() {
        mmi = 1.0 / mmk;
    }

    internal static void awtl() {
        mmf = (float)mnd;
    }

    internal static void awtm() {
        mme = (float)mnb;
    }

    internal static void awtn() {
        mnf = (float)mlv;
    }

    internal static void awto() {
        mlz = (float)mmp;
    }

    /// <summary>
    /// Saves through the CAD view service, passing null as the argument to SaveModelSet.
    /// </summary>
    internal static void CadAutoSaveModelSet() {
        GetCadViewService().SaveModelSet(null);
    }

    internal static void awtp() {
        moc = System.Math.Sqrt(2.0);
    }

    internal static void awtq() {
        mnu = System.Math.Sqrt(3.0);
    }

    internal static void awtr() {
        moa = 1.0 / moc;
    }

    internal static void awts() {
        mnx = (float)mox;
    }

    internal static void awtt() {
        mnw = (float)mou;
    }

    internal static void awtu() {
        moz = (float)mnm;
    }

    internal static void awtv() {
        mnq = (float)moi;
    }

    internal static void awtw() {
        mpy = System.Math.Sqrt(2.0);
    }

    internal static void awtx() {
        mpp = System.Math.Sqrt(3.0);
    }

    internal static void awty() {
        mpv = 1.0 / mpy;
    }

    internal static void awtz() {
        mps = (float)mqs;
    }

    internal static void awua() {
        mpr = (float)mqq;
    }

    internal static void awub() {
        mqu = (float)mpi;
    }

    internal static void awuc() {
        mpm = (float)mqd;
    }

    internal static void awug() {
        msj = System.Math.Sqrt(2.0);
    }

    internal static void awuh() {
        mrv = System.Math.Sqrt(3.0);
    }

    internal static void awui() {
        msh = 1.0 / msj;
    }

    internal static void awuj() {
        msb = (float)mtf;
    }

    internal static void awuk() {
        mrx = (float)mtc;
    }

    internal static void awul() {
        mth = (float)mrn;
    }

    internal static void awum() {
        mrr = (float)mso;
    }

    /// <summary>
    /// Copies mry as it stands, with no conversion.
    /// </summary>
    internal static void awun() {
        mrz = mry;
    }

    /// <summary>
    /// Scales mtc by 0.016666666666666666, which is 1/60; for example mtc = 120 gives mrs = 2. awup
    /// computes the same value into msd.
    /// </summary>
    internal static void awuo() {
        mrs = mtc * 0.016666666666666666;
    }

    internal static void awup() {
        msd = mtc * 0.016666666666666666;
    }

    /// <summary>
    /// Sets one bit: at = 3 ORs in 8, so a word holding 1 becomes 9. The shift is on a C# int,
    /// whose shift count is taken modulo 32, so at = 32 sets bit 0.
    /// </summary>
    internal static unsafe void awuq(uint* bits, uint at) {
        *(int*)bits = *(int*)bits | 1 << (int)at;
    }

    internal static void awur() {
        muo = System.Math.Sqrt(2.0);
    }

    internal static void awus() {
        muc = System.Math.Sqrt(3.0);
    }

    internal static void awut() {
        mul = 1.0 / muo;
    }

    internal static void awuu() {
        muh = (float)mvx;
    }

    internal static void awuv() {
        mue = (float)mvs;
    }

    internal static void awuw() {
        mwb = (float)mtu;
    }

    internal static void awux() {
        mty = (float)muw;
    }

    /// <summary>
    /// A name counts as legal only when its length at offset 4 is nonzero and bhdw, given the int
    /// at offset 16, returns exactly 1; any other result from bhdw, including other nonzero values,
    /// makes it illegal. Because &amp;&amp; short-circuits, bhdw is not called for an empty name.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLegalFileName(KString* fnam) {
        int nonEmpty;
        if (*(int*)((nint)fnam + (nint)4U) == 0) {
            nonEmpty = 0;
        }
        else {
            nonEmpty = 1;
        }
        int legal;
        if (((byte)nonEmpty != 0) && (bhdw(*(int*)((nint)fnam + (nint)16U)) == 1)) {
            legal = 1;
        }
        else {
            legal = 0;
        }
        return (byte)legal != 0;
    }

    /// <summary>
    /// The name checked is the KFileName embedded 32 bytes into state, tested the same way as the
    /// KString overload. When it fails, a fatal error is added to the state through StateAddError
    /// and atqz is then given the same embedded name; the return value is the result of the check,
    /// whatever those two calls do.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLegalFileName(KFileName* state) {
        KFileName* name;
        if (state != null) {
            name = (KFileName*)((nint)state + (nint)32U);
        }
        else {
            name = null;
        }
        int nonEmpty;
        if (*(int*)((nint)name + (nint)4U) == 0) {
            nonEmpty = 0;
        }
        else {
            nonEmpty = 1;
        }
        KFileName* errName;
        bool isLegal;
        int legal;
        if (((byte)nonEmpty != 0) && (bhdw(*(int*)((nint)name + (nint)16U)) == 1)) {
            legal = 1;
        }
        else {
            legal = 0;
        }
        isLegal = (byte)legal != 0;
        if (!isLegal) {
            StateAddError((KState*)state, 2, 0U, ErrSevCode.Fatal, DrareNoClassId.KQWzPolyLineSlotDC, Facility.ACP);
            if (state != null) {
                errName = (KFileName*)((nint)state + (nint)32U);
            }
            else {
                errName = null;
            }
            atqz((KState*)state, (KString*)errName);
        }
        return isLegal;
    }

    /// <summary>
    /// Forwards its arguments unchanged to StateAddError, with state viewed as a KState.
    /// </summary>
    internal static unsafe void awuz(KFileName* state, int ec, uint ep, ErrSevCode sv, DrareNoClassId cl, Facility fac) {
        StateAddError((KState*)state, ec, ep, sv, cl, fac);
    }

    /// <summary>
    /// bgoy runs after bgrq whether bgrq succeeded or not, and only bgrq's result is returned.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool awva(KQIpArgs* args, int mode, KFileName* filnam) {
        bool ok = bgrq(args, mode, filnam);
        bgoy(args, mode);
        return ok;
    }

    internal static unsafe void awve(DBs.KQNameAry* names) {
        awvj((KAry2*)names);
    }

    /// <summary>
    /// Returns a pointer into doc itself, to the string at offset 28, not a copy, so writes through
    /// it change the document.
    /// </summary>
    internal static unsafe KString* awvf(OCAS.KOCXDEDoc* doc) {
        return (KString*)((nint)doc + (nint)28U);
    }

    internal static unsafe void awvg(OCAS.KOCXDEDoc* doc, [MarshalAs(UnmanagedType.U1)] bool ed) {
        *((bool*)((nint)doc + (nint)112U)) = ed;
    }

    /// <summary>
    /// CadClearAll and CadShutdown differ only in the flag passed to ClearViewsAndDocs, false here
    /// and true in CadShutdown; both always return 0.
    /// </summary>
    internal static int CadClearAll() {
        GetCadViewService().ClearViewsAndDocs(false);
        return 0;
    }

    internal static int CadShutdown() {
        GetCadViewService().ClearViewsAndDocs(true);
        return 0;
    }

    /// <summary>
    /// Returns the used length at offset 4 of an array whose slots are 4 bytes wide.
    /// </summary>
    internal static unsafe uint awvl(NxDB.KQAryPtrGrowBy1Block* ary) {
        return (uint)*(int*)((nint)ary + (nint)4U);
    }

    /// <summary>
    /// Returns the address of slot i counted from 1: data + (i - 1) * 4, so i = 1 is the data
    /// pointer and i = 5 lies 16 bytes in. awvr computes the same address.
    /// </summary>
    internal static unsafe DBs.KQName** awvm(NxDB.KQAryPtrGrowBy1Block* ary, uint i) {
        return (DBs.KQName**)((int)(i * 4U) + *((int*)((nint)ary + (nint)16U)) - 4);
    }

    internal static unsafe DBs.KQName** awvr(NxDB.KQAryPtrGrowBy1Block* ary, uint i) {
        return (DBs.KQName**)((int)(i * 4U) + *((int*)((nint)ary + (nint)16U)) - 4);
    }

    /// <summary>
    /// Makes room for at least len slots through awvv and returns the capacity afterwards, which
    /// can exceed len because awvv rounds up to the grow step. A len at or below the current
    /// capacity leaves the array untouched, so the array never shrinks here. awvt behaves the same.
    /// </summary>
    internal static unsafe uint awvs(NxDB.KQAryPtrGrowBy1Block* ary, uint len) {
        if (len > (uint)*(int*)((nint)ary + (nint)8U)) {
            awvv(ary, len);
        }
        return (uint)*(int*)((nint)ary + (nint)8U);
    }

    internal static unsafe uint awvt(NxDB.KQAryPtrGrowBy1Block* ary, uint len) {
        if (len > (uint)*(int*)((nint)ary + (nint)8U)) {
            awvv(ary, len);
        }
        return (uint)*(int*)((nint)ary + (nint)8U);
    }

    /// <summary>
    /// Copies count slots from src, starting at its slot bfrom, into self starting at slot ato, and
    /// returns the new used length of self. len = 0 means up to the end of src: with a source
    /// length of 10 and bfrom 4, count is 7, covering slots 4 to 10. A range running past the end
    /// of src is reported through LogFatalError.
    /// </summary>
    internal static unsafe uint awvu(NxDB.KQAryPtrGrowBy1Block* self, NxDB.KQAryPtrGrowBy1Block* src, uint len, uint bfrom, uint ato) {
        uint last, count;
        uint srcLen = (uint)*(int*)((nint)src + (nint)4U);
        if (len == 0U) {
            count = (srcLen - bfrom) + 1U;
        }
        else {
            count = len;
        }
        if (((bfrom + count) - 1U) > srcLen) {
            LogFatalError(DrareNoClassId.KQDBFAryDC, 2, 0);
        }
        // When count is 0, nothing is copied and the current length of self is returned; len = 0
        // with bfrom one past the end of src gives this case.
        last = (uint)*(int*)((nint)self + (nint)4U);
        if (count > 0U) {
            // The used length becomes the last written slot, even when that is below the old
            // length: ato 2 with count 7 gives 8, and copying 3 slots to ato 1 in an array of
            // length 10 leaves its length at 3.
            last = (ato + count) - 1U;
            if (last > (uint)*(int*)((nint)self + (nint)8U)) {
                awvv(self, last);
            }
            // The capacity is read back from the header after awvv; if it is still below last, a
            // fatal error is logged before the length is set.
            if (last > (uint)*(int*)((nint)self + (nint)8U)) {
                LogFatalError(DrareNoClassId.KQDBByteAryDC, 2, 0);
            }
            *(int*)((nint)self + (nint)4U) = (int)last;
            // Byte addresses follow the same counting-from-1 rule as awvm, and count << 2 converts
            // slots to bytes.
            memmove((int)(ato * 4U) + *(int*)((nint)self + (nint)16U) - 4, (int)(bfrom * 4U) + *(int*)((nint)src + (nint)16U) - 4, count << 2);
        }
        return last;
    }

    /// <summary>
    /// Reallocates the slot buffer of self for len slots and stores the new data pointer and
    /// capacity; the used length at offset 4 is left as it is, so callers set it. Below the current
    /// capacity, the buffer is cut to exactly len slots and keeps the first min(len, used). len = 0
    /// frees the buffer and leaves a null pointer and zero capacity. Otherwise the size is rounded
    /// up to a multiple of the grow step.
    /// </summary>
    internal static unsafe void awvv(NxDB.KQAryPtrGrowBy1Block* self, uint len) {
        DBs.KQName** newData;
        uint growBy, newSize;
        DBs.KQName** dst;
        DBs.KQName** oldData = (DBs.KQName**)(*((int*)((nint)self + (nint)16U)));
        newData = null;
        uint capacity = 0U;
        if (len < (uint)*(int*)((nint)self + (nint)8U)) {
            if (len > 0U) {
                capacity = len;
                uint used = (uint)*(int*)((nint)self + (nint)4U);
                uint keep;
                if (len < used) {
                    keep = len;
                }
                else {
                    keep = used;
                }
                uint bytes;
                // 1073741823 is the largest slot count whose byte size, len * 4, fits in 32 bits;
                // larger requests ask for 0xFFFFFFFF bytes instead of a wrapped, smaller size.
                if (len <= 1073741823U) {
                    bytes = len << 2;
                }
                else {
                    bytes = 0xFFFFFFFFU;
                }
                newData = (DBs.KQName**)bgwx(bytes);
                if (0U < keep) {
                    dst = newData;
                    // offset is the distance from the new buffer to the old one, so offset + dst
                    // addresses the old slot that matches dst; the loop copies keep slots one
                    // 4-byte word at a time.
                    DBs.KQName** offset = (DBs.KQName**)((nint)oldData - (nint)newData);
                    uint left = keep;
                    do {
                        *(int*)((nint)dst) = *(int*)((nint)offset + (nint)dst);
                        dst = (DBs.KQName**)((nint)dst + (nint)4U);
                        left = left - 1U;
                    } while (left > 0U);
                }
            }
            // The old buffer is released in both shrink cases, including len = 0 where nothing is
            // allocated in its place.
            bgwv((void*)oldData);
        }
        else {
            growBy = (uint)*(int*)((nint)self + (nint)12U);
            uint rounded;
            // Rounds up to the grow step, which must be nonzero because it is used as a divisor:
            // with a step of 16, len 20 gives 32 and len 32 stays 32.
            if ((len % growBy) == 0U) {
                rounded = len;
            }
            else {
                rounded = (len / growBy + 1U) * growBy;
            }
            // Ensures at least one full step: an array with capacity 0 asked for len 0 comes here,
            // rounds to 0 and ends with capacity 16 for a step of 16.
            if (growBy > rounded) {
                newSize = growBy;
            }
            else {
                newSize = rounded;
            }
            capacity = newSize;
            uint bytes;
            if (newSize <= 1073741823U) {
                bytes = newSize << 2;
            }
            else {
                bytes = 0xFFFFFFFFU;
            }
            newData = (DBs.KQName**)bgwx(bytes);
            uint used = (uint)*(int*)((nint)self + (nint)4U);
            // All used slots are carried over to the new buffer by the same offset walk before the
            // old buffer is freed.
            if (0U < used) {
                DBs.KQName** target = newData;
                DBs.KQName** offset = (DBs.KQName**)((nint)oldData - (nint)newData);
                uint left = used;
                do {
                    *(int*)((nint)target) = *(int*)((nint)target + (nint)offset);
                    target = (DBs.KQName**)((nint)target + (nint)4U);
                    left = left - 1U;
                } while (left > 0U);
            }
            bgwv((void*)oldData);
        }
        *((int*)((nint)self + (nint)16U)) = (int)newData;
        *((int*)((nint)self + (nint)8U)) = (int)capacity;
    }

    /// <summary>
    /// Performs the same copy as awvu for a type whose slot array is the block embedded 8 bytes in;
    /// the source length comes from offset 12, which is the used-length field of src's embedded
    /// block. A bad source range is logged under its own class id.
    /// </summary>
    internal static unsafe uint awvw(KAry2* self, KAry2* src, uint len, uint bfrom, uint ato) {
        uint last, count;
        NxDB.KQAryPtrGrowBy1Block* items, growItems;
        uint srcLen = (uint)*(int*)((nint)src + (nint)12U);
        if (len == 0U) {
            count = (srcLen - bfrom) + 1U;
        }
        else {
            count = len;
        }
        if (((bfrom + count) - 1U) > srcLen) {
            LogFatalError(DrareNoClassId.KQDBLdbDC, 6, 0);
        }
        last = (uint)*(int*)((nint)self + (nint)12U);
        if (count > 0U) {
            last = (ato + count) - 1U;
            // growItems and items point to the same embedded block; the capacity is read again
            // after awvv because awvv replaces the data pointer and capacity inside it.
            growItems = (NxDB.KQAryPtrGrowBy1Block*)((nint)self + (nint)8U);
            if (last > (uint)*(int*)((nint)growItems + (nint)8U)) {
                awvv(growItems, last);
            }
            items = (NxDB.KQAryPtrGrowBy1Block*)((nint)self + (nint)8U);
            if (last > (uint)*(int*)((nint)items + (nint)8U)) {
                LogFatalError(DrareNoClassId.KQDBByteAryDC, 2, 0);
            }
            *(int*)((nint)items + (nint)4U) = (int)last;
            NxDB.KQAryPtrGrowBy1Block* srcItems;
            NxDB.KQAryPtrGrowBy1Block* dstItems = (NxDB.KQAryPtrGrowBy1Block*)((nint)self + (nint)8U);
            int dstAddr = (int)(ato * 4U) + *(int*)((nint)dstItems + (nint)16U) - 4;
            srcItems = (NxDB.KQAryPtrGrowBy1Block*)((nint)src + (nint)8U);
            memmove(dstAddr, (int)(bfrom * 4U) + *(int*)((nint)srcItems + (nint)16U) - 4, count << 2);
        }
        return last;
    }

    internal static void awvx() {
        mxb = System.Math.Sqrt(2.0);
    }

    internal static void awvy() {
        mwt = System.Math.Sqrt(3.0);
    }

    internal static void awvz() {
        mwz = 1.0 / mxb;
    }

    internal static void awwa() {
        mww = (float)mxt;
    }

    internal static void awwb() {
        mwv = (float)mxr;
    }

    internal static void awwc() {
        mxv = (float)mwl;
    }

    internal static void awwd() {
        mwp = (float)mxg;
    }

    internal static void awwe() {
        myq = System.Math.Sqrt(2.0);
    }

    internal static void awwf() {
        myi = System.Math.Sqrt(3.0);
    }

    internal static void awwg() {
        myo = 1.0 / myq;
    }

    internal static void awwh() {
        myl = (float)mzg;
    }

    internal static void awwi() {
        myk = (float)mze;
    }

    internal static void awwj() {
        mzi = (float)myd;
    }

    internal static void awwk() {
        myg = (float)myv;
    }

    /// <summary>
    /// For a float argument Math.Abs already returns float, so the cast leaves the value unchanged;
    /// NaN stays NaN. abs does the same.
    /// </summary>
    internal static float fabsf(float _X) {
        return (float)System.Math.Abs(_X);
    }

    internal static float abs(float _X) {
        return (float)System.Math.Abs(_X);
    }

    internal static void awwm() {
        naz = System.Math.Sqrt(2.0);
    }

    internal static void awwn() {
        nai = System.Math.Sqrt(3.0);
    }

    internal static void awwo() {
        nax = 1.0 / naz;
    }

    internal static void awwp() {
        naq = (float)ncp;
    }

    internal static void awwq() {
        nak = (float)ncj;
    }

    internal static void awwr() {
        ncs = (float)mzt;
    }

    internal static void awws() {
        mzz = (float)nbe;
    }

    /// <summary>
    /// Stores x at offset 8 and y at offset 16 and returns v; the first 8 bytes are not written.
    /// </summary>
    internal static unsafe KV2* awwt(KV2* v, double x, double y) {
        *(double*)((nint)v + (nint)8U) = x;
        *(double*)((nint)v + (nint)16U) = y;
        return v;
    }

    /// <summary>
    /// awwu and awwv return the ints at offsets 28 and 32 as unsigned values, so a stored -1 comes
    /// back as 4294967295.
    /// </summary>
    internal static unsafe uint awwu(KGmn* gmn) {
        return (uint)*(int*)((nint)gmn + (nint)28U);
    }

    internal static unsafe uint awwv(KGmn* gmn) {
        return (uint)*(int*)((nint)gmn + (nint)32U);
    }

    /// <summary>
    /// Does nothing with surface.
    /// </summary>
    internal static unsafe void awxe(K3DSurfaceImsl* surface) {
    }

    /// <summary>
    /// When y is true, the int at offset 44 is set to 81; when y is false, that field is left
    /// unchanged, not reset.
    /// </summary>
    internal static unsafe void awxf(DBs.KQName* name, [MarshalAs(UnmanagedType.U1)] bool y) {
        if (y) {
            *((int*)((nint)name + (nint)44U)) = 81;
        }
    }

    internal static void awxh() {
        nao = nal;
    }

    internal static void awxi() {
        nac = ncj * 0.016666666666666666;
    }

    internal static void awxj() {
        nat = ncj * 0.016666666666666666;
    }

    /// <summary>
    /// Copies the doubles at offsets 8 and 16 directly, the two colours at 24 and 36 through bhar,
    /// and the int at 48; the first 8 bytes of self are not written.
    /// </summary>
    internal static unsafe OCAS.KOCColorItem* awxn(OCAS.KOCColorItem* self, OCAS.KOCColorItem* src) {
        *(double*)((nint)self + (nint)8U) = *(double*)((nint)src + (nint)8U);
        *(double*)((nint)self + (nint)16U) = *(double*)((nint)src + (nint)16U);
        bhar((Quantity_Color*)((nint)self + (nint)24U), (Quantity_Color*)((nint)src + (nint)24U));
        bhar((Quantity_Color*)((nint)self + (nint)36U), (Quantity_Color*)((nint)src + (nint)36U));
        *((int*)((nint)self + (nint)48U)) = *(int*)((nint)src + (nint)48U);
        return self;
    }

    /// <summary>
    /// Runs axhc on contouring and returns the same pointer, so the call can be used inline.
    /// </summary>
    internal static unsafe GSys.GSysContouring* awxp(GSys.GSysContouring* contouring) {
        axhc(contouring);
        return contouring;
    }

    /// <summary>
    /// Passes bmp and the string embedded 316 bytes into stream to bggs and returns bggs's result.
    /// </summary>
    internal static unsafe uint awxq(Apl.KQDBByteStream* stream, System.Drawing.Image bmp) {
        return bggs(bmp, (KString*)((nint)stream + (nint)316U));
    }

    /// <summary>
    /// Slots are 176 bytes wide and counted from 1: i = 2 lies 176 bytes past the data pointer.
    /// </summary>
    internal static unsafe K3DActPnt* awxu(KQAryGrowBy16ZBSlots* slots, uint i) {
        return (K3DActPnt*)(*((int*)((nint)slots + (nint)16U)) + (int)(i * 176U) - 176);
    }

    internal static unsafe uint awxx(KQAryGrowByN_4_64_0* ary) {
        return (uint)*(int*)((nint)ary + (nint)4U);
    }

    /// <summary>
    /// Keeps the grow step at offset 12 at 1 or more: x = 0 is stored as 1, so the step is never
    /// zero.
    /// </summary>
    internal static unsafe void awxy(KQAryGrowByN_4_64_0* ary, uint x) {
        uint growBy;
        if (1U > x) {
            growBy = 1U;
        }
        else {
            growBy = x;
        }
        *((int*)((nint)ary + (nint)12U)) = (int)growBy;
    }

    /// <summary>
    /// Like awvs: grows through awye only when len exceeds the capacity at offset 8, then returns
    /// the capacity. awyb behaves the same.
    /// </summary>
    internal static unsafe uint awxz(KQAryGrowByN_4_64_0* ary, uint len) {
        if (len > (uint)*(int*)((nint)ary + (nint)8U)) {
            awye(ary, len);
        }
        return (uint)*(int*)((nint)ary + (nint)8U);
    }

    internal static unsafe uint awyb(KQAryGrowByN_4_64_0* ary, uint len) {
        if (len > (uint)*(int*)((nint)ary + (nint)8U)) {
            awye(ary, len);
        }
        return (uint)*(int*)((nint)ary + (nint)8U);
    }

    /// <summary>
    /// Returns the larger value; on a tie, or when a NaN makes the comparison false, second is
    /// returned, so awyc(NaN, 1) is 1 but awyc(1, NaN) is NaN. awyf follows the same rule, and awyg
    /// and awyh mirror it for the smaller value.
    /// </summary>
    internal static double awyc(double first, double second) {
        double larger;
        if (first > second) {
            larger = first;
        }
        else {
            larger = second;
        }
        return larger;
    }

    /// <summary>
    /// Performs the same copy as awvu for 56-byte elements grown through awye: with ato 3 and count
    /// 2, 112 bytes are written starting 112 bytes into the data.
    /// </summary>
    internal static unsafe uint awyd(KQAryGrowByN_4_64_0* self, KQAryGrowByN_4_64_0* src, uint len, uint bfrom, uint ato) {
        uint last, count;
        uint srcLen = (uint)*(int*)((nint)src + (nint)4U);
        if (len == 0U) {
            count = (srcLen - bfrom) + 1U;
        }
        else {
            count = len;
        }
        if (((bfrom + count) - 1U) > srcLen) {
            LogFatalError(DrareNoClassId.KQDBFAryDC, 2, 0);
        }
        last = (uint)*(int*)((nint)self + (nint)4U);
        if (count > 0U) {
            last = (ato + count) - 1U;
            if (last > (uint)*(int*)((nint)self + (nint)8U)) {
                awye(self, last);
            }
            if (last > (uint)*(int*)((nint)self + (nint)8U)) {
                LogFatalError(DrareNoClassId.KQDBByteAryDC, 2, 0);
            }
            *(int*)((nint)self + (nint)4U) = (int)last;
            memmove((*(int*)((nint)self + (nint)16U) + (int)(ato * 56U)) - 56, (*(int*)((nint)src + (nint)16U) + (int)(bfrom * 56U)) - 56, count * 56U);
        }
        return last;
    }

    internal static float awyf(float first, float second) {
        float larger;
        if (first > second) {
            larger = first;
        }
        else {
            larger = second;
        }
        return larger;
    }

    internal static float awyg(float first, float second) {
        float smaller;
        if (first < second) {
            smaller = first;
        }
        else {
            smaller = second;
        }
        return smaller;
    }

    internal static double awyh(double first, double second) {
        double smaller;
        if (first < second) {
            smaller = first;
        }
        else {
            smaller = second;
        }
        return smaller;
    }

    internal static void awyj() {
        nfa = System.Math.Sqrt(2.0);
    }

    internal static void awyk() {
        nei = System.Math.Sqrt(3.0);
    }

    internal static void awyl() {
        ney = 1.0 / nfa;
    }

    internal static void awym() {
        ner = (float)ngk;
    }

    internal static void awyn() {
        nek = (float)ngg;
    }

    internal static void awyo() {
        ngo = (float)ndy;
    }

    internal static void awyp() {
        nec = (float)nfk;
    }

    /// <summary>
    /// Copies all five doubles of the box, 40 bytes, and returns self. The second awyq overload
    /// fills the same five fields from x, y, w, h and p, and awyr is the copy without a return
    /// value.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe KSimpleBox* awyq(KSimpleBox* self, KSimpleBox* src) {
        *(double*)self = *(double*)src;
        *(double*)((nint)self + (nint)8U) = *(double*)((nint)src + (nint)8U);
        *(double*)((nint)self + (nint)16U) = *(double*)((nint)src + (nint)16U);
        *(double*)((nint)self + (nint)24U) = *(double*)((nint)src + (nint)24U);
        *(double*)((nint)self + (nint)32U) = *(double*)((nint)src + (nint)32U);
        return self;
    }

    internal static unsafe KSimpleBox* awyq(KSimpleBox* box, double x, double y, double w, double h, double p) {
        *(double*)box = x;
        *(double*)((nint)box + (nint)8U) = y;
        *(double*)((nint)box + (nint)16U) = w;
        *(double*)((nint)box + (nint)24U) = h;
        *(double*)((nint)box + (nint)32U) = p;
        return box;
    }

    internal static unsafe void awyr(KSimpleBox* self, KSimpleBox* src) {
        *(double*)self = *(double*)src;
        *(double*)((nint)self + (nint)8U) = *(double*)((nint)src + (nint)8U);
        *(double*)((nint)self + (nint)16U) = *(double*)((nint)src + (nint)16U);
        *(double*)((nint)self + (nint)24U) = *(double*)((nint)src + (nint)24U);
        *(double*)((nint)self + (nint)32U) = *(double*)((nint)src + (nint)32U);
    }

    /// <summary>
    /// awyv returns the count at offset 36, awyw reports whether it is zero, and awyx returns false
    /// without reading anything.
    /// </summary>
    internal static unsafe uint awyv(KI4Intrvals* intervals) {
        return (uint)*(int*)((nint)intervals + (nint)36U);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool awyw(KI4Intrvals* intervals) {
        return (byte)((*(int*)((nint)intervals + (nint)36U) == 0 ? 1 : 0)) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool awyx(KI4Intrvals* intervals) {
        return false;
    }

    /// <summary>
    /// Passes lgd as a KQDBObj to bgra, together with u and the type id QTySgd.
    /// </summary>
    internal static unsafe void awze(DBs.KQDBLgd* lgd, DBs.DBsU u) {
        bgra((DBs.KQDBObj*)lgd, u, DBs.TypeId.QDaTy.QTySgd);
    }

    /// <summary>
    /// awzg, awzh, awzi, awzj and awzq ignore their arguments and return fixed values, 0 or false;
    /// s and v are not written.
    /// </summary>
    internal static unsafe int awzg(DBs.KQDBLgd* lgd) {
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool awzh(DBs.KQDBLgd* lgd, int dsc, KString* s) {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool awzi(DBs.KQDBLgd* lgd, int dsc, KString* s) {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool awzj(DBs.KQDBLgd* lgd, int dsc, double* v) {
        return false;
    }

    /// <summary>
    /// Reads a flag byte 104 bytes before the address it is given, so lgd has to point inside a
    /// larger object that starts at least that far earlier.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool awzp(DBs.KQDBLgd* lgd) {
        return *(byte*)((nint)lgd - (nint)104U) != 0;
    }

    internal static unsafe uint awzq(DBs.KQDBLgd* lgd, uint dscpos) {
        return 0U;
    }

    /// <summary>
    /// Gives the byte offset of the 8-byte slot dscpos, counted from 1: dscpos 1 gives 0 and dscpos
    /// 3 gives 16. dscpos 0 wraps in unsigned arithmetic to 4294967288.
    /// </summary>
    internal static unsafe uint awzr(DBs.KQDBLgd* lgd, uint dscpos) {
        return dscpos * 8U - 8U;
    }

    /// <summary>
    /// awzs and awzt log a fatal error, with codes 2 and 3, and then return 0 to the caller.
    /// </summary>
    internal static unsafe uint awzs(DBs.KQDBLgd* lgd, uint dscpos) {
        LogFatalError(DrareNoClassId.KQDBMDFaryDC, 2, 0);
        return 0U;
    }

    internal static unsafe uint awzt(DBs.KQDBLgd* lgd, uint dscpos) {
        LogFatalError(DrareNoClassId.KQDBMDFaryDC, 3, 0);
        return 0U;
    }

    internal static unsafe DBs.TypeId.QDaTy awzv(DBs.KQDBLgd* lgd) {
        return DBs.TypeId.QDaTy.QTySgd;
    }

    /// <summary>
    /// Writes through bheg, handing it the int at offset 36 of sio, the string and the crlf flag,
    /// and returns bheg's result.
    /// </summary>
    internal static unsafe int awzy(KSio* sio, KString* s, [MarshalAs(UnmanagedType.U1)] bool crlf) {
        return bheg(*(int*)((nint)sio + (nint)36U), s, crlf);
    }

    internal static void awzz() {
        nen = nel;
    }

    internal static void axaa() {
        ned = ngg * 0.016666666666666666;
    }

    internal static void axab() {
        neu = ngg * 0.016666666666666666;
    }

    /// <summary>
    /// Returns true when the int at offset 16 is nonzero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool axac(KPriPloSrv* server) {
        int flag;
        if (*(int*)((nint)server + (nint)16U) == 0) {
            flag = 0;
        }
        else {
            flag = 1;
        }
        return (byte)flag != 0;
    }

    /// <summary>
    /// Returns the string embedded at offset 316, a pointer into value rather than a copy.
    /// </summary>
    internal static unsafe KString* axaf(DBs.KQDBLong* value) {
        return (KString*)((nint)value + (nint)316U);
    }

    internal static void axaz() {
        nia = System.Math.Sqrt(2.0);
    }

    internal static void axba() {
        nhn = System.Math.Sqrt(3.0);
    }

    internal static void axbb() {
        nhy = 1.0 / nia;
    }

    internal static void axbc() {
        nht = (float)niw;
    }

    internal static void axbd() {
        nhp = (float)nit;
    }

    internal static void axbe() {
        niy = (float)nhf;
    }

    internal static void axbf() {
        nhj = (float)nif;
    }

    internal static void axbh() {
        nhr = nhq;
    }

    internal static void axbi() {
        nhk = nit * 0.016666666666666666;
    }

    internal static void axbj() {
        nhv = nit * 0.016666666666666666;
    }

    internal static void axbk() {
        nkc = System.Math.Sqrt(2.0);
    }

    internal static void axbl() {
        njp = System.Math.Sqrt(3.0);
    }

    internal static void axbm() {
        nka = 1.0 / nkc;
    }

    internal static void axbn() {
        njv = (float)nkz;
    }

    internal static void axbo() {
        njr = (float)nkw;
    }

    internal static void axbp() {
        nlb = (float)njg;
    }

    internal static void axbq() {
        njk = (float)nkh;
    }

    internal static void axbr() {
        njt = njs;
    }

    internal static void axbs() {
        njl = nkw * 0.016666666666666666;
    }

    internal static void axbt() {
        njx = nkw * 0.016666666666666666;
    }

    internal static void axbu() {
        nmg = System.Math.Sqrt(2.0);
    }

    internal static void axbv() {
        nlv = System.Math.Sqrt(3.0);
    }

    internal static void axbw() {
        nmc = 1.0 / nmg;
    }

    internal static void axbx() {
        nlz = (float)nnr;
    }

    internal static void axby() {
        nlx = (float)nnk;
    }

    internal static void axbz() {
        nnu = (float)nlk;
    }

    internal static void axca() {
        nlq = (float)nmm;
    }

    /// <summary>
    /// Stores the type at offset 8 as its int value.
    /// </summary>
    internal static unsafe void axcb(KBaseGeoEle* ele, KBaseGeoEle.GeoTyp t) {
        *((int*)((nint)ele + (nint)8U)) = (int)t;
    }

    /// <summary>
    /// The int at offset 1028 points to a block of nine doubles holding three triples: axch fills
    /// the first from xyz, axci the second at byte 24 from uvw, and axcj the third at byte 48 from
    /// lmn. Each takes the KV3 coordinates from offsets 8, 16 and 24.
    /// </summary>
    internal static unsafe void axch(DBs.KQDBEle* ele, KV3* xyz) {
        double* target = (double*)(*((int*)((nint)ele + (nint)1028U)));
        *target = *(double*)((nint)xyz + (nint)8U);
        *(double*)((nint)target + (nint)8U) = *(double*)((nint)xyz + (nint)16U);
        *(double*)((nint)target + (nint)16U) = *(double*)((nint)xyz + (nint)24U);
    }

    internal static unsafe void axci(DBs.KQDBEle* ele, KV3* uvw) {
        double* target = (double*)(*((int*)((nint)ele + (nint)1028U)) + 24);
        *target = *(double*)((nint)uvw + (nint)8U);
        *(double*)((nint)target + (nint)8U) = *(double*)((nint)uvw + (nint)16U);
        *(double*)((nint)target + (nint)16U) = *(double*)((nint)uvw + (nint)24U);
    }

    internal static unsafe void axcj(DBs.KQDBEle* ele, KV3* lmn) {
        double* target = (double*)(*((int*)((nint)ele + (nint)1028U)) + 48);
        *target = *(double*)((nint)lmn + (nint)8U);
        *(double*)((nint)target + (nint)8U) = *(double*)((nint)lmn + (nint)16U);
        *(double*)((nint)target + (nint)16U) = *(double*)((nint)lmn + (nint)24U);
    }

    /// <summary>
    /// Returns true without reading or writing any argument.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool axcu(K3DGeoAny* geo, KI3DPoint* inpt, KP3* lp, KD3* sdi, double* abw) {
        return true;
    }

    /// <summary>
    /// Clears the int at offset 664.
    /// </summary>
    internal static unsafe void axcv(K3DGeoAny* geo) {
        *((int*)((nint)geo + (nint)664U)) = 0;
    }

    internal static unsafe void axcy(K3DGeoAny* geo) {
        auop((K3DGeoEle*)geo);
    }

    /// <summary>
    /// Elements are 44 bytes wide and counted from 1: i = 1 is the data pointer and i = 2 lies 44
    /// bytes in. axdg computes the same address.
    /// </summary>
    internal static unsafe OCAS.KOCXDEDocRef* axde(KOCXDEDocArray* docs, uint i) {
        return (OCAS.KOCXDEDocRef*)(*((int*)((nint)docs + (nint)16U)) + (int)(i * 44U) - 44);
    }

    internal static unsafe OCAS.KOCXDEDocRef* axdg(KOCXDEDocArray* docs, uint i) {
        return (OCAS.KOCXDEDocRef*)(*((int*)((nint)docs + (nint)16U)) + (int)(i * 44U) - 44);
    }

    /// <summary>
    /// Performs the same copy as awvu for 44-byte elements grown through axdj; a copy of 3 elements
    /// moves 132 bytes.
    /// </summary>
    internal static unsafe uint axdh(KOCXDEDocArray* self, KOCXDEDocArray* src, uint len, uint bfrom, uint ato) {
        uint last, count;
        uint srcLen = (uint)*(int*)((nint)src + (nint)4U);
        if (len == 0U) {
            count = (srcLen - bfrom) + 1U;
        }
        else {
            count = len;
        }
        if (((bfrom + count) - 1U) > srcLen) {
            LogFatalError(DrareNoClassId.KQDBFAryDC, 2, 0);
        }
        last = (uint)*(int*)((nint)self + (nint)4U);
        if (count > 0U) {
            last = (ato + count) - 1U;
            if (last > (uint)*(int*)((nint)self + (nint)8U)) {
                axdj(self, last);
            }
            if (last > (uint)*(int*)((nint)self + (nint)8U)) {
                LogFatalError(DrareNoClassId.KQDBByteAryDC, 2, 0);
            }
            *(int*)((nint)self + (nint)4U) = (int)last;
            memmove((*(int*)((nint)self + (nint)16U) + (int)(ato * 44U)) - 44, (int)(bfrom * 44U) + *(int*)((nint)src + (nint)16U) - 44, count * 44U);
        }
        return last;
    }

    /// <summary>
    /// Returns the used length at offset 4.
    /// </summary>
    internal static unsafe uint axdi(KOCXDEDocArray* docs) {
        return (uint)*(int*)((nint)docs + (nint)4U);
    }

    /// <summary>
    /// Only the two strings are copied, each through StringAssign; the other bytes of self are left as they
    /// were.
    /// </summary>
    internal static unsafe OCAS.KOCXDEDocRef* axdk(OCAS.KOCXDEDocRef* self, OCAS.KOCXDEDocRef* src) {
        StringAssign((KString*)((nint)self + (nint)4U), (KString*)((nint)src + (nint)4U));
        StringAssign((KString*)((nint)self + (nint)24U), (KString*)((nint)src + (nint)24U));
        return self;
    }

    internal static void axdp() {
        nph = System.Math.Sqrt(2.0);
    }

    internal static void axdq() {
        nos = System.Math.Sqrt(3.0);
    }

    internal static void axdr() {
        npf = 1.0 / nph;
    }

    internal static void axds() {
        npa = (float)nqe;
    }

    internal static void axdt() {
        nov = (float)nqb;
    }

    internal static void axdu() {
        nqg = (float)noj;
    }

    internal static void axdv() {
        non = (float)npm;
    }

    internal static void axdx() {
        noy = nox;
    }

    /// <summary>
    /// Scales nqb by 1/60, so 30 gives 0.5; axdz stores the same value in npc.
    /// </summary>
    internal static void axdy() {
        noo = nqb * 0.016666666666666666;
    }

    internal static void axdz() {
        npc = nqb * 0.016666666666666666;
    }

    /// <summary>
    /// Sets the int at offset 616 to 1.
    /// </summary>
    internal static unsafe void axea(KQBaseIpState* state) {
        *((int*)((nint)state + (nint)616U)) = 1;
    }

    internal static void axeb() {
        nrl = System.Math.Sqrt(2.0);
    }

    internal static void axec() {
        nqy = System.Math.Sqrt(3.0);
    }

    internal static void axed() {
        nrj = 1.0 / nrl;
    }

    internal static void axee() {
        nre = (float)nsh;
    }

    internal static void axef() {
        nra = (float)nse;
    }

    internal static void axeg() {
        nsj = (float)nqp;
    }

    internal static void axeh() {
        nqt = (float)nrq;
    }

    internal static void axei() {
        nrc = nrb;
    }

    internal static void axej() {
        nqu = nse * 0.016666666666666666;
    }

    internal static void axek() {
        nrg = nse * 0.016666666666666666;
    }

    internal static void axel() {
        ntm = System.Math.Sqrt(2.0);
    }

    internal static void axem() {
        nsz = System.Math.Sqrt(3.0);
    }

    internal static void axen() {
        ntk = 1.0 / ntm;
    }

    internal static void axeo() {
        ntf = (float)nui;
    }

    internal static void axep() {
        ntb = (float)nuf;
    }

    internal static void axeq() {
        nuk = (float)nsr;
    }

    internal static void axer() {
        nsv = (float)ntr;
    }

    internal static void axes() {
        ntd = ntc;
    }

    internal static void axet() {
        nsw = nuf * 0.016666666666666666;
    }

    internal static void axeu() {
        nth = nuf * 0.016666666666666666;
    }

    /// <summary>
    /// The last three setters fill nvg with the square root of 2, nuy with the square root of 3 and
    /// nve with 1 / nvg, so axev must run before axex.
    /// </summary>
    internal static void axev() {
        nvg = System.Math.Sqrt(2.0);
    }

    internal static void axew() {
        nuy = System.Math.Sqrt(3.0);
    }

    internal static void axex() {
        nve = 1.0 / nvg;
    }
}
