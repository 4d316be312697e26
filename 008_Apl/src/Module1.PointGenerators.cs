/*
 * Small static helpers read and write fields of native structures at fixed byte offsets, reaching
 * array elements through a buffer pointer at offset 16 and a 1-based index. The growable arrays
 * keep a length word at offset 4 and a capacity word at offset 8, and capacity is raised through a
 * separate grow call before a write would pass it. The cylinder generator holds two end points
 * whose distance is its length, plus a position at offset 584 that its setters, wrap checks and
 * readers all interpret against that length. Many parameterless initializers fill module fields
 * with sqrt 2, sqrt 3, 1/sqrt 2 and float copies of double fields, and each reciprocal reads the
 * square root set by an earlier initializer.
 */
using System;

internal partial class Module1
{
	internal unsafe static uint bdwp(TCollection_BaseSequence* seq)
	{
		// Returns 1 when the int at offset 16 is zero and 0 otherwise, so a nonzero result means
		// that count is empty.
		return (uint)((*(int*)((nint)seq + 16) == 0) ? 1 : 0);
	}

	internal unsafe static TopTools_SequenceOfShape* bdws(TopTools_SequenceOfShape* seq, TopTools_SequenceOfShape* Other)
	{
		return bifj(seq, Other);
	}

	internal unsafe static Geom_Curve* bdwt(Handle_Geom_Curve* handle)
	{
		// Reads the first word of the handle as the object pointer; no reference count is touched.
		return (Geom_Curve*)(*(int*)handle);
	}

	/// <summary>
	/// Box layout used here and in the 48-byte array records: an int hash at offset 8, then four
	/// doubles at 16, 24, 32 and 40, holding u1, u2, v1 and v2 in that order.
	/// </summary>
	internal unsafe static void auws(K2DBox* box, int hash, double u1, double u2, double v1, double v2)
	{
		*(int*)((nint)box + 8) = hash;
		*(double*)((nint)box + 16) = u1;
		*(double*)((nint)box + 24) = u2;
		*(double*)((nint)box + 32) = v1;
		*(double*)((nint)box + 40) = v2;
	}

	internal unsafe static void bdwu(K2DBox* box, double* u1, double* u2, double* v1, double* v2)
	{
		*u1 = *(double*)((nint)box + 16);
		*u2 = *(double*)((nint)box + 24);
		*v1 = *(double*)((nint)box + 32);
		*v2 = *(double*)((nint)box + 40);
	}

	internal unsafe static int bdwv(K2DBox* box)
	{
		return *(int*)((nint)box + 8);
	}

	/// <summary>
	/// bdwz returns a 1-based position, and 0 means the hash was not found.
	/// </summary>
	internal unsafe static bool bdww(K2DBoxAry* boxes, int hash)
	{
		return bdwz(boxes, hash) != 0;
	}

	internal unsafe static bool bdwx(K2DBoxAry* boxes, int hash, double* u1, double* u2, double* v1, double* v2)
	{
		uint index = bdwz(boxes, hash);
		bool result = index != 0;
		if (result)
		{
			// The index is 1-based, so index 1 gives the first 48-byte record at offset 0 and
			// index 3 gives offset 96, counted from the buffer pointer at offset 24 of the array.
			K2DBox* entry = (K2DBox*)(*(int*)((nint)boxes + 8 + 16) + (int)(index * 48 - 48));
			*u1 = *(double*)((nint)entry + 16);
			*u2 = *(double*)((nint)entry + 24);
			*v1 = *(double*)((nint)entry + 32);
			*v2 = *(double*)((nint)entry + 40);
		}
		// When the hash is absent, the four outputs are left as the caller set them.
		return result;
	}

	internal unsafe static void bdxb(TopoDS_Face* f, double* u1, double* u2, double* v1, double* v2)
	{
		bdxa(f, u1, u2, v1, v2);
	}

	/// <summary>
	/// Stores the three pointers as 32-bit words at offsets 0, 4 and 8 and returns the same block,
	/// so it can be used as an in-place initializer.
	/// </summary>
	internal unsafe static OCAS.KGenPntData* bdxc(OCAS.KGenPntData* data, OCAS.KOCOriTbl* ori, OCAS.KOCGroup* grp, OCAS.KOCTDSShape* fc)
	{
		*(int*)data = (int)ori;
		*(int*)((nint)data + 4) = (int)grp;
		*(int*)((nint)data + 8) = (int)fc;
		return data;
	}

	internal unsafe static void bdxd(OCAS.KGenPntData* data)
	{
	}

	/// <summary>
	/// Reports a move only when x or y differs from the stored position at offsets 12 and 16 by
	/// more than 4. With (100,100) stored, (103,104) gives false and (105,100) gives true. The
	/// stored position is not changed here.
	/// </summary>
	internal unsafe static bool bdxe(OCAS.KView* view, int x, int y)
	{
		return (Math.Abs(x - *(int*)((nint)view + 12)) <= 4 && Math.Abs(y - *(int*)((nint)view + 16)) <= 4) ? false : true;
	}

