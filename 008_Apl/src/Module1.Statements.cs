/*
 * Groups small static helpers that read, test and update unmanaged records through raw pointers.
 * Parameterless routines fill static fields from constants or from other static fields, so some
 * must run after the routine that sets their input. Statement predicates classify a statement by
 * the kind stored in its b field. Descriptor-statement helpers either return fixed values or work
 * on the l or m strings, reparsing after edits. The lw routines manage a byte buffer with 1-based
 * indexing: b is the used count, c the capacity, a the growth step, d the data pointer, with atqm
 * doing every reallocation.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.InteropServices;

internal partial class Module1
{
/// <summary>
/// Clears c and d, then appends t1 and t2 to e in that order, skipping any value that is not
/// positive, with d counting how many were stored. Example: t1=0, t2=5 gives e[0]=5 and d=1. Values
/// are truncated to SByte without checks, so 200 is stored as -56.
/// </summary>
internal static unsafe void atjj(KFileIO* a, Int32 t1, 
Int32 t2)
{
((KFileIO*)a)->c = 0;
((KFileIO*)a)->d = 0;
if (t1 > 0)
 {
((KFileIO*)a)->e[0] = unchecked ((SByte)t1);
((KFileIO*)a)->d = ((KFileIO*)a)->d + 1;
}
if (t2 > 0)
 {
((KFileIO*)a)->e[(Int32)(((KFileIO*)a)->d) - 1 + 1] = unchecked ((SByte)t2);
((KFileIO*)a)->d = ((KFileIO*)a)->d + 1;
}
}

internal static void atjo()
{
	hur = huq;
}

internal static void atjp()
{
	// Scales by one sixtieth; for example, hwa=120 gives hui=2.0.
	hui = hwa * (1.0 / 60.0);
}

internal static void atjq()
{
	huv = hwa * (1.0 / 60.0);
}

internal static void atjs()
{
	hyp = (double)(Math.Sqrt(2.0));
}

internal static void atjt()
{
	hxx = (double)(Math.Sqrt(3.0));
}

internal static void atju()
{
	// Reads hyp, so atjs must run first; if hyp is still 0 the double division gives infinity.
	hyn = 1.0 / hyp;
}

internal static void atjv()
{
	hyf = (float)iaw;
}

internal static void atjw()
{
	hxz = (float)iak;
}

internal static void atjx()
{
	iay = (float)hxj;
}

internal static void atjy()
{
	hxq = (float)hyx;
}

/// <summary>
/// a is cast to Int32 before comparing, so a value above Int32.MaxValue wraps negative and is
/// returned. Example: a=0xFFFFFFFF gives -1.
/// </summary>
internal static Int32 min2(UInt32 a, Int32 b)
{
Int32 name;
if((System.Int32)(a) < b) name = (System.Int32)(a);
else name = b;
return name;
}

internal static UInt32 max2(UInt32 a, Int32 b)
{
UInt32 name = a;
// When b is zero or negative, a is returned as is, which keeps the result unsigned.
if (b > 0)
 {
UInt32 name2;
// C# widens both operands to long for this uint/int comparison, so a=3, b=7 yields 7.
if((System.UInt32)(a) > b) name2 = a;
else name2 = (System.UInt32)(b);
name = name2;
}
return name;
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atjz(KString* a)
{
// True only when StringFindFirstNot with code 32 reports position 0; atka returns the opposite
// answer.
return StringFindFirstNot(a, 32) == 0;
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atka(KString* a)
{
Int32 name;
if(StringFindFirstNot(a, 32) == 0) name = 0;
else name = 1;
return (name != 0);
}

internal static unsafe KString* StringInsert(KString* a, UInt32 bgn, 
KString* b, UInt32 from, UInt32 to)
{
// Forwards to the six-argument overload and passes 0 as its third argument.
return StringInsert(a, bgn, 0, b, from, to);
}

internal static unsafe void atkf(KName* a)
{
NameDestroy(a);
}

internal static unsafe void atkg(DBs.KQName* a)
{
((DBs.KQName*)a)->h.qdbseg = -1;
}

internal static unsafe UInt32 atki(DBs.KQRAB* a)
{
return (UInt32)((*(DBs.KQRAB*)a).a);
}

internal static unsafe UInt32 atkj(DBs.KQRAB* a)
{
return (UInt32)((*(DBs.KQRAB*)a).b);
}

internal static unsafe Double atkz(DBs.KQBaseEva* a)
{
// Difference of the atkt and atku results; atla writes through atkv and then zeroes the second
// value through atkw.
return atkt(a) - atku(a);
}

internal static unsafe void atla(DBs.KQBaseEva* a, Double v)
{
atkv(a, v);
atkw(a, 0.0);
}

internal static void atld()
{
	hyc = hya;
}

internal static void atle()
{
	hxr = iak * (1.0 / 60.0);
}

internal static void atlf()
{
	hyh = iak * (1.0 / 60.0);
}

internal static unsafe UInt32 atlg(KQIpArg* a)
{
return bgpz((*(KQIpArg*)a).a, (*(KQIpArg*)a).b);
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atlh(KQIpArg* a, KString* iotext)
{
// Passes fields a and b by value and field c by address, so bgqc can update c in place.
return bgqc((*(KQIpArg*)a).a, (*(KQIpArg*)a).b, &((*(KQIpArg*)a).c), iotext);
}

internal static unsafe DBs.KQDBSym* atlq(DBs.KBaseStatement* a)
{
return (*(DBs.KBaseStatement*)a).a;
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atlr(DBs.KBaseStatement* a)
{
DBs.KQDBSym* t;
t = (*(DBs.KBaseStatement*)a).a;
// True when the statement's a symbol pointer is set; atlq returns that same pointer.
return t != null;
}

internal static unsafe DBs.KBaseStatement.StatemntType atls(DBs.KBaseStatement* a)
{
return (DBs.KBaseStatement.StatemntType)((*(DBs.KBaseStatement*)a).b);
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atlu(DBs.KBaseStatement* a)
{
return (*(DBs.KBaseStatement*)a).b == DBs.KBaseStatement.StatemntType.dNONE;
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atlv(DBs.KBaseStatement* a)
{
DBs.KBaseStatement.StatemntType st = ((DBs.KBaseStatement*)a)->b;
// A statement counts for this test when its kind is dNN or dANPT; atlw returns the inverse of this
// test.
Boolean b = st == DBs.KBaseStatement.StatemntType.dNN || st == DBs.KBaseStatement.StatemntType.dANPT;
return b;
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atlw(DBs.KBaseStatement* a)
{
DBs.KBaseStatement.StatemntType st = ((DBs.KBaseStatement*)a)->b;
Boolean b = st == DBs.KBaseStatement.StatemntType.dNN || st == DBs.KBaseStatement.StatemntType.dANPT;
return !b;
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atlx(DBs.KBaseStatement* a)
{
return ((DBs.KBaseStatement*)a)->b == DBs.KBaseStatement.StatemntType.dNN;
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atly(DBs.KBaseStatement* a)
{
DBs.KBaseStatement.StatemntType st = ((DBs.KBaseStatement*)a)->b;
// Matches any of the three ALV kinds; atlz, atma and atmb each test for a single one of them.
Boolean b = st == DBs.KBaseStatement.StatemntType.dALV || st == DBs.KBaseStatement.StatemntType.dALV2 || st == DBs.KBaseStatement.StatemntType.dALV3;
return b;
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atlz(DBs.KBaseStatement* a)
{
return ((DBs.KBaseStatement*)a)->b == DBs.KBaseStatement.StatemntType.dALV;
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atma(DBs.KBaseStatement* a)
{
return ((DBs.KBaseStatement*)a)->b == DBs.KBaseStatement.StatemntType.dALV3;
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atmb(DBs.KBaseStatement* a)
{
return ((DBs.KBaseStatement*)a)->b == DBs.KBaseStatement.StatemntType.dALV2;
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atmc(DBs.KBaseStatement* a)
{
return ((DBs.KBaseStatement*)a)->b == DBs.KBaseStatement.StatemntType.dLCC;
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean StatementMayBeAStm(DBs.KBaseStatement* a)
{
DBs.KBaseStatement.StatemntType st = ((DBs.KBaseStatement*)a)->b;
Boolean b = st == DBs.KBaseStatement.StatemntType.dNN || st == DBs.KBaseStatement.StatemntType.dANPT;
Int32 name;
// name becomes 1 for dNN, dANPT, dLCC, dALV, dALV2 and dALV3, and the method returns true only
// when the kind is outside those six.
if (b|| st == DBs.KBaseStatement.StatemntType.dLCC || st == DBs.KBaseStatement.StatemntType.dALV || st == DBs.KBaseStatement.StatemntType.dALV2 || st == DBs.KBaseStatement.StatemntType.dALV3)
 name = 1;
else name = 0;
return name == 0;
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean StatementUseADialog(DBs.KBaseStatement* a)
{
DBs.KBaseStatement.StatemntType st = ((DBs.KBaseStatement*)a)->b;
Int32 name;
// Unlike StatementMayBeAStm, this set leaves out dANPT, so a dANPT statement reports false here.
if (st == DBs.KBaseStatement.StatemntType.dNN || st == DBs.KBaseStatement.StatemntType.dLCC
 || st == DBs.KBaseStatement.StatemntType.dALV || st == DBs.KBaseStatement.StatemntType.dALV2 || st == DBs.KBaseStatement.StatemntType.dALV3)
 name = 1;
else name = 0;
return (name != 0);
}

internal static unsafe void atmf(DBs.KBaseStatement* a)
{
// Field c goes through atps, while d, e and f each go through atpp.
atps(&((*(DBs.KBaseStatement*)a).c));
atpp(&((*(DBs.KBaseStatement*)a).d));
atpp(&((*(DBs.KBaseStatement*)a).e));
atpp(&((*(DBs.KBaseStatement*)a).f));
}

internal static unsafe UInt32 atmh(DBs.KBaseStatement* a)
{
return (UInt32)((*(DBs.KBaseStatement*)a).c.b);
}

internal static unsafe void atmn(DBs.KBaseStatement* a)
{
atmp(a);
}

internal static unsafe void atmo(DBs.KBaseStatement* a)
{
(*(DBs.KBaseStatement*)a).b = DBs.KBaseStatement.StatemntType.dNONE;
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atmu(DBs.KDscStatement* a)
{
// Returns a fixed value and does not read a; atmv, atmw, atmz and the pointer getters below follow
// the same pattern.
return false;
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atmv(DBs.KDscStatement* a)
{
return false;
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atmw(DBs.KDscStatement* a)
{
return false;
}

internal static unsafe UInt32 atmx(DBs.KDscStatement* a)
{
return (UInt32)((*(DBs.KDscStatement*)a).m);
}

internal static unsafe UInt32 atmy(DBs.KDscStatement* a)
{
// Returns the StringFindFirstNot position in l for code 32; atnh and atni test that same result
// against 0.
return StringFindFirstNot(&((*(DBs.KDscStatement*)a).l), 32);
}

internal static unsafe Int32 atmz(DBs.KDscStatement* a)
{
return -1;
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atnc(DBs.KDscStatement* a, KString* s)
{
return StatementFieldText(a, 2, s);
}

internal static unsafe void atnd(DBs.KDscStatement* a, KString* s)
{
// Copies l into s; atne does exactly the same.
StringAssign(s, (KStr*)&(((DBs.KDscStatement*)a)->l));
}

internal static unsafe void atne(DBs.KDscStatement* a, KString* s)
{
StringAssign(s, (KStr*)&(((DBs.KDscStatement*)a)->l));
}

internal static unsafe void atnf(DBs.KDscStatement* a)
{
// Upper-cases all of l in place, whereas atng changes only the character at position n.
StringToUpper(&((*(DBs.KDscStatement*)a).l));
}

internal static unsafe void atng(DBs.KDscStatement* a, UInt32 n)
{
StringCharToUpper(&((*(DBs.KDscStatement*)a).l), n);
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atnh(DBs.KDscStatement* a)
{
return StringFindFirstNot(&((*(DBs.KDscStatement*)a).l), 32) == 0;
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atni(DBs.KDscStatement* a)
{
Int32 name;
if(StringFindFirstNot(&((*(DBs.KDscStatement*)a).l), 32) == 0) name = 0;
else name = 1;
return (name != 0);
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atnv(DBs.KDscStatement* a)
{
return false;
}

internal static unsafe Byte* atnw(DBs.KDscStatement* a)
{
return null;
}

internal static unsafe KUIVec* atnx(DBs.KDscStatement* a)
{
return null;
}

internal static unsafe KUIVec* atny(DBs.KDscStatement* a)
{
return null;
}

internal static unsafe Byte* atnz(DBs.KDscStatement* a)
{
return (*(DBs.KDscStatement*)a).w;
}

internal static unsafe KString* atoa(DBs.KDscStatement* a)
{
return &((*(DBs.KDscStatement*)a).l);
}

internal static unsafe KString* atob(DBs.KDscStatement* a)
{
return &((*(DBs.KDscStatement*)a).l);
}

internal static unsafe UInt32 atoc(DBs.KDscStatement* a, UInt32 dscpos)
{
return 0;
}

internal static unsafe UInt32 atod(DBs.KDscStatement* a, UInt32 dscpos)
{
return 0;
}

internal static unsafe UInt32 atoe(DBs.KDscStatement* a, UInt32 dscpos)
{
// Adds 1 to the field's begin offset but returns the end offset unchanged; a begin of 4 yields 5.
return (UInt32)(StatementFieldBegin(&(((DBs.KDscStatement*)a)->c), dscpos) + 1);
}

internal static unsafe UInt32 atof(DBs.KDscStatement* a, UInt32 dscpos)
{
return (UInt32)StatementFieldEnd(&(((DBs.KDscStatement*)a)->c), dscpos);
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atol(DBs.KDscStatement* a, Int32 dsc, KString* s)
{
// Only descriptor 21342 is answered: s receives a copy of l and true is returned, and for any
// other value s is left untouched.
Boolean b = dsc == 21342;
if (b)
 {
StringAssign(s, (KStr*)&(((DBs.KDscStatement*)a)->l));
}
return b;
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean aton(DBs.KDscStatement* a, Int32 dsc, Double* v)
{
return false;
}

internal static unsafe UInt32 atoo(DBs.KDscStatement* a)
{
return (UInt32)((*(DBs.KDscStatement*)a).m);
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atou(DBs.KQDscStatement* a)
{
// The kind is read from c, the base statement embedded in the KQDscStatement.
DBs.KBaseStatement.StatemntType st = ((DBs.KQDscStatement*)a)->c.b;
Boolean b = st == DBs.KBaseStatement.StatemntType.dNN || st == DBs.KBaseStatement.StatemntType.dANPT;
return b;
}

internal static unsafe void atox(DBs.KQDscStatement* a, KString* stm)
{
StringAssign(stm, (KStr*)&(a->m));
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atoy(DBs.KQDscStatement* a, KString* s)
{
// Reinterprets a itself as a KDscStatement and reads field 2, whereas atpe and atpg view the
// record at a 4-byte offset.
return StatementFieldText((DBs.KDscStatement*)a, 2, s);
}

internal static void atoz([MarshalAs(UnmanagedType.U1)] Boolean y)
{
	aqjs = y;
}

/// <summary>
/// StatementToggleKwds runs before p is read, so the returned value reflects any update it makes.
/// </summary>
internal static unsafe UInt32 atpb(DBs.KQDscStatement* a)
{
StatementToggleKwds(a);
return (UInt32)((*(DBs.KQDscStatement*)a).p);
}

/// <summary>
/// Only statements of kind dNN get StatementEnsureNoKwds applied, and the result reports whether it ran.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atpc(DBs.KQDscStatement* a)
{
Boolean b = (*(DBs.KQDscStatement*)a).c.b == DBs.KBaseStatement.StatemntType.dNN;
if (b)
 {
StatementEnsureNoKwds(a);
}
return b;
}

internal static unsafe Int32 atpd(DBs.KQDscStatement* a, UInt32 n)
{
return StatementGetNthSDsc(a, (Int32)n);
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atpe(DBs.KQDscStatement* a, Int32 d, KString* s)
{
Int32 n;
// The descriptor is first mapped to a field number; that number is then passed as unsigned to
// StatementFieldText.
n = StatementDscToField(a, d);
return StatementFieldText((DBs.KDscStatement*)((Byte*)a + 4), (UInt32)n, s);
}

internal static unsafe UInt32 atpf(DBs.KQDscStatement* a, Int32 d)
{
Int32 n;
n = StatementDscToField(a, d);
// The length is measured on the embedded statement c, using the field number mapped from d.
return (UInt32)StatementFieldLength(&((*(DBs.KQDscStatement*)a).c), (UInt32)n);
}

internal static unsafe UInt32 atpg(DBs.KQDscStatement* a, KString* sym)
{
// The symbol is inserted first and the statement reparsed afterwards, so p is read only once the
// parse has updated it.
StatementInsertSymbol((DBs.KDscStatement*)((Byte*)a + 4), sym);
StatementParse(a, 0);
return (UInt32)((*(DBs.KQDscStatement*)a).p);
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atph(DBs.KQDscStatement* a, Int32 b, Int32 e, KString* s)
{
KString* q;
q = &((*(DBs.KQDscStatement*)a).m);
// Deletes the b..e range of m, inserts s at b, then reparses; the parse result is returned.
StringDelete(q, (UInt32)b, (UInt32)e);
StringInsert(q, (UInt32)b, 0, s, 1, 0);
return StatementParse(a, 0);
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atpi(DBs.KQDscStatement* a, DBs.KQDBName* mna)
{
return false;
}

internal static unsafe Int32 atpk(DBs.KQDscStatement* a, Int32 dsc, Int32 fpos)
{
Int32 pid;
pid = StatementDscToField(a, dsc);
// Maps dsc to a field, then turns fpos within that field into a character position.
return StatementGetCharPosFromFld((DBs.KDscStatement*)((Byte*)a + 4), pid, fpos);
}

internal static unsafe void atpm(DBs.KQDscStatement* a)
{
atmp(&(((DBs.KQDscStatement*)a)->c));
}

internal static unsafe UInt32 atpt(lw* a)
{
return (UInt32)((*(lw*)a).b);
}

internal static unsafe bool* atpu(lw* a, UInt32 i)
{
// Indexing is 1-based: i=1 returns d itself and i=3 returns d+2. atpv and atqe compute the same
// address.
return (System.UInt32)(i) + (*(lw*)a).d - 1;
}

internal static unsafe bool* atpv(lw* a, UInt32 i)
{
return (System.UInt32)(i) + (*(lw*)a).d - 1;
}

internal static unsafe UInt32 atpz(bj* a)
{
(*(bj*)a).b = 0;
return (UInt32)((*(bj*)a).c);
}

internal static unsafe bool* atqe(lw* a, UInt32 i)
{
return (System.UInt32)(i) + (*(lw*)a).d - 1;
}

internal static unsafe UInt32 atqf(lw* a)
{
(*(lw*)a).b = 0;
return (UInt32)((*(lw*)a).c);
}

internal static unsafe bool* atqg(lw* a)
{
return (*(lw*)a).d;
}

internal static unsafe UInt32 atqh(lw* a, UInt32 len)
{
// Grows only when len exceeds capacity, then sets the used count to len. The returned capacity may
// exceed len because of step rounding.
if (len > (System.UInt32)(((*(lw*)a).c))) atqm(a, len);
(*(lw*)a).b = (System.Int32)(len);
return (UInt32)((*(lw*)a).c);
}

internal static unsafe UInt32 atqi(lw* a, UInt32 len)
{
// Like atqh, but the used count is left unchanged.
if (len > (System.UInt32)(((*(lw*)a).c))) atqm(a, len);
return (UInt32)((*(lw*)a).c);
}

internal static Int32 atqj(Int32 a, Int32 b)
{
Int32 name;
if (a < b) name = a;
else name = b;
return name;
}

internal static Int32 atqk(Int32 a, Int32 b)
{
Int32 name;
if (a > b) name = a;
else name = b;
return name;
}

internal static unsafe UInt32 atql(lw* a, lw* b, UInt32 len, 
UInt32 bfrom, UInt32 ato)
{
UInt32 name;
UInt32 i;
UInt32 size;
size = (System.UInt32)((*(lw*)b).b);
if (len == 0)
 {
// len 0 means copy through the end of b: with size 10 and bfrom 4, i = 10 - 4 + 1 = 7.
i = (System.UInt32)(size - bfrom) + 1;
}
else i = len;
// A source range running past b's used count is reported through LogFatalError.
if (bfrom + i - 1 > size) LogFatalError((DrareNoClassId)57483, 2, 0);
name = (System.UInt32)((*(lw*)a).b);
if (i > 0)
 {
// The new used count is the last target index, ato + i - 1. This can shrink a: ato=1, i=2 on a
// 5-element a leaves b at 2.
name = ato + i - 1;
// Grows a when needed, then re-checks capacity and reports a fatal error if growth fell short.
if (name > (System.UInt32)(((*(lw*)a).c))) atqm(a, name);
if (name > (System.UInt32)(((*(lw*)a).c))) LogFatalError((DrareNoClassId)57355, 2, 0);
(*(lw*)a).b = (System.Int32)(name);
memmove((System.UInt32)(ato) + (*(lw*)a).d - 1, (System.UInt32)(bfrom) + (*(lw*)b).d - 1, 
i);
}
// Returns the new used count, or a's existing count when i is 0.
return name;
}

internal static unsafe void atqm(lw* a, UInt32 len)
{
bool* oldData;
bool* newData;
UInt32 newSize = 0;
UInt32 count;
UInt32 step;

oldData = (*(lw*)a).d;
newData = null;
// len below capacity takes the shrink path; len equal to capacity takes the grow path and
// reallocates.
if (len < (System.UInt32)(((*(lw*)a).c)))
 {
// With len 0, newData stays null and newSize 0, so the old block is freed and the buffer is left
// empty.
if (len > 0)
 {
newSize = len;
count = (System.UInt32)(((*(lw*)a).b));
// Copies only as many bytes as the smaller of the used count and the new size.
if (len < count) count = len;
newData = (bool*)@new(len);
for (UInt32 k = 0; k < count; k++)
 {
((Byte*)newData)[k] = ((Byte*)oldData)[k];
}
}
delete(oldData);
}
else
 {
step = (System.UInt32)(((*(lw*)a).a));
// Rounds len up to a multiple of step a: with step 8, len 13 becomes 16 and len 16 stays 16.
if (len % step == 0)
 {
newSize = len;
}
else newSize = (len / step + 1) * step;
// Ensures at least one step is allocated, so len 0 on an empty buffer still reserves 8 bytes when
// the step is 8.
if (step > newSize) newSize = step;
newData = (bool*)@new(newSize);
count = (System.UInt32)(((*(lw*)a).b));
for (UInt32 k = 0; k < count; k++)
 {
((Byte*)newData)[k] = ((Byte*)oldData)[k];
}
delete(oldData);
}
(*(lw*)a).d = newData;
(*(lw*)a).c = (System.Int32)(newSize);
}

internal static unsafe void atqn(lu* a, lu* b)
{
UInt32 n;
bool* data1;
bool* data0;

n = (System.UInt32)((*(lu*)b).b);
// Calls atqa with b's used count before copying; the byte copy then runs only when that count is
// positive.
atqa(a, n);
if (n > 0)
 {
data0 = (*(lu*)a).d;
data1 = (*(lu*)b).d;
for (UInt32 k = 0; k < n; k++)
 {
((Byte*)data0)[k] = ((Byte*)data1)[k];
}
}
}

internal static void atqr()
{
	icr = (double)(Math.Sqrt(2.0));
}

internal static void atqs()
{
	ice = (double)(Math.Sqrt(3.0));
}

internal static void atqt()
{
	// Depends on atqr having set icr; atrh, atrt, atsd, atsl and atsy likewise read the square
	// root set by their preceding routine.
	icp = 1.0 / icr;
}

internal static void atqu()
{
	ick = (float)idn;
}

internal static void atqv()
{
	icg = (float)idk;
}

internal static void atqw()
{
	idp = (float)ibw;
}

internal static void atqx()
{
	ica = (float)icw;
}

internal static void atrb()
{
	ici = ich;
}

internal static void atrc()
{
	icb = idk * (1.0 / 60.0);
}

internal static void atrd()
{
	icm = idk * (1.0 / 60.0);
}

internal static void atrf()
{
	iet = (double)(Math.Sqrt(2.0));
}

internal static void atrg()
{
	ieg = (double)(Math.Sqrt(3.0));
}

internal static void atrh()
{
	ier = 1.0 / iet;
}

internal static void atri()
{
	iem = (float)ifp;
}

internal static void atrj()
{
	iei = (float)ifm;
}

internal static void atrk()
{
	ifr = (float)idy;
}

internal static void atrl()
{
	iec = (float)iey;
}

internal static unsafe UInt32 atrn(DBs.KQDBTxt* a, KString* s, [MarshalAs(UnmanagedType.U1)] Boolean keepcrlf)
{
(*(DBs.KQDBTxt*)a).g = -1;
return bgpx(a, s, keepcrlf, false);
}

internal static void atro()
{
	iek = iej;
}

internal static void atrp()
{
	ied = ifm * (1.0 / 60.0);
}

internal static void atrq()
{
	ieo = ifm * (1.0 / 60.0);
}

internal static void atrr()
{
	igt = (double)(Math.Sqrt(2.0));
}

internal static void atrs()
{
	igg = (double)(Math.Sqrt(3.0));
}

internal static void atrt()
{
	igr = 1.0 / igt;
}

internal static void atru()
{
	igm = (float)ihp;
}

internal static void atrv()
{
	igi = (float)ihm;
}

internal static void atrw()
{
	ihr = (float)ify;
}

internal static void atrx()
{
	igc = (float)igy;
}

internal static void atry()
{
	igk = igj;
}

internal static void atrz()
{
	igd = ihm * (1.0 / 60.0);
}

internal static void atsa()
{
	igo = ihm * (1.0 / 60.0);
}

internal static void atsb()
{
	iio = (double)(Math.Sqrt(2.0));
}

internal static void atsc()
{
	iig = (double)(Math.Sqrt(3.0));
}

internal static void atsd()
{
	iim = 1.0 / iio;
}

internal static void atse()
{
	iij = (float)ijg;
}

internal static void atsf()
{
	iii = (float)ije;
}

internal static void atsg()
{
	iji = (float)ihz;
}

internal static void atsh()
{
	iid = (float)iit;
}

internal static void atsj()
{
	ikm = (double)(Math.Sqrt(2.0));
}

internal static void atsk()
{
	ijz = (double)(Math.Sqrt(3.0));
}

internal static void atsl()
{
	ikk = 1.0 / ikm;
}

internal static void atsm()
{
	ikf = (float)ili;
}

internal static void atsn()
{
	ikb = (float)ilf;
}

internal static void atso()
{
	ilk = (float)ijr;
}

internal static void atsp()
{
	ijv = (float)ikr;
}

internal static void atsq()
{
	ikd = ikc;
}

internal static void atsr()
{
	ijw = ilf * (1.0 / 60.0);
}

internal static void atss()
{
	ikh = ilf * (1.0 / 60.0);
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean atst(aw* a)
{
return (*(aw*)a).m == 0;
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static Boolean atsu(Int32 bits, UInt32 at)
{
Int32 name;
// Tests a single bit; with at=3 and bits=8 the result is true. C# masks an Int32 shift count to
// its low five bits, so at=33 tests bit 1.
if ((0x1<<(System.Int32)(at) & bits) == 0) name = 0;
else name = 1;
return (name != 0);
}

internal static unsafe void atsv(UInt32* bits, UInt32 at)
{
*(Int32*)(bits) = *(Int32*)(bits) & ~(0x1<<(System.Int32)(at));
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static Boolean StringNotEmpty(String s)
{
Int32 name;
// Both null and zero-length strings report false.
if ((s != null && (System.Int32)(s.Length) > 0)) name = 1;
else name = 0;
return (name != 0);
}

internal static void atsw()
{
	iny = (double)(Math.Sqrt(2.0));
}

internal static void atsx()
{
	ing = (double)(Math.Sqrt(3.0));
}

internal static void atsy()
{
	ins = 1.0 / iny;
}

internal static void atsz()
{
	ino = (float)ipq;
}

internal static void atta()
{
	ink = (float)ipk;
}

internal static void attb()
{
	ipt = (float)imv;
}

internal static void attc()
{
	inc = (float)ioi;
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean attg(KIdxString* a, Int32 at, 
KString* s)
{
Int32 name;
// Short-circuit evaluation means asfb is called only when at is positive; otherwise the result is
// false.
if (at > 0 && asfb(a, at, s)) name = 1;
else name = 0;
return (name != 0);
}

internal static unsafe KV3* atth(KV3* a, Double x, Double y, 
Double z)
{
((KV3*)a)->a = x;
((KV3*)a)->b = y;
((KV3*)a)->c = z;
// Returning the same pointer lets callers chain the set with further use.
return a;
}

/// <summary>
/// Sets the components and then calls NormalizeD3 on the result, so the stored values may differ from x, y
/// and z.
/// </summary>
internal static unsafe KD3* atti(KD3* a, Double x, Double y, 
Double z)
{
((KD3*)a)->a = x;
((KD3*)a)->b = y;
((KD3*)a)->c = z;
NormalizeD3(a);
return a;
}

internal static unsafe KP3D3* attk(KP3D3* a, KP3D3* b)
{
((KP3D3*)a)->a = ((KP3D3*)b)->a;
((KP3D3*)a)->b = ((KP3D3*)b)->b;
((KP3D3*)a)->c = ((KP3D3*)b)->c;
// The a, b and c values are assigned directly, while g is copied through aqvd.
aqvd(&((*(KP3D3*)a).g), &((*(KP3D3*)b).g));
return a;
}

internal static unsafe void ANPtReverseDir(DBs.KQBaseANPt* a)
{
// Uses the record's own g field as the CsyTyp for the two-argument overload.
ANPtReverseDir(a, (CsyTyp)((*(DBs.KQBaseANPt*)a).g));
}

internal static unsafe DBs.KQCsyName* attu(DBs.KQDBEle* a)
{
return &((*(DBs.KQDBEle*)a).z);
}

[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean attv(DBs.KQDBEle* a)
{
return (*(DBs.KQDBEle*)a).A != 0;
}

internal static unsafe Double atty(DBs.KV7NPt* a)
{
return (*(DBs.KV7NPt*)a).J;
}

internal static unsafe DBs.NPtType attz(DBs.KV7NPt* a)
{
return (DBs.NPtType)((*(DBs.KV7NPt*)a).N);
}

internal static unsafe Double atua(DBs.KV7NPt* a)
{
return (*(DBs.KV7NPt*)a).K;
}

internal static unsafe Double atub(DBs.KV7NPt* a)
{
return (*(DBs.KV7NPt*)a).L.Len;
}

internal static unsafe Double atuc(DBs.KV7NPt* a)
{
return (*(DBs.KV7NPt*)a).M;
}

internal static unsafe Double atud(DBs.KV7NPt* a)
{
return (*(DBs.KV7NPt*)a).O;
}

internal static unsafe DBs.KV7NPt.ScaIntTypes atue(DBs.KV7NPt* a)
{
return (DBs.KV7NPt.ScaIntTypes)((*(DBs.KV7NPt*)a).Pbimd);
}

internal static unsafe void atuf(DBs.KV7NPt* a, DBs.KV7NPt* b)
{
((DBs.KV7NPt*)a)->a = ((DBs.KV7NPt*)b)->a;
((DBs.KV7NPt*)a)->b = ((DBs.KV7NPt*)b)->b;
((DBs.KV7NPt*)a)->c = ((DBs.KV7NPt*)b)->c;
// Field d is copied through aqvd; the remaining fields, including L, are copied by plain
// assignment.
aqvd(&((*(DBs.KV7NPt*)a).d), &((*(DBs.KV7NPt*)b).d));
((DBs.KV7NPt*)a)->J = ((DBs.KV7NPt*)b)->J;
((DBs.KV7NPt*)a)->N = ((DBs.KV7NPt*)b)->N;
((DBs.KV7NPt*)a)->K = ((DBs.KV7NPt*)b)->K;
((DBs.KV7NPt*)a)->L = ((DBs.KV7NPt*)b)->L;
((DBs.KV7NPt*)a)->M = ((DBs.KV7NPt*)b)->M;
((DBs.KV7NPt*)a)->O = ((DBs.KV7NPt*)b)->O;
((DBs.KV7NPt*)a)->P = ((DBs.KV7NPt*)b)->P;
}

internal static unsafe void atuj(DBs.KV7NPt* a)
{
// Reinterprets the KV7NPt pointer as a KP3D3 so that P3D3Destroy can be applied to it.
P3D3Destroy((KP3D3*)(&*a));
}
}
