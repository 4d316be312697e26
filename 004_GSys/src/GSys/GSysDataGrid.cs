/*
 * Base for the application's data grids, layering a 1-based data buffer and a data view over the
 * WinForms DataGrid. When the parent provides a tab page, page queries and commands are forwarded
 * to it. Keyboard control characters drive select-all, copy, cut, delete and paste through the
 * buffer's paste and delete lists under its write lock. Drag handlers turn a source grid into Copy
 * or Move effects and, on drop, clone or relocate the selected rows before refreshing the view.
 * State is read from XML attributes and child elements through a static property table built from
 * the IdProp and IdAttr names.
 */
namespace GSys {
   using System;
   using System.Data;
   using System.ComponentModel;
   using System.Reflection;
   using System.Windows.Forms;
   using System.Xml;
   using System.Runtime.InteropServices;
   using CyveRio;
   using GDef;
   
   [DefaultMember("Item")]
   public abstract class GSysDataGrid : DataGrid, IHasPId, IXmlFormatted {
      /// <summary>
      /// Shared by every instance of this class; filled once by the static constructor from the
      /// enum names.
      /// </summary>
      static GXmlEnumProps _Props;
      GEvent _ResumeEvent;
      XmlFormatter _XmlFmtr;
      protected int pageId;
      protected int _TabOrder;
      protected Type _TypeOfItems;
      protected System.Collections.ArrayList _ColHeaders;
      /// <summary>
      /// EventsEnabled reports true only while both this flag and _StillValid are set; its setter
      /// changes only this one.
      /// </summary>
      protected bool _EventsEnabled;
      protected bool _StillValid;

      static GSysDataGrid() {
         InitStatic();
      }
      public GSysDataGrid() {
         // If InitInst throws, ok stays false and the finally block disposes the control before
         // the exception escapes.
         bool ok = false;
         try {
            InitInst();
            ok = true;
         }
         finally {
            if (!ok) {
               this.Dispose(true);
            }
         }
      }

      public static bool AltDown {
         [return: MarshalAs(UnmanagedType.U1)]
         get {
            // ModifierKeys carries Keys.Alt in bit 18 (0x40000); CtrlDown and ShiftDown test bits
            // 17 and 16 the same way, so several can be true at once.
            return ((int)ModifierKeys & (1 << 18)) != 0;
         }
      }
      public static bool CtrlDown {
         [return: MarshalAs(UnmanagedType.U1)]
         get {
            return ((int)ModifierKeys & (1 << 17)) != 0;
         }
      }
      public static bool ShiftDown {
         [return: MarshalAs(UnmanagedType.U1)]
         get {
            return ((int)ModifierKeys & (1 << 16)) != 0;
         }
      }
      public static bool NoModifiers {
         [return: MarshalAs(UnmanagedType.U1)]
         get {
            // True only when no modifier at all is held, since it compares the whole value rather
            // than one bit.
            return (ModifierKeys == Keys.None);
         }
      }

