using System;
using System.Windows.Forms;

namespace GSys
{
    /// <summary>
    /// Page built from a dialog XML: its design document (_DsgDoc) creates the bound GDsg* controls
    /// on this page; DsgData is the tree of their design data. Bound controls call MustUpdate when a
    /// value changed and AssertIsFocusPage when the user touches them; buttons route their actions
    /// through HandleButtonAction. Drops are refused unless a subclass accepts them.
    /// </summary>
    public class GSysDialogPage : GSysSWFControl, IHandleEvents
    {
        protected GXmlDsgDocument _DsgDoc;
        private string _TabLabel;
        private ActionId _TermActionId;

        public GSysDialogPage()
        {
            AllowDrop = true;
        }

        public GXmlDsgDocument XmlDsgDoc { get { return _DsgDoc; } }

        /// <summary>Number of marked design items (at any depth).</summary>
        protected uint MarkedItems { get { return DsgData.CountMarkedChildNodes(true); } }

        /// <summary>The first marked design item, or null.</summary>
        protected GXmlDsgData FirstItemMarked { get { return DsgData.FirstItemMarked; } }

        /// <summary>Design data of the page root.</summary>
        public GXmlDsgData DsgData { get { return _DsgDoc; } }

        /// <summary>Caption of the hosting tab page.</summary>
        public string TabLabel
        {
            get { return _TabLabel; }
            set
            {
                _TabLabel = value;
                GSysTabPage tp = HostTabPage;
                if (tp != null) tp.Text = value;
            }
        }

        public ActionId TermActionId
        {
            get { return _TermActionId; }
            set
            {
                _TermActionId = value;
                GSysTabPage tp = HostTabPage;
                if (tp != null) tp.TermActionId = value;
            }
        }

        public GSysPopupForm PopupForm { get { return SysMainWnd.PopupForm; } }

        /// <summary>A bound control changed its value: counts one more update for the refresh timer.</summary>
        public virtual void MustUpdate()
        {
            IncUpdateCount();
        }

        public override void MakeFocusPage() { ExecMakeFocusPage(); }
        protected virtual void ExecMakeFocusPage() { base.MakeFocusPage(); }

        /// <summary>Resume, after the page did what it needs before the waiting thread goes on.</summary>
        public new void Resume()
        {
            OnBeforeResume();
            base.Resume();
        }
        protected virtual void OnBeforeResume() { }

        /// <summary>Makes this the focus page when it is not (mkfocus), else only checks it.</summary>
        public bool AssertIsFocusPage(bool mkfocus)
        {
            bool isfocus = IsTheFocusPage;
            if (!isfocus && mkfocus && IsEmbedded) MakeFocusPage();
            return isfocus;
        }

        /// <summary>Control state, then the design data: the dialog XML creates the page's controls.</summary>
        public override void ExecStateFromXmlDoc(GXmlElement inxml)
        {
            base.ExecStateFromXmlDoc(inxml);
            DsgData.StateFromXmlDoc(inxml);
        }

        public override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
            base.ExecStateToXmlDoc(inxml, fmt);
            DsgData.StateToXmlDoc(inxml, fmt);
        }

        /// <summary>Loads every bound control of the page from its data source.</summary>
        public virtual void LoadBoundData()
        {
            LoadBoundData(DsgData);
        }

        private void LoadBoundData(GXmlDsgData data)
        {
            if (data == null) return;
            IBindable bctrl = data.BaseCtrl as IBindable;
            if (bctrl != null && bctrl.Bound) bctrl.LoadBoundData();
            uint nt = data.DataCount;
            for (uint n = 1; n <= nt; n++) LoadBoundData(data[n]);
        }

        /// <summary>A button of the page was pressed: its action goes to the page's action handler.</summary>
        public virtual bool HandleButtonAction(GXmlBindInfo bi, GMenuItemActionInfo ai)
        {
            return HandleXmlButtonAction(bi != null ? bi.GXmlEle : null, ai);
        }

        public virtual bool HandleXmlButtonAction(GXmlElement xml, GMenuItemActionInfo ai)
        {
            return HandleMenuItemAction(null, ai);
        }

        public virtual void HandleKeyDown(KeyEventArgs ea)
        {
            SignalKeyDown(ea);
        }

        public virtual bool HandleMiddleButtonDown(MouseEventArgs ea)
        {
            GSysTabPage tp = HostTabPage;
            return tp != null && tp.HandleMiddleButtonDown(ea);
        }

        /// <summary>The page itself does not scroll: the wheel is left to the focused control.</summary>
        public virtual bool HandleMouseWheel(MouseEventArgs ea)
        {
            return false;
        }

        public virtual bool IsDragDropDestination { get { return false; } }
        public virtual bool ValidDragDropSource(DragEventArgs ea, IDragDropSource dds) { return false; }
        public virtual bool DragDropDataValid(DragEventArgs ea, IDragDropSource dds) { return ValidDragDropSource(ea, dds); }
        public virtual bool DoOnDragDrop(DragEventArgs ea) { return false; }
        public virtual bool DropDataHere(DragEventArgs ea, IDragDropSource dds, uint eff) { return DoOnDragDrop(ea); }

        /// <summary>The drag source the data carries, if the page accepts it.</summary>
        protected IDragDropSource GetValidDragDropSource(DragEventArgs ea)
        {
            IDragDropSource dds = ea.Data.GetData(typeof(IDragDropSource).ToString(), true) as IDragDropSource;
            return (dds != null && DragDropDataValid(ea, dds)) ? dds : null;
        }

        protected override void OnDragEnter(DragEventArgs ea)
        {
            ea.Effect = GetValidDragDropSource(ea) != null ? ea.AllowedEffect : DragDropEffects.None;
            base.OnDragEnter(ea);
        }

        protected override void OnDragDrop(DragEventArgs ea)
        {
            DoOnDragDrop(ea);
            base.OnDragDrop(ea);
        }

        protected override void OnMouseWheel(MouseEventArgs ea)
        {
            HandleMouseWheel(ea);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _DsgDoc != null)
            {
                _DsgDoc.Dispose();
                _DsgDoc = null;
            }
            base.Dispose(disposing);
        }
    }
}
