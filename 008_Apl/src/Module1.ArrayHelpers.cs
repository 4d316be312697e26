/*
 * Manages growable, 1-based arrays kept in raw memory records: the count is at offset 4, the
 * capacity at offset 8, the growth step at offset 12 and the data pointer at offset 16. The
 * Reserve and SetLength helpers grow a record through the matching Resize routine, and the Copy
 * helpers validate a source range, grow the target, set its count and memmove the elements.
 * Further helpers check and index a doubly linked pointer list, read and write fields at fixed
 * offsets, and fill static constants. Callers must keep each record's fields consistent, because
 * every routine trusts them.
 */
using System;

internal partial class Module1 {
	/// <summary>
	/// Grows only, never shrinks, and leaves the count alone. Returns the capacity after any
	/// growth, which may exceed len because growth rounds up to the step.
	/// </summary>
	internal static unsafe uint ReserveErrorPtrs(bf* a, uint len) {
		if (len > (uint)*(int*)((byte*)a + 8)) {
			ResizeErrorPtrs(a, len);
		}
		return (uint)*(int*)((byte*)a + 8);
	}

	/// <summary>
	/// Unlike the Reserve helpers, this also sets the count to len, even when that shrinks it,
	/// while the buffer keeps its size. Returns the resulting capacity.
	/// </summary>
	internal static unsafe uint SetLengthU4s(bj* a, uint len) {
		if (len > (uint)*(int*)((byte*)a + 8)) {
			ResizeU4s(a, len);
		}
		*(int*)((byte*)a + 4) = (int)len;
		return (uint)*(int*)((byte*)a + 8);
	}

	internal static unsafe uint SetLengthDoubles(bm* a, uint len) {
		if (len > (uint)*(int*)((byte*)a + 8)) {
			ResizeDoubles(a, len);
		}
		*(int*)((byte*)a + 4) = (int)len;
		return (uint)*(int*)((byte*)a + 8);
	}

	internal static unsafe uint SetLengthInts(bt* a, uint len) {
		if (len > (uint)*(int*)((byte*)a + 8)) {
			ResizeInts(a, len);
		}
		*(int*)((byte*)a + 4) = (int)len;
		return (uint)*(int*)((byte*)a + 8);
	}

	internal static unsafe uint ReserveInts(bt* a, uint len) {
		if (len > (uint)*(int*)((byte*)a + 8)) {
			ResizeInts(a, len);
		}
		return (uint)*(int*)((byte*)a + 8);
	}

	internal static unsafe uint ReserveU4s(bj* a, uint len) {
		if (len > (uint)*(int*)((byte*)a + 8)) {
			ResizeU4s(a, len);
		}
		return (uint)*(int*)((byte*)a + 8);
	}

	internal static unsafe uint ReserveDoubles(bm* a, uint len) {
		if (len > (uint)*(int*)((byte*)a + 8)) {
			ResizeDoubles(a, len);
		}
		return (uint)*(int*)((byte*)a + 8);
	}

	/// <summary>
	/// On a tie it returns b, which equals a.
	/// </summary>
	internal static uint MaxU4(uint a, uint b) {
		uint result;
		if (a > b) {
			result = a;
		} else {
			result = b;
		}
		return result;
	}

	internal static uint MinU4(uint a, uint b) {
		uint result;
		if (a < b) {
			result = a;
		} else {
			result = b;
		}
		return result;
	}

	/// <summary>
	/// Copies count bytes from 1-based sourceFrom in source to 1-based targetTo in target and
	/// returns the target's new count. A len of 0 means "to the end of the source": with a source
	/// count of 10 and sourceFrom 3, count is 10 - 3 + 1 = 8.
	/// </summary>
	internal static unsafe uint CopyBytes(aw* target, aw* source, uint len, uint sourceFrom, uint targetTo) {
		uint sourceCount = (uint)*(int*)((byte*)source + 4);
		uint count;
		if (len == 0u) {
			count = sourceCount - sourceFrom + 1u;
		} else {
			count = len;
		}
		// The last source index read, sourceFrom + count - 1, must not pass the source count.
		// Otherwise the range error is reported.
		if (sourceFrom + count - 1u > sourceCount) {
			LogFatalError((DrareNoClassId)57483, 2, 0);
		}
		// When nothing is copied, the target count is returned unchanged.
		uint last = (uint)*(int*)((byte*)target + 4);
		if (count > 0u) {
			// The target count becomes exactly the end of the copied range, so an earlier, longer
			// count is cut back to it. For example, targetTo 4 and count 8 give a count of 11.
			last = targetTo + count - 1u;
			if (last > (uint)*(int*)((byte*)target + 8)) {
				ResizeBytes(target, last);
			}
			// If the resize still leaves the capacity below the needed end, a second, capacity
			// error is reported before any write.
			if (last > (uint)*(int*)((byte*)target + 8)) {
				LogFatalError((DrareNoClassId)57355, 2, 0);
			}
			*(int*)((byte*)target + 4) = (int)last;
			// The minus one turns 1-based indices into 0-based byte offsets. memmove is used, so
			// overlapping ranges in the same buffer copy correctly.
			memmove((byte*)*(int*)((byte*)target + 16) + targetTo - 1, (byte*)*(int*)((byte*)source + 16) + sourceFrom - 1, count);
		}
		return last;
	}

