/*
 * Provides small helpers that work on raw memory. Many parameterless methods fill static fields
 * with sqrt(2), sqrt(3), a reciprocal, a float copy of another static, or a value scaled by 1/60.
 * The rest read and write fixed byte offsets inside native records: name blocks, argument blocks,
 * interpreter state, file handles and timestamps. The name-block helpers share one layout of six
 * 20-byte string slots starting at offset 4 and six int slots starting at offset 124, and they
 * check slot numbers 1 to 6 before use. Several KQ6NBl accessors reach those slots through
 * negative offsets from a pointer 148 bytes past the base block. Other wrappers store a code into
 * a Cq_ioc record and then hand off to another routine.
 */
using System;
using DBs;

partial class Module1
{
    internal static void axpf()
    {
        // Multiplies by 1/60, so ovo = 120 gives oup = 2.
        oup = ovo * 0.016666666666666666;
    }

    internal static void axpg()
    {
        // Stores sqrt(2) ≈ 1.41421 in owv. axpi reads owv, so this must run first.
        owv = Math.Sqrt(2.0);
    }

    internal static void axph()
    {
        owi = Math.Sqrt(3.0);
    }

    internal static void axpi()
    {
        // Needs owv to hold sqrt(2) already. If owv is still 0, double division gives infinity
        // rather than throwing.
        owt = 1.0 / owv;
    }

    internal static void axpj()
    {
        // The cast narrows the double to float, which keeps only about seven significant digits.
        owo = (float)oxr;
    }

    internal static void axpk()
    {
        owk = (float)oxo;
    }

    internal static void axpl()
    {
        oxt = (float)owa;
    }

    internal static void axpm()
    {
        owe = (float)oxa;
    }

    internal static void axpn()
    {
        owm = owl;
    }

    internal static void axpo()
    {
        owf = oxo * 0.016666666666666666;
    }

    internal static void axpp()
    {
        owq = oxo * 0.016666666666666666;
    }

    internal static void axpq()
    {
        pad = Math.Sqrt(2.0);
    }

    internal static void axpr()
    {
        ozj = Math.Sqrt(3.0);
    }

    internal static void axps()
    {
        paa = 1.0 / pad;
    }

    internal static void axpt()
    {
        ozu = (float)pbx;
    }

    internal static void axpu()
    {
        ozl = (float)pbr;
    }

    internal static void axpv()
    {
        pcc = (float)oyu;
    }

    internal static void axpw()
    {
        oza = (float)paj;
    }

    internal static unsafe uint axpx(KString* a, KString* nam, int i)
    {
        // Forwards to bhhm with 0 as the second argument.
        return bhhm(a, (uint)0, nam, i);
    }

    internal static unsafe TypeId.QDaTy axpz(int t)
    {
        // Accepts 0 through 80 inclusive. A value such as 81 or -1 reaches LogFatalError before
        // the cast.
        if (!(t >= 0 && t <= 80)) LogFatalError((DrareNoClassId)45092, 1, 0);
        return (TypeId.QDaTy)t;
    }

    internal static unsafe void aqyc(KQName* a, int d)
    {
        // Applies the same 0 to 80 check as axpz before the int is written at offset 48.
        if (!(d >= 0 && d <= 80)) LogFatalError((DrareNoClassId)45092, 1, 0);
        *(int*)((byte*)a + 48) = d;
    }

    /// <summary>
    /// Resets the counter at offset 40 and sets the flag at offset 36 to 1. axqe below resets both
    /// to 0.
    /// </summary>
    internal static unsafe void axqd(KQIpArgsEco* a)
    {
        *(int*)((byte*)a + 40) = 0;
        *(int*)((byte*)a + 36) = 1;
    }

    internal static unsafe void axqe(KQIpArgsEco* a)
    {
        *(int*)((byte*)a + 40) = 0;
        *(int*)((byte*)a + 36) = 0;
    }

    internal static unsafe bool axqf(KQIpArgsEco* a)
    {
        // True only while the offset-40 counter is zero, such as right after axqd or axqe and
        // before any axqh or axqi.
        return (*(int*)((byte*)a + 40) == 0);
    }

    internal static unsafe void axqg(KQIpArgsEco* a)
    {
        *(int*)((byte*)a + 36) = 1;
    }

    internal static unsafe void axqh(KQIpArgsEco* a)
    {
        *(int*)((byte*)a + 40) += 4;
    }

    internal static unsafe void axqi(KQIpArgsEco* a)
    {
        *(int*)((byte*)a + 40) += 17;
    }

