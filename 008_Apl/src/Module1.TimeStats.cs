/*
 * Most of these methods are one-line static initializers. They store Math.Sqrt(2.0) or
 * Math.Sqrt(3.0), the reciprocal of another field, a double narrowed to float, or a double scaled
 * by 1/60 into module-level fields. The rest are unsafe helpers that read and write native structs
 * at fixed byte offsets. Among them are a growable array of 4-byte pointer slots addressed by
 * 1-based index, a doubly linked list that is walked, counted and checked for consistency, and
 * tick-based lap timers that add elapsed time into accumulators. The reciprocal initializers read
 * fields set by the square-root initializers, so they must run afterwards.
 */
using System;

internal partial class Module1
{
	internal static void ayny()
	{
		ruf = Math.Sqrt(3.0);
	}

	internal static void aynz()
	{
		// Divides 1.0 by whatever run currently holds. If run is still 0.0, the double division
		// yields +Infinity rather than throwing.
		rul = 1.0 / run;
	}

	internal static void ayoa()
	{
		// The cast rounds the double to the nearest single-precision value, so rui can differ from
		// rvf in its low digits.
		rui = (float)rvf;
	}

	internal static void ayob()
	{
		ruh = (float)rvd;
	}

	internal static void ayoc()
	{
		rvh = (float)rtx;
	}

	internal static void ayod()
	{
		ruc = (float)rus;
	}

	internal unsafe static void ayoe(DBs.KQName* self, DBs.DBsU u)
	{
		// Only the first non-zero value sticks. Once the int at offset 44 is non-zero, later calls
		// leave it unchanged.
		if (*(int*)((byte*)self + 44) == 0)
		{
			*(int*)((byte*)self + 44) = (int)u;
		}
	}

	internal unsafe static DBs.KQDBsName** ayog(apm* self, uint i)
	{
		// The index is 1-based: slot i lives at data + (i - 1) * 4. For example, i = 3 gives byte
		// offset 8 from the array start held at offset 16. An i of 0 points 4 bytes before the
		// array.
		return (DBs.KQDBsName**)(*(int*)((byte*)self + 16) + (int)(i * 4u) - 4);
	}

	internal unsafe static uint ayoh(apm* self, uint len)
	{
		// Offset 8 holds the capacity in slots. Growth happens only when len exceeds it, and the
		// capacity after any resize is returned.
		if (len > (uint)*(int*)((byte*)self + 8))
		{
			ayoi(self, len);
		}
		return (uint)*(int*)((byte*)self + 8);
	}

	/// <summary>
	/// Reallocates the slot array at offset 16 and sets the capacity at offset 8. The element count
	/// at offset 4 is read but never written here.
	/// </summary>
	internal unsafe static void ayoi(apm* self, uint len)
	{
		DBs.KQDBsName** oldData = (DBs.KQDBsName**)*(int*)((byte*)self + 16);
		DBs.KQDBsName** newData = null;
		uint capacity = 0u;
		uint copyCount = 0u;
		// Shrink path, taken when the requested length is below the current capacity. With len = 0
		// no new block is made: capacity stays 0 and the array pointer becomes null.
		if (len < (uint)*(int*)((byte*)self + 8))
		{
			if (len > 0u)
			{
				capacity = len;
				uint count = (uint)*(int*)((byte*)self + 4);
				// Copies the smaller of len and the current count. For example, capacity 10, count
				// 6 and len 4 copy 4 slots.
				if (len < count)
				{
					copyCount = len;
				}
				else
				{
					copyCount = count;
				}
				uint byteCount;
				// len << 2 would overflow 32 bits above 1073741823 slots, so the byte count is
				// clamped to uint.MaxValue instead.
				if (len <= 1073741823u)
				{
					byteCount = len << 2;
				}
				else
				{
					byteCount = uint.MaxValue;
				}
				newData = (DBs.KQDBsName**)@new(byteCount);
			}
		}
		else
		{
			// Grow path: len is rounded up to the next multiple of the growth step stored at
			// offset 12.
			uint growBy = (uint)*(int*)((byte*)self + 12);
			uint rounded;
			if (len % growBy == 0u)
			{
				rounded = len;
			}
			else
			{
				// Example with growBy = 4: len = 5 gives (5 / 4 + 1) * 4 = 8, and len = 8 stays 8.
				rounded = (len / growBy + 1u) * growBy;
			}
			// The new capacity is at least one growth step. With growBy = 16 and len = 3, rounded
			// is already 16, so capacity is 16.
			if (growBy > rounded)
			{
				capacity = growBy;
			}
			else
			{
				capacity = rounded;
			}
			uint byteCount;
			if (capacity <= 1073741823u)
			{
				byteCount = capacity << 2;
			}
			else
			{
				byteCount = uint.MaxValue;
			}
			newData = (DBs.KQDBsName**)@new(byteCount);
			// When growing, every existing element is carried over.
			copyCount = (uint)*(int*)((byte*)self + 4);
		}
		if (newData != null && copyCount > 0u)
		{
			byte* target = (byte*)newData;
			byte* source = (byte*)oldData;
			uint remaining = copyCount;
			// A do-while loop is safe here because the guard above ensures copyCount is at least
			// 1. Each pass moves one 4-byte pointer slot.
			do
			{
				*(int*)target = *(int*)source;
				target += 4;
				source += 4;
				remaining -= 1u;
			}
			while (remaining > 0u);
		}
		// This check still sees the old capacity, because the field at offset 8 is only updated
		// afterwards. The old block is released whenever a new one was made, the array shrank, or
		// a capacity was set.
		if (newData != null || len < (uint)*(int*)((byte*)self + 8) || capacity != 0u)
		{
			delete((void*)oldData);
		}
		*(int*)((byte*)self + 16) = (int)newData;
		*(int*)((byte*)self + 8) = (int)capacity;
	}

