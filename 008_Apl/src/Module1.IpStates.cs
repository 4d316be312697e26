/*
 * Most methods here are small static helpers that read, write or test a field at a fixed byte
 * offset from a raw pointer, so they depend on the unmanaged struct layout matching those offsets.
 * The KQBaseIpState helpers share the ints at offsets 604, 608, 612, 616 and 620 and several flag
 * bytes, so a setter in one group changes what the matching predicates later report. For example,
 * azaf, azag, azah and azai write the int at 608, and azaj through azan and azbb compare that int
 * against LevelType values. Other groups fill module-level constants (square roots, reciprocals,
 * float copies, divisions by 60) and have to run in order, because each reciprocal reads a root
 * set by an earlier call. The error-log helpers build Apl.GQErrorLogItm instances and pass a flag
 * that depends on the privilege int at offset 72 of QIp(). The rest forward to other module
 * routines, initialize registry or timer fields, or return fixed values.
 */
using System;
using System.Runtime.InteropServices;
using DBs;
using IppDME;

#pragma warning disable 109


internal unsafe partial class Module1
{

    /// <summary>
    /// Clears only bit 4 (value 16) of the int at offset 604, because -17 equals ~16, and leaves
    /// the other bits as they were. For example, 0x1F becomes 0x0F.
    /// </summary>
    internal static void azaa(KQBaseIpState* a)
    {
        *(int*)((nint)a + 604) = *(int*)((nint)a + 604) & -17;
    }

    /// <summary>
    /// Clears bit 5 (value 32) of the int at offset 604. Its siblings clear bit 4 (-17), bit 6
    /// (-65), bit 7 (-129) and bit 8 (-257), since each of those negatives is the complement of one
    /// power of two.
    /// </summary>
    internal static void azab(KQBaseIpState* a)
    {
        *(int*)((nint)a + 604) = *(int*)((nint)a + 604) & ~32;
    }

    internal static void azac(KQBaseIpState* a)
    {
        *(int*)((nint)a + 604) = *(int*)((nint)a + 604) & -65;
    }

    internal static void azad(KQBaseIpState* a)
    {
        *(int*)((nint)a + 604) = *(int*)((nint)a + 604) & -129;
    }

    internal static void azae(KQBaseIpState* a)
    {
        *(int*)((nint)a + 604) = *(int*)((nint)a + 604) & -257;
    }

    /// <summary>
    /// azaf, azag, azah and azai overwrite the whole int at offset 608 with a fixed value. The
    /// predicates below test the same int, so whichever setter ran last decides which predicate
    /// returns true.
    /// </summary>
    internal static void azaf(KQBaseIpState* a)
    {
        *(int*)((nint)a + 608) = 1;
    }

    internal static void azag(KQBaseIpState* a)
    {
        *(int*)((nint)a + 608) = 8;
    }

    internal static void azah(KQBaseIpState* a)
    {
        *(int*)((nint)a + 608) = 9;
    }

