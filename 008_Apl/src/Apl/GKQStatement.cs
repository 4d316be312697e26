using System;
using System.Runtime.InteropServices;
using GSys;

namespace Apl
{
   /// <summary>
   /// GKQStatement hält als Atribute eine Referenzen auf ein DBs.KQDscStatement.
   /// </summary>
   public partial class GKQStatement : GQDscData, IDisposable
   {
      #region Lage der Daten im DBs.KQDscStatement
      /// <summary>
      /// These offsets must match the native DBs.KQDscStatement layout byte for byte. None of the
      /// accessors below check _Statement for null, so use them only while DscDataValid is true.
      /// </summary>
      private const int cDscStatementOfs = 4;
      private const int cBaseStatementOfs = 12;
      private const int cTypeOfs = 16;
      private const int cSymbolOfs = 20;
      private const int cKStrOfs = 276;
      private const int cStrLenOfs = 280;

      private unsafe DBs.KDscStatement* StmDsc
      {
         // DscData uses the same offset of 4, so StmDsc and DscData point at the same part of the
         // statement.
         get { return (DBs.KDscStatement*)((byte*)_Statement + cDscStatementOfs); }
      }

      private unsafe DBs.KBaseStatement* StmBase
      {
         get { return (DBs.KBaseStatement*)((byte*)_Statement + cBaseStatementOfs); }
      }

      private unsafe int StmType
      {
         get { return *(int*)((byte*)_Statement + cTypeOfs); }
      }

      private unsafe DBs.KQDBSym* StmSymbol
      {
         // Unlike its neighbours, this one does not return an address inside the statement. It
         // reads a pointer stored at offset 20, so the result may be null; SymbolValid tests
         // exactly that.
         get { return *(DBs.KQDBSym**)((byte*)_Statement + cSymbolOfs); }
      }

      private unsafe KStr* StmKStr
      {
         get { return (KStr*)((byte*)_Statement + cKStrOfs); }
      }

      private unsafe int StmStrLen
      {
         get { return *(int*)((byte*)_Statement + cStrLenOfs); }
      }
      #endregion

      #region Konstruktoren, Destruktoren, Dispose, InitInst
      /// <summary>
      /// Normaler Konstruktor in der Version, die einen C++ String verlangt
      /// </summary>
      /// <param name="s"> der C++ String</param>
      public unsafe GKQStatement(uint adr, KString* s)
      {
         InitInst(adr);
         unsafe
         {
            _Statement = null;
            // The buffer is sized for a whole KQDscStatement. If @new yields null, _Statement
            // stays null and DscDataValid reports false.
            DBs.KQDscStatement* temp = (DBs.KQDscStatement*)Module1.@new((uint)sizeof(DBs.KQDscStatement));
            try
            {
               if (temp != null)
                  _Statement = Module1.StatementConstruct(temp, s, 1);
            }
            catch
            {
               // If StatementConstruct throws, the raw buffer has not yet reached _Statement, so it must be
               // freed here or it leaks; the exception is then rethrown.
               Module1.delete((void*)temp);
               throw;
            }
         }
      }

      /// <summary>
      /// Konstruktor ohne String
      /// </summary>
      public GKQStatement(uint adr)
      {
         InitInst(adr);
         unsafe
         {
            _Statement = null;
            DBs.KQDscStatement* temp = (DBs.KQDscStatement*)Module1.@new((uint)sizeof(DBs.KQDscStatement));
            try
            {
               if (temp != null)
                  _Statement = Module1.StatementConstruct(temp, 1);
            }
            catch
            {
               Module1.delete((void*)temp);
               throw;
            }
         }
      }

      private void InitInst(uint adr)
      {
         _Marked = false;
         // Column marks are a 1-based, inclusive range from _SecBgn to _SecEnd. Begin 1 and end 0
         // is the empty range (0 - 1 < 0), so a new statement starts with no columns marked.
         _SecBgn = 1;
         _SecEnd = 0;
         _dba = adr;
      }

      private void DisposeManaged()
      {
         bini();
      }

      /// <summary>
      /// bini() runs on both paths, so disposing and finalizing release the same resources.
      /// SuppressFinalize in Dispose() keeps the finalizer from running it a second time.
      /// </summary>
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
         if (disposing)
            DisposeManaged();
         else
            bini();
      }

