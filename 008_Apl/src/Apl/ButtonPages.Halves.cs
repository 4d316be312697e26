using System.Collections.Generic;
using System.Windows.Forms;
using DBs;
using GSys;

namespace Apl
{
    /// <summary>
    /// Places buttons that share a cell: in display order, a button whose cell (row, column, from 1) is
    /// taken moves to the next free cell, row by row with the given number of columns.
    /// </summary>
    internal static class ButtonGrid
    {
        public static void ResolveConflicts(GQButtonSelectNode parent, int columns)
        {
            if (columns < 1) columns = 1;
            HashSet<long> used = new HashSet<long>();
            for (uint i = 1; i <= (uint)parent.CountChildren; i++)
            {
                GQButtonSelectNode n = parent[i];
                int r = n.Row < 1 ? 1 : n.Row, c = n.Column < 1 ? 1 : n.Column;
                while (used.Contains(((long)r << 32) | (uint)c))
                {
                    if (++c > columns) { c = 1; r++; }
                }
                used.Add(((long)r << 32) | (uint)c);
                n.Row = r;
                n.Column = c;
            }
        }
    }

    public abstract partial class GQButtonSelectPage
    {
        protected void CheckRowColConflicts()
        {
            ButtonGrid.ResolveConflicts(_DisplayNode, ClientSize.Width / (_ButtonWidth + 2));
        }

        /// <summary>
        /// Builds the button tree from XML: every "Button" child is a button (its node keeps the element,
        /// from which a copy takes its state), its own "Button" children the buttons of the next level.
        /// The page shows the top level.
        /// </summary>
        protected void UpdateButtons(GXmlElement xml)
        {
            _ButtonSelectRootNode = new GQButtonSelectNode();
            AddButtons(_ButtonSelectRootNode, xml);
            _DisplayNode = _ButtonSelectRootNode;
        }

        void AddButtons(GQButtonSelectNode parent, GXmlElement xml)
        {
            if (xml == null)
                return;
            for (uint i = 1; i <= (uint)xml.Childs; i++)
            {
                GXmlElement bx = xml.get_XmlEleAt(i);
                if (bx == null || bx.Name == null || bx.Name.Value != "Button")
                    continue;
                GQSimpleButton b = new GQSimpleButton();
                b.SetWdtHgt(_ButtonWidth, _ButtonHeight);
                b.StateFromXmlDoc(bx);
                GQButtonSelectNode n = CreateNode(parent, bx, b);
                n.GXmlNode = bx;
                AddButtons(n, bx);
            }
        }
    }

    public partial class GQActionTriggerBox
    {
        void CheckRowColConflicts()
        {
            ButtonGrid.ResolveConflicts(_DisplayNode, ClientSize.Width / (_ButtonWidth + 2));
        }
    }

    public partial class GQCmdExecutePage
    {
        /// <summary>Loads the command tree the DB manager keeps under the tree's name.</summary>
        public unsafe bool LoadCmdTree(KQName* treenam, int level)
        {
            int p = treenam == null ? 0 : *(int*)((byte*)treenam + 12 + 16);
            string nam = p == 0 ? null : new string((sbyte*)p);
            GXmlElement xml = nam == null ? null : GSysDllStatic.Static.DBsMgr.GetXml(nam, null);
            if (xml == null)
                return false;
            UpdateAll(xml);
            return true;
        }
    }
}
