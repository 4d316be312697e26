/*
 * A dash-style combo is bound to a data-source field. Its base keeps the design data, which holds
 * the shared GSysControl, the bind info, which gives the field number Dsc and the number format,
 * and the data-source object. GDsgComboDashStyle is configured through UseBindInfo, which sets
 * UpdImm, loads DashStyleName from the field and then sets Ready. A committed selection marks it
 * dirty and may ask the dialog page to update, and SaveBoundData writes DashStyleName back through
 * SaveString. Nothing reaches the field unless Bound holds and Dsc is non-zero.
 */
using System;

using System.Windows.Forms;
using Microsoft.Win32;
using System.Security;

using GSys;
using CyveRio.DsgControls;
using CyveRio;

public abstract class BindableComboDashStyleBase : GBaseComboDashStyle, IBindable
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
  /// A failure in InitInst disposes the control and then rethrows the exception.
  /// </summary>
  public BindableComboDashStyleBase()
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
  /// The shared control is kept inside _DsgData, which InitInst creates; before that this property
  /// throws.
  /// </summary>
  public override GSysControl GSysCtrl
    { get { return _DsgData.GSysCtrl; } set { _DsgData.GSysCtrl = value; } }

  public virtual bool Dirty { get { return false; } }

  /// <summary>
  /// Needs both the bind info and the data-source object, and InitInst clears both of them.
  /// </summary>
  public virtual bool Bound
    { get { return BindInfo != null && DscObj != null; } }

  /// <summary>
  /// Keeps delegating to bindable parents. The first parent that is not bindable is cast to a
  /// dialog page, and null results if it is not one.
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
  /// Returns 0 when there is no bind info, and LoadString and SaveString treat a value of 0 as
  /// nothing to read or write.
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
  /// Throws when BindInfo is null.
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
  /// The base version returns null and sets none of the outputs.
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
  /// Requires BindInfo; CheckBoolNode and CheckIsEnabled rely on that requirement.
  /// </summary>
  public virtual GXmlElement FindInBindInfo( string s )
    { return BindInfo.FindNamedXmlEle( s ); }

  /// <summary>
  /// Moves focus to this control and its page only when the page is not already the focus page, and
  /// returns whether that happened. DialogPage must not be null here.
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
  /// A null DialogPage makes this a no-op.
  /// </summary>
  public void MustUpdate()
    {
    GSysDialogPage page = DialogPage;
    if( page != null )
      page.MustUpdate();
    }

  /// <summary>
  /// Returns false both for a missing node and for an expression that fails to evaluate; on success
  /// *yes holds the answer.
  /// </summary>
  public unsafe bool CheckBoolNode( string node, GSysString s, bool* yes )
    {
    GXmlElement ele = FindInBindInfo( node );
    return ele != null && ele.EvaluateBoolXpr( s, yes );
    }

  /// <summary>
  /// Returns null unless the control is bound and Dsc is non-zero; the field is converted with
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
  /// Returns false for Dsc 0 or when saving is disabled. The field is written only if StringOk
  /// accepts the text first.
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
  /// IsDisabled is consulted only when IsEnabled does not give a result, and its answer is negated.
  /// For example, IsDisabled = false means enabled.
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
  /// Marks the design data as a leaf and starts with no binding, not Ready and UpdImm false.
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
  public partial class GDsgComboDashStyle : BindableComboDashStyleBase
    {
    #region Props
    private enum IdProp
      {
      PIdDashStyleFilter,
      PIdCustomDashStyles
      }

    private static GXmlEnumProps _Props;
    #endregion Props

    #region Fields
    private bool _Dirty;
    private bool _AllowLeave;
    #endregion Fields

    #region ctor/_Props/Props
    static GDsgComboDashStyle()
      { InitStatic(); }

    /// <summary>
    /// InitInst sets the defaults first, and then the element's state is read into the
    /// already-created design data.
    /// </summary>
    public GDsgComboDashStyle( GXmlElement xml )
      {
      try
        {
        InitInst();
        ExecStateFromXmlDoc( xml );
        }
      catch ( Exception )
        { Dispose( true ); throw; }
      }
    public GDsgComboDashStyle()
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
    /// All outputs start at zero and false. A bound control whose load succeeds returns the loaded
    /// string shortened with TrimCharLen(32) and NewLen, and sets *ok. In every other case Text is
    /// returned with *ok false.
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
    /// Unbound controls and null strings return true untouched. A bound save asks the page to
    /// update even when the save returns false.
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
    /// Lets the Enter-key filter handle the message first and falls back to base preprocessing only
    /// when the filter declines.
    /// </summary>
    public override bool PreProcessMessage( ref Message m )
      {
      bool ok = Module1.FilterEnterKey( ref m );
      if( !ok )
        ok = base.PreProcessMessage( ref m );
      return ok;
      }
    /// <summary>
    /// UpdImm reads true when the attribute is absent. Ready is set after the initial load, so
    /// loading cannot mark the control dirty.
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
      // Nothing changes when the load gives null; otherwise the trimmed text becomes the selected
      // dash style and the control is marked clean.
      GSysString s = LoadString();
      if( s != null )
      {
        s.XmlTrim();
        this.DashStyleName = s.Value;
        _Dirty = false;
      }
    }

    /// <summary>
    /// A clean or disabled control returns true without saving, and an unbound dirty control is
    /// just marked clean. _Dirty survives a failed save.
    /// </summary>
    public override bool SaveBoundData()
      {
      bool ok = true;
      if( _Dirty && Enabled )
        {
        string ns = this.DashStyleName;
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
    /// Handled reflects whether the shared control showed help for this control.
    /// </summary>
    protected override void OnHelpRequested( HelpEventArgs ea )
      {
      ea.Handled = ShowHelpForControl();
      base.OnHelpRequested( ea );
      }
    /// <summary>
    /// A dirty value triggers a page update on leave only after a commit or a closed drop-down has
    /// re-enabled _AllowLeave.
    /// </summary>
    protected override void OnLeave( EventArgs ea )
      {
      if( _Dirty && _AllowLeave )
        MustUpdate();
      base.OnLeave( ea );
      }
    /// <summary>
    /// Entering makes the page the focus page if needed and blocks the leave update until a
    /// selection is committed or the drop-down closes.
    /// </summary>
    protected override void OnEnter( EventArgs ea )
      {
      SelectThisControl();
      _AllowLeave = false;
      base.OnEnter( ea );
      }
    /// <summary>
    /// Before Ready, commits neither mark the control dirty nor update the page. After Ready,
    /// UpdImm decides whether the update happens now or on leave.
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
    /// UpdImm starts as true here; UseBindInfo may overwrite it from the attribute.
    /// </summary>
    private void InitInst()
      {
      AllowDrop = false;
      Text = "";
      _Dirty = false;
      UpdImm = true;
      _AllowLeave = true;
      }

    /// <summary>
    /// Props becomes the names PIdDashStyleFilter and PIdCustomDashStyles.
    /// </summary>
    private static void InitStatic()
      {
      _Props = new GXmlEnumProps();
      _Props.Props = Enum.GetNames( typeof( IdProp ) );
      }
    #endregion privates
    }
  }
