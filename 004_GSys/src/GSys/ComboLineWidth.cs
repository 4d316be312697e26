/*
 * Builds a line-width combo box for bound dialog pages in layers. The first layer forwards help
 * and window queries to a GSysControl. The next stores XML state through that control. A bindable
 * layer links the control to a data field through bind info and a GSysDscData object. The concrete
 * control loads and saves the selected line-width name. The shared GSysControl lives inside the
 * GXmlDsgData created by the bindable layer. User selections mark the control dirty and ask the
 * enclosing dialog page to update, either at once or when focus leaves.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GSys;

public abstract class GSysControlBase
  : XmlStateComboLineWidthBase, IActionId, IGSysControl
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

  public abstract GSysControl GSysCtrl
  {
    get;
    set;
  }

  public GSysControlBase()
  {
  }  //  ctor

  public
  static
  bool AltDown
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get
    { 
      // Alt, Control and Shift are bits 18, 17 and 16 of the Keys value; for example, Keys.Shift
      // (0x10000) >> 0x10 gives 1.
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
      // ModifierKeys reports only modifier bits, so equality with Keys.None means Shift, Control
      // and Alt are all up.
      return ( ModifierKeys == Keys.None );
    }
  }  //  NoModifiers

  public virtual bool CanInclude
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get { return false; }
  }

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

  protected
  override
  void 
  OnCreateControl()
  {
    // Relays creation to the shared GSysControl, which must already be set when the window is
    // created.
    GSysCtrl.SetCreated();
  }  //  OnCreateControl(.)

  protected virtual void ExecSetText(string s)
  {
    Text = s;
  }
}  //  GSysControlBase

namespace GSys
{
  public abstract partial class GBaseComboLineWidth : GSysControlBase
  {
    private enum IdAttr { AIdNoOp }
    private static GXmlEnumProps _Props;

    private enum IdProp { 
      PIdMaxDropDownItems
    };

    static GBaseComboLineWidth()
    {
      // Runs once per type before first use and records the names of IdProp and IdAttr, one name
      // each here, as the XML property and attribute lists.
      InitStatic();
    }

    public GBaseComboLineWidth()
    {
    }

    /// <summary>
    /// Mirror of ExecStateToXmlDoc: the shared control state is read.
    /// </summary>
    protected override void ExecStateFromXmlDoc(GXmlElement inxml)
    {
        GSysCtrl.StateFromXmlDoc(inxml);
    }
    protected 
    override
    void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
    { 
      // Both directions go only through GSysCtrl; subclasses add their own state around these
      // calls.
      GSysCtrl.StateToXmlDoc(inxml, fmt);
    }

    private 
    static void InitStatic()
    {
      GXmlEnumProps ep = new GXmlEnumProps();

      ep.Props = Enum.GetNames(typeof(IdProp));
      ep.Attrs = Enum.GetNames(typeof(IdAttr));

      _Props = ep;
    }  //  InitStatic
  }  //  class GBaseComboLineWidth
}  //  GSys

public abstract class BindableControlBase3 : GBaseComboLineWidth, IBindable
{
  private GXmlDsgData _DsgData;
  private GXmlBindInfo _BindInfo;
  private GSysDscData _DscObj;
  private bool _Ready;
  private bool _UpdImm;

  public abstract void UseBindInfo(GXmlElement bixml);

  [return: MarshalAs(UnmanagedType.U1)]
  public abstract bool SaveBoundData();

  public abstract void LoadBoundData();

  /// <summary>
  /// If InitInst throws, done stays false and Dispose(true) releases the half-built control before
  /// the exception continues upward.
  /// </summary>
  public BindableControlBase3()
  {
    bool done = false;

    try
    {
      InitInst();

      done = true;
    }
    finally
    {
      if ( !done ) Dispose(true);
    }
  }

  public override GSysControl GSysCtrl
  {
    // GSysCtrl is stored inside the design data, so it can be read or set only after InitInst has
    // created _DsgData.
    get { return _DsgData.GSysCtrl; }
    set { _DsgData.GSysCtrl = value; }
  }

  public virtual bool Dirty
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get { return false; }
  }

  public virtual bool Bound
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get
    {
      // Both parts are needed. While either is missing, LoadString returns null and GetValue falls
      // back to Text.
      return ( BindInfo != null && DscObj != null );
    }
  }

  public virtual GSysDialogPage DialogPage
  {
    get
    {
      GSysDialogPage         ret;
      // A bindable parent answers for itself, so the lookup climbs nested bindable containers. The
      // first non-bindable parent is returned if it is a dialog page; otherwise the result is
      // null.
      IBindable              parentBindable = Parent as IBindable;

      if ( parentBindable == null )
      {
        ret = Parent as GSysDialogPage;
      }
      else
      {
        ret = parentBindable.DialogPage;
      }

      return ret;
    }
  }

  public virtual int Dsc
  {
    get
    {
      // 0 means no field, and LoadString and SaveString treat a zero Dsc as nothing to read or
      // write.
      int ret = 0;
      if ( BindInfo != null )
      {
        ret = BindInfo.Dsc;
      }
      return ret;
    }
  }

  public virtual int StateDsc
  {
    get { return DsgData.StateDsc; }
  }

  public virtual NumberFormat NumFmt
  {
    get
    {
      NumberFormat ret = null;
      if ( BindInfo != null )
      {
        ret = BindInfo.NumFmt;
      }
      return ret;
    }
  }

  public virtual GXmlElement BindInfoGXmlE
  {
    get { return BindInfo.GXmlEle; }
  }

  public virtual GXmlDsgData DsgData
  {
    get { return _DsgData; }
  }

  public virtual GSysString XpoName
  {
    get { return DsgData._XpoName; }
  }

  public virtual string XpoNameS
  {
    get { return XpoName.Value; }
  }

  public virtual GSysString DsgName
  {
    get { return DsgData.DsgName; }
    set { DsgData.DsgName = value; }
  }

  public virtual string DsgNameS
  {
    get { return DsgName.Value; }
    set { DsgData.DsgNameS = value; }
  }

  public virtual GXmlBindInfo BindInfo
  {
    get { return _BindInfo; }
    set { _BindInfo = value; }
  }

  public virtual bool Ready
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get { return _Ready; }
    [param: MarshalAs(UnmanagedType.U1)]
    set { _Ready = value; }
  }

  public virtual bool UpdImm
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get { return _UpdImm; }
    [param: MarshalAs(UnmanagedType.U1)]
    set { _UpdImm = value; }
  }

  public virtual GSysDscData DscObj
  {
    get { return _DscObj; }
    set { _DscObj = value; }
  }

  public virtual unsafe string GetValue(bool* ok, bool* b, double* v, int* i)
  {
    return null;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public virtual bool SetValue(double v, string s, string t)
  {
    return false;
  }

  public virtual void ClearControlData()
  {
  }

  public virtual void Reload()
  {
  }

  public virtual void SetAppearance(string appearance)
  {
  }

  public virtual GXmlElement FindInBindInfo(string s)
  {
    return BindInfo.FindNamedXmlEle(s);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public bool SelectThisControl()
  {
    bool                   ret;
    GSysDialogPage         dp = DialogPage;

    // The control is selected only when its page exists and is not yet the focus page. Selection
    // happens before the page becomes the focus page, and the return value tells whether both
    // steps ran.
    ret = ( dp != null && dp.IsNotTheFocusPage );
    if ( ret )
    {
      Select();
      dp.MakeFocusPage();
    }

    return ret;
  }

  public void MustUpdate()
  {
    GSysDialogPage dp = DialogPage;
    if ( dp != null )
    {
      dp.MustUpdate();
    }
  }

  private void InitInst()
  {
    // The design data is created with this control as owner and marked as a leaf. Binding starts
    // empty and not ready, so selection commits are ignored until UseBindInfo runs.
    GXmlDsgData dd = new GXmlDsgData(this);
    _DsgData = dd;
    dd.IsLeaf = true;
    _BindInfo = null;
    _DscObj = null;
    _Ready = false;
    _UpdImm = false;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool CheckBoolNode(string node, GSysString s, bool* yes)
  {
    GXmlElement ele = FindInBindInfo(node);

    // True only when the named node exists and EvaluateBoolXpr returns true; *yes receives the
    // evaluated value.
    return ( ele != null && ele.EvaluateBoolXpr(s, yes) );
  }

  public GSysString LoadString()
  {
    GSysString             ret;
    int                    dsc = Dsc;

    ret = null;
    // Example: with BindInfo.Dsc 5 and a DscObj set, field 5 is formatted with the bind info's
    // NumFmt. With Dsc 0 or while unbound, the result is null.
    if ( Bound && dsc != 0 )
    {
      ret = DscObj.ToString(dsc, NumFmt);
    }

    return ret;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public bool SaveString(string s)
  {
    int                    dsc = Dsc;
    bool                   ret = false;

    // Nothing is written when Dsc is 0 or saving is disabled on the data object. StringOk is
    // checked first, so StringToAnyFld runs only for a string the field accepts.
    if ( dsc != 0 && DscObj.SaveDataEnabled )
    {
      ret = ( DscObj.StringOk(dsc, s) && DscObj.StringToAnyFld(dsc, NumFmt, s) );
    }

    return ret;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool CheckIsEnabled(GSysString s, bool* yes)
  {
    // IsEnabled takes precedence. Only when it yields nothing is IsDisabled tried and its value
    // inverted, so IsDisabled evaluating true gives *yes false. Returns false when neither node
    // yields a result.
    bool found = CheckBoolNode("IsEnabled", s, yes);
    if ( !found )
    {
      found = CheckBoolNode("IsDisabled", s, yes);
      if ( found )
      {
        *yes = !*yes;
      }
    }
    return found;
  }
}  //  BindableControlBase3

namespace GSys
{
  public partial class GDsgComboLineWidth : BindableControlBase3
  {
    private static GXmlEnumProps _Props;
    /// <summary>
    /// _Dirty marks a committed selection that is not yet saved. _AllowLeave is cleared on focus
    /// entry and set again once a selection is committed or the drop-down closes; it gates the
    /// update in OnLeave.
    /// </summary>
    private bool _Dirty;
    private bool _AllowLeave;

    private enum IdProp { 
      PIdLineWidthFilter,
      PIdCustomLineWidths
    };

    static GDsgComboLineWidth()
    {
      InitStatic();
    }

    /// <summary>
    /// InitInst sets the defaults first so the XML read afterwards can override them. The design
    /// data being read into was already created by the base constructor.
    /// </summary>
    public GDsgComboLineWidth(GXmlElement xml)
    {
      bool done = false;

      try
      {
        InitInst();
        ExecStateFromXmlDoc(xml);

        done = true;
      }
      finally
      {
        if ( !done ) Dispose(true);
      }
    }

    public GDsgComboLineWidth()
    {
      bool done = false;

      try
      {
        InitInst();

        done = true;
      }
      finally
      {
        if ( !done ) Dispose(true);
      }
    }

    public override bool Dirty
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get { return _Dirty; }
    }

    public override unsafe string GetValue(bool* ok, bool* b, double* v, int* i)
    {
      GSysString             str;
      string                 ret;

      *ok = false;
      *b = false;
      *v = 0d;
      *i = 0;

      ret = Text;
      if ( Bound )
      {
        // When bound, the field text replaces Text. If the field yields nothing, *ok stays false
        // and Text is returned.
        str = LoadString();
        *ok = ( str != null );
        if ( *ok )
        {
          // The string is cut to the length TrimCharLen reports before its value is taken.
          uint len = str.TrimCharLen(32u);
          str.NewLen(len);
          ret = str.Value;
        }
      }

      return ret;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool SetValue(double v, string s, string t)
    {
      bool ret = true;

      // v and t are ignored, and an unbound control or a null string counts as success. The page
      // update is requested whether or not the save succeeded.
      if ( Bound && s != null )
      {
        ret = SaveString(s);
        MustUpdate();
      }

      return ret;
    }

    public override void ClearControlData()
    {
    }

    public override void Reload()
    {
    }

    /// <summary>
    /// Mirror of ExecStateToXmlDoc: control state, then the design data.
    /// </summary>
    protected override void ExecStateFromXmlDoc(GXmlElement inxml)
    {
        base.ExecStateFromXmlDoc(inxml);
        DsgData.StateFromXmlDoc(inxml);
    }
    protected 
    override
    void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
    { 
      DsgData.StateToXmlDoc(inxml, fmt);
      base.ExecStateToXmlDoc(inxml, fmt);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool PreProcessMessage(ref Message m)
    {
      // FilterEnterKey sees the message first; when it reports the message handled, the base combo
      // box never receives it.
      bool ret = Module1.FilterEnterKey(ref m);
      if ( !ret )
      {
        ret = base.PreProcessMessage(ref m);
      }
      return ret;
    }

    public override void UseBindInfo(GXmlElement bixml)
    {
      if ( bixml != null )
      {
        // UpdImm defaults to true when the attribute is absent; without bind info the current
        // UpdImm is kept.
        UpdImm = bixml.GetBoolAttr("UpdImm", true);
      }
      LoadBoundData();
      // Ready is set only after the load, and OnSelectionChangeCommitted ignores commits until
      // then, so earlier commits do not mark the control dirty.
      Ready = true;
    }

    /// <summary>
    /// Mirror of SaveBoundData: the bound field names the entry.
    /// </summary>
    public override void LoadBoundData()
    {
      GSysString s = LoadString();
      if( s != null )
      {
        // A null result leaves both the current name and the dirty flag unchanged.
        s.XmlTrim();
        this.LineWidthName = s.Value;
        _Dirty = false;
      }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool SaveBoundData()
    {
      bool ret = true;

      // Returns true when there is nothing to save (clean or disabled). A failed save keeps _Dirty
      // set, so a later call tries again.
      if ( _Dirty && Enabled )
      {
        string name = LineWidthName;
        ret = SaveString(name);
        if ( ret )
        {
          _Dirty = false;
        }
      }

      return ret;
    }

    protected override void OnHelpRequested(HelpEventArgs ea)
    {
      // Handled is set before the base handler runs, so the base handler sees whether help was
      // shown.
      ea.Handled = ShowHelpForControl();
      base.OnHelpRequested(ea);
    }

    protected override void OnLeave(EventArgs ea)
    {
      // Example: the user enters, opens the list and commits a choice, which sets _AllowLeave
      // again. Leaving then triggers the page update even with UpdImm off.
      if ( _Dirty && _AllowLeave )
      {
        MustUpdate();
      }
      base.OnLeave(ea);
    }

    protected override void OnEnter(EventArgs ea)
    {
      SelectThisControl();
      _AllowLeave = false;
      base.OnEnter(ea);
    }

    protected override void OnSelectionChangeCommitted(EventArgs ea)
    {
      // With UpdImm off, a commit only marks the control dirty, and the update waits for OnLeave
      // or SaveBoundData.
      if ( Ready )
      {
        _Dirty = true;
        if ( UpdImm )
        {
          MustUpdate();
        }
      }
      _AllowLeave = true;
      base.OnSelectionChangeCommitted(ea);
    }

    protected override void OnDropDownClosed(EventArgs ea)
    {
      _AllowLeave = true;
    }

    private void InitInst()
    {
      AllowDrop = false;
      Text = "";
      _Dirty = false;
      // Immediate update is the default until UseBindInfo reads the attribute.
      UpdImm = true;
      _AllowLeave = true;
    }

    private 
    static void InitStatic()
    {
      GXmlEnumProps ep = new GXmlEnumProps();

      ep.Props = Enum.GetNames(typeof(IdProp));

      _Props = ep;
    }  //  InitStatic
  }  //  class GDsgComboLineWidth
}  //  GSys