    internal static void axqk()
    {
        ozq = ozm;
    }

    internal static void axql()
    {
        ozc = pbr * 0.016666666666666666;
    }

    internal static void axqm()
    {
        ozx = pbr * 0.016666666666666666;
    }

    internal static unsafe Cqstrg* axqo(Cqstrg* a, Cqstrg* s)
    {
        // Assigns s into a and returns a so calls can be chained. The three overloads differ only
        // in the source type.
        StringAssign((KString*)a, (KString*)s);
        return a;
    }

    internal static unsafe Cqstrg* axqo(Cqstrg* a, KString* s)
    {
        StringAssign((KString*)a, s);
        return a;
    }

    internal static unsafe Cqstrg* axqo(Cqstrg* a, byte* chs)
    {
        StringAssign((KString*)a, chs);
        return a;
    }

    internal static unsafe Cqstrg* axqp(Cqstrg* a, byte* chs)
    {
        // Counts bytes up to the first zero and assigns exactly that many. A null pointer gives
        // length 0 and is still passed on.
        uint sizeid = 0;

        if (chs != null) {
            byte* chesptr = chs;
            // The loop body is empty: the pointer advances until it sits on the terminating zero,
            // so "abc" gives 3.
            for (; *chesptr != 0; ++chesptr) {
            }
            sizeid = (uint)(chesptr - chs);
        }
        StringAssignBytes((KString*)a, chs, sizeid);
        return a;
    }

    /// <summary>
    /// Zeroes the six int slots at offsets 124 through 144. The string slots at 4 through 104 keep
    /// their contents.
    /// </summary>
    internal static unsafe void axqw(KQBaseNBl* a)
    {
        *(int*)((byte*)a + 124) = 0;
        *(int*)((byte*)a + 128) = 0;
        *(int*)((byte*)a + 132) = 0;
        *(int*)((byte*)a + 136) = 0;
        *(int*)((byte*)a + 140) = 0;
        *(int*)((byte*)a + 144) = 0;
    }

    internal static unsafe void axqx(KQBaseNBl* a, KQBaseNBl* n, int o)
    {
        // Copies string and int slots o through 6 from n into a, with o counted from 1. For o = 3,
        // first = 2, so strings at 44, 64, 84, 104 and ints at 132, 136, 140, 144 are copied. For
        // o = 7 nothing is copied.
        int first = o - 1;
        // With the byte distance between the blocks, one pointer q walks a while q + delta reads
        // the matching field of n.
        long delta = (byte*)n - (byte*)a;
        if (first < 6)
        {
            // String slot k, counted from 0, lies at 4 + 20k, so the slots are 20 bytes apart.
            byte* q = (byte*)a + first * 20 + 4;
            for (int k = 6 - first; k != 0; k--)
            {
                StringAssign((KString*)q, (KString*)(q + delta));
                q += 20;
            }
        }
        if (first < 6)
        {
            // Int slot k lies at 124 + 4k, right where the last string slot (104 to 123) ends.
            byte* q1 = (byte*)a + 124 + first * 4;
            for (int k = 6 - first; k != 0; k--)
            {
                *(int*)q1 = *(int*)(q1 + delta);
                q1 += 4;
            }
        }
    }

    internal static unsafe void axqy(KQBaseNBl* a, uint n, KString* s, int* i)
    {
        // Reads slot n into s and *i. The unsigned test n - 1 > 5 also rejects n = 0, because 0 -
        // 1 wraps to uint.MaxValue. Slot 1 maps to string offset 4 and int offset 124, slot 6 to
        // 104 and 144, matching the layout axqx copies.
        if (n - 1 > 5)
            LogFatalError((DrareNoClassId)45080, 98, 0);
        StringAssign(s, (KString*)((byte*)a + (int)(n * 20u) - 16));
        *i = *(int*)((byte*)a + (int)(n * 4u) + 120);
    }

    internal static unsafe void axqz(KQBaseNBl* a, uint n, KString* s, int i)
    {
        // The write counterpart of axqy, with the same range check and the same offsets.
        if (n - 1 > 5)
            LogFatalError((DrareNoClassId)45080, 98, 0);
        StringAssign((KString*)((byte*)a + (int)(n * 20u) - 16), s);
        *(int*)((byte*)a + (int)(n * 4u) + 120) = i;
    }

    internal static unsafe void axra(KQBaseNBl* a)
    {
        *(int*)((byte*)a + 124) = 0;
        *(int*)((byte*)a + 128) = 0;
        *(int*)((byte*)a + 132) = 0;
        *(int*)((byte*)a + 136) = 0;
        *(int*)((byte*)a + 140) = 0;
        *(int*)((byte*)a + 144) = 0;
    }

