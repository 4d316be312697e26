/*
 * Static helpers of the partial class Module1, in two groups. One group fills static fields with
 * derived numbers: square roots of 2 and 3, reciprocals, single-precision copies of double fields,
 * and values scaled by one sixtieth. The other group reaches into native structures at fixed byte
 * offsets. It reads descriptor records, grows 1-based arrays (used count at +4, capacity at +8,
 * element block pointer at +16), and copies or releases OpenCASCADE-style handles through helper
 * routines. Several initializers read fields that other initializers write, so their call order
 * matters.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CyveRio;
using Apl;
using DBs;
using OCAS;

internal unsafe partial class Module1
{
/// <summary>
/// Stores the square root of 3 (about 1.7320508) in xlq; it takes no input, so it can run at any
/// time.
/// </summary>
internal static void InitSqrt3_1_26() {
xlq = System.Math.Sqrt(3);
}
/// <summary>
/// Divides 1 by xmd, so xmd must already hold its value; if xmd is still 0 the result is positive
/// infinity, not an exception.
/// </summary>
internal static void InitInvSqrt2_1_26() {
xmb = 1.0 / xmd;
}
/// <summary>
/// Narrows a double to float, which drops precision beyond about seven significant digits;
/// magnitudes above the float range become infinity.
/// </summary>
internal static void InitSingleA_1() {
xlw = (float)xna;
}
internal static void InitSingleB_1() {
xls = (float)xmx;
}
internal static void InitSingleC_1() {
xnc = (float)xli;
}
internal static void InitSingleD_1() {
xlm = (float)xmi;
}
/// <summary>
/// Plain field copy, so it sees only the value xlt holds at the moment of the call.
/// </summary>
internal static void InitCopy_1() {
xlu = xlt;
}
/// <summary>
/// Multiplying by 0.016666666666666666 divides by 60, so an xmx of 120 gives 2.
/// </summary>
internal static void InitPerMinuteA_1() {
xln = xmx * 0.016666666666666666;
}
internal static void InitPerMinuteB_1() {
xly = xmx * 0.016666666666666666;
}
/// <summary>
/// Must run before InitInvSqrt2_2_26, which divides by the xoe written here.
/// </summary>
internal static void InitSqrt2_2_26() {
xoe = System.Math.Sqrt(2);
}
internal static void InitSqrt3_2_26() {
xnt = System.Math.Sqrt(3);
}
/// <summary>
/// With xoe = sqrt(2) this gives about 0.7071068; called earlier, while xoe is 0, it gives
/// infinity.
/// </summary>
internal static void InitInvSqrt2_2_26() {
xoa = 1.0 / xoe;
}
internal static void InitSingleA_2() {
xnx = (float)xpe;
}
internal static void InitSingleB_2() {
xnv = (float)xpc;
}
internal static void InitSingleC_2() {
xph = (float)xnl;
}
internal static void InitSingleD_2() {
xnp = (float)xol;
}
/// <summary>
/// Reads the 32-bit value at byte 100 of the record and treats it as an address; unlike SpdRab, the
/// block is reached through a stored pointer rather than embedded.
/// </summary>
internal static KQRAB * SndRab(KQDBSND * a)
{
return (KQRAB*) (* (int*) ((byte*) a+ 100));
}
internal static void SadClear(KQDBSAD * a)
{
}
/// <summary>
/// The record type tag is fixed and does not depend on the record's contents.
/// </summary>
internal static TypeId.QDaTy SadDataType(KQDBSAD * a)
{
return  TypeId.QDaTy.QDtSad;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool SadGetDscText(KQDBSAD * a, int dsc, KString * s)
{
return  false;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool SadGetDscUnit(KQDBSAD * a, int dsc, KString * s)
{
return  false;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool SadGetDscValue(KQDBSAD * a, int dsc, double * v)
{
return  false;
}
/// <summary>
/// Byte offset of a 1-based descriptor slot four bytes wide: dscpos 1 gives 0 and dscpos 3 gives 8.
/// Because the arithmetic is unsigned, dscpos 0 wraps to 4294967292.
/// </summary>
internal static uint SadDscOffset(KQDBSAD * a, uint dscpos)
{
return dscpos * 4 - 4;
}
/// <summary>
/// Shifting left by 3 multiplies by 8, so dscpos 3 gives 24.
/// </summary>
internal static uint SadDscEnd(KQDBSAD * a, uint dscpos)
{
return dscpos<< 3;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool SadIsValid(KQDBSAD * a)
{
return  * (sbyte*) ((byte*) a- 100) != 0;
}
/// <summary>
/// The value at -56 is a stored address, whereas SadIndices and SadName return addresses inside the
/// block itself.
/// </summary>
internal static byte * SadData(KQDBSAD * a)
{
return (byte*) (* (int*) ((byte*) a- 56));
}
internal static KUIVec * SadIndices(KQDBSAD * a)
{
return (KUIVec*) ((byte*) a- 76);
}
/// <summary>
/// Returns the same address as SadIndices; the two differ only in name.
/// </summary>
internal static KUIVec * SadIndicesConst(KQDBSAD * a)
{
return (KUIVec*) ((byte*) a- 76);
}
internal static byte * SadBuffer(KQDBSAD * a)
{
return (byte*) (* (int*) ((byte*) a- 80));
}
internal static KString * SadName(KQDBSAD * a)
{
return (KString*) ((byte*) a- 96);
}
internal static KString * SadNameConst(KQDBSAD * a)
{
return (KString*) ((byte*) a- 96);
}
/// <summary>
/// Same pattern as the first group, but on its own fields, and InitInvSqrt2_3_26 here depends on
/// xqg from this method.
/// </summary>
internal static void InitSqrt2_3_26()
{
xqg = System.Math.Sqrt(2);
}
internal static void InitSqrt3_3_26()
{
xpy = System.Math.Sqrt(3);
}
internal static void InitInvSqrt2_3_26()
{
xqe = 1.0 / xqg;
}
internal static void InitSingleA_3()
{
xqb = (float)xqy;
}
internal static void InitSingleB_3()
{
xqa = (float)xqw;
}
internal static void InitSingleC_3()
{
xra = (float)xpr;
}
internal static void InitSingleD_3()
{
xpv = (float)xql;
}
internal static void InitSqrt2_4_26()
{
xrw = System.Math.Sqrt(2);
}
internal static void InitSqrt3_4_26()
{
xro = System.Math.Sqrt(3);
}
internal static void InitInvSqrt2_4_26()
{
xru = 1.0 / xrw;
}
internal static void InitSingleA_4()
{
xrr = (float)xso;
}
internal static void InitSingleB_4()
{
xrq = (float)xsm;
}
internal static void InitSingleC_4()
{
xsq = (float)xrh;
}
internal static void InitSingleD_4()
{
xrl = (float)xsb;
}
internal static void InitSqrt2_5_26()
{
xtl = System.Math.Sqrt(2);
}
internal static void InitSqrt3_5_26()
{
xtc = System.Math.Sqrt(3);
}
internal static void InitInvSqrt2_5_26()
{
xtj = 1.0 / xtl;
}
internal static void InitSingleA_5()
{
xtg = (float)xub;
}
internal static void InitSingleB_5()
{
xtf = (float)xtz;
}
internal static void InitSingleC_5()
{
xud = (float)xsx;
}
internal static void InitSingleD_5()
{
xta = (float)xtq;
}
internal static void InitSqrt2_6_26()
{
xvj = System.Math.Sqrt(2);
}
internal static void InitSqrt3_6_26()
{
xuw = System.Math.Sqrt(3);
}
internal static void InitInvSqrt2_6_26()
{
xvh = 1.0 / xvj;
}
internal static void InitSingleA_6()
{
xvc = (float)xwf;
}
internal static void InitSingleB_6()
{
xuy = (float)xwc;
}
internal static void InitSingleC_6()
{
xwh = (float)xuo;
}
internal static void InitSingleD_6()
{
xus = (float)xvo;
}
/// <summary>
/// Copies xuz as it stands at call time, so the result depends on whether xuz has been set yet.
/// </summary>
internal static void InitCopy_6()
{
xva = xuz;
}
internal static void InitPerMinuteA_6_26()
{
xut = xwc * 0.016666666666666666;
}
internal static void InitPerMinuteB_6_26()
{
xve = xwc * 0.016666666666666666;
}
internal static void InitSqrt2_7_26()
{
xxd = System.Math.Sqrt(2);
}
internal static void InitSqrt3_7_26()
{
xwv = System.Math.Sqrt(3);
}
internal static void InitInvSqrt2_7_26()
{
xxb = 1.0 / xxd;
}
internal static void InitSingleA_7()
{
xwy = (float)xxv;
}
internal static void InitSingleB_7()
{
xwx = (float)xxt;
}
internal static void InitSingleC_7()
{
xxx = (float)xwo;
}
internal static void InitSingleD_7()
{
xws = (float)xxi;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool IsSpr(uint ic)
{
return  ChType(ic) == CharType.Letter_Spr ? true : false;
}
/// <summary>
/// Reads the double stored at byte 8 of the value block.
/// </summary>
internal static double RealValue(KReal * a)
{
return * (double*) ((byte*) a+ 8);
}
internal static void InitSqrt2_8_26()
{
xzk = System.Math.Sqrt(2);
}
internal static void InitSqrt3_8_26()
{
xyr = System.Math.Sqrt(3);
}
internal static void InitInvSqrt2_8_26()
{
xze = 1.0 / xzk;
}
internal static void InitSingleA_8()
{
xyy = (float)ybk;
}
internal static void InitSingleB_8()
{
xyu = (float)yba;
}
internal static void InitSingleC_8()
{
ybo = (float)xyg;
}
internal static void InitSingleD_8()
{
xyl = (float)xzt;
}
/// <summary>
/// Same layout as SndRab: a 32-bit address read from byte 100.
/// </summary>
internal static KQRAB * FedRab(KQDBFed * a)
{
return (KQRAB*) (* (int*) ((byte*) a+ 100));
}
/// <summary>
/// Always reports zero entries, whatever the record holds.
/// </summary>
internal static int FedCount(KQDBFed * a)
{
return 0;
}
internal static void FedClear(KQDBFed * a)
{
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool FedIsFixed(KQDBFed * a)
{
return  true;
}
internal static TypeId.QDaTy FedDataType(KQDBFed * a)
{
return  TypeId.QDaTy.QDtFed;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool FedGetDscText(KQDBFed * a, int dsc, KString * s)
{
return  false;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool FedGetDscUnit(KQDBFed * a, int dsc, KString * s)
{
return  false;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool FedGetDscValue(KQDBFed * a, int dsc, double * v)
{
return  false;
}
/// <summary>
/// dscpos 2 gives 4; the end offset below is dscpos*8-4, so dscpos 2 ends at 12.
/// </summary>
internal static uint FedDscOffset(KQDBFed * a, uint dscpos)
{
return dscpos * 4 - 4;
}
internal static uint FedDscEnd(KQDBFed * a, uint dscpos)
{
return dscpos * 8 - 4;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool FedIsValid(KQDBFed * a)
{
return  * (sbyte*) ((byte*) a- 108) != 0;
}
internal static byte * FedData(KQDBFed * a)
{
return (byte*) (* (int*) ((byte*) a- 64));
}
internal static KUIVec * FedIndices(KQDBFed * a)
{
return (KUIVec*) ((byte*) a- 84);
}
internal static KUIVec * FedIndicesConst(KQDBFed * a)
{
return (KUIVec*) ((byte*) a- 84);
}
internal static byte * FedBuffer(KQDBFed * a)
{
return (byte*) (* (int*) ((byte*) a- 88));
}
internal static KString * FedName(KQDBFed * a)
{
return (KString*) ((byte*) a- 104);
}
internal static KString * FedNameConst(KQDBFed * a)
{
return (KString*) ((byte*) a- 104);
}
/// <summary>
/// The block is embedded at byte 168, so this returns an address inside the record; the Const and
/// Ref variants return the same address.
/// </summary>
internal static KQRAB * SpdRab(KQDBSpd * a)
{
return (KQRAB*) ((byte*) a+ 168);
}
/// <summary>
/// Delegates to bgra, passing the record as a generic object together with the setpoint type tag.
/// </summary>
internal static void SpdSet(KQDBSpd * a, DBsU u)
{
bgra((KQDBObj*) a, u, TypeId.QDaTy.QDtSetpoint);
}
internal static KQRAB * SpdRabConst(KQDBSpd * a)
{
return (KQRAB*) ((byte*) a+ 168);
}
internal static KQRAB * SpdRabRef(KQDBSpd * a)
{
return (KQRAB*) ((byte*) a+ 168);
}
/// <summary>
/// Only accessor here that checks for null; the others dereference a without checking.
/// </summary>
internal static KQHdr * SpdHeader(KQDBSpd * a)
{
return (a == null) ? null : (KQHdr*) ((byte*) a+ 164);
}
internal static int SpdCount(KQDBSpd * a)
{
return 0;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool SpdGetDscText(KQDBSpd * a, int dsc, KString * s)
{
return  false;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool SpdGetDscUnit(KQDBSpd * a, int dsc, KString * s)
{
return  false;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool SpdGetDscValue(KQDBSpd * a, int dsc, double * v)
{
return  false;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool SpdIsValid(KQDBSpd * a)
{
return  * (sbyte*) ((byte*) a- 180) != 0;
}
internal static uint SpdDscOffset(KQDBSpd * a, uint dscpos)
{
return 0;
}
internal static uint SpdDscEnd(KQDBSpd * a, uint dscpos)
{
return 0;
}
/// <summary>
/// Text slots are 64 positions wide and 1-based, with inclusive ends: dscpos 1 spans 1 to 64 and
/// dscpos 2 spans 65 to 128.
/// </summary>
internal static uint SpdTextOffset(KQDBSpd * a, uint dscpos)
{
return (dscpos - 1) * 64 + 1;
}
internal static uint SpdTextEnd(KQDBSpd * a, uint dscpos)
{
return dscpos * 64;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool SpdIsFixed(KQDBSpd * a)
{
return  true;
}
internal static TypeId.QDaTy SpdDataType(KQDBSpd * a)
{
return  TypeId.QDaTy.QDtSetpoint;
}
internal static void PcdClear(KQDBPcd * a)
{
}
internal static TypeId.QDaTy PcdDataType(KQDBPcd * a)
{
return  TypeId.QDaTy.QDtPcd;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool PcdGetDscText(KQDBPcd * a, int dsc, KString * s)
{
return  false;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool PcdGetDscUnit(KQDBPcd * a, int dsc, KString * s)
{
return  false;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool PcdGetDscValue(KQDBPcd * a, int dsc, double * v)
{
return  false;
}
internal static uint PcdDscOffset(KQDBPcd * a, uint dscpos)
{
return 0;
}
/// <summary>
/// dscpos 1 gives 0 and dscpos 2 gives 8.
/// </summary>
internal static uint PcdDscEnd(KQDBPcd * a, uint dscpos)
{
return dscpos * 8 - 8;
}
internal static uint PcdTextOffset(KQDBPcd * a, uint dscpos)
{
return (dscpos - 1) * 64 + 1;
}
internal static uint PcdTextEnd(KQDBPcd * a, uint dscpos)
{
return dscpos * 64;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool PcdIsValid(KQDBPcd * a)
{
return  * (sbyte*) ((byte*) a- 100) != 0;
}
internal static byte * PcdData(KQDBPcd * a)
{
return (byte*) (* (int*) ((byte*) a- 56));
}
internal static KUIVec * PcdIndices(KQDBPcd * a)
{
return (KUIVec*) ((byte*) a- 76);
}
internal static KUIVec * PcdIndicesConst(KQDBPcd * a)
{
return (KUIVec*) ((byte*) a- 76);
}
internal static byte * PcdBuffer(KQDBPcd * a)
{
return (byte*) (* (int*) ((byte*) a- 80));
}
internal static KString * PcdName(KQDBPcd * a)
{
return (KString*) ((byte*) a- 96);
}
internal static KString * PcdNameConst(KQDBPcd * a)
{
return (KString*) ((byte*) a- 96);
}
internal static void InitSqrt2_9_26()
{
ycs = System.Math.Sqrt(2);
}
internal static void InitSqrt3_9_26()
{
yck = System.Math.Sqrt(3);
}
internal static void InitInvSqrt2_9_26()
{
ycq = 1.0 / ycs;
}
internal static void InitSingleA_9()
{
ycn = (float)ydk;
}
internal static void InitSingleB_9()
{
ycm = (float)ydi;
}
internal static void InitSingleC_9()
{
ydm = (float)ycd;
}
internal static void InitSingleD_9()
{
ych = (float)ycx;
}
internal static void InitSqrt2_10_26()
{
yej = System.Math.Sqrt(2);
}
internal static void InitSqrt3_10_26()
{
yeb = System.Math.Sqrt(3);
}
internal static void InitInvSqrt2_10_26()
{
yeh = 1.0 / yej;
}
internal static void InitSingleA_10()
{
yee = (float)yfc;
}
internal static void InitSingleB_10()
{
yed = (float)yfa;
}
internal static void InitSingleC_10()
{
yfe = (float)ydt;
}
internal static void InitSingleD_10()
{
ydx = (float)yeo;
}
internal static void InitSqrt2_11_26()
{
yga = System.Math.Sqrt(2);
}
internal static void InitSqrt3_11_26()
{
yfs = System.Math.Sqrt(3);
}
internal static void InitInvSqrt2_11_26()
{
yfy = 1.0 / yga;
}
internal static void InitSingleA_11()
{
yfv = (float)ygs;
}
internal static void InitSingleB_11()
{
yfu = (float)ygq;
}
internal static void InitSingleC_11()
{
ygu = (float)yfl;
}
internal static void InitSingleD_11()
{
yfp = (float)ygf;
}
/// <summary>
/// Reads the 32-bit integer stored at byte 4 of the value block.
/// </summary>
internal static int IntValue(KInt * a)
{
return * (int*) ((byte*) a+ 4);
}
internal static void InitSqrt2_12()
{
yhz = System.Math.Sqrt(2);
}
internal static void InitSqrt3_12()
{
yhm = System.Math.Sqrt(3);
}
internal static void InitInvSqrt2_12()
{
yhx = 1.0 / yhz;
}
internal static void InitSingleA_12()
{
yhs = (float)yiv;
}
internal static void InitSingleB_12()
{
yho = (float)yis;
}
internal static void InitSingleC_12()
{
yix = (float)yhe;
}
internal static void InitSingleD_12()
{
yhi = (float)yie;
}
internal static void InitCopy_12()
{
yhq = yhp;
}
/// <summary>
/// An yis of 30 gives 0.5.
/// </summary>
internal static void InitPerMinuteA_12()
{
yhj = yis * 0.016666666666666666;
}
internal static void InitPerMinuteB_12()
{
yhu = yis * 0.016666666666666666;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool RDBConnected()
{
return  GQ6Static.RDBConnected ? true : false;
}
/// <summary>
/// Resets the used count to 0 without touching storage, and returns the capacity at +8 that is left
/// for reuse.
/// </summary>
internal static uint BtClear(bt * a)
{
* (int*) ((byte*) a+ 4)= 0;
return (uint) * (int*) ((byte*) a+ 8);
}
/// <summary>
/// Appends one slot and returns its 1-based index. With count 4 and capacity 4, i becomes 5, which
/// exceeds 4, so armd(a, 5) runs before the count is stored. The new slot's contents are not
/// written here.
/// </summary>
internal static uint BtAdd(bt * a)
{
uint i = (uint) (* (int*) ((byte*) a+ 4)+ 1);
if (i > (uint) * (int*) ((byte*) a+ 8))
{
armd(a, i);
}
* (int*) ((byte*) a+ 4)= (int) i;
return i;
}
internal static void InitSqrt2_13()
{
yjt = System.Math.Sqrt(2);
}
internal static void InitSqrt3_13()
{
yjl = System.Math.Sqrt(3);
}
internal static void InitInvSqrt2_13()
{
yjr = 1.0 / yjt;
}
internal static void InitSingleA_13()
{
yjo = (float)ykl;
}
internal static void InitSingleB_13()
{
yjn = (float)ykj;
}
internal static void InitSingleC_13()
{
ykn = (float)yje;
}
internal static void InitSingleD_13()
{
yji = (float)yjy;
}
internal static void InitSqrt2_14()
{
ymz = System.Math.Sqrt(2);
}
internal static void InitSqrt3_14()
{
ymm = System.Math.Sqrt(3);
}
internal static void InitInvSqrt2_14()
{
ymx = 1.0 / ymz;
}
internal static void InitSingleA_14()
{
yms = (float)ynv;
}
internal static void InitSingleB_14()
{
ymo = (float)yns;
}
internal static void InitSingleC_14()
{
ynx = (float)ymd;
}
internal static void InitSingleD_14()
{
ymh = (float)yne;
}
/// <summary>
/// Reads the 32-bit count stored at byte 16 of the table.
/// </summary>
internal static uint TableCount(KQDataBaseTable * a)
{
return (uint) * (int*) ((byte*) a+ 16);
}
internal static void InitCopy_14()
{
ymq = ymp;
}
internal static void InitPerMinuteA_14()
{
ymi = yns * 0.016666666666666666;
}
internal static void InitPerMinuteB_14()
{
ymu = yns * 0.016666666666666666;
}
internal static KString * DocName(KOCXDEDoc * a)
{
return (KString*) ((byte*) a+ 8);
}
/// <summary>
/// Each KString keeps a character pointer at byte 16, which is read until its null terminator into
/// a managed string. The modal box has an OK button and the Hand icon.
/// </summary>
internal static void ShowAlarmBox(KString * caption, KString * text)
{
string captionText = new string((char*) (* (int*) ((byte*) caption+ 16)));
MessageBox.Show(new string((char*) (* (int*) ((byte*) text+ 16))), captionText, MessageBoxButtons.OK, MessageBoxIcon.Hand);
}
/// <summary>
/// Forwards the lookup to bbjo and returns its result unchanged.
/// </summary>
internal static uint BpIndexOf(bp * a, DBsU * key)
{
return bbjo(a, key);
}
/// <summary>
/// Elements are 4 bytes wide and 1-based: i 1 reads at offset 0 and i 3 at offset 8. i 0 wraps to a
/// huge offset.
/// </summary>
internal static DBsU * BqItem(bq * a, uint i)
{
return (DBsU*) ((byte*) (* (int*) ((byte*) a+ 16))+ i * 4 - 4);
}
internal static void InitSqrt2_15()
{
yos = System.Math.Sqrt(2);
}
internal static void InitSqrt3_15()
{
yok = System.Math.Sqrt(3);
}
internal static void InitInvSqrt2_15()
{
yoq = 1.0 / yos;
}
internal static void InitSingleA_15()
{
yon = (float)ypj;
}
internal static void InitSingleB_15()
{
yom = (float)yph;
}
internal static void InitSingleC_15()
{
ypl = (float)yof;
}
internal static void InitSingleD_15()
{
yoi = (float)yox;
}
internal static void InitSqrt2_16()
{
yrv = System.Math.Sqrt(2);
}
internal static void InitSqrt3_16()
{
yrd = System.Math.Sqrt(3);
}
internal static void InitInvSqrt2_16()
{
yrt = 1.0 / yrv;
}
internal static void InitSingleA_16()
{
yrm = (float)ytv;
}
internal static void InitSingleB_16()
{
yrg = (float)ytk;
}
internal static void InitSingleC_16()
{
yty = (float)yqn;
}
internal static void InitSingleD_16()
{
yqr = (float)ysg;
}
/// <summary>
/// Adds 1 so that a caller's 0-based position matches the 1-based position aqre expects; position 0
/// becomes 1.
/// </summary>
internal static KString * StringFromZeroBased(KString * a, uint at)
{
return aqre(a, at + 1);
}
/// <summary>
/// Copies the two parts separately: the leading part through aunm, then the part at byte 40 through
/// aqvd. It returns a so that assignments can be chained.
/// </summary>
internal static KP3D3 * P3D3Assign(KP3D3 * a, KP3D3 * b)
{
aunm((KP3*) a, (KP3*) b);
aqvd((KD3L*) ((byte*) a+ 40), (KD3L*) ((byte*) b+ 40));
return a;
}
internal static Standard_Type * StandardTypeGet(Handle_Standard_Type * a)
{
// A handle is a single 32-bit slot that holds the object's address; dereferencing it yields the
// object.
return (Standard_Type*) (* (int*) a);
}
internal static TopLoc_Location * ShapeLocation(TopoDS_Shape * a)
{
return (TopLoc_Location*) ((byte*) a+ 4);
}
/// <summary>
/// Assigns the location at byte 4 through bgwk instead of copying bytes, so the list object's own
/// assignment logic runs.
/// </summary>
internal static void ShapeLocation(TopoDS_Shape * a, TopLoc_Location * Loc)
{
bgwk((TopLoc_SListOfItemLocation*) ((byte*) a+ 4), (TopLoc_SListOfItemLocation*) Loc);
}
internal static Handle_TopoDS_TShape * ShapeTShape(TopoDS_Shape * a)
{
return (Handle_TopoDS_TShape*) a;
}
/// <summary>
/// Assigns the TShape handle at byte 0 through bgwn, passing the raw address taken from T.
/// </summary>
internal static void ShapeTShape(TopoDS_Shape * a, Handle_TopoDS_TShape * T)
{
bgwn((Handle_Standard_Transient*) a, * (int*) T);
}
/// <summary>
/// Overwrites the slot with a fixed value and does not pass any previous content to bgwp.
/// </summary>
internal static Handle_TDF_Attribute * AttributeHandleInit(Handle_TDF_Attribute * a)
{
* (int*) a= -16973824;
return a;
}
internal static TDF_TagSource * TagSourceGet(Handle_TDF_TagSource * a)
{
return (TDF_TagSource*) (* (int*) a);
}
/// <summary>
/// Only the count at +12 is reset; the elements and their storage stay in place.
/// </summary>
internal static void Box3DAryClear(K3DBoxAry * a)
{
* (int*) ((byte*) a+ 12)= 0;
}
internal static void Box2DAryClear(K2DBoxAry * a)
{
* (int*) ((byte*) a+ 12)= 0;
}
/// <summary>
/// Assigns the shape in three steps: the handle at 0 via bgwn, the location at 4 via bgwk, and the
/// 32-bit value at 8 copied directly.
/// </summary>
internal static TopoDS_Face * FaceAssign(TopoDS_Face * a, TopoDS_Face * b)
{
bgwn((Handle_Standard_Transient*) a, * (int*) b);
bgwk((TopLoc_SListOfItemLocation*) ((byte*) a+ 4), (TopLoc_SListOfItemLocation*) ((byte*) b+ 4));
* (int*) ((byte*) a+ 8)= * (int*) ((byte*) b+ 8);
return a;
}
/// <summary>
/// Stores the enumerator's address in the first 32 bits; nothing is called on it here.
/// </summary>
internal static KOCGroupEnumerator * GroupEnumeratorInit(KOCGroupEnumerator * a, IGroupEnumerator * en)
{
* (int*) a= (int) en;
return a;
}
internal static KBaseGeoEle.GeoTyp GroupGeoType(KOCGroup * a)
{
return (KBaseGeoEle.GeoTyp) (* (int*) ((byte*) a+ 8));
}
internal static KOCCompositeGroup * DocCompositeGroup(KOCXDEDoc * a)
{
return (KOCCompositeGroup*) (* (int*) ((byte*) a+ 56));
}
/// <summary>
/// Copy writes the raw address into a and then calls bgwo on it. It suits a slot holding no handle
/// yet, since any earlier content is not passed to bgwp. Assign instead goes through bgwn.
/// </summary>
internal static Handle_TDataStd_TreeNode * TreeNodeHandleCopy(Handle_TDataStd_TreeNode * a, Handle_TDataStd_TreeNode * aHandle)
{
* (int*) a= * (int*) aHandle;
bgwo((Handle_Standard_Transient*) a);
return a;
}
internal static Handle_TDataStd_TreeNode * TreeNodeHandleAssign(Handle_TDataStd_TreeNode * a, Handle_TDataStd_TreeNode * aHandle)
{
bgwn((Handle_Standard_Transient*) a, * (int*) aHandle);
return a;
}
internal static TDataStd_TreeNode * TreeNodeGet(Handle_TDataStd_TreeNode * a)
{
return (TDataStd_TreeNode*) (* (int*) a);
}
/// <summary>
/// Release passes the handle to bgwp; every *HandleRelease here uses the same call.
/// </summary>
internal static void TreeNodeHandleRelease(Handle_TDataStd_TreeNode * a)
{
bgwp((Handle_Standard_Transient*) a);
}
internal static Handle_XCAFDoc_GraphNode * GraphNodeHandleCopy(Handle_XCAFDoc_GraphNode * a, Handle_XCAFDoc_GraphNode * aHandle)
{
* (int*) a= * (int*) aHandle;
bgwo((Handle_Standard_Transient*) a);
return a;
}
internal static Handle_XCAFDoc_GraphNode * GraphNodeHandleAssign(Handle_XCAFDoc_GraphNode * a, Handle_XCAFDoc_GraphNode * aHandle)
{
bgwn((Handle_Standard_Transient*) a, * (int*) aHandle);
return a;
}
internal static Handle_XCAFDoc_SequenceNodeOfGraphNodeSequence * SequenceNodeHandleCopy(Handle_XCAFDoc_SequenceNodeOfGraphNodeSequence * a, Handle_XCAFDoc_SequenceNodeOfGraphNodeSequence * aHandle)
{
* (int*) a= * (int*) aHandle;
bgwo((Handle_Standard_Transient*) a);
return a;
}
internal static Handle_TNaming_NamedShape * NamedShapeHandleCopy(Handle_TNaming_NamedShape * a, Handle_TNaming_NamedShape * aHandle)
{
* (int*) a= * (int*) aHandle;
bgwo((Handle_Standard_Transient*) a);
return a;
}
internal static TNaming_NamedShape * NamedShapeGet(Handle_TNaming_NamedShape * a)
{
return (TNaming_NamedShape*) (* (int*) a);
}
internal static Handle_XCAFDoc_Location * LocationHandleCopy(Handle_XCAFDoc_Location * a, Handle_XCAFDoc_Location * aHandle)
{
* (int*) a= * (int*) aHandle;
bgwo((Handle_Standard_Transient*) a);
return a;
}
internal static XCAFDoc_Location * LocationGet(Handle_XCAFDoc_Location * a)
{
return (XCAFDoc_Location*) (* (int*) a);
}
internal static void NamedShapeHandleRelease(Handle_TNaming_NamedShape * a)
{
bgwp((Handle_Standard_Transient*) a);
}
internal static void LocationHandleRelease(Handle_XCAFDoc_Location * a)
{
bgwp((Handle_Standard_Transient*) a);
}
internal static void TagSourceHandleRelease(Handle_TDF_TagSource * a)
{
bgwp((Handle_Standard_Transient*) a);
}
internal static void GraphNodeHandleRelease(Handle_XCAFDoc_GraphNode * a)
{
bgwp((Handle_Standard_Transient*) a);
}
/// <summary>
/// Always returns null, whatever group or element is passed.
/// </summary>
internal static KOCTDSShape * SrfGroupMakeShape(KOCSrfGroupGenerator * a, K3DGeoAny * ele)
{
return null;
}
internal static void InitCopy_16()
{
yrj = yrh;
}
internal static void InitPerMinuteA_16()
{
yqv = ytk * 0.016666666666666666;
}
internal static void InitPerMinuteB_16()
{
yro = ytk * 0.016666666666666666;
}
/// <summary>
/// Same reset pattern as BtClear: count at +4 to zero, capacity at +8 returned.
/// </summary>
internal static uint YsClear(ys * a)
{
* (int*) ((byte*) a+ 4)= 0;
return (uint) * (int*) ((byte*) a+ 8);
}
internal static uint YuClear(yu * a)
{
* (int*) ((byte*) a+ 4)= 0;
return (uint) * (int*) ((byte*) a+ 8);
}
/// <summary>
/// Grows like BtAdd, with elements 44 bytes wide. It then assigns only the strings at bytes 4 and
/// 24 from b into the new slot, leaving the other bytes as they were, and returns the new count.
/// </summary>
internal static uint DocRefAryAppend(aaa * a, KOCXDEDocRef * b)
{
uint i = (uint) (* (int*) ((byte*) a+ 4)+ 1);
if (i > (uint) * (int*) ((byte*) a+ 8))
{
axdj(a, i);
}
* (int*) ((byte*) a+ 4)= (int) i;
KOCXDEDocRef * tObj = (KOCXDEDocRef*) ((byte*) (* (int*) ((byte*) a+ 16))+ i * 44 - 44);
{
StringAssign((KString*) ((byte*) tObj+ 4), (KString*) ((byte*) b+ 4));
StringAssign((KString*) ((byte*) tObj+ 24), (KString*) ((byte*) b+ 24));
}
return (uint) * (int*) ((byte*) a+ 4);
}
internal static uint DocRefAryClear(aaa * a)
{
* (int*) ((byte*) a+ 4)= 0;
return (uint) * (int*) ((byte*) a+ 8);
}
/// <summary>
/// Clamps the growth step to at least 1, so x 0 stores 1.
/// </summary>
internal static void FaceArySetGrowBy(bxv * a, uint x)
{
* (int*) ((byte*) a+ 12)= (int) ((1 > x) ? 1 : x);
}
/// <summary>
/// Grows only when len exceeds the capacity and never shrinks, then returns the capacity.
/// FaceAryEnsure does the same.
/// </summary>
internal static uint FaceAryReserve(bxv * a, uint len)
{
if (len > (uint) * (int*) ((byte*) a+ 8))
{
bbnf(a, len);
}
return (uint) * (int*) ((byte*) a+ 8);
}
/// <summary>
/// 1-based indexing over 44-byte elements: i 2 gives byte 44.
/// </summary>
internal static KOCXDEDocRef * DocRefAryItem(aaa * a, uint i)
{
return (KOCXDEDocRef*) ((byte*) (* (int*) ((byte*) a+ 16))+ i * 44 - 44);
}
internal static uint DocRefAryAdd(aaa * a)
{
uint i = (uint) (* (int*) ((byte*) a+ 4)+ 1);
if (i > (uint) * (int*) ((byte*) a+ 8))
{
axdj(a, i);
}
* (int*) ((byte*) a+ 4)= (int) i;
return i;
}
internal static uint FaceAryEnsure(bxv * a, uint len)
{
if (len > (uint) * (int*) ((byte*) a+ 8))
{
bbnf(a, len);
}
return (uint) * (int*) ((byte*) a+ 8);
}
/// <summary>
/// Same grow-only rule as FaceAryReserve, but through axdj for 44-byte DocRef elements.
/// </summary>
internal static uint DocRefAryReserve(aaa * a, uint len)
{
if (len > (uint) * (int*) ((byte*) a+ 8))
{
axdj(a, len);
}
return (uint) * (int*) ((byte*) a+ 8);
}
internal static uint FaceAryCopyFrom(bxv * a, bxv * b, uint len, uint bfrom, uint ato)
{
uint num;
uint l;
l = (uint) * (int*) ((byte*) b+ 4);
// len 0 means copy from bfrom to the end of b: with 10 items in b and bfrom 4, num is 7.
num = (len == 0) ? (l - bfrom + 1) : len;
// Reports a range that runs past b's count through LogFatalError.
if (bfrom + num - 1 > l)
{
LogFatalError((DrareNoClassId) 57483, 2, 0);
}
// If nothing is copied, the result is a's unchanged count.
uint i = (uint) * (int*) ((byte*) a+ 4);
if (num > 0)
{
// The last written position becomes a's new count. With ato 3 and num 7 it is 9, even if a held
// more items before.
i = ato + num - 1;
if (i > (uint) * (int*) ((byte*) a+ 8))
{
bbnf(a, i);
}
// Checks again after bbnf, in case growth did not reach the needed capacity.
if (i > (uint) * (int*) ((byte*) a+ 8))
{
LogFatalError((DrareNoClassId) 57355, 2, 0);
}
* (int*) ((byte*) a+ 4)= (int) i;
// Elements are 1200 bytes, 1-based. With ato 3, bfrom 4 and num 7 this moves 8400 bytes from
// offset 3600 of b to offset 2400 of a. memmove also handles overlapping ranges within the same
// array.
memmove((byte*) (* (int*) ((byte*) a+ 16))+ ato * 1200 - 1200, (byte*) (* (int*) ((byte*) b+ 16))+ bfrom * 1200 - 1200, num * 1200);
}
return i;
}
/// <summary>
/// Extends FaceAssign. After the handle, the location and the value at 8, it assigns the geometry
/// element at 16 through bbni and copies the two flag bytes at 1192 and 1193.
/// </summary>
internal static KOCGroupGenerator.FaceStruct * FaceStructAssign(KOCGroupGenerator.FaceStruct * a, KOCGroupGenerator.FaceStruct * b)
{
bgwn((Handle_Standard_Transient*) a, * (int*) b);
bgwk((TopLoc_SListOfItemLocation*) ((byte*) a+ 4), (TopLoc_SListOfItemLocation*) ((byte*) b+ 4));
* (int*) ((byte*) a+ 8)= * (int*) ((byte*) b+ 8);
bbni((K3DGeoEle*) ((byte*) a+ 16), (K3DGeoEle*) ((byte*) b+ 16));
* (sbyte*) ((byte*) a+ 1192)= * (sbyte*) ((byte*) b+ 1192);
* (sbyte*) ((byte*) a+ 1193)= * (sbyte*) ((byte*) b+ 1193);
return a;
}
}
