/*
 * A colour-picker combo is bound to a data source through three objects: design data, which also
 * holds the GSysControl, bind info, which supplies the field number (Dsc) and number format, and a
 * data-source object. The concrete picker gets its binding through UseBindInfo, which reads
 * UpdImm, loads the bound colour name and then sets Ready. User selections mark it dirty and may
 * ask the dialog page to update. SaveBoundData later writes ColorName back through SaveString.
 * Values move only when Bound is true and Dsc is non-zero.
 */
using System;
using System.Windows.Forms;
using System.Security;

using GSys;
using CyveRio.DsgControls;

public abstract class BindableComboColorPickerBase : GBaseComboColorPicker, IBindable
  {
  #region Fields
  private GXmlDsgData _DsgData;
  private GXmlBindInfo _BindInfo;
  private GSysDscData _DscObj;
  private bool _Ready;
  private bool _UpdImm;
  #endregion Fields

  #region ctor
  /// <summary>
  /// If InitInst throws, the half-built control is disposed before the exception propagates.
  /// </summary>
  public BindableComboColorPickerBase()
    {
    try
      { InitInst(); }
    catch ( Exception )
      { Dispose( true ); throw; }
    }
  #endregion ctor

  #region BoundCapability
  public abstract void UseBindInfo( GXmlElement bixml );
  public abstract bool SaveBoundData();
  public abstract void LoadBoundData();
  #endregion BoundCapability

  #region Props
  /// <summary>
  /// The control reference lives inside _DsgData, so this property throws until InitInst has
  /// created the design data.
  /// </summary>
  public override GSysControl GSysCtrl
    { get { return _DsgData.GSysCtrl; } set { _DsgData.GSysCtrl = value; } }

  public virtual bool Dirty { get { return false; } }

  /// <summary>
  /// InitInst leaves both BindInfo and DscObj null, so a new control stays unbound until callers
  /// assign both.
  /// </summary>
  public virtual bool Bound
    { get { return BindInfo != null && DscObj != null; } }

  /// <summary>
  /// Walks up through nested bindable parents until one of them is not bindable. That parent is
  /// then cast to a dialog page, giving null when it is neither kind.
  /// </summary>
  public virtual GSysDialogPage DialogPage
    {
    get
      {
      IBindable bindable = Parent as IBindable;
      if( bindable == null )
        return Parent as GSysDialogPage;
      return bindable.DialogPage;
      }
    }

  /// <summary>
  /// A Dsc of 0 stands for no bound field; LoadString and SaveString both do nothing for it.
  /// </summary>
  public virtual int Dsc
    {
    get
      {
      int dsc = 0;
      if( BindInfo != null )
        dsc = BindInfo.Dsc;
      return dsc;
      }
    }

  public virtual int StateDsc { get { return DsgData.StateDsc; } }

  public virtual NumberFormat NumFmt
    {
    get
      {
      NumberFormat fmt = null;
      if( BindInfo != null )
        fmt = BindInfo.NumFmt;
      return fmt;
      }
    }

  /// <summary>
  /// Dereferences BindInfo with no check, so it needs a binding to be present.
  /// </summary>
  public virtual GXmlElement BindInfoGXmlE { get { return BindInfo.GXmlEle; } }
  public virtual GXmlDsgData DsgData { get { return _DsgData; } }
  public virtual GSysString XpoName { get { return DsgData._XpoName; } }
  public virtual string XpoNameS { get { return XpoName.Value; } }

  public virtual GSysString DsgName
    { get { return DsgData.DsgName; } set { DsgData.DsgName = value; } }
  public virtual string DsgNameS
    { get { return DsgName.Value; } set { DsgData.DsgNameS = value; } }

  public virtual GXmlBindInfo BindInfo
    { get { return _BindInfo; } set { _BindInfo = value; } }
  public virtual bool Ready
    { get { return _Ready; } set { _Ready = value; } }
  public virtual bool UpdImm
    { get { return _UpdImm; } set { _UpdImm = value; } }
  public virtual GSysDscData DscObj
    { get { return _DscObj; } set { _DscObj = value; } }
  #endregion Props

  #region Methods
  /// <summary>
  /// The default returns null and leaves all four outputs untouched; the concrete picker overrides
  /// it.
  /// </summary>
  public virtual unsafe string GetValue( bool* ok, bool* b, double* v, int* i )
    { return null; }
  public virtual bool SetValue( double v, string s, string t )
    { return false; }
  public virtual void ClearControlData()
    {
    }
  public virtual void Reload()
    {
    }
  public virtual void SetAppearance( string appearance )
    {
    }

  /// <summary>
  /// Like BindInfoGXmlE, this needs BindInfo to be non-null; CheckBoolNode calls it without a
  /// guard.
  /// </summary>
  public virtual GXmlElement FindInBindInfo( string s )
    { return BindInfo.FindNamedXmlEle( s ); }

  /// <summary>
  /// Returns true only when the page was not the focus page, in which case the control is selected
  /// and its page is made the focus page. Unlike MustUpdate, it needs DialogPage to be non-null.
  /// </summary>
  public bool SelectThisControl()
    {
    GSysDialogPage page = DialogPage;
    bool notFocus = page.IsNotTheFocusPage;
    if( notFocus )
      {
      Select();
      page.MakeFocusPage();
      }
    return notFocus;
    }

  /// <summary>
  /// Quietly does nothing when no dialog page can be found above the control.
  /// </summary>
  public void MustUpdate()
    {
    GSysDialogPage page = DialogPage;
    if( page != null )
      page.MustUpdate();
    }

  /// <summary>
  /// Gives false when the named node is absent; otherwise the node's expression is evaluated
  /// against s, which writes *yes.
  /// </summary>
  public unsafe bool CheckBoolNode( string node, GSysString s, bool* yes )
    {
    GXmlElement ele = FindInBindInfo( node );
    return ele != null && ele.EvaluateBoolXpr( s, yes );
    }

  /// <summary>
  /// Returns null when the control is unbound or Dsc is 0; otherwise the field is formatted with
  /// NumFmt.
  /// </summary>
  public GSysString LoadString()
    {
    int dsc = Dsc;
    GSysString ss = null;
    if( Bound && dsc != 0 )
      ss = DscObj.ToString( dsc, NumFmt );
    return ss;
    }

  /// <summary>
  /// Returns false when Dsc is 0 or saving is disabled. Because of &amp;&amp;, the field is written
  /// only after StringOk accepts s.
  /// </summary>
  public bool SaveString( string s )
    {
    int dsc = Dsc;
    bool ok = false;
    if( dsc != 0 && DscObj.SaveDataEnabled )
      ok = DscObj.StringOk( dsc, s ) && DscObj.StringToAnyFld( dsc, NumFmt, s );
    return ok;
    }

  /// <summary>
  /// IsEnabled is tried first. If it fails, IsDisabled is used and its answer is inverted, so an
  /// IsDisabled expression that is true gives *yes = false with a result of true.
  /// </summary>
  public unsafe bool CheckIsEnabled( GSysString s, bool* yes )
    {
    bool ok = CheckBoolNode( "IsEnabled", s, yes );
    if( !ok )
      {
      ok = CheckBoolNode( "IsDisabled", s, yes );
      if( ok )
        *yes = !*yes;
      }
    return ok;
    }
  #endregion Methods

  #region privates
  /// <summary>
  /// The design data is marked as a leaf, and every binding field starts empty or false.
  /// </summary>
  private void InitInst()
    {
    _DsgData = new GXmlDsgData( this );
    _DsgData.IsLeaf = true;
    _BindInfo = null;
    _DscObj = null;
    _Ready = false;
    _UpdImm = false;
    }
  #endregion privates
  }

