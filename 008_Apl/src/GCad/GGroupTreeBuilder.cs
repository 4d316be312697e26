/*
 * Fills a tree on demand by node type: a document node gets one group child named Root built from
 * its m_NumGr, a group node inserts its children, and a shape node lists its attributes.
 */
using System.Windows.Forms;

using System.Xml.Serialization;


namespace GCad
{
	public class GGroupTreeBuilder : GTreeBuilder
	{
		protected override void ExpandChildren(TreeNode node)
		{
			GDocData docnode=node as GDocData;
			if (docnode!=null)
			{
				unsafe
				{
					GGroupData g=new GGroupData(docnode.Document->m_NumGr);
					g.Text="Root";
					node.Nodes.Add(g);
				}
			}
			else 
			{
				GGroupData group=node as GGroupData;
				if (group!=null)
				{
					InsertNodes(group);
				}
				else
				{
					GShapeData shape=node as GShapeData;
					if (shape!=null)
					{
						shape.InsertAttributes(true,shape);
					}
				}
			}
		}
		
		/// <summary>
		/// The document node itself is the root, so its first expansion goes through the GDocData
		/// branch.
		/// </summary>
		protected override TreeNode CreateRootNode(GDocData doc)
		{
			return doc;
		}
	}
}
