/*
 * A tree node type that passes an optional IQButton on to GQButtonSelectNode and adds no state or
 * behavior of its own.
 */
using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms.Design;
using CyveRio;

using DBs;
using GSys;
using GDef;

namespace Apl
{
    public class GQCmdTreeNode : GQButtonSelectNode
    {
        public GQCmdTreeNode(IQButton b) : base(b)
        {
        }
        public GQCmdTreeNode()
            : base()
        {
        }
        private void InitInst()
        {
        }
    }
}
