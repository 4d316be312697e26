/*
 * Implements an editor page whose lines are GKQStatement objects. It draws each line with colour
 * and marker cues, lets the mouse mark whole lines or columns of the active line, and moves marked
 * lines through a cut/paste buffer, a delete buffer and drag and drop. The editing helpers change
 * the active statement, then recompute the widest line and repaint. A 500 ms timer started in
 * InitInst watches the change counter _UpdCount through UpdateTickCount, so the shared command
 * dialog page hears of an active-line change only after a tick with no further change. The static
 * _CmdDialogPage is dereferenced without a null check by LinkToCmdDialogPage, ExecEnableUserInput
 * and PrepareToExitPage, so it must be set before any of them runs.
 */
namespace Apl {

   using System;
   using System.Collections;
   using System.ComponentModel;
   using System.Drawing;
   using System.Runtime.CompilerServices;
   using System.Runtime.InteropServices;
   using System.Windows.Forms;
   using GSys;
   unsafe public partial class GQBaseLSEPage: GSysLSEPage, IPrintable, IFindReplace {

      /// <summary>
      /// Set to typeof(GKQStatement) in InitInst and returned by TypeOfItems.
      /// </summary>
      Type _TypeOfItems;

      /// <summary>
      /// Static, so every page instance talks to the same dialog page; only InvalidateDialogStm
      /// checks it for null.
      /// </summary>
      protected static GQCmdDialogPage _CmdDialogPage;
      /// <summary>
      /// Created in InitInst; LinkToCmdDialogPage parents it to the host tab page when embedded, or
      /// else to this control.
      /// </summary>
      protected GSysToolTipLabel _ToolTip;
      /// <summary>
      /// Either handed in by the caller or created empty; ExitBaseLSE writes the active line's DBA
      /// into its ThisDBA.
      /// </summary>
      protected GKQDBStr _CmdBuf;
      /// <summary>
      /// Set by UpdateActiveLine and cleared by the next OnPaint, which then scrolls the active
      /// line into view once.
      /// </summary>
      protected bool _Updated;
      /// <summary>
      /// Read only by SelectSymbols: while false, even a single matching symbol opens the popup.
      /// </summary>
      protected bool _AutoInsert;
      /// <summary>
      /// Gates the TryFindSymbol path in ExecTriggerActiveLineChangeEvent.
      /// </summary>
      protected bool _EnableFindSym;
      protected bool _FocusOnCmdTree;
      /// <summary>
      /// Ticks every 500 ms into TriggerActiveLineChangeEvent until BeforeDeletePage stops it.
      /// </summary>
      protected Timer _WFTimer;
      /// <summary>
      /// The highest _UpdCount seen at the previous tick; UpdateTickCount compares against it to
      /// detect a quiet interval.
      /// </summary>
      protected int _TickCount;
      /// <summary>
      /// Counts pending changes; ActiveLineChanged and PrepareKeyStroke increment it.
      /// </summary>
      protected int _UpdCount;
      /// <summary>
      /// While true, the timer handler does nothing; PrepareKeyStroke sets it.
      /// </summary>
      protected bool _UpdDelayed;
      /// <summary>
      /// Snapshot taken by ExitBaseLSE: the active line's text, or an empty string when no line was
      /// active.
      /// </summary>
      protected string _ActiveLineContentAtExit;
      protected int _ActiveLineAtExit;
      /// <summary>
      /// InitInst runs before ExecStateFromXmlDoc, so the XML state can override the defaults it
      /// sets. NewCmdBuf runs only after _CmdBuf holds the given buffer. If any step throws, ok
      /// stays false and the finally disposes through the base class before the exception
      /// propagates. This skips this class's Dispose override, so the dialog page is not
      /// invalidated.
      /// </summary>
      public GQBaseLSEPage(GXmlElement xml, GKQDBStr buf) {
	 bool ok = false;
	 try {
	    this.InitInst();
	    if( xml != null ) this.ExecStateFromXmlDoc(xml);
	    this._CmdBuf = buf;
	    this.NewCmdBuf(false);
	    ok = true;
	 } finally {
	    if( ok == false ) base.Dispose(true);
	 }
      } // !GQBaseLSEPage

      /// <summary>
      /// Same construction path, but it starts with a new empty command buffer and does not call
      /// NewCmdBuf.
      /// </summary>
      public GQBaseLSEPage(GXmlElement xml) {
	 bool ok = false;
	 try {
	    this.InitInst();
	    if( xml != null ) this.ExecStateFromXmlDoc(xml);
	    this._CmdBuf = new GKQDBStr();
	    ok = true;
	 } finally {
	    if( ok == false ) base.Dispose(true);
	 }
      } // !GQBaseLSEPage

      /// <summary>
      /// When disposing, the shared dialog's active statement is invalidated first; the finally
      /// guarantees the base disposal even if that call throws.
      /// </summary>
      protected override void Dispose(bool disposing) {
	 if( disposing ) {
	    try {
	       this.InvalidateDialogStm();
	    } finally {
	       base.Dispose(true);
	    }
	 } else {
	    base.Dispose(false);
	 }
      } // !Dispose

      void InvalidateDialogStm() {
	 if( _CmdDialogPage != null ) _CmdDialogPage.InvalidateActiveStm();
      } // !InvalidateDialogStm

      public override Type TypeOfItems
      {
	 get
	 {
	    return _TypeOfItems;
	 }
      } // !TypeOfItems

      /// <summary>
      /// Write-only; the value reaches the container only for an embedded page and is dropped
      /// otherwise.
      /// </summary>
      public bool LockAutoHide { [param: MarshalAs(UnmanagedType.U1)] set {
	    if( IsEmbedded ) HostTabPage.Cntnr.LockAutoHide = value;
	 }
      }

      public override bool IsDragDropDestination {
	 [return: MarshalAs(UnmanagedType.U1)]
	 get {
	    return false;
	 }
      }

      public override int ItemsToDrop
      {
	 get
	 {
	    uint    n   = 0;
	    uint    nms = this.MarkedLinesCount;
	    if( nms == 0) {
	       if( this.ActiveObjOk && ActiveObj.ColumnsMarked ) n = 1;
	    } else {
	       n = nms;
	    }
	    return (int)n;
	 }
      } // !ItemsToDrop

      public override object FirstItemToDrop
      {
	 get
	 {
	    return this[1];
	 }
      } // !FirstItemToDrop

