using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GSys;

namespace Apl
{
   /// <summary>
   /// The members of the command buffer page that its base classes and callers name but that were
   /// missing: moving the cursor, find and replace, the edit actions.
   /// </summary>
   unsafe public partial class GQBaseLSEPage
   {
      /// <summary>
      /// The edit actions of the buffer (keys, menu, command pages): cut, copy and delete need marked lines,
      /// paste and undo a filled buffer; the rest is the base's (Quit, Exit).
      /// </summary>
      public override ActionCode this[ActionId macid] { get {
	 switch( macid ) {
	    case ActionId.AcIdCut: case ActionId.AcIdCutObj: case ActionId.AcIdCopy: case ActionId.AcIdCopyObj:
	    case ActionId.AcIdDelete: case ActionId.AcIdDeleteChars:
	       return MarkedLinesFound ? ActionCode.AcCodeEnb : ActionCode.AcCodeDsb;
	    case ActionId.AcIdPaste: case ActionId.AcIdPasteObj: return PasteEmpty ? ActionCode.AcCodeDsb : ActionCode.AcCodeEnb;
	    case ActionId.AcIdUndo: return DeleteEmpty ? ActionCode.AcCodeDsb : ActionCode.AcCodeEnb;
	    case ActionId.AcIdDeleteActiveObj: return ActiveLineOk ? ActionCode.AcCodeEnb : ActionCode.AcCodeDsb;
	    case ActionId.AcIdInsert: return ActionCode.AcCodeEnb;
	    default: return base[macid];
	 }
      } }

      [return: MarshalAs(UnmanagedType.U1)]
      public override bool HandleMenuItemAction(GSysMenuItem mi, GMenuItemActionInfo ai) {
	 switch( ai.ActionId ) {
	    case ActionId.AcIdCut: case ActionId.AcIdCutObj: CopyMarkedLines(false); DeleteMarkedLines(false); break;
	    case ActionId.AcIdCopy: case ActionId.AcIdCopyObj: CopyMarkedLines(false); break;
	    case ActionId.AcIdPaste: case ActionId.AcIdPasteObj: PasteLines(); break;
	    case ActionId.AcIdDelete: case ActionId.AcIdDeleteChars: DeleteMarkedLines(false); break;
	    case ActionId.AcIdDeleteActiveObj: DeleteActiveLine(); break;
	    case ActionId.AcIdUndo: UnDeleteLines(); break;
	    case ActionId.AcIdInsert: AddNewStm(); break;
	    case ActionId.AcIdEscape: UnMarkChars(); break;
	    case ActionId.AcIdQuit: TermKey = IpKeyCode.IpQuit; return base.HandleMenuItemAction(mi, ai);
	    default: return base.HandleMenuItemAction(mi, ai);
	 }
	 PaintAll();
	 return true;
      }

      /// <summary>A statement line is one cell without a descriptor.</summary>
      public override int GetCellDsc(int i) { return 0; }

      public override void GoToNextLine(KeyEventArgs ea, int dlt) { GoToNextLine(dlt); }

      public override void GoToNextLine(int dlt) { ChangeActiveLine(dlt); }

      public override void GoToFiLaLine(KeyEventArgs ea, bool fi) { ActiveLine = fi ? (Lines > 0 ? 1u : 0u) : Lines; }

      public override void GoToNextColumn(bool left) { ActiveCharPos = Math.Max(0, ActiveCharPos + (left ? -1 : 1)); }

      public override void GoToFiLaColumn(bool fi) { ActiveCharPos = fi ? 0 : (int)ActiveLineLen; }

      /// <summary>
      /// Searches the lines below the active one for what; the first line holding it becomes active
      /// with the cursor on the text.
      /// </summary>
      protected bool FindNextStringDown(string what) {
	 for( uint l = ActiveLine + 1; l <= Lines; ++l ) {
	    if( FindStringInLine(what, l) ) return true;
	 }
	 return false;
      }

      protected bool FindNextStringUp(string what) {
	 for( uint l = ActiveLine; l > 1; --l ) {
	    if( FindStringInLine(what, l - 1) ) return true;
	 }
	 return false;
      }

      bool FindStringInLine(string what, uint l, int from = 0) {
	 string s = NthLine((int)l);
	 int i = s != null && !string.IsNullOrEmpty(what) && from <= s.Length ? s.IndexOf(what, from, StringComparison.Ordinal) : -1;
	 if( i < 0 ) return false;
	 ActiveLine = l;
	 ActiveCharPos = i;
	 return true;
      }

      /// <summary>
      /// Replaces what at the cursor of the active line by by, then finds the next what.
      /// </summary>
      public virtual void Replace(string what, string by) {
	 ReplaceAtCursor(what, by);
	 FindNext(what);
      }

      public virtual void ReplaceAll(string what, string by) {
	 ActiveLine = Lines > 0 ? 1u : 0u;
	 ActiveCharPos = 0;
	 if( ActiveLine != 0 && !FindStringInLine(what, 1) && !FindNextStringDown(what) ) return;
	 do {
	    ReplaceAtCursor(what, by);
	 } while( FindStringInLine(what, ActiveLine, ActiveCharPos + (by ?? what).Length) || FindNextStringDown(what) );
      }

      void ReplaceAtCursor(string what, string by) {
	 GKQStatement stm = ActiveObj;
	 if( stm == null || by == null ) return;
	 string s = NthLine((int)ActiveLine);
	 int i = ActiveCharPos;
	 if( s == null || i < 0 || i + what.Length > s.Length || string.CompareOrdinal(s, i, what, 0, what.Length) != 0 ) return;
	 KString kby;
	 GetKByString(by, &kby);
	 stm.ReplaceColumns(i + 1, i + what.Length, &kby);
	 RefreshActiveLine();
      }

