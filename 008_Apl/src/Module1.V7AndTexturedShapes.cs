/*
 * Gathers small static helpers that read and write fields of native geometry, display and shape
 * objects at fixed byte offsets, pass calls on to other Module1 helpers, and fill static numeric
 * fields. Groups of parameterless methods each set one static field: the square roots of 2 and 3,
 * the reciprocal of the square-root-of-2 field, single-precision copies of double fields, or
 * products with one sixtieth. In each group the reciprocal step reads the field that its
 * square-root-of-2 step writes, so that step has to run first. Handle helpers put an object
 * pointer, or a fixed constant when there is none, in the handle's first four bytes and then call
 * bgwo, while the release helpers pass handles to bgwp. Several addresses stored inside native
 * objects are read as 32-bit ints and used directly as pointers.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Multiplies adjo by one sixtieth, so adjo = 120 gives adif = 2. The same factor appears in
	/// bcmu, bcnd and bcne, so changing the scale means changing all four.
	/// </summary>
	internal static void bcmt()
	{
		adif = adjo * 0.01666666666666666666666666666667;
	}

	internal static void bcmu()
	{
		adiq = adjo * 0.01666666666666666666666666666667;
	}

	/// <summary>
	/// Starts tracing on the object returned by GetMainIpXE and reports 1 whatever StartIpTrace
	/// did, so callers cannot learn of a failure from the return value.
	/// </summary>
	internal static int IpStartTrace()
	{
		GetMainIpXE().StartIpTrace();
		return 1;
	}

	internal static void IpStopTrace()
	{
		GetMainIpXE().StopIpTrace();
	}

	/// <summary>
	/// The bool is marshalled as a single byte (U1). Its value is whatever AddKTraceLine returns
	/// for the line that iotext points to.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IpWriteTrace(KString* iotext)
	{
		return GetMainIpXE().AddKTraceLine(iotext);
	}

	/// <summary>
	/// Like the trace wrappers, this looks up the main IpXE object on each call, so Start and Stop
	/// reach whichever object is current at the time of each call.
	/// </summary>
	internal static void StartXClientMessageTimer()
	{
		GetMainIpXE().StartXClientMessageTimer();
	}

	internal static void StopXClientMessageTimer()
	{
		GetMainIpXE().StopXClientMessageTimer();
	}

	/// <summary>
	/// First of a block of setters: it sets adkv to the square root of 2 (about 1.41421356), which
	/// bcmx then inverts.
	/// </summary>
	internal static void bcmv()
	{
		adkv = Math.Sqrt(2.0);
	}

	internal static void bcmw()
	{
		adki = Math.Sqrt(3.0);
	}

	/// <summary>
	/// Reads adkv, so bcmv must run first. With adkv = 1.41421356 the result is about 0.70710678.
	/// If adkv still held 0, the result would be positive infinity, because double division by zero
	/// does not throw.
	/// </summary>
	internal static void bcmx()
	{
		adkt = 1.0 / adkv;
	}

	/// <summary>
	/// Narrows a double to float, which keeps about seven significant digits; 0.1 becomes
	/// 0.100000001490116 when widened back. bcmz, bcna and bcnb do the same for their own fields.
	/// </summary>
	internal static void bcmy()
	{
		adko = (float)adlr;
	}

	internal static void bcmz()
	{
		adkk = (float)adlo;
	}

	internal static void bcna()
	{
		adlt = (float)adka;
	}

	internal static void bcnb()
	{
		adke = (float)adla;
	}

	internal static void bcnc()
	{
		adkm = adkl;
	}

	internal static void bcnd()
	{
		adkf = adlo * 0.01666666666666666666666666666667;
	}

	internal static void bcne()
	{
		adkq = adlo * 0.01666666666666666666666666666667;
	}

	internal static void bcnf()
	{
		admp = Math.Sqrt(2.0);
	}

	internal static void bcng()
	{
		admh = Math.Sqrt(3.0);
	}

	/// <summary>
	/// Same dependency as bcmx: admp must already hold the square root of 2 from bcnf.
	/// </summary>
	internal static void bcnh()
	{
		admn = 1.0 / admp;
	}

	internal static void bcni()
	{
		admk = (float)adnh;
	}

	internal static void bcnj()
	{
		admj = (float)adnf;
	}

	internal static void bcnk()
	{
		adnj = (float)adma;
	}

	internal static void bcnl()
	{
		adme = (float)admu;
	}

	/// <summary>
	/// Reads the 32-bit int at offset 8 of the statement and hands it, with n and kwd, to bcnm.
	/// bcnq passes the same int to bhxy. Neither checks a before reading through it.
	/// </summary>
	internal unsafe static void bcnp(DBs.KBaseStatement* a, uint n, KString* kwd)
	{
		bcnm(*(int*)((nint)a + 8), n, kwd);
	}

	internal unsafe static DBs.TypeId.QDaTy bcnq(DBs.KBaseStatement* a, uint n)
	{
		return bhxy(*(int*)((nint)a + 8), n);
	}

	/// <summary>
	/// Each later block of setters follows the pattern of bcmv through bcnb with its own fields.
	/// Only the reciprocal step depends on another step of the block.
	/// </summary>
	internal static void bcnr()
	{
		adom = Math.Sqrt(2.0);
	}

	internal static void bcns()
	{
		adoa = Math.Sqrt(3.0);
	}

	internal static void bcnt()
	{
		adoh = 1.0 / adom;
	}

	internal static void bcnu()
	{
		adoe = (float)adpo;
	}

	internal static void bcnv()
	{
		adoc = (float)adpl;
	}

	internal static void bcnw()
	{
		adpq = (float)adnq;
	}

	internal static void bcnx()
	{
		adnw = (float)adot;
	}

	/// <summary>
	/// Reinterprets the shared object as its Standard_Transient base and passes it to bgxc; no
	/// field is read here.
	/// </summary>
	internal unsafe static void bcny(MMgt_TShared* a)
	{
		bgxc((Standard_Transient*)a);
	}

	/// <summary>
	/// Both arguments hold three doubles at offsets 8, 16 and 24, and the sum is their dot product.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bcnz(KD3* a, KD3* dir)
	{
		double num = *(double*)((nint)dir + 8) * *(double*)((nint)a + 8) + 0.0 + *(double*)((nint)dir + 16) * *(double*)((nint)a + 16) + *(double*)((nint)dir + 24) * *(double*)((nint)a + 24);
		// The answer depends only on that dot product. The vectors are not normalised here, so
		// their lengths affect the value handed to Acosd.
		return Acosd(num) < 90.0;
	}

	internal unsafe static double bcob(K3DGeoEle* a)
	{
		return *(double*)((nint)a + 824);
	}

	/// <summary>
	/// Halves the same double that bcob returns from offset 824, so 10.0 there gives 5.0.
	/// </summary>
	internal unsafe static double bcoc(K3DGeoEle* a)
	{
		return *(double*)((nint)a + 824) * 0.5;
	}

	/// <summary>
	/// When anItem is null, the handle receives the constant -16973824 instead of zero. Either way
	/// the pointer is in place before bgwo sees the handle, and the same handle is returned for
	/// chaining.
	/// </summary>
	internal unsafe static Handle_Geom_BoundedSurface* autp(Handle_Geom_BoundedSurface* a, Geom_BoundedSurface* anItem)
	{
		*(Standard_Transient**)a = ((Geom_BoundedSurface*)anItem != null) ? ((Standard_Transient*)anItem) : ((Standard_Transient*)(-16973824));
		bgwo((Handle_Standard_Transient*)a);
		return a;
	}

	/// <summary>
	/// Same steps as autp, for a B-spline surface handle. bcpu passes this handle type to bgwp.
	/// </summary>
	internal unsafe static Handle_Geom_BSplineSurface* autt(Handle_Geom_BSplineSurface* a, Geom_BSplineSurface* anItem)
	{
		*(Standard_Transient**)a = ((Geom_BSplineSurface*)anItem != null) ? ((Standard_Transient*)anItem) : ((Standard_Transient*)(-16973824));
		bgwo((Handle_Standard_Transient*)a);
		return a;
	}

	internal unsafe static void bcof(TColStd_SequenceOfReal* a)
	{
		bhyk(a);
	}

	internal unsafe static void bcog(Extrema_SequenceOfPOnSurf* a)
	{
		bhyi(a);
	}

	/// <summary>
	/// Copies four doubles, eight bytes apart at offsets 1080 through 1104, into the outputs in the
	/// order u first, u last, v first, v last. No output pointer is checked before writing.
	/// </summary>
	internal unsafe static void bcoj(ShapeAnalysis_Surface* a, double* ufirst, double* ulast, double* vfirst, double* vlast)
	{
		*ufirst = *(double*)((nint)a + 1080);
		*ulast = *(double*)((nint)a + 1088);
		*vfirst = *(double*)((nint)a + 1096);
		*vlast = *(double*)((nint)a + 1104);
	}

	/// <summary>
	/// Passes the handle to bgwp, the counterpart of the bgwo call made when handles are filled.
	/// bcop, bcpo, bcpu, bcug and bcum do the same for other handle types.
	/// </summary>
	internal unsafe static void bcom(Handle_GeomAdaptor_HSurface* a)
	{
		bgwp((Handle_Standard_Transient*)a);
	}

	internal unsafe static void bcop(Handle_TColgp_HArray2OfPnt* a)
	{
		bgwp((Handle_Standard_Transient*)a);
	}

	/// <summary>
	/// The stored int is converted to uint without a check, so a stored -1 comes back as
	/// 4294967295. bcot does the same for offset 32.
	/// </summary>
	internal unsafe static uint bcos(KCPmn* a)
	{
		return (uint)(*(int*)((nint)a + 28));
	}

	internal unsafe static uint bcot(KCPmn* a)
	{
		return (uint)(*(int*)((nint)a + 32));
	}

	/// <summary>
	/// Returns the int at offset 560; bcoy reads the neighbouring int at 564.
	/// </summary>
	internal unsafe static int bcox(K3DNurbsSurface* a)
	{
		return *(int*)((nint)a + 560);
	}

	internal unsafe static int bcoy(K3DNurbsSurface* a)
	{
		return *(int*)((nint)a + 564);
	}

	/// <summary>
	/// Writes the constant -16973824 into the handle's first four bytes and does not call bgwo.
	/// awas, awaw and the one-argument bcuh do the same.
	/// </summary>
	internal unsafe static Handle_AIS_TexturedShape* avxu(Handle_AIS_TexturedShape* a)
	{
		*(int*)a = -16973824;
		return a;
	}

	/// <summary>
	/// Reads the object pointer kept in the handle's first field, which is the field that avxu and
	/// the handle setters write.
	/// </summary>
	internal unsafe static AIS_TexturedShape* bcpb(Handle_AIS_TexturedShape* a)
	{
		return *(AIS_TexturedShape**)a;
	}

	/// <summary>
	/// Offset 308 is offset 4 inside the block at 304 that bcpd works on, so this zeroes the same
	/// int that bcpv zeroes on such a block. It also clears the byte at 368.
	/// </summary>
	internal unsafe static void bcpc(AIS_TexturedShape* a)
	{
		*(int*)((nint)a + 308) = 0;
		*(sbyte*)((nint)a + 368) = 0;
	}

	internal unsafe static void bcpd(AIS_TexturedShape* a, uint len)
	{
		// The block at offset 304 keeps an int at its own offset 8, and that int is compared with
		// len.
		ade* ptr = (ade*)((nint)a + 304);
		// awdj is called only when len is strictly larger than that int: with 16 stored, len 16
		// does nothing and len 17 calls awdj.
		if (len > (uint)(*(int*)((nint)ptr + 8)))
		{
			awdj(ptr, len);
		}
	}

	internal unsafe static void bcpe(AIS_TexturedShape* a, double t)
	{
	}

	/// <summary>
	/// Returns the address eight bytes into the wrapper, not a copy, so writes through the result
	/// change the wrapper.
	/// </summary>
	internal unsafe static TopoDS_Shape* bcpi(OCAS.KOCAISTexturedShape* a)
	{
		return (TopoDS_Shape*)((nint)a + 8);
	}

	internal unsafe static void bcpj(OCAS.KOCAISTexturedShape* a)
	{
		// The int at offset 4 of the wrapper is taken as the address of the displayed object, and
		// the same two fields as in bcpc are cleared there.
		Standard_Transient* ptr = *(Standard_Transient**)((nint)a + 4);
		*(int*)((nint)ptr + 308) = 0;
		*(sbyte*)((nint)ptr + 368) = 0;
	}

	internal unsafe static void bcpk(OCAS.KOCAISTexturedShape* a, uint len)
	{
		// Here the 32-bit value at offset 4 is used as a base address with 304 added to it, which
		// reaches the same block that bcpd reaches from the object itself.
		ade* ptr = (ade*)(*(int*)((nint)a + 4) + 304);
		if (len > (uint)(*(int*)((nint)ptr + 8)))
		{
			awdj(ptr, len);
		}
	}

	internal unsafe static void bcpl(OCAS.KOCAISTexturedShape* a, KV3* xyz, KD3* uvw, double dev, KString* t1, KString* t2, int vm, int pt, int dm, uint pnbr)
	{
		// Passes every argument on unchanged to bhyn, but replaces the wrapper with the int read
		// from its offset 4.
		bhyn(*(int*)((nint)a + 4), xyz, uvw, dev, t1, t2, vm, pt, dm, pnbr);
	}

	internal unsafe static void bcpm(OCAS.KOCAISTexturedShape* a, double t)
	{
	}

	internal unsafe static void bcpo(Handle_AIS_TexturedShape* a)
	{
		bgwp((Handle_Standard_Transient*)a);
	}

	/// <summary>
	/// Copies the first four bytes from aHandle and then calls bgwo on the destination, so both
	/// handles hold the same pointer. The two-argument bcuh overload follows the same steps.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static Handle_BOP_HistoryCollector* bcpp(Handle_BOP_HistoryCollector* a, Handle_BOP_HistoryCollector* aHandle)
	{
		*(int*)a = *(int*)aHandle;
		bgwo((Handle_Standard_Transient*)a);
		return a;
	}

	internal unsafe static double* bcpq(TColStd_Array1OfReal* a, int Index)
	{
		// The int at offset 0 is the lower bound and the int at offset 4 is the upper bound, both
		// inclusive. bgzo(0) is called when Index lies outside them.
		if (Index < *(int*)a || Index > *(int*)((nint)a + 4))
		{
			bgzo(0);
		}
		// The element address is the int at offset 8 plus Index times 8, with no lower bound
		// subtracted: for Index 3 and a stored base of 1000 the result is 1024.
		return (double*)(Index * 8 + *(int*)((nint)a + 8));
	}

	/// <summary>
	/// Performs the same bound check and address computation as bcpq.
	/// </summary>
	internal unsafe static double* bcpr(TColStd_Array1OfReal* a, int Index)
	{
		if (Index < *(int*)a || Index > *(int*)((nint)a + 4))
		{
			bgzo(0);
		}
		return (double*)(Index * 8 + *(int*)((nint)a + 8));
	}

	internal unsafe static void bcps(TColgp_Array2OfPnt* a)
	{
		bhyp(a);
	}

	internal unsafe static void bcpu(Handle_Geom_BSplineSurface* a)
	{
		bgwp((Handle_Standard_Transient*)a);
	}

	/// <summary>
	/// Sets the int at offset 4 to zero and returns the int at offset 8 as uint; nothing else in
	/// the block is touched.
	/// </summary>
	internal unsafe static uint bcpv(ade* a)
	{
		*(int*)((nint)a + 4) = 0;
		return (uint)(*(int*)((nint)a + 8));
	}

	internal static void bcpw()
	{
		adqp = Math.Sqrt(2.0);
	}

	internal static void bcpx()
	{
		adqh = Math.Sqrt(3.0);
	}

	internal static void bcpy()
	{
		adqn = 1.0 / adqp;
	}

	internal static void bcpz()
	{
		adqk = (float)adrh;
	}

	internal static void bcqa()
	{
		adqj = (float)adrf;
	}

	internal static void bcqb()
	{
		adrj = (float)adqa;
	}

	internal static void bcqc()
	{
		adqe = (float)adqu;
	}

	internal unsafe static void bcqd(OCAS.KOCAISGroupedShape* a, KString* str)
	{
		bhyr(*(int*)((nint)a + 4), str);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bcqe(OCAS.KOCAISGroupedShape* a, KString* str)
	{
		return bhys(*(int*)((nint)a + 4), str);
	}

	internal static void bcqf()
	{
		adsd = Math.Sqrt(2.0);
	}

	internal static void bcqg()
	{
		adrv = Math.Sqrt(3.0);
	}

	internal static void bcqh()
	{
		adsb = 1.0 / adsd;
	}

	internal static void bcqi()
	{
		adry = (float)adst;
	}

	internal static void bcqj()
	{
		adrx = (float)adsr;
	}

	internal static void bcqk()
	{
		adsv = (float)adrq;
	}

	internal static void bcql()
	{
		adrt = (float)adsi;
	}

	internal static void bcqm()
	{
		adtz = Math.Sqrt(2.0);
	}

	internal static void bcqn()
	{
		adto = Math.Sqrt(3.0);
	}

	internal static void bcqo()
	{
		adtv = 1.0 / adtz;
	}

	internal static void bcqp()
	{
		adts = (float)adux;
	}

	internal static void bcqq()
	{
		adtq = (float)aduv;
	}

	internal static void bcqr()
	{
		aduz = (float)adtd;
	}

	internal static void bcqs()
	{
		adtj = (float)adue;
	}

	/// <summary>
	/// The three components of a gp_Dir lie at offsets 0, 8 and 16; bcqu and bcqv read the second
	/// and third.
	/// </summary>
	internal unsafe static double bcqt(gp_Dir* a)
	{
		return *(double*)a;
	}

	internal unsafe static double bcqu(gp_Dir* a)
	{
		return *(double*)((nint)a + 8);
	}

	internal unsafe static double bcqv(gp_Dir* a)
	{
		return *(double*)((nint)a + 16);
	}

	/// <summary>
	/// In gp_Ax1 the direction comes after the location point, which takes three doubles or 24
	/// bytes. That is why bcqx can return the axis address itself as the point.
	/// </summary>
	internal unsafe static gp_Dir* bcqw(gp_Ax1* a)
	{
		return (gp_Dir*)((nint)a + 24);
	}

	internal unsafe static gp_Pnt* bcqx(gp_Ax1* a)
	{
		return (gp_Pnt*)a;
	}

	internal unsafe static gp_Pnt* bcqz(gp_Ax3* a)
	{
		return (gp_Pnt*)a;
	}

	/// <summary>
	/// Returns the address at offset 72 inside gp_Ax3, not a copy; bcqz returns offset 0 as the
	/// origin.
	/// </summary>
	internal unsafe static gp_Dir* bcra(gp_Ax3* a)
	{
		return (gp_Dir*)((nint)a + 72);
	}

	/// <summary>
	/// Negates the three doubles at offsets 8, 16 and 24 in place and leaves the first eight bytes
	/// alone. It returns the same pointer so calls can be chained; (1, -2, 0) becomes (-1, 2, -0).
	/// </summary>
	internal unsafe static KD3* bcrb(KD3* a)
	{
		*(double*)((nint)a + 8) = -*(double*)((nint)a + 8);
		*(double*)((nint)a + 16) = -*(double*)((nint)a + 16);
		*(double*)((nint)a + 24) = -*(double*)((nint)a + 24);
		return a;
	}

	/// <summary>
	/// Copies three doubles from offsets 8, 16 and 24 of b to the same offsets in a; the first
	/// eight bytes of a are not changed.
	/// </summary>
	internal unsafe static K3DP* bcre(K3DP* a, KV3* b)
	{
		*(double*)((nint)a + 8) = *(double*)((nint)b + 8);
		*(double*)((nint)a + 16) = *(double*)((nint)b + 16);
		*(double*)((nint)a + 24) = *(double*)((nint)b + 24);
		return a;
	}

	/// <summary>
	/// bcrf, bcrg and bcrh read consecutive doubles at offsets 48, 56 and 64.
	/// </summary>
	internal unsafe static double bcrf(KP3D3* a)
	{
		return *(double*)((nint)a + 48);
	}

	internal unsafe static double bcrg(KP3D3* a)
	{
		return *(double*)((nint)a + 56);
	}

	internal unsafe static double bcrh(KP3D3* a)
	{
		return *(double*)((nint)a + 64);
	}

	/// <summary>
	/// Sets the seven doubles from offset 16 through 64 to 0.0 and returns a. The int fields at 72
	/// and 76, read by bcsa and bcrw, keep their values.
	/// </summary>
	internal unsafe static DBs.KV7* bcrk(DBs.KV7* a)
	{
		*(double*)((nint)a + 16) = 0.0;
		*(double*)((nint)a + 24) = 0.0;
		*(double*)((nint)a + 32) = 0.0;
		*(double*)((nint)a + 40) = 0.0;
		*(double*)((nint)a + 48) = 0.0;
		*(double*)((nint)a + 56) = 0.0;
		*(double*)((nint)a + 64) = 0.0;
		return a;
	}

	internal unsafe static double bcrl(DBs.KV7* a)
	{
		return *(double*)((nint)a + 16);
	}

	internal unsafe static double bcrm(DBs.KV7* a)
	{
		return *(double*)((nint)a + 24);
	}

	internal unsafe static double bcrn(DBs.KV7* a)
	{
		return *(double*)((nint)a + 32);
	}

	internal unsafe static void bcro(DBs.KV7* a, KV3* xyz)
	{
		double num = *(double*)((nint)a + 32);
		double num2 = *(double*)((nint)a + 24);
		*(double*)((nint)xyz + 8) = *(double*)((nint)a + 16);
		*(double*)((nint)xyz + 16) = num2;
		*(double*)((nint)xyz + 24) = num;
	}

	/// <summary>
	/// Reverse of bcro: writes the doubles at offsets 8, 16 and 24 of xyz to offsets 16, 24 and 32
	/// of a.
	/// </summary>
	internal unsafe static void bcrp(DBs.KV7* a, KV3* xyz)
	{
		*(double*)((nint)a + 16) = *(double*)((nint)xyz + 8);
		*(double*)((nint)a + 24) = *(double*)((nint)xyz + 16);
		*(double*)((nint)a + 32) = *(double*)((nint)xyz + 24);
	}

	internal unsafe static void bcrq(DBs.KV7* a, KD3* uvw)
	{
		// Copies the doubles at offsets 32, 40 and 48 into the direction and then normalises it
		// with NormalizeD3. The sibling methods bcrr and bcrt copy the same values without that step.
		double num = *(double*)((nint)a + 48);
		double num2 = *(double*)((nint)a + 40);
		*(double*)((nint)uvw + 8) = *(double*)((nint)a + 32);
		*(double*)((nint)uvw + 16) = num2;
		*(double*)((nint)uvw + 24) = num;
		NormalizeD3(uvw);
	}

	/// <summary>
	/// A stored (3, 4, 0) comes back here as (3, 4, 0).
	/// </summary>
	internal unsafe static void bcrr(DBs.KV7* a, KV3* uvw)
	{
		double num = *(double*)((nint)a + 48);
		double num2 = *(double*)((nint)a + 40);
		*(double*)((nint)uvw + 8) = *(double*)((nint)a + 32);
		*(double*)((nint)uvw + 16) = num2;
		*(double*)((nint)uvw + 24) = num;
	}

	/// <summary>
	/// Writes the three doubles from uvw to offsets 32, 40 and 48 as they are; bcru does the same
	/// from a KD3L.
	/// </summary>
	internal unsafe static void bcrs(DBs.KV7* a, KV3* uvw)
	{
		*(double*)((nint)a + 32) = *(double*)((nint)uvw + 8);
		*(double*)((nint)a + 40) = *(double*)((nint)uvw + 16);
		*(double*)((nint)a + 48) = *(double*)((nint)uvw + 24);
	}

	internal unsafe static void bcrt(DBs.KV7* a, KD3L* uvw)
	{
		double num = *(double*)((nint)a + 48);
		double num2 = *(double*)((nint)a + 40);
		*(double*)((nint)uvw + 8) = *(double*)((nint)a + 32);
		*(double*)((nint)uvw + 16) = num2;
		*(double*)((nint)uvw + 24) = num;
	}

	internal unsafe static void bcru(DBs.KV7* a, KD3L* uvw)
	{
		*(double*)((nint)a + 32) = *(double*)((nint)uvw + 8);
		*(double*)((nint)a + 40) = *(double*)((nint)uvw + 16);
		*(double*)((nint)a + 48) = *(double*)((nint)uvw + 24);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bcrv(DBs.KV7* a)
	{
		return false;
	}

	/// <summary>
	/// Returns the int at offset 76 as uint, so a negative stored value becomes a large unsigned
	/// number.
	/// </summary>
	internal unsafe static uint bcrw(DBs.KV7* a)
	{
		return (uint)(*(int*)((nint)a + 76));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bcrx(DBs.KV7* a)
	{
		return false;
	}

	internal unsafe static CsyTyp bcry(DBs.KV7* a)
	{
		return CsyTyp.r8;
	}

	internal unsafe static double bcrz(DBs.KV7* a)
	{
		return 0.0;
	}

	/// <summary>
	/// The int at offset 72 is cast to NPtType without a range check, so values that match no enum
	/// member pass through. bcsb writes the same field.
	/// </summary>
	internal unsafe static DBs.NPtType bcsa(DBs.KV7* a)
	{
		return (DBs.NPtType)(*(int*)((nint)a + 72));
	}

	internal unsafe static void bcsb(DBs.KV7* a, DBs.NPtType typ)
	{
		*(int*)((nint)a + 72) = (int)typ;
	}

	/// <summary>
	/// In a KV7NPt this type field is at offset 160, not at 72 as in bcsb.
	/// </summary>
	internal unsafe static void bcse(DBs.KV7NPt* a, DBs.NPtType t)
	{
		*(int*)((nint)a + 160) = (int)t;
	}

	/// <summary>
	/// bcsf and bcsg store into adjacent doubles at offsets 136 and 144.
	/// </summary>
	internal unsafe static void bcsf(DBs.KV7NPt* a, double r)
	{
		*(double*)((nint)a + 136) = r;
	}

	internal unsafe static void bcsg(DBs.KV7NPt* a, double r)
	{
		*(double*)((nint)a + 144) = r;
	}

	/// <summary>
	/// Passes the ShapeAnalysis_Surface embedded at offset 24 to bcok. bcoj reads the bounds of
	/// that same type from offsets 1080 to 1104.
	/// </summary>
	internal unsafe static void bcsj(OCAS.KGeomSurface* a)
	{
		bcok((ShapeAnalysis_Surface*)((nint)a + 24));
	}

	internal unsafe static void bcsk(OCAS.KBaseTopoDSFace* a)
	{
		// Treats the start of the face wrapper as a TopoDS_Shape and passes it to aura. bctb does
		// the same with the face at offset 96 of a plane wrapper.
		aura((TopoDS_Shape*)a);
	}

	internal unsafe static void bcsm(OCAS.KGeomFace* a)
	{
		bcsl((OCAS.KTopoDSFace*)a);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bcso(OCAS.KOCTDSShape* a)
	{
		// True only when the int at offset 8 is exactly 1; 0, 2 or any other value gives false.
		// bcsu copies this same field into an iterator.
		return *(int*)((nint)a + 8) == 1;
	}

	internal unsafe static void bcsu(OCAS.KOCTDSShapeIterator* a, OCAS.KOCTDSShape* shp, TopAbs_ShapeEnum type)
	{
		// The iterator's first 12 bytes are filled like the shape: the object int through bgwn,
		// the location list at offset 4 through bgwk, and the int at offset 8 by a direct copy.
		bgwn((Handle_Standard_Transient*)a, *(int*)shp);
		bgwk((TopLoc_SListOfItemLocation*)((nint)a + 4), (TopLoc_SListOfItemLocation*)((nint)shp + 4));
		*(int*)((nint)a + 8) = *(int*)((nint)shp + 8);
		// Because the iterator's first 12 bytes now mirror shp, the iterator itself is passed as
		// the shape to explore. bhzw receives it with the requested type and TopAbs_SHAPE for the
		// explorer at offset 12.
		bhzw((TopExp_Explorer*)((nint)a + 12), (TopoDS_Shape*)a, type, TopAbs_ShapeEnum.TopAbs_SHAPE);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bcsv(OCAS.KOCTDSShapeIterator* a)
	{
		// Offset 36 is 24 bytes into the explorer that starts at offset 12, and any nonzero int
		// there gives true.
		return !(*(int*)((nint)a + 36) == 0);
	}

	internal unsafe static OCAS.KOCTDSShapeItEdge* bcsx(OCAS.KOCTDSShapeItEdge* a, OCAS.KOCTDSShape* shp)
	{
		// Hands TopAbs_EDGE to bcss with the edge iterator treated as the base iterator type, then
		// returns a.
		bcss((OCAS.KOCTDSShapeIterator*)a, shp, TopAbs_ShapeEnum.TopAbs_EDGE);
		return a;
	}

	/// <summary>
	/// Runs bcsl first and then frees a with delete only when bit 0 of b is set: b = 1 or 3 frees
	/// it, b = 0 or 2 does not. The pointer is returned in both cases.
	/// </summary>
	internal unsafe static void* bcsy(OCAS.KGeomFace* a, uint b)
	{
		bcsl((OCAS.KTopoDSFace*)a);
		if ((b & 1u) != 0u)
		{
			delete((void*)a);
		}
		return (void*)a;
	}

	internal unsafe static void bctb(OCAS.KGeomPla* a)
	{
		// The TopoDS_Face sits at offset 96 of the plane wrapper and is passed to aura as a shape.
		TopoDS_Face* a2 = (TopoDS_Face*)((nint)a + 96);
		aura((TopoDS_Shape*)a2);
	}

	internal static void bctf()
	{
		advy = Math.Sqrt(2.0);
	}

	internal static void bctg()
	{
		advp = Math.Sqrt(3.0);
	}

	internal static void bcth()
	{
		advv = 1.0 / advy;
	}

	internal static void bcti()
	{
		advs = (float)adwz;
	}

	internal static void bctj()
	{
		advr = (float)adwv;
	}

	internal static void bctk()
	{
		adxb = (float)advh;
	}

	internal static void bctl()
	{
		advl = (float)adwd;
	}

	internal unsafe static Handle_AIS_Trihedron* awas(Handle_AIS_Trihedron* a)
	{
		*(int*)a = -16973824;
		return a;
	}

	internal unsafe static Handle_AIS_UnsTrihedron* awaw(Handle_AIS_UnsTrihedron* a)
	{
		*(int*)a = -16973824;
		return a;
	}

	internal unsafe static AIS_UnsTrihedron* bctm(Handle_AIS_UnsTrihedron* a)
	{
		return *(AIS_UnsTrihedron**)a;
	}

	/// <summary>
	/// bctq and bctr store into doubles at offsets 288 and 280. bcts and bctt store single bytes at
	/// 268 and 269, which matches the U1 marshalling of their bool arguments.
	/// </summary>
	internal unsafe static void bctq(AIS_UnsTrihedron* a, double r)
	{
		*(double*)((nint)a + 288) = r;
	}

	internal unsafe static void bctr(AIS_UnsTrihedron* a, double r)
	{
		*(double*)((nint)a + 280) = r;
	}

	internal unsafe static void bcts(AIS_UnsTrihedron* a, [MarshalAs(UnmanagedType.U1)] bool u)
	{
		*(bool*)((nint)a + 268) = u;
	}

	internal unsafe static void bctt(AIS_UnsTrihedron* a, [MarshalAs(UnmanagedType.U1)] bool u)
	{
		*(bool*)((nint)a + 269) = u;
	}

	internal unsafe static void bcug(Handle_AIS_UnsTrihedron* a)
	{
		bgwp((Handle_Standard_Transient*)a);
	}

	internal unsafe static Handle_AIS_SimpleTool* bcuh(Handle_AIS_SimpleTool* a)
	{
		*(int*)a = -16973824;
		return a;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static Handle_AIS_SimpleTool* bcuh(Handle_AIS_SimpleTool* a, Handle_AIS_SimpleTool* aHandle)
	{
		*(int*)a = *(int*)aHandle;
		bgwo((Handle_Standard_Transient*)a);
		return a;
	}

	internal unsafe static void bcum(Handle_AIS_SimpleTool* a)
	{
		bgwp((Handle_Standard_Transient*)a);
	}

	internal static void bcun()
	{
		adyb = Math.Sqrt(2.0);
	}

	internal static void bcuo()
	{
		adxt = Math.Sqrt(3.0);
	}

	internal static void bcup()
	{
		adxz = 1.0 / adyb;
	}

	internal static void bcuq()
	{
		adxw = (float)adyt;
	}

	internal static void bcur()
	{
		adxv = (float)adyr;
	}

	internal static void bcus()
	{
		adyv = (float)adxl;
	}

	internal static void bcut()
	{
		adxp = (float)adyg;
	}

	/// <summary>
	/// Repeats the steps of bcpv on an acn block: it clears the int at offset 4 and returns the int
	/// at offset 8.
	/// </summary>
	internal unsafe static uint bcuu(acn* a)
	{
		*(int*)((nint)a + 4) = 0;
		return (uint)(*(int*)((nint)a + 8));
	}

	internal static void bcuv()
	{
		adzs = Math.Sqrt(2.0);
	}

	internal static void bcuw()
	{
		adzk = Math.Sqrt(3.0);
	}

	/// <summary>
	/// adzq reads adzs, so bcuv has to run before this step.
	/// </summary>
	internal static void bcux()
	{
		adzq = 1.0 / adzs;
	}

	internal static void bcuy()
	{
		adzn = (float)aeak;
	}

	internal static void bcuz()
	{
		adzm = (float)aeai;
	}

	internal static void bcva()
	{
		aeam = (float)adzc;
	}

	internal static void bcvb()
	{
		adzg = (float)adzx;
	}

	internal static void bcvc()
	{
		aebj = Math.Sqrt(2.0);
	}

	internal static void bcvd()
	{
		aebb = Math.Sqrt(3.0);
	}

	internal static void bcve()
	{
		aebh = 1.0 / aebj;
	}

	internal static void bcvf()
	{
		aebe = (float)aecb;
	}

	internal static void bcvg()
	{
		aebd = (float)aebz;
	}

	internal static void bcvh()
	{
		aecd = (float)aeat;
	}

	internal static void bcvi()
	{
		aeax = (float)aebo;
	}

	/// <summary>
	/// Returns the magnitude of a with the sign of b: sign(-3, 2) gives 3 and sign(3, -2) gives -3.
	/// A b of 0 or -0.0 is not below zero, so the result is positive, and a NaN b also gives the
	/// positive magnitude.
	/// </summary>
	internal static double sign(double a, double b)
	{
		double num = Math.Abs(a);
		if (b < 0.0)
		{
			num = -num;
		}
		return num;
	}

	internal static void bcvj()
	{
		aeda = Math.Sqrt(2.0);
	}

	internal static void bcvk()
	{
		aecs = Math.Sqrt(3.0);
	}

	internal static void bcvl()
	{
		aecy = 1.0 / aeda;
	}

	internal static void bcvm()
	{
		aecv = (float)aeds;
	}

	internal static void bcvn()
	{
		aecu = (float)aedq;
	}

	internal static void bcvo()
	{
		aedu = (float)aeck;
	}

	internal static void bcvp()
	{
		aeco = (float)aedf;
	}

	internal static void bcvq()
	{
		aeer = Math.Sqrt(2.0);
	}

	internal static void bcvr()
	{
		aeej = Math.Sqrt(3.0);
	}

	/// <summary>
	/// Same order rule: aeep divides by aeer, which bcvq sets.
	/// </summary>
	internal static void bcvs()
	{
		aeep = 1.0 / aeer;
	}

	internal static void bcvt()
	{
		aeem = (float)aefj;
	}

	internal static void bcvu()
	{
		aeel = (float)aefh;
	}

	internal static void bcvv()
	{
		aefl = (float)aeeb;
	}

	internal static void bcvw()
	{
		aeef = (float)aeew;
	}

	internal static void bcvy()
	{
		aegr = Math.Sqrt(2.0);
	}

	internal static void bcvz()
	{
		aegj = Math.Sqrt(3.0);
	}

	/// <summary>
	/// aegp needs aegr from bcvy to be set first.
	/// </summary>
	internal static void bcwa()
	{
		aegp = 1.0 / aegr;
	}

	internal static void bcwb()
	{
		aegm = (float)aehk;
	}

	internal static void bcwc()
	{
		aegl = (float)aehi;
	}

	internal static void bcwd()
	{
		aehm = (float)aegc;
	}

	internal static void bcwe()
	{
		aegg = (float)aegw;
	}

	internal static void bcwf()
	{
		aeip = Math.Sqrt(2.0);
	}

	internal static void bcwg()
	{
		aeih = Math.Sqrt(3.0);
	}

	internal static void bcwh()
	{
		aein = 1.0 / aeip;
	}

	internal static void bcwi()
	{
		aeik = (float)aeji;
	}

	internal static void bcwj()
	{
		aeij = (float)aejg;
	}

	internal static void bcwk()
	{
		aejk = (float)aeia;
	}

	internal static void bcwl()
	{
		aeie = (float)aeiu;
	}

	internal static void bcwm()
	{
		aekk = Math.Sqrt(2.0);
	}

	internal static void bcwn()
	{
		aekc = Math.Sqrt(3.0);
	}

	internal static void bcwo()
	{
		aeki = 1.0 / aekk;
	}

	internal static void bcwp()
	{
		aekf = (float)aelc;
	}

	internal static void bcwq()
	{
		aeke = (float)aela;
	}

	internal static void bcwr()
	{
		aele = (float)aejv;
	}

	internal static void bcws()
	{
		aejz = (float)aekp;
	}

	internal static void bcwt()
	{
		aemb = Math.Sqrt(2.0);
	}

	internal static void bcwu()
	{
		aelt = Math.Sqrt(3.0);
	}

	internal static void bcwv()
	{
		aelz = 1.0 / aemb;
	}

	internal static void bcww()
	{
		aelw = (float)aemt;
	}

	internal static void bcwx()
	{
		aelv = (float)aemr;
	}

	internal static void bcwy()
	{
		aemv = (float)aell;
	}

	internal static void bcwz()
	{
		aelp = (float)aemg;
	}

	internal static void bcxa()
	{
		aenz = Math.Sqrt(2.0);
	}

	internal static void bcxb()
	{
		aenr = Math.Sqrt(3.0);
	}

	internal static void bcxc()
	{
		aenx = 1.0 / aenz;
	}

	internal static void bcxd()
	{
		aenu = (float)aeor;
	}

	internal static void bcxe()
	{
		aent = (float)aeop;
	}

	internal static void bcxf()
	{
		aeot = (float)aenj;
	}

	internal static void bcxg()
	{
		aenn = (float)aeoe;
	}

	internal static void bcxh()
	{
		aepq = Math.Sqrt(2.0);
	}

	internal static void bcxi()
	{
		aepi = Math.Sqrt(3.0);
	}

	internal static void bcxj()
	{
		aepo = 1.0 / aepq;
	}

	internal static void bcxk()
	{
		aepl = (float)aeqi;
	}

	internal static void bcxl()
	{
		aepk = (float)aeqg;
	}

	internal static void bcxm()
	{
		aeqk = (float)aepb;
	}

	internal static void bcxn()
	{
		aepf = (float)aepv;
	}

	internal static void bcxo()
	{
		aerq = Math.Sqrt(2.0);
	}

	internal static void bcxp()
	{
		aeri = Math.Sqrt(3.0);
	}

	internal static void bcxq()
	{
		aero = 1.0 / aerq;
	}

	internal static void bcxr()
	{
		aerl = (float)aesi;
	}

	internal static void bcxs()
	{
		aerk = (float)aesg;
	}

	internal static void bcxt()
	{
		aesk = (float)aera;
	}

	internal static void bcxu()
	{
		aere = (float)aerv;
	}

	/// <summary>
	/// Returns the smallest positive normalised double. It is larger than double.Epsilon, which is
	/// the smallest subnormal value.
	/// </summary>
	internal static double bcxv()
	{
		return 2.2250738585072014E-308;
	}

	/// <summary>
	/// Another block with the same pattern: aetf in bcxy reads aeth, so bcxw must run before it.
	/// </summary>
	internal static void bcxw()
	{
		aeth = Math.Sqrt(2.0);
	}

	internal static void bcxx()
	{
		aesz = Math.Sqrt(3.0);
	}

	internal static void bcxy()
	{
		aetf = 1.0 / aeth;
	}

	internal static void bcxz()
	{
		aetc = (float)aetz;
	}

	internal static void bcya()
	{
		aetb = (float)aetx;
	}

	internal static void bcyb()
	{
		aeub = (float)aesr;
	}

	internal static void bcyc()
	{
		aesv = (float)aetm;
	}

	internal static void bcyd()
	{
		aeuy = Math.Sqrt(2.0);
	}

	internal static void bcye()
	{
		aeuq = Math.Sqrt(3.0);
	}

	internal static void bcyf()
	{
		aeuw = 1.0 / aeuy;
	}

	internal static void bcyg()
	{
		aeut = (float)aevq;
	}

	internal static void bcyh()
	{
		aeus = (float)aevo;
	}

	internal static void bcyi()
	{
		aevs = (float)aeuj;
	}

	internal static void bcyj()
	{
		aeun = (float)aevd;
	}

	internal static void bcyk()
	{
		aewo = Math.Sqrt(2.0);
	}

	internal static void bcyl()
	{
		aewg = Math.Sqrt(3.0);
	}

	internal static void bcym()
	{
		aewm = 1.0 / aewo;
	}

	internal static void bcyn()
	{
		aewj = (float)aexg;
	}

	internal static void bcyo()
	{
		aewi = (float)aexe;
	}

	internal static void bcyp()
	{
		aexi = (float)aevz;
	}

	internal static void bcyq()
	{
		aewd = (float)aewt;
	}

	internal static void bcyr()
	{
		aeyf = Math.Sqrt(2.0);
	}

	internal static void bcys()
	{
		aexx = Math.Sqrt(3.0);
	}

	internal static void bcyt()
	{
		aeyd = 1.0 / aeyf;
	}

	internal static void bcyu()
	{
		aeya = (float)aeyx;
	}

	internal static void bcyv()
	{
		aexz = (float)aeyv;
	}

	internal static void bcyw()
	{
		aeyz = (float)aexp;
	}

	internal static void bcyx()
	{
		aext = (float)aeyk;
	}

	internal static void bcyy()
	{
		aezw = Math.Sqrt(2.0);
	}

	internal static void bcyz()
	{
		aezo = Math.Sqrt(3.0);
	}

	/// <summary>
	/// aezu depends on aezw from bcyy, the same order rule as in every earlier block.
	/// </summary>
	internal static void bcza()
	{
		aezu = 1.0 / aezw;
	}

	internal static void bczb()
	{
		aezr = (float)afao;
	}

	internal static void bczc()
	{
		aezq = (float)afam;
	}

	internal static void bczd()
	{
		afaq = (float)aezg;
	}

	internal static void bcze()
	{
		aezk = (float)afab;
	}

	internal static void bczf()
	{
		afbo = Math.Sqrt(2.0);
	}

	internal static void bczg()
	{
		afbg = Math.Sqrt(3.0);
	}

	/// <summary>
	/// Last reciprocal step: afbm uses afbo, so bczf must come first. The three casts after it read
	/// their double fields as they are at the moment of the call.
	/// </summary>
	internal static void bczh()
	{
		afbm = 1.0 / afbo;
	}

	internal static void bczi()
	{
		afbj = (float)afcg;
	}

	internal static void bczj()
	{
		afbi = (float)afce;
	}

	/// <summary>
	/// Like every cast setter, this stores a float copy taken at call time; later changes to afaz
	/// do not reach afci until this runs again.
	/// </summary>
	internal static void bczk()
	{
		afci = (float)afaz;
	}
}