	/// <summary>
	/// Replaces the buffer with a new allocation sized for len, copies what fits and frees the old
	/// one. A request below the capacity shrinks to exactly len. Any other request rounds up to a
	/// multiple of the step at offset 12 and is never below one step.
	/// </summary>
	internal static unsafe void ResizeBytes(aw* a, uint len) {
		byte* oldData = (byte*)*(int*)((byte*)a + 16);
		byte* newData = null;
		uint newCapacity = 0u;
		if (len < (uint)*(int*)((byte*)a + 8)) {
			// A len of 0 allocates nothing, so the record ends with a null data pointer and a
			// capacity of 0 after the old block is freed.
			if (len > 0u) {
				newCapacity = len;
				uint count = (uint)*(int*)((byte*)a + 4);
				// Only min(len, count) bytes survive a shrink. The count field itself is not
				// changed here.
				uint kept = len < count ? len : count;
				newData = (byte*)@new(len);
				for (uint k = 0u; k < kept; k++) {
					newData[k] = oldData[k];
				}
			}
			delete(oldData);
		} else {
			uint step = (uint)*(int*)((byte*)a + 12);
			// Rounding example with a step of 8: len 13 gives (13 / 8 + 1) * 8 = 16, len 16 stays
			// 16, and len 5 rounds to 8.
			uint rounded = len % step == 0u ? len : (len / step + 1u) * step;
			newCapacity = step > rounded ? step : rounded;
			newData = (byte*)@new(newCapacity);
			uint count = (uint)*(int*)((byte*)a + 4);
			for (uint k = 0u; k < count; k++) {
				newData[k] = oldData[k];
			}
			delete(oldData);
		}
		*(int*)((byte*)a + 16) = (int)newData;
		*(int*)((byte*)a + 8) = (int)newCapacity;
	}

	/// <summary>
	/// Same range rules as CopyBytes, but for 4-byte elements. Offsets are index * 4 - 4, so
	/// targetTo 3 starts at byte 8, and count &lt;&lt; 2 is the byte length.
	/// </summary>
	internal static unsafe uint CopyStringPtrs(az* target, az* source, uint len, uint sourceFrom, uint targetTo) {
		uint sourceCount = (uint)*(int*)((byte*)source + 4);
		uint count;
		if (len == 0u) {
			count = sourceCount - sourceFrom + 1u;
		} else {
			count = len;
		}
		if (sourceFrom + count - 1u > sourceCount) {
			LogFatalError((DrareNoClassId)57483, 2, 0);
		}
		uint last = (uint)*(int*)((byte*)target + 4);
		if (count > 0u) {
			last = targetTo + count - 1u;
			if (last > (uint)*(int*)((byte*)target + 8)) {
				ResizeStringPtrs(target, last);
			}
			if (last > (uint)*(int*)((byte*)target + 8)) {
				LogFatalError((DrareNoClassId)57355, 2, 0);
			}
			*(int*)((byte*)target + 4) = (int)last;
			memmove((byte*)*(int*)((byte*)target + 16) + targetTo * 4u - 4, (byte*)*(int*)((byte*)source + 16) + sourceFrom * 4u - 4, count << 2);
		}
		return last;
	}

	internal static unsafe void ResizeStringPtrs(az* a, uint len) {
		int* oldData = (int*)*(int*)((byte*)a + 16);
		int* newData = null;
		uint newCapacity = 0u;
		if (len < (uint)*(int*)((byte*)a + 8)) {
			if (len > 0u) {
				newCapacity = len;
				uint count = (uint)*(int*)((byte*)a + 4);
				uint kept = len < count ? len : count;
				// The byte size is len * 4 when that fits in a uint. Larger values are clamped to
				// uint.MaxValue instead of wrapping to a small size.
				newData = (int*)@new(len <= 0x3FFFFFFFu ? len << 2 : uint.MaxValue);
				for (uint k = 0u; k < kept; k++) {
					newData[k] = oldData[k];
				}
			}
			delete(oldData);
		} else {
			// The growth path is the same as ResizeBytes, but the allocation is capacity * 4
			// bytes, clamped as on the shrink path.
			uint step = (uint)*(int*)((byte*)a + 12);
			uint rounded = len % step == 0u ? len : (len / step + 1u) * step;
			newCapacity = step > rounded ? step : rounded;
			newData = (int*)@new(newCapacity <= 0x3FFFFFFFu ? newCapacity << 2 : uint.MaxValue);
			uint count = (uint)*(int*)((byte*)a + 4);
			for (uint k = 0u; k < count; k++) {
				newData[k] = oldData[k];
			}
			delete(oldData);
		}
		*(int*)((byte*)a + 16) = (int)newData;
		*(int*)((byte*)a + 8) = (int)newCapacity;
	}

