/*
 * Static helpers on Module1, grouped by what they work on. ResizeBuffer reallocates a native array
 * of doubles. The two StringCompare overloads compare strings as if padded with spaces.
 * FilterEnterKey rewrites Enter key messages. The separator routines share per-kind counts kept in
 * a GStrSep block read as an int array: CountSeparator and UncountSeparator change the counts,
 * while IsBalancedSeparator and GetFirstSetFlagIndex only read them. The one-line setters fill
 * static fields in repeating groups, and each group's SetInverse* reads the field its SetSqrt2*
 * writes, so that setter must run first.
 */
using System;
using System.Windows.Forms;

internal partial class Module1
{
    internal static unsafe void ResizeBuffer(DoubleArray* array, uint len)
    {
        double* oldItems = array->Items;
        double* newItems = null;
        uint newCapacity = 0;

        // A len equal to the current Capacity is not a shrink: it takes the grow branch and still
        // reallocates.
        if (len < array->Capacity)
        {
            // A len of 0 skips allocation, so Items ends up null and Capacity 0 once the old
            // buffer is released.
            if (len > 0)
            {
                newCapacity = len;
                uint count = array->Count;
                uint copyCount;
                // Keeps min(len, Count) elements: with Count 10 and len 4, elements 0 to 3
                // survive.
                if (len < count) { copyCount = len; } else { copyCount = count; }
                uint byteSize;
                // Each double takes eight bytes. 536870911 is the largest count whose size 8 ×
                // count fits in a uint; above it the size saturates at uint.MaxValue instead of
                // wrapping.
                if (len <= 536870911) { byteSize = len << 3; } else { byteSize = uint.MaxValue; }
                newItems = (double*)@new(byteSize);
                for (uint index = 0; index < copyCount; index++)
                {
                    newItems[index] = oldItems[index];
                }
            }

            // Runs in both shrink cases, including len 0, so the old buffer never outlives this
            // call.
            delete(oldItems);
        }
        else
        {
            uint growBy = array->GrowBy;
            uint rounded;
            // Rounds len up to the next multiple of GrowBy: len 10 with GrowBy 8 gives 10 % 8 = 2,
            // so (10 / 8 + 1) × 8 = 16. GrowBy must be nonzero, since the modulo throws
            // DivideByZeroException on 0.
            if (len % growBy == 0) { rounded = len; } else { rounded = (len / growBy + 1) * growBy; }
            // Sets a floor of one GrowBy step. It only matters when len is 0: rounded is then 0
            // and the capacity becomes GrowBy.
            if (growBy > rounded) { newCapacity = growBy; } else { newCapacity = rounded; }
            uint byteSize;
            if (newCapacity <= 536870911) { byteSize = newCapacity << 3; } else { byteSize = uint.MaxValue; }
            newItems = (double*)@new(byteSize);
            // Copies all Count elements; they fit as long as Count is at most the old Capacity,
            // which len is not below in this branch.
            uint count = array->Count;
            for (uint index = 0; index < count; index++)
            {
                newItems[index] = oldItems[index];
            }
            delete(oldItems);
        }

        array->Items = newItems;
        array->Capacity = newCapacity;
    }

    /// <summary>
    /// The bool result is marshalled as a single byte when it crosses an interop boundary.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TestBit(int bits, uint at)
    {
        // Tests bit `at` of bits: bits 10 (binary 1010) with at 3 gives 8 & 10 = 8, so true. C#
        // keeps only the low five bits of an int shift count, so at 33 tests bit 1.
        return ((1 << (int)at) & bits) != 0;
    }

    /// <summary>
    /// Each setter group has the same layout: one field gets Math.Sqrt(2), about 1.41421356, one
    /// gets Math.Sqrt(3), about 1.7320508, one gets the reciprocal of the Sqrt(2) field, and four
    /// get float casts of other fields.
    /// </summary>
    internal static void SetSqrt2Vz()
    {
        vz = Math.Sqrt(2);
    }

    internal static void SetSqrt3Vr()
    {
        // None of the setters here read a Sqrt(3) field; only the Sqrt(2) fields feed the
        // reciprocal setters.
        vr = Math.Sqrt(3);
    }

    internal static void SetInverseVx()
    {
        // Divides by vz, so SetSqrt2Vz must run first. Called earlier, it divides by whatever vz
        // held; for a double still at 0 that gives positive infinity, not an exception.
        vx = 1 / vz;
    }

