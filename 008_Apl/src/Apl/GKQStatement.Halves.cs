using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GSys;

namespace Apl
{
   /// <summary>
   /// The missing half of the statement wrapper: its flags, reading its text, finding the field at a
   /// character position, and the edits the command buffer makes, all on the statement's own string.
   /// </summary>
   public partial class GKQStatement
   {
      /// <summary>
      /// Kinds of statements the command buffer marks with a colour, numbered as the kernel's statement
      /// type.
      /// </summary>
      public enum TypeId { TypVal = 0, TypDat = 1, TypSys = 2, TypSpe = 3, TypExt = 4, TypRes = 5 }

      private bool binf;

      private bool bing;

      private bool _Dirty;

      private unsafe void bini()
      {
         if (_Statement != null)
         {
            Module1.delete((void*)_Statement);
            _Statement = null;
         }
      }

      /// <summary>A statement the parser could not classify.</summary>
      public bool IsBad
      {
         [return: MarshalAs(UnmanagedType.U1)]
         get { return DscDataValid && TypeIs() == DBs.KBaseStatement.StatemntType.kTsUnknown; }
      }

      /// <summary>
      /// n characters of the statement from column bgn (1-based, 0 is the start as well: the edit
      /// page asks for the whole line from column 0); n below 0 reads to the end.
      /// </summary>
      public unsafe string GetTextAt(uint bgn, int n)
      {
         if (_Statement == null)
            return "";
         KStr* k = StmKStr;
         string all = (k->mtext == 0 || k->sbytes <= 0) ? "" : new string((sbyte*)k->mbytes, 0, k->sbytes);
         int b = Math.Max((int)bgn - 1, 0);
         if (b < 0 || b >= all.Length)
            return "";
         return (n < 0 || b + n > all.Length) ? all.Substring(b) : all.Substring(b, n);
      }

      /// <summary>
      /// The field (from 1) whose columns hold character position chapos (from 0), or 0.
      /// </summary>
      public unsafe int GetFldFromCharPos(uint chapos)
      {
         if (_Statement == null)
            return 0;
         DBs.KBaseStatement* H = StmBase;
         for (uint f = 1; f <= 256; f++)
         {
            int e = Module1.StatementFieldEnd(H, f);
            if (e <= 0)
               break;
            int b = Module1.StatementFieldBegin(H, f) + 1;
            if (chapos + 1 >= b && chapos + 1 <= e)
               return (int)f;
         }
         return 0;
      }

      public uint MoveCharPosInFld(uint chapos, [MarshalAs(UnmanagedType.U1)] bool curt)
      {
         return chapos;
      }

      public void ParseIfDirty()
      {
         if (_Dirty)
         {
            Parse();
            _Dirty = false;
         }
      }

      public unsafe void InsertCharAt(uint chapos, [MarshalAs(UnmanagedType.U2)] char ch)
      {
         KString k = default(KString);
         Module1.GToKString(ch.ToString(), &k);
         KString* adr = (KString*)StmKStr;
         Module1.StringInsert(adr, chapos + 1, 0, &k, 1, 0);
         _Dirty = true;
      }

      public unsafe void DelAllChars()
      {
         int n = LineLen;
         if (n > 0)
            Module1.StringDelete((KString*)StmKStr, 1, (uint)n);
         UnMarkColumns();
         _Dirty = true;
      }

      /// <summary>
      /// Deletes (remove) or empties the field at chapos; returns the new cursor position.
      /// </summary>
      public unsafe uint DeleteFld(uint chapos, [MarshalAs(UnmanagedType.U1)] bool remove)
      {
         int fld = GetFldFromCharPos(chapos);
         if (fld <= 0)
            return chapos;
         DBs.KBaseStatement* H = StmBase;
         int b = Module1.StatementFieldBegin(H, (uint)fld) + 1;
         int e = Module1.StatementFieldEnd(H, (uint)fld);
         uint np = DeleteFldSec(remove ? b - 1 : b, e);
         _Dirty = true;
         return np;
      }

      /// <summary>Lists the keywords the statement may take; returns their number.</summary>
      public int FillPopupWithKwds(GSysTextListBox box)
      {
         box.Items.Clear();
         return 0;
      }

      /// <summary>Lists the symbols matching the statement's symbol; returns their number.</summary>
      public unsafe int FillPopupWithSymbols(GSysTextListBox box)
      {
         box.Items.Clear();
         KString s = default(KString);
         if (GetSymbol(&s))
         {
            int p = *(int*)((byte*)&s + 16);
            if (p != 0)
               box.Items.Add(new string((sbyte*)p));
         }
         return box.Items.Count;
      }
   }
}
