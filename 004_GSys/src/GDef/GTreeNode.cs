/*
 * Links a WinForms tree node to a data node and fills its children from that data node's children,
 * which are numbered from 1. The constructor stores itself in the data node's TreeNode property.
 * VerifyNextLevel clears the current children and calls EnterTreeNode for each data child.
 * ExpandNextLevel asks the data node to expand, then adds a node only for children whose
 * TreeNodeOk is false, and calls PrepareNextLevel on each new node.
 */
using System.Windows.Forms;

namespace GDef
{
	public class GTreeNode : GSys.GSysTreeNode
	{
		public GTreeNode (GSys.ISysTreeDataNode n) : base (n)
		{
			// fnok stays false if the back-link assignment throws, so finally disposes this node
			// before the exception leaves the constructor.
			bool fnok = false;
			try
			{
				n.TreeNode = this;
				fnok = true;
			}
			finally
			{
				if (! fnok)
				{
					Dispose (true);
				} // if
			} // try - finally
		} // constructor

		[System.Runtime.CompilerServices.IndexerName("NodeAt")]
		public GTreeNode this[uint n]
		{
			get
			{
				// The indexer is 1-based: n = 1 reads Nodes[0]; a child that is not a GTreeNode
				// yields null.
				return this.Nodes[(int)(n - 1)] as GTreeNode;
			} // get
		} // index this
		
		public override void VerifyNextLevel ()
		{
			int CurCount = this.Nodes.Count;
			if (CurCount > 0)
			{
				// Existing children are removed first so re-entering every data child does not
				// duplicate them.
				Nodes.Clear ();
			} // if
			uint i;
			GSys.ISysTreeDataNode n = this._NodeData;
			if (n != null)
			{
				uint NodeCount = n.DataCount;
				i = 1;
				while ( i <= NodeCount )
				{
					GSys.ISysTreeDataNode tn = n[i];
					EnterTreeNode (tn);
					i++;
				} // while
			} // if n
		} // next level

		public override void ExpandNextLevel ()
		{
			uint i;
			GSys.ISysTreeDataNode n = this._NodeData;
			if (n != null)
			{
				RmvDummyNode ();

				// Expansion runs before DataCount is read, so the loop sees the loaded children.
				n.ExpandData ();

				GSys.ISysTreeDataNode tn;
				uint NodeCount = n.DataCount;
				i = 1;
				while ( i <= NodeCount )
				{
					tn = n[i];
					if (tn != null)
					{
						// Children already linked are skipped, so repeated expansion adds no
						// duplicates.
						if (! tn.TreeNodeOk)
						{
							AddNewTreeNode (tn).PrepareNextLevel ();
						} // if
					} // if
					i++;
				} // while
			} // if n
		} // expand next level

		public override GSys.GSysTreeNode AddNewTreeNode (GSys.ISysTreeDataNode tn)
		{
			// The constructor sets tn.TreeNode, so the new child is linked both ways.
			GTreeNode lTN = new GTreeNode (tn);
			Nodes.Add (lTN);
			return lTN;
		} // add new tree node
	} // class GTreeNode
} // namespace
