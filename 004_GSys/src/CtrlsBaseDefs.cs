/*
 * Provides the abstract combo-box base chain for GSys controls. The first level moves XML state
 * loading and saving onto the UI thread. The second forwards help and window queries to a
 * GSysControl supplied by subclasses and offers modifier-key checks. The third accepts drag and
 * drop. A drop passes through GetDragDropSource, DragDropDataValid and DDCheckCtrlDown before
 * DropDataHere receives the source and the adjusted effects.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GSys;

public abstract class XmlFormattedComboBase
  : CyveRio.DsgControls.ExtComboBox, IXmlFormatted
{
  public XmlFormattedComboBase()
  {
  }  //  ctor

  protected abstract void ExecStateFromXmlDoc(GXmlElement inxml);

  protected abstract void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt);

  public virtual
  void
  StateFromXmlDoc(GXmlElement inxml)
  { 
    // Invoke runs the delegate on the thread that owns the handle and waits for it, so the element
    // has been fully read before this returns. On the UI thread the Exec method runs directly.
    if (InvokeRequired)
    {
      object[] args = new object[] { inxml };
      Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc), args);
    }
    else
    {
      ExecStateFromXmlDoc(inxml);
    }
  }

  public virtual
  void
  StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
  { 
    if (InvokeRequired)
    {
      object[] args = new object[] { inxml, fmt };
      Invoke(new GXmlEFormatDlg(InvExecStateToXmlDoc), args);
    }
    else
    {
      ExecStateToXmlDoc(inxml, fmt);
    }
  }

  /// <summary>
  /// Delegate target for the Invoke path; it gives the abstract Exec method a concrete method that
  /// the delegate can bind to.
  /// </summary>
  protected
  void
  InvExecStateFromXmlDoc(GXmlElement inxml)
  { 
    ExecStateFromXmlDoc(inxml);
  }

  protected
  void
  InvExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
{ 
    ExecStateToXmlDoc(inxml, fmt);
  }
}  //  XmlFormattedComboBase

/////////
public abstract class GSysComboBase
  : XmlFormattedComboBase, IActionId, IGSysControl
{
  private ActionId _ActionId;
  public virtual ActionId ActionId
  {
    get { return _ActionId; }
    set { _ActionId = value; }
  }

  private String   _TextToShow;
  public String TextToShow
  {
    set { _TextToShow = value; }
    get { return _TextToShow; }
  }

  /// <summary>
  /// Subclasses supply the GSysControl that each IGSysControl member below forwards to, so those
  /// members fail until it is set.
  /// </summary>
  public abstract GSysControl GSysCtrl
  {
    get;
    set;
  }

  public GSysComboBase()
  {
  }  //  ctor

  public
  static
  bool AltDown
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get
    { 
      // Alt is bit 18 (0x12), Control bit 17 and Shift bit 16 of the Keys value. For example,
      // ModifierKeys of Keys.Control gives 0x20000 >> 0x12 = 0, so AltDown is false while CtrlDown
      // is true.
      return ( ( ((int)ModifierKeys >> 0x12) & 0x0001 ) != 0 );
    }
  }  //  AltDown

  public
  static
  bool CtrlDown
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get
    { 
      return ( ( ((int)ModifierKeys >> 0x11) & 0x0001 ) != 0 );
    }
  }  //  CtrlDown

  public
  static
  bool ShiftDown
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get
    { 
      return ( ( ((int)ModifierKeys >> 0x10) & 0x0001 ) != 0 );
    }
  }  //  ShiftDown

  public
  static
  bool NoModifiers
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get
    { 
      // Keys.Modifiers keeps only the Shift, Control and Alt bits, so the result is true only when
      // none of them is held.
      return ( ( ModifierKeys & Keys.Modifiers ) == Keys.None );
    }
  }  //  NoModifiers

  public virtual bool CanInclude
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get { return false; }
  }

  /////////
  //
  //  IGSysControl stuff...
  //
  //   Property
  public virtual GSysMainWindow       SysMainWnd 
  { 
    get 
    {
      return GSysCtrl.SysMainWnd; 
    }  
  }
  public virtual Control       BaseCtrl       { get { return GSysCtrl.BaseCtrl; } }
  public virtual String   HelpUrl        { get { return GSysCtrl.HelpUrl; } }
  public virtual String   HelpKwd        { get { return GSysCtrl.HelpKwd; } }

  //   Method
  [return: MarshalAs(UnmanagedType.U1)]
  public virtual bool ShowHelpForControl() 
  { 
    return GSysCtrl.ShowHelpForControl();
  }
  public virtual IGSysControl FindParentSysControl(Control inctr) 
  { 
    return GSysControl.FindParentSysControl(inctr); 
  }
  public virtual String FindHelpFileUrl()
  {
    return GSysCtrl.FindHelpFileUrl();
  }

  public virtual String FindHelpKwd()
  {
    return GSysCtrl.FindHelpKwd();
  }

  //********** System.Windows.Forms.Control 
  // virtual methods for notifications etc
  protected
  override
  void 
  OnCreateControl()
  {
    // Reports to the shared GSysControl that the control has been created.
    GSysCtrl.SetCreated();
  }  //  OnCreateControl(.)

  protected virtual void ExecSetText(string s)
  {
    base.Text = s;
  }
}  //  GSysComboBase

/////////
//
//  DragDropComboBase:
//  Next level up: For subclasses with drag and drop options.
//
public abstract
class DragDropComboBase
  : GSysComboBase, IDragDropDestination
{
  public DragDropComboBase()
  {
  }  //  ctor

  public virtual
  bool IsDragDropDestination
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get { return true; }
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public abstract
  bool DropDataHere(DragEventArgs ea, IDragDropSource dds, UInt32 eff);


  /// <summary>
  /// A source counts as valid when it exists and has a first item. GetDragDropSourceData applies
  /// this check to both drag-enter and drop, so an override changes both.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public virtual
  bool DragDropDataValid(DragEventArgs ea, IDragDropSource dds)
  {
    bool                    ret;

    ret = ( dds != null );
    if ( ret )
    {
      ret = ( dds.FirstItemToDrop != null );
    }

    return ret;
  }  //  DragDropDataValid

  /// <summary>
  /// A drop the control accepts (GetDragDropSourceData) goes to DropDataHere with the allowed
  /// effects; without Ctrl held the copy bit is cleared.
  /// </summary>
  protected unsafe bool DoOnDragDrop(DragEventArgs ea)
  {
      IDragDropSource dds = GetDragDropSourceData(ea);
      if (dds == null)
          return false;
      uint eff = (uint)ea.AllowedEffect;
      // Example: AllowedEffect Copy|Move (3) becomes Move (2) without Ctrl and stays 3 with Ctrl
      // held.
      DDCheckCtrlDown(ea, &eff);
      return DropDataHere(ea, dds, eff);
  }

  protected 
  override
  void OnDragDrop(DragEventArgs ea)
  {
    DoOnDragDrop(ea);
  }  //  OnDragDrop(.)

  protected 
  unsafe
  void DDCheckCtrlDown(DragEventArgs ea, uint* eff)
  {
    // Bit 3 of KeyState (value 8) is the Ctrl key. Clearing bit 0 removes DragDropEffects.Copy (1)
    // and leaves the other effects as they were.
    if ( ( ( ea.KeyState >> 3 ) & 0x0001 ) == 0  )
    {
      *eff &= ~1u;
    }
  }  //  DDCheckCtrlDown

  protected
  override
  void
  OnDragEnter(DragEventArgs ea)
  {
    // An accepted source shows all allowed effects. None refuses the drop, so the DragDrop event
    // is not raised for an invalid source.
    if (GetDragDropSourceData(ea) != null)
    {
      ea.Effect = ea.AllowedEffect;
    }
    else
    {
      ea.Effect = DragDropEffects.None;
    }
  }  //  OnDragEnter(..)

  protected
  IDragDropSource GetDragDropSource(DragEventArgs ea)
  {
    IDragDropSource         ret = null;

    Object                 obje;

    Type                      T;
    String                    name;

    // The data format name is the interface's full type name, so the drag source must store its
    // object under that same name. Data that is missing or does not implement the interface yields
    // null.
    T = typeof( IDragDropSource );
    name = T.ToString();

    obje = ea.Data.GetData(name, true);

    if ( obje != null )
    {
      ret = obje as IDragDropSource;
    }

    return ret;
  }  //  GetDragDropSource

  protected
  IDragDropSource GetDragDropSourceData(DragEventArgs ea)
  {
    IDragDropSource         ret;

    ret = GetDragDropSource(ea);

    if ( ret != null )
    {
      if ( ! DragDropDataValid(ea, ret) )
      {
        ret = null;
      }
    }

    return ret;
  }  //  GetDragDropSourceData
}  //  DragDropComboBase
