/*
 * Edits the fields of one database object through a mask of cells (_Mask). Only the active cell is
 * edited directly: its text lives in an unmanaged buffer allocated at construction. Key presses,
 * mouse clicks and menu actions insert or delete characters there, move the cursor within it or to
 * other cells, and swap its text with the clipboard. The mask formats other cells' text on demand
 * from the object's field values, by field type. Listeners hear of changes through DscObjChanged
 * and of input requests through StartIp, and Dispose frees the buffer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Runtime.InteropServices;

using GSys;
using DBs;

namespace Apl
{
//  A Qmask is a fixed XML formatted page, for describing DB-ID in differer
//  modes:  Display, Define, Input

public abstract partial class GQMaskPage : GSysMaskPage
{
 /// <summary>
 /// Edit buffer of the active cell, allocated in InitInst. Typing, paste, copy, drag-drop and
 /// GetCellString all work on this buffer, not on the object's field.
 /// </summary>
 protected unsafe KStr*    _ActiveCellContent;
 /// <summary>
 /// Set by insert, delete and paste; cleared by LoadActiveCell when the cell is reloaded from the
 /// object.
 /// </summary>
 protected bool            _ActiveCellDirty;


 protected unsafe KQDBMsk*  _Mask;
 protected Type             _TypeOfItems;
 protected bool             _MaskLoaded;

 public abstract void ReLoadObjectFromDB();

 //----------------------------------------------------------------------
 public GQMaskPage( GXmlElement xml )
 {
  // If InitInst or ExecStateFromXmlDoc throws, ok stays false and the partly built control is
  // disposed before the exception propagates.
  bool ok = false;
  try
  {
   InitInst();

   if (xml != null)
    ExecStateFromXmlDoc( xml );
   ok = true;
  }
  finally
  {
   if (!ok) // Failed in constructing object
    base.Dispose( true );
  }
 }

 private unsafe void InitInst()
 {
  ActiveObj = null;

  _Mask = null;
  _MaskLoaded = false;

  // Allocates a raw block and constructs the KStr in place. If Construct throws, the finally frees
  // the block; a null allocation leaves the buffer null.
  IntPtr p  = (IntPtr)Module1.@new( 60u );
  KStr*  a  = (KStr*)p.ToPointer();
  KStr*  s  = null;
  bool   ok = false;
  try {
   s = a!=null ? KStr.Construct( a, 1 ) : null;
   ok = true;
  } finally {
   if (!ok)
    Module1.delete( p.ToPointer() );
  }

  _ActiveCellContent = s;
 }

 private void DisposeManaged()
 {
  FreeUnmanaged();
 }

 //----------------------------------------------------------------------
 //  Interface
 public override Type  TypeOfItems
 {
  get { return _TypeOfItems; }
 }

 //  Dervied class = QMask "Object"
 public override bool ActiveObjOk{ get {return _QMaskObj!=null;} }

 public virtual unsafe bool    MaskOk{ get {return _MaskLoaded && _Mask!=null;} }

 //----------------------------------------------------------------------
 //  Try to Drag-drop data, menu drive
 public override bool IsDragDropDestination  { get{return true;} }

 public override unsafe int ItemsToDrop
 {
  // Offers one drop item while the active cell holds text, otherwise none. The indexer returns
  // that text only for index 1.
  get {return _ActiveCellContent->Len!=0 ? 1 : 0;}
 }

 public override Object FirstItemToDrop{ get {return this[1];} }

 public override unsafe Object this[uint i]
 { get {
  string s = null;
  if (i==1)
   s = new String( _ActiveCellContent->CharBuff );

  return s;
 } }

 //----------------------------------------------------------------------
 public override int CharColumns{ get{return 1024;} }

 public override uint   ActiveLineLen{ get{return (uint)CharColumns;} }

 public override unsafe uint   ActiveLine
 { get { return MaskOk ?
            (uint)(_HdrLines + _Mask->CellAtn( (int)this.ActiveCell )->Line)
                               : 0; } }

 public override int    ActiveCharPos{ get {return ActiveCellToCharPos();} }
 

 //----------------------------------------------------------------------
 public override ActionCode this[ ActionId macid ]
 { get {
  // Actions start disabled. Only save, cut, copy, paste, delete and select-all are enabled; save
  // falls through to the shared assignment.
  ActionCode r = ActionCode.AcCodeDsb;

  switch (macid)
  {
   case ActionId.AcIdSave:
   //  Transform
   case ActionId.AcIdCut:
   case ActionId.AcIdCopy:
   case ActionId.AcIdPaste:
   case ActionId.AcIdDelete:
   case ActionId.AcIdSelectAll:   r = ActionCode.AcCodeEnb; break;
   default:            break;
  }

  return r;
 } }

 public override string NthLine( int line, int fc, int vc )
  => MskLineAtn((uint)line).Value;

 public override unsafe string NthLineSec( int line, int* bgn, int* end )
 {
  *bgn = 1;
  *end = 0;

  return null;
 }

 public override Brush LineBackBrush( int line ){ return Brushes.White; }
 public override Brush LineForeBrush( int line ){ return Brushes.Black; }

 //----------------------------------------------------------------------
 //  Events

 [return: MarshalAs(UnmanagedType.I1)]
 public override bool CanUpdCursorPos()
 {
  return Focused && MaskOk;
 }

 public override unsafe int GetCellDsc( int i )
 {
  return MaskOk ? _Mask->LoadCellDsc( i ) : 0;
 }

 //----------------------------------------------------------------------
 //  Line protocol

 public void PaintLine( int line ){ PaintActiveCell(); }

 //  Drag Drop tgt
 public override int GetValidDragDropDst( DragEventArgs ea, IDragDropSource dds )
 { return 1; }
 
 [return: MarshalAs(UnmanagedType.I1)]
 public override bool DragDropDataValid( DragEventArgs ea, IDragDropSource dds )
 {
  // A drop is accepted only while Shift is held and the source offers at least one item.
  return GSysSWFControl.ShiftDown && dds!=null && dds.ItemsToDrop>0;
 }
 
 //----------------------------------------------------------------------
 [return: MarshalAs(UnmanagedType.I1)]
 public override unsafe bool HandleMenuItemAction( GSysMenuItem mi,
                                                   GMenuItemActionInfo ai )
 {
  // Returns true for each listed action, including Close and Escape, which do nothing here.
  // Unknown actions return false and signal the app that nothing happened.
  bool   rc = true;

  switch ( ai.ActionId )
  {
   case ActionId.AcIdClose:
    break;

   case ActionId.AcIdReLoadObj:
    ReLoadObjectFromDB();
    break;

   case ActionId.AcIdSave:
    SaveObjectInDB ();
    break;

   case ActionId.AcIdCut:
   case ActionId.AcIdClear:
    CutActiveCell();
    break;

   case ActionId.AcIdCopy:
   case ActionId.AcIdCopyToClip:
    CopyActiveCell();
    break;

   case ActionId.AcIdPaste:
   case ActionId.AcIdPasteFromClip:
    {
     GString  s;

     s = GString.FromClipBoard();

     // Pastes only when the clipboard yields text and the object is absent or writable. The text
     // goes into the active cell's buffer as ASCII, marks it dirty and puts the cursor at its
     // start.
     if (s != null && (ActiveObj == null || !ActiveObj.IsReadOnly))
     {
      _ActiveCellDirty = true;
      s.ToAscii( (KString*)_ActiveCellContent );
      ActiveCellCharPos = 0;

      PaintActiveCell();
     }
    }
    break;

   case ActionId.AcIdDelete:
   case ActionId.AcIdDeleteCell:
    DeleteActiveCell();
    break;

   case ActionId.AcIdRestore:
    ReLoadActiveCell();
    PaintActiveCell();
    break;

   case ActionId.AcIdEscape:
    break;
    
   case ActionId.AcIdShKCtrlA:
    // Writes the active cell back, notifies listeners with column 0, then repaints and places the
    // cursor.
    SaveActiveCell();
    this.DscObjectChanged();
    this.PaintAll();
    UpdCursorPos();
    break;

   default:
    rc = false;
    App.CachedApp.SignalNoAction();
    break;
  }
  
  return rc;
 }
 
 public override void DscObjectChanged()
 {
  ObjChanged( 0 );
 }

 public void ObjChanged( int col )
 {
  DscObjChangedEventArgs ea = new DscObjChangedEventArgs( this.PageId, ActiveObj, col );
  raise_DscObjChanged( this, ea );
 }

 public event DscObjChangedEventHandler DscObjChanged;

 protected void raise_DscObjChanged( object value0, DscObjChangedEventArgs value1 ){
        // Copying the delegate to a local keeps an unsubscribe between the null test and the call
        // from causing a null invoke.
        DscObjChangedEventHandler h = DscObjChanged;
        if ( h!=null )
         h( value0, value1 );
       }

 //----------------------------------------------------------------------
 public event StartIpEventHandler StartIp;

 protected void raise_StartIp( object value0, StartIpEventArgs value1 ){
     StartIpEventHandler h = StartIp;
     if ( h != null )
      h( value0, value1 );}

 protected void Go( IpKeyCode kyc )
 {
  Go( kyc, 0 );
 }
 
 public void Go( IpKeyCode kyc, int sc )
 {
  StartIpEventArgs ea = new StartIpEventArgs( this.PageId, (int)kyc, sc );
  raise_StartIp( this, ea );
 }

 //----------------------------------------------------------------------
 public override void MakeTopPage()
 {
  base.MakeTopPage();
  PaintAll();
 }

 //----------------------------------------------------------------------
 // Transform
 [return: MarshalAs(UnmanagedType.I1)]
 public virtual unsafe bool InsertChar([MarshalAs(UnmanagedType.U2)] char ch)
 {
  bool ok = true;

  // With no mask or a read-only object nothing is inserted and the method returns true. Otherwise
  // it returns the buffer's Ok state after the insert, and the cursor moves past the new
  // character.
  if (_Mask!=null && !ActiveObj.IsReadOnly)
  {
   int  p  = ActiveCellCharPos;
  
   ((KString*)_ActiveCellContent)->InsertChar( (uint)p, ch );
   _ActiveCellDirty = true;
   ok = ActiveCellContentOk();
  
   ActiveCellCharPos = p + 1;
   PaintActiveCell();
  }
  
  return ok;
 }
 
 [return: MarshalAs(UnmanagedType.I1)]
 public virtual unsafe bool DeleteChar([MarshalAs(UnmanagedType.I1)] bool left)
 {
  bool ok = true;

  if (_Mask!=null && !ActiveObj.IsReadOnly)
  {
   int   p  = ActiveCellCharPos,  e,  l,  d;
  
   // d is DelChar's return value. The new cursor is the smaller of d and (cursor - 1 for a left
   // delete, else the cursor), floored at 0. Example: cursor 5, left delete, d 10 gives 4; d 3
   // gives 3.
   d = (int)((KString*)_ActiveCellContent)->DelChar( (uint)p, left ? -1 : 1 );
   _ActiveCellDirty = true;
   ok = ActiveCellContentOk();

   l = left ? (p-1) : (p);

   e = l < d ? l : d;
   ActiveCellCharPos = e>0 ? e : 0;
   
   PaintActiveCell();
  }
  
  return ok;
 }

 public virtual uint  CutActiveCell()
 {
  CopyActiveCell();
  return DeleteActiveCell();
 }

 //----------------------------------------------------------------------
 [return: MarshalAs(UnmanagedType.I1)]
 public unsafe bool   ActiveCellContentOk()
 {
  return _ActiveCellContent->Ok;
 }

 //----------------------------------------------------------------------
 public  int  ActiveCharPosToCell()
 {
  return 0;
 }
 
 //----------------------------------------------------------------------
 [return: MarshalAs(UnmanagedType.I1)]
 public bool   NextCharPos()
 {
  return ChangeCellCharPos( 1 );
 }
 
 [return: MarshalAs(UnmanagedType.I1)]
 public bool   PrevCharPos()
 {
  return ChangeCellCharPos( -1 );
 }
 
 //  Tab
 [return: MarshalAs(UnmanagedType.I1)]
 public bool ChangeCellCharPos( int delta )
 {
  // Clamps the position to the range 0 to u, the cell length. From 0 with delta -1 it stays 0;
  // with u 7, from 7 with delta +1 it stays 7. The result is false in every case.
  int  p  = ActiveCellCharPos + delta,  l,  u;
  u = (int)CellLen( 0, ActiveCellDsc );
  l = p > 0 ? p : 0;
  ActiveCellCharPos = l < u ? l : u;
  return false;
 }

 //  Shift Tab
 [return: MarshalAs(UnmanagedType.I1)]
 public bool    NextCell()
 {
  return ChangeActiveCell( 1 );
 }
 
 [return: MarshalAs(UnmanagedType.I1)]
 public bool    PrevCell()
 {
  return ChangeActiveCell( -1 );
 }
 
 //----------------------------------------------------------------------
 unsafe public uint  GetCellString( int dsc, KString* s )
 {
  // The active cell is read from its edit buffer, so unsaved edits show; other cells are formatted
  // from the object's field.
  if (dsc==ActiveCellDsc) _ActiveCellContent->KCopyTo( s );
  else                    LoadCellContent( dsc, s );

  return s->Len;
 }
 
 unsafe public uint  LoadCellContent( int dsc, KString* s )
 {
  // Text fields are copied as they are; integer and real fields are formatted by the mask. Any
  // other field type leaves s untouched and returns its current length.
  switch (ActiveObj.GetFldType( dsc ))
  {
   case FldType.AVal: 
    ActiveObj.GetKSVal( dsc, s );
    break;

   case FldType.UVal: 
    {
      int   n = ActiveObj.GetIVal( dsc );
      _Mask->LoadCellContent( dsc, n, s );
    }
    break;
   
   case FldType.RVal: 
    {
      double r = ActiveObj.GetRVal( dsc );
      _Mask->LoadCellContent( dsc, r, s );
    }
    break;
  }

  return s->Len;
 }

 //----------------------------------------------------------------------
 public override uint MoveCharPosInCell( uint chapos, bool curt) => chapos;

 public override unsafe uint LoadActiveCell( int dsc )
 {
  _ActiveCellDirty = false;
  return LoadCellContent( dsc, (KString*)_ActiveCellContent );
 }

 //----------------------------------------------------------------------
 //  1.  Reset selecting
 public override void ResetSelecting()
 {
  _LastSelecting = _Selecting;
  _Selecting = 0;
 }

 //  2.  Go up/down
 public override void GoToNextLine( KeyEventArgs ea, int up )
 {
  GoToNextLine( up );
 }

 public override void GoToNextLine( int up )
 {
  // Up and down step between cells, not text lines: a negative up goes to the previous cell, zero
  // or positive to the next.
  if (up < 0)
   PrevCell();
  else
   NextCell();

  PaintAll();
  UpdCursorPos();
 }

 //  3. Go first/last line
 public override void GoToFiLaLine( KeyEventArgs ea, bool fi )
 {
 }

 //  4.  Go left/right
 public override void GoToNextColumn( bool left )
 {
  if (left)
  {
   // The cursor update runs for either direction; the repaint depends on ChangeCellCharPos's
   // result.
   if (PrevCharPos())
    PaintAll();
   UpdCursorPos();
  }
  else
  {
   if (NextCharPos())
    PaintAll();
   UpdCursorPos();
  }
 }

 //  4.  Go first/last column
 public override void GoToFiLaColumn( bool fi )
 {
 }

 public override void SaveObjectInDB()
 {
 }

 //----------------------------------------------------------------------
 protected override void OnPaint( PaintEventArgs ea)
 {
  // Without an object, only the vertical scroll bar is updated and nothing is drawn.
  if (ActiveObjOk)
   DoPaint( ea );
  else
   SetVScroll();
 }

 //----------------------------------------------------------------------

 protected override void OnMouseDown( MouseEventArgs ea )
 {
  if ( MaskOk )
  {
   // The page and then this control take focus. The click's Y maps to a line clamped into range,
   // its X to a character position, and the cell there becomes active. The base handler runs with
   // or without a mask.
   int   l, p;
   
   //  Page gets focus
   FocusInOnPage();
  
   //  MaskPage also gets focus
   Select();
  
   //  Seek ln, p
   l = CsrLine( ea.Y );
   l = MakeLineInRange( l );
  
   p = CsrCharPos( ea.X );
   ChangeActiveCellAbs( l, p );
  
   PaintAll();
  }

  base.OnMouseDown( ea );
 }

 protected override void OnKeyDown( KeyEventArgs ea )
 {
  if (!ea.Handled)
  {
   // Handled is set first so every listed key counts as handled. Ctrl+Backspace deletes the whole
   // cell; plain Backspace and Delete remove one character to the left or right.
   ea.Handled = true;

   switch ( ea.KeyCode )
   {
    //  Transform, back == delete
    case Keys.Back:
     //  Back delete: left delete
     if (GSysSWFControl.CtrlDown)
      DeleteActiveCell();
     else
      DeleteChar( true );
     break;

    case Keys.Delete:
     DeleteChar( false );
     break;

    case Keys.F5:
     {
      // F5 reuses the AcIdShKCtrlA menu path.
      var mia = new GMenuItemActionInfo( MenuItemActionBy.ByOnKeyDown );
      
      mia.ActionId  = ActionId.AcIdShKCtrlA;
      
      HandleMenuItemAction( null, mia );
     }
     break;

    default:
     ea.Handled = false; // This is necessary !!!
     break;
   }
  }

  base.OnKeyDown( ea );
 }

 protected override void OnKeyPress( KeyPressEventArgs ea )
 {
  if (!ea.Handled)
  {
   ea.Handled = true;
   
   var mia = new GMenuItemActionInfo( MenuItemActionBy.ByOnKeyDown );
   
   char c = ea.KeyChar;

   switch (c)
   {
    case (char)0x3:  //  CtrlC == Copy
     mia.ActionId  = ActionId.AcIdCopy;
     HandleMenuItemAction( null, mia );
     break;
    
    case (char)0x16:  //  CtrlV == Paste
     mia.ActionId  = ActionId.AcIdPaste;
     HandleMenuItemAction( null, mia );
     break;
    
    case (char)0x18:  //  CtrlX == Cut
     mia.ActionId  = ActionId.AcIdCut;
     HandleMenuItemAction( null, mia );
     break;

    case (char)0x9:    //  Tab == Go to next cell
     NextCell(); PaintAll(); UpdCursorPos();
     break;

    default:
     //  Automatic data input
     bool  ch;

     // Any other character is inserted when InsertCharOk accepts it and the object is writable;
     // Handled reports whether it was inserted.
     ch  = InsertCharOk( c ) && !ActiveObj.IsReadOnly;

     if ((ea.Handled = ch))
      InsertChar( c );
     break;
   }
  }

  base.OnKeyPress( ea );  // Will trigger action for lists....
 }

 //----------------------------------------------------------------------
 protected override void Dispose( bool a ) 
 { 
  // The disposing path frees through DisposeManaged, the finalizer path through FreeUnmanaged. The
  // finally blocks make the base dispose run even if freeing throws.
  if (a )
  {
   try
   {
    DisposeManaged();
   }
   finally
   {    
    base.Dispose( true );
   }
  }
  else
  {
   try
   {
    FreeUnmanaged();
   }
   finally
   {    
    base.Dispose( false );
   }
  }
 }

 //-------------------------
 protected GString MskLineAtn(uint n)  { return _MaskLines[(int)n - 1] as GString; }

 //----------------------------------------------------------------------
 protected GQDscData   ActiveObj
 {
  get { return _QMaskObj; }
  set { _QMaskObj = value; }
 }

 private unsafe uint CopyActiveCell()
 {
  uint  r = 0;

  if (_Mask != null)
  {
   KStr*  s = _ActiveCellContent;

   // Sets the clipboard only when a mask exists and the cell is non-empty. Returns the cell
   // length, or 0 when there is no mask.
   if ((r=(uint)s->Len) != 0)
    Clipboard.SetDataObject( new String( s->CharBuff ) );
  }

  return r;
 }

} // End of GQMaskPage

} // End of Namespace Apl