    internal static unsafe void axrb(KQBaseNBl* a, uint n)
    {
        // Only validates n against 1..6 and reads or writes nothing.
        if (n - 1 > 5)
            LogFatalError((DrareNoClassId)45080, 98, 0);
    }

    internal static unsafe TypeId.QDaTy axre(KQ6NBl* a)
    {
        // The type field lives 40 bytes before the pointer that is passed in.
        return (TypeId.QDaTy)(*(int*)((byte*)a - 40));
    }

    internal static unsafe void axre(KQ6NBl* a, TypeId.QDaTy d)
    {
        *(int*)((byte*)a - 40) = (int)d;
        // The value is stored before the 0..80 check, so an out-of-range value is already written
        // when LogFatalError is called.
        if (!((int)d >= 0 && (int)d <= 80)) LogFatalError((DrareNoClassId)45078, 3, 0);
    }

    internal static unsafe bool axrf(KQ6NBl* a)
    {
        // The cast to uint makes negative values compare as huge, so only 0 through 80 return
        // true.
        return ((uint)(*(int*)((byte*)a + 164)) <= 80u);
    }

    internal static unsafe bool axrg(KQ6NBl* a)
    {
        return false;
    }

    internal static unsafe uint axrh(KQ6NBl* a, uint n)
    {
        if (n - 1 > 5)
            LogFatalError((DrareNoClassId)45080, 99, 0);
        // n - 8 wraps in unsigned arithmetic, and the cast back to int turns the result negative.
        // n = 1 gives -140 and n = 6 gives -40, i.e. n*20 - 160. That is four bytes into string
        // slot n, the same field axrp tests after copying the string.
        return (uint)(*(int*)((byte*)a + (int)((n - 8u) * 20u)));
    }

    internal static unsafe bool axrj(KQ6NBl* a, uint n)
    {
        if (n - 1 > 5)
            LogFatalError((DrareNoClassId)45080, 99, 0);
        // String slot n sits at n*20 - 164, so slot 1 is at -144 and slot 6 at -44. axrj and axrk
        // return opposite results of the same StringFindFirstNot test against character 32.
        return (StringFindFirstNot((KString*)((byte*)a + (int)(n * 20u) - 164), (uint)32) != 0);
    }

    internal static unsafe bool axrk(KQ6NBl* a, uint n)
    {
        if (n - 1 > 5)
            LogFatalError((DrareNoClassId)45080, 99, 0);
        return (StringFindFirstNot((KString*)((byte*)a + (int)(n * 20u) - 164), (uint)32) == 0);
    }

    internal static unsafe bool axrm(KQ6NBl* a, uint n, KName* na)
    {
        if (n - 1 > 5)
            LogFatalError((DrareNoClassId)45080, 99, 0);
        // Passes slot n's string and its int (at n*4 - 28, so -24 for slot 1) to atke. It then
        // reports whether the int four bytes into that string slot is nonzero.
        atke(na, (KString*)((byte*)a + (int)(n * 20u) - 164), *(int*)((byte*)a + (int)(n * 4u) - 28));
        return (*(int*)((byte*)a + (int)((n - 8u) * 20u)) != 0);
    }

    internal static unsafe bool axro(KQ6NBl* a, KString* s, int* i)
    {
        // Unlike the slot accessors, this one goes back 204 bytes to a base block and uses slot 1
        // of that block (string at 4, int at 124).
        KQBaseNBl* A = (KQBaseNBl*)((byte*)a - 204);
        StringAssign(s, (KString*)((byte*)A + 4));
        *i = *(int*)((byte*)A + 124);
        // Success is judged on the copied string: the int four bytes into s must be nonzero.
        return (*(int*)((byte*)s + 4) != 0);
    }

    internal static unsafe bool axrm(KQ6NBl* a, uint n, KString* s, int* i)
    {
        // Treating a - 148 as a base block puts axqy's offsets n*20 - 16 and n*4 + 120 at n*20 -
        // 164 and n*4 - 28 from a, the same places the direct KQ6NBl accessors use.
        axqy((KQBaseNBl*)((byte*)a - 148), n, s, i);
        return (*(int*)((byte*)s + 4) != 0);
    }

    internal static unsafe bool axrp(KQ6NBl* a, uint n, KString* s)
    {
        if (n - 1 > 5)
            LogFatalError((DrareNoClassId)45080, 99, 0);
        StringAssign(s, (KString*)((byte*)a + (int)(n * 20u) - 164));
        return (*(int*)((byte*)s + 4) != 0);
    }

