/*
 * Fills many static fields of Module1 and provides small helpers over native-style structures,
 * plus a pair of gzip routines for files. Most setters copy one field into another, narrow a value
 * to float, multiply by 0.016666666666666666, or store a square root. Some of these depend on
 * order: each reciprocal setter reads a square root that an earlier setter stores. The structure
 * helpers read and write fixed byte offsets through raw pointers, so they depend on those layouts
 * staying the same. DoZipFile and DoUnzipFile build matching file names, so a file compressed by
 * one is restored to its first name by the other.
 */
using System;
using System.Runtime.InteropServices;

partial class Module1 : object
{
    /// <summary>
    /// Narrows qeb to single precision and stores it in qfu. Like the other one-line setters here,
    /// it only writes a shared static field, so its effect appears only in code that reads that
    /// field afterwards.
    /// </summary>
    internal static void ayau()
    {
        Module1.qfu = (float)Module1.qeb;
    }

    internal static void ayav()
    {
        Module1.qef = (float)Module1.qfb;
    }

    internal static void ayaw()
    {
        Module1.qen = Module1.qem;
    }

    /// <summary>
    /// Multiplies qfp by 0.016666666666666666, which is the same as dividing by 60: for qfp = 120
    /// the value stored in qeg is 2, up to rounding. ayay stores the same product in qer.
    /// </summary>
    internal static void ayax()
    {
        Module1.qeg = Module1.qfp * 0.016666666666666666;
    }

    internal static void ayay()
    {
        Module1.qer = Module1.qfp * 0.016666666666666666;
    }

    /// <summary>
    /// Stores the square root of 2, about 1.41421356, in qgw. aybb reads qgw, so this must run
    /// before aybb for its result to mean anything.
    /// </summary>
    internal static void ayaz()
    {
        Module1.qgw = System.Math.Sqrt(2);
    }

    /// <summary>
    /// Stores the square root of 3, about 1.7320508, in qgj.
    /// </summary>
    internal static void ayba()
    {
        Module1.qgj = System.Math.Sqrt(3);
    }

    /// <summary>
    /// Takes the reciprocal of qgw, which is about 0.70710678 once ayaz has run. If qgw is still
    /// zero, the division by zero gives positive infinity rather than throwing.
    /// </summary>
    internal static void aybb()
    {
        Module1.qgu = 1d / Module1.qgw;
    }

    internal static void aybc()
    {
        Module1.qgp = (float)Module1.qhs;
    }

    internal static void aybd()
    {
        Module1.qgl = (float)Module1.qhp;
    }

    internal static void aybe()
    {
        Module1.qhu = (float)Module1.qgb;
    }

    internal static void aybf()
    {
        Module1.qgf = (float)Module1.qhb;
    }

    /// <summary>
    /// Copies qgm into qgn unchanged.
    /// </summary>
    internal static void aybg()
    {
        Module1.qgn = Module1.qgm;
    }

    internal static void aybh()
    {
        Module1.qgg = Module1.qhp * 0.016666666666666666;
    }

    internal static void aybi()
    {
        Module1.qgr = Module1.qhp * 0.016666666666666666;
    }

    /// <summary>
    /// Starts another group with the same square-root, reciprocal and narrowing pattern; aybl
    /// depends on this call just as aybb depends on ayaz.
    /// </summary>
    internal static void aybj()
    {
        Module1.qix = System.Math.Sqrt(2);
    }

    internal static void aybk()
    {
        Module1.qik = System.Math.Sqrt(3);
    }

    internal static void aybl()
    {
        Module1.qiv = 1d / Module1.qix;
    }

    internal static void aybm()
    {
        Module1.qiq = (float)Module1.qjt;
    }

    internal static void aybn()
    {
        Module1.qim = (float)Module1.qjq;
    }

    internal static void aybo()
    {
        Module1.qjv = (float)Module1.qic;
    }

    internal static void aybp()
    {
        Module1.qig = (float)Module1.qjc;
    }

    internal static void aybq()
    {
        Module1.qio = Module1.qin;
    }

    internal static void aybr()
    {
        Module1.qih = Module1.qjq * 0.016666666666666666;
    }

    internal static void aybs()
    {
        Module1.qis = Module1.qjq * 0.016666666666666666;
    }

    internal static void aybt()
    {
        Module1.qkx = System.Math.Sqrt(2);
    }

    internal static void aybu()
    {
        Module1.qkk = System.Math.Sqrt(3);
    }

    internal static void aybv()
    {
        Module1.qkv = 1d / Module1.qkx;
    }

    internal static void aybw()
    {
        Module1.qkq = (float)Module1.qlt;
    }

    internal static void aybx()
    {
        Module1.qkm = (float)Module1.qlq;
    }

    internal static void ayby()
    {
        Module1.qlv = (float)Module1.qkc;
    }

    internal static void aybz()
    {
        Module1.qkg = (float)Module1.qlc;
    }

    internal static void ayca()
    {
        Module1.qko = Module1.qkn;
    }

    internal static void aycb()
    {
        Module1.qkh = Module1.qlq * 0.016666666666666666;
    }

    internal static void aycc()
    {
        Module1.qks = Module1.qlq * 0.016666666666666666;
    }

    internal static void aycd()
    {
        Module1.qms = System.Math.Sqrt(2);
    }

    internal static void ayce()
    {
        Module1.qmk = System.Math.Sqrt(3);
    }

    internal static void aycf()
    {
        Module1.qmq = 1d / Module1.qms;
    }

    internal static void aycg()
    {
        Module1.qmn = (float)Module1.qnl;
    }

    internal static void aych()
    {
        Module1.qmm = (float)Module1.qnj;
    }

    internal static void ayci()
    {
        Module1.qnn = (float)Module1.qmd;
    }

    internal static void aycj()
    {
        Module1.qmh = (float)Module1.qmx;
    }

    /// <summary>
    /// Returns true only when bhdw, applied to field_30, returns exactly 1; any other result gives
    /// false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ayck(KFileName* a)
    {
        return Module1.bhdw(a->field_30) == 1;
    }

