using System;
using System.Windows.Forms;

namespace GSys
{
    /// <summary>Tree node that can be dragged: it offers itself (its Tag) as the item to drop.</summary>
    public class GDragDropTreeNode : TreeNode, IDragDropSource
    {
        public virtual bool IsDragDropSource { get { return false; } }
        public virtual Type TypeOfItems { get { return GetType(); } }
        public virtual int ItemsToDrop { get { return IsDragDropSource ? 1 : 0; } }
        public virtual object FirstItemToDrop { get { return this; } }
        public virtual object this[uint n] { get { return n == 1 ? FirstItemToDrop : null; } }

        /// <summary>Clears the Tag of every node in nodes and their children.</summary>
        public static void NullifyTags(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                n.Tag = null;
                NullifyTags(n.Nodes);
            }
        }
    }
}
