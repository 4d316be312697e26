/*
 * Implements a form designer surface whose controls are described by an XML design document, plus
 * small helpers for files, list view alignment and file dialogs. Mouse coordinates are passed with
 * the grid spacing through Module1.Multiple, turned into screen coordinates and handed to a
 * tracker list that selects, moves and frames controls. Arrow keys align, distribute or resize the
 * tracked controls. Cut, copy, paste and delete work through two buffers: one holding the marked
 * design nodes and one holding cloned XML elements. Design state is loaded from and written to XML
 * on the UI thread, and dropped .XML files are imported into the design tree.
 */
using System;

namespace GSys
{
    /// <summary>
    /// Base design page: owns the grid size shared by all pages, the tracker list, and the
    /// marked-item and paste buffers that the derived page fills and empties.
    /// </summary>
    public class GSysDesignPage : GSysDialogPage
    {
        /// <summary>
        /// Serialised design XML, written only by SaveToString; it stays null until the first save.
        /// </summary>
        private string _DesignedXmlS;
        /// <summary>
        /// Marked design nodes, refilled from the design data by GetAllMarkedItems before each copy
        /// or delete.
        /// </summary>
        private GRWLockedArrayList _MarkedItemsBuffer;
        /// <summary>
        /// Cloned XML elements waiting to be pasted; read through get_PasteItemAtn with 1-based
        /// positions.
        /// </summary>
        private System.Collections.ArrayList _PasteBuffer;
        /// <summary>
        /// Static, so every design page shares one grid; set to 10 by 10 in the static constructor.
        /// </summary>
        protected static System.Drawing.Size _Grid;
        /// <summary>
        /// Tracker list that frames the selected controls; it is created only by the derived page
        /// once the design document has been loaded.
        /// </summary>
        protected GTrackerList _Trackers;
        protected GSysTreeView _TreeView;
        protected GSysPropertyGrid _PropertyGrid;

        static GSysDesignPage()
        {
            InitStatic();
            return;
        }

