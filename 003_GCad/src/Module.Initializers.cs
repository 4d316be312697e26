/*
 * Computes derived static values and works directly on native memory for geometry objects. Most
 * methods take no arguments and set one static field from others: square roots of 2 and 3, a
 * reciprocal, 24× and 32768× multiples, 1 − x complements, sums, doublings, halves, a pair of
 * mutually inverse ratios, and float copies of double results. The same pattern repeats for many
 * independent groups of fields. A method that reads a field computed by another must run after it.
 * The unsafe methods read and write structures at fixed byte offsets: they compare doubles, snap a
 * near-identity 2×2 matrix to the identity, move a point along a direction, hand coordinates to
 * jfv, and copy builder structures member by member through gos, jhb, hig, jcy and jhd.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module
{
	public static void hft()
	{
		// bmf takes the ratio of bmg to bnd. hfz narrows bmf to float, so hft has to run before
		// hfz, or bnr gets whatever bmf held earlier.
		bmf = bmg / bnd;
	}

	public static void hfu()
	{
		// With bne = 0.25, bna becomes 1 and hfv makes bnp 0.75. Both read bne, so bne must be set
		// before either call.
		bna = 4f * bne;
	}

	public static void hfv()
	{
		bnp = 1f - bne;
	}

	public static void hfw()
	{
		// Each float copy in hfw–hgb captures the value at call time. A later change to bmn does
		// not reach bnl until hfw runs again.
		bnl = (float)bmn;
	}

	public static void hfx()
	{
		bni = (float)bme;
	}

	public static void hfy()
	{
		bmm = (float)bmr;
	}

	public static void hfz()
	{
		bnr = (float)bmf;
	}

	public static void hga()
	{
		bml = (float)bnd;
	}

	public static void hgb()
	{
		bmi = (float)boa;
	}

	public static void hgc()
	{
		// bqa holds sqrt(2d), and hge divides 1 by it, so hgc must run before hge. The run hgc–hgu
		// is the template that each later group of initializers repeats under its own field names.
		bqa = sqrt(2d);
	}

	public static void hgd()
	{
		bqd = sqrt(3d);
	}

	public static void hge()
	{
		// bpr is the reciprocal of whatever bqa holds at the moment hge runs.
		bpr = 1d / bqa;
	}

	public static void hgf()
	{
		// bos sets the margin hhd uses: a 2×2 matrix counts as near identity when its diagonal sum
		// exceeds 2 − bos. With bpb = 0.001, bos = 0.024 and the threshold is 1.976, so hgf must
		// run before hhd relies on bos.
		bos = 24d * bpb;
	}

	public static void hgg()
	{
		// boj scales the same base bpb by 32768; with bpb = 0.001 it is 32.768.
		boj = 32768d * bpb;
	}

	public static void hgh()
	{
		// bpd is the complement of bpb, so with bpb = 0.001 it is 0.999.
		bpd = 1d - bpb;
	}

	public static void hgi()
	{
		// boe sums bpm and bor. hgq narrows boe and hgp narrows bor, so hgi must run before hgq.
		boe = bpm + bor;
	}

	public static void hgj()
	{
		// brk doubles bpw and hgu later narrows it. hgk halves the same bpw into brf, so brk is
		// four times brf.
		brk = bpw + bpw;
	}

	public static void hgk()
	{
		brf = 0.5 * bpw;
	}

	public static void hgl()
	{
		// bow and bog are inverse ratios of bpw and boh. With bpw = 2 and boh = 8, bow = 0.25 and
		// bog = 4, and their product is 1 up to rounding whenever both are nonzero and finite.
		bow = bpw / boh;
	}

	public static void hgm()
	{
		bog = boh / bpw;
	}

	public static void hgn()
	{
		// bpn and bqt mirror hfu and hfv for bpx: with bpx = 0.25 they give 1 and 0.75.
		bpn = 4f * bpx;
	}

	public static void hgo()
	{
		bqt = 1f - bpx;
	}

	public static void hgp()
	{
		bqj = (float)bor;
	}

	public static void hgq()
	{
		bqg = (float)boe;
	}

	public static void hgr()
	{
		// boo and bqx narrow the ratios from hgl and hgm, and they hold stale values if those
		// methods have not run.
		boo = (float)bow;
	}

	public static void hgs()
	{
		bqx = (float)bog;
	}

	public static void hgt()
	{
		bon = (float)bpw;
	}

	public static void hgu()
	{
		bok = (float)brk;
	}

	/// <summary>
	/// The comparisons hgv–hha read only the double stored 4 bytes into each KV2, and the result is
	/// marshalled as a single byte. Any comparison involving NaN yields false, except hgw, which
	/// yields true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool hgv(KV2* left, KV2* right)
	{
		return *(double*)((nint)left + 4) == *(double*)((nint)right + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool hgw(KV2* left, KV2* right)
	{
		return *(double*)((nint)left + 4) != *(double*)((nint)right + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool hgx(KV2* left, KV2* right)
	{
		return *(double*)((nint)left + 4) < *(double*)((nint)right + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool hgy(KV2* left, KV2* right)
	{
		return *(double*)((nint)left + 4) <= *(double*)((nint)right + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool hgz(KV2* left, KV2* right)
	{
		// hgz uses >=, so equal values pass: with both at 1.5, hgz and hgy return true while hgx
		// and hha return false.
		return *(double*)((nint)left + 4) >= *(double*)((nint)right + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool hha(KV2* left, KV2* right)
	{
		return *(double*)((nint)left + 4) > *(double*)((nint)right + 4);
	}

	public static unsafe void hhc(KD2* value)
	{
		// hhc forwards the address 24 bytes into the KD2, reinterpreted as a KState, to gjl.
		// Nothing before that offset is touched.
		gjl((KState*)((nint)value + 24));
	}

	public static unsafe void hhd(KR22* rotation)
	{
		int nearIdentity;
		// The doubles at offsets 0, 8, 16 and 24 are treated as the four entries of a 2×2 matrix,
		// with 0 and 24 on its diagonal (the identity written below puts 1 there). For a rotation
		// by angle θ the diagonal sum is 2·cos θ, so a sum close to 2 means an angle close to
		// zero.
		double trace = *(double*)rotation + *(double*)((nint)rotation + 24);
		// With bos = 0.024 from hgf the cut-off is 1.976: a diagonal sum of 1.98 sets the flag,
		// while 1.97 clears it. If hgf has not run, the cut-off is 2 minus whatever bos holds.
		if (trace > 2d - bos)
		{
			nearIdentity = 1;
		}
		else
		{
			nearIdentity = 0;
		}
		*(sbyte*)((nint)rotation + 36) = (sbyte)nearIdentity;
		// Only when the flag is set are the four entries overwritten with 1, 0, 0, 1, which
		// discards small off-diagonal values. Otherwise the matrix is left unchanged.
		if (*(byte*)((nint)rotation + 36) != 0)
		{
			*(double*)rotation = 1d;
			*(double*)((nint)rotation + 8) = 0d;
			*(double*)((nint)rotation + 16) = 0d;
			*(double*)((nint)rotation + 24) = 1d;
		}
	}

	public static unsafe void hhf(KR22* rotation)
	{
		// This follows the same pattern as hhc, but here the KState starts 40 bytes into the KR22,
		// after the flag byte at 36.
		gjl((KState*)((nint)rotation + 40));
	}

	public static unsafe K3DP* hhg(K3DP* point, KD3* direction, double* distance)
	{
		// Adds distance × direction to the point in place. Both structures keep three doubles
		// starting at byte 4, and index 1 to 3 maps to byte offsets 4, 12 and 20. Example: point
		// (1, 2, 3), direction (0, 0, 1) and distance 5 give (1, 2, 8).
		for (uint index = 1u; index <= 3u; index++)
		{
			int offset = (int)((index - 1u) * 8u);
			double component = *(double*)((nint)direction + 4 + offset);
			*(double*)((nint)point + 4 + offset) = *(double*)((nint)point + 4 + offset) + *distance * component;
		}
		// Returns the pointer it was given, so a caller can chain further work on the moved point.
		return point;
	}

	public static unsafe void hhh(OCAS.KOCView* view, int* x, int* y, K3DP* point)
	{
		// When the int at offset 4 of the view equals -16973824, the call does nothing and the
		// point keeps its coordinates. Otherwise that int goes to jfv along with x and y.
		if (*(int*)((nint)view + 4) != -16973824)
		{
			int xIndex, yIndex;
			int zIndex = 3;
			yIndex = 2;
			xIndex = 1;
			// The point's coordinates are passed by address (bytes 4, 12 and 20), so jfv receives
			// writable locations, not copies. xIndex, yIndex and zIndex only select those offsets.
			jfv(*(int*)((nint)view + 4), *x, *y, (double*)((nint)point + 4 + (xIndex - 1) * 8), (double*)((nint)point + 4 + (yIndex - 1) * 8), (double*)((nint)point + 4 + (zIndex - 1) * 8));
		}
	}

	/// <summary>
	/// This overload works in the opposite direction to the one above: the point's coordinates go
	/// in by value, and x and y go in by address. Putting point before x and y in the parameter
	/// list is what selects this overload.
	/// </summary>
	public static unsafe void hhh(OCAS.KOCView* view, K3DP* point, int* x, int* y)
	{
		if (*(int*)((nint)view + 4) != -16973824)
		{
			double pointX;
			int xIndex;
			double pointY;
			int yIndex;
			double pointZ;
			int zIndex = 3;
			// The coordinates are read in z, y, x order. The reads are independent, so the order
			// does not change the values passed to jfv.
			pointZ = *(double*)((nint)point + 4 + (zIndex - 1) * 8);
			yIndex = 2;
			pointY = *(double*)((nint)point + 4 + (yIndex - 1) * 8);
			xIndex = 1;
			pointX = *(double*)((nint)point + 4 + (xIndex - 1) * 8);
			jfv(*(int*)((nint)view + 4), pointX, pointY, pointZ, x, y);
		}
	}

	public static unsafe void hhi(KP3* value)
	{
	}

	public static unsafe void hhl(KP3D3* value)
	{
		// hhm runs on the sub-object 96 bytes in before gjl receives the same address as a KState;
		// keep that order when changing either call.
		hhm((KP3D3*)((nint)value + 96));
		gjl((KState*)((nint)value + 96));
	}

	public static void hhn()
	{
		// Next group with the same pattern: hhp needs bsw from here, hhq–hhs derive from bsj, hht
		// must run before hib, and hhu must run before hif.
		bsw = sqrt(2d);
	}

	public static void hho()
	{
		bsx = sqrt(3d);
	}

	public static void hhp()
	{
		bsr = 1d / bsw;
	}

	public static void hhq()
	{
		// bsf and bry (in hhr) scale bsj by 24 and 32768; with bsj = 0.001 they are 0.024 and
		// 32.768.
		bsf = 24d * bsj;
	}

	public static void hhr()
	{
		bry = 32768d * bsj;
	}

	public static void hhs()
	{
		bsk = 1d - bsj;
	}

	public static void hht()
	{
		brv = bsp + bse;
	}

	public static void hhu()
	{
		btq = bst + bst;
	}

	public static void hhv()
	{
		btn = 0.5 * bst;
	}

	public static void hhw()
	{
		// bsh and brw (in hhx) are inverse ratios of bst and brx, just like bow and bog.
		bsh = bst / brx;
	}

	public static void hhx()
	{
		brw = brx / bst;
	}

	public static void hhy()
	{
		bsq = 4f * bsu;
	}

	public static void hhz()
	{
		btf = 1f - bsu;
	}

	public static void hia()
	{
		btb = (float)bse;
	}

	public static void hib()
	{
		bsy = (float)brv;
	}

	public static void hic()
	{
		bsd = (float)bsh;
	}

	public static void hid()
	{
		bth = (float)brw;
	}

	public static void hie()
	{
		bsc = (float)bst;
	}

	public static void hif()
	{
		brz = (float)btq;
	}

	/// <summary>
	/// hih, hin, hio, hiq, hir and hit pass the collection pointer unchanged to their callee. hio,
	/// hir and hit also pass the constant argument 1.
	/// </summary>
	public static unsafe void hih(TopTools_SequenceOfShape* sequence)
	{
		jgi(sequence);
	}

	public static unsafe void hin(TopTools_DataMapOfShapeShape* map)
	{
		jgj(map);
	}

	public static unsafe void hio(TopTools_DataMapOfShapeShape* map)
	{
		jfx(map, 1);
	}

	public static unsafe void hip(BRepOffsetAPI_ThruSections* sections)
	{
		// Every call passes the same fixed arguments 0u, 0u and 1e-06 with the sections pointer,
		// so no caller can choose them here.
		jfy(sections, 0u, 0u, 1e-06);
	}

	public static unsafe void hiq(TopTools_MapOfShape* map)
	{
		jhc(map);
	}

	public static unsafe void hir(TopTools_MapOfShape* map)
	{
		jfz(map, 1);
	}

	public static unsafe void hit(TopTools_DataMapOfShapeListOfShape* map)
	{
		jga(map, 1);
	}

	public static unsafe TopoDS_Vertex* hiz(TopoDS_Vertex* target, TopoDS_Vertex* source)
	{
		// Assigns source into target by treating both vertices as a TopoDS_Shape at the same
		// address, then returns target for chaining.
		gos((TopoDS_Shape*)target, (TopoDS_Shape*)source);
		return target;
	}

	/// <summary>
	/// Copies the builder member by member: the int at 4, the shape at 8 (via gos), the list at 20
	/// (via jhb) and the nested BRepLib_MakeEdge at 28 (via hjf). Bytes 0–3 of target keep their
	/// existing value.
	/// </summary>
	public static unsafe BRepBuilderAPI_MakeEdge* hjb(BRepBuilderAPI_MakeEdge* target, BRepBuilderAPI_MakeEdge* source)
	{
		*(int*)((nint)target + 4) = *(int*)((nint)source + 4);
		gos((TopoDS_Shape*)((nint)target + 8), (TopoDS_Shape*)((nint)source + 8));
		jhb((TopTools_ListOfShape*)((nint)target + 20), (TopTools_ListOfShape*)((nint)source + 20));
		hjf((BRepLib_MakeEdge*)((nint)target + 28), (BRepLib_MakeEdge*)((nint)source + 28));
		return target;
	}

	/// <summary>
	/// Uses the same layout as hjb, except that the nested part at 28 is a BRepLib_MakeWire copied
	/// through hjh.
	/// </summary>
	public static unsafe BRepBuilderAPI_MakeWire* hjd(BRepBuilderAPI_MakeWire* target, BRepBuilderAPI_MakeWire* source)
	{
		*(int*)((nint)target + 4) = *(int*)((nint)source + 4);
		gos((TopoDS_Shape*)((nint)target + 8), (TopoDS_Shape*)((nint)source + 8));
		jhb((TopTools_ListOfShape*)((nint)target + 20), (TopTools_ListOfShape*)((nint)source + 20));
		hjh((BRepLib_MakeWire*)((nint)target + 28), (BRepLib_MakeWire*)((nint)source + 28));
		return target;
	}

	public static unsafe BRepLib_MakeEdge* hjf(BRepLib_MakeEdge* target, BRepLib_MakeEdge* source)
	{
		// hjj copies the shared base part at offsets 4 through 43, so this method continues from
		// offset 44. It copies the int there, then the shapes at 48 and 60, which sit 12 bytes
		// apart like the shape slot in hjj.
		hjj((BRepLib_MakeShape*)target, (BRepLib_MakeShape*)source);
		*(int*)((nint)target + 44) = *(int*)((nint)source + 44);
		gos((TopoDS_Shape*)((nint)target + 48), (TopoDS_Shape*)((nint)source + 48));
		gos((TopoDS_Shape*)((nint)target + 60), (TopoDS_Shape*)((nint)source + 60));
		return target;
	}

	public static unsafe BRepLib_MakeWire* hjh(BRepLib_MakeWire* target, BRepLib_MakeWire* source)
	{
		hjj((BRepLib_MakeShape*)target, (BRepLib_MakeShape*)source);
		*(int*)((nint)target + 44) = *(int*)((nint)source + 44);
		// The 12 bytes at 48 are copied piece by piece instead of with gos. hig gets the target
		// slot and the source's first int by value, jcy copies the location list at 52, and the
		// int at 56 is copied directly. ptr and ptr2 only hold these addresses.
		BRepLib_MakeWire* ptr;
		BRepLib_MakeWire* ptr2 = (BRepLib_MakeWire*)((nint)source + 48);
		ptr = (BRepLib_MakeWire*)((nint)target + 48);
		int num = *(int*)ptr2;
		hig((Handle_Standard_Transient*)ptr, num);
		jcy((TopLoc_SListOfItemLocation*)((nint)ptr + 4), (TopLoc_SListOfItemLocation*)((nint)ptr2 + 4));
		*(int*)((nint)ptr + 8) = *(int*)((nint)ptr2 + 8);
		// The rest follows at fixed offsets: a shape at 60, a TopTools_MapOfShape at 72 copied by
		// jhd (occupying 72–95), then shapes at 96, 108 and 120.
		gos((TopoDS_Shape*)((nint)target + 60), (TopoDS_Shape*)((nint)source + 60));
		jhd((TopTools_MapOfShape*)((nint)target + 72), (TopTools_MapOfShape*)((nint)source + 72));
		gos((TopoDS_Shape*)((nint)target + 96), (TopoDS_Shape*)((nint)source + 96));
		gos((TopoDS_Shape*)((nint)target + 108), (TopoDS_Shape*)((nint)source + 108));
		gos((TopoDS_Shape*)((nint)target + 120), (TopoDS_Shape*)((nint)source + 120));
		return target;
	}

	/// <summary>
	/// This is the shared base copy used by hjf and hjh. It copies the int at 4, a shape at 8, and
	/// three 8-byte lists at 20, 28 and 36, ending at offset 44, where the callers take over. Bytes
	/// 0–3 are not copied.
	/// </summary>
	public static unsafe BRepLib_MakeShape* hjj(BRepLib_MakeShape* target, BRepLib_MakeShape* source)
	{
		*(int*)((nint)target + 4) = *(int*)((nint)source + 4);
		gos((TopoDS_Shape*)((nint)target + 8), (TopoDS_Shape*)((nint)source + 8));
		jhb((TopTools_ListOfShape*)((nint)target + 20), (TopTools_ListOfShape*)((nint)source + 20));
		jhb((TopTools_ListOfShape*)((nint)target + 28), (TopTools_ListOfShape*)((nint)source + 28));
		jhb((TopTools_ListOfShape*)((nint)target + 36), (TopTools_ListOfShape*)((nint)source + 36));
		return target;
	}

	public static void hjk()
	{
		// Next group: hjm needs bwb from here, hjn–hjp use bvp, hjq must run before hjy, and hjr
		// must run before hkc.
		bwb = sqrt(2d);
	}

	public static void hjl()
	{
		bwc = sqrt(3d);
	}

	public static void hjm()
	{
		bvx = 1d / bwb;
	}

	public static void hjn()
	{
		bvl = 24d * bvp;
	}

	public static void hjo()
	{
		bvf = 32768d * bvp;
	}

	public static void hjp()
	{
		bvq = 1d - bvp;
	}

	public static void hjq()
	{
		bvc = bvv + bvk;
	}

	public static void hjr()
	{
		bwv = bvy + bvy;
	}

	public static void hjs()
	{
		bws = 0.5 * bvy;
	}

	public static void hjt()
	{
		bvn = bvy / bve;
	}

	public static void hju()
	{
		bvd = bve / bvy;
	}

	public static void hjv()
	{
		bvw = 4f * bvz;
	}

	public static void hjw()
	{
		bwk = 1f - bvz;
	}

	public static void hjx()
	{
		bwg = (float)bvk;
	}

	public static void hjy()
	{
		bwd = (float)bvc;
	}

	public static void hjz()
	{
		bvj = (float)bvn;
	}

	public static void hka()
	{
		bwm = (float)bvd;
	}

	public static void hkb()
	{
		bvi = (float)bvy;
	}

	public static void hkc()
	{
		bvg = (float)bwv;
	}

	public static void hke()
	{
		// Next group: hkg needs byw from here, hkh–hkj use byk, hkk must run before hks, and hkl
		// must run before hkw.
		byw = sqrt(2d);
	}

	public static void hkf()
	{
		byx = sqrt(3d);
	}

	public static void hkg()
	{
		bys = 1d / byw;
	}

	public static void hkh()
	{
		byg = 24d * byk;
	}

	public static void hki()
	{
		bya = 32768d * byk;
	}

	public static void hkj()
	{
		byl = 1d - byk;
	}

	public static void hkk()
	{
		bxx = byq + byf;
	}

	public static void hkl()
	{
		bzq = byt + byt;
	}

	public static void hkm()
	{
		bzn = 0.5 * byt;
	}

	public static void hkn()
	{
		byi = byt / bxz;
	}

	public static void hko()
	{
		bxy = bxz / byt;
	}

	public static void hkp()
	{
		byr = 4f * byu;
	}

	public static void hkq()
	{
		bzf = 1f - byu;
	}

	public static void hkr()
	{
		bzb = (float)byf;
	}

	public static void hks()
	{
		byy = (float)bxx;
	}

	public static void hkt()
	{
		bye = (float)byi;
	}

	public static void hku()
	{
		bzh = (float)bxy;
	}

	public static void hkv()
	{
		byd = (float)byt;
	}

	public static void hkw()
	{
		byb = (float)bzq;
	}

	public static void hkx()
	{
		// Next group: hkz needs cas from here, hla–hlc use cag, hld must run before hll, and hle
		// must run before hlp.
		cas = sqrt(2d);
	}

	public static void hky()
	{
		cat = sqrt(3d);
	}

	public static void hkz()
	{
		cao = 1d / cas;
	}

	public static void hla()
	{
		cac = 24d * cag;
	}

	public static void hlb()
	{
		bzw = 32768d * cag;
	}

	public static void hlc()
	{
		cah = 1d - cag;
	}

	public static void hld()
	{
		bzt = cam + cab;
	}

	public static void hle()
	{
		cbm = cap + cap;
	}

	public static void hlf()
	{
		cbj = 0.5 * cap;
	}

	public static void hlg()
	{
		cae = cap / bzv;
	}

	public static void hlh()
	{
		bzu = bzv / cap;
	}

	public static void hli()
	{
		can = 4f * caq;
	}

	public static void hlj()
	{
		cbb = 1f - caq;
	}

	public static void hlk()
	{
		cax = (float)cab;
	}

	public static void hll()
	{
		cau = (float)bzt;
	}

	public static void hlm()
	{
		caa = (float)cae;
	}

	public static void hln()
	{
		cbd = (float)bzu;
	}

	public static void hlo()
	{
		bzz = (float)cap;
	}

	public static void hlp()
	{
		bzx = (float)cbm;
	}

	public static void hlq()
	{
		// Next group: hls needs ccq from here, hlt–hlv use ccd, hlw must run before hme, and hlx
		// must run before hmi.
		ccq = sqrt(2d);
	}

	public static void hlr()
	{
		ccr = sqrt(3d);
	}

	public static void hls()
	{
		ccl = 1d / ccq;
	}

	public static void hlt()
	{
		cbz = 24d * ccd;
	}

	public static void hlu()
	{
		cbs = 32768d * ccd;
	}

	public static void hlv()
	{
		cce = 1d - ccd;
	}

	public static void hlw()
	{
		cbp = ccj + cby;
	}

	public static void hlx()
	{
		cdk = ccn + ccn;
	}

	public static void hly()
	{
		cdh = 0.5 * ccn;
	}

	public static void hlz()
	{
		ccb = ccn / cbr;
	}

	public static void hma()
	{
		cbq = cbr / ccn;
	}

	public static void hmb()
	{
		cck = 4f * cco;
	}

	public static void hmc()
	{
		ccz = 1f - cco;
	}

	public static void hmd()
	{
		ccv = (float)cby;
	}

	public static void hme()
	{
		ccs = (float)cbp;
	}

	public static void hmf()
	{
		cbx = (float)ccb;
	}

	public static void hmg()
	{
		cdb = (float)cbq;
	}

	public static void hmh()
	{
		cbw = (float)ccn;
	}

	public static void hmi()
	{
		cbt = (float)cdk;
	}

	public static void hmk()
	{
		// Next group: hmm needs ceo from here, hmn–hmp use cec, hmq must run before hmy, and hmr
		// must run before hnc.
		ceo = sqrt(2d);
	}

	public static void hml()
	{
		cep = sqrt(3d);
	}

	public static void hmm()
	{
		cek = 1d / ceo;
	}

	public static void hmn()
	{
		cdy = 24d * cec;
	}

	public static void hmo()
	{
		cds = 32768d * cec;
	}

	public static void hmp()
	{
		ced = 1d - cec;
	}

	public static void hmq()
	{
		cdp = cei + cdx;
	}

	public static void hmr()
	{
		cfi = cel + cel;
	}

	public static void hms()
	{
		cff = 0.5 * cel;
	}

	public static void hmt()
	{
		cea = cel / cdr;
	}

	public static void hmu()
	{
		cdq = cdr / cel;
	}

	public static void hmv()
	{
		cej = 4f * cem;
	}

	public static void hmw()
	{
		cex = 1f - cem;
	}

	public static void hmx()
	{
		cet = (float)cdx;
	}

	public static void hmy()
	{
		ceq = (float)cdp;
	}

	public static void hmz()
	{
		cdw = (float)cea;
	}

	public static void hna()
	{
		cez = (float)cdq;
	}

	public static void hnb()
	{
		cdv = (float)cel;
	}

	public static void hnc()
	{
		cdt = (float)cfi;
	}

	public static void hnd()
	{
		// Next group: hnf needs cgo from here, hng–hni use cga, hnj must run before hnr, and hnk
		// must run before hnv.
		cgo = sqrt(2d);
	}

	public static void hne()
	{
		cgp = sqrt(3d);
	}

	public static void hnf()
	{
		cgj = 1d / cgo;
	}

	public static void hng()
	{
		cfv = 24d * cga;
	}

	public static void hnh()
	{
		cfo = 32768d * cga;
	}

	public static void hni()
	{
		cgb = 1d - cga;
	}

	public static void hnj()
	{
		cfl = cgg + cfu;
	}

	public static void hnk()
	{
		chj = cgl + cgl;
	}

	public static void hnl()
	{
		chg = 0.5 * cgl;
	}

	public static void hnm()
	{
		cfx = cgl / cfn;
	}

	public static void hnn()
	{
		cfm = cfn / cgl;
	}

	public static void hno()
	{
		cgh = 4f * cgm;
	}

	public static void hnp()
	{
		cgy = 1f - cgm;
	}

	public static void hnq()
	{
		cgt = (float)cfu;
	}

	public static void hnr()
	{
		cgq = (float)cfl;
	}

	public static void hns()
	{
		cft = (float)cfx;
	}

	public static void hnt()
	{
		cha = (float)cfm;
	}

	public static void hnu()
	{
		cfs = (float)cgl;
	}

	public static void hnv()
	{
		cfp = (float)chj;
	}

	public static void hnz()
	{
		// Next group: hob needs cir from here, hoc–hoe use cif, hof must run before hon, and hog
		// must run before hor.
		cir = sqrt(2d);
	}

	public static void hoa()
	{
		cis = sqrt(3d);
	}

	public static void hob()
	{
		cin = 1d / cir;
	}

	public static void hoc()
	{
		cia = 24d * cif;
	}

	public static void hod()
	{
		chu = 32768d * cif;
	}

	public static void hoe()
	{
		cig = 1d - cif;
	}

	public static void hof()
	{
		chq = cil + chz;
	}

	public static void hog()
	{
		cjl = cio + cio;
	}

	public static void hoh()
	{
		cji = 0.5 * cio;
	}

	public static void hoi()
	{
		cic = cio / cht;
	}

	public static void hoj()
	{
		chs = cht / cio;
	}

	public static void hok()
	{
		cim = 4f * cip;
	}

	public static void hol()
	{
		cja = 1f - cip;
	}

	public static void hom()
	{
		ciw = (float)chz;
	}

	public static void hon()
	{
		cit = (float)chq;
	}

	public static void hoo()
	{
		chy = (float)cic;
	}

	public static void hop()
	{
		cjc = (float)chs;
	}

	public static void hoq()
	{
		chx = (float)cio;
	}

	public static void hor()
	{
		chv = (float)cjl;
	}

	public static void hos()
	{
		// Next group: hou needs ckp from here, hov–hox use ckc, hoy must run before hpg, and hoz
		// must run before hpk.
		ckp = sqrt(2d);
	}

	public static void hot()
	{
		ckq = sqrt(3d);
	}

	public static void hou()
	{
		ckk = 1d / ckp;
	}

	public static void hov()
	{
		cjy = 24d * ckc;
	}

	public static void how()
	{
		cjr = 32768d * ckc;
	}

	public static void hox()
	{
		ckd = 1d - ckc;
	}

	public static void hoy()
	{
		cjo = cki + cjx;
	}

	public static void hoz()
	{
		cll = ckm + ckm;
	}

	public static void hpa()
	{
		clh = 0.5 * ckm;
	}

	public static void hpb()
	{
		cka = ckm / cjq;
	}

	public static void hpc()
	{
		cjp = cjq / ckm;
	}

	public static void hpd()
	{
		ckj = 4f * ckn;
	}

	public static void hpe()
	{
		cky = 1f - ckn;
	}

	public static void hpf()
	{
		cku = (float)cjx;
	}

	public static void hpg()
	{
		ckr = (float)cjo;
	}

	public static void hph()
	{
		cjw = (float)cka;
	}

	public static void hpi()
	{
		cla = (float)cjp;
	}

	public static void hpj()
	{
		cjv = (float)ckm;
	}

	public static void hpk()
	{
		cjs = (float)cll;
	}

	public static unsafe void hpl(OCAS.KOCTDFLabel* label)
	{
	}

	public static void hpm()
	{
		// Next group: hpo needs cnb from here, hpp–hpr use cmo, hps must run before hqa, and hpt
		// must run before hqe.
		cnb = sqrt(2d);
	}

	public static void hpn()
	{
		cnd = sqrt(3d);
	}

	public static void hpo()
	{
		cmw = 1d / cnb;
	}

	public static void hpp()
	{
		cmi = 24d * cmo;
	}

	public static void hpq()
	{
		cmb = 32768d * cmo;
	}

	public static void hpr()
	{
		cmp = 1d - cmo;
	}

	public static void hps()
	{
		cly = cmu + cmh;
	}

	public static void hpt()
	{
		cnw = cmy + cmy;
	}

	public static void hpu()
	{
		cnt = 0.5 * cmy;
	}

	public static void hpv()
	{
		cmk = cmy / cma;
	}

	public static void hpw()
	{
		clz = cma / cmy;
	}

	public static void hpx()
	{
		cmv = 4f * cmz;
	}

	public static void hpy()
	{
		cnl = 1f - cmz;
	}

	public static void hpz()
	{
		cnh = (float)cmh;
	}

	public static void hqa()
	{
		cne = (float)cly;
	}

	public static void hqb()
	{
		cmg = (float)cmk;
	}

	public static void hqc()
	{
		cnn = (float)clz;
	}

	public static void hqd()
	{
		cmf = (float)cmy;
	}

	public static void hqe()
	{
		cmc = (float)cnw;
	}

	/// <summary>
	/// SpecialName marks the method for special handling by tools or the runtime. The body matches
	/// hiz, except that the assignment goes through gik instead of gos.
	/// </summary>
	[SpecialName]
	public static unsafe TopoDS_Vertex* hqh(TopoDS_Vertex* target, TopoDS_Vertex* source)
	{
		gik((TopoDS_Shape*)target, (TopoDS_Shape*)source);
		return target;
	}

	public static void hqj()
	{
		// Next group: hql needs cpg from here, hqm–hqo use cot, hqp must run before hqx, and hqq
		// must run before hrb.
		cpg = sqrt(2d);
	}

	public static void hqk()
	{
		cph = sqrt(3d);
	}

	public static void hql()
	{
		cpb = 1d / cpg;
	}

	public static void hqm()
	{
		coo = 24d * cot;
	}

	public static void hqn()
	{
		cog = 32768d * cot;
	}

	public static void hqo()
	{
		cou = 1d - cot;
	}

	public static void hqp()
	{
		cod = coz + con;
	}

	public static void hqq()
	{
		cqb = cpd + cpd;
	}

	public static void hqr()
	{
		cpy = 0.5 * cpd;
	}

	public static void hqs()
	{
		coq = cpd / cof;
	}

	public static void hqt()
	{
		coe = cof / cpd;
	}

	public static void hqu()
	{
		cpa = 4f * cpe;
	}

	public static void hqv()
	{
		cpp = 1f - cpe;
	}

	public static void hqw()
	{
		cpl = (float)con;
	}

	public static void hqx()
	{
		cpi = (float)cod;
	}

	public static void hqy()
	{
		col = (float)coq;
	}

	public static void hqz()
	{
		cpr = (float)coe;
	}

	public static void hra()
	{
		cok = (float)cpd;
	}

	public static void hrb()
	{
		coh = (float)cqb;
	}

	public static void hrc()
	{
		// Next group: hre needs cri from here, hrf–hrh use cqu, hri must run before hrq, and hrj
		// must run before hru.
		cri = sqrt(2d);
	}

	public static void hrd()
	{
		crj = sqrt(3d);
	}

	public static void hre()
	{
		crd = 1d / cri;
	}

	public static void hrf()
	{
		cqq = 24d * cqu;
	}

	public static void hrg()
	{
		cqj = 32768d * cqu;
	}

	public static void hrh()
	{
		cqv = 1d - cqu;
	}

	public static void hri()
	{
		cqg = cra + cqp;
	}

	public static void hrj()
	{
		cse = crf + crf;
	}

	public static void hrk()
	{
		csb = 0.5 * crf;
	}

	public static void hrl()
	{
		cqs = crf / cqi;
	}

	public static void hrm()
	{
		cqh = cqi / crf;
	}

	public static void hrn()
	{
		crc = 4f * crg;
	}

	public static void hro()
	{
		crr = 1f - crg;
	}

	public static void hrp()
	{
		crn = (float)cqp;
	}

	public static void hrq()
	{
		crk = (float)cqg;
	}

	public static void hrr()
	{
		cqo = (float)cqs;
	}

	public static void hrs()
	{
		crt = (float)cqh;
	}

	public static void hrt()
	{
		cqn = (float)crf;
	}

	public static void hru()
	{
		cqk = (float)cse;
	}

	public static void hrw()
	{
		// Next group: hry needs ctk from here, hrz–hsb use csw, hsc must run before hsk, and hsd
		// must run before hso.
		ctk = sqrt(2d);
	}

	public static void hrx()
	{
		ctl = sqrt(3d);
	}

	public static void hry()
	{
		cte = 1d / ctk;
	}

	public static void hrz()
	{
		css = 24d * csw;
	}

	public static void hsa()
	{
		csl = 32768d * csw;
	}

	public static void hsb()
	{
		csx = 1d - csw;
	}

	public static void hsc()
	{
		csi = ctc + csr;
	}

	public static void hsd()
	{
		cue = cth + cth;
	}

	public static void hse()
	{
		cub = 0.5 * cth;
	}

	public static void hsf()
	{
		csu = cth / csk;
	}

	public static void hsg()
	{
		csj = csk / cth;
	}

	public static void hsh()
	{
		ctd = 4f * cti;
	}

	public static void hsi()
	{
		ctt = 1f - cti;
	}

	public static void hsj()
	{
		ctp = (float)csr;
	}

	public static void hsk()
	{
		ctm = (float)csi;
	}

	public static void hsl()
	{
		csq = (float)csu;
	}

	public static void hsm()
	{
		ctv = (float)csj;
	}

	public static void hsn()
	{
		csp = (float)cth;
	}

	public static void hso()
	{
		csm = (float)cue;
	}

	public static void hsp()
	{
		// Next group: hsr needs cvt from here, hss–hsu use cvb, hsv must run before htd, and hsw
		// must run before hth.
		cvt = sqrt(2d);
	}

	public static void hsq()
	{
		cvv = sqrt(3d);
	}

	public static void hsr()
	{
		cvm = 1d / cvt;
	}

	public static void hss()
	{
		cux = 24d * cvb;
	}

	public static void hst()
	{
		cum = 32768d * cvb;
	}

	public static void hsu()
	{
		cvd = 1d - cvb;
	}

	public static void hsv()
	{
		cuj = cvj + cuv;
	}

	public static void hsw()
	{
		cwx = cvo + cvo;
	}

	public static void hsx()
	{
		cwp = 0.5 * cvo;
	}

	public static void hsy()
	{
		cuz = cvo / cul;
	}

	public static void hsz()
	{
		cuk = cul / cvo;
	}

	public static void hta()
	{
		cvk = 4f * cvp;
	}

	public static void htb()
	{
		cwg = 1f - cvp;
	}

	public static void htc()
	{
		cvz = (float)cuv;
	}

	public static void htd()
	{
		cvw = (float)cuj;
	}

	public static void hte()
	{
		cus = (float)cuz;
	}

	public static void htf()
	{
		cwi = (float)cuk;
	}

	public static void htg()
	{
		cuq = (float)cvo;
	}

	public static void hth()
	{
		cun = (float)cwx;
	}

	public static unsafe void htj(KNStr* target, KStr* source)
	{
		// Neither target nor source is read or written; the only effect is a call to ilg with
		// three fixed integer arguments.
		ilg(57345, -9997, 0);
	}

	public static unsafe void htl(KNStr* value)
	{
		// Uses the same two-step pattern as hhl, at offset 36: htm runs on the sub-object first,
		// then gjl gets the same address.
		htm((KNStr*)((nint)value + 36));
		gjl((KState*)((nint)value + 36));
	}

	public static unsafe void hto(KDStr* value)
	{
		// Uses the same pattern at offset 60, with htp as the first step.
		htp((KDStr*)((nint)value + 60));
		gjl((KState*)((nint)value + 60));
	}

	public static void htq()
	{
		// Next group: hts needs cym from here, htt–htv use cxz, htw must run before hue, and htx
		// must run before hui.
		cym = sqrt(2d);
	}

	public static void htr()
	{
		cyn = sqrt(3d);
	}

	public static void hts()
	{
		cyh = 1d / cym;
	}

	public static void htt()
	{
		cxu = 24d * cxz;
	}

	public static void htu()
	{
		cxm = 32768d * cxz;
	}

	public static void htv()
	{
		cya = 1d - cxz;
	}

	public static void htw()
	{
		cxj = cyf + cxt;
	}

	public static void htx()
	{
		czg = cyj + cyj;
	}

	public static void hty()
	{
		czd = 0.5 * cyj;
	}

	public static void htz()
	{
		cxw = cyj / cxl;
	}

	public static void hua()
	{
		cxk = cxl / cyj;
	}

	public static void hub()
	{
		cyg = 4f * cyk;
	}

	public static void huc()
	{
		cyv = 1f - cyk;
	}

	public static void hud()
	{
		cyr = (float)cxt;
	}

	public static void hue()
	{
		cyo = (float)cxj;
	}

	public static void huf()
	{
		cxs = (float)cxw;
	}

	public static void hug()
	{
		cyx = (float)cxk;
	}

	public static void huh()
	{
		cxr = (float)cyj;
	}

	public static void hui()
	{
		cxn = (float)czg;
	}

	public static void huj()
	{
		// Next group: hul needs dai from here, hum–huo use czw, hup must run before hux, and huq
		// must run before hvb.
		dai = sqrt(2d);
	}

	public static void huk()
	{
		daj = sqrt(3d);
	}

	public static void hul()
	{
		dae = 1d / dai;
	}

	public static void hum()
	{
		czs = 24d * czw;
	}

	public static void hun()
	{
		czm = 32768d * czw;
	}

	public static void huo()
	{
		czx = 1d - czw;
	}

	public static void hup()
	{
		czj = dac + czr;
	}

	public static void huq()
	{
		dbc = daf + daf;
	}

	public static void hur()
	{
		daz = 0.5 * daf;
	}

	public static void hus()
	{
		czu = daf / czl;
	}

	public static void hut()
	{
		czk = czl / daf;
	}

	public static void huu()
	{
		dad = 4f * dag;
	}

	public static void huv()
	{
		dar = 1f - dag;
	}

	public static void huw()
	{
		dan = (float)czr;
	}

	public static void hux()
	{
		dak = (float)czj;
	}

	public static void huy()
	{
		czq = (float)czu;
	}

	public static void huz()
	{
		dat = (float)czk;
	}

	public static void hva()
	{
		czp = (float)daf;
	}

	public static void hvb()
	{
		czn = (float)dbc;
	}

	public static void hvc()
	{
		// Last group shown: hve takes the reciprocal of dci from here, hvf–hvh derive from dbu,
		// and hvj and hvk double and halve dcf, so ddd is four times dda.
		dci = sqrt(2d);
	}

	public static void hvd()
	{
		dcj = sqrt(3d);
	}

	public static void hve()
	{
		dcc = 1d / dci;
	}

	public static void hvf()
	{
		dbq = 24d * dbu;
	}

	public static void hvg()
	{
		dbi = 32768d * dbu;
	}

	public static void hvh()
	{
		dbv = 1d - dbu;
	}

	public static void hvi()
	{
		dbf = dca + dbp;
	}

	public static void hvj()
	{
		ddd = dcf + dcf;
	}

	public static void hvk()
	{
		dda = 0.5 * dcf;
	}
}
