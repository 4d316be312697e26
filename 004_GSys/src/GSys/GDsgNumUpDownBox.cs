/*
 * Numeric up-down bound to a data-source field as a number. LoadBoundData reads the field, clamps
 * it into Minimum to Maximum and sets Value. SaveBoundData writes Value back when it differs from
 * _InitialValue and the control is enabled. Immediate updates are on, and each value change asks
 * the dialog page to update.
 */
using System;
using System.Windows.Forms;

namespace GSys
{
  public partial class GDsgNumUpDownBox : BindableNumUpDownBase
  {
    protected double _InitialValue;

    public GDsgNumUpDownBox(GXmlElement xml)
    {
      bool ok = false;
      try
      {
        InitInst();
        ExecStateFromXmlDoc(xml);
        ok = true;
      }
      finally
      {
        if (!ok) Dispose(true);
      }
    }

    public GDsgNumUpDownBox()
    {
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

    public override bool Dirty
    {
      // Differences of 1e-12 or less count as unchanged; for example, a Value of 2.5 against an
      // initial 2.5 is clean.
      get { return Math.Abs(decimal.ToDouble(Value) - _InitialValue) > 1e-12; }
    }

    #region User Interface
    public override unsafe string GetValue(bool* ok, bool* b, double* v, int* i) { return null; }
    public override bool SetValue(double v, string s, string t) { return false; }
    public override void ClearControlData() { }
    public override void Reload() { }
    #endregion

    #region State Exchange with XmlDoc
    protected override void ExecStateFromXmlDoc(GXmlElement inxml)
    {
      base.ExecStateFromXmlDoc(inxml);
      DsgData.StateFromXmlDoc(inxml);
    }

    protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
    {
      DsgData.StateToXmlDoc(inxml, fmt);
      base.ExecStateToXmlDoc(inxml, fmt);
    }
    #endregion

    #region Bound Member Interface
    public override void UseBindInfo(GXmlElement bixml)
    {
      LoadBoundData();
    }

    /// <summary>
    /// Mirror of SaveBoundData: the bound field's value, within the control's range.
    /// </summary>
    public override unsafe void LoadBoundData()
    {
      double v;
      if (Bound && DscObj.AnyFldToValue(Dsc, &v))
      {
        // The double-to-decimal cast throws OverflowException for NaN, infinities or values beyond
        // decimal's range. The clamp then maps, for example, 12.7 with a range of 0 to 10 onto 10.
        decimal d = (decimal)v;
        Value = Math.Max(Minimum, Math.Min(Maximum, d));
      }
    }

    public override bool SaveBoundData()
    {
      bool ok = true;
      // Nothing is written for an unchanged or disabled control, which still reports success.
      if (Dirty && Enabled)
      {
        double v = decimal.ToDouble(Value);
        ok = DscObj.ValueToAnyFld(Dsc, NumFmt, v);
      }
      return ok;
    }

    protected override void OnClick(EventArgs ea)
    {
      if (DialogPage != null)
        DialogPage.AssertIsFocusPage(false);
      base.OnClick(ea);
    }

    protected override void OnValueChanged(EventArgs ea)
    {
      // Any value change, including one set by LoadBoundData, requests a page update.
      MustUpdate();
      base.OnValueChanged(ea);
    }

    protected override void OnMouseDown(MouseEventArgs ea)
    {
      SelectThisControl();
      base.OnMouseDown(ea);
    }
    #endregion

    #region private members
    void InitInst()
    {
      UpdImm = true;
    }
    #endregion
  }
}
