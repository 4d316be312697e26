/*
 * Static helpers that route progress and wait state to the main window, set lengths on
 * fixed-capacity arrays, fill broken-down time stamps, and keep length, angle and precision
 * settings in step with GSys. Win32 mutex and event wrappers guard a doubly linked message list:
 * WaitForMsg waits on the event, then takes the mutex, removes the first message and resets the
 * event once the list is empty. Each release clears the ost flag before ReleaseMutex, and
 * WaitBaseMutex sets ost only on a timeout. Many one-line Init methods fill static fields, and
 * some read fields that other Init methods set, so their call order matters.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Win32.SafeHandles;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using System.Security;
using GSys;
using DBs;
using Apl;
using IppDME;

internal partial class Module1
{
	/// <summary>
	/// Identifiers passed to LogFatalError so each failure site can be told apart: array length,
	/// mutex, message index, event and missing IO object.
	/// </summary>
	private const int TraceLengthId = 57355;
	private const DrareNoClassId TraceMutexId = (DrareNoClassId)57490;
	private const DrareNoClassId TraceMsgIndexId = (DrareNoClassId)57491;
	private const DrareNoClassId TraceEventId = (DrareNoClassId)57347;
	private const DrareNoClassId TraceNoIoId = (DrareNoClassId)44559;

	/// <summary>
	/// Win32 wait results from WaitForSingleObject: WAIT_OBJECT_0, WAIT_ABANDONED (0x80) and
	/// WAIT_TIMEOUT (0x102).
	/// </summary>
	private const uint WaitObject0 = 0u;
	private const uint WaitAbandoned = 128u;
	private const uint WaitTimeout = 258u;

	/// <summary>
	/// Message-list status codes: MsgErrNoMsg goes into the list's cntn field, and WaitForMsg
	/// returns MsgErrWait when its event wait fails and MsgErrEnd at end of input or when reading
	/// the message fails.
	/// </summary>
	private const int MsgErrNoMsg = 4;
	private const int MsgErrWait = -8;
	private const int MsgErrEnd = -9;

	/// <summary>
	/// Stores the flag on the main window object; the cast-free access means any main window type
	/// accepts it, unlike the helpers below, which need a GSysMainWindow.
	/// </summary>
	internal static void ShowLastError([MarshalAsAttribute(UnmanagedType.U1)] Boolean y)
	{
		GetMainWnd().ShowLastError = y;
	}
	internal static void HideTempMsgBox()
	{
		((GSysMainWindow)GetMainWnd()).HideTempMsgBox();
	}
	internal static void UpdateWaitState(int v)
	{
		((GSysMainWindow)GetMainWnd()).UpdateWaitState(v);
	}
	/// <summary>
	/// Caps the value at 100 but passes lower and negative values through unchanged; 150 is sent as
	/// 100.
	/// </summary>
	internal static void UpdProgBarValue(int v)
	{
		((GSysMainWindow)GetMainWnd()).UpdProgBarValue((v < 100) ? (v) : (100));
	}
	/// <summary>
	/// Turns a count n out of a total ll into a whole percentage, truncated by integer division and
	/// capped at 100. For example, n = 3 and ll = 4 give 75, n = 5 and ll = 4 give 125, which
	/// becomes 100, and ll = 0 shows a full bar instead of dividing by zero.
	/// </summary>
	internal static void UpdProgBar(int n, int ll)
	{
		int value = 100;
		if (ll != 0)
		{
			int percent = n * 100 / ll;
			if (percent < 100)
				value = percent;
		}
		((GSysMainWindow)GetMainWnd()).UpdProgBarValue(value);
	}
	/// <summary>
	/// Same rules as the int overload, including 100 for a zero total.
	/// </summary>
	internal static void UpdProgBar(double n, double ll)
	{
		int value = 100;
		if (ll != 0.0)
		{
			// The double version rounds through RoundToInt instead of truncating. For example, 2.5 of
			// 3.0 gives 83.33, which becomes 83.
			int percent = RoundToInt(n * 100.0 / ll);
			if (percent < 100)
				value = percent;
		}
		((GSysMainWindow)GetMainWnd()).UpdProgBarValue(value);
	}
	/// <summary>
	/// Each SetLength overload keeps the same rule: the new length must not exceed Cap. With Cap =
	/// 10, l = 10 is accepted, while l = 11 triggers LogFatalError with code 2; if that call
	/// returns, Len is still written. The requested length is returned so calls can be chained.
	/// </summary>
	unsafe internal static uint SetLength(KArrayA* a, uint l)
	{
		if (l > (uint)a->Cap)
			GetSysStatic().LogFatalError(TraceLengthId, 2, null);
		a->Len = (int)l;
		return l;
	}
	unsafe internal static uint SetLength(KArrayB* a, uint l)
	{
		if (l > (uint)a->Cap)
			GetSysStatic().LogFatalError(TraceLengthId, 2, null);
		a->Len = (int)l;
		return l;
	}
	unsafe internal static uint SetLength(KArrayC* a, uint l)
	{
		if (l > (uint)a->Cap)
			GetSysStatic().LogFatalError(TraceLengthId, 2, null);
		a->Len = (int)l;
		return l;
	}
	unsafe internal static uint SetLength(KArrayD* a, uint l)
	{
		if (l > (uint)a->Cap)
			GetSysStatic().LogFatalError(TraceLengthId, 2, null);
		a->Len = (int)l;
		return l;
	}
	unsafe internal static uint SetLength(KArrayE* a, uint l)
	{
		if (l > (uint)a->Cap)
			GetSysStatic().LogFatalError(TraceLengthId, 2, null);
		a->Len = (int)l;
		return l;
	}
	unsafe internal static uint SetLength(KArrayF* a, uint l)
	{
		if (l > (uint)a->Cap)
			GetSysStatic().LogFatalError(TraceLengthId, 2, null);
		a->Len = (int)l;
		return l;
	}
	unsafe internal static uint SetLength(KArrayG* a, uint l)
	{
		if (l > (uint)a->Cap)
			GetSysStatic().LogFatalError(TraceLengthId, 2, null);
		a->Len = (int)l;
		return l;
	}
	unsafe internal static uint SetLength(KArrayH* a, uint l)
	{
		if (l > (uint)a->Cap)
			GetSysStatic().LogFatalError(TraceLengthId, 2, null);
		a->Len = (int)l;
		return l;
	}
	unsafe internal static uint SetLength(KArrayI* a, uint l)
	{
		if (l > (uint)a->Cap)
			GetSysStatic().LogFatalError(TraceLengthId, 2, null);
		a->Len = (int)l;
		return l;
	}
	unsafe internal static uint SetLength(KArrayJ* a, uint l)
	{
		if (l > (uint)a->Cap)
			GetSysStatic().LogFatalError(TraceLengthId, 2, null);
		a->Len = (int)l;
		return l;
	}
	unsafe internal static uint SetLength(KArrayK* a, uint l)
	{
		if (l > (uint)a->Cap)
			GetSysStatic().LogFatalError(TraceLengthId, 2, null);
		a->Len = (int)l;
		return l;
	}
	unsafe internal static uint SetLength(KArrayL* a, uint l)
	{
		if (l > (uint)a->Cap)
			GetSysStatic().LogFatalError(TraceLengthId, 2, null);
		a->Len = (int)l;
		return l;
	}
	unsafe internal static uint SetLength(KArrayM* a, uint l)
	{
		if (l > (uint)a->Cap)
			GetSysStatic().LogFatalError(TraceLengthId, 2, null);
		a->Len = (int)l;
		return l;
	}
	/// <summary>
	/// The Init methods in this group fill static fields; later ones read fields that earlier ones
	/// write.
	/// </summary>
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitSqrt2A_24() => vmj = Math.Sqrt(2.0);
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitSqrt3A_24() => vmb = Math.Sqrt(3.0);
	/// <summary>
	/// Reads vmj, so InitSqrt2A_24 must run first; with vmj equal to √2 the result is about 0.7071.
	/// </summary>
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitInvSqrt2A_24() => vmh = 1.0 / vmj;
	/// <summary>
	/// Each InitFloat narrows a double field to float, which keeps only about seven significant
	/// digits.
	/// </summary>
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatA1() => vme = (float)vmz;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatA2() => vmd = (float)vmx;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatA3() => vnb = (float)vlw;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatA4() => vlz = (float)vmo;
	/// <summary>
	/// The time stamp setters copy one field each, converting from unsigned to signed with no range
	/// check.
	/// </summary>
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static void SetTsMsec(KTimeStamp* a, uint msec) => a->Msec = (int)msec;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static void SetTsSec(KTimeStamp* a, uint sec) => a->Sec = (int)sec;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static void SetTsMin(KTimeStamp* a, uint min) => a->Min = (int)min;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static void SetTsHour(KTimeStamp* a, uint hou) => a->Hour = (int)hou;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static void SetTsDay(KTimeStamp* a, uint day) => a->Day = (int)day;
	/// <summary>
	/// Stores the month counted from zero, the way C's struct tm does, so month 1 is stored as 0
	/// and month 12 as 11.
	/// </summary>
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static void SetTsMonth(KTimeStamp* a, uint mon) => a->Mon = (int)mon - 1;
	/// <summary>
	/// Stores the year as an offset from 1900, so year Y is kept as Y minus 1900.
	/// </summary>
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static void SetTsYear(KTimeStamp* a, uint yea) => a->Year = (int)yea - 1900;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static void SetTsDayOfWeek(KTimeStamp* a, uint dow) => a->WDay = (int)dow;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static void SetTsDayOfYear(KTimeStamp* a, uint doy) => a->YDay = (int)doy;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static void SetDBsPageId(KQDataBase* a, int id) => a->PageId = id;
	/// <summary>
	/// Looks up the table entry through axkw but discards it and always returns 0.
	/// </summary>
	unsafe internal static int DBsPageId(KQDataBaseTable* a, DBsU u)
	{
		axkw(a, u);
		return 0;
	}
	/// <summary>
	/// Writes the page id only when axkw finds an entry for u; otherwise the call has no effect.
	/// </summary>
	unsafe internal static void SetDBsPageId(KQDataBaseTable* a, DBsU u, int pid)
	{
		KQDataBase* db = axkw(a, u);
		if (db != null)
			db->PageId = pid;
	}
	internal static int PloSrvProcId() => aqmg;
	/// <summary>
	/// Does anything only when RunMode is 100: it opens an explorer page for u and then records the
	/// page id the UI returns in the matching table entry, if there is one.
	/// </summary>
	unsafe internal static void AddDBsBrwsrPage(DBsU u)
	{
		if (QIp()->RunMode == 100)
		{
			DBsPageId(GetDataBaseTable(), u);
			int pageId = GetMainUI().AddDBsXplorerPage(u);
			KQDataBase* db = axkw(GetDataBaseTable(), u);
			if (db != null)
				db->PageId = pageId;
		}
	}
	/// <summary>
	/// Page id 0 is treated as no page and skipped; otherwise the id is unregistered from the event
	/// dispatcher before its UI page is deleted.
	/// </summary>
	unsafe internal static void RmvDBsBrwsrPage(int pid)
	{
		if (QIp()->RunMode == 100 && pid != 0)
		{
			GetDBsEvntDispatcher().RemoveDBs(pid);
			((GSysUI)GetMainUI()).DeletePage(pid);
		}
	}
	unsafe internal static void GetEnvOSVersion(KString* s)
	{
		GToKString(Environment.OSVersion.ToString(), s);
	}
	unsafe internal static void GetEnvUserDomainName(KString* s)
	{
		GToKString(Environment.UserDomainName, s);
	}
	/// <summary>
	/// Builds a managed string from the KString buffer and delegates to the string overload.
	/// </summary>
	[return: MarshalAsAttribute(UnmanagedType.U1)]
	unsafe internal static Boolean DeleteDirectory(KString* dirnam)
	{
		return DeleteDirectory(new string(dirnam->Buf));
	}
	/// <summary>
	/// Calls PlS before returning aqmg, whereas PloSrvProcId returns aqmg directly.
	/// </summary>
	unsafe internal static int PriPloSrvProcId()
	{
		PlS();
		return aqmg;
	}
	/// <summary>
	/// Local-time ticks in 100-nanosecond units since the start of year 1; because the value is
	/// local time, it can jump when the clock or the time zone changes.
	/// </summary>
	internal static long DateTimeTicks()
	{
		return DateTime.Now.Ticks;
	}
	/// <summary>
	/// The format gives a two-digit day, a three-letter month abbreviation, a four-digit year and a
	/// 24-hour time; a fresh DateTimeFormatInfo is culture-independent, so the month names don't
	/// follow the user's locale.
	/// </summary>
	internal static string DateTimeToQFormat(DateTime dt)
	{
		return dt.ToString("dd-MMM-yyyy HH:mm:ss", new DateTimeFormatInfo());
	}
	/// <summary>
	/// Inverse of DateTimeToQFormat with the same pattern and format info; DateTime.ParseExact
	/// throws FormatException on any text that doesn't match exactly.
	/// </summary>
	internal static DateTime ParseQDateTimeFormat(string dts)
	{
		return DateTime.ParseExact(dts, "dd-MMM-yyyy HH:mm:ss", new DateTimeFormatInfo());
	}
	unsafe internal static void DateTimeNowToTimeStamp(KTimeStamp* ts)
	{
		// DateTime.Now is read once so that every field comes from the same instant; reading it
		// once per field could mix values across a second or a midnight rollover.
		DateTime now = DateTime.Now;
		ts->Msec = now.Millisecond;
		ts->Sec = now.Second;
		ts->Min = now.Minute;
		ts->Hour = now.Hour;
		ts->Day = now.Day;
		ts->Mon = now.Month - 1;
		ts->Year = now.Year - 1900;
		// DayOfWeek counts Sunday as 0; YDay receives DayOfYear, which starts at 1.
		ts->WDay = (int)now.DayOfWeek;
		ts->YDay = now.DayOfYear;
	}
	/// <summary>
	/// Returns the size of c:/PageFile.sys in whole megabytes, or 0 when the file doesn't exist.
	/// </summary>
	internal static uint PageFileSize([MarshalAsAttribute(UnmanagedType.U1)] Boolean log)
	{
		long sizeMb = 0L;
		FileInfo pageFile = new FileInfo("c:/PageFile.sys");
		if (pageFile.Exists)
		{
			// Integer division by 1048576 truncates, so a file of 2,146,435,071 bytes counts as
			// 2046 MB and raises no warning.
			sizeMb = pageFile.Length / 1048576L;
			// The warning is logged only when the caller asks for it and the size is below 2046
			// MB.
			if (log && sizeMb < 2046L)
				new GQErrorLogItm("Interp", "W$0", "", "PageFile.sys may be too small! Set to 2046 MB minimum!").ApnToLog(true);
		}
		return (uint)sizeMb;
	}
	/// <summary>
	/// Builds a log message from the loader state code and appends to the error log. For example,
	/// state -10 produces "Datakit Error Code: -10 -&gt;Error during File Read".
	/// </summary>
	internal static void CV5LoaderFailed(int state)
	{
		string msg = "Datakit Error Code: " + state.ToString() + " ->";
		switch (state)
		{
			// Both -52 and -51 give the same text, and any code not listed here gets the generic
			// text.
			case -52:
			case -51:
				msg += "No Legal Shape Found";
				break;
			case -50:
				msg += "Error In File Name";
				break;
			case -10:
				msg += "Error during File Read";
				break;
			case -4:
				msg += "Licence Error";
				break;
			default:
				msg += "DataKit Specific error";
				break;
		}
		new GQErrorLogItm("Datakit", "S$0", "", msg).ApnToLog(true);
	}
	/// <summary>
	/// Maps a key to its SendKeys token and sends it to whichever window has focus; only Enter and
	/// the four arrow keys are supported.
	/// </summary>
	[return: MarshalAsAttribute(UnmanagedType.U1)]
	internal static Boolean SendKey(Keys key)
	{
		string keyText;
		switch (key)
		{
			case Keys.Enter:
				keyText = "{ENTER}";
				break;
			case Keys.Left:
				keyText = "{LEFT}";
				break;
			case Keys.Up:
				keyText = "{UP}";
				break;
			case Keys.Right:
				keyText = "{RIGHT}";
				break;
			case Keys.Down:
				keyText = "{DOWN}";
				break;
			// Other keys return false without sending anything.
			default:
				return false;
		}
		SendKeys.Send(keyText);
		return true;
	}
	/// <summary>
	/// Pins the process to the first processor by setting the affinity mask to 1, but only on a
	/// multi-processor machine with an OS major version of 5; elsewhere affinity is left as it is.
	/// </summary>
	internal static void SetProcessorAffinity()
	{
		if (Environment.ProcessorCount > 1 && Environment.OSVersion.Version.Major == 5)
		{
			Process current = Process.GetCurrentProcess();
			current.ProcessorAffinity = new IntPtr(1);
		}
	}
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitSqrt2B_24() => vod = Math.Sqrt(2.0);
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitSqrt3B_24() => vnq = Math.Sqrt(3.0);
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitInvSqrt2B_24() => vob = 1.0 / vod;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatB1() => vnw = (float)voz;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatB2() => vns = (float)vow;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatB3() => vpb = (float)vni;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatB4() => vnm = (float)voi;
	/// <summary>
	/// Caps the precision at 32: p = 40 stores 32 and p = 5 stores 5.
	/// </summary>
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void SetPrecLimit(uint p) => aqmh = ((Int32)p < 32) ? (p) : (32u);
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static uint GetPrecLimit() => aqmh;
	/// <summary>
	/// Stores the unit in HL even when it is neither millimetres nor inches; the return value only
	/// reports whether it was one of those two.
	/// </summary>
	[return: MarshalAsAttribute(UnmanagedType.U1)]
	unsafe internal static Boolean SetLengthUnit(KAllUnits* a, AllUnits to)
	{
		Boolean valid = to == AllUnits.Millimeter || to == AllUnits.Inch;
		a->HL = to;
		return valid;
	}
	/// <summary>
	/// Valid means within the AllUnits range from Degree to Gon, so the check depends on the enum's
	/// order. AL is written either way.
	/// </summary>
	[return: MarshalAsAttribute(UnmanagedType.U1)]
	unsafe internal static Boolean SetAngleUnit(KAllUnits* a, AllUnits to)
	{
		Boolean valid = to >= AllUnits.Degree && to <= AllUnits.Gon;
		a->AL = to;
		return valid;
	}
	/// <summary>
	/// Unlike SetPrecLimit, this stores p without the 32 cap.
	/// </summary>
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static void SetUnits(KAllUnits* a, AllUnits ln, AllUnits an, Int32 p)
	{
		a->HL = ln; a->AL = an; aqmh = (uint)p;
	}
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitCopyB() => vnu = vnt;
	/// <summary>
	/// The constant is 1/60, so a vow of 120 gives 2.
	/// </summary>
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitPerMinuteB1() => vnn = vow * 1.666666666666666702e-2;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitPerMinuteB2() => vny = vow * 1.666666666666666702e-2;
	/// <summary>
	/// Updates the global unit struct first and then GSys, so both hold the same length unit.
	/// </summary>
	[SecuritySafeCritical]
	unsafe internal static void SetGlobalLengthUnit(AllUnits ln)
    {
        GblUnits()->HL = ln;
        GetSysStatic().SetGSysLengthUnit(ln);
    }
    [SecuritySafeCritical]
	unsafe internal static void SetGlobalAngleUnit(AllUnits an)
    {
        GblUnits()->AL = an;
        GetSysStatic().SetGSysAngleUnit(an);
    }
    /// <summary>
    /// The local limit is capped at 32, but GSys receives the original p; with p = 40 the local
    /// value is 32 while GSys is given 40.
    /// </summary>
    [SecuritySafeCritical]
	unsafe internal static void SetGlobalPrecLimit(int p)
    {
        GblUnits();
        aqmh = (uint)(((p < 32) ? (p) : (32)));
        GetSysStatic().SetGSysPrecision(p);
    }
    [SecuritySafeCritical]
	unsafe internal static uint GetGlobalPrecLimit()
    {
        GblUnits();
        return aqmh;
    }
    /// <summary>
    /// Sets length unit, angle unit and precision together, here and in GSys; p is stored uncapped.
    /// </summary>
    [SecuritySafeCritical]
	unsafe internal static void UpdateGlobalUnits(AllUnits ln, AllUnits an, int p)
    {
        KAllUnits* a = GblUnits();
        a->HL = ln; a->AL = an; aqmh = (uint)p;
        GetSysStatic().UpdateGSysUnits(ln, an, p);
    }
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitSqrt2C_24() => vpz = Math.Sqrt(2.0);
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitSqrt3C_24() => vpr = Math.Sqrt(3.0);
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitInvSqrt2C_24() => vpx = 1.0 / vpz;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatC1() => vpu = (float)vqr;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatC2() => vpt = (float)vqp;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatC3() => vqt = (float)vpk;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatC4() => vpo = (float)vqe;
    /// <summary>
    /// A trace log id of 0 means no trace log is open.
    /// </summary>
    [SecuritySafeCritical]
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)][return: MarshalAsAttribute(UnmanagedType.U1)]
	unsafe internal static Boolean TraceLogClosed(KQDMEXeEng* a) => (a->leng == 0) ? (true) : (false);
    [SecuritySafeCritical]
    [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static void SetTraceLogId(KQDMEXeEng* a, int id) => a->leng = id;
    /// <summary>
    /// Closes the open trace log, deletes its UI page if the close returned a control, and then
    /// resets the id to 0, so a second call does nothing.
    /// </summary>
    [SecuritySafeCritical]
	unsafe internal static void CmStopTrace()
    {
        int id = DME()->leng;
        if (id != 0)
        {
            GSysIOTraceLog plWp = GetMainUI().TraceLogs.CloseIOTraceLog(id);
            if (plWp != null)
                ((GSysUI)GetMainUI()).DeletePage(((GSysSWFControl)plWp).PId);
            DME()->leng = 0;
        }
    }
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitSqrt2D() => vrq = Math.Sqrt(2.0);
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitSqrt3D() => vri = Math.Sqrt(3.0);
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitInvSqrt2D() => vro = 1.0 / vrq;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatD1() => vrl = (float)vsi;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatD2() => vrk = (float)vsg;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatD3() => vsk = (float)vrb;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatD4() => vrf = (float)vrv;
    /// <summary>
    /// Clears the timed-out flag before releasing; a zero result from ReleaseMutex means failure
    /// and is logged with code 2.
    /// </summary>
    [SecuritySafeCritical]
    unsafe internal static void ReleaseBaseMutex(KBaseMutex* a)
    {
        a->ost = false;
        if (ReleaseMutex(a->RMHnd) == 0)
            LogFatalError(TraceMutexId, 2, 0);
    }
    /// <summary>
    /// Waits on the mutex and returns ost, which is true only when the wait timed out. A negative
    /// timeout becomes -1, which as a uint is INFINITE.
    /// </summary>
    [SecuritySafeCritical]
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)][return: MarshalAsAttribute(UnmanagedType.U1)]
	unsafe internal static Boolean WaitBaseMutex(KBaseMutex* a, int timeout)
    {
        uint rt = WaitForSingleObject(a->RMHnd, (uint)((timeout < 0) ? (-1) : (timeout)));
        // Values up to 258 are wait results: a timeout sets ost, and both a normal acquire and an
        // abandoned mutex count as acquired. Any other value in that range is logged with code 6.
        if (rt <= 258u)
        {
            switch (rt)
            {
                case WaitTimeout:
                    a->ost = true; break;
                case WaitAbandoned:
                    a->ost = false; break;
                case WaitObject0:
                    a->ost = false; break;
                default:
                    LogFatalError(TraceMutexId, 6, 0);
                    break;
            }
        }
        else if (rt == 4294967295U)
        {
            GetLastW32Error();
            LogFatalError(TraceMutexId, 5, 0);
        }
        else
            LogFatalError(TraceMutexId, 6, 0);
        return a->ost;
    }
    /// <summary>
    /// ResetEvent returns zero on failure, which is logged with code 5.
    /// </summary>
    [SecuritySafeCritical]
    unsafe internal static void ClearEvent(KEvent* a)
    {
        if (ResetEvent(a->EvtHnd) == 0)
            LogFatalError(TraceEventId, 5, 0);
    }
    /// <summary>
    /// The infinite wait means the result can't be a timeout, so it is ignored; the same pointer is
    /// returned for chaining.
    /// </summary>
    [SecuritySafeCritical][MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static KLock* LockAcquire(KLock* a)
    {
        WaitBaseMutex(&a->mtx,-1); return a;
    }
    /// <summary>
    /// Repeats ReleaseBaseMutex on the lock's own mutex and returns the lock for chaining.
    /// </summary>
    [SecuritySafeCritical][MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static KLock* LockRelease(KLock* a)
    {
        a->mtx.ost = false;
        if (ReleaseMutex(a->mtx.RMHnd) == 0)
            LogFatalError(TraceMutexId, 2, 0);
        return a;
    }
    /// <summary>
    /// Resets the lock's event so that later waits block until it is signalled again.
    /// </summary>
    [SecuritySafeCritical]
    unsafe internal static KLock* LockEventClear(KLock* a)
    {
        if (ResetEvent(a->vtx.EvtHnd) == 0)
            LogFatalError(TraceEventId, 5, 0);
        return a;
    }
    /// <summary>
    /// Waits on the lock's event through arfa with the given timeout.
    /// </summary>
    [SecuritySafeCritical][MethodImplAttribute(MethodImplOptions.AggressiveInlining)][return: MarshalAsAttribute(UnmanagedType.U1)]
	unsafe internal static Boolean LockWait(KLock* a, int tmo) => arfa(&a->vtx, tmo);
	/// <summary>
	/// Increments scls before calling aqsr, so aqsr sees the advanced value.
	/// </summary>
	[SecuritySafeCritical][MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static uint AdvanceStr(KStr* a) { a->scls++; return aqsr(a); }
	[SecuritySafeCritical][MethodImplAttribute(MethodImplOptions.AggressiveInlining)][return: MarshalAsAttribute(UnmanagedType.U1)]
	unsafe internal static Boolean LogLevelOn(KBaseEnv* a, uint which) => bhrw(a->LtWh, which);
    /// <summary>
    /// Checks the level against the global BaseEnv; the device table passed in isn't read.
    /// </summary>
    [SecuritySafeCritical][MethodImplAttribute(MethodImplOptions.AggressiveInlining)][return: MarshalAsAttribute(UnmanagedType.U1)] 
    unsafe internal static Boolean DevLogLevelOn(KSioDevTbl* a, LogEnums lev) => bhrw(BaseEnv()->LtWh, (uint)lev);
    [SecuritySafeCritical][MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static KDMETaskTbl* TaskTable(KQDMEXeEng* a) =>  &a->btsk;
    /// <summary>
    /// A missing IO object is logged with code 1, and the null pointer is still returned if that
    /// call returns.
    /// </summary>
    [SecuritySafeCritical][MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static KQDMEIO* QDMEIO(KQDMEXeEng* a)
    {
        if (a->clrh == null)
            LogFatalError(TraceNoIoId, 1, 0);
        return a->clrh;
    }
    /// <summary>
    /// Points RLMsg at the first node before calling bail, the same steps WaitForMsg takes after a
    /// successful read.
    /// </summary>
    [SecuritySafeCritical]
	unsafe internal static void RemoveFirstMsg(KDMEMsgClt* a) { a->RLMsg = a->FLMsg; bail(a); }
    /// <summary>
    /// Blocks until a message is available or input ends, then reads and removes the first message
    /// under the lock; it returns 0 on success.
    /// </summary>
    [SecuritySafeCritical][MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
    unsafe internal static int WaitForMsg(KDMEMsgPrt* a, IppDME.KDMEMsg** s, int tmo)
    {
        // The same pointer is read as a KDMEMsgClt for the list fields and as a KDMEMsgPrt for the
        // lock and the EOP flag.
        KDMEMsgClt* clt = (KDMEMsgClt*)a;
        int plWp = 0;
        // Each pass waits on the event. If the list has a first node the loop ends. Otherwise the
        // event is reset so the next wait blocks, and EOP ends the wait with MsgErrEnd.
        while (true)
        {
            if (!arfa(&a->lck.vtx, tmo))
                return MsgErrWait;
            if (clt->FLMsg != null)
                break;
            LockEventClear(&a->lck);
            if (a->EOP)
                return MsgErrEnd;
        }
        // The list is checked again under the mutex, because it was first checked without holding
        // it.
        WaitBaseMutex(&a->lck.mtx, -1);
        KDMEMsgClt.KLPtr* first = clt->FLMsg;
        if (first == null)
            clt->cntn = MsgErrNoMsg;
        else
        {
            clt->cntn = 0;
            clt->RLMsg = first;
        }
        // bait receives the list once cntn and RLMsg are set, and the outcome is judged by cntn
        // afterwards.
        bait(clt, s);
        if (clt->cntn == 0)
        {
            clt->RLMsg = clt->FLMsg;
            bail(clt);
        }
        else
            plWp = MsgErrEnd;
        // Resetting the event only once the list is empty lets later callers go straight through
        // while messages remain.
        if (clt->FLMsg == null && ResetEvent(a->lck.vtx.EvtHnd) == 0)
            LogFatalError(TraceEventId, 5, 0);
        a->lck.mtx.ost = false;
        if (ReleaseMutex(a->lck.mtx.RMHnd) == 0)
            LogFatalError(TraceMutexId, 2, 0);
        return plWp;
    }
    [SecuritySafeCritical][MethodImplAttribute(MethodImplOptions.AggressiveInlining)][return: MarshalAsAttribute(UnmanagedType.U1)]
	unsafe internal static Boolean MsgListEmpty(KDMEMsgClt* a) => (a->FLMsg == null) ? (true) : (false);
	/// <summary>
	/// Resets only the list's pointers and counters; no nodes are released here.
	/// </summary>
	[SecuritySafeCritical][MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static void ClearMsgList(KDMEMsgClt* a) { a->cntn = 0; a->FLMsg = null; a->LLMsg = null; a->RLMsg = null; a->CLMsg = null; a->TCount = 0; }
    /// <summary>
    /// Selects node n as RLMsg, calls bait, and returns whether cntn is still 0. An index with no
    /// node sets MsgErrNoMsg first.
    /// </summary>
    [SecuritySafeCritical][return: MarshalAsAttribute(UnmanagedType.U1)]
	internal unsafe static Boolean GetMsgAt(KDMEMsgClt* a, IppDME.KDMEMsg** s, int n)
    {
        KDMEMsgClt.KLPtr* pnt = MsgNodeAt(a, n);
        if (pnt == null)
            a->cntn = MsgErrNoMsg;
        else
        {
            a->cntn = 0;
            a->RLMsg = pnt;
        }
        bait(a, s);
        return (a->cntn == 0) ? (true) : (false);
    }
    [SecuritySafeCritical][MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static void ClearMsgError(KDMEMsgClt* a) => a->cntn = 0;
    [SecuritySafeCritical][MethodImplAttribute(MethodImplOptions.AggressiveInlining)][return: MarshalAsAttribute(UnmanagedType.U1)]
	unsafe internal static Boolean MsgOk(KDMEMsgClt* a) => (a->cntn == 0) ? (true) : (false);
    [SecuritySafeCritical][MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static void SetMsgError(KDMEMsgClt* a, int err) => a->cntn = err;
    /// <summary>
    /// Positive i counts from the front starting at 1, and negative i counts from the back starting
    /// at -1. For example, i = 3 gives FLMsg-&gt;Nxt-&gt;Nxt and i = -2 gives LLMsg-&gt;prv. An
    /// index past either end returns null.
    /// </summary>
    [SecuritySafeCritical]
    unsafe internal static KDMEMsgClt.KLPtr* MsgNodeAt(KDMEMsgClt* a, int i)
    {
        KDMEMsgClt.KLPtr* charPtey;
        if (i > 0)
        {
            charPtey = a->FLMsg;
            for (int j = 1; j < i && charPtey != null; ++j)
                charPtey = charPtey->Nxt;
        }
        else
        {
            // Index 0 is logged with code 1; if that call returns, the loop below doesn't run and
            // the last node is returned.
            if (i == 0)
                LogFatalError(TraceMsgIndexId, 1, 0);
            charPtey = a->LLMsg;
            for (int j = -1; j > i && charPtey != null; --j)
                charPtey = charPtey->prv;
        }
        return charPtey;
    }
    [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitSqrt2E() => vtm = Math.Sqrt(2.0);
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitSqrt3E() => vsz = Math.Sqrt(3.0);
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitInvSqrt2E() => vtk = 1.0 / vtm;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatE1() => vtf = (float)vui;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatE2() => vtb = (float)vuf;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatE3() => vuk = (float)vsr;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatE4() => vsv = (float)vtr;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitCopyE() => vtd = vtc;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitPerMinuteE1() => vsw = vuf * 1.666666666666666702e-2;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitPerMinuteE2() => vth = vuf * 1.666666666666666702e-2;
    /// <summary>
    /// Stores the value, clears the tl flag and returns the same pointer for chaining.
    /// </summary>
    [SecuritySafeCritical][MethodImplAttribute(MethodImplOptions.AggressiveInlining)] 
	unsafe internal static KValidR8* SetValidR8(KValidR8* a, double x) { a->x = x; a->tl = false; return a; }
    [SecuritySafeCritical][MethodImplAttribute(MethodImplOptions.AggressiveInlining)] 
	unsafe internal static void SetValidR8Flag(KValidR8* a, [MarshalAsAttribute(UnmanagedType.U1)] Boolean y) => a->tl = (bool)y;
    /// <summary>
    /// Passes the chain's ths as the target system to bhse.
    /// </summary>
    [SecuritySafeCritical][MethodImplAttribute(MethodImplOptions.AggressiveInlining)] 
	unsafe internal static void ToCurrentCsy(KTraChain* a, KITCCV3 *pnt) => bhse(a,(DMECsy)a->ths,pnt);
    [SecuritySafeCritical][MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static void SetCsyId(KITCCV3* a, DMECsy id) => a->CLSID = id;
    /// <summary>
    /// The direction is passed to bhse as a KITCCV3 pointer.
    /// </summary>
    [SecuritySafeCritical][MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static void DirToStackCsy(KDMEDir* a) => bhse(TraChain(),DMECsy.Stack,(KITCCV3 *)a);
    [SecuritySafeCritical][MethodImplAttribute(MethodImplOptions.AggressiveInlining)] 
	unsafe internal static void DirToCurrentCsy(KDMEDir* a) { var m = TraChain(); bhse(m,(DMECsy)m->ths,(KITCCV3 *)a); }
    /// <summary>
    /// AlignmentDirs copies both direction vectors through aunl and then returns the same lock flag
    /// as AlignmentLocked.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.AggressiveInlining)][return: MarshalAsAttribute(UnmanagedType.U1)]
	unsafe internal static Boolean AlignmentLocked(KDMEAlignment* a) => a->sLock;
    [MethodImplAttribute(MethodImplOptions.AggressiveInlining)][return: MarshalAsAttribute(UnmanagedType.U1)]
    unsafe internal static Boolean AlignmentDirs(KDMEAlignment* a, KD3* prim, KD3* sec)
    {
        aunl(prim, &a->PrimU.VecDir); aunl(sec, &a->SecU.VecDir); return a->sLock;
    }
    /// <summary>
    /// Each vector is tagged Global before bhse is called with Stack; the tag must be set first
    /// because bhse receives the tagged vector.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static void AlignmentToStackCsy(KDMEAlignment* a)
    {
        a->PrimU.V.CLSID=DMECsy.Global; bhse(TraChain(), DMECsy.Stack, &a->PrimU.V);
        a->SecU.V.CLSID=DMECsy.Global; bhse(TraChain(), DMECsy.Stack, &a->SecU.V);
    }
    /// <summary>
    /// Mirrors AlignmentToStackCsy: each vector is tagged Stack and then passed with the chain's
    /// current ths.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	unsafe internal static void AlignmentToCurrentCsy(KDMEAlignment* a)
    {
        a->PrimU.V.CLSID=DMECsy.Stack; KTraChain* prim = TraChain(); bhse(prim, (DMECsy)prim->ths, &a->PrimU.V);
        a->SecU.V.CLSID=DMECsy.Stack; KTraChain* sec = TraChain(); bhse(sec, (DMECsy)sec->ths, &a->SecU.V);
    }
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitSqrt2F() => vvg = Math.Sqrt(2.0);
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitSqrt3F() => vuy = Math.Sqrt(3.0);
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitInvSqrt2F() => vve = 1.0 / vvg;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatF1() => vvb = (float)vvy;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatF2() => vva = (float)vvw;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatF3() => vwa = (float)vur;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatF4() => vuv = (float)vvl;
	/// <summary>
	/// As with each Sqrt group, InitInvSqrt2G reads vww and must follow InitSqrt2G.
	/// </summary>
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitSqrt2G() => vww = Math.Sqrt(2.0);
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitSqrt3G() => vwo = Math.Sqrt(3.0);
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitInvSqrt2G() => vwu = 1.0 / vww;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatG1() => vwr = (float)vxo;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatG2() => vwq = (float)vxm;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatG3() => vxq = (float)vwh;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatG4() => vwl = (float)vxb;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitSqrt2H() => vyk = Math.Sqrt(2.0);
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitSqrt3H() => vyc = Math.Sqrt(3.0);
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitInvSqrt2H() => vyi = 1.0 / vyk;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatH1() => vyf = (float)vza;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatH2() => vye = (float)vyy;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatH3() => vzc = (float)vxx;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitFloatH4() => vya = (float)vyp;
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitSqrt2I() => vzz = Math.Sqrt(2.0);
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitSqrt3I() => vzr = Math.Sqrt(3.0);
	[MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
	internal static void InitInvSqrt2I() => vzx = 1.0 / vzz;
}