        protected GSysDesignPage()
        {
            InitInst();
            return;
        }
        protected uint BufferedMarkedItems
        {
            get
            {
                return (uint) _MarkedItemsBuffer.Count;
            }
        }
        /// <summary>
        /// Reads a marked node by position, as an GXmlDsgData or null; CopyMarkedItems and
        /// DeleteMarkedItems pass 1-based positions straight to the buffer's indexer.
        /// </summary>
        protected GXmlDsgData get_BufferedMarkedItemAtn(uint n)
        {
            return _MarkedItemsBuffer[n] as GXmlDsgData;
        }
        protected bool MarkedItemsBufferEmpty
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                return BufferedMarkedItems == 0;
            }
        }
        /// <summary>
        /// Maps a 1-based position to the list's 0-based index, so n = 1 reads element 0 and n =
        /// ItemsToPaste reads the last one; n = 0 gives index -1 and throws.
        /// </summary>
        protected GXmlElement get_PasteItemAtn(uint n)
        {
            return _PasteBuffer[(int) n - 1] as GXmlElement;
        }
        protected int ItemsToPaste
        {
            get
            {
                return _PasteBuffer.Count;
            }
        }
        protected bool PasteEmpty
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                return ItemsToPaste == 0;
            }
        }
        protected uint TrackedControls
        {
            get
            {
                return _Trackers.TrackedControls;
            }
        }
        protected void MarkAllItems()
        {
            DsgData.MarkAllChildNodes();
            return;
        }
        protected void ClearMarkedItems()
        {
            _MarkedItemsBuffer.Clear();
            return;
        }
        protected void ClearPaste()
        {
            _PasteBuffer.Clear();
            return;
        }
        protected void AddToPaste(GXmlElement xml)
        {
            _PasteBuffer.Add(xml);
            return;
        }
        /// <summary>
        /// Order matters: Refresh repaints the grid and marks all frames as not drawn, and the
        /// tracker frames are painted afterwards so they appear on top.
        /// </summary>
        protected void RefreshAll()
        {
            Refresh();
            _Trackers.Paint();
            return;
        }
        /// <summary>
        /// With the left button held, the mouse drags the tracked controls, unless Ctrl is down or
        /// nothing is tracked, in which case it draws a selection box. With no button held, the
        /// tracker list picks the cursor shape for the current position.
        /// </summary>
        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs ea)
        {
            System.Drawing.Point spt = new System.Drawing.Point(ea.X, ea.Y);
            spt.X = Module1.Multiple(spt.X, GridDis);
            spt.Y = Module1.Multiple(spt.Y, GridDis);
            System.Drawing.Point fpt = PointToScreen(spt);
            System.Drawing.Point pt = fpt;
            uint nrc = TrackedControls;
            if (ea.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (!CtrlDown && nrc > 0)
                {
                    _Trackers.OnMouseDownMove(pt);
                    RefreshAll();
                }
                else
                {
                    _Trackers.DrawSelBox(pt);
                }
            }
            else
            {
                System.Windows.Forms.Cursor c = _Trackers.OnMouseMove(pt);
                // The cursor is assigned only when it differs, so plain mouse moves do not reset
                // it on every event.
                if (c != Cursor)
                {
                    Cursor = c;
                }
            }
            base.OnMouseMove(ea);
            return;
        }
        /// <summary>
        /// Gives the page focus first so key events reach it, then passes the grid-adjusted screen
        /// point and the Ctrl state to the trackers so they can select, add to the selection or
        /// start a drag.
        /// </summary>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs ea)
        {
            FocusInOnPage();
            System.Drawing.Point spt = new System.Drawing.Point(ea.X, ea.Y);
            spt.X = Module1.Multiple(spt.X, GridDis);
            spt.Y = Module1.Multiple(spt.Y, GridDis);
            System.Drawing.Point fpt = PointToScreen(spt);
            System.Drawing.Point pt = fpt;
            _Trackers.OnMouseDown(pt, CtrlDown);
            RefreshAll();
            return;
        }
        /// <summary>
        /// Ends a drag or selection box, updates the menu state, tells listeners which nodes are
        /// selected, repaints the page only when the trackers report a change, and always repaints
        /// the frames last.
        /// </summary>
        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs ea)
        {
            bool mup = _Trackers.OnMouseUp(CtrlDown);
            if (MainMenu != null)
            {
                MainMenu.UpdateState();
            }
            NodesSelectChanged();
            if (mup)
            {
                Refresh();
            }
            _Trackers.Paint();
            return;
        }
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs ea)
        {
            // The grid area is scaled from the primary screen size: width by 0x4b0/0x640 (1200/1600
            // = 3/4) and height by 0x384/0x4b0 (900/1200 = 3/4). For example 1600 x 1200 gives
            // 1200 x 900. Multiplying first keeps integer division from losing precision, until
            // the product overflows int.
            int wdt = Module1.PrimaryScreenWidth() * 0x4b0 / 0x640;
            int hgt = Module1.PrimaryScreenHeight() * 0x384 / 0x4b0;
            System.Drawing.Rectangle rct = new System.Drawing.Rectangle(0, 0, wdt, hgt);
            System.Drawing.Color clr = BackColor;
            // The grid is drawn at the scaled size whatever the client size is; each cell is
            // _Grid, so the default is a 10-pixel grid.
            System.Windows.Forms.ControlPaint.DrawGrid(ea.Graphics, rct, _Grid, clr);
            // The grid paint has erased any tracker frames, so they are marked as not drawn and a
            // later _Trackers.Paint redraws them.
            _Trackers.SetAllFramesNotDrawn();
            base.OnPaint(ea);
            return;
        }
        /// <summary>
        /// KeyChar 5 is the character Ctrl+E produces and 4 is Ctrl+D, so these keys enable or
        /// disable all controls. Handled is set first and put back to false in the default case, so
        /// only those two codes are consumed.
        /// </summary>
        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs ea)
        {
            if (!ea.Handled)
            {
                ea.Handled = true;
                switch ((int) ea.KeyChar)
                {
                    case 5:
                        {
                            EnableAllControls(true);
                            break;
                        }
                    case 4:
                        {
                            EnableAllControls(false);
                            break;
                        }
                    default:
                        {
                            ea.Handled = false;
                            break;
                        }
                }
            }
            base.OnKeyPress(ea);
            return;
        }
        /// <summary>
        /// Ctrl takes precedence over Shift. Left and Right with Ctrl both distribute horizontally,
        /// and Up and Down without a modifier both align vertically. With Shift, Left and Right
        /// shrink or widen to the minimum or maximum width, and Down and Up do the same for height.
        /// Only ShiftKey sets Handled; any key not listed here falls through to the base class.
        /// </summary>
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs ea)
        {
            if (!ea.Handled)
            {
                switch (ea.KeyCode)
                {
                    case System.Windows.Forms.Keys.ShiftKey:
                        {
                            ea.Handled = true;
                            break;
                        }
                    case System.Windows.Forms.Keys.Left:
                        {
                            if (CtrlDown)
                            {
                                _Trackers.DistributeHorizontal();
                            }
                            else if (ShiftDown)
                            {
                                _Trackers.AdjustWidthToMin();
                            }
                            else
                            {
                                _Trackers.AlignAtLeft();
                            }
                            RefreshAll();
                            break;
                        }
                    case System.Windows.Forms.Keys.Up:
                        {
                            if (CtrlDown)
                            {
                                _Trackers.DistributeVertical();
                            }
                            else if (ShiftDown)
                            {
                                _Trackers.AdjustHeightToMax();
                            }
                            else
                            {
                                _Trackers.AlignVertical();
                            }
                            RefreshAll();
                            break;
                        }
                    case System.Windows.Forms.Keys.Right:
                        {
                            if (CtrlDown)
                            {
                                _Trackers.DistributeHorizontal();
                            }
                            else if (ShiftDown)
                            {
                                _Trackers.AdjustWidthToMax();
                            }
                            else
                            {
                                _Trackers.AlignAtRight();
                            }
                            RefreshAll();
                            break;
                        }
                    case System.Windows.Forms.Keys.Down:
                        {
                            if (CtrlDown)
                            {
                                _Trackers.DistributeVertical();
                            }
                            else if (ShiftDown)
                            {
                                _Trackers.AdjustHeightToMin();
                            }
                            else
                            {
                                _Trackers.AlignVertical();
                            }
                            RefreshAll();
                            break;
                        }
                    case System.Windows.Forms.Keys.F5:
                        {
                            RefreshAll();
                            break;
                        }
                }
            }
            base.OnKeyDown(ea);
            return;
        }
        protected void SetActiveControl(GSysControl ctrl)
        {
            _Trackers.SetActiveControl(ctrl);
            return;
        }
        /// <summary>
        /// The buffer is cleared first so repeated calls do not pile up nodes from earlier
        /// selections.
        /// </summary>
        protected void GetAllMarkedItems()
        {
            _MarkedItemsBuffer.Clear();
            DsgData.FillMarkedItemsBuffer(0x7FFFFFFF, _MarkedItemsBuffer);
            return;
        }
        protected uint EnableAllControls([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            bool y)
        {
            return _Trackers.EnableAllControls(y);
        }
        /// <summary>
        /// Named children are removed and then added again before the deep format, so the saved
        /// string reflects the current design tree rather than stale entries.
        /// </summary>
        protected void SaveToString()
        {
            XmlDsgDoc.RemoveNamedChilds();
            XmlDsgDoc.AddNamedChilds();
            XmlDsgDoc.FormatDeep();
            _DesignedXmlS = XmlDsgDoc.SaveToString();
            return;
        }

        /// <summary>
        /// Removes the tab pages of the tree view and the property grid by their page ids before
        /// the base removes this page; both fields must be set by then, because InitInst leaves
        /// them null.
        /// </summary>
        public override void BeforeDeletePage()
        {
            int pid = _TreeView.PId;
            SysMainWnd.DeleteTabPage(pid);
            int pgi = _PropertyGrid.PId;
            SysMainWnd.DeleteTabPage(pgi);
            base.BeforeDeletePage();
            return;
        }
        public virtual void NodesSelectChanged()
        {
        }
        /// <summary>
        /// Grid spacing used for both X and Y; only the grid width is read, so a non-square grid
        /// would snap both axes to the width.
        /// </summary>
        public static int GridDis
        {
            get
            {
                return _Grid.Width;
            }
        }
        public string DesignedXmlS
        {
            get
            {
                return _DesignedXmlS;
            }
        }
        public override ActionCode this[ActionId i]
        {
            get
            {
                return base[i];
            }
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool HandleMenuItemAction(GSysMenuItem mi, GMenuItemActionInfo ai)
        {
            return base.HandleMenuItemAction(mi, ai);
        }
        /// <summary>
        /// AllowDrop is needed for the page to receive the drag-and-drop events that DoOnDragDrop
        /// handles.
        /// </summary>
        private void InitInst()
        {
            AllowDrop = true;
            _TreeView = null;
            _PropertyGrid = null;
            _MarkedItemsBuffer = new GRWLockedArrayList();
            _PasteBuffer = new System.Collections.ArrayList();
            return;
        }
        private static void InitStatic()
        {
            _Grid.Width = 10;
            _Grid.Height = 10;
            return;
        }
    }
}