namespace GSys
  {
  public partial class GDsgComboColorPicker : BindableComboColorPickerBase
    {
    #region Props
    private enum IdProp
      {
      PIdColorFilter,
      PIdCustomColors
      }

    private static GXmlEnumProps _Props;
    #endregion Props

    #region Fields
    private bool _Dirty;
    private bool _AllowLeave;
    #endregion Fields

    #region ctor/_Props/Props
    static GDsgComboColorPicker()
      { InitStatic(); }

    /// <summary>
    /// InitInst runs before ExecStateFromXmlDoc, and the design data that reading fills in was
    /// already created by the base constructor.
    /// </summary>
    public GDsgComboColorPicker( GXmlElement xml )
      {
      try
        {
        InitInst();
        ExecStateFromXmlDoc( xml );
        }
      catch ( Exception )
        { Dispose( true ); throw; }
      }
    public GDsgComboColorPicker()
      {
      try
        { InitInst(); }
      catch ( Exception )
        { Dispose( true ); throw; }
      }

    public override bool Dirty { get { return _Dirty; } }
    #endregion ctor/_Props/Props

    #region Props
    /// <summary>
    /// All outputs are zeroed first. When the control is unbound, or the load returns null, Text is
    /// returned and *ok stays false. Otherwise the loaded string is shortened with TrimCharLen(32)
    /// and NewLen, and returned with *ok true. The outputs b, v and i always remain zero.
    /// </summary>
    public override unsafe string GetValue( bool* ok, bool* b, double* v, int* i )
      {
      *ok = false; *b = false;
      *v = 0; *i = 0;
      string s = this.Text;
      if( Bound )
        {
        GSysString ss = LoadString();
        *ok = ss != null;
        if( *ok )
          {
          uint len = ss.TrimCharLen( 32 );
          ss.NewLen( len );
          s = ss.Value;
          }
        }
      return s;
      }
    /// <summary>
    /// Returns true without acting when the control is unbound or s is null. Otherwise the page is
    /// asked to update even when SaveString fails.
    /// </summary>
    public override bool SetValue( double v, string s, string t )
      {
      bool ok = true;
      if( Bound && s != null )
        {
        ok = SaveString( s );
        MustUpdate();
        }
      return ok;
      }
    public override void ClearControlData()
      {
      }
    public override void Reload()
      {
      }
    #endregion Props

    #region Serialize/Deserialize
    /// <summary>
    /// Mirror of ExecStateToXmlDoc: control state, then the design data.
    /// </summary>
    protected override void ExecStateFromXmlDoc(GXmlElement inxml)
    {
        base.ExecStateFromXmlDoc(inxml);
        DsgData.StateFromXmlDoc(inxml);
    }
    protected override void ExecStateToXmlDoc( GXmlElement inxml, NumberFormat fmt )
      {
      this.DsgData.StateToXmlDoc( inxml, fmt );
      base.ExecStateToXmlDoc( inxml, fmt );
      }
    #endregion Serialize/Deserialize

    #region Methods
    /// <summary>
    /// When the Enter-key filter consumes the message, base preprocessing is skipped.
    /// </summary>
    public override bool PreProcessMessage( ref Message m )
      {
      bool ok = Module1.FilterEnterKey( ref m );
      if( !ok )
        ok = base.PreProcessMessage( ref m );
      return ok;
      }
    /// <summary>
    /// A missing UpdImm attribute defaults to true, and a null bixml leaves UpdImm unchanged. Ready
    /// is set only after loading, so selection commits made before that point never mark the
    /// control dirty.
    /// </summary>
    public override void UseBindInfo( GXmlElement bixml )
      {
      if( bixml != null )
        UpdImm = bixml.GetBoolAttr( "UpdImm", true );
      LoadBoundData(); Ready = true;
      }
    #endregion Methods

    #region BoundCapability
    /// <summary>
    /// Mirror of SaveBoundData: the bound field names the entry.
    /// </summary>
    public override void LoadBoundData()
    {
      // A null load leaves ColorName and _Dirty as they were; loaded text is trimmed with XmlTrim
      // before it is assigned.
      GSysString s = LoadString();
      if( s != null )
      {
        s.XmlTrim();
        this.ColorName = s.Value;
        _Dirty = false;
      }
    }

    /// <summary>
    /// Returns true with no work when the control is clean or disabled. A dirty control that is
    /// unbound is just marked clean. A failed save keeps _Dirty set, so a later call can try again.
    /// </summary>
    public override bool SaveBoundData()
      {
      bool ok = true;
      if( _Dirty && Enabled )
        {
        string ns = this.ColorName;
        if( Bound )
          ok = SaveString( ns );
        if( ok )
          _Dirty = false;
        }
      return ok;
      }
    #endregion BoundCapability

    #region Overrides
    /// <summary>
    /// Handled records whether the shared control showed help, before the base handler runs.
    /// </summary>
    protected override void OnHelpRequested( HelpEventArgs ea )
      {
      ea.Handled = ShowHelpForControl();
      base.OnHelpRequested( ea );
      }
    /// <summary>
    /// The page is told to update only for a dirty control after a commit or a closed drop-down.
    /// For example, enter, select and tab away calls MustUpdate, while enter then tab away without
    /// a commit does not.
    /// </summary>
    protected override void OnLeave( EventArgs ea )
      {
      if( _Dirty && _AllowLeave )
        MustUpdate();
      base.OnLeave( ea );
      }
    /// <summary>
    /// Leaving counts only after a later commit or drop-down close sets _AllowLeave again.
    /// </summary>
    protected override void OnEnter( EventArgs ea )
      {
      SelectThisControl();
      _AllowLeave = false;
      base.OnEnter( ea );
      }
    /// <summary>
    /// Changes count as edits only once binding has finished (Ready); with UpdImm set, the page
    /// updates at once rather than waiting until the control is left.
    /// </summary>
    protected override void OnSelectionChangeCommitted( EventArgs ea )
      {
      if( Ready )
        {
        _Dirty = true;
        if( UpdImm )
          MustUpdate();
        }
      _AllowLeave = true;
      base.OnSelectionChangeCommitted( ea );
      }
    protected override void OnDropDownClosed( EventArgs ea )
      {
      _AllowLeave = true;
      }
    #endregion Overrides

    #region privates
    /// <summary>
    /// UpdImm keeps the false value set by the base InitInst until UseBindInfo reads the attribute.
    /// </summary>
    private void InitInst()
      {
      AllowDrop = false;
      Text = "";
      _Dirty = false;
      _AllowLeave = true;
      }

    /// <summary>
    /// Props becomes the names PIdColorFilter and PIdCustomColors, in that order.
    /// </summary>
    private static void InitStatic()
      {
      _Props = new GXmlEnumProps();
      _Props.Props = Enum.GetNames( typeof( IdProp ) );
      }
    #endregion privates
    }
  }
