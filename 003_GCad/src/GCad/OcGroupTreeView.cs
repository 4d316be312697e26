using System.Drawing;
using System.Windows.Forms;
using OCAS;
using GDef;
using GSys;

namespace GCad
{
	/// <summary>
	/// Summary description for OcGroupTreeView.
	/// </summary>
	public class OcGroupTreeView : OcSelectTreeView
	{
		public OcGroupTreeView(IViewBox view) : base(view)
		{
		}

		/// <summary>
		/// Rebuilds one document's group subtree; a document not in the tree is ignored.
		/// </summary>
		public unsafe void UpdateGroups(KOCXDEDoc* doc)
		{
			GDocData doc_node = null;
			doc_node = Find(doc);

			if (doc_node != null)
			{
				bool expanded = doc_node.IsExpanded;
				// Collapsing before clearing lets the previous expansion state be restored after
				// the rebuild.
				doc_node.Collapse();
				doc_node.Nodes.Clear();
				_builder.CreateTree(doc_node);
				if (expanded)
					doc_node.Expand();

				// The rebuild drops the old nodes, so the selection is refreshed.
				UpdateSelection();
			}
		}

		/// <summary>
		/// Rebuilds every document node, then refreshes the selection once at the end.
		/// </summary>
		public void UpdateGroups()
		{
			GDocData doc_node = null;

			// Loop through all the doc nodes
			for (int count = 0; count < Nodes.Count; count++)
			{
				doc_node = Nodes[count] as GDocData;

				if (doc_node != null)
				{
					bool expanded = doc_node.IsExpanded;
					doc_node.Collapse();
					doc_node.Nodes.Clear();
					_builder.CreateTree(doc_node);
					if (expanded)
						doc_node.Expand();
				}
			}

			UpdateSelection();
		}

		protected override GTreeBuilder CreateBuilder()
		{
			GGroupTreeBuilder builder = new GGroupTreeBuilder();

			return builder;
		}

		public event GroupSelectionHandler GroupSelected;

		/// <summary>
		/// The node is taken from e.Node, so a selection raises
		/// GroupSelected only when the node being selected is a group.
		/// </summary>
		protected override unsafe void OnBeforeSelect(TreeViewCancelEventArgs e)
		{
			GGroupData group_data = null;
			TreeNode  group_node;
			KOCGroup* group;
			group_node = e.Node;
			group_data = group_node as GGroupData;

			if (group_data != null)
			{
				group = group_data.Group;
				if (GroupSelected != null)
					GroupSelected(this, group);
			}
			base.OnBeforeSelect(e);
		}
	}
}
