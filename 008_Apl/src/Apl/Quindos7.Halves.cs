using System.Text;
using DBs;
using GSys;

namespace Apl
{
    /// <summary>
    /// The static half of GString: copying text into the kernel's strings and names, and the kernel's
    /// box-drawing bytes (code page 437, 0xB0 to 0xDF), which read as the Unicode box characters.
    /// </summary>
    public partial class GString
    {
        static readonly Encoding Oem = Encoding.GetEncoding(437);
        static readonly Encoding Ansi = Encoding.GetEncoding(28591);

        /// <summary>The kernel's zero-terminated text.</summary>
        public unsafe GString(sbyte* s)
        {
            base.Value = s == null ? "" : new string(s);
        }

        public static unsafe uint ToKString(string s, KString* ks)
        {
            return Module1.GToKString(s ?? "", ks);
        }

        /// <summary>Puts s into the name part of kn; false for an empty name.</summary>
        public static unsafe bool ToKQName(string s, KQName* kn)
        {
            Module1.GToKString(s ?? "", (KString*)((byte*)kn + 12));
            return !string.IsNullOrEmpty(s);
        }

        /// <summary>A wildcard name keeps its pattern where a name keeps its name.</summary>
        public static unsafe bool ToKQWldName(string s, KQWldName* kn)
        {
            return ToKQName(s, (KQName*)kn);
        }

        static unsafe string BoxText(KString* s)
        {
            int p = *((int*)s + 4);
            int n = *((int*)s + 1);
            if (p == 0 || n <= 0)
                return "";
            byte* b = (byte*)p;
            char[] c = new char[n];
            for (int i = 0; i < n; i++)
            {
                byte x = b[i];
                c[i] = (x >= 0xB0 && x <= 0xDF) ? Oem.GetChars(new byte[] { x })[0] : Ansi.GetChars(new byte[] { x })[0];
            }
            return new string(c);
        }

        public unsafe void TranslateBoxChars(KString* s)
        {
            base.Value = BoxText(s);
        }

        public static unsafe string FromXtdBoxChars(KString* s)
        {
            return BoxText(s);
        }
    }

    public partial class GQByteAry
    {
        /// <summary>Zips s into ks; false when there was nothing to zip.</summary>
        public unsafe static bool ToZippedKBytes(string s, KString* ks)
        {
            GQByteAry a = new GQByteAry(9);
            uint n = a.Zip(s ?? "");
            a.ToBytes(ks);
            return n != 0;
        }

        /// <summary>Copies the bytes into zs (an empty array gives an empty string).</summary>
        public unsafe void ToBytes(KString* zs)
        {
            byte[] b = _Bytes ?? new byte[0];
            fixed (byte* p = b)
                KStrings.Set(zs, p, (uint)b.Length);
        }
    }
}
