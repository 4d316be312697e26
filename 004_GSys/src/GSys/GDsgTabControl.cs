/*
 * Tab control that can bind to data and loads its design from XML. As a value it exposes the
 * selected tab: GetValue returns the tab's text and index, and SetValue selects a tab by a numeric
 * index. Entering the control selects its dialog page. Leaving it or switching tabs calls
 * MustUpdate so the dialog refreshes.
 */
using System;
using System.Windows.Forms;

namespace GSys {
  public class GDsgTabControl : BindableTabControlBase {
    enum IdProp {
      PIdAlignment,
    }

    private static GXmlEnumProps _Props;

    static GDsgTabControl() {
      InitStatic();
    }

    public GDsgTabControl(GXmlElement xml) {
      try {
        InitInst();
        // XML state is applied only after InitInst has set the defaults.
        ExecStateFromXmlDoc(xml);
      }
      catch {
        Dispose(true);
        throw;
      }
    }

    public GDsgTabControl() {
      try {
        InitInst();
      }
      catch {
        Dispose(true);
        throw;
      }
    }

    public void SelectTabPage(int i) {
      SelectTab(i);
    }

    public void SelectTabPage(string s) {
      if(s != null) {
        SelectTab(s);
      }
    }

    public override string GetValue(out bool ok, out bool b, out double v, out int i) {
      // Needs a selected tab; the index is returned through i.
      string retVal = SelectedTab.Text;
      ok = false;
      b = false;
      v = 0.0;
      i = SelectedIndex;

      return retVal;
    }

    public override bool SetValue(
      double v,
      string s,
      string t
    ) {
      int li;
      int nt = TabPages.Count - 1;
      // Clamps to the range from 0 to the last page index. With 5 pages, a rounded value of 7
      // selects index 4 and -2 selects index 0.
      int i0 = Module1.RoundToInt(v);
      int i = i0 <= 0 ? 0 : i0;
      li = i < nt ? i : nt;

      SelectTabPage(li);

      return true;
    }

    public override void ClearControlData() {
    }

    public override void Reload() {
    }

    protected override void ExecStateFromXmlDoc(GSys.GXmlElement inxml) {
      base.ExecStateFromXmlDoc(inxml);
      for(uint i = 1; inxml != null && i <= inxml.Childs; i++) {
        System.Xml.XmlElement x = inxml.NthXmlEle(i);
        GSys.GXmlElement E = x != null ? new GSys.GXmlElement(x) : null;
        _Props.GetXmlProp(E);
      }

      DsgData.StateFromXmlDoc(inxml);
    }

    protected override void ExecStateToXmlDoc(GSys.GXmlElement inxml, NumberFormat fmt) {
      // The design data is written before the base state.
      DsgData.StateToXmlDoc(inxml, fmt);
      base.ExecStateToXmlDoc(inxml, fmt);
    }

    public override void UseBindInfo(GSys.GXmlElement bixml) {
      if(bixml != null) {
        // UpdImm defaults to true when the attribute is absent.
        UpdImm = bixml.GetBoolAttr("UpdImm", true);

        LoadBoundData();
      }
    }

    public override bool SaveBoundData() {
      return true;
    }

    public override void LoadBoundData() {
    }

    protected override void OnEnter(
      EventArgs ea
    ) {
      SelectThisControl();
      base.OnEnter(ea);
    }

    protected override void OnHelpRequested(HelpEventArgs ea) {
      // Handled reflects whether help was shown.
      ea.Handled = ShowHelpForControl();
      base.OnHelpRequested(ea);
    }

    protected override void OnLeave(
      EventArgs ea
    ) {
      // Leaving the control, like changing tabs below, asks the dialog page to update.
      MustUpdate();
      base.OnLeave(ea);
    }

    protected override void OnSelectedIndexChanged(EventArgs ea) {
      MustUpdate();
      base.OnSelectedIndexChanged(ea);
    }

    private void InitInst() {
      // Immediate update is on by default.
      UpdImm = true;
    }

    private static void InitStatic() {
      _Props = new GXmlEnumProps();
      _Props.Props = System.Enum.GetNames(typeof(IdProp));
    }
  }
}
