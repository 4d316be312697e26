/*
 * Tree node data whose expansion only sets DataExpanded; both constructors defer to
 * GSysTreeDataNode.
 */
namespace GSys
{
    public abstract class GSysXpaTreeNodeData : GSysTreeDataNode
    {
        public GSysXpaTreeNodeData(object tag) :
            base(tag)
        {
        }
        public GSysXpaTreeNodeData()
        {
        }
        public override void ExpandData()
        {
            this.DataExpanded = true;
        }
    }
}
