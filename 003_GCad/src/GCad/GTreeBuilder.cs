/*
 * Builds a Windows Forms tree for a document: CreateTree makes the root node, lets ExpandChildren
 * fill it, then InsertNodes attaches the root below the document node unless the root is the
 * document itself. Children are created lazily: ExpandNode fills collapsed leaves one level down
 * and recurses into expanded nodes, while CollapseNode drops the children of collapsed nodes so
 * they are rebuilt on the next expand. The base class keeps a no-op expansion and returns the
 * document as its root; subclasses override these hooks.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using GSys;

namespace GCad
{
	public abstract partial class GTreeBuilder
	{
		public void CreateTree(GDocData node)
		{
			System.Windows.Forms.TreeNode child = null;
			child = CreateRootNode(node);
			ExpandChildren(child);
			InsertNodes(node, child);
		}

		public void ExpandNode(System.Windows.Forms.TreeNode node)
		{
			System.Windows.Forms.TreeNode child = null;

			for(int i = 0;i < node.Nodes.Count;i++)
			{
				child = node.Nodes[i];

				if(!child.IsExpanded)
				{
					// Only a node with no children yet is filled, so expanding twice adds no
					// duplicates.
					if(child.Nodes.Count < 1)
					{
						//create children
						ExpandChildren(child);
					}
				}
				else
				{
					ExpandNode(child);
				}
			}
		}

		public void CollapseNode(System.Windows.Forms.TreeNode node)
		{
			System.Windows.Forms.TreeNode child = null;

			for(int i = node.Nodes.Count - 1;i >= 0;i--)
			{
				child = node.Nodes[i];

				if(!child.IsExpanded)
				{
					//delete children
					child.Nodes.Clear();
				}
				else
				{
					CollapseNode(child);
				}
			}
		}

		unsafe protected System.Windows.Forms.TreeNode CreateLabelNode(OCAS.KOCTDFLabel *label)
		{
			GLabelData node = new GLabelData(label); //is TreeNode
			return node;
		}

		unsafe protected System.Windows.Forms.TreeNode CreateShapeNode(TopoDS_Shape *shape)
		{
			GShapeData node = new GShapeData(shape);
			return node;
		}

		// A builder that lists nothing below its root (the document list) keeps the default.
		protected virtual void ExpandChildren(System.Windows.Forms.TreeNode node)
		{
		}

		protected virtual System.Windows.Forms.TreeNode CreateRootNode(GDocData doc)
		{
			return doc;
		}

		/// <summary>
		/// Adds the group's sub-groups and shapes, as the kernel holds them, below the group node.
		/// </summary>
		unsafe protected void InsertNodes(GGroupData group)
		{
			OCAS.KOCGroup* g = group.Group;
			// A group without a kernel group pointer adds nothing; sub-groups are added before
			// shapes.
			if(g == null)
				return;
			foreach(System.IntPtr sub in OcasNative.SubGroups(g))
			{
				group.Nodes.Add(new GGroupData((OCAS.KOCGroup*)sub));
			}
			foreach(System.IntPtr shp in OcasNative.GroupShapes(g))
			{
				group.Nodes.Add(CreateShapeNode((TopoDS_Shape*)shp));
			}
		}

		protected virtual void InsertNodes(GDocData doc, System.Windows.Forms.TreeNode root)
		{
			// A root that is the document itself, as the default CreateRootNode returns, is not
			// added to its own nodes.
			if(root != null && root != doc)
			{
				doc.Nodes.Add(root);
			}
		}

		unsafe protected virtual System.Windows.Forms.TreeNode CreateAttribNode(TDF_Attribute* attr, GAttribData wrap)
		{
			return null;
		}

	}
}
