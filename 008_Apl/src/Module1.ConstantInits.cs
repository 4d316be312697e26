/*
 * Sets Module1's static fields one at a time and reads fields from unmanaged structures at fixed
 * byte offsets. Most methods are single assignments: they cache the square root of 2 or 3, take
 * the reciprocal of a cached square root of 2, copy a field as Single, copy a field unchanged, or
 * scale a field by one sixtieth. The same short runs of these initializers repeat for many
 * separate sets of fields. Mixed in among them are pointer accessors, small wrappers that pass an
 * embedded sub-object to another routine, and a few flag tests. All of these methods share state
 * only through Module1's static fields and the memory behind the pointers they receive, so results
 * depend on the order in which the initializers run.
 */
using System;
unsafe partial class Module1 {
  /// <summary>
  /// Converts the value of aavf to Single, so the stored value may lose precision compared with the
  /// source. The later "(Single)" initializers follow the same rule.
  /// </summary>
  internal static void bbyh() { aawk = (Single)aavf; }
  internal static void bbyi() { aavi = (Single)aavx; }
  /// <summary>
  /// Stores the square root of 2 once, so later code can read the field instead of calling
  /// Math.Sqrt again. bbyl divides by this field.
  /// </summary>
  internal static void bbyj() { aaxm = Math.Sqrt(2); }
  internal static void bbyk() { aawz = Math.Sqrt(3); }
  /// <summary>
  /// Must run after bbyj. While aaxm still holds zero, 1 / aaxm evaluates to positive infinity
  /// instead of about 0.7071. Each later "1 / x" initializer depends in the same way on its
  /// matching Math.Sqrt(2) initializer.
  /// </summary>
  internal static void bbyl() { aaxk = 1 / aaxm; }
  internal static void bbym() { aaxf = (Single)aayi; }
  internal static void bbyn() { aaxb = (Single)aayf; }
  internal static void bbyo() { aayk = (Single)aawr; }
  internal static void bbyp() { aawv = (Single)aaxr; }
  /// <summary>
  /// Copies aaxc as it stands, so aaxd only matches aaxc if aaxc was already set when this runs.
  /// </summary>
  internal static void bbyq() { aaxd = aaxc; }
  /// <summary>
  /// Multiplies by the constant 1.0 / 60.0 instead of dividing. A source value of 90 gives 1.5.
  /// bbys writes the same result into aaxh, and bbyn converts the same source to Single, so all
  /// three depend on aayf being set first.
  /// </summary>
  internal static void bbyr() { aaww = aayf * (1.0 / 60.0); }
  internal static void bbys() { aaxh = aayf * (1.0 / 60.0); }
  internal static void bbyt() { aazm = Math.Sqrt(2); }
  internal static void bbyu() { aayz = Math.Sqrt(3); }
  /// <summary>
  /// Repeats the bbyl rule for this field set: run bbyt first, or the result is infinity.
  /// </summary>
  internal static void bbyv() { aazk = 1 / aazm; }
  internal static void bbyw() { aazf = (Single)abai; }
  internal static void bbyx() { aazb = (Single)abaf; }
  internal static void bbyy() { abak = (Single)aayr; }
  internal static void bbyz() { aayv = (Single)aazr; }
  internal static void bbza() { aazd = aazc; }
  /// <summary>
  /// Same one-sixtieth scaling as bbyr, reading abaf. bbzc stores the same value in aazh.
  /// </summary>
  internal static void bbzb() { aayw = abaf * (1.0 / 60.0); }
  internal static void bbzc() { aazh = abaf * (1.0 / 60.0); }
  internal static void bbzd() { abci = Math.Sqrt(2); }
  internal static void bbze() { abbv = Math.Sqrt(3); }
  internal static void bbzf() { abcg = 1 / abci; }
  internal static void bbzg() { abcb = (Single)abde; }
  internal static void bbzh() { abbx = (Single)abdb; }
  internal static void bbzi() { abdg = (Single)abbn; }
  internal static void bbzj() { abbr = (Single)abcn; }
  /// <summary>
  /// Calls bhsi with the constant 4 first. It then returns whether the 32-bit value at byte offset
  /// 4 of nam is non-zero after that call.
  /// </summary>
  internal static bool bbzk(KFileName* a, KString* nam) { bhsi(a, nam, (UInt32)4); return *(Int32*)(((Byte*)(nam)) + 4) != 0; }
  /// <summary>
  /// Reports whether the single byte at offset 13 of the device table is non-zero. Any non-zero
  /// byte counts as true.
  /// </summary>
  internal static Boolean bbzl(KSioDevTbl* a) { return *((Byte*)(a) + 13) != 0; }
  internal static void bbzm() { abbz = abby; }
  internal static void bbzn() { abbs = abdb * (1.0 / 60.0); }
  internal static void bbzo() { abcd = abdb * (1.0 / 60.0); }
  internal static void bbzp() { abec = Math.Sqrt(2); }
  internal static void bbzq() { abdu = Math.Sqrt(3); }
  /// <summary>
  /// Depends on bbzp having already stored the square root of 2 in abec.
  /// </summary>
  internal static void bbzr() { abea = 1 / abec; }
  internal static void bbzs() { abdx = (Single)abeu; }
  internal static void bbzt() { abdw = (Single)abes; }
  internal static void bbzu() { abew = (Single)abdn; }
  internal static void bbzv() { abdr = (Single)abeh; }
  internal static void bbzw() { abft = Math.Sqrt(2); }
  internal static void bbzx() { abfl = Math.Sqrt(3); }
  internal static void bbzy() { abfr = 1 / abft; }
  internal static void bbzz() { abfo = (Single)abgl; }
  internal static void bcaa() { abfn = (Single)abgj; }
  internal static void bcab() { abgn = (Single)abfe; }
  internal static void bcac() { abfi = (Single)abfy; }
  internal static void bcaf() { abhn = Math.Sqrt(2); }
  internal static void bcag() { abhf = Math.Sqrt(3); }
  internal static void bcah() { abhl = 1 / abhn; }
  internal static void bcai() { abhi = (Single)abif; }
  internal static void bcaj() { abhh = (Single)abid; }
  internal static void bcak() { abih = (Single)abgx; }
  internal static void bcal() { abhb = (Single)abhs; }
  /// <summary>
  /// Writes into the string embedded at byte offset 1116 of the element. bcba and bcbb read that
  /// same string afterwards.
  /// </summary>
  internal static void bcap(K3DGeoEle* a, KString* s) { StringAssign((KString*)(((Byte*)(a)) + 1116), s); }
  /// <summary>
  /// Sets the static flag aqnp. The value is simply overwritten, with no check of the old one.
  /// </summary>
  internal static void bcaq(Boolean y) { aqnp = y; }
  /// <summary>
  /// Returns true for any non-zero 32-bit value at offset 4, not only for 1.
  /// </summary>
  internal static Boolean bcar(az* a) { return *(Int32*)(((Byte*)(a)) + 4) == 0 ? false : true; }
  internal static void bcas() { abjq = Math.Sqrt(2); }
  internal static void bcat() { abjc = Math.Sqrt(3); }
  internal static void bcau() { abjo = 1 / abjq; }
  internal static void bcav() { abjj = (Single)abkv; }
  internal static void bcaw() { abje = (Single)abkp; }
  internal static void bcax() { abkx = (Single)abis; }
  internal static void bcay() { abix = (Single)abjw; }
  /// <summary>
  /// Calls aqsr on the string before baid, so baid sees whatever state aqsr leaves behind.
  /// </summary>
  internal static UInt32 bcaz(KStr* a, UInt32 chr) { aqsr(a); return baid(a, chr); }
  /// <summary>
  /// The inner call resolves to the bcba overload that takes a KString*, so this is not recursion.
  /// Because of the &amp;&amp; short-circuit, that string check runs only when the byte at offset
  /// 1136 is non-zero.
  /// </summary>
  internal static Boolean bcba(K3DGeoEle* a) { return *((Byte*)(a) + 1136) != 0 && bcba((KString*)(((Byte*)(a)) + 1116)) ? true : false; }
  /// <summary>
  /// True when StringFindFirstNot returns 0 for the string at offset 1116 with argument 32; bchw treats the same
  /// call's non-zero result as a present shape id.
  /// </summary>
  internal static Boolean bcbb(K3DGeoEle* a) { return StringFindFirstNot((KString*)(((Byte*)(a)) + 1116), 32) == 0 ? true : false; }
  internal static void bcbh() { abjg = abjf; }
  internal static void bcbi() { abiy = abkp * (1.0 / 60.0); }
  internal static void bcbj() { abjl = abkp * (1.0 / 60.0); }
  /// <summary>
  /// Reinterprets the 32-bit value at offset 904 as a CsyTyp. Values that are not declared members
  /// pass through unchanged.
  /// </summary>
  internal static CsyTyp bcbk(KQDMEXeEng* a) { return ((CsyTyp)(*(Int32*)(((Byte*)(a)) + 904))); }
  internal static void bcbn() { ablu = Math.Sqrt(2); }
  internal static void bcbo() { ablm = Math.Sqrt(3); }
  internal static void bcbp() { abls = 1 / ablu; }
  internal static void bcbq() { ablp = (Single)abmm; }
  internal static void bcbr() { ablo = (Single)abmk; }
  internal static void bcbs() { abmo = (Single)ablf; }
  internal static void bcbt() { ablj = (Single)ablz; }
  internal static void bcbu() { abnm = Math.Sqrt(2); }
  internal static void bcbv() { abne = Math.Sqrt(3); }
  internal static void bcbw() { abnk = 1 / abnm; }
  internal static void bcbx() { abnh = (Single)aboe; }
  internal static void bcby() { abng = (Single)aboc; }
  internal static void bcbz() { abog = (Single)abmx; }
  internal static void bcca() { abnb = (Single)abnr; }
  /// <summary>
  /// Reads a Double from a table that starts at offset 80, 8 bytes per entry. For example, n = 1
  /// reads offset 88 and n = 3 reads offset 104.
  /// </summary>
  internal static Double bccb(KIterInfo* a, UInt32 n) { return *(Double*)(((Byte*)(a)) + (n * 8) + 80); }
  /// <summary>
  /// Tests bit n−1 of the 32-bit word at offset 0, so n counts from 1. For example, n = 1 tests
  /// mask 1 and n = 4 tests mask 8.
  /// </summary>
  internal static Boolean bccc(KIterInfo* a, UInt32 n) { return ((1 << ((Int32)(n - 1))) & (*(Int32*)(a))) == 0 ? false : true; }
  /// <summary>
  /// Reads a Double at offset n*8, so n = 1 reads offset 8, which is the first 8-byte slot after
  /// the start of the structure.
  /// </summary>
  internal static Double bccd(KIterInfo* a, UInt32 n) { return *(Double*)(((Byte*)(a)) + (n * 8)); }
  /// <summary>
  /// Same indexing as bccb, but the table sits at base offset 96: n = 2 reads offset 112.
  /// </summary>
  internal static Double bcce(KAlgInfo* a, UInt32 n) { return *(Double*)(((Byte*)(a)) + (n * 8) + 96); }
  internal static Double bccf(KAlgInfo* a, UInt32 n) { return *(Double*)(((Byte*)(a)) + (n * 8) + 16); }
  /// <summary>
  /// Uses the bccc rule, counting from 1, but on the word at offset 16. That is the same base
  /// offset bccf adds to n*8.
  /// </summary>
  internal static Boolean bccg(KAlgInfo* a, UInt32 n) { return ((1 << ((Int32)(n - 1))) & (*(Int32*)(((Byte*)(a)) + 16))) == 0 ? false : true; }
  /// <summary>
  /// Reads an 8-byte Double at offset 1248 + n*8; n = 1 reads offset 1256.
  /// </summary>
  internal static Double bcch(K3DEle* a, UInt32 n) { return *(Double*)(((Byte*)(a)) + (n * 8) + 1248); }
  /// <summary>
  /// Tests bit n−1 of the word at offset 1168, so n = 2 checks mask 2. bccj indexes its Doubles
  /// from this same base.
  /// </summary>
  internal static Boolean bcci(K3DEle* a, UInt32 n) { return ((1 << ((Int32)(n - 1))) & (*(Int32*)(((Byte*)(a)) + 1168))) == 0 ? false : true; }
  internal static Double bccj(K3DEle* a, UInt32 n) { return *(Double*)(((Byte*)(a)) + (n * 8) + 1168); }
  internal static void bccl() { abpj = Math.Sqrt(2); }
  internal static void bccm() { abow = Math.Sqrt(3); }
  internal static void bccn() { abph = 1 / abpj; }
  internal static void bcco() { abpc = (Single)abqf; }
  internal static void bccp() { aboy = (Single)abqc; }
  internal static void bccq() { abqh = (Single)aboo; }
  internal static void bccr() { abos = (Single)abpo; }
  /// <summary>
  /// Reads the first 32-bit field as a KAlgInfo.CalcTyp and passes it with s to bccs. The result is
  /// bccs's result.
  /// </summary>
  internal static Boolean bcct(KAlgInfo* a, KString* s) { return bccs(((KAlgInfo.CalcTyp)(*(Int32*)(a))), s); }
  /// <summary>
  /// Treats any Double at offset 40 whose magnitude is below 1e-12 as zero. Both positive and
  /// negative tiny values count, and NaN gives false.
  /// </summary>
  internal static Boolean bccw(KBaseGeoEle* a) { return System.Math.Abs(*(Double*)(((Byte*)(a)) + 40)) < 0.000000000001 ? true : false; }
  /// <summary>
  /// Returns a pointer into the element itself, 8 bytes in, so writes through the result change the
  /// element.
  /// </summary>
  internal static KT33* bccx(KI3DBaseEle* a) { return ((KT33*)(((Byte*)(a)) + 8)); }
  /// <summary>
  /// Same as bcct, but the CalcTyp comes from offset 1152 of the 3D element.
  /// </summary>
  internal static Boolean bccy(K3DEle* a, KString* s) { return bccs(((KAlgInfo.CalcTyp)(*(Int32*)(((Byte*)(a)) + 1152))), s); }
  /// <summary>
  /// Reinterprets the signed 32-bit value at offset 4 as UInt32, so −1 becomes 4294967295.
  /// </summary>
  internal static UInt32 bcda(KActPntAtt* a) { return (UInt32)(*(Int32*)(((Byte*)(a)) + 4)); }
  internal static Double bcdb(KActPntAtt* a) { return *(Double*)(((Byte*)(a)) + 16); }
  internal static void bcdc() { abpa = aboz; }
  internal static void bcdd() { abot = abqc * (1.0 / 60.0); }
  internal static void bcde() { abpe = abqc * (1.0 / 60.0); }
  internal static void bcdf() { abrk = Math.Sqrt(2); }
  internal static void bcdg() { abrc = Math.Sqrt(3); }
  internal static void bcdh() { abri = 1 / abrk; }
  internal static void bcdi() { abrf = (Single)absc; }
  internal static void bcdj() { abre = (Single)absa; }
  internal static void bcdk() { abse = (Single)abqv; }
  internal static void bcdl() { abqz = (Single)abrp; }
  internal static void bcdq() { abtb = Math.Sqrt(2); }
  internal static void bcdr() { abst = Math.Sqrt(3); }
  internal static void bcds() { absz = 1 / abtb; }
  internal static void bcdt() { absw = (Single)abtt; }
  internal static void bcdu() { absv = (Single)abtr; }
  internal static void bcdv() { abtv = (Single)absm; }
  internal static void bcdw() { absq = (Single)abtg; }
  /// <summary>
  /// audf is called only when bhxp, run on the block at offset 92, returns true. The same flag is
  /// then returned to the caller.
  /// </summary>
  internal static Boolean bcdx(DBs.KQDBNameList* a, DBs.KIQNamBlk* inb, Int32 n) { Boolean b = bhxp((DBs.KQRAB*)(((Byte*)(a)) + 92), n); if (b) { audf(a, inb); } return b; }
  /// <summary>
  /// Applies the bcdx steps to the name list embedded at offset 168 of the queue, so the block
  /// passed to bhxp sits at offset 260 of the queue.
  /// </summary>
  internal static Boolean bcdy(DBs.KQDBQue* a, DBs.KIQNamBlk* n, Int32 nn) { Boolean b;DBs.KQDBNameList* NmLst = ((DBs.KQDBNameList*)(((Byte*)(a)) + 168)); b = bhxp((DBs.KQRAB*)(((Byte*)(NmLst)) + 92), nn); if (b) { audf(NmLst, n); } return b; }
  internal static void bcdz() { abvb = Math.Sqrt(2); }
  internal static void bcea() { abuo = Math.Sqrt(3); }
  internal static void bceb() { abuz = 1 / abvb; }
  internal static void bcec() { abuu = (Single)abvx; }
  internal static void bced() { abuq = (Single)abvu; }
  internal static void bcee() { abvz = (Single)abug; }
  internal static void bcef() { abuk = (Single)abvg; }
  /// <summary>
  /// Uses one unsigned comparison to test 81 &lt;= t &lt;= 100. For example, t = 80 gives
  /// (uint)(−1), which is far above 19, so the result is false. t = 100 gives 19, so true, and t =
  /// 101 gives 20, so false.
  /// </summary>
  internal static Boolean bceg(Int32 t) { return ((uint)(t - 81) > 19) ? false : true; }
  internal static void bceh() { abus = abur; }
  internal static void bcei() { abul = abvu * (1.0 / 60.0); }
  internal static void bcej() { abuw = abvu * (1.0 / 60.0); }
  /// <summary>
  /// Clamps v, first raising it to at least mi and then capping it at mx. For example, (2, 7, 5)
  /// gives 5 and (2, 1, 5) gives 2. When mi exceeds mx the cap wins: (9, 1, 5) gives 5.
  /// </summary>
  internal static UInt32 bcek(UInt32 mi, UInt32 v, UInt32 mx) { UInt32 a; if (v > mi) { a = v; } else { a = mi; } UInt32 b; if (a < mx) { b = a; } else { b = mx; } return b; }
  internal static void bcel() { abwv = Math.Sqrt(2); }
  internal static void bcem() { abwn = Math.Sqrt(3); }
  internal static void bcen() { abwt = 1 / abwv; }
  internal static void bceo() { abwq = (Single)abxn; }
  internal static void bcep() { abwp = (Single)abxl; }
  internal static void bceq() { abxp = (Single)abwg; }
  internal static void bcer() { abwk = (Single)abxa; }
  internal static void bces() { abyl = Math.Sqrt(2); }
  internal static void bcet() { abyd = Math.Sqrt(3); }
  internal static void bceu() { abyj = 1 / abyl; }
  internal static void bcev() { abyg = (Single)abzd; }
  internal static void bcew() { abyf = (Single)abzb; }
  internal static void bcex() { abzf = (Single)abxw; }
  internal static void bcey() { abya = (Single)abyq; }
  internal static void bcez() { acab = Math.Sqrt(2); }
  internal static void bcfa() { abzt = Math.Sqrt(3); }
  internal static void bcfb() { abzz = 1 / acab; }
  internal static void bcfc() { abzw = (Single)acat; }
  internal static void bcfd() { abzv = (Single)acar; }
  internal static void bcfe() { acav = (Single)abzm; }
  internal static void bcff() { abzq = (Single)acag; }
  internal static void bcfg() { acbr = Math.Sqrt(2); }
  internal static void bcfh() { acbj = Math.Sqrt(3); }
  internal static void bcfi() { acbp = 1 / acbr; }
  internal static void bcfj() { acbm = (Single)accj; }
  internal static void bcfk() { acbl = (Single)acch; }
  internal static void bcfl() { accl = (Single)acbc; }
  internal static void bcfm() { acbg = (Single)acbw; }
  internal static void bcfn() { acdf = Math.Sqrt(2); }
  internal static void bcfo() { accx = Math.Sqrt(3); }
  internal static void bcfp() { acdd = 1 / acdf; }
  internal static void bcfq() { acda = (Single)acdv; }
  internal static void bcfr() { accz = (Single)acdt; }
  internal static void bcfs() { acdx = (Single)accs; }
  internal static void bcft() { accv = (Single)acdk; }
  internal static void bcfu() { aceu = Math.Sqrt(2); }
  internal static void bcfv() { acem = Math.Sqrt(3); }
  internal static void bcfw() { aces = 1 / aceu; }
  internal static void bcfx() { acep = (Single)acfm; }
  internal static void bcfy() { aceo = (Single)acfk; }
  internal static void bcfz() { acfo = (Single)acef; }
  internal static void bcga() { acej = (Single)acez; }
  /// <summary>
  /// Builds the text from the name with DBsXmlText, then hands that text and s to
  /// GXmlElement.TopKwdFromString.
  /// </summary>
  internal static GSys.GXmlElement DBsXmlElement(DBs.KQName* n, String s) { return GSys.GXmlElement.TopKwdFromString(DBsXmlText(n), s); }
  internal static void bcgb() { acgi = Math.Sqrt(2); }
  internal static void bcgc() { acga = Math.Sqrt(3); }
  internal static void bcgd() { acgg = 1 / acgi; }
  internal static void bcge() { acgd = (Single)acgy; }
  internal static void bcgf() { acgc = (Single)acgw; }
  internal static void bcgg() { acha = (Single)acfv; }
  internal static void bcgh() { acfy = (Single)acgn; }
  internal static void bcgi() { achu = Math.Sqrt(2); }
  internal static void bcgj() { achm = Math.Sqrt(3); }
  internal static void bcgk() { achs = 1 / achu; }
  internal static void bcgl() { achp = (Single)acik; }
  internal static void bcgm() { acho = (Single)acii; }
  internal static void bcgn() { acim = (Single)achh; }
  internal static void bcgo() { achk = (Single)achz; }
  internal static void bcgp() { acjg = Math.Sqrt(2); }
  internal static void bcgq() { aciy = Math.Sqrt(3); }
  internal static void bcgr() { acje = 1 / acjg; }
  internal static void bcgs() { acjb = (Single)acjw; }
  internal static void bcgt() { acja = (Single)acju; }
  internal static void bcgu() { acjy = (Single)acit; }
  internal static void bcgv() { aciw = (Single)acjl; }
  internal static void bcgw() { acks = Math.Sqrt(2); }
  internal static void bcgx() { ackk = Math.Sqrt(3); }
  internal static void bcgy() { ackq = 1 / acks; }
  internal static void bcgz() { ackn = (Single)acli; }
  internal static void bcha() { ackm = (Single)aclg; }
  internal static void bchb() { aclk = (Single)ackf; }
  internal static void bchc() { acki = (Single)ackx; }
  internal static void bchd() { acme = Math.Sqrt(2); }
  internal static void bche() { aclw = Math.Sqrt(3); }
  internal static void bchf() { acmc = 1 / acme; }
  internal static void bchg() { aclz = (Single)acmu; }
  internal static void bchh() { acly = (Single)acms; }
  internal static void bchi() { acmw = (Single)aclr; }
  internal static void bchj() { aclu = (Single)acmj; }
  internal static void bchk() { acnv = Math.Sqrt(2); }
  internal static void bchl() { acnm = Math.Sqrt(3); }
  internal static void bchm() { acns = 1 / acnv; }
  internal static void bchn() { acnp = (Single)acow; }
  internal static void bcho() { acno = (Single)acou; }
  internal static void bchp() { acoy = (Single)acnf; }
  internal static void bchq() { acnj = (Single)acoc; }
  /// <summary>
  /// Runs bcih on the ars sub-object that starts 4 bytes into the map. It then returns the 32-bit
  /// value at offset 16 of the map, which is offset 12 inside that sub-object.
  /// </summary>
  internal static UInt32 bcht(KStringStringMap* c, KString* a, KString* b) { bcih((ars*)(((Byte*)(c)) + 4), a, b); return (UInt32)(*(Int32*)(((Byte*)(c)) + 16)); }
  /// <summary>
  /// Returns true only when StringFindFirstNot returns non-zero and a view is found for DBsU.NODE.
  /// The character data is taken from a 32-bit address at offset 16 and copied into a managed
  /// string up to its terminating null. That string is passed to SelectFromShapeId with 1.
  /// </summary>
  internal static Boolean bchw(KString* shpid) { Boolean b = StringFindFirstNot(shpid, 32) != 0; if (b) { Apl.GQDBsView VW = GetDBsEvntDispatcher().FindDBsView(DBs.DBsU.NODE); b = VW != null; if (b) { string Id;Id = new string((Char*)(*(Int32*)(((Byte*)(shpid)) + 16))); VW.SelectFromShapeId(Id, 1); } } return b; }
  /// <summary>
  /// Reads a base address from the 32-bit field at offset 16 and indexes it in 4-byte steps,
  /// counting from 1: i = 1 returns the base and i = 3 returns base + 8.
  /// </summary>
  internal static KString** bchx(az* a, UInt32 i) { return (KString**)(((Byte*)((*(Int32*)(((Byte*)(a)) + 16)))) + (i * 4) - 4); }
  /// <summary>
  /// Reinterprets the ars pointer as art for bcid and returns the same pointer, so calls can be
  /// chained.
  /// </summary>
  internal static ars* bchy(ars* a, UInt32 isz, UInt32 xtd, Boolean s, Boolean u) { bcid(((art*)(a)), isz, xtd, s, u); return a; }
  /// <summary>
  /// The count at offset 12 gates the call: bcig runs over positions 1 through n only when n is 2
  /// or more.
  /// </summary>
  internal static void bcib(art* a) { UInt32 n = (UInt32)(*(Int32*)(((Byte*)(a)) + 12)); if (n > 1) { bcig(a, 1, n); } }
  /// <summary>
  /// Returns an interior pointer 28 bytes into the structure, with no copy.
  /// </summary>
  internal static bc* bcic(art* a) { return ((bc*)(((Byte*)(a)) + 28)); }
  internal static KString* bcil(art* a) { return bcio(a, 1); }
  internal static UInt32 bciq(ay* a, KString* key) { return armo(a, key); }
  /// <summary>
  /// Passes the same slot as both the start and end arguments to baey.
  /// </summary>
  internal static UInt32 bcir(ay* a, UInt32 slot) { return baey(a, slot, slot); }
  internal static void bcit() { acqb = Math.Sqrt(2); }
  internal static void bciu() { acpt = Math.Sqrt(3); }
  internal static void bciv() { acpz = 1 / acqb; }
  internal static void bciw() { acpw = (Single)acqt; }
  internal static void bcix() { acpv = (Single)acqr; }
  internal static void bciy() { acqv = (Single)acpm; }
  internal static void bciz() { acpq = (Single)acqg; }
  internal static void bcja() { acrn = Math.Sqrt(2); }
  internal static void bcjb() { acrg = Math.Sqrt(3); }
  /// <summary>
  /// This field set has only the Math.Sqrt and reciprocal steps, and bcjc must follow bcja.
  /// </summary>
  internal static void bcjc() { acrl = 1 / acrn; }
  internal static void bcjd() { actb = Math.Sqrt(2); }
  internal static void bcje() { acst = Math.Sqrt(3); }
  internal static void bcjf() { acsz = 1 / actb; }
  internal static void bcjg() { acsw = (Single)actt; }
  internal static void bcjh() { acsv = (Single)actr; }
  internal static void bcji() { actv = (Single)acsm; }
  internal static void bcjj() { acsq = (Single)actg; }
  internal static void bcjk() { acut = Math.Sqrt(2); }
  internal static void bcjl() { acul = Math.Sqrt(3); }
  internal static void bcjm() { acur = 1 / acut; }
  internal static void bcjn() { acuo = (Single)acvl; }
  internal static void bcjo() { acun = (Single)acvj; }
  internal static void bcjp() { acvn = (Single)acue; }
  internal static void bcjq() { acui = (Single)acuy; }
  internal static void bcjr() { acwp = Math.Sqrt(2); }
  internal static void bcjs() { acwc = Math.Sqrt(3); }
  internal static void bcjt() { acwn = 1 / acwp; }
  internal static void bcju() { acwi = (Single)acxl; }
  internal static void bcjv() { acwe = (Single)acxi; }
  internal static void bcjw() { acxn = (Single)acvu; }
  internal static void bcjx() { acvy = (Single)acwu; }
  internal static void bcjy() { acwg = acwf; }
  /// <summary>
  /// acvz and acwk receive the same acxi/60 value; for example, 30 gives 0.5.
  /// </summary>
  internal static void bcjz() { acvz = acxi * (1.0 / 60.0); }
  internal static void bcka() { acwk = acxi * (1.0 / 60.0); }
  internal static void bckb() { acys = Math.Sqrt(2); }
  internal static void bckc() { acyf = Math.Sqrt(3); }
  internal static void bckd() { acyq = 1 / acys; }
  internal static void bcke() { acyl = (Single)aczo; }
  internal static void bckf() { acyh = (Single)aczl; }
  internal static void bckg() { aczq = (Single)acxx; }
  internal static void bckh() { acyb = (Single)acyx; }
  internal static void bckj() { acyj = acyi; }
  internal static void bckk() { acyc = aczl * (1.0 / 60.0); }
  internal static void bckl() { acyn = aczl * (1.0 / 60.0); }
  /// <summary>
  /// bckm and bckn read and write the 32-bit value at offset 84 directly.
  /// </summary>
  internal static int bckm(KQBaseIpState* a) { return *(Int32*)(((Byte*)(a)) + 84); }
  internal static void bckn(KQBaseIpState* a, Int32 pb) { *(Int32*)(((Byte*)(a)) + 84) = pb; }
  /// <summary>
  /// Overwrites offset 84 with the value at offset 80. After this, bckm returns the offset-80
  /// value.
  /// </summary>
  internal static void bcko(KQBaseIpState* a) { *(Int32*)(((Byte*)(a)) + 84) = *(Int32*)(((Byte*)(a)) + 80); }
  /// <summary>
  /// Copies the word at offset 600 to offset 604, the same pattern as bcko.
  /// </summary>
  internal static void bckp(KQBaseIpState* a) { *(Int32*)(((Byte*)(a)) + 604) = *(Int32*)(((Byte*)(a)) + 600); }
  /// <summary>
  /// bckq, bckr, bcks and bckt compare the same word at offset 612 with 0, 1, 2 and 3. At most one
  /// of them is true, and any other value makes all four false.
  /// </summary>
  internal static Boolean bckq(KQBaseIpState* a) { return (*(Int32*)(((Byte*)(a)) + 612)) == 0 ? true : false; }
  internal static Boolean bckr(KQBaseIpState* a) { return (*(Int32*)(((Byte*)(a)) + 612)) == 1 ? true : false; }
  internal static Boolean bcks(KQBaseIpState* a) { return (*(Int32*)(((Byte*)(a)) + 612)) == 2 ? true : false; }
  internal static Boolean bckt(KQBaseIpState* a) { return (*(Int32*)(((Byte*)(a)) + 612)) == 3 ? true : false; }
  /// <summary>
  /// Reinterprets the 32-bit value at offset 100 as DBsU, with no range check.
  /// </summary>
  internal static DBs.DBsU bcku(Cq_nam* a) { return ((DBs.DBsU)(*(Int32*)(((Byte*)(a)) + 100))); }
  internal static void bckv() { adas = Math.Sqrt(2); }
  internal static void bckw() { adaf = Math.Sqrt(3); }
  internal static void bckx() { adaq = 1 / adas; }
  internal static void bcky() { adal = (Single)adbo; }
  internal static void bckz() { adah = (Single)adbl; }
  internal static void bcla() { adbq = (Single)aczx; }
  internal static void bclb() { adab = (Single)adax; }
  /// <summary>
  /// Copies adai unchanged, so adaj is only meaningful once adai has been set.
  /// </summary>
  internal static void bclc() { adaj = adai; }
  internal static void bcld() { adac = adbl * (1.0 / 60.0); }
  internal static void bcle() { adan = adbl * (1.0 / 60.0); }
  internal static void bclf() { adct = Math.Sqrt(2); }
  internal static void bclg() { adcg = Math.Sqrt(3); }
  internal static void bclh() { adcr = 1 / adct; }
  internal static void bcli() { adcm = (Single)addp; }
  internal static void bclj() { adci = (Single)addm; }
  internal static void bclk() { addr = (Single)adby; }
  internal static void bcll() { adcc = (Single)adcy; }
  internal static void bclm() { adck = adcj; }
  internal static void bcln() { adcd = addm * (1.0 / 60.0); }
  internal static void bclo() { adco = addm * (1.0 / 60.0); }
  /// <summary>
  /// RabNext is read before DBStrReadLine writes the new string, so the returned flag reflects the state before
  /// the write.
  /// </summary>
  internal static Boolean DBStrNextString(DBs.KQDBStr* a, KString* s) { Boolean b = RabNext((DBs.KQRAB*)(((Byte*)(a)) + 92)); DBStrReadLine(a, s, false); return b; }
  /// <summary>
  /// Same order as DBStrNextString, applied to the string embedded 168 bytes into the text object.
  /// </summary>
  internal static Boolean bclq(DBs.KQDBTxt* a, KString* s) { DBs.KQDBStr* WS = ((DBs.KQDBStr*)(((Byte*)(a)) + 168)); Boolean b = RabNext((DBs.KQRAB*)(((Byte*)(WS)) + 92)); DBStrReadLine(WS, s, false); return b; }
  internal static void bclr() { adet = Math.Sqrt(2); }
  internal static void bcls() { adeg = Math.Sqrt(3); }
  /// <summary>
  /// Must follow bclr, which stores the square root of 2 that this divides by.
  /// </summary>
  internal static void bclt() { ader = 1 / adet; }
  internal static void bclu() { adem = (Single)adfp; }
  internal static void bclv() { adei = (Single)adfm; }
  internal static void bclw() { adfr = (Single)addy; }
  internal static void bclx() { adec = (Single)adey; }
  internal static void bcly() { adek = adej; }
  /// <summary>
  /// bclz and bcma both store adfm multiplied by one sixtieth; adfm = 120 gives 2.
  /// </summary>
  internal static void bclz() { aded = adfm * (1.0 / 60.0); }
  internal static void bcma() { adeo = adfm * (1.0 / 60.0); }
  internal static void bcmb() { adgt = Math.Sqrt(2); }
  internal static void bcmc() { adgg = Math.Sqrt(3); }
  /// <summary>
  /// Depends on bcmb having already run, or the reciprocal is infinity.
  /// </summary>
  internal static void bcmd() { adgr = 1 / adgt; }
  internal static void bcme() { adgm = (Single)adhp; }
  internal static void bcmf() { adgi = (Single)adhm; }
  internal static void bcmg() { adhr = (Single)adfy; }
  internal static void bcmh() { adgc = (Single)adgy; }
  internal static void bcmi() { adgk = adgj; }
  internal static void bcmj() { adgd = adhm * (1.0 / 60.0); }
  /// <summary>
  /// Same scaling as bcmj, reading adhm, so adgd and adgo always hold equal values after both run.
  /// </summary>
  internal static void bcmk() { adgo = adhm * (1.0 / 60.0); }
  internal static void bcml() { adiv = Math.Sqrt(2); }
  internal static void bcmm() { adii = Math.Sqrt(3); }
  /// <summary>
  /// Depends on bcml having run first, for the same reason as the other reciprocals.
  /// </summary>
  internal static void bcmn() { adit = 1 / adiv; }
  internal static void bcmo() { adio = (Single)adjr; }
  internal static void bcmp() { adik = (Single)adjo; }
  internal static void bcmq() { adjt = (Single)adia; }
  internal static void bcmr() { adie = (Single)adja; }
  /// <summary>
  /// Copies adil unchanged into adim, so it only matches adil if adil is already set.
  /// </summary>
  internal static void bcms() { adim = adil; }
}
