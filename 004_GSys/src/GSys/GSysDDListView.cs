/*
 * Lets a list view take part in drag and drop inside the program, with the source list view
 * handing itself over as the dragged data. GDDListView.OnItemDrag stores the control under the
 * full name of IDragDropSource. On the target, OnDragEnter and DoOnDragDrop read it back under the
 * same name through GetDragDropSource, filter it with DragDropDataValid, and pass the source to
 * the subclass's DropDataHere with the allowed effects. The source's selection is reached through
 * its 1-based NthItemToDrop indexer.
 */
using System;


public abstract partial class DragDropListView : System.Windows.Forms.ListView , GSys.IDragDropDestination
{
    /// <summary>
    /// These read the keyboard state at the moment of the call, not the state stored in a drag
    /// event.
    /// </summary>
    public static bool AltDown { get { return (System.Windows.Forms.Control.ModifierKeys & (System.Windows.Forms.Keys.Alt)) != 0; } }
    public static bool CtrlDown { get { return (System.Windows.Forms.Control.ModifierKeys & (System.Windows.Forms.Keys.Control)) != 0; } }
    public static bool ShiftDown { get { return (System.Windows.Forms.Control.ModifierKeys & (System.Windows.Forms.Keys.Shift)) != 0; } }
    public static bool NoModifiers { get { return (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.None); } }
    public virtual bool IsDragDropDestination { get { return true; } }
    public abstract bool DropDataHere(System.Windows.Forms.DragEventArgs ea, GSys.IDragDropSource dds, uint eff);
    /// <summary>
    /// By default a source is usable only if it exists and has at least one selected item;
    /// subclasses can override this to check TypeOfItems or the target.
    /// </summary>
    public virtual bool DragDropDataValid(System.Windows.Forms.DragEventArgs ea, GSys.IDragDropSource dds)
    {
        return (dds != null && (dds.FirstItemToDrop != null));
    }

    /// <summary>
    /// A drop the control accepts (GetDragDropSourceData) goes to DropDataHere with the allowed
    /// effects; without Ctrl held the copy bit is cleared.
    /// </summary>
    protected unsafe bool DoOnDragDrop(System.Windows.Forms.DragEventArgs ea)
    {
        GSys.IDragDropSource dds = GetDragDropSourceData(ea);
        if (dds == null)
            return false;
        uint eff = (uint)ea.AllowedEffect;
        DDCheckCtrlDown(ea, &eff);
        return DropDataHere(ea, dds, eff);
    }

    protected override void OnDragDrop(System.Windows.Forms.DragEventArgs ea)
    {
        DoOnDragDrop(ea);
    }

    protected unsafe void DDCheckCtrlDown(System.Windows.Forms.DragEventArgs ea, uint* eff)
    {
        // In KeyState, the bit with value 8 is the Ctrl key, and 0x1 is DragDropEffects.Copy. With
        // AllowedEffect Copy|Move (3) and Ctrl up, eff becomes 2 (Move only); with Ctrl held it
        // stays 3.
        if (((ea.KeyState >> 3) & 0x1) == 0)
        {
            *eff &= ~0x1u;
        }
    }

    protected override void OnDragEnter(System.Windows.Forms.DragEventArgs ea)
    {
        // Accepting every allowed effect here lets the cursor show that a drop is possible; the
        // Ctrl rule is applied only at drop time in DoOnDragDrop.
        if (GetDragDropSourceData(ea) != null)
        {
            ea.Effect = ea.AllowedEffect;
        }
        else
        {
            ea.Effect = System.Windows.Forms.DragDropEffects.None;
        }
    }

    protected GSys.IDragDropSource GetDragDropSource(System.Windows.Forms.DragEventArgs ea)
    {
        // The format name must match the one OnItemDrag uses, or no source is found; the as cast
        // gives null for data of another type.
        string s = typeof(GSys.IDragDropSource).ToString();
        GSys.IDragDropSource dds = null;
        object dob = ea.Data.GetData(s, true);
        if (dob != null)
        {
            dds = dob as GSys.IDragDropSource;
        }
        return dds;
    }

    protected GSys.IDragDropSource GetDragDropSourceData(System.Windows.Forms.DragEventArgs ea)
    {
        GSys.IDragDropSource dds = GetDragDropSource(ea);
        // Null is returned both when nothing usable was dragged and when the subclass rejects the
        // source, so callers need only one null test.
        if (dds != null && !DragDropDataValid(ea, dds))
        {
            dds = null;
        }
        return dds;
    }

 }

namespace GSys
{
    using System.Windows.Forms;
    using System.Drawing;

