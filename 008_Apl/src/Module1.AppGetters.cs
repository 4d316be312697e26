/*
 * Holds helpers of three kinds: range copies and buffer resizes for raw growable arrays, one-shot
 * initializers for static constants, and thin wrappers that reach the main window, CAD view
 * service and system statics through Apl.GQ6Static. The array structs share one layout, addressed
 * by byte offset: length at +4, capacity at +8, growth step at +12 and a 32-bit data pointer at
 * +16. bv is the exception, since it embeds such an array at +8. The Copy*Range methods use
 * 1-based positions, grow the destination through a Resize* routine or an external grow call, and
 * set the destination length to the last written position. The wrappers re-read the static object
 * chain on every call and keep no state of their own.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualC;

internal partial class Module1
{
	/// <summary>
	/// Copies a run of 4-byte elements from b into a and returns a's resulting length. bv embeds
	/// its array descriptor at offset 8, so b+12 is that array's length field, and a's capacity
	/// (+8) and data pointer (+16) are reached through aAry. Example: b has length 10, bfrom is 4
	/// and len is 0, so the count is 7 (positions 4 to 10); with ato 2, a's length becomes 8.
	/// </summary>
	internal static unsafe uint CopyBvRange(bv* a, bv* b, uint len, uint bfrom, uint ato)
	{
		uint num;
		uint num3;
		uint bLen = *(uint*)((byte*)b + 12);
		// A len of 0 means "from bfrom through the end of b". Any nonzero len is taken as the
		// exact element count.
		if (len == 0)
		{
			num3 = bLen - bfrom + 1;
		}
		else
		{
			num3 = len;
		}
		// The last source position, bfrom + count - 1, must not pass b's length. With bLen 10,
		// bfrom 8 and len 5 the run would end at 12, so a fatal error is logged.
		if (bfrom + num3 - 1 > bLen)
		{
			LogFatalError((DrareNoClassId)57486, 6, null);
		}
		// If nothing is copied, the result is a's current length, unchanged.
		num = *(uint*)((byte*)a + 12);
		if (num3 > 0)
		{
			// The new length is the last position written in a, so it is stored even when it is
			// smaller than a's previous length.
			num = ato + num3 - 1;
			bx* aAry = (bx*)((byte*)a + 8);
			// The grow call runs only when the last position exceeds the capacity at aAry+8. The
			// repeated check after it catches a grow that still left too little room.
			if (num > *(uint*)((byte*)aAry + 8))
			{
				baak(aAry, num);
			}
			if (num > *(uint*)((byte*)aAry + 8))
			{
				LogFatalError((DrareNoClassId)57355, 2, null);
			}
			*(int*)((byte*)aAry + 4) = (int)num;
			bx* bAry = (bx*)((byte*)b + 8);
			// Positions are 1-based, hence the "- 4" byte offsets. memmove copies overlapping
			// ranges correctly, for example when a and b share one buffer.
			memmove((byte*)(nint)(*(int*)((byte*)aAry + 16)) + (int)ato * 4 - 4, (byte*)(nint)(*(int*)((byte*)bAry + 16)) + (int)(bfrom * 4) - 4, num3 << 2);
		}
		return num;
	}

	/// <summary>
	/// Works like CopyBvRange, but cc keeps its length (+4), capacity (+8) and data pointer (+16)
	/// directly in the struct, and it grows through ResizeCc.
	/// </summary>
	internal static unsafe uint CopyCcRange(cc* a, cc* b, uint len, uint bfrom, uint ato)
	{
		uint num;
		uint num3;
		uint bLen = *(uint*)((byte*)b + 4);
		if (len == 0)
		{
			num3 = bLen - bfrom + 1;
		}
		else
		{
			num3 = len;
		}
		// Example: bLen 5 with bfrom 3 and len 3 ends at position 5 and passes; len 4 would end at
		// 6 and is logged.
		if (bfrom + num3 - 1 > bLen)
		{
			LogFatalError((DrareNoClassId)57483, 2, null);
		}
		num = *(uint*)((byte*)a + 4);
		if (num3 > 0)
		{
			num = ato + num3 - 1;
			// ResizeCc rounds the request up to the growth step, so afterwards the capacity may be
			// larger than num.
			if (num > *(uint*)((byte*)a + 8))
			{
				ResizeCc(a, num);
			}
			if (num > *(uint*)((byte*)a + 8))
			{
				LogFatalError((DrareNoClassId)57355, 2, null);
			}
			*(int*)((byte*)a + 4) = (int)num;
			// ato * 4 - 4 is the byte offset of 1-based position ato, so ato 1 writes at the start
			// of the buffer; num3 << 2 is the byte count.
			memmove((byte*)(nint)(*(int*)((byte*)a + 16)) + (int)(ato * 4) - 4, (byte*)(nint)(*(int*)((byte*)b + 16)) + (int)(bfrom * 4) - 4, num3 << 2);
		}
		return num;
	}

	/// <summary>
	/// Replaces a cc's buffer of 4-byte entries with one sized for len entries, copies over the
	/// existing entries and frees the old buffer. Only the data pointer (+16) and the capacity (+8)
	/// are written at the end; the length at +4 is left to the caller. A shrink allocates exactly
	/// len entries, while a grow rounds up to the step held at +12.
	/// </summary>
	internal static unsafe void ResizeCc(cc* a, uint len)
	{
		KSio** ptr3 = (KSio**)(nint)(*(int*)((byte*)a + 16));
		KSio** ptr2 = null;
		uint num9 = 0;
		// Shrink path, taken only when len is strictly below the current capacity.
		if (len < *(uint*)((byte*)a + 8))
		{
			// When len is 0, ptr2 stays null and num9 stays 0, so the cc ends up with no buffer
			// and capacity 0.
			if (len > 0)
			{
				num9 = len;
				uint num = *(uint*)((byte*)a + 4);
				uint num2;
				// Only min(len, length) entries are kept. Example: length 10 and len 6 copies 6
				// entries.
				if (len < num)
				{
					num2 = len;
				}
				else
				{
					num2 = num;
				}
				// len * 4 would overflow 32 bits above 1073741823 entries, so the byte size
				// saturates at uint.MaxValue.
				uint bufLen = (len > 1073741823) ? uint.MaxValue : (len << 2);
				ptr2 = (KSio**)@new(bufLen);
				if (num2 > 0)
				{
					KSio** ptr5 = ptr2;
					// The loop walks the destination and reads each source entry at a fixed byte
					// distance from it, so one pointer serves both buffers.
					nint ptr4 = (nint)ptr3 - (nint)ptr2;
					uint num3 = num2;
					do
					{
						*(int*)ptr5 = *(int*)((nint)ptr5 + ptr4);
						ptr5 = (KSio**)((nint)ptr5 + 4);
						num3--;
					}
					while (num3 > 0);
				}
			}
			// The old buffer is freed only after its contents have been copied.
			delete((void*)ptr3);
		}
		else
		{
			// Grow path, which also runs when len equals the capacity or the capacity is 0.
			uint num6 = *(uint*)((byte*)a + 12);
			uint num7;
			// len is rounded up to a multiple of the step, which must be nonzero for the %
			// operation. With step 8, len 13 becomes 16 and len 16 stays 16.
			if (len % num6 == 0)
			{
				num7 = len;
			}
			else
			{
				num7 = (len / num6 + 1) * num6;
			}
			uint num5;
			// The result is at least one step. With capacity 0, step 8 and len 0, num7 is 0, so
			// the new capacity is 8.
			if (num6 > num7)
			{
				num5 = num6;
			}
			else
			{
				num5 = num7;
			}
			num9 = num5;
			uint bufLen2 = (num9 > 1073741823) ? uint.MaxValue : (num9 << 2);
			ptr2 = (KSio**)@new(bufLen2);
			uint num8 = *(uint*)((byte*)a + 4);
			// Every current element (the length at +4) is carried over; the new capacity is never
			// below it.
			if (num8 > 0)
			{
				KSio** ptr = ptr2;
				nint ptr6 = (nint)ptr3 - (nint)ptr2;
				uint num10 = num8;
				do
				{
					*(int*)ptr = *(int*)((nint)ptr + ptr6);
					ptr = (KSio**)((nint)ptr + 4);
					num10--;
				}
				while (num10 > 0);
			}
			delete((void*)ptr3);
		}
		*(int*)((byte*)a + 16) = (int)(nint)ptr2;
		*(int*)((byte*)a + 8) = (int)num9;
	}

	/// <summary>
	/// Same copy scheme for bjy, whose elements are 128 bytes each. It grows through baap and then
	/// checks the capacity at +8 again.
	/// </summary>
	internal static unsafe uint CopyBjyRange(bjy* a, bjy* b, uint len, uint bfrom, uint ato)
	{
		uint num;
		uint num3;
		uint bLen = *(uint*)((byte*)b + 4);
		if (len == 0)
		{
			num3 = bLen - bfrom + 1;
		}
		else
		{
			num3 = len;
		}
		if (bfrom + num3 - 1 > bLen)
		{
			LogFatalError((DrareNoClassId)57483, 2, null);
		}
		num = *(uint*)((byte*)a + 4);
		if (num3 > 0)
		{
			num = ato + num3 - 1;
			if (num > *(uint*)((byte*)a + 8))
			{
				baap(a, num);
			}
			if (num > *(uint*)((byte*)a + 8))
			{
				LogFatalError((DrareNoClassId)57355, 2, null);
			}
			*(int*)((byte*)a + 4) = (int)num;
			// Byte offsets scale by 128. Example: ato 3 writes at byte 256 and num3 2 moves 256
			// bytes.
			memmove((byte*)(nint)(*(int*)((byte*)a + 16)) + (int)(ato * 128) - 128, (byte*)(nint)(*(int*)((byte*)b + 16)) + (int)(bfrom * 128) - 128, num3 * 128);
		}
		return num;
	}

	/// <summary>
	/// Same copy scheme for bka, whose elements are 2 bytes each; it grows through ResizeBka.
	/// </summary>
	internal static unsafe uint CopyBkaRange(bka* a, bka* b, uint len, uint bfrom, uint ato)
	{
		uint num;
		uint num3;
		uint bLen = *(uint*)((byte*)b + 4);
		if (len == 0)
		{
			num3 = bLen - bfrom + 1;
		}
		else
		{
			num3 = len;
		}
		if (bfrom + num3 - 1 > bLen)
		{
			LogFatalError((DrareNoClassId)57483, 2, null);
		}
		num = *(uint*)((byte*)a + 4);
		if (num3 > 0)
		{
			num = ato + num3 - 1;
			if (num > *(uint*)((byte*)a + 8))
			{
				ResizeBka(a, num);
			}
			if (num > *(uint*)((byte*)a + 8))
			{
				LogFatalError((DrareNoClassId)57355, 2, null);
			}
			*(int*)((byte*)a + 4) = (int)num;
			// Example: ato 4 gives byte offset 6, and num3 << 1 is the byte count.
			memmove((byte*)(nint)(*(int*)((byte*)a + 16)) + (int)(ato * 2) - 2, (byte*)(nint)(*(int*)((byte*)b + 16)) + (int)(bfrom * 2) - 2, num3 << 1);
		}
		return num;
	}

	/// <summary>
	/// Same resize scheme as ResizeCc but with 2-byte short elements. Shrinks allocate exactly len
	/// elements; grows round up to the step at +12 (at least one step).
	/// </summary>
	internal static unsafe void ResizeBka(bka* a, uint len)
	{
		short* ptr3 = (short*)(nint)(*(int*)((byte*)a + 16));
		short* ptr2 = null;
		uint num9 = 0;
		if (len < *(uint*)((byte*)a + 8))
		{
			if (len > 0)
			{
				num9 = len;
				uint num = *(uint*)((byte*)a + 4);
				uint num2;
				if (len < num)
				{
					num2 = len;
				}
				else
				{
					num2 = num;
				}
				// len << 1 overflows above 2147483647 elements, so the byte size saturates at
				// uint.MaxValue.
				uint bufLen = (len > 2147483647) ? uint.MaxValue : (len << 1);
				ptr2 = (short*)@new(bufLen);
				if (num2 > 0)
				{
					short* ptr5 = ptr2;
					nint ptr4 = (nint)ptr3 - (nint)ptr2;
					uint num3 = num2;
					do
					{
						*ptr5 = *(short*)((nint)ptr5 + ptr4);
						ptr5 = (short*)((nint)ptr5 + 2);
						num3--;
					}
					while (num3 > 0);
				}
			}
			delete((void*)ptr3);
		}
		else
		{
			// Example: with step 4, len 9 rounds up to 12.
			uint num6 = *(uint*)((byte*)a + 12);
			uint num7;
			if (len % num6 == 0)
			{
				num7 = len;
			}
			else
			{
				num7 = (len / num6 + 1) * num6;
			}
			uint num5;
			if (num6 > num7)
			{
				num5 = num6;
			}
			else
			{
				num5 = num7;
			}
			num9 = num5;
			uint bufLen2 = (num9 > 2147483647) ? uint.MaxValue : (num9 << 1);
			ptr2 = (short*)@new(bufLen2);
			uint num8 = *(uint*)((byte*)a + 4);
			if (num8 > 0)
			{
				short* ptr = ptr2;
				nint ptr6 = (nint)ptr3 - (nint)ptr2;
				uint num10 = num8;
				do
				{
					*ptr = *(short*)((nint)ptr + ptr6);
					ptr = (short*)((nint)ptr + 2);
					num10--;
				}
				while (num10 > 0);
			}
			delete((void*)ptr3);
		}
		*(int*)((byte*)a + 16) = (int)(nint)ptr2;
		*(int*)((byte*)a + 8) = (int)num9;
	}

	/// <summary>
	/// Copies b's 2-byte elements into a's buffer after calling azxz with b's length. The copy
	/// writes that many elements starting at a's data pointer (+16), so a's buffer must hold them
	/// once azxz returns.
	/// </summary>
	internal static unsafe void AssignBjz(bjz* a, bjz* b)
	{
		// The count comes from b's length field; when it is 0 nothing is copied after azxz.
		uint num = *(uint*)((byte*)b + 4);
		azxz(a, num);
		if (num > 0)
		{
			short* ptr = (short*)(nint)(*(int*)((byte*)a + 16));
			uint num2 = num;
			short* ptr3 = (short*)(nint)(*(int*)((byte*)b + 16));
			// Like the resize loops, the copy reaches the source at a fixed byte distance from the
			// destination pointer.
			nint ptr2 = (nint)ptr3 - (nint)ptr;
			if (num2 > 0)
			{
				do
				{
					*ptr = *(short*)((nint)ptr + ptr2);
					ptr = (short*)((nint)ptr + 2);
					num2--;
				}
				while (num2 > 0);
			}
		}
	}

	/// <summary>
	/// Copies the 32-bit fields at offsets 4 and 8 from b into a, leaves offset 0 untouched, and
	/// returns a so calls can be chained.
	/// </summary>
	internal static unsafe DBs.KQAdrSizeItem* AssignAdrSizeItem(DBs.KQAdrSizeItem* a, DBs.KQAdrSizeItem* b)
	{
		*(int*)((byte*)a + 4) = *(int*)((byte*)b + 4);
		*(int*)((byte*)a + 8) = *(int*)((byte*)b + 8);
		return a;
	}

	/// <summary>
	/// Same two-field copy as AssignAdrSizeItem, applied to a table item.
	/// </summary>
	internal static unsafe KSioDevTbl.TblItm* AssignTblItm(KSioDevTbl.TblItm* a, KSioDevTbl.TblItm* b)
	{
		*(int*)((byte*)a + 4) = *(int*)((byte*)b + 4);
		*(int*)((byte*)a + 8) = *(int*)((byte*)b + 8);
		return a;
	}

	/// <summary>
	/// Reads the length field at +4, the same offset the Copy and Resize routines treat as length.
	/// </summary>
	internal static unsafe uint BqLength(bq* a)
	{
		return *(uint*)((byte*)a + 4);
	}

	/// <summary>
	/// Same +4 length read for an aoe.
	/// </summary>
	internal static unsafe uint AoeLength(aoe* a)
	{
		return *(uint*)((byte*)a + 4);
	}

	/// <summary>
	/// Same +4 length read for a cc; this is the value CopyCcRange updates.
	/// </summary>
	internal static unsafe uint CcLength(cc* a)
	{
		return *(uint*)((byte*)a + 4);
	}

	/// <summary>
	/// Same resize scheme as ResizeCc, here for a buffer of 4-byte KQDataBase pointer entries.
	/// </summary>
	internal static unsafe void ResizeAoe(aoe* a, uint len)
	{
		DBs.KQDataBase** ptr3 = (DBs.KQDataBase**)(nint)(*(int*)((byte*)a + 16));
		DBs.KQDataBase** ptr2 = null;
		uint num9 = 0;
		if (len < *(uint*)((byte*)a + 8))
		{
			if (len > 0)
			{
				num9 = len;
				uint num = *(uint*)((byte*)a + 4);
				uint num2;
				if (len < num)
				{
					num2 = len;
				}
				else
				{
					num2 = num;
				}
				// The byte size saturates at uint.MaxValue rather than wrapping when len * 4
				// exceeds 32 bits.
				uint bufLen = (len > 1073741823) ? uint.MaxValue : (len << 2);
				ptr2 = (DBs.KQDataBase**)@new(bufLen);
				if (num2 > 0)
				{
					DBs.KQDataBase** ptr5 = ptr2;
					nint ptr4 = (nint)ptr3 - (nint)ptr2;
					uint num3 = num2;
					do
					{
						*(int*)ptr5 = *(int*)((nint)ptr5 + ptr4);
						ptr5 = (DBs.KQDataBase**)((nint)ptr5 + 4);
						num3--;
					}
					while (num3 > 0);
				}
			}
			delete((void*)ptr3);
		}
		else
		{
			// Example: with step 16, len 17 rounds up to 32; with capacity 0 and len 0 the result
			// is 16.
			uint num6 = *(uint*)((byte*)a + 12);
			uint num7;
			if (len % num6 == 0)
			{
				num7 = len;
			}
			else
			{
				num7 = (len / num6 + 1) * num6;
			}
			uint num5;
			if (num6 > num7)
			{
				num5 = num6;
			}
			else
			{
				num5 = num7;
			}
			num9 = num5;
			uint bufLen2 = (num9 > 1073741823) ? uint.MaxValue : (num9 << 2);
			ptr2 = (DBs.KQDataBase**)@new(bufLen2);
			uint num8 = *(uint*)((byte*)a + 4);
			if (num8 > 0)
			{
				DBs.KQDataBase** ptr = ptr2;
				nint ptr6 = (nint)ptr3 - (nint)ptr2;
				uint num10 = num8;
				do
				{
					*(int*)ptr = *(int*)((nint)ptr + ptr6);
					ptr = (DBs.KQDataBase**)((nint)ptr + 4);
					num10--;
				}
				while (num10 > 0);
			}
			delete((void*)ptr3);
		}
		*(int*)((byte*)a + 16) = (int)(nint)ptr2;
		*(int*)((byte*)a + 8) = (int)num9;
	}

	/// <summary>
	/// Same resize scheme again, for a buffer of 4-byte DBsU pointer entries.
	/// </summary>
	internal static unsafe void ResizeAoh(aoh* a, uint len)
	{
		DBs.DBsU** ptr3 = (DBs.DBsU**)(nint)(*(int*)((byte*)a + 16));
		DBs.DBsU** ptr2 = null;
		uint num9 = 0;
		if (len < *(uint*)((byte*)a + 8))
		{
			if (len > 0)
			{
				num9 = len;
				uint num = *(uint*)((byte*)a + 4);
				uint num2;
				if (len < num)
				{
					num2 = len;
				}
				else
				{
					num2 = num;
				}
				// The same overflow guard on len * 4 as in the other pointer-array resizes.
				uint bufLen = (len > 1073741823) ? uint.MaxValue : (len << 2);
				ptr2 = (DBs.DBsU**)@new(bufLen);
				if (num2 > 0)
				{
					DBs.DBsU** ptr5 = ptr2;
					nint ptr4 = (nint)ptr3 - (nint)ptr2;
					uint num3 = num2;
					do
					{
						*(int*)ptr5 = *(int*)((nint)ptr5 + ptr4);
						ptr5 = (DBs.DBsU**)((nint)ptr5 + 4);
						num3--;
					}
					while (num3 > 0);
				}
			}
			delete((void*)ptr3);
		}
		else
		{
			// Rounds up to the step at +12, which must be nonzero; the result is at least one
			// step.
			uint num6 = *(uint*)((byte*)a + 12);
			uint num7;
			if (len % num6 == 0)
			{
				num7 = len;
			}
			else
			{
				num7 = (len / num6 + 1) * num6;
			}
			uint num5;
			if (num6 > num7)
			{
				num5 = num6;
			}
			else
			{
				num5 = num7;
			}
			num9 = num5;
			uint bufLen2 = (num9 > 1073741823) ? uint.MaxValue : (num9 << 2);
			ptr2 = (DBs.DBsU**)@new(bufLen2);
			uint num8 = *(uint*)((byte*)a + 4);
			if (num8 > 0)
			{
				DBs.DBsU** ptr = ptr2;
				nint ptr6 = (nint)ptr3 - (nint)ptr2;
				uint num10 = num8;
				do
				{
					*(int*)ptr = *(int*)((nint)ptr + ptr6);
					ptr = (DBs.DBsU**)((nint)ptr + 4);
					num10--;
				}
				while (num10 > 0);
			}
			delete((void*)ptr3);
		}
		*(int*)((byte*)a + 16) = (int)(nint)ptr2;
		*(int*)((byte*)a + 8) = (int)num9;
	}

    /// <summary>
    /// Stores sqrt(2), about 1.41421356, in vgj.
    /// </summary>
    internal static void InitSqrt2A() 
    {
      vgj = Math.Sqrt(2);
    }

    internal static void InitSqrt3A() 
    {
      // Stores sqrt(3), about 1.7320508, in vfw.
      vfw = Math.Sqrt(3);
    }

    /// <summary>
    /// Reads vgj, so it must run after InitSqrt2A. Otherwise vgj still holds its default 0.0 and
    /// the result is positive infinity.
    /// </summary>
    internal static void InitInvSqrt2A() 
    {
      vgh = (1.0 / vgj);
    }

    /// <summary>
    /// Narrows a double to float. The unchecked keyword has no effect on floating conversions:
    /// out-of-range values become infinity and others round to the nearest float.
    /// </summary>
    internal static void InitSingleConstA1() 
    {
      vgc = unchecked((float)vhl);
    }

    internal static void InitSingleConstA2() 
    {
      vfy = unchecked((float)vhh);
    }

    internal static void InitSingleConstA3() 
    {
      vhn = unchecked((float)vfo);
    }

    internal static void InitSingleConstA4() 
    {
      vfs = unchecked((float)vgq);
    }

    /// <summary>
    /// A plain assignment with no conversion written.
    /// </summary>
    internal static void InitSingleConstA5() 
    {
      vga = vfz;
    }

    /// <summary>
    /// Computes vhh * (1/60), so a vhh of 120 gives 2.0. It must run after vhh is set.
    /// </summary>
    internal static void InitPerMinuteConstA1() 
    {
      vft = (vhh * (1.0 / 60));
    }

    /// <summary>
    /// Stores the same vhh / 60 value as InitPerMinuteConstA1, here in vge.
    /// </summary>
    internal static void InitPerMinuteConstA2() 
    {
      vge = (vhh * (1.0 / 60));
    }

    /// <summary>
    /// Writes -1 to the int field at offset 600 of the state block.
    /// </summary>
    internal static unsafe void ResetIpStateIndex(KQBaseIpState* a) 
    {
      *(int*)((byte*)a + 600) = -1;
    }

    /// <summary>
    /// The LevelType is stored as an int at offset 612. SetLevelTypeFour and ClearLevelType write 4
    /// and 0 to the same field.
    /// </summary>
    internal static unsafe void SetLevelType(KQBaseIpState* a, KQBaseIpState.LevelType lt) 
    {
      *(int*)((byte*)a + 612) = ((int)(lt));
    }

    internal static unsafe void SetLevelTypeFour(KQBaseIpState* a) 
    {
      *(int*)((byte*)a + 612) = 4;
    }

    internal static unsafe void ClearLevelType(KQBaseIpState* a) 
    {
      *(int*)((byte*)a + 612) = 0;
    }

    /// <summary>
    /// Sets the three int fields at offsets 576, 580 and 584 to 1. Nothing here clears them.
    /// </summary>
    internal static unsafe void SetIpStateFlags(KQBaseIpState* a) 
    {
      *(int*)((byte*)a + 576) = 1;
      *(int*)((byte*)a + 580) = 1;
      *(int*)((byte*)a + 584) = 1;
    }

    /// <summary>
    /// Zeroes exactly 12 consecutive doubles, so v must point to at least 12.
    /// </summary>
    internal static unsafe void TRAZero(double* v) 
    {
        uint num = 0;
        do
        {
            v[num] = 0.0;
            num += 1;
        }
        while (num < 12);
    }

    /// <summary>
    /// Zeroes 12 doubles, then sets indices 3, 7 and 11 to 1.0. Read as three rows of four, these
    /// are the last entry of each row.
    /// </summary>
    internal static unsafe void TRAMakeEhM(double* v)
    {
        uint num = 0;
        do
        {
            v[num] = 0.0;
            num += 1;
        }
        while (num < 12);
        v[3] = 1.0;
        v[7] = 1.0;
        v[11] = 1.0;
    }

    /// <summary>
    /// Stores sqrt(2) in vip, the B counterpart of vgj.
    /// </summary>
    internal static void InitSqrt2B() 
    {
      vip = Math.Sqrt(2);
    }

    internal static void InitSqrt3B() 
    {
      // Stores sqrt(3) in vic.
      vic = Math.Sqrt(3);
    }

    /// <summary>
    /// Depends on InitSqrt2B having run first; with vip still 0.0 the result would be infinity.
    /// </summary>
    internal static void InitInvSqrt2B() 
    {
      vin = (1.0 / vip);
    }

    /// <summary>
    /// Narrows vjl to float; values outside float range become infinity.
    /// </summary>
    internal static void InitSingleConstB1() 
    {
      vii = unchecked((float)vjl);
    }

    /// <summary>
    /// Narrows vji to float.
    /// </summary>
    internal static void InitSingleConstB2() 
    {
      vie = unchecked((float)vji);
    }

    /// <summary>
    /// Narrows vhu to float.
    /// </summary>
    internal static void InitSingleConstB3() 
    {
      vjn = unchecked((float)vhu);
    }

    /// <summary>
    /// Narrows viu to float.
    /// </summary>
    internal static void InitSingleConstB4() 
    {
      vhy = unchecked((float)viu);
    }

    /// <summary>
    /// True when the byte at offset 148 of the environment is nonzero. ActivateMainUIWndIfNeeded
    /// reads the same byte of Env() directly.
    /// </summary>
    internal static unsafe bool EnvActivateFlag(KEnv* a) 
    {
      return (*((byte*)a + 148) != 0);
    }

    internal static void InitDoubleConstB() 
    {
      // A plain copy of vif.
      vig = vif;
    }

    internal static void InitPerMinuteConstB1() 
    {
      // Computes vji / 60 as vji * (1/60); it must run after vji is set.
      vhz = (vji * (1.0 / 60));
    }

    internal static void InitPerMinuteConstB2() 
    {
      // Stores the same value as InitPerMinuteConstB1, here in vik.
      vik = (vji * (1.0 / 60));
    }

    /// <returns>Type: System.Void</returns>
    internal static unsafe void ForceActivateMainUIWnd() 
    {

      // All work is skipped when the main window is already the active form, so repeated calls are
      // cheap.
      var mw = Apl.GQ6Static.UIs.MainUI.MainWnd;

      if (!mw.IsActiveForm)
      {

        // The three Env() calls run before the window switch, in this order: bada, then bhrs, then
        // bhrr.
        bada(Env(), false);

        bhrs(Env(), false);

        bhrr(Env());

        // The window is brought forward with SwitchToThisWindow first, then activated.
        mw.SwitchToThisWindow();
        mw.ActivateMainUIWnd();
      }
    }

    /// <returns>Type: System.Void</returns>
    /// <param name="which">Type: System.Int32</param>
    internal static unsafe void ForceRestoreStandardLayout(int which) 
    {

        // Uses the same activation steps as ForceActivateMainUIWnd but without bhrr, and the
        // layout is restored even when activation was skipped.
        var mw = Apl.GQ6Static.UIs.MainUI.MainWnd;

        if (!mw.IsActiveForm)
        {
          bada(Env(), false);
          bhrs(Env(), false);
          mw.SwitchToThisWindow();
          mw.ActivateMainUIWnd();
        }

        mw.RestoreStandardLayout(which);
    }

    /// <returns>Type: System.Boolean</returns>
    internal static bool LockCDB() 
    {
        // Always returns true, so a caller cannot learn from the result whether the lock was
        // taken.
        Apl.GQ6Static.LockCDB();
        return true;
    }

    /// <returns>Type: System.Void</returns>
    internal static void UnLockCDB() 
    {
        Apl.GQ6Static.UnLockCDB();
    }

    /// <remarks>
    /// Object = Apl.GCadViewService, Member = HasSelectedDocRefs
    /// </remarks>
    /// <returns>Type: System.Boolean</returns>
    /// <param name="label">Type: KString *</param>
    internal static unsafe bool HasSelectedDocRefs(KString* label) 
    {
      // Uses false as the default passed to the service.
      return HasSelectedDocRefs(label ,false);
    }

    /// <remarks>
    /// Object = Apl.GCadViewService, Member = HasSelectedDocRefs
    /// </remarks>
    /// <returns>Type: System.Boolean</returns>
    /// <param name="label">Type: KString *</param>
    internal static unsafe bool HasSelectedDocRefsDefaultTrue(KString* label) 
    {
      // Same as HasSelectedDocRefs(label) except that true is passed as the default.
      return HasSelectedDocRefs(label ,true);
    }

    /// <returns>Type: System.UInt32</returns>
    /// <param name="label">Type: KString *</param>
    /// <param name="ary">Type: KStringAry *</param>
    internal static unsafe uint GetSelectedDocRefs(KString* label, KStringAry* ary) 
    {
      // Forwards to badl with false as the last argument; GetSelectedDocRefsDefaultTrue passes
      // true.
      return badl(label ,ary ,false);
    }

    /// <returns>Type: System.UInt32</returns>
    /// <param name="label">Type: KString *</param>
    /// <param name="ary">Type: KStringAry *</param>
    internal static unsafe uint GetSelectedDocRefsDefaultTrue(KString* label, KStringAry* ary) 
    {
      return badl(label ,ary ,true);
    }

    /// <remarks>
    /// Object = Apl.GCadViewService, Member = HasSelectedDocRefs
    /// </remarks>
    /// <returns>Type: System.Boolean</returns>
    /// <param name="label">Type: KString *</param>
    /// <param name="def">Type: System.Boolean</param>
    internal static unsafe bool HasSelectedDocRefs(KString* label, bool def) 
    {
      // An empty KString (length 0 at +4) becomes "" without reading the data pointer. Otherwise
      // new string(char*) reads up to the first null char, so the buffer at +16 must be
      // null-terminated.
      var s = ""; 
      if ((*(uint*)((byte*)label + 4)) != 0)
      {
        s = new string(*(char**)((byte*)label + 16));
      }
      return Apl.GQ6Static.UIs.MainUI.MainWnd.CadViewService.HasSelectedDocRefs(s ,def);
    }

    /// <remarks>
    /// Object = Apl.GCadViewService, Member = ClearSelectedDocRef
    /// </remarks>
    /// <returns>Type: System.Void</returns>
    /// <param name="label">Type: KString *</param>
    internal static unsafe void ClearSelectedDocRef(KString* label) 
    {
      // Uses the same KString-to-string conversion as HasSelectedDocRefs.
      var s = ""; 
      if ((*(uint*)((byte*)label + 4)) != 0)
      {
        s = new string(*(char**)((byte*)label + 16));
      }
      Apl.GQ6Static.UIs.MainUI.MainWnd.CadViewService.ClearSelectedDocRef(s);
    }

    /// <remarks>
    /// Object = Apl.GCadViewService, Member = UnwindGroup
    /// </remarks>
    /// <returns>Type: System.Void</returns>
    internal static void UnwindCadGroup() 
    {
      // Reaches the CAD view service through the main window on each call.
      Apl.GQ6Static.UIs.MainUI.MainWnd.CadViewService.UnwindGroup();
    }

    /// <remarks>
    /// Object = Apl.GQ6Static, Member = UIs
    /// </remarks>
    /// <returns>Type: Apl.GUIs</returns>
    internal static Apl.GUIs GetUIs() 
    {
       // Each of these getters walks Apl.GQ6Static anew on every call; nothing is cached here.
       return Apl.GQ6Static.UIs;
    }

    /// <remarks>
    /// Object = Apl.GQ6Static, Member = MainIp
    /// </remarks>
    /// <returns>Type: Apl.GQIp</returns>
    internal static Apl.GQIp GetMainIp() 
    {
       return Apl.GQ6Static.MainIp;
    }

    /// <remarks>
    /// Object = Apl.GQ6Static, Member = MainIpXE
    /// </remarks>
    /// <returns>Type: Apl.GQMainIpXE</returns>
    internal static Apl.GQMainIpXE GetMainIpXE() 
    {
       return Apl.GQ6Static.MainIpXE;
    }

    /// <remarks>
    /// Object = Apl.GQ6Static, Member = DMEIdle
    /// </remarks>
    /// <returns>Type: Apl.GQDMEIdle</returns>
    internal static Apl.GQDMEIdle GetDMEIdle() 
    {
       return Apl.GQ6Static.DMEIdle;
    }

    /// <remarks>
    /// Object = Apl.GUIs, Member = MainUI
    /// </remarks>
    /// <returns>Type: Apl.GMainUI</returns>
    internal static Apl.GMainUI GetMainUI() 
    {
       return Apl.GQ6Static.UIs.MainUI;
    }

    /// <remarks>
    /// Object = Apl.GMainUI, Member = MainWnd
    /// </remarks>
    /// <returns>Type: Apl.GMW</returns>
    internal static Apl.GMW GetMainWnd() 
    {
       // Every call evaluates UIs.MainUI.MainWnd again, so it reflects the current main window
       // object.
       return Apl.GQ6Static.UIs.MainUI.MainWnd;
    }

    /// <remarks>
    /// Object = Apl.GMainUI, Member = MainStatusStrip
    /// </remarks>
    /// <returns>Type: GSys.GSysStatusStrip</returns>
    internal static GSys.GSysStatusStrip GetMainStatusStrip() 
    {
       return Apl.GQ6Static.UIs.MainUI.MainStatusStrip;
    }

    /// <remarks>
    /// Object = Apl.GMW, Member = DBsEvntDispatcher
    /// </remarks>
    /// <returns>Type: Apl.GQDBsEvntDispatcher</returns>
    internal static Apl.GQDBsEvntDispatcher GetDBsEvntDispatcher() 
    {
       return Apl.GQ6Static.UIs.MainUI.MainWnd.DBsEvntDispatcher;
    }

    /// <remarks>
    /// Object = Apl.GMainUI, Member = get_NthErrorLog
    /// </remarks>
    /// <returns>Type: GDef.GLogView</returns>
    /// <param name="n">Type: System.Int32</param>
    internal static GDef.GLogView GetNthErrorLog(int n) 
    {
      // Uses MainUI's indexer with n; which values are valid is decided there.
      return Apl.GQ6Static.UIs.MainUI[n];
    }

    /// <remarks>
    /// Object = Apl.GMainUI, Member = ErrorLogs
    /// </remarks>
    /// <returns>Type: GDef.GLogs</returns>
    internal static GDef.GLogs GetErrorLogs() 
    {
       return Apl.GQ6Static.UIs.MainUI.ErrorLogs;
    }

    /// <remarks>
    /// Object = Apl.GQ6Static, Member = RDBConnected
    /// </remarks>
    /// <returns>Type: Apl.GQRelDBs</returns>
    /// <param name="state">Type: KState *</param>
    internal static unsafe Apl.GQRelDBs GetRelDBs(KState* state) 
    {
      Apl.GQRelDBs t1;
      Apl.GQRelDBs t0 = null;

      // The shared RDB is returned only while RDBConnected is true.
      if (Apl.GQ6Static.RDBConnected)
      {
        t1 = Apl.GQ6Static.RDB;
      }
      else
      {
        // After the not-connected notice is raised, null is returned if the raise comes back, so
        // callers must handle null.
        Apl.GQRelDBs.RaiseRelDBsNotConnected(state);
        t1 = t0;
      }

      return t1;
    }

    /// <remarks>
    /// Object = Apl.GQ6Static, Member = Static
    /// </remarks>
    /// <returns>Type: Apl.GQSysStatic</returns>
    internal static Apl.GQSysStatic GetSysStatic() 
    {
       return Apl.GQ6Static.Static;
    }

    /// <remarks>
    /// Object = Apl.GQSysStatic, Member = Clrs
    /// </remarks>
    /// <returns>Type: GSys.GColors</returns>
    internal static GSys.GColors GetClrs() 
    {
       return Apl.GQ6Static.Static.Colors;
    }

    /// <remarks>
    /// Object = Apl.GQSysStatic, Member = Brshs
    /// </remarks>
    /// <returns>Type: GSys.GBrushes</returns>
    internal static GSys.GBrushes GetBrshs() 
    {
       return Apl.GQ6Static.Static.Brushes;
    }

    /// <remarks>
    /// Object = Apl.GQSysStatic, Member = PicL
    /// </remarks>
    /// <returns>Type: GSys.GPictureList</returns>
    internal static GSys.GPictureList GetPicL() 
    {
       return Apl.GQ6Static.Static.PictureList;
    }

    /// <remarks>
    /// Object = Apl.GQSysStatic, Member = Fnts
    /// </remarks>
    /// <returns>Type: GSys.GFonts</returns>
    internal static GSys.GFonts GetFnts() 
    {
       return Apl.GQ6Static.Static.Fonts;
    }

    /// <remarks>
    /// Object = Apl.GQSysStatic, Member = Pns
    /// </remarks>
    /// <returns>Type: GSys.GPens</returns>
    internal static GSys.GPens GetPns() 
    {
       return Apl.GQ6Static.Static.Pens;
    }

    /// <remarks>
    /// Object = Apl.GQSysStatic, Member = Csrs
    /// </remarks>
    /// <returns>Type: GSys.GCursors</returns>
    internal static GSys.GCursors GetCsrs() 
    {
       return Apl.GQ6Static.Static.Cursors;
    }

    /// <remarks>
    /// Object = Apl.GQSysStatic, Member = ImgL
    /// </remarks>
    /// <returns>Type: GSys.GImageLists</returns>
    internal static GSys.GImageLists GetImgL() 
    {
       return Apl.GQ6Static.Static.ImgL;
    }

    /// <remarks>
    /// Object = Apl.GQSysStatic, Member = IcoL
    /// </remarks>
    /// <returns>Type: GSys.GIconList</returns>
    internal static GSys.GIconList GetIcoL() 
    {
       return Apl.GQ6Static.Static.IcoL;
    }

    /// <remarks>
    /// Object = Apl.GQSysStatic, Member = Icons
    /// </remarks>
    /// <returns>Type: GSys.GIconsList</returns>
    internal static GSys.GIconsList GetIcons() 
    {
       return Apl.GQ6Static.Static.Icons;
    }

    /// <remarks>
    /// Object = Apl.GQSysStatic, Member = XMl
    /// </remarks>
    /// <returns>Type: GSys.GXmlUtil</returns>
    internal static GSys.GXmlUtil GetXMl() 
    {
       return Apl.GQ6Static.Static.XmlUtil;
    }

    /// <remarks>
    /// Object = Apl.GQSysStatic, Member = NumFmts
    /// </remarks>
    /// <returns>Type: GSys.GFormaters</returns>
    internal static GSys.GFormaters GetNumFmts() 
    {
       return Apl.GQ6Static.Static.NumFmts;
    }

    /// <remarks>
    /// Object = Apl.GQSysStatic, Member = DBsMgr
    /// </remarks>
    /// <returns>Type: GSys.GDBsMgr</returns>
    internal static GSys.GDBsMgr GetDBsMgr() 
    {
       return Apl.GQ6Static.Static.DBsMgr;
    }

    /// <remarks>
    /// Object = Apl.GQSysStatic, Member = GEnv
    /// </remarks>
    /// <returns>Type: GSys.GSysEnv</returns>
    internal static GSys.GSysEnv GetGEnv() 
    {
       return Apl.GQ6Static.Static.GEnv;
    }

    /// <remarks>
    /// Object = Apl.GQSysStatic, Member = RandomI4
    /// </remarks>
    /// <returns>Type: System.Int32</returns>
    internal static int GetRandomI4() 
    {
       // Reads the RandomI4 property on each call.
       return Apl.GQ6Static.Static.RandomI4;
    }

    /// <returns>Type: System.Void</returns>
    internal static void ActivateMainUIWnd() 
    {
        // Forwards unconditionally, but nothing happens when the main window is already active.
        ForceActivateMainUIWnd();
    }

    /// <returns>Type: System.Void</returns>
    /// <param name="which">Type: System.Int32</param>
    internal static void RestoreStandardLayout(int which) 
    {
        ForceRestoreStandardLayout(which);
    }

    /// <returns>Type: System.Void</returns>
    /// <param name="y">Type: System.Boolean</param>
    internal static unsafe void ActivateMainUIWndIfNeeded(bool y) 
    {
      // Passing true forces activation; otherwise the environment byte at offset 148 decides.
      if (((y) || (*((byte*)Env() + 148) != 0)))
      {
        ForceActivateMainUIWnd();
      }
    }

    /// <returns>Type: System.Boolean</returns>
    /// <param name="what">Type: LogEnums</param>
    /// <param name="n">Type: GSys.GSysString</param>
    /// <param name="i">Type: GSys.GSysString</param>
    internal static bool TraceInfoLog(LogEnums what, GSys.GSysString n, GSys.GSysString i) 
    {
        // Returns whatever GQInfoLogItm.TraceInfo reports.
        return Apl.GQInfoLogItm.TraceInfo(what, n, i);
    }

    /// <remarks>
    /// Object = Apl.GMW, Member = CadEvntDispatcher
    /// </remarks>
    /// <returns>Type: GCad.GCadEventDispatcher</returns>
    internal static GCad.GCadEventDispatcher GetCadEvntDispatcher() 
    {
        return Apl.GQ6Static.UIs.MainUI.MainWnd.CadEvntDispatcher;
    }

    /// <remarks>
    /// Object = Apl.GMW, Member = CadViewService
    /// </remarks>
    /// <returns>Type: Apl.GCadViewService</returns>
    internal static Apl.GCadViewService GetCadViewService() 
    {
        return Apl.GQ6Static.UIs.MainUI.MainWnd.CadViewService;
    }

    /// <returns>Type: KQBaseIpState *</returns>
    internal static unsafe KQBaseIpState* MainIpState() 
    {
        // Returns the raw state pointer held by MainIpXE; it is the kind of block the SetLevelType
        // and flag helpers above write into.
        return Apl.GQ6Static.MainIpXE.BaseIpState;
    }

    /// <returns>Type: System.UInt32</returns>
    /// <param name="a">Type: ay *</param>
    internal static unsafe uint AyIndexFromStart(ay* a) 
    {
      // Forwards to StringArrayTruncate with 0 and returns its result.
      return StringArrayTruncate(a ,0);
    }

    /// <returns>Type: System.UInt32</returns>
    /// <param name="a">Type: az *</param>
    internal static unsafe uint AzCapacity(az* a) 
    {
      // Reads +8, the offset the resize routines use for capacity.
      return *(uint*)((byte*)a + 8);
    }

    internal static void InitSqrt2C() 
    {
      // Stores sqrt(2) in vkr, the C counterpart of vgj and vip.
      vkr = Math.Sqrt(2);
    }

    internal static void InitSqrt3C() 
    {
      vke = Math.Sqrt(3);
    }

    internal static void InitInvSqrt2C() 
    {
      // Reads vkr, so it must run after InitSqrt2C; with vkr still 0.0 the result is infinity.
      vkp = (1.0 / vkr);
    }

    internal static void InitSingleConstC1() 
    {
      // Narrows vln to float; values outside float range become infinity.
      vkk = unchecked((float)vln);
    }

    internal static void InitSingleConstC2() 
    {
      vkg = unchecked((float)vlk);
    }

    internal static void InitSingleConstC3() 
    {
      vlp = unchecked((float)vjw);
    }

    internal static void InitSingleConstC4() 
    {
      vka = unchecked((float)vkw);
    }

    internal static void InitSingleConstC5() 
    {
      // A plain copy of vkh.
      vki = vkh;
    }

    internal static void InitPerMinuteConstC1() 
    {
      // Computes vlk / 60; the next initializer stores the same value in vkm.
      vkb = (vlk * (1.0 / 60));
    }

    internal static void InitPerMinuteConstC2() 
    {
      vkm = (vlk * (1.0 / 60));
    }

    /// <returns>Type: KBaseEnv.LanguageId</returns>
    /// <param name="b">Type: KString *</param>
    internal static unsafe KBaseEnv.LanguageId CanonicalLanguage(KString* b) 
    {
      int t0;
      int j;

      // Reads j from offset 20 of aqmf and passes aqmf, reinterpreted as a KString, together with
      // b, j and 1 to bgry.
      j = *(int*)((byte*)aqmf + 20);
      t0 = (int)bgry((KString*)aqmf ,b ,(uint)j ,1);
      // A zero result from bgry is replaced by 2, so this method never returns LanguageId 0.
      if ((t0 == 0))
      {
        t0 = 2;
      }

      return (KBaseEnv.LanguageId)(t0);
    }

    /// <remarks>
    /// Field getter
    /// </remarks>
    /// <returns>Type: KBaseEnv.LanguageId</returns>
    /// <param name="a">Type: KBaseEnv *</param>
    internal static unsafe KBaseEnv.LanguageId GetLanguage(KBaseEnv* a) 
    {
      // The language id is kept as an int at offset 136.
      return (KBaseEnv.LanguageId)(*(int*)((byte*)a + 136));
    }

    /// <remarks>
    /// Field setter
    /// </remarks>
    /// <param name="a">Type: KBaseEnv *</param>
    /// <param name="id">Type: KBaseEnv.LanguageId</param>
    internal static unsafe void SetLanguage(KBaseEnv* a, KBaseEnv.LanguageId id) 
    {
      *(int*)((byte*)a + 136) = ((int)(id));

      // The id is stored first, then bafk receives it together with the KString embedded at offset
      // 24 of the same KBaseEnv.
      bafk(id ,(KString*)((byte*)a + 24));
    }

    /// <returns>Type: System.Boolean</returns>
    internal static bool ShowPressKeyForm() 
    {
      // Calls SignalAttention before the form opens. The result is false only when the form
      // returns Abort; any other result counts as true.
      SignalAttention();
      return (GetMainWnd().ShowPressKeyForm() != DialogResult.Abort);
    }

    /// <returns>Type: System.Void</returns>
    /// <param name="s">Type: KString *</param>
    internal static unsafe void AddToKInfoText(KString* s) 
    {
        // Passes the KString pointer through to MainUI unchanged.
        GetMainUI().AddToKInfoText(s);
    }

    /// <returns>Type: System.Void</returns>
    /// <param name="s">Type: KString *</param>
    internal static unsafe void ApnToKInfoText(KString* s) 
    {
        GetMainUI().ApnToKInfoText(s);
    }

    /// <returns>Type: System.Void</returns>
    internal static void ClearKInfoText() 
    {
        GetMainUI().ClearKInfoText();
    }

    /// <returns>Type: System.Void</returns>
    internal static void ShowKInfoText() 
    {
        GetMainUI().ShowKInfoText();
    }

    /// <returns>Type: System.Boolean</returns>
    internal static bool ShowKInfoTextAndWait() 
    {
      // Shows the info text first, then waits on the same press-key form as ShowPressKeyForm.
      GetMainUI().ShowKInfoText();
      SignalAttention();
      return (GetMainWnd().ShowPressKeyForm() != DialogResult.Abort);
    }

    /// <returns>Type: System.Void</returns>
    /// <param name="txtnam">Type: DBs.KQName *</param>
    internal static unsafe void DisplayInfoText(DBs.KQName* txtnam) 
    {
        // Delegates to the main window's name-based DisplayInfoText overload.
        GetMainWnd().DisplayInfoText(txtnam);
    }

    /// <returns>Type: System.Void</returns>
    /// <param name="n">Type: KString *</param>
    /// <param name="i">Type: System.Int32</param>
    internal static unsafe void InfoEvent(DBs.DBsU c, DBs.TypeId.QDaTy t, KString* n, int i) 
    {
        // Passes all four arguments straight to the main window.
        GetMainWnd().DisplayInfoText(c ,t ,n ,i);
    }

    /// <returns>Type: System.Boolean</returns>
    /// <param name="n">Type: KString *</param>
    /// <param name="ttl">Type: KString *</param>
    /// <param name="sc">Type: ErrSevCode</param>
    internal static unsafe bool YesNoEvent(DBs.DBsU c, DBs.TypeId.QDaTy t, KString* n, int i, KString* ttl, ErrSevCode sc) 
    {
        // The window's answer is returned as is.
        return GetMainWnd().YesNoEvent(c ,t ,n ,i ,ttl ,sc);
    }

    /// <returns>Type: System.Boolean</returns>
    /// <param name="s">Type: KString *</param>
    /// <param name="n">Type: KString *</param>
    /// <param name="ttl">Type: KString *</param>
    /// <param name="sc">Type: ErrSevCode</param>
    internal static unsafe bool TextInputEvent(KString* s, DBs.DBsU c, DBs.TypeId.QDaTy t, KString* n, int i, KString* ttl, ErrSevCode sc) 
    {
        // Forwards to the main window's TextInputEvent.
        return GetMainWnd().TextInputEvent(s ,c ,t ,n ,i ,ttl);
    }

    /// <returns>Type: System.Boolean</returns>
    /// <param name="name">Type: DBs.KQName *</param>
    internal static unsafe bool GetNameFromUser(DBs.KQName* name) 
    {
        // Passes 0 as the second argument.
        return GetMainWnd().GetNameFromUser(name ,0);
    }

    /// <returns>Type: System.Void</returns>
    /// <param name="n">Type: KString *</param>
    /// <param name="i">Type: System.Int32</param>
    internal static unsafe void InfoEvent(KString* n, int i) 
    {
        // Fills in the fixed values -1 and 25 for the object and type arguments; the same pair is
        // used by ReqString and ReqR8Value.
        GetMainWnd().DisplayInfoText((DBs.DBsU)(-1) ,(DBs.TypeId.QDaTy)25 ,n ,i);
    }

    /// <returns>Type: System.Boolean</returns>
    /// <param name="s">Type: KString *</param>
    /// <param name="d">Type: KString *</param>
    /// <param name="n">Type: KString *</param>
    internal static unsafe bool ReqString(KString* s, KString* d, KString* n, int i) 
    {
      // bheh(PlS()) runs before the dialog; ReqR8Value and AnswerYesOrNo do the same.
      bheh(PlS());
      return GetMainWnd().ReqString(s ,d ,(DBs.DBsU)(-1) ,(DBs.TypeId.QDaTy)25, n, i);
    }

    /// <returns>Type: System.Boolean</returns>
    /// <param name="v">Type: System.Double *</param>
    /// <param name="d">Type: System.Double</param>
    /// <param name="n">Type: KString *</param>
    /// <param name="i">Type: System.Int32</param>
    internal static unsafe bool ReqR8Value(double* v, double d, KString* n, int i) 
    {
      bheh(PlS());
      // d and the pointer v go to the window unchanged; the returned bool comes from the window.
      return GetMainWnd().ReqR8Value(v ,d ,(DBs.DBsU)(-1) ,(DBs.TypeId.QDaTy)25 ,n ,i);
    }

    /// <returns>Type: System.Boolean</returns>
    internal static unsafe bool AnswerYesOrNo(KString* t, KString* b) 
    {
      bheh(PlS());
      // Shows the dialog with severity code 3. Only DialogResult.Yes yields true, so closing the
      // dialog counts as no.
      return (GetMainWnd().YesNoForm.Show(t ,b ,(ErrSevCode)3) == DialogResult.Yes);
    }

    /// <returns>Type: System.Void</returns>
    /// <param name="cadclr">Type: System.Boolean</param>
    internal static void ResetMainUI(bool cadclr) 
    {
      var mw = GetMainWnd();

      if (cadclr)
      {
        // When cadclr is set, views and documents are cleared first, with false passed to
        // ClearViewsAndDocs.
        mw.CadViewService.ClearViewsAndDocs(false);
      }

      // Activation runs before the window reset.
      ForceActivateMainUIWnd();
      mw.ResetMainWindow();
    }

    /// <returns>Type: System.Void</returns>
    internal static void ShowAndLockLayout(int which, int lyo) 
    {
      var mw = GetMainWnd();
      // The layout is shown first and locked afterwards.
      mw.ShowLayout(which ,lyo);
      mw.LockLayout(true);
    }

    /// <returns>Type: System.Void</returns>
    internal static void UnLockLayoutAndRestore(int which) 
    {
      // The layout is unlocked before restoring; the restore may also activate the main window.
      GetMainWnd().LockLayout(false);
      RestoreStandardLayout(which);
    }

    /// <returns>Type: System.Boolean</returns>
    internal static bool UsrInteruptFlagSet() 
    {
        // Reads the interrupt flag kept by GQIpXE.
        return Apl.GQIpXE.UsrInteruptFlagSet();
    }

    /// <returns>Type: System.Void</returns>
    internal static void SetUsrInteruptFlag() 
    {
        // Sets the same flag that UsrInteruptFlagSet reads.
        Apl.GQIpXE.SetUsrInteruptFlag();
    }

    /// <returns>Type: System.Boolean</returns>
    /// <param name="n">Type: KString *</param>
    /// <param name="i">Type: KString *</param>
    internal static unsafe bool TraceAlways(KString* n, KString* i) 
    {
      // Traces with LogEnums 0.
      return TraceInfo(((LogEnums)(0)) ,n ,i);
    }

    /// <returns>Type: System.Void</returns>
    /// <param name="cid">Type: DrareNoClassId</param>
    /// <param name="fep">Type: System.Int32</param>
    /// <param name="s">Type: System.Byte *</param>
    internal static unsafe void LogFatalError(DrareNoClassId cid, int fep, byte* s) 
    {
        // The class id is passed as a plain int.
        GetSysStatic().LogFatalError((int)cid ,fep ,s);
    }

    /// <returns>Type: System.Int32</returns>
    internal static int TotalManagedMemory() 
    {
      // GetTotalMemory(true) forces a collection and waits for it, so this call can be slow.
      // Casting the long result to int cannot represent more than int.MaxValue bytes.
      return ((int)(System.GC.GetTotalMemory(true)));
    }

    /// <summary>
    /// Return the number of hours since the 32-bit tick count wrapped round or computer was rebooted.
    /// </summary>
    /// <returns>Type: System.Double</returns>
    internal static double HoursSinceReboot() 
    {
      // Environment.TickCount counts milliseconds as an int and turns negative after int.MaxValue
      // ms (about 24.9 days). Adding 4294967295 moves negative values back up; for example, -1
      // becomes 4294967294 ms, about 1193.05 hours.
      double ticks = Environment.TickCount;
      if ((ticks < 0))
        ticks += (((double)int.MaxValue) - (int.MinValue));
      // Divides by 3,600,000 ms per hour, so 7,200,000 ticks gives 2.0.
      return ticks/3600000.0;
    }

    /// <returns>Type: System.Void</returns>
    /// <param name="th">Type: KTriHedron *</param>
    internal static unsafe void UpdDMECsyTriHedron(KTriHedron* th) 
    {
        // Forwards the trihedron pointer to the CAD view service.
        GetCadViewService().UpdDMECsyTriHedron(th);
    }

    /// <returns>Type: System.Boolean</returns>
    /// <param name="vt">Type: KVisuTool *</param>
    internal static unsafe bool ShowSimpleTool(KVisuTool* vt) 
    {
      // Returns the service's result for showing the tool.
      return GetCadViewService().ShowSimpleTool(vt);
    }

    /// <returns>Type: System.Void</returns>
    internal static void HideSimpleTool() 
    {
        // Forwards to the CAD view service.
        GetCadViewService().HideSimpleTool();
    }

    /// <returns>Type: System.Boolean</returns>
    internal static bool CadDocVisible() 
    {
        // Reports the CAD view service's answer.
        return GetCadViewService().CadDocVisible();
    }
}