      /// <summary>
      /// Starts the buffer anew: the lines go and the lines the kernel holds in the command buffer come, each at
      /// its DB address (keep leaves the lines); an empty buffer gets one empty line. The cursor starts on line 1
      /// at position 0.
      /// </summary>
      public void NewCmdBuf([MarshalAs(UnmanagedType.U1)] bool keep) {
	 if( !keep ) {
	    DeleteAll();
	    KString k = default(KString);
	    _CmdBuf.AccFirst();
	    while( _CmdBuf.NextString(&k) ) ApnStatement(new GKQStatement(_CmdBuf.ThisDBA, &k));
	 }
	 AllocOneLine();
	 SetActiveLineUdf();
	 ActiveLine = 1;
	 ActiveCharPos = 0;
      }

      /// <summary>
      /// Ends the editing of the active line: it is parsed and written back into the buffer's DB string.
      /// </summary>
      public void Exit() {
	 GKQStatement stm = ActiveObj;
	 if( stm == null ) return;
	 stm.ParseIfDirty();
	 if( _CmdBuf != null ) {
	    KString k = default(KString);
	    Module1.GToKString(stm.Text, &k);
	    _CmdBuf.UpdStringInDB(ActiveLineDBA, &k, false);
	 }
      }

      /// <summary>
      /// Keys of the command buffer: Enter and Escape end the input (the waiting interpreter goes on
      /// with that key), the cursor keys move, Delete and Backspace delete.
      /// </summary>
      public void HandleOnKeyDown(KeyEventArgs ea) {
	 switch( ea.KeyCode ) {
	    case Keys.Enter:
	       TermKey = IpKeyCode.keyCR; ExitBaseLSE(); break;
	    case Keys.Escape:
	       TermKey = IpKeyCode.KC_Escape; ExitBaseLSE(); break;
	    case Keys.Up:    GoToNextLine(ea, -1); break;
	    case Keys.Down:  GoToNextLine(ea, 1); break;
	    case Keys.Left:  GoToNextColumn(true); break;
	    case Keys.Right: GoToNextColumn(false); break;
	    case Keys.Home:  GoToFiLaColumn(true); break;
	    case Keys.End:   GoToFiLaColumn(false); break;
	    case Keys.Delete: PrepareKeyStroke(); DeleteChar(false); break;
	    case Keys.Back:   PrepareKeyStroke(); DeleteChar(true); break;
	    default: base.OnKeyDown(ea); return;
	 }
	 ea.Handled = true;
	 _UpdDelayed = false;
	 PaintActiveLine();
      }

      protected override void OnKeyPress(KeyPressEventArgs ea) {
	 if( !ea.Handled && !char.IsControl(ea.KeyChar) && ActiveObjOk ) {
	    PrepareKeyStroke();
	    InsertChar(ea.KeyChar);
	    ea.Handled = true;
	    _UpdDelayed = false;
	    PaintActiveLine();
	 }
	 base.OnKeyPress(ea);
      }

      /// <summary>
      /// Shows the symbol of the active statement in the status strip; the dialog page and the listeners (the
      /// statement mask) get the active statement.
      /// </summary>
      protected bool TryFindSymbol(int cpo) {
	 GKQStatement stm = ActiveObj;
	 if( stm == null ) return false;
	 _CmdDialogPage.MustUpdate();
	 raise_LSEActiveLineChanged(this, new LSEActiveLineChangedEventArgs(stm));
	 KString s = default(KString);
	 if( !stm.GetSymbol(&s) ) return false;
	 int p = *(int*)((byte*)&s + 16);
	 if( p != 0 ) SysMainWnd.ShowInStatusStrip(new string((sbyte*)p));
	 return p != 0;
      }

      /// <summary>The focus stays on the buffer when the command tree is used.</summary>
      void UpdFocusOnCmdTree() {
	 _FocusOnCmdTree = false;
      }

      /// <summary>A DB object double-clicked in a tree is typed into the active line at the cursor.</summary>
      protected void ExecDBsObjDoubleClick(object s, DBsObjDoubleClickedEventArgs ea) {
	 if( ea.DBsObj == null || !ActiveObjOk || !Enabled ) return;
	 PrepareKeyStroke();
	 foreach( char c in ea.DBsObj.Text ) InsertChar(c);
	 _UpdDelayed = false;
	 PaintActiveLine();
      }

      /// <summary>The text of a dropped error-log item becomes a new line at the drop point.</summary>
      void DropErrorLogItmHere(GSysListViewItem litm, Point p) {
	 InsertTextLine(CsrLine(p.Y), litm.Text);
      }

      /// <summary>Each dropped item's text becomes a new line at the drop point.</summary>
      void DropStringsHere(DragEventArgs ea, IDragDropSource dds, uint eff, Point p) {
	 int at = CsrLine(p.Y);
	 for( uint i = 1; i <= (uint)dds.ItemsToDrop; ++i ) {
	    object o = dds[i];
	    if( o != null ) InsertTextLine(at++, o.ToString());
	 }
      }

      void InsertTextLine(int at, string text) {
	 KString k = default(KString);
	 Module1.GToKString(text ?? "", &k);
	 GKQStatement stm = new GKQStatement(NewStmDBA(), &k);
	 stm.Parse();
	 InsertStatement(at - 1, stm);
      }
   }
}