      public GSysMainWindow SysMainWnd {
         get {
            return Module1.GetGuis().MainUIForm;
         }
      }
      public GSysDataView DView {
         get {
            // Null when DataSource is not a GSysDataView; the members below that read through
            // DView rely on such a view being set.
            return this.DataSource as GSysDataView;
         }
      }
      public Type TypeOfItems { 
         get {
            return DView.TypeOfItems;
         }
         set {
            DView.TypeOfItems = value;
         }
      }
      public virtual uint NumOfRows {
         // Counts rows of the view's DataTable, not of the buffer; RemoveSelectedItems keeps the
         // two in step.
         get { return (uint)DataTableRows.Count; }
      }
      public DataRowCollection DataTableRows {
         get {
            return this.DView.DataTableRows;
         }
      }
      public GSysDataBuffer DataBuffer {
         get {
            return DView.DataBuffer;
         }
      }
      public virtual uint SelectedItems {
         get {
            return GetSelectedItems();
         }
      }
      public GSysTabPage HostTabPage {
         get {
            // Only a parent implementing ITabPageRef makes the grid embedded; the members from
            // here through UpdContainerHeader fall back to false, null or NotInIdx, or do nothing,
            // when HostTabPage is null.
            ITabPageRef cntrl = this.Parent as ITabPageRef;
            return (cntrl == null)? null: cntrl.TabPage;
         }
      }
      public virtual bool IsEmbedded {
         [return: MarshalAs(UnmanagedType.U1)]
         get {
            return (HostTabPage != null);
         }
      }
      public GSysFloatContainer Container {
         get {
            return (IsEmbedded)? HostTabPage.Cntnr: null;
         }
      }
      public virtual bool IsInContainer  {
         [return: MarshalAs(UnmanagedType.U1)]
         get {
            return IsEmbedded && HostTabPage.IsInContainer;
         }
      }
      public virtual ContainerIndex ContainerIndex {
         get {
            return (IsEmbedded)? HostTabPage.ContainerIndex: ContainerIndex.NotInIdx;
         }
      }
      public virtual bool IsSelectedPage {
         [return: MarshalAs(UnmanagedType.U1)]
         get {
            return IsEmbedded && HostTabPage.IsSelectedPage;
         }
      }
      public virtual bool IsTopPage {
         [return: MarshalAs(UnmanagedType.U1)]
         get {
            return IsEmbedded && HostTabPage.IsTopPage;
         }
      }
      public virtual bool IsHidden {
         [return: MarshalAs(UnmanagedType.U1)]
         get {
            return IsEmbedded && HostTabPage.IsHidden;
         }
      }
      public virtual bool WaitingForUser {
         [return: MarshalAs(UnmanagedType.U1)]
         get {
            return IsEmbedded && HostTabPage.WaitingForUser;
         }
      }
      
      public virtual void MakeFocusPage() {
         if (IsEmbedded) {
            HostTabPage.MakeFocusPage();
         }
      }
      public virtual void MakeTopPage() {
         if (IsEmbedded) {
            HostTabPage.MakeTopPage();
         }
      }
      public virtual void HidePage() {
         if (IsEmbedded) {
            HostTabPage.HidePage();
         }
      }
      
      public void CallUpdDataGrid() {
         // Control.Invoke runs UpdDataTable on the thread that owns the control and blocks the
         // caller until it finishes, so other threads can refresh the view.
         this.Invoke(new MethodInvoker(UpdDataTable));
      }
      public uint AddItemToBuf(GSysDscData rec) {
         return DView.AddItemToBuf(rec);
      }
      public void CallSetState(GSysString inxmlstr) {
         _XmlFmtr.CallSetState(inxmlstr);
      }
      public GSysString CallFmtState(GSysString inxmlstr) {
         return _XmlFmtr.CallFmtState(inxmlstr);
      }
      public void ToFront() {
         this.BringToFront();
      }
      public virtual void OnPageSelected() {
      }
      public virtual void OnPageDeselected() {
      }
      [return: MarshalAs(UnmanagedType.U1)]
      public virtual bool ClosePage() {
          return false;
      }
      public virtual void BeforeDeletePage() {
      }

      public virtual int PageId {
         get { return pageId; }
         set { pageId = value; }
      }
      public virtual int TabOrder {
         get { return _TabOrder; }
         set { _TabOrder = value; }
      }
      public virtual bool EventsEnabled {
         [return: MarshalAs(UnmanagedType.U1)]
         get {
            // Once _StillValid is false, events stay off whatever value the setter receives.
            return _EventsEnabled && _StillValid;
         }
         [param: MarshalAs(UnmanagedType.U1)]
         set { _EventsEnabled = value; }
      }
      public virtual string P1Text {
         get {
            return (IsEmbedded)? HostTabPage.P1Text: null;
         }
         set {
            if (IsEmbedded) {
               HostTabPage.P1Text = value;
            }
         }
      }
      public virtual string P10Text {
         get {
            return (IsEmbedded)? HostTabPage.P10Text: null;
         }
         set {
            if (IsEmbedded) {
               HostTabPage.P10Text = value;
            }
         }
      }
      public virtual string P11Text {
         get {
            return (IsEmbedded)? HostTabPage.P11Text: null;
         }
         set {
            if (IsEmbedded) {
               HostTabPage.P11Text = value;
            }
         }
      }
      public virtual void UpdContainerHeader() {
         if (IsEmbedded) {
            HostTabPage.UpdContainerHeader();
         }
      }
      
      public void Suspend() {
         HostTabPage.Suspend();
      }
      public void Resume() {
         HostTabPage.Resume();
      }
      public void WaitForResume() {
         HostTabPage.WaitForResume();
      }

