/*
 * GCadStatic keeps process-wide statics: a GSession made once by the static constructor, plus a
 * dispatcher, a dialog page and tree views that start null until assigned. GQBaseViewBox, an
 * abstract tab page, receives input through its BackPanel while it is Interactive. Each mouse or
 * key event goes first to the current GVBWorker state, and the box's own abstract handler runs
 * only when the state returns false. PushState and PopState swap states: the old state
 * deactivates, the new one activates, and the dialog page and context menu are refreshed. Setting
 * Interactive blocks the caller until SignalMonitor has marked the box ready.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using DBs;
using GSys;
using Apl;

namespace GCad
{
    /// <summary>
    /// All state lives in statics, and the instance constructor does nothing.
    /// </summary>
    public class GCadStatic
    {
        static GCadStatic()
        {
            // The static constructor runs once, before the first use of any static member, so
            // Session() returns the same GSession every time.
            InitStatic();
        }
        public GCadStatic()
        {
        }
        #region Private variables
        static GSession _Session;
        static GCadEventDispatcher _CadEvntDispatcher;
        static GQViewerPage _DialogPage;
        static OcMultipleTreeView _cadTreeViews;
        #endregion
        #region Public static properties
        public static GCadEventDispatcher CadEvntDispatcher
        {
            get { return _CadEvntDispatcher; }
            set { _CadEvntDispatcher = value; }
        }
        public static GQViewerPage DialogPage
        {
            get { return _DialogPage; }
            set { _DialogPage = value; }
        }
        public static OcMultipleTreeView CadTreeViews
        {
            get { return _cadTreeViews; }
            set { _cadTreeViews = value; }
        }
        #endregion
        #region Public static methods
        /// <summary>
        /// _Session is assigned only in InitStatic, so the result is never null.
        /// </summary>
        public static GSession Session() { return _Session; }
        #endregion
        #region Private static methods
        static void InitStatic()
        {
            _Session = new GSession();
            _CadEvntDispatcher = null;
            _DialogPage = null;
            _cadTreeViews = null;
        }
        #endregion
    }
    public abstract partial class GQBaseViewBox : GSysTabPage
    {
        #region Overrides
        /// <summary>
        /// List and combo controls that show this object display its tab Text.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
        /// <summary>
        /// Calls from other threads go to ExecMakeTopPage on the UI thread, and the caller waits
        /// for it to finish.
        /// </summary>
        public override void MakeTopPage()
        {
            if (InvokeRequired)
                Invoke(new MethodInvoker(ExecMakeTopPage));
            else
                ExecMakeTopPage();
        }
        /// <summary>
        /// Does nothing by default; derived boxes may override it.
        /// </summary>
        public virtual void HidePageIfEmpty()
        {

        }
        public virtual void Select(bool start, Int32 x, Int32 y)
        {
        }
        public virtual void ShiftSelect(bool start, Int32 x, Int32 y)
        {
        }
        #endregion
        #region Public methods
        /// <summary>
        /// The cursor setters change EmbdCtrl's cursor, not the page's.
        /// </summary>
        public void SetDefaultCrs()
        {
            EmbdCtrl.Cursor = Cursors.Default;
        }
        public void SetWaitCrs()
        {
            EmbdCtrl.Cursor = Cursors.WaitCursor;
        }
        public void SetArrowCrs()
        {
            EmbdCtrl.Cursor = Cursors.Arrow;
        }
        public void SetHandCrs()
        {
            EmbdCtrl.Cursor = Cursors.Hand;
        }
        public void SetCrossCrs()
        {
            EmbdCtrl.Cursor = Cursors.Cross;
        }
        public void SetSizeNESWCrs()
        {
            EmbdCtrl.Cursor = Cursors.SizeNESW;
        }
        public void SetSizeNWSECrs()
        {
            EmbdCtrl.Cursor = Cursors.SizeNWSE;
        }
        public void SetSizeNSCrs()
        {
            EmbdCtrl.Cursor = Cursors.SizeNS;
        }
        #endregion
        #region Public abstracts
        public abstract unsafe OCAS.KView* View { get;}
        public abstract GViewer Viewer { get;}
        public abstract bool AllowSelect { get;}
        public abstract bool ControlPntsOnly { get; set;}
        public abstract void ReFresh(bool fitall);
        public abstract void ReSize();
        public abstract void UpdateSelection();
        public abstract void SendEvent(CCId code);
        public abstract void FireLineChange(int line);
        public abstract void SelectSubGroup(bool @in);
        public abstract unsafe void SelectSubgroup(OCAS.KOCGroup* group);
        public abstract void ShapeSelChanged();
        public abstract unsafe void ExportImageToDB(KQName* n);
        public abstract unsafe double GetDistFromBound(K3DP* P, KD3* D);
        public abstract unsafe double GetCenterOfBound(K3DP* P);
        public abstract void UpdateDialogPage();
        public abstract void UpdateDialogState();
        public abstract void UpdateState();
        public abstract void UpdateContextMenu();
        public abstract void CloseDialog();
        public abstract void ActivateDialog(ActionId macid);
        public abstract void MakeTopDialogPage();
        public abstract void UpdateProperties();
        #endregion
        #region Public properties
        public GVBWorker CurrentState
        {
            get { return _currentState; }
        }
        /// <summary>
        /// Read by BackPanel to decide whether input reaches the box at all.
        /// </summary>
        public virtual bool Interactive
        {
            get
            {
                return _interactive;
            }
            // The new value is stored and UpdateState runs before the wait. The caller then blocks
            // until SignalMonitor sets _ready. The check runs inside the same lock SignalMonitor
            // takes, so a signal cannot slip in between the check and Monitor.Wait. Once _ready is
            // true, later sets return at once.
            set
            {
                _interactive = value;
                UpdateState();
                lock (this)
                {
                    if (!_ready) Monitor.Wait(this);
                }
            }
        }

        public virtual GCadEvaPntsData EvaPntsData
        {
            get { return _EvaPntsData; }
        }
        public virtual GCadGenPntsData GenPntsData
        {
            get { return _GenPntsData; }
        }
        public virtual GCadProfilData ProfilData
        {
            get { return _ProfilData; }
        }
        public virtual GCadQdsPntsData QdsPntsData
        {
            get { return _QdsPntsData; }
        }
        #endregion
        #region Protected methods
        /// <summary>
        /// Afterwards Workers, StartState and _currentState are null, so StartState and every
        /// Perform method except PerformMouseMove need them set again before use.
        /// </summary>
        protected virtual void Clear()
        {
            _workers.Clear();
            _workers = null;
            _currentState = null;
        }
        /// <summary>
        /// BackPanel calls this on every size change, and it forwards to ReSize.
        /// </summary>
        protected virtual void PerformLayout()
        {
            ReSize();
        }
        /// <summary>
        /// The default reports the double-click as not handled.
        /// </summary>
        protected virtual bool HandleDoubleClick(EventArgs e)
        {
            return false;
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // base.OnKeyDown is skipped, so the page's own KeyDown event is not raised.
            PerformKeyDown(e);
        }
        /// <summary>
        /// Nothing is stacked: PopState always returns to StartState, not to the previous state.
        /// When state differs from the current one, the current state must agree in OnDeActivate,
        /// and a refusal leaves it current and returns false. Passing the state that is already
        /// current only brings the dialog page to the top and returns true.
        /// </summary>
        protected bool PushState(GVBWorker state)
        {
            bool ok = true;
            GVBWorker cs = _currentState;
            if (state != cs)
            {
                ok = cs.OnDeActivate();
                if (ok)
                {
                    _currentState = state;
                    state.OnActivate();
                    UpdateDialogPage();
                    UpdateContextMenu();
                }
            }
            else
                MakeTopDialogPage();
            return ok;
        }
        protected bool PopState()
        {
            // Even when the current state is StartState, it is deactivated and then activated
            // again. A refusal from OnDeActivate changes nothing.
            bool ok = _currentState.OnDeActivate();
            if (ok)
            {
                _currentState = StartState;
                _currentState.OnActivate();
                UpdateDialogPage();
                UpdateContextMenu();
            }
            return ok;
        }
        protected void SignalMonitor()
        {
            // _ready is tested once without the lock for speed, then set under the lock. PulseAll
            // wakes every thread waiting in the Interactive setter. Nothing here resets _ready.
            if (!_ready)
            {
                lock (this)
                {
                    _ready = true;
                    Monitor.PulseAll(this);
                }
            }
        }
        protected void PerformMouseDown(MouseEventArgs e)
        {
            // The state gets the first chance, and HandleMouseDown runs only when the state
            // returns false. This path and the others, except PerformMouseMove, use _currentState
            // without a null check.
            if (!_currentState.HandleMouseDown(e)) HandleMouseDown(e);
        }
        protected void PerformMouseMove(MouseEventArgs e)
        {
            GVBWorker s = _currentState;
            // Only this handler tolerates a null state, and then it ignores the move.
            if (s != null)
                if (!s.HandleMouseMove(e)) HandleMouseMove(e);
        }
        protected void PerformMouseUp(MouseEventArgs e)
        {
            if (!_currentState.HandleMouseUp(e)) HandleMouseUp(e);
            // Runs after every mouse up, whichever handler took it.
            UpdateDialogState();
        }
        protected void PerformMouseWheel(MouseEventArgs e)
        {
            if (!_currentState.HandleMouseWheel(e)) HandleMouseWheel(e);
        }
        protected void PerformDoubleClick(EventArgs e)
        {
            if (!_currentState.HandleDoubleClick(e)) HandleDoubleClick(e);
        }
        protected void PerformKeyDown(KeyEventArgs e)
        {
            if (!_currentState.HandleKeyDown(e)) HandleKeyDown(e);
        }
        protected void PerformKeyPress(KeyPressEventArgs e)
        {
            // Only while interactive. ESC (27) becomes an AcIdEscape menu action from ByOnKeyPress
            // and is marked handled. Any other key is raised as SomeKeyPress with this page's
            // PageId and left unhandled for later processing.
            if (_interactive)
            {
                GMenuItemActionInfo mmiai;
                bool raisekeypress = true;
                switch (e.KeyChar)
                {
                    case (char)27: // ESC
                        mmiai = new GMenuItemActionInfo(MenuItemActionBy.ByOnKeyPress);
                        mmiai.ActionId = ActionId.AcIdEscape;
                        HandleMenuItemAction(null, mmiai);
                        break;
                    default: RaiseSomeKeyPress(this, new SomeKeyPressEventArgs(PageId, e));
                        raisekeypress = false;
                        break;
                }
                e.Handled = raisekeypress;
            }
        }
        protected void RaiseVisualizeEle(object sender, VisualizeEleEventArgs ea)
        {
            // The event goes out through the dispatcher that Module1.GetCadEvntDispatcher returns.
            Module1.GetCadEvntDispatcher().OnVisualizeEle(sender, ea);
        }
        protected void RaiseSomeKeyPress(object sender, SomeKeyPressEventArgs ea)
        {
            Module1.GetCadEvntDispatcher().OnSomeKeyPress(sender, ea);
        }
        protected override void Dispose(bool disposing)
        {
            // When disposing, DesInst detaches the box from its parent and drops the back panel.
            // finally ensures the base disposal runs even if DesInst throws. The finalizer path
            // skips DesInst and goes straight to base.Dispose(false).
            if (disposing)
            {
                try
                {
                    DesInst();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }
        #endregion
        #region Protected virtuals
        protected virtual IntPtr CreateViewHandle()
        {
            // Reading Control.Handle creates EmbdCtrl's window if it does not exist yet.
            return EmbdCtrl.Handle;
        }
        protected virtual GVBWorker StartState
        {
            // NoOperation of the worker set is both the state PopState returns to and the fallback
            // state.
            get { return _workers.NoOperation; }
        }
        protected internal GVBWorkers Workers
        {
            get { return _workers; }
        }
        #endregion
        #region Protected abstracts
        protected abstract bool RedrawView();
        protected abstract bool HandleMouseDown(MouseEventArgs e);
        protected abstract bool HandleMouseMove(MouseEventArgs e);
        protected abstract bool HandleMouseUp(MouseEventArgs e);
        protected abstract bool HandleKeyDown(KeyEventArgs e);
        protected abstract bool HandleMouseWheel(MouseEventArgs e);
        #endregion
        /// <summary>
        /// If InitInst throws, the control is disposed and the exception is rethrown.
        /// </summary>
        public GQBaseViewBox()
        {
            try
            {
                InitInst();
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        void DesInst()
        {
            Parent = null;
            _backPanel = null;
        }

        void ExecMakeTopPage()
        {
            // Once the base call has made the box the top page, it resizes and redraws the view
            // without fit-all. Otherwise only a normal control Refresh is requested.
            base.MakeTopPage();
            if (IsTopPage)
            {
                ReSize();
                ReFresh(false);
            }
            else
                Refresh();
        }
        void FocusIn()
        {
            // Focus moves only when this page is not already the focus page. BackPanel calls this
            // on every mouse down, before the Interactive check.
            if (IsNotTheFocusPage)
                base.FocusInOnPage();
        }
        #region Other classes
        /// <summary>
        /// AllPaintingInWmPaint, UserPaint and DoubleBuffered send all painting through buffered
        /// OnPaint, with no separate background erase.
        /// </summary>
        protected class LayoutPanel : Panel
        {
            public LayoutPanel()
            {
                try
                {
                    SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                    SetStyle(ControlStyles.UserPaint, true);
                    DoubleBuffered = true;
                }
                catch
                {
                    Dispose();
                    throw;
                }
            }
        }

        protected class ViewPanel : LayoutPanel
        {
            public ViewPanel()
            {

            }

            /// <summary>
            /// Empty paint overrides stop WinForms from drawing anything, background included, over
            /// what is rendered into this panel.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
            }

            protected override void OnPaintBackground(PaintEventArgs e)
            {
            }
        }

        /// <summary>
        /// The panel fills its parent and passes input to the box only while the box is
        /// Interactive. The base handlers still run, so the panel's own events fire either way.
        /// </summary>
        protected class BackPanel : Panel
        {
            public BackPanel(GQBaseViewBox box)
            {
                try
                {
                    _box = box;
                    Dock = DockStyle.Fill;
                }
                catch
                {
                    Dispose();
                    throw;
                }
            }
            protected bool Active
            {
                get
                {
                    return _box.Interactive;
                }
            }
            protected override void OnParentChanged(EventArgs e)
            {
                // The handler is taken off the old parent before the new one is hooked. Wheel
                // events are taken from the parent rather than from this panel, and this keeps
                // them from arriving twice or from a parent that is gone.
                if (_par != null) _par.MouseWheel -= OnParentMouseWheel;
                Control par = Parent;
                _par = par;
                if (par != null) _par.MouseWheel += OnParentMouseWheel;
                base.OnParentChanged(e);
            }
            protected override void OnPaint(PaintEventArgs e)
            {
                // When RedrawView returns true the box has drawn the view; otherwise normal Panel
                // painting runs.
                if (!_box.RedrawView()) base.OnPaint(e);
            }
            protected override void OnSizeChanged(EventArgs e)
            {
                // The box is resized before SizeChanged subscribers of the panel run.
                _box.PerformLayout();
                base.OnSizeChanged(e);
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                _box.FocusIn();
                if (Active) _box.PerformMouseDown(e);
                base.OnMouseDown(e);
            }
            protected override void OnMouseMove(MouseEventArgs e)
            {
                if (Active) _box.PerformMouseMove(e);
                base.OnMouseMove(e);
            }
            protected override void OnMouseUp(MouseEventArgs e)
            {
                if (Active) _box.PerformMouseUp(e);
                base.OnMouseUp(e);
            }
            protected override void OnDoubleClick(EventArgs e)
            {
                if (Active) _box.PerformDoubleClick(e);
                base.OnDoubleClick(e);
            }
            protected override void OnKeyDown(KeyEventArgs e)
            {
                if (Active) _box.PerformKeyDown(e);
                base.OnKeyDown(e);
            }
            protected override void OnKeyPress(KeyPressEventArgs e)
            {
                if (Active) _box.PerformKeyPress(e);
                base.OnKeyPress(e);
            }
            protected override bool IsInputKey(Keys kc)
            {
                // Returning true makes every key, including arrows, Tab and Enter, reach the key
                // handlers instead of being used for dialog navigation.
                return true;
            }
            void OnParentMouseWheel(object sender, MouseEventArgs e)
            {
                if (_box.Interactive) _box.PerformMouseWheel(e);
            }
            #region Private variables
            private GQBaseViewBox _box;
            Control _par;
            #endregion
        }
        #endregion
        #region Private variables
        /// <summary>
        /// Cleared by DesInst during disposal.
        /// </summary>
        protected Panel _backPanel;
        GVBWorkers _workers;
        GVBWorker _currentState;
        bool _interactive;
        /// <summary>
        /// Starts false and is set only by SignalMonitor; until then, setting Interactive blocks.
        /// </summary>
        bool _ready;
        #endregion
    }
}
