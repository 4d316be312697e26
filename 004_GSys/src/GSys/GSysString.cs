/*
 * Wraps a mutable .NET string in a class whose character positions count from 1, and offers
 * trimming, searching, substring copying, quoting, comparison and token parsing on it. The only
 * instance state is _s; most members treat a null _s as empty, and many mutators return this so
 * that calls can be chained. Positional helpers such as Val, NewLen, Remove and Clone check their
 * ranges and report bad input through Module1.LogFatalError with a per-method code, and the
 * higher-level methods build on them. The Add* parsers read characters from a GStr cursor, let
 * Module1.ChType classify each one, and append the accepted run to _s.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CyveRio;

using System.Drawing.Drawing2D;

namespace GSys
{
   using CharKind = CharType;

   public partial class GSysString : IComparable
   {
      /// <summary>
      /// The trailing comments on PATTERNS name these members in the same order, one pattern per
      /// member.
      /// </summary>
      public enum GInputPatternType {None,Alphabetical,FileName,Integer,Decimal,Angle,AlphaNumeric1,AlphaNumeric2,
                                      Scientific,UnsignedInteger,UnsignedDecimal};

      public enum Errors {IsAtEoL=1,NoMatch,CLBrNoMatch,ALBrNoMatch,SLBrNoMatch,LBrNoMatch,DQtNoMatch,ApoNoMatch,
         ZeroLen,NotAtEoL,AtEoL,CharNotNum};

      /// <summary>
      /// Backing text for every member; the Value setter can store null, so most methods test for
      /// null before reading the length.
      /// </summary>
      private string _s;

      /// <summary>
      /// Holds the character set that RemQuotes strips from both ends.
      /// </summary>
      static private string _TrimQ = "\"";

      /// <summary>
      /// Anchored regular expressions, one per input kind. The non-verbatim literals turn \b into a
      /// literal backspace character, so most classes also accept backspace. Decimal allows one
      /// optional point, Angle two, and Scientific an optional E with sign and a single exponent
      /// digit from 1 to 9.
      /// </summary>
      public static string[] PATTERNS = new string[]{
         @"[\.]*$",                                  // None []
         "^[\ba-zA-Z]*$",                            // Alphabetical []
         "^[^\"^\\\\^\\/^:^\\*^\\?^<^>^\\|]*$",      // FileName []
         "^[-]?[\b0-9]*$",                           // Integer []
         "^[-]?[\b0-9]*\\.?[0-9]*$",                 // Decimal []
         "^[-]?[\b0-9]*\\.?[0-9]*\\.?[0-9]*$",       // Angle []
         "^[\bA-Za-z0-9_]*$",                        // AlphaNumeric1 [_]
         "^[\bA-Za-z0-9_,\\.\\+-]*$",                // AlphaNumeric2 [_]
         "^[-]?[\b0-9]*\\.?[0-9]*[E]?[+-]?[1-9]?$",  // Scientific []
         "^[\b0-9]*$",                               // UnsignedInteger []
         "^[\b0-9]*\\.?[0-9]*$"};                    // UnsignedDecimal []

      /// <summary>
      /// When xml is true, the text is run through XmlTrim, which trims blanks and strips one pair
      /// of enclosing double quotes.
      /// </summary>
      public GSysString(string b,bool xml)
      {
        _s = (b == null) ? "" : b;
        if (xml) XmlTrim();
      }
      public GSysString(string b)
      {
         _s = (b == null) ? "" : b;
      }
      
      public GSysString(GSysString b)
      {
         _s = (b == null) ? "" : b._s;
      }

      /// <summary>
      /// Reads bytes from b up to the first zero byte.
      /// </summary>
      public unsafe GSysString(byte* b)
      {
         _s = new string((sbyte*)b);
      }
      public GSysString()
      {
         _s = "";
      }
      
      /// <summary>
      /// Gives the same value as Len(), but as an int.
      /// </summary>
      public virtual int Length
      {
         get
         {
            return (_s == null) ? 0 :_s.Length;
         }
      }

      public string Value
      {
         get {return _s;}
         set {_s = value;}
      }

      /// <summary>
      /// Looks only at the first character, so "-x" passes while "e5" and an empty or null string
      /// fail.
      /// </summary>
      public static bool MaybeNumeric(string s)
      {
         bool rv = (s != null && s.Length>0);
         if (rv)
         {
            uint b = (uint)s[0];
            if (b < '0' || b > '9')
            {
               switch (b)
               {
               case '-':
               case '+':
               case '.':
                  break;
               default:
                  rv = false;
                  break;
               }
            }
         }
         return rv;
      }
      
      public static string DscName(int dsc)
      {
         return "Dsc" + GSysString.DscString(dsc);
      }
      
      /// <summary>
      /// Builds the same text as DscName, wrapped in a new instance.
      /// </summary>
      public static GSysString GDscName(int dsc)
      {
         return new GSysString("Dsc" + GSysString.DscString(dsc));
      }

      /// <summary>
      /// Returns the text at the clipboard as a .NET string
      /// </summary>
      public static string FromClipBoard()
      {
         // Stays null when the clipboard holds no text format, so callers get null rather than an
         // empty string.
         string text=null;
         IDataObject iData=Clipboard.GetDataObject();
         if(iData.GetDataPresent(DataFormats.Text))
         {
            text=iData.GetData(DataFormats.Text).ToString();
         }
         return text;
      }

      /// <summary>
      /// For one character the result is its code times 256 plus the code of '$'; "A" gives
      /// 65*256+36 = 16676. For two characters the first is the low byte and the second the high
      /// one; "AB" gives 65 + 66*256 = 16961. Any other length returns 0.
      /// </summary>
      public int IntDsc()
      {
         int rv = 0;
         if (_s != null)
         {
            switch (_s.Length)
            {
            case 1:
               rv = (int)NthChar(1) * 256 + '$';
               break;

            case 2:
               {
                  int c2 = (int)NthChar(2);
                  rv = ((int)NthChar(1)) + c2 * 256;
               }
               break;
            }
         }
         return rv;
      }

      public uint Len()
      {
         int rv = 0;
         if (_s != null)
         {
            rv = _s.Length;
         }
         return (uint)rv;
      }

      public bool LenIs0()
      {
         return ((_s == null) || (_s.Length == 0)) ? true : false;
      }
      
      public bool LenNot0()
      {
         return ((_s == null) || (_s.Length == 0)) ? false : true;
      }
      
      /// <summary>
      /// Returns the 1-based i-th character. With i of 0 or past the end, error 4 is logged before
      /// the index is used.
      /// </summary>
      public unsafe uint Val(uint i)
      {
         if ((i <= 0) || 
            ((_s == null) ? (i > 0) : (i > _s.Length)))
         {
            Module1.LogFatalError(DrareNoClassId.mtwzidGSysString,4,0);
         }
         return _s[(int)i-1];
      }
      

      /// <summary>
      /// Only shortens. A larger nl logs error 5, an equal one does nothing, and a smaller one
      /// removes positions nl+1 through the end; "hello" with nl 2 runs Remove(3,5) and leaves
      /// "he".
      /// </summary>
      public unsafe void NewLen(uint nl)
      {
         if (_s == null)
         {
            if (nl != 0)
            {
               Module1.LogFatalError(DrareNoClassId.mtwzidGSysString,5,0);
            }
         }
         else
         {
            uint cl = (uint)_s.Length;

            if (nl >= cl)
            {
               if (nl > cl)
               {
                  Module1.LogFatalError(DrareNoClassId.mtwzidGSysString,5,0);
               }
            }
            else
            {
               Remove(nl+1,cl);
            }
         }
      }
      
      public void ClearChars()
      {
         _s = "";
      }
      
      /// <summary>
      /// Behaves exactly like NewLen but reports error code 6.
      /// </summary>
      public unsafe void ReSize(uint nl)
      {
         if (_s == null)
         {
            if (nl != 0)
            {
               Module1.LogFatalError(DrareNoClassId.mtwzidGSysString,6,0);
            }
         }
         else
         {
            uint cl = (uint)_s.Length;

            if (nl >= cl)
            {
               if (nl > cl)
               {
                  Module1.LogFatalError(DrareNoClassId.mtwzidGSysString,6,0);
               }
            }
            else
            {
               Remove(nl+1,cl);
            }
         }
      }
      
      
      public unsafe uint FirstChar()
      {
         return (_s != null && _s.Length>0) ? Val(1) : (uint)0;
      }
      
      /// <summary>
      /// Positions past the end give 0 instead of an error.
      /// </summary>
      public unsafe uint NthChar(uint n)
      {
         uint cl = (_s == null) ? 0 : (uint)_s.Length;
         return (n <= cl) ? Val(n) : (uint)0;
      }
      
      public unsafe uint LastChar()
      {
         return (_s != null && _s.Length>0) ? Val((uint)_s.Length) : (uint)0;
      }
      
      public unsafe bool FirstIs(uint ic)
      {
         return ic == FirstChar();
      }
      
      public unsafe bool LastIs(uint ic)
      {
         return ic == LastChar();
      }
      
      /// <summary>
      /// Extends the string with spaces when i is past its end and then splices chr in. For "ab"
      /// with i 4, Fill(3,4,' ') gives "ab  " with fl 4, and the i == fl branch yields "ab x". For
      /// "abcd" with i 2, the middle branch keeps "a", adds chr, then keeps "cd".
      /// </summary>
      public unsafe void SetNthChar(uint i, string chr)
      {
         if (i <= 0 || chr.Length != 1)
         {
            Module1.LogFatalError(DrareNoClassId.mtwzidGSysString,1,0);
         }
         
         uint fl;
         uint cl = (_s == null) ? 0 : (uint)_s.Length;
         fl = cl;
         if (i > cl)
         {
            fl = Fill(cl+1,i,' ');
         }

         if (i == 1)
         {
            // The first position needs its own branch so that no empty prefix is taken.
            _s = chr + _s.Substring(1, (int)(fl - 1));
         }
         else
         {
            if (i == fl)
            {
               _s = _s.Substring(0,(int)(fl - 1))+chr;
            }
            else
            {
               _s = _s.Substring(0,(int)(i - 1))+chr+_s.Substring((int)(i), (int)(fl - i));
            }
         }
      }
      
      /// <summary>
      /// The *OrSpa variants return a space code where the plain forms return 0, for an empty
      /// string or a position past the end.
      /// </summary>
      public unsafe uint FirstCharOrSpa()
      {
         return (_s != null && _s.Length>0) ? Val(1) : (uint)' ';
      }
      
      public unsafe uint NthCharOrSpa(uint n)
      {
         uint cl = (_s == null) ? 0 : (uint)_s.Length;
         return (n <= cl) ? Val(n) : (uint)' ';
      }
      
      public unsafe uint LastCharOrSpa()
      {
         return (_s != null && _s.Length>0) ? Val((uint)_s.Length) : (uint)' ';
      }
      
      public unsafe uint FillSpa(uint at,uint end)
      {
         return Fill(at,end,' ');
      }

      /// <summary>
      /// An at of 0 means the position just after the end. If at is inside the string, the text is
      /// first cut to at characters, then right-padded with ic up to end. "abcdef" with
      /// Fill(3,5,'*') becomes "abc" and then "abc**", and the result is the new length, 5.
      /// </summary>
      public unsafe uint Fill(uint at,uint end,uint ic)
      {
         uint cl = (_s == null)? 0 : (uint)_s.Length;
         uint at_r = (at > 0) ? at : (cl + 1);
         if (at_r < cl)
         {
            NewLen(at_r);
         }
         if (end >= at_r)
         {
            _s = _s.PadRight((int)end,(char)ic);
         }
         return (_s == null) ? 0 : (uint)_s.Length;
      }
      
      public unsafe uint AssignFromPointer(byte *b)
      {
         _s = new string((sbyte*)b);
         return (uint)((_s == null) ? 0 : _s.Length);
      }
      
      /// <summary>
      /// Bytes are read up to the first zero byte, as in the byte* constructor.
      /// </summary>
      public unsafe void Append(byte *b)
      {
         _s = _s + new string((sbyte*)b);
      }
      public void Append(GSysString b)
      {
         string bs = b._s;
         _s = _s + bs;
      }
      public void Append(string b)
      {
         _s = _s + b;
      }
      
      /// <summary>
      /// Unlike the four-argument overload, this one does not clear _s before calling FormatAt, and
      /// it passes true for rtz.
      /// </summary>
      public bool Format(double v, uint w,uint p)
      {
         return FormatAt(1,v,w,p,true);
      }
      public bool Format(double v, uint w,uint p, bool rtz)
      {
         _s="";
         return FormatAt(1,v,w,p,rtz);
      }
      public bool Format(int val)
      {
         return FormatAt(1,val,0,false);
      }
      
      public bool FormatUi(uint val)
      {
         return FormatAt(1,(int)val,0,false);
      }


      /// <summary>
      /// Both null also returns false, so two missing strings never count as equal.
      /// </summary>
      public static bool AreEqual(GSysString a, GSysString b)
      {
         return ((a != null) && (b != null) && (a._s == b._s));
      } 
      public bool Equals(string b)
      {
         return _s == b;
      } 

      /// <summary>
      /// Finds the length of the zero-terminated byte string by walking to its terminator; a null
      /// pointer gives length 0. Both lengths then go to Module1.StringCompare.
      /// </summary>
      public virtual unsafe int Compare(byte* b)
      {
         byte* bp = b;
         if (bp != null)
         {
            if (*bp != '\0')
            {
               do
               {
                  bp++;
               }
               while (*(bp) != '\0');
            }
         }
         uint bl = (uint)((bp == null)? 0: ((byte*)bp-b));

         uint al = (_s == null)? 0: (uint)_s.Length;
         return Module1.StringCompare(_s,al,(byte*)b,bl);
      }

      public virtual int Compare(GSysString b)
      {
         return Compare(0,b,0);
      }
      
      /// <summary>
      /// An inal or inbl of 0 stands for that string's full length, which is how
      /// Compare(GSysString) compares everything.
      /// </summary>
      public virtual int Compare(uint inal, GSysString b, uint inbl)
      {
         uint al = (inal != 0) ? inal : (uint)((_s == null)? 0: (uint)_s.Length);
         uint bl = (inbl != 0) ? inbl : (uint)((b._s == null)? 0: (uint)b._s.Length);
         return Module1.StringCompare(_s,al,b._s,bl);
      }
      
      public virtual unsafe int CompareNoCase(byte* b)
      {
         byte* bp = b;
         if (bp != null)
         {
            if (*bp != '\0')
            {
               do
               {
                  bp++;
               }
               while (*(bp) != '\0');
            }
         }
         uint bl = (uint)((bp == null)? 0: ((byte*)bp-b));

         uint al = (_s == null)? 0: (uint)_s.Length;
         // Only bl bytes are decoded, using code page 28591, so that both sides can be uppercased
         // as .NET strings before comparing.
         string bs = (b == null) ? "" : new string((sbyte*)b, 0, (int)bl, System.Text.Encoding.GetEncoding(28591));
         return Module1.StringCompare((_s == null) ? null : _s.ToUpper(),al,bs.ToUpper(),bl);
      }
      
      public virtual int CompareNoCase(GSysString b)
      {
         uint al = (_s == null)? 0: (uint)_s.Length;
         uint bl = (b._s == null)? 0: (uint)(b._s.Length);
         return Module1.StringCompare((_s == null) ? null : _s.ToUpper(),al,(b._s == null) ? null : b._s.ToUpper(),bl);
      }
      
      // first node is node 1; also
      // GSysString b = a.NthNode(2,':');
      public GSysString NthNode(uint n, char sep)
      {
         // Walks separators until the n-th field starts. "a:b:c" with n 2 stops at i 2 with nsi 2
         // and nei 3, which yields "b". Asking for a field past the last one, or n 0, leaves i
         // unequal to n and returns null; an empty field such as the second one in "a::c" returns
         // an empty instance.
         uint i = 0;
         int nsi = 0, nei;
         GSysString rv = null;
         do
         {
            ++i;
            nei = _s.IndexOf(sep,nsi);
            if (i >= n ||
               nei < 0)
            {
               break;
            }
            nsi = nei+1;
         }
         while (true);
         
         if  (i == n)
         {
            if (nei < 0)
            {
               // The last field has no closing separator, so it runs to the end of the text.
               nei = (_s == null)? 0: _s.Length;
            }
            int li = nei - nsi;
            if (li > 0)
            {
               rv = new GSysString(_s.Substring(nsi,li));
            }
            else
            {
               rv = new GSysString();
            }
         }
         return rv;
      }

      /// <summary>
      /// Each character is masked to 7 bits and compared with a space, so control codes and chars
      /// such as 0xA0 (0xA0 &amp; 0x7f = 0x20) count as blank. For "  ab" the scan stops at i 3, l
      /// is 2, and Remove(1,2) leaves "ab". An all-blank string is emptied.
      /// </summary>
      public GSysString TrimLeft()
      {
         if (_s != null)
         {
            uint cl = (uint)_s.Length;
            if (cl > 0)
            {
               uint i = 0;
               uint  c;
               do
               {
                  ++i;
                  c = (Val(i) & 0x7f);
               }
               while (i < cl && c <= ' ');
               
               uint l;
               if (c <= ' ')
               {
                  l = i;
               }
               else
               {
                  l = i-1;
               }
               if (l > 0)
               {
                  Remove(1,l);
               }
            }
         }
         return this;
      }
      /// <summary>
      /// Returns and applies the length left after dropping trailing characters whose masked code
      /// is at most a space.
      /// </summary>
      public uint TrimRight()
      {
         uint p,rv;
         rv = p = TrimCharLen(' ');
         NewLen(p);
         return rv;
      }
      /// <summary>
      /// Drops only trailing characters whose masked code is 31 or less, so ordinary spaces stay.
      /// </summary>
      public uint TrimCtrl()
      {
         uint p,rv;
         rv = p = TrimCharLen(31);
         NewLen(p);
         return rv;
      }
      /// <summary>
      /// The right side is trimmed before the left, so TrimLeft works on the shorter string.
      /// </summary>
      public uint Trim()
      {
         if  (_s != null && ((uint)_s.Length) > 0)
         {
            uint p;
            p = TrimCharLen(' ');
            NewLen(p);
            TrimLeft();
         }
         return (uint)((_s == null)? 0: _s.Length);
      }
 
      /// <summary>
      /// Trimming first lets blanks outside the quotes be removed before RemQuote checks the first
      /// and last characters.
      /// </summary>
      public uint XmlTrim()
      {
         Trim();
         RemQuote((uint)'\"');
         return (uint) ((_s == null) ? 0 : _s.Length);
      }

      /// <summary>
      /// Computes the length without changing _s. For "ab \t" with ch ' ', the scan drops the tab
      /// (9) and the space and stops at 'b', giving 2. If every character is at most ch, the loop
      /// reaches i 1 and the result is 0.
      /// </summary>
      public uint TrimCharLen(uint ch)
      {
         uint rv_l = (_s == null)? 0 : (uint)_s.Length;
         if (rv_l > 0)
         {
            uint i = rv_l + 1;
            uint c;
            do
            {
               --i;
               c = (Val(i) & 0x7f);
            }
            while (i > 1 && c <= ch);

            if (c <= ch)
            {
               rv_l = i - 1;
            }
            else
            {
               rv_l = i;
            }
         }
         return rv_l;
      }
      
      public uint TrimLen()
      {
         return TrimCharLen(' ');
      }

      public uint TrimCtrlLen()
      {
         return TrimCharLen(31);
      }
      
      /// <summary>
      /// Unlike TrimCharLen, only characters whose masked code is exactly a space are dropped, so a
      /// trailing tab counts toward the length.
      /// </summary>
      public uint TrimSpaLen()
      {
         uint rv_l = (_s == null)? 0 : (uint)_s.Length;
         if (rv_l > 0)
         {
            uint i = rv_l + 1;
            uint c;
            do
            {
               --i;
               c = (Val(i) & 0x7f);
            }
            while (i > 1 && c == ' ');

            if (c == ' ')
            {
               rv_l = i - 1;
            }
            else
            {
               rv_l = i;
            }
         }
         return rv_l;
      }
      /// <summary>
      /// Tabs and other control codes count as spaces here, and an empty string also returns true.
      /// </summary>
      public bool AllSpa()
      {
         return TrimCharLen(' ') == 0;
      }
      public bool NotAllSpa()
      {
         return (TrimCharLen(' ') != 0);
      }
      
      /// <summary>
      /// Drops the last character; a one-character or empty string becomes "".
      /// </summary>
      public GSysString DecStrLen()
      {
         uint l = (_s == null) ? 0 : (uint)_s.Length;
         if (l > 1)
         {
            _s = _s.Substring(0,(int)l - 1);
         }
         else
         {
            _s = "";
         }
         return this;
      }
      
      /// <summary>
      /// Keeps the first at-1 characters, so position at and everything after it go. An at past the
      /// end leaves the text alone, and an at of 0 makes at-1 wrap to uint.MaxValue, which NewLen
      /// reports as error 5.
      /// </summary>
      public GSysString TruncateAt(uint  at)
      {
         uint l = (_s == null)? 0 : (uint)_s.Length;
         if (at <= l)
         {
            NewLen(at-1);
         }
         return this;
      }

      /// <summary>
      /// Keeps the first at characters.
      /// </summary>
      public GSysString TruncAfter(uint  at)
      {
         uint bi = at+1;
         uint l = (_s == null)? 0 : (uint)_s.Length;
         if (bi <= l)
         {
            NewLen(bi-1);
         }
         return this;
      }
      
      public unsafe GSysString Concat(byte *rsd)
      {
         _s = _s + new string((sbyte*)rsd);
         return this;
      }
      
      public GSysString Concat(string rsd)
      {
         _s = _s + rsd;
         return this;
      }
      
      public GSysString Concat(GSysString rsd)
      {
         string bs = rsd._s;
         _s = _s + bs;
         return this;
      }
      
      public GSysString Clone(GSysString from, uint bgn)
      {
         uint from_l = (from._s == null) ? 0 : (uint)from._s.Length;
         return Clone(from, bgn, from_l);
      }
      /// <summary>
      /// Copies the inclusive 1-based range bgn..end of from into this instance. "hello" with bgn 2
      /// and end 4 gives Substring(1,3), which is "ell". A bad range logs error 2.
      /// </summary>
      public unsafe GSysString Clone(GSysString from, uint bgn, uint end)
      {
         uint from_l = (from._s == null) ? 0 : (uint)from._s.Length;
         if (bgn < 1 || end < bgn || end > from_l)
         {
            Module1.LogFatalError(DrareNoClassId.mtwzidGSysString,2,0);
         }
         _s = from._s.Substring((int)(bgn-1),(int)(end-bgn+1));
         return this;
      }

      public GSysString CloneSec(GSysString from, uint bgn)
      {
         uint from_l = (from._s == null) ? 0 : (uint)from._s.Length;
         return CloneSec(from, bgn, from_l);
      }
      
      /// <summary>
      /// An end of 0 or past the end is clamped to from's length, and an empty source or bgn past
      /// end gives "". bgn itself is not clamped, so 0 still reaches Clone's range check.
      /// </summary>
      public GSysString CloneSec(GSysString from, uint bgn, uint end)
      {
         uint from_l = (from._s == null) ? 0 : (uint)from._s.Length;
         uint e = (end > 0 && end < from_l) ? end : from_l;
         _s = "";
         if (bgn <= e && from_l>0)
         {
            Clone(from, bgn, e);
         }
         return this;
      }
      
      /// <summary>
      /// A bgn of 0 or less becomes 1, but end is passed through unchanged, so an end past from's
      /// length reaches Clone's range check.
      /// </summary>
      public GSysString CloneSeg(GSysString from, int bgn, int end)
      {
         uint from_l = (from._s == null) ? 0 : (uint)from._s.Length;
         _s = "";
         int rb = (bgn <= 0) ? 1 : bgn;
         if (rb <= end  && from_l>0)
         {
            Clone(from, (uint)rb, (uint)end);
         }
         return this;
      }
      
      /// <summary>
      /// Deletes the inclusive 1-based range bgn..end. For "abcdef" with Remove(2,3), l is 3 and
      /// the result is "a" + "def", which is "adef". The cases split on whether a prefix or suffix
      /// remains, so no zero-length pieces are concatenated. A bad range logs error 7.
      /// </summary>
      public unsafe GSysString Remove(uint bgn, uint end)
      {
         uint cl = (_s == null) ? 0 : (uint)_s.Length;
         if (bgn < 1 || end < bgn || end > cl)
         {
               Module1.LogFatalError(DrareNoClassId.mtwzidGSysString,7,0);
         }
            
         uint l = cl - end;
         if (l == 0)
         {
            if (bgn > 1)
            {
               _s = _s.Substring(0,(int)bgn-1);
            }
            else 
            {
               _s = "";
            }
         } 
         else
         {
            if (bgn>1)
            {
               _s = _s.Substring(0,(int)bgn-1)+
               _s.Substring((int)end,(int)l);
            }
            else
            {
               _s = _s.Substring((int)end,(int)l);
            }
         }
         return this;
      }
      
      public GSysString MakeLower()
      {
         _s = _s.ToLower();
         return this;
      }
      public GSysString MakeUpper()
      {
         _s = _s.ToUpper();
         return this;
      }
      
      public bool RemLastIchr(uint c)
      {
         bool rv = (c == LastChar());
         if (rv) DecStrLen();
         return rv;
      }
      
      public void AddQuotes()
      {
         string q = "\"";
         _s = q + _s + q;
      }
      public void AddApos()
      {
         string q = "'";
         _s = q + _s + q;
      }
      public void AddBrackets()
      {
         _s =  "(" + _s + ")";
      }
      public void AddQuotesIfN()
      {
         // Wraps only when the text does not already start with the quote and the DbsManager's
         // IsEnumOfStrings returns true for it.
         if ((FirstChar() != '\"')
            && (Module1.GetDbsManager().IsEnumOfStrings(_s)) 
            )
         {
            string q = "\"";
            _s = q + _s + q;
         }
      }
      public void AddAposIfN()
      {
         if ((FirstChar() != '\'')
            && (Module1.GetDbsManager().IsEnumOfStrings(_s)) 
            )
         {
            string q = "'";
            _s = q + _s + q;
         }
      }
      public void AddBracketsIfN()
      {
         if ((FirstChar() != '(')
            && (Module1.GetDbsManager().IsEnumOfStrings(_s)) 
            )
         {
            _s =  "(" + _s + ")";
         }
      }
      /// <summary>
      /// String.Trim removes every leading and trailing double quote, whether or not they pair up,
      /// so "\"\"a\"" becomes "a". The result reports whether the length changed.
      /// </summary>
      public bool RemQuotes()
      {
         uint l = (uint)_s.Length;

         _s = _s.Trim(_TrimQ.ToCharArray());
        
         return _s.Length != l;
      }
      /// <summary>
      /// Strips one matching pair only when both ends equal c and there are at least two
      /// characters; the last character goes first so Remove(1,1) still finds the opening one at
      /// position 1.
      /// </summary>
      public bool RemQuote(uint c)
      {
         bool rv = (c == LastChar());
         if (rv && _s != null && (uint)_s.Length>1) 
         {
            rv = FirstChar() == c;
            if (rv) 
            {
               DecStrLen();
               Remove(1,1);
            }
         }
         return rv;
      }
      public bool RemApos()
      {
         bool rv = (39 == LastChar());
         if (rv && _s != null && (uint)_s.Length>1) 
         {
            rv = (FirstChar() == '\'');
            if (rv) 
            {
               DecStrLen();
               Remove(1,1);
            }
         }
         return rv;
      }
      public bool RemBrackets()
      {
         bool rv = (')' == LastChar());
         if (rv && _s != null && (uint)_s.Length>1) 
         {
            rv = FirstChar() == '(';
            if (rv) 
            {
               DecStrLen();
               Remove(1,1);
            }
         }
         return rv;
      }
      /// <summary>
      /// Trailing blanks are cut before the test, so "a , " becomes "a ," and then "a "; any blank
      /// before the comma remains.
      /// </summary>
      public bool RemLastCma()
      {
         uint sl = TrimCharLen(' ');
         NewLen(sl);
         bool rv = (',' == LastChar());

         if (rv) DecStrLen();
         return rv;
      }
      /// <summary>
      /// sl is the position of the last non-blank character. If that is '&amp;', TruncateAt(sl)
      /// keeps sl-1 characters, so "x &amp;  " becomes "x ".
      /// </summary>
      public bool RemLastAps()
      {
         uint sl = TrimCharLen(' ');
         bool rv = (sl != 0 && NthChar(sl) == '&');
         if (rv)
         {
            TruncateAt(sl);
         }
         return rv;
      }
      
      /// <summary>
      /// Counts occurrences of c cut to 16 bits, restarting each IndexOf one place after the
      /// previous hit; "a,b,,c" with ',' gives 3.
      /// </summary>
      public uint CountChar(uint c)
      {
         int i;
         uint rv = 0;
         string d = _s; 
         uint cu16 = (ushort)c;
         i = d.IndexOf((char)cu16,0);
         if (i >= 0)
         {
            do
            {
               rv++;
               d = _s;
               i = d.IndexOf((char)cu16,i+1);
            }
            while (i >= 0);
         }
         return rv;
      }
      
      /// <summary>
      /// search for substring b, must be exact,
      /// bgn and end are TStr like values
      /// that is first char is numbered 1.
      /// </summary>
      public unsafe bool Find(GSysString b,uint* bgn,uint* end,uint ofs)
      {
         // Returns false without touching bgn and end when ofs is past the end. Otherwise they are
         // first set to 0, and a match sets them to its inclusive 1-based span; "hello world"
         // searched for "wor" from 1 gives bgn 7 and end 9. An empty or null b gives false.
         bool rv;

         uint ts_l = (_s == null) ? 0 : (uint)_s.Length;
         rv = (ofs<=ts_l);
         if (rv)
         {
            *bgn = 0;
            *end = 0;
            uint b_l = 0;

            if (b._s != null)
            {
              b_l = (uint)b._s.Length;
              rv = b_l > 0; 
            }
            else rv = false;

            if (rv)
            {
               int fi = _s.IndexOf(b._s,(int)ofs - 1);
               rv = fi >= 0;
               if (rv)
               {
                  *bgn = (uint)fi + 1;
                  *end = (uint)(b_l + fi);
               }
            }
         }
         return rv;
      }
      
      public unsafe uint FindIn(byte *inb, uint o)
      {
         GSysString b = new GSysString(inb);
         return FindIn(b,o);
      }

      public uint Index(GSysString b, uint stepw)
      {
         return Index(b,stepw,1);
      }

      /// <summary>
      /// find first occurrence of character c, initial index 1,
      /// return 1-based index
      /// </summary>
      public uint FindChar(uint c)
      {
         return FindChar(c,1);
      }
      /// <summary>
      /// Scans from 1-based ofs; the loop stops on the last character, so the final vl test decides
      /// whether a match was found.
      /// </summary>
      public uint FindChar(uint c, uint ofs)
      {
         uint l = (_s == null) ? 0 : (uint)_s.Length;
         uint rv = 0;
         if (l > 0 && l >=ofs)
         {
            uint i = ofs - 1; 
            uint vl;
            
            do
            {
               ++i;
               vl = Val(i);
            }
            while (i < l && vl != c);
            if (vl == c)
            {
               rv = i;
            }
         }
         return rv;
      }
      /// <summary>
      /// Returns the 1-based position of the first character at or after ofs that differs from c,
      /// or length+1 when there is none; "  ab" with ' ' from 1 gives 3, and "   " gives 4.
      /// </summary>
      public uint FindCharNot(uint c, uint ofs)
      {
         uint l = (_s == null) ? 0 :(uint)_s.Length;
         uint rv = l + 1;
         if (l > 0 && l >=ofs)
         {
            uint i = ofs - 1; 
            uint vl;
            
            do
            {
               ++i;
               vl = Val(i);
            }
            while (i < l && vl == c);
            if (vl != c)
            {
               rv = i;
            }
         }
         return rv;
      }
      /// <summary>
      /// Compares each character's low 7 bits with c, so c should itself be below 128 to ever
      /// match.
      /// </summary>
      public uint FindChar7(uint c, uint ofs)
      {
         uint l = (_s == null) ? 0 :(uint)_s.Length;
         uint rv = 0;
         if (l > 0 && l >=ofs)
         {
            uint i = ofs - 1; 
            uint vl;
            
            do
            {
               ++i;
               vl = (Val(i) & 0x7f);
            }
            while (i < l && vl != c);
            if (vl == c)
            {
               rv = i;
            }
         }
         return rv;
      }
      /// <summary>
      /// A positive i counts occurrences from the front and a negative one from the back, returning
      /// the 1-based position of the |i|-th, or 0. "a,b,c,d" with ',' gives 4 for i 2 and 6 for i
      /// -1.
      /// </summary>
      public uint FindNthChar(uint c, int i)
      {
         uint l = (_s == null) ? 0 : (uint)_s.Length;
         uint rv = 0;
         if (l > 0 && i != 0)
         {
            uint x=0;
            bool b;
            bool q;
            if (i > 0)
            {
               do
               {
                  ++x;
                  q = (Val(x) == c);
                  b = (x < l);
                  if (q) 
                  {
                     --i;
                     b = b && (i > 0);
                  }
               }
               while (b);
            }
            else
            {
               x = l+1;
               do
               {
                  --x;
                  q = (Val(x) == c);
                  b = (x > 1);
                  if (q) 
                  {
                     ++i;
                     b = b && (i < 0);
                  }
               }
               while (b);
            }
            // q holds the test for the last position examined; with i back at 0 the loop stopped
            // on the wanted occurrence, not when it simply ran out of characters.
            if (q && i == 0)
            {
               rv = x;
            }
         }
         return rv;
      }

      /// <summary>
      /// Search through string, from end to front, looking for first occurrence 
      /// of character c. The 1-based index of that occurrence is returned; if the string
      /// is empty or c is not found, 0 is returned.
      /// </summary>
      public uint FindCharRev(uint c)
      {
         uint l = (_s == null) ? 0 : (uint)_s.Length;
         uint rv = 0;
         if (l > 0)
         {
            uint i = l + 1;
            uint vl;
            do
            {
               --i;
               vl = Val(i);
            }
            while (i > 1 && vl != c);
            if (vl == c)
            {
               rv = i;
            }
          }
         return rv;
      }

      /// <summary>
      /// Counts matches in positions ofs through the end; an ofs past the end gives 0.
      /// </summary>
      public uint HowMany(uint c, uint ofs)
      {
         uint l = (_s == null) ? 0 : (uint)_s.Length;
         uint rv = 0;
         uint i=ofs;
         if (ofs <= l)
         {
            do
            {
               if (Val(i)==c)
               {
                  ++rv;
               }
               ++i;
            }
            while (i <= l);
         }
         return rv;
      }
      /// <summary>
      /// Searches a node for the first element which is not the character 'c'
      /// </summary>
      public uint FirstNot(uint c, uint ofs)
      {
         uint l = (_s == null) ? 0 : (uint)_s.Length;
         uint rv = 0;
         if (l > 0 && l >=ofs)
         {
            uint i = ofs - 1; 
            uint vl;
            
            do
            {
               ++i;
               vl = Val(i);
            }
            while (i < l && vl == c);
            if (vl != c)
            {
               rv = vl;
            }
         }
         return rv;
      }
      public bool IsYes()
      {
         // Reads the first character not equal to code 32; an empty string or one made only of
         // such characters yields 0, so the result is false.
         uint c = FirstNot(32,1);
         switch (c)
         {
         case 'Y' :
         case 'y' :
            return true;
         default  :
            return false;
         }
      }
      public bool IsNo()
      {
         uint c = FirstNot(32,1);
         switch (c)
         {
         case 'N' :
         case 'n' :
            return true;
         default  :
            return false;
         }
      }
      /// <summary>
      /// IsTrue and IsFalse each accept a digit and the first letters of the yes/no and true/false
      /// words in either case. Any other text makes both false.
      /// </summary>
      public bool IsTrue()
      {
         uint c = FirstNot(32,1);
         switch (c)
         {
         case '1' :
         case 'Y' :
         case 'y' :
         case 'T' :
         case 't' :
            return true;
         default  :
            return false;
         }
      }
      public bool IsFalse()
      {
         uint c = FirstNot(32,1);
         switch (c)
         {
         case '0' :
         case 'N' :
         case 'n' :
         case 'F' :
         case 'f' :
            return true;
         default  :
            return false;
         }
      }

      public unsafe bool EqualTo(byte *b, uint bgn)
      {
         GSysString other = new GSysString(b);
         return EqualTo(other,bgn);
      }



      /// <summary>
      /// does this string contain substring b
      /// started at position bgn, bgn indices are 1-based
      /// </summary>
      public bool   EqualTo(GSysString b, uint bgn)
      {
         bool rv;
         uint sl = (_s == null) ? 0 : (uint)_s.Length;
         uint bl = (b._s == null) ? 0 : (uint)(b._s.Length);
         rv = (bgn + bl - 1 <= sl);
         if (rv)
         {
            rv = _s.IndexOf(b._s,(int)bgn-1) == (bgn-1);
         }

         return rv;
      }

      public unsafe bool MatchesPrefix(byte* b)
      {
         return MatchesPointerAt(b,0,1);
      }
      
      /// <summary>
      /// With lmax 0 this is an exact EqualTo at bgn. Otherwise ca is the smaller of lmax and the
      /// longer of the two lengths, and characters are compared pairwise with a space standing in
      /// past either end. So "AB" against "AB " with lmax 5 compares three pairs and matches. The
      /// do-while always compares at least one pair.
      /// </summary>
      public unsafe bool MatchesPointerAt(byte* b, uint lmax, uint bgn)
      {
         bool rv;
         if (lmax <= 0)
         {
            GSysString B = new GSysString(b);
            rv = this.EqualTo(B,bgn);
         }
         else
         {
            uint ca,i;
            byte *bp;
            uint c,cb,ss;
            uint ll;
            uint sl = (_s == null) ? 0 : (uint)_s.Length;
            
            uint bl;
            if (b != null)
            {
               bp = b;
               if (*bp != '\0')
               {
                  do
                  {
                     bp++;
                  }
                  while (*(bp) != '\0');
               }
               bl = (uint)((bp == null)? 0: ((byte*)bp-b));
            }
            else 
            {
               bl = 0;
            }
            i = bgn-1;
            ss = 0;

            if (sl <= bl)
            {
               ll = bl;
            }
            else
            {
               ll = sl;
            }

            if (ll<lmax)
            {
               ca = ll;
            }
            else
            {
               ca = lmax;
            }

            do
            {
               i = i + 1;
               if (i > sl)
               {
                  c = 0x20;
               }
               else
               {
                  c = Val(i);
               }
               ss = ss+1;
               if (ss > bl)
               {
                  cb = 0x20;
               }
               else
               {
                  cb = *((byte*)b+ss-1);
               }
               rv= c==cb;
            }
            while (rv  && (ss < ca));
         }
            return rv;
      }
      
      /// <summary>
      /// Every Apn* method appends its characters and returns the new length.
      /// </summary>
      public uint ApnChr(uint c)
      {
         string s = new string((char)c,1);
         string r = _s + s;
         _s = r;
         
         return (uint)((r == null)? 0:_s.Length);
      }
      
      public uint ApnCma()
      {
         string s = new string(',',1);
         string r = _s + s;
         _s = r;
         
         return (uint)((r == null)? 0:_s.Length);
      }
      public uint ApnLBr()
      {
         string s = new string('(',1);
         string r = _s + s;
         _s = r;
         
         return (uint)((r == null)? 0:_s.Length);
      }
      public uint ApnRBr()
      {
         string s = new string(')',1);
         string r = _s + s;
         _s = r;
         
         return (uint)((r == null)? 0:_s.Length);
      }
      public uint ApnSpa()
      {
         string s = new string(' ',1);
         string r = _s + s;
         _s = r;
         
         return (uint)((r == null)? 0:_s.Length);
      }
      public uint ApnCmaSpa()
      {
         string r = _s+", ";
         _s = r;
         
         return (uint)((r == null)? 0:_s.Length);
      }
      public uint ApnCRLF()
      {
         string s = new string('\r',1);
         _s = _s + s;
         s = new string('\n',1);
         string r = _s + s;
         _s = r;
         
         return (uint)((r == null)? 0:_s.Length);
      }
      public uint ApnBSl()
      {
         string s = new string('\\',1);
         string r = _s + s;
         _s = r;
         
         return (uint)((r == null)? 0:_s.Length);
      }
      
      /// <summary>
      /// Reads b's current character with Get. For '+' or '-' it appends that character, then calls
      /// Advance(1) and SkipSpaces on b; otherwise b stays where it is.
      /// </summary>
      public void AddSign(GStr b)
      {
         uint  c;
         c = b.Get();
         switch (c)
         {
         case '+' :
         case '-' :
            {
               string s = new string((char)c,1);
               _s = _s + s;
               b.Advance(1);
               b.SkipSpaces();
            }
            break;
         default :
            break;
         }
      }
      
      /// <summary>
      /// Uses the value returned by Advance as the next character to classify, and stops at the
      /// first one ChType does not report as Number; AddAlp works the same way for Alpha.
      /// </summary>
      public void AddNum(GStr b)
      {
         uint c;
         c = b.Get();
         while (Module1.ChType(c) == CharKind.Number)
         {
            string s = new string((char)c,1);
            _s = _s + s;
            c = b.Advance(1);
         }
      }
      
      public void AddAlp(GStr b)
      {
         uint  c;
         c = b.Get();
         while (Module1.ChType(c) == CharKind.Alpha)
         {
            string s = new string((char)c,1);
            _s = _s + s;
            c = b.Advance(1);
         }
      }
      
      public void AddAlpNum(GStr b)
      {
         uint c;
         c = b.Get();
         for(;;)
         {
            switch (Module1.ChType(c))
            {
            case CharKind.Alpha :
            case CharKind.Number :
               {
                  string s = new string((char)c,1);
                  _s = _s + s;
                  c = b.Advance(1);
               }
               break;
            default :
               return;
            }
         }
      }
      
      /// <summary>
      /// Requires a leading Alpha character, so a name never starts with a digit; after that,
      /// digits are accepted too.
      /// </summary>
      public void AddNameStr(GStr b)
      {
         if (Module1.ChType(b.Get()) == CharKind.Alpha)
         {
            AddAlpNum(b);
         }
      }
      
      /// <summary>
      /// Appends the run of letters, digits, '*' and '?', and returns true if at least one '*' or
      /// '?' was appended.
      /// </summary>
      public bool AddWildNam(GStr b)
      {
         uint  c;
         bool rv  = false;
         c = b.Get();
         for (;;)
         {
            if (Module1.ChType(c) != CharKind.Number 
               && Module1.ChType(c) != CharKind.Alpha 
               && c != '*' 
               && c != '?')
            {
               break;
            }
            if (rv == false && (c == '*' || c == '?'))
            {
               rv = true;
            }
            string s = new string((char)c,1);
            _s = _s + s;
            c = b.Advance(1);
         }
         
         return rv;
      }
      
      /// <summary>
      /// Appends every character until ChType reports a Separator.
      /// </summary>
      public void AddUntilSpr(GStr b)
      {
         uint c;
         c = b.Get();
         while (Module1.ChType(c) != CharKind.Separator)
         {
            string s = new string((char)c,1);
            _s = _s + s;
            c = b.Advance(1);
         }
      }
      
      public CharType CharType(uint ii)
      {
         uint c;
         c = Val(ii);
         // The cast to byte keeps only the low 8 bits of the character before it is classified.
         return Module1.ChType((byte)c);
      }

      public void WriteToFile(string fna)
      {
         // StreamWriter(string) overwrites an existing file and writes UTF-8.
         StreamWriter sw = new StreamWriter(fna);
         
         sw.Write(_s);

         sw.Close();
      }

      public void ReadFromFile(string fna)
      {
         // StreamReader(string) picks the encoding from a byte-order mark and otherwise reads
         // UTF-8.
         StreamReader sr = new StreamReader(fna);
         
         _s = sr.ReadToEnd();
         sr.Close();
      }



      /// <summary>
      /// Name: CompareTo
      /// Desc: Compares two GSysStrings for sorting purposes
      /// </summary>
      /// <param name="obj"> </param> GSysString to be compared to "this"
      /// <returns> </returns> int less than 0, 0 or greater than 0 as for string comparison
      public virtual unsafe int CompareTo(object obj)
      {
         GSysString val = obj as GSysString;
         if (val == null)
         {
            Module1.LogFatalError(DrareNoClassId.mtwzidGSysString,7,0);
         }
         // Uses String.CompareTo, a culture-aware ordering, rather than Module1.StringCompare as
         // the Compare methods do. An argument that is not a GSysString logs error 7 first.
         return _s.CompareTo(val._s);
      }
      
      protected void AddChr(uint chr)
      {
         string c = new string((char)chr,1);
         _s = _s + c;
      }
      
      /// <summary>
      /// Truncates the character at 1-based i to its low 8 bits.
      /// </summary>
      protected byte GetAt(uint i)
      {
         return (byte)Val(i);
      }

      protected unsafe byte GetAt()
      {
         if (_s == null || _s.Length<1)
         {
            Module1.LogFatalError(DrareNoClassId.mtwzidGSysString,4,0);
         }
         return (byte)_s[0];
      }
      
      /// <summary>
      /// Trims trailing blanks, drops trailing '0' characters, then drops a single trailing '.';
      /// "12.500 " becomes "12.5", and "3.000" becomes "3." and then "3".
      /// </summary>
      protected GSysString RemTrailZeros()
      {
         uint p;
         p = TrimCharLen(' ');
         NewLen(p);
         while (_s != null)
         {
            uint l = (uint)_s.Length;
            if (l <= 0 || Val(l) != '0')
            {
               break;
            }
            DecStrLen();
         }
         if ('.' == LastChar())
         {
            DecStrLen();
         }
         return this;
      }
   }
}
