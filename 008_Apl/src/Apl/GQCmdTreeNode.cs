using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms.Design;
using CyveRio;

using DBs;
using ADO;
using GSys;
using GDef;
using GData;

namespace Apl
{
    /// <summary>
    /// Command-tree node; it adds nothing to GQButtonSelectNode except these constructors.
    /// </summary>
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