    internal static unsafe int axrq(KQ6NBl* a, uint n)
    {
        if (n - 1 > 5)
            LogFatalError((DrareNoClassId)45080, 99, 0);
        return *(int*)((byte*)a + (int)(n * 4u) - 28);
    }

    internal static unsafe bool axrr(KQ6NBl* a, KString* s, int i)
    {
        KQBaseNBl* A = (KQBaseNBl*)((byte*)a - 204);
        StringAssign((KString*)((byte*)A + 4), s);
        *(int*)((byte*)A + 124) = i;
        // Always reports success; nothing is checked.
        return true;
    }

    internal static unsafe bool axrs(KQ6NBl* a, uint n, KString* s, int i)
    {
        axqz((KQBaseNBl*)((byte*)a - 148), n, s, i);
        return true;
    }

    internal static unsafe bool axrt(KQ6NBl* a, uint n, KString* s)
    {
        if (n - 1 > 5)
            LogFatalError((DrareNoClassId)45080, 99, 0);
        // Writes only the string of slot n and leaves its int unchanged.
        StringAssign((KString*)((byte*)a + (int)(n * 20u) - 164), s);
        return true;
    }

    internal static unsafe bool axru(KQ6NBl* a, uint n, int i)
    {
        // Writes only the int of slot n at n*4 - 28, with the same 1..6 check.
        if (n - 1 > 5)
            LogFatalError((DrareNoClassId)45080, 99, 0);
        *(int*)((byte*)a + (int)(n * 4u) - 28) = i;
        return true;
    }

    internal static unsafe DBsU axrx(KQ6NBl* a)
    {
        // Reads and writes the int at offset 12 as a DBsU, paired with the setter overload below.
        return (DBsU)(*(int*)((byte*)a + 12));
    }

    internal static unsafe void axrx(KQ6NBl* a, DBsU u)
    {
        *(int*)((byte*)a + 12) = (int)u;
    }

    internal static unsafe void axry(KQ6NBl* a, KString* strdata, KUIVec* intdata, bool cmprsd)
    {
    }

    internal static unsafe void axrz(KQ6NBl* a, KString* strdata, KUIVec* intdata)
    {
    }

    internal static unsafe void axsa(KQ6NBl* a, KQ6NBl* b)
    {
        *(int*)((byte*)a + 160) = *(int*)((byte*)b + 160);
        *(int*)((byte*)a + 164) = *(int*)((byte*)b + 164);
        // After the two ints at 160 and 164 are copied, axqx with o = 1 copies all six string and
        // int slots, using a and b themselves as base blocks.
        axqx((KQBaseNBl*)a, (KQBaseNBl*)b, 1);
    }

