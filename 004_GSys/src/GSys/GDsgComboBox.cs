/*
 * A bindable combo box that fills its items from an XML item list, limits typed text to a
 * regular-expression input pattern, and writes either its text or the selected pair's string back
 * to a bound field. UseBindInfo fills the list, reads the formatting flags and loads the bound
 * value; LoadBoundData strips quotes, apostrophes and brackets before showing it. Edits set _Dirty
 * and, when UpdImm is on, call MustUpdate. SaveBoundData then rebuilds the string, either wrapping
 * it per the flags or replacing one part of a multi-part field, and can append the value to a
 * named stored list. CheckMatching keeps the last text and caret that matched the pattern and
 * restores them when new text fails.
 */
using System;
using System.Drawing;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace GSys {
    //----------------------------- GDsgComboBox ------------------------------
    public partial class GDsgComboBox : BindableComboBoxBase {
        private static double _Rounder;
        /// <summary>
        /// Receives the names of the IdProp members in InitStatic.
        /// </summary>
        private static GXmlEnumProps _Props;
        /// <summary>
        /// With MultiString on and BindInfo.Position above zero, the bound field holds several
        /// delimited parts and this control edits only part number Position.
        /// </summary>
        private bool _MultiString;
        private string _MultiDelimiter;
        private bool _Sorted;
        private bool _Brackets;
        private bool _Quotes;
        private bool _Apostrophes;
        private bool _Exact;
        /// <summary>
        /// Set by edits and selection commits; cleared by LoadBoundData and by a successful
        /// SaveBoundData.
        /// </summary>
        private bool _Dirty;
        /// <summary>
        /// Read from the "Pairs" attribute in FillBox; when set, items are GStrValPair and the
        /// stored value is the pair's StringVal rather than the text.
        /// </summary>
        private bool _Pairs;
        private bool _InitItemList;
        private bool _ReloadItemList;
        /// <summary>
        /// Re-entry guard for CheckMatching, whose revert goes through SetText and can raise
        /// OnTextChanged, which calls CheckMatching again.
        /// </summary>
        private bool _changing;
        /// <summary>
        /// Last text, caret start and selection length that passed the pattern; CheckMatching
        /// restores them when new text fails.
        /// </summary>
        private string _oldText;
        private int _oldStart;
        private int _oldLength;
        private GSysString.GInputPatternType _type;
        private Regex _regExpr;
        private int _DecimalPlaces;
        private int _FoundIndex;
        /// <summary>
        /// Cleared on enter and set again by a key press, a committed selection or a closed
        /// drop-down; OnLeave only calls MustUpdate while it is set.
        /// </summary>
        private bool _AllowLeave;
        private bool _MultiExtended;
        private bool _ShowValueMbr;
        private bool _AppendItems;
        /// <summary>
        /// QdsName of the bound ItemList, or null when the list is generated from a "From" source,
        /// which turns off appending in SaveBoundData.
        /// </summary>
        private string _NamedItemList;
        private bool _onlyUppercase;
        /// <summary>
        /// Set while OnTextChanged rewrites the text in upper case, so the nested change event does
        /// nothing.
        /// </summary>
        private bool _stopTextChanged;

        //static initializer
        private enum IdProp { PIdDecimalPlaces, PIdExact, PIdInitItemList,
              PIdReloadItemList, PIdShowValueMbr, PIdAppendItems, PIdOnlyUppercase};

        static GDsgComboBox() { InitStatic(); }

        // constructors
        public GDsgComboBox(GXmlElement xml) {
            // If InitInst or the XML state load throws, fOk stays false and finally disposes the
            // partly built control; the exception still propagates.
            bool fOk = false;
            try {
                InitInst();
                this.ExecStateFromXmlDoc(xml);
                fOk = true;
            } finally {
                if (!fOk) this.Dispose(true);
            }
        }
        public GDsgComboBox() {
            bool fOk = false;
            try {
                InitInst();
            fOk = true;
            } finally {
                if (!fOk) this.Dispose(true);
            }
        }

        // changed property defaults
        public override bool Dirty { get { return _Dirty; } }
        public virtual bool Exact { get { return _Exact; } }
        /// <summary>
        /// The regex is rebuilt only when the pattern type actually changes.
        /// </summary>
        public virtual GSysString.GInputPatternType InputPatternType {
            get { return _type; }
            set {
                if (_type != value) {
                    _type = value;
                    UpdateRegEx();
                }
            }
        }

        // virtual method overrides
        public override bool SetValue(double v, string s, string t) {
            // A bound, enabled control saves s and requests an update; a disabled one only shows
            // s. A non-null t sets the text to s, saves it and clears the selection.
            bool fOk = true;
            if (Bound && s != null) {
                if (this.Enabled) {
                    fOk = SaveString(s);
                    MustUpdate();
                } else this.Text = s;
            }
            if (t != null) {
                this.Text = s;
                fOk= SaveString(s);
                this.SelectedIndex = -1;
                MustUpdate();
            }
            return fOk;
        }
        public override void ClearControlData() { 
            // Clearing the selection first leaves SetText to empty the text; SetText also marks
            // the control dirty when it has focus.
            this.SelectedIndex = -1;
            this.SetText("");
        }
        public override void Reload() { FillComboBoxItemList(); }
        public override bool DropDataHere(DragEventArgs ea,
              IDragDropSource dds, uint eff) {
            SelectThisControl();
            return base.DropDataHere(ea, dds, eff);
        }

        // virtual protected method overrides
        /// <summary>
        /// Mirror of ExecStateToXmlDoc: control state, then the design data.
        /// </summary>
        protected override void ExecStateFromXmlDoc(GXmlElement inxml)
        {
            // Base state is read first, then the design data, the reverse of ExecStateToXmlDoc.
            base.ExecStateFromXmlDoc(inxml);
            DsgData.StateFromXmlDoc(inxml);
        }
        protected override void ExecStateToXmlDoc(GXmlElement inxml,
              NumberFormat fmt) {
            DsgData.StateToXmlDoc(inxml, fmt);
            base.ExecStateToXmlDoc(inxml, fmt);
        }
        public override bool PreProcessMessage(ref Message m) {
            // The Enter-key filter gets the message first; the base class sees it only when the
            // filter did not consume it.
            bool rslt = Module1.FilterEnterKey(ref m);
            if (!rslt) rslt = base.PreProcessMessage(ref m);
            return rslt;
        }
        public override void UseBindInfo(GXmlElement bixml) {
            // The list is not refilled while the control has focus, so the items and the text
            // being edited stay in place.
            if (!this.ContainsFocus && _InitItemList) FillComboBoxItemList();
            if (bixml != null) {
                // Unlike the others, Brackets, MultiExtended and UpdImm default to true when the
                // attribute is absent.
                _MultiString = bixml.GetBoolAttr("MultiString", false);
                _MultiDelimiter = bixml.GetDelimiter("MultiDelimiter", null);
                _Sorted = bixml.GetBoolAttr("Sorted", false);
                _Brackets = bixml.GetBoolAttr("Brackets", true);
                _Quotes = bixml.GetBoolAttr("Quotes", false);
                _Apostrophes = bixml.GetBoolAttr("Apostrophes", false);
                _MultiExtended = bixml.GetBoolAttr("MultiExtended", true);
                this.UpdImm = bixml.GetBoolAttr("UpdImm", true);
                LoadBoundData();
                this.Ready = true;
            }
        }
        /// <summary>
        /// Mirror of SaveBoundData: the bound field, without the brackets and quotes saving adds, selects
        /// its pair (pair mode) or becomes the text.
        /// </summary>
        public override void LoadBoundData() {
          // A null stored value leaves text and selection untouched. Quotes, apostrophes and
          // brackets are stripped whatever the flags say.
          GSysString s = this.LoadString();
          if (s == null) return;
          s.RemQuotes(); s.RemApos(); s.RemBrackets();
          string str = s.Value;
          // In pair mode, a value with no matching pair leaves the previous selection in place.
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
            // Items are compared through ToString; a null item compares as null, so a null s
            // matches it.
            for (int a = 0; a < Items.Count; a++)
                if (string.CompareOrdinal(Items[a] == null ? null : Items[a].ToString(), s) == 0)
                    return a;
            return -1;
        }

        public override bool SaveBoundData() {
            string str = null; GSysString string0;
            GSysStringSplit sp; bool fOk = true; string txt; uint skippedLen;
            int idx; GStrValPair pair;
            // Nothing is written while a non-simple drop-down is open, or when nothing changed or
            // the control is disabled; success is still reported.
            if (this.DroppedDown && this.DropDownStyle != 
                  ComboBoxStyle.Simple) return fOk;
        
            if (!_Dirty || !this.Enabled) return fOk;
            idx = this.SelectedIndex;
            // In pair mode with a selection the pair's StringVal is stored; if that item is not a
            // GStrValPair, str stays null.
            if (_Pairs && idx >= 0) {
                pair = this.Items[idx] as GStrValPair;
                if (pair != null) str = pair.StringVal;
            } else str = this.Text;
            int n = BindInfo.Position;
            // Loads the whole stored field, splits it using the delimiter and flags, hands part
            // number n and the new string to ReplaceAtn, and rejoins the parts.
            if (_MultiString && n > 0)  {
                GSysString astr = this.LoadString();
                sp = new GSysStringSplit(_MultiDelimiter, _Brackets,
                      _Quotes, _Apostrophes, _Sorted);
                sp.Split(astr);
                sp.ReplaceAtn(n, str);
                str = sp.ToString();
            } else {
                string0 = new GSysString(str);
                // A zero trimmed length clears the string. Because skippedLen is unsigned, every
                // other length is wrapped, in the order brackets, apostrophes, quotes.
                skippedLen = string0.TrimSpaLen();
                if (skippedLen == 0) string0.ClearChars();
                else if (skippedLen > 0) {
                    if (_Brackets)     string0.AddBracketsIfN();
                    if (_Apostrophes)  string0.AddApos();
                    if (_Quotes)       string0.AddQuotes();
                }
                str = string0.Value;
            }
            fOk = SaveString(str);
            // Dirty is cleared only on a successful save, so a failed save is attempted again
            // later.
            if (fOk) _Dirty = false;
            if (_AppendItems && _NamedItemList != null) {
                // The saved value is merged into the items, and the whole list is serialized and
                // stored back under the list's name.
                ApnUniqueItem(str);
                txt = CreateXmlItemListFromItems();
                if (txt != null)
                      Module1.GetDbsManager().SaveSysStr(_NamedItemList, txt);
            }
            return fOk;
        }
        protected override void OnHelpRequested(HelpEventArgs ea) {
            ea.Handled = this.ShowHelpForControl();
            base.OnHelpRequested(ea);
        }
        protected override void OnMouseDown(MouseEventArgs ea) {
            // A right click with a PopupList element opens a list box below the control. The
            // source comes from "From" (generated under a temporary name), else QdsName, else the
            // inline element. A stored string is searched for a PopupList keyword, then ItemList.
            if (_AllowLeave) SelectThisControl();
            if (ea.Button == MouseButtons.Right) {
                this.Focus();
                GXmlElement popEle = BindInfo.FindNamedXmlEle("PopupList");
                if (popEle != null) {
                    GXmlElement top = popEle;
                    GSysString str = popEle.QdsNameAttr();
                    GSysString from = popEle.GetSAttr("From");
                    if (from.LenNot0()) {
                        str = new GSysString("XML:Temp$PopupList");
                        Module1.GetDbsManager().CreateXmlPopupList(str,
                              from.Value);
                    }
                    if (str.LenNot0()) {
                        GSysString xmlStr =
                              Module1.GetDbsManager().LoadGSysStr(str);
                        top = GXmlElement.TopKwdFromString(xmlStr, "PopupList");
                        if (top == null)
                              top = GXmlElement.TopKwdFromString(xmlStr,
                              "ItemList");
                    }
                    if (top == null) top = popEle;
                    GSysTextListBox lb =
                          DialogPage.PopupForm.RecycleTextListBox();
                    lb.SelectionMode = SelectionMode.MultiExtended;
                    if (top.FillPopupList(lb) > 0) {
                        DialogPage.PopupForm.SetForDropDown(
                              this.MaxDropDownItems);
                        Size sz = new Size(this.Width, 200);
                        Point pt = this.PointToScreen(
                              new Point(0, this.Height));
                        DialogResult dr =
                              DialogPage.PopupForm.ShowBoxAt(sz, pt);
                        DialogPage.PopupForm.RestoreFromDropDown();
                        if (dr == DialogResult.Yes || dr == DialogResult.OK) {
                            // One pick is used as is. Several are joined with commas inside one
                            // delimiter pair. Example: picks A, B, C with brackets on give
                            // "(A,B,C)". Selection positions run 1 to cnt: 1 and 2 are each
                            // followed by a comma, then 3 and the closing delimiter.
                            uint cnt = (uint) lb.SelectedItems.Count;
                            if (cnt > 0) {
                                string val;
                                if (cnt == 1) val = lb.GetFirstSelStrVal();
                                else {
                                    string open = "", close = "";
                                    if (_Brackets) { open = "("; close = ")"; }
                                    else if (_Quotes) open = close = "\"";
                                    else if (_Apostrophes) open = close = "'";
                                    StringBuilder sb = new StringBuilder(open);
                                    for (uint i = 1; i < cnt; i++) {
                                        sb.Append(lb.GetNthSelStrVal(i));
                                        sb.Append(",");
                                    }
                                    sb.Append(lb.GetNthSelStrVal(cnt));
                                    sb.Append(close);
                                    val = sb.ToString();
                                }
                                if (val != null) {
                                    // SetText applies its own delimiter removal and upper-case
                                    // rule to the picked value.
                                    this.SelectedIndex = -1;
                                    SetText(val);
                                    this.SelectAll();
                                }
                            }
                        }
                    }
                    // A handled right click returns without calling the base handler, even when
                    // the popup was empty or cancelled.
                    return;
                }
            }
            base.OnMouseDown(ea);
        }
        protected override void OnLeave(EventArgs ea) {
            // Leaving only pushes an update when something changed and leave handling was
            // re-enabled after OnEnter.
            if (_Dirty && _AllowLeave) MustUpdate();
            base.OnLeave(ea);
        }
        protected override void OnEnter(EventArgs ea) {
            SelectThisControl();
            _AllowLeave = false;
            base.OnEnter(ea);
        }
        protected override void OnSelectionChangeCommitted(EventArgs ea) {
            // Edits made before Ready do not mark the control dirty.
            if (Ready) {
                _Dirty = true;
                if (UpdImm) MustUpdate();
            }
            // The caret is recorded before CheckMatching, so a rejected text reverts with the new
            // caret position.
            _FoundIndex = this.SelectedIndex;
            _oldStart = this.SelectionStart;
            _oldLength = this.SelectionLength;
            CheckMatching(); _AllowLeave = true;
            base.OnSelectionChangeCommitted(ea);
        }
        protected override void OnKeyUp(KeyEventArgs ea) {
            if (Ready) {
                // Dirty is set only for a bound control whose text does not end in a space and
                // that the descriptor accepts. When the pattern check fails, the base KeyUp is
                // skipped.
                bool checkok = CheckMatching();
                _FoundIndex = FindItemIndex(this.Text);
                if (Bound && !this.Text.EndsWith(" ") &&
                      DscObj.StringOk(this.Dsc, this.Text)) {
                    _Dirty = true;
                    if (UpdImm) MustUpdate();
                }
                if (!checkok) return;
            }
            base.OnKeyUp(ea);
        }
        protected override void OnKeyDown(KeyEventArgs ea) {
            _AllowLeave = true;
            // The caret and selection are captured before the key changes the text, so
            // CheckMatching can restore them.
            _oldStart = this.SelectionStart;
            _oldLength = this.SelectionLength;
            if (ea.KeyCode == Keys.Execute) DialogPage.HandleKeyDown(ea);
            base.OnKeyDown(ea);
        }
        protected override void OnKeyPress(KeyPressEventArgs ea) {
            if (!ea.Handled) {
                // Each typed character is tested alone against the pattern; on no match the key is
                // marked handled and not inserted, yet the control is still marked dirty.
                string str = new string(ea.KeyChar, 1);
                ea.Handled = !_regExpr.Match(str).Success;
                _Dirty = true;
            }
            base.OnKeyPress(ea);
        }
        protected override void SetText(string s) {
            GSysString str; string stmp;
            // The new value is compared with the trimmed old text. Delimiters are stripped only
            // for the flags that are set, and dirty is raised only when the text really changed
            // while focused.
            string oldt = this.Text.Trim();
            if (oldt != s) {
                _FoundIndex = FindItemIndex(s);
                str = new GSysString(s);
                if (str != null && str.Value.Length > 0) {
                    if (_Quotes)      str.RemQuotes();
                    if (_Apostrophes) str.RemApos();
                    if (_Brackets)    str.RemBrackets();
                }
                stmp = str.Value;
                if (_onlyUppercase) stmp = stmp.ToUpperInvariant();
                this.Text = stmp;
            }
            if (oldt != this.Text && this.ContainsFocus) {
                _Dirty = true; if (UpdImm) MustUpdate();
            }
        }
        protected override void OnTextChanged(EventArgs ea) {
            if (!_stopTextChanged) {
                int tmp1, tmp2;
                if (_onlyUppercase) {
                    // Setting Text moves the caret, so start and length are saved and restored
                    // around the upper-case rewrite.
                    tmp1 = this.SelectionStart; tmp2 = this.SelectionLength;
                    _stopTextChanged = true;
                    SetText(this.Text.ToUpperInvariant());
                    this.Select(tmp1, tmp2);
                    _stopTextChanged = false;
                }
                // _oldText holds the last matching text, so this test must run before
                // CheckMatching updates it.
                if (_oldText != this.Text) {
                    _Dirty = true; if (UpdImm) MustUpdate();
                }
                CheckMatching();
                base.OnTextChanged(ea);
            }
        }
        protected override void OnDropDownClosed(EventArgs ea) {
            // Only re-enables leave handling; the base method is not called.
            _AllowLeave = true;
        }
        protected override void OnDropDown(EventArgs ea) {
            // The list is refilled on every drop-down. DisplayMember is reset because
            // OnSelectedIndexChanged may have switched it to "Val".
            FillComboBoxItemList(); this.DisplayMember = "DispMbr";
        }
        protected override void OnSelectedIndexChanged(EventArgs ea) {
            int si;
            // Reassigning DisplayMember can reset the selection, so the index is saved and set
            // again.
            if (this.Ready && _ShowValueMbr) {
                si = this.SelectedIndex; this.DisplayMember = "Val";
                this.SelectedIndex = si;
            }
            base.OnSelectedIndexChanged(ea);
        }

        // internal/protected methods
        protected uint FillBox(GXmlElement inxml) {
            // Children are read 1 to Childs through NthXmlEle. Each child's "Value" becomes a
            // plain item or, in pair mode, a pair with its language string as display text. Items
            // are not cleared here, and the count of added children is returned.
            _Pairs = inxml.GetBoolAttr("Pairs", false);
            int cnt; string vstr; GXmlElement xml;
            uint numadded = 0;
            cnt = (inxml != null) ? inxml.Childs : 0;
            if (cnt > 0) {
                for (int i = 1; i <= cnt; i++) {
                    XmlElement chld = inxml.NthXmlEle((uint) i);
                    xml = null;

                    if (chld != null) xml = new GXmlElement(chld);
                    if (xml != null) {
                        numadded++;
                        vstr = xml.XmlEle.GetAttribute("Value");
                        if (_onlyUppercase) vstr = vstr.ToUpperInvariant();
                        if (_Pairs) {
                            GLanString lstr = new GLanString(xml);
                            if (_onlyUppercase)
                                  lstr.Value = lstr.Value.ToUpperInvariant();
                            this.Items.Add(new GStrValPair(lstr.Value, vstr));
                        }
                        else this.Items.Add(vstr);
                    }
                }
            }
            return numadded;
        }
        // private methods

        private static void InitStatic() {
            _Rounder = 0.0001;
            _Props = new GXmlEnumProps();
            // One entry per IdProp member, in declaration order.
            _Props.Props = Enum.GetNames(typeof(IdProp));
        }

        private unsafe void InitInst() {
            this.AllowDrop = true;
            this.DisplayMember = "DispMbr";
            this.ValueMember = "Val";
            this.Text = "";
            UpdImm = true; _Exact = false; _Dirty = false; _changing = false;
            _Brackets = true; _Quotes = false; _Apostrophes = false;
            _Pairs = false; _InitItemList = false; _ReloadItemList = false;
            _FoundIndex = -1; _oldText = ""; _oldStart = 0; _oldLength = 0;
            _type = GSysString.GInputPatternType.None; _AllowLeave = true;
            // GblUnits runs before UnitDecimalPlaces is read.
            Module1.GblUnits();
            _DecimalPlaces = (int) Module1.UnitDecimalPlaces;
            _MultiExtended = true; _ShowValueMbr = false;
            _AppendItems = false; _NamedItemList = null;
            _stopTextChanged = false;
            // The regex starts from the pattern for type None.
            UpdateRegEx();
         }

        private void FillComboBoxItemList() {
            // Needs a bound control and an ItemList element. The text is saved first because
            // Items.Clear can change it, and it is restored only once Ready.
            if (!Bound) return;
            string saveText = this.Text; GSysString str;
            GXmlElement top, valEle, xml;
        
            valEle = this.BindInfo.GXmlEle.
                  FindNamedXmlEle("ItemList");
            if (valEle == null) return;
            str = valEle.GetSAttr("QdsName");
            _NamedItemList = str.Value;
            GSysString from = valEle.GetSAttr("From");
            if (from.LenNot0()) {
                str = new GSysString("XML:Temp$ItemList");
                // "InstalledPrinters" gets a printer list; any other "From" value builds a list,
                // optionally with an empty item, under a temporary name.
                if (string.Compare(from.Value, "InstalledPrinters") == 0)
                    Module1.GetDbsManager().CreatePrintersItemList(str);
                else {
                    bool addEmpty = valEle.GetBoolAttr(
                          "AddEmptyItem", false);
                    Module1.GetDbsManager().CreateXmlItemList(str,
                          from.Value, addEmpty);
                }
                _NamedItemList = null;
            }
            top = top = valEle;
            // A non-empty name means the list is parsed from the stored string; otherwise the
            // inline element is used. If parsing returns null, the current items stay.
            if (str.LenNot0()) {
                top = GXmlElement.TopKwdFromString(
                      Module1.GetDbsManager().LoadGSysStr(str), "ItemList");
            }
            if (top != null) { 
                this.Items.Clear(); FillBox(top);
                if (this.Ready) this.Text = saveText;
            }
        }
        private void UpdateRegEx() {
            // The pattern is indexed by the enum's integer value, so the enum order must match the
            // PATTERNS array.
            string inputPattern = GSysString.PATTERNS[(int) _type]; 
        
            _regExpr = new Regex(inputPattern);
        }
        private bool CheckMatching() {
            string str; bool fOk = true;
            if (_changing) return fOk;
            _changing = true;
            str = this.Text;
            Match match = _regExpr.Match(str);
            // On failure the last matching text and caret come back and false is returned;
            // otherwise the current state becomes the new fallback.
            if (!match.Success) {
                fOk = false;
                SetText(_oldText);
                this.SelectionStart = _oldStart;
                this.SelectionLength = _oldLength;
            }
            else {
                _oldText = str;
                _oldStart = this.SelectionStart;
                _oldLength = this.SelectionLength;
            }
            _changing = false;
            return fOk;
        }
    }
}
