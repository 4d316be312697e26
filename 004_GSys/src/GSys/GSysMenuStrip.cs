/*
 * A main menu strip with the same designer-name, XML and lookup support as the context menu. It
 * adds live checks of the Alt, Ctrl and Shift keys. UpdateState without arguments picks its target
 * by the Ctrl key: with Ctrl held it uses the containing form, and otherwise the assigned Target.
 * It then refreshes each top-level item and its children against that target.
 */
using System;
using System.Windows.Forms;


namespace GSys
{
    public class GSysMenuStrip
        : MenuStrip
        , IXmlFormatted
        , IIsNamed
    {

        static GSysMenuStrip() {
            InitStatic();
        }

        public GSysMenuStrip() {
            bool ok = false;
            try {
                InitInst();
                ok = true;
            } finally {
                if (!ok)
                    Dispose(true);
            }
        }

        /// <summary>
        /// Reads the keyboard state at the moment of the call, not from any event.
        /// </summary>
        public virtual bool AltDown {
            get { return (Control.ModifierKeys & Keys.Alt) != 0; }
        }

        public virtual bool CtrlDown {
            get { return (Control.ModifierKeys & Keys.Control) != 0; }
        }

        public virtual bool ShiftDown {
            get { return (Control.ModifierKeys & Keys.Shift) != 0; }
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

        public virtual GSysString DsgName {
            get { return _CtrlData.DsgName; }
            set { _CtrlData.DsgName = value; }
        }

        public virtual string DsgNameS {
            get { return _CtrlData.DsgNameS; }
            set { _CtrlData.DsgNameS = value; }
        }

        /// <summary>
        /// Visits items by 1-based position up to the count taken before the loop. A null target
        /// updates nothing.
        /// </summary>
        public void UpdateState(IMenuItemActionTarget tar) {
            if (tar != null) {
                uint dn = (uint)this.Items.Count;
                for (uint n = 1; n <= dn; n++) {
                    GSysToolStripMenuItem mn = this.SysToolStripMenuItemAtn(n);
                    mn.UpdState(tar);
                    mn.UpdChildsState(tar);
                }
            }
        }
        /// <summary>
        /// With Ctrl held, the target is the containing form when that form is a GSysMainWindow,
        /// and null otherwise, in which case nothing is updated.
        /// </summary>
        public void UpdateState() {
            IMenuItemActionTarget atar;
            bool ct = CtrlDown;
            if (ct)
                atar = this.FindForm() as GSysMainWindow;
            else
                atar = this.Target;
            this.UpdateState(atar);
        }

        #region IXmlFormatted Members

        public virtual void StateFromXmlDoc(GXmlElement inxml) {
            this.ExecStateFromXmlDoc(inxml);
        }

        public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt) {
            this.ExecStateToXmlDoc(inxml, fmt);
        }

        /// <summary>
        /// Only a GetXmlAttr result of 0, the value of IdAttr.AIdDsgName, copies the DsgName
        /// attribute into _CtrlData. A null element has zero attributes, so nothing changes.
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
        /// Sets DsgName on each matching attribute index the element already has, using
        /// DsgName.Value.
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
        /// Gives the 1-based position of the first IIsNamed item whose name equals id, or 0 when no
        /// item matches or the strip is empty.
        /// </summary>
        protected uint FindChildIdx(GSysString id) {
            uint toRet;
            uint dn0 = (uint)this.Items.Count;
            bool b = dn0 != 0;
            toRet = 0;
            if (b) do {
                    toRet = toRet + 1;
                    IIsNamed ne = this.NamedToolStripMenuItemAtn(toRet);
                    b = ne != null && GSysString.AreEqual(ne.DsgName, id) ? true : false;
                } while (!b && toRet < dn0);
            // After a failed scan toRet equals the item count, so 0 is returned to signal no
            // match.
            if (!b)
                toRet = 0;

            return toRet;
        }


        #endregion

        protected GSysToolStripMenuItem SysToolStripMenuItemAtn(uint n) {
            return this.SysToolStripMenuItemAt((int)n - 1);
        }

        /// <summary>
        /// With no match the index is 0, and null is returned without looking up any item.
        /// </summary>
        protected GSysToolStripMenuItem FindSysToolStripMenuItem(GSysString id) {
            uint n = this.FindChildIdx(id);
            return n == 0 ? null : this.SysToolStripMenuItemAtn(n);
        }

        private void InitInst() {
            _ToolBar = null;
            _Target = null;
            _CtrlData = new GSysCtrlData();
        }

        private GSysToolStripMenuItem SysToolStripMenuItemAt(int i) {
            return this.Items[i] as GSysToolStripMenuItem;
        }

        /// <summary>
        /// Items without IIsNamed come back null and so never match a name.
        /// </summary>
        private IIsNamed NamedToolStripMenuItemAtn(uint n) {
            return this.Items[(int)n - 1] as IIsNamed;
        }


        /// <summary>
        /// Runs from the static constructor, so every instance shares one attribute table named
        /// after IdAttr's members.
        /// </summary>
        static private void InitStatic() {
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
    }
}