	/// <summary>
	/// The element array is a record embedded at offset 8 of each set, so all counts and data come
	/// from there. A bad source range reports the code 57486 with 6, not the generic range error.
	/// </summary>
	internal static unsafe uint CopyStringSetItems(ay* target, ay* source, uint len, uint sourceFrom, uint targetTo) {
		az* targetItems = (az*)((byte*)target + 8);
		az* sourceItems = (az*)((byte*)source + 8);
		uint sourceCount = (uint)*(int*)((byte*)sourceItems + 4);
		uint count;
		if (len == 0u) {
			count = sourceCount - sourceFrom + 1u;
		} else {
			count = len;
		}
		if (sourceFrom + count - 1u > sourceCount) {
			LogFatalError((DrareNoClassId)57486, 6, 0);
		}
		uint last = (uint)*(int*)((byte*)targetItems + 4);
		if (count > 0u) {
			last = targetTo + count - 1u;
			if (last > (uint)*(int*)((byte*)targetItems + 8)) {
				ResizeStringPtrs(targetItems, last);
			}
			if (last > (uint)*(int*)((byte*)targetItems + 8)) {
				LogFatalError((DrareNoClassId)57355, 2, 0);
			}
			*(int*)((byte*)targetItems + 4) = (int)last;
			memmove((byte*)*(int*)((byte*)targetItems + 16) + targetTo * 4u - 4, (byte*)*(int*)((byte*)sourceItems + 16) + sourceFrom * 4u - 4, count << 2);
		}
		return last;
	}

	/// <summary>
	/// 8-byte elements: offsets are index * 8 - 8 and the length is count &lt;&lt; 3. Growth of the
	/// target is handed to arlm, and the capacity is checked again after that call.
	/// </summary>
	internal static unsafe uint CopyEightByteItems(ba* target, ba* source, uint len, uint sourceFrom, uint targetTo) {
		uint sourceCount = (uint)*(int*)((byte*)source + 4);
		uint count;
		if (len == 0u) {
			count = sourceCount - sourceFrom + 1u;
		} else {
			count = len;
		}
		if (sourceFrom + count - 1u > sourceCount) {
			LogFatalError((DrareNoClassId)57483, 2, 0);
		}
		uint last = (uint)*(int*)((byte*)target + 4);
		if (count > 0u) {
			last = targetTo + count - 1u;
			if (last > (uint)*(int*)((byte*)target + 8)) {
				arlm(target, last);
			}
			if (last > (uint)*(int*)((byte*)target + 8)) {
				LogFatalError((DrareNoClassId)57355, 2, 0);
			}
			*(int*)((byte*)target + 4) = (int)last;
			memmove((byte*)*(int*)((byte*)target + 16) + targetTo * 8u - 8, (byte*)*(int*)((byte*)source + 16) + sourceFrom * 8u - 8, count << 3);
		}
		return last;
	}

	/// <summary>
	/// Checks the list's links: the head at offset 4, the tail at offset 8, and in each node the
	/// previous pointer at 4 and the next pointer at 8. An empty list, with a null head, passes
	/// without checks.
	/// </summary>
	internal static unsafe void CheckPtrList(bd* list) {
		bd.KLPtr* first = (bd.KLPtr*)*(int*)((byte*)list + 4);
		if (first != null) {
			for (bd.KLPtr* walk = first; walk != null; walk = (bd.KLPtr*)*(int*)((byte*)walk + 8)) {
			}
			bd.KLPtr* node = first;
			bd.KLPtr* last = first;
			// The head must have no previous node (error 1).
			if (*(int*)((byte*)first + 4) != 0) {
				LogFatalError((DrareNoClassId)57491, 1, 0);
			}
			// With a single node the loop is skipped, so last stays at the head and the tail must
			// equal the head.
			if (*(int*)((byte*)first + 8) != 0) {
				do {
					last = node;
					bd.KLPtr* previous = (bd.KLPtr*)*(int*)((byte*)node + 4);
					bd.KLPtr* next = (bd.KLPtr*)*(int*)((byte*)node + 8);
					// Each neighbour must point back: previous.next must equal node (error 2) and
					// next.previous must equal node (error 3).
					if (previous != null && (bd.KLPtr*)*(int*)((byte*)previous + 8) != node) {
						LogFatalError((DrareNoClassId)57491, 2, 0);
					}
					if (next != null && (bd.KLPtr*)*(int*)((byte*)next + 4) != node) {
						LogFatalError((DrareNoClassId)57491, 3, 0);
					}
					node = next;
				} while (node != null);
			}
			// The last node reached by following next pointers must be the recorded tail (error
			// 4).
			if (last != (bd.KLPtr*)*(int*)((byte*)list + 8)) {
				LogFatalError((DrareNoClassId)57491, 4, 0);
			}
		}
	}