	/// <summary>
	/// The deltas are taken before the stored position is overwritten, so a later call measures
	/// from this point. From (100,100) to (110,95), dx is 10, dy is -5, and (110,95) becomes the
	/// stored position.
	/// </summary>
	internal unsafe static void bdxf(OCAS.KView* view, int x, int y, double* dx, double* dy)
	{
		*dx = x - *(int*)((nint)view + 12);
		*dy = y - *(int*)((nint)view + 16);
		*(int*)((nint)view + 12) = x;
		*(int*)((nint)view + 16) = y;
	}

	/// <summary>
	/// The same 1-based 48-byte addressing as bdxk and bdxl, where i = 2 gives offset 48.
	/// </summary>
	internal unsafe static K2DBox* bdxh(yu* list, uint i)
	{
		return (K2DBox*)(*(int*)((nint)list + 16) + (int)(i * 48 - 48));
	}

	internal unsafe static uint bdxi(yt* map, K2DBox* Key)
	{
		// The byte at offset 6 turns on the duplicate check: with it set, a key that bdxn already
		// finds raises a fatal error before anything is inserted.
		if (*(byte*)((nint)map + 6) != 0 && bdxn(map, Key) != 0)
		{
			LogFatalError((DrareNoClassId)57492, 4, 0);
		}
		// bdxo picks the slot and bdxm copies the key's hash and bounds into it, so the stored
		// entry is a copy and not the caller's box.
		uint slot = bdxo(map, Key);
		bdxm(map, slot, Key);
		return slot;
	}

	internal unsafe static bool bdxj(yt* map, K2DBox* key)
	{
		return bdxn(map, key) != 0;
	}

	internal unsafe static K2DBox* bdxk(yu* list, uint i)
	{
		return (K2DBox*)(*(int*)((nint)list + 16) + (int)(i * 48 - 48));
	}

	internal unsafe static K2DBox* bdxl(yu* list, uint i)
	{
		return (K2DBox*)(*(int*)((nint)list + 16) + (int)(i * 48 - 48));
	}

	internal unsafe static uint bdxm(yt* map, uint slot, K2DBox* b)
	{
		// bdxq runs on the slot before the record is written.
		bdxq(map, slot);
		// The records are addressed from the buffer pointer at offset 24 with the same 1-based
		// 48-byte rule as the other box lookups.
		K2DBox* entry = (K2DBox*)(*(int*)((nint)map + 8 + 16) + (int)(slot * 48 - 48));
		*(int*)((nint)entry + 8) = *(int*)((nint)b + 8);
		*(double*)((nint)entry + 16) = *(double*)((nint)b + 16);
		*(double*)((nint)entry + 24) = *(double*)((nint)b + 24);
		*(double*)((nint)entry + 32) = *(double*)((nint)b + 32);
		*(double*)((nint)entry + 40) = *(double*)((nint)b + 40);
		// Returns the int at offset 12 and not the slot that was written.
		return (uint)(*(int*)((nint)map + 12));
	}

	/// <summary>
	/// Adds one element and returns the new 1-based last index. With length 4 and capacity 4, count
	/// becomes 5, which exceeds 4, so avhl grows the buffer to 5 before the length word is updated.
	/// </summary>
	internal unsafe static uint bdxr(yu* list)
	{
		uint count = (uint)(*(int*)((nint)list + 4) + 1);
		if (count > (uint)(*(int*)((nint)list + 8)))
		{
			avhl(list, count);
		}
		*(int*)((nint)list + 4) = (int)count;
		return count;
	}

	internal static void bdxs()
	{
		aiyg = Math.Sqrt(2.0);
	}

	internal static void bdxt()
	{
		aixy = Math.Sqrt(3.0);
	}

	/// <summary>
	/// Reads aiyg, so bdxs has to run first; otherwise this divides by whatever aiyg holds at that
	/// time. The later groups of initializers follow the same order rule.
	/// </summary>
	internal static void bdxu()
	{
		aiye = 1.0 / aiyg;
	}

	internal static void bdxv()
	{
		// Stores a float copy of the double field aiyy, which loses precision past about seven
		// significant digits.
		aiyb = (float)aiyy;
	}

	internal static void bdxw()
	{
		aiya = (float)aiyw;
	}

	internal static void bdxx()
	{
		aiza = (float)aixq;
	}

	internal static void bdxy()
	{
		aixu = (float)aiyl;
	}

	internal unsafe static bool bdxz(OCAS.KOCTDSShape* shape)
	{
		// Compares the first word with -16973824, the same value that bdux and bduy write into
		// handles.
		return *(int*)shape != -16973824;
	}

	internal unsafe static bool bdya(OCAS.KOCXDEDoc* doc, TopoDS_Shape* shape)
	{
		// Passes the int held at offset 52 of the document, with the shape, to bifl.
		return bifl(*(int*)((nint)doc + 52), shape);
	}

	internal unsafe static void bdyb(OCAS.KOCXDEDoc* doc)
	{
		// Passes the shape stored inline at offset 60 of the document.
		bifm(*(int*)((nint)doc + 52), (TopoDS_Shape*)((nint)doc + 60));
	}

