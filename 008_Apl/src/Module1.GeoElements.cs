internal partial class Module1
{
    /// <summary>
    /// Copies the ten 32-bit words at byte offsets 0 through 36 from source into target, one int at
    /// a time, and returns target so the call can be used like an assignment. Both pointers must
    /// cover at least 40 bytes. If the regions overlap, the copy runs front to back.
    /// </summary>
    internal static unsafe KTimeStamp* aujn(KTimeStamp* target, KTimeStamp* source)
    {
        *(int*)target = *(int*)source;
        *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
        *(int*)((nint)target + 8) = *(int*)((nint)source + 8);
        *(int*)((nint)target + 12) = *(int*)((nint)source + 12);
        *(int*)((nint)target + 16) = *(int*)((nint)source + 16);
        *(int*)((nint)target + 20) = *(int*)((nint)source + 20);
        *(int*)((nint)target + 24) = *(int*)((nint)source + 24);
        *(int*)((nint)target + 28) = *(int*)((nint)source + 28);
        *(int*)((nint)target + 32) = *(int*)((nint)source + 32);
        *(int*)((nint)target + 36) = *(int*)((nint)source + 36);

        return target;
    }

    /// <summary>
    /// Fills a tm record from a time stamp. The eight ints at timeStamp offsets 8 through 36 move
    /// to stamp offsets 0 through 28, so the first two words of the time stamp are skipped: for
    /// example, the int at timeStamp+8 lands at stamp+0. The ninth tm word, at offset 32, gets -1
    /// because the time stamp has no source for it.
    /// </summary>
    internal static unsafe void aujq(KTimeStamp* timeStamp, tm* stamp)
    {
        *(int*)stamp = *(int*)((nint)timeStamp + 8);
        *(int*)((nint)stamp + 4) = *(int*)((nint)timeStamp + 12);
        *(int*)((nint)stamp + 8) = *(int*)((nint)timeStamp + 16);
        *(int*)((nint)stamp + 12) = *(int*)((nint)timeStamp + 20);
        *(int*)((nint)stamp + 16) = *(int*)((nint)timeStamp + 24);
        *(int*)((nint)stamp + 20) = *(int*)((nint)timeStamp + 28);
        *(int*)((nint)stamp + 24) = *(int*)((nint)timeStamp + 32);
        *(int*)((nint)stamp + 28) = *(int*)((nint)timeStamp + 36);
        *(int*)((nint)stamp + 32) = -1;
    }

    /// <summary>
    /// Stores the square root of 2 (about 1.41421) in jwp. aujt divides by jwp, so this must run
    /// first; if jwp were still zero, jwn would become positive infinity.
    /// </summary>
    internal static void aujr()
    {
        jwp = System.Math.Sqrt(2d);
        return;
    }

    /// <summary>
    /// Stores the square root of 3 (about 1.73205) in jwh.
    /// </summary>
    internal static void aujs()
    {
        jwh = System.Math.Sqrt(3d);
        return;
    }

    /// <summary>
    /// Sets jwn to 1/jwp, about 0.70711 once aujr has run.
    /// </summary>
    internal static void aujt()
    {
        jwn = 1d / jwp;
        return;
    }

    /// <summary>
    /// Stores jxh converted to float in jwk, so jwk keeps only single precision, roughly seven
    /// significant digits.
    /// </summary>
    internal static void auju()
    {
        jwk = (float)jxh;
        return;
    }

    /// <summary>
    /// Same narrowing to float as auju, here from jxf into jwj.
    /// </summary>
    internal static void aujv()
    {
        jwj = (float)jxf;
        return;
    }

    /// <summary>
    /// Narrows jwa to float and stores it in jxj.
    /// </summary>
    internal static void aujw()
    {
        jxj = (float)jwa;
        return;
    }

    /// <summary>
    /// Narrows jwu to float and stores it in jwe.
    /// </summary>
    internal static void aujx()
    {
        jwe = (float)jwu;
        return;
    }
    /// <summary>
    /// Returns true when bgvw(name) gives any DBsU value other than 0, and false for 0. The U1
    /// attribute makes the bool cross an unmanaged boundary as a single byte.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aujy(DBs.KQName* name)
    {
        int result;
        if (bgvw(name) == (DBs.DBsU)0)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }

        return (byte)result != 0;
    }

    /// <summary>
    /// Second set of the same constants: jyp gets the square root of 2, and aukf relies on it.
    /// </summary>
    internal static void aukd()
    {
        jyp = System.Math.Sqrt(2d);
        return;
    }

    /// <summary>
    /// jyc gets the square root of 3.
    /// </summary>
    internal static void auke()
    {
        jyc = System.Math.Sqrt(3d);
        return;
    }

    /// <summary>
    /// jyn becomes 1/jyp. aukd must run first for this to be about 0.70711.
    /// </summary>
    internal static void aukf()
    {
        jyn = 1d / jyp;
        return;
    }

    /// <summary>
    /// Narrows jzl to float into jyi.
    /// </summary>
    internal static void aukg()
    {
        jyi = (float)jzl;
        return;
    }

    /// <summary>
    /// Narrows jzi to float into jye.
    /// </summary>
    internal static void aukh()
    {
        jye = (float)jzi;
        return;
    }

    /// <summary>
    /// Narrows jxu to float into jzn.
    /// </summary>
    internal static void auki()
    {
        jzn = (float)jxu;
        return;
    }

    /// <summary>
    /// Narrows jyu to float into jxy.
    /// </summary>
    internal static void aukj()
    {
        jxy = (float)jyu;
        return;
    }

    /// <summary>
    /// Adds an error to the state through StateAddError with fixed second argument 13, severity 4
    /// and fixed class and facility values. The args pointer is reinterpreted as a KState, so
    /// StateAddError reads that memory with the KState layout. The code is cast to uint, so -1
    /// arrives as 4294967295.
    /// </summary>
    internal static unsafe void aukk(KQIpArgs* args, int code)
    {
        StateAddError((KState*)args, 13, (uint)code, (ErrSevCode)4, (DrareNoClassId)40962, (Facility)40960);
        return;
    }

    /// <summary>
    /// Same as aukk except that the second argument to StateAddError is 3.
    /// </summary>
    internal static unsafe void aukl(KQIpArgs* args, int code)
    {
        StateAddError((KState*)args, 3, (uint)code, (ErrSevCode)4, (DrareNoClassId)40962, (Facility)40960);
        return;
    }

    /// <summary>
    /// Same as aukk except that the second argument to StateAddError is 29.
    /// </summary>
    internal static unsafe void aukm(KQIpArgs* args, int code)
    {
        StateAddError((KState*)args, 29, (uint)code, (ErrSevCode)4, (DrareNoClassId)40962, (Facility)40960);
        return;
    }

    /// <summary>
    /// Copies jyf into jyg.
    /// </summary>
    internal static void aukn()
    {
        jyg = jyf;
        return;
    }

    /// <summary>
    /// Multiplying by 0.0166… divides jzi by 60: jzi = 90 gives jxz = 1.5.
    /// </summary>
    internal static void auko()
    {
        jxz = jzi * 0.016666666666666666;
        return;
    }

    /// <summary>
    /// Same division of jzi by 60, stored in jyk. If jzi has not changed between the calls, jyk
    /// equals jxz.
    /// </summary>
    internal static void aukp()
    {
        jyk = jzi * 0.016666666666666666;
        return;
    }

    /// <summary>
    /// Sets the int at offset 604 of the state to -1, which turns on all 32 bits.
    /// </summary>
    internal static unsafe void aukq(KQBaseIpState* state)
    {
        *(int*)((nint)state + 604) = -1;
        return;
    }

    /// <summary>
    /// Clears only bit 1 (value 2) of the int at offset 604 and keeps the others: 7 becomes 5, and
    /// after aukq the value -1 becomes -3.
    /// </summary>
    internal static unsafe void aukr(KQBaseIpState* state)
    {
        *(int*)((nint)state + 604) = *(int*)((nint)state + 604) & -3;
        return;
    }

    /// <summary>
    /// Stores the result of bgvx(state) in the int at offset 608, the word right after the one aukq
    /// and aukr change.
    /// </summary>
    internal static unsafe void auks(KQBaseIpState* state)
    {
        *(int*)((nint)state + 608) = bgvx(state);
        return;
    }

    /// <summary>
    /// Clears bit number at in *bits: with bits 0b1011 and at 1, the result is 0b1001. C# masks an
    /// int shift count to its low five bits, so at = 33 also clears bit 1.
    /// </summary>
    internal static unsafe void aukt(int* bits, uint at)
    {
        *bits = *bits & ~(1 << (int)at);
        return;
    }

    /// <summary>
    /// Third set of the constants: kao gets the square root of 2, and aukw divides by it.
    /// </summary>
    internal static void auku()
    {
        kao = System.Math.Sqrt(2d);
        return;
    }

    /// <summary>
    /// kag gets the square root of 3.
    /// </summary>
    internal static void aukv()
    {
        kag = System.Math.Sqrt(3d);
        return;
    }

    /// <summary>
    /// kam becomes 1/kao, about 0.70711 after auku.
    /// </summary>
    internal static void aukw()
    {
        kam = 1d / kao;
        return;
    }

    /// <summary>
    /// Narrows kbg to float into kaj.
    /// </summary>
    internal static void aukx()
    {
        kaj = (float)kbg;
        return;
    }

    /// <summary>
    /// Narrows kbe to float into kai.
    /// </summary>
    internal static void auky()
    {
        kai = (float)kbe;
        return;
    }

    /// <summary>
    /// Narrows jzz to float into kbi.
    /// </summary>
    internal static void aukz()
    {
        kbi = (float)jzz;
        return;
    }

    /// <summary>
    /// Narrows kat to float into kad.
    /// </summary>
    internal static void aula()
    {
        kad = (float)kat;
        return;
    }
    /// <summary>
    /// Returns true exactly when bgpz(args, code) gives a nonzero uint.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aulb(KQIpArgs* args, int code)
    {
        return (byte)(bgpz(args, code) != 0u ? 1 : 0) != 0;
    }
    /// <summary>
    /// Returns bgwd's result. Only when that result is false does it first call bgwc on the same
    /// name, reinterpreted as a KQName, so bgwc runs on a miss and never on a hit.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aulc(DBs.KQDBName* name)
    {
        bool found = bgwd(name);
        if (!found)
        {
            bgwc((DBs.KQName*)name);
        }

        return found;
    }

    /// <summary>
    /// Fourth set: kcl gets the square root of 2, and aulf depends on it.
    /// </summary>
    internal static void auld()
    {
        kcl = System.Math.Sqrt(2d);
        return;
    }

    /// <summary>
    /// kbx gets the square root of 3.
    /// </summary>
    internal static void aule()
    {
        kbx = System.Math.Sqrt(3d);
        return;
    }

    /// <summary>
    /// kcj becomes 1/kcl.
    /// </summary>
    internal static void aulf()
    {
        kcj = 1d / kcl;
        return;
    }

    /// <summary>
    /// Narrows kdh to float into kce.
    /// </summary>
    internal static void aulg()
    {
        kce = (float)kdh;
        return;
    }

    /// <summary>
    /// Narrows kde to float into kca.
    /// </summary>
    internal static void aulh()
    {
        kca = (float)kde;
        return;
    }

    /// <summary>
    /// Narrows kbp to float into kdj.
    /// </summary>
    internal static void auli()
    {
        kdj = (float)kbp;
        return;
    }

    /// <summary>
    /// Narrows kcq to float into kbt.
    /// </summary>
    internal static void aulj()
    {
        kbt = (float)kcq;
        return;
    }

    /// <summary>
    /// Copies kcb into kcc.
    /// </summary>
    internal static void aulk()
    {
        kcc = kcb;
        return;
    }

    /// <summary>
    /// Divides kde by 60 into kbu: kde = 30 gives 0.5.
    /// </summary>
    internal static void aull()
    {
        kbu = kde * 0.016666666666666666;
        return;
    }

    /// <summary>
    /// Same kde/60 into kcg.
    /// </summary>
    internal static void aulm()
    {
        kcg = kde * 0.016666666666666666;
        return;
    }
    /// <summary>
    /// Shows the start page and waits for the user. It returns true only when a page appeared and
    /// left a non-empty command in cmd. The key code is reset to 0 first, so a caller sees 0
    /// whenever no page was shown. On that path the int at ips+620 is also set to 256.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ShowStartPage(KQBaseIpState* ips, KString* cmd, IpKeyCode* kc)
    {
        *(int*)kc = 0;
        bool result;
        Apl.GQStartPage startPage;
        Apl.GMW mainWindow = GetMainWnd();
        int hasCommand;
        // The phase is saved before being switched to the dialog phase, so the restore at the end
        // puts back whatever phase the caller had.
        Apl.GMW.PhaseId previousPhase = mainWindow.IpPhaseCode;
        mainWindow.IpPhaseCode = Apl.GMW.PhaseId.PhaseIdDialog;
        GetMainUI().ShowStartPage();
        // StartPage is read again after ShowStartPage. A null page means nothing was shown, so the
        // result stays false and the wait and key read are skipped.
        startPage = GetMainWnd().StartPage;
        int pageShown;
        if ((object)startPage == null)
        {
            pageShown = 0;
        }
        else
        {
            pageShown = 1;
        }

        result = (byte)pageShown != 0;
        if (result)
        {
            // Blocks until the page signals continue, then calls Wait(250u) before reading the
            // page's terminating key into kc.
            startPage.WaitForContinue();
            Wait(250u);
            *(int*)kc = (int)((GSys.GSysSWFControl)startPage).TermKey;
            // hasCommand stays 0 unless CommandToExecute returns true and the int at offset 4 of
            // cmd is nonzero. That word is what the code treats as the command being empty.
            hasCommand = 0;
            if (startPage.CommandToExecute(cmd))
            {
                int notEmpty;
                if (*(int*)((nint)cmd + 4) == 0)
                {
                    notEmpty = 0;
                }
                else
                {
                    notEmpty = 1;
                }

                if ((byte)notEmpty != 0)
                {
                    hasCommand = 1;
                }
            }

            result = (byte)hasCommand != 0;
            // A usable command sets the int at ips+620 to 256. Without a command, that word is
            // left as it was.
            if (result)
            {
                *(int*)((nint)ips + 620) = 256;
            }
        }

        // Puts back the phase saved at the start on both the shown and not-shown paths.
        mainWindow.IpPhaseCode = previousPhase;
        return result;
    }

    /// <summary>
    /// Fifth set: kem gets the square root of 2, used by aulp.
    /// </summary>
    internal static void auln()
    {
        kem = System.Math.Sqrt(2d);
        return;
    }

    /// <summary>
    /// kdy gets the square root of 3.
    /// </summary>
    internal static void aulo()
    {
        kdy = System.Math.Sqrt(3d);
        return;
    }

    /// <summary>
    /// kek becomes 1/kem.
    /// </summary>
    internal static void aulp()
    {
        kek = 1d / kem;
        return;
    }

    /// <summary>
    /// Narrows kfj to float into kef.
    /// </summary>
    internal static void aulq()
    {
        kef = (float)kfj;
        return;
    }

    /// <summary>
    /// Narrows kfg to float into keb.
    /// </summary>
    internal static void aulr()
    {
        keb = (float)kfg;
        return;
    }

    /// <summary>
    /// Narrows kdq to float into kfl.
    /// </summary>
    internal static void auls()
    {
        kfl = (float)kdq;
        return;
    }

    /// <summary>
    /// Narrows ker to float into kdu.
    /// </summary>
    internal static void ault()
    {
        kdu = (float)ker;
        return;
    }

    /// <summary>
    /// Copies kec into ked.
    /// </summary>
    internal static void aulu()
    {
        ked = kec;
        return;
    }

    /// <summary>
    /// kdv gets kfg divided by 60: kfg = 120 gives 2.
    /// </summary>
    internal static void aulv()
    {
        kdv = kfg * 0.016666666666666666;
        return;
    }

    /// <summary>
    /// keh gets the same kfg/60.
    /// </summary>
    internal static void aulw()
    {
        keh = kfg * 0.016666666666666666;
        return;
    }

    /// <summary>
    /// Forwards map and key to auly unchanged and returns its result.
    /// </summary>
    internal static unsafe uint aulx(vq* map, int* key)
    {
        return auly(map, key);
    }

    /// <summary>
    /// Returns the address of slot i in an array of 4-byte entries. It reads the base address
    /// stored at array+16, adds i*4 and subtracts 4, so indexing starts at 1: i = 1 gives the base
    /// and i = 3 gives base+8. The sum is formed in 32-bit int arithmetic.
    /// </summary>
    internal static unsafe int* arjb(bt* array, uint i)
    {
        return (int*)((int)(i * 4u) + *(int*)((nint)array + 16) - 4);
    }

    /// <summary>
    /// Sixth set: kgh gets the square root of 2, used by aumc.
    /// </summary>
    internal static void auma()
    {
        kgh = System.Math.Sqrt(2d);
        return;
    }

    /// <summary>
    /// kfz gets the square root of 3.
    /// </summary>
    internal static void aumb()
    {
        kfz = System.Math.Sqrt(3d);
        return;
    }

    /// <summary>
    /// kgf becomes 1/kgh.
    /// </summary>
    internal static void aumc()
    {
        kgf = 1d / kgh;
        return;
    }

    /// <summary>
    /// Narrows kgz to float into kgc.
    /// </summary>
    internal static void aumd()
    {
        kgc = (float)kgz;
        return;
    }

    /// <summary>
    /// Narrows kgx to float into kgb.
    /// </summary>
    internal static void aume()
    {
        kgb = (float)kgx;
        return;
    }

    /// <summary>
    /// Narrows kfs to float into khb.
    /// </summary>
    internal static void aumf()
    {
        khb = (float)kfs;
        return;
    }

    /// <summary>
    /// Narrows kgm to float into kfw.
    /// </summary>
    internal static void aumg()
    {
        kfw = (float)kgm;
        return;
    }

    /// <summary>
    /// Seventh set: khz gets the square root of 2, used by aumj.
    /// </summary>
    internal static void aumh()
    {
        khz = System.Math.Sqrt(2d);
        return;
    }

    /// <summary>
    /// khr gets the square root of 3.
    /// </summary>
    internal static void aumi()
    {
        khr = System.Math.Sqrt(3d);
        return;
    }

    /// <summary>
    /// khx becomes 1/khz.
    /// </summary>
    internal static void aumj()
    {
        khx = 1d / khz;
        return;
    }

    /// <summary>
    /// Narrows kir to float into khu.
    /// </summary>
    internal static void aumk()
    {
        khu = (float)kir;
        return;
    }

    /// <summary>
    /// Narrows kip to float into kht.
    /// </summary>
    internal static void auml()
    {
        kht = (float)kip;
        return;
    }

    /// <summary>
    /// Narrows khk to float into kit.
    /// </summary>
    internal static void aumm()
    {
        kit = (float)khk;
        return;
    }

    /// <summary>
    /// Narrows kie to float into kho.
    /// </summary>
    internal static void aumn()
    {
        kho = (float)kie;
        return;
    }

    /// <summary>
    /// Eighth set: koy gets the square root of 2, used by aumq.
    /// </summary>
    internal static void aumo()
    {
        koy = System.Math.Sqrt(2d);
        return;
    }

    /// <summary>
    /// klx gets the square root of 3.
    /// </summary>
    internal static void aump()
    {
        klx = System.Math.Sqrt(3d);
        return;
    }

    /// <summary>
    /// kof becomes 1/koy.
    /// </summary>
    internal static void aumq()
    {
        kof = 1d / koy;
        return;
    }

    /// <summary>
    /// Narrows lal to float into kmz.
    /// </summary>
    internal static void aumr()
    {
        kmz = (float)lal;
        return;
    }

    /// <summary>
    /// Narrows kxy to float into kma.
    /// </summary>
    internal static void aums()
    {
        kma = (float)kxy;
        return;
    }

    /// <summary>
    /// Narrows kjt to float into lba.
    /// </summary>
    internal static void aumt()
    {
        lba = (float)kjt;
        return;
    }

    /// <summary>
    /// Narrows kqd to float into kkt.
    /// </summary>
    internal static void aumu()
    {
        kkt = (float)kqd;
        return;
    }

    /// <summary>
    /// Assigns one KVec to another by handing the data parts at offset 4 to armb. When both data
    /// parts have the same address (self-assignment), armb is skipped. A null source gives armb a
    /// null source pointer. Returns target.
    /// </summary>
    internal static unsafe KVec* aumx(KVec* target, KVec* source)
    {
        KVec* sourceData;
        if (source != null)
        {
            sourceData = (KVec*)((nint)source + 4);
        }
        else
        {
            sourceData = null;
        }

        bk* targetData = (bk*)((nint)target + 4);
        if ((byte)((nint)targetData == (nint)sourceData ? 1 : 0) == 0)
        {
            armb(targetData, (bk*)sourceData);
        }

        return target;
    }

    /// <summary>
    /// Zeroes the two doubles at offsets 8 and 16 and leaves the first 8 bytes untouched. Returns
    /// vector.
    /// </summary>
    internal static unsafe KV2* aumz(KV2* vector)
    {
        *(double*)((nint)vector + 8) = 0d;
        *(double*)((nint)vector + 16) = 0d;
        return vector;
    }

    /// <summary>
    /// Copies the two doubles at offsets 8 and 16; the first 8 bytes of target are kept.
    /// </summary>
    internal static unsafe KV2* auna(KV2* target, KV2* source)
    {
        *(double*)((nint)target + 8) = *(double*)((nint)source + 8);
        *(double*)((nint)target + 16) = *(double*)((nint)source + 16);
        return target;
    }

    /// <summary>
    /// Performs the same two-double copy as auna.
    /// </summary>
    internal static unsafe KV2* aunb(KV2* target, KV2* source)
    {
        *(double*)((nint)target + 8) = *(double*)((nint)source + 8);
        *(double*)((nint)target + 16) = *(double*)((nint)source + 16);
        return target;
    }
    /// <summary>
    /// Compares only the doubles at offset 8, so (1, 2) and (1, 5) count as equal. A NaN there
    /// makes the result false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aunc(KV2* left, KV2* right)
    {
        int result;
        if (*(double*)((nint)left + 8) == *(double*)((nint)right + 8))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return (byte)result != 0;
    }
    /// <summary>
    /// The negation of aunc's test on the offset-8 double. With a NaN there, this returns true
    /// while aunc returns false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aund(KV2* left, KV2* right)
    {
        int result;
        if (*(double*)((nint)left + 8) != *(double*)((nint)right + 8))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return (byte)result != 0;
    }
    /// <summary>
    /// Less-than on the offset-8 double only. A NaN makes this and the other three orderings false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aune(KV2* left, KV2* right)
    {
        int result;
        if (*(double*)((nint)left + 8) < *(double*)((nint)right + 8))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return (byte)result != 0;
    }
    /// <summary>
    /// Less-or-equal on the offset-8 double.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aunf(KV2* left, KV2* right)
    {
        int result;
        if (*(double*)((nint)left + 8) <= *(double*)((nint)right + 8))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return (byte)result != 0;
    }
    /// <summary>
    /// Greater-or-equal on the offset-8 double.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aung(KV2* left, KV2* right)
    {
        int result;
        if (*(double*)((nint)left + 8) >= *(double*)((nint)right + 8))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return (byte)result != 0;
    }
    /// <summary>
    /// Greater-than on the offset-8 double.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aunh(KV2* left, KV2* right)
    {
        int result;
        if (*(double*)((nint)left + 8) > *(double*)((nint)right + 8))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return (byte)result != 0;
    }

    /// <summary>
    /// Copies the three doubles at offsets 8, 16 and 24 and returns target.
    /// </summary>
    internal static unsafe KV3* auni(KV3* target, KV3* source)
    {
        *(double*)((nint)target + 8) = *(double*)((nint)source + 8);
        *(double*)((nint)target + 16) = *(double*)((nint)source + 16);
        *(double*)((nint)target + 24) = *(double*)((nint)source + 24);
        return target;
    }

    /// <summary>
    /// Returns 1, 2 or 3 for the component with the largest absolute value. Because the test is
    /// strict, ties go to the lower index: (-5, 3, 5) gives 1, and a zero vector gives 1. The
    /// -1e306 start lets any non-NaN first component win the first test.
    /// </summary>
    internal static unsafe uint aunj(KV3* vector)
    {
        double magnitude;
        uint axis;
        double largest = -1e+306;
        axis = 1u;
        magnitude = System.Math.Abs(*(double*)((nint)vector + 8));
        if (magnitude > -1e+306)
        {
            largest = magnitude;
            axis = 1u;
        }

        magnitude = System.Math.Abs(*(double*)((nint)vector + 16));
        if (magnitude > largest)
        {
            largest = magnitude;
            axis = 2u;
        }

        if (System.Math.Abs(*(double*)((nint)vector + 24)) > largest)
        {
            axis = 3u;
        }

        return axis;
    }

    /// <summary>
    /// Resets info through auno and returns it.
    /// </summary>
    internal static unsafe KIterInfo* aunn(KIterInfo* info)
    {
        auno(info);
        return info;
    }

    /// <summary>
    /// Zeroes the int at 0, the nine doubles at 8 through 72, the int at 80 and the nine doubles at
    /// 88 through 152. Bytes 4–7 and 84–87 are not written.
    /// </summary>
    internal static unsafe void auno(KIterInfo* info)
    {
        *(int*)info = 0;
        *(double*)((nint)info + 8) = 0d;
        *(double*)((nint)info + 16) = 0d;
        *(double*)((nint)info + 24) = 0d;
        *(double*)((nint)info + 32) = 0d;
        *(double*)((nint)info + 40) = 0d;
        *(double*)((nint)info + 48) = 0d;
        *(double*)((nint)info + 56) = 0d;
        *(double*)((nint)info + 64) = 0d;
        *(double*)((nint)info + 72) = 0d;
        *(int*)((nint)info + 80) = 0;
        *(double*)((nint)info + 88) = 0d;
        *(double*)((nint)info + 96) = 0d;
        *(double*)((nint)info + 104) = 0d;
        *(double*)((nint)info + 112) = 0d;
        *(double*)((nint)info + 120) = 0d;
        *(double*)((nint)info + 128) = 0d;
        *(double*)((nint)info + 136) = 0d;
        *(double*)((nint)info + 144) = 0d;
        *(double*)((nint)info + 152) = 0d;
    }

    /// <summary>
    /// Resets the KIterInfo embedded at offset 16 through auno, then sets the ints at 0, 4 and 8 to
    /// 1, 0 and 0. Bytes 12–15 are left as they were.
    /// </summary>
    internal static unsafe KAlgInfo* aunp(KAlgInfo* info)
    {
        auno((KIterInfo*)((nint)info + 16));
        *(int*)info = 1;
        *(int*)((nint)info + 4) = 0;
        *(int*)((nint)info + 8) = 0;
        return info;
    }

    /// <summary>
    /// Reads the double at offset 856, the first of the three that auoc copies.
    /// </summary>
    internal static unsafe double aunr(K3DGeoEle* element)
    {
        return *(double*)((nint)element + 856);
    }

    /// <summary>
    /// Reads the double at offset 864.
    /// </summary>
    internal static unsafe double auns(K3DGeoEle* element)
    {
        return *(double*)((nint)element + 864);
    }

    /// <summary>
    /// Reads the double at offset 872.
    /// </summary>
    internal static unsafe double aunt(K3DGeoEle* element)
    {
        return *(double*)((nint)element + 872);
    }

    /// <summary>
    /// The getter for offset 1104; the overload below writes the same field.
    /// </summary>
    internal static unsafe double aunu(K3DGeoEle* element)
    {
        return *(double*)((nint)element + 1104);
    }

    internal static unsafe void aunu(K3DGeoEle* element, double x)
    {
        *(double*)((nint)element + 1104) = x;
        return;
    }

    /// <summary>
    /// The getter for offset 696; the overload below writes it.
    /// </summary>
    internal static unsafe double aunv(K3DGeoEle* element)
    {
        return *(double*)((nint)element + 696);
    }

    internal static unsafe void aunv(K3DGeoEle* element, double x)
    {
        *(double*)((nint)element + 696) = x;
        return;
    }

    /// <summary>
    /// Passes the record embedded at offset 656, viewed as a KBaseGeoEle, to bgwy and returns its
    /// result.
    /// </summary>
    internal static unsafe uint aunw(K3DGeoEle* element)
    {
        return bgwy((KBaseGeoEle*)((nint)element + 656));
    }

    /// <summary>
    /// The getter for offset 704, paired with the setter below.
    /// </summary>
    internal static unsafe double aunx(K3DGeoEle* element)
    {
        return *(double*)((nint)element + 704);
    }

    internal static unsafe void aunx(K3DGeoEle* element, double x)
    {
        *(double*)((nint)element + 704) = x;
        return;
    }

    /// <summary>
    /// Copies the three doubles at offsets 8–24 of the block at element+712 (that is, element
    /// offsets 720–736) into xyz.
    /// </summary>
    internal static unsafe void auny(K3DGeoEle* element, KV3* xyz)
    {
        K3DGeoEle* position;
        if (element != null)
        {
            position = (K3DGeoEle*)((nint)element + 712);
        }
        else
        {
            position = null;
        }

        *(double*)((nint)xyz + 8) = *(double*)((nint)position + 8);
        *(double*)((nint)xyz + 16) = *(double*)((nint)position + 16);
        *(double*)((nint)xyz + 24) = *(double*)((nint)position + 24);
        return;
    }

    /// <summary>
    /// Copies element offsets 760–776 into uvw. These are the components of the KV3 at offset 752
    /// that auoe and aupm use.
    /// </summary>
    internal static unsafe void aunz(K3DGeoEle* element, KV3* uvw)
    {
        *(double*)((nint)uvw + 8) = *(double*)((nint)element + 760);
        *(double*)((nint)uvw + 16) = *(double*)((nint)element + 768);
        *(double*)((nint)uvw + 24) = *(double*)((nint)element + 776);
        return;
    }

    /// <summary>
    /// Copies element offsets 792–808, the components of the KV3 at 784 that auof uses.
    /// </summary>
    internal static unsafe void auoa(K3DGeoEle* element, KV3* lmn)
    {
        *(double*)((nint)lmn + 8) = *(double*)((nint)element + 792);
        *(double*)((nint)lmn + 16) = *(double*)((nint)element + 800);
        *(double*)((nint)lmn + 24) = *(double*)((nint)element + 808);
        return;
    }

    /// <summary>
    /// Copies element offsets 824–840 into abc.
    /// </summary>
    internal static unsafe void auob(K3DGeoEle* element, KV3* abc)
    {
        *(double*)((nint)abc + 8) = *(double*)((nint)element + 824);
        *(double*)((nint)abc + 16) = *(double*)((nint)element + 832);
        *(double*)((nint)abc + 24) = *(double*)((nint)element + 840);
        return;
    }

    /// <summary>
    /// Copies offsets 856–872, the same fields aunr, auns and aunt read one at a time.
    /// </summary>
    internal static unsafe void auoc(K3DGeoEle* element, KV3* def)
    {
        *(double*)((nint)def + 8) = *(double*)((nint)element + 856);
        *(double*)((nint)def + 16) = *(double*)((nint)element + 864);
        *(double*)((nint)def + 24) = *(double*)((nint)element + 872);
        return;
    }

    /// <summary>
    /// Performs the same copy from element+712 as auny, but into a K3DP.
    /// </summary>
    internal static unsafe void auod(K3DGeoEle* element, K3DP* xyz)
    {
        K3DGeoEle* position;
        if (element != null)
        {
            position = (K3DGeoEle*)((nint)element + 712);
        }
        else
        {
            position = null;
        }

        *(double*)((nint)xyz + 8) = *(double*)((nint)position + 8);
        *(double*)((nint)xyz + 16) = *(double*)((nint)position + 16);
        *(double*)((nint)xyz + 24) = *(double*)((nint)position + 24);
        return;
    }

    /// <summary>
    /// Gives aunl the KV3 at offset 752, whose components are the 760–776 values that aunz copies.
    /// </summary>
    internal static unsafe void auoe(K3DGeoEle* element, KD3* uvw)
    {
        aunl(uvw, (KV3*)((nint)element + 752));
    }

    /// <summary>
    /// Gives aunl the KV3 at offset 784, the source of auoa's values.
    /// </summary>
    internal static unsafe void auof(K3DGeoEle* element, KD3* lmn)
    {
        aunl(lmn, (KV3*)((nint)element + 784));
    }

    /// <summary>
    /// Copies the KD3 at offset 880 into rdcdir through AssignD3.
    /// </summary>
    internal static unsafe void auog(K3DGeoEle* element, KD3* rdcdir)
    {
        AssignD3(rdcdir, (KD3*)((nint)element + 880));
    }

    /// <summary>
    /// Copies the plane at offset 952 in two steps: aunm copies the KP3 part, then aqvd copies the
    /// KD3L part 40 bytes further on.
    /// </summary>
    internal static unsafe void auoh(K3DGeoEle* element, KP3D3* propla)
    {
        KP3D3* plane = (KP3D3*)((nint)element + 952);
        aunm((KP3*)propla, (KP3*)plane);
        aqvd((KD3L*)((nint)propla + 40), (KD3L*)((nint)plane + 40));
        return;
    }

    /// <summary>
    /// Copies the KD3 at offset 992 into prodir through AssignD3.
    /// </summary>
    internal static unsafe void auoi(K3DGeoEle* element, KD3* prodir)
    {
        AssignD3(prodir, (KD3*)((nint)element + 992));
    }
    /// <summary>
    /// Returns true when the int at offset 672 is zero.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool auoj(K3DGeoEle* element)
    {
        return (byte)(*(int*)((nint)element + 672) == 0 ? 1 : 0) != 0;
    }

    /// <summary>
    /// Reads the int at offset 664 as a GeoTyp value.
    /// </summary>
    internal static unsafe KBaseGeoEle.GeoTyp auok(K3DGeoEle* element)
    {
        KBaseGeoEle.GeoTyp result;
        result = (KBaseGeoEle.GeoTyp)(*(int*)((nint)element + 664));
        return result;
    }
    /// <summary>
    /// Returns false for every element.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool auol(K3DGeoEle* element)
    {
        return false;
    }
    /// <summary>
    /// Returns false for every element and plane.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool auom(K3DGeoEle* element, KP3D3* pla)
    {
        return false;
    }
    /// <summary>
    /// Calls aske with inpt and lp viewed as a KV3, then returns true whatever aske did.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool auot(K3DEle* element, KI3DPoint* inpt, KP3* lp, KD3* sdi, double* abw)
    {
        aske(inpt, (KV3*)lp);
        return true;
    }

    /// <summary>
    /// Returns at once without touching element or s.
    /// </summary>
    internal static unsafe void auow(K3DEle* element, KString* s)
    {
        return;
    }

    /// <summary>
    /// Returns at once.
    /// </summary>
    internal static unsafe void auox(K3DEle* element)
    {
        return;
    }

    /// <summary>
    /// Returns at once.
    /// </summary>
    internal static unsafe void auoy(K3DEle* element)
    {
        return;
    }

    /// <summary>
    /// Returns at once without touching element or s.
    /// </summary>
    internal static unsafe void auoz(K3DEle* element, KString* s)
    {
        return;
    }
    /// <summary>
    /// Returns false for any element.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aupa(K3DEle* element)
    {
        return false;
    }

    /// <summary>
    /// Returns the constant 1.
    /// </summary>
    internal static unsafe int aupb(K3DEle* element)
    {
        return 1;
    }

    /// <summary>
    /// Returns the constant 2.
    /// </summary>
    internal static unsafe int aupc(K3DEle* element)
    {
        return 2;
    }
    /// <summary>
    /// Returns false for any element.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aupd(K3DEle* element)
    {
        return false;
    }

    /// <summary>
    /// Returns 0.
    /// </summary>
    internal static unsafe uint aupe(K3DEle* element)
    {
        return 0u;
    }

    /// <summary>
    /// Returns 0.
    /// </summary>
    internal static unsafe uint aupf(K3DEle* element)
    {
        return 0u;
    }
    /// <summary>
    /// Returns false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aupg(K3DEle* element, K3DActPts* pts)
    {
        return false;
    }
    /// <summary>
    /// Returns false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool auph(K3DEle* element, K3DActPts* pts)
    {
        return false;
    }
    /// <summary>
    /// Returns false; the overload below takes a value and returns at once.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aupi(K3DEle* element)
    {
        return false;
    }

    internal static unsafe void aupi(K3DEle* element, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool y)
    {
        return;
    }
    /// <summary>
    /// Returns bgws applied to element viewed as a K3DGeoEle; pts is not passed on.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aupj(K3DEle* element, K3DActPts* pts)
    {
        return bgws((K3DGeoEle*)element);
    }
    /// <summary>
    /// Returns false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aupk(K3DEle* element, KI3DPoint* inpt, double* bgl, double* abw, double* phi)
    {
        return false;
    }
    /// <summary>
    /// Returns false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aupl(K3DEle* element, KI3DPoint* inpt, double* bgl, double* abw, double* phi)
    {
        return false;
    }

    /// <summary>
    /// Stores at offset 1400 the axis (1–3) of the largest absolute component of the KV3 at 752,
    /// whose values sit at 760–776.
    /// </summary>
    internal static unsafe void aupm(K3DEle* element)
    {
        *(int*)((nint)element + 1400) = (int)aunj((KV3*)((nint)element + 752));
        return;
    }

    /// <summary>
    /// Stores the same axis as aupm and also zeroes the int at offset 1144. The two writes do not
    /// depend on each other.
    /// </summary>
    internal static unsafe void aupn(K3DEle* element)
    {
        *(int*)((nint)element + 1400) = (int)aunj((KV3*)((nint)element + 752));
        *(int*)((nint)element + 1144) = 0;
        return;
    }
    /// <summary>
    /// Returns target without copying anything from source.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std._Container_base_aux* aupq(std._Container_base_aux* target, std._Container_base_aux* source)
    {
        return target;
    }

    /// <summary>
    /// Passes the record at offset 12 of the error to bgwg and returns the byte pointer it gives.
    /// </summary>
    internal static unsafe byte* aups(std.logic_error* error)
    {
        return bgwg((std.wy*)((nint)error + 12));
    }

    /// <summary>
    /// Does the same as aups, using offset 12 of a runtime_error.
    /// </summary>
    internal static unsafe byte* aupx(std.runtime_error* error)
    {
        return bgwg((std.wy*)((nint)error + 12));
    }

    /// <summary>
    /// Returns _charmax.
    /// </summary>
    internal static int __dummy()
    {
        return _charmax;
    }
    /// <summary>
    /// Copies the single 32-bit word of aTid into handle, then calls bgwo on handle, so bgwo sees
    /// the copied value. Returns handle.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Handle_Standard_Transient* auqh(Handle_Standard_Transient* handle, Handle_Standard_Transient* aTid)
    {
        *(int*)handle = *(int*)aTid;
        bgwo(handle);
        return handle;
    }

    /// <summary>
    /// Calls bgwp on handle.
    /// </summary>
    internal static unsafe void auqi(Handle_Standard_Transient* handle)
    {
        bgwp(handle);
    }

    /// <summary>
    /// Returns the word stored in handle as a Standard_Transient pointer, with no further call.
    /// </summary>
    internal static unsafe Standard_Transient* auqj(Handle_Standard_Transient* handle)
    {
        return (Standard_Transient*)(*(int*)handle);
    }
    /// <summary>
    /// Copies the word from aHandle and then calls bgwo, as auqh does, with the handle viewed as
    /// Handle_Standard_Transient.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Handle_MMgt_TShared* auqk(Handle_MMgt_TShared* handle, Handle_MMgt_TShared* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }
    /// <summary>
    /// Same copy-then-bgwo pattern for a TopoDS_TShape handle.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Handle_TopoDS_TShape* auql(Handle_TopoDS_TShape* handle, Handle_TopoDS_TShape* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }

    /// <summary>
    /// Passes handle and the raw pointer held in aHandle to bgwn; the word itself is not copied
    /// here.
    /// </summary>
    internal static unsafe Handle_TopoDS_TShape* auqm(Handle_TopoDS_TShape* handle, Handle_TopoDS_TShape* aHandle)
    {
        bgwn((Handle_Standard_Transient*)handle, (Standard_Transient*)(*(int*)aHandle));
        return handle;
    }

    /// <summary>
    /// Calls bgwp on handle viewed as Handle_Standard_Transient.
    /// </summary>
    internal static unsafe void auqn(Handle_MMgt_TShared* handle)
    {
        bgwp((Handle_Standard_Transient*)handle);
    }
    /// <summary>
    /// Copies the word and then calls bgwo for a list-node handle.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Handle_TopLoc_SListNodeOfSListOfItemLocation* auqo(Handle_TopLoc_SListNodeOfSListOfItemLocation* handle, Handle_TopLoc_SListNodeOfSListOfItemLocation* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }

    /// <summary>
    /// Forwards both lists to bgwk and returns its result.
    /// </summary>
    internal static unsafe TopLoc_SListOfItemLocation* auqp(TopLoc_SListOfItemLocation* list, TopLoc_SListOfItemLocation* Other)
    {
        return bgwk(list, Other);
    }

    /// <summary>
    /// Calls bgwp on the list-node handle.
    /// </summary>
    internal static unsafe void auqr(Handle_TopLoc_SListNodeOfSListOfItemLocation* handle)
    {
        bgwp((Handle_Standard_Transient*)handle);
    }
    /// <summary>
    /// Copies the word and then calls bgwo for a Datum3D handle.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Handle_TopLoc_Datum3D* auqs(Handle_TopLoc_Datum3D* handle, Handle_TopLoc_Datum3D* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }
    /// <summary>
    /// Copies the word and then calls bgwo for a MapNode handle.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Handle_TCollection_MapNode* auqu(Handle_TCollection_MapNode* handle, Handle_TCollection_MapNode* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }
    /// <summary>
    /// Copies the word and then calls bgwo for a ListNodeOfListOfShape handle.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Handle_TopoDS_ListNodeOfListOfShape* auqv(Handle_TopoDS_ListNodeOfListOfShape* handle, Handle_TopoDS_ListNodeOfListOfShape* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }

    /// <summary>
    /// Calls bgwp on the MapNode handle.
    /// </summary>
    internal static unsafe void auqw(Handle_TCollection_MapNode* handle)
    {
        bgwp((Handle_Standard_Transient*)handle);
    }
    /// <summary>
    /// Copies the word and then calls bgwo for a Standard_Type handle.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Handle_Standard_Type* auqx(Handle_Standard_Type* handle, Handle_Standard_Type* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }

    /// <summary>
    /// Calls bgwk with both locations viewed as SListOfItemLocation, discards its result and
    /// returns target.
    /// </summary>
    internal static unsafe TopLoc_Location* auqy(TopLoc_Location* target, TopLoc_Location* source)
    {
        bgwk((TopLoc_SListOfItemLocation*)target, (TopLoc_SListOfItemLocation*)source);
        return target;
    }

    /// <summary>
    /// Calls bgwp on the TShape handle.
    /// </summary>
    internal static unsafe void aurb(Handle_TopoDS_TShape* handle)
    {
        bgwp((Handle_Standard_Transient*)handle);
    }
    /// <summary>
    /// Does the same as auqy but through bgwj.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe TopLoc_Location* aurc(TopLoc_Location* target, TopLoc_Location* source)
    {
        bgwj((TopLoc_SListOfItemLocation*)target, (TopLoc_SListOfItemLocation*)source);
        return target;
    }
    /// <summary>
    /// Copies the word and then calls bgwo for a Standard_Failure handle.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Handle_Standard_Failure* aurd(Handle_Standard_Failure* handle, Handle_Standard_Failure* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }
    /// <summary>
    /// Copies the word and then calls bgwo for a Standard_DomainError handle.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Handle_Standard_DomainError* aure(Handle_Standard_DomainError* handle, Handle_Standard_DomainError* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }

    /// <summary>
    /// Calls bgwp on the Standard_Failure handle.
    /// </summary>
    internal static unsafe void aurf(Handle_Standard_Failure* handle)
    {
        bgwp((Handle_Standard_Transient*)handle);
    }
    /// <summary>
    /// Copies the word and then calls bgwo for a TypeMismatch handle.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Handle_Standard_TypeMismatch* aurg(Handle_Standard_TypeMismatch* handle, Handle_Standard_TypeMismatch* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }

    /// <summary>
    /// Calls bgwp on the DomainError handle.
    /// </summary>
    internal static unsafe void aurh(Handle_Standard_DomainError* handle)
    {
        bgwp((Handle_Standard_Transient*)handle);
    }
    /// <summary>
    /// Copies the word and then calls bgwo for a NoSuchObject handle.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Handle_Standard_NoSuchObject* auri(Handle_Standard_NoSuchObject* handle, Handle_Standard_NoSuchObject* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }
    /// <summary>
    /// Copies the word and then calls bgwo for a TopoDS_HShape handle.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Handle_TopoDS_HShape* aurj(Handle_TopoDS_HShape* handle, Handle_TopoDS_HShape* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }
    /// <summary>
    /// Copies the word and then calls bgwo for an HSequenceOfShape handle.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Handle_TopTools_HSequenceOfShape* aurk(Handle_TopTools_HSequenceOfShape* handle, Handle_TopTools_HSequenceOfShape* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }
    /// <summary>
    /// Copies the word and then calls bgwo for a SeqNode handle.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Handle_TCollection_SeqNode* aurl(Handle_TCollection_SeqNode* handle, Handle_TCollection_SeqNode* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }
    /// <summary>
    /// Copies the word and then calls bgwo for a SequenceNodeOfSequenceOfShape handle.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Handle_TopTools_SequenceNodeOfSequenceOfShape* aurm(Handle_TopTools_SequenceNodeOfSequenceOfShape* handle, Handle_TopTools_SequenceNodeOfSequenceOfShape* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }

    /// <summary>
    /// Calls bgwp on the SeqNode handle.
    /// </summary>
    internal static unsafe void aurn(Handle_TCollection_SeqNode* handle)
    {
        bgwp((Handle_Standard_Transient*)handle);
    }
}