    internal static void aycl()
    {
        Module1.qou = System.Math.Sqrt(2);
    }

    internal static void aycm()
    {
        Module1.qog = System.Math.Sqrt(3);
    }

    internal static void aycn()
    {
        Module1.qos = 1d / Module1.qou;
    }

    internal static void ayco()
    {
        Module1.qom = (float)Module1.qpw;
    }

    internal static void aycp()
    {
        Module1.qoi = (float)Module1.qpr;
    }

    internal static void aycq()
    {
        Module1.qpy = (float)Module1.qnx;
    }

    internal static void aycr()
    {
        Module1.qob = (float)Module1.qpa;
    }

    /// <summary>
    /// Forwards to the C runtime _mktime64, which treats _Tm as local time and returns 64-bit
    /// seconds, or -1 when the time cannot be represented. The runtime may also normalize the
    /// fields of _Tm in place.
    /// </summary>
    internal unsafe static long aycw(tm* _Tm)
    {
        return Module1._mktime64(_Tm);
    }

    /// <summary>
    /// Zeroes field_0 before bgvu runs, and bhix then works with b. The same pointer a is returned
    /// so the call can be chained.
    /// </summary>
    internal unsafe static KTimeStamp* aujm(KTimeStamp* a, KStr* b)
    {
        a->field_0 = 0;
        Module1.bgvu(a);
        Module1.bhix(a, b);
        return a;
    }

    internal static void aycy()
    {
        Module1.qok = Module1.qoj;
    }

    internal static void aycz()
    {
        Module1.qoc = Module1.qpr * 0.016666666666666666;
    }

    internal static void ayda()
    {
        Module1.qoo = Module1.qpr * 0.016666666666666666;
    }

    internal static void aydc()
    {
        Module1.qrs = System.Math.Sqrt(2);
    }

    internal static void aydd()
    {
        Module1.qrd = System.Math.Sqrt(3);
    }

    internal static void ayde()
    {
        Module1.qrp = 1d / Module1.qrs;
    }

    internal static void aydf()
    {
        Module1.qrk = (float)Module1.qsu;
    }

    internal static void aydg()
    {
        Module1.qrf = (float)Module1.qso;
    }

    internal static void aydh()
    {
        Module1.qsw = (float)Module1.qqu;
    }

    internal static void aydi()
    {
        Module1.qqy = (float)Module1.qry;
    }

    internal static void aydk()
    {
        Module1.qrh = Module1.qrg;
    }

    internal static void aydl()
    {
        Module1.qra = Module1.qso * 0.016666666666666666;
    }

    internal static void aydm()
    {
        Module1.qrm = Module1.qso * 0.016666666666666666;
    }

    /// <summary>
    /// Zeroes the four 4-byte fields at offsets 0, 4, 8 and C, leaving the block in the state that
    /// aydo reports as true, and returns the same pointer.
    /// </summary>
    internal unsafe static Cq_acb* aydn(Cq_acb* a)
    {
        a->field_0 = 0;
        a->field_4 = 0;
        a->field_8 = 0;
        a->field_C = 0;
        return a;
    }

    /// <summary>
    /// True when field_0 is zero, as it is right after aydn.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool aydo(Cq_acb* a)
    {
        return a->field_0 == 0;
    }

    /// <summary>
    /// aydp, aydq and aydr each overwrite only field_8, with 0, -1 and 4 respectively; field_0,
    /// field_4 and field_C keep their values.
    /// </summary>
    internal unsafe static void aydp(Cq_acb* a)
    {
        a->field_8 = 0;
    }

    internal unsafe static void aydq(Cq_acb* a)
    {
        a->field_8 = -1;
    }

    internal unsafe static void aydr(Cq_acb* a)
    {
        a->field_8 = 4;
    }

    /// <summary>
    /// Clears field_28 of the argument block and touches nothing else.
    /// </summary>
    internal unsafe static void ayds(KQIpArgsEco* a)
    {
        a->field_28 = 0;
    }

    /// <summary>
    /// Treats the address 56 bytes past the start of a as a Cq_rab and passes it with chanel to
    /// bhjo, so Cq_txt must keep that embedded part at offset 56.
    /// </summary>
    internal unsafe static void aydv(Cq_txt* a, DBs.DBsU chanel)
    {
        Module1.bhjo((Cq_rab*)((int)a + 56), chanel);
    }

    /// <summary>
    /// Picks the count passed to Putchr from iotext-&gt;field_4. A positive value is passed as is,
    /// and zero or a negative value becomes 1: for field_4 = 5 the count is 5, and for 0 or -3 it
    /// is 1.
    /// </summary>
    internal unsafe static void Putstr(Cq_acb* datacb, Cq_rab* datrab, KString* iotext)
    {
        uint a = (uint)iotext->field_4;
        uint b = 1;
        // The cast back to int makes values with the top bit set count as negative. The inner
        // comparison with 1 cannot change a positive value, so c always equals a here.
        if ((int)a > 0)
        {
            int c;
            if (1 > a)
                c = 1;
            else
                c = (int)a;
            b = (uint)c;
        }
        Putchr(datacb, datrab, iotext, (int)b);
    }

    internal static void aydy()
    {
        Module1.quo = System.Math.Sqrt(2);
    }

    internal static void aydz()
    {
        Module1.qty = System.Math.Sqrt(3);
    }

    internal static void ayea()
    {
        Module1.qum = 1d / Module1.quo;
    }

    internal static void ayeb()
    {
        Module1.quh = (float)Module1.qwd;
    }

    internal static void ayec()
    {
        Module1.qub = (float)Module1.qvy;
    }

    internal static void ayed()
    {
        Module1.qwf = (float)Module1.qtn;
    }

    internal static void ayee()
    {
        Module1.qtr = (float)Module1.quy;
    }

    /// <summary>
    /// Passes a to bgra as a generic database object with type id 10, the same id that ayez
    /// reports.
    /// </summary>
    internal unsafe static void ayei(DBs.KQDBVFR* a, DBs.DBsU u)
    {
        Module1.bgra((DBs.KQDBObj*)a, u, (DBs.TypeId.QDaTy)10);
    }