	/// <summary>
	/// Each of these setters writes a single double at its own offset (16, 24, 32, 40, 48 or 56)
	/// and returns the same pointer, so calls can be chained.
	/// </summary>
	internal unsafe static DBs.KV7* bcrl(DBs.KV7* vec, double v)
	{
		*(double*)((nint)vec + 16) = v;
		return vec;
	}

	internal unsafe static DBs.KV7* bcrm(DBs.KV7* vec, double v)
	{
		*(double*)((nint)vec + 24) = v;
		return vec;
	}

	internal unsafe static DBs.KV7* bcrn(DBs.KV7* vec, double v)
	{
		*(double*)((nint)vec + 32) = v;
		return vec;
	}

	internal unsafe static DBs.KV7* bdyc(DBs.KV7* vec, double v)
	{
		*(double*)((nint)vec + 40) = v;
		return vec;
	}

	internal unsafe static DBs.KV7* bdyd(DBs.KV7* vec, double v)
	{
		*(double*)((nint)vec + 48) = v;
		return vec;
	}

	internal unsafe static DBs.KV7* bdye(DBs.KV7* vec, double v)
	{
		*(double*)((nint)vec + 56) = v;
		return vec;
	}

	internal unsafe static OCAS.KOCFacesNrmDirSorter* bdyf(OCAS.KOCFacesNrmDirSorter* sorter, OCAS.KOCXDEDoc* doc)
	{
		*(int*)sorter = (int)doc;
		return sorter;
	}