	internal unsafe static KString* ayol(app* self, DBs.KQDBsName* key)
	{
		// Looks up the key's position with ayon and hands that result to ayoq, so the returned
		// string pointer is whatever ayoq yields for that position.
		return ayoq(self, ayon((apl*)self, key));
	}

	internal unsafe static uint ayom(apl* self, DBs.KQDBsName* key)
	{
		return ayon(self, key);
	}

	internal unsafe static KString** ayor(az* self, uint i)
	{
		return (KString**)(*(int*)((byte*)self + 16) + (int)(i * 4u) - 4);
	}

	/// <summary>
	/// Subtracts l from the count at offset 4 and returns the new count. The capacity and the
	/// stored slots are left untouched.
	/// </summary>
	internal unsafe static uint ayos(az* self, uint l)
	{
		*(int*)((byte*)self + 4) -= (int)l;
		return (uint)*(int*)((byte*)self + 4);
	}

	internal unsafe static uint ayot(bc* self, uint slot)
	{
		// Passes slot as both ends of the range, so ayoy works on that single slot.
		return ayoy(self, slot, slot);
	}

	internal unsafe static uint ayou(apl* self, uint slot)
	{
		// Same single-slot form for ayoz.
		return ayoz(self, slot, slot);
	}

	internal unsafe static DBs.KQDBsName** ayow(apm* self, uint i)
	{
		return (DBs.KQDBsName**)(*(int*)((byte*)self + 16) + (int)(i * 4u) - 4);
	}

	internal unsafe static DBs.KQDBsName** aypb(apm* self, uint i)
	{
		return (DBs.KQDBsName**)(*(int*)((byte*)self + 16) + (int)(i * 4u) - 4);
	}

	internal unsafe static uint aypc(apm* self, uint l)
	{
		*(int*)((byte*)self + 4) -= (int)l;
		return (uint)*(int*)((byte*)self + 4);
	}

	internal unsafe static void aypf(apl* self, DBs.KQDBsName* key)
	{
		// When the flag byte at offset 6 is non-zero, a key that ayon already finds (a non-zero
		// result) is reported through LogFatalError with code 1.
		if (*(byte*)((byte*)self + 6) != 0 && ayon(self, key) != 0u)
		{
			LogFatalError(DrareNoClassId.FileSysInterface, 1, 0);
		}
	}

	internal unsafe static bool ayph(apl* self, DBs.KQDBsName* key)
	{
		// Treats any non-zero ayon result as the key being present.
		return ayon(self, key) != 0u;
	}

	internal unsafe static uint aypk(apm* self)
	{
		// Appends one slot. The new count is computed first so that the array grows before the
		// count at offset 4 is raised.
		uint num = (uint)(*(int*)((byte*)self + 4) + 1);
		if (num > (uint)*(int*)((byte*)self + 8))
		{
			ayoi(self, num);
		}
		*(int*)((byte*)self + 4) = (int)num;
		// The returned count is also the 1-based index of the new slot, ready for ayog, ayow or
		// aypb.
		return num;
	}

	internal static void aypl()
	{
		rwp = Math.Sqrt(2.0);
	}

	internal static void aypm()
	{
		rwc = Math.Sqrt(3.0);
	}

	internal static void aypn()
	{
		// Relies on aypl having already set rwp to Math.Sqrt(2.0). In that order rwn becomes about
		// 0.70710678.
		rwn = 1.0 / rwp;
	}

	internal static void aypo()
	{
		rwi = (float)rxp;
	}

	internal static void aypp()
	{
		rwe = (float)rxm;
	}

	internal static void aypq()
	{
		rxr = (float)rvt;
	}

	internal static void aypr()
	{
		rvx = (float)rwu;
	}

	internal static void ayps()
	{
		rwg = rwf;
	}

	internal static void aypt()
	{
		// Scales rxm by one sixtieth. For example, rxm = 120 gives 2.
		rvy = rxm * (1.0 / 60.0);
	}

	internal static void aypu()
	{
		rwk = rxm * (1.0 / 60.0);
	}

	internal unsafe static void aypx(KQDasPos* self)
	{
		*(int*)((byte*)self + 172) = 0;
	}

	internal static void aypz()
	{
		rzo = Math.Sqrt(2.0);
	}

