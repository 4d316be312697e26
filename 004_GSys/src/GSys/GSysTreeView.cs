/*
 * Hosts a Windows Forms tree view inside the GSys page framework. It keeps a page id and hands
 * help, menu context, XML state and creation signalling to a GSysControl helper. Page actions such
 * as select, top, hide and the header texts go to the tab page its parent refers to, and do
 * nothing when there is none. Subclasses build the tree nodes through AddNewTreeNode and
 * VerifyNodes; UpdateView and StateFromXmlDoc move to the UI thread before calling them. Selecting
 * a node rewrites the node marks and raises TreeViewSelectChanged with the marked nodes collected
 * in an item buffer.
 */
using System;
using System.Windows.Forms;

namespace GSys
{
    /// <summary>
    /// Tree view page: a TreeView with the page interfaces of GSysSWFControl, filled from a tree of
    /// data nodes (_TreeRootData). Subclasses create the tree nodes (AddNewTreeNode) and rebuild
    /// them (VerifyNodes).
    /// </summary>
    public class GSysTreeView : TreeView, IHasPId, IGSysControl, ISelectableControl, IMenuItemActionTarget, IXmlFormatted
    {
        private int _PId;
        private int _TabOrder;
        private bool _EventsEnabled;
        /// <summary>
        /// True from construction until Dispose; EventsEnabled reads false once this is cleared,
        /// whatever was set.
        /// </summary>
        private bool _StillValid;
        private GSysControl _SysCtrl;
        protected GSysTreeDataNode _TreeRootData;
        protected bool _ShowTop;
        private GSysCutPasteBuffer _PasteBuffer = new GSysCutPasteBuffer();
        private ToolTip _NodeTip;
        /// <summary>
        /// Running count of selections, passed to MarkNode with each mark it sets, so a later
        /// selection carries a higher number than an earlier one.
        /// </summary>
        private uint _SelectCount;

        public GSysTreeView()
        {
            // The helper is created here, so GSysCtrl is set before any help, XML or creation call
            // reaches it.
            _SysCtrl = new GSysControl(this);
            _EventsEnabled = true;
            _StillValid = true;
        }

        /// <summary>
        /// ModifierKeys keeps Shift, Control and Alt as bits 16, 17 and 18 (0x10000, 0x20000,
        /// 0x40000); each property shifts its bit down and masks it. Example: Ctrl+Shift is
        /// 0x30000, and (0x30000 &gt;&gt; 17) &amp; 1 = 1, so CtrlDown is true.
        /// </summary>
        public static bool AltDown { get { return 0 != (((int)ModifierKeys >> 18) & 1); } }
        public static bool CtrlDown { get { return 0 != (((int)ModifierKeys >> 17) & 1); } }
        public static bool ShiftDown { get { return 0 != (((int)ModifierKeys >> 16) & 1); } }

        public int PId { get { return _PId; } }

        public virtual void VerifyNodes() { }

        public virtual GSysTreeNode AddNewTreeNode(ISysTreeDataNode tn) { return null; }

        /// <summary>Adds the data node's tree node, creating it when the data node has none.</summary>
        public void EnterTreeNode(ISysTreeDataNode tn)
        {
            if (tn == null) return;
            // A data node whose tree node already exists has that node added again. Otherwise the
            // subclass builds one; the base AddNewTreeNode adds nothing and returns null.
            if (tn.TreeNodeOk) Nodes.Add(tn.TreeNode);
            else AddNewTreeNode(tn);
        }

        public void SortAllData() { Sort(); }

        public GSysTreeDataNode TreeNodeData { get { return _TreeRootData; } }

        /// <summary>Rebuilds the nodes from the data (VerifyNodes) and repaints, on the UI thread.</summary>
        public void UpdateView()
        {
            // Invoke blocks the calling thread until ExecUpdateView has finished on the UI thread.
            if (InvokeRequired) Invoke(new MethodInvoker(ExecUpdateView));
            else ExecUpdateView();
        }

        protected virtual void ExecUpdateView() { VerifyNodes(); Refresh(); }

        /// <summary>Blocks until the control's handle is created (call from another thread).</summary>
        public void WaitForCreated() { GSysCtrl.WaitForCreated(); }

        /// <summary>Marks every node at any depth; returns how many were not marked before.</summary>
        public uint MarkAllNodes()
        {
            // Only top-level GSysTreeNode entries are visited here; their children are reached
            // through MarkChildNodes. The count is the sum of the numbers both calls return, and a
            // top entry that is a plain TreeNode is skipped together with its subtree.
            int cm = 0;
            foreach (TreeNode n in Nodes)
            {
                GSysTreeNode sn = n as GSysTreeNode;
                if (sn != null) cm += sn.MarkNode(true) + sn.MarkChildNodes(true, true);
            }
            return (uint)cm;
        }