    internal static void SetFloatVu()
    {
        // Casting to float keeps about seven significant decimal digits of a double source.
        vu = (float)wp;
    }

    internal static void SetFloatVt()
    {
        vt = (float)wn;
    }

    internal static void SetFloatWr()
    {
        wr = (float)vm;
    }

    internal static void SetFloatVp()
    {
        vp = (float)we;
    }

    internal static void SetSqrt2Xp()
    {
        // The next group starts here, laid out like the vz group.
        xp = Math.Sqrt(2);
    }

    internal static void SetSqrt3Xg()
    {
        xg = Math.Sqrt(3);
    }

    internal static void SetInverseXn()
    {
        // Reads xp, so SetSqrt2Xp has to have run; the result is then about 0.70710678.
        xn = 1 / xp;
    }

    internal static void SetFloatXj()
    {
        xj = (float)yi;
    }

    internal static void SetFloatXi()
    {
        xi = (float)yg;
    }

    internal static void SetFloatYk()
    {
        // Narrows wz to float the same way the other SetFloat setters narrow their sources.
        yk = (float)wz;
    }

    internal static void SetFloatXd()
    {
        xd = (float)xv;
    }

    internal static void SetSqrt2Zh()
    {
        zh = Math.Sqrt(2);
    }

    internal static void SetSqrt3Yz()
    {
        yz = Math.Sqrt(3);
    }

    internal static void SetInverseZf()
    {
        // zf comes out near 0.7071 only if SetSqrt2Zh already stored Math.Sqrt(2) in zh.
        zf = 1 / zh;
    }

    internal static void SetFloatZc()
    {
        zc = (float)zz;
    }

    internal static void SetFloatZb()
    {
        zb = (float)zx;
    }

    internal static void SetFloatAab()
    {
        aab = (float)ys;
    }

    internal static void SetFloatYw()
    {
        yw = (float)zm;
    }

    internal static void SetSqrt2Aax()
    {
        aax = Math.Sqrt(2);
    }

    internal static void SetSqrt3Aap()
    {
        aap = Math.Sqrt(3);
    }

    internal static void SetInverseAav()
    {
        // Depends on SetSqrt2Aax having set aax first.
        aav = 1 / aax;
    }

    internal static void SetFloatAas()
    {
        aas = (float)abp;
    }

    internal static void SetFloatAar()
    {
        aar = (float)abn;
    }

    internal static void SetFloatAbr()
    {
        abr = (float)aai;
    }

    internal static void SetFloatAam()
    {
        aam = (float)abc;
    }

    internal static void SetSqrt2Aco()
    {
        aco = Math.Sqrt(2);
    }

    internal static void SetSqrt3Acg()
    {
        acg = Math.Sqrt(3);
    }

    internal static void SetInverseAcm()
    {
        acm = 1 / aco;
    }

    internal static void SetFloatAcj()
    {
        acj = (float)adh;
    }

    internal static void SetFloatAci()
    {
        aci = (float)adf;
    }

    internal static void SetFloatAdj()
    {
        adj = (float)abz;
    }

    internal static void SetFloatAcd()
    {
        acd = (float)act;
    }

    internal static void SetSqrt2Aee()
    {
        aee = Math.Sqrt(2);
    }

    internal static void SetSqrt3Adw()
    {
        adw = Math.Sqrt(3);
    }

    internal static void SetInverseAec()
    {
        // Reciprocal of aee, valid only after SetSqrt2Aee.
        aec = 1 / aee;
    }

    internal static void SetFloatAdz()
    {
        adz = (float)aeu;
    }

    internal static void SetFloatAdy()
    {
        ady = (float)aes;
    }

    internal static void SetFloatAew()
    {
        aew = (float)adq;
    }

    internal static void SetFloatAdu()
    {
        adu = (float)aej;
    }

    internal static void SetSqrt2Afq()
    {
        afq = Math.Sqrt(2);
    }

    internal static void SetSqrt3Afi()
    {
        afi = Math.Sqrt(3);
    }

    internal static void SetInverseAfo()
    {
        afo = 1 / afq;
    }

    internal static void SetFloatAfl()
    {
        afl = (float)agg;
    }

