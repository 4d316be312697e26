/*
 * Copies native element records field by field at fixed byte offsets, reads and sets single flags,
 * counters and bit fields in native structs, and wraps helper calls for database queues, browser
 * pages and text parsing. The copy methods nest: CopyGeoAny hands off to CopyGeoEle, which runs
 * CopyBaseEle for the part below offset 656 and then copies a block at 656 with the same relative
 * layout that CopyBaseGeoEle copies. Most other methods are small initialisers that each set one
 * static field to √2, √3, the reciprocal of a √2 field, a float copy of a double field, a plain
 * copy, or a value divided by 60. Initialisers that read another field depend on that field being
 * set first, so each inverse-root method must run after its square-root partner.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal partial class Module1
{
	/// <summary>
	/// Treats both records as K3DGeoEle, so only the fields CopyGeoEle handles are copied; target
	/// is returned so calls can be chained.
	/// </summary>
	internal unsafe static K3DGeoAny* CopyGeoAny(K3DGeoAny* target, K3DGeoAny* source)
	{
		CopyGeoEle((K3DGeoEle*)target, (K3DGeoEle*)source);
		return target;
	}

	/// <summary>
	/// Copies in layout order and returns target. Only the listed offsets are written, so any bytes
	/// between them, such as the first 8 bytes of each sub-block, keep the contents target already
	/// had.
	/// </summary>
	internal unsafe static K3DGeoEle* CopyGeoEle(K3DGeoEle* target, K3DGeoEle* source)
	{
		CopyBaseEle((KI3DBaseEle*)target, (KI3DBaseEle*)source);
		// The block at 656 is copied with the same relative offsets that CopyBaseGeoEle uses: ints
		// at 8, 12 and 16, doubles at 24, 40 and 48, and a byte at 32. A change to one layout has
		// to be mirrored in the other.
		K3DGeoEle* sourceGeo = source == null ? null : ((K3DGeoEle*)((nint)source + 656));
		*(int*)((nint)target + 656 + 8) = *(int*)((nint)sourceGeo + 8);
		*(int*)((nint)target + 656 + 12) = *(int*)((nint)sourceGeo + 12);
		*(int*)((nint)target + 656 + 16) = *(int*)((nint)sourceGeo + 16);
		*(double*)((nint)target + 656 + 24) = *(double*)((nint)sourceGeo + 24);
		*(byte*)((nint)target + 656 + 32) = *(byte*)((nint)sourceGeo + 32);
		*(double*)((nint)target + 656 + 40) = *(double*)((nint)sourceGeo + 40);
		*(double*)((nint)target + 656 + 48) = *(double*)((nint)sourceGeo + 48);
		// The three-component part at 712 is copied through aunm rather than by plain assignment.
		K3DGeoEle* sourceTol = source == null ? null : ((K3DGeoEle*)((nint)source + 712));
		// After aunm, the next twelve assignments copy four blocks that are 32 bytes apart, at
		// 752, 784, 816 and 848. Each block gets its three doubles at +8, +16 and +24.
		aunm((KP3*)((nint)target + 712), (KP3*)sourceTol);
		*(double*)((nint)target + 752 + 8) = *(double*)((nint)source + 760);
		*(double*)((nint)target + 752 + 16) = *(double*)((nint)source + 768);
		*(double*)((nint)target + 752 + 24) = *(double*)((nint)source + 776);
		*(double*)((nint)target + 784 + 8) = *(double*)((nint)source + 792);
		*(double*)((nint)target + 784 + 16) = *(double*)((nint)source + 800);
		*(double*)((nint)target + 784 + 24) = *(double*)((nint)source + 808);
		*(double*)((nint)target + 816 + 8) = *(double*)((nint)source + 824);
		*(double*)((nint)target + 816 + 16) = *(double*)((nint)source + 832);
		*(double*)((nint)target + 816 + 24) = *(double*)((nint)source + 840);
		*(double*)((nint)target + 848 + 8) = *(double*)((nint)source + 856);
		*(double*)((nint)target + 848 + 16) = *(double*)((nint)source + 864);
		*(double*)((nint)target + 848 + 24) = *(double*)((nint)source + 872);
		// The part at 880 is copied through AssignD3, reading from source directly.
		AssignD3((KD3*)((nint)target + 880), (KD3*)((nint)source + 880));
		// The part at 952 is copied in two steps over the same pair of pointers: aunm for its
		// leading part, then aqvd for the part 40 bytes in.
		KP3D3* sourceFrame = (KP3D3*)((nint)source + 952);
		KP3D3* targetFrame = (KP3D3*)((nint)target + 952);
		aunm((KP3*)targetFrame, (KP3*)sourceFrame);
		aqvd((KD3L*)((nint)targetFrame + 40), (KD3L*)((nint)sourceFrame + 40));
		*(double*)((nint)target + 1104) = *(double*)((nint)source + 1104);
		*(int*)((nint)target + 1112) = *(int*)((nint)source + 1112);
		// The string at 1116 goes through StringAssign, while the neighbouring double, int and
		// trailing byte at 1136 are raw copies.
		StringAssign((KString*)((nint)target + 1116), (KString*)((nint)source + 1116));
		*(byte*)((nint)target + 1136) = *(byte*)((nint)source + 1136);
		return target;
	}

	/// <summary>
	/// Copies four parts spaced 160 bytes apart, at 8, 168, 328 and 488, through avlo, then the
	/// byte at 648. CopyGeoEle relies on this for everything below offset 656.
	/// </summary>
	internal unsafe static KI3DBaseEle* CopyBaseEle(KI3DBaseEle* target, KI3DBaseEle* source)
	{
		avlo((KT33*)((nint)target + 8), (KT33*)((nint)source + 8));
		avlo((KT33*)((nint)target + 168), (KT33*)((nint)source + 168));
		avlo((KT33*)((nint)target + 328), (KT33*)((nint)source + 328));
		avlo((KT33*)((nint)target + 488), (KT33*)((nint)source + 488));
		*(byte*)((nint)target + 648) = *(byte*)((nint)source + 648);
		return target;
	}

	/// <summary>
	/// Copies the seven scalar fields at the same relative offsets that CopyGeoEle uses for its
	/// block at 656, and returns target.
	/// </summary>
	internal unsafe static KBaseGeoEle* CopyBaseGeoEle(KBaseGeoEle* target, KBaseGeoEle* source)
	{
		*(int*)((nint)target + 8) = *(int*)((nint)source + 8);
		*(int*)((nint)target + 12) = *(int*)((nint)source + 12);
		*(int*)((nint)target + 16) = *(int*)((nint)source + 16);
		*(double*)((nint)target + 24) = *(double*)((nint)source + 24);
		*(byte*)((nint)target + 32) = *(byte*)((nint)source + 32);
		*(double*)((nint)target + 40) = *(double*)((nint)source + 40);
		*(double*)((nint)target + 48) = *(double*)((nint)source + 48);
		return target;
	}

	/// <summary>
	/// Reads the int at offset 4 and reinterprets it as uint, so a stored -1 comes back as
	/// 4294967295.
	/// </summary>
	internal unsafe static uint GetCount(bxv* list)
	{
		return (uint)(*(int*)((nint)list + 4));
	}

	/// <summary>
	/// True only for Yes and OK; None, No, Cancel and every other DialogResult give false. The U1
	/// attribute marshals the result as a single byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool DRsYesOrOK(DialogResult drs)
	{
		return (drs == DialogResult.Yes || drs == DialogResult.OK) ? true : false;
	}

	/// <summary>
	/// Each numbered group sets three doubles: Math.Sqrt(2.0), Math.Sqrt(3.0), and the reciprocal
	/// of the first (1 / 1.41421 ≈ 0.70711). The float methods that follow in each group narrow
	/// other double fields.
	/// </summary>
	internal static void InitSqrt2_01()
	{
		yvv = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_01()
	{
		yvi = Math.Sqrt(3.0);
	}

	/// <summary>
	/// Reads yvv, so InitSqrt2_01 must run first; if yvv still holds its default 0, this stores
	/// positive infinity.
	/// </summary>
	internal static void InitInvSqrt2_01()
	{
		yvt = 1.0 / yvv;
	}

	/// <summary>
	/// Narrowing to float keeps about seven significant digits. yvo keeps the value ywr had when
	/// this ran and does not follow later changes.
	/// </summary>
	internal static void InitFloatA_01()
	{
		yvo = (float)ywr;
	}

	internal static void InitFloatB_01()
	{
		// ywo is also read by InitMinutesA_01 and InitMinutesB_01, so all three depend on ywo
		// being set before they run.
		yvk = (float)ywo;
	}

	internal static void InitFloatC_01()
	{
		ywt = (float)yva;
	}

	internal static void InitFloatD_01()
	{
		yve = (float)ywa;
	}

	/// <summary>
	/// Passes the int at offset 16 to RmvDBsBrwsrPage and then clears it to 0, so a repeated call
	/// passes 0 rather than the earlier value.
	/// </summary>
	internal unsafe static void RemoveBrowserPage(DBs.KQDataBase* dataBase)
	{
		RmvDBsBrwsrPage(*(int*)((nint)dataBase + 16));
		*(int*)((nint)dataBase + 16) = 0;
	}

	/// <summary>
	/// True for every value other than 1 at offset 272, including 0 and negative values.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsStateNotOne(DBs.KQDBQue* queue)
	{
		return (*(int*)((nint)queue + 272) != 1) ? true : false;
	}

	/// <summary>
	/// Stores -1 at offset 268. This sits in the same queue struct as the value IsStateNotOne
	/// checks at 272 and the struct at 260 that AddNameIfAvailable advances.
	/// </summary>
	internal unsafe static void ResetIndex(DBs.KQDBQue* queue)
	{
		*(int*)((nint)queue + 268) = -1;
	}

	/// <summary>
	/// Advances the struct at offset 260 with RabNext. Only when that returns true is nameBlock
	/// added to the name list at 168, and the same result is returned, so false means nothing was
	/// added.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AddNameIfAvailable(DBs.KQDBQue* queue, DBs.KIQNamBlk* nameBlock)
	{
		bool available = RabNext((DBs.KQRAB*)((nint)queue + 260));
		if (available)
		{
			audf((DBs.KQDBNameList*)((nint)queue + 168), nameBlock);
		}
		return available;
	}

	/// <summary>
	/// Resolves name to a unit with bhuz, then hands that unit to bbny on the same table.
	/// </summary>
	internal unsafe static void HandleDataBaseByName(DBs.KQDataBaseTable* table, KString* name)
	{
		DBs.DBsU unit = bhuz(table, name);
		bbny(table, unit);
	}

	/// <summary>
	/// Looks up the database in two steps, bhuz and then axkw, and does nothing when axkw returns
	/// null. Otherwise it removes the page and clears offset 16, as RemoveBrowserPage does.
	/// </summary>
	internal unsafe static void RemoveTableBrowserPage(DBs.KQDataBaseTable* table, KString* name)
	{
		DBs.DBsU unit = bhuz(table, name);
		DBs.KQDataBase* dataBase = axkw(table, unit);
		if (dataBase != null)
		{
			RmvDBsBrwsrPage(*(int*)((nint)dataBase + 16));
			*(int*)((nint)dataBase + 16) = 0;
		}
	}

	/// <summary>
	/// Same as the name overload, but skips the bhuz lookup because the caller already holds the
	/// unit.
	/// </summary>
	internal unsafe static void RemoveTableBrowserPage(DBs.KQDataBaseTable* table, DBs.DBsU unit)
	{
		DBs.KQDataBase* dataBase = axkw(table, unit);
		if (dataBase != null)
		{
			RmvDBsBrwsrPage(*(int*)((nint)dataBase + 16));
			*(int*)((nint)dataBase + 16) = 0;
		}
	}

	/// <summary>
	/// Sets the byte at offset 111 to 1; nothing in this class clears it again.
	/// </summary>
	internal unsafe static void SetSysFlag(KSys* sys)
	{
		*(sbyte*)((nint)sys + 111) = 1;
	}

	/// <summary>
	/// Fills text with StringAssign from the string at offset 4 of env.
	/// </summary>
	internal unsafe static void GetEnvString(KEnv* env, KString* text)
	{
		StringAssign(text, (KString*)((nint)env + 4));
	}

	/// <summary>
	/// Same as GetEnvString, but reads the string at offset 60 of cmm.
	/// </summary>
	internal unsafe static void GetCmmString(KBaseCmm* cmm, KString* text)
	{
		StringAssign(text, (KString*)((nint)cmm + 60));
	}

	/// <summary>
	/// Copies yvl's value at call time, so yvl must be set first and later changes to it are not
	/// seen.
	/// </summary>
	internal static void InitCopy_01()
	{
		yvm = yvl;
	}

	/// <summary>
	/// Multiplying by 0.016666… divides by 60, so 120.0 gives 2.0. ywo is the same source that
	/// InitFloatB_01 narrows.
	/// </summary>
	internal static void InitMinutesA_01()
	{
		yvf = ywo * 0.016666666666666666;
	}

	internal static void InitMinutesB_01()
	{
		yvq = ywo * 0.016666666666666666;
	}

	/// <summary>
	/// Asks GetMainWnd on every call and returns its database dispatcher; nothing is cached here.
	/// </summary>
	internal static Apl.GQDBsEvntDispatcher DBsEvntDisp()
	{
		return GetMainWnd().DBsEvntDispatcher;
	}

	/// <summary>
	/// Same lookup as DBsEvntDisp, but returns the CAD dispatcher.
	/// </summary>
	internal static GCad.GCadEventDispatcher CadEvntDisp()
	{
		return GetMainWnd().CadEvntDispatcher;
	}

	internal static void InitSqrt2_02()
	{
		yxp = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_02()
	{
		yxh = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_02()
	{
		yxn = 1.0 / yxp;
	}

	internal static void InitFloatA_02()
	{
		yxk = (float)yyh;
	}

	internal static void InitFloatB_02()
	{
		yxj = (float)yyf;
	}

	internal static void InitFloatC_02()
	{
		yyj = (float)yxa;
	}

	internal static void InitFloatD_02()
	{
		yxe = (float)yxu;
	}

	/// <summary>
	/// True for null and for "", false for any other string, including one made only of spaces.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool StringIsEmpty(string s)
	{
		return (s == null || s.Length == 0) ? true : false;
	}

	internal static void InitSqrt2_03()
	{
		yzf = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_03()
	{
		yyx = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_03()
	{
		yzd = 1.0 / yzf;
	}

	internal static void InitFloatA_03()
	{
		yza = (float)yzx;
	}

	internal static void InitFloatB_03()
	{
		yyz = (float)yzv;
	}

	internal static void InitFloatC_03()
	{
		yzz = (float)yyq;
	}

	internal static void InitFloatD_03()
	{
		yyu = (float)yzk;
	}

	internal static void InitSqrt2_04()
	{
		zav = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_04()
	{
		zan = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_04()
	{
		zat = 1.0 / zav;
	}

	internal static void InitFloatA_04()
	{
		zaq = (float)zbn;
	}

	internal static void InitFloatB_04()
	{
		zap = (float)zbl;
	}

	internal static void InitFloatC_04()
	{
		zbp = (float)zag;
	}

	internal static void InitFloatD_04()
	{
		zak = (float)zba;
	}

	internal static void InitSqrt2_05()
	{
		zcq = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_05()
	{
		zci = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_05()
	{
		zco = 1.0 / zcq;
	}

	internal static void InitFloatA_05()
	{
		zcl = (float)zdi;
	}

	internal static void InitFloatB_05()
	{
		zck = (float)zdg;
	}

	internal static void InitFloatC_05()
	{
		zdk = (float)zcb;
	}

	internal static void InitFloatD_05()
	{
		zcf = (float)zcv;
	}

	internal static void InitSqrt2_06()
	{
		zep = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_06()
	{
		zeh = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_06()
	{
		zen = 1.0 / zep;
	}

	internal static void InitFloatA_06()
	{
		zek = (float)zfh;
	}

	internal static void InitFloatB_06()
	{
		zej = (float)zff;
	}

	internal static void InitFloatC_06()
	{
		zfj = (float)zea;
	}

	internal static void InitFloatD_06()
	{
		zee = (float)zeu;
	}

	/// <summary>
	/// Sets byte 324 to 1; SetEngineFlagB sets byte 321 in the same engine struct.
	/// </summary>
	internal unsafe static void SetEngineFlagA(KQDMEXeEng* engine)
	{
		*(sbyte*)((nint)engine + 324) = 1;
	}

	/// <summary>
	/// Like SetEngineFlagA, this sets the flag but nothing here resets it.
	/// </summary>
	internal unsafe static void SetEngineFlagB(KQDMEXeEng* engine)
	{
		*(sbyte*)((nint)engine + 321) = 1;
	}

	internal static void InitSqrt2_07()
	{
		zgj = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_07()
	{
		zgb = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_07()
	{
		zgh = 1.0 / zgj;
	}

	internal static void InitFloatA_07()
	{
		zge = (float)zhb;
	}

	internal static void InitFloatB_07()
	{
		zgd = (float)zgz;
	}

	internal static void InitFloatC_07()
	{
		zhd = (float)zfu;
	}

	internal static void InitFloatD_07()
	{
		zfy = (float)zgo;
	}

	internal static void InitSqrt2_08()
	{
		zib = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_08()
	{
		zht = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_08()
	{
		zhz = 1.0 / zib;
	}

	internal static void InitFloatA_08()
	{
		zhw = (float)zit;
	}

	internal static void InitFloatB_08()
	{
		zhv = (float)zir;
	}

	internal static void InitFloatC_08()
	{
		ziv = (float)zhm;
	}

	internal static void InitFloatD_08()
	{
		zhq = (float)zig;
	}

	internal static void InitSqrt2_09()
	{
		zjp = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_09()
	{
		zjh = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_09()
	{
		zjn = 1.0 / zjp;
	}

	internal static void InitFloatA_09()
	{
		zjk = (float)zkf;
	}

	internal static void InitFloatB_09()
	{
		zjj = (float)zkd;
	}

	internal static void InitFloatC_09()
	{
		zkh = (float)zjc;
	}

	internal static void InitFloatD_09()
	{
		zjf = (float)zju;
	}

	internal static void InitSqrt2_10_27()
	{
		zld = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_10_27()
	{
		zkv = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_10_27()
	{
		zlb = 1.0 / zld;
	}

	internal static void InitFloatA_10()
	{
		zky = (float)zlv;
	}

	internal static void InitFloatB_10()
	{
		zkx = (float)zlt;
	}

	internal static void InitFloatC_10()
	{
		zlx = (float)zko;
	}

	internal static void InitFloatD_10()
	{
		zks = (float)zli;
	}

	internal static void InitSqrt2_11_27()
	{
		zmr = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_11_27()
	{
		zmj = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_11_27()
	{
		zmp = 1.0 / zmr;
	}

	internal static void InitFloatA_11()
	{
		zmm = (float)znh;
	}

	internal static void InitFloatB_11()
	{
		zml = (float)znf;
	}

	internal static void InitFloatC_11()
	{
		znj = (float)zme;
	}

	internal static void InitFloatD_11()
	{
		zmh = (float)zmw;
	}

	internal static void InitSqrt2_12_27()
	{
		zod = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_12_27()
	{
		znv = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_12_27()
	{
		zob = 1.0 / zod;
	}

	internal static void InitFloatA_12()
	{
		zny = (float)zot;
	}

	internal static void InitFloatB_12()
	{
		znx = (float)zor;
	}

	internal static void InitFloatC_12()
	{
		zov = (float)znq;
	}

	internal static void InitFloatD_12()
	{
		znt = (float)zoi;
	}

	internal static void InitSqrt2_13_27()
	{
		zpr = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_13_27()
	{
		zpj = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_13_27()
	{
		zpp = 1.0 / zpr;
	}

	internal static void InitFloatA_13()
	{
		zpm = (float)zqj;
	}

	internal static void InitFloatB_13()
	{
		zpl = (float)zqh;
	}

	internal static void InitFloatC_13()
	{
		zql = (float)zpc;
	}

	internal static void InitFloatD_13()
	{
		zpg = (float)zpw;
	}

	internal static void InitSqrt2_14_27()
	{
		zrh = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_14_27()
	{
		zqz = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_14_27()
	{
		zrf = 1.0 / zrh;
	}

	internal static void InitFloatA_14()
	{
		zrc = (float)zrz;
	}

	internal static void InitFloatB_14()
	{
		zrb = (float)zrx;
	}

	internal static void InitFloatC_14()
	{
		zsb = (float)zqs;
	}

	internal static void InitFloatD_14()
	{
		zqw = (float)zrm;
	}

	internal static void InitSqrt2_15_27()
	{
		zsx = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_15_27()
	{
		zsp = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_15_27()
	{
		zsv = 1.0 / zsx;
	}

	internal static void InitFloatA_15()
	{
		zss = (float)ztp;
	}

	internal static void InitFloatB_15()
	{
		zsr = (float)ztn;
	}

	internal static void InitFloatC_15()
	{
		ztr = (float)zsi;
	}

	internal static void InitFloatD_15()
	{
		zsm = (float)ztc;
	}

	internal static void InitSqrt2_16_27()
	{
		zuo = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_16_27()
	{
		zug = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_16_27()
	{
		zum = 1.0 / zuo;
	}

	internal static void InitFloatA_16()
	{
		zuj = (float)zvg;
	}

	internal static void InitFloatB_16()
	{
		zui = (float)zve;
	}

	internal static void InitFloatC_16()
	{
		zvi = (float)ztz;
	}

	internal static void InitFloatD_16()
	{
		zud = (float)zut;
	}

	/// <summary>
	/// Reads a 32-bit int at offset 16 and turns it into a byte pointer, so the address it returns
	/// is limited to 32 bits.
	/// </summary>
	internal unsafe static byte* GetBuffer(KString* text)
	{
		return (byte*)*(int*)((nint)text + 16);
	}

	internal static void InitSqrt2_17()
	{
		zwe = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_17()
	{
		zvw = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_17()
	{
		zwc = 1.0 / zwe;
	}

	internal static void InitFloatA_17()
	{
		zvz = (float)zww;
	}

	internal static void InitFloatB_17()
	{
		zvy = (float)zwu;
	}

	internal static void InitFloatC_17()
	{
		zwy = (float)zvp;
	}

	internal static void InitFloatD_17()
	{
		zvt = (float)zwj;
	}

	internal static void InitSqrt2_18()
	{
		zxv = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_18()
	{
		zxn = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_18()
	{
		zxt = 1.0 / zxv;
	}

	internal static void InitFloatA_18()
	{
		zxq = (float)zyn;
	}

	internal static void InitFloatB_18()
	{
		zxp = (float)zyl;
	}

	internal static void InitFloatC_18()
	{
		zyp = (float)zxg;
	}

	internal static void InitFloatD_18()
	{
		zxk = (float)zya;
	}

	internal static void InitSqrt2_19()
	{
		zzr = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_19()
	{
		zze = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_19()
	{
		zzp = 1.0 / zzr;
	}

	internal static void InitFloatA_19()
	{
		zzk = (float)aaan;
	}

	internal static void InitFloatB_19()
	{
		zzg = (float)aaak;
	}

	internal static void InitFloatC_19()
	{
		aaap = (float)zyw;
	}

	internal static void InitFloatD_19()
	{
		zza = (float)zzw;
	}

	/// <summary>
	/// Sets the int at offset 24 of text to 1 and runs aqsr on text before bhav parses it into
	/// value with arguments 0 and 1. The result from bhav is returned as is.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ParseDoubleField(DBs.KQDBMsk* mask, int dsc, KStr* text, double* value)
	{
		*(int*)((nint)text + 24) = 1;
		aqsr(text);
		return bhav((KString*)text, value, 0u, 1u);
	}

	/// <summary>
	/// Prepares text the same way as ParseDoubleField, but bhpr writes an int.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ParseIntField(DBs.KQDBMsk* mask, int dsc, KStr* text, int* value)
	{
		*(int*)((nint)text + 24) = 1;
		aqsr(text);
		return bhpr((KString*)text, value, 0u, 1u);
	}

	/// <summary>
	/// Adds to the base address read as an int at offset 336. Index 0 and index 1 both give the
	/// base, and each step above 1 adds 57, so index 3 gives base + 114. A negative index also
	/// gives the base.
	/// </summary>
	internal unsafe static DBs.KQDBMsk.MskFld* GetMaskField(DBs.KQDBMsk* mask, int index)
	{
		int first = *(int*)((nint)mask + 336);
		int result = first;
		if (index > 0)
		{
			result = first + index * 57 - 57;
		}
		return (DBs.KQDBMsk.MskFld*)result;
	}

	internal static void InitCopy_19()
	{
		zzi = zzh;
	}

	internal static void InitMinutesA_19()
	{
		// aaak is also the source InitFloatB_19 narrows, so both need aaak set first; 60.0 gives
		// 1.0.
		zzb = aaak * 0.016666666666666666;
	}

	internal static void InitMinutesB_19()
	{
		zzm = aaak * 0.016666666666666666;
	}

	internal static void InitSqrt2_20()
	{
		aabv = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_20()
	{
		aabi = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_20()
	{
		aabt = 1.0 / aabv;
	}

	internal static void InitFloatA_20()
	{
		aabo = (float)aacr;
	}

	internal static void InitFloatB_20()
	{
		aabk = (float)aaco;
	}

	internal static void InitFloatC_20()
	{
		aact = (float)aaba;
	}

	internal static void InitFloatD_20()
	{
		aabe = (float)aaca;
	}

	/// <summary>
	/// Passes the engine and a name pointer at offset 800 to bhvq. Null is passed instead only when
	/// the address engine + 788 is zero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CheckEngineName(KQDMEXeEng* engine)
	{
		KQDMEXeEng* name = null;
		if ((nint)engine + 788 != 0)
		{
			name = (KQDMEXeEng*)((nint)engine + 800);
		}
		return bhvq((IppDME.KBaseDMEXeEng*)engine, (KName*)name);
	}

	/// <summary>
	/// Casts the profile itself to a bit field and tests the bit with bhrw; TestHwStBit does the
	/// same for a status struct.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TestHwPfBit(KCmmHwPf* profile, KCmmHwPf.Bits bit)
	{
		return bhrw((KBitFld*)profile, (uint)bit);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TestHwStBit(KCmmHwSt* status, KCmmHwSt.Bits bit)
	{
		return bhrw((KBitFld*)status, (uint)bit);
	}

	/// <summary>
	/// KDMEKMG holds a status bit field at offset 1176 and a profile bit field at 1160; the helpers
	/// here test bits in them through bhrw.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TestKmgStBit(IppDME.KDMEKMG* kmg, KCmmHwSt.Bits bit)
	{
		return bhrw((KBitFld*)((nint)kmg + 1176), (uint)bit);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TestKmgPfBit(IppDME.KDMEKMG* kmg, KCmmHwPf.Bits bit)
	{
		return bhrw((KBitFld*)((nint)kmg + 1160), (uint)bit);
	}

	/// <summary>
	/// Tests bit 0 of the status field at 1176.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TestKmgStFirstBit(IppDME.KDMEKMG* kmg)
	{
		return bhrw((KBitFld*)((nint)kmg + 1176), 0u);
	}

	/// <summary>
	/// True for any nonzero byte at 1209, not only 1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsKmgFlagSet(IppDME.KDMEKMG* kmg)
	{
		return (*(byte*)((nint)kmg + 1209) != 0) ? true : false;
	}

	/// <summary>
	/// Tests bit 39 of the profile field at 1160.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TestKmgPfBit39(IppDME.KDMEKMG* kmg)
	{
		return bhrw((KBitFld*)((nint)kmg + 1160), 39u);
	}

	internal static void InitCopy_20()
	{
		aabm = aabl;
	}

	internal static void InitMinutesA_20()
	{
		// aaco is also the source of InitFloatB_20, so both must run after it is set.
		aabf = aaco * 0.016666666666666666;
	}

	internal static void InitMinutesB_20()
	{
		aabq = aaco * 0.016666666666666666;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnterStartPage()
	{
		// Returns whatever GQStartPage.EnterPage reports.
		return Apl.GQStartPage.EnterPage();
	}

	internal static void InitSqrt2_21()
	{
		aadp = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_21()
	{
		aadh = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_21()
	{
		aadn = 1.0 / aadp;
	}

	internal static void InitFloatA_21()
	{
		aadk = (float)aaeh;
	}

	internal static void InitFloatB_21()
	{
		aadj = (float)aaef;
	}

	internal static void InitFloatC_21()
	{
		aaej = (float)aada;
	}

	internal static void InitFloatD_21()
	{
		aade = (float)aadu;
	}

	/// <summary>
	/// Puts min at 1e304 and max at -1e304, the opposite ends of the range, so any value between
	/// them is below min and above max.
	/// </summary>
	internal unsafe static void SetRMinMax(double* min, double* max)
	{
		*min = 1E+304;
		*max = -1E+304;
	}

	internal static void InitSqrt2_22()
	{
		aaff = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_22()
	{
		aaex = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_22()
	{
		aafd = 1.0 / aaff;
	}

	internal static void InitFloatA_22()
	{
		aafa = (float)aafx;
	}

	internal static void InitFloatB_22()
	{
		aaez = (float)aafv;
	}

	internal static void InitFloatC_22()
	{
		aafz = (float)aaeq;
	}

	internal static void InitFloatD_22()
	{
		aaeu = (float)aafk;
	}

	internal static void InitSqrt2_23()
	{
		aagv = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_23()
	{
		aagn = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_23()
	{
		aagt = 1.0 / aagv;
	}

	internal static void InitFloatA_23()
	{
		aagq = (float)aahn;
	}

	internal static void InitFloatB_23()
	{
		aagp = (float)aahl;
	}

	internal static void InitFloatC_23()
	{
		aahp = (float)aagg;
	}

	internal static void InitFloatD_23()
	{
		aagk = (float)aaha;
	}

	/// <summary>
	/// Math.Atan returns radians between -π/2 and π/2, and the result is scaled by aagg. Before
	/// aagg is set it is 0, so every result is 0.
	/// </summary>
	internal static double Atand(double x)
	{
		return Math.Atan(x) * aagg;
	}

	/// <summary>
	/// Reinterprets the first int of units as an AllUnits value without a range check, so an
	/// undefined number passes through as it is.
	/// </summary>
	internal unsafe static AllUnits GetUnits(KAllUnits* units)
	{
		return (AllUnits)(*(int*)units);
	}

	/// <summary>
	/// Euclidean distance between the doubles at offsets 8, 16 and 24 of each point. For example,
	/// (1, 2, 2) and (0, 0, 0) give sqrt(1 + 4 + 4) = 3.
	/// </summary>
	internal unsafe static double Distance(K3DP* point, K3DP* other)
	{
		double dy = *(double*)((nint)point + 16) - *(double*)((nint)other + 16);
		double dx = *(double*)((nint)point + 8) - *(double*)((nint)other + 8);
		double dz = *(double*)((nint)point + 24) - *(double*)((nint)other + 24);
		double sum = dx * dx + 0.0 + dy * dy + dz * dz;
		return Math.Sqrt(sum);
	}

	internal static void InitSqrt2_24()
	{
		aaim = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_24()
	{
		aaie = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_24()
	{
		aaik = 1.0 / aaim;
	}

	internal static void InitFloatA_24()
	{
		aaih = (float)aaje;
	}

	internal static void InitFloatB_24()
	{
		aaig = (float)aajc;
	}

	internal static void InitFloatC_24()
	{
		aajg = (float)aahx;
	}

	internal static void InitFloatD_24()
	{
		aaib = (float)aair;
	}

	internal static void InitSqrt2_25()
	{
		aaki = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_25()
	{
		aajv = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_25()
	{
		aakg = 1.0 / aaki;
	}

	internal static void InitFloatA_25()
	{
		aakb = (float)aale;
	}

	internal static void InitFloatB_25()
	{
		aajx = (float)aalb;
	}

	internal static void InitFloatC_25()
	{
		aalg = (float)aajn;
	}

	internal static void InitFloatD_25()
	{
		aajr = (float)aakn;
	}

	internal static void InitCopy_25()
	{
		aajz = aajy;
	}

	internal static void InitMinutesA_25()
	{
		// aalb also feeds InitFloatB_25; both must run after aalb is set.
		aajs = aalb * 0.016666666666666666;
	}

	internal static void InitMinutesB_25()
	{
		aakd = aalb * 0.016666666666666666;
	}

	internal static void InitSqrt2_26()
	{
		aamg = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_26()
	{
		aaly = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_26()
	{
		aame = 1.0 / aamg;
	}

	internal static void InitFloatA_26()
	{
		aamb = (float)aamy;
	}

	internal static void InitFloatB_26()
	{
		aama = (float)aamw;
	}

	internal static void InitFloatC_26()
	{
		aana = (float)aalr;
	}

	internal static void InitFloatD_26()
	{
		aalv = (float)aaml;
	}

	internal static void InitSqrt2_27()
	{
		aaoi = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_27()
	{
		aanv = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_27()
	{
		aaog = 1.0 / aaoi;
	}

	internal static void InitFloatA_27()
	{
		aaob = (float)aape;
	}

	internal static void InitFloatB_27()
	{
		aanx = (float)aapb;
	}

	internal static void InitFloatC_27()
	{
		aapg = (float)aann;
	}

	internal static void InitFloatD_27()
	{
		aanr = (float)aaon;
	}

	/// <summary>
	/// Clears the lock byte at offset 5 and returns whether it was set. If it was set while the
	/// byte at offset 4 is zero, LogFatalError is called with 57482, but the lock is still cleared
	/// and the earlier state is returned.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool Unlock(KAryLogicals* array)
	{
		bool wasLocked = *(byte*)((nint)array + 5) != 0;
		*(sbyte*)((nint)array + 5) = 0;
		if (*(byte*)((nint)array + 4) == 0 && wasLocked)
		{
			LogFatalError((DrareNoClassId)57482, 1, 0);
		}
		return wasLocked;
	}

	/// <summary>
	/// Reads the count as the int at offset 12, the same offset Lock reads on lx.
	/// </summary>
	internal unsafe static uint GetCount(KDBAAry* array)
	{
		return (uint)(*(int*)((nint)array + 12));
	}

	internal static void InitCopy_27()
	{
		aanz = aany;
	}

	internal static void InitMinutesA_27()
	{
		// aapb also feeds InitFloatB_27, so both must run after aapb is set.
		aans = aapb * 0.016666666666666666;
	}

	internal static void InitMinutesB_27()
	{
		aaod = aapb * 0.016666666666666666;
	}

	/// <summary>
	/// Forwards to bbwu and returns its result unchanged.
	/// </summary>
	internal unsafe static uint Find(lx* list, uint* key)
	{
		return bbwu(list, key);
	}

	/// <summary>
	/// Sets the lock byte at offset 5 and returns whether it was already set. The checks run only
	/// when going from unlocked to locked: if the byte at offset 4 is zero, LogFatalError is called
	/// with 57492. When the count at offset 12 is above 1, bbww is called with 1 and that count;
	/// counts of 0 or 1 skip that call. Locking an already locked list does neither.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool Lock(lx* list)
	{
		bool wasLocked = *(byte*)((nint)list + 5) != 0;
		*(sbyte*)((nint)list + 5) = 1;
		uint count = (uint)(*(int*)((nint)list + 12));
		if (!wasLocked)
		{
			if (*(byte*)((nint)list + 4) == 0)
			{
				LogFatalError((DrareNoClassId)57492, 1, 0);
			}
			if (count > 1u)
			{
				bbww(list, 1u, count);
			}
		}
		return wasLocked;
	}

	/// <summary>
	/// The index is one-based: the address is the base read from offset 16 plus 4 × (index − 1).
	/// Index 1 gives the base, index 3 gives base + 8, and index 0 gives the address 4 bytes before
	/// the base.
	/// </summary>
	internal unsafe static uint* ElementAt(bj* array, uint index)
	{
		return (uint*)((int)(index * 4u) + *(int*)((nint)array + 16) - 4);
	}

	internal static void InitSqrt2_28()
	{
		aaqc = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_28()
	{
		aapu = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_28()
	{
		aaqa = 1.0 / aaqc;
	}

	internal static void InitFloatA_28()
	{
		aapx = (float)aaqu;
	}

	internal static void InitFloatB_28()
	{
		aapw = (float)aaqs;
	}

	internal static void InitFloatC_28()
	{
		aaqw = (float)aapn;
	}

	internal static void InitFloatD_28()
	{
		aapr = (float)aaqh;
	}

	internal static void InitSqrt2_29()
	{
		aasa = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_29()
	{
		aarn = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_29()
	{
		aary = 1.0 / aasa;
	}

	internal static void InitFloatA_29()
	{
		aart = (float)aasw;
	}

	internal static void InitFloatB_29()
	{
		aarp = (float)aast;
	}

	internal static void InitFloatC_29()
	{
		aasy = (float)aarf;
	}

	internal static void InitFloatD_29()
	{
		aarj = (float)aasf;
	}

	/// <summary>
	/// Gets a character from bhaw with 32 and 1 and upper-cases ASCII a–z by clearing bit 0x20. The
	/// unsigned test ch − 97 &lt;= 25 also leaves codes below 'a' alone, because they wrap to large
	/// values. For example, 'f' (102) passes, becomes 70 ('F') and gives true, while 'y' gives
	/// false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsFalseText(KString* text)
	{
		uint ch = bhaw(text, 32u, 1u);
		uint upper = (ch - 97u <= 25u) ? (ch & 0xFFFFFFDFu) : ch;
		return (upper == 'N' || upper == '0' || upper == 'F') ? true : false;
	}

	internal static void InitCopy_29()
	{
		aarr = aarq;
	}

	internal static void InitMinutesA_29()
	{
		// aast also feeds InitFloatB_29; both must run after aast is set.
		aark = aast * 0.016666666666666666;
	}

	internal static void InitMinutesB_29()
	{
		aarv = aast * 0.016666666666666666;
	}

	internal static void InitSqrt2_30()
	{
		aaua = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_30()
	{
		aatn = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_30()
	{
		aaty = 1.0 / aaua;
	}

	internal static void InitFloatA_30()
	{
		aatt = (float)aauw;
	}

	internal static void InitFloatB_30()
	{
		aatp = (float)aaut;
	}

	internal static void InitFloatC_30()
	{
		aauy = (float)aatf;
	}

	internal static void InitFloatD_30()
	{
		aatj = (float)aauf;
	}

	internal static void InitCopy_30()
	{
		aatr = aatq;
	}

	internal static void InitMinutesA_30()
	{
		// aaut also feeds InitFloatB_30; both must run after aaut is set.
		aatk = aaut * 0.016666666666666666;
	}

	internal static void InitMinutesB_30()
	{
		aatv = aaut * 0.016666666666666666;
	}

	/// <summary>
	/// Sets byte 36 of state to 1; nothing here clears it.
	/// </summary>
	internal unsafe static void SetIpStateFlag(KQBaseIpState* state)
	{
		*(sbyte*)((nint)state + 36) = 1;
	}

	/// <summary>
	/// Treats the engine as a KQBaseIpState and returns the index that bhqs gives for text.
	/// </summary>
	internal unsafe static int LookupIndex(KQIpXeEng* engine, KString* text)
	{
		return bhqs((KQBaseIpState*)engine, text);
	}

	internal static void InitSqrt2_31()
	{
		aavs = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_31()
	{
		aavk = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_31()
	{
		// Reads aavs, so InitSqrt2_31 must run first, or the result is positive infinity.
		aavq = 1.0 / aavs;
	}

	internal static void InitFloatA_31()
	{
		aavn = (float)aawi;
	}

	internal static void InitFloatB_31()
	{
		aavm = (float)aawg;
	}
}
