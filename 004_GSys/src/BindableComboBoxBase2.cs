/*
 * Base for bindable combo boxes that links the control to one data source field through binding
 * info and keeps its design data. InitInst creates the design data and clears the binding, the
 * data source object and both flags. Bound holds only once BindInfo and DscObj are both assigned,
 * and Dsc, read from the binding info, selects the field. LoadString and SaveString move text
 * between that field and the control, and CheckBoolNode and CheckIsEnabled evaluate named nodes of
 * the binding XML. DialogPage walks up the parents; MustUpdate and SelectThisControl act on the
 * page it finds, and subclasses supply UseBindInfo, LoadBoundData and SaveBoundData.
 */
#region Using directives

using System;
using System.Windows.Forms;

#endregion

public abstract class BindableComboBoxBase2 : GSys.GBaseExtComboBox, GSys.IBindable {
  /// <summary>
  /// Created in InitInst with this control passed in; GSysCtrl, StateDsc, XpoName and the DsgName
  /// members all read or write through it.
  /// </summary>
  private GSys.GXmlDsgData _DsgData;

  private GSys.GXmlBindInfo _BindInfo;

  private GSys.GSysDscData _DscObj;

  private bool _Ready;

  private bool _UpdImm;

  public abstract void UseBindInfo(GSys.GXmlElement bixml);

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.@U1)]
  public abstract bool SaveBoundData();

  public abstract void LoadBoundData();

  public BindableComboBoxBase2() : 
      base() {
    // If InitInst throws, createdOk stays false and the finally block disposes the partly built
    // control before the exception leaves the constructor.
    bool createdOk = false;
    try {
      this.InitInst();
      createdOk = true;
    }
    finally {
      if ((createdOk == false)) {
        this.Dispose(true);
      }
    }
  }

  public override GSys.GSysControl GSysCtrl {
    get {
      return this._DsgData.GSysCtrl;
    }
    set {
      this._DsgData.GSysCtrl = value;
    }
  }

  public virtual bool Dirty {
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.@U1)]
    get {
      return false;
    }
  }

  public virtual bool Bound {
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.@U1)]
    get {
      int fooAV = 0;
      // True only when both binding info and a data source object are set; either one alone leaves
      // the control unbound.
      if (this.BindInfo != null && this.DscObj != null) {
        fooAV = 1;
      }
      else {
        fooAV = 0;
      }
      return ((fooAV != 0));
    }
  }

  public virtual GSys.GSysDialogPage DialogPage {
    get {
      System.Object fooAV = this.Parent;
      GSys.IBindable fooAU;
      // A parent that is itself bindable is asked for its own page, so the search climbs through
      // nested bindable controls; otherwise the parent is used if it is a dialog page, and the
      // result is null when it is neither.
      fooAU = fooAV as GSys.IBindable;

      GSys.GSysDialogPage fooAT;
      fooAT = fooAV as GSys.GSysDialogPage;

      GSys.GSysDialogPage fooAS;
      if (fooAU == null) {
        fooAS = fooAT;
      }
      else {
        fooAS = fooAU.DialogPage;
      }
      return fooAS;
    }
  }

  public virtual int Dsc {
    get {
      // Zero stands for no field: it is returned when there is no binding info, and LoadString and
      // SaveString do nothing for it.
      int fooAQ = 0;
      if (this.BindInfo != null) {
        fooAQ = this.BindInfo.Dsc;
      }
      return fooAQ;
    }
  }

  public virtual int StateDsc {
    get {
      return this.DsgData.StateDsc;
    }
  }

  public virtual GSys.NumberFormat NumFmt {
    get {
      GSys.NumberFormat fooAR = null;
      if (this.BindInfo != null) {
        fooAR = this.BindInfo.NumFmt;
      }
      return fooAR;
    }
  }

  public virtual GSys.GXmlElement BindInfoGXmlE {
    get {
      return this.BindInfo.GXmlEle;
    }
  }

  public virtual GSys.GXmlDsgData DsgData {
    get {
      return this._DsgData;
    }
  }

  public virtual GSys.GSysString XpoName {
    get {
      return this.DsgData._XpoName;
    }
  }

  public virtual string XpoNameS {
    get {
      GSys.GSysString fooAO = this.XpoName;
      return fooAO.Value;
    }
  }

  public virtual GSys.GSysString DsgName {
    get {
      return this.DsgData.DsgName;
    }
    set {
      this.DsgData.DsgName = value;
    }
  }

  public virtual string DsgNameS {
    get {
      GSys.GSysString fooAM = this.DsgName;
      return fooAM.Value;
    }
    set {
      this.DsgData.DsgNameS = value;
    }
  }

  public virtual GSys.GXmlBindInfo BindInfo {
    get {
      return this._BindInfo;
    }
    set {
      this._BindInfo = value;
    }
  }

  public virtual bool Ready {
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.@U1)]
    get {
      return this._Ready;
    }
    [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.@U1)]
    set {
      this._Ready = value;
    }
  }

  public virtual bool UpdImm {
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.@U1)]
    get {
      return this._UpdImm;
    }
    [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.@U1)]
    set {
      this._UpdImm = value;
    }
  }

  public virtual GSys.GSysDscData DscObj {
    get {
      return this._DscObj;
    }
    set {
      this._DscObj = value;
    }
  }

  public virtual unsafe string GetValue(bool* ok, bool* b, double* v, int* i) {

    // Writes nothing through the pointers and returns null; subclasses override it, as they do the
    // empty members below.
    return null;
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.@U1)]
  public virtual bool SetValue(double v, string s, string t) {

    return false;
  }

  public virtual void ClearControlData() {
  }

  public virtual void Reload() {
  }

  public virtual void SetAppearance(string a) {
  }

  public virtual GSys.GXmlElement FindInBindInfo(string s) {
    GSys.GXmlElement fooAK;
    fooAK = this.BindInfo.FindNamedXmlEle(s);
    return fooAK;
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.@U1)]
  public bool SelectThisControl() {
    bool fooAF;
    GSys.GSysDialogPage fooAG;
    // DialogPage is used without a null check, so this expects the control to sit under a dialog
    // page; it returns true only when that page was not the focus page and has now been made so.
    fooAG = this.DialogPage;
    fooAF = fooAG.IsNotTheFocusPage;
    if (fooAF) {
      this.Select();
      fooAG.MakeFocusPage();
    }
    return fooAF;
  }

  public void MustUpdate() {
    GSys.GSysDialogPage fooAE;
    fooAE = this.DialogPage;
    // With no dialog page above the control, the update request is dropped.
    if (fooAE != null) {
      fooAE.MustUpdate();
    }
  }

  private void InitInst() {

    GSys.GXmlDsgData fooAD;
    fooAD = new GSys.GXmlDsgData(this);
    this._DsgData = fooAD;
    // Marks the design data as a leaf; binding, data source and both flags start cleared, so Bound
    // stays false until they are assigned.
    fooAD.IsLeaf = true;
    this._BindInfo = null;
    this._DscObj = null;
    this._Ready = false;
    this._UpdImm = false;
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.@U1)]
  public unsafe bool CheckBoolNode(string node, GSys.GSysString s, bool* yes) {
    int fooAB = 0;
    GSys.GXmlElement fooAC;
    fooAC = this.FindInBindInfo(node);
    // A missing node yields false and leaves *yes untouched; otherwise the result of
    // EvaluateBoolXpr decides.
    if (fooAC != null && fooAC.EvaluateBoolXpr(s, yes)) {
      fooAB = 1;
    }
    else {
      fooAB = 0;
    }
    return ((fooAB != 0));
  }

  public GSys.GSysString LoadString() {
    GSys.GSysString fooAI;
    int dsc = this.Dsc;

    fooAI = null;
    // Returns null when the control is unbound or Dsc is zero; otherwise the field is converted to
    // a string with the binding's number format.
    if (this.Bound && dsc != 0) {
      fooAI = this.DscObj.ToString(dsc, this.NumFmt);
    }
    return fooAI;
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.@U1)]
  public bool SaveString(string s) {

    int dsc = this.Dsc;
    int foozAJ = 0;
    bool fooAK = false;
    // Returns false without writing when Dsc is zero or saving is disabled; StringOk runs before
    // StringToAnyFld, so text it rejects is never written, and both must succeed for true.
    if (dsc != 0 && this.DscObj.SaveDataEnabled) {
      if (this.DscObj.StringOk(dsc, s) && this.DscObj.StringToAnyFld(dsc, this.NumFmt, s)) {
        foozAJ = 1;
      }
      else {
        foozAJ = 0;
      }
      fooAK = ((foozAJ != 0));
    }

    return fooAK;
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.@U1)]
  public unsafe bool CheckIsEnabled(GSys.GSysString s, bool* yes) {
    // IsEnabled takes precedence; only when it is absent or fails is IsDisabled tried, and its
    // answer is inverted, so an IsDisabled that evaluates true leaves *yes false and still returns
    // true.
    bool fooAA = this.CheckBoolNode("IsEnabled", s, yes);
    if (fooAA == false) {
      fooAA = this.CheckBoolNode("IsDisabled", s, yes);
      if (fooAA) {
        int foo = (((*yes) == false)) ? 1 : 0;
        *yes = (foo != 0);
      }
    }
    return fooAA;
  }
}
