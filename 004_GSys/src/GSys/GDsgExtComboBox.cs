/*
 * Bindable combo box that edits one data source field as text, filters keystrokes through a
 * regular expression and fills its list from binding XML. UseBindInfo reads the formatting flags
 * and loads the stored value before setting Ready. After that, text, key and selection events mark
 * the control dirty and, with UpdImm, ask the dialog page to update. SaveBoundData writes the edit
 * back, adding brackets, apostrophes or quotes or splicing it into a delimited multi-value string,
 * and LoadBoundData and SetText strip those marks. CheckMatching keeps the last text the pattern
 * accepted and reverts to it when an edit breaks the pattern.
 */
#region Using directives

using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

#endregion

namespace GSys {
  public partial class GDsgExtComboBox : BindableComboBoxBase2 {

    private static double _Rounder;

    private static GXmlEnumProps _Props;

    enum IdProp { PIdDecimalPlaces, PIdExact, PIdInitItemList, PIdShowValueMbr };

    private bool _MultiString;

    private string _MultiDelimiter;

    private bool _Sorted;

    private bool _Brackets;

    private bool _Quotes;

    private bool _Apostrophes;

    private bool _Exact;

    private bool _Dirty;

    /// <summary>
    /// Set by FillBox from the list's Pairs attribute; when true, the items are GStrValPair objects
    /// and the stored value is their StringVal.
    /// </summary>
    private bool _Pairs;

    private bool _InitItemList;

    /// <summary>
    /// Guards CheckMatching against re-entry, since its own SetText call changes the text and fires
    /// OnTextChanged, which calls CheckMatching again.
    /// </summary>
    private bool _changing = false;
    /// <summary>
    /// Last text the input pattern accepted, with its selection start and length below, restored
    /// when a later edit fails the pattern.
    /// </summary>
    private string _oldText = "";
    private int _oldStart = 0;
    private int _oldLength = 0;

    private GSysString.GInputPatternType _type = GSysString.GInputPatternType.None;
    private Regex _regExpr;

    private int _DecimalPlaces;

    private int _FoundIndex;

    /// <summary>
    /// Cleared on entering the control and set again by a key press, a committed selection or a
    /// closed drop-down; while it is false, leaving triggers no update and mouse clicks do not
    /// reselect.
    /// </summary>
    private bool _AllowLeave;

    private bool _MultiExtended;

    private bool _ShowValueMbr;

    private bool _AppendItems;

    private string _NamedItemList;

    public GDsgExtComboBox(GXmlElement xml) :
        base() {
      bool createdOk = false;
      try {

        this.InitInst();

        // Defaults from InitInst are set first, so the XML state read next can override them.
        this.ExecStateFromXmlDoc(xml);

        createdOk = true;
      }
      finally {
        if ((createdOk == false)) {
          this.Dispose(true);
        }
      }
    }

    public GDsgExtComboBox() :
        base() {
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

    public override bool Dirty {
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.@U1)]
      get {
        return this._Dirty;
      }
    }

