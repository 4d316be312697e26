/*
 * A drop-down-list combo box whose items are string/value pairs from an XML item list, storing the
 * selected pair's StringVal in a bound field. UseBindInfo fills the list, reads UpdImm, selects
 * the pair matching the stored value and sets Ready. FillComboBoxItemList records the index
 * matching the text right after filling, and Dirty compares the current selection with it. Leaving
 * the control or committing a selection calls MustUpdate, and SaveBoundData writes only when Dirty
 * holds.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace GSys {
//------------------------- GDsgPairsComboBox --------------------------
    public class GDsgPairsComboBox : BindableComboBoxBase {
        /// <summary>
        /// Index found for the text after the last fill; SetValue resets it to -1 so the control
        /// counts as changed.
        /// </summary>
        private int _InitialSelectedIndex;
        // constructors
        public GDsgPairsComboBox(GXmlElement xml) {
            bool fOk = false;
            try {
                InitInst();
                this.ExecStateFromXmlDoc(xml);
                fOk = true;
            } finally {
                if (!fOk) this.Dispose(true);
            }
        }
        public GDsgPairsComboBox() {
            bool fOk = false;
            try {
                InitInst();
                fOk = true;
            } finally {
                if (!fOk) this.Dispose(true);
            }
        }

        // changed property defaults
        public override bool Dirty { get {
            int val;
            // Changed when either index is -1 or they differ, and only for an enabled, bound
            // control. Example: initial 2, now 2 gives false; now 3 gives true; initial -1 is
            // always true.
            bool rslt = _InitialSelectedIndex == -1 ||
                  this.SelectedIndex == -1;
            if (!rslt) rslt= _InitialSelectedIndex != this.SelectedIndex;
            val = (rslt && this.Enabled && Bound) ? 1 : 0;
            return val != 0;
        } }

        // virtual method overrides
        public override bool SetValue(double v, string s, string t) {
            bool fOk = true;
            if (Bound && s != null) {
                // Saves s directly and forces Dirty by clearing the initial index.
                fOk = SaveString(s); _InitialSelectedIndex = -1;
                MustUpdate();
            }
            return fOk;
        }
        public override void ClearControlData() { this.Text=""; }
        public override void Reload() { ; }

        // virtual protected method overrides
        protected override void ExecStateFromXmlDoc(GXmlElement inxml) {
            base.ExecStateFromXmlDoc(inxml);
            // Reads MaxDropDownItems, defaulting to 8, between the base state and the design data.
            base.MaxDropDownItems = inxml.GetI4Attr("MaxDropDownItems", 8);
            DsgData.StateFromXmlDoc(inxml);
        }
        protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt) {
            base.ExecStateToXmlDoc(inxml, fmt);
            DsgData.StateToXmlDoc(inxml, fmt);
        }
        public override void UseBindInfo(GXmlElement bixml) {
            // Unlike the design combo box, the list is loaded and Ready set even when bixml is
            // null.
            FillComboBoxItemList();
            if (bixml != null) this.UpdImm= bixml.GetBoolAttr("UpdImm", true);
            LoadBoundData();
            this.Ready = true;
        }
        /// <summary>
        /// Mirror of SaveBoundData: selects the pair whose stored string is the bound field.
        /// </summary>
        public override void LoadBoundData() {
            GSysString s = LoadString();
            if (s == null) return;
            // A stored value with no matching pair leaves the selection unchanged.
            for (int k = 0; k < this.Items.Count; k++) {
                GStrValPair pair = this.Items[k] as GStrValPair;
                if (pair != null && pair.StringVal == s.Value) { this.SelectedIndex = k; break; }
            }
        }

        public override bool SaveBoundData() {
            bool fOk = true; string str;
            // The selected item is cast to GStrValPair and its StringVal is saved.
            if (this.Dirty && this.Enabled && this.SelectedIndex >= 0) {
                str = (this.Items[this.SelectedIndex]
                      as GStrValPair).StringVal;
                fOk = SaveString(str);
            }
            return fOk;
        }
        protected override void OnHelpRequested(HelpEventArgs ea) {
            ea.Handled = this.ShowHelpForControl();
            base.OnHelpRequested(ea);
        }
        protected override void OnMouseDown(MouseEventArgs ea) {
            SelectThisControl(); 
            base.OnMouseDown(ea);
        }
        protected override void OnClick(EventArgs ea) {
            // Marks the owning page as the focused page before the base click handling.
            if (DialogPage != null)
                DialogPage.AssertIsFocusPage(true);
            base.OnClick(ea);
        }
        protected override void OnLeave(EventArgs ea) {
            MustUpdate(); base.OnLeave(ea);
        }
        protected override void OnSelectionChangeCommitted(EventArgs ea) {
            if (Ready) MustUpdate();
            base.OnSelectionChangeCommitted(ea);
        }

        // internal/protected methods
        protected uint FillBox(GXmlElement inxml) {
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
                        GLanString lstr = new GLanString(xml);
                        this.Items.Add(new GStrValPair(lstr.Value, vstr));
                    }
                }
            }
            return numadded;
        }
        protected int FindItemIndex(string s) {
            int i = 0; bool fOk = false; int ret; GStrValPair pair;
            // Pairs are compared by StringVal and plain strings directly. i is incremented after a
            // match, so i - 1 is the match. Example: match at 0 leaves i at 1 and returns 0.
            int cnt = this.Items.Count;
            while (i < cnt && !fOk) {
                pair = this.Items[i] as GStrValPair;
                if (pair == null) fOk= (string.Compare(
                      this.Items[i] as string, s) == 0);
                else fOk = (string.Compare(pair.StringVal, s) == 0);
                i++;
            }
            ret = (fOk) ? (i - 1) : -1;
            return ret;
        }
        // private methods
        private void InitInst() {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            _InitialSelectedIndex = -1;
            this.DisplayMember = "DispMbr";
            this.ValueMember = "Val";
        }
        private void FillComboBoxItemList() {
            GXmlElement valEle, top, xml;
            // With "From" set, the list is generated under QdsName, or a temporary name when that
            // is empty. The stored string's ItemList child is used; without a name the inline
            // element is used.
            this.Items.Clear();
            valEle = this.BindInfo.GXmlEle.FindNamedXmlEle("ItemList");
            if (valEle != null) {
                GSysString str = valEle.GetSAttr("QdsName");
                GSysString from = valEle.GetSAttr("From");
                if (from.LenNot0()) {
                    if (str.LenIs0()) str = new GSysString("XML:Temp$ItemList");
                    Module1.GetDbsManager().CreateXmlItemList(str, from.Value);
                }
                if (str.LenNot0()) {
                    string strXml=Module1.GetDbsManager().LoadSysStr(str.Value);
                    string kwd="ItemList";
                    top = GXmlElement.TopFromString(strXml);
                    xml= null;
                    if (top != null) xml= top.FindNamedXmlEle(kwd);
                    if (xml != null) FillBox(xml);
                }
                else FillBox(valEle);
            }
            // The starting point for Dirty is taken right after the items are rebuilt.
            _InitialSelectedIndex = FindItemIndex(this.Text);
        }
    }
}
