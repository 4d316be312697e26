/*
 * Tab page that can bind to data and acts like an option button. Entering the page marks it
 * checked. SaveBoundData then writes the OnChecked text into the bound field. LoadBoundData marks
 * it checked when the field already holds that text. A checked page selects itself in its parent
 * GDsgTabControl. SetValue either saves a string to the bound field or, when unbound, selects the
 * page when given "true".
 */
using System;
using System.Windows.Forms;

namespace GSys {
  public partial class GDsgTabPage : BindableTabPageBase {
    enum IdProp {
      PIdAlignment,
    }

    private static GXmlEnumProps _Props;
    /// <summary>
    /// Set on entering the page or by bind info and loaded data; read by SaveBoundData.
    /// </summary>
    private bool _Checked;

    static GDsgTabPage() {
      InitStatic();
    }

    public GDsgTabPage(GSys.GXmlElement xml) {
      try {
        InitInst();
        ExecStateFromXmlDoc(xml);
      }
      catch {
        Dispose(true);
        throw;
      }
    }

    public GDsgTabPage() {
      try {
        InitInst();
      }
      catch {
        Dispose(true);
        throw;
      }
    }

    public GSysTabPage HostTabPage {
      get {
        System.Windows.Forms.Control p = this;
        GSysTabPage HW = null;
        // Starts at the page itself and returns the first GSysTabPage found, or null at the top.
        while(p != null && (HW = p as GSysTabPage) == null) {
          p = p.Parent;
        }

        return HW;
      }
    }

    public override bool SetValue(
      double v,
      string s,
      string t
    ) {
      bool retVal = true;
      // A null or empty t leaves the caption unchanged.
      if(t != null && t.Length > 0) {
        Text = t;
      }

      // When bound, s is saved to the field. When unbound, only the exact text "true" selects the
      // page in its parent tab control.
      if(Bound) {
        if(s != null) {
          retVal = SaveString(s);
          MustUpdate();
        }
      }
      else {
        if(s == "true") {
          GDsgTabControl tc = Parent as GDsgTabControl;
          if(tc != null) {
            tc.SelectTabPage(Name);
          }
        }
      }
      return retVal;
    }

    public override void ClearControlData() {
    }

    public override void Reload() {
    }

    protected override void ExecStateFromXmlDoc(GSys.GXmlElement inxml) {
      // Precondition: inxml must be non-null; Name comes from the DsgName attribute.
      Name = inxml.GetSAttr("DsgName").Value;

      base.ExecStateFromXmlDoc(inxml);
      for(uint i = 1; i <= inxml.Childs; i++) {
        System.Xml.XmlElement x = inxml.NthXmlEle(i);
        GSys.GXmlElement E = x != null ? new GSys.GXmlElement(x) : null;
        _Props.GetXmlProp(E);
      }

      DsgData.StateFromXmlDoc(inxml);
    }

    protected override void ExecStateToXmlDoc(GSys.GXmlElement inxml, NumberFormat fmt) {
      DsgData.StateToXmlDoc(inxml, fmt);
      base.ExecStateToXmlDoc(inxml, fmt);
    }

    public override void UseBindInfo(GSys.GXmlElement bixml) {
      if(bixml == null) {
        _Checked = false;
      }
      else {
        // Without bind info the page is unchecked. With it, Checked defaults to false and UpdImm
        // to true.
        _Checked = bixml.GetBoolAttr("Checked", false);
        UpdImm = bixml.GetBoolAttr("UpdImm", true);
      }

      // A checked page selects itself, looked up by Name.
      if(_Checked) {
        GDsgTabControl tc = Parent as GDsgTabControl;
        if(tc != null) {
          tc.SelectTabPage(Name);
        }
      }

      LoadBoundData();
      // Ready is set only after the data has loaded.
      Ready = true;
    }

    /// <summary>
    /// Mirror of SaveBoundData: the page counts as checked when the field holds the OnChecked text.
    /// </summary>
    public override void LoadBoundData() {
      GSysString s = LoadString();
      GSys.GXmlElement ei = FindInBindInfo("OnChecked");
      if(s != null && ei != null) {
        // Trimmed before the comparison so extra whitespace in the field still matches.
        s.XmlTrim();
        _Checked = GSysString.AreEqual(s, new GSysString(ei.InText));
      }
    }

    public override bool SaveBoundData() {
      bool retVal = false;
      // Saves only while the page is enabled and checked; otherwise the method returns false.
      if(Enabled && _Checked) {
        GSys.GXmlElement ei = FindInBindInfo("OnChecked");
        if(ei != null) {
          string s = ei.InText;
          if(s != null) {
            retVal = SaveString(s);
          }
        }
      }


      return retVal;
    }

    protected override void OnEnter(
      EventArgs ea
    ) {
      SelectThisControl();
      // Entering the page marks it checked and asks the dialog to update.
      _Checked = true;
      MustUpdate();
      base.OnEnter(ea);
    }

    protected override void OnHelpRequested(HelpEventArgs ea) {
      ea.Handled = ShowHelpForControl();
      base.OnHelpRequested(ea);
    }

    protected override void OnLeave(
      EventArgs ea
    ) {
      MustUpdate();
      base.OnLeave(ea);
    }

    private void InitInst() {
      UpdImm = true;
      _Checked = false;
    }

    private static void InitStatic() {
      _Props = new GXmlEnumProps();
      _Props.Props = System.Enum.GetNames(typeof(IdProp));
    }
  }
}
