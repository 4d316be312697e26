/*
 * Wraps a native CAD view and its GViewer in a Windows Forms control, and keeps a shape tree view
 * and a group tree view in step with the documents the viewer shows. Calls from other threads are
 * passed to the UI thread with Invoke into private Exec helpers, so most public methods only
 * dispatch. Documents arrive through AddDoc, AddShape or the session's change event and leave
 * through RemoveDoc or the session's removal event; each path updates the trees, then the viewer,
 * then the dialog and menu state. Mouse and key input is split between native rotate, pan and zoom
 * calls and the VisuEle worker. Element visualization travels as VisualizeEle events, which each
 * box filters by page id. Disposal detaches every subscribed handler before the trees are
 * disposed, and releases the viewer by reference count.
 */
using Apl;
using GDef;
using GSys;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace GCad
{
    /// <summary>
    /// component that represents a view point inside a CAD applicaton
    /// can be placed inside a tabpage with one other VIewer (up or right only)
    public partial class GQViewBox : GQBaseViewBox, IViewBox
    {
        /// <summary>
        /// Native view handed to the Module1 drawing, selection and zoom calls; several methods
        /// test it for null and then do nothing.
        /// </summary>
        private unsafe OCAS.KView* _View;
        /// <summary>
        /// Viewer holding the shown documents and the selection; when it is shared with another
        /// box, its reference count decides which box disposes it (see DisposeManaged).
        /// </summary>
        private GViewer _Viewer;
        private bool _DeleteViewer;
        private OcShapeTreeView _shapeView;
        private OcGroupTreeView _groupView;
        /// <summary>
        /// Menu cached by LookupContextMenu on first use; ShowContextMenu and OnContextMenuChanged
        /// do nothing while it is null.
        /// </summary>
        private GSysContextMenu _contextMenu;
        /// <summary>
        /// Name used by ExportImageToDB, both for the tree-view entry and for the export itself.
        /// </summary>
        private unsafe DBs.KQName* _lastImgName;
        /// <summary>
        /// Storage written by SetNextImgName, which also sets _useNextImgName.
        /// </summary>
        private unsafe DBs.KQName* _nextImgName;
        private bool _useNextImgName;

        /// <summary>
        /// Guard that lets RestoreDefaultProfile load the default profile only once per box.
        /// </summary>
        private bool _profileRestored;
        /// <summary>
        /// Set the first time the control is enabled; document changes call ReSize only after this
        /// is set.
        /// </summary>
        private bool _viewInitialized;
        private bool _selectDoc;

        /// <summary>
        /// Screen rectangle of the dashed frame that SetRevFrame drew last, kept so the next call
        /// can erase it by drawing it again.
        /// </summary>
        private Rectangle _rect;
        /// <summary>
        /// Screen point where the frame drag started; SetRevFrame sets _mouseX to -1 when the drag
        /// ends, and a negative value stops further frame drawing.
        /// </summary>
        private int _mouseX;
        private int _mouseY;
        /// <summary>
        /// Backing value of ControlPntsOnly.
        /// </summary>
        private bool _CSPonly;
        /// <summary>
        /// CloseEnabled as it was before UseDockForm turned it off; RemoveDockForm puts it back.
        /// </summary>
        private bool _OldCloseEnabled = false;

        protected IMainWindow _main;

        /// <summary>
        /// Backing delegates for the explicit event accessors below.
        /// </summary>
        private GQViewEventHandler _removeFromParent;
        private EventHandler _copyInParent;


        /// <summary>
        /// Delegate types that carry a typed argument through Control.Invoke.
        /// </summary>
        private delegate void VisuEleDlg(VisualizeEleEventArgs ea);
        private delegate void VisuPtsDlg(GCadPntAry pts);
        /// <summary>
        /// copy constructor
        public GQViewBox(GQViewBox org)
        {
            // Shares _main with org. AllowSelect is true in this class, so a new GViewer is
            // created; a subclass that returns false shares org's viewer instead and raises its
            // reference count, which DisposeManaged lowers again. If InitInst throws, disp stays
            // false and the finally block disposes the base control before the exception leaves
            // the constructor.
            bool disp = false;

            try
            {
                _main = org._main;

                if (this.AllowSelect)
                    _Viewer = new GViewer();
                else
                {
                    _Viewer = org._Viewer;
                    _Viewer.IncRefCount();
                }

                this.InitInst(org);
                disp = true;
            }
            finally
            {
                if (!disp)
                    base.Dispose(true);
            }

        }
        /// <summary>
        /// standard inst. constructor
        public GQViewBox(IMainWindow main)
        {
            // The new box always gets its own viewer. As in the copy constructor, a failure in
            // InitInst disposes the base control before the exception propagates.
            bool disp = false;

            try
            {
                _main = main;
                _Viewer = new GViewer();

                this.InitInst(null);
                disp = true;
            }
            finally
            {
                if (!disp)
                    base.Dispose(true);
            }
        }

        /// <summary>
        /// Order matters: RemoveDelegates runs first and also calls DisposeRefs on both trees, then
        /// the trees are disposed, then bisq runs, then the viewer is released. A viewer with
        /// RefCount above 1 only has its count lowered and stays referenced; the last owner
        /// disposes it and clears the field. Example: two boxes share a viewer with count 2; the
        /// first dispose lowers it to 1, the second disposes it.
        /// </summary>
        private unsafe void DisposeManaged()
        {
            _contextMenu = null;
            _main = null;

            RemoveDelegates();
            if (_shapeView != null)
                _shapeView.Dispose();
            _shapeView = null;

            if (_groupView != null)
                _groupView.Dispose();
            _groupView = null;

            this.bisq();
            GViewer viewer = _Viewer;
            if (viewer != null)
            {
                if (viewer.RefCount > 1)
                    viewer.DecRefCount();
                else
                {
                    viewer.Dispose();
                    _Viewer = null;
                }
            }
        }


        public event GQViewEventHandler RemoveFromParent
        {
            add
            {
                // Delegate.Combine appends to the invocation list; removing a handler that is not
                // in the list leaves the list unchanged.
                this._removeFromParent = (GQViewEventHandler)Delegate.Combine(this._removeFromParent, value);
            }
            remove
            {
                this._removeFromParent = (GQViewEventHandler)Delegate.Remove(this._removeFromParent, value);
            }
        }
        protected void raise_RemoveFromParent(object value0, GQViewEventArgs value1)
        {
            // The handler is copied to a local before the null test, so a removal between the test
            // and the call cannot turn the call into a null dereference.
            GQViewEventHandler handler = this._removeFromParent;
            if (handler != null)
            {
                handler.Invoke(value0, value1);
            }
        }


        public event EventHandler CopyInParent
        {
            add
            {
                // Same explicit-accessor pattern as RemoveFromParent, backed by _copyInParent and
                // raised by CopyView.
                this._copyInParent = (EventHandler)Delegate.Combine(this._copyInParent, value);
            }
            remove
            {
                this._copyInParent = (EventHandler)Delegate.Remove(this._copyInParent, value);
            }
        }
        protected void raise_CopyInParent(object value0, EventArgs value1)
        {
            EventHandler handler = this._copyInParent;
            if (handler != null)
            {
                handler.Invoke(value0, value1);
            }
        }


        /// <summary>
        /// returns the corresponding OCAS native KView
        public override unsafe OCAS.KView* View
        {
            get { return _View; }
        }

        /// <summary>
        /// returns the corresponding GViewer
        public override GViewer Viewer
        {
            get { return _Viewer; }
        }

        /// <summary>
        /// returns true as we do not allow to be replaced by a synchronized view !
        public override bool AllowSelect
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// returns the Bitmap of the actual viewer , caller muss dispose ! 
        public override unsafe Bitmap BitMap
        {
            // The capture size is ImageScale times the client size of the view control, which is
            // the dock form while docked, truncated to whole pixels, at 24 bits per pixel.
            // Example: an 800 by 600 client area with ImageScale 1.5 gives a 1200 by 900 capture.
            // Module1.bidx is called with the view before and after the capture. A null capture
            // gives a null result; an exception is logged as a warning and also gives null, so
            // callers must test the result.
            get
            {
                HBITMAP__* h;
                OCAS.KView* v;
                Bitmap bm = null;

                v = _View;
                if (v != null)
                {
                    Module1.bidx(v);
                    try
                    {
                        Size s = GetViewControl().ClientSize;
                        int w = (int)(ProfilData.ImageScale * s.Width);
                        int g = (int)(ProfilData.ImageScale * s.Height);
                        h = Module1.ViewCaptureImage(_View, w, g, 24);
                        if (h != null)
                            bm = Bitmap.FromHbitmap((IntPtr)h);
                    }
                    catch (Exception ex)
                    {
                        GQErrorLogItm itm = new GQErrorLogItm("FromHbitMap", "W$1", "", ex.GetType().Name);
                        itm.ApnToLog(true);
                    }
                    Module1.bidx(_View);
                }
                return bm;
            }
        }

        public virtual IDocTreeView ShapeView
        {
            get { return _shapeView; }
        }

        public virtual IDocTreeView GroupView
        {
            get { return _groupView; }
        }

        public virtual Int32 Lines
        {
            get { return  _Viewer.Lines; }
        }

        public virtual Boolean ActiveLineOk
        {
            get { return _Viewer.ActiveLineOk; }
        }

        public virtual Int32 ActiveLine
        {
            get { return _Viewer.ActiveLine; }
        }

        public virtual Int32 SelectionMode
        {
            get { return _Viewer.SelectionMode; }
        }

        /// <summary>
        /// Off by default, so ClosePage does nothing until a caller turns it on; UseDockForm and
        /// RemoveDockForm save and restore it around docking.
        /// </summary>
        public Boolean CloseEnabled { get; set; } = false;

        public override Boolean ControlPntsOnly
        {
            // Setting true first pushes the points-on-surface state through ActivateDialog; for
            // either value the viewer flag and the VisuEle sequence display then take the new
            // value.
            set
            {
                _CSPonly = value;
                if (value)  ActivateDialog(ActionId.AcIdGenPntsSurf);
                Viewer.ControlPntsOnly = value;
                SetShowSeq(value);
            }
            get { return _CSPonly; }
        }
        public void SetShowSeq(Boolean s)
        {
            Workers.VisuEle.ShowSeq = s;
        }

		public void RefreshEle()
        {
            // Invoke is synchronous, so a caller on another thread waits until ExecRefreshEle has
            // run on the UI thread. The other public dispatchers in this class use the same test.
            if (InvokeRequired)
                Invoke(new MethodInvoker(ExecRefreshEle));
            else
                ExecRefreshEle();
        }
        public void RefreshTmpPnts()
        {
            if (InvokeRequired)
                Invoke(new MethodInvoker(ExecRefreshTmpPnts));
            else
                ExecRefreshTmpPnts();
        }
        /// <summary>
        /// called by Workers.ViewPropes after undo/redo of c_VisuEleChangeCmd
        /// runs through the debugger
        public void ActivateVisuEleWorker()
        {
            if (InvokeRequired)
                Invoke(new MethodInvoker(ExecActivateVisuEleWorker));
            else
                ExecActivateVisuEleWorker();
        }
        public void ClearLayoutView()
        {
            if (InvokeRequired)
                Invoke(new MethodInvoker(ExecClearLayoutView));
            else
                ExecClearLayoutView();
        }


        public override Boolean ClosePage()
        {
            // Returns false and does nothing while CloseEnabled is false; otherwise the result is
            // that of DestroyPage, which is always true.
            Boolean erl = CloseEnabled;

            if (erl)
            {
                Enable = false;  // avoids recursive calls
                Resume();         // restores mouse event handling
                erl = DestroyPage();
            }
            return erl;
        }
        public override void SelectSubGroup(Boolean @in)
        {
            // Followed by UpdateSelection, ShapeSelChanged and ReFresh(false), the same sequence
            // WhenGroupSelected uses after it changes the selection.
            _Viewer.SelectSubgroup(@in);
            UpdateSelection();
            ShapeSelChanged();
            ReFresh(false);
        }
        public override unsafe void SelectSubgroup(OCAS.KOCGroup* group)
        {
            _Viewer.SelectSubgroup(group);
            UpdateSelection();
            ShapeSelChanged();
            ReFresh(false);
        }
        public override void ShapeSelChanged()
        {
            Workers.ViewProps.NoEvaShape();
        }

        /// <summary>
        /// add the specified doc to the viewer, doc may not be null !
        /// </summary>
        /// <param name="doc">doc</param>
        public virtual unsafe void AddDoc(OCAS.KOCXDEDoc* doc)
        {
            // Does nothing for null, for a document the viewer already holds, or when the neutral
            // state cannot be pushed; PopState runs only after a successful push, which keeps the
            // state stack balanced. View properties and the dialog and menu updates are applied
            // only when the viewer produced a grouped shape.
            if (doc != null && !ContainsDoc(doc) && PushState(Workers.NeutralState))
            {
                _shapeView.Add(doc);
                _groupView.Add(doc);
                GPrsGroupedShape shape = _Viewer.AddShape(doc);
                if (shape != null)
                {
                    Workers.ViewProps.ApplyTo(shape);
                    UpdateDialogState();
                    UpdateState();
                }
                PopState();
            }
        }
        /// <summary>
        /// removes the specified doc from the viewer , doc could be null
        /// </summary>
        /// <param name="doc">the doc</param>
        public virtual unsafe void RemoveDoc(OCAS.KOCXDEDoc* doc)
        {
            // Trees are updated first, and the selection is cleared before the shape is erased.
            // PopState runs before any redraw. The view is redrawn only while at least one grouped
            // shape remains, and resized only once the view has been initialized.
            if (doc != null && ContainsDoc(doc) && PushState(Workers.NeutralState))
            {
                _shapeView.Remove(doc);
                _groupView.Remove(doc);
                _Viewer.ClearSelected();
                _Viewer.EraseShape(doc);
                UpdateDialogState();
                UpdateState();
                PopState();
                if (_Viewer.FirstGrpShape != null)
                {
                    if (_viewInitialized)
                        ReSize();
                    ReFresh(true);
                }
            }
        }


        public virtual void RemoveView()
        {
            // The event carries this box's page id, so listeners can tell which page asks to be
            // removed.
            this.raise_RemoveFromParent(this, new GQViewEventArgs(PageId));
        }
        /// <summary>
        /// remove all shapes from the viewer
        /// </summary>
        public virtual void ClearView()
        {
            // Clears both trees and all viewer shapes without any state push, then forces a full
            // redraw.
            _shapeView.Clear();
            _groupView.Clear();
            _Viewer.EraseAllShapes();
            ReFresh(true);
        }
        public virtual void CopyView()
        {
            this.raise_CopyInParent(this, EventArgs.Empty);
        }
        public virtual unsafe OCAS.KOCGroup* AddGroup(String name, KBaseGeoEle.GeoTyp typ)
        {
            // The group tree is rebuilt from the viewer's selected document only when a group was
            // created; the view is redrawn either way, and the result may be null.
            OCAS.KOCGroup* grp = _Viewer.AddGroup(name, typ);
            if (grp != null)
                _groupView.UpdateGroups(_Viewer.SelectedDoc.Doc);
            ReFresh(false);
            return grp;
        }
        public virtual unsafe OCAS.KOCGroup* MergeGroup(String name, KBaseGeoEle.GeoTyp typ)
        {
            // Same flow as AddGroup, using the viewer's merge instead of a new group.
            OCAS.KOCGroup* grp = _Viewer.MergeGroup(name, typ);
            if (grp != null)
                _groupView.UpdateGroups(_Viewer.SelectedDoc.Doc);
            ReFresh(false);
            return grp;

        }
        public virtual void RemoveGroup()
        {
            _Viewer.RemoveGroup();
            ReFresh(false);
        }

        /////////////////////////////////////////////////////////////////////////
        /// interface IViewBox
        ///
        #region interface IViewBox
        public void WhenPageSelected()
        {
            // does nothing here
        }
        public void WhenPageDeselected()
        {
            // does nothing here
        }
        public Boolean DestroyPage()
        {
            // Acts only while a state is active and the control is not disposed: the state gets
            // its final deactivation, the box is cleared and RemoveFromParent is raised. Returns
            // true in every case.
            if (CurrentState != null && !IsDisposed)
            {
                CurrentState.OnLastDeActivate();
                this.Clear();
                RemoveView();
            }
            return true;
        }
        public void SplitGroup()
        {
            _Viewer.SplitGroup();
            ReFresh(false);
        }
        public void DestroyGroup()
        {
            _Viewer.DestroyGroup();
            ReFresh(false);
        }
        public void RemoveEmptyGroups()
        {
            _Viewer.RemoveEmptyGroups();
        }
        public void ClearGroups()
        {
            _Viewer.ClearGroups();
            ReFresh(false);
        }
        /// full reinitialization of groups
        public unsafe void UpdateGroups(OCAS.KOCXDEDoc* doc)
        {
            // Documents the viewer does not hold are ignored. The neutral state is activated
            // around the tree rebuild and deactivated afterwards, outside the push and pop stack
            // that AddDoc uses.
            if (ContainsDoc(doc))
            {
                Workers.NeutralState.OnActivate();
                _shapeView.UpdateShapes(doc);
                _groupView.UpdateGroups(doc);
                Workers.NeutralState.OnDeActivate();
                this.ReFresh(false);
            }
        }
        /// for asynchronous calls
        public unsafe void AddShape(OCAS.KOCXDEDoc* doc)
        {
            // A pointer cannot be boxed into the object array Invoke takes, so it travels as an
            // IntPtr to the Int-suffixed wrapper; AddAisShape, RemoveAisShape, AddSecLines and the
            // session handlers do the same.
            if (InvokeRequired)
                Invoke(new SimpleIntPtrDlg(AddShapeInt), new object[] { (IntPtr)doc });
            else
                ExecAddShape(doc);
        }
        /// add a shape from a command thread asynchronously
        public unsafe void AddAisShape(OCAS.KOCAISShape* shape)
        {
            if (InvokeRequired)
                Invoke(new SimpleIntPtrDlg(AddAisShapeInt), new object[] { (IntPtr)shape });
            else
                ExecAddAisShape(shape);
        }
        public unsafe void RemoveAisShape(OCAS.KOCAISShape* shape)
        {
            if (InvokeRequired)
                Invoke(new SimpleIntPtrDlg(RemoveAisShapeInt), new object[] { (IntPtr)shape });
            else
                ExecRemoveAisShape(shape);
        }
        public void DisplayPtAry(GCadPntAry pts)
        {
            if (InvokeRequired)
                Invoke(new VisuPtsDlg(ExecDisplayPtAry), new Object[] { pts });
            else
                ExecDisplayPtAry(pts);
        }
        public unsafe void AddSecLines(TopTools_SequenceOfShape* seqOfWires)
        {
            if (InvokeRequired)
                Invoke(new SimpleIntPtrDlg(AddSecLinesInt), new object[] { (IntPtr)seqOfWires });
            else
                ExecAddSecLines(seqOfWires);
        }
        /// export the current view into a file
        public void ExportImage(String fileName)
        {
            String ext;
            ImageFormat fmt = ImageFormat.Jpeg;

            // The format follows the lower-cased extension: .bmp, .png and .gif keep their format
            // and .jpg stays JPEG, while any other extension, including none or .jpeg, is replaced
            // by .jpg and saved as JPEG. Example: "view.TIF" is written as "view.jpg" in JPEG, and
            // "view.PNG" keeps its name and is written as PNG.
            ext = System.IO.Path.GetExtension(fileName).ToLower();
            if (ext == ".bmp")
                fmt = ImageFormat.Bmp;
            else if (ext == ".png")
                fmt = ImageFormat.Png;
            else if (ext == ".gif")
                fmt = ImageFormat.Gif;
            else if (ext != ".jpg")
                fileName = System.IO.Path.ChangeExtension(fileName, ".jpg");

            // The view is redrawn before capture so the image shows the current state; nothing is
            // written when the capture yields null.
            ReFresh(false);
            Bitmap bm = BitMap;
            if (bm != null)
            {
                bm.Save(fileName, fmt);
                bm.Dispose();
            }
        }
        /// export current view to the db , called by DBEntry.SetCurrentDbEntry
        private unsafe void ExportImageToDB()
        {
            // The name is registered with the tree views before the export uses that same name.
            CadTreeViews.EnterDbName(_lastImgName);
            ExportImageToDB(_lastImgName);
        }
        /// allows ExportImageToDB() to use specified name 
        public unsafe void SetNextImgName(DBs.KQName* n)
        {
            // Copies the name and the name block of n into _nextImgName and sets _useNextImgName.
            // _nextImgName must already point to storage, because its Name field is written
            // through. With n null, the name is assigned from a null name pointer.
            KName* k;
            DBs.KQName* u = _nextImgName;
            k = (n != null) ? &n->Name : null;
            Module1.NameAssign(&u->Name, k);
            Module1.QNameAssignBlock(u, (DBs.KIQNamBlk*)n);
            _useNextImgName = true;
        }
        public unsafe void UpdDMECsyTriHedron(KTriHedron* th)
        {
            // Only a top or floating box reacts. The trihedron is drawn only while the coordinate
            // system is shown, but the redraw runs either way.
            if (IsTopOrFloating)
            {
                GViewer viewer = Viewer;
                if (viewer.ShowCsy)
                    viewer.DisplayCsy(th);
                ReFresh(false);
            }
        }
        public unsafe Boolean ShowSimpleTool(KVisuTool* vt)
        {
            // Returns false without drawing when the box is neither top nor floating; otherwise
            // returns what the viewer reports for showing the tool.
            Boolean erl = IsTopOrFloating;

            if (erl)
            {
                erl = Viewer.DisplaySimplePrsTool(vt);
                ReFresh(false);
            }
            return erl;
        }
        public void HideSimpleTool()
        {
            Viewer.DeleteSimplePrsTool();
            ReFresh(false);
        }
        public override unsafe void Select(Boolean start, Int32 x, Int32 y)
        {
            // A call with start true begins a native selection at (x, y) and records the frame
            // anchor; calls with start false continue the native selection and redraw the dashed
            // frame, and HandleMouseUp removes it.
            Module1.ViewSelect(_View, start, x, y);
            SetRevFrame(start, false, x, y);
            UpdateSelection();
        }
        public override unsafe void ShiftSelect(Boolean start, Int32 x, Int32 y)
        {
            // Same frame handling as Select, using the native shift variant; HandleMouseDown calls
            // it for Ctrl plus left click.
            Module1.ViewShiftSelect(_View, start, x, y);
            SetRevFrame(start, false, x, y);
            UpdateSelection();
        }

        public override void FireLineChange(Int32 line)
        {
            FireChange(line, CCId.ActiveLineChanged);
        }
        public override void SendEvent(CCId code)
        {
            // Code zero only redraws; any other code is forwarded as a visualization event for the
            // active line.
            if (code == 0)
                ReFresh(false);
            else
                DoVisualizeEle(code);
        }
        public void DoVisualizeEle(CCId code)
        {
            // Nothing is fired for code zero or while the viewer reports no valid active line.
            if (code == 0)
                return;
            if (ActiveLineOk)
                FireChange(ActiveLine, code);
        }
        #endregion

        public void FireSelChange(Int32 line)
        {
            // Raised with the SelectionChanged code, as FireLineChange does with
            // ActiveLineChanged.
            FireChange(line, CCId.SelectionChanged);
        }

        /////////////////////////////////////////////////////////////////////////
        ///
        /// VIEW CONTROLS
        ///
        #region view controls

        public override void ReFresh(Boolean y)
        {
            if (InvokeRequired)
                Invoke(new SimpleBoolDlg(ExecReFresh), new object[] { y });
            else
                ExecReFresh(y);
        }
        public override void ReSize()
        {
            if (InvokeRequired)
                Invoke(new MethodInvoker(ExecReSize));
            else
                ExecReSize();
        }
        public override void UpdateContextMenu()
        {
            // The cached menu is pointed at this box before its item states are recomputed;
            // nothing happens while no menu is found.
            GSysContextMenu cMenu = LookupContextMenu() as GSysContextMenu;

            if (cMenu != null)
            {
                cMenu.Target = this;
                cMenu.UpdateState();
            }
        }
        /// this update method should be called on page select
        public override void UpdateDialogPage()
        {
            if (InvokeRequired)
                Invoke(new MethodInvoker(ExecUpdateDialogPage));
            else
                ExecUpdateDialogPage();
        }
        public override void MakeTopDialogPage()
        {
            if (InvokeRequired)
                Invoke(new MethodInvoker(ExecMakeTopDialogPage));
            else
                ExecMakeTopDialogPage();
        }
        public override void UpdateDialogState()
        {
            // The dialog page is updated with the current state only when GCadStatic provides one.
            if (DialogPage != null)
                DialogPage.UpdateState(CurrentState);
        }
        public override void CloseDialog()
        {
            // Pops the state that ActivateDialog pushed.
            PopState();
        }
        public override void ActivateDialog(ActionId macid)
        {
            // Only six ids change anything: AcIdNoAction, AcIdGenPntsSurf, AcIdGenPntsWire,
            // AcIdProjToNom, AcIdProjToAct and AcIdEditProps each push a worker state, and the
            // points-on-surface and projection workers are set up before their push. Every other
            // listed id, and any id not listed, leaves the state unchanged.
            switch (macid)
            {
                case ActionId.AcIdNoAction:
                    PushState(Workers.NoOperation);
                    break;
                case ActionId.AcIdSelectConfig:
                    break;
                case ActionId.AcIdNew1:
                    break;
                case ActionId.AcIdNew2:
                    break;
                case ActionId.AcIdNew3:
                    break;
                case ActionId.AcIdNew4:
                    break;
                case ActionId.AcIdGrouping:
                    break;
                case ActionId.AcIdTop:
                    break;
                case ActionId.AcIdBottom:
                    break;
                case ActionId.AcIdLeft:
                    break;
                case ActionId.AcIdRight:
                    break;
                case ActionId.AcIdFront:
                    break;
                case ActionId.AcIdInYZ:
                    break;
                case ActionId.AcIdInZX:
                    break;
                case ActionId.AcIdExtra1:
                    break;
                case ActionId.AcIdBack:
                    break;
                case ActionId.AcIdExtra2:
                    break;
                case ActionId.AcIdExtra3:
                    break;
                case ActionId.AcIdExtra4:
                    break;
                case ActionId.AcIdExtra5:
                    break;
                case ActionId.AcIdExtra6:
                    break;
                case ActionId.AcIdExtra7:
                    break;
                case ActionId.AcIdExtra8:
                    break;
                case ActionId.AcIdExtra9:
                    break;
                case ActionId.AcIdButton1:
                    break;
                case ActionId.AcIdButton2:
                    break;
                case ActionId.AcIdButton3:
                    break;
                case ActionId.AcIdButton4:
                    break;
                case ActionId.AcIdGenPntsSurf:
                    Workers.PntsOnSurf.OpenAsSngl();
                    PushState(Workers.PntsOnSurf);
                    break;
                case ActionId.AcIdGenPntsWire:
                    PushState(Workers.PntsOnWire);
                    break;
                case ActionId.AcIdMenuCommand:
                    break;
                case ActionId.AcIdShKCtrlP:
                    break;
                case ActionId.AcIdPickPoint1:
                    break;
                case ActionId.AcIdPickPoint2:
                    break;
                case ActionId.AcIdLayout:
                    break;
                case ActionId.AcId3DView:
                    break;
                case ActionId.AcIdButton5:
                    break;
                case ActionId.AcIdButton6:
                    break;
                case ActionId.AcIdProjToNom:
                    Workers.ViewProps.ChgToMDL();
                    PushState(Workers.ViewProps);
                    break;
                case ActionId.AcIdInXY:
                    break;
                case ActionId.AcIdButton7:
                    break;
                case ActionId.AcIdProjToAct:
                    Workers.ViewProps.ChgToACN();
                    PushState(Workers.ViewProps);
                    break;
                case ActionId.AcIdEditProps:
                    PushState(Workers.MkpModel);
                    break;
            }
        }
        public override void UseDockForm(Boolean topmost)
        {
            // Closing is turned off while the box lives in a dock form; the previous setting is
            // saved for RemoveDockForm.
            _OldCloseEnabled = CloseEnabled;
            CloseEnabled = false;
            base.UseDockForm(topmost);
        }
        public override Form RemoveDockForm()
        {
            CloseEnabled = _OldCloseEnabled;
            return base.RemoveDockForm();
        }
        public override void UpdateState()
        {
            if (InvokeRequired)
                Invoke(new MethodInvoker(ExecUpdateState));
            else
                ExecUpdateState();
        }
        public override void UpdateSelection()
        {
            if (InvokeRequired)
                Invoke(new MethodInvoker(ExecUpdateSelection));
            else
                ExecUpdateSelection();
        }
        ///
        /// END VIEW CONTOLS
        ///
        #endregion
        /// return the minimal distance from the specified boundary or 
        /// zero ; P contains entry point , D contains direction vector
        public override unsafe double GetDistFromBound(K3DP* P, KD3* D)
        {
            // The search in the boundaries worker is capped at GenPntsData.ClpPntsDist.
            GVBBoundaries bnd = Workers.Boundaries;
            Double max = GenPntsData.ClpPntsDist;

            return bnd.GetDistFromBound(P, D, max);
        }
        public override unsafe double GetCenterOfBound(K3DP* P)
        {
            return Workers.Boundaries.GetCenterOfBound(P);
        }

        public virtual void CloneMenuItem(GContextMenu menu, ActionId action)
        {
            GSysMenuItem menuItem;
            // Finds the cached menu item whose id equals the action and builds a new item in menu
            // from its XML; nothing is added when the menu or the item is not found.
            GSysContextMenu cMenu = LookupContextMenu() as GSysContextMenu;

            if (cMenu != null)
            {
                menuItem = cMenu.FindChild((Int32)action);
                if (menuItem != null)
                    new GMenuItem(menuItem.GXml, menu);
            }
        }

        public void ClearBeforeRemove()
        {
            Clear();
        }
        public virtual void ReDrawGroups()
        {
            if (InvokeRequired)
                Invoke(new MethodInvoker(ExecReDrawGroups));
            else
                ExecReDrawGroups();
        }
        public virtual unsafe Boolean ContainsDoc(OCAS.KOCXDEDoc* doc)
        {
            // A document counts as shown when the viewer has a grouped shape for it; AddDoc,
            // RemoveDoc and UpdateGroups all rely on this test.
            return _Viewer.GetGroupedShape(doc) != null;
        }

        // helpers



        #region properties
        protected OcMultipleTreeView CadTreeViews
        {
            // These properties fetch the shared objects from GCadStatic on every access and do not
            // cache them.
            get { return GCadStatic.CadTreeViews; }
        }

        protected GSession Session
        {
            get { return GCadStatic.Session(); }
        }

        protected GQViewerPage DialogPage
        {
            get { return GCadStatic.DialogPage; }
        }
        #endregion

        #region overriden
        protected override unsafe Boolean RedrawView()
        {
            UInt32 p;
            // The parent value is read from the native view and passed to ViewRedraw unless it
            // equals 0xFEFD0000, the same value OnEnableChanged tests before initializing. The
            // method reports true in every case.
            OCAS.KView* v = _View;

            if (v != null)
            {
                p = (UInt32)v->c_Parent;
                if (p != 0xFEFD0000)
                    Module1.ViewRedraw(p);
            }
            return true;
        }
        protected override unsafe void OnEnableChanged()
        {
            // The first enable restores the default profile and initializes the native view, which
            // is skipped for the 0xFEFD0000 parent value; later enables skip both. CurrentView is
            // set before UpdateDialogPage because ExecUpdateDialogPage acts only for the current
            // view. Disabling hides the dialog, which clears CurrentView only while it still
            // points here.
            if (Enabled)
            {
                if (!_viewInitialized)
                {
                    _viewInitialized = true;
                    this.RestoreDefaultProfile();

                    OCAS.KView* view = _View;
                    if (view != null)
                    {
                        if ((int)view->c_Parent != unchecked((int)0xFEFD0000))
                            Module1.ViewInitialize((OCAS.KOCView*)view);
                    }
                }
                CadTreeViews.CurrentView = this;
                this.UpdateDialogPage();
            }
            else
                HideDialog();
        }

        // ContextMenu is clone of controls standard menu !
        protected override void OnContextMenuChanged(EventArgs e)
        {
            // The trees rebuild their menus only once the cached menu exists. LookupContextMenu
            // stores the cache before it clears ContextMenu, so a change raised by that clearing
            // already finds the cache set.
            if (_contextMenu != null)
            {
                _shapeView.CreateMenu();
                _groupView.CreateMenu();
            }
        }


        protected override unsafe Boolean HandleMouseDown(MouseEventArgs e)
        {
            // Left: Alt redraws, else Ctrl adds to the selection, else with no Shift the title
            // texts are cleared and a new selection starts; Shift alone does nothing here because
            // a Shift drag rotates in HandleMouseMove. Middle with no modifier goes to the
            // middle-button handler. Right without Alt or Ctrl starts a native zoom with Shift and
            // opens the context menu without it.
            try
            {
                Int32 x, y;
                OCAS.KView* view;

                x = e.X;
                y = e.Y;
                switch (e.Button)
                {
                    case MouseButtons.Left:
                        if (GSysTabPage.AltDown)
                            ReFresh(false);
                        else if (GSysTabPage.CtrlDown)
                            ShiftSelect(true, x, y);
                        else if (GSysTabPage.ShiftDown == false)
                        {
                            ShowSelectedGroup();
                            Select(true, x, y);
                        }
                        break;
                    case MouseButtons.Middle:
                        if (GSysTabPage.AltDown == false
                            && GSysTabPage.CtrlDown == false
                            && GSysTabPage.ShiftDown == false)
                            HandleMiddleButtonDown(e);
                        break;

                    case MouseButtons.Right:
                        if (GSysTabPage.AltDown == false
                            && GSysTabPage.CtrlDown == false)
                        {
                            if (GSysTabPage.ShiftDown)
                                Module1.ViewStartZoom((OCAS.KOCView*)_View, x, y);
                            else
                                ShowContextMenu();
                        }
                        break;
                }
                // The press position is stored in the native view after every button, so later
                // drag and wheel handling starts from it.
                view = _View;
                if (view != null)
                {
                    view->c_XOld = x;
                    view->c_YOld = y;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged as warnings and swallowed; the handler returns false in
                // every case.
                GQErrorLogItm itm = new GQErrorLogItm("HandleMouseDown", "W$1", "", ex.GetType().Name);
                itm.ApnToLog(false);
            }


            return false;
        }

        protected override Boolean HandleMouseUp(MouseEventArgs e)
        {
            // The frame is erased and its tracking reset before VisuEle handles the release, whose
            // result is returned.
            SetRevFrame(false, true, 0, 0);
            return Workers.VisuEle.HandleMouseUp(e);
        }

        protected override unsafe Boolean HandleMouseMove(MouseEventArgs e)
        {
            // With Shift held, a left drag rotates, a middle drag pans and a right drag zooms
            // natively, and the move counts as handled; without Shift the move goes to VisuEle and
            // its result is returned. A logged exception yields false.
            Boolean erl = false;
            try
            {
                Int32 x, y;

                x = e.X;
                y = e.Y;
                switch (e.Button)
                {
                    case MouseButtons.Left:
                        if (GSysTabPage.ShiftDown)
                        {
                            Module1.ViewDragRotate(_View, x, y);
                            erl = true;
                        }
                        else
                            erl = Workers.VisuEle.HandleMouseMove(e);
                        break;
                    case MouseButtons.Middle:
                        if (GSysTabPage.ShiftDown)
                        {
                            Module1.ViewDragPan(_View, x, y);
                            erl = true;
                        }
                        else
                            erl = Workers.VisuEle.HandleMouseMove(e);
                        break;
                    case MouseButtons.Right:
                        if (GSysTabPage.ShiftDown)
                        {
                            Module1.ViewDragZoom((OCAS.KOCView*)_View, x, y);
                            erl = true;
                        }
                        else
                            erl = Workers.VisuEle.HandleMouseMove(e);
                        break;
                    // With no button held, the move goes to native hover handling (ViewMoveTo).
                    default:
                        Module1.ViewMoveTo(_View, x, y);
                        erl = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                erl = false;
                GQErrorLogItm itm = new GQErrorLogItm("HandleMouseMove", "W$1", "", ex.GetType().Name);
                itm.ApnToLog(false);
            }

            return erl;
        }

        protected override unsafe Boolean HandleMouseWheel(MouseEventArgs e)
        {
            // The wheel is passed to ViewZoom as a 20-pixel diagonal move from the last stored
            // point: a non-negative delta moves by -20, a negative one by +20. Example: with
            // c_YOld 100, a delta of 120 calls ViewZoom with (100, 100) and (80, 80), then stores
            // 80 as Y and c_XOld - 20 as X. Both points given to ViewZoom come from Y alone.
            if (_View != null)
            {
                Int32 ww = 20;

                if (e.Delta >= 0)
                    ww = -ww;

                OCAS.KView* view = _View;
                Int32 newY = view->c_YOld + ww;
                Int32 newX = view->c_XOld + ww;
                Int32 oldY = view->c_YOld;
                Module1.ViewZoom((Int32)view->c_Parent, oldY, oldY, newY, newY);
                view->c_XOld = newX;
                view->c_YOld = newY;
            }
            return false;
        }

        protected override Boolean HandleKeyDown(KeyEventArgs e)
        {
            // Keys already handled are passed through unchanged. P is marked handled even without
            // Ctrl, but only Ctrl+P issues the AcIdShKCtrlP action. F5 resizes and forces a full
            // redraw, F11 switches to the primary focus page, and any other key goes to VisuEle.
            // The result is also written back to e.Handled.
            Boolean erl = e.Handled;

            if (erl == false)
            {
                switch (e.KeyCode)
                {
                    case Keys.P:
                        if (e.Control)
                        {
                            GMenuItemActionInfo mcinfo = new GMenuItemActionInfo(MenuItemActionBy.ByOnKeyDown);
                            mcinfo.ActionId = ActionId.AcIdShKCtrlP;
                            HandleMenuItemAction(null, mcinfo);
                        }
                        erl = true;
                        break;
                    case Keys.F5:
                        ReSize();
                        ReFresh(true);
                        erl = true;
                        break;
                    case Keys.F11:
                        SysMainWnd.UsePrimaryFocusPage();
                        erl = true;
                        break;
                    default:
                        erl = Workers.VisuEle.HandleKeyDown(e);
                        break;
                }
            }
            e.Handled = erl;
            return erl;
        }


        protected override GSysContextMenu LookupContextMenu()
        {
            // The base menu is fetched once and cached. Clearing ContextMenu stops the control
            // from showing that menu on its own, and ShowContextMenu shows it at the mouse
            // position.
            if (_contextMenu == null)
            {
                _contextMenu = base.LookupContextMenu() as GSysContextMenu;
                this.ContextMenu = null;
            }
            return _contextMenu;
        }

        /// return the current GView control
        protected virtual Control GetViewControl()
        {
            Control ctrl;

            // While docked the dock form is the visible surface, so its client size governs image
            // captures.
            if (this.DockForm == null)
                ctrl = this;
            else
                ctrl = this.DockForm;
            return ctrl;
        }
        

        /// update display settings with user preferred values
        protected virtual void RestoreDefaultProfile()
        {
            // Runs its load at most once per box; OnEnableChanged calls it on the first enable.
            if (_profileRestored == false)
            {
                _profileRestored = true;
                GPropsXmlFormat.LoadDefaultProfile(this);
            }
        }
        #endregion

        /// Visu asynchron, InvokeRequired, Synchron via SendMessage
        protected virtual unsafe void OnVisualizeEle(Object s, VisualizeEleEventArgs ea)
        {
            // Events that arrive before the native view exists are dropped; ExecVisuEle applies
            // the target and page filters on the UI thread.
            if (_View != null)
            {
                if (InvokeRequired)
                    Invoke(new VisuEleDlg(ExecVisuEle), new object[] { ea });
                else
                    ExecVisuEle(ea);
            }
        }
        
        protected void HideDialog()
        {
            if (InvokeRequired)
                Invoke(new MethodInvoker(ExecHideDialog));
            else
                ExecHideDialog();
        }


        #region private helpers
        private void NavigateGroups()
        {
            // Pushes the group navigation state and redraws; the state is left on the stack.
            PushState(Workers.NavGroups);
            ReFresh(false);
        }
        private void ShowContextMenu()
        {
            // A docked box first brings its tab page to the top so the menu appears over a visible
            // view. The mouse position is converted to client coordinates because the menu is
            // shown relative to this control.
            if (_contextMenu != null)
            {
                GSysDockForm form = _DockForm;
                if (form != null)
                    form.TabPage.MakeTopPage();
                Point p;
                p = Control.MousePosition;
                p = PointToClient(p);
                _contextMenu.Show(this, p);
            }
        }

        private unsafe void AddDelegates()
        {
            // The group tree feeds three handlers and the shape tree two, so either tree can
            // change the document or shape selection. Through these handlers the session and the
            // global dispatcher keep references to this box until RemoveDelegates detaches them.
            _shapeView.ShapeSelected += new ShapeSelectionHandler(WhenShapeSelected);
            _shapeView.DocumentSelected += new GDocumentHandler(WhenDocSelected);
            _groupView.GroupSelected += new GroupSelectionHandler(WhenGroupSelected);
            _groupView.DocumentSelected += new GDocumentHandler(WhenDocSelected);
            _groupView.ShapeSelected += new ShapeSelectionHandler(WhenShapeSelected);

            Session.DocumentRemoved += new GDocumentHandler(WhenDocRemoved);
            Session.DocumentChanged += new GDocumentHandler(WhenDocChanged);
            Module1.GetCadEvntDispatcher().VisualizeEle += new VisualizeEleEventHandler(OnVisualizeEle);
        }
        private unsafe void RemoveDelegates()
        {
            // Detaching with new delegate instances works because delegates compare equal when
            // their target and method match. The session and dispatcher handlers are detached even
            // when the trees are already null.
            if (_shapeView != null)
            {
                _shapeView.ShapeSelected -= new ShapeSelectionHandler(WhenShapeSelected);
                _shapeView.DocumentSelected -= new GDocumentHandler(WhenDocSelected);
                _shapeView.DisposeRefs();
            }
            if (_groupView != null)
            {
                _groupView.GroupSelected -= new GroupSelectionHandler(WhenGroupSelected);
                _groupView.DocumentSelected -= new GDocumentHandler(WhenDocSelected);
                _groupView.ShapeSelected -= new ShapeSelectionHandler(WhenShapeSelected);
                _groupView.DisposeRefs();
            }
            Session.DocumentRemoved -= new GDocumentHandler(WhenDocRemoved);
            Session.DocumentChanged -= new GDocumentHandler(WhenDocChanged);
            Module1.GetCadEvntDispatcher().VisualizeEle -= new VisualizeEleEventHandler(OnVisualizeEle);
        }

        private unsafe void AddDocuments(GQViewBox org)
        {

            // Each of org's documents goes through AddDoc, so documents already present are
            // skipped and each new one gets the current view properties.
            IEnumerator iter = org.Viewer.Documents.GetEnumerator();

            if (iter.MoveNext())
                do
                {
                    GPrsGroupedShape shape = iter.Current as GPrsGroupedShape;
                    AddDoc(shape.Doc);
                }
                while (iter.MoveNext() == true);
        }

        private unsafe void CopyObjToDoc()
        {
            OCAS.KOCAISConstructShape* shape;
            OCAS.KOCXDEDoc* doc;
            GViewer viewer = _Viewer;

            // Needs a selected document. When the points pool saves its geometry into that
            // document, the temporary shape is erased, the pool's geometry is cleared and the
            // document is shown again through AddShape. The viewer is switched back to
            // group-and-face selection and redrawn whether or not anything was saved.
            if (viewer.SelectedDoc != null)
            {
                doc = viewer.SelectedDoc.Doc;
                shape = _Viewer.QdsPtsPool.SaveGeoToDoc(doc);
                if (shape != null)
                {
                    Viewer.Erase((OCAS.KOCAISShape*)shape);
                    Viewer.QdsPtsPool.GeoShape = null;
                    AddShape(doc);
                }
                Viewer.SetActionSelectGroupsAndFaces();
                ReFresh(false);
            }
        }


        private void ShowSelectedGroup()
        {
            // Clears both the dock form title and P1Text.
            GSysDockForm df = _DockForm;

            if (df != null)
                df.Text = "";
            P1Text = "";
        }
        private unsafe void ShowSelectedGroup(KString* s)
        {
            // s must not be null. A non-empty string is read from c_pString through the
            // String(sbyte*) constructor, which stops at the first zero byte, and copied into the
            // dock form title and P1Text; a zero c_CurSize clears both.
            GSysDockForm df = _DockForm;

            if (df != null)
            {
                if (s->c_CurSize != 0)
                {
                    SByte* h = (SByte*)s->c_pString;

                    _DockForm.Text = new String(h);
                }
                else
                    df.Text = "";
            }
            if (s->c_CurSize != 0)
            {
                SByte* h = (SByte*)s->c_pString;

                P1Text = new String(h);
            }
            else
                P1Text = "";
        }

        private void FireChange(Int32 line, CCId code)
        {
            // Events carry this box's PageId, which ExecVisuEle uses to skip events the box raised
            // itself.
            RaiseVisualizeEle(this, new VisualizeEleEventArgs(PageId, null,
                                                                    line, code));
        }

        private unsafe void WhenDocChanged(Object source, OCAS.KOCXDEDoc* doc)
        {
            // A document change rebuilds the trees through UpdateGroups, on the UI thread.
            if (this.InvokeRequired)
                Invoke(new SimpleIntPtrDlg(UpdateGroupsInt), new object[] { (IntPtr)doc });
            else
                UpdateGroups(doc);
        }
        private unsafe void WhenDocRemoved(Object source, OCAS.KOCXDEDoc* doc)
        {
            // A document removed from the session is removed here through RemoveDoc, on the UI
            // thread.
            if (InvokeRequired)
                Invoke(new SimpleIntPtrDlg(RemoveDocInt), new object[] { (IntPtr)doc });
            else
                RemoveDoc(doc);
        }
        private unsafe void WhenGroupSelected(Object sender, OCAS.KOCGroup* group, Boolean apn)
        {
            // Only groups that belong to a composite are handled, and only in selection modes 10
            // to 12; a mode of 100 or more is lowered by 100 first. Example: mode 111 becomes 11
            // and is handled, while mode 13 is ignored. Without apn the old selection is dropped
            // first. If the group cannot be toggled directly, the composite is selected as a
            // subgroup and the toggle is tried again.
            if (group != null && group->c_Composite != null)
            {
                Boolean eval = false;
                GViewer viewer = _Viewer;
                Int32 typ = viewer.SelectionMode;
                if (typ >= 100)
                    typ -= 100;
                switch (typ)
                {
                    case 10:
                    case 11:
                    case 12:
                        eval = true;
                        break;
                }
                if (eval)
                {
                    if (apn == false)
                        viewer.Deselect();
                    if (viewer.AddOrRemoveSelected(group) == false)
                    {
                        OCAS.KOCCompositeGroup* compo = group->c_Composite;
                        if (viewer.SelectSubgroup((OCAS.KOCGroup*)compo))
                            viewer.AddOrRemoveSelected(group);
                    }
                    UpdateSelection();
                    ShapeSelChanged();
                    ReFresh(false);
                }
            }
        }
        private unsafe void SetProjection(Int32 m)
        {
            // The projection code goes to the native view unchanged; the full redraw runs even
            // when there is no view.
            OCAS.KView* v = _View;

            if (v != null)
                Module1.ViewSetProjection((OCAS.KOCView*)v, (UInt32)m);
            ReFresh(true);
        }
        private void ExecDisplayPtAry(GCadPntAry pts)
        {
            // The viewer's native context is set before drawing, as in ExecAddSecLines.
            Viewer.SetNativeContext();
            Viewer.VisuDisplayPtAry(pts);
            ReFresh(true);
        }
        private unsafe void ExecAddShape(OCAS.KOCXDEDoc* doc)
        {
            // Unlike AddDoc there is no ContainsDoc test: the trees are rebuilt only when the
            // document is already shown, the session copy is updated, and the viewer's grouped
            // shape is updated through UpdShape. A produced shape gets the view properties and the
            // view is fitted to all shapes. The state is popped before the resize and the full
            // redraw.
            if (doc != null && PushState(Workers.NeutralState))
            {
                UpdateGroups(doc);
                Session.UpdDoc(doc);
                GPrsGroupedShape shape = _Viewer.UpdShape(doc);
                if (shape != null)
                {
                    Workers.ViewProps.ApplyTo(shape);

                    Module1.ViewFitAll((OCAS.KOCView*)View);
                    UpdateDialogState();
                    UpdateState();
                }
                PopState();

                if (_viewInitialized)
                    ReSize();
                ReFresh(true);
            }
        }
        private unsafe void ExecAddSecLines(TopTools_SequenceOfShape* seqOfWires)
        {
            // The loaded wires are created in the native context, and the selection mode is
            // refreshed so they can be picked.
            Viewer.SetNativeContext();
            Viewer.CreateLoadedWires(seqOfWires);
            Viewer.UpdateSelectionMode(false);
            ReFresh(false);
        }
        private unsafe void ExecReSize()
        {
            // The native view is sized to this control's client rectangle, not to the dock form's.
            if (_View != null)
                Module1.ViewResize((OCAS.KOCView*)_View, ClientRectangle.Width, ClientRectangle.Height, false);
        }

        private void ExecReDrawGroups()
        {
            // Refreshes the selection mode with a true flag, the value ExecAddSecLines passes as
            // false, and then redraws.
            Viewer.UpdateSelectionMode(true);
            ReFresh(false);
        }
        private void ExecUpdateDialogPage()
        {
            // Only the current view may update the shared dialog page, so a background box cannot
            // overwrite it.
            if (CadTreeViews.CurrentView == this)
                DialogPage.UpdatePge(this, CurrentState);
        }
        private void ExecMakeTopDialogPage()
        {
            // The dialog page is brought to the top only for the current view and only when it is
            // not already on top.
            if (CadTreeViews.CurrentView == this
                && DialogPage != null
                && DialogPage.IsTopPage == false)
                DialogPage.MakeTopPage();
        }
        private void ExecHideDialog()
        {
            // Only the current view gives up that role; the dialog then shows the no-operation
            // state without a target.
            if (CadTreeViews.CurrentView == this)
            {
                CadTreeViews.CurrentView = null;
                if (Workers != null && Workers.NoOperation != null)
                    DialogPage.UpdatePge(null, Workers.NoOperation);
            }
        }

        private unsafe void ExecVisuEle(VisualizeEleEventArgs ea)
        {
            // Only the view the main window has marked for use takes part, and it ignores events
            // it raised itself (same page id), which avoids feedback loops.
            if (_View != null
                && _main.NPtViewToUse == this
                && ea.NotSamePId(PageId))
                Workers.VisuEle.DisplayEle(ea);
        }
        private void ExecRefreshEle()
        {
            Workers.VisuEle.RefreshEle();
        }
        private void ExecRefreshTmpPnts()
        {
            Workers.VisuEle.DisplayTmpPts();
        }

        /// called by Workers.ViewPropes after undo/redo of c_VisuEleChangeCmd
        /// runs through the debugger
        private void ExecActivateVisuEleWorker()
        {
            Workers.VisuEle.OnActivate();
        }
        private void ExecClearLayoutView()
        {
            Workers.ViewProps.ClearLayoutView();
        }
        private void ExecUpdateState()
        {
            // Tree context menus, main menu and dialog page are updated in that order.
            CadTreeViews.UpdateContextMenu();
            SysMainWnd.MainMenu.UpdateState(this);
            UpdateDialogState();
        }
        private void SetRevFrame(Boolean begin, Boolean end, Int32 x, Int32 y)
        {
            Int32 n;
            Int32 m;
            Int32 r;
            Int32 s;
            Color col;
            Rectangle rect;

            Int32 a, b;
            Color c;
            // Coordinates are converted to screen space because ControlPaint.DrawReversibleFrame
            // draws on the screen. Drawing the same rectangle twice restores the pixels, which is
            // how the old frame is erased. With begin set only the anchor is recorded; otherwise
            // the old frame is erased and then either a new one is drawn or, with end set,
            // tracking stops.
            Point p = new Point(x, y);
            Point pe = PointToScreen(p);

            if (begin)
            {
                _mouseX = pe.X;
                _mouseY = pe.Y;
            }
            else if (_mouseX >= 0)
            {
                if (_rect.IsEmpty == false)
                {
                    c = SystemColors.Control;
                    ControlPaint.DrawReversibleFrame(_rect, c, FrameStyle.Dashed);
                }
                if (end == false)
                {
                    // The frame starts at the smaller coordinates and takes absolute sizes, so a
                    // drag in any direction works. Example: anchor (200, 150) and current point
                    // (120, 180) give a frame at (120, 150), 80 wide and 30 high.
                    a = pe.X;
                    m = _mouseX;
                    m = (m < a) ? m : a;
                    b = pe.Y;
                    n = _mouseY;
                    n = (n < b) ? n : b;
                    s = Math.Abs(_mouseX - pe.X);
                    r = Math.Abs(_mouseY - pe.Y);
                    rect = new Rectangle(m, n, s, r);
                    _rect = rect;
                    if (_rect.IsEmpty == false)
                    {
                        col = SystemColors.Control;
                        ControlPaint.DrawReversibleFrame(_rect, col, FrameStyle.Dashed);
                    }
                }
                else
                {
                    // A negative _mouseX makes later calls without begin skip all drawing.
                    _mouseX = -1;
                    _rect = Rectangle.Empty;
                }
            }
        }
        protected override void Dispose(Boolean a)
        {
            // With a true argument the managed parts are released and the base disposes in the
            // finally; the return inside try skips the second block. With false only bisq runs
            // before the base call. In both cases the base Dispose runs even if the first step
            // throws.
            if (a)
            {
                try
                {
                    this.DisposeManaged();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            try
            {
                this.bisq();
                return;
            }
            finally
            {
                base.Dispose(false);
            }

        }
        #endregion

    }
}