	/// <summary>
	/// Counts nodes by walking next pointers from the head, so it costs time in proportion to the
	/// length of the list.
	/// </summary>
	internal static unsafe uint CountPtrList(bd* list) {
		uint count = 0u;
		for (bd.KLPtr* node = (bd.KLPtr*)*(int*)((byte*)list + 4); node != null; node = (bd.KLPtr*)*(int*)((byte*)node + 8)) {
			++count;
		}
		return count;
	}

	/// <summary>
	/// Positive i counts from the head, with 1 as the head. Negative i counts from the tail, with
	/// -1 as the tail and -2 the node before it. Returns null when i runs past either end.
	/// </summary>
	internal static unsafe bd.KLPtr* GetPtrListNode(bd* list, int i) {
		bd.KLPtr* node;
		// After reporting an index of 0, control falls through to the tail-side walk, whose loop
		// does not run for 0, so the tail is returned.
		if (i == 0) {
			LogFatalError((DrareNoClassId)57491, 1, 0);
		} else if (i > 0) {
			node = (bd.KLPtr*)*(int*)((byte*)list + 4);
			for (int k = 1; k < i && node != null; k++) {
				node = (bd.KLPtr*)*(int*)((byte*)node + 8);
			}
			return node;
		}
		node = (bd.KLPtr*)*(int*)((byte*)list + 8);
		for (int k = -1; k > i && node != null; k--) {
			node = (bd.KLPtr*)*(int*)((byte*)node + 4);
		}
		return node;
	}

	/// <summary>
	/// Same contract as CopyStringPtrs, with growth through ResizeErrorPtrs.
	/// </summary>
	internal static unsafe uint CopyErrorPtrs(bf* target, bf* source, uint len, uint sourceFrom, uint targetTo) {
		uint sourceCount = (uint)*(int*)((byte*)source + 4);
		uint count;
		if (len == 0u) {
			count = sourceCount - sourceFrom + 1u;
		} else {
			count = len;
		}
		if (sourceFrom + count - 1u > sourceCount) {
			LogFatalError((DrareNoClassId)57483, 2, 0);
		}
		uint last = (uint)*(int*)((byte*)target + 4);
		if (count > 0u) {
			last = targetTo + count - 1u;
			if (last > (uint)*(int*)((byte*)target + 8)) {
				ResizeErrorPtrs(target, last);
			}
			if (last > (uint)*(int*)((byte*)target + 8)) {
				LogFatalError((DrareNoClassId)57355, 2, 0);
			}
			*(int*)((byte*)target + 4) = (int)last;
			memmove((byte*)*(int*)((byte*)target + 16) + targetTo * 4u - 4, (byte*)*(int*)((byte*)source + 16) + sourceFrom * 4u - 4, count << 2);
		}
		return last;
	}

	/// <summary>
	/// Same policy as the other Resize routines for 4-byte elements: a shrink to exactly len, or
	/// growth rounded up to the step, with the byte size clamped at uint.MaxValue.
	/// </summary>
	internal static unsafe void ResizeErrorPtrs(bf* a, uint len) {
		int* oldData = (int*)*(int*)((byte*)a + 16);
		int* newData = null;
		uint newCapacity = 0u;
		if (len < (uint)*(int*)((byte*)a + 8)) {
			if (len > 0u) {
				newCapacity = len;
				uint count = (uint)*(int*)((byte*)a + 4);
				uint kept = len < count ? len : count;
				newData = (int*)@new(len <= 0x3FFFFFFFu ? len << 2 : uint.MaxValue);
				for (uint k = 0u; k < kept; k++) {
					newData[k] = oldData[k];
				}
			}
			delete(oldData);
		} else {
			uint step = (uint)*(int*)((byte*)a + 12);
			uint rounded = len % step == 0u ? len : (len / step + 1u) * step;
			newCapacity = step > rounded ? step : rounded;
			newData = (int*)@new(newCapacity <= 0x3FFFFFFFu ? newCapacity << 2 : uint.MaxValue);
			uint count = (uint)*(int*)((byte*)a + 4);
			for (uint k = 0u; k < count; k++) {
				newData[k] = oldData[k];
			}
			delete(oldData);
		}
		*(int*)((byte*)a + 16) = (int)newData;
		*(int*)((byte*)a + 8) = (int)newCapacity;
	}

