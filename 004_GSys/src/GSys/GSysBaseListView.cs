/*
 * A details-style ListView that acts as a page. Page and host queries go to the GSysTabPage found
 * through Parent as ITabPageRef, and fall back to null, false or nothing when there is none. Help,
 * menu and XML-writing calls go to the GSysControl helper made in the constructor. XML loading and
 * view updates are marshalled onto the UI thread with Invoke. Disposing clears the validity flag
 * that EventsEnabled and StillValid read, then disposes the helper.
 */
using System;
using System.Windows.Forms;

namespace GSys
{
    /// <summary>
    /// List view page: a ListView with the page interfaces of GSysSWFControl (page id, host tab
    /// page, menu actions, XML state), column headers from its XML ("ColumnHeader" children) and
    /// its selected items as drag source. Column and item positions are 1-based.
    /// </summary>
    public class GSysBaseListView : ListView, IHasPId, IGSysControl, ISelectableControl, IMenuItemActionTarget, IXmlFormatted, IDragDropSource
    {
        /// <summary>
        /// Backs both PId and PageId, so setting PageId changes what PId returns.
        /// </summary>
        private int _PId;
        private int _TabOrder;
        private bool _EventsEnabled;
        /// <summary>
        /// Cleared only in Dispose; once it is false, EventsEnabled stays false whatever was set.
        /// </summary>
        private bool _StillValid;
        private GSysControl _SysCtrl;

        public GSysBaseListView()
        {
            _SysCtrl = new GSysControl(this);
            _EventsEnabled = true;
            _StillValid = true;
            // FullRowSelect takes effect only in Details view, so a click anywhere in a row
            // selects the item.
            View = View.Details;
            FullRowSelect = true;
        }

        public int PId { get { return _PId; } }

        public virtual Type TypeOfItems { get; set; }

        public virtual bool IsDragDropSource { get { return SelectedItems.Count > 0; } }
        public virtual int ItemsToDrop { get { return SelectedItems.Count; } }
        /// <summary>
        /// this[1u] reads SelectedItems[0], the first selected item's Tag.
        /// </summary>
        public virtual object FirstItemToDrop { get { return ItemsToDrop > 0 ? this[1u] : null; } }

        /// <summary>Object (Tag) of the n-th selected item.</summary>
        public virtual object this[uint n] { get { return SelectedItems[(int)n - 1].Tag; } }

        public uint HdrCols { get { return (uint)Columns.Count; } }

        public int GetVisiColumnDsc(uint n)
        {
            // n is 1-based, so n = 1 reads Columns[0]. A column that is not a GSysColumnHeader
            // gives 0 rather than failing.
            GSysColumnHeader ch = Columns[(int)n - 1] as GSysColumnHeader;
            return ch == null ? 0 : ch.DescriptorCode;
        }

        public NumberFormat GetVisiColumnFmt(uint n)
        {
            GSysColumnHeader ch = Columns[(int)n - 1] as GSysColumnHeader;
            return ch == null ? null : ch.NumFmt;
        }

        public void AddItemToList(GSysListViewItem lvi) { Items.Add(lvi); }

        public void UpdateView()
        {
            // Invoke runs ExecUpdateView on the UI thread and blocks the caller until it returns.
            if (InvokeRequired) Invoke(new MethodInvoker(ExecUpdateView));
            else ExecUpdateView();
        }

        protected virtual void ExecUpdateView() { Refresh(); }

        /// <summary>Blocks until the control's handle is created (call from another thread).</summary>
        public void WaitForCreated() { GSysCtrl.WaitForCreated(); }

        /// <summary>Releases a thread waiting on the host tab page (WaitForResume).</summary>
        public void Resume() { if (IsEmbedded) HostTabPage.Resume(); }