        public void UnMarkAllNodes()
        {
            foreach (TreeNode n in Nodes)
            {
                GSysTreeNode sn = n as GSysTreeNode;
                if (sn != null) sn.UnMarkNodes(true);
            }
        }

        /// <summary>Data node of the tree node at p (client coordinates), or null.</summary>
        public ISysTreeDataNode ItemUnderMouse(System.Drawing.Point p)
        {
            // Null when no node lies at p, or when the node there is a plain TreeNode and the cast
            // fails.
            GSysTreeNode nd = GetNodeAt(p) as GSysTreeNode;
            return nd == null ? null : nd.NodeData;
        }

        /// <summary>Shows the tool tip text (else the path) of the node at x, y for 3 s; false when no node is there.</summary>
        public bool ShowToolTip(int x, int y)
        {
            TreeNode nd = GetNodeAt(x, y);
            if (nd == null) return false;
            if (_NodeTip == null) _NodeTip = new ToolTip();
            // The tip is placed one item height below the point, so it does not cover the row it
            // describes, and it hides after 3000 ms.
            _NodeTip.Show(string.IsNullOrEmpty(nd.ToolTipText) ? nd.FullPath : nd.ToolTipText, this, x, y + ItemHeight, 3000);
            return true;
        }

        public void ClearPaste() { _PasteBuffer.ClearPaste(); }

        /// <summary>Adds the data node to the paste buffer, under its tree path.</summary>
        public void AddToPaste(ISysTreeDataNode nd)
        {
            // The key is the node's full tree path when a tree node exists, otherwise the data
            // node's own text.
            _PasteBuffer.AddToPaste(new GSysString(nd.TreeNodeOk ? nd.TreeNode.FullPath : nd.Text), nd);
        }

        public event TreeViewSelectChangedEventHandler TreeViewSelectChanged;

        /// <summary>
        /// A selected node becomes the only marked node; with Ctrl held its mark toggles and the other
        /// marks stay. Then TreeViewSelectChanged reports the marked nodes.
        /// </summary>
        protected override void OnAfterSelect(TreeViewEventArgs ea)
        {
            base.OnAfterSelect(ea);
            GSysTreeNode nd = ea.Node as GSysTreeNode;
            if (nd == null) return;
            // Ctrl is read once, so the unmarking and the new mark both follow the same key state.
            bool ctrl = CtrlDown;
            if (!ctrl) UnMarkAllNodes();
            // Without Ctrl the node is always marked. With Ctrl its mark flips: for a node already
            // marked, !true || !true is false, so it is unmarked.
            nd.MarkNode(!ctrl || !nd.Marked, ++_SelectCount);
            GSysItemBuffer buf = new GSysItemBuffer();
            foreach (TreeNode n in Nodes)
            {
                GSysTreeNode sn = n as GSysTreeNode;
                // Each top-level node adds the marked nodes of its own subtree, so the buffer
                // holds the marks of the whole tree.
                if (sn != null) sn.MarkedNodesToItemBuffer(0x7fffffff, buf);
            }
            // The handler is copied first, so an unsubscribe between the null test and the call
            // cannot leave a null delegate.
            TreeViewSelectChangedEventHandler h = TreeViewSelectChanged;
            if (h != null) h(this, new TreeViewSelectChangedEventArgs(PageId, buf));
        }

        /// <summary>First marked node, top nodes in order, each searched depth-first.</summary>
        public GSysTreeNode FirstMarkedNode()
        {
            foreach (TreeNode n in Nodes)
            {
                GSysTreeNode sn = n as GSysTreeNode;
                GSysTreeNode m = sn == null ? null : sn.FirstMarkedNode();
                if (m != null) return m;
            }
            return null;
        }

        // IGSysControl
        public virtual GSysControl GSysCtrl { get { return _SysCtrl; } set { _SysCtrl = value; } }
        public virtual Control BaseCtrl { get { return this; } }
        /// <summary>
        /// False: this page takes no included controls.
        /// </summary>
        public virtual bool CanInclude { get { return false; } }
        public virtual string HelpUrl { get { return GSysCtrl.HelpUrl; } }
        public virtual string HelpKwd { get { return GSysCtrl.HelpKwd; } }
        public virtual bool ShowHelpForControl() { return GSysCtrl.ShowHelpForControl(); }
        public virtual IGSysControl FindParentSysControl(Control inctr) { return GSysControl.FindParentSysControl(inctr); }
        public virtual string FindHelpFileUrl() { return GSysCtrl.FindHelpFileUrl(); }
        public virtual string FindHelpKwd() { return GSysCtrl.FindHelpKwd(); }
        public virtual GSysMainWindow SysMainWnd { get { return GSysCtrl.SysMainWnd; } }
        public virtual GSysMainMenu MainMenu { get { return GSysCtrl.MainMenu; } }
        public virtual void SetContextTlB() { GSysCtrl.SetContextTlB(); }
        public virtual bool StillValid { get { return _StillValid; } }

