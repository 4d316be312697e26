internal unsafe partial class Module{
/// <summary>
/// Returns true when the int at offset 52 is below 1. For example, 0 or -3 gives true and 1 gives
/// false. The U1 attribute marshals the result as a single byte.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
public static unsafe bool gqt(OCAS.KOCShapeGroup * obj)
{
byte * raw;
bool result;
raw=(byte *)obj;
result= (*(int *)(raw + 52) < 1) ;
return(result);
 }

/// <summary>
/// Always returns 1, whatever obj points to.
/// </summary>
public static unsafe uint gqz(OCAS.KOCAISObj * obj)
{
int result0;

result0=1;
return((uint)result0);
 }

/// <summary>
/// Passes B and the KString at offset 8 of doc to gis, then returns B so the call can be used
/// inline.
/// </summary>
public static unsafe KString * gre(OCAS.KOCXDEDoc * doc,KString * B)
{
byte * raw;

raw=(byte *)doc;
gis (B, (KString *)(raw + 8));
return(B);
 }

/// <summary>
/// Passes B and the TopoDS_Shape at offset 8 of obj to gik, then returns B for inline use. gsi
/// below does the same for a KOCAISConstructShape.
/// </summary>
public static unsafe TopoDS_Shape * grh(OCAS.KOCAISGroupedShape * obj,TopoDS_Shape * B)
{
byte * raw;

raw=(byte *)obj;
gik (B, (TopoDS_Shape *)(raw + 8));
return(B);
 }

public static unsafe void grj(OCAS.KOCAISGroupedShape * obj,TopoDS_Shape * ts)
{
 }

/// <summary>
/// Only the KState embedded at offset 32 is touched; it is handed to gjl.
/// </summary>
public static unsafe void grm(KP3 * obj)
{
byte * raw;

raw=(byte *)obj;
gjl ((KState *)(raw + 32));
 }

/// <summary>
/// Copies selected fields of B into obj one at a time: the bytes at offsets 4 and 5, the ints at
/// 12, 16, 20 and 24, and the int at 28. The bytes before offset 4 and the int at offset 8 of obj
/// keep their old values. Returns obj so calls can be chained.
/// </summary>
public static unsafe KState * gro(KState * obj,KState * B)
{
byte * raw;
byte * B0;

raw=(byte *)obj;
B0=(byte *)B;
*(byte *)(raw + 4) = *(byte *)(B0 + 4);
*(byte *)(raw + 5) = *(byte *)(B0 + 5);
{
byte * caller;
byte * raw0;

raw0=raw + 8;
caller=B0 + 8;
*(int *)(raw0 + 4) = *(int *)(caller + 4);
*(int *)(raw0 + 8) = *(int *)(caller + 8);
*(int *)(raw0 + 12) = *(int *)(caller + 12);
*(int *)(raw0 + 16) = *(int *)(caller + 16);
}
*(int *)(raw + 28) = *(int *)(B0 + 28);
return(obj);
 }

/// <summary>
/// Runs grq on the member at offset 108 and then gjl on that same address viewed as a KState, so
/// gjl sees whatever grq left there.
/// </summary>
public static unsafe void grs(KT33 * obj)
{
byte * raw;

raw=(byte *)obj;
grq ((KT33 *)(raw + 108));
gjl ((KState *)(raw + 108));
 }

/// <summary>
/// Hands obj to jdb together with the fixed argument 1.
/// </summary>
public static unsafe void grt(TColStd_MapOfInteger * obj)
{
jdb (obj, 1);
 }

public static unsafe void gru(TopTools_ListOfShape * obj)
{
jde (obj);
 }

public static unsafe TopoDS_Shape * gsi(OCAS.KOCAISConstructShape * obj,TopoDS_Shape * B)
{
byte * raw;

raw=(byte *)obj;
gik (B, (TopoDS_Shape *)(raw + 8));
return(B);
 }

/// <summary>
/// Forwards i and j unchanged to gsr, acting on the dz embedded at offset 4.
/// </summary>
public static unsafe void gsl(KIVec * obj,uint i,uint j)
{
byte * raw;

raw=(byte *)obj;
gsr ((dz *)(raw + 4), i, j);
 }

/// <summary>
/// gsk acts on the whole object first, and only then does gjl act on the KState at offset 28.
/// </summary>
public static unsafe void gso(KIVec * obj)
{
byte * raw;

raw=(byte *)obj;
gsk (obj);
gjl ((KState *)(raw + 28));
 }

/// <summary>
/// gsn acts on the dv at offset 24, then gjl acts on the same address viewed as a KState.
/// </summary>
public static unsafe void gsv(dv * obj)
{
byte * raw;

raw=(byte *)obj;
gsn ((dv *)(raw + 24));
gjl ((KState *)(raw + 24));
 }

/// <summary>
/// Copies a run of 4-byte elements from src into dest. Both use the layout that gsy also uses:
/// length at offset 4, capacity at offset 8 and buffer pointer at offset 16. Positions bfrom and
/// ato are 1-based. The method returns the new length of dest, or the unchanged length when count
/// is 0.
/// </summary>
public static unsafe uint gsx(dz * dest,dz * src,uint len,uint bfrom,uint ato)
{
byte * raw;
byte * B0;
uint to;
uint srcLen;
uint count;

raw=(byte *)dest;
B0=(byte *)src;
srcLen=(uint)(*(int *)(B0 + 4));
// A len of 0 means copy up to the end of src. For example, with srcLen 10 and bfrom 4, count is 10
// - 4 + 1 = 7, which covers elements 4 through 10.
if ((len == 0))
{
count=srcLen - bfrom + 1;
}
else
{
count=len;
}
// The last source position read, bfrom + count - 1, must not pass srcLen; when it does, ilg is
// called.
if ((bfrom + count - 1) > srcLen)
{
ilg(57345, -9997, 0);
}
to=(uint)(*(int *)(raw + 4));
if (0 < count)
{
// to is the last destination position written; with ato 2 and count 7 it is 8. gsy grows the
// capacity when to exceeds it, and the capacity is checked again afterwards, so ilg is called if
// it is still too small.
to=ato - 1 + count;
if (to > (uint)(*(int *)(raw + 8)))
{
gsy(dest, to);
}
if (to > (uint)(*(int *)(raw + 8)))
{
ilg(57345, -9997, 0);
}
*(int *)(raw + 4) = ((int)(to));
// memmove allows the ranges to overlap, for instance when dest and src are the same vector. Byte
// offsets are (position - 1) * 4.
memmove ((void *)((byte *)*(int *)(raw + 16) + (ato - 1) * 4), (void *)((byte *)*(int *)(B0 + 16) + (bfrom - 1) * 4), count * 4);
}
return(to);
 }

/// <summary>
/// Moves the element buffer of vec to a newly allocated block. jcq is given capacity * 4 bytes, the
/// old elements are copied in, and the old block is released through izc. Afterwards the new
/// pointer is stored at offset 16 and the new capacity at offset 8.
/// </summary>
public static unsafe void gsy(dz * vec,uint len)
{
byte * raw;
int * oldMem0;
int * ptr;
uint max;
uint min;
uint count;
uint bres;
uint bres0;
uint i;

raw=(byte *)vec;
min=(uint)(*(int *)(raw + 8));
oldMem0 = (int *)*(int *)(raw + 16);
ptr = null;
max=0;
// A request below the current capacity shrinks the buffer to exactly len and copies only the first
// min(length, len) elements. A len of 0 stores a null pointer and capacity 0. The length at offset
// 4 is not changed here.
if (len < min)
{
if (len > 0)
{
max=len;
count=(uint)(*(int *)(raw + 4));
if (max < count)
{
count=max;
}
ptr = (int *)jcq(max * 4);
for (i = 0; i < count; i++)
{
*(int *)((byte *)ptr + i * 4) = *(int *)((byte *)oldMem0 + i * 4);
}
}
izc((void *)oldMem0);
}
else
{
// Growth rounds len up to a multiple of the step stored at offset 12. For example, len 10 with
// step 8 becomes (10 / 8 + 1) * 8 = 16, while len 16 stays 16. A result smaller than the step is
// raised to the step.
bres0=(uint)(*(int *)(raw + 12));
if ((len % bres0) == 0)
{
bres=len;
}
else
{
bres=((len / bres0) + 1) * bres0;
}
if (bres0 > bres)
{
bres=bres0;
}
max=bres;
ptr = (int *)jcq(max * 4);
count=(uint)(*(int *)(raw + 4));
for (i = 0; i < count; i++)
{
*(int *)((byte *)ptr + i * 4) = *(int *)((byte *)oldMem0 + i * 4);
}
izc((void *)oldMem0);
}
*(int *)(raw + 16) = ((int)(ptr));
*(int *)(raw + 8) = ((int)(max));
 }

/// <summary>
/// Each parameterless method below sets one static field from literals or other statics, so the
/// calling order matters. gtc divides by ahi from gta, gto narrows agh from gtg, gtp and gtq narrow
/// the results of gtj and gtk, and gts narrows aic from gth.
/// </summary>
public static void gta()
{
ahi=System.Math.Sqrt(2d);
return;
}

public static void gtb()
{
ahj=System.Math.Sqrt(3d);
}

/// <summary>
/// The result is 1/sqrt(2), about 0.7071, only if gta has already stored ahi.
/// </summary>
public static void gtc()
{
ahd=(1d / ahi);
}

/// <summary>
/// agr is 24 times agv and agk (set in gte) is 32768 times agv. Both take agv as it is at the
/// moment of the call.
/// </summary>
public static void gtd()
{
agr=(24d * agv);
}

public static void gte()
{
agk=(32768d * agv);
}

public static void gtf()
{
agw=1d- agv;
}

/// <summary>
/// agh is the sum of ahb and agq, and gto later keeps a float copy of it, so gtg must run first.
/// </summary>
public static void gtg()
{
agh=(ahb + agq);
}

/// <summary>
/// aic is twice ahf and ahz (set in gti) is half of ahf. gts stores a float copy of aic.
/// </summary>
public static void gth()
{
aic=(ahf + ahf);
}

public static void gti()
{
ahz=(0.5 * ahf);
}

/// <summary>
/// gtj computes ahf / agj and gtk computes its reciprocal agj / ahf. If agj is 4 and ahf is 2, for
/// example, these give 0.5 and 2.
/// </summary>
public static void gtj()
{
agt=(ahf / agj);
}

public static void gtk()
{
agi=(agj / ahf);
}

/// <summary>
/// ahc is four times the float ahg, and ahr (set in gtm) is 1 - ahg.
/// </summary>
public static void gtl()
{
ahc=(4f * ahg);
}

public static void gtm()
{
ahr=1f- ahg;
}

/// <summary>
/// The casts from gtn to gts round double values to single precision, so these float copies can
/// differ slightly from their sources.
/// </summary>
public static void gtn()
{
ahn=(float)(agq);
}

public static void gto()
{
ahk=(float)(agh);
}

public static void gtp()
{
agp=(float)(agt);
}

public static void gtq()
{
aht=(float)(agi);
}

public static void gtr()
{
ago=(float)(ahf);
}

public static void gts()
{
agl=(float)(aic);
}

/// <summary>
/// gtt through gul repeat the formulas of gta through gts on a second set of fields. gtv needs gtt,
/// guh needs gtz, gui needs guc, guj needs gud, and gul needs gua.
/// </summary>
public static void gtt()
{
ajg=System.Math.Sqrt(2d);
}

public static void gtu()
{
ajh=System.Math.Sqrt(3d);
}

public static void gtv()
{
ajb=(1d / ajg);
}

public static void gtw()
{
aip=(24d * ait);
}

public static void gtx()
{
aii=(32768d * ait);
}

public static void gty()
{
aiu=1d- ait;
}

public static void gtz()
{
aif=(aiz + aio);
}

public static void gua()
{
aka=(ajd + ajd);
}

public static void gub()
{
ajx=(0.5 * ajd);
}

public static void guc()
{
air=(ajd / aih);
}

public static void gud()
{
aig=(aih / ajd);
}

public static void gue()
{
aja=(4f * aje);
}

public static void guf()
{
ajp=1f- aje;
}

public static void gug()
{
ajl=(float)(aio);
}

public static void guh()
{
aji=(float)(aif);
}

public static void gui()
{
ain=(float)(air);
}

public static void guj()
{
ajr=(float)(aig);
}

public static void guk()
{
aim=(float)(ajd);
}

public static void gul()
{
aij=(float)(aka);
}

/// <summary>
/// gum through gve repeat the same formulas. guo needs gum, gva needs gus, gvb needs guv, gvc needs
/// guw, and gve needs gut.
/// </summary>
public static void gum()
{
ale=System.Math.Sqrt(2d);
}

public static void gun()
{
alf=System.Math.Sqrt(3d);
}

public static void guo()
{
akz=(1d / ale);
}

public static void gup()
{
akn=(24d * akr);
}

public static void guq()
{
akg=(32768d * akr);
}

public static void gur()
{
aks=1d- akr;
}

public static void gus()
{
akd=(akx + akm);
}

public static void gut()
{
aly=(alb + alb);
}

public static void guu()
{
alv=(0.5 * alb);
}

public static void guv()
{
akp=(alb / akf);
}

public static void guw()
{
ake=(akf / alb);
}

public static void gux()
{
aky=(4f * alc);
}

public static void guy()
{
aln=1f- alc;
}

public static void guz()
{
alj=(float)(akm);
}

public static void gva()
{
alg=(float)(akd);
}

public static void gvb()
{
akl=(float)(akp);
}

public static void gvc()
{
alp=(float)(ake);
}

public static void gvd()
{
akk=(float)(alb);
}

public static void gve()
{
akh=(float)(aly);
}

/// <summary>
/// gvf through gvx repeat the same formulas. gvh needs gvf, gvt needs gvl, gvu needs gvo, gvv needs
/// gvp, and gvx needs gvm.
/// </summary>
public static void gvf()
{
anc=System.Math.Sqrt(2d);
}

public static void gvg()
{
ane=System.Math.Sqrt(3d);
}

public static void gvh()
{
amx=(1d / anc);
}

public static void gvi()
{
aml=(24d * amp);
}

public static void gvj()
{
ame=(32768d * amp);
}

public static void gvk()
{
amq=1d- amp;
}

public static void gvl()
{
amb=(amv + amk);
}

public static void gvm()
{
anx=(amz + amz);
}

public static void gvn()
{
anu=(0.5 * amz);
}

public static void gvo()
{
amn=(amz / amd);
}

public static void gvp()
{
amc=(amd / amz);
}

public static void gvq()
{
amw=(4f * ana);
}

public static void gvr()
{
anm=1f- ana;
}

public static void gvs()
{
ani=(float)(amk);
}

public static void gvt()
{
anf=(float)(amb);
}

public static void gvu()
{
amj=(float)(amn);
}

public static void gvv()
{
ano=(float)(amc);
}

public static void gvw()
{
ami=(float)(amz);
}

public static void gvx()
{
amf=(float)(anx);
}

/// <summary>
/// gvy through gwq repeat the same formulas. gwa needs gvy, gwm needs gwe, gwn needs gwh, gwo needs
/// gwi, and gwq needs gwf.
/// </summary>
public static void gvy()
{
apb=System.Math.Sqrt(2d);
}

public static void gvz()
{
apc=System.Math.Sqrt(3d);
}

public static void gwa()
{
aow=(1d / apb);
}

public static void gwb()
{
aok=(24d * aoo);
}

public static void gwc()
{
aod=(32768d * aoo);
}

public static void gwd()
{
aop=1d- aoo;
}

public static void gwe()
{
aoa=(aou + aoj);
}

public static void gwf()
{
apv=(aoy + aoy);
}

public static void gwg()
{
aps=(0.5 * aoy);
}

public static void gwh()
{
aom=(aoy / aoc);
}

public static void gwi()
{
aob=(aoc / aoy);
}

public static void gwj()
{
aov=(4f * aoz);
}

public static void gwk()
{
apk=1f- aoz;
}

public static void gwl()
{
apg=(float)(aoj);
}

public static void gwm()
{
apd=(float)(aoa);
}

public static void gwn()
{
aoi=(float)(aom);
}

public static void gwo()
{
apm=(float)(aob);
}

public static void gwp()
{
aoh=(float)(aoy);
}

public static void gwq()
{
aoe=(float)(apv);
}

/// <summary>
/// Copies the three doubles at offsets 4, 12 and 20 from B into obj and returns obj.
/// </summary>
public static unsafe KV3 * gws(KV3 * obj,KV3 * B)
{
byte * raw;
byte * B0;
uint i;

raw=(byte *)obj;
B0=(byte *)B;
for (i = 0; i < 3; i++)
{
*(double *)(raw + 4 + i * 8) = *(double *)(B0 + 4 + i * 8);
}
return(obj);
 }

/// <summary>
/// Negates the three doubles of the KV3 at offset 80 in place. If the byte at offset 76 is zero,
/// jek is run on the whole object as a KM33 and the byte is read again. jej then receives the
/// offset-80 vector and the matrix only if that byte is still zero afterwards.
/// </summary>
public static unsafe KT33 * gwu(KT33 * obj)
{
byte * raw;
byte * trans;
uint i0;

raw=(byte *)obj;
trans=raw + 80;
for (i0 = 0; i0 < 3; i0++)
{
*(double *)(trans + 4 + i0 * 8) = -(*(double *)(trans + 4 + i0 * 8));
}
if (*(byte *)(raw + 76) == 0)
{
jek ((KM33 *)obj);
if (*(byte *)(raw + 76) == 0)
{
jej ((KV3 *)(raw + 80), (KM33 *)obj);
}
}
return(obj);
 }

/// <summary>
/// gww through gxo repeat the same formulas. gwy needs gww, gxk needs gxc, gxl needs gxf, gxm needs
/// gxg, and gxo needs gxd.
/// </summary>
public static void gww()
{
ara=System.Math.Sqrt(2d);
}

public static void gwx()
{
arb=System.Math.Sqrt(3d);
}

public static void gwy()
{
aqv=(1d / ara);
}

public static void gwz()
{
aqj=(24d * aqn);
}

public static void gxa()
{
aqc=(32768d * aqn);
}

public static void gxb()
{
aqo=1d- aqn;
}

public static void gxc()
{
apz=(aqt + aqi);
}

public static void gxd()
{
arv=(aqx + aqx);
}

public static void gxe()
{
ars=(0.5 * aqx);
}

public static void gxf()
{
aql=(aqx / aqb);
}

public static void gxg()
{
aqa=(aqb / aqx);
}

public static void gxh()
{
aqu=(4f * aqy);
}

public static void gxi()
{
ark=1f- aqy;
}

public static void gxj()
{
arf=(float)(aqi);
}

public static void gxk()
{
arc=(float)(apz);
}

public static void gxl()
{
aqh=(float)(aql);
}

public static void gxm()
{
arm=(float)(aqa);
}

public static void gxn()
{
aqg=(float)(aqx);
}

public static void gxo()
{
aqd=(float)(arv);
}

/// <summary>
/// gxp through gyh repeat the same formulas. gxr needs gxp, gyd needs gxv, gye needs gxy, gyf needs
/// gxz, and gyh needs gxw.
/// </summary>
public static void gxp()
{
asz=System.Math.Sqrt(2d);
}

public static void gxq()
{
ata=System.Math.Sqrt(3d);
}

public static void gxr()
{
asu=(1d / asz);
}

public static void gxs()
{
asi=(24d * asm);
}

public static void gxt()
{
asb=(32768d * asm);
}

public static void gxu()
{
asn=1d- asm;
}

public static void gxv()
{
ary=(ass + ash);
}

public static void gxw()
{
atu=(asw + asw);
}

public static void gxx()
{
atr=(0.5 * asw);
}

public static void gxy()
{
ask=(asw / asa);
}

public static void gxz()
{
arz=(asa / asw);
}

public static void gya()
{
ast=(4f * asx);
}

public static void gyb()
{
ati=1f- asx;
}

public static void gyc()
{
ate=(float)(ash);
}

public static void gyd()
{
atb=(float)(ary);
}

public static void gye()
{
asg=(float)(ask);
}

public static void gyf()
{
atk=(float)(arz);
}

public static void gyg()
{
asf=(float)(asw);
}

public static void gyh()
{
asc=(float)(atu);
}

/// <summary>
/// gyi through gza repeat the same formulas. gyk needs gyi, gyw needs gyo, gyx needs gyr, gyy needs
/// gys, and gza needs gyp. ASinCosRng reads atx from gyo and ava from gyn.
/// </summary>
public static void gyi()
{
avx=System.Math.Sqrt(2d);
}

public static void gyj()
{
awc=System.Math.Sqrt(3d);
}

public static void gyk()
{
avm=(1d / avx);
}

public static void gyl()
{
aur=(24d * auz);
}

public static void gym()
{
aud=(32768d * auz);
}

public static void gyn()
{
ava=1d- auz;
}

public static void gyo()
{
atx=(avj + auq);
}

public static void gyp()
{
axw=(avr + avr);
}

public static void gyq()
{
axm=(0.5 * avr);
}

public static void gyr()
{
aut=(avr / aub);
}

public static void gys()
{
aua=(aub / avr);
}

public static void gyt()
{
avk=(4f * avs);
}

public static void gyu()
{
awm=1f- avs;
}

public static void gyv()
{
awi=(float)(auq);
}

public static void gyw()
{
awf=(float)(atx);
}

public static void gyx()
{
aum=(float)(aut);
}

public static void gyy()
{
awo=(float)(aua);
}

public static void gyz()
{
aul=(float)(avr);
}

public static void gza()
{
aue=(float)(axw);
}

/// <summary>
/// When |x| exceeds atx (avj + auq), ilg is called. A value with |x| above ava (1 - auz) then
/// becomes exactly -1 or 1 according to its sign, and any other value is returned unchanged. For
/// example, x = 0.5 comes back as 0.5 whenever ava is at least 0.5.
/// </summary>
public static unsafe double ASinCosRng(double x)
{
double result;
double result0;
int result1;

result=System.Math.Abs(x);
if (result > atx)
{
ilg(57345, -9997, 0);
}
if (result > ava)
{
if (x < 0d)
{
result1=-1;
}
else
{
result1=1;
}
result0=((double)(result1));
}
else
{
result0=x;
}
return(result0);
 }

/// <summary>
/// Sets all three doubles at offsets 4, 12 and 20 to zero and returns obj.
/// </summary>
public static unsafe KV3 * gzb(KV3 * obj)
{
byte * raw;
uint i;

raw=(byte *)obj;
for (i = 0; i < 3; i++)
{
*(double *)(raw + 4 + i * 8) = 0d;
}
return(obj);
 }

/// <summary>
/// Dot product of three components. For example, (1,2,3) and (4,5,6) give 4 + 10 + 18 = 32.
/// </summary>
public static unsafe double gql(KV3 * obj,KV3 * B)
{
double to;
byte * raw;
byte * B0;
uint i0;

raw=(byte *)obj;
B0=(byte *)B;
to=0d;
for (i0 = 0; i0 < 3; i0++)
{
to= to + (*(double *)(raw + 4 + i0 * 8) * *(double *)(B0 + 4 + i0 * 8));
}
return(to);
 }

/// <summary>
/// Sums the squared component differences and takes one square root at the end. For example,
/// (0,0,0) and (3,4,0) give sqrt(9 + 16) = 5.
/// </summary>
public static unsafe double gzc(KV3 * obj,KV3 * B)
{
byte * raw;
byte * B0;
uint i;
double to;
double diff;

raw=(byte *)obj;
B0=(byte *)B;
to=0d;
for (i = 0; i < 3; i++)
{
diff=*(double *)(raw + 4 + i * 8) - *(double *)(B0 + 4 + i * 8);
to= to + (diff * diff);
}
return(System.Math.Sqrt(to));
 }

/// <summary>
/// Negates the three components in place and returns obj.
/// </summary>
public static unsafe KD3 * gzd(KD3 * obj)
{
byte * raw;
uint i;

raw=(byte *)obj;
for (i = 0; i < 3; i++)
{
*(double *)(raw + 4 + i * 8) = -(*(double *)(raw + 4 + i * 8));
}
return(obj);
 }

/// <summary>
/// Copies the doubles at offsets 16, 24 and 32 of obj into the components of xyz at 4, 12 and 20.
/// gzo writes the same fields back the other way.
/// </summary>
public static unsafe void gzi(DBs.KV7 * obj,KV3 * xyz)
{
byte * raw;
byte * AD;

raw=(byte *)obj;
AD=(byte *)xyz;
*(double *)(AD + 4) = *(double *)(raw + 16);
*(double *)(AD + 12) = *(double *)(raw + 24);
*(double *)(AD + 20) = *(double *)(raw + 32);
 }

/// <summary>
/// Reads the doubles at offsets 40, 48 and 56, the same fields that gzp writes.
/// </summary>
public static unsafe void gzj(DBs.KV7 * obj,KV3 * uvw)
{
byte * raw;
byte * AD;

raw=(byte *)obj;
AD=(byte *)uvw;
*(double *)(AD + 4) = *(double *)(raw + 40);
*(double *)(AD + 12) = *(double *)(raw + 48);
*(double *)(AD + 20) = *(double *)(raw + 56);
 }

/// <summary>
/// Copies the same three doubles as gzj, but into a KD3. gqn is then run on ijk, so the caller
/// receives the vector as gqn leaves it.
/// </summary>
public static unsafe void gzk(DBs.KV7 * obj,KD3 * ijk)
{
byte * raw;
byte * AD;

raw=(byte *)obj;
AD=(byte *)ijk;
*(double *)(AD + 4) = *(double *)(raw + 40);
*(double *)(AD + 12) = *(double *)(raw + 48);
*(double *)(AD + 20) = *(double *)(raw + 56);
gqn (ijk);
 }

/// <summary>
/// Returns 1 without reading obj. gzn also returns 1, gzm returns false and gzq returns 0.
/// </summary>
public static unsafe uint gzl(DBs.KV7 * obj)
{
int result0;

result0=1;
return((uint)result0);
 }

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
public static unsafe bool gzm(DBs.KV7 * obj)
{
bool result1;

result1=false;
return(result1);
 }

public static unsafe int gzn(DBs.KV7 * obj)
{
int result0;

result0=1;
return(result0);
 }

public static unsafe void gzo(DBs.KV7 * obj,KV3 * xyz)
{
byte * raw;
int typ;
byte * AD;

raw=(byte *)obj;
AD=(byte *)xyz;
// typ steps from 1 to 3, so (typ - 1) * 8 selects the xyz components at offsets 4, 12 and 20.
typ=1;
*(double *)(raw + 16) = *(double *)(AD + 4 + (typ - 1) * 8);
typ=2;
*(double *)(raw + 24) = *(double *)(AD + 4 + (typ - 1) * 8);
typ=3;
*(double *)(raw + 32) = *(double *)(AD + 4 + (typ - 1) * 8);
 }

public static unsafe void gzp(DBs.KV7 * obj,KV3 * uvw)
{
byte * raw;
int typ;
byte * AD;

raw=(byte *)obj;
AD=(byte *)uvw;
typ=1;
*(double *)(raw + 40) = *(double *)(AD + 4 + (typ - 1) * 8);
typ=2;
*(double *)(raw + 48) = *(double *)(AD + 4 + (typ - 1) * 8);
typ=3;
*(double *)(raw + 56) = *(double *)(AD + 4 + (typ - 1) * 8);
 }

public static unsafe double gzq(DBs.KV7 * obj)
{
double result1;

result1=0d;
return(result1);
 }

/// <summary>
/// The int at offset 72 is read here and written by gzs, so gzr returns whatever value gzs last
/// stored.
/// </summary>
public static unsafe int gzr(DBs.KV7 * obj)
{
byte * raw;
int typ;

raw=(byte *)obj;
typ=(int)(*(int *)(raw + 72));
return(typ);
 }

public static unsafe void gzs(DBs.KV7 * obj,int typ)
{
byte * raw;

raw=(byte *)obj;
*(int *)(raw + 72) = ((int)(typ));
 }

/// <summary>
/// Runs gzz on obj, then frees it with delete only when bit 0 of dummy is set. For example, 1 or 3
/// frees it and 0 or 2 does not. The pointer is returned in either case.
/// </summary>
public static unsafe void * gzy(OCAS.KOCTDSShapeItEdge * obj,uint dummy)
{
gzz(obj);
if ((dummy & 1) != 0)
{
delete(((void *)obj));
}
return((void *)obj);
 }

/// <summary>
/// Views the edge iterator as a KOCTDSShapeIterator and hands it to gzx.
/// </summary>
public static unsafe void gzz(OCAS.KOCTDSShapeItEdge * obj)
{
gzx ((OCAS.KOCTDSShapeIterator *)obj);
 }

/// <summary>
/// hac through hau repeat the constant formulas. hae needs hac, haq needs hai, har needs hal, has
/// needs ham, and hau needs haj.
/// </summary>
public static void hac()
{
azo=System.Math.Sqrt(2d);
}

public static void had()
{
azq=System.Math.Sqrt(3d);
}

public static void hae()
{
azj=(1d / azo);
}

public static void haf()
{
ayw=(24d * azb);
}

public static void hag()
{
ayo=(32768d * azb);
}

public static void hah()
{
azc=1d- azb;
}

public static void hai()
{
ayl=(azh + ayv);
}

public static void haj()
{
baj=(azl + azl);
}

public static void hak()
{
bag=(0.5 * azl);
}

public static void hal()
{
ayy=(azl / ayn);
}

public static void ham()
{
aym=(ayn / azl);
}

public static void han()
{
azi=(4f * azm);
}

public static void hao()
{
azy=1f- azm;
}

public static void hap()
{
azu=(float)(ayv);
}

public static void haq()
{
azr=(float)(ayl);
}

public static void har()
{
ayt=(float)(ayy);
}

public static void has()
{
baa=(float)(aym);
}

public static void hat()
{
ays=(float)(azl);
}

public static void hau()
{
ayp=(float)(baj);
}

public static unsafe KV3 * hav(KV3 * obj)
{
byte * raw;
uint i0;

raw=(byte *)obj;
for (i0 = 0; i0 < 3; i0++)
{
*(double *)(raw + 4 + i0 * 8) = -*(double *)(raw + 4 + i0 * 8);
}
return(obj);
 }

/// <summary>
/// Subtracts Bin from caller one component at a time, in place, and returns caller viewed as a KV3.
/// For example, (5,5,5) minus (1,2,3) leaves (4,3,2), and Bin is not changed.
/// </summary>
public static unsafe KV3 * haw(K3DP * caller,K3DP * Bin)
{
byte * raw;
byte * B;
uint i0;

raw=(byte *)caller;
B=(byte *)Bin;
for (i0 = 0; i0 < 3; i0++)
{
*(double *)(raw + 4 + i0 * 8) = *(double *)(raw + 4 + i0 * 8) - *(double *)(B + 4 + i0 * 8);
}
return((KV3 *)caller);
 }

/// <summary>
/// haz through hbr repeat the formulas. hbb needs haz, hbn needs hbf, hbo needs hbi, hbp needs hbj,
/// and hbr needs hbg.
/// </summary>
public static void haz()
{
bbs=System.Math.Sqrt(2d);
}

public static void hba()
{
bbt=System.Math.Sqrt(3d);
}

public static void hbb()
{
bbn=(1d / bbs);
}

public static void hbc()
{
bbb=(24d * bbf);
}

public static void hbd()
{
bau=(32768d * bbf);
}

public static void hbe()
{
bbg=1d- bbf;
}

public static void hbf()
{
bar=(bbl + bba);
}

public static void hbg()
{
bcm=(bbp + bbp);
}

public static void hbh()
{
bcj=(0.5 * bbp);
}

public static void hbi()
{
bbd=(bbp / bat);
}

public static void hbj()
{
bas=(bat / bbp);
}

public static void hbk()
{
bbm=(4f * bbq);
}

public static void hbl()
{
bcb=1f- bbq;
}

public static void hbm()
{
bbx=(float)(bba);
}

public static void hbn()
{
bbu=(float)(bar);
}

public static void hbo()
{
baz=(float)(bbd);
}

public static void hbp()
{
bcd=(float)(bas);
}

public static void hbq()
{
bay=(float)(bbp);
}

public static void hbr()
{
bav=(float)(bcm);
}

/// <summary>
/// hbs through hck repeat the formulas. hbu needs hbs, hcg needs hby, hch needs hcb, hci needs hcc,
/// and hck needs hbz.
/// </summary>
public static void hbs()
{
bdq=System.Math.Sqrt(2d);
}

public static void hbt()
{
bdr=System.Math.Sqrt(3d);
}

public static void hbu()
{
bdl=(1d / bdq);
}

public static void hbv()
{
bcz=(24d * bdd);
}

public static void hbw()
{
bcs=(32768d * bdd);
}

public static void hbx()
{
bde=1d- bdd;
}

public static void hby()
{
bcp=(bdj + bcy);
}

public static void hbz()
{
bek=(bdn + bdn);
}

public static void hca()
{
beh=(0.5 * bdn);
}

public static void hcb()
{
bdb=(bdn / bcr);
}

public static void hcc()
{
bcq=(bcr / bdn);
}

public static void hcd()
{
bdk=(4f * bdo);
}

public static void hce()
{
bdz=1f- bdo;
}

public static void hcf()
{
bdv=(float)(bcy);
}

public static void hcg()
{
bds=(float)(bcp);
}

public static void hch()
{
bcx=(float)(bdb);
}

public static void hci()
{
beb=(float)(bcq);
}

public static void hcj()
{
bcw=(float)(bdn);
}

public static void hck()
{
bct=(float)(bek);
}

/// <summary>
/// hcl through hdd repeat the formulas. hcn needs hcl, hcz needs hcr, hda needs hcu, hdb needs hcv,
/// and hdd needs hcs.
/// </summary>
public static void hcl()
{
bfm=System.Math.Sqrt(2d);
}

public static void hcm()
{
bfn=System.Math.Sqrt(3d);
}

public static void hcn()
{
bfi=(1d / bfm);
}

public static void hco()
{
bew=(24d * bfa);
}

public static void hcp()
{
beq=(32768d * bfa);
}

public static void hcq()
{
bfb=1d- bfa;
}

public static void hcr()
{
ben=(bfg + bev);
}

public static void hcs()
{
bgg=(bfj + bfj);
}

public static void hct()
{
bgd=(0.5 * bfj);
}

public static void hcu()
{
bey=(bfj / bep);
}

public static void hcv()
{
beo=(bep / bfj);
}

public static void hcw()
{
bfh=(4f * bfk);
}

public static void hcx()
{
bfv=1f- bfk;
}

public static void hcy()
{
bfr=(float)(bev);
}

public static void hcz()
{
bfo=(float)(ben);
}

public static void hda()
{
beu=(float)(bey);
}

public static void hdb()
{
bfx=(float)(beo);
}

public static void hdc()
{
bet=(float)(bfj);
}

public static void hdd()
{
ber=(float)(bgg);
}

/// <summary>
/// hde through hdw repeat the formulas. hdg needs hde, hds needs hdk, hdt needs hdn, hdu needs hdo,
/// and hdw needs hdl.
/// </summary>
public static void hde()
{
bhl=System.Math.Sqrt(2d);
}

public static void hdf()
{
bhm=System.Math.Sqrt(3d);
}

public static void hdg()
{
bhg=(1d / bhl);
}

public static void hdh()
{
bgu=(24d * bgy);
}

public static void hdi()
{
bgm=(32768d * bgy);
}

public static void hdj()
{
bgz=1d- bgy;
}

public static void hdk()
{
bgj=(bhe + bgt);
}

public static void hdl()
{
bif=(bhi + bhi);
}

public static void hdm()
{
bic=(0.5 * bhi);
}

public static void hdn()
{
bgw=(bhi / bgl);
}

public static void hdo()
{
bgk=(bgl / bhi);
}

public static void hdp()
{
bhf=(4f * bhj);
}

public static void hdq()
{
bhu=1f- bhj;
}

public static void hdr()
{
bhq=(float)(bgt);
}

public static void hds()
{
bhn=(float)(bgj);
}

public static void hdt()
{
bgs=(float)(bgw);
}

public static void hdu()
{
bhw=(float)(bgk);
}

public static void hdv()
{
bgr=(float)(bhi);
}

public static void hdw()
{
bgo=(float)(bif);
}

/// <summary>
/// hdx through hep repeat the formulas. hdz needs hdx, hel needs hed, hem needs heg, hen needs heh,
/// and hep needs hee.
/// </summary>
public static void hdx()
{
bjj=System.Math.Sqrt(2d);
}

public static void hdy()
{
bjk=System.Math.Sqrt(3d);
}

public static void hdz()
{
bje=(1d / bjj);
}

public static void hea()
{
bis=(24d * biw);
}

public static void heb()
{
bil=(32768d * biw);
}

public static void hec()
{
bix=1d- biw;
}

public static void hed()
{
bii=(bjc + bir);
}

public static void hee()
{
bkd=(bjg + bjg);
}

public static void hef()
{
bka=(0.5 * bjg);
}

public static void heg()
{
biu=(bjg / bik);
}

public static void heh()
{
bij=(bik / bjg);
}

public static void hei()
{
bjd=(4f * bjh);
}

public static void hej()
{
bjs=1f- bjh;
}

public static void hek()
{
bjo=(float)(bir);
}

public static void hel()
{
bjl=(float)(bii);
}

public static void hem()
{
biq=(float)(biu);
}

public static void hen()
{
bju=(float)(bij);
}

public static void heo()
{
bip=(float)(bjg);
}

public static void hep()
{
bim=(float)(bkd);
}

/// <summary>
/// heq through hfi repeat the formulas. hes needs heq, hfe needs hew, hff needs hez, hfg needs hfa,
/// and hfi needs hex.
/// </summary>
public static void heq()
{
blh=System.Math.Sqrt(2d);
}

public static void her()
{
bli=System.Math.Sqrt(3d);
}

public static void hes()
{
blc=(1d / blh);
}

public static void het()
{
bkq=(24d * bku);
}

public static void heu()
{
bkj=(32768d * bku);
}

public static void hev()
{
bkv=1d- bku;
}

public static void hew()
{
bkg=(bla + bkp);
}

public static void hex()
{
bmb=(ble + ble);
}

public static void hey()
{
bly=(0.5 * ble);
}

public static void hez()
{
bks=(ble / bki);
}

public static void hfa()
{
bkh=(bki / ble);
}

public static void hfb()
{
blb=(4f * blf);
}

public static void hfc()
{
blq=1f- blf;
}

public static void hfd()
{
blm=(float)(bkp);
}

public static void hfe()
{
blj=(float)(bkg);
}

public static void hff()
{
bko=(float)(bks);
}

public static void hfg()
{
bls=(float)(bkh);
}

public static void hfh()
{
bkn=(float)(ble);
}

public static void hfi()
{
bkk=(float)(bmb);
}

/// <summary>
/// The same formulas start again here. hfl takes 1 / bng, so it needs hfj first, and hfs divides
/// bnd by bmg.
/// </summary>
public static void hfj()
{
bng=System.Math.Sqrt(2d);
}

public static void hfk()
{
bnh=System.Math.Sqrt(3d);
}

public static void hfl()
{
bnb=(1d / bng);
}

public static void hfm()
{
bmo=(24d * bmt);
}

public static void hfn()
{
bmh=(32768d * bmt);
}

public static void hfo()
{
bmu=1d- bmt;
}

public static void hfp()
{
bme=(bmz + bmn);
}

public static void hfq()
{
boa=(bnd + bnd);
}

public static void hfr()
{
bnx=(0.5 * bnd);
}

public static void hfs()
{
bmr=(bnd / bmg);
}
}