	/// <summary>
	/// Same contract as the other 4-byte copies, with growth through ResizeU4s.
	/// </summary>
	internal static unsafe uint CopyU4s(bj* target, bj* source, uint len, uint sourceFrom, uint targetTo) {
		uint sourceCount = (uint)*(int*)((byte*)source + 4);
		uint count;
		if (len == 0u) {
			count = sourceCount - sourceFrom + 1u;
		} else {
			count = len;
		}
		if (sourceFrom + count - 1u > sourceCount) {
			LogFatalError((DrareNoClassId)57483, 2, 0);
		}
		uint last = (uint)*(int*)((byte*)target + 4);
		if (count > 0u) {
			last = targetTo + count - 1u;
			if (last > (uint)*(int*)((byte*)target + 8)) {
				ResizeU4s(target, last);
			}
			if (last > (uint)*(int*)((byte*)target + 8)) {
				LogFatalError((DrareNoClassId)57355, 2, 0);
			}
			*(int*)((byte*)target + 4) = (int)last;
			memmove((byte*)*(int*)((byte*)target + 16) + targetTo * 4u - 4, (byte*)*(int*)((byte*)source + 16) + sourceFrom * 4u - 4, count << 2);
		}
		return last;
	}

	/// <summary>
	/// Growth rounds up to the step. Shrinking keeps min(len, count) elements, and the allocation
	/// size is clamped rather than wrapped.
	/// </summary>
	internal static unsafe void ResizeU4s(bj* a, uint len) {
		uint* oldData = (uint*)*(int*)((byte*)a + 16);
		uint* newData = null;
		uint newCapacity = 0u;
		if (len < (uint)*(int*)((byte*)a + 8)) {
			if (len > 0u) {
				newCapacity = len;
				uint count = (uint)*(int*)((byte*)a + 4);
				uint kept = len < count ? len : count;
				newData = (uint*)@new(len <= 0x3FFFFFFFu ? len << 2 : uint.MaxValue);
				for (uint k = 0u; k < kept; k++) {
					newData[k] = oldData[k];
				}
			}
			delete(oldData);
		} else {
			uint step = (uint)*(int*)((byte*)a + 12);
			uint rounded = len % step == 0u ? len : (len / step + 1u) * step;
			newCapacity = step > rounded ? step : rounded;
			newData = (uint*)@new(newCapacity <= 0x3FFFFFFFu ? newCapacity << 2 : uint.MaxValue);
			uint count = (uint)*(int*)((byte*)a + 4);
			for (uint k = 0u; k < count; k++) {
				newData[k] = oldData[k];
			}
			delete(oldData);
		}
		*(int*)((byte*)a + 16) = (int)newData;
		*(int*)((byte*)a + 8) = (int)newCapacity;
	}

	/// <summary>
	/// The target's data pointer is read only after arkc runs with the source count, so the copy
	/// uses whatever buffer is in place after that call.
	/// </summary>
	internal static unsafe void AssignU4s(bg* target, bg* source) {
		uint count = (uint)*(int*)((byte*)source + 4);
		arkc(target, count);
		if (count > 0u) {
			uint* targetData = (uint*)*(int*)((byte*)target + 16);
			uint* sourceData = (uint*)*(int*)((byte*)source + 16);
			for (uint k = 0u; k < count; k++) {
				targetData[k] = sourceData[k];
			}
		}
	}

	/// <summary>
	/// Same range rules, with 8-byte elements: offsets are index * 8 - 8 and the length is count
	/// &lt;&lt; 3.
	/// </summary>
	internal static unsafe uint CopyDoubles(bm* target, bm* source, uint len, uint sourceFrom, uint targetTo) {
		uint sourceCount = (uint)*(int*)((byte*)source + 4);
		uint count;
		if (len == 0u) {
			count = sourceCount - sourceFrom + 1u;
		} else {
			count = len;
		}
		if (sourceFrom + count - 1u > sourceCount) {
			LogFatalError((DrareNoClassId)57483, 2, 0);
		}
		uint last = (uint)*(int*)((byte*)target + 4);
		if (count > 0u) {
			last = targetTo + count - 1u;
			if (last > (uint)*(int*)((byte*)target + 8)) {
				ResizeDoubles(target, last);
			}
			if (last > (uint)*(int*)((byte*)target + 8)) {
				LogFatalError((DrareNoClassId)57355, 2, 0);
			}
			*(int*)((byte*)target + 4) = (int)last;
			memmove((byte*)*(int*)((byte*)target + 16) + targetTo * 8u - 8, (byte*)*(int*)((byte*)source + 16) + sourceFrom * 8u - 8, count << 3);
		}
		return last;
	}

