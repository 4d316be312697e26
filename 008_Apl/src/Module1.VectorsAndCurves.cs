using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	// Reset the actual points
	internal static unsafe void avdh(K3DActPts* a)
	{

		a->point.size = 0;
		a->poles = false;

		a->box.x0 = 0;
		a->box.exists = true;
		a->box.lsb = 0;
		a->box.pad = false;
		a->box.bound = false;
		a->box.@in = true;
		a->box.pad1 = false;
	}

	internal static unsafe void avdi(K3DActPts* a)
	{
		avdh(a);
	}

	// Set new dimensionality of points
	internal static unsafe uint ActPtsSetSize(K3DActPts* a, uint dim)
	{
		zb* b = &a->point;

		// The size may shrink without releasing memory. Storage only grows, and only when dim
		// exceeds the current capacity.
		if (dim > b->blocksize)
		{
			GrowActPtsBuffer(b, dim);
		}

		// The return value is the capacity, which can be larger than dim.
		b->size = dim;

		return b->blocksize;
	}

	// Number of actual points
	internal static unsafe uint ActPtsCount(K3DActPts* a)
	{
		return a->point.size;
	}

	internal static unsafe uint avdl(K3DActPts* a)
	{
		return a->point.size;
	}

	// Get a pointer on the point i
	internal static unsafe K3DActPnt* ActPtsPointAt(K3DActPts* a, uint i)
	{
		// Indices are 1-based and each point record is 176 bytes, so point 3 starts 352 bytes past
		// val. Passing i = 0 wraps the unsigned subtraction.
		return (K3DActPnt*)((int)a->point.val + (int)((i - 1) * 176));
	}

	// Store the coordinates of p in the point i
	internal static unsafe void ActPtsSetPosition(K3DActPts* a, uint i, KV3* p)
	{
		// The coordinates sit 16 bytes into the 176-byte record of point i: i*176 - 160 equals
		// (i-1)*176 + 16, so point 1 is written at val + 16.
		KV3* b = (KV3*)((int)a->point.val + (int)(i * 176u) - 160);

		b->x = p->x;
		b->y = p->y;
		b->z = p->z;
	}

	// Initialization
	internal static unsafe KGauss* avdu(KGauss* a)
	{
		a->itmax = 100;
		a->niter = 0;
		// Default convergence tolerance 1e-12 with at most 100 iterations; the iteration count
		// starts at zero.
		a->errmax = 0.000000000001;

		return a;
	}

	// Initialization
	internal static unsafe void avdv(KGauss* a)
	{
		a->itmax = 100;
		a->niter = 0;
		a->errmax = 0.000000000001;
	}

	// Initialization
	internal static unsafe void avdx(KCheby* a)
	{
		// The Chebyshev solver allows 1000 iterations at a 1e-12 tolerance; polynomial degrees 0
		// to 3 are estimated.
		a->itmax = 1000;
		a->niter = 0;
		a->toler = 0.000000000001;
		a->errmax = 0;
		a->extrapol = 0;
		a->predict = 0;

		KAbsCurve.KChebyBayesCriter* estim = &a->orderestim;

		estim->degmin = 0;
		estim->degmax = 3;
		estim->lowstep = 10;
		estim->lowthreshold = 0;
		estim->highstep = 3;
		estim->highthreshold = 1;
	}

	// Set defaults
	internal static unsafe void avea(KCheby* a)
	{
	}

	// Decode the curve content
	internal static unsafe void avee(K2DLine* a, K2DActPts* pts)
	{
		bgww(a, pts);
	}

	// Get the representation type
	internal static unsafe KSysBaseCurve.CurveRprs avem(K2DNurbsCurve* a)
	{
		return KSysBaseCurve.CurveRprs.CONIC;
	}

	// Get the dimensionality
	internal static unsafe KSysBaseCurve.CurveDim aven(K2DNurbsCurve* a)
	{
		return KSysBaseCurve.CurveDim.TWO;
	}

	// Get the dimensionality
	internal static unsafe KSysBaseCurve.CurveDim aver(K3DNurbsCurve* a)
	{
		return KSysBaseCurve.CurveDim.THREE;
	}

	// Get the number of poles
	internal static unsafe int aves(K3DNurbsCurve* a)
	{
		return a->nap;
	}

	internal static unsafe KSysBaseCurve.CurveRprs avet(K3DNurbsCurve* a)
	{
		return KSysBaseCurve.CurveRprs.CONIC;
	}

	// Assignment of a name handle
	internal static unsafe Handle_TDataStd_Name* avey(Handle_TDataStd_Name* a, Handle_TDataStd_Name* aHandle)
	{
		a->myTDataStd_Name = aHandle->myTDataStd_Name;
		bgwo((Handle_Standard_Transient*)a);
		return a;
	}

	// Set to 0.
	internal static unsafe bk* avfd(bk* a)
	{
		uint i;

		uint n = a->size;

		// Empty arrays are left as they are.
		if (n > 0)
		{
			double* f = a->val;
			for (i = 0; i < n; i++)
			{
				f[i] = 0;
			}
		}
		return a;
	}

	// Copy
	internal static unsafe bk* avfe(bk* a, bk* b)
	{
		// Self-copy is skipped.
		if (a != b)
		{
			armb(a, b);
		}
		return a;
	}

	// Address of component i
	internal static unsafe double* avff(bm* a, uint i)
	{
		// 1-based component address: component 1 is at val, component i is (i-1)*8 bytes further.
		return (double*)((uint)a->val + (i - 1) * Marshal.SizeOf(typeof(double)));
	}

	// Dimensionalite of arrays
	internal static unsafe uint avfi(ys* a)
	{
		return a->size;
	}

	// Dimensionalite of arrays
	internal static unsafe uint avfm(yu* a)
	{
		return a->size;
	}

	// Set de la taille minimale
	internal static unsafe uint avfq(jz* a, uint len)
	{
		if (len > a->blocksize)
		{
			avhn(a, len);
		}

		a->size = len;

		return a->blocksize;
	}

	// Retourne la taille courante
	internal static unsafe uint avfu(ka* a)
	{
		return a->size;
	}

	// Retourne le i_eme element
	internal static unsafe KV3* avfv(ka* a, uint i)
	{
		// 1-based access into 32-byte KV3 elements; element 2 starts at val + 32.
		return (KV3*)((int)a->val + (int)((i - 1) * 32));
	}

	// Set de la taille minimale
	internal static unsafe uint avfw(ka* a, uint len)
	{
		if (len > a->blocksize)
		{
			avhp(a, len);
		}

		a->size = len;
		return a->blocksize;
	}

	// Retourne la taille courante
	internal static unsafe uint avga(yv* a)
	{
		return a->size;
	}

	// Retourne le i_eme element
	internal static unsafe KV4* avgb(yv* a, uint i)
	{
		// 1-based access into 40-byte KV4 elements; element 2 starts at val + 40.
		return (KV4*)((int)a->val + (int)((i - 1) * 40));
	}

	// Set de la taille minimale
	internal static unsafe uint avgc(yv* a, uint len)
	{
		if (len > a->blocksize)
		{
			avhr(a, len);
		}

		a->size = len;

		return a->blocksize;
	}

	// Retourne la taille courante
	internal static unsafe uint avgi(za* a)
	{
		return a->size;
	}

	// Set de la taille minimale
	internal static unsafe uint avgj(za* a, uint len)
	{
		if (len > a->blocksize)
		{
			avhv(a, len);
		}

		a->size = len;

		return a->blocksize;
	}

	// Retourne la taille courante
	internal static unsafe uint avgn(zb* a)
	{
		return a->size;
	}

	// initialiser la taille courante
	internal static unsafe uint avgo(zb* a)
	{
		a->size = 0;

		return a->blocksize;
	}

	// Set de la taille minimale
	internal static unsafe uint avgp(zb* a, uint len)
	{
		if (len > a->blocksize)
		{
			GrowActPtsBuffer(a, len);
		}

		a->size = len;
		return a->blocksize;
	}

	// Test if equals
	internal static unsafe bool avgu(bk* a, bk* b)
	{
		return (IntPtr)a == (IntPtr)b;
	}

	// Reserve la taille minimale
	internal static unsafe uint avgx(ys* a, uint len)
	{
		if (len > a->blocksize)
		{
			avhj(a, len);
		}

		return a->blocksize;
	}

	// Reserve la taille minimale
	internal static unsafe uint avha(yu* a, uint len)
	{
		if (len > a->blocksize)
		{
			avhl(a, len);
		}

		return a->blocksize;
	}

	// Reserve la taille minimale
	internal static unsafe uint avhb(jz* a, uint len)
	{
		if (len > a->blocksize)
		{
			avhn(a, len);
		}

		return a->blocksize;
	}

	// Reserve la taille minimale
	internal static unsafe uint avhc(ka* a, uint len)
	{
		if (len > a->blocksize)
		{
			avhp(a, len);
		}

		return a->blocksize;
	}

	// Reserve la taille minimale
	internal static unsafe uint avhd(yv* a, uint len)
	{
		if (len > a->blocksize)
		{
			avhr(a, len);
		}

		return a->blocksize;
	}

	// Reserve la taille minimale
	internal static unsafe uint avhe(za* a, uint len)
	{
		if (len > a->blocksize)
		{
			avhv(a, len);
		}

		return a->blocksize;
	}

	// Reserve la taille minimale
	internal static unsafe uint avhf(zb* a, uint len)
	{
		if (len > a->blocksize)
		{
			GrowActPtsBuffer(a, len);
		}

		return a->blocksize;
	}

	// Reserve la taille minimale
	internal static unsafe uint avhg(ys* a, uint len)
	{
		if (len > a->blocksize)
		{
			avhj(a, len);
		}

		return a->blocksize;
	}

	// Reserve la taille minimale
	internal static unsafe uint avhh(yu* a, uint len)
	{
		if (len > a->blocksize)
		{
			avhl(a, len);
		}

		return a->blocksize;
	}

	// Copy d'un tableau dans un autre
	//	a:     array to alter
	//	b:     source array
	//	len:   nombre d'elements a copier
	//	bfrom: position de depart dans la source
	//	ato:   position de destination dans a
	internal static unsafe uint avhi(ys* a, ys* b, uint len, uint bfrom, uint ato)
	{
		// Copies n elements of 64 bytes from source position bfrom to destination position ato,
		// both 1-based, and returns the new destination size. The other copy routines below follow
		// the same steps with their own element sizes.
		uint l;
		uint n;
		uint length = b->size;

		// A len of zero copies everything from bfrom to the end of the source; with a source size
		// of 10 and bfrom 4, n is 7.
		if (len == 0)
		{
			n = length - bfrom + 1u;
		}
		else
		{
			n = len;
		}

		// The last source index read is bfrom + n - 1, and it must not pass the source size.
		if (bfrom + n - 1u > length)
		{
			LogFatalError((DrareNoClassId)57483u, 2, 0);
		}

		l = a->size;
		if (n > 0)
		{
			// The destination size becomes exactly the last written index, so copying into the
			// middle of a longer array shortens it. With ato 5 and n 3, the size becomes 7.
			l = ato + n - 1u;
			if (l > a->blocksize)
			{
				avhj(a, l);
			}
			// The grow call may leave the capacity unchanged, so the capacity is checked again
			// before anything is written.
			if (l > a->blocksize)
			{
				LogFatalError((DrareNoClassId)57355u, 2, 0);
			}
			a->size = l;
			// memmove is used rather than a plain copy so that ranges which overlap inside the
			// same array, including a and b being the same array, still copy correctly.
			memmove((void*)((uint)a->val + (ato - 1) * 64), (void*)((uint)b->val + (bfrom - 1) * 64), n * 64);
		}
		return l;
	}

	// Copy d'un tableau dans un autre
	internal static unsafe uint avhk(yu* a, yu* b, uint len, uint bfrom, uint ato)
	{
		uint l;
		uint n;
		uint length = b->size;

		if (len == 0)
		{
			n = length - bfrom + 1u;
		}
		else
		{
			n = len;
		}

		if (bfrom + n - 1u > length)
		{
			LogFatalError((DrareNoClassId)57483u, 2, 0);
		}

		l = a->size;
		if (n > 0)
		{
			l = ato + n - 1u;
			if (l > a->blocksize)
			{
				avhl(a, l);
			}
			if (l > a->blocksize)
			{
				LogFatalError((DrareNoClassId)57355u, 2, 0);
			}
			a->size = l;
			memmove((void*)((uint)a->val + (ato - 1) * 48), (void*)((uint)b->val + (bfrom - 1) * 48), n * 48);
		}
		return l;
	}

	// Copy d'un tableau dans un autre
	internal static unsafe uint avhm(jz* a, jz* b, uint len, uint bfrom, uint ato)
	{
		uint l;
		uint n;
		uint length = b->size;

		if (len == 0)
		{
			n = length - bfrom + 1u;
		}
		else
		{
			n = len;
		}

		if (bfrom + n - 1u > length)
		{
			LogFatalError((DrareNoClassId)57483u, 2, 0);
		}

		l = a->size;
		if (n > 0)
		{
			l = ato + n - 1u;
			if (l > a->blocksize)
			{
				avhn(a, l);
			}
			if (l > a->blocksize)
			{
				LogFatalError((DrareNoClassId)57355u, 2, 0);
			}
			a->size = l;
			memmove((void*)((uint)a->val + (ato - 1) * 24), (void*)((uint)b->val + (bfrom - 1) * 24), n * 24);
		}
		return l;
	}

	// Copy d'un tableau dans un autre
	internal static unsafe uint avho(ka* a, ka* b, uint len, uint bfrom, uint ato)
	{
		uint l;
		uint n;
		uint length = b->size;

		if (len == 0)
		{
			n = length - bfrom + 1u;
		}
		else
		{
			n = len;
		}

		if (bfrom + n - 1u > length)
		{
			LogFatalError((DrareNoClassId)57483u, 2, 0);
		}

		l = a->size;
		if (n > 0)
		{
			l = ato + n - 1u;
			if (l > a->blocksize)
			{
				avhp(a, l);
			}
			if (l > a->blocksize)
			{
				LogFatalError((DrareNoClassId)57355u, 2, 0);
			}
			a->size = l;

			memmove((void*)((uint)a->val + (ato - 1) * 32), (void*)((uint)b->val + (bfrom - 1) * 32), n * 32);
		}
		return l;
	}

	// Copy d'un tableau dans un autre
	internal static unsafe uint avhq(yv* a, yv* b, uint len, uint bfrom, uint ato)
	{
		uint l;
		uint n;
		uint length = b->size;

		if (len == 0)
		{
			n = length - bfrom + 1u;
		}
		else
		{
			n = len;
		}

		if (bfrom + n - 1u > length)
		{
			LogFatalError((DrareNoClassId)57483u, 2, 0);
		}

		l = a->size;
		if (n > 0)
		{
			l = ato + n - 1u;
			if (l > a->blocksize)
			{
				avhr(a, l);
			}
			if (l > a->blocksize)
			{
				LogFatalError((DrareNoClassId)57355u, 2, 0);
			}
			a->size = l;
			memmove((void*)((uint)a->val + (ato - 1) * 40), (void*)((uint)b->val + (bfrom - 1) * 40), n * 40);
		}
		return l;
	}

	// Copy d'un tableau dans un autre
	internal static unsafe uint avhs(yx* a, yx* b, uint len, uint bfrom, uint ato)
	{
		uint l;
		uint n;
		uint length = b->size;

		if (len == 0)
		{
			n = length - bfrom + 1u;
		}
		else
		{
			n = len;
		}

		if (bfrom + n - 1u > length)
		{
			LogFatalError((DrareNoClassId)57483u, 2, 0);
		}

		l = a->size;
		if (n > 0)
		{
			l = ato + n - 1u;
			if (l > a->blocksize)
			{
				avie(a, l);
			}
			if (l > a->blocksize)
			{
				LogFatalError((DrareNoClassId)57355u, 2, 0);
			}
			a->size = l;
			memmove((void*)((uint)a->val + (ato - 1) * 192), (void*)((uint)b->val + (bfrom - 1) * 192), n * 192);
		}
		return l;
	}

	// Copy d'un tableau dans un autre
	internal static unsafe uint avht(yz* a, yz* b, uint len, uint bfrom, uint ato)
	{
		uint l;
		uint n;
		uint length = b->size;

		if (len == 0)
		{
			n = length - bfrom + 1u;
		}
		else
		{
			n = len;
		}

		if (bfrom + n - 1u > length)
		{
			LogFatalError((DrareNoClassId)57483u, 2, 0);
		}

		l = a->size;
		if (n > 0)
		{
			l = ato + n - 1u;
			if (l > a->blocksize)
			{
				avif(a, l);
			}
			if (l > a->blocksize)
			{
				LogFatalError((DrareNoClassId)57355u, 2, 0);
			}
			a->size = l;
			memmove((void*)((uint)a->val + (ato - 1) * 328), (void*)((uint)b->val + (bfrom - 1) * 328), n * 328);
		}
		return l;
	}

	// Copy d'un tableau dans un autre
	internal static unsafe uint avhu(za* a, za* b, uint len, uint bfrom, uint ato)
	{
		uint l;
		uint n;
		uint length = b->size;

		if (len == 0)
		{
			n = length - bfrom + 1u;
		}
		else
		{
			n = len;
		}

		if (bfrom + n - 1u > length)
		{
			LogFatalError((DrareNoClassId)57483u, 2, 0);
		}

		l = a->size;
		if (n > 0)
		{
			l = ato + n - 1u;
			if (l > a->blocksize)
			{
				avhv(a, l);
			}
			if (l > a->blocksize)
			{
				LogFatalError((DrareNoClassId)57355u, 2, 0);
			}
			a->size = l;
			memmove((void*)((uint)a->val + (ato - 1) * 64), (void*)((uint)b->val + (bfrom - 1) * 64), n * 64);
		}
		return l;
	}

	// Copy d'un tableau dans un autre
	internal static unsafe uint avhw(zb* a, zb* b, uint len, uint bfrom, uint ato)
	{
		uint l;
		uint n;
		uint length = b->size;

		if (len == 0)
		{
			n = length - bfrom + 1u;
		}
		else
		{
			n = len;
		}

		if (bfrom + n - 1u > length)
		{
			LogFatalError((DrareNoClassId)57483u, 2, 0);
		}

		l = a->size;
		if (n > 0)
		{
			l = ato + n - 1u;
			if (l > a->blocksize)
			{
				GrowActPtsBuffer(a, l);
			}
			if (l > a->blocksize)
			{
				LogFatalError((DrareNoClassId)57355u, 2, 0);
			}
			a->size = l;
			memmove((void*)((uint)a->val + (ato - 1) * 176), (void*)((uint)b->val + (bfrom - 1) * 176), n * 176);
		}
		return l;
	}

	// Copie de b en a
	internal static unsafe K3DBox* avhy(K3DBox* a, K3DBox* b)
	{
		a->exists = b->exists;
		a->x0 = b->x0;
		a->x1 = b->x1;
		a->y0 = b->y0;
		a->y1 = b->y1;
		a->z0 = b->z0;
		a->z1 = b->z1;
		return a;
	}

	// Copie de b en a
	internal static unsafe K2DBox* avhz(K2DBox* a, K2DBox* b)
	{
		a->exists = b->exists;
		a->x0 = b->x0;
		a->x1 = b->x1;
		a->y0 = b->y0;
		a->y1 = b->y1;
		return a;
	}

	internal static unsafe uint avib(jz* a)
	{
		return a->size;
	}

	internal static unsafe uint avic(yx* a)
	{
		return a->size;
	}

	internal static unsafe uint avid(yz* a)
	{
		return a->size;
	}

	// rend le ksi du point de meme xy
	internal static unsafe void avig(K2DBezier* a)
	{
		avas(a, 0u, 1);
	}

	// Address of the coordinates of the point b
	internal static unsafe KV3* bizq(K3DActPts* a, uint b)
	{
		// Same layout as the store routine: record b starts at (b-1)*176 and its coordinates 16
		// bytes further. A computed record address of zero yields a null result instead of the
		// address 16.
		int c = (int)a->point.val + (int)b * 176 - 176;
		int d;
		if (c != 0)
		{
			d = c + 16;
		}
		else
		{
			d = 0;
		}
		return (KV3*)d;
	}

	internal static void avjp()
	{
		lhk = Math.Sqrt(2);
	}
	internal static void avjq()
	{
		lhc = Math.Sqrt(3);
	}
	internal static void avjr()
	{
		lhi = 1 / lhk;
	}
	internal static void avjs()
	{
		lhf = (float)lic;
	}
	internal static void avjt()
	{
		lhe = (float)lia;
	}
	internal static void avju()
	{
		lif = (float)lgv;
	}
	internal static void avjv()
	{
		lgz = (float)lhp;
	}
	internal static void avjw()
	{
		ljc = Math.Sqrt(2);
	}
	internal static void avjx()
	{
		liu = Math.Sqrt(3);
	}
	internal static void avjy()
	{
		lja = 1 / ljc;
	}
	internal static void avjz()
	{
		lix = (float)lju;
	}
	internal static void avka()
	{
		liw = (float)ljs;
	}
	internal static void avkb()
	{
		ljw = (float)lim;
	}
	internal static void avkc()
	{
		lir = (float)ljh;
	}
	internal static void avkd()
	{
		lks = Math.Sqrt(2);
	}
	internal static void avke()
	{
		lkk = Math.Sqrt(3);
	}
	internal static void avkf()
	{
		lkq = 1 / lks;
	}
	internal static void avkg()
	{
		lkn = (float)llk;
	}
	internal static void avkh()
	{
		lkm = (float)lli;
	}
	internal static void avki()
	{
		llm = (float)lkd;
	}

	internal static void avkj()
	{
		lkh = (float)lkx;
	}
	internal static void avkk()
	{
		lok = Math.Sqrt(2);
	}
	internal static void avkl()
	{
		lnl = Math.Sqrt(3);
	}
	internal static void avkm()
	{
		lob = 1 / lok;
	}
	internal static void avkn()
	{
		lnv = (float)lrp;
	}
	internal static void avko()
	{
		lno = (float)lrc;
	}
	internal static void avkp()
	{
		lrt = (float)lmp;
	}
	internal static void avkq()
	{
		lmy = (float)low;
	}

	// Wrap a tag into the range 1..3

	internal static uint iwrap3(uint tag)
	{
		// Tag 0 gives 1, tag 2 gives 3 and tag 3 gives 1.
		return tag % 3 + 1;
	}

	// Return x bounded to a signed integer

	internal static double ribnds(double x)
	{
		double functionReturnValue = x;
		// Values beyond ±2147483647 are clamped; the negative limit is -2147483647, not
		// int.MinValue.
		if (Math.Abs(x) > 2.147483647e+09)
		{
			functionReturnValue = x > 0 ? int.MaxValue : -2147483647;
		}

		return functionReturnValue;
	}

	// Return upper case

	internal static uint Ucase(uint ic)
	{
		// Clearing bit 0x20 uppercases ASCII letters, so 'a' (0x61) becomes 'A' (0x41).
		// Non-letters are altered too.
		return ic & ~0x20U;
	}

	// Return Integer Value of object

	internal static int IntDsc(uint ch1, uint ch2)
	{
		// Packs two characters into one key, with ch1 in the low byte; "AB" gives 66*256 + 65 =
		// 16961.
		return (int)(ch2 * 256 + ch1);
	}

	// Integer Value of '$' followed by ch2

	internal static int DlrIntDsc(uint ch2)
	{
		return (int)(ch2 * 256 + '$');
	}

	// Return Character classification: _
	// 0=UNDEFINED,1=ALPHA,2=NUMERIC, 3=DELIMITER, 4=SIGN, 5=BLOCK_DELIM, 6=UNSUPPORTED

	internal static CharType ChType(uint ic)
	{
		CharType functionReturnValue;

		// Masking with 0x5F folds lowercase onto uppercase, and the unsigned subtraction turns
		// values below 'A' into large numbers, so one comparison covers both cases of A..Z.
		if ((ic & 0x5F) - 'A' <= 25)
		{
			functionReturnValue = CharType.ALPHA;
		}
		else if (ic - '0' <= 9)
		{
			functionReturnValue = CharType.NUMERIC;
		}
		else
		{
			switch (ic)
			{
				case ' ':
					functionReturnValue = CharType.DELIMITER;
					break;
				case ',':
					functionReturnValue = CharType.DELIMITER;
					break;
				// A zero character ends a token like a blank does.
				case 0:
					functionReturnValue = CharType.DELIMITER;
					break;
				case '$':
				case '_':
				case '~':
				case '@':
				case 'ß':
				case 'ü':
				case 'Ü':
					functionReturnValue = CharType.ALPHA;
					break;
				case '+':
				case '-':
				case '*':
				case '/':
				case '^':
					functionReturnValue = CharType.SIGN;
					break;
				case '(':
				case ')':
				case '.':
				case '[':
				case ']':
					functionReturnValue = CharType.BLOCK_DELIM;
					break;
				default:
					functionReturnValue = CharType.UNSUPPORTED;
					break;
			}
		}

		return functionReturnValue;
	}


	// Return True if ic2 is numeric

	internal static bool IsNum(uint ic)
	{
		return ChType(ic) == CharType.NUMERIC;
	}

	// Return True is ic2 is a sign

	internal static bool IsSign(uint ic)
	{
		switch (ic)
		{
			case '+':
				return true;
			case '-':
				return true;
		}
		return false;
	}

	// Teste si tout le string est dans la ligne

	internal static unsafe uint avky(KIdxString* a, KString* b)
	{
		int len = a->slineLength;

		return bgry((KString*)a, b, (uint)len, 1u);
	}

	internal static unsafe KV3* asfc(KV3* a, double x)
	{
		a->x = x;
		return a;
	}

	internal static unsafe KV3* asfd(KV3* a, double y)
	{
		a->y = y;
		return a;
	}

	internal static unsafe KV3* asfe(KV3* a, double z)
	{
		a->z = z;
		return a;
	}

	internal static unsafe KV3* avkz(KV3* a)
	{
		a->x = -a->x;
		a->y = -a->y;
		a->z = -a->z;
		return a;
	}

	// Multiply by x

	internal static unsafe KV3* avla(KV3* a, double x)
	{
		a->x *= x;
		a->y *= x;
		a->z *= x;
		return a;
	}

	/// <summary>
	/// Builds the signed unit vector of axis i: all three components are cleared, then the
	/// component at byte offset |i|*8 gets +1, or -1 when i is negative. The value is stored at
	/// offset |i|*8, so with x at offset 0 the 1 lands on x for i = 0 and on y for i = ±1.
	/// </summary>
	internal static unsafe KD3* atti(KD3* a, int i)
	{
		short total;
		int k = i, k2;
		uint count = 3;
		double* element = &a->x;

		for (k2 = 0; k2 < count; k2++)
		{
			*element++ = 0;
		}

		// set the component 'i' to 1 or -1 depending on the sign of 'i'
		total = (short)Math.Abs(1);
		if (k < 0)
		{
			total = (short)-total;
		}
		*(double*)((byte*)a + Math.Abs(k) * 8) = total;

		return a;
	}

	#region Get the component X
	internal static unsafe double avlc(KD3* a)
	{
		return a->x;

	}
	#endregion

	#region Get the component y
	internal static unsafe double avld(KD3* a)
	{
		return a->y;
	}
	#endregion

	#region Get the component z
	internal static unsafe double avle(KD3* a)
	{
		return a->z;
	}
	#endregion

	// Copy b in a
	internal static unsafe KD3* aunl(KD3* a, KD3* b)
	{
		AssignD3(a, b);
		return a;
	}

	internal static unsafe KD3* avlf(KD3* a, KT33* b)
	{
		return bgzh(a, b);
	}

	internal static unsafe bool avlg(KR33* a)
	{
		return a->id != 0;
	}

	#region Set Defined Coordinates
	internal static unsafe K3DP* avlh(K3DP* a, double x, double y, double z)
	{
		a->x = x;
		a->y = y;
		a->z = z;
		return a;
	}
	#endregion

	#region Multiple By -1
	internal static unsafe KV3* avli(K3DP* a)
	{
		a->x = -a->x;
		a->y = -a->y;
		a->z = -a->z;
		return (KV3*)a;
	} // ==========================================================================
	#endregion

	#region Copies
	internal static unsafe KV3* aquz(K3DP* a, KV3* b)
	{
		a->x = b->x;
		a->y = b->y;
		a->z = b->z;
		return (KV3*)a;
	}
	#endregion

	internal static unsafe KV3* avlj(K3DP* a, KT33* b)
	{
		return bgzd(a, b);
	}

	// Multiply by the inverse
	internal static unsafe K3DP* avlk(K3DP* a, KR33* b)
	{
		// Only a non-identity rotation changes the point; for the identity it is returned
		// unchanged.
		if (b->id == 0)
		{
			bgzn((KV3*)a, (KM33*)b);
		}
		return a;
	}

	#region Allocate KD3 With Line Segment
	// Allocate with a line segment (of length one)
	//	a: the new vector
	//	i: axis index; if negative, change the sign

	internal static unsafe KD3L* KD3L_Construct(KD3L* a, int i)
	{
		// set the KD3 part to the unit vector of axis i
		atti((KD3*)a, i);

		// positionner l'indicateur de longueur
		*(double*)((byte*)a + 40) = 1d;

		return a;
	}
	#endregion


	// Allocate with xyz

	internal static unsafe KD3L* KD3L_Construct(KD3L* a, double x, double y, double z)
	{
		// initialize vector coordinates in K3DP portion of KD3L
		K3DP* pXYZ = (K3DP*)a;

		double len;
		pXYZ->x = x;
		pXYZ->y = y;
		pXYZ->z = z;

		// The length is squared-summed from the given coordinates; the vector is normalized
		// after the length is written.
		{
			double swptmp;

			len = pXYZ->x;
			swptmp = pXYZ->y;
			len *= len;
			len += 0;
			len += swptmp * swptmp;
			swptmp = pXYZ->z;
			len += swptmp * swptmp;
		}

		// set len to the euclidean norm of the vector
		*(double*)((byte*)a + 40) = Math.Sqrt(len);

		NormalizeD3((KD3*)a);
		return a;
	}


	internal static unsafe KTriHedron* avlm(KTriHedron* a, KTriHedron* b)
	{
		a->pt.x = b->pt.x;
		a->pt.y = b->pt.y;
		a->pt.z = b->pt.z;

		aqvd((KD3L*)(&a->dirU), (KD3L*)(&b->dirU));
		aqvd((KD3L*)(&a->dirW), (KD3L*)(&b->dirW));
		return a;
	}

	internal static unsafe KT33* TraConstruct(KT33* a, KTriHedron* th)
	{
		TraConstruct(a, (KV3*)th, (KD3*)(&th->dirU), (KD3*)(&th->dirW));
		return a;
	}

	#region Construction by xyz, ijk, lmn
	//Construction by xyz, ijk, lmn
	//	a:   Destination
	//	xyz: The origin
	//	ijk, lmn: The transformation

	internal static unsafe KT33* TraConstruct(KT33* a, KV3* xyz, KD3* ijk, KD3* lmn)
	{
		// Stores the origin in the offset part q, builds the rotation from the two directions,
		// then negates the origin. When the rotation is not the identity, the negated origin is
		// also multiplied by the matrix, so the result maps world points into the local frame.
		K3DP* v;
		KT33* tmp = (KT33*)(KD3*)(&a->q);
		v = (K3DP*)tmp;
		v->x = xyz->x;
		v->y = xyz->y;
		v->z = xyz->z;

		bgze((KR33*)a, ijk, lmn);

		// invert the offset vector
		v = (K3DP*)tmp;
		v->x = -v->x;
		v->y = -v->y;
		v->z = -v->z;

		// An id of zero marks a non-identity rotation. With an identity rotation the negated
		// origin alone is the offset.
		if (((KR33*)a)->id == 0)
		{
			bgzn((KV3*)(&a->q), (KM33*)a);
		}

		return a;
	}
	#endregion

	// Invert the matrix

	internal static unsafe KT33* TraInvert(KT33* a)
	{
		// The offset is negated first, and it is only rotated when the matrix stays non-identity
		// after the inversion call.
		K3DP* v;

		// correct the offset vector to apply the inverse transform
		KT33* tmp = (KT33*)(KD3*)(&a->q);
		v = (K3DP*)tmp;  
		v->x = -v->x;
		v->y = -v->y;
		v->z = -v->z;

		if (((KR33*)a)->id == 0)
		{
			// try to invert

			bhal((KM33*)a);

			// The id is read again because the inversion call can change it.
			if (((KR33*)a)->id == 0)
			{
				bgzn((KV3*)tmp, (KM33*)a);
			}
		}

		return a;
	}



	// Allocate mem & cast to void *

	internal static unsafe void* avlq(uint size)
	{
		return bgzm(size);
	}

	#region Handle_Standard_Transient With Assignment
	internal static unsafe Handle_Standard_Transient* auqh(Handle_Standard_Transient* a)
	{
		// A fixed sentinel address marks an empty handle instead of null, and the emptiness test
		// compares against the same value. Both must stay in step.
		a->myStandard_Transient = (Standard_Transient*)(-16973824);
		return a;
	}

	internal static unsafe Handle_Standard_Transient* auqh(Handle_Standard_Transient* a, Standard_Transient* anItem)
	{
		Standard_Transient* functionReturnValue;
		if (anItem != null)
		{
			functionReturnValue = anItem;
		}
		else
		{
			// A null item is stored as the sentinel, so a handle never holds null.
			functionReturnValue = (Standard_Transient*)(-16973824);
		}

		a->myStandard_Transient = functionReturnValue;
		// The transient is assigned before the call that takes the reference.
		bgwo(a);
		return a;
	}
	#endregion

	internal static unsafe uint avls(Handle_Standard_Transient* a)
	{
		return (uint)(((int)a->myStandard_Transient == -16973824) ? 1 : 0);
	}
}