    internal static void SetFloatAfk()
    {
        // age is narrowed to float; digits past float precision are lost.
        afk = (float)age;
    }

    internal static void SetFloatAgi()
    {
        agi = (float)afd;
    }

    internal static void SetFloatAfg()
    {
        afg = (float)afv;
    }

    internal static void SetSqrt2Ahl()
    {
        ahl = Math.Sqrt(2);
    }

    internal static void SetSqrt3Ahd()
    {
        ahd = Math.Sqrt(3);
    }

    internal static void SetInverseAhj()
    {
        // ahl must already hold Math.Sqrt(2) from SetSqrt2Ahl.
        ahj = 1 / ahl;
    }

    internal static void SetFloatAhg()
    {
        ahg = (float)aib;
    }

    internal static void SetFloatAhf()
    {
        ahf = (float)ahz;
    }

    internal static void SetFloatAie()
    {
        aie = (float)agy;
    }

    internal static void SetFloatAhb()
    {
        ahb = (float)ahq;
    }

    internal static void SetSqrt2Aja()
    {
        aja = Math.Sqrt(2);
    }

    internal static void SetSqrt3Ais()
    {
        ais = Math.Sqrt(3);
    }

    internal static void SetInverseAiy()
    {
        aiy = 1 / aja;
    }

    internal static void SetFloatAiv()
    {
        aiv = (float)ajq;
    }

    internal static void SetFloatAiu()
    {
        aiu = (float)ajo;
    }

    internal static void SetFloatAjs()
    {
        ajs = (float)ain;
    }

    internal static void SetFloatAiq()
    {
        aiq = (float)ajf;
    }

    internal static void SetSqrt2Akm()
    {
        akm = Math.Sqrt(2);
    }

    internal static void SetSqrt3Ake()
    {
        ake = Math.Sqrt(3);
    }

    internal static void SetInverseAkk()
    {
        // Reads akm, written by SetSqrt2Akm, which must run first.
        akk = 1 / akm;
    }

    internal static void SetFloatAkh()
    {
        akh = (float)alc;
    }

    internal static void SetFloatAkg()
    {
        akg = (float)ala;
    }

    internal static void SetFloatAle()
    {
        ale = (float)ajz;
    }

    internal static void SetFloatAkc()
    {
        akc = (float)akr;
    }

    internal static void SetSqrt2Amk()
    {
        amk = Math.Sqrt(2);
    }

    internal static void SetSqrt3Amc()
    {
        amc = Math.Sqrt(3);
    }

    internal static void SetInverseAmi()
    {
        ami = 1 / amk;
    }

    internal static void SetFloatAmf()
    {
        amf = (float)ana;
    }

    internal static void SetFloatAme()
    {
        ame = (float)amy;
    }

    internal static void SetFloatAnc()
    {
        anc = (float)alx;
    }

    internal static void SetFloatAma()
    {
        ama = (float)amp;
    }

    internal static void SetSqrt2Anz()
    {
        anz = Math.Sqrt(2);
    }

    internal static void SetSqrt3Anr()
    {
        anr = Math.Sqrt(3);
    }

    internal static void SetInverseAnx()
    {
        // anx is 1 / anz, so anz must be set first by SetSqrt2Anz.
        anx = 1 / anz;
    }

    internal static void SetFloatAnu()
    {
        anu = (float)aor;
    }

    internal static void SetFloatAnt()
    {
        ant = (float)aop;
    }

    internal static void SetFloatAot()
    {
        aot = (float)ank;
    }

    internal static void SetFloatAno()
    {
        ano = (float)aoe;
    }

    internal static void SetSqrt2Apo()
    {
        apo = Math.Sqrt(2);
    }

    internal static void SetSqrt3Apf()
    {
        apf = Math.Sqrt(3);
    }

    internal static void SetInverseApl()
    {
        apl = 1 / apo;
    }

    internal static void SetFloatApi()
    {
        api = (float)aqe;
    }

    internal static void SetFloatAph()
    {
        aph = (float)aqc;
    }

    internal static void SetFloatAqg()
    {
        aqg = (float)apa;
    }

    internal static void SetFloatApd()
    {
        apd = (float)apt;
    }

    internal static void SetSqrt2Arh()
    {
        arh = Math.Sqrt(2);
    }