	internal static void ayqa()
	{
		rzb = Math.Sqrt(3.0);
	}

	internal static void ayqb()
	{
		rzm = 1.0 / rzo;
	}

	internal static void ayqc()
	{
		rzh = (float)sal;
	}

	internal static void ayqd()
	{
		rzd = (float)sai;
	}

	internal static void ayqe()
	{
		san = (float)ryt;
	}

	internal static void ayqf()
	{
		ryx = (float)rzt;
	}

	internal static void ayqg()
	{
		rzf = rze;
	}

	internal static void ayqh()
	{
		ryy = sai * (1.0 / 60.0);
	}

	internal static void ayqi()
	{
		rzj = sai * (1.0 / 60.0);
	}

	internal static bool StringNotEmpty(GSys.GSysString s)
	{
		// The cast to object makes this a reference null test that bypasses any == overload on
		// GSysString. A null string and a zero-length Value both give false.
		return (object)s != null && s.Value.Length > 0;
	}

	internal unsafe static KNStr* ayqj(KNStr* self)
	{
		*(sbyte*)((byte*)self + 32) = 1;
		return self;
	}

	internal static void ayqk()
	{
		sbk = Math.Sqrt(2.0);
	}

	internal static void ayql()
	{
		sbb = Math.Sqrt(3.0);
	}

	internal static void ayqm()
	{
		sbi = 1.0 / sbk;
	}

	internal static void ayqn()
	{
		sbf = (float)scc;
	}

	internal static void ayqo()
	{
		sbe = (float)sca;
	}

	internal static void ayqp()
	{
		sce = (float)sau;
	}

	internal static void ayqq()
	{
		say = (float)sbp;
	}

	internal static void ayqr()
	{
		sdc = Math.Sqrt(2.0);
	}

	internal static void ayqs()
	{
		sct = Math.Sqrt(3.0);
	}

	internal static void ayqt()
	{
		scz = 1.0 / sdc;
	}

	internal static void ayqu()
	{
		scw = (float)sdw;
	}

	internal static void ayqv()
	{
		scv = (float)sdu;
	}

	internal static void ayqw()
	{
		sdy = (float)scm;
	}

	internal static void ayqx()
	{
		scq = (float)sdh;
	}

	internal static void ayqy()
	{
		sfc = Math.Sqrt(2.0);
	}

	internal static void ayqz()
	{
		ses = Math.Sqrt(3.0);
	}

	internal static void ayra()
	{
		sfa = 1.0 / sfc;
	}

	internal static void ayrb()
	{
		sex = (float)sfu;
	}

	internal static void ayrc()
	{
		sew = (float)sfs;
	}

	internal static void ayrd()
	{
		sfw = (float)sei;
	}

	internal static void ayre()
	{
		sen = (float)sfh;
	}

	internal static void ayrf()
	{
		sgu = Math.Sqrt(2.0);
	}

	internal static void ayrg()
	{
		sgk = Math.Sqrt(3.0);
	}

	internal static void ayrh()
	{
		sgr = 1.0 / sgu;
	}

	internal static void ayri()
	{
		sgo = (float)shm;
	}

	internal static void ayrj()
	{
		sgn = (float)shk;
	}

	internal static void ayrk()
	{
		sho = (float)sgd;
	}

	internal static void ayrl()
	{
		sgh = (float)sgz;
	}

	internal static void ayrm()
	{
		sjg = Math.Sqrt(2.0);
	}

	internal static void ayrn()
	{
		six = Math.Sqrt(3.0);
	}

	internal static void ayro()
	{
		sje = 1.0 / sjg;
	}

	internal static void ayrp()
	{
		sja = (float)skj;
	}

	internal static void ayrq()
	{
		siz = (float)skb;
	}

	internal static void ayrr()
	{
		skl = (float)sio;
	}

	internal static void ayrs()
	{
		sit = (float)sjm;
	}

	internal unsafe static KNStr* ayrw(KNStr* self)
	{
		*(sbyte*)((byte*)self + 33) = 1;
		*(sbyte*)((byte*)self + 32) = 0;
		return self;
	}

	internal unsafe static void aysc(KQDasDfq* self, KStringList* qDasText)
	{
		// Passes the list embedded at offset 84 of self, not a pointer stored there, as the second
		// argument of bhle.
		bhle(qDasText, (KStringList*)((byte*)self + 84));
	}

	internal unsafe static void aysd(KQDasDfq* self)
	{
		bhlr(self);
	}

	internal unsafe static bool aysf(KQDasPos* self)
	{
		return *(int*)((byte*)self + 172) != 0;
	}

	internal unsafe static void aysh(bd* self, KString* s, int i)
	{
		// arlr finds the node for index i. A missing node is logged as fatal with code 1.
		bd.KLPtr* node = arlr(self, i);
		if (node == null)
		{
			LogFatalError(DrareNoClassId.FileSysDX, 1, 0);
		}
		*(int*)((byte*)self + 12) = (int)node;
		if (node == null)
		{
			// Reached only if LogFatalError returns for a null node. In that case s goes to arlp
			// instead of being assigned.
			arlp(self, s);
		}
		else
		{
			// The node's string pointer is at offset 12 of the node. StringAssign copies s into
			// that existing string.
			StringAssign((KString*)*(int*)((byte*)node + 12), s);
		}
	}

