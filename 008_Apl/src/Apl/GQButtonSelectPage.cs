/*
 * Shows one level of a tree of button nodes as a grid on a tab page. _DisplayNode holds the level
 * on screen; navigation methods change it and then call DisplayButtons, which checks cell
 * conflicts and rebuilds the controls from each child's Row and Column. A mouse down on a button
 * records that node as the drag item and starts a drag that carries the page itself as the source.
 * The receiving page looks the source up again, checks it against the cell under the pointer, and
 * moves or clones a dropped button there. GQEditButtonPage is the variant that accepts drops and
 * moves up a level when its background is clicked.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Design;
using System.Data;
using CyveRio;

using DBs;
using GSys;
using GDef;

namespace Apl
{
    public abstract partial class GQButtonSelectPage : GSysTabPage, IButtonContainer, IDragDropSource, IDragDropDestination
    {
        private enum IdProp : int
        {
            PIdButton,
            PIdSVGButton,
            PIdEvaSymbol
        };
        private enum IdAttr : int
        {
            AIdNoOp = 0
        };
        /// <summary>
        /// Property and attribute names are built once from the IdProp and IdAttr enums in the
        /// static constructor.
        /// </summary>
        private static GSys.GXmlEnumProps _Props;
        protected GQButtonSelectPageHeader _HeaderButtons;
        protected GQButtonSelectNode _DisplayNode;
        protected GQButtonSelectNode _ButtonSelectRootNode;
        /// <summary>
        /// Grid defaults are set in InitInst: 6 rows, 5 columns, 80x75 pixel buttons.
        /// </summary>
        protected int _ButtonListRows;
        protected int _ButtonListColumns;
        protected int _ButtonWidth;
        protected int _ButtonHeight;

        protected GQButtonSelectNode _MTTopNode;
        protected int _MTButtonListRows;
        protected int _MTButtonListColumns;
        protected int _MTButtonWidth;
        protected int _MTButtonHeight;
        protected double _ButtonSizeScaleFac;
        /// <summary>
        /// Node picked by the last mouse down, or null; it is the only item this page offers as a
        /// drag source, so ItemsToDrop is 0 or 1.
        /// </summary>
        protected Object _DragItem;
        /// <summary>
        /// Passed to UpdDefaultRowCol when nodes are created, so it affects only nodes created
        /// after it is set.
        /// </summary>
        protected bool _SwapXY;

        /// <summary>
        /// Builds the shared name tables once, before any instance exists.
        /// </summary>
        static GQButtonSelectPage() { InitStatic(); }
        public GQButtonSelectPage(GXmlElement xml)
        {
            // bOk becomes true only after InitInst returns, so if InitInst throws, the control is
            // disposed before the exception leaves the constructor.
            bool bOk = false;
            try
            {
                InitInst(xml);
                bOk = true;
            }
            finally
            {
                if (!bOk)
                    base.Dispose(true);
            }
        }
        public bool ButtonSelectRootNodeOk
        {
            // U1 marshals the bool as a single byte for callers across the interop boundary.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return _ButtonSelectRootNode != null; }
        }
        public int ButtonCount
        {
            // Counts only the direct children of the displayed node.
            get { return _DisplayNode.CountChildren; }
        }
        public GQButtonSelectNode DisplayNode
        {
            get { return _DisplayNode; }
        }
        public virtual bool IsDragDropSource
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return true; }
        }
        public virtual bool IsDragDropDestination
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return true; }
        }
        public virtual int TopOffset
        {
            get
            {
                GQButtonSelectPageHeader hb = _HeaderButtons;
                // The header height plus a 2-pixel gap, so a 30-pixel header puts the first button
                // row at 32; 0 when there is no header.
                return hb == null ? 0 : (hb.Height + 2);
            }
        }
        public virtual int ItemsToDrop
        {
            get { return _DragItem == null ? 0 : 1; }
        }
        public virtual Object FirstItemToDrop
        {
            get { return this[1]; }
        }
        /// <summary>
        /// Only index 1 yields anything: it returns the drag item, and every other index returns
        /// null. FirstItemToDrop reads through this indexer.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("NthItemToDrop")]
        public virtual Object this[uint n]
        {
            get { return n == 1 ? _DragItem : null; }
        }
        public virtual System.Type TypeOfItems
        {
            get { return typeof(GQButtonSelectNode); }
        }
        /// <summary>
        /// 0 leaves the current setting unchanged, 1 turns swapping on, and any other value turns
        /// it off.
        /// </summary>
        public virtual int SwapXY { set { if (value != 0) this._SwapXY = (value == 1) ? true : false; } }
        public virtual double ButtonSizeScaleFac { set { _ButtonSizeScaleFac = value; } }
        public virtual int HeaderButtonsHeight
        {
            // Unlike TopOffset, this leaves out the gap; it is subtracted from y before the row is
            // computed.
            get { GQButtonSelectPageHeader hb = _HeaderButtons; return hb == null ? 0 : hb.Height; }
        }
        /// <summary>
        /// Columns and rows are 1-based. With a width of 80, x values 0..79 give column 1 and 80
        /// gives column 2. The 2-pixel gap used in UpdateLayout is not counted here.
        /// </summary>
        public int Column(int x)
        {
            return x / this._ButtonWidth + 1;
        }
        public int Row(int y)
        {
            // Under a 30-pixel header with 75-pixel buttons, a client y of 105 reaches here as 75
            // and gives row 2, while 104 gives row 1.
            return y / this._ButtonHeight + 1;
        }
        public abstract void ChildButtonClicked(IActionId but);
        public abstract void ChildButtonDoubleClicked(IActionId but);
        protected abstract unsafe void GetTypeS(KString* s);
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool ClosePage()
        {
            HidePage();
            return true;
        }
        public void ExecDoDragDrop()
        {
            // The page itself is stored under the IDragDropSource type name with no conversion
            // allowed, and GetDragDropSource reads the same key. DoDragDrop returns only when the
            // drag ends.
            string key = typeof(IDragDropSource).ToString();
            DataObject dataObject = new DataObject();
            dataObject.SetData(key, false, this);
            DoDragDrop(dataObject, DragDropEffects.Copy | DragDropEffects.Move);
        }
        /// <summary>
        /// p is in screen coordinates. The header height is removed before the row is computed, so
        /// the first button row starts below the header.
        /// </summary>
        public void HandleMouseDown(Point p)
        {
            int n;
            GQButtonSelectNode n1 = null;
            bool bFound;

            Point c = this.PointToClient(p);
            int C = Column(c.X);
            int R = Row(c.Y - HeaderButtonsHeight);
            n = this._DisplayNode.CountChildren;
            bFound = false;
            // i is incremented before it is used because child indexes are 1-based.
            for (int i = 0; (!bFound) && (i < n); )
            {
                ++i;
                n1 = this._DisplayNode[(uint)i];
                IQButton nb = n1.Button;
                int RO = nb.Row;
                int CO = nb.Column;
                bFound = (RO == R) && (CO == C);
            };
            // n1 keeps the last node examined even when nothing matched, so bFound decides; the
            // first child in index order whose cell matches wins.
            if (bFound) 
                this._DragItem = n1;
            else 
                this._DragItem = null;

            if (_DragItem != null)
                ExecDoDragDrop();
        }
        /// <summary>
        /// The search starts at the parent, so c itself is never returned; the result is null when
        /// no ancestor is a button page.
        /// </summary>
        public static GQButtonSelectPage FindButtonSelectPage(Control c)
        {
            GQButtonSelectPage bsp = null;
            // A control without a parent returns null at once; otherwise the walk stops at the
            // first page ancestor, or after the top-level control, whose Parent is null. c must
            // not be null.
            if (c.Parent != null)
            {
                Control p = c;
                do
                {
                    p = p.Parent;
                    bsp = p as GQButtonSelectPage;
                } while ((p != null) && (bsp == null));
            }
            return bsp;
        }
        public GQButtonSelectNode PasteDst()
        {
            // Pastes go into the level currently on screen.
            return this._DisplayNode;
        }
        /// <summary>
        /// A nonzero pushpop is passed to the header, which keeps its navigation trail; a zero
        /// value changes only the displayed node.
        /// </summary>
        public void ChangeDisplayNode(GQButtonSelectNode n, int pushpop)
        {
            if (pushpop != 0)
            {
                GQButtonSelectPageHeader bh = _HeaderButtons;
                if (bh != null)
                    bh.ChangeDisplayNode(n, pushpop);
            }
            // Nothing is redrawn here; DisplayParentButtons and DisplayButtons(n) call
            // DisplayButtons afterwards.
            this._DisplayNode = n;
        }
        public uint DisplayParentButtons()
        {
            GQButtonSelectNode n = this._DisplayNode.Parent;
            // -1 is nonzero, so the header is told about the step up.
            if (n != null)
                ChangeDisplayNode(n, -1);

            // At the root the parent is null, so the same buttons are shown again.
            return DisplayButtons();
        }
        public uint DisplayTop()
        {
            // The node is set directly rather than through ChangeDisplayNode, so the header is not
            // told.
            _DisplayNode = _ButtonSelectRootNode;
            return DisplayButtons();
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool DragDropDataValid(DragEventArgs ea, IDragDropSource dds)
        {
            // A button node is valid only over an empty cell and a statement only over a button. A
            // name data node is valid only over a button, and only when its type is AComputeCell
            // or AF2_Character. A null source is never valid.
            bool ok = (dds != null);
            if (ok)
            {
                Object dat = dds.FirstItemToDrop;
                System.Drawing.Point p = new System.Drawing.Point(ea.X, ea.Y);
                // Drag event coordinates are in screen space, so they are converted before the
                // cell lookup.
                p = PointToClient(p);
                bool overBut = CheckOnButton(p) != 0;
                ok = (dat is GQButtonSelectNode) && !overBut;
                if (!ok)
                {
                    ok = (dat is GKQStatement) && overBut;
                    if (!ok)
                    {
                        GQDBsNameDataNode d = dat as GQDBsNameDataNode;
                        ok = (d != null) && overBut;
                        if (ok)
                        {
                            DBs.TypeId.QDaTy id = d.QDaTyId;
                            ok = ((id == DBs.TypeId.QDaTy.AComputeCell) ||
                                (id == DBs.TypeId.QDaTy.AF2_Character));
                        }
                    }
                }
            }
            return ok;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool DropDataHere(DragEventArgs ea, IDragDropSource dds, uint eff)
        {
            bool ok = (dds != null);
            if (ok)
            {
                bool overBut;
                GQButtonSelectNode sn;
                GQDBsNameDataNode n;

                // True when the drag began on this page, because the source stored in the data is
                // the page itself.
                bool sameWdw = (dds == this);
                Object dat = dds.FirstItemToDrop;

                System.Drawing.Point p = new System.Drawing.Point(ea.X, ea.Y);
                p = this.PointToClient(p);
                overBut = (this.CheckOnButton(p) != 0);
                sn = dat as GQButtonSelectNode;
                // A button node over an empty cell is placed at that cell; for statements and data
                // nodes only the acceptance is decided here.
                ok = (sn != null) && !overBut;
                if (ok)
                {
                    // As in HandleMouseDown, the row here subtracts the header height.
                    int r = Row(p.Y - HeaderButtonsHeight);
                    int c = Column(p.X);
                    // A drop from another page is always cloned, so the source page keeps its
                    // button; within this page the Ctrl key decides.
                    if (sameWdw)
                    {
                        // Bit 3 of KeyState is the Ctrl key. Ctrl+drop within the same page copies
                        // the button; a plain drop moves it.
                        if ((ea.KeyState >> 3 & 1) != 0)
                            CloneAndAddNode(sn, c, r);
                        else
                        {
                            IQButton nb = sn.Button;
                            nb.Row = r;
                            nb.Column = c;
                        }
                    }
                    else
                        CloneAndAddNode(sn, c, r);

                    // Redisplaying also runs the row and column conflict check on the new
                    // placement.
                    DisplayButtons();
                }
                else
                {
                    ok = (dat is GKQStatement) && overBut;
                    if (!ok)
                    {
                        n = dat as GQDBsNameDataNode;
                        if ((n != null) && overBut)
                        {
                            DBs.TypeId.QDaTy id = n.QDaTyId;
                            ok = ((id == DBs.TypeId.QDaTy.AComputeCell) ||
                                (id == DBs.TypeId.QDaTy.AF2_Character));
                        }
                    }
                }
            }
            return ok;
        }
        protected override void OnDragDrop(DragEventArgs ea)
        {
            DoOnDragDrop(ea);
        }
        protected void OnDragLeave(DragEventArgs ea)
        {
            ea.Effect = DragDropEffects.None;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool DDCopyBitIsSet(DragEventArgs ea)
        {
            // True when the source allows copying, whatever keys are held.
            return (ea.AllowedEffect & DragDropEffects.Copy) != 0;
        }
        protected unsafe void DDCheckCtrlDown(DragEventArgs ea, uint* eff)
        {
            // Bit 3 of KeyState is the Ctrl key; without it Copy is cleared, so an eff of
            // Copy|Move (3) becomes Move (2).
            if ((ea.KeyState >> 3 & 1) == 0)
                *eff &= ~((uint)DragDropEffects.Copy);
        }
        protected override void OnDragEnter(DragEventArgs ea)
        {
            // The drag is shown as allowed only when the source is found and its data passes
            // DragDropDataValid; then every effect the source allows is offered.
            if (GetDragDropSourceData(ea) != null)
                ea.Effect = ea.AllowedEffect;
            else
                ea.Effect = DragDropEffects.None;
        }
        protected IDragDropSource GetDragDropSource(DragEventArgs ea)
        {
            IDragDropSource dds = null;
            string s = typeof(IDragDropSource).ToString();
            // The source is stored under the IDragDropSource type name, matching ExecDoDragDrop.
            Object dso = ea.Data.GetData(s, true);
            // Null when nothing is stored under the key or the stored object is not an
            // IDragDropSource.
            if (dso != null)
                dds = dso as IDragDropSource;
          
            return dds;
        }
        protected IDragDropSource GetDragDropSourceData(DragEventArgs ea)
        {
            IDragDropSource dds = GetDragDropSource(ea);
            if (dds != null)
            {
                // Sources whose data is not valid for the cell under the pointer are treated as
                // absent.
                if (!DragDropDataValid(ea, dds))
                    dds = null;
            }
            return dds;
        }
        protected override void OnMouseDown(MouseEventArgs ea)
        {
            Point c = ea.Location;
            // HandleMouseDown takes screen coordinates and converts them back itself. It may run a
            // whole drag before base.OnMouseDown raises the MouseDown event.
            Point s = this.PointToScreen(c);
            HandleMouseDown(s);
            base.OnMouseDown(ea);
        }
        /// <summary>
        /// All controls are removed and added again. With 80x75 buttons and a 2-pixel gap, row 2
        /// column 3 is placed at top TopOffset+77 and left 164.
        /// </summary>
        protected void UpdateLayout()
        {
            Control.ControlCollection cc = Controls;
            cc.Clear();
            GQButtonSelectPageHeader hbs = _HeaderButtons;
            // The header is added first, so it stays in the collection ahead of the buttons, which
            // follow in child order.
            if (hbs != null)
                cc.Add(hbs);
  
            int c = _DisplayNode.CountChildren;
            for (int i = 1; i <= c; i++)
            {
                GQButtonSelectNode n = _DisplayNode[(uint)i];
                IQButton nb = n.Button;
                int R = nb.Row;
                int C = nb.Column;
                // Each step is the button size plus a 2-pixel gap; rows and columns are 1-based,
                // so row 1 column 1 sits at TopOffset and left 0.
                int top = this.TopOffset + (this._ButtonHeight + 2) * (R - 1);
                n.Button.TopPos = top;
                n.Button.LeftPos = (_ButtonWidth + 2) * (C - 1);
                Control o = n.Button as Control;
                cc.Add(o);
            }
            Refresh();
        }
        /// <summary>
        /// When the node has no children, nothing is laid out and the old controls remain on the
        /// page.
        /// </summary>
        protected uint DisplayButtons()
        {
            uint c = (uint)ButtonCount;
            if (c > 0)
            {
                // Conflicts are checked before layout, which reads each button's row and column.
                CheckRowColConflicts();
                MakeTopPage();
                UpdateLayout();
            }
            return c;
        }
        protected uint DisplayButtons(GQButtonSelectNode n)
        {
            // Only a node with children is entered, with pushpop 1; for a leaf the current level
            // is redisplayed.
            if (n.CountChildren > 0)
                ChangeDisplayNode(n, 1);
            return DisplayButtons();
        }
        /// <summary>
        /// Returns 0 for an empty cell, otherwise a 1-based grid index: with 5 columns, row 2
        /// column 3 gives 8.
        /// </summary>
        protected int CheckOnButton(System.Drawing.Point p)
        {
            int idx = 0;
            int c = Column(p.X);
            int r = Row(p.Y - HeaderButtonsHeight);
            int n = _DisplayNode.CountChildren;
            bool bFound = false;
            for (int i = 0; (!bFound) && (i < n); i++)
            {
                IQButton nb = _DisplayNode[(uint)(i + 1)].Button;
                int r0 = nb.Row;
                int c0 = nb.Column;
                bFound = (r0 == r) && (c0 == c);
            }
            // The matched button has exactly row r and column c, so the index comes from the cell
            // itself and uses the page's column count, not the button's position in the list.
            if (bFound)
                idx = (_ButtonListColumns * (r - 1)) + c;
            return idx;
        }
        protected void AddButtonSelectPageHeader()
        {
            // The header is not on the page until UpdateLayout adds it; from now on TopOffset and
            // the row mapping make room for it.
            _HeaderButtons = new GQButtonSelectPageHeader(this);
        }
        private void InitInst(GXmlElement xml)
        {
            // Drops are off for the base page; GQEditButtonPage turns them on.
            this.AllowDrop = false;
            this.AutoScroll = true;
            this.BackColor = Color.FromArgb(215, 212, 190);
            _HeaderButtons = null;
            _MTTopNode = null;
            _ButtonListRows = 6;
            _ButtonListColumns = 5;
            _ButtonWidth = 80;
            _ButtonHeight = 75;

            _ButtonSizeScaleFac = 1.0;
            _DragItem = null;
            _SwapXY = false;

            // UpdateButtons is called only after every field above has its default.
            UpdateButtons(xml);
        }
        private GQButtonSelectNode CreateNode(GQButtonSelectNode parent, GXmlElement xml, IQButton b)
        {
            GQButtonSelectNode n = new GQButtonSelectNode(b);
            n.Parent = parent;
            // UpdDefaultRowCol receives the XML and _SwapXY to set the starting row and column.
            n.UpdDefaultRowCol(xml, _SwapXY);
            // Links go both ways: the node holds the button, the button holds the node, and the
            // parent holds the node as a child. ButtonNode relies on the button-to-node link.
            b.Node = n;
            parent.AddChild(n);
            if (xml != null)
            {// setup tooltip
                // xml is reused for the ToolTipText child; a tooltip is set only for non-empty
                // text.
                xml = xml.FindNamedXmlEle("ToolTipText");
                if (xml != null)
                {
                    string t = xml.ParseLanStr();
                    if ((t != null) && (t.Length > 0))
                        TabPageToolTip.SetToolTip(n.Button as Control, t);
                }
            }
            return n;
        }

        /// <summary>
        /// The clone is placed at the drop cell, given the page's button size, and gets its state
        /// from the source node's XML.
        /// </summary>
        private void CloneAndAddNode(GQButtonSelectNode node, int c, int r)
        {
            GQButtonSelectNode n = node.Clone();
            IQButton b = n.Button;
            b.Row = r;
            b.Column = c;
            b.SetWdtHgt(_ButtonWidth, _ButtonHeight);
            b.StateFromXmlDoc(node.GXmlNode);
            // The clone goes under the displayed node of this page, whichever page the source came
            // from.
            _DisplayNode.AddChild(n);
        }

        private static void InitStatic()
        {
            // The name tables hold the enum member names, such as PIdButton.
            _Props = new GXmlEnumProps();
            _Props.Props = Enum.GetNames(typeof(GQButtonSelectPage.IdProp));
            _Props.Attrs = Enum.GetNames(typeof(GQButtonSelectPage.IdAttr));
        }
    }
    public partial class GQEditButtonPage : GQButtonSelectPage
    {
        /// <summary>
        /// The base constructor runs first and leaves AllowDrop false; this class's own private
        /// InitInst then turns it on.
        /// </summary>
        public GQEditButtonPage(GXmlElement xml)
            : base(xml)
        {
            bool bOk = false;
            try
            {
                InitInst(xml);
                bOk = true;
            }
            finally
            {
                if (!bOk)
                    base.Dispose(true);
            }
        }
        private delegate uint UpdateAllDlg(GXmlElement xmle);

        public void UpdateButtonList()
        {
        }
        public override void ChildButtonClicked(IActionId but)
        {
        }
        public override void ChildButtonDoubleClicked(IActionId but)
        {
        }
        protected override void OnClick(EventArgs e)
        {
            // A click on the page background, not on a button, moves up one level; at the root the
            // same level is shown again.
            DisplayParentButtons();
        }
        private void InitInst(GXmlElement xml)
        {
            this.AllowDrop = true;
        }
        private uint ExecUpdateAll(GXmlElement xml)
        {
            // Rebuilds the buttons from the XML and returns how many the displayed node now has.
            UpdateButtons(xml);
            return DisplayButtons();
        }
        private GQButtonSelectNode ButtonNode(IActionId but)
        {
            GQButtonSelectNode b = null;
            IQButton nb = but as IQButton;
            // Null when but is not an IQButton.
            if (nb != null)
                b = nb.Node;
            return b;
        }
    }
}
