/*
 * Abstract XML tree view that binds to a data source through the IBindable contract. Its
 * constructor creates a design-data object owned by the view, and GSysCtrl, the names and StateDsc
 * are read through it. Bound requires both a bind info and a data object, and Dsc and NumFmt come
 * from the bind info with 0 and null as fallbacks. LoadString reads the bound field as text.
 * MustUpdate notifies the dialog page found by climbing bindable parents. Derived classes supply
 * UseBindInfo, LoadBoundData and SaveBoundData.
 */
using System.Windows.Forms;
using GSys;

public abstract class BindableTreeViewBase: GSys.GBaseXmlTreeView,
  GSys.IBindable
{
  /// <summary>
  /// Created in InitInst and never replaced; the control, the names and StateDsc live in it.
  /// </summary>
  GSys.GXmlDsgData _DsgData;
  public BindableTreeViewBase()
  {
    // A failed setup disposes the view before the exception is rethrown.
    try {
      InitInst();
    }
    catch {
      Dispose(true);
      throw;
    }
  }
  //---------------------------------------------------------------
  public override GSys.GSysControl GSysCtrl
  {
    // The control reference is held by the design data.
    get { return _DsgData.GSysCtrl; }
    set
    {
      _DsgData.GSysCtrl = value;
    }
  }
  //---------------------------------------------------------------
  public virtual bool Dirty
  {
    get
    {
      return false;
    }
  }
  //---------------------------------------------------------------
  public virtual bool Bound
  {
    get
    {
      // Both objects must be present for LoadString to read data.
      return BindInfo != null && DscObj != null;
    }
  }
  //---------------------------------------------------------------
  public virtual GSys.GSysDialogPage DialogPage
  {
    get
    {
      GSys.IBindable bindable = Parent as GSys.IBindable;
      // Asks a bindable parent for its page, or else casts the parent itself to GSysDialogPage,
      // which gives null when the cast fails.
      return bindable==null?Parent as GSys.GSysDialogPage:bindable.DialogPage;
    }
  }
  //---------------------------------------------------------------
  public virtual int Dsc
  {
    get
    {
      // Zero means there is no descriptor bound.
      int retVal = 0;
      if(BindInfo != null) {
        retVal = BindInfo.Dsc;
      }

      return retVal;
    }
  }
  //---------------------------------------------------------------
  public virtual int StateDsc
  {
    get
    {
      return DsgData.StateDsc;
    }
  }
  //---------------------------------------------------------------
  public virtual NumberFormat NumFmt
  {
    get
    {
      NumberFormat retVal = null;
      if(BindInfo != null) {
        retVal = BindInfo.NumFmt;
      }

      return retVal;
    }
  }
  //---------------------------------------------------------------
  public virtual GSys.GXmlElement BindInfoGXmlE
  {
    get
    {
      // Precondition: BindInfo must be set.
      return BindInfo.GXmlEle;
    }
  }
  //---------------------------------------------------------------
  public virtual GSys.GXmlDsgData DsgData
  {
    get { return _DsgData; }
  }
  //---------------------------------------------------------------
  public virtual GSys.GSysString XpoName
  {
    get
    {
      return DsgData._XpoName;
    }
  }
  //---------------------------------------------------------------
  public virtual string XpoNameS
  {
    get
    {
      // XpoName must be non-null.
      return XpoName.Value;
    }
  }
  //---------------------------------------------------------------
  public virtual GSys.GSysString DsgName
  {
    get
    {
      return DsgData.DsgName;
    }
    set
    {
      DsgData.DsgName = value;
    }
  }
  //---------------------------------------------------------------
  public virtual string DsgNameS
  {
    get
    {
      return DsgName.Value;
    }
    set
    {
      // The setter uses the string form on the design data, while the getter reads DsgName.Value.
      DsgData.DsgNameS = value;
    }
  }
  //---------------------------------------------------------------
  GSys.GXmlBindInfo _BindInfo;
  public virtual GSys.GXmlBindInfo BindInfo
  {
    get { return _BindInfo; }
    set
    {
      _BindInfo = value;
    }
  }
  //---------------------------------------------------------------
  bool _Ready;
  public virtual bool Ready
  {
    get { return _Ready; }
    set
    {
      _Ready = value;
    }
  }
  //---------------------------------------------------------------
  bool _UpdImm;
  public virtual bool UpdImm
  {
    get { return _UpdImm; }
    set
    {
      _UpdImm = value;
    }
  }
  //---------------------------------------------------------------
  GSys.GSysDscData _DscObj;
  public virtual GSys.GSysDscData DscObj
  {
    get { return _DscObj; }
    set
    {
      _DscObj = value;
    }
  }
  //---------------------------------------------------------------
  public virtual unsafe string GetValue(bool* ok, bool* b, double* v, int* i) { return GetValue(out *ok, out *b, out *v, out *i); }
  public virtual string GetValue(
    out bool ok,
    out bool b,
    out double v,
    out int i
  )
  {
    // Base default: failure, zeros and a null string.
    ok = false;
    b = false;
    v = 0.0;
    i = 0;
    return null;
  }
  //---------------------------------------------------------------
  public virtual bool SetValue(
    double v,
    string s,
    string t)
  {
    // Base default rejects every value.
    return false;
  }
  //---------------------------------------------------------------
  public virtual void ClearControlData()
  {
  }
  //---------------------------------------------------------------
  public virtual void Reload()
  {
  }
  //---------------------------------------------------------------
  public virtual void SetAppearance(string a)
  {
  }
  //---------------------------------------------------------------
  public abstract void UseBindInfo(GSys.GXmlElement bixml);
  //---------------------------------------------------------------
  public abstract bool SaveBoundData();
  //---------------------------------------------------------------
  public abstract void LoadBoundData();
  //---------------------------------------------------------------
  public virtual GSys.GXmlElement FindInBindInfo(string s)
  {
    // Precondition: BindInfo must be set.
    return BindInfo.FindNamedXmlEle(s);
  }
  //---------------------------------------------------------------

  private void InitInst() {
    // The view becomes the owner of its design data, which is marked as a leaf.
    GSys.GXmlDsgData dsgdata = new GSys.GXmlDsgData(this);
    _DsgData = dsgdata;
    dsgdata.IsLeaf  = true;
    _BindInfo = null;
    _DscObj = null;
    _Ready = false;
    _UpdImm = false;
  }

  public GSys.GSysString LoadString() {
    GSys.GSysString retVal = null;
    int d = Dsc;
    // Returns null unless the view is bound and Dsc is nonzero.
    if(Bound && d != 0) {
      retVal = DscObj.ToString(d,NumFmt);
    }

    return retVal;
  }

  public void MustUpdate() {
    // Skipped when no dialog page is found above the view.
    GSys.GSysDialogPage dp = DialogPage;
    if(dp != null) {
      dp.MustUpdate();
    }

  }

}
