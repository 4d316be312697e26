/*
 * Implements a file-name combo box bound to a data field. BindableFileNameBoxBase supplies the
 * binding members: design data, bind info, a data object and the dialog page found through the
 * parents. GDsgFileNameBox adds text handling and a history list of earlier entries. UseBindInfo
 * fills the item list and loads the bound string; edits then set a dirty flag, and SaveBoundData
 * clears it by writing the text back through the data object. The item list comes either inline
 * from the bind info's ItemList element or from a named stored string, and that name is used to
 * store the list again on save.
 */
using System;
using System.Windows.Forms;
using System.Xml.Schema;
using GSys;

public abstract class BindableFileNameBoxBase : GSys.GBaseFileNameBox, GSys.IBindable {
  private GXmlDsgData _DsgData;
  private GXmlBindInfo _BindInfo;
  private GSysDscData _DscObj;
  private bool _Ready;
  private bool _UpdImm;

  public BindableFileNameBoxBase()
    : base()
  {
  // If InitInst throws, the finally block disposes the half-built control before the exception
  // propagates; the flag is set only after every step has succeeded.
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
    // Binding needs both the bind info and a data object; LoadString, SetValue, LoadBoundData and
    // FillComboBoxItemList check this before they use them.
    return ( BindInfo != null && DscObj != null);
    }
  }

  public virtual GSysDialogPage DialogPage
  {
  get {
    // Walks up nested bindable parents until it reaches a parent that is not IBindable; that
    // parent is returned only if it is a GSysDialogPage, otherwise the result is null.
    var b = Parent as IBindable;
    return b == null?Parent as GSysDialogPage: b.DialogPage;
    }
  }

  public virtual int Dsc
  {
  get {
    // Zero means no field is set, and LoadString and SaveString treat a Dsc of 0 as nothing to
    // read or write.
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

  public virtual NumberFormat NumFmt
  {
  get {
    NumberFormat f = null;
    if(BindInfo != null)
      f = BindInfo.NumFmt;
    return f;
    }
  }

  public virtual GXmlElement BindInfoGXmlE
  {
  get {
    return BindInfo.GXmlEle;
    }
  }

  public virtual GXmlDsgData DsgData
  {
  get {
    return _DsgData;
    }
  }
  public virtual GSysString XpoName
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

  public virtual GSysString DsgName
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
  public virtual GXmlBindInfo BindInfo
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

  public virtual GSysDscData DscObj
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

  #region From SysCtrl

  public bool SelectThisControl()
  {
    var b = false;
    var fp = DialogPage;
    // The assignment keeps the page's answer as the result: the control is selected and its page
    // made the focus page only when the page was not already the focus page.
    if ( b = fp.IsNotTheFocusPage) {
      Select();
      fp.MakeFocusPage();
    }
    return b;
  }
  public void MustUpdate()
  {
  var fp = DialogPage;
    if (fp != null)
      fp.MustUpdate();
  }

  #endregion


  private void InitInst()
  {
    // The design data is created with this control as its owner and marked as a leaf; GSysCtrl
    // reads and writes through it, so it has to exist before GSysCtrl is used.
    var dsgdata = new GXmlDsgData(this);
    _DsgData = dsgdata;
    dsgdata.IsLeaf = true;
    _BindInfo = null;
    _DscObj = null;
    _Ready = false;
    _UpdImm = false;
  }

  #region Bound Data

  public GSysString LoadString()
  {
    GSysString outs;
    var d = Dsc;
    outs = null;
    // Returns null when the control is unbound or no field is set, so callers can tell a missing
    // value from an empty string.
    if (Bound && d != 0)
      outs = DscObj.ToString(d, NumFmt);
    return outs;
  }
  public bool SaveString(string s)
  {
  var ok = false;
  var d = Dsc;
    // Conversion runs only when the data object allows saving, and the && lets StringToAnyFld run
    // only after StringOk accepts the string; any refusal leaves the result false.
    if (d != 0 && DscObj.SaveDataEnabled) {
      if (DscObj.StringOk(d, s) && DscObj.StringToAnyFld(d, NumFmt, s))
        ok = true;
    }
    return ok;
  }

  #endregion Bound Data
}

namespace GSys
{
public class GDsgFileNameBox : BindableFileNameBoxBase
{
  private static string _ThreeDots;

  /// <summary>
  /// Enum.GetNames returns these names in value order, and they become the property table of
  /// _Props, so reordering the members changes which index maps to which name.
  /// </summary>
  private enum IdProp {
    PIdFolder,
    PIdSaveBox,
    PIdDialogStyle,
    PIdShowNewFolderButton,
    PIdFilter,
    PIdFilterIndex,
    PIdInitialDir,
    PIdInitialFileName,
    PIdSelectedPath,
    PIdAllowRecentList,
    PIdCheckFileExists};

  private static GXmlEnumProps _Props;
  private bool _AllowRecentList;
  private bool _changing;
  private bool _CheckFileExists;
  private bool _Dirty;
  private string _Filter;
  private int _FilterIndex;
  private int _FoundIndex;
  private string _InitialDir;
  private string _InitialFileName;
  private int _InitialSelectedIndex;
  private int _PreviousSelectedIndex;
  private GSysString _RecentDirListName;
  private int _oldStart;
  private int _oldLength;
  private string _oldText;
  private string _SelectedPath;

  static GDsgFileNameBox() {
    InitStatic( );
  }
  public GDsgFileNameBox( GXmlElement xml)
    : base()
  {
  bool constructed = false;
    try {
      // The base constructor has already run its own private InitInst, so this call only resets
      // this class's fields before the XML state is applied.
      InitInst();
      ExecStateFromXmlDoc(xml);
      constructed = true;
    } finally {
      if (!constructed)
        Dispose(true);
    }
  }
  public GDsgFileNameBox()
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

  public override bool Dirty
  {
  get {
    return _Dirty;
    }
  }

  public override bool SetValue(double v, string s, string t)
  {
    var ok = true;
    // With nothing bound or no string given there is nothing to save, and the call reports
    // success.
    if (Bound && s != null) {
      ok = SaveString(s);
      MustUpdate();
    }
    return ok;
  }
  public override void ClearControlData()
  {
  }
  public override void Reload()
  {
    FillComboBoxItemList();
  }

  /// <summary>
  /// Mirror of ExecStateToXmlDoc: control state, then the design data.
  /// </summary>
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
  public override void UseBindInfo(GXmlElement bixml)
  {
    FillComboBoxItemList();
    if ( bixml != null) {
      // Immediate update defaults to on when the attribute is absent.
      UpdImm = bixml.GetBoolAttr("UpdImm", true);
      LoadBoundData();
    }
  }
  public override bool SaveBoundData()
  {
  var ok = true;
    // Only a dirty, enabled control writes its text, and the flag is cleared only after a
    // successful save, so a failed save is tried again on the next call. The history list is saved
    // whatever that result was.
    if (Dirty && this.Enabled) {
      ok = SaveString(Text);
      if (ok)
        _Dirty = false;
    }
    if ( _RecentDirListName != null && _AllowRecentList) {
      string xml;
      if ((xml = CreateXmlItemListFromItems()) != null)
        Module1.GetDbsManager().SaveSysStr(_RecentDirListName, xml);
    }
    return ok;
  }
  public override void LoadBoundData()
  {
    if (Bound) {
      GSysString a;
      // A missing value clears both selection and text. A present value is also kept in _oldText,
      // so a later text-changed event with the same text is not counted as an edit.
      if ((a = LoadString()) == null) {
        SelectedIndex = -1;
        SetText("");
      } else {
        SetText(a.Value);
        _oldText = a.Value;
      }
      _InitialSelectedIndex = -1;
      if (UpdImm)
        MustUpdate();
    }
  }

  protected override void OnHelpRequested(HelpEventArgs ea)
  {
    ea.Handled = ShowHelpForControl();
    base.OnHelpRequested(ea);
  }
  protected override void OnLeave(EventArgs ea)
  {
    // _AllowLeave is cleared on entering and set only when a list selection is committed, so
    // leaving the box requests a page update only after such a selection.
    if (_AllowLeave) {
      MustUpdate();
    }
    base.OnLeave(ea);
  }
  protected override void OnSelectionChangeCommitted(EventArgs ea)
  {
    // A committed list entry calls the same dialog routine as the dialog button, passing false
    // where the button passes true.
    if (SelectedIndex != -1) {
      ShowFFDialog(false);
    }
    _AllowLeave = true;
    base.OnSelectionChangeCommitted(ea);
  }
  protected override void OnEnter(EventArgs ea)
  {
    SelectThisControl();
    _AllowLeave = false;
    base.OnEnter(ea);
  }
  protected override void ExecSetText(string s)
  {
  string a;
    // Example: with Text " a.txt " and s "a.txt", the trimmed texts match, so nothing is appended
    // or assigned; the second comparison then sees "a.txt" against " a.txt " and marks the box
    // dirty.
    a = Text.Trim();
    if (string.Compare(a, s) != 0) {
      AppendItem(s);
      // Try to find this item just added
      _FoundIndex = FindItemIndex(s);
      // _changing stops OnTextChanged from marking the box dirty while the text is assigned here,
      // so dirtiness is decided by the comparison below.
      _changing = true;
      Text = s;  // This might change the text
      _changing = false;
    }
    if (string.Compare(a, Text) != 0) {
      _Dirty = true;
      if (UpdImm)
        MustUpdate();
    }
  }
  protected override void OnTextChanged(EventArgs ea)
  {
    // Each distinct new text marks the box dirty; _oldText then holds that text, so repeated
    // events with the same text are ignored.
    if ( !_changing && string.Compare(_oldText, Text) != 0) {
      _Dirty = true;
      if (UpdImm)
        MustUpdate();
      _oldText = Text;
    }
  }
  protected override void OnDialogButtonClick(EventArgs ea)
  {
    ShowFFDialog(true);
  }
  protected int FindItemIndex(string s)
  {
  // Linear search using string.Compare, which is case-sensitive and culture-aware; items that are
  // not strings compare as null and never match a non-null s. Returns the first matching index, or
  // -1 when nothing matches or the list is empty.
  int a;
  bool t = false;
    a = 0;
    int count = Items.Count;
    for (; ; ) {
      if ( !(a < count))
        break;
      if (t = (0 == string.Compare(Items[a] as string, s)))
        break;
      a++;
    }
    if ( t == true)
      return a;
    return -1;
  }
  protected override void OnKeyDown(KeyEventArgs ea)
  {
	// Execute is forwarded to the dialog page and still reaches the base handler afterwards.
	if(ea.KeyCode == Keys.Execute)
	  DialogPage.HandleKeyDown(ea);
    base.OnKeyDown(ea);
  }
  protected override void OnDropDown(EventArgs ea)
  {
    // This custom FileNameBox inserts the history of already given file in the combo ListControl,
    // thus this must be (re)filled whenever the list drops down.
    FillComboBoxItemList();
  }

  private void InitInst()
  {
    // The history list is enabled here, and UpdImm is switched on, replacing the base default of
    // false.
    _AllowRecentList = true;
    _changing = false;
    _CheckFileExists = true;
    _Dirty = false;
    _Filter = "";
    _FilterIndex = -1;
    _FoundIndex = -1;
    _InitialDir = "";
    _InitialFileName = "";
    _InitialSelectedIndex = -1;
    _PreviousSelectedIndex = -1;
    _RecentDirListName = null;
    _SelectedPath = "";
    UpdImm = true;
    _oldText = "";
    _oldStart = 0;
    _oldLength = 0;
  }
  private void FillComboBoxItemList()
  {
    if (Bound) {
      GXmlElement xml;
      // An ItemList element with a non-empty QdsName names a stored string whose ItemList replaces
      // the items; if that string yields no ItemList, the current items stay. Without a name, the
      // inline element's own entries are used. The name is kept for SaveBoundData.
      if ((xml = BindInfo.GXmlEle.FindNamedXmlEle("ItemList")) != null) {
        GXmlElement xml1;
        GSysString xpon = xml.GetSAttr("QdsName");
        _RecentDirListName = xpon;
        if (xpon.LenNot0()) {
          if ((xml1 = GXmlElement.TopKwdFromString(Module1.GetDbsManager().LoadGSysStr(_RecentDirListName.Value), "ItemList")) != null) {
            Items.Clear();
            xml1.FillFileNameBox(this);
          }
        } else {
          Items.Clear();
          xml.FillFileNameBox(this);
        }
      }
    }
  }
  private static void InitStatic()
  {
    _ThreeDots = "...";
    _Props = new GXmlEnumProps();
    _Props.Props = Enum.GetNames(typeof(IdProp));
  }
}//class GDsgFileNameBox

}//namespace GSys