      public override object this[uint i] { get {
	 if( i <= this.ItemsToDrop ) {
	    if( this.MarkedLinesCount == 0 ) return ActiveObj.GetMarkedText();
	    uint llns = this.Lines;
	    uint mnt  = 0;
	    uint lnn  = 0; 
	    GKQStatement lx;
	    do {
	       ++lnn;
	       lx = this.get_ValidStmAtn(lnn);
	       if( lx.Marked ) ++mnt;
	    } while( mnt < i );
	    if( lx.Marked ) return lx;
	 }
	 return null;
      } } // !get_NthItemToDrop

      public GKQDBStr CmdBuf
      {get
	 {
	    return _CmdBuf;
	 }
      }

      /// <summary>
      /// Falls back to 1 when the active line is out of range, for example when ActiveLine is 0.
      /// </summary>
      public virtual uint ActiveLineDBA
      {get
	 {
	    int dba = 1;
	    if( this.LineIsInRange((int)this.ActiveLine) ) {
	       dba = (int)this.get_ValidStmAtn(this.ActiveLine).DBA;
	    }
	    return (uint)dba;
	 }
      }

      public int ActiveLineAtExit
      {get
	 {
	    return _ActiveLineAtExit;
	 }
      } // !ActiveLineAtExit

      public bool MarkActiveObj {
	 set {
	    if( this.ActiveObjOk ) {
	       ActiveObj.Marked = value;
	    }
	 }
      }

      /// <summary>
      /// Only the active line carries column marks here, so the count is 0 or 1.
      /// </summary>
      public uint MarkedColumnsCount {get {
	    bool cmok = false;
	    if( this.LineIsInRange((int)ActiveLine) ) {
	       cmok = this.ActiveObj.ColumnsMarked;
	    }
	    return (uint)((cmok) ? 1 : 0);
	 }
      }

      public bool MarkedColumnsFound {
	 [return: MarshalAs(UnmanagedType.U1)]
	 get {
	    return this.ActiveLineOk && this.MarkedColumnsCount != 0;
	 }
      }

      public override uint ActiveLineLen {get {
	    return (uint)((ActiveLineOk) ? ActiveObj.LineLen : 0);
	 }
      }

      public virtual string StringToFind {get {
	    return this.ActiveObj.GetMarkedText();
	 }
      }

      /// <summary>
      /// The line number is passed straight to get_ValidStmAtn; the statement produces the text
      /// from fc and vc itself.
      /// </summary>
      public override string NthLine(int line, int fc, int vc) {
	 return this.get_ValidStmAtn((uint)line).GetTextAt((uint)fc, vc);
      }

      public override string NthLineSec(int line, int* bgn, int* end) {
	 return this.get_ValidStmAtn((uint)line).GetMarkedText(bgn,end);
      } // !NthLineSec

      /// <summary>
      /// A page that is not on top paints every line light yellow. On the top page a marked line is
      /// dark blue even when it is the active line, the active line uses _ActiveLineBrush, and all
      /// others are white.
      /// </summary>
      public override Brush LineBackBrush(int line) {
	 return (this.IsTopPage) ? ((this.get_ValidStmAtn((uint)line).Marked) ? Brushes.DarkBlue
	       : (line == ActiveLine) ? _ActiveLineBrush : Brushes.White) : Brushes.LightYellow;
      } // !LineBackBrush

      /// <summary>
      /// Priority is marked (white), then bad (red), then comment (green), then black.
      /// </summary>
      public override Brush LineForeBrush(int line) {
	 GKQStatement stl = this.get_ValidStmAtn((uint)line);
	 return (stl.Marked) ? Brushes.White: ((stl.IsBad) ? Brushes.Red :
	       ((stl.TypeIsComment) ? Brushes.ForestGreen : Brushes.Black));
      } // !LineForeBrush

      public override void SaveObjectInDB() {
      }

      /// <summary>
      /// The caret is updated only when there are lines and this control has focus.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public override bool CanUpdCursorPos() {
	 return this.Lines > 0 && this.Focused == true;
      }

      public virtual string NextLineToPrint(int* line, [MarshalAs(UnmanagedType.U1)]bool all) {
	 int    llns = (int) this.Lines;
	 string lntp = null;
	 int    lnl  = ++*line;
	 if( lnl <= llns ) {
	    if( all ) {
	       lntp = StringToPrint(lnl);
	    } else {
	       this.get_ValidStmAtn((uint)lnl);
	       if( *line < llns ) {
		  while( !this.get_ValidStmAtn((uint)*line).Marked ) {
		     *line = *line + 1;
		     if( *line >= llns ) break;
		  }
	       }
	       if( this.get_ValidStmAtn((uint)*line).Marked ) {
		  lntp = StringToPrint(*line);
	       }
	    }
	 }
	 return lntp;
      } // !NextLineToPrint

      /// <summary>
      /// Only the active line gets the arrow; DrawLineMark picks its colour.
      /// </summary>
      protected override void DrawLineMarker(System.Drawing.Graphics gc, int l, float y) {
	 if( l == ActiveLine ) {
	    this.DrawLineMark(gc, y);
	 }
      } // !DrawLineMarker

      protected override void DrawTypeMarker(System.Drawing.Graphics gc, int l, float y) {
	 if( this.Validn(l) ) {
	    this.DrawTypeMark(gc,l,y);
	 }
      } // !DrawTypeMarker

      protected override void DrawBreakMarker(System.Drawing.Graphics gc, int l, float y) {
	 if( this.Validn(l) ) {
	    this.DrawBreakPointMark(gc, this.get_ValidStmAtn((uint)l).IsBreakPoint, y);
	 }
      }

