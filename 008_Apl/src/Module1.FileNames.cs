/*
 * Static helpers on the partial Module1 class, in two kinds. Many parameterless methods each set
 * one static field: to the square root of 2 or 3, to the reciprocal of a stored root, to another
 * field cast to float, to a copy of another field, or to another field scaled by 1/60. A
 * reciprocal method reads a field that a root method writes, so it relies on that root having been
 * stored first. For example, bakw divides by the wbp that baku sets. The other methods work on
 * native structs through pointers: they check file names and log IO errors, mark argument records
 * as failed through Ls, count linked lists, read error and unit codes, sort point types into
 * groups, and reach geometry locations through an optional link.
 */
using System; using GSys;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Stores war cast to float in vzu, so any precision beyond float is lost; the other one-line
	/// cast methods in this class follow the same pattern with their own field pairs.
	/// </summary>
	internal static void bakq()
	{
		vzu = (float)war;
	}

	internal static void bakr()
	{
		vzt = (float)wap;
	}

	internal static void baks()
	{
		wat = (float)vzk;
	}

	internal static void bakt()
	{
		vzo = (float)wae;
	}

	/// <summary>
	/// Stores √2 (about 1.41421356) in wbp; bakw later reads this field to derive 1/√2.
	/// </summary>
	internal static void baku()
	{
		wbp = Math.Sqrt(2.0);
	}

	internal static void bakv()
	{
		wbh = Math.Sqrt(3.0);
	}

	/// <summary>
	/// Divides 1.0 by the stored root, giving about 0.70710678 once wbp holds √2. The division is
	/// floating point, so if wbp is still 0 the result is positive infinity and no exception is
	/// thrown.
	/// </summary>
	internal static void bakw()
	{
		wbn = 1.0 / wbp;
	}

	internal static void bakx()
	{
		wbk = (float)wch;
	}

	internal static void baky()
	{
		wbj = (float)wcf;
	}

	internal static void bakz()
	{
		wcj = (float)wba;
	}

	internal static void bala()
	{
		wbe = (float)wbu;
	}

	internal static void balb()
	{
		wdo = Math.Sqrt(2.0);
	}

	internal static void balc()
	{
		wdb = Math.Sqrt(3.0);
	}

	internal static void bald()
	{
		wdm = 1.0 / wdo;
	}

	internal static void bale()
	{
		wdh = (float)wek;
	}

	internal static void balf()
	{
		wdd = (float)weh;
	}

	internal static void balg()
	{
		wem = (float)wct;
	}

	internal static void balh()
	{
		wcx = (float)wdt;
	}

	/// <summary>
	/// Copies wde into wdf unchanged.
	/// </summary>
	internal static void balj()
	{
		wdf = wde;
	}

	/// <summary>
	/// Casts weh to double before multiplying by 1/60, so the scaling happens in double precision;
	/// for example, 120 becomes 2.0 and 90 becomes 1.5.
	/// </summary>
	internal static void balk()
	{
		wcy = (double)weh * (1.0 / 60.0);
	}

	internal static void ball()
	{
		wdj = (double)weh * (1.0 / 60.0);
	}

	internal static void balm()
	{
		wfo = Math.Sqrt(2.0);
	}

	internal static void baln()
	{
		wfb = Math.Sqrt(3.0);
	}

	internal static void balo()
	{
		wfm = 1.0 / wfo;
	}

	internal static void balp()
	{
		wfh = (float)wgk;
	}

	internal static void balq()
	{
		wfd = (float)wgh;
	}

	internal static void balr()
	{
		wgm = (float)wet;
	}

	internal static void bals()
	{
		wex = (float)wft;
	}

	internal static void balt()
	{
		wff = wfe;
	}

	internal static void balu()
	{
		wey = (double)wgh * (1.0 / 60.0);
	}

	internal static void balv()
	{
		wfj = (double)wgh * (1.0 / 60.0);
	}

	internal static void balw()
	{
		whg = Math.Sqrt(2.0);
	}

	internal static void balx()
	{
		wgy = Math.Sqrt(3.0);
	}

	internal static void baly()
	{
		whe = 1.0 / whg;
	}

	internal static void balz()
	{
		whb = (float)whw;
	}

	internal static void bama()
	{
		wha = (float)whu;
	}

	internal static void bamb()
	{
		why = (float)wgt;
	}

	internal static void bamc()
	{
		wgw = (float)whl;
	}

	internal static void bamd()
	{
		wja = Math.Sqrt(2.0);
	}

	internal static void bame()
	{
		win = Math.Sqrt(3.0);
	}

	internal static void bamf()
	{
		wiy = 1.0 / wja;
	}

	internal static void bamg()
	{
		wit = (float)wjw;
	}

	internal static void bamh()
	{
		wip = (float)wjt;
	}

	internal static void bami()
	{
		wjy = (float)wif;
	}

	internal static void bamj()
	{
		wij = (float)wjf;
	}

	internal static void bamk()
	{
		wir = wiq;
	}

	internal static void baml()
	{
		wik = (double)wjt * (1.0 / 60.0);
	}

	internal static void bamm()
	{
		wiv = (double)wjt * (1.0 / 60.0);
	}

	internal static void bamn()
	{
		wkv = Math.Sqrt(2.0);
	}

	internal static void bamo()
	{
		wkm = Math.Sqrt(3.0);
	}

	internal static void bamp()
	{
		wkt = 1.0 / wkv;
	}

	internal static void bamq()
	{
		wkq = (float)wlo;
	}

	internal static void bamr()
	{
		wko = (float)wlm;
	}

	internal static void bams()
	{
		wlq = (float)wkf;
	}

	internal static void bamt()
	{
		wkj = (float)wla;
	}

	/// <summary>
	/// Runs bhsh on the same memory viewed as KR8Xpr, together with b, and stores the result in a's
	/// R8v field. It returns a so the call can be chained.
	/// </summary>
	internal unsafe static KReal* bamu(KReal* a, KStr* b)
	{
		a->U4.R8v = bhsh((KR8Xpr*)a, b);
		return a;
	}

	internal static void bamv()
	{
		wmn = Math.Sqrt(2.0);
	}

	internal static void bamw()
	{
		wmf = Math.Sqrt(3.0);
	}

	internal static void bamx()
	{
		wml = 1.0 / wmn;
	}

	internal static void bamy()
	{
		wmi = (float)wnd;
	}

	internal static void bamz()
	{
		wmh = (float)wnb;
	}

	internal static void bana()
	{
		wnf = (float)wma;
	}

	internal static void banb()
	{
		wmd = (float)wms;
	}

	/// <summary>
	/// Checks the file name's DirNamQv string through the KString overload of banc. When that check
	/// returns false, it adds an IO error with codes 3 and 0 to the file name viewed as a KState,
	/// then passes the string to atqz. A null a is passed to the check as a null string.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool banc(KFileName* a)
	{
		bool result = banc((a != null) ? ((KString*)(&a->U21.DirNamQv)) : null);
		if (!result)
		{
			StateAddError((KState*)a, 3u, 0u, ErrSevCode.Error, DrareNoClassId.IoError, Facility.IoDevice);
			atqz((KState*)a, (a != null) ? ((KString*)(&a->U21.DirNamQv)) : null);
		}
		return result;
	}

	/// <summary>
	/// Calls bhsi with selector 3 to fill dir from the file name, and returns true only when dir
	/// ends with a non-zero MxCell.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool band(KFileName* a, KString* dir)
	{
		bhsi(a, dir, 3u);
		return dir->MxCell != 0;
	}

	/// <summary>
	/// Same as band, but with selector 12 filling nam.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bane(KFileName* a, KString* nam)
	{
		bhsi(a, nam, 12u);
		return nam->MxCell != 0;
	}

	/// <summary>
	/// Returns bhsl's result for DirNamQv with aqmi and 1; bang returns the exact opposite for the
	/// same arguments.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool banf(KFileName* a)
	{
		return bhsl((KString*)(&a->U21.DirNamQv), aqmi, 1u);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bang(KFileName* a)
	{
		return !bhsl((KString*)(&a->U21.DirNamQv), aqmi, 1u);
	}

	internal static void SetDefOpenFileDir(LastOpenFileDirId id)
	{
		GSys.GSysFileDialog.SetLastOpenFileDirId(id);
	}

	internal static void banh()
	{
		wnz = Math.Sqrt(2.0);
	}

	internal static void bani()
	{
		wnr = Math.Sqrt(3.0);
	}

	internal static void banj()
	{
		wnx = 1.0 / wnz;
	}

	internal static void bank()
	{
		wnu = (float)wop;
	}

	internal static void banl()
	{
		wnt = (float)won;
	}

	internal static void banm()
	{
		wor = (float)wnm;
	}

	internal static void bann()
	{
		wnp = (float)woe;
	}

	/// <summary>
	/// Same pattern as band, with selector 2.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bano(KFileName* a, KString* dir)
	{
		bhsi(a, dir, 2u);
		return dir->MxCell != 0;
	}

	internal static void banp()
	{
		wpl = Math.Sqrt(2.0);
	}

	internal static void banq()
	{
		wpd = Math.Sqrt(3.0);
	}

	internal static void banr()
	{
		wpj = 1.0 / wpl;
	}

	internal static void bans()
	{
		wpg = (float)wqb;
	}

	internal static void bant()
	{
		wpf = (float)wpz;
	}

	internal static void banu()
	{
		wqd = (float)woy;
	}

	internal static void banv()
	{
		wpb = (float)wpq;
	}

	internal static void SetDefSaveFileDir(LastSaveFileDirId id)
	{
		GSys.GSysFileDialog.SetLastSaveFileDirId(id);
	}

	internal static void banw()
	{
		wrv = Math.Sqrt(2.0);
	}

	internal static void banx()
	{
		wrf = Math.Sqrt(3.0);
	}

	internal static void bany()
	{
		wrt = 1.0 / wrv;
	}

	internal static void banz()
	{
		wrl = (float)wtd;
	}

	internal static void baoa()
	{
		wrh = (float)wsy;
	}

	internal static void baob()
	{
		wtf = (float)wqv;
	}

	internal static void baoc()
	{
		wqz = (float)wsa;
	}

	/// <summary>
	/// Sets the state's trc flag directly; bapl sets the same flag when it reports a failure.
	/// </summary>
	internal unsafe static void baod(KState* a, [MarshalAs(UnmanagedType.U1)] bool y)
	{
		a->U9.trc = y;
	}

	/// <summary>
	/// True once evr is past ErrorPreset; bapl's return value tests the inverse condition.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool baoe(KState* a)
	{
		return (a->U7.evr > FsmTransitStatId.ErrorPreset) ? true : false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool baof(KString* a, uint c, uint ofs)
	{
		// A zero result from StringFindChar maps to false; any non-zero position or count maps to true.
		return (StringFindChar(a, c, ofs) != 0) ? true : false;
	}

	/// <summary>
	/// True when DsCe is zero or negative; baoh is the method that writes this field.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool baog(DBs.KQName* a)
	{
		return a->U22.DsCe <= 0;
	}

	/// <summary>
	/// Stores u, or def when u is Undefined; if def is also Undefined, Undefined itself is stored.
	/// </summary>
	internal unsafe static void baoh(DBs.KQName* a, DBs.DBsU u, DBs.DBsU def)
	{
		a->U22.DsCe = (int)((u == DBs.DBsU.Undefined) ? def : u);
	}

	/// <summary>
	/// Checks DirNamQv with bhsp. On failure it logs an IO error with codes 123 and 2 against the
	/// file name as a KState and passes the string to atqz.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool baoi(KFileName* a)
	{
		bool num = bhsp((a != null) ? ((KString*)(&a->U21.DirNamQv)) : null);
		if (!num)
		{
			StateAddError((KState*)a, 123u, 2u, ErrSevCode.Error, DrareNoClassId.IoError, Facility.IoDevice);
			atqz((KState*)a, (a != null) ? ((KString*)(&a->U21.DirNamQv)) : null);
		}
		return num;
	}

	/// <summary>
	/// Same flow as baoi, but it checks through the KString overload of baoj and logs codes 123 and
	/// 3.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool baoj(KFileName* a)
	{
		bool num = baoj((a != null) ? ((KString*)(&a->U21.DirNamQv)) : null);
		if (!num)
		{
			StateAddError((KState*)a, 123u, 3u, ErrSevCode.Error, DrareNoClassId.IoError, Facility.IoDevice);
			atqz((KState*)a, (a != null) ? ((KString*)(&a->U21.DirNamQv)) : null);
		}
		return num;
	}

	/// <summary>
	/// Sets Ls to -22; bape and bapk return true only when Ls is 0, so this marks the argument as
	/// failed for them.
	/// </summary>
	internal unsafe static void baok(KQIpArgsEco* a)
	{
		a->U20.Ls = -22;
	}

	internal static void baol()
	{
		wrj = wri;
	}

	internal static void baom()
	{
		wra = (double)wsy * (1.0 / 60.0);
	}

	internal static void baon()
	{
		wrq = (double)wsy * (1.0 / 60.0);
	}

	/// <summary>
	/// Clears Plct20 and Plctiw, stores the unit as an int and stores p, then returns a so it can
	/// be used in an expression.
	/// </summary>
	internal unsafe static Cq_acb* aydn(Cq_acb* a, DBs.DBsU u, int p)
	{
		a->Plct20 = 0;
		a->DsCeqw = (int)u;
		a->Plctky = p;
		a->Plctiw = 0;
		return a;
	}

	/// <summary>
	/// Subtracts Blnk from Ls; for example, Ls 10 and Blnk 3 leave 7.
	/// </summary>
	internal unsafe static void baoq(KQArg* a)
	{
		a->U20.Ls -= a->U20.Blnk;
	}

	/// <summary>
	/// The result reflects only the final Ls. When the name is found illegal and Plctjw is
	/// non-zero, bapl is asked to report, which sets Ls to -1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bape(KQArg* b, int a, KFileName* filnam, KString* defnam)
	{
		// The error path runs only when bapf succeeds but the resulting file name fails IsLegalFileName; a
		// failing bapf leaves Ls as bapf set it.
		if (bapf(b, a, filnam, defnam) && !IsLegalFileName(filnam))
		{
			// Plctjw decides whether bapl records the failure; when it is zero, bapl only
			// evaluates evr and Ls keeps its value.
			byte num = ((b->Plctjw != 0) ? ((byte)1) : ((byte)0));
			bapl(b, (KState*)filnam, num != 0);
		}
		return (b->U20.Ls == 0) ? true : false;
	}

	/// <summary>
	/// Validates filnam with baoi and returns that result, not Ls. Only when the check fails and
	/// Plctjw is set does it mark Ls as -1, set the file name's Trc flag and hand it to bhso along
	/// with QIp().
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool baph(KQArg* a, KFileName* filnam, int signal)
	{
		bool num = baoi(filnam);
		if (!num && a->Plctjw != 0)
		{
			a->U20.Ls = -1;
			filnam->U19.Trc = 1;
			bhso(QIp(), (KState*)filnam, true);
		}
		return num;
	}

	/// <summary>
	/// Runs bgqi on BaseEnv() first, then lets baou fill the file name string from argument a. The
	/// remaining steps run only if baou left Ls at 0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bapk(KQArg* b, int a, Cq_rab* argrab, KFileName* filnam)
	{
		bgqi(BaseEnv());
		KString* s = (filnam != null) ? ((KString*)(&filnam->U21.DirNamQv)) : null;
		baou(b, a, argrab, s);
		if (b->U20.Ls == 0)
		{
			KString* ptr = (KString*)(&filnam->U21.DirNamQv);
			// Normalisation with asex and StringTrimLeft is skipped for an empty string.
			if ((uint)ptr->MxCell > 0u)
			{
				asex(ptr);
				StringTrimLeft(ptr);
			}
			// bgpf and the baoj existence check run only when StringFindChar finds no character
			// code 43 from offset 1; otherwise the normalised string is accepted as it is.
			if (StringFindChar(ptr, 43u, 1u) == 0)
			{
				bgpf(ptr);
				if (!baoj(filnam))
				{
					b->U20.Ls = -1;
					filnam->U19.Trc = 1;
					bhso(QIp(), (KState*)filnam, true);
					// Setting Plctjw makes later bape calls on the same b report illegal names
					// through bapl.
					b->Plctjw = 1;
				}
			}
		}
		return (b->U20.Ls == 0) ? true : false;
	}

	/// <summary>
	/// When report is true, it sets Ls to -1, copies the flag into trc and hands the state to bhso.
	/// Whatever report is, it returns true while evr is at or below ErrorPreset.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bapl(KQArg* a, KState* state, [MarshalAs(UnmanagedType.U1)] bool report)
	{
		if (report)
		{
			a->U20.Ls = -1;
			state->U9.trc = report;
			bhso(QIp(), state, true);
		}
		return ((state->U7.evr <= FsmTransitStatId.ErrorPreset) ? true : false) != false;
	}

	/// <summary>
	/// Forwards to bapo and returns a for chaining.
	/// </summary>
	internal unsafe static aqv* bapm(aqv* a, DBs.KQName* s)
	{
		bapo(a, s);
		return a;
	}

	/// <summary>
	/// Counts nodes by following Plqrat from Plquay until a null link; an empty list (Plquay null)
	/// returns 0, and a three-node chain returns 3.
	/// </summary>
	internal unsafe static uint bapn(aqv* a)
	{
		uint num = 0u;
		for (aqv.KLPtr* ptr = a->Plquay; ptr != null; ptr = ptr->Plqrat)
		{
			num++;
		}
		return num;
	}

	/// <summary>
	/// Walks the same chain and counts the same way as bapn.
	/// </summary>
	internal unsafe static uint bapp(aqv* a)
	{
		uint num = 0u;
		for (aqv.KLPtr* ptr = a->Plquay; ptr != null; ptr = ptr->Plqrat)
		{
			num++;
		}
		return num;
	}

	internal unsafe static void bapq(aqv* a)
	{
		a->Plctiw = 0;
	}

	internal static void bapu()
	{
		wuv = Math.Sqrt(2.0);
	}

	internal static void bapv()
	{
		wui = Math.Sqrt(3.0);
	}

	internal static void bapw()
	{
		wut = 1.0 / wuv;
	}

	internal static void bapx()
	{
		wuo = (float)wvr;
	}

	internal static void bapy()
	{
		wuk = (float)wvo;
	}

	internal static void bapz()
	{
		wvt = (float)wua;
	}

	internal static void baqa()
	{
		wue = (float)wva;
	}

	internal unsafe static ErrSevCode baqb(KErro* a)
	{
		return (ErrSevCode)a->evr;
	}

	/// <summary>
	/// Takes the facility from Cnd. When Cnd is Facility.Object, it instead keeps only the top four
	/// bits of ClId's low 16 bits (mask 0xF000); for example, ClId 0x3012 yields 0x3000.
	/// </summary>
	internal unsafe static Facility baqc(KErro* a)
	{
		Facility num = (Facility)a->U17.Cnd;
		if (num == Facility.Object)
		{
			num = (Facility)(a->U15.ClId & 61440);
		}
		return num;
	}

	/// <summary>
	/// Passes s to bhod with selector 5.
	/// </summary>
	internal unsafe static void baqd(KErro* a, KString* s)
	{
		bhod(a, 5u, s);
	}

	internal unsafe static void baqf(KSioDevTbl* a)
	{
		a->U6.Tpct = 1;
	}

	/// <summary>
	/// Uses the KQIp's own EnvrE53Sv as the environment argument to baqg.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool baqh(KQIp* a, KString* modnam)
	{
		return baqg(a, a->EnvrE53Sv, modnam);
	}

	internal static void baqk()
	{
		wum = wul;
	}

	internal static void baql()
	{
		wuf = (double)wvo * (1.0 / 60.0);
	}

	internal static void baqm()
	{
		wuq = (double)wvo * (1.0 / 60.0);
	}

	/// <summary>
	/// Builds an error log item from the fixed values 57345 and 1000 and logs exccod as a fatal
	/// error through it.
	/// </summary>
	internal static void TerminateUnexpected(uint exccod)
	{
		Apl.GQErrorLogItm errorLogItm = new Apl.GQErrorLogItm(57345, 1000);
		errorLogItm.LogFatalError(exccod);
	}

	/// <summary>
	/// Treats i as 1-based: i = 1 returns Pidx itself and i = 3 returns Pidx + 2, while i = 0
	/// points one slot before Pidx.
	/// </summary>
	internal unsafe static int** baqq(bx* a, uint i)
	{
		return a->Pidx + ((int)i - 1);
	}

	internal unsafe static uint baqs(bv* a, int* key)
	{
		return baqn(a, key);
	}

	internal static void baqt()
	{
		wwp = Math.Sqrt(2.0);
	}

	internal static void baqu()
	{
		wwh = Math.Sqrt(3.0);
	}

	internal static void baqv()
	{
		wwn = 1.0 / wwp;
	}

	internal static void baqw()
	{
		wwk = (float)wxh;
	}

	internal static void baqx()
	{
		wwj = (float)wxf;
	}

	internal static void baqy()
	{
		wxj = (float)wwa;
	}

	internal static void baqz()
	{
		wwe = (float)wwu;
	}

	internal static void bara()
	{
		wyn = Math.Sqrt(2.0);
	}

	internal static void barb()
	{
		wya = Math.Sqrt(3.0);
	}

	internal static void barc()
	{
		wyl = 1.0 / wyn;
	}

	internal static void bard()
	{
		wyg = (float)wzj;
	}

	internal static void bare()
	{
		wyc = (float)wzg;
	}

	internal static void barf()
	{
		wzl = (float)wxs;
	}

	internal static void barg()
	{
		wxw = (float)wys;
	}

	internal unsafe static AllUnits barh(KAllUnits* a)
	{
		return (AllUnits)a->Unit;
	}

	/// <summary>
	/// True only for Unit values 22, 23 and 24; 21 and 25 both give false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bari(KAllUnits* a)
	{
		int unit = a->Unit;
		return ((unit > 21 && unit <= 24) ? true : false) != false;
	}

	/// <summary>
	/// Resets Lfns to -1 before running bgpx on s with both flags set, and returns bgpx's result.
	/// </summary>
	internal unsafe static uint barj(DBs.KQDBTxt* a, KString* s)
	{
		a->Lfns = -1;
		return bgpx(a, s, true, true);
	}

	internal static void bark()
	{
		wye = wyd;
	}

	internal static void barl()
	{
		wxx = (double)wzg * (1.0 / 60.0);
	}

	internal static void barm()
	{
		wyi = (double)wzg * (1.0 / 60.0);
	}

	internal static void barp()
	{
		xan = Math.Sqrt(2.0);
	}

	internal static void barq()
	{
		xaa = Math.Sqrt(3.0);
	}

	internal static void barr()
	{
		xal = 1.0 / xan;
	}

	internal static void bars()
	{
		xag = (float)xbj;
	}

	internal static void bart()
	{
		xac = (float)xbg;
	}

	internal static void baru()
	{
		xbl = (float)wzs;
	}

	internal static void barv()
	{
		wzw = (float)xas;
	}

	internal static void barx()
	{
		xae = xad;
	}

	internal static void bary()
	{
		wzx = (double)xbg * (1.0 / 60.0);
	}

	internal static void barz()
	{
		xai = (double)xbg * (1.0 / 60.0);
	}

	internal static void basa()
	{
		xci = Math.Sqrt(2.0);
	}

	internal static void basb()
	{
		xca = Math.Sqrt(3.0);
	}

	internal static void basc()
	{
		xcg = 1.0 / xci;
	}

	internal static void basd()
	{
		xcd = (float)xda;
	}

	internal static void basf()
	{
		xcc = (float)xcy;
	}

	internal static void basg()
	{
		xdc = (float)xbt;
	}

	internal static void bash()
	{
		xbx = (float)xcn;
	}

	internal static void basi()
	{
		xdy = Math.Sqrt(2.0);
	}

	internal static void basj()
	{
		xdq = Math.Sqrt(3.0);
	}

	internal static void bask()
	{
		xdw = 1.0 / xdy;
	}

	internal static void basl()
	{
		xdt = (float)xeq;
	}

	internal static void basm()
	{
		xds = (float)xeo;
	}

	internal static void basn()
	{
		xes = (float)xdj;
	}

	internal static void baso()
	{
		xdn = (float)xed;
	}

	internal static void basp()
	{
		xfs = Math.Sqrt(2.0);
	}

	internal static void basq()
	{
		xfk = Math.Sqrt(3.0);
	}

	internal static void basr()
	{
		xfq = 1.0 / xfs;
	}

	internal static void bass()
	{
		xfn = (float)xgk;
	}

	internal static void bast()
	{
		xfm = (float)xgi;
	}

	internal static void basu()
	{
		xgm = (float)xfd;
	}

	internal static void basv()
	{
		xfh = (float)xfx;
	}

	/// <summary>
	/// Reads a character code with bhaw(a, 32, 1). Codes 97 to 122 have bit 0x20 cleared, so 121
	/// becomes 89; smaller codes wrap in the unsigned subtraction and are kept as they are. The
	/// result is true only for 89, 49 or 84.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool basw(KString* a)
	{
		uint num = bhaw(a, 32u, 1u);
		uint num2 = ((num - 97 <= 25) ? (num & 0xFFFFFFDF) : num);
		if (num2 != 89 && num2 != 49 && num2 != 84)
		{
			return false;
		}
		return true;
	}

	internal unsafe static double basx(KD3L* a)
	{
		return a->c;
	}

	internal unsafe static void basx(KD3L* a, double l)
	{
		a->c = l;
	}

	/// <summary>
	/// Returns the int stored at the address that ascu computes for this descriptor.
	/// </summary>
	internal unsafe static int DscGetInt(KADscData* a, byte* dsc)
	{
		return *ascu(a, dsc);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bata(DBs.KQDBsDsc* a)
	{
		return ((a->__Ix01DI == 0) ? true : false) != false;
	}

	internal unsafe static void batf(DBs.KQBaseANPt* a, double v)
	{
		batc(a, v);
	}

	/// <summary>
	/// True for type values 1–3, 5–8 and 27. The unsigned subtraction makes values below each range
	/// wrap to large numbers, so t = 0 gives (uint)-1 and fails.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool batg(DBs.NPtType t)
	{
		if (((uint)(t - 1) <= 2u || (uint)(t - 5) <= 3u || (int)t == 27) ? true : false)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True when t is 30 or when batg(t) holds, and false for every other type.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool bath(DBs.NPtType t)
	{
		if (!((uint)(t - 30) > 0u && !batg(t)))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same ranges as batg but without 27, so only 1–3 and 5–8 give true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool bati(DBs.NPtType t)
	{
		if (((uint)(t - 1) <= 2u || (uint)(t - 5) <= 3u) ? true : false)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Views the point as KQBaseANPt and forwards v to axfv; batl and batm do the same with asky
	/// and batd.
	/// </summary>
	internal unsafe static void batk(DBs.KQBaseNPt* a, double v)
	{
		axfv((DBs.KQBaseANPt*)a, v);
	}

	internal unsafe static void batl(DBs.KQBaseNPt* a, double v)
	{
		asky((DBs.KQBaseANPt*)a, v);
	}

	internal unsafe static void batm(DBs.KQBaseNPt* a, double v)
	{
		batd((DBs.KQBaseANPt*)a, v);
	}

	/// <summary>
	/// True only when bato returns -1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool batp(DBs.KQBaseAPt* a)
	{
		return ((bato(a) == -1L) ? true : false) != false;
	}

	internal unsafe static void batr(KActPntAtt* a, double r)
	{
		a->TotAtts = r;
	}

	internal unsafe static void bats(KActPtsAtt* a, KV3* p, KD3* d)
	{
		// The three point components are copied field by field, then the direction is set through
		// AssignD3.
		a->PlatxEaOBf.UMexmwDV.IpncSp01y = p->U3.VcPfa.IpncSb32y;
		a->PlatxEaOBf.UMexmwDV.IpncTw01yx = p->U4.VcP321.IpncTw01y;
		a->PlatxEaOBf.UMexmwDV.IpncFw01kx = p->U5.VcP4BC.IpncFw01k;
		AssignD3(&a->PlatxEaOBf.Platfoq, d);
		// Spcl is set to 1 only after the point and direction have both been written.
		a->PlatxEaOBf.UMexmwDV.Spcl = 1;
	}

	/// <summary>
	/// True when Dqz lies within 1e-12 of 180; for example, 179.9999999999995 passes and 179.999999
	/// does not.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool batt(KBaseGeoEle* a)
	{
		return ((Math.Abs(a->LgeoOABoz.AggIiB.ArRot.Dqz - 180.0) < 1E-12) ? true : false) != false;
	}

	internal unsafe static KT33* batv(KI3DBaseEle* a)
	{
		return &a->PfmyPLY.plLctnM;
	}

	/// <summary>
	/// Passes p together with the element's plLctnM to bgzd; batx uses plqLctn instead, and baty
	/// and batz do the same for directions through bgzh.
	/// </summary>
	internal unsafe static void batw(KI3DBaseEle* a, K3DP* p)
	{
		bgzd(p, &a->PfmyPLY.plLctnM);
	}

	internal unsafe static void batx(KI3DBaseEle* a, K3DP* p)
	{
		bgzd(p, &a->PfmyPLY.plqLctn);
	}

	internal unsafe static void baty(KI3DBaseEle* a, KD3* d)
	{
		bgzh(d, &a->PfmyPLY.plLctnM);
	}

	internal unsafe static void batz(KI3DBaseEle* a, KD3* d)
	{
		bgzh(d, &a->PfmyPLY.plqLctn);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool baua(K3DGeoEle* a)
	{
		return ((a->Plct80 != 0) ? true : false) != false;
	}

	internal unsafe static K3DGeoEle* baub(K3DEle* a)
	{
		return a->PfmyPLY.plqLnk;
	}

	/// <summary>
	/// Follows the optional plqLnk; it returns that element's plLctnM, or null when there is no
	/// link.
	/// </summary>
	internal unsafe static KT33* bauf(K3DEle* a)
	{
		K3DGeoEle* plqLnk = a->PfmyPLY.plqLnk;
		KT33* result = null;
		if (plqLnk != null)
		{
			result = &plqLnk->PfmyPLY.plLctnM;
		}
		return result;
	}

	/// <summary>
	/// Returns false and leaves p untouched when there is no link; otherwise it passes the linked
	/// element's plqLctn to bgzd. The KD3 overload does the same through bgzh.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool baug(K3DEle* a, K3DP* p)
	{
		K3DGeoEle* plqLnk = a->PfmyPLY.plqLnk;
		bool result = plqLnk != null;
		if (result)
		{
			bgzd(p, &plqLnk->PfmyPLY.plqLctn);
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool baug(K3DEle* a, KD3* d)
	{
		K3DGeoEle* plqLnk = a->PfmyPLY.plqLnk;
		bool result = plqLnk != null;
		if (result)
		{
			bgzh(d, &plqLnk->PfmyPLY.plqLctn);
		}
		return result;
	}

	/// <summary>
	/// Same as baug, but it uses the linked element's plLctnM.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bauh(K3DEle* a, K3DP* p)
	{
		K3DGeoEle* plqLnk = a->PfmyPLY.plqLnk;
		bool result = plqLnk != null;
		if (result)
		{
			bgzd(p, &plqLnk->PfmyPLY.plLctnM);
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bauh(K3DEle* a, KD3* d)
	{
		K3DGeoEle* plqLnk = a->PfmyPLY.plqLnk;
		bool result = plqLnk != null;
		if (result)
		{
			bgzh(d, &plqLnk->PfmyPLY.plLctnM);
		}
		return result;
	}

	/// <summary>
	/// Calls GrowActPtsBuffer only when len exceeds Ds, then returns Ds as it stands afterwards.
	/// For example, Ds 16 and len 10 returns 16 with no call.
	/// </summary>
	internal unsafe static uint baui(zb* a, uint len)
	{
		if (len > (uint)a->Ds)
		{
			GrowActPtsBuffer(a, len);
		}
		return (uint)a->Ds;
	}

	internal static void bauj()
	{
		xhq = Math.Sqrt(2.0);
	}

	internal static void bauk()
	{
		xhe = Math.Sqrt(3.0);
	}

	internal static void baul()
	{
		xhm = 1.0 / xhq;
	}

	internal static void baum()
	{
		xhh = (float)xix;
	}

	internal static void baun()
	{
		xhg = (float)xiu;
	}

	internal static void bauo()
	{
		xiz = (float)xgu;
	}

	internal static void baup()
	{
		xgz = (float)xhy;
	}

	internal unsafe static int bauv(KInt* a)
	{
		return a->Num;
	}

	internal unsafe static void bauz(KInt* a)
	{
	}

	/// <summary>
	/// Same capacity check as baui, but it grows through armd.
	/// </summary>
	internal unsafe static uint bavd(bt* a, uint len)
	{
		if (len > (uint)a->Ds)
		{
			armd(a, len);
		}
		return (uint)a->Ds;
	}

	internal static void bave()
	{
		xkd = Math.Sqrt(2.0);
	}

	internal static void bavf()
	{
		xjq = Math.Sqrt(3.0);
	}

	internal static void bavg()
	{
		xkb = 1.0 / xkd;
	}

	internal static void bavh()
	{
		xjw = (float)xkz;
	}

	internal static void bavi()
	{
		xjs = (float)xkw;
	}

	internal static void bavj()
	{
		xlb = (float)xji;
	}

	internal static void bavk()
	{
		xjm = (float)xki;
	}

	/// <summary>
	/// Views the name array as od and appends s through axls.
	/// </summary>
	internal unsafe static void bavl(DBs.KQNameAry* a, DBs.KQName* s)
	{
		axls((od*)a, s);
	}

	internal static void bavm()
	{
		xju = xjt;
	}

	/// <summary>
	/// Scales xkw by 1/60 in double precision, so 300 gives 5.0.
	/// </summary>
	internal static void bavn()
	{
		xjn = (double)xkw * (1.0 / 60.0);
	}

	internal static void bavo()
	{
		xjy = (double)xkw * (1.0 / 60.0);
	}

	/// <summary>
	/// Passes the state's Ank field, viewed as od, together with n to axls.
	/// </summary>
	internal unsafe static void bavp(KQBaseIpState* a, DBs.KQName* n)
	{
		axls((od*)(&a->Ank), n);
	}

	/// <summary>
	/// Stores √2 in xmd.
	/// </summary>
	internal static void bavq()
	{
		xmd = Math.Sqrt(2.0);
	}
}
