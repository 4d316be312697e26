/*
 * Reads and writes fields of unmanaged curve, spline, array and KQDB* record structures through
 * raw pointers at fixed byte offsets, so every method depends on the exact memory layout of those
 * structures. The 3D B-spline setters write each value into the spline's own field and into three
 * embedded blocks at offsets 40, 560 and 1080. Each of those blocks repeats the 1D spline layout:
 * base+484/485 are the flags, base+480 and base+476 the counts, base+236/296/416 the vector slots.
 * The growable arrays keep a count at +4, a capacity at +8 and a data pointer at +16. The
 * parameterless static initializers come in groups, and some read a field set by an earlier one in
 * the same group, so their order matters.
 */
using System;
using System.Runtime.InteropServices;
using DBs;
using OCAS;

internal unsafe partial class Module1 {
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bepy(KSysBaseCurve* a) {
        return *(int*)((byte*)a + 8) == 0 ? true : false;
    }
    /// <summary>
    /// Stores the CrvPar value as an int at +8, so bepy then returns true only if cvp is the enum
    /// member whose value is 0.
    /// </summary>
    internal static void bepz(KSysBaseCurve* a, CrvPar cvp) {
        *(int*)((byte*)a + 8) = (int)cvp;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool beqa(KSysBaseCurve* a) {
        return *(byte*)((byte*)a + 4) != 0;
    }
    internal static void beqb(KSysBaseCurve* a, [MarshalAs(UnmanagedType.U1)] bool y) {
        *(bool*)((byte*)a + 4) = y;
    }
    /// <summary>
    /// beqh and beqi set the adjacent one-byte flags at 485 and 484. beqq resets both of them to
    /// false.
    /// </summary>
    internal static void beqh(K1DBSpline* a, [MarshalAs(UnmanagedType.U1)] bool b) {
        *(bool*)((byte*)a + 485) = b;
    }
    internal static void beqi(K1DBSpline* a, [MarshalAs(UnmanagedType.U1)] bool yn) {
        *(bool*)((byte*)a + 484) = yn;
    }
    /// <summary>
    /// Stores o at 480. beqq puts this field back to 4.
    /// </summary>
    internal static void beqj(K1DBSpline* a, uint o) {
        *(int*)((byte*)a + 480) = (int)o;
    }
    /// <summary>
    /// Takes the address 4 bytes into c, or null when c is null, and passes it to armb as the
    /// source for the spline member at 356+4. The call is skipped when the two addresses are equal,
    /// so passing the spline's own member back in does nothing.
    /// </summary>
    internal static void beqk(K1DBSpline* a, KVec* c) {
        KVec* y;
        if (c != null) {
            y = (KVec*)((byte*)c + 4);
        }
        else {
            y = null;
        }
        if ((byte*)((byte*)a + 356 + 4) != (byte*)y) {
            armb((bk*)((byte*)a + 356 + 4), (bk*)y);
        }
    }
    /// <summary>
    /// Expects k to be non-null, since it reads k+4 and the int at k+8 without a check. The int at
    /// k+8 is copied into the spline's field at 476 after the vector step, and beqq resets that
    /// field to 0.
    /// </summary>
    internal static void beql(K1DBSpline* a, KVec* k) {
        KVec* v = (KVec*)((byte*)k + 4);
        uint e = (uint)*(int*)((byte*)k + 8);
        if ((byte*)((byte*)a + 236 + 4) != (byte*)v) {
            armb((bk*)((byte*)a + 236 + 4), (bk*)v);
        }
        *(int*)((byte*)a + 476) = (int)e;
    }
    /// <summary>
    /// Same pattern as beqk, for the member at 296+4. A null m passes null as the source.
    /// </summary>
    internal static void beqm(K1DBSpline* a, KVec* m) {
        KVec* v;
        if (m != null) {
            v = (KVec*)((byte*)m + 4);
        }
        else {
            v = null;
        }
        if ((byte*)((byte*)a + 296 + 4) != (byte*)v) {
            armb((bk*)((byte*)a + 296 + 4), (bk*)v);
        }
    }
    /// <summary>
    /// Same pattern as beqk, for the member at 416+4.
    /// </summary>
    internal static void beqn(K1DBSpline* a, KVec* w) {
        KVec* v;
        if (w != null) {
            v = (KVec*)((byte*)w + 4);
        }
        else {
            v = null;
        }
        if ((byte*)((byte*)a + 416 + 4) != (byte*)v) {
            armb((bk*)((byte*)a + 416 + 4), (bk*)v);
        }
    }
    /// <summary>
    /// Gives fixed answers that do not depend on a. A K1DBSpline always reports BSpline and Dim1D.
    /// </summary>
    internal static KSysBaseCurve.CurveRprs beqo(K1DBSpline* a) {
        return KSysBaseCurve.CurveRprs.BSpline;
    }
    internal static KSysBaseCurve.CurveDim beqp(K1DBSpline* a) {
        return KSysBaseCurve.CurveDim.Dim1D;
    }
    /// <summary>
    /// Puts the spline back to its reset state: 480 becomes 4, the flags at 484/485 become false
    /// and the count at 476 becomes 0. The VecClear calls at 240, 300, 360 and 420 hit exactly the
    /// slots that beql, beqm, beqk and beqn fill (236+4, 296+4, 356+4, 416+4), so those assignments
    /// are undone too.
    /// </summary>
    internal static void beqq(K1DBSpline* a) {
        *(int*)((byte*)a + 480) = 4;
        *(bool*)((byte*)a + 484) = false;
        *(int*)((byte*)a + 476) = 0;
        *(bool*)((byte*)a + 485) = false;
        VecClear((bk*)((byte*)a + 120));
        // The embedded KMmn at 48 is reset separately: arkh is called with 0 on its member at +4,
        // and then its ints at 28 and 32 are zeroed.
        KMmn* m = (KMmn*)((byte*)a + 48);
        arkh((bk*)((byte*)m + 4), 0);
        *(int*)((byte*)m + 28) = 0;
        *(int*)((byte*)m + 32) = 0;
        VecClear((bk*)((byte*)a + 240));
        VecClear((bk*)((byte*)a + 300));
        VecClear((bk*)((byte*)a + 360));
        VecClear((bk*)((byte*)a + 420));
        VecClear((bk*)((byte*)a + 180));
    }
    /// <summary>
    /// A K3DCurve reports Generic and Dim3D, whatever a points at.
    /// </summary>
    internal static KSysBaseCurve.CurveRprs beqv(K3DCurve* a) {
        return KSysBaseCurve.CurveRprs.Generic;
    }
    internal static KSysBaseCurve.CurveDim beqw(K3DCurve* a) {
        return KSysBaseCurve.CurveDim.Dim3D;
    }
    /// <summary>
    /// Writes b to the spline's own flag at 1840 and to 524, 1044 and 1564. Those are 40+484,
    /// 560+484 and 1080+484, the 484 flag of each embedded block, so all four stay equal. berc
    /// reads back only 1840.
    /// </summary>
    internal static void berb(K3DBSpline* a, [MarshalAs(UnmanagedType.U1)] bool b) {
        *(bool*)((byte*)a + 1840) = b;
        *(bool*)((byte*)a + 524) = b;
        *(bool*)((byte*)a + 1044) = b;
        *(bool*)((byte*)a + 1564) = b;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool berc(K3DBSpline* a) {
        return *(byte*)((byte*)a + 1840) != 0;
    }
    /// <summary>
    /// Copies o into 1844 and into 520, 1040 and 1560, which is base+480 of each embedded block.
    /// bere returns only the 1844 copy.
    /// </summary>
    internal static void berd(K3DBSpline* a, uint o) {
        *(int*)((byte*)a + 1844) = (int)o;
        *(int*)((byte*)a + 520) = (int)o;
        *(int*)((byte*)a + 1040) = (int)o;
        *(int*)((byte*)a + 1560) = (int)o;
    }
    internal static uint bere(K3DBSpline* a) {
        return (uint)*(int*)((byte*)a + 1844);
    }
    /// <summary>
    /// Same fan-out as berb, for the flag at 1864 and the 485 flag of each block (525, 1045, 1565).
    /// </summary>
    internal static void berf(K3DBSpline* a, [MarshalAs(UnmanagedType.U1)] bool b) {
        *(bool*)((byte*)a + 1864) = b;
        *(bool*)((byte*)a + 525) = b;
        *(bool*)((byte*)a + 1045) = b;
        *(bool*)((byte*)a + 1565) = b;
    }
    /// <summary>
    /// Sets p's count at +8 to 0 and then, when the int at a+1608 is at least 1, calls ayml that
    /// many times on p+4. Each call passes *src plus a step that grows by 32, and src itself does
    /// not move. For example, with u=3 and *src=100 the calls get 100, 132 and 164. With u=0 p is
    /// simply left empty.
    /// </summary>
    internal static void berg(K3DBSpline* a, KXYZAry* p) {
        uint m;
        int k;
        uint u = (uint)*(int*)((byte*)a + 1608);
        *(int*)((byte*)p + 8) = 0;
        if (u >= 1) {
            ka* src = (ka*)((byte*)a + 1604 + 16);
            ka* dst = (ka*)((byte*)p + 4);
            k = 32;
            m = u;
            do {
                ayml(dst, k + *(int*)src - 32);
                k += 32;
                --m;
            } while (m > 0);
        }
    }
    /// <summary>
    /// Copies in the opposite direction to the setters: the spline's member at 1660+4 is the source
    /// and k+4 is the destination. The armb call is skipped when both addresses are the same.
    /// </summary>
    internal static void berh(K3DBSpline* a, KVec* k) {
        KVec* d = (KVec*)((byte*)a + 1660);
        KVec* v;
        if (d != null) {
            v = (KVec*)((byte*)d + 4);
        }
        else {
            v = null;
        }
        if ((byte*)((byte*)k + 4) != (byte*)v) {
            armb((bk*)((byte*)k + 4), (bk*)v);
        }
    }
    /// <summary>
    /// Reads the member at 1720+4 out into m+4 in the same way berh does.
    /// </summary>
    internal static void beri(K3DBSpline* a, KVec* m) {
        KVec* d = (KVec*)((byte*)a + 1720);
        KVec* v;
        if (d != null) {
            v = (KVec*)((byte*)d + 4);
        }
        else {
            v = null;
        }
        if ((byte*)((byte*)m + 4) != (byte*)v) {
            armb((bk*)((byte*)m + 4), (bk*)v);
        }
    }
    /// <summary>
    /// Reads the member at 1780+4 out into w+4 in the same way berh does.
    /// </summary>
    internal static void berj(K3DBSpline* a, KVec* w) {
        KVec* d = (KVec*)((byte*)a + 1780);
        KVec* v;
        if (d != null) {
            v = (KVec*)((byte*)d + 4);
        }
        else {
            v = null;
        }
        if ((byte*)((byte*)w + 4) != (byte*)v) {
            armb((bk*)((byte*)w + 4), (bk*)v);
        }
    }
    /// <summary>
    /// Assigns k's vector to the spline's slot at 1660+4, then repeats beql's step for each
    /// embedded block. For each one it fills the vector at base+236+4 and copies the int at k+8
    /// into base+476. k must not be null, because k+8 is read directly.
    /// </summary>
    internal static void berl(K3DBSpline* a, KVec* k) {
        KVec* v;
        if (k != null) {
            v = (KVec*)((byte*)k + 4);
        }
        else {
            v = null;
        }
        if ((byte*)((byte*)a + 1660 + 4) != (byte*)v) {
            armb((bk*)((byte*)a + 1660 + 4), (bk*)v);
        }
        uint eg = (uint)*(int*)((byte*)k + 8);
        KVec* hz = (KVec*)((byte*)k + 4);
        if ((byte*)((byte*)a + 40 + 236 + 4) != (byte*)hz) {
            armb((bk*)((byte*)a + 40 + 236 + 4), (bk*)hz);
        }
        *(int*)((byte*)a + 40 + 476) = (int)eg;
        uint cf = (uint)*(int*)((byte*)k + 8);
        hz = (KVec*)((byte*)k + 4);
        if ((byte*)((byte*)a + 560 + 236 + 4) != (byte*)hz) {
            armb((bk*)((byte*)a + 560 + 236 + 4), (bk*)hz);
        }
        *(int*)((byte*)a + 560 + 476) = (int)cf;
        uint sj = (uint)*(int*)((byte*)k + 8);
        hz = (KVec*)((byte*)k + 4);
        if ((byte*)((byte*)a + 1080 + 236 + 4) != (byte*)hz) {
            armb((bk*)((byte*)a + 1080 + 236 + 4), (bk*)hz);
        }
        *(int*)((byte*)a + 1080 + 476) = (int)sj;
    }
    /// <summary>
    /// Assigns m's vector to the slot at 1720+4 and to 336+4, 856+4 and 1376+4, which is beqm's
    /// 296+4 slot in each block. A null m makes every copy use a null source.
    /// </summary>
    internal static void berm(K3DBSpline* a, KVec* m) {
        KVec* oh;
        KVec* gj;
        if (m != null) {
            oh = (KVec*)((byte*)m + 4);
        }
        else {
            oh = null;
        }
        if ((byte*)((byte*)a + 1720 + 4) != (byte*)oh) {
            armb((bk*)((byte*)a + 1720 + 4), (bk*)oh);
        }
        if (m != null) {
            gj = (KVec*)((byte*)m + 4);
        }
        else {
            gj = null;
        }
        if ((byte*)((byte*)a + 336 + 4) != (byte*)gj) {
            armb((bk*)((byte*)a + 336 + 4), (bk*)gj);
        }
        if (m != null) {
            oh = (KVec*)((byte*)m + 4);
        }
        else {
            oh = null;
        }
        if ((byte*)((byte*)a + 856 + 4) != (byte*)oh) {
            armb((bk*)((byte*)a + 856 + 4), (bk*)oh);
        }
        if (m != null) {
            gj = (KVec*)((byte*)m + 4);
        }
        else {
            gj = null;
        }
        if ((byte*)((byte*)a + 1376 + 4) != (byte*)gj) {
            armb((bk*)((byte*)a + 1376 + 4), (bk*)gj);
        }
    }
    /// <summary>
    /// Assigns w's vector to the slot at 1780+4 and to beqn's 416+4 slot in each block (456+4,
    /// 976+4, 1496+4), following the same null rule as berm.
    /// </summary>
    internal static void bern(K3DBSpline* a, KVec* w) {
        KVec* km;
        KVec* gj;
        if (w != null) {
            km = (KVec*)((byte*)w + 4);
        }
        else {
            km = null;
        }
        if ((byte*)((byte*)a + 1780 + 4) != (byte*)km) {
            armb((bk*)((byte*)a + 1780 + 4), (bk*)km);
        }
        if (w != null) {
            gj = (KVec*)((byte*)w + 4);
        }
        else {
            gj = null;
        }
        if ((byte*)((byte*)a + 456 + 4) != (byte*)gj) {
            armb((bk*)((byte*)a + 456 + 4), (bk*)gj);
        }
        if (w != null) {
            km = (KVec*)((byte*)w + 4);
        }
        else {
            km = null;
        }
        if ((byte*)((byte*)a + 976 + 4) != (byte*)km) {
            armb((bk*)((byte*)a + 976 + 4), (bk*)km);
        }
        if (w != null) {
            gj = (KVec*)((byte*)w + 4);
        }
        else {
            gj = null;
        }
        if ((byte*)((byte*)a + 1496 + 4) != (byte*)gj) {
            armb((bk*)((byte*)a + 1496 + 4), (bk*)gj);
        }
    }
    /// <summary>
    /// bero and berp store plain doubles at 1848 and 1856. No embedded copies are made.
    /// </summary>
    internal static void bero(K3DBSpline* a, double val) {
        *(double*)((byte*)a + 1848) = val;
    }
    internal static void berp(K3DBSpline* a, double val) {
        *(double*)((byte*)a + 1856) = val;
    }
    internal static KSysBaseCurve.CurveRprs berq(K3DBSpline* a) {
        return KSysBaseCurve.CurveRprs.BSpline;
    }
    /// <summary>
    /// The Bezier setters write a flag at 8 and doubles at 16 and 24.
    /// </summary>
    internal static void berw(K3DBezier* a, [MarshalAs(UnmanagedType.U1)] bool b) {
        *(bool*)((byte*)a + 8) = b;
    }
    internal static void besc(K3DBezier* a, double val) {
        *(double*)((byte*)a + 16) = val;
    }
    internal static void besd(K3DBezier* a, double val) {
        *(double*)((byte*)a + 24) = val;
    }
    /// <summary>
    /// Calls awqm on the same pointer viewed as a TopoDS_Edge and returns it unchanged, so callers
    /// can chain the call.
    /// </summary>
    internal static KBaseTopoDSEdge* awpr(KBaseTopoDSEdge* a) {
        awqm((TopoDS_Edge*)a);
        return a;
    }
    /// <summary>
    /// Appends one 40-byte element. avhr is called with the new count before the count is stored,
    /// and only when that count exceeds the capacity at +8. The data pointer at +16 is read after
    /// that, so it sees any buffer avhr set up. Example: count 3 and capacity 3 give z=4, then
    /// avhr(a,4) runs, element 4 at data+120 is written and 4 is returned.
    /// </summary>
    internal static uint bese(yv* a, KV4* b) {
        uint z = (uint)(*(int*)((byte*)a + 4) + 1);
        if (z > (uint)*(int*)((byte*)a + 8)) {
            avhr(a, z);
        }
        *(int*)((byte*)a + 4) = (int)z;
        // Only the four doubles at +8..+32 are copied from b. The element's first 8 bytes are left
        // as they were.
        KV4* y = (KV4*)(*(byte**)((byte*)a + 16) + (int)z * 40 - 40);
        *(double*)((byte*)y + 8) = *(double*)((byte*)b + 8);
        *(double*)((byte*)y + 16) = *(double*)((byte*)b + 16);
        *(double*)((byte*)y + 24) = *(double*)((byte*)b + 24);
        *(double*)((byte*)y + 32) = *(double*)((byte*)b + 32);
        return (uint)*(int*)((byte*)a + 4);
    }
    /// <summary>
    /// Reserves the next slot with the same growth rule as bese but writes nothing into it. It
    /// returns the new 1-based index.
    /// </summary>
    internal static uint besf(yv* a) {
        uint z = (uint)(*(int*)((byte*)a + 4) + 1);
        if (z > (uint)*(int*)((byte*)a + 8)) {
            avhr(a, z);
        }
        *(int*)((byte*)a + 4) = (int)z;
        return z;
    }
    internal static void besg() {
        // besg, besh and besi form one group: besi reads aktp, so it yields 1/sqrt(2) only after
        // besg has run.
        aktp = Math.Sqrt(2);
    }
    internal static void besh() {
        akth = Math.Sqrt(3);
    }
    internal static void besi() {
        aktn = 1 / aktp;
    }
    internal static void besj() {
        // besj to besm store their source values rounded to single precision by the float cast,
        // which keeps about 7 significant digits.
        aktk = (float)akuh;
    }
    internal static void besk() {
        aktj = (float)akuf;
    }
    internal static void besl() {
        akuj = (float)akta;
    }
    internal static void besm() {
        akte = (float)aktu;
    }
    internal static void besn() {
        // besn, beso and besp repeat the first group: besp divides by akvf, so besn must run
        // first.
        akvf = Math.Sqrt(2);
    }
    internal static void beso() {
        akux = Math.Sqrt(3);
    }
    internal static void besp() {
        akvd = 1 / akvf;
    }
    internal static void besq() {
        // besq to best round to float in the same way as besj to besm.
        akva = (float)akvx;
    }
    internal static void besr() {
        akuz = (float)akvv;
    }
    internal static void bess() {
        akvz = (float)akuq;
    }
    internal static void best() {
        akuu = (float)akvk;
    }
    internal static double* awlq(KV3* a, uint i) {
        // Returns the address of the zero-based i-th double, for example i=2 gives a+16. bizw
        // reads the value at that same position.
        return (double*)((byte*)a + (int)(i * 8));
    }
    internal static double bizw(KV3* a, uint i) {
        return *(double*)((byte*)a + i * 8);
    }
    internal static uint besu(KV7* a, uint i) {
        // Converts a 1-based index to a 0-based one and ignores a, so callers are expected to pass
        // i of at least 1.
        return i - 1;
    }
    internal static double besv(KV7* a, uint i) {
        // Reads the double at 8*i+8, which skips the first 8 bytes, so i=0 reads offset 8.
        return *(double*)((byte*)a + i * 8 + 8);
    }
    internal static void besw() {
        akyr = Math.Sqrt(2);
    }
    internal static void besx() {
        akxo = Math.Sqrt(3);
    }
    internal static void besy() {
        akym = 1 / akyr;
    }
    internal static void besz() {
        akyd = (float)aldn;
    }
    internal static void beta() {
        akxs = (float)alcq;
    }
    internal static void betb() {
        aldv = (float)akwm;
    }
    internal static void betc() {
        akwt = (float)akzg;
    }
    /// <summary>
    /// betf and betg have identical bodies and hand back the address 256 bytes into the record.
    /// </summary>
    internal static KQRAB* betf(KQDBSym* a) {
        KQRAB* b;
        if ((byte*)((byte*)a + 164) != null) {
            b = (KQRAB*)((byte*)a + 256);
        }
        else {
            b = null;
        }
        return b;
    }
    internal static KQRAB* betg(KQDBSym* a) {
        KQRAB* b;
        if ((byte*)((byte*)a + 164) != null) {
            b = (KQRAB*)((byte*)a + 256);
        }
        else {
            b = null;
        }
        return b;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool beth(KQDBSym* a, uint n) {
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool beti(KQDBSym* a) {
        return true;
    }
    internal static TypeId.QDaTy betk(KQDBSym* a) {
        return TypeId.QDaTy.QDaKQS;
    }
    /// <summary>
    /// KQDBCxc answers 16 here and false from every lookup below, whatever the dsc.
    /// </summary>
    internal static int betq(KQDBCxc* a) {
        return 16;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool betr(KQDBCxc* a, int dsc, KString* s) {
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bets(KQDBCxc* a, int dsc, KString* s) {
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bett(KQDBCxc* a, int dsc, double* v) {
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool betz(KQDBCxc* a) {
        return false;
    }
    internal static uint beua(KQDBCxc* a, uint dscpos) {
        return 0;
    }
    internal static uint beub(KQDBCxc* a, uint dscpos) {
        return 0;
    }
    internal static uint beuc(KQDBCxc* a, uint dscpos) {
        return 1;
    }
    internal static uint beud(KQDBCxc* a, uint dscpos) {
        // Reads the int 92 bytes before a, so a must point inside a larger block with at least
        // that many bytes before it.
        return (uint)*(int*)((byte*)a - 92);
    }
    internal static TypeId.QDaTy beuf(KQDBCxc* a) {
        return TypeId.QDaTy.QDaKQC;
    }
    /// <summary>
    /// Passes the record to bgra with QDaKQA, the same tag bevd returns. The other bgra callers
    /// below pair with their own type getters in the same way.
    /// </summary>
    internal static void beul(KQDBAxi* a, DBsU u) {
        bgra((KQDBObj*)a, u, TypeId.QDaTy.QDaKQA);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool beum(KQDBAxi* a, KString* s) {
        // Passes s, the int at a+92 and fixed arguments to bhcr, and returns true whatever bhcr
        // does.
        bhcr(s, 0, *(int*)((byte*)a + 92), 6, 0, 6, true);
        return true;
    }
    internal static int beun(KQDBAxi* a) {
        return 16;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool beuo(KQDBAxi* a, int dsc, KString* s) {
        // Only the exact code 21342 is answered, by copying the string 100 bytes before a into s.
        // Any other dsc returns false and leaves s unchanged.
        bool r = dsc == 21342;
        if (r) {
            StringAssign(s, (KString*)((byte*)a - 100));
        }
        return r;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool beuw(KQDBAxi* a) {
        return false;
    }
    internal static uint beux(KQDBAxi* a, uint dscpos) {
        // beux and beuy turn a 1-based dscpos into multiples of 4 and 8: dscpos 1 gives 0 for
        // both, and dscpos 3 gives 8 and 16.
        return dscpos * 4 - 4;
    }
    internal static uint beuy(KQDBAxi* a, uint dscpos) {
        return dscpos * 8 - 8;
    }
    internal static uint beuz(KQDBAxi* a, uint dscpos) {
        return 1;
    }
    internal static uint beva(KQDBAxi* a, uint dscpos) {
        // Reads the int 96 bytes before a.
        return (uint)*(int*)((byte*)a - 96);
    }
    internal static TypeId.QDaTy bevd(KQDBAxi* a) {
        return TypeId.QDaTy.QDaKQA;
    }
    internal static void bevi(KQDBEsy* a, DBsU u) {
        bgra((KQDBObj*)a, u, TypeId.QDaTy.QDaKQT);
    }
    /// <summary>
    /// bevj does nothing.
    /// </summary>
    internal static void bevj(KQDBEsy* a) {
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bevk(KQDBEsy* a, KString* s) {
        // Copies the string at a+8 into s and always reports success.
        StringAssign(s, (KString*)((byte*)a + 8));
        return true;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bevm(KQDBEsy* a, int dsc, KString* s) {
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bevn(KQDBEsy* a, int dsc, KString* s) {
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bevo(KQDBEsy* a, int dsc, double* v) {
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bevu(KQDBEsy* a) {
        // Any nonzero byte 100 bytes before a means true.
        return *(byte*)((byte*)a - 100) != 0;
    }
    internal static uint bevv(KQDBEsy* a, uint dscpos) {
        return dscpos * 4 - 4;
    }
    internal static uint bevw(KQDBEsy* a, uint dscpos) {
        return dscpos * 8 - 8;
    }
    internal static TypeId.QDaTy bewb(KQDBEsy* a) {
        return TypeId.QDaTy.QDaKQT;
    }
    internal static void bewh(KQDBCmm* a, DBsU u) {
        bgra((KQDBObj*)a, u, TypeId.QDaTy.QDaKQD);
    }
    /// <summary>
    /// For KQDBCmm, bewk is 0, every lookup fails and bewu is 0 for any dscpos.
    /// </summary>
    internal static int bewk(KQDBCmm* a) {
        return 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bewl(KQDBCmm* a, int dsc, KString* s) {
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bewm(KQDBCmm* a, int dsc, KString* s) {
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bewn(KQDBCmm* a, int dsc, double* v) {
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bewt(KQDBCmm* a) {
        // Reads the flag byte 104 bytes before a.
        return *(byte*)((byte*)a - 104) != 0;
    }
    internal static uint bewu(KQDBCmm* a, uint dscpos) {
        return 0;
    }
    internal static uint bewv(KQDBCmm* a, uint dscpos) {
        return dscpos * 8 - 8;
    }
    internal static uint beww(KQDBCmm* a, uint dscpos) {
        // beww and bewx give 3*dscpos-2 and 3*dscpos, the first and last of a run of three. For
        // example, dscpos 2 gives 4 through 6.
        return (dscpos - 1) * 3 + 1;
    }
    internal static uint bewx(KQDBCmm* a, uint dscpos) {
        return dscpos * 3;
    }
    internal static TypeId.QDaTy bexa(KQDBCmm* a) {
        return TypeId.QDaTy.QDaKQD;
    }
    /// <summary>
    /// Clears the item: doubles at 0 to 48 become 0 except +40, which ends up 1.0, and the ints at
    /// 56 and 60 become 0. The same pointer is returned, so the call can be used inline.
    /// </summary>
    internal static KQDBPtd.Item* bexd(KQDBPtd.Item* a) {
        *(double*)a = 0.0;
        *(double*)((byte*)a + 8) = 0.0;
        *(double*)((byte*)a + 16) = 0.0;
        *(double*)((byte*)a + 24) = 0.0;
        *(double*)((byte*)a + 32) = 0.0;
        *(double*)((byte*)a + 40) = 0.0;
        *(double*)((byte*)a + 40) = 1.0;
        *(double*)((byte*)a + 48) = 0.0;
        *(int*)((byte*)a + 56) = 0;
        *(int*)((byte*)a + 60) = 0;
        return a;
    }
    internal static int bexl(KQDBPtd* a) {
        return 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bexm(KQDBPtd* a, int dsc, KString* s) {
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bexn(KQDBPtd* a, int dsc, KString* s) {
        // Unlike its sibling lookups, which return false, bexn returns true for any dsc without
        // touching s.
        return true;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bexo(KQDBPtd* a, int dsc, double* v) {
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bexp(KQDBPtd* a) {
        // Reads the flag byte 140 bytes before a.
        return *(byte*)((byte*)a - 140) != 0;
    }
    internal static uint bexq(KQDBPtd* a, uint dscpos) {
        return dscpos * 4 - 4;
    }
    internal static uint bexr(KQDBPtd* a, uint dscpos) {
        // Gives dscpos*8+4, so dscpos 1 maps to 12 rather than the 0 produced by the other types'
        // dscpos*8-8.
        return dscpos * 8 + 4;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bexw(KQDBPtd* a) {
        return true;
    }
    internal static TypeId.QDaTy bexx(KQDBPtd* a) {
        return TypeId.QDaTy.QDaKQK;
    }
    /// <summary>
    /// beyc does nothing.
    /// </summary>
    internal static void beyc(KQDBTre* a) {
    }
    internal static void beyd(KQDBTre* a, DBsU u) {
        bgra((KQDBObj*)a, u, TypeId.QDaTy.QDaKQB);
    }
    internal static TypeId.QDaTy beyg(KQDBTre* a) {
        return TypeId.QDaTy.QDaKQB;
    }
    /// <summary>
    /// KQDBTol matches KQDBCmm's shape, except that beyx returns dscpos*4-4 where bewu returns 0.
    /// </summary>
    internal static void beyl(KQDBTol* a, DBsU u) {
        bgra((KQDBObj*)a, u, TypeId.QDaTy.QDaKQJ);
    }
    internal static void beym(KQDBTol* a) {
    }
    internal static int beyn(KQDBTol* a) {
        return 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool beyo(KQDBTol* a, int dsc, KString* s) {
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool beyp(KQDBTol* a, int dsc, KString* s) {
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool beyq(KQDBTol* a, int dsc, double* v) {
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool beyw(KQDBTol* a) {
        // Reads the flag byte 100 bytes before a.
        return *(byte*)((byte*)a - 100) != 0;
    }
    internal static uint beyx(KQDBTol* a, uint dscpos) {
        return dscpos * 4 - 4;
    }
    internal static uint beyy(KQDBTol* a, uint dscpos) {
        return dscpos * 8 - 8;
    }
    internal static uint beyz(KQDBTol* a, uint dscpos) {
        return (dscpos - 1) * 3 + 1;
    }
    internal static uint beza(KQDBTol* a, uint dscpos) {
        return dscpos * 3;
    }
    internal static TypeId.QDaTy bezd(KQDBTol* a) {
        return TypeId.QDaTy.QDaKQJ;
    }
    internal static uint bezi(dyj* a) {
        // Returns the element count stored at +4.
        return (uint)*(int*)((byte*)a + 4);
    }
    /// <summary>
    /// bezj and bezn have the same body. They call bezp only when len exceeds the capacity at +8
    /// and return the capacity afterwards, which callers can compare with len. The count is not
    /// changed.
    /// </summary>
    internal static uint bezj(dyj* a, uint len) {
        if (len > (uint)*(int*)((byte*)a + 8)) {
            bezp(a, len);
        }
        return (uint)*(int*)((byte*)a + 8);
    }
    internal static uint bezn(dyj* a, uint len) {
        if (len > (uint)*(int*)((byte*)a + 8)) {
            bezp(a, len);
        }
        return (uint)*(int*)((byte*)a + 8);
    }
    /// <summary>
    /// Copies z 64-byte elements from b, starting at 1-based bfrom, into a starting at 1-based ato.
    /// A len of 0 means "the rest of b": z = count - bfrom + 1. Example: b holds 10, bfrom=4 and
    /// len=0 give z=7, copying elements 4 to 10.
    /// </summary>
    internal static uint bezo(dyj* a, dyj* b, uint len, uint bfrom, uint ato) {
        uint s, z;
        uint y = (uint)*(int*)((byte*)b + 4);
        if (len == 0) {
            z = y - bfrom + 1;
        }
        else {
            z = len;
        }
        // A range that runs past b's count is reported through LogFatalError with code 57483.
        if (bfrom + z - 1 > y) {
            LogFatalError((DrareNoClassId)57483, 2, 0);
        }
        // a's count is set to ato+z-1 even if a held more elements before. For example, ato=2 and
        // z=7 leave the count at 8. When z is 0 a is not touched and its current count is
        // returned.
        s = (uint)*(int*)((byte*)a + 4);
        if (z > 0) {
            s = ato + z - 1;
            if (s > (uint)*(int*)((byte*)a + 8)) {
                bezp(a, s);
            }
            // If a is still smaller than s after bezp, LogFatalError is called with code 57355.
            if (s > (uint)*(int*)((byte*)a + 8)) {
                LogFatalError((DrareNoClassId)57355, 2, 0);
            }
            *(int*)((byte*)a + 4) = (int)s;
            // memmove is used because it allows overlapping ranges, so a and b may be the same
            // array.
            memmove(*(byte**)((byte*)a + 16) + (int)(ato * 64) - 64, *(byte**)((byte*)b + 16) + (int)(bfrom * 64) - 64, z * 64);
        }

        return s;
    }
    internal static void bffa() {
        // bffa, bffb and bffc follow the same group pattern: bffc divides by algi, which bffa
        // sets.
        algi = Math.Sqrt(2);
    }
    internal static void bffb() {
        alga = Math.Sqrt(3);
    }
    internal static void bffc() {
        algg = 1 / algi;
    }
    internal static void bffd() {
        // bffd to bffg round their source values to float like the other casting initializers.
        algd = (float)alha;
    }
    internal static void bffe() {
        algc = (float)algy;
    }
    internal static void bfff() {
        alhc = (float)alft;
    }
    internal static void bffg() {
        alfx = (float)algn;
    }
    internal static KQDBDscObj* LoadRWAnyDBDscObject(KState* state, KQDBName* objnam) {
        // Creates the object named by objnam first, then passes that same name, viewed as a
        // KIQNamBlk, with state to bhld and returns its result.
        CreateObjectInDBs(objnam);
        return bhld(state, (KIQNamBlk*)objnam);
    }
    internal static void bffh() {
        // Sets alhw to sqrt(2), like the first initializer of each group.
        alhw = Math.Sqrt(2);
    }
}