      /// <summary>
      /// A drop is accepted only while Shift is held and the source has something to give.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public override bool DragDropDataValid(DragEventArgs ea, IDragDropSource dds) {
	 return GSysSWFControl.ShiftDown && dds != null && dds.ItemsToDrop > 0;
      }

      public override int GetValidDragDropDst(DragEventArgs ea, IDragDropSource dds) {
	 Point scrp = new Point(ea.X, ea.Y);
	 Point cwrp = PointToClient(scrp);
	 uint  l0   = (uint)CsrLine(cwrp.Y);
	 uint  l    = 1;
	 if( (int)l0 > 0 ) l = (uint)((1 > l0) ? 1 : l0);
	 uint  ll   = l;
	 if( l <= this.Lines && this.get_ValidStmAtn(l).Marked ) ll = uint.MaxValue;
	 return (int)ll;
      } // !GetValidDragDropDst

      [return: MarshalAs(UnmanagedType.U1)]
      public override bool DropDataHere(DragEventArgs ea, IDragDropSource dds, uint eff) {
	 Point  scrp = new Point(ea.X, ea.Y);
	 Point  cwrp = PointToClient(scrp);
	 uint   l0   = (uint)CsrLine(cwrp.Y);
	 uint   nsie = (uint)dds.ItemsToDrop;
	 if( nsie > 0 ) {
	    object drpff = dds.FirstItemToDrop;
	    GSysListViewItem litm = drpff as GSysListViewItem;
	    if( litm != null ) {
	       DropErrorLogItmHere(litm, cwrp);
	    } else if( drpff is GKQStatement ) {
	       DropStatementsHere(ea, dds, eff, cwrp);
	    } else {
	       DropStringsHere(ea, dds, eff, cwrp);
	    }
	 }
	 this.PaintAll();
	 return nsie != 0;
      } // !DropDataHere

      /// <summary>
      /// With apn false the buffer is emptied first; with apn true it is appended to. The Clone
      /// result of each marked line is added in line order, and the count is returned.
      /// </summary>
      public uint CopyMarkedLines([MarshalAs(UnmanagedType.U1)]bool apn) {
	 uint ncp = 0;
	 if( !apn ) _CutPasteBuffer.Clear();
	 uint llns = this.Lines;
	 uint lnn  = 1;
	 while( lnn <= llns ) {
	    GKQStatement lx = this.get_ValidStmAtn(lnn);
	    if( lx.Marked ) {
	       _CutPasteBuffer.Add(lx.Clone());
	       ++ncp;
	    }
	    ++lnn;
	 }
	 return ncp;
      } // !CopyMarkedLines

      [return: MarshalAs(UnmanagedType.U1)]
      bool DeleteMarkedLines() {
	 bool ok = MarkedLinesFound;
	 if( ok ) {
	    GMenuItemActionInfo akif = new GMenuItemActionInfo(MenuItemActionBy.ByOnKeyDown);
	    akif.ActionId = ActionId.AcIdDeleteChars;
	    this.HandleMenuItemAction(null, akif);
	 }
	 return ok;
      }

      /// <summary>
      /// Puts the marked statement objects themselves, in line order, into _DeleteBuffer (cleared
      /// first unless apn). It then removes them, passing the active line captured before removal
      /// so RemoveMarkedLines can restore it.
      /// </summary>
      public uint DeleteMarkedLines([MarshalAs(UnmanagedType.U1)]bool apn) {
	 if( !apn ) _DeleteBuffer.Clear();
	 uint ndel = 0;
	 uint llns = this.Lines;
	 int  line = (int)this.ActiveLine;
	 uint lnn  = 1;
	 while( lnn <= llns ) {
	    GKQStatement lx = this.get_ValidStmAtn(lnn);
	    if( lx.Marked ) {
	       _DeleteBuffer.Add(lx);
	       ++ndel;
	    }
	    ++lnn;
	 }
	 if( ndel > 0 ) RemoveMarkedLines(line);
	 this.ScrollLineInVArea();
	 return ndel;
      } // !DeleteMarkedLines

      public uint PasteLines() {
	 uint ninp = (uint)_CutPasteBuffer.Count;
	 if( ninp > 0 ) {
	    this.UnMarkAllLines();
	    int aclone = (int)this.ActiveLine;
	    uint itls = ((aclone == 0)? this.Lines: (uint)(aclone - 1));
	    int  line = (int)( ((int)itls <= 0 ) ? 0 : itls );
	    int  nit  = (int)ninp;
	    for( uint it = 1; it <= nit; ++it) {
	       GKQStatement inp = this.get_PasteItemAtn(it);
	       GSysDscData itr = inp.Clone();
	       this.InsData(line - 1 + (int)it, itr);
	       // Each pasted line may be the new widest, so the maximum is raised per line.
	       uint stln = (uint)inp.LineLen; 
	       this.UpdMaxLineLen((int)stln);
	    }
	    uint als = (aclone == 0) ? 0 : ((uint)aclone + (uint)ninp);
	    this.ActiveLine = als;
	    this.ScrollLinAndPaint();
	 }
	 return ninp;
      } // !PasteLines

      /// <summary>
      /// Uses the same placement as PasteLines but takes Clone results from _DeleteBuffer. It
      /// neither unmarks nor updates the widest line, and it leaves the buffer filled.
      /// </summary>
      public uint UnDeleteLines() {
	 int aclone = (int)this.ActiveLine;
	 uint itls  = ((aclone == 0) ? this.Lines : (uint)(aclone - 1));
	 int  line  = ((int)itls <= 0) ? 0 : (int)itls;
	 uint odel  = (uint)_DeleteBuffer.Count;
	 for( uint it = 1; it <= odel; ++it) {
	    GSysDscData itr = this.get_DeleteItemAtn(it).Clone();
	    this.InsData(line - 1 + (int)it, itr);
	 }
	 this.ActiveLine = (aclone == 0) ? 0 : (odel + (uint)aclone);
	 this.ScrollLinAndPaint();
	 return odel;
      } // !UnDeleteLines

      [return: MarshalAs(UnmanagedType.U1)]
      public bool UnMarkChars() {
	 bool ok = false;
	 if( this.ActiveObjOk ) {
	    ok = this.ActiveObj.UnMarkColumns();
	    if( ok ) this.PaintActiveLine();
	 }
	 return ok;
      }

      /// <summary>
      /// Clears both line marks and column marks, repaints only the lines that changed, and returns
      /// how many did.
      /// </summary>
      public uint UnMarkAll() {
	 uint cntr = 0;
	 uint llns = this.Lines;
	 uint lnn  = 1;
	 while( lnn <= llns ) {
	    GKQStatement lx = this.get_ValidStmAtn(lnn);
	    bool telma = lx.UnMark();
	    bool mnchr = lx.UnMarkColumns();
	    if( telma || mnchr ) {
	       ++cntr;
	       this.PaintLine((int)lnn);
	    }
	    ++lnn;
	 }
	 return cntr;
      } // !UnMarkAll

      protected override void ExecTriggerRefresh() {
	 // The toolbar refresh runs only when the low two bits of _TriggerCount are zero, that is on
	 // counts 0, 4, 8 and so on.
	 if( (_TriggerCount & (uint)0x3L) == 0 ) 
	    this.SysMainWnd.UpdateContextToolBar();
	 base.ExecTriggerRefresh();
      }

      public override void ResetSelecting() {
	 // The previous selection mode is kept in _LastSelecting before being reset.
	 this._LastSelecting = _Selecting;
	 if( _Selecting != GSysEditPage.Selecting.IdNotSelecting ) this.UnMarkAll();
	 _Selecting = GSysEditPage.Selecting.IdNotSelecting;
	 this.PaintAll();
      }

      public override uint CellLen(int line, int dsc) {return 0;}
      public override uint CellTrimLen(int line, int dsc) {return 0;}

      /// <summary>
      /// Cursor movement within a cell is delegated to the active statement's field logic.
      /// </summary>
      public override uint MoveCharPosInCell(uint chapos, [MarshalAs(UnmanagedType.U1)]bool curt) {
	 return this.ActiveObj.MoveCharPosInFld(chapos, curt);
      }

      /// <summary>
      /// The widest line is updated before insertion. When the buffer has lines and at is below the
      /// line count, it inserts at at, clamped to 0; otherwise it appends. Example: with 5 lines,
      /// at = 5 or more appends, and at = -2 inserts at 0.
      /// </summary>
      public void InsertStatement(int at, GKQStatement s) {
	 int llns = (int)this.Lines;
	 this.UpdMaxLineLen(s.LineLen);
	 if( llns != 0 && at < llns ) {
	    int attl = (at <= 0) ? 0 : at;
	    this.InsData(attl,s);
	 } else {
	    this.ApnStatement(s);
	 }
      } // !InsertStatement

      public void ApnStatement(GKQStatement s) {
	 this.UpdMaxLineLen(s.LineLen);
	 this.ApnData(s);
      } // !ApnStatement

      /// <summary>
      /// After the keywords are added, the cursor goes to column 0 and the widest line is
      /// recomputed from all lines.
      /// </summary>
      public void AddKeyWords() {
	 this.ActiveObj.AddKeyWords();
	 this.ActiveCharPos = 0;
	 this.UpdMaxLineLen();
	 this.PaintActiveLine();
      } // !AddKeyWords

      public void RefreshActiveLine() {
	 // Reparses and repaints only when the page is enabled and the active line is valid.
	 if( this.Enabled && this.ActiveLineOk ) {
	    this.ActiveObj.Parse();
	    this.PaintActiveLine();
	 }
      }
      /// <summary>
      /// CollectionChanged, SelectionChanged and ObjectsChanged do nothing.
      /// </summary>
      public void CollectionChanged() {}
      public void SelectionChanged([MarshalAs(UnmanagedType.U1)] bool force) {}
      public void ObjectsChanged() {}

      public void PrepareToExitPage() {
	 _CmdDialogPage.HidePage();
      }

      /// <summary>
      /// Converts the text saved by ExitBaseLSE into the KString at s.
      /// </summary>
      public unsafe void GetActiveLineContentAtExit(KString* s) {
	 Module1.GToKString(_ActiveLineContentAtExit,s);
      } // !GetActiveLineContentAtExit

      public override void ActiveLineChanged() {
	 // Only counts the change; the timer turns a quiet period into the actual notification.
	 ++_UpdCount;
      } // !ActiveLineChanged

      public event LSEActiveLineChangedEventHandler LSEActiveLineChanged;
      protected void raise_LSEActiveLineChanged(Object value0, LSEActiveLineChangedEventArgs value1) {
	 // Copying the handler to a local means the null test and the call use the same delegate.
	 LSEActiveLineChangedEventHandler tmp0 = LSEActiveLineChanged;
	 if( tmp0 != null ) tmp0(value0, value1);
      }

      public event LSEStmChangedEventHandler LSEStmChanged;
      protected void raise_LSEStmChanged(Object value0, LSEStmChangedEventArgs value1) {
	 LSEStmChangedEventHandler tmp0 = LSEStmChanged;
	 if( tmp0 != null ) tmp0(value0, value1);
      }

      public void WhenDscObjChanged(object s, DscObjChangedEventArgs ea) {
       // Reparses a dirty statement, moves the cursor to the column reported by the event,
       // repaints, and counts one more change for the timer.
       if( this.Enabled && ActiveLineOk ) {
	  this.ActiveObj.ParseIfDirty();
	  this.ActiveCharPos = ea.Column;
	  this.PaintActiveLine();
	  this.ActiveLineChanged();
       }
      }

      public void OnDBsObjDoubleClick(object s, DBsObjDoubleClickedEventArgs ea) {
	 this.ExecDBsObjDoubleClick(s, ea);
      } // !OnDBsObjDoubleClick

      public override void CharPosChanged(int cpo) {
	 // The position is clamped to the line length before use. The statement is reparsed if dirty
	 // before LSEStmChanged carries it and the clamped position.
	 if( this.ActiveLineOk && cpo >= 0 ) {
	    int cpor = Math.Min(cpo,(int)this.ActiveLineLen);
	    MakeCharPosVisible(cpor);
	    ShowCursorStatus();
	    UpdCursorPos();
	    GKQStatement lx = ActiveObj;
	    this.ActiveObj.ParseIfDirty();
	    raise_LSEStmChanged(this, new LSEStmChangedEventArgs(lx,cpor));
	 }
      }

      /// <summary>
      /// Each call adds the dialog page handlers again, so calling it twice delivers each event
      /// twice.
      /// </summary>
      public void LinkToCmdDialogPage() {
	 if( this.IsEmbedded ) {
	    base.HostTabPage.Controls.Add(this._ToolTip);
	 } else {
	    this.Controls.Add(this._ToolTip);
	 }
	 this.LSEActiveLineChanged += new LSEActiveLineChangedEventHandler(_CmdDialogPage.OnLSEActiveLineChanged);
	 this.LSEStmChanged += new LSEStmChangedEventHandler(_CmdDialogPage.OnLSEStmChanged);
      } // !LinkToCmdDialogPage

      public override void BeforeDeletePage() {
	 // The timer is stopped first so no tick reaches a page that is being removed.
	 this._WFTimer.Stop();
	 this.RemoveDelegates();
	 base.BeforeDeletePage();
      }

      /// <summary>
      /// Registers this page as the LSE page of both the main command tree and the shared dialog
      /// page, then marks the dialog ready. The Suspend here is paired with the Resume in
      /// ExitBaseLSE.
      /// </summary>
      protected override void ExecEnableUserInput() {
	 this.MakeFocusPage();
	 this.Suspend();
	 GMW  nip  = Module1.GetMainWnd();
	 var cmt = nip.MainCmdTree;
	 cmt.ZeroCurrentLine();
	 cmt.BaseLSEPage = this;
	 _CmdDialogPage.LSEPage = this;
	 this.Cursor    = System.Windows.Forms.Cursors.Default;
	 AdjustWidthToMaxLineLen();
	 _CmdDialogPage.Ready  = true;
	 this.PaintAll();
      }
      public override void MakeTopPage() {
	 base.MakeTopPage();
	 this.MakeActiveLineVisible();
	 this.PaintActiveLine();
      } // !MakeTopPage

      public override void MakeFocusPage () {
	 // ProcInstEnabled is set on the dialog page before the base makes this page the focus page.
	 _CmdDialogPage.ProcInstEnabled = true;
	 base.MakeFocusPage();
	 return;
      } // !MakeFocusPage

      protected override void OnPaint(PaintEventArgs ea) {
	 // Order matters: the scrollbar is sized first, then the one-time scroll requested through
	 // _Updated, then the markers are cleared and the visible lines drawn.
	 base.OnPaint(ea);
	 this.SetVScroll();
	 if( _Updated ) {
	    _Updated = false;
	    this.ScrollLineInVArea();
	 }
	 this.ClearMarkerArea();
	 this.PaintVisibleLines(ea);
      } // !OnPaint

      protected override void OnKeyDown(KeyEventArgs ea) {
	 this.HandleOnKeyDown(ea);
      }

      /// <summary>
      /// A left press with Shift held on a marked line drags the marked lines. Any other left press
      /// ends the last selection and goes to the line; there it anchors marking lines in the select
      /// area, or columns of the active line in the text.
      /// </summary>
      protected override void OnMouseDown(MouseEventArgs ea) {
	 int line = CsrLine(ea.Y);
	 bool left = ea.Button == MouseButtons.Left;
	 // A Shift press on a marked line starts a drag and returns before any selection is reset.
	 if( left && GSysSWFControl.ShiftDown && this.Validn(line) && this.get_ValidStmAtn((uint)line).Marked ) {
	    this.ExecDoDragDrop();
	    return;
	 }
	 if( left ) this.ResetSelecting();
	 base.OnMouseDown(ea);
	 // Anchoring happens only when the page has lines; the area under the pointer picks line
	 // marking or column marking.
	 if( left && this.Lines > 0 ) {
	    GSysEditPage.Area ar = GetArea(ea);
	    if( ar == GSysEditPage.Area.ArSelect ) this.InitSelLines((uint)line);
	    else if( ar == GSysEditPage.Area.ArEdit ) this.InitSelChars(_LastDownCharPos);
	 }
      } // !OnMouseDown

      /// <summary>Moving with the left button held marks from the anchor to the pointer.</summary>
      protected override void OnMouseMove(MouseEventArgs ea) {
	 base.OnMouseMove(ea);
	 int line, col;
	 if( ea.Button == MouseButtons.Left ) {
	    // MouseLineOk fills line and col from the pointer; the selection mode chosen on the press
	    // decides which one is used.
	    this.MouseLineOk(&line, &col);
	    if( this.SelectingLines ) this.MarkLines((uint*)&line, false);
	    else if( this.SelectingChars ) this.MarkChars(&col);
	 }
      } // !OnMouseMove

      public virtual void FindNext(string what) {
	 this.FindNextString(what);
      }

      protected GKQStatement ActiveObj {
	 get {
	    // The statement at ActiveLine; several callers first check ActiveObjOk or ActiveLineOk.
	    uint aline = ActiveLine;
	    return this.get_ValidStmAtn(aline);
	 }
      } // !ActiveObj

      protected GKQStatement get_ValidStmAtn(uint n) {
	 // The as cast yields null for an item that is not a GKQStatement.
	 return ValidObjAtn((int)n) as GKQStatement;
      }

      protected GKQStatement get_PasteItemAtn(uint n) {
	 // Buffer positions are 1-based here and 0-based in the list; get_DeleteItemAtn follows the
	 // same rule.
	 return _CutPasteBuffer[(int)n-1] as GKQStatement;
      }

      protected GKQStatement get_DeleteItemAtn(uint n) {
	    return _DeleteBuffer[(int)n-1] as GKQStatement;
      } // !get_DeleteItemAtn

      protected void AllocOneLine() {
	 // Guarantees at least one line without adding one to a page that already has lines.
	 if( this.Lines == 0 ) this.ApnOneLine();
      }

      protected void ApnOneLine() {
	 // The new DBA is 1 on an empty page, or else the last line's DBA plus one; NewStmDBA uses the
	 // maximum over all lines instead.
	 this.ApnStatement(new GKQStatement(this.Lines == 0 ? 1 : this.get_ValidStmAtn(this.Lines).DBA + 1));
      }

      protected void HideDialogPage() {
	 _CmdDialogPage.HidePage();
      }

      protected void InvalidateActiveStm() {
	 // Clears the active line and cursor here and the active statement in the dialog page.
	 this.ActiveLine   = 0;
	 this.ActiveCharPos = 0;
	 _CmdDialogPage.InvalidateActiveStm();
      }

      [return: MarshalAs(UnmanagedType.U1)]
      protected bool DeleteActiveLine() {
	 // Goes through the marked-lines path, so any other marked lines are deleted along with the
	 // active one.
	 this.MarkActiveObj = true;
	 return this.DeleteMarkedLines();
      }

      protected void UpdateActiveLine([MarshalAs(UnmanagedType.U1)] bool erro, int line) {
	 this._Updated    = true;
	 uint als = 0;
	 if(line != 0) {
	    this.ActiveLine = (line == this.Lines) ? 1 : this.Lines;
	    als = (uint)line;
	    this.ActiveLine = (uint)line;
	    this.ActiveObj.ExecFailed = erro;
	 }
	 this.ActiveLine   = als;
	 this.ActiveCharPos = 0;
      }

      protected void UpdateActiveLineLength(int np) {
	 this.UpdMaxLineLen();
	 this.ActiveCharPos = np;
	 this.PaintActiveLine();
      } // UpdateActiveLineLength

      [return: MarshalAs(UnmanagedType.U1)]
      protected virtual bool ExecTriggerActiveLineChangeEvent(object s, EventArgs ea) {
	 bool accs = _StillValid;
	 if( accs ) {
	    accs = (_UpdDelayed == false && GSysSWFControl.ShiftDown == false
		&& (UpdateTickCount() != false));
	    if( accs ) {
	       if( this.ActiveObjOk && this.ActiveObj.NotAllSpa
		     && _EnableFindSym && this.ActiveObj.MayBeAStm ) {
		  this.TryFindSymbol(ActiveCharPos);
	       } else {
		  _CmdDialogPage.MustUpdate();
		  raise_LSEActiveLineChanged(this, new LSEActiveLineChangedEventArgs((this.ActiveObjOk) ? this.ActiveObj : null));
	       }
	       if( this.Enabled ) {
		  this.ShowCursorStatus();
		  this.PaintActiveLine();
	       }
	    }
	 }
	 return accs;
      } // ExecTriggerActiveLineChangeEvent

      protected void TriggerActiveLineChangeEvent(object s, EventArgs ea) {
	 // Adapts the method to the EventHandler signature the timer needs.
	 this.ExecTriggerActiveLineChangeEvent(s,ea);
      } // !TriggerActiveLineChangeEvent

      [return: MarshalAs(UnmanagedType.U1)]
      protected bool UpdateTickCount() {
	 int  tct = _UpdCount;
	 bool trg = false;
	 if(tct > 0) {
	    if(tct > _TickCount) _TickCount = tct;
	    else {
	       _UpdCount = 0;
	       _TickCount = 0;
	       trg       = true;
	    }
	 }
	 return trg;
      }

      void InitInst() {
	 _LastDownLine   = 1;
	 _Updated        = false;
	 _AutoInsert     = false;
	 UpdFocusOnCmdTree();
	 _TypeOfItems    = typeof(GKQStatement);
	 _EnableFindSym  = true;
	 _ToolTip        = new GSysToolTipLabel();
	 // RemoveDelegates undoes this subscription; the timer starts at once, during construction.
	 Module1.GetDBsEvntDispatcher().DBsObjDoubleClicked += new DBsObjDoubleClickedEventHandler(this.OnDBsObjDoubleClick);
	 _UpdDelayed     = false;
	 _TickCount      = 0;
	 _UpdCount       = 0;
	 _WFTimer        = new Timer();
	 _WFTimer.Interval = 500;
	 _WFTimer.Tick  += new EventHandler(this.TriggerActiveLineChangeEvent);
	 _WFTimer.Start();
      } // !InitInst

      uint RemoveMarkedLines(int al) {
	 uint remd = 0;
	 int  itmb = 0;
	 GSysDscData selt = (al == 0) ? null: this.get_ValidStmAtn((uint)al);
	 uint llns = this.Lines;
	 GSysDscData nxll = null;
	 bool nxt = false;
	 uint  il  = (uint)al;
	 do {
	    // The search stops at the last line; if every later line is marked, no fallback is kept.
	    if( il >= llns ) break;
	    nxt = !this.get_ValidStmAtn(++il).Marked;
	 } while(nxt == false);
	 if( nxt ) nxll = this.get_ValidStmAtn(il);
	 uint jl = llns;
	 GKQStatement wkst;
	 while( jl >= 1 ) {
	    wkst = this.get_ValidStmAtn(jl);
	    if( wkst.Marked ) {
	       this.RmvData((GSysDscData)wkst);
	       ++remd;
	    } else {
	       itmb = (itmb > wkst.LineLen) ? itmb : wkst.LineLen;
	    }
	    --jl;
	 }
	 this.UpdMaxLineLen(itmb);
	 if( remd > 0 ) {
	    bool aclc = false;
	    uint nal;
	    // An empty page gets an undefined active line. Otherwise FindObjLineInBuf locates the old
	    // statement, and a result of 0 switches to the fallback.
	    if( this.Lines == 0 ) {
	       this.SetActiveLineUdf();
	    } else {
	       this.ActiveLine = 0;
	       nal = ( al == 0 ) ? 0 : this.FindObjLineInBuf(selt);
	       if( al != 0 && (aclc = nal == 0) && nxll != null ) nal = this.FindObjLineInBuf(nxll);
	       this.ActiveLine = nal;
	       this.ActiveCharPos = 0;
	       if( aclc) this.ActiveLineChanged();
	    }
	 }
	 return remd;
      } // !RemoveMarkedLines

      /// <summary>
      /// Inserts before the active line, or appends when none is active, then makes the new
      /// statement active by locating it in the buffer.
      /// </summary>
      private void AddNewStm() {
	 GKQStatement wks = new GKQStatement(NewStmDBA());
	 int line = (int)this.ActiveLine;
	 if( this.ActiveLine == 0 ) line = (int)(this.Lines + 1);
	 InsertStatement(line, wks);
	 this.ActiveLine = this.FindObjLineInBuf(wks);
	 this.ActiveCharPos = 0;
      } // !AddNewStm

      /// <summary>An address no line of the buffer holds: one past the highest.</summary>
      uint NewStmDBA() {
	 uint dba = 0;
	 // On an empty page the loop does not run and the result is 1.
	 for( uint i = 1 ; i <= this.Lines ; ++i ) dba = Math.Max(dba, this.get_ValidStmAtn(i).DBA);
	 return dba + 1;
      } // !NewStmDBA

      /// <summary>
      /// Only positive lengths count; an empty page gives 0.
      /// </summary>
      uint UpdMaxStmlen() {
	 uint itms = 0;
	 uint llns = this.Lines;
	 for( uint i = 1 ; i <= llns ; ++i ) {
	    int stln = (int)(this.get_ValidStmAtn(i).LineLen);
	    itms = (stln > 0) ? ((itms > (uint)stln) ? itms : (uint)stln) : itms;
	 }
	 return itms;
      } // !UpdMaxStmlen

      /// <summary>
      /// While waiting for the user with focus, the arrow is red after a failed execution, blue
      /// when the cursor is pinned, green otherwise, and orange without a valid active line.
      /// Without focus it is white or black, and it is yellow while not waiting.
      /// </summary>
      void DrawLineMark(System.Drawing.Graphics gc, float rcy) {
	 Brush cirb;
	 if( this.WaitingForUser) {
	    if( this.Focused == true ) {
	       if( this.ActiveObjOk ) {
		  if( ActiveObj.ExecFailed ) {
		     cirb = Brushes.Red;
		  } else if( _CursorPinned ) {
		     cirb = Brushes.Blue;
		  } else {
		     cirb = Brushes.Green;
		  }
	       } else {
		  cirb = Brushes.Orange;
	       }
	    } else {
	       if( ActiveObjOk ) cirb = Brushes.White;
	       else cirb = Brushes.Black;
	    }
	 } else {
	    cirb = Brushes.Yellow;
	 }
	 this.DrawRightArrow(gc, rcy, cirb);
      } // !DrawLineMark

      /// <summary>
      /// Types not listed keep the white mark.
      /// </summary>
      void DrawTypeMark(System.Drawing.Graphics gc, int l, float rcy) {
	 Brush tmrk = Brushes.White;
	 switch( (GKQStatement.TypeId)this.get_ValidStmAtn((uint)l).TypeIs() ) {
	    case GKQStatement.TypeId.TypVal:  tmrk = Brushes.Blue; break;
	    case GKQStatement.TypeId.TypDat:  tmrk = Brushes.Orange; break;
	    case GKQStatement.TypeId.TypSys:  tmrk = Brushes.MistyRose; break;
	    case GKQStatement.TypeId.TypSpe:  tmrk = Brushes.Black; break;
	    case GKQStatement.TypeId.TypExt:  tmrk = Brushes.PaleTurquoise; break;
	    case GKQStatement.TypeId.TypRes:  tmrk = Brushes.Aquamarine; break;
	 } // !switch
	 this.DrawTypeMarkAt(gc, tmrk, rcy);
      } // !DrawTypeMark

      /// <summary>
      /// The cursor moves one column past the inserted character.
      /// </summary>
      void InsertChar([MarshalAs(UnmanagedType.U2)] char ch) {
	 int np = this.ActiveCharPos;
	 ActiveObj.InsertCharAt((uint)np,ch);
	 np = this.ActiveCharPos + 1;
	 this.UpdateActiveLineLength(np);
      }

      void DeleteChar([MarshalAs(UnmanagedType.U1)] bool left) {
	 int np = this.ActiveCharPos;
	 // RemoveCharAt supplies the new cursor position.
	 np = (int)ActiveObj.RemoveCharAt((uint)np,left);
	 this.UpdateActiveLineLength(np);
      } // !DeleteChar

      void DelAllChars() {
	 ActiveObj.DelAllChars();
      } // !DelAllChars

      void ClearFld() {
	 DeleteFld(false);
      } // !ClearFld

      /// <summary>
      /// The statement is reparsed if dirty before the field operation; remove is false for
      /// ClearFld and true for the parameterless DeleteFld.
      /// </summary>
      void DeleteFld([MarshalAs(UnmanagedType.U1)]bool remove) {
	 ActiveObj.ParseIfDirty();
	 int  np = this.ActiveCharPos;
	 np = (int)ActiveObj.DeleteFld((uint)np,remove);
	 this.UpdateActiveLineLength(np);
      } // !DeleteFld

      void DeleteFld() {
	 DeleteFld(true);
      } // !DeleteFld

      void DeleteFldSec(int bgn, int end) {
	 ActiveObj.ParseIfDirty();
	 int np = (int)ActiveObj.DeleteFldSec(bgn,end);
	 UpdateActiveLineLength(np);
      } // !DeleteFldSec

      uint NextFld(uint chapos) {
	 return ActiveObj.MoveCharPosInNextFld(chapos);
      }

      uint PrevFld(uint chapos) {
	 return ActiveObj.MoveCharPosInPrevFld(chapos);
      }

      /// <summary>
      /// The search starts at column 0 when fi is set, and at 0x7fff otherwise.
      /// </summary>
      uint FiLaFld([MarshalAs(UnmanagedType.U1)] bool fi) {
	 int chapos = (!fi) ? 0x7fff : 0;
	 return ActiveObj.MoveCharPosInPrevFld((uint)chapos);
      } // !FiLaFld

      void MarkLines(uint* lin, [MarshalAs(UnmanagedType.U1)] bool forde) {
	 uint llns = this.Lines;
	 uint lastln = _LastDownLine;
	 if( *(int*)lin == lastln || LineNotInRange((int)lastln) ) {
	    for( uint i = 1 ; i <= llns; ++i ) {
	       if( this.get_ValidStmAtn(i).UnMark() ) this.PaintLine((int)i);
	    }
	 } else {
	    uint lnr = (uint)(*(int*)lin);
	    lastln = _LastDownLine;
	    uint mibeg;
	    uint miend;
	    if( (int)lnr > lastln) {
	       mibeg = lastln;
	       miend = lnr - 1;
	    } else {
	       if( (int)lnr <= 0 ) {
		  mibeg = lastln;
		  miend = Lines;
	       } else {
		  mibeg = lnr;
		  miend = lastln - 1;
	       }
	    }
	    uint i,j;
	    i = 1;
	    j = mibeg - 1;
	    while( i <= j ) {
	       this.UnMarkLine((int)i, false);
	       ++i;
	    }
	    i = mibeg;
	    while( i <= miend ) {
	       this.MarkLine((int)i, false);
	       ++i;
	    }
	    i = miend + 1;
	    while( i <= llns ) {
	       this.UnMarkLine((int)i, false);
	       ++i;
	    }
	 }
	 this.PaintAll();
      } // !MarkLines

      /// <summary>
      /// _LastDownCharPos is the anchor column. Example: anchor 4 and pointer 8 gives columns 5 to
      /// 8; pointer 2 gives 3 to 4. Equal columns give cend below cbeg, an empty range. The end is
      /// clamped to the line length.
      /// </summary>
      void MarkChars(int* col) {
	 int cbeg = *col;
	 int lcdp = _LastDownCharPos;
	 int cend;
	 if( cbeg == lcdp ) {
	    cend = cbeg - 1;
	 } else {
	    cbeg = (cbeg > lcdp) ? (lcdp + 1) : (cbeg + 1);
	    cend = (*col > lcdp) ? *col : lcdp;
	 }
	 if( this.ActiveLineOk ) {
	    ActiveObj.MarkColumns(cbeg, (cend < (int)ActiveObj.LineLen) ? cend : (int)ActiveObj.LineLen);
	    this.PaintActiveLine();
	 }
      } // !MarkChars

      /// <summary>
      /// When the anchor column lies outside any field, this acts like MarkChars. Otherwise marking
      /// stays inside the anchor's field. In the same field, the range is clamped to the field
      /// bounds. A pointer in an earlier field marks from the field start to the anchor, and a
      /// later field from after the anchor to the field end. It does not repaint.
      /// </summary>
      void MarkFldColumns(int* col) {
	 int cbeg, cend;
	 cbeg = cend = 0;
	 int  fdlc = ActiveObj.GetFldFromCharPos((uint)_LastDownCharPos);
	 if(fdlc < 0) {
	    int cp = *col;
	    if( cp == _LastDownCharPos ) {
	       cbeg = cp;
	       cend = cbeg - 1;
	    } else {
	       cbeg = ((cp > _LastDownCharPos) ? (_LastDownCharPos + 1) : (cp + 1));
	       cend = ((cp > _LastDownCharPos) ? cp : _LastDownCharPos);
	    }
	 } else {
	    int cbf = (int)ActiveObj.GetNthFldBgn((uint)fdlc);
	    int cef = (int)ActiveObj.GetNthFldEnd((uint)fdlc);
	    int fdlm = (int)ActiveObj.GetFldFromCharPos((uint)(*col));
	    if( fdlc == fdlm ) {
	       int cm = *col;
	       if( cm > _LastDownCharPos ) {
		  cbeg = _LastDownCharPos + 1;
		  cbeg = ((cbeg > cbf) ? cbeg : cbf);
		  int tmp = cm;
		  cend = ((tmp < cef) ? tmp : cef);
	       } else if( cm < _LastDownCharPos ) {
		  cbeg = cm + 1;
		  cbeg = ((cbeg > cbf) ? cbeg : cbf);
		  cend = ((_LastDownCharPos < cef) ? _LastDownCharPos : cef);
	       } else {
		  cbeg = cm; cend = cbeg - 1;
	       }
	    } else if( fdlm < fdlc ) {
	       cbeg = cbf; cend = _LastDownCharPos;
	    } else {
	       cbeg = _LastDownCharPos + 1; cend = cef;
	    }
	 }
	 int tmpl = ActiveObj.LineLen;
	 int lcst   = (cend < tmpl) ? cend : tmpl;
	 ActiveObj.MarkColumns(cbeg, lcst);
      } // !MarkFldColumns

      /// <summary>
      /// The page itself is stored under the IDragDropSource type name, and either copy or move is
      /// offered. A receiver reads the items through ItemsToDrop and the indexer.
      /// </summary>
      void ExecDoDragDrop() {
	 string nam = typeof(IDragDropSource).ToString();
	 DataObject obj = new DataObject();
	 obj.SetData(nam,true,this);
	 this.DoDragDrop(obj, DragDropEffects.Copy | DragDropEffects.Move);
      }

      /// <summary>
      /// Requires marked lines here and a target that is not a marked line. The dropped statements
      /// are collected as parsed, marked clones. When bit 0 of eff (DragDropEffects.Copy) is clear,
      /// the marked lines are removed first, as for a move. They are then inserted before the
      /// target line, or appended when the pointer was below the last line.
      /// </summary>
      void DropStatementsHere(DragEventArgs ea, IDragDropSource dds, uint eff, Point mp) {
	 uint mnt = this.MarkedLinesCount;
	 if( mnt != 0 && this.GetValidDragDropDst(ea, dds) != -1 ) {
	    int  ldv = this.CsrLine(mp.Y);
	    GSysDscData dst = this.DataItemAtn((uint)ldv);
	    int line = (int)this.ActiveLine;
	    ArrayList objd = new ArrayList((int)mnt);
	    for( uint i = 1; i <= mnt; ++i ) {
	       GKQStatement sti = (dds[i] as GKQStatement).Clone() as GKQStatement;
	       sti.Parse();
	       sti.Marked = true;
	       objd.Add(sti);
	    }
	    if( (eff & 0x1) == 0 ) RemoveMarkedLines(line);
	    // The line dropped on is found again once the moved lines are gone.
	    int  llns = (int)this.Lines;
	    if( dst != null ) ldv = (int)this.FindObjLineInBuf(dst);
	    bool avnd = ( dst == null ) ? true : false;
	    // With a target, insertion starts at index ldv - 1; without one, it starts at the line
	    // count, which appends.
	    uint inpt = (uint)(( avnd ) ? llns : (ldv - 1));
	    for( uint i = 1; i <= mnt; ++i) {
	       Object objc = (objd[(int)i-1]);
	       this.InsData((int)inpt,objc);
	       ++inpt;
	    } // !for
	    // After an append no line is active; otherwise inpt, the index after the last inserted
	    // item.
	    uint inal = ((avnd) ? 0 : inpt);
	    this.ActiveLine = inal;
	 }
      }

      /// <summary>
      /// The popup opens below the active line at column 17 or further right; without keywords it
      /// returns Cancel and shows nothing.
      /// </summary>
      DialogResult SelectKeyWords(GSysTextListBox box, int col) {
	 box.SelectionMode = SelectionMode.MultiExtended;
	 DialogResult db;
	 if( this.ActiveObj.FillPopupWithKwds(box) > 0 ) {
	    int  icol = (col > 17) ? col : 17;
	    Point x = new Point();
	    x.X = this.EColX(icol);
	    x.Y = this.ELinY((int)this.ActiveLine + 1);
	    Point y = this.PointToScreen(x);
	    db = this.PopupForm.ShowBoxAt(y);
	 } else {
	    db = DialogResult.Cancel;
	 }
	 return db;
      }

      /// <summary>
      /// The symbol count goes to *syms. With no symbols the result is Cancel. With one symbol and
      /// _AutoInsert set, the result is OK without a popup. In every other case the popup decides.
      /// </summary>
      DialogResult SelectSymbols(GSysTextListBox box, int col, uint* syms) {
	 DialogResult db = DialogResult.OK;
	 box.SelectionMode = SelectionMode.One;
	 uint    nsym = (uint)ActiveObj.FillPopupWithSymbols(box);
	 *(int*)syms = (int)nsym;
	 if( (nsym == 1 && _AutoInsert == false) || nsym > 1) {
	    int  icol = ((col > 17) ? col : 17);
	    Point x = new Point();
	    x.X = this.EColX(icol);
	    x.Y = this.ELinY((int)this.ActiveLine + 1);
	    Point y = this.PointToScreen(x);
	    db = this.PopupForm.ShowBoxAt(y);
	 } else if( nsym == 0 ) {
	    db = DialogResult.Cancel;
	 }
	 return db;
      }

      void RemoveDelegates() {
	 // Removing through a new delegate works because delegates with the same target and method
	 // compare equal.
	 Module1.GetDBsEvntDispatcher().DBsObjDoubleClicked -= new DBsObjDoubleClickedEventHandler(this.OnDBsObjDoubleClick);
      } // !RemoveDelegates

      void ExitBaseLSE() {
	 // The active line and its text are captured before Exit runs. The command buffer then
	 // receives the active line's DBA, and Resume pairs with the Suspend in ExecEnableUserInput.
	 uint  actln = this.ActiveLine;
	 this._ActiveLineAtExit = (int)actln;
	 if( actln == 0 ) {
	    this._ActiveLineContentAtExit = "";
	 } else {
	    this._ActiveLineContentAtExit = ActiveObj.Text;
	 } // !if <actln == 0>
	 this.Exit();
	 this._CmdBuf.ThisDBA = this.ActiveLineDBA;
	 this.Cursor = Cursors.WaitCursor;
	 this.Resume();
      }

      [return: MarshalAs(UnmanagedType.U1)]
      bool FindNextString(string what) {
	 bool fdss;
	 // The find-and-replace box decides the search direction.
	 if( this.SysMainWnd.FindReplaceBox.SearchUp ) {
	    fdss =this.FindNextStringUp(what);
	 } else {
	    fdss = this.FindNextStringDown(what);
	 }
	 return fdss;
      }

      unsafe void GetKByString(string by, KString* kby) {
	 // A null string leaves both the box and kby unchanged.
	 if( by != null ) {
	    this.SysMainWnd.FindReplaceBox.StringToReplace = by;
	    Module1.GToKString(by,kby);
	 }
      }

      void PrepareKeyStroke() {
	 // RemoveEmptyKwds is static, so this applies to all statements. Setting _UpdDelayed blocks
	 // the timer handler while the counter still records the change.
	 GKQStatement.RemoveEmptyKwds = false;
	 _CmdDialogPage.ReloadData();
	 _UpdDelayed = true;
	 ++_UpdCount;
      } // !PrepareKeyStroke

   }// !GQBaseLSEPage
} // !Apl
