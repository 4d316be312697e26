/*
 * Builds a hierarchy of SVG panels for dialogs, plus an SVG button base that uses the same XML
 * state pattern. XmlFormattedSvgPanelBase moves state loading and saving onto the control's thread
 * and passes them to abstract Exec methods. ActionSvgPanelBase forwards help, window and creation
 * calls to its GSysCtrl, and GBaseSVGPanel reads Source and BorderStyle children from XML.
 * BindableSvgPanelBase adds the binding members, and GDsgSVGPanel loads its picture from the bound
 * value. Reading runs the base class first and then the design data, while writing runs the design
 * data first.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;

using Svg;

public abstract class XmlFormattedSvgPanelBase : SvgPanel, GSys.IXmlFormatted
  {
  public XmlFormattedSvgPanelBase()
  {
  }

  public virtual void StateFromXmlDoc( GSys.GXmlElement inxml)
  {
    // When called from another thread, Control.Invoke runs the delegate on the control's thread
    // and blocks until it returns, so the Exec methods run on the thread that owns the control.
    if ( InvokeRequired)
      Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc), new object[] {inxml});
    else
      ExecStateFromXmlDoc(inxml);
  }
  public virtual void StateToXmlDoc( GSys.GXmlElement inxml, GSys.NumberFormat fmt)
  {
    if ( InvokeRequired)
      Invoke(new GXmlEFormatDlg(InvExecStateToXmlDoc), new object[] {inxml, fmt});
    else
      ExecStateToXmlDoc(inxml, fmt);
  }

  protected abstract void ExecStateFromXmlDoc( GSys.GXmlElement inxml);
  protected abstract void ExecStateToXmlDoc( GSys.GXmlElement inxml, GSys.NumberFormat fmt);

  /// <summary>
  /// Delegate targets for Invoke; they only forward to the virtual Exec methods, so subclass
  /// overrides still apply.
  /// </summary>
  protected void InvExecStateFromXmlDoc(GSys.GXmlElement inxml)
  {
  ExecStateFromXmlDoc(inxml);
  }
  protected void InvExecStateToXmlDoc(GSys.GXmlElement inxml, GSys.NumberFormat fmt)
  {
  ExecStateToXmlDoc(inxml, fmt);
  }
} // XmlFormattedSvgPanelBase


public abstract class ActionSvgPanelBase : XmlFormattedSvgPanelBase, GSys.IActionId, GSys.IGSysControl
{
  private GSys.ActionId _ActionId;
  private string _TextToShow;

  public abstract GSys.GSysControl GSysCtrl
  {
  get;
  set;
  }

  public ActionSvgPanelBase()
  {
  }

  public static bool AltDown
  {
  get {
    // These read the current keyboard state at call time rather than an event's keys; NoModifiers
    // is true only when no modifier key of any kind is held.
    return (Control.ModifierKeys & Keys.Alt) != Keys.None;
    }
  }
  public static bool CtrlDown
  {
  get {
    return (Control.ModifierKeys & Keys.Control) != Keys.None;
    }
  }
  public static bool ShiftDown
  {
  get {
    return (Control.ModifierKeys & Keys.Shift) != Keys.None;
    }
  }
  public static bool NoModifiers
  {
  get {
    return Control.ModifierKeys == Keys.None;
    }
  }

  public virtual GSys.ActionId ActionId
  {
  get {
    return _ActionId;
    }
  set {
    _ActionId = value;
    }
  }
  public string TextToShow
  {
  get {
    return _TextToShow;
    }
  set {
    _TextToShow = value;
    }
  }
  public virtual bool CanInclude
  {
  get {
    return false;
    }
  }
  /// <summary>
  /// These members all forward to GSysCtrl, which subclasses supply; BindableSvgPanelBase keeps it
  /// in its design data.
  /// </summary>
  public virtual GSys.GSysMainWindow SysMainWnd
  {
  get {
    return GSysCtrl.SysMainWnd;
    }
  }
  public virtual Control BaseCtrl
  {
  get {
    return GSysCtrl.BaseCtrl;
    }
  }
  public virtual string HelpUrl
  {
  get {
    return GSysCtrl.HelpUrl;
    }
  }
  public virtual string HelpKwd
  {
  get {
    return GSysCtrl.HelpKwd;
    }
  }

  public virtual bool ShowHelpForControl()
  {
    return GSysCtrl.ShowHelpForControl();
  }
  public virtual GSys.IGSysControl FindParentSysControl(Control inctr)
  {
    return GSys.GSysControl.FindParentSysControl(inctr);
  }
  public virtual string FindHelpFileUrl()
  {
    return GSysCtrl.FindHelpFileUrl();
  }
  public virtual string FindHelpKwd()
  {
    return GSysCtrl.FindHelpKwd();
  }

  protected override void OnCreateControl()
  {
    GSysCtrl.SetCreated();
  }
  protected virtual void ExecSetText(string s)
  {
    Text = s;
  }
} // ActionSvgPanelBase


namespace GSys
{
public abstract class GBaseSVGPanel : ActionSvgPanelBase
{
  /// <summary>
  /// GXmlEnumProps holds these names in value order, and GetXmlProp's result is cast back to this
  /// enum, so the member order must match the index each name gets.
  /// </summary>
  private enum IdProp {
    PIdSource,
    PIdBorderStyle};

  private static GXmlEnumProps _Props;

  static GBaseSVGPanel() {
    InitStatic( );
  }
  public GBaseSVGPanel()
  {
  }

  protected override void ExecStateFromXmlDoc(GXmlElement inxml)
  {
    GSysCtrl.StateFromXmlDoc(inxml);
    // Children are addressed from 1, so n runs from 1 to Childs inclusive, and a null element
    // gives zero iterations. A property value with no case below is ignored.
    int count = inxml == null ? 0 : inxml.Childs;
    for (uint n = 1; n <= count; n++) {
      XmlElement xe = inxml.NthXmlEle(n);
      GXmlElement prop = null;
      if (xe != null)
        prop = new GXmlElement(xe);
      switch ((IdProp)_Props.GetXmlProp(prop)) {
      case IdProp.PIdSource: {
        // The Source child's text names a stored string, which is parsed; its svg element becomes
        // SourceXml. If parsing or the lookup finds nothing, SourceXml keeps its previous value.
        string s = Module1.GetDbsManager().LoadSysStr(prop.InText);
        GXmlElement top = GXmlElement.TopFromString(s);
        GXmlElement svg = null;
        if (top != null)
          svg = top.FindNamedXmlEle("svg");
        if (svg != null)
          SourceXml = svg.XmlEle;
        break;
        }
      case IdProp.PIdBorderStyle:
        // GBorderStyle.Style derives the new style from the current style and the property
        // element.
        BorderStyle = GBorderStyle.Style(BorderStyle, prop);
        break;
      }
    }
  }
  protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
  {
    GSysCtrl.StateToXmlDoc(inxml, fmt);
  }

  private static void InitStatic()
  {
    _Props = new GXmlEnumProps();
    _Props.Props = Enum.GetNames(typeof(IdProp));
  }
} // class GBaseSVGPanel
} // namespace GSys


public abstract class BindableSvgPanelBase : GSys.GBaseSVGPanel, GSys.IBindable
{
  private GSys.GXmlDsgData _DsgData;
  private GSys.GXmlBindInfo _BindInfo;
  private GSys.GSysDscData _DscObj;
  private bool _Ready;
  private bool _UpdImm;

  public BindableSvgPanelBase()
    : base()
  {
  bool constructed = false;
    try {
      InitInst();
      constructed = true;
    } finally {
      if (!constructed)
        Dispose(true);
    }
  }

  public override GSys.GSysControl GSysCtrl
  {
  get {
    return _DsgData.GSysCtrl;
    }
  set {
    _DsgData.GSysCtrl = value;
    }
  }

  public virtual bool Dirty
  {
  get {
    return false;
    }
  }

  public virtual bool Bound
  {
  get {
    // Same rule as the file-name box: both the bind info and the data object are required.
    return ( BindInfo != null && DscObj != null);
    }
  }

  public virtual GSys.GSysDialogPage DialogPage
  {
  get {
    var b = Parent as GSys.IBindable;
    return b == null?Parent as GSys.GSysDialogPage: b.DialogPage;
    }
  }

  public virtual int Dsc
  {
  get {
    var d = 0;
    if(BindInfo != null)
      d = BindInfo.Dsc;
    return d;
    }
  }

  public virtual int StateDsc
  {
  get {
    return DsgData.StateDsc;
    }
  }

  public virtual GSys.NumberFormat NumFmt
  {
  get {
    GSys.NumberFormat f = null;
    if(BindInfo != null)
      f = BindInfo.NumFmt;
    return f;
    }
  }

  public virtual GSys.GXmlElement BindInfoGXmlE
  {
  get {
    return BindInfo.GXmlEle;
    }
  }

  public virtual GSys.GXmlDsgData DsgData
  {
  get {
    return _DsgData;
    }
  }
  public virtual GSys.GSysString XpoName
  {
  get {
    return DsgData._XpoName;
    }
  }
  public virtual string XpoNameS
  {
  get {
    return XpoName.Value;
    }
  }

  public virtual GSys.GSysString DsgName
  {
  get {
    return DsgData.DsgName;
    }
  set {
    DsgData.DsgName = value;
    }
  }
  public virtual string DsgNameS
  {
  get {
    return DsgName.Value;
    }
  set {
    DsgData.DsgNameS = value;
    }
  }
  public virtual GSys.GXmlBindInfo BindInfo
  {
  get {
    return _BindInfo;
    }
  set {
    _BindInfo = value;
    }
  }
  public virtual bool Ready
  {
  get {
    return _Ready;
    }
  set {
    _Ready = value;
    }
  }
  public virtual bool UpdImm
  {
  get {
    return _UpdImm;
    }
  set {
    _UpdImm = value;
    }
  }

  public virtual GSys.GSysDscData DscObj
  {
  get {
    return _DscObj;
    }
  set {
    _DscObj = value;
    }
  }

  #region IHasBoundData

  public virtual unsafe string GetValue(bool* ok, bool* b, double* v, int* i)
  {
    return null;
  }
  public virtual bool SetValue(double v, string s, string t)
  {
    return false;
  }

  public abstract void UseBindInfo(GSys.GXmlElement bixml);
  public abstract bool SaveBoundData();
  public abstract void LoadBoundData();
  public virtual void ClearControlData()
  {
  }
  public virtual void Reload()
  {
  }

  #endregion IHasBoundData

  public virtual void SetAppearance(string a)
  {
  }
  public virtual GSys.GXmlElement FindInBindInfo(string s)
  {
    return BindInfo.FindNamedXmlEle(s);
  }

  private void InitInst()
  {
    // As in the file-name box, the design data holds the link to GSysCtrl, so it is created before
    // anything reads GSysCtrl.
    var dsgdata = new GSys.GXmlDsgData(this);
    _DsgData = dsgdata;
    dsgdata.IsLeaf = true;
    _BindInfo = null;
    _DscObj = null;
    _Ready = false;
    _UpdImm = false;
  }

  public GSys.GSysString LoadString()
  {
    GSys.GSysString outs;
    var d = Dsc;
    outs = null;
    // Null when the panel is unbound or Dsc is 0; GDsgSVGPanel.LoadBoundData then leaves its
    // picture unchanged.
    if (Bound && d != 0)
      outs = DscObj.ToString(d, NumFmt);
    return outs;
  }
  public void MustUpdate()
  {
  var fp = DialogPage;
    if (fp != null)
      fp.MustUpdate();
  }
} // BindableSvgPanelBase


namespace GSys
{

public class GDsgSVGPanel : BindableSvgPanelBase
{
  public GDsgSVGPanel(GXmlElement xml)
    : base()
  {
  bool constructed = false;
    try {
      // This class has no InitInst of its own; the base constructor has already created the design
      // data that ExecStateFromXmlDoc writes into.
      ExecStateFromXmlDoc(xml);
      constructed = true;
    } finally {
      if (!constructed)
        Dispose(true);
    }
  }
  public GDsgSVGPanel()
    : base()
  {
  }

  public override unsafe string GetValue(bool* ok, bool* b, double* v, int* i)
  {
    return null;
  }
  public override bool SetValue(double v, string s, string t)
  {
    return false;
  }

  public override void ClearControlData()
  {
  }
  public override void Reload()
  {
  }

  protected override void ExecStateFromXmlDoc(GXmlElement inxml)
  {
    // The base applies the control state and the Source and BorderStyle children first, and then
    // the design data reads the same element; ExecStateToXmlDoc writes in the reverse order.
    base.ExecStateFromXmlDoc(inxml);
    DsgData.StateFromXmlDoc( inxml);
  }
  protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
  {
    DsgData.StateToXmlDoc( inxml, fmt);
    base.ExecStateToXmlDoc(inxml, fmt);
  }

  public override void UseBindInfo( GXmlElement bixml)
  {
    // The bind info argument is ignored; binding only triggers a load.
    LoadBoundData();
  }
  public override bool SaveBoundData()
  {
    // The panel only displays its value, so there is nothing to write and the save always reports
    // success.
    return true;
  }
  public override void LoadBoundData()
  {
  if (Bound) {
    GXmlElement xml;
    GSysString s;
    // Without a PictList, the bound value itself names a stored SVG string. With one, the bound
    // value selects a child by name: a value Open picks the Open child, whose text names the
    // stored string. If there is no value or no such child, the PictList's picture attribute is
    // used instead.
    GXmlElement pgxne = FindInBindInfo("PictList");
    if (pgxne == null) {
      s = LoadString();
      if (s != null && s.Value.Length > 0) {
        GXmlElement xml0 = GXmlElement.TopFromString(Module1.GetDbsManager().LoadSysStr(s.Value));
        xml = null;
        if (xml0 != null)
          xml = xml0.FindNamedXmlEle("svg");
        // SourceXml changes only when an svg element is found, so a missing or empty value leaves
        // the current picture in place.
        if (xml != null)
          SourceXml = xml.XmlEle;
      }
    } else {
      var s1 = LoadString();
      GXmlElement xml1 = null;
      if ( s1 != null) xml1 = pgxne.FindNamedXmlEle(s1.Value);
      GSysString xmlString = xml1 == null ? pgxne.GetPictureAttr() : xml1.SysInText;
      // When no svg element comes back from the stored string, the picture is left as it is.
      if ((xml = GXmlElement.TopKwdFromString(Module1.GetDbsManager().LoadGSysStr(xmlString), "svg")) != null)
        SourceXml = xml.XmlEle;
    }
  }
  }

  protected override void OnClick(EventArgs ea)
  {
    // A click makes the panel's dialog page the focus page before the normal click handling runs.
    var fp = DialogPage;
    if (fp != null)
      fp.AssertIsFocusPage(true);
    base.OnClick(ea);
  }
  protected override void OnLeave(EventArgs ea)
  {
    // Unlike the file-name box, leaving the panel always requests a page update.
    MustUpdate();
    base.OnLeave(ea);
  }
} // class GDsgSVGPanel
} // namespace GSys


/// <summary>
/// Same thread-marshalling pattern as XmlFormattedSvgPanelBase, applied to SvgButton so that
/// subclasses implement only the two Exec methods.
/// </summary>
public abstract class XmlFormattedSvgButtonBase : SvgButton, GSys.IXmlFormatted
  {
  public XmlFormattedSvgButtonBase()
  {
  }

  public virtual void StateFromXmlDoc( GSys.GXmlElement inxml)
  {
    if ( InvokeRequired)
      Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc), new object[] {inxml});
    else
      ExecStateFromXmlDoc(inxml);
  }
  public virtual void StateToXmlDoc( GSys.GXmlElement inxml, GSys.NumberFormat fmt)
  {
    if ( InvokeRequired)
      Invoke(new GXmlEFormatDlg(InvExecStateToXmlDoc), new object[] {inxml, fmt});
    else
      ExecStateToXmlDoc(inxml, fmt);
  }

  protected abstract void ExecStateFromXmlDoc( GSys.GXmlElement inxml);
  protected abstract void ExecStateToXmlDoc( GSys.GXmlElement inxml, GSys.NumberFormat fmt);

  protected void InvExecStateFromXmlDoc(GSys.GXmlElement inxml)
  {
  ExecStateFromXmlDoc(inxml);
  }
  protected void InvExecStateToXmlDoc(GSys.GXmlElement inxml, GSys.NumberFormat fmt)
  {
  ExecStateToXmlDoc(inxml, fmt);
  }
} // XmlFormattedSvgButtonBase