namespace GDef
{
    /// <summary>
    /// Concrete design page: loads the dialog XML, wires the tree view and property grid, carries
    /// out the clipboard actions and reports selection changes through NodesSelected.
    /// </summary>
    public class GDesignPage : GSys.GSysDesignPage, GSys.IDragDropDestination
    {
        private __Delegate_NodesSelected _NodesSelected;
        /// <summary>
        /// Loads the page from the XML string; see InitInst for the fallback when the string does
        /// not load.
        /// </summary>
        public GDesignPage(string xmls)
        {
            _NodesSelected = null;
            InitInst(xmls);
        }
        public GTreeView TreeView
        {
            get
            {
                return _TreeView as GTreeView;
            }
        }
        public override bool IsDragDropDestination
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Must be called before a tree view selection or BeforeDeletePage uses the property grid.
        /// </summary>
        public void InitPropGrid(GSys.GSysPropertyGrid pgr)
        {
            _PropertyGrid = pgr;
            return;
        }
        /// <summary>
        /// Ignores events this page raised itself (same PId) and empty paths. Otherwise it takes
        /// the path entry at position 1, shows its control's base control in the property grid and
        /// makes it the active tracked control.
        /// </summary>
        public void OnTreeViewSelectChanged(object sender, GSys.TreeViewSelectChangeEventArgs ea)
        {
            if (ea.NotSamePId(PId) && !ea._PathBuffer.Empty)
            {
                GSys.GSysControl tilcs = (ea._PathBuffer[1] as GSys.GXmlDsgData).GSysCtrl;
                if (tilcs != null)
                {
                    _PropertyGrid.SelectedObject = tilcs.BaseCtrl;
                    SetActiveControl(tilcs);
                    Refresh();
                }
            }
            return;
        }
        public void OnTreeViewMenuItemAction(object sender, GSys.TreeViewMenuItemActionEventArgs ea)
        {
            HandleMenuItemAction(null, ea.ActionInfo);
            return;
        }
        /// <summary>
        /// Design state must change on the UI thread; Invoke runs the load there and blocks the
        /// calling thread until it finishes.
        /// </summary>
        public override void StateFromXmlDoc(GSys.GXmlElement inxml)
        {
            if (InvokeRequired)
            {
                Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc), new object[]
                    {
                        inxml
                    });
            }
            else
            {
                ExecStateFromXmlDoc(inxml);
            }
            return;
        }
        /// <summary>
        /// Same thread marshalling as StateFromXmlDoc, carrying the number format as a second
        /// argument.
        /// </summary>
        public override void StateToXmlDoc(GSys.GXmlElement inxml, GSys.NumberFormat fmt)
        {
            if (InvokeRequired)
            {
                Invoke(new GXmlEFormatDlg(InvExecStateToXmlDoc), new object[]
                    {
                        inxml,
                        fmt
                    });
            }
            else
            {
                ExecStateToXmlDoc(inxml, fmt);
            }
            return;
        }
        protected void InvExecStateFromXmlDoc(GSys.GXmlElement inxml)
        {
            ExecStateFromXmlDoc(inxml);
            return;
        }
        public override void ExecStateFromXmlDoc(GSys.GXmlElement inxml)
        {
            DsgData.StateFromXmlDoc(inxml);
            return;
        }
        protected void InvExecStateToXmlDoc(GSys.GXmlElement inxml, GSys.NumberFormat fmt)
        {
            ExecStateToXmlDoc(inxml, fmt);
            return;
        }
        public override void ExecStateToXmlDoc(GSys.GXmlElement inxml, GSys.NumberFormat fmt)
        {
            DsgData.StateToXmlDoc(inxml, fmt);
            return;
        }
        /// <summary>
        /// Applies the XML to the page's own control rather than to the design data, unlike
        /// ExecStateFromXmlDoc.
        /// </summary>
        protected void ExecApplyCtxMnu(GSys.GXmlElement inxml)
        {
            GSysCtrl.StateFromXmlDoc(inxml);
            return;
        }
        /// <summary>
        /// Calls the Exec method directly without marshalling, so it must be called on the UI
        /// thread.
        /// </summary>
        public void SetXmlState(GSys.GXmlElement inxml)
        {
            ExecStateFromXmlDoc(inxml);
            return;
        }
        public void FmtXmlState(GSys.GXmlElement inxml, GSys.NumberFormat fmt)
        {
            ExecStateToXmlDoc(inxml, fmt);
            return;
        }
        /// <summary>
        /// A null or empty string, or one that does not parse into an element, is ignored;
        /// otherwise the element is applied on the UI thread.
        /// </summary>
        public void ApplyCtxMnu(string xmlstr)
        {
            if (xmlstr != null && xmlstr.Length > 0)
            {
                GSys.GXmlElement inxml = GSys.GXmlElement.TopFromString(xmlstr);
                if (inxml != null)
                {
                    if (InvokeRequired)
                    {
                        Invoke(new SimpleGXmlEDlg(ExecApplyCtxMnu), new object[]
                            {
                                inxml
                            });
                    }
                    else
                    {
                        ExecApplyCtxMnu(inxml);
                    }
                }
            }
        }
        /// <summary>
        /// Cut, Copy and Delete are enabled only while items are marked, Paste only while the paste
        /// buffer holds something, and Save and Select All always; other actions are left to the
        /// base page.
        /// </summary>
        public override GSys.ActionCode this[GSys.ActionId i]
        {
            get
            {
                switch (i)
                {
                    case GSys.ActionId.AcIdCut:
                        {
                            return MarkedItems != 0 ? GSys.ActionCode.AcCodeEnb : GSys.ActionCode.AcCodeDsb;
                        }
                    case GSys.ActionId.AcIdCopy:
                        {
                            return MarkedItems != 0 ? GSys.ActionCode.AcCodeEnb : GSys.ActionCode.AcCodeDsb;
                        }
                    case GSys.ActionId.AcIdPaste:
                        {
                            return PasteEmpty ? GSys.ActionCode.AcCodeDsb : GSys.ActionCode.AcCodeEnb;
                        }
                    case GSys.ActionId.AcIdDelete:
                        {
                            return MarkedItems != 0 ? GSys.ActionCode.AcCodeEnb : GSys.ActionCode.AcCodeDsb;
                        }
                    case GSys.ActionId.AcIdSave:
                        {
                            return GSys.ActionCode.AcCodeEnb;
                        }
                    case GSys.ActionId.AcIdSelectAll:
                        {
                            return GSys.ActionCode.AcCodeEnb;
                        }
                }
                return base[i];
            }
        }
        /// <summary>
        /// The Shift state is read once, before any action runs, and passed to the copy. Actions
        /// handled here return true; Save also forwards to the base and returns its answer, and
        /// unknown actions go only to the base.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool HandleMenuItemAction(GSys.GSysMenuItem mi, GSys.GMenuItemActionInfo ai)
        {
            bool pasc = ShiftDown;
            switch (ai.ActionId)
            {
                case GSys.ActionId.AcIdCut:
                    {
                        // Cut is copy then delete, in that order; delete clears the paste buffer
                        // first, so what was just copied is kept aside and put back after the delete.
                        CopyMarkedItems(pasc);
                        System.Collections.ArrayList cut = new System.Collections.ArrayList();
                        // For example, after copying 3 items this reads positions 1 to 3, which
                        // are list indexes 0 to 2.
                        for (uint i = 1; i <= (uint) ItemsToPaste; i++)
                        {
                            cut.Add(get_PasteItemAtn(i));
                        }
                        DeleteMarkedItems();
                        foreach (GSys.GXmlElement ins in cut)
                        {
                            AddToPaste(ins);
                        }
                        break;
                    }
                case GSys.ActionId.AcIdCopy:
                    {
                        CopyMarkedItems(pasc);
                        break;
                    }
                case GSys.ActionId.AcIdPaste:
                    {
                        Paste();
                        break;
                    }
                case GSys.ActionId.AcIdDelete:
                    {
                        DeleteMarkedItems();
                        break;
                    }
                case GSys.ActionId.AcIdSave:
                    {
                        SaveToString();
                        return base.HandleMenuItemAction(mi, ai);
                    }
                case GSys.ActionId.AcIdSelectAll:
                    {
                        SelectAllItems();
                        break;
                    }
                default:
                    {
                        return base.HandleMenuItemAction(mi, ai);
                    }
            }
            return true;
        }
        /// <summary>
        /// Builds the event from the marked trackers, read at positions 1 to trc. With nothing
        /// tracked, _ObjectList is not assigned here, and the event is still raised so listeners
        /// can clear their selection.
        /// </summary>
        public override void NodesSelectChanged()
        {
            uint trc = TrackedControls;
            GSys.NodesSelectEventArgs buflist = new GSys.NodesSelectEventArgs(PId);
            if (trc > 0)
            {
                buflist._ObjectList = new System.Collections.ArrayList((int)trc);
                for (uint i = 1; i <= trc; i++)
                {
                    GSys.GSysControl ctrl = _Trackers.GetMarkedTrackerAt((int) i).GSysCtrl;
                    buflist._ObjectList.Add(ctrl);
                }
            }
            raise_NodesSelected(this, buflist);
            return;
        }
        /// <summary>
        /// Marks every node in the design data, then tracks every control, so the trackers and the
        /// tree agree before listeners are told and the page repaints.
        /// </summary>
        public void SelectAllItems()
        {
            MarkAllItems();
            _Trackers.TrackAll();
            NodesSelectChanged();
            Refresh();
            return;
        }
        /// <summary>
        /// Replaces the paste buffer with clones of the marked nodes, each formatted before it is
        /// cloned, and returns how many were copied. With nothing marked, it returns 0 and leaves
        /// the buffer empty.
        /// </summary>
        public uint CopyMarkedItems([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            bool apn)
        {
            ClearPaste();
            GetAllMarkedItems();
            uint nto = BufferedMarkedItems;
            for (uint i = 1; i <= nto; i++)
            {
                GSys.GXmlDsgData dsg = get_BufferedMarkedItemAtn(i);
                dsg.Format();
                GSys.GXmlElement ins = dsg.CloneXmlDeep();
                AddToPaste(ins);
            }
            return nto;
        }
        public uint DeleteMarkedItems()
        {
            // Delete also empties the paste buffer, so after a delete the Paste menu entry
            // reports disabled until the next copy.
            ClearPaste();
            GetAllMarkedItems();
            uint nto = BufferedMarkedItems;
            // Walks from the last marked item back to the first. For each one, the control's
            // tracker is removed before its design data, and the selection is cleared only after
            // all items are gone.
            for (var i = (int) nto; i >= 1; i--)
            {
                GSys.GXmlDsgData dsg = get_BufferedMarkedItemAtn((uint) i);
                GSys.GSysControl ctrl = dsg.GSysCtrl;
                _Trackers.Remove(ctrl);
                dsg.RemoveDesignData();
            }
            _Trackers.ClearSelected();
            TreeView.VerifyNodes();
            Refresh();
            return nto;
        }
        /// <summary>
        /// Clones each buffered element again before pasting, so the buffer keeps its own elements
        /// and the same content can be pasted any number of times. The trackers and tree nodes are
        /// then rebuilt from the target node.
        /// </summary>
        public void Paste()
        {
            GSys.GXmlDsgData pst = PasteDst();
            if (pst != null)
            {
                uint nto = (uint) ItemsToPaste;
                for (uint i = 1; i <= nto; i++)
                {
                    GSys.GXmlElement ins = get_PasteItemAtn(i).CloneDeep();
                    pst.Paste(ins);
                }
            }
            _Trackers.EnterControls(pst);
            TreeView.VerifyNodes();
            Refresh();
            return;
        }
        /// <summary>
        /// Chooses where pasted or dropped items go: the first marked node when it can hold
        /// children, otherwise the root design data. For example, a marked group box would receive
        /// the paste, but a marked leaf button would send it to the root.
        /// </summary>
        public GSys.GXmlDsgData PasteDst()
        {
            GSys.GXmlDsgData pst = DsgData;
            GSys.GXmlDsgData fst = FirstItemMarked;
            if (fst != null && !fst.IsLeaf)
            {
                pst = fst;
            }
            return pst;
        }
        /// <summary>
        /// Rebuilds the trackers for the given node's controls and brings the tree view nodes back
        /// in line with the design data.
        /// </summary>
        public void UpdDsgPage(GSys.GXmlDsgData dst)
        {
            _Trackers.EnterControls(dst);
            TreeView.VerifyNodes();
            return;
        }
        public void InitDsgData()
        {
            UpdDsgPage(DsgData);
        }
        /// <summary>
        /// Accepts a drag only when its first item is a file whose extension matches ".XML".
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool ValidDragDropSource(System.Windows.Forms.DragEventArgs ea, GSys.IDragDropSource dds)
        {
            GSys.GDirectories fil = GetFirstFileToDrop(dds);
            return fil != null && fil.ExtensionIs(".XML");
        }
        /// <summary>
        /// Returns true only when at least one dropped file was imported. The trackers and tree are
        /// rebuilt after every dropped item, even items that are not files.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool DoOnDragDrop(System.Windows.Forms.DragEventArgs ea)
        {
            bool rtc = false;
            GSys.IDragDropSource dds = GetValidDragDropSource(ea);
            if (GetFirstFileToDrop(dds) != null)
            {
                uint kba = (uint) (int) ea.AllowedEffect;
                // KeyState bit 8 is the Ctrl key. Without Ctrl, the Copy bit (1) is cleared from
                // the allowed effects; for example, AllowedEffect Copy|Move = 3 becomes 2 and the
                // Move branch runs, while with Ctrl it stays 3 and the file is pasted.
                if ((ea.KeyState & 8) == 0)
                {
                    kba = kba & 0xFFFFFFFE;
                }
                uint nit = (uint) dds.ItemsToDrop;
                if (nit > 0)
                {
                    GSys.GXmlDsgData dst = PasteDst();
                    // Source items are read at 1-based positions, from 1 to ItemsToDrop.
                    for (uint i = 1; i <= nit; i++)
                    {
                        GSys.GDirectories fil = dds[i] as GSys.GDirectories;
                        if (fil != null)
                        {
                            GSys.GSysString fln = new GSys.GSysString(fil.FullPath);
                            GSys.GXmlElement ins = XmlDsgDoc.ImportTopFromFile(fln);
                            if (ins != null)
                            {
                                rtc = true;
                                if ((kba & 1) != 0)
                                {
                                    dst.PasteTop(ins);
                                }
                                else if ((kba & 2) != 0)
                                {
                                    GSys.GXmlElement.TopKwdFromXml(ins, "Dialog");
                                }
                            }
                        }
                        _Trackers.EnterControls(dst);
                        TreeView.VerifyNodes();
                    }
                }
            }
            return rtc;
        }
        /// <summary>
        /// Returns null when there is no source or when its first item is not a GDirectories.
        /// </summary>
        public GSys.GDirectories GetFirstFileToDrop(GSys.IDragDropSource dds)
        {
            GSys.GDirectories fil = null;
            if (dds != null)
            {
                fil = dds.FirstItemToDrop as GSys.GDirectories;
            }
            return fil;
        }
        /// <summary>
        /// If the string loads, the "Dialog" element is looked up under the true root; if it does
        /// not load, a fresh root is made. In either case a missing "Dialog" element is created and
        /// appended. The state is then read from the page root, and only after that is the tracker
        /// list built over the document's control.
        /// </summary>
        private void InitInst(string xmls)
        {
            _DsgDoc = new GSys.GXmlDsgDocument(this);
            GSys.GXmlElement dpg = null;
            GSys.GXmlElement rut;
            if (_DsgDoc.LoadDialogPage(xmls))
            {
                rut = _DsgDoc.TrueRoot;
                dpg = rut.FindNamedXmlEle("Dialog");
            }
            else
            {
                _DsgDoc.InitRoot();
                rut = _DsgDoc.TrueRoot;
            }
            if (dpg == null)
            {
                dpg = new GSys.GXmlElement(_DsgDoc.Doc, "Dialog");
                rut.AppendChild(dpg);
            }
            ExecStateFromXmlDoc(_DsgDoc.PageRoot);
            _Trackers = new GSys.GTrackerList(_DsgDoc.GSysCtrl);
            return;
        }
        /// <summary>
        /// The accessors are Synchronized, so adding and removing handlers lock this instance.
        /// </summary>
        public event __Delegate_NodesSelected NodesSelected
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                _NodesSelected = (__Delegate_NodesSelected) System.Delegate.Combine(_NodesSelected, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                _NodesSelected = (__Delegate_NodesSelected) System.Delegate.Remove(_NodesSelected, value);
            }
        }
        /// <summary>
        /// Also locks this instance, so handlers run while the lock is held; a handler that waits
        /// on another thread which in turn needs this lock will block.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        protected void raise_NodesSelected(object i1, GSys.NodesSelectEventArgs i2)
        {
            if (_NodesSelected != null)
            {
                _NodesSelected(i1, i2);
            }
        }
        public delegate void __Delegate_NodesSelected(object sender, GSys.NodesSelectEventArgs ea);
    }
}