      public sealed override void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }

      ~GKQStatement()
      {
         Dispose(false);
      }
      #endregion

      #region Properties
      /// <summary>
      /// The setter ignores its value, so this property is always false; IsReadOnly behaves the
      /// same way.
      /// </summary>
      public override bool ParseNumOnly
      {
          [return: MarshalAs(UnmanagedType.U1)]
       get { return false; }
          [param: MarshalAs(UnmanagedType.U1)]
       set { }
      }

      public override uint DBA
      {
       get { return _dba; }
      }

      public override bool IsReadOnly
      {
          [return: MarshalAs(UnmanagedType.U1)]
       get { return false; }
          [param: MarshalAs(UnmanagedType.U1)]
       set { }
      }

      public override bool Marked
      {
          [return: MarshalAs(UnmanagedType.U1)]
       get { return _Marked; }
          [param: MarshalAs(UnmanagedType.U1)]
       set { _Marked = value; }
      }

      public static bool RemoveEmptyKwds
      {
         [param: MarshalAs(UnmanagedType.U1)]
         set { Module1.aqjs = value; }
      }

      public bool ExecFailed
      {
          [return: MarshalAs(UnmanagedType.U1)]
         get { return binf; }
          [param: MarshalAs(UnmanagedType.U1)]
         set { binf = value; }
      }

      public bool IsBreakPoint
      {
          [return: MarshalAs(UnmanagedType.U1)]
         get { return bing; }
          [param: MarshalAs(UnmanagedType.U1)]
         set { bing = value; }
      }

      public override unsafe KADscData* DscData
      {
         get
         {
            DBs.KQDscStatement* stm = _Statement;
            // Unlike the private accessors above, this checks for a null statement and then
            // returns null.
            return (stm != null) ? (KADscData*)((byte*)stm + cDscStatementOfs) : null;
         }
      }

      public override unsafe bool DscDataValid
      {
          [return: MarshalAs(UnmanagedType.U1)]
         get { return (null != _Statement) ? true : false; }
      }

      public override bool SaveDataEnabled
      {
       [return: MarshalAs(UnmanagedType.U1)]
       get { return !IsBad; }
      }

      public override bool SupportsMask
      {
       [return: MarshalAs(UnmanagedType.U1)]
       get { return TypeIs() == DBs.KBaseStatement.StatemntType.kTsKwkOData ||
                    TypeIs() == DBs.KBaseStatement.StatemntType.kTsKwkOParm; }
      }
      #endregion


      public unsafe virtual int LineLen
      {
         get
         {
            return StmStrLen;
         }
      }

      public string Text
      {
         get
         {
            return GetTextAt(1, -1);
         }
      }

      #region Statement data fields access
      public virtual bool TypeIsComment
      {
          [return: MarshalAs(UnmanagedType.U1)]
       get { return (TypeIs() == DBs.KBaseStatement.StatemntType.kTsComment) ? true : false; }
      }

      public virtual bool TypeIsUnknown
      {
          [return: MarshalAs(UnmanagedType.U1)]
       get { return (TypeIs() == DBs.KBaseStatement.StatemntType.kTsUnknown) ? true : false; }
      }

      public virtual bool AllSpa
      {
          [return: MarshalAs(UnmanagedType.U1)]
       get { unsafe { return 0 == Module1.StringFindFirstNot((KString*)StmKStr, 32); } }
      }

      public virtual bool NotAllSpa
      {
          [return: MarshalAs(UnmanagedType.U1)]
       get { unsafe { return 0 != Module1.StringFindFirstNot((KString*)StmKStr, 32); } }
      }

      /// <summary>
      ///  Not an executable statement
      /// </summary>
      public virtual bool IsNoStm
      {
          // This is the exact negation of IsStm; the two must keep listing the same pair of types.
          [return: MarshalAs(UnmanagedType.U1)]
       get { return (TypeIs() != DBs.KBaseStatement.StatemntType.kTsKwkOData) && (TypeIs() != DBs.KBaseStatement.StatemntType.kTsKwkOParm); }
      }

      /// <summary>
      ///  An executable statement
      /// </summary>
      public virtual bool IsStm
      {
          [return: MarshalAs(UnmanagedType.U1)]
       get { return (TypeIs() == DBs.KBaseStatement.StatemntType.kTsKwkOData) || (TypeIs() == DBs.KBaseStatement.StatemntType.kTsKwkOParm); }
      }

      /// <summary>
      ///  An ArgExp-statement
      /// </summary>
      public virtual bool IsStmWKwds
      {
          [return: MarshalAs(UnmanagedType.U1)]
       get { return TypeIs() == DBs.KBaseStatement.StatemntType.kTsKwkOParm; }
      }

      public virtual bool MayBeAStm
      {
       [return: MarshalAs(UnmanagedType.U1)]
       get { unsafe { return Module1.StatementMayBeAStm(StmBase); } }
      }

      public virtual bool UseADialog
      {
       [return: MarshalAs(UnmanagedType.U1)]
       get { unsafe { return Module1.StatementUseADialog(StmBase); } }
      }

      #region Symbol access (in case of QStatement)
      /// <summary>
      /// Is there a symbol in the <em>QStatment</em>?
      /// </summary>
      public virtual bool SymbolValid
      {
          [return: MarshalAs(UnmanagedType.U1)]
       get { unsafe { return null != StmSymbol; } }
      }
      #endregion
      #endregion

      #region Mark access

      public virtual bool NoColumnsMarked { [return: MarshalAs(UnmanagedType.U1)] get { return _SecEnd - _SecBgn < 0; } }
      public virtual bool ColumnsMarked { [return: MarshalAs(UnmanagedType.U1)] get { return _SecEnd - _SecBgn >= 0; } }
      public virtual int MarkedColumns  {
         get {
            // This is the inclusive count: marks 3..7 give 5. An empty range such as 1..0 gives 0,
            // and the clamp keeps it from going negative.
            int n = (1 - _SecBgn) + _SecEnd;
            return (n >= 0) ? n : 0;
         }
      }
      #endregion

      #region Statement access functions
      public unsafe DBs.KBaseStatement.StatemntType TypeIs()
      {
         return (DBs.KBaseStatement.StatemntType)StmType;
      }

      public unsafe uint MoveCharPosInNextFld(uint chapos)
      {
         return Module1.StatementMoveCharPosInNextFld(StmDsc, chapos);
      }

      public unsafe uint MoveCharPosInPrevFld(uint chapos)
      {
         return Module1.StatementMoveCharPosInPrevFld(StmDsc, chapos);
      }

      public unsafe int GetFldPosFromCharPos(int fld,uint cpos)
      {
         return Module1.StatementGetFldPosFromCharPos(StmDsc, fld, cpos);
      }

      public unsafe int GetCharPosFromFld(int fld,int fpos)
      {
         return Module1.StatementGetCharPosFromFld(StmDsc, fld, fpos);
      }
      public unsafe int GetCharPosFromFldDsc(int dsc,int fpos)
      {
         // The descriptor is first turned into a field number by StatementDscToField, the same mapping used by
         // GetKSVal and GetFldSLen.
         int fld = Module1.StatementDscToField(_Statement, dsc);
         return Module1.StatementGetCharPosFromFld(StmDsc, fld, fpos);
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool MakeDscField(int dsc)
      {
         return Module1.StatementMakeDscField(_Statement, dsc);
      }

      /// <summary>
      /// Nur für interne Operationen benutzen
      /// </summary>
      /// <param name="chapos"> Cursorposition auf der das Zeichen gelöscht werden soll</param>
      /// <param name="left"> Löschung nach links</param>
      public unsafe uint RemoveCharAt(uint chapos,[MarshalAs(UnmanagedType.U1)] bool left)
      {
         return Module1.StatementDeleteChar(StmDsc, chapos, left);
      }

      /// <summary>
      /// If the <em>QStatement</em> is of type <em>kTsKwkOParm</em>,
      /// the <em>QStatement</em> is reorganized to an 'ordinary' <em>QStatement</em> of type  <em>kTsKwkOData</em>.
      ///</summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool EnsureNoKwds()
      {
         bool retval;
         unsafe
         {
            DBs.KQDscStatement* H=_Statement;
            // The return value reports whether the statement had keywords before the call. StatementEnsureNoKwds
            // runs only in that case; any other type is left as it is.
            retval = TypeIs() == DBs.KBaseStatement.StatemntType.kTsKwkOParm;
            if (retval)
            {
                Module1.StatementEnsureNoKwds(H);
            }
         }

         return retval;
      }

      /// <summary>
      /// Changes a <em>QStatement</em> of type <em>kTsUnknown</em> to a <em>QStatement</em> of type <em>kTsComment</em>.
      /// The Data in the <em>DscData</em> part of the <em>QStatement</em> are unchanged, the characters in the kstring part are
      /// modified so that the <em>QStatement</em> become a comment.
      /// </summary>
      public unsafe void MakeComment()
      {
         Module1.StatementMakeComment(StmDsc);
      }
      /// <summary>
      /// If the <em>QStatement</em> is a comment, the "mark" characters are removed from the <em>QStatement</em>,
      /// otherwise, nothing happens.
      ///</summary>
      public unsafe void UnComment()
      {
         Module1.StatementUnComment(StmDsc);
      }

      public unsafe void MakeUpper()
      {
         Module1.StringToUpper((KString*)StmKStr);
      }

      public unsafe void MakeMarkedColsUpper()
      {
         // The loop runs over the inclusive range, so it does nothing when the range is empty (end
         // < begin).
         for (int i = _SecBgn; i <= _SecEnd; i++)
            Module1.StringCharToUpper((KString*)StmKStr, (uint)i);
      }

      /// <summary>
      /// <para>Unmarks the <em>QStatement</em>.</para>
      /// <para>If the <em>QStatement</em> is marked, it becomes unmarked by making the <b>Marked</b> flag false.</para>
      /// <para>The <em>QStatement</em> display elements will notice the  status  of the <b>Marked</b> flag  on the next
      /// paint cycle and display the <em>QStatement</em> normally if it was marked.</para>
      ///</summary>
      /// <returns> <para><see langword="true"/> if the <em>QStatement</em> was marked before <b>UnMark()</b> was called.</para>
      ///        <para><see langword="false"/> if the <em>QStatement</em> was not marked before <b>UnMark()</b> was called.</para>
      ///</returns>
      [return: MarshalAs(UnmanagedType.U1)]
      public bool UnMark()
      {
         bool retval = Marked;
         Marked = false;
         return retval;
      }

      /// <summary>
      /// <para>Complements the mark flag of the <em>QStatement</em>.</para>
      /// <para>If the <em>QStatement</em> is  marked, it becomes unmarked, otherwise it becomes marked.
      ///       The <b>Marked</b> flag is complemented; no other actions are taken.</para>
      ///       <para>The <em>QStatement</em> displays will notice the status  of the <b>Marked</b> flag  on the next
      /// paint cycle and display the <em>QStatement</em> according to the new state of the <b>Marked</b> flag.</para>
      ///</summary>
      public void ComplMark()
      {
         Marked = !Marked;
      }
      /// <summary>
      /// <para>Sets the breakpoint of the <em>QStatement</em>.</para>
      /// <para>The breakpoint of the <em>QStatement</em> is set on if y==<see langword="true"/>.</para>
      ///</summary>
      /// <param name = 'y'><see langword="true"/> if the breakpoint shall be set on</param>
      public void SetBreakPoint([MarshalAs(UnmanagedType.U1)] bool y)
      {
         IsBreakPoint = y;
      }

      /// <summary>
      /// <para>Complements the breakpoint of the <em>QStatement</em>.</para>
      /// <para>If the <em>QStatement</em> is a breakpoint, the breakpoint flag is set off, otherwise
      ///       the breakpoint flag is set on. </para>
      /// <para>The <em>QStatement</em> displays will notice the changed status on the next paint cycle.</para>
      ///</summary>
      public void ComplBreakPoint() { IsBreakPoint = !IsBreakPoint; }

      /// <summary>
      /// <para>Deletes the marked columns of the <em>QStatement</em> and unmarks the columns.</para>
      /// <para>Returns the column before the first deleted column, or -2 if no columns were marked.</para>
      ///</summary>
      public unsafe int DeleteMarkedChars()
      {
         // Starting at -1 makes the final "- 1" return -2 when nothing is marked. Otherwise it
         // returns the column before the first deleted one, so deleting 3..7 returns 2.
         int retval = -1;
         unsafe
         {
            if (MarkedColumns > 0)
            {
               retval = _SecBgn;
               Module1.StatementRemoveColumns(StmDsc, this._SecBgn, this._SecEnd);
               // Only the end moves, so the range becomes empty and the begin column is kept.
               // Unlike RemoveMarkedColumns, atow is not called afterwards.
               this._SecEnd = this._SecBgn -1;
            }
         }

         return retval - 1;
      }

      public unsafe uint DeleteFldSec(int bgn,int end)
      {
         return Module1.StatementDeleteFldSec(StmDsc, bgn, end);
      }

      /// <summary>
      /// <para>This function checks whether a character position in a the observed <em>QStatement</em> is inside a marked section of the <em>QStatement</em></para>.
      /// <para>If the <paramref name="chapos"/>'s  in the section of the <em>QStatement</em> that is marked,
      /// <see langword="true"/> is returned, otherwise <see langword="false"/> is returned.</para>
      ///</summary>
      /// <param name = "chapos"> 0 &lt;= chapos &lt; (length of QStatement)</param>
      [return: MarshalAs(UnmanagedType.U1)]
      public bool PosInMarked(int chapos)
      {
         // Both bounds are inclusive, and ColumnsMarked makes an empty range contain no position.
         return ColumnsMarked && chapos >= this._SecBgn && chapos <= (int)this._SecEnd;
      }
      /// <summary>
      /// <para>Marks the columns of the field at the character position <paramref name="chapos"/>.</para>
      /// <para>If there is a field at <paramref name="chapos"/>,
      /// <see langword="true"/> is returned, otherwise <see langword="false"/> is returned.</para>
      ///</summary>
      /// <param name = "chapos"> 0 &lt;= chapos &lt; (length of QStatement)</param>
      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool MarkField(uint chapos)
      {
         int fld = GetFldFromCharPos(chapos);
         bool retval = fld > 0;
         if (retval)
         {
            unsafe
            {
               DBs.KBaseStatement* H = StmBase;
               // Field numbers start at 1, which is why fld > 0 means a field was found. The StatementFieldBegin
               // result plus one becomes the begin column and StatementFieldEnd the end, giving the same
               // inclusive range that the other mark members use.
               this._SecBgn = Module1.StatementFieldBegin( H, (uint)fld) + 1;
               this._SecEnd = Module1.StatementFieldEnd( H, (uint)fld);
            }
         }
         return retval;
      }
      #endregion

      #region Statement modifications
      public unsafe uint AddKeyWords()
      {

         bool ok = Module1.StatementAddKeyWords( this._Statement);
         // The native bool result is passed on as 1 or 0.
         return (uint)(ok ? 1 : 0);
      }

      public unsafe uint RmvKeyWords()
      {
          bool ok = Module1.StatementRmvKeyWords(this._Statement);
         return (uint)(ok ? 1 : 0);
      }

      public unsafe uint ToggleKwds()
      {
         DBs.KQDscStatement* H = this._Statement;
         Module1.StatementToggleKwds(H);
         // The length is read after StatementToggleKwds has changed the statement, so callers get the new line
         // length, not the old one.
         return (uint)StmStrLen;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool Parse()
      {
          return Module1.StatementParse(this._Statement, 0);
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool ParseCXC(uint n)
      {
          return Module1.StatementParseCXC(this._Statement,n);
      }
      #endregion

      #region Statement data transfer functions
      public unsafe void ToKString(KString* newstm)
      {
         unsafe
         {
            Module1.StringAssign( newstm, StmKStr);
         }
      }

      public unsafe string GetMarkedText(int* bgn, int* end)
      {
         *bgn = this._SecBgn;
         *end = this._SecEnd;
         string s = null;
         if (ColumnsMarked)
         {
            int bg = this._SecBgn;
            // The length is counted inclusively: marks 3..7 read 5 characters starting at column
            // 3. *bgn and *end are written even when nothing is marked, and then null is returned.
            s = GetTextAt((uint)bg,1 - bg + this._SecEnd);
         }
         return s;
      }

      public void MarkColumns(int bgn, int end)
      {
         this._SecBgn = bgn;
         this._SecEnd = end;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public bool UnMarkColumns()
      {
         bool retval = ColumnsMarked;
         // Setting the end to one before the begin empties the range. The begin column is kept so
         // that a later mark can start from it.
         this._SecEnd = this._SecBgn - 1;
         return retval;
      }
      #endregion

      #region Replacements, Deletions
      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool DelMarkedColumns(int* col)
      {
         return RemoveMarkedColumns(col) != 0;
      }

      public unsafe uint RemoveMarkedColumns(int* col)
      {
         int m = 0;
         if (ColumnsMarked)
         {
            *col = (int)_SecBgn - 1;
            m = (int)Module1.StatementRemoveColumns(StmDsc, _SecBgn, _SecEnd);
            // atow runs after the columns are removed and before the mark is cleared, so it still
            // sees the range that was just removed.
            Module1.atow( this._Statement,0);
            this.UnMarkColumns();
         }
         return (uint)m;
      }
      public unsafe void ReplaceColumns(int b,int e,KString* s)
      {
         KString* adr = (KString*)StmKStr;
         // The KString is changed in place, then StatementParse(_Statement, 0) is called, the same call
         // Parse makes, so the type and fields follow the new text.
         Module1.StringDelete(adr, (uint)b, (uint)e);
         Module1.StringInsert(adr, (uint)b, 0, s, 1, 0);
         Module1.StatementParse( this._Statement, 0);
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool ReplaceMarkedColumns(KString* s)
      {
         bool retval = this.ColumnsMarked;
         if (retval)
            ReplaceColumns(this._SecBgn, this._SecEnd, s);
         return retval;
      }
      #endregion

      #region Symbol access (in case of QStatement)
      public unsafe int GetNthFldBgn(uint n)
      {
         return Module1.StatementFieldBegin(StmBase, n);
      }

      public unsafe int GetNthFldEnd(uint n)
      {
         return Module1.StatementFieldEnd(StmBase, n);
      }

      public unsafe DBs.KQDBSym* cSymbol()
      {
            return (StmSymbol);
      }

      /// <summary>
      /// <para>This function places the <paramref name="s"/> String at the end of the <em>QStatement</em> </para>
      /// </summary>
      /// <param name = "s">String that contains the name of a symbol</param>
      /// <returns> <para>the index of the last character of the <em>QStatement</em> after the <paramref name="s"/> String has been inserted.</para>
      /// <para>The <em>QStatement</em> is reparsed after the <paramref name="s"/> String has been inserted.</para>
      ///</returns>
      public unsafe uint InsertSymbol(KString* s)
      {
         DBs.KQDscStatement* H = this._Statement;
         Module1.StatementInsertSymbol(StmDsc, s);
         Module1.StatementParse(H,0);
         // The length is read after StatementParse, so it reflects the statement as reparsed.
         return (uint)StmStrLen;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool GetSymbol(KString* s)
      {
         // This always reads field number 2 via StatementFieldText, the same call GetKSVal makes with a mapped
         // field.
         return Module1.StatementFieldText(StmDsc, 2, s);
      }

      public unsafe void GetWldSymbol(KString* s)
      {
         unsafe
         {
            Module1.StringAssign( s, StmKStr);
         }
      }
      #endregion
      #region Kstring access
      public unsafe void GetString(KString* s)
      {
         unsafe { Module1.StringAssign( s, StmKStr); }
      }

      public unsafe void ReplaceString(KString* s)
      {
         // Parse is not called here; ReplaceStringAndParse follows the same call with Parse.
         Module1.StatementReplaceString(StmDsc, s);
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool ReplaceStringAndParse(KString* s)
      {
         Module1.StatementReplaceString(StmDsc, s);
         return Parse();
      }
      #endregion

      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool GetSymName(DBs.KQName* sna)
      {
          return Module1.StatementGetSymName(StmBase, sna);
      }

      public unsafe int AddArgKwd(uint n)
      {
         return Module1.StatementAddArgKwd(this._Statement, n);
      }

      public unsafe int RemoveArg(uint n)
      {
         return Module1.StatementRemoveArg(this._Statement, n);
      }

      /// <summary>
      /// <para>Checks if the marked text of the <em>QStatement</em> is equal the input <paramref name="what"/>.</para>
      /// <para>Used internally for <em>QStatements</em> and <em>QFunctions</em>.</para>
      ///</summary>
      /// <param name = "what"> The string that is checked  with</param>
      /// <param name = "mca"> 
      /// matchcase simulation for case insensitive sort functions.
      /// </param>
      /// <param name = "ofs">
      /// Pointer to integer variable for internal use only;
      /// </param>
      /// <returns> <para>True if the <em>marked text</em> is equal the input <paramref name="what"/></para>
      /// </returns>
      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool CheckOnMarkedText(string what,[MarshalAs(UnmanagedType.U1)] bool mca,uint* ofs)
      {
         string MarkedTxt = GetMarkedText();

         // A null or empty marked text never matches. The third argument is ignoreCase, so mca ==
         // true makes the comparison case-sensitive.
         bool retval = (MarkedTxt != null && MarkedTxt.Length > 0) && string.Compare(what,MarkedTxt, !mca) == 0;

         // *ofs is advanced by 2 only on a match and is left untouched otherwise.
         if (retval)
            *ofs+= 2;

         return retval;
      }
      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool FindNext(KString* s,uint* bgn,uint* end, uint ofs,[MarshalAs(UnmanagedType.U1)]  bool mca)
      {
          return Module1.StatementFindNext(StmDsc, s, bgn, end, ofs, mca);
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public override unsafe bool GetMaskName(KString* m, int* i)
      {
          return Module1.StatementGetMaskName(_Statement, m, i);
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public override unsafe bool GetDialogPageName(DBs.KQName* n)
      {
          return Module1.StatementGetDialogPageName(_Statement, n);
      }

      public override string GetAttrListXml()
      {
         return null;
      }


      #region =====  Funktionen für QxTable  =====
      /// <summary>
      /// This statement offers no integer, real or name fields to QxTable. These members return
      /// zero, false or null for every argument.
      /// </summary>
      public override uint NumOfInt()
      {
         return 0;
      }

      public override int GetNthIDsc(uint n)
      {
         return 0;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public override unsafe bool GetIVal(int dsc,int* v)
      {
         return false;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public override bool SetIVal(int dsc,int v)
      {
         return false;
      }

      public override uint NumOfReal()
      {
         return 0;
      }

      public override int GetNthRDsc(uint n)
      {
         return 0;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public override unsafe bool GetRVal(int dsc,double* v)
      {
         return false;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public override bool SetRVal(int dsc,double v)
      {
         return false;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool SetKSVal(int dsc,KString* s)
      {
          return Module1.StatementSetKSVal(this._Statement, dsc, s);
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool GetKSVal(int dsc, KString* s)
      {
          int fld = Module1.StatementDscToField(this._Statement, dsc);
          return Module1.StatementFieldText(StmDsc, (uint)fld, s);
      }

      public unsafe uint GetFldSLen(int dsc)
      {
          int fld = Module1.StatementDscToField(this._Statement, dsc);
          return (uint)(Module1.StatementFieldLength(StmBase, (uint)fld));
      }
      #region =====  Zeichenkettfelder  =====
      public override unsafe int GetNthSDsc(uint n)
      {
         return Module1.StatementGetNthSDsc( this._Statement,(int)n);
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public override bool SetGSVal(int dsc, GSysString s)
      {
         // s.S is read without a null check, so a null s throws NullReferenceException.
         return StringToAnyFld(dsc,null,s.Value);
      }
      #endregion

      #region =====  Namenfelder  =====
      public override int GetNthNDsc(uint n)
      {
         return 0;
      }
      public override GSysName GetNVal(int dsc) { return null; }
      [return: MarshalAs(UnmanagedType.U1)]
      public override bool SetNVal(int dsc,GSysName n) { return false; }

      public override GSysString TypeIconName()
      {
         return null;
      }
      /// <summary>
      /// Every descriptor reports the same field type, in line with SysType always returning
      /// String.
      /// </summary>
      public override int i4FldType(int dsc)
      {
         return 4;
      }

      public override int i4XtdFldType(int dsc)
      {
         return 4;
      }
      public override System.Type SysType(int dsc)
      {
         return typeof(String);
      }
      public override int DscObjectType() { return 81; }
      #endregion
      #endregion
   }

}