    internal static void SetSqrt3Aqv()
    {
        aqv = Math.Sqrt(3);
    }

    internal static void SetInverseArf()
    {
        // Order matters: arh must be set by SetSqrt2Arh first.
        arf = 1 / arh;
    }

    internal static void SetFloatAqz()
    {
        aqz = (float)ash;
    }

    internal static void SetFloatAqx()
    {
        aqx = (float)ase;
    }

    internal static void SetFloatAsj()
    {
        asj = (float)aqo;
    }

    internal static void SetFloatAqs()
    {
        aqs = (float)arn;
    }

    internal static unsafe KAllUnits* GblUnits()
    {
        // Reads GblUnits through GSysDllStatic.Static on each call, so the pointer reflects
        // whatever that object holds at the moment.
        return GSys.GSysDllStatic.Static.GblUnits;
    }

    internal static GSys.GSysStatic GetStatic()
    {
        // Returns the whole Static object; the accessors below each return one member of it.
        return GSys.GSysDllStatic.Static;
    }

    internal static GSys.GColors GetColors()
    {
        return GSys.GSysDllStatic.Static.Colors;
    }

    internal static GSys.GBrushes GetBrushes()
    {
        return GSys.GSysDllStatic.Static.Brushes;
    }

    internal static GSys.GPictureList GetPictureList()
    {
        return GSys.GSysDllStatic.Static.PictureList;
    }

    internal static GSys.GFonts GetFonts()
    {
        return GSys.GSysDllStatic.Static.Fonts;
    }

    internal static GSys.GCursors GetCursors()
    {
        return GSys.GSysDllStatic.Static.Cursors;
    }

    internal static GSys.GIconLoader GetIconLoader()
    {
        return GSys.GSysDllStatic.Static.IconLoader;
    }

    internal static GSys.GImageLists GetImageLists()
    {
        return GSys.GSysDllStatic.Static.ImgL;
    }

    internal static GSys.GIconList GetIconList()
    {
        return GSys.GSysDllStatic.Static.IcoL;
    }

    internal static GSys.GIconsList GetIconsList()
    {
        // Icons is a different member from the IcoL that GetIconList returns.
        return GSys.GSysDllStatic.Static.Icons;
    }

    internal static GSys.GXmlUtil GetXmlUtil()
    {
        return GSys.GSysDllStatic.Static.XmlUtil;
    }

    internal static GSys.GFormaters GetFormatters()
    {
        return GSys.GSysDllStatic.Static.NumFmts;
    }

    internal static GSys.GDBsMgr GetDbsManager()
    {
        return GSys.GSysDllStatic.Static.DBsMgr;
    }

    internal static GSys.GSysEnv GetEnv()
    {
        return GSys.GSysDllStatic.Static.GEnv;
    }

    internal static GSys.GuiHost GetGuis()
    {
        return GSys.GSysDllStatic.Static.Guis;
    }

    internal static int GetRandomInt()
    {
        return GSys.GSysDllStatic.Static.RandomI4;
    }

    internal static GSys.GSysMainWindow GetMainWindow()
    {
        return GSys.GSysDllStatic.Static.MainUIForm;
    }

    /// <summary>
    /// Tells the keypad Enter, which Windows flags as an extended key, apart from the main Enter.
    /// On key-down, the keypad Enter's WParam is replaced with 43. Its character message returns
    /// true, marking it handled. Every other message, including the main Enter, returns false with
    /// only that one rewrite applied.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool FilterEnterKey(ref Message m)
    {
        bool isExtendedKey;
        bool handled = false;
        IntPtr newKey;
        IntPtr keyFlags;
        // 13 is the Enter virtual-key code in key messages and the carriage-return character in
        // character messages, so both kinds pass this test.
        IntPtr keyCode = m.WParam;
        if (keyCode.ToInt32() == 13)
        {
            keyFlags = m.LParam;
            // Bit 24 of LParam is the extended-key flag in Windows keyboard messages.
            isExtendedKey = ((((uint)(keyFlags.ToInt32())) >> 24) & 1u) != 0;
            // 256 is WM_KEYDOWN.
            if (m.Msg == 256)
            {
                if (isExtendedKey)
                {
                    // m is passed by ref, so the caller's Message carries the new key code.
                    newKey = new IntPtr(43);
                    m.WParam = newKey;
                }
            }
            else if (m.Msg == 258)
            {
                // 258 is WM_CHAR. Only the extended Enter's character returns true; the main
                // Enter's character returns false.
                handled = isExtendedKey;
            }
        }
        return handled;
    }

