/*
 * Gathers small helpers that read and write fields of unmanaged records at fixed byte offsets, set
 * and test unit, type and flag values, and add errors to an argument state by fixed codes. Groups
 * of parameterless methods fill static fields with square roots, a reciprocal, float copies and
 * sixtieths of other fields; each reciprocal reads a field that a sibling sets, so that sibling
 * must run first. The XML part loads a top element from a file and passes it on. It also selects a
 * node by path, recording in the arguments whether one was found, its outer XML and any error
 * message, and looks up a default element by name. Vector helpers copy triples of doubles in and
 * out of buffers, returning the pointer past what they consumed, and convert cylindrical or
 * spherical values to x, y, z in place.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Apl;
using DBs;
using GSys;
using IppDME;
using Drareno;
using ValteTec;
using System.Xml;
using System.Xml.Serialization;
using System.Windows;
using QDaTy = DBs.TypeId.QDaTy;

internal partial class Module1 {

    /// <summary>
    /// Sets the unit stored at offset 44. A defined unit always overwrites it. UNDEF changes the
    /// stored unit only when it is also UNDEF, turning it into _NONE_, so an existing unit is kept.
    /// </summary>
    internal static unsafe void arth(KQName* a, DBsU u)
    {
        DBsU* unt = (DBsU*)((byte*)a + 44);
        if (u == DBsU.UNDEF)
        {
            if (*unt == DBsU.UNDEF)
            {
                *unt = DBsU._NONE_;
            }
        }
        else
        {
            *unt = u;
        }
    }

    /// <summary>
    /// Copies the string part of b into a, then the two ints at offsets 24 and 28, so a ends as a
    /// full copy of the tagged string.
    /// </summary>
    internal static unsafe void artk(KTaggedStr* a, KTaggedStr* b)
    {
        StringAssign((KString*)a, (KStr*)b);
        *(int*)((byte*)a + 24) = *(int*)((byte*)b + 24);
        *(int*)((byte*)a + 28) = *(int*)((byte*)b + 28);
    }

    /// <summary>
    /// Clears only the int at offset 28; the string and the offset 24 value stay as they are.
    /// </summary>
    internal static unsafe void artl(KTaggedStr* a)
    {
        *(int*)((byte*)a + 28) = 0;
    }

    /// <summary>
    /// Puts -2 into the offset 32 field, the field that artr copies beyond what artk copies.
    /// </summary>
    internal static unsafe void artq(KDMEMsg* a)
    {
        *(int*)((byte*)a + 32) = -2;
    }

    /// <summary>
    /// Same copy as artk, plus the offset 32 field.
    /// </summary>
    internal static unsafe void artr(KDMEMsg* a, KDMEMsg* b)
    {
        StringAssign((KString*)a, (KStr*)b);
        *(int*)((byte*)a + 24) = *(int*)((byte*)b + 24);
        *(int*)((byte*)a + 28) = *(int*)((byte*)b + 28);
        *(int*)((byte*)a + 32) = *(int*)((byte*)b + 32);
    }

    /// <summary>
    /// a lies 12 bytes into its containing object; stepping back gives the object that arue and
    /// bgpt work on. arue runs first with the Longstring type, then bgpt applies the unit.
    /// </summary>
    internal static unsafe void aruf(KQDBLongString* a, DBsU u)
    {
        KQDBLongString* b = (KQDBLongString*)((byte*)a - 12);
        arue(b, QDaTy.QDB_Longstring);
        bgpt((KQDBLong*)b, u);
    }

    /// <summary>
    /// Same step back and arue call as aruf, then returns what bgps reports for that object.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool arug(KQDBLongString* a)
    {
        KQDBLongString* b = (KQDBLongString*)((byte*)a - 12);
        arue(b, QDaTy.QDB_Longstring);
        return bgps((KQDBLong*)b);
    }

    internal static unsafe void aruh(KQDBLongString* a)
    {
    }

    internal static unsafe QDaTy arui(KQDBLongString* a)
    {
        return QDaTy.QDB_Longstring;
    }

    /// <summary>
    /// Returns true for a fixed set of types, plus any type that aqwg accepts; the KQDBLongString
    /// argument is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool aruj(KQDBLongString* a, QDaTy typ)
    {
        return
          typ == QDaTy.QDB_Point ||
          typ == QDaTy.QDB_Parameter ||
          typ == QDaTy.QDB_Class ||
          typ == QDaTy.QDB_Array ||
          typ == QDaTy.QDB_Range ||
          typ == QDaTy.QDB_Struct ||
          aqwg(typ) ||
          typ == QDaTy.QDB_Integer ||
          typ == QDaTy.QDB_Longstring ||
          typ == QDaTy.QDB_Selection
            ;
    }

    /// <summary>
    /// Passes a to arfv as it is, without the 12-byte step back that aruf and arug take.
    /// </summary>
    internal static unsafe void aruo(KQDBLongString* a)
    {
        arfv((KQDBLong*)a);
    }

    /// <summary>
    /// True for Integer, Longstring or Selection, or whenever aqwh accepts t; a is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool arus(KQDBByteStream* a, QDaTy t)
    {
        return
          (
            t == QDaTy.QDB_Integer ||
            t == QDaTy.QDB_Longstring ||
            t == QDaTy.QDB_Selection
          ) ||
          aqwh(t);
    }

    /// <summary>
    /// Sets gja, which arvj divides by, so arvh must run before arvj.
    /// </summary>
    internal static void arvh()
    {
        gja = Math.Sqrt(2);
    }

    internal static void arvi()
    {
        gis = Math.Sqrt(3);
    }

    /// <summary>
    /// Gives 1/sqrt(2), about 0.70710678, once arvh has run; if gja is still 0 the result is
    /// positive infinity.
    /// </summary>
    internal static void arvj()
    {
        giy = 1 / gja;
    }

    /// <summary>
    /// Narrows a double field to float, dropping precision beyond float.
    /// </summary>
    internal static void arvk()
    {
        giv = (float)gjs;
    }

    internal static void arvl()
    {
        giu = (float)gjq;
    }

    internal static void arvm()
    {
        gju = (float)gil;
    }

    internal static void arvn()
    {
        gip = (float)gjf;
    }

    /// <summary>
    /// The unsigned cast folds two bounds into one test: t from 1 to 80 passes, while t = 0 wraps
    /// to 4294967295 and fails, as does any negative t. arvp returns the opposite.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool arvo(int t)
    {
        return (uint)(t - 1) <= 79u;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool arvp(int t)
    {
        return !((uint)(t - 1) <= 79u);
    }

    /// <summary>
    /// True when the name's string has at least one character.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool arvt(KName* a)
    {
        return StringLength((KString*)a) != 0u;
    }

    /// <summary>
    /// Assigns n to the name part at offset 12 and returns a so calls can be chained.
    /// </summary>
    internal static unsafe KQName* aqxm(KQName* a, KName* n)
    {
        NameAssign((KName*)((byte*)a + 12), n);
        return a;
    }

    /// <summary>
    /// Adds error code 17 with ep as its position, at Error severity, to the state at the start of
    /// the arguments. arza and aseb do the same with codes 31 and 18, and arvv lets the caller
    /// choose every value.
    /// </summary>
    internal static unsafe void arvu(KQIpArgs* a, int ep)
    {
        StateAddError((KState*)a, 17, (uint)ep, ErrSevCode.ec_Error, DrareNoClassId.QIPapiClt, Facility.fac_MWz);
    }

    internal static unsafe void arvv(KQIpArgs* a, int ec, uint ep, ErrSevCode sv, DrareNoClassId cl, Facility fac)
    {
        StateAddError((KState*)a, ec, ep, sv, cl, fac);
    }

    /// <summary>
    /// load an XML file and hand its top element to LoadXmlObjects.
    /// </summary>
    internal static uint LoadXmlFile(GSysString fna)
    {
        GXmlElement top = GXmlElement.TopFromFile(fna);

        return LoadXmlObjects(top, fna);
    }

    /// <summary>
    /// Same order rule as arvh and arvj: arvy divides by glq, so arvw must run first.
    /// </summary>
    internal static void arvw()
    {
        glq = Math.Sqrt(2);
    }

    internal static void arvx()
    {
        gkv = Math.Sqrt(3);
    }

    internal static void arvy()
    {
        glm = 1 / glq;
    }

    internal static void arvz()
    {
        gle = (float)gns;
    }

    internal static void arwa()
    {
        gky = (float)gnl;
    }

    internal static void arwb()
    {
        gnw = (float)gkg;
    }

    internal static void arwc()
    {
        gkn = (float)glx;
    }

    /// <summary>
    /// build an integer descriptor from a character code
    /// </summary>
    internal static int HatIntDsc(uint ch2)
    {
        // '^' (94) goes in the low byte and ch2 in the byte above, matching how IntDsc reads two
        // bytes. For example, ch2 = 65 gives 65*256 + 94 = 16734, which IntDsc also returns for
        // the bytes 94, 65.
        return (int)(((uint)(ch2) << 8) + '^');
    }

    /// <summary>
    /// Reads the int at offset 12 and reinterprets it as uint, so -1 becomes 4294967295.
    /// </summary>
    internal static unsafe uint arwd(KData* a)
    {
        return (uint)(*(int*)((byte*)a + 12));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool arwe(QDaTy t)
    {
        // Compares the type as a raw int: codes 22 to 25 and 42 give true.
        return
          (int)t == 23 ||
          (int)t == 24 ||
          (int)t == 25 ||
          (int)t == 22 ||
          (int)t == 42;
    }

    internal static unsafe void artg(KName* a, int i)
    {
        *(int*)((byte*)a + 24) = i;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool arwg(KQName* a)
    {
        // Delegates to bgqz with the Boolean unit.
        return bgqz(a, DBsU._BOOLEAN);
    }

    /// <summary>
    /// After this call arwi returns true, because the offset 4 field is zero; offset 8 is set to 1.
    /// </summary>
    internal static unsafe void arwh(KQDBsDsc* a)
    {
        *(uint*)((byte*)a + 4) = 0u;
        *(uint*)((byte*)a + 8) = 1u;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool arwi(KQDBsDsc* a)
    {
        return *(uint*)((byte*)a + 4) == 0u;
    }

    internal static unsafe void arwo(KQDBRea* a, DBsU u)
    {
        // Hands the object to bgra tagged as Real with unit u; arxp does the same with the Boolean
        // type.
        bgra((KQDBObj*)a, u, QDaTy.QDB_Real);
    }

    internal static unsafe int arws(KQDBRea* a)
    {
        return 16;
    }

    /// <summary>
    /// Only the descriptor value 21342 is handled: the string 100 bytes before a is then copied
    /// into s. Any other value leaves s untouched and returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool arwt(KQDBRea* a, int dsc, KString* s)
    {
        bool b = dsc == 21342;
        if (b)
        {
            StringAssign(s, (KString*)((byte*)a - 100));
        }
        return b;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool arxb(KQDBRea* a)
    {
        return false;
    }

    /// <summary>
    /// The Real type's position queries ignore dscpos: arxc and arxd give 0, arxe gives 1, and arxf
    /// reads the int 96 bytes before a.
    /// </summary>
    internal static unsafe uint arxc(KQDBRea* a, uint dscpos)
    {
        return 0u;
    }

    internal static unsafe uint arxd(KQDBRea* a, uint dscpos)
    {
        return 0u;
    }

    internal static unsafe uint arxe(KQDBRea* a, uint dscpos)
    {
        return 1u;
    }

    internal static unsafe uint arxf(KQDBRea* a, uint dscpos)
    {
        return unchecked((uint)(*(int*)((byte*)a - 96)));
    }

    internal static unsafe QDaTy arxi(KQDBRea* a)
    {
        return QDaTy.QDB_Real;
    }

    internal static unsafe void arxp(KQDBBoo* a, DBsU u)
    {
        bgra((KQDBObj*)a, u, QDaTy.QDB_Boolean);
    }

    internal static unsafe int arxs(KQDBBoo* a)
    {
        return 16;
    }

    /// <summary>
    /// The Boolean type answers no descriptor lookups: arxt, arxu and arxv all return false without
    /// writing to their output.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool arxt(KQDBBoo* a, int dsc, KString* s)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool arxu(KQDBBoo* a, int dsc, KString* s)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool arxv(KQDBBoo* a, int dsc, double* v)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool aryb(KQDBBoo* a)
    {
        return false;
    }

    internal static unsafe uint aryc(KQDBBoo* a, uint dscpos)
    {
        return 0u;
    }

    internal static unsafe uint aryd(KQDBBoo* a, uint dscpos)
    {
        return 0u;
    }

    internal static unsafe uint arye(KQDBBoo* a, uint dscpos)
    {
        return 1u;
    }

    /// <summary>
    /// Reads the int 92 bytes before a, reinterpreted as uint; dscpos is ignored.
    /// </summary>
    internal static unsafe uint aryf(KQDBBoo* a, uint dscpos)
    {
        return unchecked((uint)(*(int*)((byte*)a - 92)));
    }

    internal static unsafe QDaTy aryi(KQDBBoo* a)
    {
        return QDaTy.QDB_Boolean;
    }

    /// <summary>
    /// Sets only the byte at offset 6; arys sets it too, along with offsets 4, 5 and 8.
    /// </summary>
    internal static unsafe void aryr(KQWldNameData* a)
    {
        *(sbyte*)((byte*)a + 6) = 1;
    }

    internal static unsafe void arys(KQWldNameData* a)
    {
        *(sbyte*)((byte*)a + 4) = 1;
        *(sbyte*)((byte*)a + 5) = 0;
        *(sbyte*)((byte*)a + 6) = 1;
        *(int*)((byte*)a + 8) = 0;
    }

    /// <summary>
    /// Fills three things from n: a's name (from n's offset 12), the name block, and the pattern
    /// string at offset 132. bgqw then processes the pattern. A null n passes null sources to
    /// NameAssign and StringAssign.
    /// </summary>
    internal static unsafe void aryw(KQWldName* a, KQName* n)
    {
        NameAssign((KName*)((byte*)a + 12), n != null ? (KName*)((byte*)n + 12) : null);
        QNameAssignBlock((KQName*)a, (KIQNamBlk*)n);
        KString* pattern = (KString*)((byte*)a + 132);
        StringAssign(pattern, n != null ? (KString*)((byte*)n + 12) : null);
        bgqw(pattern);
    }

    internal static unsafe void aryx(KQWldName* a)
    {
        bgqy(a);
    }

    internal static unsafe void arza(KQIpArgs* a, int ep)
    {
        StateAddError((KState*)a, 31, (uint)ep, ErrSevCode.ec_Error, DrareNoClassId.QIPapiClt, Facility.fac_MWz);
    }

    /// <summary>
    /// Runs the XPath query, catching any exception and keeping its message. Records a null flag
    /// and, when a node is found, its outer XML. SaveErrnam runs on every call, with an empty
    /// string on success, so a message from an earlier call is replaced. Returns the node or null.
    /// </summary>
    internal static unsafe XmlNode XSelectSingleNode(KQIpArgs* args, GXmlElement top, string gxpath)
    {
        XmlNode xn = null;
        string msgs = "";
        try
        {
            xn = top.XmlEle.SelectSingleNode(gxpath);
        }
        catch (Exception e)
        {
            msgs = e.Message;
        }

        if (xn != null)
        {
            SaveNulnam(args, false);
            SaveSnonam(args, xn.OuterXml.ToString());
        }
        else
        {
            SaveNulnam(args, true);
        }

        SaveErrnam(args, msgs);

        return xn;
    }

    /// <summary>
    /// A null node returns null without touching args, because XSelectSingleNode has already set
    /// the null flag. A node that is not an element, such as a text or attribute node, also sets
    /// the null flag and returns null.
    /// </summary>
    internal static unsafe XmlElement XGetXmlElement(KQIpArgs* args, XmlNode xn)
    {
        if (xn == null)
        {
            return null;
        }
        XmlElement r = xn as XmlElement;
        if (r == null)
        {
            SaveNulnam(args, true);
        }

        return r;
    }

    /// <summary>
    /// Select one XML node by path and record the result in the arguments.
    /// </summary>
    internal static unsafe void ActionSelectSingleNode(KQIpArgs* args, GXmlElement top, string gxpath)
    {
        // The returned node is discarded; only what XSelectSingleNode stores in args remains.
        XSelectSingleNode(args, top, gxpath);
    }

    /// <summary>
    /// i is one-based: i = 1 gives the first element of the array whose pointer sits at offset 16,
    /// and i = 3 gives the third.
    /// </summary>
    internal static unsafe uint* arzb(bj* a, uint i)
    {
        uint* data = *(uint**)((byte*)a + 16);
        return data + i - 1;
    }
    internal static void asbl()
    {
        gpl = Math.Sqrt(2);
    }

    internal static void asbm()
    {
        goy = Math.Sqrt(3);
    }

    internal static void asbn()
    {
        gpj = 1 / gpl;
    }

    internal static void asbo()
    {
        gpe = (float)gqh;
    }

    internal static void asbp()
    {
        gpa = (float)gqe;
    }

    internal static void asbq()
    {
        gqj = (float)goq;
    }

    internal static void asbr()
    {
        gou = (float)gpq;
    }

    internal static unsafe int IntDsc(byte* dsc)
    {
        // Builds an int from the first two bytes, low byte first: bytes 94, 65 give 94 + 65*256 =
        // 16734.
        return dsc[0] + (int)((int)dsc[1] << 8);
    }

    internal static unsafe byte* CharDsc(int* dsc)
    {
        // Reinterprets the int's memory as bytes, so on a little-endian machine
        // IntDsc(CharDsc(&d)) gives back the low 16 bits of d.
        return (byte*)dsc;
    }

    /// <summary>
    /// This setter and the getter overload below share offset 28 of KName.
    /// </summary>
    internal static unsafe void asbt(KName* a, int i)
    {
        *(int*)((byte*)a + 28) = i;
    }

    internal static unsafe int asbt(KName* a)
    {
        return *(int*)((byte*)a + 28);
    }

    /// <summary>
    /// Sets the unit to Boolean only when it is UNDEF and reports whether it did so; an existing
    /// unit is left alone and false is returned.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool asbu(KQName* a)
    {
        DBsU* unt = (DBsU*)((byte*)a + 44);
        bool b = *unt == DBsU.UNDEF;
        if (b)
        {
            *unt = DBsU._BOOLEAN;
        }
        return b;
    }

    internal static unsafe void asbv(KQName* a, [MarshalAs(UnmanagedType.U1)] bool y)
    {
        *(bool*)((byte*)a + 52) = y;
    }

    /// <summary>
    /// The value at offset 4 counts bytes; shifting by 2 gives the number of four-byte entries, so
    /// 12 bytes give 3.
    /// </summary>
    internal static unsafe uint asbw(KDscString* a)
    {
        return *(uint*)((byte*)a + 4) >> 2;
    }

    /// <summary>
    /// at is one-based and may not exceed asbw's count; outside that range the result is 0. Only
    /// the first two bytes of the four-byte entry are read, low byte first: at = 2 reads bytes 4
    /// and 5 of the buffer.
    /// </summary>
    internal static unsafe int asbx(KDscString* a, int at)
    {
        int r = 0;
        if (at >= 1 && at <= (int)(*(uint*)((byte*)a + 4) >> 2))
        {
            byte* cp = *(byte**)((byte*)a + 16) + at * 4 - 4;
            r = cp[0] + (int)(cp[1] << 8);
        }
        return r;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool asby(KABaseDscData* a)
    {
        return *((byte*)a + 4) != 0;
    }

    /// <summary>
    /// When ascu returns null, v keeps its old value and false is returned; DscGetReal below
    /// follows the same pattern with ascv.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DscGetInt(KADscData* a, byte* dsc, int* v)
    {
        int* b = ascu(a, dsc);
        bool r = b != null;
        if (r)
        {
            *v = *b;
        }
        return r;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DscGetReal(KADscData* a, byte* dsc, double* v)
    {
        double* b = ascv(a, dsc);
        bool r = b != null;
        if (r)
        {
            *v = *b;
        }
        return r;
    }
    internal static void ascy()
    {
        gpc = gpb;
    }

    internal static void ascz()
    {
        // Multiplies gqe by one sixtieth; asda stores the same value in gpg.
        gov = gqe * 0.016666666666666666;
    }

    internal static void asda()
    {
        gpg = gqe * 0.016666666666666666;
    }

    internal static unsafe string asdb(KQDBXml* a)
    {
        // Hands the XML object to bght, typed as a zip string.
        return bght((KQDBZipString*)a);
    }

    /// <summary>
    /// XmlElement's string indexer returns the first child element of deftop with that name, so
    /// among several matches only the first is used. A null chld, a null deftop or no match gives
    /// null.
    /// </summary>
    internal static GXmlElement GetDefaults(GXmlElement chld, GXmlElement deftop)
    {
        GXmlElement def = null;

        if (chld != null && deftop != null)
        {
            string nam = chld.Name.Value;

            XmlElement x = deftop.XmlEle[nam];
            if (x != null)
            {
                def = new GXmlElement(x);
            }

        }
        return def;
    }

    internal static void HandleComplexChild(GXmlElement chld, GXmlElement def)
    {
    }

    internal static void asdc()
    {
        grl = Math.Sqrt(2);
    }

    internal static void asdd()
    {
        gqy = Math.Sqrt(3);
    }

    internal static void asde()
    {
        grj = 1 / grl;
    }

    internal static void asdf()
    {
        gre = (float)gsi;
    }

    internal static void asdg()
    {
        gra = (float)gsf;
    }

    internal static void asdh()
    {
        gsk = (float)gqq;
    }

    internal static void asdi()
    {
        gqu = (float)grr;
    }

    internal static void asdj()
    {
        grc = grb;
    }

    internal static void asdk()
    {
        gqv = gsf * 0.016666666666666666;
    }

    internal static void asdl()
    {
        grg = gsf * 0.016666666666666666;
    }

    /// <summary>
    /// Unlike LoadXmlFile, the file name is not passed on; only the top element goes to
    /// ConvertXmlToObject.
    /// </summary>
    internal static uint LoadXmlObjsFromFile(GSysString fna)
    {
        GXmlElement top = GXmlElement.TopFromFile(fna);

        return ConvertXmlToObject(top);
    }

    internal static void asdm()
    {
        gtg = Math.Sqrt(2);
    }

    internal static void asdn()
    {
        gsy = Math.Sqrt(3);
    }

    internal static void asdo()
    {
        gte = 1 / gtg;
    }

    internal static void asdp()
    {
        gtb = (float)gtz;
    }

    internal static void asdq()
    {
        gta = (float)gtx;
    }

    internal static void asdr()
    {
        gub = (float)gsr;
    }

    internal static void asds()
    {
        gsv = (float)gtl;
    }

    internal static void asdu()
    {
        gvd = Math.Sqrt(2);
    }

    internal static void asdv()
    {
        guq = Math.Sqrt(3);
    }

    internal static void asdw()
    {
        gvb = 1 / gvd;
    }

    internal static void asdx()
    {
        guw = (float)gvz;
    }

    internal static void asdy()
    {
        gus = (float)gvw;
    }

    internal static void asdz()
    {
        gwb = (float)gui;
    }

    internal static void asea()
    {
        gum = (float)gvi;
    }

    internal static unsafe void aseb(KQIpArgs* a, int ep)
    {
        StateAddError((KState*)a, 18, (uint)ep, ErrSevCode.ec_Error, DrareNoClassId.QIPapiClt, Facility.fac_MWz);
    }

    internal static void asec()
    {
        guu = gut;
    }

    internal static void ased()
    {
        gun = gvw * 0.016666666666666666;
    }

    internal static void asee()
    {
        guy = gvw * 0.016666666666666666;
    }

    internal static void asef()
    {
        gxd = Math.Sqrt(2);
    }

    internal static void aseg()
    {
        gwq = Math.Sqrt(3);
    }

    internal static void aseh()
    {
        gxb = 1 / gxd;
    }

    internal static void asei()
    {
        gww = (float)gxz;
    }

    internal static void asej()
    {
        gws = (float)gxw;
    }

    internal static void asek()
    {
        gyb = (float)gwi;
    }

    internal static void asel()
    {
        gwm = (float)gxi;
    }

    internal static void asem()
    {
        gwu = gwt;
    }

    internal static void asen()
    {
        gwn = gxw * 0.016666666666666666;
    }

    internal static void aseo()
    {
        gwy = gxw * 0.016666666666666666;
    }

    internal static void asep()
    {
        hcu = Math.Sqrt(2);
    }

    internal static void aseq()
    {
        haw = Math.Sqrt(3);
    }

    internal static void aser()
    {
        hcg = 1 / hcu;
    }

    internal static void ases()
    {
        hbt = (float)hmj;
    }

    internal static void aset()
    {
        hba = (float)hkg;
    }

    internal static void aseu()
    {
        hmt = (float)gzb;
    }

    internal static void asev()
    {
        gzx = (float)hec;
    }

    internal static double sind(double x)
    {
        // Multiplies x by hkg before taking the sine; cosd does the same with the cosine.
        return Math.Sin(hkg * ((x)));
    }

    internal static double cosd(double x)
    {
        return Math.Cos(hkg * ((x)));
    }

    /// <summary>
    /// Counts bytes up to the zero terminator to get the length, so "abc" gives n = 3. A null b
    /// gives n = 0, and StringAssignBytes then gets a null pointer with length 0.
    /// </summary>
    internal static unsafe KString* aqqv(KString* a, byte* b)
    {
        uint n = 0u;
        if (b != null)
        {
            byte* s = b;
            while (*s != 0)
            {
                s++;
            }
            n = (uint)(s - b);
        }
        return StringAssignBytes(a, b, n);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool asew(KString* a, double v, uint w, int p, [MarshalAs(UnmanagedType.U1)] bool rtz)
    {
        // Passes 0 as bgqv's second argument and forwards the rest unchanged.
        return bgqv(a, 0u, v, w, p, rtz);
    }

    /// <summary>
    /// An empty string skips asex and the left trim and returns 0. Otherwise the length is read
    /// after trimming, so it can be smaller than before the call.
    /// </summary>
    internal static unsafe uint asey(KString* a)
    {
        if (*(uint*)((byte*)a + 4) > 0u)
        {
            asex(a);
            StringTrimLeft(a);
        }

        return *(uint*)((byte*)a + 4);
    }

    internal static unsafe uint asez(KString* a)
    {
        // Looks for the first character that is not a space (code 32).
        return StringFindFirstNot(a, 32u);
    }

    internal static unsafe double asfc(KV3* a)
    {
        return *(double*)((byte*)a + 8);
    }

    internal static unsafe double asfd(KV3* a)
    {
        return *(double*)((byte*)a + 16);
    }

    internal static unsafe double asfe(KV3* a)
    {
        return *(double*)((byte*)a + 24);
    }

    /// <summary>
    /// Reads three doubles from pr into offsets 8, 16 and 24 and returns pr + 3, so calls can walk
    /// a buffer of packed triples; asfg writes them back the same way.
    /// </summary>
    internal static unsafe double* asff(KV3* a, double* pr)
    {
        *(double*)((byte*)a + 8) = *pr;
        *(double*)((byte*)a + 16) = pr[1];
        *(double*)((byte*)a + 24) = pr[2];
        return pr + 3;
    }

    internal static unsafe double* asfg(KV3* a, double* pr)
    {
        *pr = *(double*)((byte*)a + 8);
        pr[1] = *(double*)((byte*)a + 16);
        pr[2] = *(double*)((byte*)a + 24);
        return pr + 3;
    }

    /// <summary>
    /// Takes offset 8 as a radius r and offset 16 as an angle scaled by hkg, then writes r cos and
    /// r sin back to those slots; offset 24 is unchanged. r is read before offset 8 is overwritten.
    /// With r = 2 and a scaled angle of 0, the result is (2, 0).
    /// </summary>
    internal static unsafe void asfh(KV3* a)
    {
        double r;
        double z = *(double*)((byte*)a + 16) * hkg;
        r = *(double*)((byte*)a + 8);
        *(double*)((byte*)a + 8) = Math.Cos(z) * r;
        *(double*)((byte*)a + 16) = Math.Sin(z) * r;
    }

    /// <summary>
    /// Offset 8 is r, offset 16 the angle a, offset 24 the angle b, both angles scaled by hkg; the
    /// result is (r cos a sin b, r sin a sin b, r cos b). All inputs are read into locals first
    /// because each output slot is also an input. With a scaled b of 0, the point lands at (0, 0,
    /// r).
    /// </summary>
    internal static unsafe void asfi(KV3* a)
    {
        double t;
        double r;
        double r1;
        double r2;
        double t2 = *(double*)((byte*)a + 24);
        double t1 = *(double*)((byte*)a + 16);
        r = *(double*)((byte*)a + 8);
        r2 = hkg * t1;
        r1 = hkg * t2;
        t = Math.Sin(r1);
        *(double*)((byte*)a + 8) = Math.Cos(r2) * r * t;
        *(double*)((byte*)a + 16) = Math.Sin(r2) * r * t;
        *(double*)((byte*)a + 24) = Math.Cos(r1) * r;
    }

    internal static unsafe void asfj(KV3* a, CsyTyp t)
    {
        double r;
        double z;
        // The cylindrical case repeats asfh's arithmetic, the spherical case delegates to asfi,
        // and any other type leaves the vector as it is.
        switch (t)
        {
            case CsyTyp.CsyTyp_Cylindrical:
                {
                    double t1 = *(double*)((byte*)a + 16);
                    z = hkg * t1;
                    r = *(double*)((byte*)a + 8);
                    *(double*)((byte*)a + 8) = Math.Cos(z) * r;
                    *(double*)((byte*)a + 16) = Math.Sin(z) * r;
                }

                break;
            case CsyTyp.CsyTyp_Spherical:
                asfi(a);

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Consumes three doubles from the buffer and returns ptr + 3, leaving a unit direction at
    /// offsets 8 to 24 and its length at offset 40.
    /// </summary>
    internal static unsafe double* asfk(KD3L* a, double* ptr)
    {
        *(double*)((byte*)a + 8) = *ptr;
        *(double*)((byte*)a + 16) = ptr[1];
        *(double*)((byte*)a + 24) = ptr[2];
        double* b = ptr + 3;
        double l, r1, r2, r3;
        r1 = *(double*)((byte*)a + 8);
        r3 = *(double*)((byte*)a + 16);
        r2 = *(double*)((byte*)a + 24);
        // The length is computed before NormalizeD3 runs on the direction. For example, (3, 4, 0) stores
        // 5 at offset 40.
        l = r1 * r1 + 0 + r3 * r3 + r2 * r2;
        *(double*)((byte*)a + 40) = Math.Sqrt(l);
        NormalizeD3((KD3*)(a));
        return b;
    }

    /// <summary>
    /// Multiplies the unit direction by the length at offset 40, rebuilding the triple that asfk
    /// read, and returns ptr + 3.
    /// </summary>
    internal static unsafe double* asfl(KD3L* a, double* ptr)
    {
        *ptr = *(double*)((byte*)a + 8) * *(double*)((byte*)a + 40);
        ptr[1] = *(double*)((byte*)a + 16) * *(double*)((byte*)a + 40);
        ptr[2] = *(double*)((byte*)a + 24) * *(double*)((byte*)a + 40);
        return ptr + 3;
    }

    /// <summary>
    /// Consumes six doubles, three for the point and three for the direction that asfk stores at
    /// offset 40, and returns pr + 6.
    /// </summary>
    internal static unsafe double* asfm(KP3D3* a, double* pr)
    {
        *(double*)((byte*)a + 8) = *pr;
        *(double*)((byte*)a + 16) = pr[1];
        *(double*)((byte*)a + 24) = pr[2];
        double* p = pr + 3;
        return asfk((KD3L*)((byte*)a + 40), p);
    }

    internal static unsafe void asfn(KQName* a, KString* s)
    {
        // A null name passes a null source to StringAssign.
        StringAssign(s, a != null ? (KString*)((byte*)a + 12) : null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool asfp(KQRAB* a)
    {
        // True when the int at offset 4 is zero.
        return *(int*)((byte*)a + 4) == 0;
    }

    /// <summary>
    /// When both vectors are the same object the copy is skipped, so arly only runs for distinct
    /// vectors. Returns a for chaining.
    /// </summary>
    internal static unsafe KUIVec* asfr(KUIVec* a, KUIVec* b)
    {
        bg* V1 = (bg*)((byte*)a + 4);
        bg* V2 = b != null ? (bg*)((byte*)b + 4) : null;
        if (V1 != V2)
        {
            arly(V1, V2);
        }

        return a;
    }

    /// <summary>
    /// A zero result from bgrz becomes 32 (1 &lt;&lt; 5); any other value is returned unchanged.
    /// </summary>
    internal static unsafe uint asft(KADscData* a, uint n, uint at)
    {
        uint r = bgrz(a, n, at);
        return r == 0u ? 1u << 5 : r;
    }

    internal static unsafe double DscGetReal(KADscData* a, byte* dsc)
    {
        double* p = ascv(a, dsc);
        return *p;
    }

    /// <summary>
    /// On success copies three doubles into offsets 8, 16 and 24 of v; otherwise v is untouched.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool asfu(KADscData* a, byte* dsc, KV3* v)
    {
        double* s = ascv(a, dsc);
        bool r = s != null;
        if (r)
        {
            *(double*)((byte*)v + 8) = *s;
            *(double*)((byte*)v + 16) = s[1];
            *(double*)((byte*)v + 24) = s[2];
        }
        return r;
    }

    /// <summary>
    /// Like asfu, but fills a KD3L, so v also gets the length and a normalized direction.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool asfw(KADscData* a, byte* dsc, KD3L* v)
    {
        double* s = ascv(a, dsc);
        bool r = s != null;
        if (r)
        {
            asfk(v, s);
        }
        return r;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool asgb(KQDBDscSubType* a)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool asgc(KQDBDscSubType* a)
    {
        return false;
    }

    internal static unsafe KQDBDscSubType* asgd(KQDBDscSubType* a, KState* state, KIQNamBlk* nbl, [MarshalAs(UnmanagedType.U1)] bool chksty)
    {
        return null;
    }

    internal static void asgg()
    {
        hbh = hbb;
    }

    internal static void asgh()
    {
        // hkg times one sixtieth; asgi stores the same value in hbv.
        hae = hkg * 0.016666666666666666;
    }

    internal static void asgi()
    {
        hbv = hkg * 0.016666666666666666;
    }

    internal static unsafe int asgu(KQDBSND* a)
    {
        return 0;
    }

    internal static unsafe void asgy(KQDBSND* a)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool asgz(KQDBSND* a)
    {
        return true;
    }

    internal static unsafe QDaTy asha(KQDBSND* a)
    {
        return QDaTy.QDB_Sound;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ashc(KQDBSND* a, int dsc, double* v)
    {
        return false;
    }

    /// <summary>
    /// ashi and ashj map a one-based position to offsets: dscpos 1 gives 0 and 4, and dscpos 2
    /// gives 4 and 12. dscpos 0 wraps around in unsigned arithmetic.
    /// </summary>
    internal static unsafe uint ashi(KQDBSND* a, uint dscpos)
    {
        return 4u * dscpos - 4u;
    }

    internal static unsafe uint ashj(KQDBSND* a, uint dscpos)
    {
        return 8u * dscpos - 4u;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool asho(KQDBSND* a)
    {
        // Reads a flag byte 108 bytes before a; any nonzero value counts as true.
        return *((byte*)a - 108) != 0;
    }

    /// <summary>
    /// Returns the pointer stored 64 bytes before a, while ashr returns the address of the vector
    /// 84 bytes before a; both reach into the object that contains a.
    /// </summary>
    internal static unsafe byte* ashq(KQDBSND* a)
    {
        return *(byte**)((byte*)a - 64);
    }

    internal static unsafe KUIVec* ashr(KQDBSND* a)
    {
        return (KUIVec*)((byte*)a - 84);
    }

}
