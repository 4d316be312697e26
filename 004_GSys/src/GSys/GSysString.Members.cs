using System;
using System.Globalization;

namespace GSys
{
   public partial class GSysString
   {
      /// <summary>Takes over the whole text of from.</summary>
      public GSysString Clone(GSysString from)
      {
         _s = from._s;
         return this;
      }

      /// <summary>True when b stands in this string at the 1-based position bgn.</summary>
      public bool EqualTo(string b, uint bgn)
      {
         return EqualTo(new GSysString(b), bgn);
      }

      /// <summary>
      /// Writes v with p decimals (trailing zeros removed when rtz) over the text from the 1-based
      /// position at, right-aligned in w characters when w is not 0. True unless the number needs
      /// more than w characters.
      /// </summary>
      public bool FormatAt(uint at, double v, uint w, uint p, bool rtz)
      {
         string f = v.ToString("F" + p.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
         if (rtz && f.IndexOf('.') >= 0)
         {
            f = f.TrimEnd('0').TrimEnd('.');
            if (f == "-0") f = "0";
         }
         return PutAt(at, f, w);
      }

      /// <summary>
      /// Writes the integer val over the text from the 1-based position at, right-aligned in w
      /// characters (zero-filled when zeros) when w is not 0.
      /// </summary>
      public bool FormatAt(uint at, int val, uint w, bool zeros)
      {
         string f = val.ToString(CultureInfo.InvariantCulture);
         if (zeros && w > 0 && f.Length < w)
            f = val < 0 ? "-" + Math.Abs((long)val).ToString(CultureInfo.InvariantCulture).PadLeft((int)w - 1, '0') : f.PadLeft((int)w, '0');
         return PutAt(at, f, w);
      }

      private bool PutAt(uint at, string f, uint w)
      {
         bool ok = w == 0 || f.Length <= w;
         if (w > 0 && f.Length < w) f = f.PadLeft((int)w);
         string s = _s ?? "";
         int start = (int)Math.Max(at, 1u) - 1;
         if (s.Length < start) s = s.PadRight(start);
         string tail = s.Length > start + f.Length ? s.Substring(start + f.Length) : "";
         _s = s.Substring(0, start) + f + tail;
         return ok;
      }

      /// <summary>
      /// 1-based position of b in this text, searching from position o; 0 when it is not there.
      /// </summary>
      public uint FindIn(GSysString b, uint o)
      {
         string s = _s ?? "";
         if (b == null || string.IsNullOrEmpty(b._s) || o < 1 || o > s.Length) return 0;
         int fi = s.IndexOf(b._s, (int)o - 1, StringComparison.Ordinal);
         return fi < 0 ? 0 : (uint)fi + 1;
      }

      /// <summary>
      /// This text is a list of names in slots of stepw characters (0: the width of the first
      /// name with its trailing spaces). Returns the 1-based slot, from slot start on, holding b
      /// (trimmed, case ignored); 0 when no slot does.
      /// </summary>
      public uint Index(GSysString b, uint stepw, uint start)
      {
         string s = _s ?? "";
         if (b == null) return 0;
         string k = (b._s ?? "").Trim();
         if (k.Length == 0) return 0;
         int w = (int)stepw;
         if (w == 0)
         {
            int sp = s.IndexOf(' ');
            if (sp <= 0) return 0;
            w = sp;
            while (w < s.Length && s[w] == ' ') w++;
         }
         int n = s.Length / w;
         for (int i = (int)Math.Max(start, 1u); i <= n; i++)
         {
            if (string.Compare(s.Substring((i - 1) * w, w).Trim(), k, StringComparison.OrdinalIgnoreCase) == 0)
               return (uint)i;
         }
         return 0;
      }

      /// <summary>
      /// The two characters of a descriptor code, low byte first: 0x4724 gives "$G".
      /// </summary>
      public static string DscString(int dsc)
      {
         char lo = (char)(dsc & 0xFF), hi = (char)((dsc >> 8) & 0xFF);
         return (lo == '\0' ? "" : lo.ToString()) + (hi == '\0' ? "" : hi.ToString());
      }
   }
}