namespace GSys
{
    /// <summary>
    /// Simple test control that only paints a light green panel.
    /// </summary>
    public class GSysTestPage : GSysSWFControl
    {
        public GSysTestPage()
        {
            InitInst();
            return;
        }
        /// <summary>
        /// Fills the client area inset by 5 pixels on each side; for example, a 100 by 50 client
        /// area gives a fill at (5, 5) of size 90 by 40. base.OnPaint is not called, so Paint event
        /// handlers are not raised.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs ea)
        {
            System.Drawing.Rectangle cre = ClientRectangle;
            System.Drawing.Rectangle rdr = cre;
            rdr.X += 5;
            rdr.Y += 5;
            rdr.Width -= 10;
            rdr.Height -= 10;
            ea.Graphics.FillRectangle(System.Drawing.Brushes.LightGreen, rdr);
            return;
        }
        protected void InitInst()
        {
            Focus();
            return;
        }
    }
}

namespace GDef
{
    public class GIOTraceLog : GSys.GSysIOTraceLog
    {
        public GIOTraceLog() : base()
        {
        }
    }
    public class GSaveFileDialog : GSys.GSysSaveFileDialog
    {
        public GSaveFileDialog(string inidir) : base(inidir)
        {
        }
        public GSaveFileDialog() : base()
        {
        }
    }
}