    internal static void SetSqrt2Ati()
    {
        ati = Math.Sqrt(2);
    }

    internal static void SetSqrt3Ata()
    {
        ata = Math.Sqrt(3);
    }

    internal static void SetInverseAtg()
    {
        // Uses ati, so SetSqrt2Ati must come first.
        atg = 1 / ati;
    }

    internal static void SetFloatAtd()
    {
        atd = (float)atz;
    }

    internal static void SetFloatAtc()
    {
        atc = (float)atx;
    }

    internal static void SetFloatAub()
    {
        aub = (float)asv;
    }

    internal static void SetFloatAsy()
    {
        asy = (float)atn;
    }

    /// <summary>
    /// Compares the first al characters of first with the first bl characters of second, treating
    /// the shorter one as padded with spaces. It returns -1, 0 or 1 at the first differing
    /// position, ordering by UTF-16 code unit, not by culture. So "ab" (al 2) and "ab " (bl 3)
    /// compare equal, because at position 3 the padding counts as 32, the same as the space. al and
    /// bl must not exceed the string lengths, or indexing throws IndexOutOfRangeException.
    /// </summary>
    internal static int StringCompare(string first, uint al, string second, uint bl)
    {
        int result = 0;
        uint length;
        // Walks the longer length, so the extra characters of the longer string are checked
        // against padding.
        if (al > bl) { length = al; } else { length = bl; }
        // With both lengths 0 the result is 0, and neither string is read.
        if (length > 0)
        {
            uint position = 0;
            do
            {
                position += 1;
                int left;
                int right;
                // position is 1-based, hence the - 1 when indexing.
                if (position > al) { left = 32; } else { left = first[(int)position - 1]; }
                if (position > bl) { right = 32; } else { right = second[(int)position - 1]; }
                if (left != right)
                {
                    int sign = 1;
                    // Equal values never reach here, so this yields -1 when left is smaller: "abc"
                    // against "abd" gives 99 < 100, so -1. A tab (9) against padding (32) also
                    // gives -1.
                    if ((uint)left <= (uint)right) { sign = -sign; }
                    result = sign;
                    // sign is always 1 or -1 here, so the loop always stops at the first
                    // difference.
                    if (sign != 0) { break; }
                }
            }
            while (position < length);
        }

        return result;
    }

    /// <summary>
    /// The same padded comparison, but second is a raw byte buffer. Each byte is widened to int and
    /// compared with first's UTF-16 code unit, so byte 65 matches 'A'. Nothing limits the pointer
    /// reads, so bl must not exceed the buffer's length.
    /// </summary>
    internal static unsafe int StringCompare(string first, uint al, byte* second, uint bl)
    {
        int result = 0;
        uint length;
        if (al > bl) { length = al; } else { length = bl; }
        if (length > 0)
        {
            uint position = 0;
            do
            {
                position += 1;
                int left;
                int right;
                if (position > al) { left = 32; } else { left = first[(int)position - 1]; }
                // Reads one byte; bytes 128 to 255 compare as code units 128 to 255, with no text
                // decoding.
                if (position > bl) { right = 32; } else { right = second[(int)position - 1]; }
                if (left != right)
                {
                    int sign = 1;
                    if ((uint)left <= (uint)right) { sign = -sign; }
                    result = sign;
                    if (sign != 0) { break; }
                }
            }
            while (position < length);
        }

        return result;
    }

    internal static void SetSqrt2Auv()
    {
        auv = Math.Sqrt(2);
    }

    internal static void SetSqrt3Aun()
    {
        aun = Math.Sqrt(3);
    }

    internal static void SetInverseAut()
    {
        // Valid only after SetSqrt2Auv has set auv.
        aut = 1 / auv;
    }

    internal static void SetFloatAuq()
    {
        auq = (float)avl;
    }

    internal static void SetFloatAup()
    {
        aup = (float)avj;
    }

    internal static void SetFloatAvn()
    {
        avn = (float)aui;
    }

    internal static void SetFloatAul()
    {
        aul = (float)ava;
    }

    internal static void SetSqrt2Awh()
    {
        awh = Math.Sqrt(2);
    }

