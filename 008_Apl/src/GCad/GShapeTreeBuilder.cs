/*
 * Fills a tree on demand: a document node gets a shape child named Main, which points into the
 * document's m_Main, and a shape node lists its attributes.
 */
using System.Windows.Forms;

using System.Xml.Serialization;


namespace GCad
{
	public class GShapeTreeBuilder : GTreeBuilder
	{
		protected override void ExpandChildren(TreeNode node)
		{
			GDocData docnode=node as GDocData;
			if (docnode!=null)
			{
				unsafe
				{
					TopoDS_Shape* shp=&docnode.Document->m_Main;
					// The Main child is added only when m_shape differs from this fixed marker
					// value.
					if (shp->m_shape!=(void*)0xFEFD0000)
					{
						GShapeData s=new GShapeData(shp);
						s.Text="Main";
						node.Nodes.Add(s);
					}
					else
					{
						GShapeData sd=node as GShapeData;
						if (sd!=null)
						{
							sd.InsertAttributes(true,sd);
						}
					}
				}
			}
			else
			{
				GShapeData shp=node as GShapeData;
				if (shp!=null)
				{
					shp.InsertAttributes(true,shp);
				}
			}
		}
		
		protected override TreeNode CreateRootNode(GDocData doc)
		{
			return doc;
		}
	}
}