namespace GSys
{
    /// <summary>
    /// Turns a keyword string into a ListViewAlignment through the index in _kwds.
    /// </summary>
    internal class GListViewAlignment
    {
        enum IdKwd
        {
            IdTop = 4,
            IdSnapToGrid = 3,
            IdLeft = 2,
            IdDefault = 1,
        }

        private static GIdxString _kwds;
        /// <summary>
        /// XmlTrim is called on the caller's string object before the lookup. Indexes 1 to 4 map to
        /// Default, Left, SnapToGrid and Top; any other index, including 0, returns Default.
        /// </summary>
        public static System.Windows.Forms.ListViewAlignment ViewAln(GSysString s)
        {
            s.XmlTrim();
            System.Windows.Forms.ListViewAlignment rtc = System.Windows.Forms.ListViewAlignment.Default;
            switch ((int)_kwds.Index(s))
            {
                case (int) IdKwd.IdDefault:
                    {
                        rtc = System.Windows.Forms.ListViewAlignment.Default;
                        break;
                    }
                case (int) IdKwd.IdLeft:
                    {
                        rtc = System.Windows.Forms.ListViewAlignment.Left;
                        break;
                    }
                case (int) IdKwd.IdSnapToGrid:
                    {
                        rtc = System.Windows.Forms.ListViewAlignment.SnapToGrid;
                        break;
                    }
                case (int) IdKwd.IdTop:
                    {
                        rtc = System.Windows.Forms.ListViewAlignment.Top;
                        break;
                    }
            }
            return rtc;
        }
    }
}