    internal static void SetSqrt3Avz()
    {
        avz = Math.Sqrt(3);
    }

    internal static void SetInverseAwf()
    {
        awf = 1 / awh;
    }

    internal static void SetFloatAwc()
    {
        awc = (float)awx;
    }

    internal static void SetFloatAwb()
    {
        awb = (float)awv;
    }

    internal static void SetFloatAwz()
    {
        awz = (float)avu;
    }

    internal static void SetFloatAvx()
    {
        avx = (float)awm;
    }

    internal static void SetSqrt2Axt()
    {
        axt = Math.Sqrt(2);
    }

    internal static void SetSqrt3Axl()
    {
        axl = Math.Sqrt(3);
    }

    internal static void SetInverseAxr()
    {
        // axt must be set by SetSqrt2Axt before this runs.
        axr = 1 / axt;
    }

    internal static void SetFloatAxo()
    {
        axo = (float)ayj;
    }

    internal static void SetFloatAxn()
    {
        axn = (float)ayh;
    }

    internal static void SetFloatAyl()
    {
        ayl = (float)axg;
    }

    internal static void SetFloatAxj()
    {
        axj = (float)axy;
    }

    internal static void SetSqrt2Azf()
    {
        azf = Math.Sqrt(2);
    }

    internal static void SetSqrt3Ayx()
    {
        ayx = Math.Sqrt(3);
    }

    internal static void SetInverseAzd()
    {
        azd = 1 / azf;
    }

    internal static void SetFloatAza()
    {
        aza = (float)azv;
    }

    internal static void SetFloatAyz()
    {
        ayz = (float)azt;
    }

    internal static void SetFloatAzx()
    {
        azx = (float)ays;
    }

    internal static void SetFloatAyv()
    {
        ayv = (float)azk;
    }

    internal static void SetSqrt2Bar()
    {
        bar = Math.Sqrt(2);
    }

    internal static void SetSqrt3Baj()
    {
        baj = Math.Sqrt(3);
    }

    internal static void SetInverseBap()
    {
        // Divides by bar, so SetSqrt2Bar must run before it.
        bap = 1 / bar;
    }

    internal static void SetFloatBam()
    {
        bam = (float)bbh;
    }

    internal static void SetFloatBal()
    {
        bal = (float)bbf;
    }

    internal static void SetFloatBbj()
    {
        bbj = (float)bae;
    }

    internal static void SetFloatBah()
    {
        bah = (float)baw;
    }

    /// <summary>
    /// Maps one of the characters " ' ( , &lt; [ { to its Seps value. Any other character, closing
    /// brackets included, keeps the SingleQuote default.
    /// </summary>
    internal static unsafe GSys.GStrSep.Seps GetSeparator(GSys.GStrSep* state, uint ch)
    {
        GSys.GStrSep.Seps separator = GSys.GStrSep.Seps.SingleQuote;

        switch (ch)
        {
            case '"':
                separator = GSys.GStrSep.Seps.DoubleQuote;
                break;
            case '\'':
                separator = GSys.GStrSep.Seps.SingleQuote;
                break;
            case '(':
                separator = GSys.GStrSep.Seps.Parenthesis;
                break;
            case ',':
                separator = GSys.GStrSep.Seps.Comma;
                break;
            case '<':
                separator = GSys.GStrSep.Seps.AngleBracket;
                break;
            case '[':
                separator = GSys.GStrSep.Seps.SquareBracket;
                break;
            case '{':
                separator = GSys.GStrSep.Seps.CurlyBrace;
                break;
        }
        return separator;
    }

    /// <summary>
    /// Classifies ch the same way as GetSeparator and increments the int slot whose index is the
    /// numeric Seps value. This needs every Seps value to be a valid slot offset in the block.
    /// </summary>
    internal static unsafe void CountSeparator(GSys.GStrSep* state, uint ch)
    {
        GSys.GStrSep.Seps separator = GSys.GStrSep.Seps.SingleQuote;

        switch (ch)
        {
            case '"':
                separator = GSys.GStrSep.Seps.DoubleQuote;
                break;
            case '\'':
                separator = GSys.GStrSep.Seps.SingleQuote;
                break;
            case '(':
                separator = GSys.GStrSep.Seps.Parenthesis;
                break;
            case ',':
                separator = GSys.GStrSep.Seps.Comma;
                break;
            case '<':
                separator = GSys.GStrSep.Seps.AngleBracket;
                break;
            case '[':
                separator = GSys.GStrSep.Seps.SquareBracket;
                break;
            case '{':
                separator = GSys.GStrSep.Seps.CurlyBrace;
                break;
        }
        // Reads the start of the struct as consecutive ints; IsBalancedSeparator and
        // GetFirstSetFlagIndex read slots 0 to 5 the same way.
        int* counts = (int*)state;
        counts[(int)separator] += 1;
    }