	internal unsafe static void aysk(bbh* self, KQDasValue* s)
	{
	}

	internal unsafe static void aysm(bbh* self)
	{
		// Offset 4 holds the list head. The loop below ends only when aysp, or something it calls,
		// leaves that head at zero.
		if (*(int*)((byte*)self + 4) != 0)
		{
			bbh* current = (bbh*)((byte*)self + 12);
			do
			{
				// Each pass first checks the links with aysq, then records the current head at
				// offset 12 and lets aysp act on it.
				aysq(self);
				*(int*)current = *(int*)((byte*)self + 4);
				aysp(self);
			}
			while (*(int*)((byte*)self + 4) != 0);
		}
	}

	internal unsafe static void aysn(bbh* self)
	{
		*(int*)((byte*)self + 32) = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 20) = 0;
	}

	internal unsafe static void ayso(bbh* self)
	{
		*(int*)((byte*)self + 12) = *(int*)((byte*)self + 4);
		aysp(self);
	}

	/// <summary>
	/// Checks a doubly linked list in which each node keeps its previous pointer at offset 4 and
	/// its next pointer at offset 8. The list header keeps the head at offset 4 and the tail at
	/// offset 8. Each broken rule is logged as fatal with codes 1 to 4.
	/// </summary>
	internal unsafe static void aysq(bbh* self)
	{
		uint head = (uint)*(int*)((byte*)self + 4);
		if (head != 0u)
		{
			bbh.KLPtr* node = (bbh.KLPtr*)head;
			bbh.KLPtr* next = (bbh.KLPtr*)*(int*)((byte*)node + 8);
			bbh.KLPtr* last = node;
			// The head must have no previous node.
			if (*(int*)((byte*)node + 4) != 0)
			{
				LogFatalError(DrareNoClassId.MathKernel_Base, 1, 0);
			}
			if (next != null)
			{
				// For each node, its previous node must point forward to it, and its next node
				// must point back to it.
				do
				{
					// last trails node, so when next becomes null, last is the final node. For
					// nodes A, B and C, the passes check A, B and C, and last ends as C.
					last = node;
					bbh.KLPtr* previous = (bbh.KLPtr*)*(int*)((byte*)node + 4);
					next = (bbh.KLPtr*)*(int*)((byte*)node + 8);
					if (previous != null && (int)node != *(int*)((byte*)previous + 8))
					{
						LogFatalError(DrareNoClassId.MathKernel_Base, 2, 0);
					}
					if (next != null && (int)node != *(int*)((byte*)next + 4))
					{
						LogFatalError(DrareNoClassId.MathKernel_Base, 3, 0);
					}
					node = next;
				}
				while (next != null);
			}
			// A single-node list skips the loop. In that case the head itself must equal the tail
			// stored at offset 8.
			if ((int)last != *(int*)((byte*)self + 8))
			{
				LogFatalError(DrareNoClassId.MathKernel_Base, 4, 0);
			}
		}
	}

	internal unsafe static bool aysr(bbh* self)
	{
		return *(int*)((byte*)self + 4) == 0;
	}

	/// <summary>
	/// Counts nodes by following next pointers from the head until null. It takes linear time and
	/// returns 0 for an empty list.
	/// </summary>
	internal unsafe static uint ayss(bbh* self)
	{
		uint num = 0u;
		bbh.KLPtr* node = (bbh.KLPtr*)*(int*)((byte*)self + 4);
		if (node != null)
		{
			do
			{
				num += 1u;
				node = (bbh.KLPtr*)*(int*)((byte*)node + 8);
			}
			while (node != null);
		}
		return num;
	}

	/// <summary>
	/// Same walk as ayss, giving the same count.
	/// </summary>
	internal unsafe static uint ayst(bbh* self)
	{
		uint num = 0u;
		bbh.KLPtr* node = (bbh.KLPtr*)*(int*)((byte*)self + 4);
		if (node != null)
		{
			do
			{
				num += 1u;
				node = (bbh.KLPtr*)*(int*)((byte*)node + 8);
			}
			while (node != null);
		}
		return num;
	}

	internal static void aysu()
	{
		sll = Math.Sqrt(2.0);
	}

	internal static void aysv()
	{
		sld = Math.Sqrt(3.0);
	}

	internal static void aysw()
	{
		slj = 1.0 / sll;
	}

	internal static void aysx()
	{
		slg = (float)smd;
	}

	internal static void aysy()
	{
		slf = (float)smb;
	}

	internal static void aysz()
	{
		smf = (float)skw;
	}

	internal static void ayta()
	{
		sla = (float)slq;
	}

	internal static void aytb()
	{
		snc = Math.Sqrt(2.0);
	}

	internal static void aytc()
	{
		smt = Math.Sqrt(3.0);
	}

	internal static void aytd()
	{
		smz = 1.0 / snc;
	}

	internal static void ayte()
	{
		smw = (float)snw;
	}

	internal static void aytf()
	{
		smv = (float)snu;
	}

	internal static void aytg()
	{
		sny = (float)smm;
	}

	internal static void ayth()
	{
		smq = (float)sni;
	}

	internal unsafe static double axgi(KV2* self)
	{
		return *(double*)((byte*)self + 8);
	}

	internal unsafe static double axgj(KV2* self)
	{
		return *(double*)((byte*)self + 16);
	}

	/// <summary>
	/// Stores the item's pointer in the handle and then calls bgwo on the handle. A null anItem
	/// stores the constant -16973824 instead of zero, the same value avwt writes.
	/// </summary>
	internal unsafe static Handle_TColgp_HArray1OfPnt* auuq(Handle_TColgp_HArray1OfPnt* self, TColgp_HArray1OfPnt* anItem)
	{
		*(int*)self = (anItem != null) ? (int)(Standard_Transient*)anItem : -16973824;
		bgwo((Handle_Standard_Transient*)self);
		return self;
	}

	internal unsafe static TColgp_HArray1OfPnt* aytk(Handle_TColgp_HArray1OfPnt* self)
	{
		// Returns the stored pointer without calling bgwo or bgwp, so the handle is not touched.
		return (TColgp_HArray1OfPnt*)*(int*)self;
	}

	internal unsafe static Handle_Geom_SurfaceOfRevolution* auvb(Handle_Geom_SurfaceOfRevolution* self, Geom_SurfaceOfRevolution* anItem)
	{
		*(int*)self = (anItem != null) ? (int)(Standard_Transient*)anItem : -16973824;
		bgwo((Handle_Standard_Transient*)self);
		return self;
	}

	internal unsafe static void aytn(Handle_TColgp_HArray1OfPnt* self)
	{
		bgwp((Handle_Standard_Transient*)self);
	}

	internal unsafe static void ayto(Handle_Geom_SurfaceOfRevolution* self)
	{
		bgwp((Handle_Standard_Transient*)self);
	}

	internal unsafe static K2DActPnt* aytp(za* self, uint i)
	{
		// Elements here are 64 bytes and indexed from 1. For example, i = 2 gives byte offset 64
		// from the array start held at offset 16.
		return (K2DActPnt*)(*(int*)((byte*)self + 16) + (int)(i * 64u) - 64);
	}

	internal static void aytq()
	{
		spe = Math.Sqrt(2.0);
	}

	internal static void aytr()
	{
		sop = Math.Sqrt(3.0);
	}

	internal static void ayts()
	{
		spc = 1.0 / spe;
	}

	internal static void aytt()
	{
		sow = (float)sqh;
	}

	internal static void aytu()
	{
		sor = (float)sqd;
	}

	internal static void aytv()
	{
		sqj = (float)sof;
	}

	internal static void aytw()
	{
		soj = (float)spl;
	}

	internal static void aytx()
	{
		sou = sos;
	}

	internal static void ayty()
	{
		sok = sqd * (1.0 / 60.0);
	}

	internal static void aytz()
	{
		soy = sqd * (1.0 / 60.0);
	}

	internal unsafe static OCAS.KOCStrip* ayua(OCAS.KOCStrip* self)
	{
		bhas((TCollection_BaseSequence*)self);
		return self;
	}

	internal unsafe static void ayub(OCAS.KOCStrip* self)
	{
		bhat((TopTools_SequenceOfShape*)self);
	}

	internal unsafe static void ayuc(OCAS.KOCStrip* self, TopoDS_Shape* shp, uint idx)
	{
		// Copies the shape at 1-based position idx into shp field by field. bgwn sets the
		// transient pointer, bgwk sets the location list at offset 4, and the int at offset 8 is
		// copied directly.
		TopoDS_Shape* s = bhdo((TopTools_SequenceOfShape*)self, (int)idx);
		bgwn((Handle_Standard_Transient*)shp, (Standard_Transient*)*(int*)s);
		bgwk((TopLoc_SListOfItemLocation*)((byte*)shp + 4), (TopLoc_SListOfItemLocation*)((byte*)s + 4));
		*(int*)((byte*)shp + 8) = *(int*)((byte*)s + 8);
	}

	internal unsafe static uint ayud(OCAS.KOCStrip* self)
	{
		return (uint)*(int*)((byte*)self + 16);
	}

	internal unsafe static Handle_AIS_ConstructShape* avwt(Handle_AIS_ConstructShape* self)
	{
		*(int*)self = -16973824;
		return self;
	}

	internal unsafe static TopoDS_Shape* ayul(OCAS.KOCAISConstructShape* self)
	{
		// Returns the address of the shape embedded at offset 8, not a copy. It stays valid only
		// as long as self does.
		return (TopoDS_Shape*)((byte*)self + 8);
	}

	internal unsafe static void ayun(Handle_AIS_ConstructShape* self)
	{
		bgwp((Handle_Standard_Transient*)self);
	}

	internal static void ayuo()
	{
		sru = Math.Sqrt(2.0);
	}

	internal static void ayup()
	{
		srh = Math.Sqrt(3.0);
	}

	internal static void ayuq()
	{
		srs = 1.0 / sru;
	}

	internal static void ayur()
	{
		srn = (float)ssq;
	}

	internal static void ayus()
	{
		srj = (float)ssn;
	}

	internal static void ayut()
	{
		sss = (float)sqw;
	}

	internal static void ayuu()
	{
		sra = (float)srz;
	}

	internal unsafe static KD3* bizr(KD3* self, KT33* transform)
	{
		return bgzh(self, transform);
	}

	internal unsafe static KV3* bizs(K3DP* self, KT33* transform)
	{
		return bgzd(self, transform);
	}

	internal unsafe static double axfw(DBs.KQBaseAPt* self)
	{
		return axfv((DBs.KQBaseANPt*)self);
	}

	internal static void ayuv()
	{
		srl = srk;
	}

	internal static void ayuw()
	{
		srb = ssn * (1.0 / 60.0);
	}

	internal static void ayux()
	{
		srp = ssn * (1.0 / 60.0);
	}

	internal unsafe static K3DActPnt* ayuy(K3DActPnt* self, KT33* t)
	{
		// Transforms the point at offset 16 with bgzd and the direction at offset 88 with bgzh.
		// Both are changed in place, and self is returned for chaining.
		bgzd((K3DP*)((byte*)self + 16), t);
		bgzh((KD3*)((byte*)self + 88), t);
		return self;
	}

	internal unsafe static K3DActPnt* bizv(K3DActPnt* self, KT33* t)
	{
		// Same body as ayuy: the point at offset 16 and the direction at offset 88 are transformed
		// in place.
		bgzd((K3DP*)((byte*)self + 16), t);
		bgzh((KD3*)((byte*)self + 88), t);
		return self;
	}

	internal unsafe static void ayuz(OCAS.KOCGroup* self)
	{
		*(sbyte*)((byte*)self + 84) = 0;
	}

	internal unsafe static KT33* ayva(KQDMEXeEng* self)
	{
		// Reads the pointer stored at offset 1016. The transform itself is not copied.
		return (KT33*)*(int*)((byte*)self + 1016);
	}

	internal unsafe static void ayvb(OCAS.KOCColorTable* self, double r)
	{
		// This method and the four that follow set limits 1 to 5 of the color table through
		// ColorTableSetLimit.
		ColorTableSetLimit(self, 1u, r);
	}

	internal unsafe static void ayvc(OCAS.KOCColorTable* self, double r)
	{
		ColorTableSetLimit(self, 2u, r);
	}

	internal unsafe static void ayvd(OCAS.KOCColorTable* self, double r)
	{
		ColorTableSetLimit(self, 3u, r);
	}

	internal unsafe static void ayve(OCAS.KOCColorTable* self, double r)
	{
		ColorTableSetLimit(self, 4u, r);
	}

	internal unsafe static void ayvf(OCAS.KOCColorTable* self, double r)
	{
		ColorTableSetLimit(self, 5u, r);
	}

	internal static void ayvg()
	{
		stu = Math.Sqrt(2.0);
	}

	internal static void ayvh()
	{
		stk = Math.Sqrt(3.0);
	}

	internal static void ayvi()
	{
		sts = 1.0 / stu;
	}

	internal static void ayvj()
	{
		sto = (float)suo;
	}

	internal static void ayvk()
	{
		stn = (float)sum;
	}

	internal static void ayvl()
	{
		suq = (float)stc;
	}

	internal static void ayvm()
	{
		sth = (float)sua;
	}

	internal static void ayvn()
	{
		svu = Math.Sqrt(2.0);
	}

	internal static void ayvo()
	{
		svh = Math.Sqrt(3.0);
	}

	internal static void ayvp()
	{
		svs = 1.0 / svu;
	}

	internal static void ayvq()
	{
		svn = (float)swq;
	}

	internal static void ayvr()
	{
		svj = (float)swn;
	}

	internal static void ayvs()
	{
		sws = (float)suz;
	}

	internal static void ayvt()
	{
		svd = (float)svz;
	}

	internal static void ayvu()
	{
		svl = svk;
	}

	internal static void ayvv()
	{
		sve = swn * (1.0 / 60.0);
	}

	internal static void ayvw()
	{
		svp = swn * (1.0 / 60.0);
	}

	internal static void ayvx()
	{
		sxo = Math.Sqrt(2.0);
	}

	internal static void ayvy()
	{
		sxg = Math.Sqrt(3.0);
	}

	internal static void ayvz()
	{
		sxm = 1.0 / sxo;
	}

	internal static void aywa()
	{
		sxj = (float)syg;
	}

	internal static void aywb()
	{
		sxi = (float)sye;
	}

	internal static void aywc()
	{
		syi = (float)swz;
	}

	internal static void aywd()
	{
		sxd = (float)sxt;
	}

	internal static void aywe()
	{
		szg = Math.Sqrt(2.0);
	}

	internal static void aywf()
	{
		syy = Math.Sqrt(3.0);
	}

	internal static void aywg()
	{
		sze = 1.0 / szg;
	}

	internal static void aywh()
	{
		szb = (float)szy;
	}

	internal static void aywi()
	{
		sza = (float)szw;
	}

	internal static void aywj()
	{
		taa = (float)syr;
	}

	internal static void aywk()
	{
		syv = (float)szl;
	}

	internal static void aywl()
	{
		tbd = Math.Sqrt(2.0);
	}

	internal static void aywm()
	{
		taq = Math.Sqrt(3.0);
	}

	internal static void aywn()
	{
		tbb = 1.0 / tbd;
	}

	internal static void aywo()
	{
		taw = (float)tcb;
	}

	internal static void aywp()
	{
		tas = (float)tby;
	}

	internal static void aywq()
	{
		tcd = (float)tai;
	}

	internal static void aywr()
	{
		tam = (float)tbi;
	}

	internal static void ayws()
	{
		tau = tat;
	}

	internal static void aywt()
	{
		tan = tby * (1.0 / 60.0);
	}

	internal static void aywu()
	{
		tay = tby * (1.0 / 60.0);
	}

	internal static void aywv()
	{
		tcz = Math.Sqrt(2.0);
	}

	internal static void ayww()
	{
		tcr = Math.Sqrt(3.0);
	}

	internal static void aywx()
	{
		tcx = 1.0 / tcz;
	}

	internal static void aywy()
	{
		tcu = (float)tdr;
	}

	internal static void aywz()
	{
		tct = (float)tdp;
	}

	internal static void ayxa()
	{
		tdt = (float)tck;
	}

	internal static void ayxb()
	{
		tco = (float)tde;
	}

	internal static void ayxc()
	{
		tep = Math.Sqrt(2.0);
	}

	internal static void ayxd()
	{
		teh = Math.Sqrt(3.0);
	}

	internal static void ayxe()
	{
		ten = 1.0 / tep;
	}

	internal static void ayxf()
	{
		tek = (float)tff;
	}

	internal static void ayxg()
	{
		tej = (float)tfd;
	}

	internal static void ayxh()
	{
		tfh = (float)tec;
	}

	internal static void ayxi()
	{
		tef = (float)teu;
	}

	internal unsafe static void ayxk()
	{
		// Runs the same bhmk(ayxj()) call as SwitchToIppServer.
		bhmk(ayxj());
	}

	internal static void SaveAllGUIs()
	{
		GetMainUI().SaveMainUIState();
	}

	internal unsafe static void SwitchToIppServer()
	{
		bhmk(ayxj());
	}

	internal static void ayxl()
	{
		thg = Math.Sqrt(2.0);
	}

	internal static void ayxm()
	{
		tgn = Math.Sqrt(3.0);
	}

	internal static void ayxn()
	{
		thd = 1.0 / thg;
	}

	internal static void ayxo()
	{
		tgx = (float)tiq;
	}

	internal static void ayxp()
	{
		tgp = (float)til;
	}

	internal static void ayxq()
	{
		tit = (float)tge;
	}

	internal static void ayxr()
	{
		tgi = (float)thm;
	}

	internal unsafe static void ayyd(KBoolXpr* self)
	{
	}

	internal unsafe static void ayyh(KBool* self)
	{
	}

	internal unsafe static int ayyi(DBs.KQDataBase* self)
	{
		return *(int*)((byte*)self + 16);
	}

	internal unsafe static void ayym(DBs.KQCommand* self)
	{
		// atmp runs on the statement embedded at offset 28 before the three fields are zeroed, so
		// it still sees their earlier values.
		atmp((DBs.KBaseStatement*)((byte*)self + 28));
		*(int*)((byte*)self + 48) = 0;
		*(int*)((byte*)self + 292) = 0;
		*(int*)((byte*)self + 32) = 0;
	}

	internal unsafe static bool ayyp(IppDME.KDMEKMG* self)
	{
		return *(byte*)((byte*)self + 1208) != 0;
	}

	internal unsafe static void ayyq(KQIp* self, int i)
	{
		*(int*)((byte*)self + 72) = i;
	}

	internal unsafe static void ayyr(KQIp* self, uint bvl)
	{
		*(int*)((byte*)self + 4) = (int)bvl;
	}

	internal unsafe static void ayyw(KSioDevTbl* self)
	{
		*(sbyte*)((byte*)self + 12) = 0;
	}

	internal unsafe static void ayyy(KQIpCycleTimes* self)
	{
		*(long*)((byte*)self + 104) = DateTimeTicks();
	}

	internal unsafe static void ayyz(KQIpCycleTimes* self)
	{
		// Closes a lap: the time since the mark is added to the total at offset 16, and the mark
		// moves to now. For example, mark 1000 and now 1500 add 500, and the mark becomes 1500.
		// Resetting the mark keeps consecutive laps from overlapping.
		long start = *(long*)((byte*)self + 104);
		*(long*)((byte*)self + 104) = DateTimeTicks();
		*(long*)((byte*)self + 16) += *(long*)((byte*)self + 104) - start;
	}

	internal unsafe static void ayza(KQIpCycleTimes* self)
	{
		// Same lap step, adding to the total at offset 24.
		long start = *(long*)((byte*)self + 104);
		*(long*)((byte*)self + 104) = DateTimeTicks();
		*(long*)((byte*)self + 24) += *(long*)((byte*)self + 104) - start;
	}

	internal unsafe static void ayzb(KQIpCycleTimes* self)
	{
		// Same lap step, adding to the total at offset 64.
		long start = *(long*)((byte*)self + 104);
		*(long*)((byte*)self + 104) = DateTimeTicks();
		*(long*)((byte*)self + 64) += *(long*)((byte*)self + 104) - start;
	}

	internal unsafe static void ayzc(KQIpCycleTimes* self)
	{
		*(long*)((byte*)self + 104) = DateTimeTicks();
	}

	internal unsafe static void ayzd(KQTimeStats* self)
	{
		*(long*)((byte*)self + 104) = DateTimeTicks();
	}

	internal unsafe static bool ayze(KQTimeStats* self)
	{
		// Hands the stats object to the cycle-time routine bhnc. This matches the timing methods
		// here, which use the same offsets 104, 16, 24 and 64 on both types.
		return bhnc((KQIpCycleTimes*)self);
	}

	internal unsafe static void ayzf(KQTimeStats* self)
	{
		// Lap into the total at offset 16, exactly as ayyz does for the cycle-time type.
		long start = *(long*)((byte*)self + 104);
		*(long*)((byte*)self + 104) = DateTimeTicks();
		*(long*)((byte*)self + 16) += *(long*)((byte*)self + 104) - start;
	}

	internal unsafe static void ayzg(KQTimeStats* self)
	{
		long start = *(long*)((byte*)self + 104);
		*(long*)((byte*)self + 104) = DateTimeTicks();
		*(long*)((byte*)self + 24) += *(long*)((byte*)self + 104) - start;
	}

	internal unsafe static void ayzh(KQTimeStats* self)
	{
		long start = *(long*)((byte*)self + 104);
		*(long*)((byte*)self + 104) = DateTimeTicks();
		*(long*)((byte*)self + 64) += *(long*)((byte*)self + 104) - start;
	}

	internal unsafe static void ayzi(KQTimeStats* self)
	{
		bhnd((KQIpCycleTimes*)self);
	}

	internal unsafe static void ayzj(KQHistory* self)
	{
		// Only when bhns reports true are the two embedded od structures, at offsets 36 and 8,
		// passed to aymu with 0.
		if (bhns(self))
		{
			aymu((od*)((byte*)self + 36), 0u);
			aymu((od*)((byte*)self + 8), 0u);
		}
	}

	internal unsafe static bool ayzk(KEnv* self)
	{
		return *(byte*)((byte*)self + 153) != 0;
	}

	internal static void ayzl()
	{
		tgr = tgq;
	}

	internal static void ayzm()
	{
		tgj = til * (1.0 / 60.0);
	}

	internal static void ayzn()
	{
		tgz = til * (1.0 / 60.0);
	}

	internal unsafe static bool ayzo(Cq_rab* self)
	{
		// True only when the int at offset 8 is exactly 1.
		return *(int*)((byte*)self + 8) == 1;
	}

	internal unsafe static void ayzp(Cq_rab* self)
	{
		*(int*)((byte*)self + 8) = *(int*)self;
	}

	internal unsafe static void ayzq(Cq_rab* self)
	{
		*(int*)((byte*)self + 8) = *(int*)((byte*)self + 16);
	}

	internal unsafe static void ayzs(KQBaseIpState* self, bool y)
	{
		*(bool*)((byte*)self + 92) = y;
	}

	internal unsafe static int ayzt(KQBaseIpState* self, int lword)
	{
		// Keeps only the bits set in 65311 and ignores the state. For example, 229 & 65311 gives
		// 5, because the bits worth 32, 64 and 128 are cleared.
		return lword & 65311;
	}

	internal unsafe static void ayzu(KQBaseIpState* self)
	{
		*(int*)((byte*)self + 604) = 0;
	}

	internal unsafe static void ayzv(KQBaseIpState* self)
	{
		*(int*)((byte*)self + 604) = *(int*)((byte*)self + 600);
	}

	internal unsafe static void ayzw(KQBaseIpState* self)
	{
		*(int*)((byte*)self + 604) |= 2;
	}

	internal unsafe static void ayzx(KQBaseIpState* self)
	{
		*(int*)((byte*)self + 604) &= 65311;
	}

	internal unsafe static void ayzy(KQBaseIpState* self)
	{
		*(int*)((byte*)self + 604) &= -5;
	}

	internal unsafe static void ayzz(KQBaseIpState* self)
	{
		*(int*)((byte*)self + 604) &= -9;
	}
}
