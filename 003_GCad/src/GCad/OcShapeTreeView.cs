/*
 * Shows shapes in a selection tree whose nodes are built by GShapeTreeBuilder. The class also
 * declares an event for reporting shape selections.
 */
using System.Drawing;
using System.Windows.Forms;
using OCAS;
using GDef;
using GSys;

namespace GCad
{
	/// <summary>
	/// Summary description for OcShapeTreeView.
	/// </summary>
	public class OcShapeTreeView : OcSelectTreeView
	{
		public OcShapeTreeView(IViewBox view) : base(view)
		{
		}

		protected override GTreeBuilder CreateBuilder()
		{
			GShapeTreeBuilder builder = new GShapeTreeBuilder();

			return builder;
		}

        /// <summary>
        /// Searches depth-first from node for a GShapeData whose shape the native equality call
        /// reports as equal (nonzero), and stops at the first match. When select is true, that node
        /// is coloured white on blue. Returns whether any match was found.
        /// </summary>
        private unsafe bool MarkupShape(TreeNode node, TopoDS_Shape* shape, bool select)
		{
			bool result = false;
			int count = 0;
			GShapeData data = node as GShapeData;

			if (data != null)
			{
				unsafe
				{
					TopoDS_Shape* data_shape = data.Shape;

					if (Module.OCC_TopoDS_Shape__isEqual(shape, data_shape) != 0)
					{
						if (select)
						{
							node.BackColor = Color.Blue;
							node.ForeColor = Color.White;
						}
						result = true;
					}
				}
			}
			for (count = 0; !result && count < node.Nodes.Count;count++)
			{
				TreeNode child = node.Nodes[count];

				result |= MarkupShape(child, shape, select);
			} 

			return result;
		}

		public event ShapeSelectionHandler ShapeSelected;
	}
}
