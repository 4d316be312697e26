/*
 * Supplies static helpers that work on structures through raw pointers at fixed byte offsets,
 * together with many parameterless initializers that fill static fields. Most of the pointer
 * helpers handle a block of six slots, numbered 1 to 6. Each slot holds a name, an int four bytes
 * past the name and another int 24 bytes past the name. The initializers come in groups, and
 * within a group a later setter reads a field that an earlier one wrote, so each group must run in
 * order. Two string helpers turn a cursor position into a line number or the text of a line, and
 * the remaining members are small constant-returning hooks, wrappers and constructors.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

unsafe partial class Module1
{
    /// <summary>
    /// Writes y as a one-byte bool at offset 5 of self.
    /// </summary>
    internal static void atuk(KQRelations* self, [MarshalAs(UnmanagedType.U1)] bool y)
    {
        *(bool*)((sbyte*)self + 5) = y;
    }
    /// <summary>
    /// Passes self to bgra as a plain KQDBObj, together with the KQDBSta type id that atur also
    /// returns.
    /// </summary>
    internal static void atuo(DBs.KQDBSta* self, DBs.DBsU u)
    {
        bgra((DBs.KQDBObj*)self, u, DBs.TypeId.QDaTy.QDaTy_KQDBSta);
    }
    internal static DBs.TypeId.QDaTy atur(DBs.KQDBSta* self)
    {
        return DBs.TypeId.QDaTy.QDaTy_KQDBSta;
    }
	/// <summary>
	/// Stores √2 (about 1.41421356) in ira. atvc divides by ira, so this must run before atvc.
	/// </summary>
	internal static void atva()
	{
		ira = System.Math.Sqrt((double)2f);
	}
	internal static void atvb()
	{
		iqs = System.Math.Sqrt((double)3f);
	}
	/// <summary>
	/// Stores 1/ira, about 0.70710678 once atva has run. If atva has not run, ira still holds its
	/// earlier value, and a default 0.0 would give positive infinity.
	/// </summary>
	internal static void atvc()
	{
		iqy = (1.0 / ira);
	}
	/// <summary>
	/// Narrows the double in irs to float. Precision beyond about seven significant digits is lost.
	/// </summary>
	internal static void atvd()
	{
		iqv = (float)irs;
	}
	internal static void atve()
	{
		iqu = (float)irq;
	}
	internal static void atvf()
	{
		iru = (float)iql;
	}
	internal static void atvg()
	{
		iqp = (float)irf;
	}
	/// <summary>
	/// Begins the same √2, √3 and 1/√2 sequence as atva–atvc, this time over ist, isl and isr. atvj
	/// depends on this running first.
	/// </summary>
	internal static void atvh()
	{
		ist = System.Math.Sqrt((double)2f);
	}
	internal static void atvi()
	{
		isl = System.Math.Sqrt((double)3f);
	}
	internal static void atvj()
	{
		isr = (1.0 / ist);
	}
	internal static void atvk()
	{
		iso = (float)itm;
	}
	internal static void atvl()
	{
		isn = (float)itk;
	}
	internal static void atvm()
	{
		ito = (float)ise;
	}
	internal static void atvn()
	{
		isi = (float)isy;
	}
	internal static void atvp()
	{
		ium = System.Math.Sqrt((double)2f);
	}
	internal static void atvq()
	{
		iue = System.Math.Sqrt((double)3f);
	}
	internal static void atvr()
	{
		iuk = (1.0 / ium);
	}
	internal static void atvs()
	{
		iuh = (float)ive;
	}
	internal static void atvt()
	{
		iug = (float)ivc;
	}
	internal static void atvu()
	{
		ivg = (float)itx;
	}
	internal static void atvv()
	{
		iub = (float)iur;
	}
    /// <summary>
    /// Wraps the result of bght(self) in a new Apl.GString. auim further down does the same with a
    /// GSys.GSysString.
    /// </summary>
    internal static Apl.GString atvx(Apl.KQDBZipString* self)
    {
        return new Apl.GString(bght(self));
    }
	internal static void atvy()
	{
		iwe = System.Math.Sqrt((double)2f);
	}
	internal static void atvz()
	{
		ivw = System.Math.Sqrt((double)3f);
	}
	internal static void atwa()
	{
		iwc = (1.0 / iwe);
	}
	internal static void atwb()
	{
		ivz = (float)iww;
	}
	internal static void atwc()
	{
		ivy = (float)iwu;
	}
	internal static void atwd()
	{
		iwy = (float)ivp;
	}
	internal static void atwe()
	{
		ivt = (float)iwj;
	}
    /// <summary>
    /// Writes y as a one-byte bool at offset 8 of self.
    /// </summary>
    internal static void atwf(DBs.KIQSubTypeQObj* self, [MarshalAs(UnmanagedType.U1)] bool y)
    {
        *(bool*)((sbyte*)self + 8) = y;
    }
    /// <summary>
    /// Returns the address of the KQDBStr embedded at offset 168 of the text object, without
    /// reading it.
    /// </summary>
    internal static DBs.KQDBStr* atwg(DBs.KQDBTxt* self)
    {
        return (DBs.KQDBStr*)((sbyte*)self + 168);
    }
	internal static void atwh()
	{
		iyc = System.Math.Sqrt((double)2f);
	}
	internal static void atwi()
	{
		ixp = System.Math.Sqrt((double)3f);
	}
	internal static void atwj()
	{
		iya = (1.0 / iyc);
	}
	internal static void atwk()
	{
		ixv = (float)iyy;
	}
	internal static void atwl()
	{
		ixr = (float)iyv;
	}
	internal static void atwm()
	{
		iza = (float)ixh;
	}
	internal static void atwn()
	{
		ixl = (float)iyh;
	}
    
    /// <summary>
    /// Treats a null reference and a Value of length zero the same, so both give true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool StringIsEmpty(GSys.GSysString s)
    {
        int empty;
        if (((object)s == null) || (s.Value.Length == 0))
        {
            empty = 1;
        }
        else
        {
            empty = 0;
        }
        return (empty != 0);
    }
	internal static void atwp()
	{
		ixt = ixs;
	}
	internal static void atwq()
	{
		// Scales iyv by 0.016666… (one sixtieth); for example, iyv = 120 gives ixm = 2.0. atwr
		// computes the same product into ixx.
		ixm = (iyv * 0.016666666666666666);
	}
	internal static void atwr()
	{
		ixx = (iyv * 0.016666666666666666);
	}
	internal static void atws()
	{
		jai = System.Math.Sqrt((double)2f);
	}
	internal static void atwt()
	{
		izr = System.Math.Sqrt((double)3f);
	}
	internal static void atwu()
	{
		jad = (1.0 / jai);
	}
	internal static void atwv()
	{
		izx = (float)jcd;
	}
	internal static void atww()
	{
		izt = (float)jbv;
	}
	internal static void atwx()
	{
		jci = (float)izh;
	}
	internal static void atwy()
	{
		izm = (float)jap;
	}
    /// <summary>
    /// Reads the int that sits four bytes past slot n's name. Slot 1's name is at offset 12, so its
    /// int is at 16. Slot n ≥ 2 has its name at n·64 − 72, so for n = 3 the name is at 120 and the
    /// int at 124.
    /// </summary>
    internal static uint atxd(DBs.KQNamBlk* self, uint n)
    {
        // n − 1 is unsigned, so n = 0 wraps to 0xFFFFFFFF and fails the test just as n > 6 does.
        // Only slots 1 to 6 pass without being reported to LogFatalError.
        if (((n - 1u) > 5u))
        {
            LogFatalError((DrareNoClassId)45080, 1, 0);
        }
        int dscid;
        if ((n == 1u))
        {
            dscid = *(int*)((sbyte*)self + 16);
        }
        else
        {
            // n·64 − 68 is the slot's name offset (n·64 − 72) plus 4. For n = 2 the name is at 56
            // and the int is read from 60.
            dscid = *(int*)((sbyte*)self + (int)((n << 6)) - 68);
        }
        return (uint)dscid;
    }
    /// <summary>
    /// Returns true when StringLength reports a nonzero value for the slot's name; atxg below returns the
    /// opposite.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool atxf(DBs.KQNamBlk* self, uint n)
    {
        if (((n - 1u) > 5u))
        {
            LogFatalError((DrareNoClassId)45080, 99, 0);
        }
        bool b;
        if ((n == 1u))
        {
            int empty;
            if ((StringLength((KString*)((sbyte*)self + 12)) == 0u))
            {
                empty = 0;
            }
            else
            {
                empty = 1;
            }
            b = (empty != 0);
        }
        else
        {
            int empty;
            if ((StringLength((KString*)((sbyte*)self + (int)((n << 6)) - 72)) == 0u))
            {
                empty = 0;
            }
            else
            {
                empty = 1;
            }
            b = (empty != 0);
        }
        return b;
    }
    /// <summary>
    /// Uses the same slot addressing as atxf but inverts the test: it returns true only when
    /// StringLength of the slot's name is zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool atxg(DBs.KQNamBlk* self, uint n)
    {
        if (((n - 1u) > 5u))
        {
            LogFatalError((DrareNoClassId)45080, 99, 0);
        }
        bool b;
        if ((n == 1u))
        {
            int empty;
            if ((StringLength((KString*)((sbyte*)self + 12)) == 0u))
            {
                empty = 1;
            }
            else
            {
                empty = 0;
            }
            b = (empty != 0);
        }
        else
        {
            int empty;
            if ((StringLength((KString*)((sbyte*)self + (int)((n << 6)) - 72)) == 0u))
            {
                empty = 1;
            }
            else
            {
                empty = 0;
            }
            b = (empty != 0);
        }
        return b;
    }
    /// <summary>
    /// Copies slot n's name into na with NameAssign(na, slot), then reports whether the copy in na
    /// has nonzero StringLength. The return value therefore describes na after the copy.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool atxh(DBs.KQNamBlk* self, uint n, KName* na)
    {
        if (((n - 1u) > 5u))
        {
            LogFatalError((DrareNoClassId)45080, 99, 0);
        }
        if ((n == 1u))
        {
            KName* na2;
            // Only the slot-1 branch checks self for null; when self is null it passes a null
            // source to NameAssign. The other branch offsets self without a check.
            if (self != null)
            {
                na2 = (KName*)((sbyte*)self + 12);
            }
            else
            {
                na2 = null;
            }
            NameAssign(na, na2);
        }
        else
        {
            NameAssign(na, (KName*)((sbyte*)self + (int)((n << 6)) - 72));
        }
        int empty;
        if ((StringLength((KString*)na) == 0u))
        {
            empty = 0;
        }
        else
        {
            empty = 1;
        }
        return (empty != 0);
    }
    /// <summary>
    /// Copies slot n's name into the string s and its trailing int, 24 bytes past the name, into
    /// *i. For slot 1 that int is at 36, and for n = 2 it is at 80.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool atxh(DBs.KQNamBlk* self, uint n, KString* s, int* i)
    {
        if (((n - 1u) > 5u))
        {
            LogFatalError((DrareNoClassId)45080, 99, 0);
        }
        if ((n == 1u))
        {
            KName* ptr;
            ptr = (KName*)((sbyte*)self + 12);
            StringAssign(s, (KString*)ptr);
            *i = *(int*)((sbyte*)ptr + 24);
        }
        else
        {
            KName* ptr;
            ptr = (KName*)((sbyte*)self + (int)((n << 6)) - 72);
            StringAssign(s, (KString*)ptr);
            *i = *(int*)((sbyte*)ptr + 24);
        }
        int empty;
        // Decides emptiness from the int at offset 4 of s after the copy, not from StringLength.
        if ((*(int*)((sbyte*)s + 4) == 0))
        {
            empty = 0;
        }
        else
        {
            empty = 1;
        }
        return (empty != 0);
    }
    /// <summary>
    /// Same copy as the string overload of atxh, but without the trailing int. As in atxh, only
    /// slot 1 substitutes null when self is null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool atxi(DBs.KQNamBlk* self, uint n, KString* s)
    {
        if (((n - 1u) > 5u))
        {
            LogFatalError((DrareNoClassId)45080, 99, 0);
        }
        if ((n == 1u))
        {
            KName* na;
            if (self != null)
            {
                na = (KName*)((sbyte*)self + 12);
            }
            else
            {
                na = null;
            }
            StringAssign(s, (KString*)na);
        }
        else
        {
            StringAssign(s, (KString*)((sbyte*)self + (int)((n << 6)) - 72));
        }
        int empty;
        if ((*(int*)((sbyte*)s + 4) == 0))
        {
            empty = 0;
        }
        else
        {
            empty = 1;
        }
        return (empty != 0);
    }
    /// <summary>
    /// Reads the int 24 bytes past slot n's name: offset 36 for slot 1, or n·64 − 48 for the others
    /// (80 for n = 2). atxm writes the same int and the second atxh overload reads it.
    /// </summary>
    internal static int atxj(DBs.KQNamBlk* self, uint n)
    {
        if (((n - 1u) > 5u))
        {
            LogFatalError((DrareNoClassId)45080, 99, 0);
        }
        int num;
        if ((n == 1u))
        {
            num = *(int*)((sbyte*)self + 36);
        }
        else
        {
            num = *(int*)((sbyte*)self + (int)((n << 6)) - 48);
        }
        return num;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool atxl(DBs.KQNamBlk* self, uint n, KString* s)
    {
        if (((n - 1u) > 5u))
        {
            LogFatalError((DrareNoClassId)45080, 99, 0);
        }
        // Slot 1 is written through atkd and the other slots through NameAssign. Note that here the slot
        // is the first argument, whereas in atxh it is the source.
        if ((n == 1u))
        {
            atkd((KName*)((sbyte*)self + 12), s);
        }
        else
        {
            NameAssign((KName*)((sbyte*)self + (int)((n << 6)) - 72), s);
        }
        return true;
    }
    /// <summary>
    /// Stores i in the same per-slot int that atxj reads, then returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool atxm(DBs.KQNamBlk* self, uint n, int i)
    {
        if (((n - 1u) > 5u))
        {
            LogFatalError((DrareNoClassId)45080, 99, 0);
        }
        if ((n == 1u))
        {
            *(int*)((sbyte*)self + 36) = i;
        }
        else
        {
            *(int*)((sbyte*)self + (int)((n << 6)) - 48) = i;
        }
        return true;
    }
    /// <summary>
    /// Releases one slot's name through NameDestroy. atxo does the same for slots 2 to 6 together.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool atxn(DBs.KQNamBlk* self, uint n)
    {
        if (((n - 1u) > 5u))
        {
            LogFatalError((DrareNoClassId)45080, 99, 0);
        }
        if ((n == 1u))
        {
            NameDestroy((KName*)((sbyte*)self + 12));
        }
        else
        {
            NameDestroy((KName*)((sbyte*)self + (int)((n << 6)) - 72));
        }
        return true;
    }
    /// <summary>
    /// Walks five names at a 64-byte stride from offset 56, that is offsets 56, 120, 184, 248 and
    /// 312, which are slots 2 to 6. Slot 1's name at offset 12 is not touched here; atxn releases
    /// it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool atxo(DBs.KQNamBlk* self)
    {
        uint num;
        KName* ptr;
        ptr = (KName*)((sbyte*)self + 56);
        // The do/while runs its body before testing, so the count of 5 gives exactly five
        // NameDestroy calls.
        num = 5u;
        do
        {
            NameDestroy(ptr);
            ptr = (KName*)((sbyte*)ptr + 64);
            num--;
        } while ((num > 0u));
        return true;
    }
    internal static void atxp(DBs.KQNamBlk* self, DBs.TypeId.QDaTy datyid)
    {
    }
    internal static void atxu(DBs.KQDBNamBlk* self)
    {
    }
    internal static DBs.TypeId.QDaTy atxy(DBs.KQDBNamBlk* self)
    {
        return DBs.TypeId.QDaTy.QDaTy_KNamingBlock;
    }
    internal static void atyc()
    {
        izv = izu;
    }
    internal static void atyd()
    {
        izn = (jbv * 0.016666666666666666);
    }
    internal static void atye()
    {
        jaa = (jbv * 0.016666666666666666);
    }
    /// <summary>
    /// Treats the byte at offset 36 as a flag, where any nonzero value means true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool atyf(KQBaseIpState* self)
    {
        return (*(byte*)((sbyte*)self + 36) != 0);
    }
    /// <summary>
    /// Records an error on args, viewed as a KState, with code 14 and n reinterpreted as unsigned,
    /// so n = −1 is passed as 0xFFFFFFFF.
    /// </summary>
    internal static void atyg(KQIpArgs* args, int n)
    {
        StateAddError((KState*)args, 14, (uint)n, ErrSevCode.ErrSevCode_error, (DrareNoClassId)40962, Facility.FacilityQcommon);
    }
    /// <summary>
    /// Passes the ints at offsets 8 and 4 of self, in that order, with the KQRAB at offset 12 and
    /// nbl, to bgva. It then returns whatever bgqb reports for self.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool atyh(KQIpArg* self, DBs.KIQNamBlk* nbl)
    {
        bgva(*(int*)((sbyte*)self + 8), *(int*)((sbyte*)self + 4), (DBs.KQRAB*)((sbyte*)self + 12), nbl);
        return bgqb(self);
    }
	internal static void atzb()
	{
		jdq = System.Math.Sqrt((double)2f);
	}
	internal static void atzc()
	{
		jdd = System.Math.Sqrt((double)3f);
	}
	internal static void atzd()
	{
		jdo = (1.0 / jdq);
	}
	internal static void atze()
	{
		jdj = (float)jem;
	}
	internal static void atzf()
	{
		jdf = (float)jej;
	}
	internal static void atzg()
	{
		jeo = (float)jcv;
	}
	internal static void atzh()
	{
		jcz = (float)jdv;
	}
	internal static void atzi()
	{
		jdh = jdg;
	}
	internal static void atzj()
	{
		jda = (jej * 0.016666666666666666);
	}
	internal static void atzk()
	{
		jdl = (jej * 0.016666666666666666);
	}
	internal static void atzl()
	{
		jga = System.Math.Sqrt((double)2f);
	}
	internal static void atzm()
	{
		jfn = System.Math.Sqrt((double)3f);
	}
	internal static void atzn()
	{
		jfy = (1.0 / jga);
	}
	internal static void atzo()
	{
		jft = (float)jhh;
	}
	internal static void atzp()
	{
		jfp = (float)jhd;
	}
	internal static void atzq()
	{
		jhj = (float)jfb;
	}
	internal static void atzr()
	{
		jfh = (float)jgg;
	}
    /// <summary>
    /// Forwards to bgqv with 0 as the second argument. auje does the same for an unsigned value
    /// through bgvt.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool asew(KString* str, int v, uint w, [MarshalAs(UnmanagedType.U1)] bool fill0)
    {
        return bgqv(str, 0u, v, w, fill0);
    }
    /// <summary>
    /// Returns the address of the KQDBStr at offset 152 of the icon object.
    /// </summary>
    internal static DBs.KQDBStr* atzv(DBs.KQDBIcn* self)
    {
        return (DBs.KQDBStr*)((sbyte*)self + 152);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool atzy(DBs.KQDBIcn* self)
    {
        return true;
    }
    internal static DBs.TypeId.QDaTy auaa(DBs.KQDBIcn* self)
    {
        return DBs.TypeId.QDaTy.QDaTy_PictSTRICN_Namings;
    }
	internal static void auae()
	{
		jfr = jfq;
	}
	internal static void auaf()
	{
		jfj = (jhd * 0.016666666666666666);
	}
	internal static void auag()
	{
		jfv = (jhd * 0.016666666666666666);
	}
    /// <summary>
    /// Sets the six consecutive ints at offsets 0 to 20 to 1 and returns the same pointer, so the
    /// call can be chained. auaj does the same work without a return value, and auai sets only the
    /// first three ints.
    /// </summary>
    internal static Cq_rab* auah(Cq_rab* rab)
    {
	    *(int*)rab = 1;
	    *(int*)((sbyte*)rab + 4) = 1;
	    *(int*)((sbyte*)rab + 8) = 1;
	    *(int*)((sbyte*)rab + 12) = 1;
	    *(int*)((sbyte*)rab + 16) = 1;
	    *(int*)((sbyte*)rab + 20) = 1;
	    return rab;
    }
    internal static void auai(Cq_rab* rab)
    {
	    *(int*)rab = 1;
	    *(int*)((sbyte*)rab + 4) = 1;
	    *(int*)((sbyte*)rab + 8) = 1;
    }
    internal static void auaj(Cq_rab* rab)
    {
	    *(int*)rab = 1;
	    *(int*)((sbyte*)rab + 4) = 1;
	    *(int*)((sbyte*)rab + 8) = 1;
	    *(int*)((sbyte*)rab + 12) = 1;
	    *(int*)((sbyte*)rab + 16) = 1;
	    *(int*)((sbyte*)rab + 20) = 1;
    }
	internal static void auav()
	{
		jiz = System.Math.Sqrt((double)2f);
	}
	internal static void auaw()
	{
		jim = System.Math.Sqrt((double)3f);
	}
	internal static void auax()
	{
		jiv = (1.0 / jiz);
	}
	internal static void auay()
	{
		jiq = (float)jla;
	}
	internal static void auaz()
	{
		jio = (float)jkr;
	}
	internal static void auba()
	{
		jlc = (float)jhy;
	}
	internal static void aubb()
	{
		jid = (float)jjk;
	}
    
    /// <summary>
    /// aube, aubf and aubn ignore self and return false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool aube(DBs.KQDscNamBlk* self)
    {
        return false;
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool aubf(DBs.KQDscNamBlk* self)
    {
        return false;
    }
    /// <summary>
    /// Reads the unsigned int at offset 108 of self.
    /// </summary>
    internal static uint aubh(DBs.KQDscNamBlk* self)
    {
        return *(uint*)((sbyte*)self + 108);
    }
    internal static uint aubi(DBs.KQDscNamBlk* self, uint n)
    {
        return 0;
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool aubn(DBs.KQDscNamBlk* self)
    {
        return false;
    }
    /// <summary>
    /// Passes n and the string at offset 28 to bgve, and returns true when the result is nonzero.
    /// aubp returns the inverse. Both send n outside 1 to 6 to LogFatalError with a different id
    /// from the one the KQNamBlk helpers use.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool aubo(DBs.KQDscNamBlk* self, uint n)
    {
        if (((n - 1u) > 5u))
        {
            LogFatalError((DrareNoClassId)45134, 1, 0);
        }
        int empty;
        if ((bgve((KString*)((sbyte*)self + 28), n) == 0u))
        {
            empty = 0;
        }
        else
        {
            empty = 1;
        }
        return (empty != 0);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool aubp(DBs.KQDscNamBlk* self, uint n)
    {
        if (((n - 1u) > 5u))
        {
            LogFatalError((DrareNoClassId)45134, 1, 0);
        }
        int returnValue;
        if ((bgve((KString*)((sbyte*)self + 28), n) == 0u))
        {
            returnValue = 1;
        }
        else
        {
            returnValue = 0;
        }
        return (returnValue != 0);
    }
    internal static int aucb(DBs.KQDscNamBlk* self)
    {
        return 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool aucc(DBs.KQDscNamBlk* self, int dsc, double* v)
    {
        return false;
    }
    /// <summary>
    /// Maps a 1-based position to (dscpos − 1)·4, so dscpos = 3 gives 8. dscpos = 0 wraps in the
    /// unsigned subtraction and gives 0xFFFFFFFC.
    /// </summary>
    internal static uint auci(DBs.KQDscNamBlk* self, uint dscpos)
    {
        return ((dscpos - 1u) << 2);
    }
    /// <summary>
    /// Maps the position to dscpos·8, so dscpos = 3 gives 24.
    /// </summary>
    internal static uint aucj(DBs.KQDscNamBlk* self, uint dscpos)
    {
        return (dscpos << 3);
    }
    /// <summary>
    /// Computes ((dscpos − 1) &lt;&lt; 4) | 1, because the shift binds tighter than |. For dscpos =
    /// 3 this gives 32 | 1 = 33, and the low bit is set in every result.
    /// </summary>
    internal static uint auck(DBs.KQDscNamBlk* self, uint dscpos)
    {
        return ((dscpos - 1u) << 4 | 1u);
    }
    /// <summary>
    /// Maps the position to dscpos·16, so dscpos = 3 gives 48.
    /// </summary>
    internal static uint aucl(DBs.KQDscNamBlk* self, uint dscpos)
    {
        return (dscpos << 4);
    }
    /// <summary>
    /// Reads a byte 148 bytes before self. The helpers from here down to aucx use negative offsets,
    /// so self must point into a larger object that has those bytes in front of it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool aucm(DBs.KQDscNamBlk* self)
    {
        return (*(byte*)((sbyte*)self - 148) != 0);
    }
    internal static void aucp(DBs.KQDscNamBlk* self)
    {
    }
    internal static void aucq(DBs.KQDscNamBlk* self)
    {
    }
    internal static DBs.TypeId.QDaTy aucr(DBs.KQDscNamBlk* self)
    {
        return DBs.TypeId.QDaTy.QDaTy_KNamingBlock;
    }
    /// <summary>
    /// Dereferences the pointer stored 104 bytes before self, whereas auct returns an address
    /// without reading anything.
    /// </summary>
    internal static byte* aucs(DBs.KQDscNamBlk* self)
    {
        return *(byte**)((sbyte*)self - 104);
    }
    /// <summary>
    /// auct and aucu return the same address, 124 bytes before self. aucw and aucx likewise return
    /// the same address, 144 bytes before self.
    /// </summary>
    internal static KUIVec* auct(DBs.KQDscNamBlk* self)
    {
        return (KUIVec*)((sbyte*)self - 124);
    }
    internal static KUIVec* aucu(DBs.KQDscNamBlk* self)
    {
        return (KUIVec*)((sbyte*)self - 124);
    }
    internal static byte* aucv(DBs.KQDscNamBlk* self)
    {
        return *(byte**)((sbyte*)self - 128);
    }
    internal static KString* aucw(DBs.KQDscNamBlk* self)
    {
        return (KString*)((sbyte*)self - 144);
    }
    internal static KString* aucx(DBs.KQDscNamBlk* self)
    {
        return (KString*)((sbyte*)self - 144);
    }
    internal static DBs.TypeId.QDaTy audi(DBs.KQDBNameList* self)
    {
        return DBs.TypeId.QDaTy.QDaTy_KNamingBlock;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool audj(DBs.KQDBNameList* self)
    {
        return false;
    }
    /// <summary>
    /// Hands self to arbv, reinterpreted as a KQDBSqO.
    /// </summary>
    internal static void audm(DBs.KQDBNameList* self)
    {
        arbv((DBs.KQDBSqO*)self);
    }
    /// <summary>
    /// Returns the embedded name list at offset 168 of the queue. audr, auds and audt select their
    /// RAB at offset 260 after testing that same address.
    /// </summary>
    internal static DBs.KQDBNameList* audo(DBs.KQDBQue* self)
    {
        return (DBs.KQDBNameList*)((sbyte*)self + 168);
    }
    /// <summary>
    /// First passes the header at offset 164 and the RAB at offset 260 to bgpo, then returns bgpq
    /// on the object at offset 16 with true. The bgpo step comes before the bgpq call.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool audr(DBs.KQDBQue* self)
    {
        DBs.KQRAB* prevrab;
        if (((sbyte*)self + 168) != null)
        {
            prevrab = (DBs.KQRAB*)((sbyte*)self + 260);
        }
        else
        {
            prevrab = null;
        }
        // The test above is on self + 168 rather than on self, so a null self does not lead to a
        // null prevrab.
        bgpo((DBs.KQHdr*)((sbyte*)self + 164), prevrab);
        return bgpq((DBs.KQDBObj*)((sbyte*)self + 16), true);
    }
    internal static DBs.KQRAB* auds(DBs.KQDBQue* self)
    {
        sbyte* result;
        if (((sbyte*)self + 168) != null)
        {
            result = (sbyte*)self + 260;
        }
        else
        {
            result = null;
        }
        return (DBs.KQRAB*)result;
    }
    internal static DBs.KQRAB* audt(DBs.KQDBQue* self)
    {
        sbyte* result;
        if (((sbyte*)self + 168) != null)
        {
            result = (sbyte*)self + 260;
        }
        else
        {
            result = null;
        }
        return (DBs.KQRAB*)result;
    }
    /// <summary>
    /// Unlike auds and audt, this tests self itself and returns null for a null queue. Otherwise it
    /// returns the header at offset 164.
    /// </summary>
    internal static DBs.KQHdr* audv(DBs.KQDBQue* self)
    {
        sbyte* result;
        if (self != null)
        {
            result = (sbyte*)self + 164;
        }
        else
        {
            result = null;
        }
        return (DBs.KQHdr*)result;
    }
    /// <summary>
    /// Repeats araf on the RAB at offset 184 until araf returns false. The loop has no body, so it
    /// ends only if araf itself eventually changes its result.
    /// </summary>
    internal static void audw(DBs.KQDBQue* self)
    {
        DBs.KQRAB* ptr;
        ptr = (DBs.KQRAB*)((sbyte*)self + 184);
        while (araf(ptr))
        {
        }
    }
    internal static int audx(DBs.KQDBQue* self)
    {
        return 0;
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool audy(DBs.KQDBQue* self, int dsc, KString* s)
    {
        return false;
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool audz(DBs.KQDBQue* self, int dsc, KString* s)
    {
        return false;
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool auea(DBs.KQDBQue* self, int dsc, double* v)
    {
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool aueg(DBs.KQDBQue* self)
    {
        return (*(byte*)((sbyte*)self - 288) != 0);
    }
    /// <summary>
    /// aueh and auei ignore both arguments and return 0.
    /// </summary>
    internal static uint aueh(DBs.KQDBQue* self, uint dscpos)
    {
        return 0u;
    }
    internal static uint auei(DBs.KQDBQue* self, uint dscpos)
    {
        return 0u;
    }
    /// <summary>
    /// Computes ((dscpos − 1) &lt;&lt; 6) | 1, so dscpos = 2 gives 64 | 1 = 65. auek gives
    /// dscpos·64, which is 128 for dscpos = 2.
    /// </summary>
    internal static uint auej(DBs.KQDBQue* self, uint dscpos)
    {
        return ((dscpos - 1u) << 6 | 1u);
    }
    internal static uint auek(DBs.KQDBQue* self, uint dscpos)
    {
        return (dscpos << 6);
    }
    internal static DBs.TypeId.QDaTy auem(DBs.KQDBQue* self)
    {
        return DBs.TypeId.QDaTy.QDaTy_KQDBQue;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool auen(DBs.KQDBQue* self)
    {
        return true;
    }
	/// <summary>
	/// Another √2, √3, 1/√2 group over jmt, jmg and jmr. auhl reads jmt, so auhj must run first.
	/// </summary>
	internal static void auhj()
	{
		jmt = System.Math.Sqrt((double)2f);
	}
	internal static void auhk()
	{
		jmg = System.Math.Sqrt((double)3f);
	}
	internal static void auhl()
	{
		jmr = (1.0 / jmt);
	}
	internal static void auhm()
	{
		jmm = (float)jnp;
	}
	internal static void auhn()
	{
		jmi = (float)jnm;
	}
	internal static void auho()
	{
		jnr = (float)jly;
	}
	internal static void auhp()
	{
		jmc = (float)jmy;
	}
	internal static void auhq()
	{
		jmk = jmj;
	}
	internal static void auhr()
	{
		jmd = (jnm * 0.016666666666666666);
	}
	internal static void auhs()
	{
		jmo = (jnm * 0.016666666666666666);
	}
	internal static void auht()
	{
		jor = System.Math.Sqrt((double)2f);
	}
	internal static void auhu()
	{
		joj = System.Math.Sqrt((double)3f);
	}
	internal static void auhv()
	{
		jop = (1.0 / jor);
	}
	internal static void auhw()
	{
		jom = (float)jpj;
	}
	internal static void auhx()
	{
		jol = (float)jph;
	}
	internal static void auhy()
	{
		jpl = (float)joc;
	}
	internal static void auhz()
	{
		jog = (float)jow;
	}
    /// <summary>
    /// Returns the address of the KQRAB at offset 168 of the work object.
    /// </summary>
    internal static DBs.KQRAB* auib(DBs.KQDBWkP* self)
    {
        return (DBs.KQRAB*)((sbyte*)self + 168);
    }
	internal static void auic()
	{
		jqo = System.Math.Sqrt((double)2f);
	}
	internal static void auid()
	{
		jqb = System.Math.Sqrt((double)3f);
	}
	internal static void auie()
	{
		jqm = (1.0 / jqo);
	}
	internal static void auif()
	{
		jqh = (float)jrk;
	}
	internal static void auig()
	{
		jqd = (float)jrh;
	}
	internal static void auih()
	{
		jrm = (float)jpt;
	}
	internal static void auii()
	{
		jpx = (float)jqt;
	}
	internal static void auij()
	{
		jqf = jqe;
	}
	internal static void auik()
	{
		jpy = (jrh * 0.016666666666666666);
	}
	internal static void auil()
	{
		jqj = (jrh * 0.016666666666666666);
	}
    internal static GSys.GSysString auim(Apl.KQDBZipString* self)
    {
        return new GSys.GSysString(bght(self));
    }
    /// <summary>
    /// Counts the newlines in s from index 0 through min(csrpos, s.Length − 1) inclusive, then adds
    /// 1. For s = "ab\ncd" and csrpos = 4, it scans indexes 4 down to 0, finds one newline at index
    /// 2, and returns 2.
    /// </summary>
    internal static int GetLineNumber(string s, int csrpos)
    {
        int i, linenbr;
        linenbr = 1;
        // A csrpos of zero or below skips the scan and returns 1.
        if ( csrpos > 0 )
        {
            i = s.Length - 1;
            // Clamps the start index to the last character, so a cursor past the end counts every
            // newline in s. For an empty s, i stays at −1, becomes 0 after the increment, and the
            // loop is skipped.
            if ( i >= csrpos )
            {
                i = csrpos;
            }
            // The increment is needed because the loop decrements before it reads. Without it, the
            // character at csrpos itself would not be examined.
            i++;
            if ( i > 0 )
            {
                do
                {
                    i--;
                    if ( s[i] == '\x000a' )
                    {
                        linenbr++;
                    }
                }
                while ( i > 0 );
            }
        }
        return linenbr;
    }
    /// <summary>
    /// Returns the text from the start of the cursor's line up to, but not including, the next
    /// newline at or after *csrpos. It also rewrites *csrpos to the index where that text begins.
    /// </summary>
    internal static string GetLineAtCursorPosition(string s, int* csrpos)
    {
        int p;
        int start;
        int length;
        int slen;
        string line;
        slen = s.Length;
        line = " ";
        // When *csrpos exceeds s.Length, the " " placeholder is returned and *csrpos is left
        // unchanged. A negative *csrpos makes IndexOf throw ArgumentOutOfRangeException.
        if ( *csrpos <= slen )
        {
            length = s.IndexOf('\x000a', *csrpos);
            if ( length < 0 )
            {
                length = slen;
            }
            
            *csrpos = *csrpos - 1;
            // The cursor is first moved back one place, then the loop keeps stepping back until it
            // lands on a newline or reaches index 0. For s = "ab\ncd" and *csrpos = 4, the end is
            // 5, the loop stops at 2, and the result is "\ncd" with *csrpos = 2, because the
            // stopping newline is included.
            p = *csrpos;
            if ( p > 0 )
            {
                while ( s[p] != '\x000a' )
                {
                    *csrpos = *csrpos - 1;
                    p = *csrpos;
                    if ( ((*csrpos <= 0)) )
                    {
                        break;
                    }
                    
                }
                
            }
            p = *csrpos;
            // An initial *csrpos of 0 becomes −1 after the step back, so it is clamped here and
            // the line starts at index 0.
            if ( p <= 0 )
            {
                p = 0;
            }
            start = p;
            *csrpos = start;
            if ( start >= 0 )
            {
                length = length - start;
                // When the computed length is not positive, for example with an empty s, the " "
                // placeholder is kept.
                if ( length > 0 )
                {
                    line = s.Substring(start, length);
                }
                
            }
            
        }
        
        return line;
    }
    /// <summary>
    /// Opens a GQEditTextDialog over name and disposes it when EditText returns. The result is
    /// keyCR whatever happened in the dialog, and state is not used.
    /// </summary>
    internal static IpKeyCode EditSimpleQText(KState* state, DBs.KQName* name, [MarshalAs(UnmanagedType.U1)] bool savchs)
    {
        using (var dsp = new Apl.GQEditTextDialog())
        {
            dsp.EditText(name, savchs);
        }
        return IpKeyCode.keyCR;
    }
	internal static void auin()
	{
		jsq = System.Math.Sqrt((double)2f);
	}
	internal static void auio()
	{
		jsd = System.Math.Sqrt((double)3f);
	}
	internal static void auip()
	{
		jso = (1.0 / jsq);
	}
	internal static void auiq()
	{
		jsj = (float)jtm;
	}
	internal static void auir()
	{
		jsf = (float)jtj;
	}
	internal static void auis()
	{
		jto = (float)jrv;
	}
	internal static void auit()
	{
		jrz = (float)jsv;
	}
	internal static void auiu()
	{
		jsh = jsg;
	}
	internal static void auiv()
	{
		jsa = (jtj * 0.016666666666666666);
	}
	internal static void auiw()
	{
		jsl = (jtj * 0.016666666666666666);
	}
	internal static void auix()
	{
		jut = System.Math.Sqrt((double)2f);
	}
	internal static void auiy()
	{
		jug = System.Math.Sqrt((double)3f);
	}
	internal static void auiz()
	{
		jur = (1.0 / jut);
	}
	internal static void auja()
	{
		jum = (float)jvp;
	}
	internal static void aujb()
	{
		jui = (float)jvm;
	}
	internal static void aujc()
	{
		jvr = (float)jty;
	}
	internal static void aujd()
	{
		juc = (float)juy;
	}
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool auje(KString* str, uint v, uint w, [MarshalAs(UnmanagedType.U1)] bool fill0)
    {
        return bgvt(str, 0u, v, w, fill0);
    }
	internal static void aujf()
	{
		juk = juj;
	}
	internal static void aujg()
	{
		jud = (jvm * 0.016666666666666666);
	}
	internal static void aujh()
	{
		juo = (jvm * 0.016666666666666666);
	}
    /// <summary>
    /// Stores 256 in the int at offset 620 of the state.
    /// </summary>
    internal static void auji(KQBaseIpState* self)
    {
        *(int*)((sbyte*)self + 620) = 256;
    }
    /// <summary>
    /// Returns the result of _mktime64 for _Tm.
    /// </summary>
    internal static long aujj(tm* _Tm)
    {
        return _mktime64(_Tm);
    }
    /// <summary>
    /// The parameterless overload zeroes the 32-bit value. The copy overload and aujl copy it from
    /// the source.
    /// </summary>
    internal static KTimeBits* aujk(KTimeBits* self)
    {
        *(uint*)self = 0u;
        return self;
    }
    
    [SpecialName]
    internal static KTimeBits* aujk(KTimeBits* self, KTimeBits* other)
    {
        *(uint*)self = *(uint*)other;
        return self;
    }
    internal static void aujl(KTimeBits* dst, KTimeBits* src)
    {
        *(uint*)dst = *(uint*)src;
    }
    /// <summary>
    /// Zeroes the first int before handing self to bgvu for the rest of the initialization.
    /// </summary>
    internal static KTimeStamp* aujm(KTimeStamp* self)
    {
        *(int*)self = 0;
        bgvu(self);
        
        return self;
    }
    
    /// <summary>
    /// Also zeroes the first int first, then leaves the copying from other to aujn.
    /// </summary>
    [SpecialName]
    internal static KTimeStamp* aujm(KTimeStamp* self, KTimeStamp* other)
    {
        *(int*)self = 0;
        aujn(self, other);
        
        return self;
    }
}
