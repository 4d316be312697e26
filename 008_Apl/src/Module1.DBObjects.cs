/*
 * Provides static accessors that read and write fields at fixed byte offsets of raw records:
 * names, database descriptors, data objects, error states, events, threads and containers. Most
 * methods take the record's address as self. KWinState and KFileName share one layout: a flag byte
 * at 5, an error list at 8 and a count at 28, which are cleared before a Win32 error or a new
 * value is stored. Some views sit inside larger objects and reach their owner by subtracting a
 * fixed offset; these include KQDBDscObj, KQDBTxt and KQDBZipString. The array helpers index from
 * 1 over a data pointer and grow through arlg, arli, arlm or arlt when a request exceeds capacity.
 * Many type queries return fixed answers, and unsupported operations call LogFatalError with a
 * class id and a code.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Only part 1 of a name has storage, a string at offset 12. Parts 2 to 6 are accepted but
	/// report false, so a part counts as defined only when n is 1 and that string is non-empty.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsDefined(DBs.KQName* self, uint n)
	{
		// The unsigned subtraction folds both bounds into one test. n from 1 to 6 gives 0 to 5 and
		// passes. n 0 wraps to 4294967295 and n 7 gives 6, and both are logged as fatal.
		if (n - 1u > 5u)
		{
			Module1.LogFatalError(DrareNoClassId.DrareNoClassId_KQDBName_Module, 2, 0);
		}
		bool result;
		if (n == 1u)
		{
			result = (StringLength((KString*)((byte*)self + 12)) != 0u);
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Checks the same range of n as IsDefined and gives its opposite answer. Every part other than
	/// 1 is reported empty, and part 1 is empty when its string at offset 12 has length zero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsEmpty(DBs.KQName* self, uint n)
	{
		if (n - 1u > 5u)
		{
			Module1.LogFatalError(DrareNoClassId.DrareNoClassId_KQDBName_Module, 2, 0);
		}
		return n != 1u || StringLength((KString*)((byte*)self + 12)) == 0u;
	}

	/// <summary>
	/// Writes s into the part 1 string only, ignores parts 2 to 6, and returns false whatever n is.
	/// A bad n logs fatal code 99 here, unlike the code 2 used by the query methods.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SetPart(DBs.KQName* self, uint n, byte* s)
	{
		if (n - 1u > 5u)
		{
			Module1.LogFatalError(DrareNoClassId.DrareNoClassId_KQDBName, 99, 0);
		}
		if (n == 1u)
		{
			StringSetCString((KString*)((byte*)self + 12), s, 1u);
		}
		return false;
	}

	/// <summary>
	/// Usage is an int at offset 44, the data type an int at 48 and the modified flag a byte at 52;
	/// Initialize sets all three.
	/// </summary>
	internal unsafe static DBs.DBsU GetUsage(DBs.KQName* self)
	{
		return (DBs.DBsU)(*(int*)((byte*)self + 44));
	}

	internal unsafe static void SetUsage(DBs.KQName* self, DBs.DBsU u)
	{
		*(int*)((byte*)self + 44) = (int)u;
	}

	internal unsafe static DBs.TypeId.QDaTy GetDataType(DBs.KQName* self)
	{
		return (DBs.TypeId.QDaTy)(*(int*)((byte*)self + 48));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsModified(DBs.KQName* self)
	{
		return *(byte*)((byte*)self + 52) != 0;
	}

	/// <summary>
	/// Unlike the other part methods, there is no range check. n 1 destroys the part string at
	/// offset 12 through NameDestroy and returns true; any other n returns false and changes
	/// nothing.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ClearPart(DBs.KQName* self, uint n)
	{
		int result;
		if (n == 1u)
		{
			Module1.NameDestroy((KName*)((byte*)self + 12));
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsWildcard(DBs.KQName* self)
	{
		return false;
	}

	/// <summary>
	/// Leaves the part string at offset 12 as it is. Only usage is zeroed, the data type stored and
	/// the modified flag cleared.
	/// </summary>
	internal unsafe static void Initialize(DBs.KQName* self, DBs.TypeId.QDaTy datyid)
	{
		*(int*)((byte*)self + 44) = 0;
		*(int*)((byte*)self + 48) = (int)datyid;
		*(sbyte*)((byte*)self + 52) = 0;
	}

	/// <summary>
	/// Clears the flag byte at 5. When the count at 28 is non-zero, it also empties the error list
	/// at 8 and zeroes that count, so the next error starts from an empty list. The Win32
	/// last-error value is read after these steps and returned.
	/// </summary>
	internal unsafe static int ResetAndGetLastError(KWinState* self)
	{
		*(sbyte*)((byte*)self + 5) = 0;
		int result;
		if (*(int*)((byte*)self + 28) != 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		if (result != 0)
		{
			Module1.ListTruncate((be*)((byte*)self + 8), 0u);
			*(int*)((byte*)self + 28) = 0;
		}
		return Module1.GetLastW32Error();
	}

	internal unsafe static void SetError(KWinState* self, int ec, uint ep, ErrSevCode sv, DrareNoClassId cl)
	{
		Module1.StateAddError((KState*)self, ec, ep, sv, cl, Facility.Facility_Root);
	}

	/// <summary>
	/// Gets the Win32 error code through ResetAndGetLastError, which first discards earlier
	/// entries, then records it with severity c under the Win32 facility.
	/// </summary>
	internal unsafe static void SetWin32Error(KWinState* self, uint ep)
	{
		int ec = Module1.ResetAndGetLastError(self);
		Module1.StateAddError((KState*)self, ec, ep, ErrSevCode.ErrSevCode_c, DrareNoClassId.DrareNoClassId_KWinState, Facility.Facility_Win32);
	}

	/// <summary>
	/// Runs the same reset of flag byte 5, list 8 and count 28 as ResetAndGetLastError, then copies
	/// the string at offset 32 from other. Returns self so assignments can be chained.
	/// </summary>
	internal unsafe static KFileName* Assign(KFileName* self, KFileName* other)
	{
		*(sbyte*)((byte*)self + 5) = 0;
		int result;
		if (*(int*)((byte*)self + 28) != 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		if (result != 0)
		{
			Module1.ListTruncate((be*)((byte*)self + 8), 0u);
			*(int*)((byte*)self + 28) = 0;
		}
		KFileName* ptr;
		// A null source passes a null string pointer on to StringAssign rather than an offset from null.
		if (other != null)
		{
			ptr = (KFileName*)((byte*)other + 32);
		}
		else
		{
			ptr = null;
		}
		Module1.StringAssign((KString*)((byte*)self + 32), (KString*)ptr);
		return self;
	}

	/// <summary>
	/// A null self passes a null string pointer to aqyu; otherwise aqyu gets the string at offset
	/// 32.
	/// </summary>
	internal unsafe static void Clear(KFileName* self)
	{
		long address;
		if (self != null)
		{
			address = (long)((byte*)self + 32);
		}
		else
		{
			address = 0L;
		}
		Module1.aqyu((KString*)address);
	}

	/// <summary>
	/// Follows the same reset-then-record sequence as the KWinState overload, written out inline,
	/// but logs under the KFileName class id.
	/// </summary>
	internal unsafe static void SetWin32Error(KFileName* self, uint ep)
	{
		*(sbyte*)((byte*)self + 5) = 0;
		int result;
		if (*(int*)((byte*)self + 28) != 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		if (result != 0)
		{
			Module1.ListTruncate((be*)((byte*)self + 8), 0u);
			*(int*)((byte*)self + 28) = 0;
		}
		int ec = Module1.GetLastW32Error();
		Module1.StateAddError((KState*)self, ec, ep, ErrSevCode.ErrSevCode_c, DrareNoClassId.DrareNoClassId_KFileName, Facility.Facility_Win32);
	}

	/// <summary>
	/// The descriptor holds three ints: the database at 0, the header at 4 and the kind at 8. A new
	/// descriptor has no database, no header and kind 1.
	/// </summary>
	internal unsafe static DBs.KQDBsDsc* Construct(DBs.KQDBsDsc* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 1;
		return self;
	}

	/// <summary>
	/// Copies all three ints, so both descriptors then refer to the same database and header
	/// addresses.
	/// </summary>
	[SpecialName]
	internal unsafe static DBs.KQDBsDsc* Assign(DBs.KQDBsDsc* self, DBs.KQDBsDsc* other)
	{
		*(int*)self = *(int*)other;
		*(int*)((byte*)self + 4) = *(int*)((byte*)other + 4);
		*(int*)((byte*)self + 8) = *(int*)((byte*)other + 8);
		return self;
	}

	internal unsafe static void SetDataBase(DBs.KQDBsDsc* self, DBs.KQDataBase* dbs)
	{
		*(int*)self = (int)dbs;
	}

	internal unsafe static DBs.KQDataBase* GetDataBase(DBs.KQDBsDsc* self)
	{
		return (DBs.KQDataBase*)(*(int*)self);
	}

	internal unsafe static uint GetKind(DBs.KQDBsDsc* self)
	{
		return (uint)(*(int*)((byte*)self + 8));
	}

	internal unsafe static DBs.KQDBsDsc.Hdr* GetHeader(DBs.KQDBsDsc* self)
	{
		return (DBs.KQDBsDsc.Hdr*)(*(int*)((byte*)self + 4));
	}

	/// <summary>
	/// A header slot of zero is logged as fatal with code 1.
	/// </summary>
	internal unsafe static void CheckHeader(DBs.KQDBsDsc* self)
	{
		if (*(int*)((byte*)self + 4) == 0)
		{
			Module1.LogFatalError(DrareNoClassId.DrareNoClassId_KQDBsDsc, 1, 0);
		}
	}

	/// <summary>
	/// Validity is the byte at offset 4.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsValid(DBs.KQBaseDBData* self)
	{
		return *(byte*)((byte*)self + 4) != 0;
	}

	internal unsafe static void Release(DBs.KQBaseDBData* self)
	{
		Module1.aqtg((KData*)self);
	}

	/// <summary>
	/// The base data object answers false to both capability queries and to the string, write and
	/// read methods below, so callers get false rather than a fatal log. Unsupported is the fatal
	/// path, with code 4.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNumeric(DBs.KQDBData* self)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsText(DBs.KQDBData* self)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool GetStrings(DBs.KQDBData* self, KStringAry* s)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool WriteText(DBs.KQDBData* self, DBs.KQName* msknam, DBs.KQDBTxt* txt, [MarshalAs(UnmanagedType.U1)] bool hdr, [MarshalAs(UnmanagedType.U1)] bool usehat)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ReadText(DBs.KQDBData* self, KString* dscstr, DBs.KQDBTxt* txt)
	{
		return false;
	}

	internal unsafe static void Unsupported(DBs.KQDBData* self)
	{
		Module1.LogFatalError(DrareNoClassId.DrareNoClassId_KQDBData, 4, 0);
	}

	internal unsafe static void Destroy(DBs.KQRAB* self)
	{
	}

	/// <summary>
	/// Only the int at offset 12 is checked. It is 1 after Initialize, so any other value counts as
	/// non-default.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNonDefault(DBs.KQRAB* self)
	{
		return *(int*)((byte*)self + 12) != 1;
	}

	/// <summary>
	/// Position -1 is the same value Initialize stores at offset 8.
	/// </summary>
	internal unsafe static void ResetPosition(DBs.KQRAB* self)
	{
		*(int*)((byte*)self + 8) = -1;
	}

	/// <summary>
	/// Zeroes offset 4, sets the position at 8 to -1, and sets the five ints from offset 12 to 28
	/// to 1.
	/// </summary>
	internal unsafe static void Initialize(DBs.KQRAB* self)
	{
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = -1;
		*(int*)((byte*)self + 12) = 1;
		*(int*)((byte*)self + 16) = 1;
		*(int*)((byte*)self + 20) = 1;
		*(int*)((byte*)self + 24) = 1;
		*(int*)((byte*)self + 28) = 1;
	}

	/// <summary>
	/// Only the int at offset 56 is set; datyid is not stored here.
	/// </summary>
	internal unsafe static void Initialize(DBs.KQDBName* self, DBs.TypeId.QDaTy datyid)
	{
		*(int*)((byte*)self + 56) = 0;
	}

	internal unsafe static DBs.KQDBDscSubType* FindSubType(DBs.KQDBObj* self, KState* state, DBs.KIQNamBlk* nbl, [MarshalAs(UnmanagedType.U1)] bool chksty)
	{
		return null;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool GetCsyName(DBs.KQDBObj* self, DBs.KQCsyName* dst, uint rtchar)
	{
		return false;
	}

	internal unsafe static void Destroy(DBs.KQDBObj* self)
	{
	}

	/// <summary>
	/// A null self maps to null instead of address 160; otherwise the header embedded at offset 160
	/// is returned.
	/// </summary>
	internal unsafe static DBs.KQHdr* GetHeader(DBs.KQDBSubQObj* self)
	{
		long address;
		if (self != null)
		{
			address = (long)((byte*)self + 160);
		}
		else
		{
			address = 0L;
		}
		return (DBs.KQHdr*)address;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSubQuery(DBs.KQDBSubQObj* self)
	{
		return true;
	}

	internal unsafe static DBs.TypeId.QDaTy GetDataType(DBs.KQDBAny* self)
	{
		return DBs.TypeId.QDaTy.QDaTy_Undef;
	}

	/// <summary>
	/// Read, write and copy each log a fatal error under the data class id, with codes 1, 2 and 3.
	/// </summary>
	internal unsafe static void FailRead(DBs.KQDBAny* self)
	{
		Module1.LogFatalError(DrareNoClassId.DrareNoClassId_KQDBData, 1, 0);
	}

	internal unsafe static void FailWrite(DBs.KQDBAny* self)
	{
		Module1.LogFatalError(DrareNoClassId.DrareNoClassId_KQDBData, 2, 0);
	}

	internal unsafe static void FailCopy(DBs.KQDBAny* self)
	{
		Module1.LogFatalError(DrareNoClassId.DrareNoClassId_KQDBData, 3, 0);
	}

	/// <summary>
	/// Logs fatal code 1 and then reports false; FailExecute uses code 2.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool FailCheck(DBs.KQDBSqO* self)
	{
		Module1.LogFatalError(DrareNoClassId.DrareNoClassId_KQDBSqO, 1, 0);
		return false;
	}

	internal unsafe static void FailExecute(DBs.KQDBSqO* self)
	{
		Module1.LogFatalError(DrareNoClassId.DrareNoClassId_KQDBSqO, 2, 0);
	}

	internal unsafe static DBs.TypeId.QDaTy GetDataType(DBs.KQDBStr* self)
	{
		return DBs.TypeId.QDaTy.QDaTy_String;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNumeric(DBs.KQDBStr* self)
	{
		return false;
	}

	/// <summary>
	/// Swaps entries i and j of the integer vector at offset 4 through arjc.
	/// </summary>
	internal unsafe static void Swap(KIVec* self, uint i, uint j)
	{
		Module1.arjc((bt*)((byte*)self + 4), i, j);
	}

	/// <summary>
	/// Passes the name embedded at offset 4 and the mask to aqye and returns its answer.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool Matches(DBs.KQDBDscObj* self, DBs.KQDBName* msknam)
	{
		return Module1.aqye((DBs.KQName*)((byte*)self + 4), msknam);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNumeric(DBs.KQDBDscObj* self)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsText(DBs.KQDBDscObj* self)
	{
		return false;
	}

	/// <summary>
	/// self points into the middle of a larger object, and these accessors reach fields that lie
	/// before it. The format pointer is at -56, the dims vector at -76, the label pointer at -80
	/// and the text string at -96. The Const variants return the same addresses.
	/// </summary>
	internal unsafe static byte* GetFormat(DBs.KQDBDscObj* self)
	{
		return (byte*)(*(int*)((byte*)self - 56));
	}

	internal unsafe static KUIVec* GetDims(DBs.KQDBDscObj* self)
	{
		return (KUIVec*)((byte*)self - 76);
	}

	internal unsafe static KUIVec* GetDimsConst(DBs.KQDBDscObj* self)
	{
		return (KUIVec*)((byte*)self - 76);
	}

	internal unsafe static byte* GetLabel(DBs.KQDBDscObj* self)
	{
		return (byte*)(*(int*)((byte*)self - 80));
	}

	internal unsafe static KString* GetText(DBs.KQDBDscObj* self)
	{
		return (KString*)((byte*)self - 96);
	}

	internal unsafe static KString* GetTextConst(DBs.KQDBDscObj* self)
	{
		return (KString*)((byte*)self - 96);
	}

	/// <summary>
	/// Destroys the object part at offset 4 through arap.
	/// </summary>
	internal unsafe static void Destroy(DBs.KQDBDscObj* self)
	{
		Module1.arap((DBs.KQDBObj*)((byte*)self + 4));
	}

	/// <summary>
	/// The header at offset 164 and the record block at offset 260 go to bgpo first. The result is
	/// what bgpq then reports for the object part at offset 16, called with true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool Commit(DBs.KQDBTxt* self)
	{
		DBs.KQDBTxt* v5;
		// The block pointer is null only when the computed address is zero; GetRab uses the same
		// test.
		if ((long)((byte*)self + 168) != 0L)
		{
			v5 = (DBs.KQDBTxt*)((byte*)self + 260);
		}
		else
		{
			v5 = null;
		}
		Module1.bgpo((DBs.KQHdr*)((byte*)self + 164), (DBs.KQRAB*)v5);
		return Module1.bgpq((DBs.KQDBObj*)((byte*)self + 16), true);
	}

	/// <summary>
	/// self lies 76 bytes into the enclosing object. The int at offset 268 of that object is set to
	/// -1, then bgpx stores the text with flags true and false. The result is always true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SetText(DBs.KQDBTxt* self, KString* text)
	{
		DBs.KQDBTxt* ptr = (DBs.KQDBTxt*)((byte*)self - 76);
		*(int*)((byte*)ptr + 268) = -1;
		Module1.bgpx(ptr, text, true, false);
		return true;
	}

	internal unsafe static DBs.KQRAB* GetRab(DBs.KQDBTxt* self)
	{
		long address;
		if ((long)((byte*)self + 168) != 0L)
		{
			address = (long)((byte*)self + 260);
		}
		else
		{
			address = 0L;
		}
		return (DBs.KQRAB*)address;
	}

	internal unsafe static DBs.KQRAB* GetRabConst(DBs.KQDBTxt* self)
	{
		long address;
		if ((long)((byte*)self + 168) != 0L)
		{
			address = (long)((byte*)self + 260);
		}
		else
		{
			address = 0L;
		}
		return (DBs.KQRAB*)address;
	}

	internal unsafe static DBs.KQHdr* GetHeader(DBs.KQDBTxt* self)
	{
		long address;
		if (self != null)
		{
			address = (long)((byte*)self + 164);
		}
		else
		{
			address = 0L;
		}
		return (DBs.KQHdr*)address;
	}

	/// <summary>
	/// Calls araf on the block at offset 184 repeatedly; the empty loop ends only when araf returns
	/// false.
	/// </summary>
	internal unsafe static void SkipAll(DBs.KQDBTxt* self)
	{
		DBs.KQDBTxt* a2 = (DBs.KQDBTxt*)((byte*)self + 184);
		while (Module1.araf((DBs.KQRAB*)a2))
		{
		}
	}

	internal unsafe static int GetCount(DBs.KQDBTxt* self)
	{
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ReadString(DBs.KQDBTxt* self, int dsc, KString* s)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ReadName(DBs.KQDBTxt* self, int dsc, KString* s)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ReadValue(DBs.KQDBTxt* self, int dsc, double* v)
	{
		return false;
	}

	/// <summary>
	/// The read-only flag is the byte 340 bytes before self, inside the enclosing object.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsReadOnly(DBs.KQDBTxt* self)
	{
		return *(byte*)((byte*)self - 340) != 0;
	}

	/// <summary>
	/// Field bounds are always 0, whereas the block bounds below are computed.
	/// </summary>
	internal unsafe static uint GetFieldStart(DBs.KQDBTxt* self, uint dscpos)
	{
		return 0u;
	}

	internal unsafe static uint GetFieldEnd(DBs.KQDBTxt* self, uint dscpos)
	{
		return 0u;
	}

	/// <summary>
	/// Blocks are 64 positions wide and numbered from 1, so dscpos 3 gives start 129 and end 192.
	/// dscpos 0 wraps in unsigned arithmetic, giving start 4294967233 and end 0.
	/// </summary>
	internal unsafe static uint GetBlockStart(DBs.KQDBTxt* self, uint dscpos)
	{
		return (dscpos - 1u) * 64u + 1u;
	}

	internal unsafe static uint GetBlockEnd(DBs.KQDBTxt* self, uint dscpos)
	{
		return dscpos * 64u;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsText(DBs.KQDBTxt* self)
	{
		return true;
	}

	internal unsafe static DBs.TypeId.QDaTy GetDataType(DBs.KQDBTxt* self)
	{
		return DBs.TypeId.QDaTy.QDaTy_Text;
	}

	/// <summary>
	/// Copies the value at offset 4, then the validity byte at 0.
	/// </summary>
	[SpecialName]
	internal unsafe static KValidI4* Assign(KValidI4* self, KValidI4* x)
	{
		*(int*)((byte*)self + 4) = *(int*)((byte*)x + 4);
		*(byte*)self = *(byte*)x;
		return self;
	}

	/// <summary>
	/// Works like the int version, using the double at offset 8.
	/// </summary>
	[SpecialName]
	internal unsafe static KValidR8* Assign(KValidR8* self, KValidR8* x)
	{
		*(double*)((byte*)self + 8) = *(double*)((byte*)x + 8);
		*(byte*)self = *(byte*)x;
		return self;
	}

	/// <summary>
	/// Copies the three doubles at offsets 8, 16 and 24, and the two KD3L parts at 40 and 120
	/// through aqvd.
	/// </summary>
	internal unsafe static void Copy(KTriHedron* self, KTriHedron* other)
	{
		*(double*)((byte*)self + 8) = *(double*)((byte*)other + 8);
		*(double*)((byte*)self + 16) = *(double*)((byte*)other + 16);
		*(double*)((byte*)self + 24) = *(double*)((byte*)other + 24);
		Module1.aqvd((KD3L*)((byte*)self + 40), (KD3L*)((byte*)other + 40));
		Module1.aqvd((KD3L*)((byte*)self + 120), (KD3L*)((byte*)other + 120));
	}

	/// <summary>
	/// An event is open when its handle at offset 4 is non-zero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsOpen(KEvent* self)
	{
		int result;
		if (*(int*)((byte*)self + 4) != 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	/// <summary>
	/// A negative timeout becomes uint.MaxValue, which WaitForSingleObject treats as INFINITE. A
	/// return of 0 means the event was signalled and yields true; 258 is a timeout and yields
	/// false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool Wait(KEvent* self, int timeout)
	{
		uint num;
		if (timeout < 0)
		{
			num = uint.MaxValue;
		}
		else
		{
			num = (uint)timeout;
		}
		bool result = false;
		uint num2 = Module1.WaitForSingleObject(*(int*)((byte*)self + 4), num);
		switch (num2)
		{
		case 0u:
			result = true;
			break;
		case 258u:
			break;
		// Any other result is fatal. WAIT_FAILED, which is uint.MaxValue, logs code 7; any other
		// value, such as an abandoned wait, logs code 8.
		default:
			if (num2 != uint.MaxValue)
			{
				Module1.LogFatalError(DrareNoClassId.DrareNoClassId_KEvent, 8, 0);
			}
			else
			{
				Module1.LogFatalError(DrareNoClassId.DrareNoClassId_KEvent, 7, 0);
			}
			break;
		}
		return result;
	}

	/// <summary>
	/// Waits without limit on the handle at offset 36. A signalled or timed-out return is accepted
	/// silently; other results log KEvent codes 7 and 8, as in Wait.
	/// </summary>
	internal unsafe static void Join(KThread* self)
	{
		uint num = Module1.WaitForSingleObject(*(int*)((byte*)self + 36), uint.MaxValue);
		switch (num)
		{
		case 0u:
			break;
		case 258u:
			break;
		default:
			if (num != uint.MaxValue)
			{
				Module1.LogFatalError(DrareNoClassId.DrareNoClassId_KEvent, 8, 0);
			}
			else
			{
				Module1.LogFatalError(DrareNoClassId.DrareNoClassId_KEvent, 7, 0);
			}
			break;
		}
	}

	/// <summary>
	/// Passes the handle stored at offset 36, the string and n to bgpj.
	/// </summary>
	internal unsafe static int Read(KSio* self, KString* s, int n)
	{
		return Module1.bgpj(*(int*)((byte*)self + 36), s, n);
	}

	internal unsafe static void Reset(KQIpArgs* self)
	{
		*(sbyte*)((byte*)self + 32) = 0;
	}

	/// <summary>
	/// Copies eyu into ezf.
	/// </summary>
	internal static void ApplyDefault()
	{
		Module1.ezf = Module1.eyu;
	}

	/// <summary>
	/// Both derived values are fpw scaled by one sixtieth; for example, fpw 90 gives 1.5.
	/// </summary>
	internal static void UpdateDerivedAngle1()
	{
		Module1.exh = Module1.fpw * 0.016666666666666666;
	}

	internal static void UpdateDerivedAngle2()
	{
		Module1.fap = Module1.fpw * 0.016666666666666666;
	}

	/// <summary>
	/// Follows the text object's GetRab pattern, but with the block at offset 256 and the test at
	/// offset 164.
	/// </summary>
	internal unsafe static DBs.KQRAB* GetRab(DBs.KQDBLong* self)
	{
		long address;
		if ((long)((byte*)self + 164) != 0L)
		{
			address = (long)((byte*)self + 256);
		}
		else
		{
			address = 0L;
		}
		return (DBs.KQRAB*)address;
	}

	internal unsafe static DBs.KQRAB* GetRabConst(DBs.KQDBLong* self)
	{
		long address;
		if ((long)((byte*)self + 164) != 0L)
		{
			address = (long)((byte*)self + 256);
		}
		else
		{
			address = 0L;
		}
		return (DBs.KQRAB*)address;
	}

	/// <summary>
	/// A long value reports no defined parts for any n.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsDefined(DBs.KQDBLong* self, uint n)
	{
		return false;
	}

	/// <summary>
	/// self lies 12 bytes into the enclosing object. arfx is called with the ZipString type, then
	/// the usage is passed to bgpt as a long-data object. IsValid takes the same two steps before
	/// asking bgps.
	/// </summary>
	internal unsafe static void SetUsage(Apl.KQDBZipString* self, DBs.DBsU u)
	{
		Apl.KQDBZipString* a2 = (Apl.KQDBZipString*)((byte*)self - 12);
		Module1.arfx(a2, DBs.TypeId.QDaTy.QDaTy_ZipString);
		Module1.bgpt((DBs.KQDBLong*)a2, u);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsValid(Apl.KQDBZipString* self)
	{
		Apl.KQDBZipString* a2 = (Apl.KQDBZipString*)((byte*)self - 12);
		Module1.arfx(a2, DBs.TypeId.QDaTy.QDaTy_ZipString);
		return Module1.bgps((DBs.KQDBLong*)a2);
	}

	internal unsafe static void Destroy(Apl.KQDBZipString* self)
	{
	}

	internal unsafe static DBs.TypeId.QDaTy GetDataType(Apl.KQDBZipString* self)
	{
		return DBs.TypeId.QDaTy.QDaTy_ZipString;
	}

	/// <summary>
	/// Accepts the six long and zipped text, binary and XML types directly; any other type is
	/// compatible only if aqwg says so.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsCompatible(Apl.KQDBZipString* self, DBs.TypeId.QDaTy t)
	{
		int result;
		switch (t)
		{
		case DBs.TypeId.QDaTy.QDaTy_LongText:
		case DBs.TypeId.QDaTy.QDaTy_LongBinary:
		case DBs.TypeId.QDaTy.QDaTy_Xml:
		case DBs.TypeId.QDaTy.QDaTy_ZipText:
		case DBs.TypeId.QDaTy.QDaTy_ZipBinary:
		case DBs.TypeId.QDaTy.QDaTy_ZipXml:
			result = 1;
			break;
		default:
			result = Module1.aqwg(t) ? 1 : 0;
			break;
		}
		return result != 0;
	}

	internal unsafe static void Release(Apl.KQDBZipString* self)
	{
		Module1.arfv((DBs.KQDBLong*)self);
	}

	internal unsafe static void Release(Apl.KQDBXml* self)
	{
		Module1.arfv((DBs.KQDBLong*)self);
	}

	/// <summary>
	/// Assigning from a plain KStr is not supported and logs fatal code 1.
	/// </summary>
	internal unsafe static void Assign(KNStr* self, KStr* other)
	{
		Module1.LogFatalError(DrareNoClassId.DrareNoClassId_KPtNS, 1, 0);
	}

	/// <summary>
	/// Copies only the int at offset 28 and the four bytes at offsets 32 to 35.
	/// </summary>
	internal unsafe static void Assign(KNStr* self, KNStr* other)
	{
		*(int*)((byte*)self + 28) = *(int*)((byte*)other + 28);
		*(byte*)((byte*)self + 32) = *(byte*)((byte*)other + 32);
		*(byte*)((byte*)self + 33) = *(byte*)((byte*)other + 33);
		*(byte*)((byte*)self + 34) = *(byte*)((byte*)other + 34);
		*(byte*)((byte*)self + 35) = *(byte*)((byte*)other + 35);
	}

	/// <summary>
	/// The array helpers share one layout: the count at offset 4, the capacity at offset 8 and the
	/// data pointer at offset 16.
	/// </summary>
	internal unsafe static uint GetCount(aw* self)
	{
		return (uint)(*(int*)((byte*)self + 4));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNotEmpty(aw* self)
	{
		int result;
		if (*(int*)((byte*)self + 4) != 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	/// <summary>
	/// Indexing starts at 1: i 1 returns the first byte at the data pointer and i 5 the byte 4 past
	/// it. No bounds check is made.
	/// </summary>
	internal unsafe static byte* At(aw* self, uint i)
	{
		return (byte*)((int)i + *(int*)((byte*)self + 16) - 1);
	}

	internal unsafe static byte* AtConst(aw* self, uint i)
	{
		return (byte*)((int)i + *(int*)((byte*)self + 16) - 1);
	}

	internal unsafe static byte* GetData(aw* self)
	{
		return (byte*)(*(int*)((byte*)self + 16));
	}

	internal unsafe static byte* GetData(aw* self, uint i)
	{
		return (byte*)((int)i + *(int*)((byte*)self + 16) - 1);
	}

	/// <summary>
	/// Grows storage through arlg only when len exceeds the capacity, and returns the capacity
	/// afterwards, not the count. EnsureCapacity does the same.
	/// </summary>
	internal unsafe static uint Reserve(aw* self, uint len)
	{
		if (len > *(uint*)((byte*)self + 8))
		{
			Module1.arlg(self, len);
		}
		return *(uint*)((byte*)self + 8);
	}

	/// <summary>
	/// Only changes the count. A length beyond the capacity is logged as fatal rather than growing
	/// the buffer.
	/// </summary>
	internal unsafe static uint SetLength(aw* self, uint l)
	{
		if (l > *(uint*)((byte*)self + 8))
		{
			Module1.LogFatalError(DrareNoClassId.DrareNoClassId_KByteArray, 2, 0);
		}
		*(int*)((byte*)self + 4) = (int)l;
		return l;
	}

	internal unsafe static uint GetCount(az* self)
	{
		return (uint)(*(int*)((byte*)self + 4));
	}

	/// <summary>
	/// Elements are 4-byte pointers, so i maps to data + 4*(i-1); for example, i 3 yields the slot
	/// 8 bytes in.
	/// </summary>
	internal unsafe static KString** At(az* self, uint i)
	{
		return (KString**)((int)(i * 4u) + *(int*)((byte*)self + 16) - 4);
	}

	internal unsafe static uint GetCount(ba* self)
	{
		return (uint)(*(int*)((byte*)self + 4));
	}

	/// <summary>
	/// Elements are 8 bytes wide, so i 2 yields the item at data + 8.
	/// </summary>
	internal unsafe static KSortItem* At(ba* self, uint i)
	{
		return (KSortItem*)((int)(i * 8u) + *(int*)((byte*)self + 16) - 8);
	}

	internal unsafe static KSortItem* AtConst(ba* self, uint i)
	{
		return (KSortItem*)((int)(i * 8u) + *(int*)((byte*)self + 16) - 8);
	}

	/// <summary>
	/// Unlike Reserve, this also sets the count to len, growing first through arlm when needed. The
	/// returned value is the capacity, not len.
	/// </summary>
	internal unsafe static uint Resize(ba* self, uint len)
	{
		if (len > *(uint*)((byte*)self + 8))
		{
			Module1.arlm(self, len);
		}
		*(int*)((byte*)self + 4) = (int)len;
		return *(uint*)((byte*)self + 8);
	}

	/// <summary>
	/// Looks up the i-th node through arlr. A missing node is fatal; otherwise the string pointer
	/// stored in the node at offset 12 is returned.
	/// </summary>
	internal unsafe static KString* GetItem(bd* self, uint i)
	{
		bd.KLPtr* ptr = Module1.arlr(self, (int)i);
		if (ptr == null)
		{
			Module1.LogFatalError(DrareNoClassId.DrareNoClassId_KPtrList, 1, 0);
		}
		return (KString*)(*(int*)((byte*)ptr + 12));
	}

	internal unsafe static void Discard(bd* self, KString* s)
	{
	}

	internal unsafe static bd* Append(bd* self, KString* s)
	{
		Module1.arlp(self, s);
		return self;
	}

	/// <summary>
	/// Clear and DeleteHead set this cursor at offset 12 to the head just before they call arln.
	/// </summary>
	internal unsafe static void ResetCursor(bd* self)
	{
		*(int*)((byte*)self + 12) = 0;
	}

	/// <summary>
	/// Walks the chain from the head at offset 4 through each node's next pointer at offset 8, so
	/// the cost grows with the list length. An empty list gives 0.
	/// </summary>
	internal unsafe static uint GetCount(bd* self)
	{
		uint num = 0u;
		bd.KLPtr* head = (bd.KLPtr*)(*(int*)((byte*)self + 4));
		if (head != null)
		{
			do
			{
				num += 1u;
				head = (bd.KLPtr*)(*(int*)((byte*)head + 8));
			}
			while (head != null);
		}
		return num;
	}

	/// <summary>
	/// Empties the list by truncating it to zero entries and returns the result of ListTruncate.
	/// </summary>
	internal unsafe static uint Release(be* self)
	{
		return Module1.ListTruncate(self, 0u);
	}

	internal unsafe static uint GetCount(bf* self)
	{
		return (uint)(*(int*)((byte*)self + 4));
	}

	internal unsafe static uint GetCount(bj* self)
	{
		return (uint)(*(int*)((byte*)self + 4));
	}

	internal unsafe static uint* GetData(bj* self)
	{
		return (uint*)(*(int*)((byte*)self + 16));
	}

	internal unsafe static uint GetCount(bm* self)
	{
		return (uint)(*(int*)((byte*)self + 4));
	}

	internal unsafe static double* GetData(bm* self)
	{
		return (double*)(*(int*)((byte*)self + 16));
	}

	internal unsafe static uint GetCount(bt* self)
	{
		return (uint)(*(int*)((byte*)self + 4));
	}

	internal unsafe static int* GetData(bt* self)
	{
		return (int*)(*(int*)((byte*)self + 16));
	}

	internal unsafe static uint EnsureCapacity(aw* self, uint len)
	{
		if (len > *(uint*)((byte*)self + 8))
		{
			Module1.arlg(self, len);
		}
		return *(uint*)((byte*)self + 8);
	}

	internal unsafe static KString** AtConst(az* self, uint i)
	{
		return (KString**)((int)(i * 4u) + *(int*)((byte*)self + 16) - 4);
	}

	internal unsafe static uint Reserve(az* self, uint len)
	{
		if (len > *(uint*)((byte*)self + 8))
		{
			Module1.arli(self, len);
		}
		return *(uint*)((byte*)self + 8);
	}

	/// <summary>
	/// Adds one slot. With count 4 and capacity 4, num 5 exceeds the capacity, so arli grows the
	/// storage to 5 before the count becomes 5. The new count is returned.
	/// </summary>
	internal unsafe static uint Grow(az* self)
	{
		uint num = (uint)(*(int*)((byte*)self + 4) + 1);
		if (num > *(uint*)((byte*)self + 8))
		{
			Module1.arli(self, num);
		}
		*(int*)((byte*)self + 4) = (int)num;
		return num;
	}

	internal unsafe static uint Reserve(ba* self, uint len)
	{
		if (len > *(uint*)((byte*)self + 8))
		{
			Module1.arlm(self, len);
		}
		return *(uint*)((byte*)self + 8);
	}

	/// <summary>
	/// Repeats until the head at offset 4 is zero: it calls arlo, points the cursor at the current
	/// head, then runs arln.
	/// </summary>
	internal unsafe static void Clear(bd* self)
	{
		if (*(int*)((byte*)self + 4) != 0)
		{
			bd* ptr = (bd*)((byte*)self + 12);
			do
			{
				Module1.arlo(self);
				*(int*)ptr = *(int*)((byte*)self + 4);
				Module1.arln(self);
			}
			while (*(int*)((byte*)self + 4) != 0);
		}
	}

	/// <summary>
	/// Zeroes offsets 4 to 20 and offset 32; offsets 24 and 28 are not written.
	/// </summary>
	internal unsafe static void Initialize(bd* self)
	{
		*(int*)((byte*)self + 32) = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 20) = 0;
	}

	/// <summary>
	/// Performs the same lookup as GetItem, but returns the node itself.
	/// </summary>
	internal unsafe static bd.KLPtr* GetNode(bd* self, int i)
	{
		bd.KLPtr* ptr = Module1.arlr(self, i);
		if (ptr == null)
		{
			Module1.LogFatalError(DrareNoClassId.DrareNoClassId_KPtrList, 1, 0);
		}
		return ptr;
	}

	/// <summary>
	/// Error slots are 4-byte pointers, indexed from 1 like the other arrays.
	/// </summary>
	internal unsafe static KErro** At(bf* self, uint i)
	{
		return (KErro**)((int)(i * 4u) + *(int*)((byte*)self + 16) - 4);
	}

	internal unsafe static uint Reserve(bf* self, uint len)
	{
		if (len > *(uint*)((byte*)self + 8))
		{
			Module1.arlt(self, len);
		}
		return *(uint*)((byte*)self + 8);
	}

	internal unsafe static uint* At(bj* self, uint i)
	{
		return (uint*)((int)(i * 4u) + *(int*)((byte*)self + 16) - 4);
	}

	internal unsafe static uint* AtConst(bj* self, uint i)
	{
		return (uint*)((int)(i * 4u) + *(int*)((byte*)self + 16) - 4);
	}

	/// <summary>
	/// Elements are 8-byte doubles, so i 1 is the data pointer itself and i 2 is 8 bytes on.
	/// </summary>
	internal unsafe static double* At(bm* self, uint i)
	{
		return (double*)((int)(i * 8u) + *(int*)((byte*)self + 16) - 8);
	}

	internal unsafe static double* AtConst(bm* self, uint i)
	{
		return (double*)((int)(i * 8u) + *(int*)((byte*)self + 16) - 8);
	}

	internal unsafe static int* At(bt* self, uint i)
	{
		return (int*)((int)(i * 4u) + *(int*)((byte*)self + 16) - 4);
	}

	internal unsafe static int* AtConst(bt* self, uint i)
	{
		return (int*)((int)(i * 4u) + *(int*)((byte*)self + 16) - 4);
	}

	internal unsafe static uint EnsureCapacity(az* self, uint len)
	{
		if (len > *(uint*)((byte*)self + 8))
		{
			Module1.arli(self, len);
		}
		return *(uint*)((byte*)self + 8);
	}

	/// <summary>
	/// Points the cursor at the head before calling arln, the same pairing that Clear repeats for
	/// every node.
	/// </summary>
	internal unsafe static void DeleteHead(bd* self)
	{
		*(int*)((byte*)self + 12) = *(int*)((byte*)self + 4);
		Module1.arln(self);
	}

	internal unsafe static KErro** AtConst(bf* self, uint i)
	{
		return (KErro**)((int)(i * 4u) + *(int*)((byte*)self + 16) - 4);
	}
}