    /// <summary>
    /// ayej through ayem ignore their arguments: ayej returns 0, and the three lookups return false
    /// for any input, leaving s and v untouched.
    /// </summary>
    internal unsafe static int ayej(DBs.KQDBVFR* a)
    {
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ayek(DBs.KQDBVFR* a, int dsc, KString* s)
    {
        return 0 == 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ayel(DBs.KQDBVFR* a, int dsc, KString* s)
    {
        return 0 == 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ayem(DBs.KQDBVFR* a, int dsc, double* v)
    {
        return 0 == 1;
    }

    /// <summary>
    /// Reads the byte 100 bytes before the address a and reports whether it is nonzero. a must
    /// therefore point into a larger block that starts at least 100 bytes earlier.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ayes(DBs.KQDBVFR* a)
    {
        return *((byte*)a - 100) != 0;
    }

    /// <summary>
    /// ayet and ayeu return 0 for every dscpos.
    /// </summary>
    internal unsafe static uint ayet(DBs.KQDBVFR* a, uint dscpos)
    {
        return 0;
    }

    internal unsafe static uint ayeu(DBs.KQDBVFR* a, uint dscpos)
    {
        return 0;
    }

    /// <summary>
    /// Gives the first position of a 64-wide slot counted from 1: dscpos 1 gives 1 and dscpos 2
    /// gives 65. For dscpos 0 the unsigned arithmetic wraps and gives 4294967233.
    /// </summary>
    internal unsafe static uint ayev(DBs.KQDBVFR* a, uint dscpos)
    {
        return (dscpos - 1) * 64 + 1;
    }

    /// <summary>
    /// Gives the last position of the same slot: dscpos 1 gives 64 and dscpos 2 gives 128. Together
    /// with ayev it bounds a range of 64 positions.
    /// </summary>
    internal unsafe static uint ayew(DBs.KQDBVFR* a, uint dscpos)
    {
        return dscpos * 64;
    }

    internal unsafe static DBs.TypeId.QDaTy ayez(DBs.KQDBVFR* a)
    {
        return (DBs.TypeId.QDaTy)10;
    }

    internal static void ayfc()
    {
        Module1.qud = Module1.quc;
    }

    internal static void ayfd()
    {
        Module1.qts = Module1.qvy * 0.016666666666666666;
    }

    internal static void ayfe()
    {
        Module1.quj = Module1.qvy * 0.016666666666666666;
    }

    /// <summary>
    /// Decompresses a gzip file into a sibling file and returns the new path. The name drops the
    /// first letter after the dot of the extension: for "dir/data.zdb", GetExtension gives ".zdb",
    /// Substring(2) gives "db", and the output is "dir/data.db", the reverse of the name DoZipFile
    /// builds.
    /// </summary>
    internal static string DoUnzipFile(string filnam)
    {
        string  directory_name;
        string  opath;

        byte[]  buf;
        int read;
        System.IO.FileStream ostream;
        System.IO.Compression.GZipStream zipped_istream;


        string  iname;
        string  zzlet;

        directory_name = System.IO.Path.GetDirectoryName(filnam);

        iname = System.IO.Path.GetFileNameWithoutExtension(filnam);
        zzlet = System.IO.Path.GetExtension(filnam);
        // With no extension, GetExtension returns an empty string, and Substring(2) throws
        // ArgumentOutOfRangeException before any file is touched. A two-character extension such
        // as ".z" gives an output name that ends with a dot.
        zzlet = zzlet.Substring(2);

        // GetDirectoryName can return null. The ?? "" keeps Path.Combine from throwing in that
        // case, so the output name is relative to the current directory.
        opath = System.IO.Path.Combine(directory_name ?? "", iname + "." + zzlet);
        // DeleteFile runs on the output path before it is created; FileMode.Create below would
        // also truncate an existing file.
        DeleteFile(opath);

        ostream = new System.IO.FileStream (opath, System.IO.FileMode.Create);

        // leaveOpen is false, so closing the GZipStream also closes the input FileStream it wraps.
        zipped_istream = new System.IO.Compression.GZipStream (new System.IO.FileStream (filnam, System.IO.FileMode.Open), System.IO.Compression.CompressionMode.Decompress, false);
        // The buffer holds 16 * 1024 * 1024 = 16,777,216 bytes, and each Read fills at most that
        // much.
        buf = new byte[16*1024*1024];

        while (true)
        {
            // Read returns 0 only at the end of the decompressed data. Each shorter chunk is
            // written with its actual length, so the output gets exactly the bytes read.
            read = (int)zipped_istream.Read(buf, 0, 16*1024*1024);
            if (read == 0)
                break;
            ostream.Write(buf, 0, read);
        }
        // Both streams must be closed for the output file to be fully flushed and released.
        zipped_istream.Close();
        ostream.Close();

        return  opath;
    }

    /// <summary>
    /// Gzip-compresses a file into a sibling whose extension gets a z inserted after the dot, and
    /// returns the new path. "dir/data.db" becomes "dir/data.zdb", which DoUnzipFile turns back
    /// into "dir/data.db".
    /// </summary>
    internal static string DoZipFile(string filnam)
    {
        string  directory_name;

        byte[]  buf;
        System.IO.FileStream istream;
        string _out;
        System.IO.Compression.GZipStream zipped_ostream;

        int fil_siz;


        string  iname;
        string  zzlet;

        directory_name = System.IO.Path.GetDirectoryName(filnam);

        iname = System.IO.Path.GetFileNameWithoutExtension(filnam);
        zzlet = System.IO.Path.GetExtension(filnam);
        // Substring(1) strips the dot, so a file with no extension throws
        // ArgumentOutOfRangeException here.
        _out = System.IO.Path.Combine(directory_name ?? "", iname + ".z" + zzlet.Substring(1));

        DeleteFile (_out);

        // Opens the input read-only and shared for reading, so other readers can keep it open
        // during the copy.
        istream = new System.IO.FileStream (filnam,  System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
        // Reads the whole file into one buffer sized by its length cast to int, then compresses
        // that buffer with one Write call.
        fil_siz = (int)istream.Length;
        buf = new byte[fil_siz];

        istream.Read(buf, 0, fil_siz);
        istream.Close();

        // Closing zipped_ostream writes the end of the gzip data and, because leaveOpen is false,
        // also closes the output FileStream.
        zipped_ostream = new System.IO.Compression.GZipStream (new System.IO.FileStream (_out, System.IO.FileMode.Create), System.IO.Compression.CompressionMode.Compress, false);
        zipped_ostream.Write(buf, 0, buf.Length);
        zipped_ostream.Close();

        return  _out;
    }

    internal static void ayfx()
    {
        Module1.qxd = System.Math.Sqrt(2);
    }

    internal static void ayfy()
    {
        Module1.qwv = System.Math.Sqrt(3);
    }

    internal static void ayfz()
    {
        Module1.qxb = 1d / Module1.qxd;
    }

    internal static void ayga()
    {
        Module1.qwy = (float)Module1.qxv;
    }

    internal static void aygb()
    {
        Module1.qwx = (float)Module1.qxt;
    }

    internal static void aygc()
    {
        Module1.qxx = (float)Module1.qwo;
    }

    internal static void aygd()
    {
        Module1.qws = (float)Module1.qxi;
    }

    internal static void ayge()
    {
        Module1.qza = System.Math.Sqrt(2);
    }

    internal static void aygf()
    {
        Module1.qys = System.Math.Sqrt(3);
    }

    internal static void aygg()
    {
        Module1.qyy = 1d / Module1.qza;
    }

    internal static void aygh()
    {
        Module1.qyv = (float)Module1.qzs;
    }

    internal static void aygi()
    {
        Module1.qyu = (float)Module1.qzq;
    }

    internal static void aygj()
    {
        Module1.qzu = (float)Module1.qyl;
    }

    internal static void aygk()
    {
        Module1.qyp = (float)Module1.qzf;
    }

    internal static void aygl()
    {
        Module1.rbg = System.Math.Sqrt(2);
    }

    internal static void aygm()
    {
        Module1.rao = System.Math.Sqrt(3);
    }

    internal static void aygn()
    {
        Module1.rbd = 1d / Module1.rbg;
    }

    internal static void aygo()
    {
        Module1.ray = (float)Module1.rcs;
    }

    internal static void aygp()
    {
        Module1.raq = (float)Module1.rcl;
    }

    internal static void aygq()
    {
        Module1.rcu = (float)Module1.rag;
    }

    internal static void aygr()
    {
        Module1.rak = (float)Module1.rbn;
    }

    /// <summary>
    /// Calls bhjt and then bhju with the same timestamp and true, and returns what bhju returns.
    /// </summary>
    internal unsafe static KYStr* aygs(KYStr* a, KTimeStamp* now)
    {
        Module1.bhjt(a, now);
        return Module1.bhju(a, now, true);
    }

    /// <summary>
    /// Does the same forwarding to _mktime64 as aycw.
    /// </summary>
    internal unsafe static long aygt(tm* _Tm)
    {
        return Module1._mktime64(_Tm);
    }

    /// <summary>
    /// Follows the pattern of ayei with type id 20, which matches ayho.
    /// </summary>
    internal unsafe static void aygx(DBs.KQDBPrb* a, DBs.DBsU u)
    {
        Module1.bgra((DBs.KQDBObj*)a, u, (DBs.TypeId.QDaTy)20);
    }

    /// <summary>
    /// ayha returns 0 and ayhb returns false, while ayhc returns true for any input; none of them
    /// reads or writes s.
    /// </summary>
    internal unsafe static int ayha(DBs.KQDBPrb* a)
    {
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ayhb(DBs.KQDBPrb* a, int dsc, KString* s)
    {
        return 0 == 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ayhc(DBs.KQDBPrb* a, int dsc, KString* s)
    {
        return 1 == 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ayhi(DBs.KQDBPrb* a)
    {
        return *((byte*)a - 100) != 0;
    }

    /// <summary>
    /// Maps a 1-based dscpos to an offset in steps of 4: dscpos 1 gives 0 and dscpos 3 gives 8. For
    /// dscpos 0 it wraps to 4294967292.
    /// </summary>
    internal unsafe static uint ayhj(DBs.KQDBPrb* a, uint dscpos)
    {
        return dscpos * 4 - 4;
    }

    /// <summary>
    /// Returns dscpos * 8 + 8: dscpos 0 gives 8 and dscpos 2 gives 24.
    /// </summary>
    internal unsafe static uint ayhk(DBs.KQDBPrb* a, uint dscpos)
    {
        return dscpos * 8 + 8;
    }

    internal unsafe static DBs.TypeId.QDaTy ayho(DBs.KQDBPrb* a)
    {
        return (DBs.TypeId.QDaTy)20;
    }

    internal static void ayhs()
    {
        Module1.rau = Module1.rar;
    }

    internal static void ayht()
    {
        Module1.ral = Module1.rcl * 0.016666666666666666;
    }

    internal static void ayhu()
    {
        Module1.rba = Module1.rcl * 0.016666666666666666;
    }

    /// <summary>
    /// Copies the zero-terminated bytes at _Source to _Dest, terminator included, and returns
    /// _Dest. The loop keeps one pointer and reaches the destination by adding the fixed distance
    /// v3 between the two buffers; for "ab" it writes three bytes. No length is checked, so _Dest
    /// must have room for the whole string.
    /// </summary>
    internal unsafe static byte* __insecure_strcpy(byte* _Dest, byte* _Source)
    {
        byte* Source;
        sbyte v2;

        Source = _Source;
        int v3 = (int)_Dest - (int)_Source;
        do
        {
            v2 = *(sbyte*)Source;
            *(sbyte*)(v3 + (int)Source) = v2;
            Source = (byte*)((int)Source + 1);
        }
        while (v2 != 0);
        return _Dest;
    }

    internal static void ayin()
    {
        Module1.reg = System.Math.Sqrt(2);
    }

    internal static void ayio()
    {
        Module1.rdt = System.Math.Sqrt(3);
    }

    internal static void ayip()
    {
        Module1.red = 1d / Module1.reg;
    }

    internal static void ayiq()
    {
        Module1.rdy = (float)Module1.rfk;
    }

    internal static void ayir()
    {
        Module1.rdw = (float)Module1.rfe;
    }

    internal static void ayis()
    {
        Module1.rfn = (float)Module1.rdk;
    }

    internal static void ayit()
    {
        Module1.rdp = (float)Module1.rel;
    }

    /// <summary>
    /// Performs the same terminator-inclusive copy as __insecure_strcpy but returns nothing.
    /// </summary>
    internal unsafe static void Strcopy(byte* dst, byte* src)
    {
        byte* v2;
        sbyte v3;

        v2 = src;
        int v4 = (int)dst - (int)src;
        do
        {
            v3 = *(sbyte*)v2;
            *(sbyte*)(v4 + (int)v2) = v3;
            v2 = (byte*)((int)v2 + 1);
        }
        while (v3 != 0);
    }

    /// <summary>
    /// Sets the first int of the block to 1 and the second to 0, then returns the same pointer.
    /// </summary>
    internal unsafe static DBs.KQBTData* ayiu(DBs.KQBTData* a)
    {
        *(int*)a = 1;
        *(int*)((int)a + 4) = 0;

        return a;
    }

    /// <summary>
    /// ayiv and ayiw each copy the two ints from b into a and return a.
    /// </summary>
    internal unsafe static DBs.KQBTData* ayiv(DBs.KQBTData* a, DBs.KQBTData* b)
    {
        *(int*)a = *(int*)b;
        *(int*)((int)a + 4) = *(int*)((int)b + 4);
        return a;
    }

    /// <summary>
    /// Copies nothing despite taking a source. It logs a fatal error with id 45109 and returns a
    /// unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static DBs.KQBTData* ayiu(DBs.KQBTData* a, DBs.KQBTData* b)
    {
        Module1.LogFatalError((DrareNoClassId)45109, 1, 0);
        return a;
    }

    internal unsafe static DBs.KQBTData* ayiw(DBs.KQBTData* a, DBs.KQBTData* b)
    {
        *(int*)a = *(int*)b;
        *(int*)((int)a + 4) = *(int*)((int)b + 4);
        return a;
    }

    /// <summary>
    /// Sets the default state: the ints at offsets 0 and 80 become 1, the ints at 4 and 76 become
    /// 0, and the string at offset 8 becomes empty because its first byte is zeroed.
    /// </summary>
    internal unsafe static DBs.KQBTPgItm* ayix(DBs.KQBTPgItm* a)
    {
        *(int*)a = 1;
        *(int*)((int)a + 4) = 0;
        *(sbyte*)((int)a + 8) = 0;
        *(int*)((int)a + 76) = 0;
        *(int*)((int)a + 80) = 1;
        return a;
    }

    /// <summary>
    /// Copies b into a. The string at offset 8 is copied byte by byte up to and including its
    /// terminator, then the ints at 76, 0, 4 and 80. The opening writes of 1 and 0 are replaced by
    /// b's values before the method returns.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static DBs.KQBTPgItm* ayix(DBs.KQBTPgItm* a, DBs.KQBTPgItm* b)
    {
        sbyte v2;

        *(int*)a = 1;
        *(int*)((int)a + 4) = 0;
        // v3 is the distance from b to a. Adding it to v4, which walks b's string, lands on the
        // same offset inside a.
        int v3 = (int)a - (int)b;
        DBs.KQBTPgItm* v4 = (DBs.KQBTPgItm*)((int)b + 8);
        do
        {
            v2 = *(sbyte*)v4;
            *(sbyte*)(v3 + (int)v4) = v2;
            v4 = (DBs.KQBTPgItm*)((int)v4 + 1);
        }
        while (v2 != 0);
        *(int*)((int)a + 76) = *(int*)((int)b + 76);
        *(int*)a = *(int*)b;
        *(int*)((int)a + 4) = *(int*)((int)b + 4);
        *(int*)((int)a + 80) = *(int*)((int)b + 80);
        return a;
    }

    /// <summary>
    /// Empties the string at offset 8 and zeroes the int at offset 76, leaving offsets 0, 4 and 80
    /// unchanged.
    /// </summary>
    internal unsafe static void ayiy(DBs.KQBTPgItm* a)
    {
        *(sbyte*)((int)a + 8) = 0;
        *(int*)((int)a + 76) = 0;
    }

    /// <summary>
    /// Copies only the string at offset 8 and the int at offset 76 from b; the other fields of a
    /// keep their values.
    /// </summary>
    internal unsafe static void ayiz(DBs.KQBTPgItm* a, DBs.KQBTPgItm* b)
    {
        sbyte v2;

        int v3 = (int)a - (int)b;
        DBs.KQBTPgItm* v4 = (DBs.KQBTPgItm*)((int)b + 8);
        do
        {
            v2 = *(sbyte*)v4;
            *(sbyte*)(v3 + (int)v4) = v2;
            v4 = (DBs.KQBTPgItm*)((int)v4 + 1);
        }
        while (v2 != 0);
        *(int*)((int)a + 76) = *(int*)((int)b + 76);
    }

    /// <summary>
    /// Forwards to ayjb, passing the name page as its base page type.
    /// </summary>
    internal unsafe static void ayjh(DBs.KQBTNamePage* a)
    {
        Module1.ayjb((DBs.KQBaseBTPage*)a);
    }

    /// <summary>
    /// True only when the byte at offset 340 and field_11C are both nonzero; if either is zero the
    /// result is false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ayjm(KQDMEXeEng* a)
    {
        int v1;

        if (*((byte*)a + 340) == 0 || a->field_11C == 0)
            v1 = 0;
        else
            v1 = 1;
        return v1 == 1;
    }

    /// <summary>
    /// Returns the address of the name map embedded 408 bytes into a, so the result is valid only
    /// as long as a is.
    /// </summary>
    internal unsafe static KQDBsNameMap* ayjn(KQDMEXeEng* a)
    {
        return (KQDBsNameMap*)((int)a + 408);
    }

    internal unsafe static uint ayjt(apk* a)
    {
        return (uint)a->field_C;
    }

    internal unsafe static uint ayju(app* a)
    {
        return (uint)a->field_C;
    }

    internal unsafe static uint ayjv(apm* a)
    {
        return (uint)a->field_4;
    }

    /// <summary>
    /// Returns the address of the i-th pointer slot, counted from 1, in the 4-byte array at
    /// field_10: i = 1 gives field_10 and i = 3 gives field_10 + 8. i = 0 gives the address one
    /// slot before the array.
    /// </summary>
    internal unsafe static DBs.KQDBsName* * ayjw(apm* a, uint i)
    {
        return (DBs.KQDBsName** )(i * 4 + a->field_10 - 4);
    }

    /// <summary>
    /// Assigns b to a in two steps. First the name at offset 12 is assigned through NameAssign,
    /// passing null when b is null. Then the block part is assigned through QNameAssignBlock with b
    /// as given, and a is returned.
    /// </summary>
    internal unsafe static DBs.KQDBsName* ayka(DBs.KQDBsName* a, DBs.KQDBsName* b)
    {
        DBs.KQDBsName* v2;
        if (b != null)
            v2 = (DBs.KQDBsName*)((int)b + 12);
        else
            v2 = null;
        Module1.NameAssign((KName*)((int)a + 12), (KName*)v2);
        Module1.QNameAssignBlock((DBs.KQName*)a, (DBs.KIQNamBlk*)b);
        return a;
    }

    internal static void ayke()
    {
        Module1.rgp = System.Math.Sqrt(2);
    }

    internal static void aykf()
    {
        Module1.rgh = System.Math.Sqrt(3);
    }

    internal static void aykg()
    {
        Module1.rgn = 1d / Module1.rgp;
    }

    internal static void aykh()
    {
        Module1.rgk = (float)Module1.rhh;
    }

    internal static void ayki()
    {
        Module1.rgj = (float)Module1.rhf;
    }

    internal static void aykj()
    {
        Module1.rhj = (float)Module1.rga;
    }

    internal static void aykk()
    {
        Module1.rge = (float)Module1.rgu;
    }

    internal static void aykl()
    {
        Module1.rii = System.Math.Sqrt(2);
    }

    internal static void aykm()
    {
        Module1.ria = System.Math.Sqrt(3);
    }

    internal static void aykn()
    {
        Module1.rig = 1d / Module1.rii;
    }

    internal static void ayko()
    {
        Module1.rid = (float)Module1.rja;
    }

    internal static void aykp()
    {
        Module1.ric = (float)Module1.riy;
    }

    internal static void aykq()
    {
        Module1.rjc = (float)Module1.rht;
    }

    internal static void aykr()
    {
        Module1.rhx = (float)Module1.rin;
    }

    /// <summary>
    /// Forwards to the six-argument ayks with 0 as the third argument and all other values
    /// unchanged.
    /// </summary>
    internal unsafe static KString* ayks(KString* a, uint bgn, KString* b, uint from, uint to)
    {
        return Module1.ayks(a, bgn, 0, b, from, to);
    }

    internal unsafe static KString* aykt(KString* a, KString* b, uint from, uint to)
    {
        // bgn and the third argument are passed as 0, and from and to are forwarded.
        return Module1.ayks(a, 0, 0, b, from, to);
    }

    internal static void ayku()
    {
        Module1.rkn = System.Math.Sqrt(2);
    }

    internal static void aykv()
    {
        Module1.rkf = System.Math.Sqrt(3);
    }

    internal static void aykw()
    {
        Module1.rkl = 1d / Module1.rkn;
    }

    internal static void aykx()
    {
        Module1.rki = (float)Module1.rlf;
    }

    internal static void ayky()
    {
        Module1.rkh = (float)Module1.rld;
    }

    internal static void aykz()
    {
        Module1.rlh = (float)Module1.rjy;
    }

    internal static void ayla()
    {
        Module1.rkc = (float)Module1.rks;
    }

    /// <summary>
    /// True when field_11C is nonzero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool aylb(KQDMEXeEng* a)
    {
        int v1;

        if (a->field_11C == 0)
            v1 = 0;
        else
            v1 = 1;
        return Convert.ToBoolean(v1);
    }

    /// <summary>
    /// True when the byte at offset 320 is nonzero and aylb also returns true. aylb is called only
    /// when that byte is nonzero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool aylc(KQDMEXeEng* a)
    {
        int v1;

        if ((*((byte*)a + 320) != 0) && Module1.aylb(a))
            v1 = 1;
        else
            v1 = 0;
        return Convert.ToBoolean(v1);
    }

    internal static void ayle()
    {
        Module1.rne = System.Math.Sqrt(2);
    }

    internal static void aylf()
    {
        Module1.rmq = System.Math.Sqrt(3);
    }

    internal static void aylg()
    {
        Module1.rnc = 1d / Module1.rne;
    }

    internal static void aylh()
    {
        Module1.rmx = (float)Module1.roe;
    }

    internal static void ayli()
    {
        Module1.rms = (float)Module1.rob;
    }

    internal static void aylj()
    {
        Module1.rog = (float)Module1.rmi;
    }

    internal static void aylk()
    {
        Module1.rmm = (float)Module1.rnj;
    }

    /// <summary>
    /// Returns -1.0 for a negative a and 1.0 otherwise. Zero, negative zero and NaN all give 1.0,
    /// because none of them compares below 0.
    /// </summary>
    internal static double sign(double a)
    {
        int v1;

        if (a < 0)
            v1 = -1;
        else
            v1 = 1;
        return (double)v1;
    }

    /// <summary>
    /// Checks x against roe and then clamps it. If |x| exceeds roe, fatal error 57480 is logged; if
    /// |x| exceeds rni, the result becomes the sign of x, -1 or 1; otherwise x is returned
    /// unchanged. A NaN fails the first test and is logged, then passes the second test unchanged.
    /// </summary>
    internal unsafe static double ASinCosRng(double x)
    {
        double v2;
        if (!(Math.Abs(x) <= Module1.roe))
            Module1.LogFatalError((DrareNoClassId)57480, 1, 0);
        if (Math.Abs(x) > Module1.rni)
        {
            int v1;
            if (x < 0)
                v1 = -1;
            else
                v1 = 1;
            v2 = (double)v1;
        }
        else
            v2 = x;
        return v2;
    }

    /// <summary>
    /// Applies the same check and clamp as ASinCosRng, so Math.Acos gets -1, 1 or x itself, then
    /// multiplies the angle in radians by rmi. With x clamped to 1 the result is 0; with -1 it is
    /// pi times rmi.
    /// </summary>
    internal unsafe static double Acosd(double x)
    {
        double v2;
        if (!(Math.Abs(x) <= Module1.roe))
            Module1.LogFatalError((DrareNoClassId)57480, 1, 0);
        if (Math.Abs(x) > Module1.rni)
        {
            int v1;
            if (x < 0)
                v1 = -1;
            else
                v1 = 1;
            v2 = (double)v1;
        }
        else
            v2 = x;
        return Math.Acos(v2) * Module1.rmi;
    }

    /// <summary>
    /// Returns the dot product of the three doubles at offsets 8, 10 and 18; the added 0 leaves the
    /// sum unchanged. For a = (1, 2, 3) and b = (4, 5, 6) the result is 32.
    /// </summary>
    internal unsafe static double aqtr(KV3* a, KV3* b)
    {
        double v2 = b->field_8 * a->field_8 + 0 + b->field_10 * a->field_10 + b->field_18 * a->field_18;
        return v2;
    }

    /// <summary>
    /// Adds b into a component by component, in place, and returns a; awlr below subtracts b from a
    /// the same way.
    /// </summary>
    internal unsafe static KV3* ayll(KV3* a, KV3* b)
    {
        a->field_8 = b->field_8 + a->field_8;
        a->field_10 = b->field_10 + a->field_10;
        a->field_18 = b->field_18 + a->field_18;
        return a;
    }

    internal unsafe static KV3* awlr(KV3* a, KV3* b)
    {
        a->field_8 = a->field_8 - b->field_8;
        a->field_10 = a->field_10 - b->field_10;
        a->field_18 = a->field_18 - b->field_18;
        return a;
    }

    /// <summary>
    /// Appends b to the array stored 4 bytes into a, using ayml.
    /// </summary>
    internal unsafe static void ayln(KXYZAry* a, KV3* b)
    {
        Module1.ayml((ka*)((int)a + 4), b);
    }

    /// <summary>
    /// Computes the same dot product as aqtr for two KD3 values, then passes it through Acosd, so
    /// it is range-checked and clamped before the arccosine.
    /// </summary>
    internal static unsafe double aylo(KD3* a, KD3* b)
    {
        double v2 = b->field_8 * a->field_8 + 0 + b->field_10 * a->field_10 + b->field_18 * a->field_18;
        return Module1.Acosd(v2);
    }

    /// <summary>
    /// aylp and aylq add or subtract b in place on a K3DP. They return the same address typed as
    /// KV3, which relies on both types keeping the components at offsets 8, 10 and 18.
    /// </summary>
    internal static unsafe KV3* aylp(K3DP* a, KV3* b)
    {
        a->field_8 = b->field_8 + a->field_8;
        a->field_10 = b->field_10 + a->field_10;
        a->field_18 = b->field_18 + a->field_18;
        return (KV3*)a;
    }

    internal static unsafe KV3* aylq(K3DP* a, KV3* b)
    {
        a->field_8 = a->field_8 - b->field_8;
        a->field_10 = a->field_10 - b->field_10;
        a->field_18 = a->field_18 - b->field_18;
        return (KV3*)a;
    }

    /// <summary>
    /// Calls bhkq with a and pd first, then bhkn with sd and pd, so bhkn sees whatever bhkq left in
    /// pd.
    /// </summary>
    internal unsafe static void aylv(DBs.KQDBPrb* a, KD3* pd, KD3* sd)
    {
        Module1.bhkq(a, pd);
        Module1.bhkn(sd, pd);
    }

    /// <summary>
    /// Follows the pointer stored at offset 872 of a, adds 8, and calls araf on that address until
    /// it returns false. The loop body is empty, so every step of progress comes from araf.
    /// </summary>
    internal static unsafe void aylw(DBs.KQDBEle* a)
    {
        DBs.KQRAB* v1 = (DBs.KQRAB*)(*(int*)((int)a + 872) + 8);
        while (Module1.araf(v1))
        {
        }
    }

    internal static void aylx()
    {
        Module1.rmu = Module1.rmt;
    }

    internal static void ayly()
    {
        Module1.rmn = Module1.rob * 0.016666666666666666;
    }

    internal static void aylz()
    {
        Module1.rmz = Module1.rob * 0.016666666666666666;
    }

    /// <summary>
    /// Forwards to bhkr with 1 and DSE type 0 and returns its pointer.
    /// </summary>
    internal static unsafe IppDME.KDMEDSE* ayma()
    {
        return Module1.bhkr(1, (KBaseCmm.DSEType)0);
    }

    /// <summary>
    /// True when field_68 is nonzero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool aymd(IppDME.KDMEQualAtf* a)
    {
        return a->field_68 != 0;
    }

    /// <summary>
    /// Returns half of field_48: 3.0 gives 1.5.
    /// </summary>
    internal unsafe static double aymh(IppDME.KDMEQualAtf* a)
    {
        return a->field_48 * 0.5;
    }

    /// <summary>
    /// Appends a copy of b. The count in field_4 goes up by one, and avhp is called when the new
    /// count exceeds the capacity in field_8. The three components are then written to the 32-byte
    /// slot for that count at field_10: with a count of 2, the new count is 3 and the slot starts
    /// at field_10 + 64. Returns the new count.
    /// </summary>
    internal static unsafe uint ayml(ka* a, KV3* b)
    {
        uint v2 = (uint)(a->field_4 + 1);
        if (v2 > a->field_8)
            Module1.avhp(a, v2);
        a->field_4 = (int)v2;
        // Reads the slot address from field_10 after avhp has run, so the element goes into the
        // buffer that is current after any growth.
        KV3* v3 = (KV3*)((int)a->field_10 + (int)(v2 * 32) - 32);
        v3->field_8 = b->field_8;
        v3->field_10 = b->field_10;
        v3->field_18 = b->field_18;

        return (uint)a->field_4;
    }

    /// <summary>
    /// Forwards to aymu with 0 and returns its result.
    /// </summary>
    internal unsafe static uint aymn(od* a)
    {
        return Module1.aymu(a, 0);
    }

    /// <summary>
    /// aymp, aymr and ayms grow their arrays like ayml but write no element. Each raises field_4 by
    /// one, calls its own growth routine when the count passes field_8, and returns the new count,
    /// which is the 1-based index of the new slot.
    /// </summary>
    internal unsafe static uint aymp(ka* a)
    {
        uint result = (uint)(a->field_4 + 1);
        if (result > a->field_8)
            Module1.avhp(a, result);
        a->field_4 = (int)result;
        return result;
    }

    internal unsafe static uint aymr(lw* a)
    {
        uint result = (uint)(a->field_4 + 1);
        if (result > a->field_8)
            Module1.atqm(a, result);
        a->field_4 = (int)result;
        return result;
    }

    internal unsafe static uint ayms(bj* a)
    {
        uint result = (uint)(a->field_4 + 1);
        if (result > a->field_8)
            Module1.arlx(a, result);
        a->field_4 = (int)result;
        return result;
    }

    /// <summary>
    /// Returns field_8 as an unsigned value.
    /// </summary>
    internal unsafe static uint aymv(oe* a)
    {
        return (uint)a->field_8;
    }

    /// <summary>
    /// Uses the same 1-based slot arithmetic as ayjw: i * 4 + field_10 - 4.
    /// </summary>
    internal unsafe static DBs.KQName* * aymw(oe* a, uint i)
    {
        return (DBs.KQName* *)(i * 4 + a->field_10 - 4);
    }

    /// <summary>
    /// Lowers the count in field_4 by l using unsigned arithmetic and returns the new value. If l
    /// is larger than the count, the result wraps: 2 - 3 gives 4294967295.
    /// </summary>
    internal unsafe static uint aymx(oe* a, uint l)
    {
        a->field_4 = (int)((uint)a->field_4 - l);
        return (uint)a->field_4;
    }

    /// <summary>
    /// Starts another square-root group; ayna reads rpe, so aymy must run before it.
    /// </summary>
    internal static void aymy()
    {
        Module1.rpe = System.Math.Sqrt(2);
    }

    internal static void aymz()
    {
        Module1.rov = System.Math.Sqrt(3);
    }

    internal static void ayna()
    {
        Module1.rpc = 1d / Module1.rpe;
    }

    internal static void aynb()
    {
        Module1.roz = (float)Module1.rpw;
    }

    internal static void aync()
    {
        Module1.roy = (float)Module1.rpu;
    }

    internal static void aynd()
    {
        Module1.rpy = (float)Module1.roo;
    }

    internal static void ayne()
    {
        Module1.ros = (float)Module1.rpj;
    }

    internal static void aynf()
    {
        Module1.rra = System.Math.Sqrt(2);
    }

    internal static void ayng()
    {
        Module1.rqn = System.Math.Sqrt(3);
    }

    internal static void aynh()
    {
        Module1.rqy = 1d / Module1.rra;
    }

    internal static void ayni()
    {
        Module1.rqt = (float)Module1.rrw;
    }

    internal static void aynj()
    {
        Module1.rqp = (float)Module1.rrt;
    }

    internal static void aynk()
    {
        Module1.rry = (float)Module1.rqf;
    }

    internal static void aynl()
    {
        Module1.rqj = (float)Module1.rrf;
    }

    /// <summary>
    /// Copies rqq into rqr unchanged.
    /// </summary>
    internal static void aynm()
    {
        Module1.rqr = Module1.rqq;
    }

    /// <summary>
    /// Stores rrt divided by 60 in rqk; ayno stores the same product in rqv.
    /// </summary>
    internal static void aynn()
    {
        Module1.rqk = Module1.rrt * 0.016666666666666666;
    }

    internal static void ayno()
    {
        Module1.rqv = Module1.rrt * 0.016666666666666666;
    }

    internal static void aynp()
    {
        Module1.rsu = System.Math.Sqrt(2);
    }

    internal static void aynq()
    {
        Module1.rsm = System.Math.Sqrt(3);
    }

    internal static void aynr()
    {
        Module1.rss = 1d / Module1.rsu;
    }

    internal static void ayns()
    {
        Module1.rsp = (float)Module1.rtm;
    }

    internal static void aynt()
    {
        Module1.rso = (float)Module1.rtk;
    }

    internal static void aynu()
    {
        Module1.rto = (float)Module1.rsf;
    }

    internal static void aynv()
    {
        Module1.rsj = (float)Module1.rsz;
    }

    internal unsafe static void aynw(KQIpArgs* b, int a)
    {
        // Sets state code 21 with severity 4 and the given value, via StateAddError.
        Module1.StateAddError((KState*)b, 21, (uint)a, (ErrSevCode)4, (DrareNoClassId)40962, (Facility)40960);
    }

    /// <summary>
    /// Stores the square root of 2, about 1.41421356, in run.
    /// </summary>
    internal static void aynx()
    {
        Module1.run = System.Math.Sqrt(2);
    }


}