    public abstract class GDDListView : DragDropListView , IDragDropSource
    {
        public GDDListView()
        {
            InitInst();
        }

        public virtual bool IsDragDropSource { get { return true; } }
        public virtual int ItemsToDrop { get { return SelectedIndices.Count; } }
        /// <summary>
        /// The indexer is 1-based, so 1 means the first selected item; with nothing selected it
        /// yields null.
        /// </summary>
        public virtual object FirstItemToDrop { get { return this[1]; } }
        [System.Runtime.CompilerServices.IndexerName("NthItemToDrop")]
        public virtual object this[uint i]
        {
            get
            {
                object r = null;
                uint n = (uint)SelectedItems.Count;
                // Example with two items selected: i = 1 gives SelectedItems[0], i = 2 gives
                // SelectedItems[1], and i = 0 or 3 gives null.
                if (i > 0 && i <= n)
                {
                    r = SelectedItems[(int)i-1];
                }
                return r;
            }
        }
        public abstract System.Type TypeOfItems { get; }

        public void ApplyColumnHeaderText(GXmlElement xml)
        {
            // Column headers are changed only on the UI thread, so calls from other threads are
            // marshalled through Invoke, which waits until the work is done.
            if (InvokeRequired)
            {
                object[] to = { xml };
                Invoke(new SimpleGXmlEDlg(ExecApplyColumnHeaderText), to);
            }
            else
            {
                ExecApplyColumnHeaderText(xml);
            }
        }

        public override bool PreProcessMessage(ref System.Windows.Forms.Message m)
        {
            // When FilterEnterKey claims the message, the base list view never sees it.
            bool fb = Module1.FilterEnterKey(ref m);
            if (!fb)
            {
                fb = base.PreProcessMessage(ref m);
            }
            return fb;
        }
        protected override void OnItemDrag(System.Windows.Forms.ItemDragEventArgs ea)
        {
            string s = typeof(IDragDropSource).ToString();
            DataObject a = new DataObject();
            // The control itself, not a copy of its items, is the drag payload; the target reads
            // the selection through the IDragDropSource members at drop time.
            a.SetData(s, true, this);
            DoDragDrop(a, DragDropEffects.Copy | DragDropEffects.Move);
        }

        protected int IndexOfItemUnderMouse(int x, int y)
        {
            // x and y are screen coordinates; Items.Count is returned as a past-the-end marker
            // when no item lies under the point.
            int rs = Items.Count;
            Point p = new System.Drawing.Point(x, y);
            Point q = PointToClient(p);
            ListViewItem li = GetItemAt(q.X, q.Y);
            if (li != null)
            {
                rs = Items.IndexOf(li);
            }
            return rs;
        }

        protected uint ItemFocusPos()
        {
            uint u = (uint)Items.Count;
            // The first selected index is preferred, then the item under the current mouse
            // position, else Items.Count.
            if ((uint)SelectedIndices.Count > 0)
            {
                u = (uint)SelectedIndices[0];
            }
            else
            {
                Point q = PointToClient(Control.MousePosition);
                ListViewItem li = GetItemAt(q.X, q.Y);
                if (li != null)
                {
                    u = (uint)Items.IndexOf(li);
                }
            }
            return u;
        }

        protected void ExecApplyColumnHeaderText(GXmlElement top)
        {
            if (top != null)
            {

                uint i;
                GXmlElement xml;
                int j;
                System.Xml.XmlElement x;
                // Header texts are read from the first child of top; each child of that element
                // names a column key and carries the localized text.
                System.Xml.XmlElement xn = top.NthXmlEle(1);
                xml = null;
                if (xn != null)
                {
                    xml = new GXmlElement(xn);
                }
                j = (xml == null ? 0 : xml.Childs);
                for (i = 1; i <= j; i++)
                {
                    x = xml.NthXmlEle(i);
                    GXmlElement xe = null;
                    if (x != null)
                    {
                        xe = new GXmlElement(x);
                    }
                    if (xe != null)
                    {
                        string s = xe.Name.Value;
                        // IndexOfKey matches the ColumnHeader Name and gives -1 for unknown keys,
                        // which are skipped.
                        int c = base.Columns.IndexOfKey(s);
                        if (c >= 0)
                        {
                            GSys.GLanString l = new GSys.GLanString(xe);
                            base.Columns[c].Text = (string)l;
                        }
                    }
                }
            }
        }

        private void InitInst()
        {
            this.SmallImageList = Module1.GetIconList().IconList16;
            this.LargeImageList = Module1.GetIconList().IconList32;
            // Without AllowDrop the drag enter and drop overrides are never raised.
            this.AllowDrop = true;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.View = System.Windows.Forms.View.Details;
         }
   }
}
