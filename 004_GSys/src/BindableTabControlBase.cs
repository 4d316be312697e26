/*
 * Base for bindable tab controls that follows the same binding pattern as the combo box base,
 * built on the tab control hierarchy. The constructor runs InitInst, which creates the design data
 * and clears the binding, the data source object and both flags. Bound then requires both BindInfo
 * and DscObj. DialogPage climbs through bindable parents to a dialog page, which SelectThisControl
 * and MustUpdate act on, and subclasses supply UseBindInfo, LoadBoundData and SaveBoundData.
 */
#region Using directives

using System;
using System.Windows.Forms;
using CyveRio.DsgControls;

#endregion

public abstract class BindableTabControlBase : GSys.GBaseTabControl, GSys.IBindable {
  /// <summary>
  /// Holds the GSysCtrl reference and the design names; assigned only in InitInst within this
  /// class.
  /// </summary>
  private GSys.GXmlDsgData _DsgData;

  private GSys.GXmlBindInfo _BindInfo;

  private GSys.GSysDscData _DscObj;

  private bool _Ready;

  private bool _UpdImm;

  public abstract void UseBindInfo(GSys.GXmlElement bixml);

  /// <summary>
  /// MarshalAs U1 makes the bool cross to unmanaged code as a single byte; the same attribute
  /// recurs on the other bool members.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.@U1)]
  public abstract bool SaveBoundData();

  public abstract void LoadBoundData();

  public BindableTabControlBase() : 
      base() {
    // A failure inside InitInst disposes the partly built control in the finally block before the
    // exception propagates.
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
      // True only when binding info and a data source object are both present.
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
      System.Object fooAU = this.Parent;
      GSys.IBindable fooAT;
      // A bindable parent is asked for its page, so the lookup recurses upward; otherwise the
      // parent is returned if it is a dialog page, and null if it is neither.
      fooAT = fooAU as GSys.IBindable;

      GSys.GSysDialogPage fooAS;
      fooAS = fooAU as GSys.GSysDialogPage;

      GSys.GSysDialogPage fooAR;
      if (fooAT == null) {
        fooAR = fooAS;
      }
      else {
        fooAR = fooAT.DialogPage;
      }
      return fooAR;
    }
  }

  public virtual int Dsc {
    get {
      int fooAP = 0;
      // Zero is returned without binding info and stands for no bound field.
      if (this.BindInfo != null) {
        fooAP = this.BindInfo.Dsc;
      }
      return fooAP;
    }
  }

  public virtual int StateDsc {
    get {
      return this.DsgData.StateDsc;
    }
  }

  public virtual GSys.NumberFormat NumFmt {
    get {
      GSys.NumberFormat fooAQ = null;
      if (this.BindInfo != null) {
        fooAQ = this.BindInfo.NumFmt;
      }
      return fooAQ;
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
      GSys.GSysString fooAN = this.XpoName;
      return fooAN.Value;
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
      GSys.GSysString fooAL = this.DsgName;
      return fooAL.Value;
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

    // Forwards each pointer as an out argument to the overload below, so all four pointers must be
    // valid, and every one is written.
    return GetValue(out *ok, out *b, out *v, out *i);
  }

  public virtual string GetValue(out bool ok, out bool b, out double v, out int i) {
    // Sets every output to false or zero before returning null, as out parameters require;
    // overrides supply real values.
    ok = false; b = false; v = 0.0; i = 0;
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
    GSys.GXmlElement fooAE;
    fooAE = this.BindInfo.FindNamedXmlEle(s);
    return fooAE;
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.@U1)]
  public bool SelectThisControl() {
    bool fooY;
    GSys.GSysDialogPage fooZ;
    fooZ = this.DialogPage;
    // DialogPage is dereferenced directly, so a page must exist above the control; true means the
    // page was not focused and has now been made the focus page.
    fooY = fooZ.IsNotTheFocusPage;
    if (fooY) {
      this.Select();
      fooZ.MakeFocusPage();
    }
    return fooY;
  }

  public void MustUpdate() {
    GSys.GSysDialogPage fooX;
    fooX = this.DialogPage;
    if (fooX != null) {
      // Nothing happens when no dialog page is found.
      fooX.MustUpdate();
    }
  }

  private void InitInst() {

    GSys.GXmlDsgData fooW;
    fooW = new GSys.GXmlDsgData(this);
    this._DsgData = fooW;
    // Marks the design data as a leaf, and Bound stays false until BindInfo and DscObj are
    // assigned.
    fooW.IsLeaf = true;
    this._BindInfo = null;
    this._DscObj = null;
    this._Ready = false;
    this._UpdImm = false;
  }
}