        // host tab page
        public GSysTabPage HostTabPage { get { ITabPageRef r = Parent as ITabPageRef; return r == null ? null : r.TabPage; } }
        /// <summary>
        /// HostTabPage is looked up from Parent on every call and is null when Parent is not an
        /// ITabPageRef. In that case the members below return false or null, or do nothing.
        /// </summary>
        public virtual bool IsEmbedded { get { return HostTabPage != null; } }
        public virtual bool IsSelectedPage { get { return IsEmbedded && HostTabPage.IsSelectedPage; } }
        public virtual bool IsTopPage { get { return IsEmbedded && HostTabPage.IsTopPage; } }
        public virtual bool IsHidden { get { return IsEmbedded && HostTabPage.IsHidden; } }
        public virtual void MakeFocusPage() { if (IsEmbedded) HostTabPage.MakeFocusPage(); }
        public virtual void MakeTopPage() { if (IsEmbedded) HostTabPage.MakeTopPage(); }
        public virtual void HidePage() { if (IsEmbedded) HostTabPage.HidePage(); }

        // IHasPId
        public virtual int PageId { get { return _PId; } set { _PId = value; } }
        public virtual int TabOrder { get { return _TabOrder; } set { _TabOrder = value; } }
        /// <summary>
        /// After Dispose this stays false even when set to true.
        /// </summary>
        public virtual bool EventsEnabled { get { return _EventsEnabled && _StillValid; } set { _EventsEnabled = value; } }
        public virtual string P1Text { get { return IsEmbedded ? HostTabPage.P1Text : null; } set { if (IsEmbedded) HostTabPage.P1Text = value; } }
        public virtual string P10Text { get { return IsEmbedded ? HostTabPage.P10Text : null; } set { if (IsEmbedded) HostTabPage.P10Text = value; } }
        public virtual string P11Text { get { return IsEmbedded ? HostTabPage.P11Text : null; } set { if (IsEmbedded) HostTabPage.P11Text = value; } }
        public virtual void UpdContainerHeader() { if (IsEmbedded) HostTabPage.UpdContainerHeader(); }
        public virtual void OnPageSelected() { }
        public virtual void OnPageDeselected() { }
        public virtual bool ClosePage() { return false; }
        public virtual void BeforeDeletePage() { }

        // IMenuItemActionTarget
        public virtual ActionCode this[ActionId macid]
        {
            // Only Escape and Quit are enabled; every other action reads as disabled unless a
            // subclass overrides this.
            get { return macid == ActionId.AcIdEscape || macid == ActionId.AcIdQuit ? ActionCode.AcCodeEnb : ActionCode.AcCodeDsb; }
        }

        /// <summary>
        /// False tells the caller the action was not handled here.
        /// </summary>
        public virtual bool HandleMenuItemAction(GSysMenuItem mi, GMenuItemActionInfo ai) { return false; }

        // IXmlFormatted
        public virtual void StateFromXmlDoc(GXmlElement inxml)
        {
            // Marshals to the UI thread the same way UpdateView does, and blocks until the state
            // is applied.
            if (InvokeRequired) Invoke(new SimpleGXmlEDlg(ExecStateFromXmlDoc), new object[] { inxml });
            else ExecStateFromXmlDoc(inxml);
        }

        public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt) { GSysCtrl.StateToXmlDoc(inxml, fmt); }

        protected virtual void ExecStateFromXmlDoc(GXmlElement inxml) { GSysCtrl.StateFromXmlDoc(inxml); }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // The helper is told only after the base call has created the handle; WaitForCreated
            // waits for this signal.
            GSysCtrl.SetCreated();
        }

        protected override void Dispose(bool disposing)
        {
            // Cleared before anything else and also when disposing is false, so EventsEnabled
            // turns off in both paths.
            _StillValid = false;
            // The fields are set to null, so a second Dispose skips the helper and the tool tip.
            if (disposing && _SysCtrl != null) { _SysCtrl.Dispose(); _SysCtrl = null; }
            if (disposing && _NodeTip != null) { _NodeTip.Dispose(); _NodeTip = null; }
            base.Dispose(disposing);
        }
    }
}
