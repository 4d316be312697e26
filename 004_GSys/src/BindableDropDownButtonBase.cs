/*
 * Gives a drop-down button the binding state and string helpers of a bindable control. BindInfo
 * and DscObj are assigned from outside, and the button counts as bound only when both are present.
 * Subclasses implement UseBindInfo, LoadBoundData and SaveBoundData. LoadString and SaveString
 * convert between the bound field and text. MustUpdate and DialogPage link the button to the
 * dialog page that contains it.
 */
using System;
using System.Windows.Forms;
using GSys;

public abstract class BindableDropDownButtonBase : GBaseDropDownButton, IBindable
{
    private GXmlDsgData _DsgData;
    private GXmlBindInfo _BindInfo;
    private GSysDscData _DscObj;
    private bool _Ready;
    private bool _UpdImm;

    public abstract void UseBindInfo(GXmlElement bixml);
    public abstract bool SaveBoundData();
    public abstract void LoadBoundData();


    public BindableDropDownButtonBase()
      : base()
    {
      // Disposes the base control if InitInst throws, so a partly built button is not left alive.
      bool fail = true; try {
      InitInst();
      fail = false; } finally { if( fail ) base.Dispose( true ); }
    }


    public override GSysControl GSysCtrl
    {
      get { return _DsgData.GSysCtrl; }
      set { _DsgData.GSysCtrl = value; }
    }

    public virtual bool Dirty
    {
      get { return false; }
    }

    public virtual bool Bound
    {
      get { return (BindInfo != null) && (DscObj != null); }
    }

    public virtual GSysDialogPage DialogPage
    {
      get
      {
        // A bindable parent hands on its own DialogPage, so nested bindable containers resolve to
        // the same page. A non-bindable parent must be the page itself, or the result is null.
        IBindable bindable = Parent as IBindable;
        GSysDialogPage page;

        if( bindable == null )
          page = Parent as GSysDialogPage;
        else
          page = bindable.DialogPage;

        return page;
      }
    }

    public virtual int Dsc
    {
      get
      {
        // With no BindInfo the result is 0, which makes LoadString and SaveString return without
        // touching DscObj.
        int dsc = 0;

        if( BindInfo != null )
          dsc = BindInfo.Dsc;

        return dsc;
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
        NumberFormat fmt = null;

        if( BindInfo != null )
          fmt = BindInfo.NumFmt;

        return fmt;
      }
    }

    public virtual GXmlElement BindInfoGXmlE
    {
      // Unlike Dsc and NumFmt, this getter needs BindInfo to be non-null.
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

    public virtual String XpoNameS
    {
      get { return XpoName.Value; }
    }

    public virtual GSysString DsgName
    {
      get { return DsgData.DsgName; }
      set { DsgData.DsgName = value; }
    }

    public virtual String DsgNameS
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
      get { return _Ready; }
      set { _Ready = value; }
    }

    public virtual bool UpdImm
    {
      get { return _UpdImm; }
      set { _UpdImm = value; }
    }

    public virtual GSysDscData DscObj
    {
      get { return _DscObj; }
      set { _DscObj = value; }
    }


    /// <summary>
    /// The default leaves every output pointer untouched and returns null. Callers that need values
    /// rely on an override.
    /// </summary>
    public virtual unsafe String GetValue(
        bool* ok, bool* b, double* v, int* i)
    {
      return null;
    }

    public virtual bool SetValue(double v, String s, String t)
    {
      return false;
    }

    public virtual void ClearControlData() { }

    public virtual void Reload() { }

    public virtual void SetAppearance(String appearance) { }

    public virtual GXmlElement FindInBindInfo(String s)
    {
      return BindInfo.FindNamedXmlEle( s );
    }

    /// <summary>
    /// Creates the design data for this control and clears all binding fields. The button reads as
    /// unbound until both BindInfo and DscObj are assigned.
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

    /// <summary>
    /// A missing node gives false. In that case *yes is not written.
    /// </summary>
    public unsafe bool CheckBoolNode(String node, GSysString s, bool* yes)
    {
      GXmlElement nodexml = FindInBindInfo( node );

      return (nodexml != null) && nodexml.EvaluateBoolXpr( s, yes );
    }

    /// <summary>
    /// Yields null unless the control is bound and a field number is set.
    /// </summary>
    public GSysString LoadString()
    {
      int dsc = Dsc;
      GSysString str = null;

      if( Bound && (dsc != 0) )
        str = DscObj.ToString( dsc, NumFmt );

      return str;
    }

    /// <summary>
    /// A string must pass StringOk before StringToAnyFld stores it. The result is false when no
    /// field is set, when saving is disabled, or when either step fails.
    /// </summary>
    public bool SaveString(String s)
    {
      int dsc = Dsc;
      bool ok = false;

      if( (dsc != 0) && DscObj.SaveDataEnabled )
        ok = DscObj.StringOk( dsc, s ) &&
             DscObj.StringToAnyFld( dsc, NumFmt, s );

      return ok;
    }

    /// <summary>
    /// A button with no dialog page skips the update request.
    /// </summary>
    public void MustUpdate()
    {
      GSysDialogPage page = DialogPage;

      if( page != null )
        page.MustUpdate();
    }

    /// <summary>
    /// A found IsDisabled node is inverted into the enabled flag. Example: IsDisabled evaluates to
    /// false, so *yes becomes true. If neither node exists, the result is false.
    /// </summary>
    public unsafe bool CheckIsEnabled(GSysString s, bool* yes)
    {
      bool found = CheckBoolNode( "IsEnabled", s, yes );

      if( !found )
      {
        found = CheckBoolNode( "IsDisabled", s, yes );

        if( found )
          *yes = !*yes;
      }

      return found;
    }
}
// BindableDropDownButtonBase