    public virtual bool Exact {
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.@U1)]
      get {
        return this._Exact;
      }
    }

    public virtual GSysString.GInputPatternType InputPatternType {
      get {
        return this._type;
      }
      set {
        if (this._type != value) {
          this._type = value;
          this.UpdateRegEx();
        }
      }
    }

    public virtual ComboBox.ObjectCollection FilledItems {
      get {
        this.FillComboBoxItemList();
        return base.Items;
      }
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.@U1)]
    public override bool SetValue(double v, string s, string t) {
      bool fooAM = true;
      // Unbound controls and null text are ignored and report true; a disabled control only
      // displays the text, while an enabled one stores it and asks the page to update.
      if (this.Bound && s != null) {
        if (this.Enabled) {
          fooAM = this.SaveString(s);
          this.MustUpdate();
        }
        else {
          base.Text = s;
        }
      }
      return fooAM;
    }

    public override void ClearControlData() {

      base.Text = "";
    }

    public override void Reload() {
      this.FillComboBoxItemList();
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.@U1)]
    public override bool DropDataHere(DragEventArgs ea, IDragDropSource dds, uint eff) {
      // Brings the control and its page into focus before the base class handles the drop.
      this.SelectThisControl();
      return base.DropDataHere(ea, dds, eff);
    }

    /// <summary>
    /// Mirror of ExecStateToXmlDoc: control state, then the design data.
    /// </summary>
    protected override void ExecStateFromXmlDoc(GXmlElement inxml)
    {
        base.ExecStateFromXmlDoc(inxml);
        DsgData.StateFromXmlDoc(inxml);
    }
    protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt) {

      this.DsgData.StateToXmlDoc(inxml, fmt);
      base.ExecStateToXmlDoc(inxml, fmt);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.@U1)]
    public override bool PreProcessMessage(ref Message m) {
      bool fooAU;
      // FilterEnterKey sees the message first; base processing runs only when it returns false.
      fooAU = Module1.FilterEnterKey(ref m);
      if (fooAU == false) {
        fooAU = base.PreProcessMessage(ref m);
      }
      return fooAU;
    }

    public override void UseBindInfo(GXmlElement bixml) {
      // The list is filled first, but only when the control lacks focus and _InitItemList is set,
      // so an edit in progress is not disturbed.
      if ((!this.ContainsFocus) && _InitItemList) {
        this.FillComboBoxItemList();
      }
      if (bixml != null) {
        this._MultiString = bixml.GetBoolAttr("MultiString", false);
        this._MultiDelimiter = bixml.GetDelimiter("MultiDelimiter", null);
        this._Sorted = bixml.GetBoolAttr("Sorted", false);
        this._Brackets = bixml.GetBoolAttr("Brackets", true);
        this._Quotes = bixml.GetBoolAttr("Quotes", false);
        this._Apostrophes = bixml.GetBoolAttr("Apostrophes", false);
        this._MultiExtended = bixml.GetBoolAttr("MultiExtended", true);

        this.UpdImm = bixml.GetBoolAttr("UpdImm", true);

        // On first use, loading runs before Ready is set, so the text changes it makes neither
        // mark the control dirty nor trigger updates.
        this.LoadBoundData();

        this.Ready = true;
      }
    }

    /// <summary>
    /// Mirror of SaveBoundData: the bound field, without the brackets and quotes saving adds, selects
    /// its pair (pair mode) or becomes the text.
    /// </summary>
    public override void LoadBoundData() {
      GSysString s = this.LoadString();
      if (s == null) return;
      s.RemQuotes(); s.RemApos(); s.RemBrackets();
      string str = s.Value;
      if (_Pairs) {
        for (int k = 0; k < this.Items.Count; k++) {
          GStrValPair pair = this.Items[k] as GStrValPair;
          if (pair != null && pair.StringVal == str) { this.SelectedIndex = k; break; }
        }
      } else this.Text = str;
      this._Dirty = false;
    }

    /// <summary>
    /// Position of the first entry shown as s (ordinal, case-sensitive), or -1.
    /// </summary>
    private int FindItemIndex(string s)
    {
        for (int a = 0; a < Items.Count; a++)
            if (string.CompareOrdinal(Items[a] == null ? null : Items[a].ToString(), s) == 0)
                return a;
        return -1;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.@U1)]
    public override bool SaveBoundData() {
      System.String fooAN = null;
      System.String fooAO;
      GSys.GSysString fooAP;
      GSys.GSysString fooAQ;
      GSys.GSysStringSplit fooAJ;
      bool fooAK = true;
      // Saves only when the control is edited and enabled and the drop-down is closed; in any
      // other case nothing is written and true is returned.
      if (this._Dirty && this.Enabled && (this.DroppedDown == false)) {

        uint foozAK;
        int index = base.SelectedIndex;
        // In pair mode with a selection, the pair's StringVal is stored, or null if the item is
        // not a pair; with no selection, or outside pair mode, the typed text is used.
        if (this._Pairs && index >= 0) {
          GStrValPair fooAV;
          fooAV = base.Items[index] as GStrValPair;
          if (fooAV != null) {
            fooAN = fooAV.StringVal;
          }
        }
        else {
          fooAN = base.Text;
        }

        int position = this.BindInfo.Position;
        // With MultiString and a positive Position, the field holds several delimited values: the
        // stored string is split with the same flags, the value at Position is replaced, and the
        // whole string is joined again.
        if (this._MultiString && position > 0) {
          fooAP = this.LoadString();

          fooAJ = new GSys.GSysStringSplit(this._MultiDelimiter, this._Brackets, this._Quotes, this._Apostrophes, this._Sorted);
          fooAJ.Split(fooAP);
          fooAJ.ReplaceAtn(position, fooAN);
          fooAN = fooAJ.ToString();
        }
        else {
          fooAQ = new GSys.GSysString(fooAN);
          // Text that trims to zero length is cleared; anything else gets brackets via
          // AddBracketsIfN, then apostrophes, then quotes, each only if its flag is set, the
          // reverse of the order in which SetText strips them.
          foozAK = fooAQ.TrimSpaLen();
          if ((foozAK == 0)) {
            fooAQ.ClearChars();
          }
          else if ((foozAK > 0u)) {
            if (this._Brackets) {
              fooAQ.AddBracketsIfN();
            }
            if (this._Apostrophes) {
              fooAQ.AddApos();
            }
            if (this._Quotes) {
              fooAQ.AddQuotes();
            }
          }
          fooAN = fooAQ.Value;
        }
        fooAK = this.SaveString(fooAN);
        // Dirty is cleared only when the save succeeds, so a rejected value stays pending for the
        // next save.
        if (fooAK) {
          this._Dirty = false;
        }
        // Runs whatever the save result: the value goes to ApnUniqueItem, and the item list
        // rebuilt from the items is stored under _NamedItemList.
        if (this._AppendItems && this._NamedItemList != null) {
          this.ApnUniqueItem(fooAN);
          fooAO = this.CreateXmlItemListFromItems();
          if (fooAO != null) {
            Module1.GetDbsManager().SaveSysStr(this._NamedItemList, fooAO);
          }
        }
      }

      return fooAK;
    }

    protected override void OnHelpRequested(HelpEventArgs ea) {
      ea.Handled = this.ShowHelpForControl();
      base.OnHelpRequested(ea);
    }

    protected override void OnMouseDown(MouseEventArgs ea) {

      if (this._AllowLeave) {
        this.SelectThisControl();
      }
      base.OnMouseDown(ea);
    }

    protected override void OnLeave(EventArgs ea) {

      if (this._Dirty && _AllowLeave) {
        this.MustUpdate();
      }
      base.OnLeave(ea);
    }

    protected override void OnEnter(EventArgs ea) {

      this.SelectThisControl();
      _AllowLeave = false;
      base.OnEnter(ea);
    }

    protected override void OnSelectionChangeCommitted(EventArgs ea) {
      if (this.Ready) {
        this._Dirty = true;
        if (this.UpdImm) {
          this.MustUpdate();
        }
      }
      // The committed index and selection are recorded before CheckMatching, which may then take
      // the new text as the last accepted one.
      _FoundIndex = base.SelectedIndex;
      this._oldStart = base.SelectionStart;
      this._oldLength = base.SelectionLength;
      CheckMatching();
      _AllowLeave = true;

      base.OnSelectionChangeCommitted(ea);
    }

    protected override void OnKeyUp(KeyEventArgs ea) {
      int foozAJ;
      if (this.Ready) {
        bool fooAT;
        fooAT = this.CheckMatching();
        this._FoundIndex = this.FindItemIndex(base.Text);
        if (this.Bound) {
          // Text ending in a space, or text the field rejects, does not mark the control dirty;
          // for example "12 " counts only once the trailing space is gone or followed by more
          // text.
          if (!base.Text.EndsWith(" ") && this.DscObj.StringOk(this.Dsc, base.Text)) {
            foozAJ = 1;
          }
          else {
            foozAJ = 0;
          }
          if (foozAJ != 0) {
            this._Dirty = true;
            if (this.UpdImm) {
              this.MustUpdate();
            }
          }
        }
        // When CheckMatching has reverted the text, the method returns early and the base KeyUp
        // handling is skipped.
        if (!fooAT) {
          return;
        }
      }
      base.OnKeyUp(ea);
    }

    protected override void OnKeyDown(KeyEventArgs ea) {

      _AllowLeave = true;
      // The selection is captured before the key changes the text, so CheckMatching can restore it
      // if the edit fails the pattern.
      this._oldStart = base.SelectionStart;
      this._oldLength = base.SelectionLength;
      if (ea.KeyCode == Keys.Execute) {
        this.DialogPage.HandleKeyDown(ea);
      }
      base.OnKeyDown(ea);
    }

    protected override void OnKeyPress(KeyPressEventArgs ea) {
      int foozAJ;
      if ((ea.Handled == false)) {
        // Each typed character is tested alone against the pattern; a character it does not match
        // is marked handled, which keeps the combo box from inserting it, and the control counts
        // as dirty either way.
        foozAJ = (this._regExpr.Match(new System.String(ea.KeyChar, 1)).Success==false)?1:0;
        ea.Handled = (foozAJ != 0);
        this._Dirty = true;
      }

     base.OnKeyPress(ea);
    }

    protected override void SetText(string s) {
      GSys.GSysString fooAD;
      int foozAJ;
      // Compared with the trimmed current text, so " abc " against "abc" counts as equal and
      // nothing is reassigned.
      System.String fooAK = base.Text.Trim();
      if (fooAK != s) {
        this._FoundIndex = this.FindItemIndex(s);
        fooAD = new GSysString(s);
        if (fooAD != null && fooAD.Value.Length > 0) {
          foozAJ = 1;
        }
        else {
          foozAJ = 0;
        }
        if ((foozAJ != 0)) {
          if (this._Quotes) {
            fooAD.RemQuotes();
          }
          if (this._Apostrophes) {
            fooAD.RemApos();
          }
          if (this._Brackets) {
            fooAD.RemBrackets();
          }
        }
        base.Text = fooAD.Value;
      }

      // Only a real change while the control holds focus marks it dirty, so updates made while it
      // is unfocused leave it clean.
      if ((fooAK != base.Text && base.ContainsFocus)) {
        this._Dirty = true;
        if (this.UpdImm) {
          this.MustUpdate();
        }
      }
    }

    protected override void OnTextChanged(EventArgs ea) {

      if (this.Ready && System.String.Compare(_oldText, base.Text) != 0) {
        this._Dirty = true;
        if (this.UpdImm) {
          this.MustUpdate();
        }
      }

      CheckMatching();

      base.OnTextChanged(ea);
    }

    protected override void OnDropDownClosed(EventArgs ea) {

      _AllowLeave = true;
    }

    protected override void OnDropDown(EventArgs ea) {

      // The list is refilled each time it opens, and DisplayMember goes back to DispMbr in case a
      // selection switched it to Val.
      this.FillComboBoxItemList();
      base.DisplayMember = "DispMbr";
    }

    protected override void OnSelectedIndexChanged(EventArgs ea) {

      if (this.Ready && this._ShowValueMbr) {
        int index = base.SelectedIndex;
        // The index is read first and written back after DisplayMember changes, so the same item
        // stays selected while its value member is shown.
        base.DisplayMember = "Val";
        base.SelectedIndex = index;
      }
      base.OnSelectedIndexChanged(ea);
    }

    protected uint FillBox(GXmlElement inxml) {

      // Children are fetched by 1-based position from 1 to Childs and appended to the existing
      // items, so callers clear the list first; the count of added entries is returned.
      this._Pairs = inxml.GetBoolAttr("Pairs", false);
      GXmlElement fooAD;
      int i;
      int foozAJ;
      int numKids;
      if (inxml == null) {
        foozAJ = 0;
      }
      else {
        foozAJ = inxml.Childs;
      }
      numKids = foozAJ;
      uint cnt = 0;
      if (numKids > 0) {
        for (i = 1; i <= numKids; i = (i + 1)) {
          System.String fooAV;

          System.Xml.XmlElement foo = inxml.NthXmlEle((uint)(i));
          fooAD = null;
          if (foo != null) {
            fooAD = new GXmlElement(foo);
          }
          if (fooAD != null) {
            ++cnt;
            fooAV = fooAD.XmlEle.GetAttribute("Value");
            if (this._Pairs) {
              GSys.GLanString fooAY;
              fooAY = new GLanString(fooAD);
              base.Items.Add(new GStrValPair(fooAY.Value, fooAV));
            }
            else {
              base.Items.Add(fooAV);
            }
          }
        }
      }

      return cnt;
    }

    private unsafe void InitInst() {
      this.AllowDrop = true;
      base.DisplayMember = "DispMbr";
      base.ValueMember = "Val";
      base.Text = "";
      this.UpdImm = true;
      this._Exact = false;
      this._Dirty = false;
      this._changing = false;
      this._Brackets = true;
      this._Quotes = false;
      this._Apostrophes = false;
      this._Pairs = false;
      this._InitItemList = false;
      this._FoundIndex = -1;
      this._oldText = "";
      this._oldStart = 0;
      this._oldLength = 0;
      this._type = GSysString.GInputPatternType.None;
      this._AllowLeave = true;
      Module1.GblUnits();
      // GblUnits is called first, as it provides UnitDecimalPlaces.
      this._DecimalPlaces = (int)Module1.UnitDecimalPlaces;
      this._MultiExtended = true;
      this._ShowValueMbr = false;
      this._AppendItems = false;
      this._NamedItemList = null;
      // Must run after _type is set, so the pattern used by key presses exists from construction
      // on.
      this.UpdateRegEx();
    }

    private void UpdateRegEx() {

      String pattern = GSysString.PATTERNS[(int)this._type];
      this._regExpr = new Regex(pattern);
    }

    private void FillComboBoxItemList() {
      System.String fooAU;
      GSys.GXmlElement itemList;
      GSys.GXmlElement foo;
      GSys.GSysString srcName;
      GSys.GSysString val;
      GSys.GSysString itemListSrc;
      bool addEmptyItem;
      if (this.Bound) {
        fooAU = base.Text;
        itemList = this.BindInfo.GXmlEle.FindNamedXmlEle("ItemList");
        if (itemList != null) {
          val = itemList.GetSAttr("QdsName");
          this._NamedItemList = val.Value;
          itemListSrc = itemList.GetSAttr("From");
          // A From source generates a temporary list, either from the installed printers or
          // through CreateXmlItemList with an optional empty item; _NamedItemList is then cleared,
          // so SaveBoundData never appends values to a generated list.
          if (itemListSrc.LenNot0()) {
            val = new GSysString("XML:Temp$ItemList");
            if (System.String.Compare(itemListSrc.Value, "InstalledPrinters") == 0) {
              Module1.GetDbsManager().CreatePrintersItemList(val);
            }
            else {
              addEmptyItem = itemList.GetBoolAttr("AddEmptyItem", false);
              Module1.GetDbsManager().CreateXmlItemList(val, itemListSrc.Value, addEmptyItem);
            }
            this._NamedItemList = null;
          }

          foo = itemList;
          // A non-empty name, either the QdsName or the temporary list, is loaded from storage and
          // its top ItemList element is used; with no name, the inline ItemList element itself
          // supplies the items.
          if (val.LenNot0()) {
            foo = GSys.GXmlElement.TopKwdFromString(Module1.GetDbsManager().LoadGSysStr(val), "ItemList");
          }
          if (foo != null) {
            base.Items.Clear();
            this.FillBox(foo);
            if (this.Ready) {
              base.Text = fooAU;
            }
          }
        }
      }
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.@U1)]
    private bool CheckMatching() {
      System.String fooAD;
      bool returnvalue = true;
      if ((!this._changing)) {
        this._changing = true;
        fooAD = base.Text;
        // On failure, the last accepted text and selection come back and false is returned; for
        // example, if an edit turns an accepted "12" into a rejected "12a", the text returns to
        // "12" with its old caret.
        if (!_regExpr.Match(fooAD).Success) {
          returnvalue = false;
          this.SetText(this._oldText);
          base.SelectionStart = this._oldStart;
          base.SelectionLength = this._oldLength;
        }
        else {
          this._oldText = fooAD;
          this._oldStart = base.SelectionStart;
          this._oldLength = base.SelectionLength;
        }
        _changing = false;
      }

      return returnvalue;
    }

    private static void InitStatic() {
      _Rounder = 0.0001;
      _Props = new GXmlEnumProps();
      _Props.Props = System.Enum.GetNames(typeof(GDsgExtComboBox.IdProp));
    }

    static GDsgExtComboBox() {
      InitStatic();
    }
  }
}
