internal partial class Module1 {
    /// <summary>
    /// Stores the square root of 3 in the double alho; like the other Sqrt setters here it reads no
    /// other field, so it can run in any order.
    /// </summary>
    internal static void bffi() {
        alho = System.Math.Sqrt(3d);
    }
    internal static void bffj() {
        // Divides 1 by alhw at the moment of the call, so alhw must already hold its value; if
        // alhw is still 0, double division gives positive infinity rather than throwing.
        alhu = 1d / alhw;
    }
    internal static void bffk() {
        // Narrows the double alim to float; a value beyond the float range becomes infinity, and
        // digits past about seven significant places are rounded away.
        alhr = (float)alim;
    }
    internal static void bffl() {
        alhq = (float)alik;
    }
    internal static void bffm() {
        alio = (float)alhj;
    }
    internal static void bffn() {
        alhm = (float)alib;
    }
    /// <summary>
    /// Builds an empty GQByteAry, then hands zs first to Zip and afterwards to ToBytes, so ToBytes
    /// sees the array as Zip left it and writes its result back through the caller's own zs pointer
    /// rather than into a new string.
    /// </summary>
    internal static unsafe void ZipBytes(KString* zs) {
        Apl.GQByteAry b = new Apl.GQByteAry();
        b.Zip(zs);
        b.ToBytes(zs);
    }
    /// <summary>
    /// Builds the GQByteAry from zs and passes the same zs to UnZip, so the string the data came
    /// from is also the one UnZip is given as its target.
    /// </summary>
    internal static unsafe void UnZipBytes(KString* zs) {
        new Apl.GQByteAry(zs).UnZip(zs);
    }
    internal static void bffo() {
        // Starts one group of setters: aljo gets √2 and aljg √3, and bffq later takes 1/aljo, so
        // bffo must run before bffq for aljm to come out as about 0.7071.
        aljo = System.Math.Sqrt(2d);
    }
    internal static void bffp() {
        aljg = System.Math.Sqrt(3d);
    }
    internal static void bffq() {
        // Depends on bffo having set aljo; with aljo = √2 ≈ 1.41421 the result is ≈ 0.70711.
        aljm = 1d / aljo;
    }
    internal static void bffr() {
        aljj = (float)alkg;
    }
    internal static void bffs() {
        alji = (float)alke;
    }
    internal static void bfft() {
        alki = (float)aliz;
    }
    internal static void bffu() {
        aljd = (float)aljt;
    }
    /// <summary>
    /// Reads the 32-bit int at byte offset 44 of the name. The values 0 and -1 both give true
    /// without any further call; any other value, say 7, is cast to DBsU and the result of bhjn(7)
    /// is returned.
    /// </summary>
    internal static unsafe bool bffw(DBs.KQName* a) {
        System.Int32 wildcard = *(System.Int32*)((byte*)a + 44);
        System.Boolean b;
        if (wildcard == 0) {
            b = true;
        } else {
            if (wildcard == -1) {
                b = true;
            } else {
                b = bhjn((DBs.DBsU)wildcard);
            }
        }
        return b;
    }
    /// <summary>
    /// Returns true when the byte at offset 4 is nonzero; bffz writes that same byte, so the two
    /// form a read/write pair.
    /// </summary>
    internal static unsafe bool bffy(KBool* a) {
        return *((byte*)a + 4) != 0;
    }
    /// <summary>
    /// Stores the result of bijo, called with the same object viewed as a KBoolXpr, into the bool
    /// at offset 4 and returns the unchanged pointer, so the call can be chained or its result read
    /// back with bffy.
    /// </summary>
    internal static unsafe KBool* bffz(KBool* a, KStr* b) {
        *(bool*)((byte*)a + 4) = bijo((KBoolXpr*)a, b);
        return a;
    }
    internal static void bfga() {
        // Another setter group: allc gets √2 here, and bfgc relies on it to compute alla = 1/allc,
        // so this one has to run first.
        allc = System.Math.Sqrt(2d);
    }
    internal static void bfgb() {
        alku = System.Math.Sqrt(3d);
    }
    internal static void bfgc() {
        alla = 1d / allc;
    }
    internal static void bfgd() {
        // Each of these four narrowing setters copies a double into a float field; rounding to
        // float means a later comparison against the source double can differ in the last digits.
        alkx = (float)alls;
    }
    internal static void bfge() {
        alkw = (float)allq;
    }
    internal static void bfgf() {
        allu = (float)alkp;
    }
    internal static void bfgg() {
        alks = (float)allh;
    }
    internal static void bfgh() {
        almt = System.Math.Sqrt(2d);
    }
    internal static void bfgi() {
        almk = System.Math.Sqrt(3d);
    }
    internal static void bfgj() {
        almq = 1d / almt;
    }
    internal static void bfgk() {
        almn = (float)aloe;
    }
    internal static void bfgl() {
        almm = (float)alnw;
    }
    internal static void bfgm() {
        alog = (float)almc;
    }
    internal static void bfgn() {
        almg = (float)alna;
    }
    /// <summary>
    /// Runs the shared bgra setup on the aligned object, tagging it with the selist type id; bfgu
    /// reports the same id.
    /// </summary>
    internal static unsafe void bfgp(DBs.KQDBAln* a, DBs.DBsU u) {
        bgra((DBs.KQDBObj*)a, u, DBs.TypeId.QDaTy.selist);
    }
    /// <summary>
    /// Returns selist no matter what a points to; a is not read.
    /// </summary>
    internal static unsafe DBs.TypeId.QDaTy bfgu(DBs.KQDBAln* a) {
        return DBs.TypeId.QDaTy.selist;
    }
    /// <summary>
    /// Passes arap a pointer 4 bytes past a, reinterpreted as a KQDBObj, so arap works on what lies
    /// at that offset, not on a itself.
    /// </summary>
    internal static unsafe void bfgx(DBs.KQDBAln* a) {
        arap((DBs.KQDBObj*)((byte*)a + 4));
    }
    internal static void bfhc() {
        alpf = System.Math.Sqrt(2d);
    }
    internal static void bfhd() {
        alox = System.Math.Sqrt(3d);
    }
    internal static void bfhe() {
        alpd = 1d / alpf;
    }
    internal static void bfhf() {
        alpa = (float)alpx;
    }
    internal static void bfhg() {
        aloz = (float)alpv;
    }
    internal static void bfhh() {
        alpz = (float)aloq;
    }
    internal static void bfhi() {
        alou = (float)alpk;
    }
    internal static void bfhj() {
        alqv = System.Math.Sqrt(2d);
    }
    internal static void bfhk() {
        alqn = System.Math.Sqrt(3d);
    }
    internal static void bfhl() {
        alqt = 1d / alqv;
    }
    internal static void bfhm() {
        alqq = (float)alrn;
    }
    internal static void bfhn() {
        alqp = (float)alrl;
    }
    internal static void bfho() {
        alrp = (float)alqg;
    }
    internal static void bfhp() {
        alqk = (float)alra;
    }
    internal static void bfhq() {
        alsl = System.Math.Sqrt(2d);
    }
    internal static void bfhr() {
        alsd = System.Math.Sqrt(3d);
    }
    internal static void bfhs() {
        alsj = 1d / alsl;
    }
    internal static void bfht() {
        alsg = (float)altd;
    }
    internal static void bfhu() {
        alsf = (float)altb;
    }
    internal static void bfhv() {
        altf = (float)alrw;
    }
    internal static void bfhw() {
        alsa = (float)alsq;
    }
    internal static void bfhx() {
        alub = System.Math.Sqrt(2d);
    }
    internal static void bfhy() {
        altt = System.Math.Sqrt(3d);
    }
    internal static void bfhz() {
        altz = 1d / alub;
    }
    internal static void bfia() {
        altw = (float)alut;
    }
    internal static void bfib() {
        altv = (float)alur;
    }
    internal static void bfic() {
        aluv = (float)altm;
    }
    internal static void bfid() {
        altq = (float)alug;
    }
    internal static void bfie() {
        alwx = System.Math.Sqrt(2d);
    }
    internal static void bfif() {
        alvy = System.Math.Sqrt(3d);
    }
    internal static void bfig() {
        alwu = 1d / alwx;
    }
    internal static void bfih() {
        alwi = (float)amaf;
    }
    internal static void bfii() {
        alwb = (float)alzp;
    }
    internal static void bfij() {
        amai = (float)alve;
    }
    internal static void bfik() {
        alvj = (float)alxl;
    }
    /// <summary>
    /// Returns an address 192 bytes into the table, not a copy, so writes through the returned list
    /// land in the table's own memory and last only as long as it does.
    /// </summary>
    internal static unsafe KQDBsSeaList* bfil(DBs.KQDataBaseTable* a) {
        return (KQDBsSeaList*)((byte*)a + 192);
    }
    /// <summary>
    /// True exactly when axkw finds something for u (returns non-null); the lookup result itself is
    /// dropped.
    /// </summary>
    internal static unsafe bool bfim(DBs.KQDataBaseTable* a, DBs.DBsU u) {
        System.Boolean b;
        if (axkw(a, u) != null) {
            b = true;
        } else {
            b = false;
        }
        return b;
    }
    /// <summary>
    /// Sets the signed byte at offset 4 to 1 and touches nothing else.
    /// </summary>
    internal static unsafe void bfin(DBs.KQWldNameData* a) {
        *((sbyte*)a + 4) = 1;
    }
    /// <summary>
    /// Forwards all three arguments unchanged to bijp and returns its answer.
    /// </summary>
    internal static unsafe bool bfio(DBs.KQWldName* a, DBs.KQName* name, bool nocase) {
        return bijp(a, name, nocase);
    }
    /// <summary>
    /// Runs the shared bgra setup with the subrs type id; bfjj returns the same id for this kind of
    /// object.
    /// </summary>
    internal static unsafe void bfis(DBs.KQDBARS* a, DBs.DBsU u) {
        bgra((DBs.KQDBObj*)a, u, DBs.TypeId.QDaTy.subrs);
    }
    /// <summary>
    /// Always reports 0, whatever the object holds.
    /// </summary>
    internal static unsafe System.Int32 bfit(DBs.KQDBARS* a) {
        return 0;
    }
    /// <summary>
    /// These three lookups return false for every dsc and never write to s or v, so callers must
    /// not expect output from them.
    /// </summary>
    internal static unsafe bool bfiu(DBs.KQDBARS* a, System.Int32 dsc, KString* s) {
        return false;
    }
    internal static unsafe bool bfiv(DBs.KQDBARS* a, System.Int32 dsc, KString* s) {
        return false;
    }
    internal static unsafe bool bfiw(DBs.KQDBARS* a, System.Int32 dsc, System.Double* v) {
        return false;
    }
    /// <summary>
    /// Reads the byte 100 bytes before a, a negative offset, so a must point into a larger block
    /// that begins at least 100 bytes earlier; nonzero means true.
    /// </summary>
    internal static unsafe bool bfjc(DBs.KQDBARS* a) {
        return *((byte*)a - 100) != 0;
    }
    /// <summary>
    /// Both offset functions here return 0 for any dscpos.
    /// </summary>
    internal static unsafe System.UInt32 bfjd(DBs.KQDBARS* a, System.UInt32 dscpos) {
        return 0u;
    }
    internal static unsafe System.UInt32 bfje(DBs.KQDBARS* a, System.UInt32 dscpos) {
        return 0u;
    }
    /// <summary>
    /// Start of a 1-based block of 64 per position: dscpos 1 gives 1, dscpos 2 gives 65. With
    /// dscpos 0 the unsigned subtraction wraps in an unchecked context, producing 4294967233.
    /// </summary>
    internal static unsafe System.UInt32 bfjf(DBs.KQDBARS* a, System.UInt32 dscpos) {
        return (dscpos - 1u) * 64u + 1u;
    }
    /// <summary>
    /// End of the same 64-wide block: dscpos 1 gives 64, dscpos 2 gives 128, so together with bfjf
    /// position 2 spans 65 to 128 inclusive.
    /// </summary>
    internal static unsafe System.UInt32 bfjg(DBs.KQDBARS* a, System.UInt32 dscpos) {
        return dscpos * 64u;
    }
    internal static unsafe DBs.TypeId.QDaTy bfjj(DBs.KQDBARS* a) {
        return DBs.TypeId.QDaTy.subrs;
    }
    /// <summary>
    /// Returns the fixed value 19 and reads no state.
    /// </summary>
    internal static System.UInt32 bfjm() {
        return 19u;
    }
    /// <summary>
    /// After the base setup, the int at 156 is set to the int at 112 plus 12, as bfkg does. This
    /// runs after bgra, so it uses the value bgra leaves at 112.
    /// </summary>
    internal static unsafe void bfjq(DBs.KQDBPrt* a, DBs.DBsU u) {
        bgra((DBs.KQDBObj*)a, u, DBs.TypeId.QDaTy.prots);
        *(System.Int32*)((byte*)a + 156) = *(System.Int32*)((byte*)a + 112) + 12;
    }
    /// <summary>
    /// Like the other types' lookups, the prots variants report 0 or false without reading a or
    /// writing s or v.
    /// </summary>
    internal static unsafe System.Int32 bfjr(DBs.KQDBPrt* a) {
        return 0;
    }
    internal static unsafe bool bfjs(DBs.KQDBPrt* a, System.Int32 dsc, KString* s) {
        return false;
    }
    internal static unsafe bool bfjt(DBs.KQDBPrt* a, System.Int32 dsc, System.Double* v) {
        return false;
    }
    internal static unsafe bool bfju(DBs.KQDBPrt* a, System.Int32 dsc, KString* s) {
        return false;
    }
    /// <summary>
    /// Reads the byte 104 bytes before a, further back than the subrs check above, which reads at
    /// 100; a must lie at least 104 bytes into its block.
    /// </summary>
    internal static unsafe bool bfka(DBs.KQDBPrt* a) {
        return *((byte*)a - 104) != 0;
    }
    /// <summary>
    /// Stride of 4 starting at 0: dscpos 1 gives 0, dscpos 3 gives 8.
    /// </summary>
    internal static unsafe System.UInt32 bfkb(DBs.KQDBPrt* a, System.UInt32 dscpos) {
        return dscpos * 4u - 4u;
    }
    /// <summary>
    /// Stride of 8 with a +8 bias: dscpos 1 gives 16 and dscpos 2 gives 24, unlike the xpas
    /// version, which subtracts 8.
    /// </summary>
    internal static unsafe System.UInt32 bfkc(DBs.KQDBPrt* a, System.UInt32 dscpos) {
        return dscpos * 8u + 8u;
    }
    /// <summary>
    /// 1-based block of 32: dscpos 1 gives 1, dscpos 2 gives 33; bfke gives the matching ends 32
    /// and 64.
    /// </summary>
    internal static unsafe System.UInt32 bfkd(DBs.KQDBPrt* a, System.UInt32 dscpos) {
        return (dscpos - 1u) * 32u + 1u;
    }
    internal static unsafe System.UInt32 bfke(DBs.KQDBPrt* a, System.UInt32 dscpos) {
        return dscpos * 32u;
    }
    /// <summary>
    /// Repeats the second step of bfjq alone: it recomputes offset 156 from the current int at 112,
    /// so it reflects whatever 112 holds when called.
    /// </summary>
    internal static unsafe void bfkg(DBs.KQDBPrt* a) {
        *(System.Int32*)((byte*)a + 156) = *(System.Int32*)((byte*)a + 112) + 12;
    }
    internal static unsafe DBs.TypeId.QDaTy bfki(DBs.KQDBPrt* a) {
        return DBs.TypeId.QDaTy.prots;
    }
    /// <summary>
    /// Runs bgra with the pris type id; the pris functions below mirror the subrs set, including
    /// 64-wide blocks.
    /// </summary>
    internal static unsafe void bfko(DBs.KQDBPri* a, DBs.DBsU u) {
        bgra((DBs.KQDBObj*)a, u, DBs.TypeId.QDaTy.pris);
    }
    internal static unsafe System.Int32 bfkp(DBs.KQDBPri* a) {
        return 0;
    }
    internal static unsafe bool bfkq(DBs.KQDBPri* a, System.Int32 dsc, KString* s) {
        return false;
    }
    internal static unsafe bool bfkr(DBs.KQDBPri* a, System.Int32 dsc, KString* s) {
        return false;
    }
    internal static unsafe bool bfks(DBs.KQDBPri* a, System.Int32 dsc, System.Double* v) {
        return false;
    }
    /// <summary>
    /// Same 104-byte backward read as the prots check.
    /// </summary>
    internal static unsafe bool bfky(DBs.KQDBPri* a) {
        return *((byte*)a - 104) != 0;
    }
    internal static unsafe System.UInt32 bfkz(DBs.KQDBPri* a, System.UInt32 dscpos) {
        return 0u;
    }
    internal static unsafe System.UInt32 bfla(DBs.KQDBPri* a, System.UInt32 dscpos) {
        return 0u;
    }
    /// <summary>
    /// dscpos 3 gives (3-1)*64+1 = 129, and bflc gives 192 for the same position.
    /// </summary>
    internal static unsafe System.UInt32 bflb(DBs.KQDBPri* a, System.UInt32 dscpos) {
        return (dscpos - 1u) * 64u + 1u;
    }
    internal static unsafe System.UInt32 bflc(DBs.KQDBPri* a, System.UInt32 dscpos) {
        return dscpos * 64u;
    }
    internal static unsafe DBs.TypeId.QDaTy bflf(DBs.KQDBPri* a) {
        return DBs.TypeId.QDaTy.pris;
    }
    /// <summary>
    /// Does nothing and leaves a untouched.
    /// </summary>
    internal static unsafe void bflk(DBs.KQDBXPa* a) {
        return ;
    }
    /// <summary>
    /// Runs bgra with the xpas type id.
    /// </summary>
    internal static unsafe void bfll(DBs.KQDBXPa* a, DBs.DBsU u) {
        bgra((DBs.KQDBObj*)a, u, DBs.TypeId.QDaTy.xpas);
    }
    internal static unsafe System.Int32 bflm(DBs.KQDBXPa* a) {
        return 0;
    }
    internal static unsafe bool bfln(DBs.KQDBXPa* a, System.Int32 dsc, KString* s) {
        return false;
    }
    internal static unsafe bool bflo(DBs.KQDBXPa* a, System.Int32 dsc, KString* s) {
        return false;
    }
    internal static unsafe bool bflp(DBs.KQDBXPa* a, System.Int32 dsc, System.Double* v) {
        return false;
    }
    /// <summary>
    /// Same 104-byte backward flag read as the prots and pris checks.
    /// </summary>
    internal static unsafe bool bflv(DBs.KQDBXPa* a) {
        return *((byte*)a - 104) != 0;
    }
    /// <summary>
    /// dscpos 1 gives 0, dscpos 2 gives 4.
    /// </summary>
    internal static unsafe System.UInt32 bflw(DBs.KQDBXPa* a, System.UInt32 dscpos) {
        return dscpos * 4u - 4u;
    }
    /// <summary>
    /// Stride of 8 starting at 0: dscpos 1 gives 0, dscpos 2 gives 8.
    /// </summary>
    internal static unsafe System.UInt32 bflx(DBs.KQDBXPa* a, System.UInt32 dscpos) {
        return dscpos * 8u - 8u;
    }
    /// <summary>
    /// 1-based block of 3: dscpos 1 gives 1, dscpos 2 gives 4; bflz gives the ends 3 and 6, so
    /// position 2 covers 4 to 6.
    /// </summary>
    internal static unsafe System.UInt32 bfly(DBs.KQDBXPa* a, System.UInt32 dscpos) {
        return (dscpos - 1u) * 3u + 1u;
    }
    internal static unsafe System.UInt32 bflz(DBs.KQDBXPa* a, System.UInt32 dscpos) {
        return dscpos * 3u;
    }
    internal static unsafe DBs.TypeId.QDaTy bfmc(DBs.KQDBXPa* a) {
        return DBs.TypeId.QDaTy.xpas;
    }
    /// <summary>
    /// Runs bgra tagged as fcfs rather than with a tqd id; bfmy reports the same fcfs id.
    /// </summary>
    internal static unsafe void bfmi(DBs.KQDBTqd* a, DBs.DBsU u) {
        bgra((DBs.KQDBObj*)a, u, DBs.TypeId.QDaTy.fcfs);
    }
    internal static unsafe System.Int32 bfmj(DBs.KQDBTqd* a) {
        return 0;
    }
    internal static unsafe bool bfmk(DBs.KQDBTqd* a, System.Int32 dsc, KString* s) {
        return false;
    }
    internal static unsafe bool bfml(DBs.KQDBTqd* a, System.Int32 dsc, KString* s) {
        return false;
    }
    internal static unsafe bool bfmm(DBs.KQDBTqd* a, System.Int32 dsc, System.Double* v) {
        return false;
    }
    /// <summary>
    /// Same 104-byte backward flag read as the other types.
    /// </summary>
    internal static unsafe bool bfms(DBs.KQDBTqd* a) {
        return *((byte*)a - 104) != 0;
    }
    internal static unsafe System.UInt32 bfmt(DBs.KQDBTqd* a, System.UInt32 dscpos) {
        return 0u;
    }
    /// <summary>
    /// dscpos 1 gives 0 and dscpos 4 gives 24.
    /// </summary>
    internal static unsafe System.UInt32 bfmu(DBs.KQDBTqd* a, System.UInt32 dscpos) {
        return dscpos * 8u - 8u;
    }
    /// <summary>
    /// Logs a fatal error under the QDBTqd class id with code 2; the 0 after it is returned only if
    /// LogFatalError comes back to this method.
    /// </summary>
    internal static unsafe System.UInt32 bfmv(DBs.KQDBTqd* a, System.UInt32 dscpos) {
        LogFatalError(DrareNoClassId.QDBTqd, 2, 0);
        return 0;
    }
    internal static unsafe System.UInt32 bfmw(DBs.KQDBTqd* a, System.UInt32 dscpos) {
        // Same as bfmv but with code 3, so the two calls can be told apart in the log.
        LogFatalError(DrareNoClassId.QDBTqd, 3, 0);
        return 0;
    }
    internal static unsafe DBs.TypeId.QDaTy bfmy(DBs.KQDBTqd* a) {
        return DBs.TypeId.QDaTy.fcfs;
    }
    /// <summary>
    /// Treats the int at offset 16 as a base address and i as a 1-based index into 4-byte slots: i
    /// = 1 gives the base itself, i = 3 gives base + 8.
    /// </summary>
    internal static unsafe DBs.DBsU* bfnb(bq* a, System.UInt32 i) {
        return (DBs.DBsU*)((System.Int32)(i * 4u) + *(System.Int32*)((byte*)a + 16) - 4);
    }
    internal static void bfqo() {
        amcc = System.Math.Sqrt(2d);
    }
    internal static void bfqp() {
        ambu = System.Math.Sqrt(3d);
    }
    internal static void bfqq() {
        amca = 1d / amcc;
    }
    internal static void bfqr() {
        ambx = (float)amcu;
    }
    internal static void bfqs() {
        ambw = (float)amcs;
    }
    internal static void bfqt() {
        amcw = (float)ambn;
    }
    internal static void bfqu() {
        ambr = (float)amch;
    }
    /// <summary>
    /// Reads the count at offset 876: zero passes 0 to bhbu, and any other count passes count + 8,
    /// so 5 becomes 13. The +8 is added only when the count is nonzero.
    /// </summary>
    internal static unsafe void bfqv(DBs.KQDBEle* a, DBs.KQDBEva* eva) {
        System.Int32 rob_cnt;
        System.Int32 count = *(System.Int32*)((byte*)a + 876);
        if (count != 0) {
            rob_cnt = (count + 8);
        } else {
            rob_cnt = 0;
        }
        bhbu((DBs.KQDBListData*)eva, rob_cnt);
    }
    internal static void bfqw() {
        // This group repeats the pattern: amds = √2, amdk = √3, and bfqy's amdq = 1/amds needs
        // bfqw to have run first.
        amds = System.Math.Sqrt(2d);
    }
    internal static void bfqx() {
        amdk = System.Math.Sqrt(3d);
    }
    internal static void bfqy() {
        amdq = 1d / amds;
    }
    internal static void bfqz() {
        amdn = (float)amek;
    }
    internal static void bfra() {
        amdm = (float)amei;
    }
    internal static void bfrb() {
        amem = (float)amdd;
    }
    internal static void bfrc() {
        amdh = (float)amdx;
    }
    internal static void bfrd() {
        amfi = System.Math.Sqrt(2d);
    }
    internal static void bfre() {
        amfa = System.Math.Sqrt(3d);
    }
    internal static void bfrf() {
        amfg = 1d / amfi;
    }
    internal static void bfrg() {
        amfd = (float)amga;
    }
    internal static void bfrh() {
        amfc = (float)amfy;
    }
    internal static void bfri() {
        amgc = (float)amet;
    }
    internal static void bfrj() {
        amex = (float)amfn;
    }
    internal static void bfrk() {
        amgy = System.Math.Sqrt(2d);
    }
    internal static void bfrl() {
        amgq = System.Math.Sqrt(3d);
    }
    internal static void bfrm() {
        amgw = 1d / amgy;
    }
    internal static void bfrn() {
        amgt = (float)amhq;
    }
    internal static void bfro() {
        amgs = (float)amho;
    }
    internal static void bfrp() {
        amhs = (float)amgj;
    }
    internal static void bfrq() {
        amgn = (float)amhd;
    }
    internal static void bfrr() {
        amio = System.Math.Sqrt(2d);
    }
    internal static void bfrs() {
        amig = System.Math.Sqrt(3d);
    }
    /// <summary>
    /// With amio set to √2 by bfrr beforehand, amim comes out near 0.70711.
    /// </summary>
    internal static void bfrt() {
        amim = 1d / amio;
    }
    internal static void bfru() {
        amij = (float)amjg;
    }
    internal static void bfrv() {
        amii = (float)amje;
    }
    internal static void bfrw() {
        amji = (float)amhz;
    }
    internal static void bfrx() {
        amid = (float)amit;
    }
    internal static void bfry() {
        amke = System.Math.Sqrt(2d);
    }
    internal static void bfrz() {
        amjw = System.Math.Sqrt(3d);
    }
    internal static void bfsa() {
        amkc = 1d / amke;
    }
    internal static void bfsb() {
        amjz = (float)amkw;
    }
    internal static void bfsc() {
        amjy = (float)amku;
    }
    internal static void bfsd() {
        amky = (float)amjp;
    }
    internal static void bfse() {
        amjt = (float)amkj;
    }
    internal static void bfsf() {
        amlu = System.Math.Sqrt(2d);
    }
    internal static void bfsg() {
        amlm = System.Math.Sqrt(3d);
    }
    internal static void bfsh() {
        amls = 1d / amlu;
    }
    internal static void bfsi() {
        amlp = (float)ammm;
    }
    internal static void bfsj() {
        amlo = (float)ammk;
    }
    internal static void bfsk() {
        ammo = (float)amlf;
    }
    internal static void bfsl() {
        amlj = (float)amlz;
    }
    internal static void bfsm() {
        amnk = System.Math.Sqrt(2d);
    }
    internal static void bfsn() {
        amnc = System.Math.Sqrt(3d);
    }
    internal static void bfso() {
        amni = 1d / amnk;
    }
    internal static void bfsp() {
        amnf = (float)amoc;
    }
    internal static void bfsq() {
        amne = (float)amoa;
    }
    internal static void bfsr() {
        amoe = (float)ammv;
    }
    internal static void bfss() {
        ammz = (float)amnp;
    }
    /// <summary>
    /// Another √2 / √3 / reciprocal group; bfsv reads ampa, so bfst must come before it.
    /// </summary>
    internal static void bfst() {
        ampa = System.Math.Sqrt(2d);
    }
    internal static void bfsu() {
        amos = System.Math.Sqrt(3d);
    }
    internal static void bfsv() {
        amoy = 1d / ampa;
    }
    internal static void bfsw() {
        amov = (float)amps;
    }
    internal static void bfsx() {
        amou = (float)ampq;
    }
    internal static void bfsy() {
        ampu = (float)amol;
    }
    internal static void bfsz() {
        amop = (float)ampf;
    }
    internal static void bfta() {
        amqq = System.Math.Sqrt(2d);
    }
    internal static void bftb() {
        amqi = System.Math.Sqrt(3d);
    }
    internal static void bftc() {
        amqo = 1d / amqq;
    }
    internal static void bftd() {
        amql = (float)amri;
    }
    internal static void bfte() {
        amqk = (float)amrg;
    }
    internal static void bftf() {
        amrk = (float)amqb;
    }
    internal static void bftg() {
        amqf = (float)amqv;
    }
    internal static void bfth() {
        amsg = System.Math.Sqrt(2d);
    }
    internal static void bfti() {
        amry = System.Math.Sqrt(3d);
    }
    internal static void bftj() {
        amse = 1d / amsg;
    }
    internal static void bftk() {
        amsb = (float)amsy;
    }
    internal static void bftl() {
        amsa = (float)amsw;
    }
    internal static void bftm() {
        amta = (float)amrr;
    }
    internal static void bftn() {
        amrv = (float)amsl;
    }
    internal static void bfto() {
        amtw = System.Math.Sqrt(2d);
    }
    internal static void bftp() {
        amto = System.Math.Sqrt(3d);
    }
    internal static void bftq() {
        amtu = 1d / amtw;
    }
    internal static void bftr() {
        amtr = (float)amuo;
    }
    internal static void bfts() {
        amtq = (float)amum;
    }
    internal static void bftt() {
        amuq = (float)amth;
    }
    internal static void bftu() {
        amtl = (float)amub;
    }
    /// <summary>
    /// Prints only when Load returns true; otherwise the call does nothing, with no output or error
    /// signalled here.
    /// </summary>
    internal static unsafe void PrintText(DBs.KQName* n) {
        Apl.GKQDBTxt text = new Apl.GKQDBTxt(n);
        if (text.Load()) {
            text.Print();
        }
    }
    /// <summary>
    /// amvm gets √2; bftx divides by it, so this must run first.
    /// </summary>
    internal static void bftv() {
        amvm = System.Math.Sqrt(2d);
    }
    internal static void bftw() {
        amve = System.Math.Sqrt(3d);
    }
    internal static void bftx() {
        amvk = 1d / amvm;
    }
    internal static void bfty() {
        amvh = (float)amwe;
    }
    internal static void bftz() {
        amvg = (float)amwc;
    }
    internal static void bfua() {
        amwg = (float)amux;
    }
    internal static void bfub() {
        amvb = (float)amvr;
    }
    internal static void bfuc() {
        amxc = System.Math.Sqrt(2d);
    }
    internal static void bfud() {
        amwu = System.Math.Sqrt(3d);
    }
    internal static void bfue() {
        amxa = 1d / amxc;
    }
    internal static void bfuf() {
        amwx = (float)amxu;
    }
    internal static void bfug() {
        amww = (float)amxs;
    }
    internal static void bfuh() {
        amxw = (float)amwn;
    }
    internal static void bfui() {
        amwr = (float)amxh;
    }
    internal static void bfuj() {
        amys = System.Math.Sqrt(2d);
    }
    internal static void bfuk() {
        amyk = System.Math.Sqrt(3d);
    }
    internal static void bful() {
        amyq = 1d / amys;
    }
    internal static void bfum() {
        amyn = (float)amzk;
    }
    internal static void bfun() {
        amym = (float)amzi;
    }
    internal static void bfuo() {
        amzm = (float)amyd;
    }
    internal static void bfup() {
        amyh = (float)amyx;
    }
    internal static void bfuq() {
        anai = System.Math.Sqrt(2d);
    }
    internal static void bfur() {
        anaa = System.Math.Sqrt(3d);
    }
    internal static void bfus() {
        anag = 1d / anai;
    }
    internal static void bfut() {
        anad = (float)anbb;
    }
    internal static void bfuu() {
        anac = (float)anaz;
    }
    internal static void bfuv() {
        anbd = (float)amzt;
    }
    internal static void bfuw() {
        amzx = (float)anao;
    }
    internal static void bfux() {
        anbx = System.Math.Sqrt(2d);
    }
    internal static void bfuy() {
        anbp = System.Math.Sqrt(3d);
    }
    internal static void bfuz() {
        anbv = 1d / anbx;
    }
    internal static void bfva() {
        anbs = (float)ancn;
    }
    internal static void bfvb() {
        anbr = (float)ancl;
    }
    internal static void bfvc() {
        ancp = (float)anbk;
    }
    internal static void bfvd() {
        anbn = (float)ancc;
    }
    internal static void bfve() {
        andj = System.Math.Sqrt(2d);
    }
    internal static void bfvf() {
        andb = System.Math.Sqrt(3d);
    }
    internal static void bfvg() {
        andh = 1d / andj;
    }
    internal static void bfvh() {
        ande = (float)andz;
    }
    internal static void bfvi() {
        andd = (float)andx;
    }
    internal static void bfvj() {
        aneb = (float)ancw;
    }
    internal static void bfvk() {
        ancz = (float)ando;
    }
    internal static void bfvl() {
        anev = System.Math.Sqrt(2d);
    }
    internal static void bfvm() {
        anen = System.Math.Sqrt(3d);
    }
    internal static void bfvn() {
        anet = 1d / anev;
    }
    internal static void bfvo() {
        aneq = (float)anfl;
    }
    internal static void bfvp() {
        anep = (float)anfj;
    }
    internal static void bfvq() {
        anfn = (float)anei;
    }
    internal static void bfvr() {
        anel = (float)anfa;
    }
    internal static void bfvs() {
        angl = System.Math.Sqrt(2d);
    }
    internal static void bfvt() {
        angd = System.Math.Sqrt(3d);
    }
    internal static void bfvu() {
        angj = 1d / angl;
    }
    internal static void bfvv() {
        angg = (float)anhl;
    }
    internal static void bfvw() {
        angf = (float)anhi;
    }
    internal static void bfvx() {
        anhn = (float)anfv;
    }
    internal static void bfvy() {
        anfz = (float)angs;
    }
    /// <summary>
    /// Takes m from aunj and reads w[m-1] before zeroing the first three doubles at offset 8, so
    /// the sign survives the reset. Example: m = 2 and w = (0.3, -0.9, 0.1) leaves (0, -1, 0) and
    /// returns 2. m must be 1 to 3 for w[m-1] to stay within the three zeroed slots.
    /// </summary>
    internal static unsafe System.Int32 bfwa(KD3* a) {
        System.Int32 m = (System.Int32)aunj((KV3*)a);
        System.Double* w = (System.Double*)((byte*)a + 8);
        System.Double elem1 = w[m - 1];
        w[0] = 0d;
        w[1] = 0d;
        w[2] = 0d;
        // Only a strictly negative value gives -1; 0, -0.0 and NaN all compare false and give 1.
        w[m - 1] = (elem1 < 0d) ? -1 : 1;
        return m;
    }
    /// <summary>
    /// Uses bijv's index into the doubles at offset 104 directly, with no zero check, so index 0
    /// reads the first slot.
    /// </summary>
    internal static unsafe System.Double bfwb(KSysDMEPosTbl* a, DMEAxis code) {
        return ((System.Double*)((byte*)a + 104))[bijv(a, code)];
    }
    /// <summary>
    /// Unlike bfwb, treats index 0 from bijv as "no field" and returns 0 instead of reading slot 0.
    /// </summary>
    internal static unsafe System.Double bfwc(KSysDMEPosTbl* a, DMEAxis code) {
        System.Double r;
        System.UInt32 ifield = bijv(a, code);
        if (ifield == 0u) {
            r = 0d;
        } else {
            r = ((System.Double*)((byte*)a + 104))[ifield];
        }
        return r;
    }
    /// <summary>
    /// Same zero-index rule as bfwc, fixed to the R axis.
    /// </summary>
    internal static unsafe System.Double bfwd(KSysDMEPosTbl* a) {
        System.Double r;
        System.UInt32 ifield = bijv(a, DMEAxis.R);
        if (ifield == 0u) {
            r = 0d;
        } else {
            r = ((System.Double*)((byte*)a + 104))[ifield];
        }
        return r;
    }
    /// <summary>
    /// Copies the three doubles at offsets 48, 56 and 64 into uvw, then NormalizeD3 works on the copied
    /// vector.
    /// </summary>
    internal static unsafe void bfwh(DBs.KQDBV3V3* a, KD3* uvw) {
        *(System.Double*)((byte*)uvw + 8) = *(System.Double*)((byte*)a + 48);
        *(System.Double*)((byte*)uvw + 16) = *(System.Double*)((byte*)a + 56);
        *(System.Double*)((byte*)uvw + 24) = *(System.Double*)((byte*)a + 64);
        NormalizeD3(uvw);
    }
    internal static void bfwl() {
        // anij gets √2 here, and bfwn divides by it afterwards.
        anij = System.Math.Sqrt(2d);
    }
    internal static void bfwm() {
        anib = System.Math.Sqrt(3d);
    }
    internal static void bfwn() {
        anih = 1d / anij;
    }
    internal static void bfwo() {
        anie = (float)anjb;
    }
    internal static void bfwp() {
        anid = (float)aniz;
    }
    internal static void bfwq() {
        anjd = (float)anhu;
    }
    internal static void bfwr() {
        anhy = (float)anio;
    }
    internal static void bfws() {
        ankl = System.Math.Sqrt(2d);
    }
    internal static void bfwt() {
        anjy = System.Math.Sqrt(3d);
    }
    internal static void bfwu() {
        ankj = 1d / ankl;
    }
    internal static void bfwv() {
        // Narrows anlh to float; anle, read by bfww, is also the source that bfxc and bfxd divide
        // by 60.
        anke = (float)anlh;
    }
    internal static void bfww() {
        anka = (float)anle;
    }
    internal static void bfwx() {
        anlj = (float)anjp;
    }
    internal static void bfwy() {
        anjt = (float)ankq;
    }
    /// <summary>
    /// Unsigned subtraction makes ic - 97 &lt;= 25 true only for 97 to 122, since anything below 97
    /// wraps to a huge value. Clearing bit 32 then maps 113 to 81; 90 or 200 come back unchanged.
    /// </summary>
    internal static System.UInt32 MakeUpperCaseChar(System.UInt32 ic) {
        System.Boolean b;
        if ((((ic - 97u) <= 25u))) {
            b = true;
        } else {
            b = false;
        }
        System.UInt32 r;
        if (b) {
            r = (ic & (~32u));
        } else {
            r = ic;
        }
        return r;
    }
    internal static void bfxb() {
        // Copies ankb as it is at call time; later changes to ankb do not carry over to ankc.
        ankc = ankb;
    }
    internal static void bfxc() {
        // Multiplies anle by 1/60, so an anle of 120 gives 2; bfxd computes the same value into
        // ankg.
        anju = anle * (1d / 60d);
    }
    internal static void bfxd() {
        ankg = anle * (1d / 60d);
    }
    internal static void bfxe() {
        anmf = System.Math.Sqrt(2d);
    }
    internal static void bfxf() {
        anlx = System.Math.Sqrt(3d);
    }
    internal static void bfxg() {
        anmd = 1d / anmf;
    }
    internal static void bfxh() {
        anma = (float)anmx;
    }
    internal static void bfxi() {
        anlz = (float)anmv;
    }
    internal static void bfxj() {
        anmz = (float)anlq;
    }
    internal static void bfxk() {
        anlu = (float)anmk;
    }
    internal static void bfxl() {
        // annv = √2 feeds bfxn's annt = 1/annv, so this runs first.
        annv = System.Math.Sqrt(2d);
    }
    internal static void bfxm() {
        annn = System.Math.Sqrt(3d);
    }
    internal static void bfxn() {
        annt = 1d / annv;
    }
    internal static void bfxo() {
        annq = (float)anon;
    }
    internal static void bfxp() {
        annp = (float)anol;
    }
    internal static void bfxq() {
        anop = (float)anng;
    }
    internal static void bfxr() {
        annk = (float)anoa;
    }
    internal static void bfxs() {
        // anpl gets √2, computed directly and independent of any other field.
        anpl = System.Math.Sqrt(2d);
    }
    internal static void bfxt() {
        // anpd gets √3, computed directly like the other Sqrt setters.
        anpd = System.Math.Sqrt(3d);
    }
}
