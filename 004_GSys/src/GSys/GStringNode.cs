/*
 * Abstract tree-node data that exposes a stored text and reports no children: both item lookups
 * return null, both counts return zero and both expanded flags return true.
 */
namespace GSys
{
	public abstract class GStringNode : GSysXpaTreeNodeData
	{
		string _Text;
		public override string Text 
		{
			get {return _Text;}
		}

		[System.Runtime.CompilerServices.IndexerName("DataItemAt")]
		public virtual ISysDataNode this [uint n]
		{
			get {return null;}
		}

		public virtual ISysDataNode get_SubItemAt(uint n)
		{
			return(null);
		}
		public virtual bool SubItemsExpanded
		{
			get {return(true);}
		}

		public virtual bool DataItemsExpanded
		{
			get {return(true);}
		}

		public uint SubItemsCount()
		{
			return((uint)0);
		}

		public uint DataItemsCount()
		{
			return((uint)0);
		}

	}
}