    internal static void azai(KQBaseIpState* a)
    {
        *(int*)((nint)a + 608) = 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azaj(KQBaseIpState* a)
    {
        // Compares the raw int at offset 608 with the integer value of a LevelType member. azak,
        // azal, azam and azan do the same with other members, so for any stored value at most one
        // of them is true.
        return *(int*)((nint)a + 608) == (int)KQBaseIpState.LevelType.OPEN_LEV ? true : false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azak(KQBaseIpState* a)
    {
        return *(int*)((nint)a + 608) == (int)KQBaseIpState.LevelType.CLOSED_LEV ? true : false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azal(KQBaseIpState* a)
    {
        return *(int*)((nint)a + 608) == (int)KQBaseIpState.LevelType.ERROR_LEV ? true : false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azam(KQBaseIpState* a)
    {
        return *(int*)((nint)a + 608) == (int)KQBaseIpState.LevelType.WILL_UNWIND ? true : false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azan(KQBaseIpState* a)
    {
        return *(int*)((nint)a + 608) == (int)KQBaseIpState.LevelType.UNWIND_WRAP ? true : false;
    }

    /// <summary>
    /// azao stores an arbitrary int as the key code at offset 620; azap reads it back as an
    /// IpKeyCode, and azaq and azdq test it against IpKeys members.
    /// </summary>
    internal static void azao(KQBaseIpState* a,
        int v)
    {
        *(int*)((nint)a + 620) = v;
    }

    internal static IpKeyCode azap(KQBaseIpState* a)
    {
        return (IpKeyCode)(*(int*)((nint)a + 620));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azaq(KQBaseIpState* a)
    {
        return *(int*)((nint)a + 620) == (int)KQBaseIpState.IpKeys.EQU_KEY ? true : false;
    }

    /// <summary>
    /// azar, azas and azat all work on the counter at offset 616: azar resets it, azas sets it, and
    /// azat decrements it.
    /// </summary>
    internal static void azar(KQBaseIpState* a)
    {
        *(int*)((nint)a + 616) = 0;
    }

    internal static void azas(KQBaseIpState* a,
        int v)
    {
        *(int*)((nint)a + 616) = v;
    }

    /// <summary>
    /// Decrements the counter at offset 616 but never lets it go below zero. Traces: 3 becomes 2, 1
    /// becomes 0, and 0 stays 0 because the computed -1 fails the 0 &lt;= b test.
    /// </summary>
    internal static void azat(KQBaseIpState* a)
    {
        int b = *(int*)((nint)a + 616)-1;
        int d;
        if (0 <= b){
            d = b;
        }
        else{
            d = 0;
        }

        int c = d;
        *(int*)((nint)a + 616) = c;
    }

    /// <summary>
    /// Writes a one-byte bool at offset 37. The overload of the same name further down reads it
    /// back.
    /// </summary>
    internal static void azau(KQBaseIpState* a,
        [MarshalAs(UnmanagedType.U1)] bool y)
    {
        *(bool*)((nint)a + 37) = y;
    }

    internal static KQBaseIpState.LevelType azav(KQBaseIpState* a)
    {
        return (KQBaseIpState.LevelType)(*(int*)((nint)a + 612));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azaw(KQBaseIpState* a)
    {
        return *(sbyte*)((nint)a + 32) != 0;
    }

    /// <summary>
    /// True only when the int at offset 584 equals exactly 1. azay and azaz overwrite that int.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azax(KQBaseIpState* a)
    {
        return *(int*)((nint)a + 584) == 1 ? true : false;
    }

    /// <summary>
    /// Copies the int at offset 576 into offset 584. azaz copies offset 592 (576 + 16) there
    /// instead, so whichever ran last decides what azax sees.
    /// </summary>
    internal static void azay(KQBaseIpState* a)
    {
        *(int*)((nint)a + 576 + 8) = *(int*)((nint)a + 576);
    }

    internal static void azaz(KQBaseIpState* a)
    {
        *(int*)((nint)a + 576 + 8) = *(int*)((nint)a + 576 + 16);
    }

    /// <summary>
    /// One-shot transition out of INIT_LEV. Only when offset 608 holds INIT_LEV does it set offsets
    /// 600 and 604 to -1 (all bits set) and 608 to 1, and it returns whether that happened. Any
    /// other level leaves all three ints untouched and returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azbb(KQBaseIpState* a)
    {
        bool b = *(int*)((nint)a + 608) == (int)KQBaseIpState.LevelType.INIT_LEV ? true : false;
        if (b)
        {
            *(int*)((nint)a + 600) = -1;
            *(int*)((nint)a + 604) = -1;
            *(int*)((nint)a + 608) = 1;
        }

        return b;
    }

    /// <summary>
    /// True when the int at offset 40 is non-zero. Negative values also count as true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azbc(KQIpArgsEco* a)
    {
        int b;
        if (!(*(int*)((nint)a + 40) == 0)){
            b = 1;
        }
        else{
            b = 0;
        }

        return b != 0;
    }

    internal static void azbd(KQIpArgsEco* a)
    {
        *(int*)((nint)a + 36) = 0;
    }

    /// <summary>
    /// Turns a 0 at offset 100 into -1 and leaves any other value unchanged, so calling it twice
    /// has the same effect as calling it once.
    /// </summary>
    internal static void azbe(Cq_nam* a)
    {
        if (*(int*)((nint)a + 100) == 0)
        {
            *(int*)((nint)a + 100) = -1;
        }
    }

    /// <summary>
    /// Forwards to ayxw with the string moved to the first position and the remaining arguments in
    /// the same order.
    /// </summary>
    internal static void Spanor(uint* rdcha,
        int* rdpntr,
        KString* s,
        int slngth)
    {
        ayxw(s, rdcha, rdpntr, slngth);
    }

    /// <summary>
    /// Returns bits with bit 'at' set. Shift binds tighter than |, so bits = 5 (0b101) with at = 1
    /// gives 2 | 5 = 7. C# masks an int shift count to its low five bits, so at = 33 behaves like
    /// at = 1.
    /// </summary>
    internal static int azbg(int bits, uint at)
    {
        return 1 << (int)at | bits;
    }

    /// <summary>
    /// Part of a constant-initialization group. azbi stores the square root of 2 (about 1.41421),
    /// azbj the square root of 3, and azbk the reciprocal of the first value (about 0.70711). azbk
    /// reads tjs, so it gives the right value only after azbi has run. The same pattern repeats for
    /// the later groups starting at azbs, azch, azct, azdz, azei, azfe, azfl, azft, azgb and azgl.
    /// </summary>
    internal static void azbi()
    {
        tjs = Math.Sqrt(2);
    }

    internal static void azbj()
    {
        tjk = Math.Sqrt(3);
    }

    internal static void azbk()
    {
        tjq = 1/tjs;
    }

    /// <summary>
    /// azbl through azbo each copy one stored value into another, converted to float. Each result
    /// reflects its source only as it was at the time of the call.
    /// </summary>
    internal static void azbl()
    {
        tjn = (float)tki;
    }

    internal static void azbm()
    {
        tjm = (float)tkg;
    }

    internal static void azbn()
    {
        tkk = (float)tjf;
    }

    internal static void azbo()
    {
        tji = (float)tjx;
    }

    /// <summary>
    /// Calls arha only when the byte at offset 12 is non-zero. Otherwise the call does nothing, and
    /// s is not touched.
    /// </summary>
    internal static void azbq(KSioDevTbl* a,
        KString* s,
        [MarshalAs(UnmanagedType.U1)] bool apnlf)
    {
        if (!((*(sbyte*)((nint)a + 12)) == 0))
        {
            arha(a, s, apnlf);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azbr(KName* a)
    {
        // True when StringLength returns 0 for the name viewed as a KString.
        return StringLength((KString*)a) == 0 ? true : false;
    }

    /// <summary>
    /// Forwards to the four-argument InfoLine overload at INFO_ level, with the argument order
    /// reversed to name, idx, infos.
    /// </summary>
    internal static void InfoLine(KString* infos,
        int idx,
        KString* name)
    {
        InfoLine(LogEnums.INFO_, name, idx, infos);
    }

    /// <summary>
    /// Only hides the Selected panel of the main status strip. It writes no text to the panel.
    /// </summary>
    internal static void DisplayElementName()
    {
        GetMainStatusStrip().HidePanel(GSys.GSysStatusStrip.StatusPanelId.Selected);
    }

    internal static void azbs()
    {
        tlf = Math.Sqrt(2);
    }

    internal static void azbt()
    {
        tkx = Math.Sqrt(3);
    }

    internal static void azbu()
    {
        tld = 1/tlf;
    }

    internal static void azbv()
    {
        tla = (float)tlv;
    }

    internal static void azbw()
    {
        tkz = (float)tlt;
    }

    internal static void azbx()
    {
        tlx = (float)tks;
    }

    internal static void azby()
    {
        tkv = (float)tlk;
    }

    /// <summary>
    /// azbz, azca and azcb read the ints at offsets 16, 8 and 4 of the error record. azca
    /// reinterprets its int as uint, so -1 comes back as 4294967295.
    /// </summary>
    internal static DrareNoClassId azbz(KErro* a)
    {
        return (DrareNoClassId)(*(int*)((nint)a + 16));
    }

    internal static uint azca(KErro* a)
    {
        return (uint)(*(int*)((nint)a + 8));
    }

    internal static int azcb(KErro* a)
    {
        return *(int*)((nint)a + 4);
    }

    internal static void azcc(KErro* a,
        KString* s)
    {
        bhod(a, 0, s);
    }

    /// <summary>
    /// Forwards to bhoe with 0 inserted as the second argument and the other arguments in their
    /// original order.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azcd(KString* a,
        uint v,
        uint w,
        [MarshalAs(UnmanagedType.U1)] bool fill0)
    {
        return bhoe(a, 0, v, w, fill0);
    }

    internal static uint azce(KState* a)
    {
        return (uint)(*(int*)((nint)a + 12));
    }

    /// <summary>
    /// Same privilege test that LogError and AppendToErrorLog apply to QIp(): the int at offset 72
    /// must equal Access.APPL_PRIVI.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azcg(KQIp* a)
    {
        return *(int*)((nint)a + 72) == (int)Access.APPL_PRIVI ? true : false;
    }

    /// <summary>
    /// ApnToLog receives true only when focin is set and the current QIp() has APPL_PRIVI access.
    /// Either condition being false yields false.
    /// </summary>
    internal static void LogError(Cq_emb* emb,
        [MarshalAs(UnmanagedType.U1)] bool focin)
    {
        int b;
        if (focin && *(int*)((nint)QIp() + 72) == (int)Access.APPL_PRIVI){
            b = 1;
        }
        else{
            b = 0;
        }

        new Apl.GQErrorLogItm(emb).ApnToLog(b != 0);
    }

    /// <summary>
    /// Same as LogError, but always passes false to ApnToLog, whatever the privilege level.
    /// </summary>
    internal static void SilentLogError(Cq_emb* emb)
    {
        new Apl.GQErrorLogItm(emb).ApnToLog(false);
    }

    /// <summary>
    /// The log item is built first. Its flag is true only when last, severe and the APPL_PRIVI
    /// check on QIp() all hold, so a severe entry that is not the last one gets false.
    /// </summary>
    internal static void AppendToErrorLog(Facility fac,
        [MarshalAs(UnmanagedType.U1)] bool severe,
        [MarshalAs(UnmanagedType.U1)] bool last,
        KString* emsnam,
        KErro* erro)
    {
        Apl.GQErrorLogItm a = new Apl.GQErrorLogItm(fac, emsnam, erro);
        int b;
        if (last && severe && *(int*)((nint)QIp() + 72) == (int)Access.APPL_PRIVI){
            b = 1;
        }
        else{
            b = 0;
        }

        a.ApnToLog(b != 0);
    }

    internal static void azch()
    {
        tng = Math.Sqrt(2);
    }

    internal static void azci()
    {
        tms = Math.Sqrt(3);
    }

    internal static void azcj()
    {
        tne = 1/tng;
    }

    internal static void azck()
    {
        tmy = (float)toc;
    }

    internal static void azcl()
    {
        tmu = (float)tnz;
    }

    internal static void azcm()
    {
        toe = (float)tmi;
    }

    internal static void azcn()
    {
        tmm = (float)tnl;
    }

    internal static void azco()
    {
        tmw = tmv;
    }

    /// <summary>
    /// azcp and azcq both store the same value, tnz divided by 60, into different fields. For
    /// example, 120 gives 2. They use tnz as it was at the time of the call.
    /// </summary>
    internal static void azcp()
    {
        tmn = tnz * (1.0 / 60);
    }

    internal static void azcq()
    {
        tnb = tnz * (1.0 / 60);
    }

    /// <summary>
    /// Parses the XML text returned by DBsXmlText(n, i) and returns its top element.
    /// </summary>
    internal static GSys.GXmlElement DBsXmlElement(KString* n,
        int i)
    {
        return GSys.GXmlElement.TopFromString(DBsXmlText(n, i));
    }

    internal static void azcs(uint ic)
    {
        aqma = ic;
    }

    internal static void azct()
    {
        tps = Math.Sqrt(2);
    }

    internal static void azcu()
    {
        tpc = Math.Sqrt(3);
    }

    internal static void azcv()
    {
        tpq = 1/tps;
    }

    internal static void azcw()
    {
        tpj = (float)tre;
    }

    internal static void azcx()
    {
        tpe = (float)tqx;
    }

    internal static void azcy()
    {
        trh = (float)tos;
    }

    internal static void azcz()
    {
        tox = (float)tqa;
    }

    /// <summary>
    /// Accepts n from 1 to 6 and reports fatal error 99 otherwise. Because n is uint, n - 1 wraps
    /// to 4294967295 when n is 0, so 0 fails the test as well as 7 and above.
    /// </summary>
    internal static void azda(KIQNamBlk* a,
        uint n)
    {
        if (n - 1 > 5)
        {
            LogFatalError(DrareNoClassId.KQDBNameList, 99);
        }
    }

    /// <summary>
    /// True only when the int at offset 12 equals 1. azdc writes -2 at offset 8 of the same kind of
    /// structure.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azdb(KQRAB* a)
    {
        return *(int*)((nint)a + 12) == 1 ? true : false;
    }

    internal static void azdc(KQRAB* a)
    {
        *(int*)((nint)a + 8) = -2;
    }

    /// <summary>
    /// Advances the embedded KQRAB at offset 92 and, only when RabNext succeeds, passes the current
    /// entry to audf. The return value tells the caller whether an entry was produced.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool aude(KQDBNameList* a,
        KIQNamBlk* inb)
    {
        bool b = RabNext((KQRAB*)((nint)a + 92));
        if (b)
        {
            audf(a, inb);
        }

        return b;
    }

    /// <summary>
    /// Same step as aude, but first writes -2 at offset 100, which is offset 8 inside the KQRAB at
    /// 92. That is the same write azdc performs, so this call starts the iteration from that reset
    /// state.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azde(KQDBNameList* a,
        KIQNamBlk* inb)
    {
        *(int*)((nint)a + 100) = -2;
        bool b = RabNext((KQRAB*)((nint)a + 92));
        if (b)
        {
            audf(a, inb);
        }

        return b;
    }

    internal static void azdf()
    {
        tpg = tpf;
    }

    internal static void azdg()
    {
        toy = tqx * (1.0 / 60);
    }

    internal static void azdh()
    {
        tpm = tqx * (1.0 / 60);
    }

    /// <summary>
    /// Passes the array to azdj reinterpreted as a KDBAAry pointer.
    /// </summary>
    internal static void azdo(KQDBAAry* a)
    {
        azdj((KDBAAry*)a);
    }

    /// <summary>
    /// azdp and azew return pointers to two name lists embedded at offsets 400 and 96 of the same
    /// state. The pointers live only as long as the state does.
    /// </summary>
    internal static KQDBNameList* azdp(KQBaseIpState* a)
    {
        return (KQDBNameList*)((nint)a + 400);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azdq(KQBaseIpState* a)
    {
        return *(int*)((nint)a + 620) == (int)KQBaseIpState.IpKeys.FREEZE_KEY ? true : false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azau(KQBaseIpState* a)
    {
        return *(sbyte*)((nint)a + 37) != 0;
    }

    /// <summary>
    /// Reads the flag byte at offset 69 and clears it. A second call returns false until something
    /// sets the byte again.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azdr(KQBaseIpState* a)
    {
        bool b = *(sbyte*)((nint)a + 69) != 0;
        *(sbyte*)((nint)a + 69) = 0;
        return b;
    }

    /// <summary>
    /// azds and azdt report whether the ints at offsets 996 and 1000 are non-zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azds(KQDBEle* a)
    {
        int b;
        if (!(*(int*)((nint)a + 996) == 0)){
            b = 1;
        }
        else{
            b = 0;
        }

        return b != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azdt(KQDBEle* a)
    {
        int b;
        if (!(*(int*)((nint)a + 1000) == 0)){
            b = 1;
        }
        else{
            b = 0;
        }

        return b != 0;
    }

    /// <summary>
    /// Calls arlx only when len exceeds the int at offset 8, then rereads that int. The return
    /// value is whatever arlx left there, and when len fits, the unchanged current value.
    /// </summary>
    internal static uint azdu(bj* a,
        uint len)
    {
        if (len > (uint)(*(int*)((nint)a + 8)))
        {
            arlx(a, len);
        }

        return (uint)(*(int*)((nint)a + 8));
    }

    /// <summary>
    /// In-place form of azbg: sets bit 'at' in *bits. For example, *bits = 4 with at = 0 becomes 5.
    /// </summary>
    internal static void azdy(int* bits,
        uint at)
    {
        *bits = *bits | 1 << (int)at;
    }

    internal static void azdz()
    {
        tsn = Math.Sqrt(2);
    }

    internal static void azea()
    {
        tsf = Math.Sqrt(3);
    }

    internal static void azeb()
    {
        tsl = 1/tsn;
    }

    internal static void azec()
    {
        tsi = (float)ttf;
    }

    internal static void azed()
    {
        tsh = (float)ttd;
    }

    internal static void azee()
    {
        tth = (float)trx;
    }

    internal static void azef()
    {
        tsc = (float)tss;
    }

    /// <summary>
    /// Builds a KQRAB pointer from the int stored at offset 868 plus 8, then calls araf on it until
    /// araf returns false. azeh does the same with offset 876.
    /// </summary>
    internal static void azeg(KQDBEle* a)
    {
        KQRAB* b = (KQRAB*)(*(int*)((nint)a + 868)+8);
        while (araf(b))
        {
        }
    }

    internal static void azeh(KQDBEle* a)
    {
        KQRAB* b = (KQRAB*)(*(int*)((nint)a + 876)+8);
        while (araf(b))
        {
        }
    }

    internal static void azei()
    {
        tun = Math.Sqrt(2);
    }

    internal static void azej()
    {
        tua = Math.Sqrt(3);
    }

    internal static void azek()
    {
        tul = 1/tun;
    }

    internal static void azel()
    {
        tug = (float)tvj;
    }

    internal static void azem()
    {
        tuc = (float)tvg;
    }

    internal static void azen()
    {
        tvl = (float)ttr;
    }

    internal static void azeo()
    {
        ttv = (float)tus;
    }

    /// <summary>
    /// Calls StringAssign with s and the KString embedded at offset 1116 of the element.
    /// </summary>
    internal static void azep(K3DGeoEle* a,
        KString* s)
    {
        StringAssign(s, (KString*)((nint)a + 1116));
    }

    /// <summary>
    /// Passes the int at offset 872 plus 8, the same layout azeg and azeh use for offsets 868 and
    /// 876, together with adr to bhpf, and returns bhpf's result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azes(KQDBEle* a,
        uint adr)
    {
        return bhpf(*(int*)((nint)a + 872)+8, adr);
    }

    internal static void azet()
    {
        tue = tud;
    }

    internal static void azeu()
    {
        ttw = tvg * (1.0 / 60);
    }

    internal static void azev()
    {
        tui = tvg * (1.0 / 60);
    }

    internal static KQDBNameList* azew(KQBaseIpState* a)
    {
        return (KQDBNameList*)((nint)a + 96);
    }

    /// <summary>
    /// Sets the flag byte at offset 35. Unlike byte 68, azey does not clear it.
    /// </summary>
    internal static void azex(KQBaseIpState* a,
        [MarshalAs(UnmanagedType.U1)] bool y)
    {
        *(bool*)((nint)a + 35) = y;
    }

    /// <summary>
    /// True when either byte 68 or byte 35 is non-zero. Afterwards byte 68 is cleared but byte 35
    /// is left alone, so a set byte 35 keeps the result true on every later call.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azey(KQBaseIpState* a)
    {
        int b;
        if (!(*(sbyte*)((nint)a + 68) == 0 && *(sbyte*)((nint)a + 35) == 0)){
            b = 1;
        }
        else{
            b = 0;
        }

        *(sbyte*)((nint)a + 68) = 0;
        return b != 0;
    }

    /// <summary>
    /// Both steps target the name at offset 1024 of the engine. NameAssign writes into offset 12 of
    /// that name, and QNameAssignBlock then receives the whole name and elenam as a block.
    /// </summary>
    internal static void azez(KQDMEXeEng* a,
        KQName* elenam)
    {
        KQName* b;
        KQName* c = (KQName*)((nint)a + 1024);
        // A null elenam gives a null name for NameAssign. Otherwise the name starts 12 bytes into
        // elenam.
        if (elenam != null)
        {
            b = (KQName*)((nint)elenam + 12);
        }
        else
        {
            b = null;
        }

        NameAssign((KName*)((nint)c + 12), (KName*)b);
        QNameAssignBlock(c, (KIQNamBlk*)elenam);
    }

    /// <summary>
    /// azfa sets byte 898. azfc writes the force flag at byte 404, while azfb reads the separate
    /// byte at 405.
    /// </summary>
    internal static void azfa(KQDMEXeEng* a)
    {
        *(sbyte*)((nint)a + 898) = 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azfb(KQDMEXeEng* a)
    {
        return *(sbyte*)((nint)a + 405) != 0;
    }

    internal static void azfc(KQDMEXeEng* a,
        [MarshalAs(UnmanagedType.U1)] bool force)
    {
        *(bool*)((nint)a + 404) = force;
    }

    internal static void azfe()
    {
        twi = Math.Sqrt(2);
    }

    internal static void azff()
    {
        twa = Math.Sqrt(3);
    }

    internal static void azfg()
    {
        twg = 1/twi;
    }

    internal static void azfh()
    {
        twd = (float)txa;
    }

    internal static void azfi()
    {
        twc = (float)twy;
    }

    internal static void azfj()
    {
        txd = (float)tvt;
    }

    internal static void azfk()
    {
        tvx = (float)twn;
    }

    /// <summary>
    /// Writes the parsed XML from xmlnam to a fixed file name in the user XML directory. When the
    /// text does not parse, it returns false without saving and without touching filnam.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ExportSpeedAccelTable(KQName* xmlnam,
        KFileName* filnam)
    {
        bool ok;
        KFileName* target;
        GSys.GXmlElement root;
        string path = GetGEnv().AplUserXmlDirString()+"RadSpeedAccelTable.xml";
        root = GSys.GXmlElement.TopFromString(DBsXmlText(xmlnam));
        int found;
        if ((object)root == null){
            found = 0;
        }
        else{
            found = 1;
        }

        ok = found != 0;
        // ok is replaced by the SaveToFile result, and the path is copied into the name at offset
        // 32 of filnam even when the save fails. A null filnam passes null to GToKString.
        if (ok)
        {
            ok = root.Document.SaveToFile(path, 16);
            if (filnam != null)
            {
                target = (KFileName*)((nint)filnam + 32);
            }
            else
            {
                target = null;
            }

            GToKString(path, (KString*)target);
        }

        return ok;
    }

    internal static void azfl()
    {
        tyd = Math.Sqrt(2);
    }

    internal static void azfm()
    {
        txu = Math.Sqrt(3);
    }

    internal static void azfn()
    {
        tyb = 1/tyd;
    }

    internal static void azfo()
    {
        txx = (float)tyu;
    }

    internal static void azfp()
    {
        txw = (float)tys;
    }

    internal static void azfq()
    {
        tyw = (float)txo;
    }

    internal static void azfr()
    {
        txr = (float)tyi;
    }

    internal static void azft()
    {
        tzs = Math.Sqrt(2);
    }

    internal static void azfu()
    {
        tzk = Math.Sqrt(3);
    }

    internal static void azfv()
    {
        tzq = 1/tzs;
    }

    internal static void azfw()
    {
        tzn = (float)uak;
    }

    internal static void azfx()
    {
        tzm = (float)uai;
    }

    internal static void azfy()
    {
        uam = (float)tzd;
    }

    internal static void azfz()
    {
        tzh = (float)tzx;
    }

    internal static GCad.GSession GetCadSession()
    {
        return GCad.GCadStatic.Session();
    }

    internal static void azgb()
    {
        ubo = Math.Sqrt(2);
    }

    internal static void azgc()
    {
        ubb = Math.Sqrt(3);
    }

    internal static void azgd()
    {
        ubm = 1/ubo;
    }

    internal static void azge()
    {
        ubh = (float)uck;
    }

    internal static void azgf()
    {
        ubd = (float)uch;
    }

    internal static void azgg()
    {
        ucm = (float)uat;
    }

    internal static void azgh()
    {
        uax = (float)ubt;
    }

    internal static void azgi()
    {
        ubf = ube;
    }

    internal static void azgj()
    {
        uay = uch * (1.0 / 60);
    }

    internal static void azgk()
    {
        ubj = uch * (1.0 / 60);
    }

    internal static void azgl()
    {
        uka = Math.Sqrt(2);
    }

    internal static void azgm()
    {
        ugv = Math.Sqrt(3);
    }

    internal static void azgn()
    {
        ujj = 1/uka;
    }

    internal static void azgo()
    {
        uii = (float)uyo;
    }

    internal static void azgp()
    {
        uhb = (float)uvn;
    }

    internal static void azgq()
    {
        uzd = (float)uec;
    }

    internal static void azgr()
    {
        uew = (float)umb;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static KAllUnits* azgs(KAllUnits* a)
    {
        return a;
    }

    /// <summary>
    /// azgu through azhb each report a fatal KVarTable error with a fixed code and then return a
    /// fixed value. azgz, azha and azhb share code 6.
    /// </summary>
    internal static int azgu(KVarTable* a,
        KStr* b)
    {
        LogFatalError(DrareNoClassId.KVarTable, 1);
        return 0;
    }

    internal static double azgv(KVarTable* a,
        KStr* b)
    {
        LogFatalError(DrareNoClassId.KVarTable, 2);
        return 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azgw(KVarTable* a,
        KStr* b,
        KString* s)
    {
        LogFatalError(DrareNoClassId.KVarTable, 3);
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azgx(KVarTable* a,
        KStr* b,
        bool* tf)
    {
        LogFatalError(DrareNoClassId.KVarTable, 4);
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azgy(KVarTable* a,
        KStr* b,
        KStringAry* sl)
    {
        LogFatalError(DrareNoClassId.KVarTable, 5);
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azgz(KVarTable* a,
        KStr* b,
        KV3* v)
    {
        LogFatalError(DrareNoClassId.KVarTable, 6);
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azha(KVarTable* a,
        KStr* b)
    {
        LogFatalError(DrareNoClassId.KVarTable, 6);
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azhb(KVarTable* a,
        KStr* b)
    {
        LogFatalError(DrareNoClassId.KVarTable, 6);
        return false;
    }

    internal static void azhe(KVarTable* a)
    {
    }

    /// <summary>
    /// azhf and azhg store the given table in two different module-level fields.
    /// </summary>
    internal static void azhf(KVarTable* vt)
    {
        aqme = vt;
    }

    internal static void azhg(KVarTable* vt)
    {
        aqmd = vt;
    }

    internal static void azhs(KQDataBaseTable* a,
        KString* filnam)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azif(KBaseCmm* a)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azig(KBaseCmm* a)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azih(KBaseCmm* a)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azii(KBaseCmm* a)
    {
        return false;
    }

    internal static int azij(KBaseCmm* a)
    {
        return 0;
    }

    /// <summary>
    /// Clamps negative input to zero: -5 gives 0 and 7 gives 7. azjq follows the same rule.
    /// </summary>
    internal static int azik(KBaseCmm* a,
        int p)
    {
        int b;
        if (0 <= p){
            b = p;
        }
        else{
            b = 0;
        }

        return b;
    }

    /// <summary>
    /// Looks up b in the table at aqmb, passing the int at offset 20 of that table as the third
    /// argument and 1 as the fourth, and casts the result to CmmClass. azic does the same with aqmc
    /// and CmmProto.
    /// </summary>
    internal static KBaseCmm.CmmClass azib(KString* b)
    {
        int a = *(int*)((nint)aqmb + 20);
        return (KBaseCmm.CmmClass)(int)bgry((KString*)aqmb, b, (uint)a, 1u);
    }

    internal static KBaseCmm.CmmProto azic(KString* b)
    {
        int a = *(int*)((nint)aqmc + 20);
        return (KBaseCmm.CmmProto)(int)bgry((KString*)aqmc, b, (uint)a, 1u);
    }

    internal static void azid(KBaseCmm* a,
        [MarshalAs(UnmanagedType.U1)] bool y)
    {
        *(bool*)((nint)a + 4) = y;
    }

    /// <summary>
    /// Zeroes the long at offset 8 and the int at offset 16. azix returns the pointer for chaining;
    /// aziy performs the same two writes without returning anything.
    /// </summary>
    internal static KPerfTimer* azix(KPerfTimer* a)
    {
        *(long*)((nint)a + 8) = 0;
        *(int*)((nint)a + 16) = 0;
        return a;
    }

    internal static void aziy(KPerfTimer* a)
    {
        *(long*)((nint)a + 8) = 0;
        *(int*)((nint)a + 16) = 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azjc(KSimpleRegKey* a,
        KString* ValNam,
        KString* s)
    {
        return bhql(a, ValNam, s);
    }

    internal static void azjd(KString* s)
    {
        StringAssign(aqly, s);
    }

    /// <summary>
    /// Writes the same three fields as azjh: 0 at offset 4, 2 at offset 28 and 1 at byte 32.
    /// </summary>
    internal static void azje(KSimpleRegKey* a)
    {
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 28) = 2;
        *(sbyte*)((nint)a + 32) = 1;
    }

    internal static void azjh(KCURegKey* a,
        KString* key,
        [MarshalAs(UnmanagedType.U1)] bool create)
    {
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 28) = 2;
        *(sbyte*)((nint)a + 32) = 1;
        // Runs only after the three field writes above, so bhpx sees those values when it opens
        // the key.
        bhpx(a, key, create);
    }

    /// <summary>
    /// Reuses bhql by reinterpreting the KCURegKey pointer as a KSimpleRegKey, so the two types are
    /// read through the same offsets.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azji(KCURegKey* a,
        KString* ValNam,
        KString* s)
    {
        return bhql((KSimpleRegKey*)a, ValNam, s);
    }

    /// <summary>
    /// Caches the language returned by bhpl at offset 136 before returning it, so the stored value
    /// matches the most recent call.
    /// </summary>
    internal static KBaseEnv.LanguageId azjn(KBaseEnv* a)
    {
        KBaseEnv.LanguageId b = bhpl(a);
        *(int*)((nint)a + 136) = (int)b;
        return b;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azjo(KBaseEnv* a)
    {
        return false;
    }

    internal static int azjp(KBaseEnv* a)
    {
        return 0;
    }

    internal static int azjq(KBaseEnv* a,
        int p)
    {
        int b;
        if (0 <= p){
            b = p;
        }
        else{
            b = 0;
        }

        return b;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azjr(KBaseEnv* a)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azjs(KBaseEnv* a)
    {
        return false;
    }

    internal static void azjt(KBaseEnv* a)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azju(KBaseEnv* a)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azjv(KBaseEnv* a)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azjw(KBaseEnv* a)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azjx(KBaseEnv* a)
    {
        return false;
    }

    /// <summary>
    /// Zeroes the first int of the protocol structure and returns the same pointer.
    /// </summary>
    internal static KLtzProtocol* azkg(KLtzProtocol* a)
    {
        *(int*)a = 0;
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azkl(KBaseSys* a)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azkm(KBaseSys* a)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool azkn(KBaseSys* a)
    {
        return false;
    }

    internal static void azko(KBaseSys* a,
        KString* img)
    {
        KBaseSys* b;
        if ((nint)a + 56 != 0)
        {
            b = (KBaseSys*)((nint)a + 88);
        }
        else
        {
            b = null;
        }

        StringAssign(img, (KString*)b);
    }
}