	internal static unsafe void ResizeDoubles(bm* a, uint len) {
		double* oldData = (double*)*(int*)((byte*)a + 16);
		double* newData = null;
		uint newCapacity = 0u;
		if (len < (uint)*(int*)((byte*)a + 8)) {
			if (len > 0u) {
				newCapacity = len;
				uint count = (uint)*(int*)((byte*)a + 4);
				uint kept = len < count ? len : count;
				// The clamp limit is 0x1FFFFFFF here, because each element takes 8 bytes (a shift
				// of 3).
				newData = (double*)@new(len <= 0x1FFFFFFFu ? len << 3 : uint.MaxValue);
				for (uint k = 0u; k < kept; k++) {
					newData[k] = oldData[k];
				}
			}
			delete(oldData);
		} else {
			uint step = (uint)*(int*)((byte*)a + 12);
			uint rounded = len % step == 0u ? len : (len / step + 1u) * step;
			newCapacity = step > rounded ? step : rounded;
			newData = (double*)@new(newCapacity <= 0x1FFFFFFFu ? newCapacity << 3 : uint.MaxValue);
			uint count = (uint)*(int*)((byte*)a + 4);
			for (uint k = 0u; k < count; k++) {
				newData[k] = oldData[k];
			}
			delete(oldData);
		}
		*(int*)((byte*)a + 16) = (int)newData;
		*(int*)((byte*)a + 8) = (int)newCapacity;
	}

	/// <summary>
	/// As in AssignU4s, the target pointer is read after arkh runs with the source count.
	/// </summary>
	internal static unsafe void AssignDoubles(bk* target, bk* source) {
		uint count = (uint)*(int*)((byte*)source + 4);
		arkh(target, count);
		if (count > 0u) {
			double* targetData = (double*)*(int*)((byte*)target + 16);
			double* sourceData = (double*)*(int*)((byte*)source + 16);
			for (uint k = 0u; k < count; k++) {
				targetData[k] = sourceData[k];
			}
		}
	}

	/// <summary>
	/// Same contract as the other 4-byte copies, with growth through ResizeInts.
	/// </summary>
	internal static unsafe uint CopyInts(bt* target, bt* source, uint len, uint sourceFrom, uint targetTo) {
		uint sourceCount = (uint)*(int*)((byte*)source + 4);
		uint count;
		if (len == 0u) {
			count = sourceCount - sourceFrom + 1u;
		} else {
			count = len;
		}
		if (sourceFrom + count - 1u > sourceCount) {
			LogFatalError((DrareNoClassId)57483, 2, 0);
		}
		uint last = (uint)*(int*)((byte*)target + 4);
		if (count > 0u) {
			last = targetTo + count - 1u;
			if (last > (uint)*(int*)((byte*)target + 8)) {
				ResizeInts(target, last);
			}
			if (last > (uint)*(int*)((byte*)target + 8)) {
				LogFatalError((DrareNoClassId)57355, 2, 0);
			}
			*(int*)((byte*)target + 4) = (int)last;
			memmove((byte*)*(int*)((byte*)target + 16) + targetTo * 4u - 4, (byte*)*(int*)((byte*)source + 16) + sourceFrom * 4u - 4, count << 2);
		}
		return last;
	}

	internal static unsafe void ResizeInts(bt* a, uint len) {
		int* oldData = (int*)*(int*)((byte*)a + 16);
		int* newData = null;
		uint newCapacity = 0u;
		if (len < (uint)*(int*)((byte*)a + 8)) {
			if (len > 0u) {
				newCapacity = len;
				uint count = (uint)*(int*)((byte*)a + 4);
				uint kept = len < count ? len : count;
				newData = (int*)@new(len <= 0x3FFFFFFFu ? len << 2 : uint.MaxValue);
				for (uint k = 0u; k < kept; k++) {
					newData[k] = oldData[k];
				}
			}
			delete(oldData);
		} else {
			uint step = (uint)*(int*)((byte*)a + 12);
			uint rounded = len % step == 0u ? len : (len / step + 1u) * step;
			newCapacity = step > rounded ? step : rounded;
			newData = (int*)@new(newCapacity <= 0x3FFFFFFFu ? newCapacity << 2 : uint.MaxValue);
			uint count = (uint)*(int*)((byte*)a + 4);
			for (uint k = 0u; k < count; k++) {
				newData[k] = oldData[k];
			}
			delete(oldData);
		}
		*(int*)((byte*)a + 16) = (int)newData;
		*(int*)((byte*)a + 8) = (int)newCapacity;
	}

