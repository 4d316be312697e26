/*
 * Supplies small helpers for one large static module. Most methods set a single static field to
 * √2, √3, 1/√2, a float copy of another field, a plain copy or a value scaled by 1/60. In each
 * group the reciprocal setter reads that group's √2 field, so the √2 setter must run first. The
 * other methods read and write native structures at fixed byte offsets. The methods bgcr through
 * bgda manage a growable UTF-16 character array whose int fields hold the length at 0x4, the
 * capacity at 0x8, the growth step at 0xC and the buffer address at 0x10, and every growth goes
 * through bgda. Further helpers parse XML name text, copy a native byte buffer into a managed
 * stream, store and read an alignment record, release a shared mutex and report errors into a
 * state block.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static void bfxu()
    {
        // Double division, so if anpl is still 0 the result is infinity and no exception is
        // thrown.
        anpj = 1.0 / anpl;
    }

    internal static void bfxv()
    {
        // Narrowing to float keeps only about seven significant digits of the double.
        anpg = (float)anqd;
    }

    internal static void bfxw()
    {
        anpf = (float)anqb;
    }

    internal static void bfxx()
    {
        anqf = (float)anow;
    }

    internal static void bfxy()
    {
        anpa = (float)anpq;
    }

    internal static void bfxz()
    {
        // anqz is the value bfyb inverts, so this setter must run before bfyb.
        anqz = Math.Sqrt(2.0);
    }

    internal static void bfya()
    {
        anqr = Math.Sqrt(3.0);
    }

    internal static void bfyb()
    {
        // With anqz still at its default of 0 this gives positive infinity instead of about
        // 0.7071.
        anqx = 1.0 / anqz;
    }

    internal static void bfyc()
    {
        anqu = (float)anrp;
    }

    internal static void bfyd()
    {
        anqt = (float)anrn;
    }

    internal static void bfye()
    {
        anrr = (float)anqm;
    }

    internal static void bfyf()
    {
        anqp = (float)anre;
    }

    internal static void bfyh()
    {
        ansn = Math.Sqrt(2.0);
    }

    internal static void bfyi()
    {
        ansf = Math.Sqrt(3.0);
    }

    internal static void bfyj()
    {
        ansl = 1.0 / ansn;
    }

    internal static void bfyk()
    {
        ansi = (float)antf;
    }

    internal static void bfyl()
    {
        ansh = (float)antd;
    }

    internal static void bfym()
    {
        anth = (float)anry;
    }

    internal static void bfyn()
    {
        ansc = (float)anss;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool bfyo(KQDMEXeEng* a, DBs.DBsU u)
    {
        int result;
        // The stored DBsU code is read as an int at byte offset 0x118 of the KQDMEXeEng block.
        int current = *(int*)((byte*)a + 0x118);
        // A stored 0 never matches, so u equal to 0 always gives false. For example, stored 5 with
        // u 5 gives true, and stored 0 with u 0 gives false.
        if (current != 0 && current == (int)u)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        // The int result is narrowed to a byte before the test, and the U1 return attribute
        // marshals the bool as one byte.
        return (byte)result != 0;
    }

    internal static void bfyp()
    {
        anud = Math.Sqrt(2.0);
    }

    internal static void bfyq()
    {
        antv = Math.Sqrt(3.0);
    }

    internal static void bfyr()
    {
        // bfyp has to run first, because anud is the divisor.
        anub = 1.0 / anud;
    }

    internal static void bfys()
    {
        anty = (float)anuv;
    }

    internal static void bfyt()
    {
        antx = (float)anut;
    }

    internal static void bfyu()
    {
        anux = (float)anto;
    }

    internal static void bfyv()
    {
        ants = (float)anui;
    }

    internal static void bfyw()
    {
        anvt = Math.Sqrt(2.0);
    }

    internal static void bfyx()
    {
        anvl = Math.Sqrt(3.0);
    }

    internal static void bfyy()
    {
        anvr = 1.0 / anvt;
    }

    internal static void bfyz()
    {
        anvo = (float)anwl;
    }

    internal static void bfza()
    {
        anvn = (float)anwj;
    }

    internal static void bfzb()
    {
        anwn = (float)anve;
    }

    internal static void bfzc()
    {
        anvi = (float)anvy;
    }

    internal static void bfze()
    {
        anxj = Math.Sqrt(2.0);
    }

    internal static void bfzf()
    {
        anxb = Math.Sqrt(3.0);
    }

    internal static void bfzg()
    {
        anxh = 1.0 / anxj;
    }

    internal static void bfzh()
    {
        anxe = (float)anyb;
    }

    internal static void bfzi()
    {
        anxd = (float)anxz;
    }

    internal static void bfzj()
    {
        anyd = (float)anwu;
    }

    internal static void bfzk()
    {
        anwy = (float)anxo;
    }

    internal static unsafe DBs.KQDataBase* bfzo(DBs.KQDataBaseTable* a, DBs.DBsU u)
    {
        // axkw searches the table for u, and null means no entry was found.
        DBs.KQDataBase* ptr = Module1.axkw(a, u);
        if (ptr == null)
        {
            // A missing entry is logged as fatal. If LogFatalError returns, ptr is returned
            // unchanged.
            Module1.LogFatalError((DrareNoClassId)45107, 6u, 0u);
        }
        return ptr;
    }

    internal static void bfzp()
    {
        aoaf = Math.Sqrt(2.0);
    }

    internal static void bfzq()
    {
        anzs = Math.Sqrt(3.0);
    }

    internal static void bfzr()
    {
        aoad = 1.0 / aoaf;
    }

    internal static void bfzs()
    {
        anzy = (float)aobb;
    }

    internal static void bfzt()
    {
        anzu = (float)aoay;
    }

    internal static void bfzu()
    {
        aobd = (float)anzk;
    }

    internal static void bfzv()
    {
        anzo = (float)aoak;
    }

    internal static void bfzy()
    {
        // Plain copy with no conversion, because both fields share the same type here.
        anzw = anzv;
    }

    internal static void bfzz()
    {
        // Scales aoay by 1/60. For example, aoay of 120 gives 2 and 90 gives 1.5.
        anzp = aoay * 0.016666666666666666;
    }

    internal static void bgaa()
    {
        aoaa = aoay * 0.016666666666666666;
    }

    internal static void bgab()
    {
        aocb = Math.Sqrt(2.0);
    }

    internal static void bgac()
    {
        aobt = Math.Sqrt(3.0);
    }

    internal static void bgad()
    {
        aobz = 1.0 / aocb;
    }

    internal static void bgae()
    {
        aobw = (float)aoct;
    }

    internal static void bgaf()
    {
        aobv = (float)aocr;
    }

    internal static void bgag()
    {
        aocv = (float)aobm;
    }

    internal static void bgah()
    {
        aobq = (float)aocg;
    }

    internal static void bgaj()
    {
        aodr = Math.Sqrt(2.0);
    }

    internal static void bgak()
    {
        aodj = Math.Sqrt(3.0);
    }

    internal static void bgal()
    {
        aodp = 1.0 / aodr;
    }

    internal static void bgam()
    {
        aodm = (float)aoej;
    }

    internal static void bgan()
    {
        aodl = (float)aoeh;
    }

    internal static void bgao()
    {
        aoel = (float)aodc;
    }

    internal static void bgap()
    {
        aodg = (float)aodw;
    }

    internal static void bgaq()
    {
        aofh = Math.Sqrt(2.0);
    }

    internal static void bgar()
    {
        aoez = Math.Sqrt(3.0);
    }

    internal static void bgas()
    {
        aoff = 1.0 / aofh;
    }

    internal static void bgat()
    {
        aofc = (float)aofz;
    }

    internal static void bgau()
    {
        aofb = (float)aofx;
    }

    internal static void bgav()
    {
        aogb = (float)aoes;
    }

    internal static void bgaw()
    {
        aoew = (float)aofm;
    }

    internal static unsafe KDscString* bgax(DBs.KQDBHrc* a)
    {
        // Returns the address of the string embedded at offset 0xD8 of the KQDBHrc block, not a
        // copy, so writes through it change the record.
        return (KDscString*)((byte*)a + 0xD8);
    }

    internal static void bgay()
    {
        aohb = Math.Sqrt(2.0);
    }

    internal static void bgaz()
    {
        aogt = Math.Sqrt(3.0);
    }

    internal static void bgba()
    {
        aogz = 1.0 / aohb;
    }

    internal static void bgbb()
    {
        aogw = (float)aoht;
    }

    internal static void bgbc()
    {
        aogv = (float)aohr;
    }

    internal static void bgbd()
    {
        aohv = (float)aogm;
    }

    internal static void bgbe()
    {
        aogq = (float)aohg;
    }

    internal static unsafe double bgbf(KM33* a)
    {
        // bgbg returns an index from 1 to 9 and each slot is 8 bytes, so index k reads offset 8·k,
        // the slot that was measured. The sign is kept. Example: slots 1–3 hold 2, −7 and 3 and
        // the rest are smaller, so the index is 2, the offset is 0x10 and the result is −7.
        return *(double*)((byte*)a + (int)(bgbg(a) * 8u));
    }

    internal static unsafe uint bgbg(KM33* a)
    {
        // Nine doubles from offset 0x8 to 0x48 are compared by absolute value. The start value
        // −1E+306 is below any absolute value, and the result starts at 1, so even a NaN first
        // slot still yields index 1.
        double value = Math.Abs(*(double*)((byte*)a + 0x8));
        double largest = -1E+306;
        uint result = 1;
        // Strict greater-than keeps the earlier slot on ties, so equal magnitudes in slots 2 and 5
        // give 2. A NaN slot never wins.
        if (value > largest)
        {
            largest = value;
            result = 1;
        }
        value = Math.Abs(*(double*)((byte*)a + 0x10));
        if (value > largest)
        {
            largest = value;
            result = 2;
        }
        value = Math.Abs(*(double*)((byte*)a + 0x18));
        if (value > largest)
        {
            largest = value;
            result = 3;
        }
        value = Math.Abs(*(double*)((byte*)a + 0x20));
        if (value > largest)
        {
            largest = value;
            result = 4;
        }
        value = Math.Abs(*(double*)((byte*)a + 0x28));
        if (value > largest)
        {
            largest = value;
            result = 5;
        }
        value = Math.Abs(*(double*)((byte*)a + 0x30));
        if (value > largest)
        {
            largest = value;
            result = 6;
        }
        value = Math.Abs(*(double*)((byte*)a + 0x38));
        if (value > largest)
        {
            largest = value;
            result = 7;
        }
        value = Math.Abs(*(double*)((byte*)a + 0x40));
        if (value > largest)
        {
            largest = value;
            result = 8;
        }
        value = Math.Abs(*(double*)((byte*)a + 0x48));
        if (value > largest)
        {
            // No slot follows, so largest is no longer needed and only the index is updated.
            result = 9;
        }
        return result;
    }

    internal static void bgbl()
    {
        aoir = Math.Sqrt(2.0);
    }

    internal static void bgbm()
    {
        aoij = Math.Sqrt(3.0);
    }

    internal static void bgbn()
    {
        aoip = 1.0 / aoir;
    }

    internal static void bgbo()
    {
        aoim = (float)aojj;
    }

    internal static void bgbp()
    {
        aoil = (float)aojh;
    }

    internal static void bgbq()
    {
        aojl = (float)aoic;
    }

    internal static void bgbr()
    {
        aoig = (float)aoiw;
    }

    internal static void bgbs()
    {
        aokl = Math.Sqrt(2.0);
    }

    internal static void bgbt()
    {
        aokc = Math.Sqrt(3.0);
    }

    internal static void bgbu()
    {
        aokj = 1.0 / aokl;
    }

    internal static void bgbv()
    {
        aokf = (float)aolo;
    }

    internal static void bgbw()
    {
        aoke = (float)aoli;
    }

    internal static void bgbx()
    {
        aolq = (float)aojv;
    }

    internal static void bgby()
    {
        aojz = (float)aokt;
    }

    internal static unsafe char* bgcf(KWString* a)
    {
        // The buffer address is stored as a 32-bit int at offset 0x10 of the KWString and is cast
        // straight to a char pointer.
        return (char*)(*(int*)((byte*)a + 0x10));
    }

    internal static unsafe void bgco(DBs.KQDBTxt* b, KString* a)
    {
        // The KString embedded at offset 0x140 of b is passed to StringAssign as the source, with
        // a as the target.
        Module1.StringAssign(a, (KString*)((byte*)b + 0x140));
    }

    internal static unsafe uint bgcr(emg* a)
    {
        // Current length in characters, stored at offset 0x4.
        return (uint)(*(int*)((byte*)a + 0x4));
    }

    internal static unsafe char* bgcs(emg* a, uint i)
    {
        // Positions are 1-based: i = 1 is the buffer start and i = 3 is start + 4 bytes. Callers
        // keep i between 1 and the length, because no check is made here.
        return (char*)(*(int*)((byte*)a + 0x10) + (int)(i * 2u) - 2);
    }

    internal static unsafe char* bgct(emg* a)
    {
        // Buffer base, which becomes null once bgda shrinks the capacity to 0.
        return (char*)(*(int*)((byte*)a + 0x10));
    }

    /// <summary>
    /// Grows only when len exceeds the capacity at 0x8. The returned capacity can exceed len
    /// because bgda rounds up, e.g. a step of 16 and len 20 return 32.
    /// </summary>
    internal static unsafe uint bgcu(emg* a, uint len)
    {
        if (len > (uint)(*(int*)((byte*)a + 0x8)))
        {
            Module1.bgda(a, len);
        }
        return (uint)(*(int*)((byte*)a + 0x8));
    }

    internal static unsafe uint bgcv(emg* a, uint l)
    {
        // The length may equal the capacity but not exceed it. Because this check runs before the
        // write, capacity must be secured first with bgcu or bgcy.
        if (l > (uint)(*(int*)((byte*)a + 0x8)))
        {
            Module1.LogFatalError((DrareNoClassId)57355, 2u, 0u);
        }
        *(int*)((byte*)a + 0x4) = (int)l;
        return l;
    }

    /// <summary>
    /// Empties the array by zeroing the length only. The buffer and capacity stay, and the capacity
    /// is returned for reuse.
    /// </summary>
    internal static unsafe uint bgcw(emg* a)
    {
        *(int*)((byte*)a + 0x4) = 0;
        return (uint)(*(int*)((byte*)a + 0x8));
    }

    /// <summary>
    /// Same steps as bgcu: ensures room for len characters and returns the capacity that results.
    /// </summary>
    internal static unsafe uint bgcy(emg* a, uint len)
    {
        if (len > (uint)(*(int*)((byte*)a + 0x8)))
        {
            Module1.bgda(a, len);
        }
        return (uint)(*(int*)((byte*)a + 0x8));
    }

    internal static unsafe uint bgcz(emg* a, emg* b, uint len, uint bfrom, uint ato)
    {
        // b's length bounds the source range. bfrom and ato are 1-based positions, as in bgcs.
        uint sourceLength = (uint)(*(int*)((byte*)b + 0x4));

        uint count;
        if (len == 0u)
        {
            // len 0 means "to the end of b". With a source length of 10 and bfrom 4, count is 7,
            // covering positions 4 to 10.
            count = sourceLength - bfrom + 1u;
        }
        else
        {
            count = len;
        }
        // The last source position bfrom + count − 1 must stay within b. For example, bfrom 8 and
        // len 5 against length 10 gives 12, and a fatal error is logged.
        if (bfrom + count - 1u > sourceLength)
        {
            Module1.LogFatalError((DrareNoClassId)57483, 2u, 0u);
        }
        uint newLength = (uint)(*(int*)((byte*)a + 0x4));
        // With count 0 nothing is copied, and a's existing length is returned unchanged.
        if (count > 0u)
        {
            // The new length is the last position written, so it can also get smaller. For
            // example, a of length 20 written at ato 1 with count 5 ends with length 5.
            newLength = ato + count - 1u;
            if (newLength > (uint)(*(int*)((byte*)a + 0x8)))
            {
                Module1.bgda(a, newLength);
            }
            // Second check that bgda really reached the needed capacity before the length is
            // stored.
            if (newLength > (uint)(*(int*)((byte*)a + 0x8)))
            {
                Module1.LogFatalError((DrareNoClassId)57355, 2u, 0u);
            }
            *(int*)((byte*)a + 0x4) = (int)newLength;
            // Addresses use the same 1-based rule as bgcs, and count << 1 turns characters into
            // bytes, e.g. 7 characters move 14 bytes.
            Module1.memmove((void*)(*(int*)((byte*)a + 0x10) + (int)(ato * 2u) - 2),
                (void*)(*(int*)((byte*)b + 0x10) + (int)(bfrom * 2u) - 2),
                count << 1);
        }
        return newLength;
    }

    internal static unsafe void bgda(emg* a, uint len)
    {
        // The old buffer is kept so its characters can be copied before either branch frees it.
        char* oldBuffer = (char*)(*(int*)((byte*)a + 0x10));
        char* newBuffer = null;
        uint newCapacity = 0u;
        // A request below the capacity shrinks to exactly len. A request at or above it takes the
        // rounded growth branch, so a request equal to the capacity still reallocates at the same
        // rounded size.
        if (len < (uint)(*(int*)((byte*)a + 0x8)))
        {
            // len 0 allocates nothing. The old buffer is still freed, and the buffer and capacity
            // end as null and 0.
            if (len > 0u)
            {
                newCapacity = len;
                uint length = (uint)(*(int*)((byte*)a + 0x4));
                uint copyCount;
                // Only the smaller of len and the current length is copied, so shrinking below the
                // length drops trailing characters. The length at 0x4 is not changed here.
                if (len < length)
                {
                    copyCount = len;
                }
                else
                {
                    copyCount = length;
                }
                uint byteCount;
                // Bytes are chars × 2, except when doubling would pass 32 bits. In that case the
                // count is clamped to uint.MaxValue instead of wrapping to a small number.
                if (len <= 2147483647u)
                {
                    byteCount = len << 1;
                }
                else
                {
                    byteCount = uint.MaxValue;
                }
                newBuffer = (char*)Module1.@new(byteCount);
                for (uint index = 0u; index < copyCount; index++)
                {
                    newBuffer[index] = oldBuffer[index];
                }
            }
            Module1.delete((void*)oldBuffer);
        }
        else
        {
            // The growth step stored at 0xC sets the rounding granularity.
            uint growBy = (uint)(*(int*)((byte*)a + 0xC));
            uint rounded;
            // Rounds len up to a multiple of the step: a step of 16 and len 20 give 32, and len 32
            // stays 32.
            if (len % growBy == 0u)
            {
                rounded = len;
            }
            else
            {
                rounded = (len / growBy + 1u) * growBy;
            }
            uint capacity;
            // The capacity is never below one step, so even small requests get a full step.
            if (growBy > rounded)
            {
                capacity = growBy;
            }
            else
            {
                capacity = rounded;
            }
            newCapacity = capacity;
            uint byteCount;
            if (capacity <= 2147483647u)
            {
                byteCount = capacity << 1;
            }
            else
            {
                byteCount = uint.MaxValue;
            }
            newBuffer = (char*)Module1.@new(byteCount);
            uint length = (uint)(*(int*)((byte*)a + 0x4));
            // Every current character fits, since length ≤ old capacity ≤ len ≤ new capacity.
            for (uint index = 0u; index < length; index++)
            {
                newBuffer[index] = oldBuffer[index];
            }
            Module1.delete((void*)oldBuffer);
        }
        *(int*)((byte*)a + 0x10) = (int)newBuffer;
        *(int*)((byte*)a + 0x8) = (int)newCapacity;
    }

    internal static void bgdb()
    {
        aomk = Math.Sqrt(2.0);
    }

    internal static void bgdc()
    {
        aomc = Math.Sqrt(3.0);
    }

    internal static void bgdd()
    {
        aomi = 1.0 / aomk;
    }

    internal static void bgde()
    {
        aomf = (float)aona;
    }

    internal static void bgdf()
    {
        aome = (float)aomy;
    }

    internal static void bgdg()
    {
        aonc = (float)aolx;
    }

    internal static void bgdh()
    {
        aoma = (float)aomp;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool bgdi(KBaseEnv* a, uint which)
    {
        // The int stored at offset 0x80 of the environment block is passed with which to bhrw, and
        // its answer is marshalled as one byte.
        return Module1.bhrw(*(int*)((byte*)a + 0x80), which);
    }

    internal static void bgdj()
    {
        aony = Math.Sqrt(2.0);
    }

    internal static void bgdk()
    {
        aonq = Math.Sqrt(3.0);
    }

    internal static void bgdl()
    {
        aonw = 1.0 / aony;
    }

    internal static void bgdm()
    {
        aont = (float)aooq;
    }

    internal static void bgdn()
    {
        aons = (float)aooo;
    }

    internal static void bgdo()
    {
        aoos = (float)aonj;
    }

    internal static void bgdp()
    {
        aonn = (float)aood;
    }

    internal static void bgdq()
    {
        aopo = Math.Sqrt(2.0);
    }

    internal static void bgdr()
    {
        aopg = Math.Sqrt(3.0);
    }

    internal static void bgds()
    {
        aopm = 1.0 / aopo;
    }

    internal static void bgdt()
    {
        aopj = (float)aoqg;
    }

    internal static void bgdu()
    {
        aopi = (float)aoqe;
    }

    internal static void bgdv()
    {
        aoqi = (float)aooz;
    }

    internal static void bgdw()
    {
        aopd = (float)aopt;
    }

    internal static void bgdx()
    {
        aork = Math.Sqrt(2.0);
    }

    internal static void bgdy()
    {
        aoqx = Math.Sqrt(3.0);
    }

    internal static void bgdz()
    {
        // aork must already hold √2 from bgdx, or the division produces infinity.
        aori = 1.0 / aork;
    }

    internal static void bgea()
    {
        aord = (float)aosg;
    }

    internal static void bgeb()
    {
        aoqz = (float)aosd;
    }

    internal static void bgec()
    {
        aosi = (float)aoqp;
    }

    internal static void bged()
    {
        aoqt = (float)aorp;
    }

    internal static void bgee()
    {
        aorb = aora;
    }

    internal static void bgef()
    {
        // Another 1/60 scaling: aosd of 30 gives 0.5.
        aoqu = aosd * 0.016666666666666666;
    }

    internal static void bgeg()
    {
        aorf = aosd * 0.016666666666666666;
    }

    internal static void bgeh()
    {
        aotc = Math.Sqrt(2.0);
    }

    internal static void bgei()
    {
        aosu = Math.Sqrt(3.0);
    }

    internal static void bgej()
    {
        aota = 1.0 / aotc;
    }

    internal static void bgek()
    {
        aosx = (float)aots;
    }

    internal static void bgel()
    {
        aosw = (float)aotq;
    }

    internal static void bgem()
    {
        aotu = (float)aosp;
    }

    internal static void bgen()
    {
        aoss = (float)aoth;
    }

    internal static unsafe void WindowsPrinterName(KString* pna)
    {
        // Hands the caller's KString pointer to the print document class, which does the work.
        Apl.GQPrintDocument.WindowsPrinterName(pna);
    }

    internal static void bgeo()
    {
        aouq = Math.Sqrt(2.0);
    }

    internal static void bgep()
    {
        aoui = Math.Sqrt(3.0);
    }

    internal static void bgeq()
    {
        aouo = 1.0 / aouq;
    }

    internal static void bger()
    {
        aoul = (float)aovi;
    }

    internal static void bges()
    {
        aouk = (float)aovg;
    }

    internal static void bget()
    {
        aovk = (float)aoub;
    }

    internal static void bgeu()
    {
        aouf = (float)aouv;
    }

    internal static void bgev()
    {
        aowh = Math.Sqrt(2.0);
    }

    internal static void bgew()
    {
        aovz = Math.Sqrt(3.0);
    }

    internal static void bgex()
    {
        aowf = 1.0 / aowh;
    }

    internal static void bgey()
    {
        aowc = (float)aowz;
    }

    internal static void bgez()
    {
        aowb = (float)aowx;
    }

    internal static void bgfa()
    {
        aoxb = (float)aovs;
    }

    internal static void bgfb()
    {
        aovw = (float)aowm;
    }

    internal static void bgfc()
    {
        aoyd = Math.Sqrt(2.0);
    }

    internal static void bgfd()
    {
        aoxq = Math.Sqrt(3.0);
    }

    internal static void bgfe()
    {
        aoyb = 1.0 / aoyd;
    }

    internal static void bgff()
    {
        aoxw = (float)aoyz;
    }

    internal static void bgfg()
    {
        aoxs = (float)aoyw;
    }

    internal static void bgfh()
    {
        aozb = (float)aoxi;
    }

    internal static void bgfi()
    {
        aoxm = (float)aoyi;
    }

    internal static void bgfj()
    {
        aoxu = aoxt;
    }

    internal static void bgfk()
    {
        aoxn = aoyw * 0.016666666666666666;
    }

    internal static void bgfl()
    {
        aoxy = aoyw * 0.016666666666666666;
    }

    /// <summary>
    /// Stores the s triple at 0x50–0x60 and the p triple at 0x20–0x30 of the alignment before any
    /// check is made.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool bajn(IppDME.KDMEAlignment* a, double px, double py, double pz, double sx, double sy, double sz)
    {
        *(double*)((byte*)a + 0x50) = sx;
        *(double*)((byte*)a + 0x58) = sy;
        *(double*)((byte*)a + 0x60) = sz;
        *(double*)((byte*)a + 0x20) = px;
        *(double*)((byte*)a + 0x28) = py;
        *(double*)((byte*)a + 0x30) = pz;
        // bajr judges the six values just written, so all the stores must come first. Its verdict
        // is cached as a byte at 0x68 and also returned.
        byte b = (byte)(bajr(a) ? 1 : 0);
        *((byte*)a + 0x68) = b;
        bool result = b != 0;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool bajo(IppDME.KDMEAlignment* a, double* px, double* py, double* pz, double* sx, double* sy, double* sz)
    {
        *px = *(double*)((byte*)a + 0x20);
        *py = *(double*)((byte*)a + 0x28);
        *pz = *(double*)((byte*)a + 0x30);
        *sx = *(double*)((byte*)a + 0x50);
        *sy = *(double*)((byte*)a + 0x58);
        *sz = *(double*)((byte*)a + 0x60);
        // Returns the flag byte at 0x68 that bajn writes, without recomputing it. Fields changed
        // directly are therefore not reflected until bajn runs again.
        return *((byte*)a + 0x68) != 0;
    }

    internal static void bgfm()
    {
        aozx = Math.Sqrt(2.0);
    }

    internal static void bgfn()
    {
        aozp = Math.Sqrt(3.0);
    }

    internal static void bgfo()
    {
        aozv = 1.0 / aozx;
    }

    internal static void bgfp()
    {
        aozs = (float)apap;
    }

    internal static void bgfq()
    {
        aozr = (float)apan;
    }

    internal static void bgfr()
    {
        apar = (float)aozi;
    }

    internal static void bgfs()
    {
        aozm = (float)apac;
    }

    internal static void bgft()
    {
        apbn = Math.Sqrt(2.0);
    }

    internal static void bgfu()
    {
        apbf = Math.Sqrt(3.0);
    }

    internal static void bgfv()
    {
        apbl = 1.0 / apbn;
    }

    internal static void bgfw()
    {
        apbi = (float)apcf;
    }

    internal static void bgfx()
    {
        apbh = (float)apcd;
    }

    internal static void bgfy()
    {
        apch = (float)apay;
    }

    internal static void bgfz()
    {
        apbc = (float)apbs;
    }

    internal static void bggc()
    {
        apdb = Math.Sqrt(2.0);
    }

    internal static void bggd()
    {
        apct = Math.Sqrt(3.0);
    }

    internal static void bgge()
    {
        apcz = 1.0 / apdb;
    }

    internal static void bggf()
    {
        apcw = (float)apdr;
    }

    internal static void bggg()
    {
        apcv = (float)apdp;
    }

    internal static void bggh()
    {
        apdt = (float)apco;
    }

    internal static void bggi()
    {
        apcr = (float)apdg;
    }

    internal static void bggj()
    {
        apep = Math.Sqrt(2.0);
    }

    internal static void bggk()
    {
        apeh = Math.Sqrt(3.0);
    }

    internal static void bggl()
    {
        apen = 1.0 / apep;
    }

    internal static void bggm()
    {
        apek = (float)apfh;
    }

    internal static void bggn()
    {
        apej = (float)apff;
    }

    internal static void bggo()
    {
        apfj = (float)apea;
    }

    internal static void bggp()
    {
        apee = (float)apeu;
    }

    internal static unsafe GSys.GSysByteStream bggq(Apl.KQDBByteStream* a)
    {
        GSys.GSysByteStream result = null;
        // The byte count is at 0x140 and the buffer address at 0x14C. A count of 0 returns null
        // rather than an empty stream, so callers must test for null.
        uint length = (uint)(*(int*)((byte*)a + 0x140));
        if (length > 0u)
        {
            byte[] array = new byte[(int)length];
            IntPtr source = new IntPtr(*(int*)((byte*)a + 0x14C));
            // The bytes are copied into a managed array, so the returned stream no longer reads
            // from the native buffer.
            Marshal.Copy(source, array, 0, (int)length);
            result = new GSys.GSysByteStream(array);
        }
        return result;
    }

    internal static void bggv()
    {
        apgf = Math.Sqrt(2.0);
    }

    internal static void bggw()
    {
        apfx = Math.Sqrt(3.0);
    }

    internal static void bggx()
    {
        apgd = 1.0 / apgf;
    }

    internal static void bggy()
    {
        apga = (float)apgx;
    }

    internal static void bggz()
    {
        apfz = (float)apgv;
    }

    internal static void bgha()
    {
        apgz = (float)apfq;
    }

    internal static void bghb()
    {
        apfu = (float)apgk;
    }

    internal static unsafe uint bghc(DBs.KQName* n, GSys.GSysTextListBox box)
    {
        // Parses the name's XML text for the top keyword "ItemList". If it is absent, the element
        // is null and 0 is returned without touching box.
        GSys.GXmlElement gxmlElement = GSys.GXmlElement.TopKwdFromString(Module1.DBsXmlText(n), "ItemList");
        uint result;
        if ((object)gxmlElement == null)
        {
            result = 0u;
        }
        else
        {
            // The value returned by FillPopupList is passed through unchanged.
            result = gxmlElement.FillPopupList(box);
        }
        return result;
    }

    internal static unsafe string bghd(Apl.KQDBXml* a, KADscData* data)
    {
        string result = null;
        // The XML record is reinterpreted as a KQDBZipString for bghv, which yields the parsed
        // element or null.
        GSys.GXmlElement gxmlElement = Module1.bghv((Apl.KQDBZipString*)a);
        if ((object)gxmlElement != null)
        {
            GSys.GXmlDocument gxmlDocument = gxmlElement.Document;
            // The owning document is captured first. The three-argument overload then updates the
            // element from data, and the whole document is saved to a string with the arguments
            // true and 16.
            Module1.bghd(a, data, gxmlElement);
            result = gxmlDocument.SaveToString(true, 16u);
        }
        // Stays null when no element could be obtained, so no string is produced.
        return result;
    }

    internal static unsafe GSys.GXmlElement bghf(DBs.KQName* n)
    {
        // The text is parsed from its top element. Null text results give null, and otherwise the
        // first child of that top element is returned.
        GSys.GXmlElement gxmlElement = GSys.GXmlElement.TopFromString(Module1.DBsXmlText(n));
        GSys.GXmlElement result;
        if ((object)gxmlElement == null)
        {
            result = null;
        }
        else
        {
            result = gxmlElement.FirstChild;
        }
        return result;
    }

    internal static void bghg()
    {
        aphv = Math.Sqrt(2.0);
    }

    internal static void bghh()
    {
        aphn = Math.Sqrt(3.0);
    }

    internal static void bghi()
    {
        apht = 1.0 / aphv;
    }

    internal static void bghj()
    {
        aphq = (float)apin;
    }

    internal static void bghk()
    {
        aphp = (float)apil;
    }

    internal static void bghl()
    {
        apip = (float)aphg;
    }

    internal static void bghm()
    {
        aphk = (float)apia;
    }

    internal static void bghx()
    {
        apjl = Math.Sqrt(2.0);
    }

    internal static void bghy()
    {
        apjd = Math.Sqrt(3.0);
    }

    internal static void bghz()
    {
        apjj = 1.0 / apjl;
    }

    internal static void bgia()
    {
        apjg = (float)apkb;
    }

    internal static void bgib()
    {
        apjf = (float)apjz;
    }

    internal static void bgic()
    {
        apkd = (float)apiy;
    }

    internal static void bgid()
    {
        apjb = (float)apjq;
    }

    internal static void bgie()
    {
        apky = Math.Sqrt(2.0);
    }

    internal static void bgif()
    {
        apkq = Math.Sqrt(3.0);
    }

    internal static void bgig()
    {
        apkw = 1.0 / apky;
    }

    internal static void bgih()
    {
        apkt = (float)aplp;
    }

    internal static void bgii()
    {
        apks = (float)apln;
    }

    internal static void bgij()
    {
        aplr = (float)apkk;
    }

    internal static void bgik()
    {
        apkn = (float)apld;
    }

    internal static void bgil()
    {
        apmn = Math.Sqrt(2.0);
    }

    internal static void bgim()
    {
        apmf = Math.Sqrt(3.0);
    }

    internal static void bgin()
    {
        apml = 1.0 / apmn;
    }

    internal static void bgio()
    {
        apmi = (float)apng;
    }

    internal static void bgip()
    {
        apmh = (float)apne;
    }

    internal static void bgiq()
    {
        apni = (float)aply;
    }

    internal static void bgir()
    {
        apmc = (float)apms;
    }

    internal static unsafe KT33* bgis(KT33* a)
    {
        // Returns whatever pointer TraInvert gives for a.
        return TraInvert(a);
    }

    internal static void bgit()
    {
        apod = Math.Sqrt(2.0);
    }

    internal static void bgiu()
    {
        apnv = Math.Sqrt(3.0);
    }

    internal static void bgiv()
    {
        apob = 1.0 / apod;
    }

    internal static void bgiw()
    {
        apny = (float)apou;
    }

    internal static void bgix()
    {
        apnx = (float)apos;
    }

    internal static void bgiy()
    {
        apow = (float)apnp;
    }

    internal static void bgiz()
    {
        apns = (float)apoi;
    }

    internal static void bgja()
    {
        apps = Math.Sqrt(2.0);
    }

    internal static void bgjb()
    {
        appj = Math.Sqrt(3.0);
    }

    internal static void bgjc()
    {
        appp = 1.0 / apps;
    }

    internal static void bgjd()
    {
        appm = (float)apqj;
    }

    internal static void bgje()
    {
        appl = (float)apqh;
    }

    internal static void bgjf()
    {
        apql = (float)appd;
    }

    internal static void bgjg()
    {
        appg = (float)appx;
    }

    internal static void bgjh()
    {
        aprg = Math.Sqrt(2.0);
    }

    internal static void bgji()
    {
        apqy = Math.Sqrt(3.0);
    }

    internal static void bgjj()
    {
        apre = 1.0 / aprg;
    }

    internal static void bgjk()
    {
        aprb = (float)aprx;
    }

    internal static void bgjl()
    {
        apra = (float)aprv;
    }

    internal static void bgjm()
    {
        aprz = (float)apqs;
    }

    internal static void bgjn()
    {
        apqv = (float)aprl;
    }

    internal static void bgjo()
    {
        apsu = Math.Sqrt(2.0);
    }

    internal static void bgjp()
    {
        apsm = Math.Sqrt(3.0);
    }

    internal static void bgjq()
    {
        apss = 1.0 / apsu;
    }

    internal static void bgjr()
    {
        apsp = (float)aptl;
    }

    internal static void bgjs()
    {
        apso = (float)aptj;
    }

    internal static void bgjt()
    {
        aptn = (float)apsg;
    }

    internal static void bgju()
    {
        apsj = (float)apsz;
    }

    /// <summary>
    /// Does nothing with the pointer.
    /// </summary>
    internal static unsafe void bgjv(byte* a)
    {
    }

    internal static unsafe byte* bgjw(std.zf* a, byte* _Val)
    {
        // Returns the pointer it was given, and the std.zf argument is not read.
        return _Val;
    }

    internal static unsafe byte* bizx(std.zf* a, byte* _Val)
    {
        return _Val;
    }

    internal static unsafe std.zf* bgjx(std.zf* a)
    {
        // Returns its own pointer unchanged.
        return a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.zf* bgjx(std.zf* a, std.zf* b)
    {
        // The second argument is ignored, so a comes back as is.
        return a;
    }

    internal static unsafe void bgjy(std.zf* a, byte* _Ptr, uint __unnamed001)
    {
        // Frees the block through delete, and the count argument plays no part.
        Module1.delete((void*)_Ptr);
    }

    internal static unsafe void bgka(std.zf* a, byte* _Ptr, byte* _Val)
    {
        // A null target makes the call a no-op. Otherwise one byte is copied from _Val into _Ptr.
        if (_Ptr == null)
        {
            return;
        }
        *_Ptr = *_Val;
    }

    internal static unsafe void bgkb(std.zf* a, byte* _Ptr)
    {
    }

    internal static unsafe uint bgkc(std.zf* a)
    {
        // Reports uint.MaxValue as the limit whatever a holds.
        return uint.MaxValue;
    }

    internal static unsafe void bgke(byte* _Ptr, byte* _Val)
    {
        // Same null guard and single-byte copy as bgka, without the std.zf argument.
        if (_Ptr == null)
        {
            return;
        }
        *_Ptr = *_Val;
    }

    internal static void bgkf()
    {
        apus = Math.Sqrt(2.0);
    }

    internal static void bgkg()
    {
        apuf = Math.Sqrt(3.0);
    }

    internal static void bgkh()
    {
        apuq = 1.0 / apus;
    }

    internal static void bgki()
    {
        apul = (float)apvo;
    }

    internal static void bgkj()
    {
        apuh = (float)apvl;
    }

    internal static void bgkk()
    {
        apvq = (float)aptx;
    }

    internal static void bgkl()
    {
        apub = (float)apux;
    }

    /// <summary>
    /// Marks the queue block by writing −2 into the int at offset 0x10C.
    /// </summary>
    internal static unsafe void bgkm(DBs.KQDBQue* a)
    {
        *(int*)((byte*)a + 0x10C) = -2;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool bgkn(DBs.KQDBQue* a, DBs.KIQNamBlk* n)
    {
        // The name list is embedded in the queue at offset 0xA8, so its address is passed directly
        // and no separate list is looked up.
        return Module1.biks((DBs.KQDBNameList*)((byte*)a + 0xA8), n);
    }

    internal static unsafe uint bgko(DBs.KQDBQue* a, DBs.KQName* n)
    {
        return Module1.bikt((DBs.KQDBNameList*)((byte*)a + 0xA8), n);
    }

    internal static void bgkp()
    {
        // Plain copy of apui into apuj.
        apuj = apui;
    }

    internal static void bgkq()
    {
        // Scales apvl by 1/60, e.g. 60 becomes 1.
        apuc = apvl * 0.016666666666666666;
    }

    internal static void bgkr()
    {
        apun = apvl * 0.016666666666666666;
    }

    /// <summary>
    /// Sets the int at offset 0x8 of the block to 1.
    /// </summary>
    internal static unsafe void bgks(Cq_acb* a)
    {
        *(int*)((byte*)a + 0x8) = 1;
    }

    internal static unsafe void bgkt(KQIpArgs* b, int a)
    {
        // The argument block is used directly as a KState, so its start must have KState's layout.
        KState* state = (KState*)b;
        DrareNoClassId classId = (DrareNoClassId)40962;
        Facility facility = (Facility)40960;
        // Records error code 39, with a as the detail value, at severity 4 under fixed class and
        // facility codes.
        Module1.StateAddError(state, 39u, (uint)a, (ErrSevCode)4, classId, facility);
    }

    internal static unsafe void bgku(KQIpArgs* b, int a)
    {
        KState* state = (KState*)b;
        DrareNoClassId classId = (DrareNoClassId)40962;
        Facility facility = (Facility)40960;
        // Same report as bgkt, but with error code 40.
        Module1.StateAddError(state, 40u, (uint)a, (ErrSevCode)4, classId, facility);
    }

    internal static void bgkv()
    {
        apwy = Math.Sqrt(2.0);
    }

    internal static void bgkw()
    {
        apwq = Math.Sqrt(3.0);
    }

    internal static void bgkx()
    {
        apww = 1.0 / apwy;
    }

    internal static void bgky()
    {
        apwt = (float)apxo;
    }

    internal static void bgkz()
    {
        apws = (float)apxm;
    }

    internal static void bgla()
    {
        apxq = (float)apwl;
    }

    internal static void bglb()
    {
        apwo = (float)apxd;
    }

    internal static unsafe void bglc(DBs.KQShrDataBase* a)
    {
        // The mutex object's address is stored as an int at offset 0x128 of the shared database
        // block.
        KBaseMutex* ptr = (KBaseMutex*)(*(int*)((byte*)a + 0x128));
        *(sbyte*)((byte*)ptr + 0x8) = 0;
        // The flag byte at 0x8 is cleared before the handle at 0x4 is released. ReleaseMutex
        // returns 0 on failure, and that case is logged as fatal.
        if (ReleaseMutex(*(int*)((byte*)ptr + 0x4)) == 0)
        {
            Module1.LogFatalError((DrareNoClassId)57490, 2u, 0u);
        }
    }

    internal static void bgld()
    {
        apys = Math.Sqrt(2.0);
    }

    internal static void bgle()
    {
        apyf = Math.Sqrt(3.0);
    }

    internal static void bglf()
    {
        apyq = 1.0 / apys;
    }

    internal static void bglg()
    {
        apyl = (float)apzo;
    }

    internal static void bglh()
    {
        apyh = (float)apzl;
    }

    internal static void bgli()
    {
        apzq = (float)apxx;
    }

    internal static void bglj()
    {
        apyb = (float)apyx;
    }

    internal static void bglk()
    {
        // Plain copy of apyi into apyj.
        apyj = apyi;
    }

    internal static void bgll()
    {
        // 1/60 scaling: apzl of 180 gives 3.
        apyc = apzl * 0.016666666666666666;
    }

    internal static void bglm()
    {
        apyn = apzl * 0.016666666666666666;
    }

    internal static void bgln()
    {
        // Holds √2 for whatever later reads aqas.
        aqas = Math.Sqrt(2.0);
    }
}