        // IGSysControl
        public virtual GSysControl GSysCtrl { get { return _SysCtrl; } set { _SysCtrl = value; } }
        public virtual Control BaseCtrl { get { return this; } }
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
        /// Recomputed from Parent on each call, so reparenting the list changes every host-page
        /// property below.
        /// </summary>
        public virtual bool IsEmbedded { get { return HostTabPage != null; } }
        public virtual bool IsSelectedPage { get { return IsEmbedded && HostTabPage.IsSelectedPage; } }
        public virtual bool IsTopPage { get { return IsEmbedded && HostTabPage.IsTopPage; } }
        public virtual bool IsHidden { get { return IsEmbedded && HostTabPage.IsHidden; } }
        public virtual void MakeFocusPage() { if (IsEmbedded) HostTabPage.MakeFocusPage(); }
        public virtual void MakeTopPage() { if (IsEmbedded) HostTabPage.MakeTopPage(); }
        public virtual void HidePage() { if (IsEmbedded) HostTabPage.HidePage(); }
        /// <summary>
        /// Dirty maps true to the enabled code. SetReadOnly maps the other way: read-only true
        /// gives the ReadWrite panel the disabled code.
        /// </summary>
        public void SetDirty(bool dirty) { if (IsEmbedded) HostTabPage.SetPanelStatus(PanelName.Dirty, dirty ? ActionCode.AcCodeEnb : ActionCode.AcCodeDsb); }
        public void SetReadOnly(bool ronly) { if (IsEmbedded) HostTabPage.SetPanelStatus(PanelName.ReadWrite, ronly ? ActionCode.AcCodeDsb : ActionCode.AcCodeEnb); }

        // IHasPId
        public virtual int PageId { get { return _PId; } set { _PId = value; } }
        public virtual int TabOrder { get { return _TabOrder; } set { _TabOrder = value; } }
        /// <summary>
        /// Reads false after Dispose even if it was set to true.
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
            // Only Escape and Quit are enabled; every other action is reported as disabled.
            get { return macid == ActionId.AcIdEscape || macid == ActionId.AcIdQuit ? ActionCode.AcCodeEnb : ActionCode.AcCodeDsb; }
        }

        /// <summary>
        /// Returning false reports the action as not handled by this list.
        /// </summary>
        public virtual bool HandleMenuItemAction(GSysMenuItem mi, GMenuItemActionInfo ai) { return false; }

        // IXmlFormatted
        public virtual void StateFromXmlDoc(GXmlElement inxml)
        {
            // The element is wrapped in an object array for Invoke, which blocks until the UI
            // thread has loaded it.
            if (InvokeRequired) Invoke(new SimpleGXmlEDlg(ExecStateFromXmlDoc), new object[] { inxml });
            else ExecStateFromXmlDoc(inxml);
        }

        public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt) { GSysCtrl.StateToXmlDoc(inxml, fmt); }

        /// <summary>Control state, then one column per "ColumnHeader" child element.</summary>
        protected virtual void ExecStateFromXmlDoc(GXmlElement inxml)
        {
            // A null element loads nothing, not even the control state.
            if (inxml == null) return;
            GSysCtrl.StateFromXmlDoc(inxml);
            // Children are 1-based. Columns are appended to any already present, so loading twice
            // adds them again.
            for (uint i = 1; i <= inxml.Childs; i++)
            {
                System.Xml.XmlElement xe = inxml.NthXmlEle(i);
                // Only direct children whose name is exactly "ColumnHeader" (case-sensitive
                // comparison) become columns; other children add no column.
                if (xe != null && xe.Name == "ColumnHeader") Columns.Add(new GSysColumnHeader(new GXmlElement(xe)));
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Marks the helper as created after the base handling; WaitForCreated waits on this.
            GSysCtrl.SetCreated();
        }

        protected override void Dispose(bool disposing)
        {
            // Cleared first so that StillValid and EventsEnabled already read false during the
            // rest of teardown.
            _StillValid = false;
            // The helper is disposed only on the disposing path, and it is nulled so that GSysCtrl
            // returns null afterwards.
            if (disposing && _SysCtrl != null) { _SysCtrl.Dispose(); _SysCtrl = null; }
            base.Dispose(disposing);
        }
    }

    /// <summary>List view page built from its "ListView" XML element.</summary>
    public class GSysListView : GSysBaseListView
    {
        public GSysListView(GXmlElement xmle)
        {
            // Calls ExecStateFromXmlDoc directly, with no Invoke, so the XML is loaded on the
            // constructing thread. By this point the base constructor has already created the
            // helper and set Details view.
            if (xmle != null) ExecStateFromXmlDoc(xmle);
        }
    }
}