    /// <summary>
    /// Clears the int at offset 0 and the code field at offset 12 that axsi through axsm set.
    /// </summary>
    internal static unsafe void axsf(Cq_ioc* a)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 12) = 0;
    }

    internal static unsafe TypeId.QDaTy axsh(Cq_dbobj* a)
    {
        return (TypeId.QDaTy)(*(int*)((byte*)a + 8));
    }

    internal static unsafe void axsh(Cq_dbobj* a, TypeId.QDaTy t)
    {
        *(int*)((byte*)a + 8) = (int)t;
    }

    internal static unsafe int axsi(Cq_dbobj* a, KQIpArgsEco* eco, Cq_ioc* ioc)
    {
        *(int*)((byte*)ioc + 12) = 13;
        return bhhp(a, eco, ioc);
    }

    internal static unsafe int axsj(Cq_dbobj* a, KQIpArgsEco* eco, Cq_ioc* ioc)
    {
        *(int*)((byte*)ioc + 12) = 1;
        // The bool from bhhq is turned into 1 or 0 to match the int result of the sibling
        // wrappers.
        return bhhq(a, eco, ioc) ? 1 : 0;
    }

    internal static unsafe int axsk(Cq_dbobj* a, KQIpArgsEco* eco, Cq_ioc* ioc)
    {
        *(int*)((byte*)ioc + 12) = 3;
        return bhhr(a, eco, ioc);
    }

    internal static unsafe int axsl(Cq_dbobj* a, KQIpArgsEco* eco, Cq_ioc* ioc)
    {
        *(int*)((byte*)ioc + 12) = 5;
        return bhhs(a, eco, ioc);
    }

    internal static unsafe int axsm(Cq_dbobj* a, KQIpArgsEco* eco, Cq_ioc* ioc)
    {
        *(int*)((byte*)ioc + 12) = 2;
        return bhht(a, eco, ioc);
    }

    internal static unsafe bool axss(Cq_nam* a)
    {
        // Delegates to the DBsU* overload on the field at offset 100.
        return axss((DBsU*)((byte*)a + 100));
    }

    internal static void axtd()
    {
        // Follows the same pattern as above: sqrt(2) here, and axtf reads pdp, so this must run
        // before it.
        pdp = Math.Sqrt(2.0);
    }

    internal static void axte()
    {
        pdh = Math.Sqrt(3.0);
    }

    internal static void axtf()
    {
        pdn = 1.0 / pdp;
    }

    internal static void axtg()
    {
        pdk = (float)peh;
    }

    internal static void axth()
    {
        pdj = (float)pef;
    }

    internal static void axti()
    {
        pej = (float)pda;
    }

    internal static void axtj()
    {
        pde = (float)pdu;
    }

    internal static void axtk()
    {
        pfq = Math.Sqrt(2.0);
    }

    internal static void axtl()
    {
        pfc = Math.Sqrt(3.0);
    }

    internal static void axtm()
    {
        pfo = 1.0 / pfq;
    }

    internal static void axtn()
    {
        pfj = (float)pgo;
    }

    internal static void axto()
    {
        pfe = (float)pgk;
    }

    internal static void axtp()
    {
        pgq = (float)pet;
    }

    internal static void axtq()
    {
        pex = (float)pfv;
    }

    internal static unsafe void axtt(KIdxString* a)
    {
        // Looks for the first space starting at position 1. When one is found, the result of bhif
        // from that position minus 1 is kept. A result of 0 or below is fatal, and the value is
        // stored at offset 20.
        int t = (int)StringFindChar((KString*)a, (uint)0x20, 1u);

        if (t > 0)
            t = (int)bhif((KString*)a, (uint)0x20, (uint)t) - 1;
        if (t <= 0)
            LogFatalError((DrareNoClassId)57360, 1, 0);
        *(int*)((byte*)a + 20) = t;
    }

    internal static unsafe void axtw(KFileIO* a)
    {
        uint t = (uint)(*(int*)((byte*)a + 68));
        // The handle at 68 uses -1 (uint.MaxValue) for none. CloseHandle returning 0 means
        // failure, reported with the int at 144. The reset to -1 afterwards makes a second call
        // skip the close.
        if (t != uint.MaxValue && CloseHandle(t) == 0)
            LogFatalError((DrareNoClassId)57399, 6, *(int*)((byte*)a + 144));

        *(int*)((byte*)a + 68) = -1;
    }

    internal static void axtx()
    {
        pfg = pff;
    }

    internal static void axty()
    {
        // Scales by 1/60, so pgk = 90 gives 1.5.
        pez = pgk * 0.016666666666666666;
    }

    internal static void axtz()
    {
        pfl = pgk * 0.016666666666666666;
    }

    internal static unsafe int axua(KQBaseIpState* a)
    {
        // Returns the counter at offset 80, which axub, axuc and axud change.
        return *(int*)((byte*)a + 80);
    }

    internal static unsafe int axub(KQBaseIpState* a)
    {
        // Wraps at 2^30: 1073741823 becomes 0 instead of growing toward int.MaxValue.
        int next = (*(int*)((byte*)a + 80) + 1) % 1073741824;
        *(int*)((byte*)a + 80) = next;
        return next;
    }

    internal static unsafe void axuc(KQBaseIpState* a)
    {
        *(int*)((byte*)a + 80) = 0;
    }

    internal static unsafe void axud(KQBaseIpState* a, int n)
    {
        *(int*)((byte*)a + 80) = n;
    }

    internal static unsafe Cq_rab* axue(KQBaseIpState* a)
    {
        // The Cq_rab is a record embedded at offset 576 of the state. axuf and ayaf work on the
        // same place.
        return (Cq_rab*)((byte*)a + 576);
    }

    internal static unsafe void axuf(KQBaseIpState* a)
    {
        IpSetCmdRange((Cq_rab*)((byte*)a + 576), (DBsU)0x00000051);
    }

    internal static unsafe bool axug(KQBaseIpState* a)
    {
        // True only when the int at 616 is exactly 1.
        return (*(int*)((byte*)a + 616) == 1);
    }

    internal static unsafe bool axuh(KQBaseIpState* a)
    {
        bool aa;
        // Test and clear: returns the byte at 34 and leaves it 0, so a second call returns false
        // until something sets it again.
        aa = *((byte*)a + 34) != 0;
        *((byte*)a + 34) = 0;
        return aa;
    }

    internal static unsafe bool axui(KSys* a)
    {
        byte b;
        // Copies byte 110 into byte 109 and reports it. axuj clears byte 109 again.
        b = *((byte*)a + 110);
        *((byte*)a + 109) = b;
        return (b != 0);
    }

    internal static unsafe void axuj(KSys* a)
    {
        *((byte*)a + 109) = 0;
    }

    internal static unsafe uint axuk(ars* a)
    {
        return (uint)(*(int*)((byte*)a + 12));
    }

    internal static unsafe uint axul(art* a)
    {
        return (uint)(*(int*)((byte*)a + 12));
    }

    internal static void axum()
    {
        pia = Math.Sqrt(2.0);
    }

    internal static void axun()
    {
        pho = Math.Sqrt(3.0);
    }

    internal static void axuo()
    {
        phx = 1.0 / pia;
    }

    internal static void axup()
    {
        phs = (float)pjh;
    }

    internal static void axuq()
    {
        phq = (float)pjc;
    }

    internal static void axur()
    {
        pjm = (float)phf;
    }

    internal static void axus()
    {
        phk = (float)pii;
    }

    internal static unsafe void axuw(KQDBHrc* a)
    {
        KQRAB* aa = *(KQRAB**)((byte*)a + 168);
        // Calls araf on the pointer at offset 168 until it returns false. The body is empty, so
        // the loop ends only through araf's own effect.
        while (araf(aa))
        {
        }
    }

    internal static unsafe void axuz(KQDBChs* a, KString* str)
    {
        StringAssign(str, (KString*)((byte*)a + 72));
    }

    internal static unsafe void axvb(KQDBChs* a)
    {
        // Passes the address 64 bytes before a to axva.
        axva((KQDBChs*)((byte*)a - 64));
    }

    internal static unsafe int axvd(KQDBChs* a)
    {
        return 16;
    }

    internal static unsafe bool axve(KQDBChs* a, int dsc, double* v)
    {
        return false;
    }

    internal static unsafe bool axvf(KQDBChs* a, int dsc, KString* s)
    {
        bool b;
        // Only descriptor 21342 is answered. Any other value leaves s untouched and returns false.
        b = (dsc == 21342);
        if (b)
        {
            StringAssign(s, (KString*)((byte*)a - 96));
        }
        return b;
    }

    internal static unsafe bool axvm(KQDBChs* a)
    {
        return false;
    }

    internal static unsafe uint axvn(KQDBChs* a, uint dscpos)
    {
        return 0;
    }

    internal static unsafe uint axvo(KQDBChs* a, uint dscpos)
    {
        return 0;
    }

    internal static unsafe uint axvp(KQDBChs* a, uint dscpos)
    {
        return 1;
    }

    internal static unsafe uint axvq(KQDBChs* a, uint dscpos)
    {
        // Ignores dscpos and reads the int 92 bytes before a.
        return (uint)(*(int*)((byte*)a - 92));
    }

    internal static unsafe TypeId.QDaTy axvs(KQDBChs* a)
    {
        return (TypeId.QDaTy)8;
    }

    internal static void axwo()
    {
        pkn = Math.Sqrt(2.0);
    }

    internal static void axwp()
    {
        pkf = Math.Sqrt(3.0);
    }

    internal static void axwq()
    {
        pkl = 1.0 / pkn;
    }

    internal static void axwr()
    {
        pki = (float)plg;
    }

    internal static void axws()
    {
        pkh = (float)ple;
    }

    internal static void axwt()
    {
        pli = (float)pjy;
    }

    internal static void axwu()
    {
        pkc = (float)pks;
    }

    internal static void axwv()
    {
        pmm = Math.Sqrt(2.0);
    }

    internal static void axww()
    {
        plz = Math.Sqrt(3.0);
    }

    internal static void axwx()
    {
        pmk = 1.0 / pmm;
    }

    internal static void axwy()
    {
        pmf = (float)pnk;
    }

    internal static void axwz()
    {
        pmb = (float)pnh;
    }

    internal static void axxa()
    {
        pnm = (float)plr;
    }

    internal static void axxb()
    {
        plv = (float)pms;
    }

    internal static void axxc()
    {
        pmd = pmc;
    }

    internal static void axxd()
    {
        plw = pnh * 0.016666666666666666;
    }

    internal static void axxe()
    {
        pmh = pnh * 0.016666666666666666;
    }

    internal static int axxf(int mi, int v, int mx)
    {
        // Clamps v into [mi, mx]: mi 0, v 15, mx 10 gives 10. If mi > mx the result is always mx.
        return Math.Min(mx, Math.Max(mi, v));
    }

    internal static void axxg()
    {
        poj = Math.Sqrt(2.0);
    }

    internal static void axxh()
    {
        pob = Math.Sqrt(3.0);
    }

    internal static void axxi()
    {
        poh = 1.0 / poj;
    }

    internal static void axxj()
    {
        poe = (float)ppd;
    }

    internal static void axxk()
    {
        pod = (float)ppb;
    }

    internal static void axxl()
    {
        ppf = (float)pnu;
    }

    internal static void axxm()
    {
        pny = (float)pop;
    }

    internal static void axxn()
    {
        pqb = Math.Sqrt(2.0);
    }

    internal static void axxo()
    {
        ppt = Math.Sqrt(3.0);
    }

    internal static void axxp()
    {
        ppz = 1.0 / pqb;
    }

    internal static void axxq()
    {
        ppw = (float)pqt;
    }

    internal static void axxr()
    {
        ppv = (float)pqr;
    }

    internal static void axxs()
    {
        pqv = (float)ppm;
    }

    internal static void axxt()
    {
        ppq = (float)pqg;
    }

    internal static void axxu()
    {
        pse = Math.Sqrt(2.0);
    }

    internal static void axxv()
    {
        prr = Math.Sqrt(3.0);
    }

    internal static void axxw()
    {
        psc = 1.0 / pse;
    }

    internal static void axxx()
    {
        prx = (float)ptb;
    }

    internal static void axxy()
    {
        prt = (float)psx;
    }

    internal static void axxz()
    {
        ptd = (float)prj;
    }

    internal static void axya()
    {
        prn = (float)psj;
    }

    internal static void axyb()
    {
        prv = pru;
    }

    internal static void axyc()
    {
        pro = psx * 0.016666666666666666;
    }

    internal static void axyd()
    {
        prz = psx * 0.016666666666666666;
    }

    internal static unsafe void axye(KQ6NBl* a)
    {
        *(int*)((byte*)a + 160) = 0;
        *(int*)((byte*)a + 164) = 0;
        *(int*)((byte*)a + 124) = 0;
        *(int*)((byte*)a + 128) = 0;
        *(int*)((byte*)a + 132) = 0;
        *(int*)((byte*)a + 136) = 0;
        *(int*)((byte*)a + 140) = 0;
        *(int*)((byte*)a + 144) = 0;
    }

    internal static unsafe void ArgGetName(int a, KQIpArgsEco* ecoblk, int nerror, Cq_rab* argrab, KQ6NBl* nam, bool forcendb)
    {
        getArgNBl(a, ecoblk, nerror, argrab, nam, forcendb);
    }

    internal static unsafe bool getArgStringOrDef(int a, KString* s)
    {
        return ArgString(a, s);
    }

    internal static unsafe void Setrdo(DBsU* dachnl)
    {
        // A zero channel becomes -1; any other value is kept as it is.
        if (*(int*)dachnl == 0)
            *(int*)dachnl = -1;
    }

    internal static void axyf()
    {
        pud = Math.Sqrt(2.0);
    }

    internal static void axyg()
    {
        ptu = Math.Sqrt(3.0);
    }

    internal static void axyh()
    {
        pub = 1.0 / pud;
    }

    internal static void axyi()
    {
        ptx = (float)puv;
    }

    internal static void axyj()
    {
        ptw = (float)put;
    }

    internal static void axyk()
    {
        pux = (float)ptl;
    }

    internal static void axyl()
    {
        ptp = (float)pui;
    }

    internal static void axym()
    {
        pvt = Math.Sqrt(2.0);
    }

    internal static void axyn()
    {
        pvl = Math.Sqrt(3.0);
    }

    internal static void axyo()
    {
        pvr = 1.0 / pvt;
    }

    internal static void axyp()
    {
        pvo = (float)pwm;
    }

    internal static void axyq()
    {
        pvn = (float)pwk;
    }

    internal static void axyr()
    {
        pwo = (float)pve;
    }

    internal static void axys()
    {
        pvi = (float)pvy;
    }

    internal static void axyt()
    {
        pxl = Math.Sqrt(2.0);
    }

    internal static void axyu()
    {
        pxd = Math.Sqrt(3.0);
    }

    internal static void axyv()
    {
        pxj = 1.0 / pxl;
    }

    internal static void axyw()
    {
        pxg = (float)pyd;
    }

    internal static void axyx()
    {
        pxf = (float)pyb;
    }

    internal static void axyy()
    {
        pyf = (float)pww;
    }

    internal static void axyz()
    {
        pxa = (float)pxq;
    }

    internal static void axza()
    {
        pzb = Math.Sqrt(2.0);
    }

    internal static void axzb()
    {
        pyt = Math.Sqrt(3.0);
    }

    internal static void axzc()
    {
        pyz = 1.0 / pzb;
    }

    internal static void axzd()
    {
        pyw = (float)pzt;
    }

    internal static void axze()
    {
        pyv = (float)pzr;
    }

    internal static void axzf()
    {
        pzv = (float)pym;
    }

    internal static void axzg()
    {
        pyq = (float)pzg;
    }

    internal static unsafe bool axzh(KString* a)
    {
        // True when bhgt with 1 returns a nonzero value.
        return (bhgt(a, 1u) != 0);
    }

    internal static unsafe uint axzi(KTimeStamp* a)
    {
        return (uint)(*(int*)((byte*)a + 16));
    }

    internal static unsafe uint axzj(KTimeStamp* a)
    {
        return (uint)(*(int*)((byte*)a + 20));
    }

    internal static unsafe uint axzk(KTimeStamp* a)
    {
        // Adds 1 to the stored value, so a stored 0 reads as 1.
        return (uint)(*(int*)((byte*)a + 24) + 1);
    }

    internal static unsafe uint axzl(KTimeStamp* a)
    {
        // Adds 1900 to the stored value before returning it.
        return (uint)(*(int*)((byte*)a + 28) + 1900);
    }

    internal static void axzm()
    {
        qba = Math.Sqrt(2.0);
    }

    internal static void axzn()
    {
        qan = Math.Sqrt(3.0);
    }

    internal static void axzo()
    {
        qay = 1.0 / qba;
    }

    internal static void axzp()
    {
        qat = (float)qbw;
    }

    internal static void axzq()
    {
        qap = (float)qbt;
    }

    internal static void axzr()
    {
        qby = (float)qaf;
    }

    internal static void axzs()
    {
        qaj = (float)qbf;
    }

    internal static unsafe bool axzu(KDscStatement* a, uint n, KString* s)
    {
        // Field n maps to statement field n + 2, so n = 0 reads field 2.
        return StatementFieldText(a, n + 2, s);
    }

    internal static void ayab()
    {
        qar = qaq;
    }

    internal static void ayac()
    {
        qak = qbt * 0.016666666666666666;
    }

    internal static void ayad()
    {
        qav = qbt * 0.016666666666666666;
    }

    /// <summary>
    /// Copies the int at 8 into the int at 16. ayaf does the same on the record embedded at 576 of
    /// an interpreter state.
    /// </summary>
    internal static unsafe void ayae(Cq_rab* a)
    {
        *(int*)((byte*)a + 16) = *(int*)((byte*)a + 8);
    }

    internal static unsafe void ayaf(KQBaseIpState* a)
    {
        *(int*)((byte*)a + 576 + 16) = *(int*)((byte*)a + 576 + 8);
    }

    internal static void ayag()
    {
        qcx = Math.Sqrt(2.0);
    }

    internal static void ayah()
    {
        qcp = Math.Sqrt(3.0);
    }

    internal static void ayai()
    {
        qcv = 1.0 / qcx;
    }

    internal static void ayaj()
    {
        qcs = (float)qdp;
    }

    internal static void ayak()
    {
        qcr = (float)qdn;
    }

    internal static void ayal()
    {
        qdr = (float)qci;
    }

    internal static void ayam()
    {
        qcm = (float)qdc;
    }

    internal static unsafe bool ayan(KQDMEXeEng* a)
    {
        // ayan and ayao read the same field at 344, one as a nonzero flag and one as its value.
        return (*(int*)((byte*)a + 344) != 0);
    }

    internal static unsafe int ayao(KQDMEXeEng* a)
    {
        return *(int*)((byte*)a + 344);
    }

    internal static void ayap()
    {
        qew = Math.Sqrt(2.0);
    }

    internal static void ayaq()
    {
        qej = Math.Sqrt(3.0);
    }

    internal static void ayar()
    {
        // Needs qew set to sqrt(2) by ayap first; the reciprocal is then about 0.70711.
        qeu = 1.0 / qew;
    }

    internal static void ayas()
    {
        qep = (float)qfs;
    }

    internal static void ayat()
    {
        // Narrows qfp to float, like the other casts in this file.
        qel = (float)qfp;
    }
}
