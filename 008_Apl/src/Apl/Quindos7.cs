/*
 * Module1's parameterless methods each set one shared static field from a square root, a
 * reciprocal, a float cast, a plain copy or a value scaled by 1/60, and bgmo writes two flag bytes
 * into a KSys. In Apl, GString and GQByteAry move text and bytes between managed objects and
 * native KString records: they read the record's count from its second 32-bit field and its data
 * pointer from the 32-bit field at byte offset 16. GQByteAry adds zip, unzip and binary
 * encode/decode on top of those copies. The tree node classes form a root, type-name and name
 * hierarchy that hands selected names on to a KQDBQue, and every node refuses drops and deletion.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;
using System.Collections;
using GSys;
using DBs;

internal partial class Module1
{
    /// <summary>
    /// The fields read and written here are shared statics of Module1, so order matters where one
    /// setter reads another's output: bglz reads aqcs, which bglx sets.
    /// </summary>
    internal unsafe static void bglo()
    {
        aqaf = Math.Sqrt((double)3.0);
    }

    internal unsafe static void bglp()
    {
        // Double division does not throw, so if aqas is zero the result is infinity rather than an
        // exception.
        aqaq = (double)1.0 / aqas;
    }

    internal unsafe static void bglq()
    {
        aqal = (float)aqbo;
    }

    internal unsafe static void bglr()
    {
        aqah = (float)aqbl;
    }

    internal unsafe static void bgls()
    {
        aqbq = (float)apzx;
    }

    internal unsafe static void bglt()
    {
        aqab = (float)aqax;
    }

    internal unsafe static void bglu()
    {
        aqaj = aqai;
    }

    internal unsafe static void bglv()
    {
        // Multiplying by 0.016666… is dividing by 60, so aqbl = 90 gives 1.5; bglw stores the same
        // product in aqan.
        aqac = aqbl * 0.016666666666666666;
    }

    internal unsafe static void bglw()
    {
        aqan = aqbl * 0.016666666666666666;
    }

    internal unsafe static void bglx()
    {
        aqcs = Math.Sqrt((double)2.0);
    }

    internal unsafe static void bgly()
    {
        aqcf = Math.Sqrt((double)3.0);
    }

    internal unsafe static void bglz()
    {
        // After bglx this yields 1/√2 ≈ 0.7071; called first, it divides by whatever aqcs holds at
        // that moment.
        aqcq = (double)1.0 / aqcs;
    }

    internal unsafe static void bgma()
    {
        aqcl = (float)aqdo;
    }

    internal unsafe static void bgmb()
    {
        aqch = (float)aqdl;
    }

    internal unsafe static void bgmc()
    {
        aqdq = (float)aqbx;
    }

    internal unsafe static void bgmd()
    {
        aqcb = (float)aqcx;
    }

    internal unsafe static void bgme()
    {
        aqcj = aqci;
    }

    internal unsafe static void bgmf()
    {
        // The same division by 60 as bglv, but applied to aqdl; bgmg repeats it into aqcn.
        aqcc = aqdl * 0.016666666666666666;
    }

    internal unsafe static void bgmg()
    {
        aqcn = aqdl * 0.016666666666666666;
    }

    internal unsafe static void bgmh()
    {
        aqet = Math.Sqrt((double)2.0);
    }

    internal unsafe static void bgmi()
    {
        aqeg = Math.Sqrt((double)3.0);
    }

    internal unsafe static void bgmj()
    {
        // Relies on bgmh having set aqet to √2, giving about 0.7071.
        aqer = (double)1.0 / aqet;
    }

    internal unsafe static void bgmk()
    {
        aqem = (float)aqfp;
    }

    internal unsafe static void bgml()
    {
        aqei = (float)aqfm;
    }

    internal unsafe static void bgmm()
    {
        aqfr = (float)aqdy;
    }

    internal unsafe static void bgmn()
    {
        aqec = (float)aqey;
    }

    /// <summary>
    /// Writes 1 and 0 into the single bytes at offsets 112 and 113 of the struct through a raw
    /// pointer, so a must point to at least 114 writable bytes.
    /// </summary>
    internal unsafe static void bgmo(KSys* a)
    {
        *((sbyte*)a + 112) = 1;
        *((sbyte*)a + 113) = 0;
    }

    internal unsafe static void bgmp()
    {
        aqek = aqej;
    }

    internal unsafe static void bgmq()
    {
        aqed = aqfm * 0.016666666666666666;
    }

    internal unsafe static void bgmr()
    {
        aqeo = aqfm * 0.016666666666666666;
    }
}

namespace Apl
{
    public partial class GString : GSysString
    {
        /// <summary>
        /// The bool is marshalled as one byte for native callers, and the xml flag goes to the base
        /// constructor unchanged.
        /// </summary>
        public GString(string b, [MarshalAs(UnmanagedType.U1)] bool xml)
            : base(b, xml)
        {
        }

        public GString(string b)
            : base(b)
        {
        }

        public GString(GString b)
            : base((GSysString)b)
        {
        }

        /// <summary>
        /// Copies only the Value of the other string, not any other state it holds.
        /// </summary>
        public GString(GSysString b)
        {
            base.Value = b.Value;
        }

        public unsafe GString(KString* s, [MarshalAs(UnmanagedType.U1)] bool box)
        {
            // Box-character text goes through TranslateBoxChars, and the raw pointer below is
            // never read on that path.
            if (box)
            {
                TranslateBoxChars(s);
                return;
            }
            // The int at byte offset 16 of the KString is taken as the address of null-terminated
            // 8-bit text.
            byte* text = (byte*)(*((int*)s + 4));
            base.Value = new string((sbyte*)text);
        }

        public unsafe GString(byte* s)
        {
            // s must point to a null-terminated byte sequence; the string is built up to the first
            // zero byte.
            base.Value = new string((sbyte*)s);
        }

        public GString()
        {
        }

        public static GString FromClipBoard()
        {
            return new GString(GSysString.FromClipBoard());
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ToKQName(KQName* kn)
        {
            return ToKQName(base.Value, kn);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ToKQWldName(KQWldName* kn)
        {
            return ToKQWldName(base.Value, kn);
        }

        public static implicit operator string(GString val)
        {
            string result = null;
            // A null GString becomes a null string instead of throwing, so callers can pass a null
            // GString wherever a string is expected.
            if (val != null)
            {
                result = val.Value;
            }
            return result;
        }

        public unsafe uint TranslateXtdBoxChars(KString* s)
        {
            // The KString's second int field is read before Value is replaced, and that value is
            // returned, not the length of the new Value.
            int result = *((int*)s + 1);
            base.Value = FromXtdBoxChars(s);
            return (uint)result;
        }

        public unsafe uint ToAscii(KString* ks)
        {
            return Module1.GToKString(base.Value, ks);
        }
    }

    public partial class GQByteAry : GSysByteArray
    {
        public GQByteAry(int cmp)
            : base(cmp)
        {
        }

        public unsafe GQByteAry(KString* s)
        {
            // Copies the KString's bytes into a managed array at once, so later changes to the
            // native buffer do not reach this object.
            LoadFromStr(s);
        }

        public GQByteAry()
        {
        }

        public unsafe uint Zip(KString* zs)
        {
            // The native bytes are wrapped in a temporary array for base.Zip, and the length of
            // this object's _Bytes afterwards is returned.
            GQByteAry gQByteAry = new GQByteAry(zs);
            base.Zip(gQByteAry);
            return (uint)_Bytes.Length;
        }

        public uint Zip(string s)
        {
            return base.Zip(s);
        }

        public unsafe uint UnZip(KString* zs)
        {
            GQByteAry gQByteAry = new GQByteAry();
            // When _Bytes is null, nothing is unzipped, and an empty temporary array is written to
            // zs.
            if (_Bytes != null)
            {
                gQByteAry._Bytes = base.UnZipthisToByte();
            }
            gQByteAry.ToBytes(zs);
            // Returns the count field of zs as it stands after ToBytes has written it.
            return (uint)(*((int*)zs + 1));
        }

        public string UnZipFromAscii()
        {
            char[] chars = base.UnZipthisToChar();
            return new string(chars, 0, chars.Length);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe static bool ZipAndBinEncode(string s, KString* ks)
        {
            bool zipped = ToZippedKBytes(s, ks);
            // Binary encoding runs only when zipping succeeded; on failure ks is left as
            // ToZippedKBytes left it.
            if (zipped)
            {
                Module1.StringBinEncode(ks);
            }
            return zipped;
        }

        public unsafe static string BinDencodeAndUnzip(KString* zs)
        {
            // Decoding happens in place, so the caller's KString is changed before its bytes are
            // copied and unzipped.
            Module1.StringBinDecode(zs);
            GQByteAry gQByteAry = new GQByteAry(zs);
            return gQByteAry.UnZipToString();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe static bool ToZippedKBytes(GSysString s, KString* ks)
        {
            return ToZippedKBytes(s.Value, ks);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe static bool ToZippedKBytes(GString s, KString* ks)
        {
            return ToZippedKBytes(s.Value, ks);
        }

        private unsafe void LoadFromStr(KString* s)
        {
            // _Bytes is reset first, so a zero count leaves it null rather than an empty array.
            _Bytes = null;
            // The count comes from the second 32-bit field, the data address from the field at
            // byte offset 16, and exactly count bytes are copied.
            uint count = (uint)(*((int*)s + 1));
            if (count > 0)
            {
                _Bytes = new byte[count];
                IntPtr source = new IntPtr(*((int*)s + 4));
                Marshal.Copy(source, _Bytes, 0, (int)count);
            }
        }
    }
}

namespace Apl
{
    public partial class GQDBsRootDataNode : GSysTreeDataNode
    {
        private string _QdsDBsRoot;

        private bool _ShowEmpty;

        private bool _Expandable;

        /// <summary>
        /// Reports children whatever DataCount is.
        /// </summary>
        public override bool HasDataChildren
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return true;
            }
        }

        public override bool ShowInTree
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return true;
            }
        }

        public override string Text => _QdsDBsRoot;

        public virtual bool Expandable
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                _Expandable = value;
            }
        }

        /// <summary>
        /// Children are reached with 1-based positions; a child that is not a GQDBsTypeNameDataNode
        /// comes back as null.
        /// </summary>
        [IndexerName("TypeNodeAtn")]
        private GQDBsTypeNameDataNode this[uint n]
        {
            get
            {
                return base[n] as GQDBsTypeNameDataNode;
            }
        }

        public GQDBsRootDataNode(string text)
        {
            bool flag = false;
            // The flag pattern disposes the half-built node if InitInst throws, and the exception
            // still propagates.
            try
            {
                InitInst(text);
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    Dispose(true);
                }
            }
        }

        public override string ToString()
        {
            return Text;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool DropData(IDragDropSource dds, uint eff)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CanBeDropped(IDragDropSource dds, uint eff)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool DeleteData()
        {
            return false;
        }

        public unsafe uint AddSelectedNames(KQDBQue* que)
        {
            uint added = 0u;
            uint dataCount = DataCount;
            uint i = 1u;
            // Visits positions 1 through DataCount inclusive: with 3 children, the post-increment
            // test runs i = 1, 2, 3 and stops when 3 equals dataCount. With no children, the loop
            // is skipped and 0 is returned.
            if (i <= dataCount)
            {
                do
                {
                    added += this[i].AddSelectedNames(que);
                }
                while (i++ != dataCount);
            }
            return added;
        }

        public override int CompareTo(object obj)
        {
            GQDBsRootDataNode gQDBsRootDataNode = obj as GQDBsRootDataNode;
            // string.Compare is culture-sensitive, so sort order follows the current culture.
            return string.Compare(Text, gQDBsRootDataNode.Text);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe bool InData(string dts, BitArray flags, uint dll, uint* n)
        {
            // Scans children 1..dll and skips those whose bit at position n-1 is already set. The
            // first unflagged child whose Text equals dts is claimed by setting its bit, and *n
            // keeps its 1-based position. Duplicate names in later calls therefore match distinct
            // children. Example: dll = 3, flags {set, clear, clear}, and child 2 matches, so *n =
            // 2 and bit 1 is set. With no match the result is false and *n ends at dll. flags must
            // hold at least dll bits.
            bool found = false;
            if (dll > 0)
            {
                *n = 0u;
                do
                {
                    *n = (*n + 1);
                    if (!flags.Get((int)(*n - 1)))
                    {
                        GQDBsTypeNameDataNode gQDBsTypeNameDataNode = this[*n];
                        found = dts.CompareTo(gQDBsTypeNameDataNode.Text) == 0;
                        if (!found)
                        {
                            continue;
                        }
                        flags.Set((int)(*n - 1), true);
                    }
                    if (found)
                    {
                        break;
                    }
                }
                while (*n < dll);
            }
            return found;
        }

        private void InitInst(string text)
        {
            // _Expandable starts true and _ShowEmpty false.
            _QdsDBsRoot = text;
            _ShowEmpty = false;
            _Expandable = true;
        }
    }

    public partial class GQDBsTypeNameDataNode : GSysTreeDataNode, IComparable
    {
        private DBsU _u;

        private TypeId.QDaTy _datyid;

        private string _QdsType;

        private bool _Expandable;

        public override bool ShowInTree
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return true;
            }
        }

        public virtual DBsU Unit => _u;

        public virtual TypeId.QDaTy QDaTyId => _datyid;

        public override string Text => _QdsType;

        public virtual bool Expandable
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                _Expandable = value;
            }
        }

        [IndexerName("NameNodeAtn")]
        public GQDBsNameDataNode this[uint n]
        {
            get
            {
                return base[n] as GQDBsNameDataNode;
            }
        }

        public GQDBsTypeNameDataNode(string text, DBsU u, TypeId.QDaTy d)
        {
            bool flag = false;
            try
            {
                _QdsType = text;
                _u = u;
                _datyid = d;
                _Expandable = true;
                // The image-list key is "GObj" followed by the type text, and the tree image
                // indices are written into _ImgIndices.
                GSysString gSysString = new GSysString("GObj");
                gSysString.Concat(Text);
                Module1.GetImgL().GetTVImgIndices(gSysString, true, _ImgIndices);
                flag = true;
            }
            finally
            {
                // Disposes the node if any step above throws, including the image lookup.
                if (!flag)
                {
                    Dispose(true);
                }
            }
        }

        public override string ToString()
        {
            return Text;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool DropData(IDragDropSource dds, uint eff)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CanBeDropped(IDragDropSource dds, uint eff)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool DeleteData()
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool InData(GKName gname, BitArray flags, uint ll)
        {
            // Uses the same claim-by-flag scheme as the root's InData, matching children by
            // SameName, but the matched position is not returned.
            uint i = 0u;
            bool result = false;
            if (ll > 0)
            {
                do
                {
                    i++;
                    if (!flags.Get((int)(i - 1)))
                    {
                        result = this[i].SameName(gname);
                        if (!result)
                        {
                            continue;
                        }
                        flags.Set((int)(i - 1), value: true);
                    }
                    if (result)
                    {
                        break;
                    }
                }
                while (i < ll);
            }
            return result;
        }

        public unsafe uint AddSelectedNames(KQDBQue* que)
        {
            uint added = 0u;
            uint dataCount = DataCount;
            uint i = 1u;
            if (i <= dataCount)
            {
                // Counts only children whose AddSelectedName returns true; the root node adds
                // these counts across all type nodes.
                do
                {
                    if (this[i].AddSelectedName(que))
                    {
                        added++;
                    }
                }
                while (i++ != dataCount);
            }
            return added;
        }

        public override unsafe int CompareTo(object obj)
        {
            GQDBsTypeNameDataNode gQDBsTypeNameDataNode = obj as GQDBsTypeNameDataNode;
            // A non-type-node argument is reported through LogFatalError before the comparison.
            if (gQDBsTypeNameDataNode == null)
            {
                Module1.LogFatalError((DrareNoClassId)44565, 1, 0);
            }
            // string.CompareTo is culture-sensitive, like the root node's comparison.
            return Text.CompareTo(gQDBsTypeNameDataNode.Text);
        }
    }
}