      enum IdProp {
         PIdActivation,
         PIdAllowColumnReorder,
         PIdCheckBoxes,
         PIdFullRowSelect,
         PIdGridLines,
         PIdHeaderStyle,
         PIdHideSelection,
         PIdHoverSelection,
         PIdLabelEdit,
         PIdLabelWrap,
         PIdMultiSelect,
         PIdScrollable,
      }
      enum IdAttr {
         AIdDsgName,
      }

      public virtual void StateFromXmlDoc(GXmlElement inxml) {
         ExecStateFromXmlDoc(inxml);
      }
      public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt) {
         ExecStateToXmlDoc(inxml, fmt);
      }
      protected virtual void ExecStateFromXmlDoc(GXmlElement inxml) {
         uint k;
         int j = inxml == null? 0: inxml.Attrs;
         // Attributes and children are both indexed from 1 to their count; a null element gives
         // counts of 0 and nothing is read. Example: 2 attributes and 3 children give GetXmlAttr
         // calls for k = 1, 2 and GetXmlProp calls for k = 1, 2, 3.
         if (1u <= j) { for (k = 1u; k <= j; k++) {
            _Props.GetXmlAttr(k, inxml);
         } }
         int i = inxml == null? 0: inxml.Childs;
         if (1u <= i) { for (k = 1u; k <= i; k++) {
            XmlElement xe = inxml.NthXmlEle(k);
            GXmlElement x = null;
            // An index that yields no XmlElement is passed on as a null GXmlElement rather than
            // skipped.
            if (xe != null) { x = new GXmlElement(xe); }
            _Props.GetXmlProp(x);
         } }
      }
      protected virtual void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt) {
         uint k;
         int j = inxml == null? 0: inxml.Attrs;
         if (1u <= j) { for (k = 1u; k <= j; k++) {
            _Props.GetXmlAttr(k, inxml);
         } }
         int i = inxml == null? 0: inxml.Childs;
         if (1u <= i) { for (k = 1u; k <= i; k++) {
            XmlElement xe = inxml.NthXmlEle(k);
            GXmlElement x = null;
            if (xe != null) { x = new GXmlElement(xe); }
            _Props.GetXmlProp(x);
         } }
      }

      protected override void OnKeyPress(KeyPressEventArgs ea) {
         // done starts true so each recognised control character is marked handled; only the
         // default case clears it, and base.OnKeyPress runs afterwards either way.
         bool done = true;
         switch(ea.KeyChar) {
           // Ctrl+A arrives as char 1, Ctrl+B as 2, Ctrl+C as 3, Backspace as 8, Ctrl+V as 22 and
           // Ctrl+X as 24; holding Shift makes copy, cut and delete append to the existing paste
           // or delete list instead of clearing it first.
           case (char)1:       SelectAllItems();        break;
           case (char)2:       Resume();                break;
           case (char)3:       CopySelectedItems(ShiftDown);   break;
           case (char)8:       DeleteSelectedItems(ShiftDown);
                               break;
           // Pastes at the position from ItemFocusPos, which is 1, then rebuilds the table so the
           // grid shows the new rows.
           case (char)22:      DataBuffer.Paste((int)ItemFocusPos());
                               UpdDataTable();
                               break;
           case (char)24:      CutSelectedItems(ShiftDown);
                               UpdDataTable();
                               break;
           
           default:            done = false;       break;
         }
         ea.Handled = done;
         base.OnKeyPress(ea);
      }
      /// <summary>
      /// Empty and without a base call, so DataGrid's own key-down navigation and editing do not
      /// run.
      /// </summary>
      protected override void OnKeyDown(KeyEventArgs ea) {
      }
      [return: MarshalAs(UnmanagedType.U1)]
      protected bool IsInputChar(Keys key) {
         return true;
      }
      /// <summary>
      /// Claiming every key as input and declining dialog processing keeps Tab, arrows and Enter
      /// from being taken for form navigation.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      protected override bool IsInputKey(Keys key) {
         return true;
      }
      [return: MarshalAs(UnmanagedType.U1)]
      protected override bool ProcessDialogKey(Keys key) {
         return false;
      }
      
      /// <summary>
      /// Scans every row and asks IsSelected, so the cost grows with NumOfRows; for 5 rows with
      /// rows 1 and 3 selected it returns 2.
      /// </summary>
      protected uint GetSelectedItems() {
         uint j, c = 0u, n = NumOfRows;
         for (j = 0u; j < n; j++) {
            if (IsSelected((int)j)) { c++; }
         }
         return c;
      }
      protected uint ItemFocusPos() {
         return 1u;
      }
      protected uint SelectAllItems() {
         uint k, m = NumOfRows;
         for (k = 0u; k < m; k++) {
            Select((int)k);
         }
         return m;
      }
      /// <summary>
      /// Stores clones, so later edits to the grid leave the paste list unchanged; CutSelectedItems
      /// stores the originals instead. Returns the selection count, 0 meaning nothing was touched.
      /// </summary>
      protected uint CopySelectedItems([MarshalAs(UnmanagedType.U1)] bool apn) {
         uint j, m, r = SelectedItems;
         if (r > 0u) {
            DataBuffer.LockW();
            if (!apn) { DataBuffer.ClearPaste(); }
            m = NumOfRows;
            for (j = 0u; j < m; j++) {
               if (IsSelected((int)j)) {
                  GSysDscData rec = DataBuffer.ValidObjAtn((int)j) as GSysDscData;
                  rec = rec.Clone();
                  DataBuffer.AddItemToPaste(rec);
               }
            }
            DataBuffer.UnLockW();
         }
         return r;
      }
      protected uint DeleteSelectedItems([MarshalAs(UnmanagedType.U1)] bool apn) {
         uint j, m, r = SelectedItems;
         if (r > 0u) {
            DataBuffer.LockW();
            // Records go to the delete list before RemoveSelectedItems drops them from both table
            // and buffer, all while the write lock is held.
            if (!apn) { DataBuffer.ClearDelete(); }
            m = NumOfRows;
            for (j = 0u; j < m; j++) {
               if (IsSelected((int)j)) {
                  GSysDscData rec = DataBuffer.ValidObjAtn((int)j) as GSysDscData;
                  DataBuffer.AddItemToDelete(rec);
               }
            }
            RemoveSelectedItems();
            DataBuffer.UnLockW();
         }
         return r;
      }
      protected uint CutSelectedItems([MarshalAs(UnmanagedType.U1)] bool apn) {
         uint j, m, r = SelectedItems;
         if (r > 0u) {
            DataBuffer.LockW();
            if (!apn) { DataBuffer.ClearPaste(); }
            m = NumOfRows;
            for (j = 0u; j < m; j++) {
               if (IsSelected((int)j)) {
                  GSysDscData rec = DataBuffer.ValidObjAtn((int)j) as GSysDscData;
                  DataBuffer.AddItemToPaste(rec);
               }
            }
            RemoveSelectedItems();
            DataBuffer.UnLockW();
         }
         return r;
      }

      /// <summary>
      /// Returns 0 for any point, so every drop uses insertion index 0.
      /// </summary>
      protected int IndexOfItemUnderMouse(int x, int y) {
         return 0;
      }

      protected void DoOnDragEnter(DragEventArgs ea, GSysDataGrid dg) {
         if (dg == null) {
            ea.Effect = DragDropEffects.None;
         } else {
            // Move is kept only when the drag comes from this same grid. Example: AllowedEffect
            // Copy|Move (3) from another grid leaves Copy (1).
            uint den = (uint)ea.AllowedEffect;
            if ((object)dg != (object)this) {
               den &= ~(uint)DragDropEffects.Move;
            }
            ea.Effect = (DragDropEffects)den;
         }
      }
      protected void DoOnDragOver(DragEventArgs ea, GSysDataGrid dg) {
         if (dg == null) {
            ea.Effect = DragDropEffects.None;
         } else {
            uint den = (uint)ea.AllowedEffect, y = ~(uint)DragDropEffects.Move;
            if ((object)dg != (object)this) {
               den &= y;
            }
            // KeyState bit 8 is the Ctrl key; without it Copy is removed, so a drag from another
            // grid without Ctrl shows None and one within the same grid shows Move.
            if (((uint)ea.KeyState & 8u) == 0u) {
               den &= ~(uint)DragDropEffects.Copy;
            }
            ea.Effect = (DragDropEffects)den;
         }
      }
      [return: MarshalAs(UnmanagedType.U1)]
      protected bool DoOnDragDrop(DragEventArgs ea, GSysDataGrid dg) {
               if (dg != null) {
                  uint den = (uint)ea.AllowedEffect;
                  bool same = ((object)dg == (object)this);
                  if (!same) { den &= ~(uint)DragDropEffects.Move; }
                  if (((uint)ea.KeyState & 8u) == 0u) { den &= ~(uint)DragDropEffects.Copy; }
                  // Copy wins over Move when both survive the masking; each copied record is a
                  // clone read from the 1-based buffer at k + 1, and ip advances after each insert
                  // so the copies keep their original order.
                  int ip = IndexOfItemUnderMouse(ea.X, ea.Y), m;
                  uint k, j;
                  if ((den & (uint)DragDropEffects.Copy) != 0u) {
                     if (same) {
                        DataBuffer.LockW();
                        for (k = 0u, j = NumOfRows; k < j; k++) {
                           if (IsSelected((int)k)) {
                              GSysDscData rec = (DataBuffer.get_DataItemAtn(k + 1u) as GSysDscData).Clone();
                              DataBuffer.InsertItem(ip, rec);
                              ip++;
                           }
                        }
                        DataBuffer.UnLockW();
                        UpdDataTable();
                     } else {
                        // The source buffer is locked before this one and released after it, so
                        // the two write locks nest.
                        dg.DataBuffer.LockW();
                        DataBuffer.LockW();
                        for (k = 0u, j = dg.NumOfRows; k < j; k++) {
                           if (dg.IsSelected((int)k)) {
                              GSysDscData rec = (dg.DataBuffer.get_DataItemAtn(k + 1u) as GSysDscData).Clone();
                              DataBuffer.InsertItem(ip, rec);
                              ip++;
                           }
                        }
                        DataBuffer.UnLockW();
                        dg.DataBuffer.UnLockW();
                        UpdDataTable();
                        dg.UpdDataTable();
                     }
                  } else
                  if ((den & (uint)DragDropEffects.Move) != 0u) {
                     m = (int)NumOfRows;
                     DataBuffer.LockW();
                     // Move only survives when the source is this grid, so dg.IsSelected checks
                     // this grid's rows. Walking from the last row down keeps unvisited indexes
                     // valid as records are removed, and ip drops by one for each removed row
                     // before it. Example: ip = 5 with rows 1 and 3 selected ends with ip = 3,
                     // where PasteMoved reinserts both.
                     for (int l = (int)m - 1; l >= 0; l--) {
                        if (dg.IsSelected(l)) {
                           GSysDscData rec = DataBuffer.RemoveAtn((uint)(l+1));
                           DataBuffer.InsItemToMoved(rec);
                           if (l < ip) { ip--; }
                        }
                     }
                     DataBuffer.PasteMoved(ip);
                     DataBuffer.UnLockW();
                     UpdDataTable();
                  }
               }
               return true;
            }
            protected void OnDragLeave(DragEventArgs ea) {
               ea.Effect = DragDropEffects.None;
            }

      void RemoveSelectedItems() {
         // Walks backwards so RemoveAt does not shift rows still to be checked; table row j and
         // buffer item j + 1 are removed together, keeping the 0-based table and the 1-based
         // buffer aligned.
         for (int j = (int)NumOfRows - 1; j >= 0; j--) {
            if (IsSelected(j)) {
               DataTableRows.RemoveAt(j);
               DataBuffer.RemoveAtn((uint)(j+1));
            }
         }
      }
      void InitInst() {
         this._EventsEnabled = true;
         this._StillValid = true;
         // AllowDrop lets the drag events be raised at all; the grid also fills its parent and
         // hides the caption bar.
         this.Dock = DockStyle.Fill;
         this.AllowDrop = true;
         this.CaptionVisible = false;
         this._ResumeEvent = new GEvent();
         _XmlFmtr = new XmlFormatter(this);
      }
      void UpdDataTable() {
         this.DView.UpdDataTable();
      }
      static void InitStatic() {
         _Props = new GXmlEnumProps();
         _Props.Props = Enum.GetNames(typeof(IdProp));
         _Props.Attrs = Enum.GetNames(typeof(IdAttr));
      }
      
   } // class: GSysDataGrid
} // module: GSys
