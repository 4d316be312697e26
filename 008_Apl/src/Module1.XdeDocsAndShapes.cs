/*
 * Provides small helpers over native objects laid out at fixed byte offsets. They read and write
 * fields directly, or forward to native routines for handle copy and release, shape destruction,
 * document lookup and geometry transforms. Handles are 4-byte slots holding either a pointer or
 * the sentinel that InitNull writes, and IsNull, IsNotNull and GetAllocator test for that
 * sentinel. The agt, agv and ade lists keep the count at +4, the capacity at +8, the grow step at
 * +12 (agt, agv) and a 1-based data pointer at +16; their Reserve, EnsureCapacity and CopyFrom
 * grow storage before writing the count. The Init* routines fill static constants, and each
 * inverse root must run after the root it divides by.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using DBs;
using OCAS;

internal partial class Module1
{
    /// <summary>
    /// Copies the 4-byte pointer slot from aHandle into handle, then passes the destination to
    /// bgwo, so bgwo sees the new pointer rather than the old one; the destination is returned. The
    /// other handle Assign overloads below follow the same copy-then-bgwo order.
    /// </summary>
    [SpecialName]
    internal unsafe static Handle_AIS_UnsTrihedron* Assign(Handle_AIS_UnsTrihedron* handle, Handle_AIS_UnsTrihedron* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }

    /// <summary>
    /// Views the handle as its common base handle type and passes it to bgwp; nothing else in the
    /// handle is touched here.
    /// </summary>
    internal unsafe static void Release(Handle_AIS_Trihedron* handle)
    {
        bgwp((Handle_Standard_Transient*)handle);
    }

    /// <summary>
    /// Writes the sentinel word that IsNull, IsNotNull and GetAllocator compare against; the
    /// previous slot contents are overwritten without being passed to bgwp.
    /// </summary>
    internal unsafe static Handle_AIS_QdsLines* InitNull(Handle_AIS_QdsLines* handle)
    {
        *(int*)handle = -16973824;
        return handle;
    }

    [SpecialName]
    internal unsafe static Handle_AIS_QdsLines* Assign(Handle_AIS_QdsLines* handle, Handle_AIS_QdsLines* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }

    internal unsafe static void Release(Handle_AIS_QdsLines* handle)
    {
        bgwp((Handle_Standard_Transient*)handle);
    }

    /// <summary>
    /// bgxm always runs first; the block is freed only when bit 0 of flags is set. With flags 1,
    /// bgxm runs and then delete; with flags 0 or 2, only bgxm runs. The original pointer is
    /// returned either way.
    /// </summary>
    internal unsafe static void* DestroyView(KView* view, uint flags)
    {
        bgxm((KOCView*)view);
        if ((flags & 1U) != 0U)
        {
            delete((void*)view);
        }
        return (void*)view;
    }

    /// <summary>
    /// Reads the signed 4-byte count at offset 4 and reinterprets it as unsigned.
    /// </summary>
    internal unsafe static uint Count(KDocPtrAry* docs)
    {
        return (uint)(*(int*)((byte*)docs + 4));
    }

    /// <summary>
    /// The session pointer is reinterpreted as the document array, so that array must start at
    /// offset 0 of the session; the name lookup itself is done by bgxx.
    /// </summary>
    internal unsafe static KOCXDEDoc* GetDoc(KOCXDESession* session, KString* nam)
    {
        return bgxx((KDocPtrAry*)session, nam);
    }

    /// <summary>
    /// Same reinterpretation as the name overload; the index is passed unchanged to bgxw.
    /// </summary>
    internal unsafe static KOCXDEDoc* GetDoc(KOCXDESession* session, uint idx)
    {
        return bgxw((KDocPtrAry*)session, idx);
    }

    /// <summary>
    /// The active document pointer is stored as a 4-byte value at offset 20 of the session and is
    /// returned without any check.
    /// </summary>
    internal unsafe static KOCXDEDoc* GetActiveDoc(KOCXDESession* session)
    {
        return (KOCXDEDoc*)(*(int*)((byte*)session + 20));
    }

    /// <summary>
    /// Uses the same bgxx lookup as GetDoc by name and reports only whether it found something; the
    /// result is marshalled as a 1-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HasDoc(KOCXDESession* session, KString* nam)
    {
        return bgxx((KDocPtrAry*)session, nam) != null;
    }

    /// <summary>
    /// Offset 4 here is the count slot of the document array at offset 0, so this matches Count on
    /// that array.
    /// </summary>
    internal unsafe static uint Count(KOCXDESession* session)
    {
        return (uint)(*(int*)((byte*)session + 4));
    }

    /// <summary>
    /// Bounds are inclusive, with the lower bound at offset 12 and the upper at 16. Lower 1 and
    /// upper 5 give 5; lower 3 and upper 2 give 0, an empty range.
    /// </summary>
    internal unsafe static int RangeLength(acv* range)
    {
        return *(int*)((byte*)range + 16) - *(int*)((byte*)range + 12) + 1;
    }

    internal unsafe static int RangeLength(acx* range)
    {
        return *(int*)((byte*)range + 16) - *(int*)((byte*)range + 12) + 1;
    }

    internal unsafe static uint Count(ade* list)
    {
        return (uint)(*(int*)((byte*)list + 4));
    }

    /// <summary>
    /// Calls awdj only when len exceeds the capacity at offset 8, so this never shrinks. It returns
    /// the capacity read again after any growth.
    /// </summary>
    internal unsafe static uint Reserve(ade* list, uint len)
    {
        if (len > (uint)(*(int*)((byte*)list + 8)))
        {
            awdj(list, len);
        }
        return (uint)(*(int*)((byte*)list + 8));
    }

    internal unsafe static uint Count(ado* list)
    {
        return (uint)(*(int*)((byte*)list + 4));
    }

    internal unsafe static void Release(Handle_KOCDevProjector_HArray1OfSphere* handle)
    {
        bgwp((Handle_Standard_Transient*)handle);
    }

    /// <summary>
    /// Sets the length at offset 4 to zero but keeps the capacity and storage, which lets later
    /// appends reuse the storage; it returns that capacity.
    /// </summary>
    internal unsafe static uint Clear(bm* buffer)
    {
        *(int*)((byte*)buffer + 4) = 0;
        return (uint)(*(int*)((byte*)buffer + 8));
    }

    /// <summary>
    /// Computes the new length first and calls arma only if it exceeds the capacity. The length is
    /// stored after arma, so arma still sees the old length. Example: length 4 and capacity 4 give
    /// 5 &gt; 4, so arma(buffer, 5) runs, the length becomes 5 and 5 is returned. The new slot is
    /// not initialized here.
    /// </summary>
    internal unsafe static uint IncrementLength(bm* buffer)
    {
        uint newLength = (uint)(*(int*)((byte*)buffer + 4)) + 1U;
        bool needsGrow = newLength > (uint)(*(int*)((byte*)buffer + 8));
        if (needsGrow)
        {
            arma(buffer, newLength);
        }
        *(int*)((byte*)buffer + 4) = (int)newLength;
        return newLength;
    }

    internal unsafe static int Length(acv* range)
    {
        return *(int*)((byte*)range + 16) - *(int*)((byte*)range + 12) + 1;
    }

    /// <summary>
    /// Offset 12 is the same lower bound that Length subtracts.
    /// </summary>
    internal unsafe static int Lower(acv* range)
    {
        return *(int*)((byte*)range + 12);
    }

    internal unsafe static int Upper(acv* range)
    {
        return *(int*)((byte*)range + 16);
    }

    /// <summary>
    /// Creates the allocator lazily: the handle lives at offset 8 of the map and is filled only
    /// while it holds the sentinel. The returned pointer is that slot inside the map, so every call
    /// on the same map yields the same handle.
    /// </summary>
    internal unsafe static Handle_NCollection_BaseAllocator* GetAllocator(acw* map)
    {
        acw* allocatorHandle = (acw*)((byte*)map + 8);
        bool isNull = *(int*)allocatorHandle == -16973824;
        if (isNull)
        {
            // Raw 16-byte block for the allocator object; if bgzm returns null, the code below
            // passes a null allocator to bgwn.
            NCollection_IncAllocator* memory = (NCollection_IncAllocator*)bgzm(16U);
            NCollection_IncAllocator* allocator;
            bool constructed = false;
            try
            {
                bool noMemory = memory == null;
                if (noMemory)
                {
                    allocator = null;
                }
                else
                {
                    allocator = bgzp(memory, 64U);
                }
                // Set only after bgzp returns, so an exception thrown inside bgzp leaves it false
                // and sends the finally block down the cleanup path.
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    // Runs only on the exception path and frees the raw block through DeleteBlock,
                    // because the half-built allocator never reaches the handle.
                    ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&DeleteBlock), (void*)memory);
                }
            }
            // bgwn stores the new allocator into the slot inside the map, so later calls skip this
            // block once the slot no longer holds the sentinel.
            bgwn((Handle_Standard_Transient*)allocatorHandle, (Standard_Transient*)allocator);
        }
        return (Handle_NCollection_BaseAllocator*)allocatorHandle;
    }

    internal unsafe static int Length(acx* range)
    {
        return *(int*)((byte*)range + 16) - *(int*)((byte*)range + 12) + 1;
    }

    internal unsafe static int Lower(acx* range)
    {
        return *(int*)((byte*)range + 12);
    }

    internal unsafe static int Upper(acx* range)
    {
        return *(int*)((byte*)range + 16);
    }

    /// <summary>
    /// Identical lazy creation to the acw overload; both map types keep their allocator handle at
    /// offset 8.
    /// </summary>
    internal unsafe static Handle_NCollection_BaseAllocator* GetAllocator(acy* map)
    {
        acy* allocatorHandle = (acy*)((byte*)map + 8);
        bool isNull = *(int*)allocatorHandle == -16973824;
        if (isNull)
        {
            NCollection_IncAllocator* memory = (NCollection_IncAllocator*)bgzm(16U);
            NCollection_IncAllocator* allocator;
            bool constructed = false;
            try
            {
                bool noMemory = memory == null;
                if (noMemory)
                {
                    allocator = null;
                }
                else
                {
                    allocator = bgzp(memory, 64U);
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&DeleteBlock), (void*)memory);
                }
            }
            bgwn((Handle_Standard_Transient*)allocatorHandle, (Standard_Transient*)allocator);
        }
        return (Handle_NCollection_BaseAllocator*)allocatorHandle;
    }

    /// <summary>
    /// Same grow-only behaviour as Reserve on this list type: awdj is called only when len exceeds
    /// the capacity.
    /// </summary>
    internal unsafe static uint EnsureCapacity(ade* list, uint len)
    {
        bool needsGrow = len > (uint)(*(int*)((byte*)list + 8));
        if (needsGrow)
        {
            awdj(list, len);
        }
        return (uint)(*(int*)((byte*)list + 8));
    }

    /// <summary>
    /// Only the position counter at offset 4 changes; the range bounds are not read here.
    /// </summary>
    internal unsafe static void Next(acv.Iterator* iterator)
    {
        *(int*)((byte*)iterator + 4) = *(int*)((byte*)iterator + 4) + 1;
    }

    internal unsafe static void Next(acx.Iterator* iterator)
    {
        *(int*)((byte*)iterator + 4) = *(int*)((byte*)iterator + 4) + 1;
    }

    internal unsafe static void Release(Handle_KOCDevProjector_HSphereUBTree* handle)
    {
        bgwp((Handle_Standard_Transient*)handle);
    }

    /// <summary>
    /// Must run before InitInverseRootTwo, which divides by luc; if luc were still 0.0, lua would
    /// become positive infinity.
    /// </summary>
    internal static void InitRootTwo()
    {
        Module1.luc = Math.Sqrt(2.0);
    }

    internal static void InitRootThree()
    {
        Module1.ltu = Math.Sqrt(3.0);
    }

    /// <summary>
    /// Derived from luc, so its value depends on InitRootTwo having already run.
    /// </summary>
    internal static void InitInverseRootTwo()
    {
        Module1.lua = 1.0 / Module1.luc;
    }

    /// <summary>
    /// Narrows double to float, which rounds to the nearest float; magnitudes beyond the float
    /// range become infinity. The source field must already be initialized.
    /// </summary>
    internal static void InitSingleA()
    {
        Module1.ltx = (float)Module1.luu;
    }

    internal static void InitSingleB()
    {
        Module1.ltw = (float)Module1.lus;
    }

    internal static void InitSingleC()
    {
        Module1.luw = (float)Module1.ltm;
    }

    internal static void InitSingleD()
    {
        Module1.ltq = (float)Module1.luh;
    }

    /// <summary>
    /// The unsigned subtraction wraps for values below 97, so one comparison covers 97..122,
    /// 'a'..'z'. For ic 65 ('A') it wraps to a huge value and returns false; for ic 122 the
    /// difference is 25 and it returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAlpLow(uint ic)
    {
        return ic - 97U <= 25U;
    }

    /// <summary>
    /// The mask clears only bit 0x20, and only for 'a'..'z': 98 ('b') becomes 66 ('B'). Every other
    /// code, including non-ASCII values, is returned unchanged.
    /// </summary>
    internal static uint ToUpperAscii(uint ch)
    {
        uint upper;
        if (ch - 97U <= 25U)
        {
            upper = (ch & 4294967263U);
        }
        else
        {
            upper = ch;
        }
        return upper;
    }

    /// <summary>
    /// Takes the value bhaw returns for text with arguments 32 and 1, upper-cases it the way
    /// ToUpperAscii does, and compares it with 89 ('Y'), so both 'y' and 'Y' yield true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsYes(KString* text)
    {
        uint first = Module1.bhaw(text, 32U, 1U);
        uint upper;
        if (first - 97U <= 25U)
        {
            upper = (first & 4294967263U);
        }
        else
        {
            upper = first;
        }
        return upper == 89U;
    }

    /// <summary>
    /// Same computation as IsYes, but the upper-cased value is returned instead of compared.
    /// </summary>
    internal unsafe static uint FirstCharUpper(KString* text)
    {
        uint first = Module1.bhaw(text, 32U, 1U);
        uint upper;
        if (first - 97U <= 25U)
        {
            upper = (first & 4294967263U);
        }
        else
        {
            upper = first;
        }
        return upper;
    }

    /// <summary>
    /// Fills a separate set of fields from the ones InitRootTwo uses; InitInverseRootTwoB reads
    /// lws, so this must run first.
    /// </summary>
    internal static void InitRootTwoB()
    {
        Module1.lws = Math.Sqrt(2.0);
    }

    internal static void InitRootThreeB()
    {
        Module1.lwd = Math.Sqrt(3.0);
    }

    internal static void InitInverseRootTwoB()
    {
        Module1.lwo = 1.0 / Module1.lws;
    }

    internal static void InitSingleE()
    {
        Module1.lwj = (float)Module1.lzs;
    }

    internal static void InitSingleF()
    {
        Module1.lwf = (float)Module1.lzf;
    }

    internal static void InitSingleG()
    {
        Module1.lzu = (float)Module1.lvs;
    }

    internal static void InitSingleH()
    {
        Module1.lvw = (float)Module1.lxf;
    }

    /// <summary>
    /// Any nonzero byte at offset 4 counts as the previous true. m is then stored as a 1-byte bool,
    /// and the old state is returned.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SetFlag(KAryLogicals* logicals, [MarshalAs(UnmanagedType.U1)] bool m)
    {
        bool previous = *(byte*)((byte*)logicals + 4) != 0;
        *(bool*)((byte*)logicals + 4) = m;
        return previous;
    }

    /// <summary>
    /// Destroys the old name, then measures text up to its terminating zero byte. "abc" advances
    /// end three times, giving length 3; an empty string gives 0. A null text leaves length 0 and
    /// passes a null pointer on to StringAssignBytes.
    /// </summary>
    internal unsafe static KName* AssignCString(KName* name, byte* text)
    {
        NameDestroy(name);
        byte* end = null;
        uint length = 0U;
        bool hasText = text != null;
        if (hasText)
        {
            end = text;
            bool notEmpty = *(sbyte*)text != 0;
            if (notEmpty)
            {
                do
                {
                    end += 1;
                }
                while (*(sbyte*)end != 0);
            }
            // The length is the difference of the two pointers, each taken as a 4-byte integer.
            length = (uint)((int)end - (int)text);
        }
        StringAssignBytes((KString*)name, text, length);
        return name;
    }

    internal unsafe static void Append(KNameAry* names, KName* s)
    {
        awjv((ags*)names, s);
    }

    internal unsafe static void Reset(KNameAry* names)
    {
        awiu((ags*)names);
    }

    /// <summary>
    /// araf runs at least once and then again for as long as it returns true.
    /// </summary>
    internal unsafe static void Drain(KQRAB* rab)
    {
        bool more;
        do
        {
            more = Module1.araf(rab);
        }
        while (more);
    }

    /// <summary>
    /// Reads the double at byte offset i*8. Since SetXyz takes the KV3 values from offsets 8, 16
    /// and 24, i = 1..3 selects those three values, and i = 0 reads the first 8 bytes of the
    /// object.
    /// </summary>
    internal unsafe static double Component(KV3* vector, uint i)
    {
        return *(double*)((byte*)vector + i * 8U);
    }

    internal unsafe static KD3* Transform(KD3* direction, KR33* rotation)
    {
        return bgzh(direction, rotation);
    }

    /// <summary>
    /// bgzn is applied only when the byte at offset 88 of the rotation is zero; otherwise the point
    /// is returned unchanged.
    /// </summary>
    internal unsafe static K3DP* Transform(K3DP* point, KR33* rotation)
    {
        bool isIdentity = *(byte*)((byte*)rotation + 88) == 0;
        if (isIdentity)
        {
            bgzn((KV3*)point, (KM33*)rotation);
        }
        return point;
    }

    /// <summary>
    /// Adds d*dis to each coordinate at offsets 8, 16 and 24; d is not normalized here, so the step
    /// is scaled by its length. Example: point (1,2,3), d (0,0,1) and dis 5 give (1,2,8).
    /// </summary>
    internal unsafe static K3DP* MoveAlong(K3DP* point, KD3* d, double dis)
    {
        *(double*)((byte*)point + 8) = *(double*)((byte*)d + 8) * dis + *(double*)((byte*)point + 8);
        *(double*)((byte*)point + 16) = *(double*)((byte*)d + 16) * dis + *(double*)((byte*)point + 16);
        *(double*)((byte*)point + 24) = *(double*)((byte*)d + 24) * dis + *(double*)((byte*)point + 24);
        return point;
    }

    /// <summary>
    /// Transforms the position at the start of the frame with bgzd and the direction at offset 40
    /// with bgzh, both by the same t.
    /// </summary>
    internal unsafe static KP3D3* Transform(KP3D3* frame, KT33* t)
    {
        bgzd((K3DP*)frame, t);
        bgzh((KD3*)((byte*)frame + 40), t);
        return frame;
    }

    /// <summary>
    /// The position is transformed only when the byte at offset 88 is zero, but the direction at
    /// offset 40 is always passed to bgzh.
    /// </summary>
    internal unsafe static KP3D3* Transform(KP3D3* frame, KR33* r)
    {
        bool isIdentity = *(byte*)((byte*)r + 88) == 0;
        if (isIdentity)
        {
            bgzn((KV3*)frame, (KM33*)r);
        }
        bgzh((KD3*)((byte*)frame + 40), r);
        return frame;
    }

    internal unsafe static void SetGlobal(KQCsyName* csyName, DBsU u)
    {
        bhbs(csyName, SpecialCsy.Global, u);
    }

    /// <summary>
    /// The destination pointer is stored at offset 1004 of the element; the three doubles go to the
    /// first 24 bytes of that block, and SetUvw fills the next 24.
    /// </summary>
    internal unsafe static void SetXyz(KQDBEle* element, KV3* xyz)
    {
        double* target = (double*)(*(int*)((byte*)element + 1004));
        *target = *(double*)((byte*)xyz + 8);
        target[1] = *(double*)((byte*)xyz + 16);
        target[2] = *(double*)((byte*)xyz + 24);
    }

    internal unsafe static void SetUvw(KQDBEle* element, KV3* uvw)
    {
        double* target = (double*)(*(int*)((byte*)element + 1004) + 24);
        *target = *(double*)((byte*)uvw + 8);
        target[1] = *(double*)((byte*)uvw + 16);
        target[2] = *(double*)((byte*)uvw + 24);
    }

    /// <summary>
    /// The value passed is the owner pointer at offset 872 plus 8, or 0 when that pointer is 0, so
    /// an absent owner does not become 8.
    /// </summary>
    internal unsafe static void LinkNPt(KQDBEle* element, KQDBNPt* npt)
    {
        int val;
        int owner = *(int*)((byte*)element + 872);
        if (owner != 0)
        {
            val = owner + 8;
        }
        else
        {
            val = 0;
        }
        bhbu((KQDBListData*)npt, val);
    }

    internal unsafe static KBaseGeoEle.GeoTyp GetGeoType(KSimpleGeoBase* geo)
    {
        return (KBaseGeoEle.GeoTyp)(*(int*)((byte*)geo + 4));
    }

    /// <summary>
    /// The coordinate-system name sits at offset 8 of the geometry; this is the same bhbs call as
    /// SetGlobal on a KQCsyName.
    /// </summary>
    internal unsafe static void SetGlobal(KSimpleGeoBase* geo, DBsU u)
    {
        bhbs((KQCsyName*)((byte*)geo + 8), SpecialCsy.Global, u);
    }

    /// <summary>
    /// Copies the type at offset 4, the coordinate-system name at 8 through Assign, and the int at
    /// 120; Reset clears the two ints but leaves the name in place.
    /// </summary>
    internal unsafe static void Copy(KSimpleGeoBase* target, KSimpleGeoBase* source)
    {
        *(int*)((byte*)target + 4) = *(int*)((byte*)source + 4);
        Assign((KQCsyName*)((byte*)target + 8), (KQCsyName*)((byte*)source + 8));
        *(int*)((byte*)target + 120) = *(int*)((byte*)source + 120);
    }

    internal unsafe static void Reset(KSimpleGeoBase* geo)
    {
        *(int*)((byte*)geo + 4) = 0;
        *(int*)((byte*)geo + 120) = 0;
    }

    /// <summary>
    /// Copies the int at offset 4, then the text at offset 12 of the name block before the block
    /// itself, then the two flag bytes at 64 and 65. The name block starts at source+8, so
    /// sourceName is non-null whenever source is at least 8 bytes away from address zero.
    /// </summary>
    internal unsafe static KQCsyName* Assign(KQCsyName* target, KQCsyName* source)
    {
        *(int*)((byte*)target + 4) = *(int*)((byte*)source + 4);
        KQCsyName* sourceName = (KQCsyName*)((byte*)source + 8);
        bool hasName = sourceName != null;
        KQCsyName* sourceText;
        if (hasName)
        {
            sourceText = (KQCsyName*)((byte*)sourceName + 12);
        }
        else
        {
            sourceText = null;
        }
        KQName* targetName = (KQName*)((byte*)target + 8);
        NameAssign((KName*)((byte*)targetName + 12), (KName*)sourceText);
        QNameAssignBlock(targetName, (KIQNamBlk*)sourceName);
        *(byte*)((byte*)target + 64) = *(byte*)((byte*)source + 64);
        *(byte*)((byte*)target + 65) = *(byte*)((byte*)source + 65);
        return target;
    }

    internal unsafe static KCsyType* Assign(KCsyType* target, KCsyType* source)
    {
        *(int*)((byte*)target + 4) = *(int*)((byte*)source + 4);
        return target;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsComplete(KSimpleAxi* axis)
    {
        return *(int*)((byte*)axis - 44) >= 2;
    }

    internal unsafe static void Transform(KSimpleAxi* axis, KT33* transform)
    {
        // The frame is found 172 bytes before the axis pointer, inside the same enclosing object
        // that IsComplete reads.
        KP3D3* frame = (KP3D3*)((byte*)axis - 172);
        bgzd((K3DP*)frame, transform);
        bgzh((KD3*)((byte*)frame + 40), transform);
    }

    internal unsafe static void Transform(KSimpleAxi* axis, KR33* rotation)
    {
        KP3D3* frame = (KP3D3*)((byte*)axis - 172);
        bool isIdentity = *(byte*)((byte*)rotation + 88) == 0;
        if (isIdentity)
        {
            bgzn((KV3*)frame, (KM33*)rotation);
        }
        bgzh((KD3*)((byte*)frame + 40), rotation);
    }

    /// <summary>
    /// s is changed in place: the field at offset 24 is set to 1 and aqsr runs before the name is
    /// assigned. bgqy runs both before and after the assignment, while SetName runs it only after.
    /// </summary>
    internal unsafe static void SetNameNormalized(KQWldName* name, KStr* s)
    {
        bgqy(name);
        *(int*)((byte*)s + 24) = 1;
        aqsr(s);
        bgqg((KQName*)name, s);
        bgqy(name);
    }

    internal unsafe static void SetName(KQWldName* name, KStr* s)
    {
        bgqg((KQName*)name, s);
        bgqy(name);
    }

    /// <summary>
    /// gp_XYZ keeps X, Y and Z at offsets 0, 8 and 16, unlike KV3, whose values start at offset 8.
    /// </summary>
    internal unsafe static double X(gp_XYZ* xyz)
    {
        return *(double*)xyz;
    }

    internal unsafe static double Y(gp_XYZ* xyz)
    {
        return *(double*)((byte*)xyz + 8);
    }

    internal unsafe static double Z(gp_XYZ* xyz)
    {
        return *(double*)((byte*)xyz + 16);
    }

    internal unsafe static double X(gp_Pnt* point)
    {
        return *(double*)point;
    }

    internal unsafe static double Y(gp_Pnt* point)
    {
        return *(double*)((byte*)point + 8);
    }

    internal unsafe static double Z(gp_Pnt* point)
    {
        return *(double*)((byte*)point + 16);
    }

    /// <summary>
    /// Returns the handle's slot contents as a pointer without comparing them to the sentinel.
    /// </summary>
    internal unsafe static TopoDS_TShape* GetTShape(Handle_TopoDS_TShape* handle)
    {
        return (TopoDS_TShape*)(*(int*)handle);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNotNull(KTopoDSShape* shape)
    {
        // Exact complement of IsNull on the same sentinel word.
        return (*(int*)shape == -16973824) ? false : true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNull(KTopoDSShape* shape)
    {
        return *(int*)shape == -16973824;
    }

    internal unsafe static void Destroy(TopoDS_Face* face)
    {
        aura((TopoDS_Shape*)face);
    }

    internal unsafe static KString* GetName(KOCTDSShape* shape)
    {
        return (KString*)((byte*)shape + 12);
    }

    internal unsafe static KOCOriTbl* GetOriTable(KOCXDEDoc* doc)
    {
        // The table pointer is loaded from offset 52, while GetShape returns the address of the
        // shape embedded at offset 60 without loading anything.
        return (KOCOriTbl*)(*(int*)((byte*)doc + 52));
    }

    internal unsafe static KOCTDSShape* GetShape(KOCXDEDoc* doc)
    {
        return (KOCTDSShape*)((byte*)doc + 60);
    }

    internal unsafe static KShapePtrAry* GetVertices(KOCXDEDoc* doc)
    {
        // The three shape getters differ only in the TopAbs_ShapeEnum they pass to bhay.
        return bhay(doc, TopAbs_ShapeEnum.TopAbs_VERTEX);
    }

    internal unsafe static KShapePtrAry* GetWires(KOCXDEDoc* doc)
    {
        return bhay(doc, TopAbs_ShapeEnum.TopAbs_WIRE);
    }

    internal unsafe static KShapePtrAry* GetEdges(KOCXDEDoc* doc)
    {
        return bhay(doc, TopAbs_ShapeEnum.TopAbs_EDGE);
    }

    internal unsafe static void Destroy(TopoDS_Edge* edge)
    {
        aura((TopoDS_Shape*)edge);
    }

    internal unsafe static void Destroy(KGeomLot* lot)
    {
        aura((TopoDS_Shape*)lot);
    }

    [SpecialName]
    internal unsafe static Handle_TopTools_StdMapNodeOfMapOfShape* Assign(Handle_TopTools_StdMapNodeOfMapOfShape* handle, Handle_TopTools_StdMapNodeOfMapOfShape* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }

    internal unsafe static void Clear(TopTools_MapOfShape* map)
    {
        bhbc(map);
    }

    internal unsafe static void Clear(TopTools_ListOfShape* list)
    {
        bhbd(list);
    }

    internal unsafe static void Destroy(KBaseTopoDSWire* wire)
    {
        aura((TopoDS_Shape*)wire);
    }

    internal unsafe static void Destroy(TopoDS_Wire* wire)
    {
        aura((TopoDS_Shape*)wire);
    }

    [SpecialName]
    internal unsafe static Handle_ShapeAnalysis_Wire* Assign(Handle_ShapeAnalysis_Wire* handle, Handle_ShapeAnalysis_Wire* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }

    [SpecialName]
    internal unsafe static Handle_ShapeExtend_WireData* Assign(Handle_ShapeExtend_WireData* handle, Handle_ShapeExtend_WireData* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }

    [SpecialName]
    internal unsafe static Handle_ShapeFix_Root* Assign(Handle_ShapeFix_Root* handle, Handle_ShapeFix_Root* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }

    [SpecialName]
    internal unsafe static Handle_ShapeFix_Wire* Assign(Handle_ShapeFix_Wire* handle, Handle_ShapeFix_Wire* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }

    internal unsafe static void Release(Handle_ShapeFix_Root* handle)
    {
        bgwp((Handle_Standard_Transient*)handle);
    }

    [SpecialName]
    internal unsafe static Handle_ShapeFix_Edge* Assign(Handle_ShapeFix_Edge* handle, Handle_ShapeFix_Edge* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }

    [SpecialName]
    internal unsafe static Handle_BRepTools_ReShape* Assign(Handle_BRepTools_ReShape* handle, Handle_BRepTools_ReShape* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }

    [SpecialName]
    internal unsafe static Handle_ShapeBuild_ReShape* Assign(Handle_ShapeBuild_ReShape* handle, Handle_ShapeBuild_ReShape* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }

    internal unsafe static void Release(Handle_BRepTools_ReShape* handle)
    {
        bgwp((Handle_Standard_Transient*)handle);
    }

    [SpecialName]
    internal unsafe static Handle_ShapeExtend_BasicMsgRegistrator* Assign(Handle_ShapeExtend_BasicMsgRegistrator* handle, Handle_ShapeExtend_BasicMsgRegistrator* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }

    [SpecialName]
    internal unsafe static TopoDS_Wire* Assign(TopoDS_Wire* target, TopoDS_Wire* source)
    {
        // Assignment between shapes goes through auqz on the base shape type, not through a raw
        // word copy like the handle overloads.
        auqz((TopoDS_Shape*)target, (TopoDS_Shape*)source);
        return target;
    }

    internal unsafe static void Destroy(TopoDS_Vertex* vertex)
    {
        aura((TopoDS_Shape*)vertex);
    }

    [SpecialName]
    internal unsafe static TopoDS_Vertex* Assign(TopoDS_Vertex* target, TopoDS_Vertex* source)
    {
        auqz((TopoDS_Shape*)target, (TopoDS_Shape*)source);
        return target;
    }

    internal unsafe static uint Count(agt* list)
    {
        return (uint)(*(int*)((byte*)list + 4));
    }

    /// <summary>
    /// Indexing is 1-based: the address is data + i*4 - 4, so i = 1 gives the first slot. The
    /// slot's address is returned, not its contents.
    /// </summary>
    internal unsafe static KName** ItemAt(agt* list, uint i)
    {
        return (KName**)(*(int*)((byte*)list + 16) + (int)(i * 4U) - 4);
    }

    internal unsafe static uint Count(acp* list)
    {
        return (uint)(*(int*)((byte*)list + 4));
    }

    internal unsafe static uint Count(agv* list)
    {
        return (uint)(*(int*)((byte*)list + 4));
    }

    /// <summary>
    /// Stores max(1, x) at offset 12, so x = 0 becomes 1; Resize divides by this step.
    /// </summary>
    internal unsafe static void SetGrowStep(agv* list, uint x)
    {
        uint step = 1U;
        bool atLeastOne = step <= x;
        if (atLeastOne)
        {
            step = x;
        }
        *(int*)((byte*)list + 12) = (int)step;
    }

    internal unsafe static KTopoDSWire** ItemAt(agv* list, uint i)
    {
        return (KTopoDSWire**)(*(int*)((byte*)list + 16) + (int)(i * 4U) - 4);
    }

    /// <summary>
    /// Grows through awjz only when len exceeds the capacity at offset 8.
    /// </summary>
    internal unsafe static uint Reserve(agv* list, uint len)
    {
        bool needsGrow = len > (uint)(*(int*)((byte*)list + 8));
        if (needsGrow)
        {
            awjz(list, len);
        }
        return (uint)(*(int*)((byte*)list + 8));
    }

    /// <summary>
    /// Grows through Resize, which rounds the capacity up to a multiple of the grow step.
    /// </summary>
    internal unsafe static uint Reserve(agt* list, uint len)
    {
        bool needsGrow = len > (uint)(*(int*)((byte*)list + 8));
        if (needsGrow)
        {
            Resize(list, len);
        }
        return (uint)(*(int*)((byte*)list + 8));
    }

    internal unsafe static uint EnsureCapacity(agv* list, uint len)
    {
        bool needsGrow = len > (uint)(*(int*)((byte*)list + 8));
        if (needsGrow)
        {
            awjz(list, len);
        }
        return (uint)(*(int*)((byte*)list + 8));
    }

    internal unsafe static KName** ElementAt(agt* list, uint i)
    {
        return (KName**)(*(int*)((byte*)list + 16) + (int)(i * 4U) - 4);
    }

    internal unsafe static uint EnsureCapacity(agt* list, uint len)
    {
        bool needsGrow = len > (uint)(*(int*)((byte*)list + 8));
        if (needsGrow)
        {
            Resize(list, len);
        }
        return (uint)(*(int*)((byte*)list + 8));
    }

    internal unsafe static KTopoDSWire** ElementAt(agv* list, uint i)
    {
        return (KTopoDSWire**)(*(int*)((byte*)list + 16) + (int)(i * 4U) - 4);
    }

    /// <summary>
    /// len 0 means copying from bfrom to the end: with a source count of 10 and bfrom 4, that is 7
    /// items. The target count is then set to ato + copyCount - 1, even if the list was longer, so
    /// copying 3 items at ato 1 into a list of 10 leaves a count of 3.
    /// </summary>
    internal unsafe static uint CopyFrom(agt* list, agt* source, uint len, uint bfrom, uint ato)
    {
        uint sourceCount = (uint)(*(int*)((byte*)source + 4));
        uint copyCount = (len == 0U) ? (sourceCount - bfrom + 1U) : len;
        bool outOfRange = bfrom + copyCount - 1U > sourceCount;
        if (outOfRange)
        {
            Module1.LogFatalError(DrareNoClassId.KP3DFN32, 2, 0);
        }
        uint newCount = (uint)(*(int*)((byte*)list + 4));
        bool hasItems = copyCount > 0U;
        if (hasItems)
        {
            newCount = ato + copyCount - 1U;
            bool needsGrow = newCount > (uint)(*(int*)((byte*)list + 8));
            if (needsGrow)
            {
                // Capacity must cover newCount before the count is written and the bytes are
                // copied.
                Resize(list, newCount);
            }
            bool tooSmall = newCount > (uint)(*(int*)((byte*)list + 8));
            if (tooSmall)
            {
                Module1.LogFatalError(DrareNoClassId.KP3BAS32, 2, 0);
            }
            *(int*)((byte*)list + 4) = (int)newCount;
            // memmove tolerates overlapping ranges, so list and source may be the same array;
            // copyCount << 2 converts the slot count to bytes.
            memmove((void*)(*(int*)((byte*)list + 16) + (int)(ato * 4U) - 4), (void*)(*(int*)((byte*)source + 16) + (int)(bfrom * 4U) - 4), copyCount << 2);
        }
        return newCount;
    }

    /// <summary>
    /// The first branch applies when len is below the capacity. A len of 0 frees the storage and
    /// leaves a null data pointer and capacity 0; otherwise exactly len slots are allocated and
    /// min(len, count) entries are kept.
    /// </summary>
    internal unsafe static void Resize(agt* list, uint len)
    {
        int* oldData = (int*)(*(int*)((byte*)list + 16));
        int* newData = null;
        uint newCapacity = 0U;
        bool shrinking = len < (uint)(*(int*)((byte*)list + 8));
        if (shrinking)
        {
            bool keepsItems = len > 0U;
            if (keepsItems)
            {
                newCapacity = len;
                uint count = (uint)(*(int*)((byte*)list + 4));
                uint keep = len < count ? len : count;
                uint bytes = len <= 1073741823U ? len * 4U : uint.MaxValue;
                newData = (int*)bgwx(bytes);
                for (uint index = 0U; index < keep; index++)
                {
                    newData[index] = oldData[index];
                }
            }
            bgwv((void*)oldData);
        }
        else
        {
            // When len is at least the capacity, it is rounded up to a multiple of the step, never
            // below one step. With step 8: len 13 becomes 16, len 16 stays 16, and len 3 becomes
            // 8. A len equal to the capacity also reallocates.
            uint step = (uint)(*(int*)((byte*)list + 12));
            uint rounded;
            if (len % step == 0U)
            {
                rounded = len;
            }
            else
            {
                rounded = (len / step + 1U) * step;
            }
            newCapacity = step > rounded ? step : rounded;
            // Sizes above 1073741823 slots would overflow len*4, so the byte count is saturated to
            // uint.MaxValue.
            uint bytes = newCapacity <= 1073741823U ? newCapacity * 4U : uint.MaxValue;
            newData = (int*)bgwx(bytes);
            uint count = (uint)(*(int*)((byte*)list + 4));
            for (uint index = 0U; index < count; index++)
            {
                newData[index] = oldData[index];
            }
            // The old block is freed only after every existing entry has been copied into the new
            // one.
            bgwv((void*)oldData);
        }
        *(int*)((byte*)list + 16) = (int)newData;
        *(int*)((byte*)list + 8) = (int)newCapacity;
    }

    /// <summary>
    /// Sets the sorted flag at byte 5 before checking: if the byte at offset 4 is zero and the
    /// array was not already sorted, a fatal error is logged. awkc sorts slots 1..count only on the
    /// first call with more than one item; later calls return true and skip the sort.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SortOnce(ags* names)
    {
        bool alreadySorted = *(byte*)((byte*)names + 5) != 0;
        *(sbyte*)((byte*)names + 5) = 1;
        bool notAllowed = *(byte*)((byte*)names + 4) == 0 && !alreadySorted;
        if (notAllowed)
        {
            Module1.LogFatalError(DrareNoClassId.KP3NAM32, 3, 0);
        }
        uint count = (uint)(*(int*)((byte*)names + 12));
        bool needsSort = !alreadySorted && count > 1U;
        if (needsSort)
        {
            awkc(names, 1U, count);
        }
        return alreadySorted;
    }

    /// <summary>
    /// The embedded agt list at offset 8 keeps its count at its own offset 4, which is offset 12 of
    /// the name array, so both counts read here are the same fields the agt code uses. Otherwise
    /// the rules of the agt CopyFrom apply.
    /// </summary>
    internal unsafe static uint CopyFrom(ags* names, ags* source, uint len, uint bfrom, uint ato)
    {
        uint sourceCount = (uint)(*(int*)((byte*)source + 12));
        uint copyCount = (len == 0U) ? (sourceCount - bfrom + 1U) : len;
        bool outOfRange = bfrom + copyCount - 1U > sourceCount;
        if (outOfRange)
        {
            Module1.LogFatalError(DrareNoClassId.KP3NAM32, 6, 0);
        }
        uint newCount = (uint)(*(int*)((byte*)names + 12));
        bool hasItems = copyCount > 0U;
        if (hasItems)
        {
            newCount = ato + copyCount - 1U;
            agt* items = (agt*)((byte*)names + 8);
            bool needsGrow = newCount > (uint)(*(int*)((byte*)items + 8));
            if (needsGrow)
            {
                Resize(items, newCount);
            }
            bool tooSmall = newCount > (uint)(*(int*)((byte*)items + 8));
            if (tooSmall)
            {
                Module1.LogFatalError(DrareNoClassId.KP3BAS32, 2, 0);
            }
            *(int*)((byte*)items + 4) = (int)newCount;
            int targetAddress = *(int*)((byte*)items + 16) + (int)ato * 4 - 4;
            agt* sourceItems = (agt*)((byte*)source + 8);
            memmove((void*)targetAddress, (void*)(*(int*)((byte*)sourceItems + 16) + (int)(bfrom * 4U) - 4), copyCount << 2);
        }
        return newCount;
    }

    /// <summary>
    /// Same range check, truncating count and memmove as the agt overload, but growth goes through
    /// awjz instead of Resize.
    /// </summary>
    internal unsafe static uint CopyFrom(agv* list, agv* source, uint len, uint bfrom, uint ato)
    {
        uint sourceCount = (uint)(*(int*)((byte*)source + 4));
        uint copyCount = (len == 0U) ? (sourceCount - bfrom + 1U) : len;
        bool outOfRange = bfrom + copyCount - 1U > sourceCount;
        if (outOfRange)
        {
            Module1.LogFatalError(DrareNoClassId.KP3DFN32, 2, 0);
        }
        uint newCount = (uint)(*(int*)((byte*)list + 4));
        bool hasItems = copyCount > 0U;
        if (hasItems)
        {
            newCount = ato + copyCount - 1U;
            bool needsGrow = newCount > (uint)(*(int*)((byte*)list + 8));
            if (needsGrow)
            {
                awjz(list, newCount);
            }
            bool tooSmall = newCount > (uint)(*(int*)((byte*)list + 8));
            if (tooSmall)
            {
                Module1.LogFatalError(DrareNoClassId.KP3BAS32, 2, 0);
            }
            *(int*)((byte*)list + 4) = (int)newCount;
            memmove((void*)(*(int*)((byte*)list + 16) + (int)(ato * 4U) - 4), (void*)(*(int*)((byte*)source + 16) + (int)(bfrom * 4U) - 4), copyCount << 2);
        }
        return newCount;
    }
}
