/*
 * Tree node that wraps a native shape and caches its hash after the first read. It also holds name
 * tables for shape types and orientations, and its static helpers add leaf attribute nodes to a
 * parent.
 */
using System;
using OCAS;
using System.Windows.Forms;

namespace GCad
{
	public partial class GShapeData : TreeNode, IDisposable
	{
		private static readonly string[] SHAPE_ENUM;
		
		private static readonly string[] ORIENT_ENUM;
		
		private unsafe TopoDS_Shape* _shape;
		
		private static void AppendChild(TreeNode n, string name, int present)
		{
			// A zero flag means the attribute is absent, so no child is added.
			if (present != 0)
			{
				n.Nodes.Add(CreateAttribNode(name));
			}
		}
		
		private static TreeNode CreateAttribNode(string name)
		{
			TreeNode node = new TreeNode(name);
			node.ImageIndex = 5;
			node.SelectedImageIndex = 5;
			return node;
		}
		
		private void Destroy()
		{
			NullifyShape();
		}
		private long _hashCode;
		
		public unsafe TopoDS_Shape* Shape
		{
			get
			{
				return _shape;
			}
		}
		
		public virtual unsafe long HashCode
		{
			get
			{
				// A negative value marks the hash as not yet computed; once it is filled, later
				// reads reuse it.
				if (_hashCode < 0)
				{
					_hashCode = GEDTopoBase.HashCode(_shape, false);
				}
				return _hashCode;
			}
		}
		
		protected virtual new void Dispose(bool disposing)
		{
			if (disposing)
			{
				Destroy();
				return;
			}
			NullifyShape();
		}
		
		public new void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		static GShapeData()
		{
			// Follows the order of Open CASCADE's TopAbs_ShapeEnum, so a type value can index it
			// directly; ORIENT_ENUM likewise follows TopAbs_Orientation.
			SHAPE_ENUM = new string[9];
			SHAPE_ENUM[0] = "Compound";
			SHAPE_ENUM[1] = "CompSolid";
			SHAPE_ENUM[2] = "Solid";
			SHAPE_ENUM[3] = "Shell";
			SHAPE_ENUM[4] = "Face";
			SHAPE_ENUM[5] = "Wire";
			SHAPE_ENUM[6] = "Edge";
			SHAPE_ENUM[7] = "Vertex";
			SHAPE_ENUM[8] = "Shape";
			ORIENT_ENUM = new string[4];
			ORIENT_ENUM[0] = "Forward";
			ORIENT_ENUM[1] = "Reversed";
			ORIENT_ENUM[2] = "Internal";
			ORIENT_ENUM[3] = "External";
		}
	}
}