	internal unsafe static void bdyg(OCAS.KOCFacesNrmDirSorter* sorter)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static Handle_BRepCheck_ListNodeOfListOfStatus* bdyh(Handle_BRepCheck_ListNodeOfListOfStatus* handle, Handle_BRepCheck_ListNodeOfListOfStatus* aHandle)
	{
		*(int*)handle = *(int*)aHandle;
		// bgwo runs on the target after the pointer word is copied, so it acts on the new value;
		// the source handle is not modified.
		bgwo((Handle_Standard_Transient*)handle);
		return handle;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static Handle_BRepCheck_Result* bdyi(Handle_BRepCheck_Result* handle, Handle_BRepCheck_Result* aHandle)
	{
		*(int*)handle = *(int*)aHandle;
		bgwo((Handle_Standard_Transient*)handle);
		return handle;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static Handle_BRepCheck_DataMapNodeOfDataMapOfShapeResult* bdyj(Handle_BRepCheck_DataMapNodeOfDataMapOfShapeResult* handle, Handle_BRepCheck_DataMapNodeOfDataMapOfShapeResult* aHandle)
	{
		*(int*)handle = *(int*)aHandle;
		bgwo((Handle_Standard_Transient*)handle);
		return handle;
	}

	internal static void bdyk()
	{
		aizy = Math.Sqrt(2.0);
	}

	internal static void bdyl()
	{
		aizq = Math.Sqrt(3.0);
	}

	internal static void bdym()
	{
		aizw = 1.0 / aizy;
	}

	internal static void bdyn()
	{
		aizt = (float)ajaq;
	}

	internal static void bdyo()
	{
		aizs = (float)ajao;
	}

	internal static void bdyp()
	{
		ajas = (float)aizi;
	}

	internal static void bdyq()
	{
		aizm = (float)ajad;
	}

	internal static void bdyr()
	{
		ajbq = Math.Sqrt(2.0);
	}

	internal static void bdys()
	{
		ajbi = Math.Sqrt(3.0);
	}

	internal static void bdyt()
	{
		ajbo = 1.0 / ajbq;
	}

	internal static void bdyu()
	{
		ajbl = (float)ajci;
	}

	internal static void bdyv()
	{
		ajbk = (float)ajcg;
	}

	internal static void bdyw()
	{
		ajck = (float)ajba;
	}

	internal static void bdyx()
	{
		ajbe = (float)ajbv;
	}

	internal static void bdyy()
	{
		ajdi = Math.Sqrt(2.0);
	}

	internal static void bdyz()
	{
		ajda = Math.Sqrt(3.0);
	}

	internal static void bdza()
	{
		ajdg = 1.0 / ajdi;
	}

	internal static void bdzb()
	{
		ajdd = (float)ajea;
	}

	internal static void bdzc()
	{
		ajdc = (float)ajdy;
	}

	internal static void bdzd()
	{
		ajec = (float)ajcs;
	}

	internal static void bdze()
	{
		ajcw = (float)ajdn;
	}

	internal static void bdzf()
	{
		ajfa = Math.Sqrt(2.0);
	}

	internal static void bdzg()
	{
		ajes = Math.Sqrt(3.0);
	}

	internal static void bdzh()
	{
		ajey = 1.0 / ajfa;
	}

	internal static void bdzi()
	{
		ajev = (float)ajfs;
	}

	internal static void bdzj()
	{
		ajeu = (float)ajfq;
	}

	internal static void bdzk()
	{
		ajfu = (float)ajek;
	}

	internal static void bdzl()
	{
		ajeo = (float)ajff;
	}

	internal static void bdzn()
	{
		ajha = Math.Sqrt(2.0);
	}

	internal static void bdzo()
	{
		ajgq = Math.Sqrt(3.0);
	}

	internal static void bdzp()
	{
		ajgy = 1.0 / ajha;
	}

	internal static void bdzq()
	{
		ajgu = (float)ajii;
	}

	internal static void bdzr()
	{
		ajgs = (float)ajia;
	}

	internal static void bdzs()
	{
		ajil = (float)ajgf;
	}

	internal static void bdzt()
	{
		ajgk = (float)ajhi;
	}

	/// <summary>
	/// Delegates the copy to atuf and returns the target so the call can be chained.
	/// </summary>
	internal unsafe static DBs.KV7NPt* bdzu(DBs.KV7NPt* target, DBs.KV7NPt* b)
	{
		atuf(target, b);
		return target;
	}

	internal unsafe static void avnh(DBs.KV7NPt* point, K3DP* pt)
	{
		// z and y are read into locals before any write, so the copy stays correct even when point
		// and pt overlap.
		double z = *(double*)((nint)pt + 24);
		double y = *(double*)((nint)pt + 16);
		*(double*)((nint)point + 8) = *(double*)((nint)pt + 8);
		*(double*)((nint)point + 16) = y;
		*(double*)((nint)point + 24) = z;
	}

	internal unsafe static DBs.KV7NPt* bdzw(DBs.KV7NPtAry* points, uint i)
	{
		// Point records are 200 bytes and 1-based, so i = 1 is at offset 0 and i = 3 is at offset
		// 400.
		return (DBs.KV7NPt*)(*(int*)((nint)points + 16) + (int)(i * 200 - 200));
	}

	internal unsafe static Handle_AIS_QdsAxis* bdux(Handle_AIS_QdsAxis* handle)
	{
		*(int*)handle = -16973824;
		return handle;
	}

	internal unsafe static void beae(Handle_AIS_QdsAxis* handle)
	{
		// Hands the handle to bgwp; the handle word itself is not cleared here.
		bgwp((Handle_Standard_Transient*)handle);
	}

	internal unsafe static Handle_AIS_Circle* bduy(Handle_AIS_Circle* handle)
	{
		*(int*)handle = -16973824;
		return handle;
	}

	internal unsafe static AIS_Circle* beaf(Handle_AIS_Circle* handle)
	{
		return (AIS_Circle*)(*(int*)handle);
	}

	internal unsafe static void beam(Handle_AIS_Circle* handle)
	{
		bgwp((Handle_Standard_Transient*)handle);
	}

	internal unsafe static bool beao(OCAS.KGenPtsOnCyl* gen)
	{
		return *(int*)gen != 0;
	}

	internal unsafe static void beap(OCAS.KGenPtsOnCyl* gen, KT33* tra)
	{
		// Both transforms, at offsets 352 and 192, get tra through avlo, but only the one at 192
		// is then inverted. bigi runs last, so it sees both updated transforms.
		avlo((KT33*)((nint)gen + 352), tra);
		OCAS.KGenPtsOnCyl* transform = (OCAS.KGenPtsOnCyl*)((nint)gen + 192);
		avlo((KT33*)transform, tra);
		TraInvert((KT33*)transform);
		bigi(gen);
	}

	/// <summary>
	/// Writes the first end point, whose doubles start at offset 16; bebl measures the distance
	/// from this point to the one written by bear.
	/// </summary>
	internal unsafe static void beaq(OCAS.KGenPtsOnCyl* gen, K3DP* xyz)
	{
		*(double*)((nint)gen + 8 + 8) = *(double*)((nint)xyz + 8);
		*(double*)((nint)gen + 8 + 16) = *(double*)((nint)xyz + 16);
		*(double*)((nint)gen + 8 + 24) = *(double*)((nint)xyz + 24);
	}

	internal unsafe static void bear(OCAS.KGenPtsOnCyl* gen, K3DP* xyz)
	{
		*(double*)((nint)gen + 40 + 8) = *(double*)((nint)xyz + 8);
		*(double*)((nint)gen + 40 + 16) = *(double*)((nint)xyz + 16);
		*(double*)((nint)gen + 40 + 24) = *(double*)((nint)xyz + 24);
	}

	internal unsafe static void beas(OCAS.KGenPtsOnCyl* gen, double off1, double off2)
	{
		*(double*)((nint)gen + 152) = off1;
		*(double*)((nint)gen + 160) = off2;
	}

	/// <summary>
	/// Stores the position relative to the current length, so bebn returns zv again afterwards.
	/// With length 10 and zv 3, offset 584 holds -7. Set both end points first, because the length
	/// is read at the time of this call.
	/// </summary>
	internal unsafe static void beau(OCAS.KGenPtsOnCyl* gen, double zv)
	{
		*(double*)((nint)gen + 584) = zv - bebl(gen);
	}

	/// <summary>
	/// Stores zv as given, without subtracting the length.
	/// </summary>
	internal unsafe static void beav(OCAS.KGenPtsOnCyl* gen, double zv)
	{
		*(double*)((nint)gen + 584) = zv;
	}

	/// <summary>
	/// beaw and beax both store the same double at 536; they differ only in the flag at 544, which
	/// they set to 1 and 0.
	/// </summary>
	internal unsafe static void beaw(OCAS.KGenPtsOnCyl* gen, double rt)
	{
		*(sbyte*)((nint)gen + 544) = 1;
		*(double*)((nint)gen + 536) = rt;
	}

	internal unsafe static void beax(OCAS.KGenPtsOnCyl* gen, double rt)
	{
		*(sbyte*)((nint)gen + 544) = 0;
		*(double*)((nint)gen + 536) = rt;
	}

	internal unsafe static void beay(OCAS.KGenPtsOnCyl* gen, double rd)
	{
		*(double*)((nint)gen + 576) = rd;
	}

	internal unsafe static void beaz(OCAS.KGenPtsOnCyl* gen, bool gn)
	{
		*(byte*)((nint)gen + 516) = (gn ? ((byte)1) : ((byte)0));
	}

	/// <summary>
	/// Wraps the position at offset 584 once it passes the end for the given direction and returns
	/// true when it did. With length 10 and clpdir true, -13 becomes 3; with clpdir false, 2
	/// becomes -12. Values inside the range are left unchanged.
	/// </summary>
	internal unsafe static bool beba(OCAS.KGenPtsOnCyl* gen, bool clpdir)
	{
		bool result = false;
		double length = bebl(gen);
		if (clpdir)
		{
			if (*(double*)((nint)gen + 584) < -length)
			{
				result = true;
				*(double*)((nint)gen + 584) = -(*(double*)((nint)gen + 584) + length);
			}
		}
		else if (*(double*)((nint)gen + 584) > 0.0)
		{
			result = true;
			*(double*)((nint)gen + 584) = -(*(double*)((nint)gen + 584) + length);
		}
		return result;
	}

	/// <summary>
	/// Applies the same limits as beba, but flips the caller's direction flag instead of moving the
	/// position.
	/// </summary>
	internal unsafe static bool bebb(OCAS.KGenPtsOnCyl* gen, bool* clpdir)
	{
		bool result = false;
		if (*(byte*)clpdir != 0)
		{
			if (*(double*)((nint)gen + 584) < -bebl(gen))
			{
				result = true;
				*(bool*)clpdir = false;
			}
		}
		else if (*(double*)((nint)gen + 584) > 0.0)
		{
			result = true;
			*(bool*)clpdir = true;
		}
		return result;
	}

	internal unsafe static bool bebc(OCAS.KGenPtsOnCyl* gen)
	{
		return *(byte*)((nint)gen + 4) != 0;
	}

	internal unsafe static void bebd(OCAS.KGenPtsOnCyl* gen, KD3* di)
	{
		// Copies the direction stored at offset 72 into di.
		AssignD3(di, (KD3*)((nint)gen + 72));
	}

	internal unsafe static void bebi(OCAS.KGenPtsOnCyl* gen, K3DP* xyz)
	{
		*(double*)((nint)xyz + 8) = *(double*)((nint)gen + 16);
		*(double*)((nint)xyz + 16) = *(double*)((nint)gen + 24);
		*(double*)((nint)xyz + 24) = *(double*)((nint)gen + 32);
	}

	internal unsafe static void bebj(OCAS.KGenPtsOnCyl* gen, K3DP* xyz)
	{
		*(double*)((nint)xyz + 8) = *(double*)((nint)gen + 48);
		*(double*)((nint)xyz + 16) = *(double*)((nint)gen + 56);
		*(double*)((nint)xyz + 24) = *(double*)((nint)gen + 64);
	}

	internal unsafe static double bebl(OCAS.KGenPtsOnCyl* gen)
	{
		double dy = *(double*)((nint)gen + 8 + 16) - *(double*)((nint)gen + 40 + 16);
		double dx = *(double*)((nint)gen + 8 + 8) - *(double*)((nint)gen + 40 + 8);
		double dz = *(double*)((nint)gen + 8 + 24) - *(double*)((nint)gen + 40 + 24);
		// Straight-line distance between the two end points: from (0,0,0) to (3,4,0) the result is
		// 5. Identical end points give 0.
		double squared = dx * dx + 0.0 + dy * dy + dz * dz;
		return Math.Sqrt(squared);
	}

	internal unsafe static double bebm(OCAS.KGenPtsOnCyl* gen)
	{
		return *(double*)((nint)gen + 592);
	}

	internal unsafe static double bebn(OCAS.KGenPtsOnCyl* gen)
	{
		// Adds the length back to the relative position at offset 584, which undoes the
		// subtraction done by beau.
		return bebl(gen) + *(double*)((nint)gen + 584);
	}

	internal unsafe static bool bebo(OCAS.KGenPtsOnCyl* gen, K3DP* p)
	{
		// The first word is tested the same way as in beao; bigm is called only when it is
		// nonzero, and p is left untouched otherwise.
		uint data = *(uint*)gen;
		bool hasData = data != 0;
		if (hasData)
		{
			bigm(data, p);
		}
		return hasData;
	}

	internal unsafe static K3DP* bebp(OCAS.KOCCylGroupGenerator* generator)
	{
		return (K3DP*)(*(int*)((nint)generator + 24));
	}

	internal unsafe static K3DP* bebq(OCAS.KOCCylGroupGenerator* generator)
	{
		return (K3DP*)(*(int*)((nint)generator + 28));
	}

	internal unsafe static uint bebt(oc* points)
	{
		return (uint)(*(int*)((nint)points + 4));
	}

	internal unsafe static void bebu(oc* points, uint x)
	{
		// Clamps to at least 1: x = 0 stores 1, and x = 7 stores 7.
		uint step = 1u;
		if (step <= x)
		{
			step = x;
		}
		*(int*)((nint)points + 12) = (int)step;
	}

	internal unsafe static DBs.KV7NPt* bebv(oc* points, uint i)
	{
		return (DBs.KV7NPt*)(*(int*)((nint)points + 16) + (int)(i * 200 - 200));
	}

	/// <summary>
	/// bebw and beby grow the buffer through beca only when len exceeds the capacity word at offset
	/// 8, and both return the capacity read after that.
	/// </summary>
	internal unsafe static uint bebw(oc* points, uint len)
	{
		if (len > (uint)(*(int*)((nint)points + 8)))
		{
			beca(points, len);
		}
		return (uint)(*(int*)((nint)points + 8));
	}

	internal unsafe static uint beby(oc* points, uint len)
	{
		if (len > (uint)(*(int*)((nint)points + 8)))
		{
			beca(points, len);
		}
		return (uint)(*(int*)((nint)points + 8));
	}

	internal unsafe static uint bebz(oc* target, oc* b, uint len, uint bfrom, uint ato)
	{
		uint last;
		uint sourceLength = *(uint*)((nint)b + 4);
		uint count;
		// len 0 means copy from bfrom to the end of the source. With source length 10 and bfrom 4,
		// count is 7 and the range check 4 + 7 - 1 = 10 passes.
		if (len == 0)
		{
			count = sourceLength - bfrom + 1u;
		}
		else
		{
			count = len;
		}
		if (bfrom + count - 1 > sourceLength)
		{
			LogFatalError((DrareNoClassId)57483, 2, 0);
		}
		// When count is 0, nothing is copied and the target's current length is returned.
		last = (uint)(*(int*)((nint)target + 4));
		if (count > 0)
		{
			// With ato 2 and count 7, last is 8. The target's length is set to last even when it
			// was longer before.
			last = ato + count - 1;
			if (last > (uint)(*(int*)((nint)target + 8)))
			{
				beca(target, last);
			}
			// Checked again after beca, so a grow that did not reach the needed capacity raises a
			// fatal error before any bytes are moved.
			if (last > (uint)(*(int*)((nint)target + 8)))
			{
				LogFatalError((DrareNoClassId)57355, 2, 0);
			}
			*(int*)((nint)target + 4) = (int)last;
			memmove(*(int*)((nint)target + 16) + (int)(ato * 200 - 200), *(int*)((nint)b + 16) + (int)(bfrom * 200 - 200), count * 200);
		}
		return last;
	}

	internal unsafe static void becb(DBs.KV7NPt* point)
	{
		// Passes the point to attx with 3 and 1.
		attx(point, 3u, 1);
	}

	internal static void becc()
	{
		ajjp = Math.Sqrt(2.0);
	}

	internal static void becd()
	{
		ajjh = Math.Sqrt(3.0);
	}

	internal static void bece()
	{
		ajjn = 1.0 / ajjp;
	}

	internal static void becf()
	{
		ajjk = (float)ajki;
	}

	internal static void becg()
	{
		ajjj = (float)ajkg;
	}

	internal static void bech()
	{
		ajkk = (float)ajiz;
	}

	internal static void beci()
	{
		ajjd = (float)ajju;
	}

	internal unsafe static double becj(KV2* first, KV2* b)
	{
		// Two-component dot product: (1,2) with (3,4) gives 11.
		return *(double*)((nint)b + 8) * *(double*)((nint)first + 8) + 0.0 + *(double*)((nint)b + 16) * *(double*)((nint)first + 16);
	}

	internal unsafe static KD3* avlf(KD3* first, KD3* b)
	{
		return bhzv(first, b);
	}

	internal unsafe static KD2* beck(KD2* b, double angle)
	{
		// The angle is scaled by ajkg before cos and sin, so the result is a unit vector for any
		// angle.
		double radians = ajkg * angle;
		*(double*)((nint)b + 8) = Math.Cos(radians);
		*(double*)((nint)b + 16) = Math.Sin(radians);
		return b;
	}

	internal unsafe static double becl(KD2* first, KD2* b)
	{
		// Dot product of the two vectors, which is the cosine of the angle between them only when
		// both have unit length.
		double cosine = *(double*)((nint)b + 8) * *(double*)((nint)first + 8) + 0.0 + *(double*)((nint)b + 16) * *(double*)((nint)first + 16);
		return Acosd(cosine);
	}

	internal unsafe static void becm(OCAS.KGenPtsOnCyl* gen, bool mea)
	{
		*(byte*)((nint)gen + 184) = (mea ? ((byte)1) : ((byte)0));
	}

	internal unsafe static void becn(OCAS.KGenPtsOnCyl* gen, bool mea)
	{
		*(byte*)((nint)gen + 185) = (mea ? ((byte)1) : ((byte)0));
	}

	/// <summary>
	/// Sets the byte at offset 4 that bebc reads back.
	/// </summary>
	internal unsafe static void beco(OCAS.KGenPtsOnCyl* gen, bool i)
	{
		*(byte*)((nint)gen + 4) = (i ? ((byte)1) : ((byte)0));
	}

	internal static void becs()
	{
		ajlj = Math.Sqrt(2.0);
	}

	internal static void bect()
	{
		ajlb = Math.Sqrt(3.0);
	}

	internal static void becu()
	{
		ajlh = 1.0 / ajlj;
	}

	internal static void becv()
	{
		ajle = (float)ajmc;
	}

	internal static void becw()
	{
		ajld = (float)ajma;
	}

	internal static void becx()
	{
		ajme = (float)ajkt;
	}

	internal static void becy()
	{
		ajkx = (float)ajlo;
	}

	internal unsafe static double bedb(OCAS.KGenPtsOnPla* gen)
	{
		// The plane generator keeps its position at offset 48, read by bedb and written by bedc,
		// unlike the cylinder generator, which stores it relative to its length.
		return *(double*)((nint)gen + 48);
	}

	internal unsafe static void bedc(OCAS.KGenPtsOnPla* gen, double zv)
	{
		*(double*)((nint)gen + 48) = zv;
	}

	internal unsafe static void bedd(OCAS.KGenPtsOnPla* gen, double rd)
	{
		*(double*)((nint)gen + 40) = rd;
	}

	/// <summary>
	/// Like avnh, it reads the coordinates first, and it also stores the width at offset 56.
	/// </summary>
	internal unsafe static void bede(OCAS.KGenPtsOnPla* gen, K3DP* xyz, double wd)
	{
		double z = *(double*)((nint)xyz + 24);
		double y = *(double*)((nint)xyz + 16);
		*(double*)((nint)gen + 8 + 8) = *(double*)((nint)xyz + 8);
		*(double*)((nint)gen + 8 + 16) = y;
		*(double*)((nint)gen + 8 + 24) = z;
		*(double*)((nint)gen + 56) = wd;
	}

	internal static void bedf()
	{
		ajne = Math.Sqrt(2.0);
	}

	internal static void bedg()
	{
		ajmw = Math.Sqrt(3.0);
	}

	internal static void bedh()
	{
		ajnc = 1.0 / ajne;
	}

	internal static void bedi()
	{
		ajmz = (float)ajnw;
	}

	internal static void bedj()
	{
		ajmy = (float)ajnu;
	}

	internal static void bedk()
	{
		ajny = (float)ajmo;
	}

	internal static void bedl()
	{
		ajms = (float)ajnj;
	}

	/// <summary>
	/// The cast keeps the same address, so it relies on the axis being stored at the start of
	/// gp_Ax3; bedp does the same with gp_Pln.
	/// </summary>
	internal unsafe static gp_Ax1* bedn(gp_Ax3* axes)
	{
		return (gp_Ax1*)axes;
	}

	internal unsafe static gp_Ax1* bedp(gp_Pln* plane)
	{
		return (gp_Ax1*)plane;
	}

	/// <summary>
	/// Keeps the table as a 32-bit pointer word at offset 256; the table itself is not copied.
	/// </summary>
	internal unsafe static void bedr(OCAS.KGenPtsOnSrf* gen, OCAS.KOCOriTbl* oriTab)
	{
		*(int*)((nint)gen + 256) = (int)oriTab;
	}

	internal unsafe static void bedt(OCAS.KGenPtsOnSrf* gen, KD3* ax)
	{
		AssignD3((KD3*)((nint)gen + 160), ax);
	}

	internal unsafe static void bedu(OCAS.KGenPtsOnSrf* gen, KP3D3* axi)
	{
		// The axis block starts at offset 8. Its point part and its direction part at offset 40
		// are handled separately by aunm and aqvd.
		KP3D3* axis = (KP3D3*)((nint)gen + 8);
		aunm((KP3*)axi, (KP3*)axis);
		aqvd((KD3L*)((nint)axi + 40), (KD3L*)((nint)axis + 40));
	}

	internal unsafe static double bedv(OCAS.KGenPtsOnSrf* gen)
	{
		return *(double*)((nint)gen + 232);
	}

	internal unsafe static double bedw(OCAS.KGenPtsOnSrf* gen)
	{
		return *(double*)((nint)gen + 240);
	}

	internal unsafe static void bedx(OCAS.KGenPtsOnSrf* gen, double d)
	{
		*(double*)((nint)gen + 232) = d;
	}

	internal unsafe static void bedy(OCAS.KGenPtsOnSrf* gen, double d)
	{
		*(double*)((nint)gen + 240) = d;
	}

	internal static void bedz()
	{
		ajow = Math.Sqrt(2.0);
	}

	internal static void beea()
	{
		ajoo = Math.Sqrt(3.0);
	}

	internal static void beeb()
	{
		ajou = 1.0 / ajow;
	}

	internal static void beec()
	{
		ajor = (float)ajpo;
	}

	internal static void beed()
	{
		ajoq = (float)ajpm;
	}

	internal static void beee()
	{
		ajpq = (float)ajog;
	}

	internal static void beef()
	{
		ajok = (float)ajpb;
	}

	internal unsafe static DBs.KV7NPt* beej(oc* points, uint i)
	{
		return (DBs.KV7NPt*)(*(int*)((nint)points + 16) + (int)(i * 200 - 200));
	}

	internal static void beek()
	{
		ajqp = Math.Sqrt(2.0);
	}

	internal static void beel()
	{
		ajqh = Math.Sqrt(3.0);
	}

	internal static void beem()
	{
		ajqn = 1.0 / ajqp;
	}

	internal static void been()
	{
		ajqk = (float)ajrh;
	}

	internal static void beeo()
	{
		ajqj = (float)ajrf;
	}

	internal static void beep()
	{
		ajrj = (float)ajpz;
	}

	internal static void beeq()
	{
		ajqd = (float)ajqu;
	}

	internal static void beer()
	{
		ajsv = Math.Sqrt(2.0);
	}

	internal static void bees()
	{
		ajsn = Math.Sqrt(3.0);
	}

	internal static void beet()
	{
		ajst = 1.0 / ajsv;
	}

	internal static void beeu()
	{
		ajsq = (float)ajtn;
	}

	internal static void beev()
	{
		ajsp = (float)ajtl;
	}

	internal static void beew()
	{
		ajtp = (float)ajsf;
	}

	internal static void beex()
	{
		ajsj = (float)ajta;
	}

	/// <summary>
	/// The setter writes the double at offset 32 and returns the same address cast to KV3.
	/// </summary>
	internal unsafe static KV3* beez(KV4* vec, double v)
	{
		*(double*)((nint)vec + 32) = v;
		return (KV3*)vec;
	}

	internal unsafe static double beez(KV4* vec)
	{
		return *(double*)((nint)vec + 32);
	}

	internal unsafe static void befb(DBs.KQDBEle* element, KV3* xyz)
	{
		// The element holds a pointer at offset 1004 to three consecutive doubles, which are
		// copied into the offsets 8, 16 and 24 of xyz.
		double* coords = (double*)(*(int*)((nint)element + 1004));
		*(double*)((nint)xyz + 8) = *coords;
		*(double*)((nint)xyz + 16) = *(double*)((nint)coords + 8);
		*(double*)((nint)xyz + 24) = *(double*)((nint)coords + 16);
	}

	internal unsafe static KV4* befc(yv* list, uint i)
	{
		// These records are 40 bytes and 1-based, so i = 2 is at offset 40.
		return (KV4*)(*(int*)((nint)list + 16) + (int)(i * 40 - 40));
	}

	internal static void befd()
	{
		ajun = Math.Sqrt(2.0);
	}

	internal static void befe()
	{
		ajuf = Math.Sqrt(3.0);
	}

	internal static void beff()
	{
		ajul = 1.0 / ajun;
	}

	internal static void befg()
	{
		ajui = (float)ajvf;
	}

	internal static void befh()
	{
		ajuh = (float)ajvd;
	}

	internal static void befi()
	{
		ajvh = (float)ajtx;
	}

	internal static void befj()
	{
		ajub = (float)ajus;
	}

	/// <summary>
	/// Reads red, green and blue from the color stored at offset 24 of props.
	/// </summary>
	internal unsafe static void befn(AIS_GroupedShapeProps* props, double* r, double* g, double* b)
	{
		AIS_GroupedShapeProps* color = (AIS_GroupedShapeProps*)((nint)props + 24);
		*r = bihw((Quantity_Color*)color);
		*g = bihv((Quantity_Color*)color);
		*b = bihu((Quantity_Color*)color);
	}

	internal unsafe static void befo(AIS_GroupedShapeProps* props, double* r, double* g, double* b)
	{
		// When the byte at offset 64 is set, the color is read from the start of props; otherwise
		// it comes from offset 24, as in befn.
		if (*(byte*)((nint)props + 64) != 0)
		{
			*r = bihw((Quantity_Color*)props);
			*g = bihv((Quantity_Color*)props);
			*b = bihu((Quantity_Color*)props);
		}
		else
		{
			AIS_GroupedShapeProps* color = (AIS_GroupedShapeProps*)((nint)props + 24);
			*r = bihw((Quantity_Color*)color);
			*g = bihv((Quantity_Color*)color);
			*b = bihu((Quantity_Color*)color);
		}
	}
}