    /// <summary>
    /// Mirror of CountSeparator, so a count and an uncount of the same character leave the block as
    /// it was. A slot taken below zero is nonzero, and for slots 0 and 1 -1 % 2 is -1 in C#, so it
    /// still counts as odd.
    /// </summary>
    internal static unsafe void UncountSeparator(GSys.GStrSep* state, uint ch)
    {
        GSys.GStrSep.Seps separator = GSys.GStrSep.Seps.SingleQuote;

        switch (ch)
        {
            case '"':
                separator = GSys.GStrSep.Seps.DoubleQuote;
                break;
            case '\'':
                separator = GSys.GStrSep.Seps.SingleQuote;
                break;
            case '(':
                separator = GSys.GStrSep.Seps.Parenthesis;
                break;
            case ',':
                separator = GSys.GStrSep.Seps.Comma;
                break;
            case '<':
                separator = GSys.GStrSep.Seps.AngleBracket;
                break;
            case '[':
                separator = GSys.GStrSep.Seps.SquareBracket;
                break;
            case '{':
                separator = GSys.GStrSep.Seps.CurlyBrace;
                break;
        }
        int* counts = (int*)state;
        counts[(int)separator] -= 1;
    }

    /// <summary>
    /// Reports whether every slot other than the one ch maps to is closed. Slots 0 and 1 count as
    /// closed when their count is even; slots 2 to 5 only when they are zero. Each case skips one
    /// slot, so the separator being tested may itself be open; the Comma case checks all six.
    /// Example: ch '(' with counts {2,1,3,0,0,0} fails on the odd slot 1, giving false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsBalancedSeparator(GSys.GStrSep* state, uint ch)
    {
        // Stays true only if the Seps value matches none of the cases.
        bool balanced = true;
        int* counts = (int*)state;

        // Reuses GetSeparator, so characters outside the mapped set are judged as SingleQuote.
        switch (GetSeparator(state, ch))
        {
            case GSys.GStrSep.Seps.SingleQuote:
                balanced = counts[1] % 2 == 0 && counts[2] == 0 && counts[3] == 0 && counts[4] == 0 && counts[5] == 0;
                break;
            case GSys.GStrSep.Seps.DoubleQuote:
                balanced = counts[0] % 2 == 0 && counts[2] == 0 && counts[3] == 0 && counts[4] == 0 && counts[5] == 0;
                break;
            case GSys.GStrSep.Seps.Parenthesis:
                balanced = counts[0] % 2 == 0 && counts[1] % 2 == 0 && counts[3] == 0 && counts[4] == 0 && counts[5] == 0;
                break;
            case GSys.GStrSep.Seps.AngleBracket:
                balanced = counts[0] % 2 == 0 && counts[1] % 2 == 0 && counts[2] == 0 && counts[4] == 0 && counts[5] == 0;
                break;
            case GSys.GStrSep.Seps.SquareBracket:
                balanced = counts[0] % 2 == 0 && counts[1] % 2 == 0 && counts[2] == 0 && counts[3] == 0 && counts[5] == 0;
                break;
            case GSys.GStrSep.Seps.CurlyBrace:
                balanced = counts[0] % 2 == 0 && counts[1] % 2 == 0 && counts[2] == 0 && counts[3] == 0 && counts[4] == 0;
                break;
            case GSys.GStrSep.Seps.Comma:
                balanced = counts[0] % 2 == 0 && counts[1] % 2 == 0 && counts[2] == 0 && counts[3] == 0 && counts[4] == 0 && counts[5] == 0;
                break;
        }
        return balanced;
    }