	/// <summary>
	/// As in AssignU4s, the target pointer is read after arkm runs with the source count.
	/// </summary>
	internal static unsafe void AssignInts(br* target, br* source) {
		uint count = (uint)*(int*)((byte*)source + 4);
		arkm(target, count);
		if (count > 0u) {
			int* targetData = (int*)*(int*)((byte*)target + 16);
			int* sourceData = (int*)*(int*)((byte*)source + 16);
			for (uint k = 0u; k < count; k++) {
				targetData[k] = sourceData[k];
			}
		}
	}

	/// <summary>
	/// Zeroes the first two 4-byte fields of the item and nothing beyond them.
	/// </summary>
	internal static unsafe void ClearSortItem(KSortItem* a) {
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
	}

	/// <summary>
	/// Runs only when the byte flag at offset 6 of the set is non-zero. A non-zero result from armo
	/// for b then reports error 57486 with 1.
	/// </summary>
	internal static unsafe void CheckUniqueString(ay* a, KString* b) {
		if (*((byte*)a + 6) != 0) {
			if (armo(a, b) != 0u) {
				LogFatalError((DrareNoClassId)57486, 1, 0);
			}
		}
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsPtrListEmpty(bd* a) {
		return *(int*)((byte*)a + 4) == 0;
	}

	/// <summary>
	/// Returns the count plus one, the index the next appended element would take. The key argument
	/// is not read.
	/// </summary>
	internal static unsafe uint NextErrorIndex(be* a, KErro* key) {
		return (uint)(*(int*)((byte*)a + 4) + 1);
	}

	internal static unsafe uint ErrorPtrCapacity(bf* a) {
		return (uint)*(int*)((byte*)a + 8);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ContainsString(ay* a, KString* key) {
		return armo(a, key) != 0u;
	}

	internal static unsafe KString** StringPtrAt(az* a, uint i) {
		return (KString**)((byte*)*(int*)((byte*)a + 16) + i * 4u - 4);
	}

	internal static unsafe KErro** ErrorPtrAt(bf* a, uint i) {
		return (KErro**)((byte*)*(int*)((byte*)a + 16) + i * 4u - 4);
	}

	internal static unsafe KErro** ErrorPtrRefAt(bf* a, uint i) {
		return (KErro**)((byte*)*(int*)((byte*)a + 16) + i * 4u - 4);
	}

	/// <summary>
	/// Lowers the count by l without touching the buffer or its capacity, and returns the new
	/// count.
	/// </summary>
	internal static unsafe uint ShrinkErrorPtrs(bf* a, uint l) {
		*(int*)((byte*)a + 4) = *(int*)((byte*)a + 4) - (int)l;
		return (uint)*(int*)((byte*)a + 4);
	}

	/// <summary>
	/// Adds one slot at the end, growing through ResizeErrorPtrs, which rounds up to the step, only
	/// when the count would pass the capacity. Returns the slot's 1-based index.
	/// </summary>
	internal static unsafe uint AppendErrorPtrSlot(bf* a) {
		uint newCount = (uint)(*(int*)((byte*)a + 4) + 1);
		if (newCount > (uint)*(int*)((byte*)a + 8)) {
			ResizeErrorPtrs(a, newCount);
		}
		*(int*)((byte*)a + 4) = (int)newCount;
		return newCount;
	}

	internal static void InitSqrt2First() {
		gaw = System.Math.Sqrt(2.0);
	}

	internal static void InitSqrt3First() {
		gai = System.Math.Sqrt(3.0);
	}

	/// <summary>
	/// Reads gaw, so InitSqrt2First must run first. Otherwise this divides by gaw's value as it
	/// stands.
	/// </summary>
	internal static void InitInvSqrt2First() {
		gau = 1.0 / gaw;
	}

	/// <summary>
	/// Narrows a double to float, so precision beyond float is lost.
	/// </summary>
	internal static void InitFloatFirst1() {
		gap = (float)gbx;
	}

	internal static void InitFloatFirst2() {
		gak = (float)gbt;
	}

	internal static void InitFloatFirst3() {
		gbz = (float)gaa;
	}

	internal static void InitFloatFirst4() {
		gae = (float)gbc;
	}

	internal static void InitCopyFirst() {
		gam = gal;
	}

	/// <summary>
	/// Scales gbt by 1/60, so 120.0 becomes 2.0.
	/// </summary>
	internal static void InitPerMinuteFirst1() {
		gaf = gbt * (1.0 / 60.0);
	}

	internal static void InitPerMinuteFirst2() {
		gar = gbt * (1.0 / 60.0);
	}

	/// <summary>
	/// Passes the int field at offset 8 of the argument to bgqa along with value.
	/// </summary>
	internal static unsafe void SetIpArgValue(KQIpArg* arg, int value) {
		bgqa(*(int*)((byte*)arg + 8), value);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ApplyIpArgName(KQIpArg* arg, DBs.KQName* name) {
		bgpa(*(int*)((byte*)arg + 8), *(int*)((byte*)arg + 4), (DBs.KQRAB*)((byte*)arg + 12), name);
		return bgqb(arg);
	}

	internal static unsafe void ReleaseIpArg(KQIpArg* arg) {
	}

	internal static void InitSqrt2Second() {
		gcx = System.Math.Sqrt(2.0);
	}

	internal static void InitSqrt3Second() {
		gcp = System.Math.Sqrt(3.0);
	}

	/// <summary>
	/// Depends on gcx, so it must follow InitSqrt2Second.
	/// </summary>
	internal static void InitInvSqrt2Second() {
		gcv = 1.0 / gcx;
	}

	internal static void InitFloatSecond1() {
		gcs = (float)gdp;
	}

	internal static void InitFloatSecond2() {
		gcr = (float)gdn;
	}

	internal static void InitFloatSecond3() {
		gdr = (float)gci;
	}

	internal static void InitFloatSecond4() {
		gcm = (float)gdc;
	}

	/// <summary>
	/// Gets the name's text from DBsXmlText and parses it with GXmlElement.TopFromString.
	/// </summary>
	internal static unsafe GSys.GXmlElement QNameToXml(DBs.KQName* n) {
		return GSys.GXmlElement.TopFromString(DBsXmlText(n));
	}

	internal static void InitSqrt2Third() {
		gfk = System.Math.Sqrt(2.0);
	}

	internal static void InitSqrt3Third() {
		ger = System.Math.Sqrt(3.0);
	}

	/// <summary>
	/// Depends on gfk, so it must follow InitSqrt2Third.
	/// </summary>
	internal static void InitInvSqrt2Third() {
		gfh = 1.0 / gfk;
	}

	internal static void InitFloatThird1() {
		gfc = (float)ghr;
	}

	internal static void InitFloatThird2() {
		geu = (float)ghg;
	}

	internal static void InitFloatThird3() {
		ght = (float)geb;
	}

	internal static void InitFloatThird4() {
		gei = (float)gfv;
	}

	/// <summary>
	/// Adds CR and LF to the string and keeps a zero byte after them, which is why capacity is
	/// reserved for length + 1. With a count of 5, the length becomes 7, bytes 5 and 6 get 13 and
	/// 10, and byte 7 gets 0. Returns the new length.
	/// </summary>
	internal static unsafe uint AppendNewLine(KString* a) {
		uint length = (uint)(*(int*)((byte*)a + 4) + 2);
		uint needed = length + 1u;
		if (needed > (uint)*(int*)((byte*)a + 8)) {
			// The string record is treated as a byte array record, so growth follows ResizeBytes
			// and rounds up to the step.
			ResizeBytes((aw*)a, needed);
		}
		if (length > (uint)*(int*)((byte*)a + 8)) {
			LogFatalError((DrareNoClassId)57355, 2, 0);
		}
		*(int*)((byte*)a + 4) = (int)length;
		byte* data = (byte*)*(int*)((byte*)a + 16);
		data[length - 2u] = 13;
		data[length - 1u] = 10;
		data[length] = 0;
		return length;
	}

	/// <summary>
	/// Returns the 1-based position kept at offset 24.
	/// </summary>
	internal static unsafe uint StrPosition(KStr* a) {
		return (uint)*(int*)((byte*)a + 24);
	}

	/// <summary>
	/// Stores i as the position and returns the byte at that 1-based index, or 0 once i passes the
	/// count.
	/// </summary>
	internal static unsafe uint StrPosition(KStr* a, uint i) {
		*(int*)((byte*)a + 24) = (int)i;
		byte* data = (byte*)*(int*)((byte*)a + 16);
		uint c;
		if (i > (uint)*(int*)((byte*)a + 4)) {
			c = 0u;
		} else {
			c = data[i - 1u];
		}
		return c;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsTypeCodeDFL(DBs.TypeId.QDaTy t) {
		switch (t) {
		case (DBs.TypeId.QDaTy)68:
		case (DBs.TypeId.QDaTy)70:
		case (DBs.TypeId.QDaTy)76:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Reads the int at offset 24 of the name.
	/// </summary>
	internal static unsafe int NameValue(KName* a) {
		return *(int*)((byte*)a + 24);
	}

	/// <summary>
	/// Only a 0 at offset 44 becomes -1, so calling this twice is harmless. Any other value,
	/// including one already set, is kept.
	/// </summary>
	internal static unsafe void MarkNameIndexUnset(DBs.KQName* a) {
		if (*(int*)((byte*)a + 44) == 0) {
			*(int*)((byte*)a + 44) = -1;
		}
	}
}
