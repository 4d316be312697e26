/*
 * A context menu that links its items to an action target and to a designer name kept in
 * GSysCtrlData. UpdateState walks the top-level GSysToolStripMenuItem entries and asks each one,
 * and its children, to update itself against the target. Items can be found by action id,
 * searching the whole tree depth first, or by designer name, which gives a 1-based index with 0
 * for no match. The XML methods read or write the DsgName attribute through a static attribute
 * table built from IdAttr. That table is shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace GSys
{
    public class GSysContextMenuStrip
        : ContextMenuStrip
        , IXmlFormatted
        , IIsNamed
    {

        /// <summary>
        /// Runs once per type, so _Props exists before any instance reads or writes XML.
        /// </summary>
        static GSysContextMenuStrip() {
            InitStatic();
        }

        public GSysContextMenuStrip() {
            bool ok = false;
            try {
                InitInst();
                ok = true;
            } finally {
                if (!ok)
                    Dispose(true);
            }
        }

        public GSysToolBar ToolBar {
            get { return _ToolBar; }
        }

        public virtual bool ToolBarIsEmpty {
            get {
                GSysToolBar toolBar = _ToolBar;
                return toolBar == null || toolBar.IsEmpty;
            }
        }

        public IMenuItemActionTarget Target {
            get { return _Target; }
            set { _Target = value; }
        }

        public virtual bool TargetIsValid {
            get {
                return _Target != null;
            }
        }

        public GSysCtrlData CtrlData {
            get { return _CtrlData; }
            set { _CtrlData = value; }
        }

        /// <summary>
        /// Forwarded to _CtrlData, which must be non-null; InitInst creates one.
        /// </summary>
        public virtual GSysString DsgName {
            get { return _CtrlData.DsgName; }
            set { _CtrlData.DsgName = value; }
        }

        public virtual string DsgNameS {
            get { return _CtrlData.DsgNameS; }
            set { _CtrlData.DsgNameS = value; }
        }

        public virtual bool IgnoreUpdate {
            get { return _ignoreUpdate; }
            set { _ignoreUpdate = value; }
        }

        /// <summary>
        /// Skipped entirely while IgnoreUpdate is set or no target is assigned. Indexes are
        /// 1-based, and items that are not GSysToolStripMenuItem are passed over.
        /// </summary>
        public void UpdateState() {
            if (!_ignoreUpdate) {
                IMenuItemActionTarget tar = this.Target;
                if (tar != null) {
                    for (uint n = 1; n <= (uint)this.Items.Count; n++) {
                        GSysToolStripMenuItem mn = this.SysToolStripMenuItemAtn(n);
                        if (mn != null) {
                            mn.UpdState(tar);
                            mn.UpdChildsState(tar);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search. Each item is checked before its drop-down items are searched, and
        /// the first match in that order is returned, or null if none matches.
        /// </summary>
        private GSysToolStripMenuItem FindChild(System.Collections.IList items, int action) {
            GSysToolStripMenuItem toRet = null;
            for (int i = 0; toRet == null && i < items.Count; i++) {
                GSysToolStripMenuItem mn = items[i] as GSysToolStripMenuItem;
                if (mn != null) {
                    if ((int)mn.ActionId == action)
                        toRet = mn;
                    else if (items.Count > 0)
                        toRet = this.FindChild(mn.DropDownItems, action);
                    if (toRet != null)
                        break;
                }
            }
            return toRet;
        }

        public GSysToolStripMenuItem FindChild(int action) {
            System.Windows.Forms.ToolStripItemCollection items = this.Items;

            return FindChild(items, action);
        }

        #region IXmlFormatted Members

        public virtual void StateFromXmlDoc(GXmlElement inxml) {
            this.ExecStateFromXmlDoc(inxml);
        }

        public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt) {
            this.ExecStateToXmlDoc(inxml, fmt);
        }

        /// <summary>
        /// Walks the element's attributes by 1-based index. A result of 0 from GetXmlAttr, which
        /// equals IdAttr.AIdDsgName, makes the method read DsgName. Any other result skips the
        /// attribute. A null element gives zero attributes and changes nothing.
        /// </summary>
        protected virtual void ExecStateFromXmlDoc(GXmlElement inxml) {
            int na = inxml == null ? 0 : inxml.Attrs;
            for (uint ia = 1; ia <= na; ia++) {
                bool iscont = _Props.GetXmlAttr(ia, inxml) == 0;
                if (!iscont)
                    continue;
                {

                    GSysString DsgName = inxml.GetSAttr("DsgName");
                    this.DsgName = DsgName;
                    continue;
                }
            }
        }

        /// <summary>
        /// Writes only over attributes the element already has, so an element with no attributes
        /// receives no DsgName.
        /// </summary>
        protected virtual void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt) {
            int na = inxml == null ? 0 : inxml.Attrs;
            for (uint ia = 1; ia <= na; ia++) {
                bool iscont = _Props.GetXmlAttr(ia, inxml) == 0;
                if (!iscont)
                    continue;
                {
                    GSysString DsgName = this.DsgName;
                    inxml.MakeSetAttrVal("DsgName", DsgName.Value);
                    continue;
                }
            }
        }

        protected uint FindChildIdx(GXmlElement xml) {
            GSysString id = xml.GetSAttr("DsgName");
            return this.FindChildIdx(id);
        }

        /// <summary>
        /// Returns the 1-based position of the first item whose designer name equals dn, or 0. For
        /// example, with names A, B and C, searching for B stops at 2. Items that do not implement
        /// IIsNamed never match.
        /// </summary>
        protected uint FindChildIdx(GSysString dn) {
            uint toRet;
            uint dn0 = (uint)this.Items.Count;
            bool b = dn0 != 0;
            toRet = 0;
            if (b) do {
                    toRet = toRet + 1;
                    IIsNamed ne = this.Items[(int)toRet - 1] as IIsNamed;
                    b = ne != null && GSysString.AreEqual(ne.DsgName, dn) ? true : false;
                } while (!b && toRet < dn0);
            // When the loop ends without a match, toRet holds the item count, so it is reset to 0
            // to mean not found.
            if (!b)
                toRet = 0;
            return toRet;
        }


        #endregion

        /// <summary>
        /// Converts a 1-based position to the collection's 0-based index. The result is null when
        /// that item is not a GSysToolStripMenuItem.
        /// </summary>
        protected GSysToolStripMenuItem SysToolStripMenuItemAtn(uint n) {
            return this.SysToolStripMenuItemAt((int)n - 1);
        }

        /// <summary>
        /// With no match FindChildIdx returns 0, and null is returned without calling
        /// SysToolStripMenuItemAtn.
        /// </summary>
        protected GSysToolStripMenuItem FindSysToolStripMenuItem(GSysString dn) {
            uint n = this.FindChildIdx(dn);
            return n == 0 ? null : this.SysToolStripMenuItemAtn(n);
        }

        private void InitInst() {
            _ToolBar = null;
            _Target = null;
            _CtrlData = new GSysCtrlData();
            _ignoreUpdate = false;
        }

        private GSysToolStripMenuItem SysToolStripMenuItemAt(int i) {
            return this.Items[i] as GSysToolStripMenuItem;
        }

        private IIsNamed NamedToolStripMenuItemAtn(uint n) {
            return this.Items[(int)n - 1] as IIsNamed;
        }


        static private void InitStatic() {
            // The attribute table's names come from IdAttr, so its only entry is "AIdDsgName".
            _Props = new GXmlEnumProps();
            _Props.Attrs = Enum.GetNames(typeof(IdAttr));
        }

        private enum IdAttr {
            AIdDsgName
        }

        static private GXmlEnumProps _Props;

        protected GSysCtrlData _CtrlData;
        protected GSysToolBar _ToolBar;
        protected IMenuItemActionTarget _Target;
        private bool _ignoreUpdate;
    }
}
