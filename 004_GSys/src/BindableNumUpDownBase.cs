/*
 * Adds data binding to the numeric up-down. The constructor creates the leaf design data, which
 * also holds GSysCtrl, while bind info and the data source object are set later and together
 * decide Bound. Derived classes supply UseBindInfo, SaveBoundData and LoadBoundData, and reach
 * their dialog page through DialogPage for focus handling and update requests.
 */
using System.Windows.Forms;
using GSys;

public abstract class BindableNumUpDownBase : GBaseNumUpDownBox, IBindable
{
  GXmlDsgData _DsgData;
  GXmlBindInfo _BindInfo;
  GSysDscData _DscObj;
  bool _Ready;
  bool _UpdImm;

  public BindableNumUpDownBase()
  {
    // If InitInst throws, ok stays false and the half-built control is disposed before the
    // exception leaves the constructor.
    bool ok = false;
    try
    {
      InitInst();
      ok = true;
    }
    finally
    {
      if (!ok) Dispose(true);
    }
  }

  public override GSysControl GSysCtrl
  {
    get { return _DsgData.GSysCtrl; }
    set { _DsgData.GSysCtrl = value; }
  }

  #region Bound Member Interface
  public virtual bool Dirty { get { return false; } }
  public virtual bool Bound { get { return BindInfo != null && DscObj != null; } }
  public virtual GSysDialogPage DialogPage
  {
    get
    {
      // Walks up the parent chain: each bindable parent asks its own parent, until a
      // GSysDialogPage is found; any other parent gives null.
      IBindable b = Parent as IBindable;
      GSysDialogPage p;
      if (b == null) p = Parent as GSysDialogPage;
      else p = b.DialogPage;
      return p;
    }
  }
  /// <summary>
  /// Zero when BindInfo is null; NumFmt below is likewise null then.
  /// </summary>
  public virtual int Dsc { get { int dsc = 0; if (BindInfo != null) dsc = BindInfo.Dsc; return dsc; } }
  public virtual int StateDsc { get { return DsgData.StateDsc; } }
  public virtual NumberFormat NumFmt { get { NumberFormat fmt = null; if (BindInfo != null) fmt = BindInfo.NumFmt; return fmt; } }

  public virtual GXmlElement BindInfoGXmlE { get { return BindInfo.GXmlEle; } }
  public virtual GXmlDsgData DsgData { get { return _DsgData; } }
  public virtual GSysString XpoName { get { return DsgData._XpoName; } }
  public virtual string XpoNameS { get { return XpoName.Value; } }
  public virtual GSysString DsgName { get { return DsgData.DsgName; } set { DsgData.DsgName = value; } }
  public virtual string DsgNameS { get { return DsgName.Value; } set { DsgData.DsgNameS = value; } }
  public virtual GXmlBindInfo BindInfo { get { return _BindInfo; } set { _BindInfo = value; } }
  public virtual bool Ready { get { return _Ready; } set { _Ready = value; } }
  public virtual bool UpdImm { get { return _UpdImm; } set { _UpdImm = value; } }
  public virtual GSysDscData DscObj { get { return _DscObj; } set { _DscObj = value; } }

  public virtual unsafe string GetValue(bool* ok, bool* b, double* v, int* i) { return null; }
  public virtual bool SetValue(double v, string s, string t) { return false; }
  public virtual void ClearControlData() { }
  public virtual void Reload() { }
  public virtual void SetAppearance(string a) { }
  public virtual GXmlElement FindInBindInfo(string s) { return BindInfo.FindNamedXmlEle(s); }

  public bool SelectThisControl()
  {
    var p = DialogPage;
    var b = p.IsNotTheFocusPage;
    // Selecting and switching pages happen only when the page is not yet the focus page; the
    // return value tells whether that switch was made.
    if (b) { Select(); p.MakeFocusPage(); }
    return b;
  }

  #endregion

  void InitInst()
  {
    _DsgData = new GXmlDsgData(this);
    _DsgData.IsLeaf = true;
    _BindInfo = null;
    _DscObj = null;
    _Ready = false;
    _UpdImm = false;
  }

  #region User Interface

  public void MustUpdate()
  {
    var p = DialogPage;
    // Without a dialog page the update request is dropped.
    if (p != null) p.MustUpdate();
  }

  public abstract void UseBindInfo(GXmlElement bixml);
  public abstract bool SaveBoundData();
  public abstract void LoadBoundData();

  #endregion
}