namespace GDef
{
    public class GOpenFileDialog : GSys.GSysOpenFileDialog
    {
        public GOpenFileDialog(string inidir) : base(inidir)
        {
        }
        public GOpenFileDialog() : base()
        {
        }
    }
}

namespace GSys
{
    /// <summary>
    /// Wraps a FileInfo and its FileStream, opened in the stored mode, with helpers for size, end
    /// of file and position; the Set methods return this so they can be chained before Open.
    /// </summary>
    internal class GFile : GState
    {
        private static GIdxString _UOpnCodes;
        private System.IO.FileInfo _File;
        private System.IO.FileStream _Stream;
        private bool CloseByDestructor;
        private bool DeleteAfterClose;
        private GFOpnMod omode;
        /// <summary>
        /// Sets read-only mode before opening, because Open picks the stream kind from omode.
        /// </summary>
        public GFile(GSysString filnam)
        {
            SetMode(GFOpnMod.RdO);
            Open(filnam);
            return;
        }
        public GFile()
        {
        }

        public enum UOpnCode
        {
            NEW = 6,
            RPL = 5,
            CAP = 4,
            APN = 3,
            UNK = 2,
            OLD = 1,
            NON = 0,
        }

        public static uint FileIdLen()
        {
            return 15;
        }
        /// <summary>
        /// Casts the index from _UOpnCodes straight to the enum, so an index of 0 gives NON and 6
        /// gives NEW.
        /// </summary>
        public static UOpnCode UCode(GSysString s)
        {
            return (UOpnCode) _UOpnCodes.Index(s);
        }
        /// <summary>
        /// Sets the stream to null after disposing it, so a second Close does nothing.
        /// </summary>
        public void Close()
        {
            if (_Stream != null)
            {
                _Stream.Dispose();
                _Stream = null;
            }
        }
        public GFile SetCloseByDestructor([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            bool b)
        {
            CloseByDestructor = b;
            return this;
        }
        public GFile SetDeleteAfterClose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            bool b)
        {
            DeleteAfterClose = b;
            return this;
        }
        public GFile SetMode(GFOpnMod m)
        {
            omode = m;
            return this;
        }
        public GFOpnMod Mode()
        {
            return omode;
        }
        /// <summary>
        /// RdO opens for reading; RdW opens or creates the file with FileInfo.Open, which gives
        /// read and write access; WrF throws if the file already exists; WrO throws if it does not.
        /// Any other mode goes to Module1.xbe and leaves _Stream unchanged.
        /// </summary>
        public unsafe void Open(GSysString FilNam)
        {
            _File = new System.IO.FileInfo(FilNam.Value);
            switch (omode)
            {
                case GFOpnMod.RdO:
                    {
                        _Stream = _File.OpenRead();
                        break;
                    }
                case GFOpnMod.RdW:
                    {
                        _Stream = _File.Open(System.IO.FileMode.OpenOrCreate);
                        break;
                    }
                case GFOpnMod.WrF:
                    {
                        _Stream = _File.Open(System.IO.FileMode.CreateNew);
                        break;
                    }
                case GFOpnMod.WrO:
                    {
                        _Stream = _File.Open(System.IO.FileMode.Open);
                        break;
                    }
                default:
                    {
                        Module1.xbe(0xE001, -9998, 0);
                        break;
                    }
            }
            return;
        }
        public GSysString GetFileName()
        {
            return null;
        }
        /// <summary>
        /// Refresh is needed because FileInfo caches Length; without it, bytes written through the
        /// stream would not show. The long length is cast to uint.
        /// </summary>
        public uint Size()
        {
            _File.Refresh();
            return (uint) _File.Length;
        }
        /// <summary>
        /// Only grows the file: a newsize of 0, or one not larger than the current size, is
        /// ignored. For example, size 100 with newsize 200 sets the length to 200, while newsize 50
        /// does nothing.
        /// </summary>
        public void Xtd(uint newsize)
        {
            if (newsize != 0)
            {
                if (Size() < newsize)
                {
                    SetNewEoF(newsize);
                }
            }
            return;
        }
        /// <summary>
        /// Sets the stream length directly, so it can truncate as well as extend.
        /// </summary>
        public void SetNewEoF(uint newend)
        {
            _Stream.SetLength((long) newend);
            return;
        }
        public void MoveFilePtrTo(uint pos)
        {
            _Stream.Position = (long) pos;
            return;
        }
        public void MoveFilePtrToBgn()
        {
            MoveFilePtrTo(0);
            return;
        }
        public void MoveFilePtrToEoF()
        {
            // Size() puts the position at the end of the file.
            uint pos = Size();
            MoveFilePtrTo(pos);
            return;
        }
        /// <summary>
        /// Returns the current size either way; a file smaller than bytes only records error 1
        /// through SetError and does not throw.
        /// </summary>
        public uint CheckMinFileSize(uint bytes)
        {
            uint rtc = Size();
            if (rtc < bytes)
            {
                SetError(1);
            }
            return rtc;
        }
        private unsafe void OpenFile(KString* FilNam)
        {
            return;
        }
    }
}

namespace GSys
{
    /// <summary>
    /// Holds a device name and three image list indices used for its tree display.
    /// </summary>
    public class GSysDiskDev
    {
        private int[] _ImgIndices;
        private string _DevName;
        private System.Collections.ArrayList _DevNames;
        /// <summary>
        /// Slot 0 is the normal image, slot 1 the expanded image and slot 2 the selected image; the
        /// array must hold at least three entries.
        /// </summary>
        public int ImageIndex
        {
            get
            {
                return _ImgIndices[0];
            }
        }
        public int XpandedImageIndex
        {
            get
            {
                return _ImgIndices[1];
            }
        }
        public int SelectedImageIndex
        {
            get
            {
                return _ImgIndices[2];
            }
        }
        public string Text
        {
            get
            {
                return _DevName;
            }
        }
    }
}


namespace GSys
{
    public class GSysToolBoxItem : GSysListViewItem
    {
    public GSysToolBoxItem()
        {
        }
        public GSysToolBoxItem(System.Xml.XmlElement xmle, GSysToolBox tb)
        {
            
        }
    }
}