    /// <summary>
    /// Returns a code for the lowest open slot: slot 0 odd gives 8, slot 1 odd gives 7, and nonzero
    /// slots 2, 3, 4 and 5 give 6, 5, 4 and 3. It returns 0 when all slots are closed. Later tests
    /// overwrite earlier ones, which is why the checks run from slot 5 down to slot 0. Example:
    /// {1,0,2,0,0,0} first sets 6 from slot 2, then 8 from slot 0, so it returns 8.
    /// </summary>
    internal static unsafe int GetFirstSetFlagIndex(GSys.GStrSep* state)
    {
        int* counts = (int*)state;
        int index = 0;
        if (counts[5] != 0) { index = 3; }
        if (counts[4] != 0) { index = 4; }
        if (counts[3] != 0) { index = 5; }
        if (counts[2] != 0) { index = 6; }
        // Slots 0 and 1 use the same even-count test as IsBalancedSeparator.
        if (counts[1] % 2 != 0) { index = 7; }
        if (counts[0] % 2 != 0) { index = 8; }
        return index;
    }

    internal static void SetSqrt2Bcf()
    {
        bcf = Math.Sqrt(2);
    }

    internal static void SetSqrt3Bbx()
    {
        bbx = Math.Sqrt(3);
    }

    internal static void SetInverseBcd()
    {
        // bcf must be set by SetSqrt2Bcf first.
        bcd = 1 / bcf;
    }

    internal static void SetFloatBca()
    {
        bca = (float)bcv;
    }

    internal static void SetFloatBbz()
    {
        bbz = (float)bct;
    }

    internal static void SetFloatBcx()
    {
        bcx = (float)bbs;
    }

    internal static void SetFloatBbv()
    {
        bbv = (float)bck;
    }

    /// <summary>
    /// Computes 10^n by multiplying 1 by 10, or by 0.1, |n| times: n 0 returns 1 and n 3 returns
    /// 1000. Negative powers gather rounding error because 0.1 has no exact binary form, so n -2
    /// gives 0.010000000000000002, not 0.01. The loop runs |n| times, so the cost grows linearly
    /// with n.
    /// </summary>
    internal static double Pow10(int n)
    {
        double result = 1;
        double factor;
        // Math.Abs throws OverflowException for int.MinValue, the one input with no positive
        // counterpart.
        uint remaining = (uint)Math.Abs(n);
        if (n > 0) { factor = 10; } else { factor = 0.1; }
        // Guards the do-while. Without it, n 0 would run the body once, wrap remaining from 0 down
        // to uint.MaxValue and keep looping.
        if (1 <= remaining)
        {
            do
            {
                result = factor * result;
                remaining -= 1;
            }
            while (remaining > 0);
        }
        return result;
    }

    internal static void SetSqrt2Bdr()
    {
        bdr = Math.Sqrt(2);
    }

    internal static void SetSqrt3Bdj()
    {
        bdj = Math.Sqrt(3);
    }

    internal static void SetInverseBdp()
    {
        // Reads bdr, so SetSqrt2Bdr must run first.
        bdp = 1 / bdr;
    }

    internal static void SetFloatBdm()
    {
        bdm = (float)beh;
    }

    internal static void SetFloatBdl()
    {
        bdl = (float)bef;
    }

    internal static void SetFloatBej()
    {
        // bde is narrowed to float before storing.
        bej = (float)bde;
    }

    internal static void SetFloatBdh()
    {
        bdh = (float)bdw;
    }

    internal static void SetSqrt2Bfd()
    {
        bfd = Math.Sqrt(2);
    }

    internal static void SetSqrt3Bev()
    {
        bev = Math.Sqrt(3);
    }

    internal static void SetInverseBfb()
    {
        // bfd must hold Math.Sqrt(2) from SetSqrt2Bfd first.
        bfb = 1 / bfd;
    }

    internal static void SetFloatBey()
    {
        bey = (float)bft;
    }

    internal static void SetFloatBex()
    {
        bex = (float)bfr;
    }

    internal static void SetFloatBfv()
    {
        bfv = (float)beq;
    }

    internal static void SetFloatBet()
    {
        bet = (float)bfi;
    }

    internal static void SetSqrt2Bgq()
    {
        // A new group begins, with the same layout as the ones above.
        bgq = Math.Sqrt(2);
    }

    internal static void SetSqrt3Bgh()
    {
        bgh = Math.Sqrt(3);
    }
}
