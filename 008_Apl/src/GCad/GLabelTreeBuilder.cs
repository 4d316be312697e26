/*
 * Extends the base tree builder so that the document root's text gets a suffix read as a C string
 * from native document memory, and so that attribute nodes use image 5 both when unselected and
 * when selected.
 */
using System;
using OCAS;

namespace GCad
{
	public class GLabelTreeBuilder : GTreeBuilder
	{
		protected override unsafe System.Windows.Forms.TreeNode /*^ gcc ^*/
		  CreateRootNode(GDocData doc)
		{
			System.Windows.Forms.TreeNode /*^ gcc ^*/
			  node = base.CreateRootNode(doc);
			sbyte * strName = (sbyte*)(*(int*)(((byte *)doc.Document)+44));
			node.Text += ": "+new string(strName);
			return node;
		}

		protected virtual System.Windows.Forms.TreeNode /*^ gcc ^*/
		  CreateAttribNode(String name)
		{
			System.Windows.Forms.TreeNode /*^ gcc ^*/
			  node = new System.Windows.Forms.TreeNode(name);
			node.ImageIndex = 5;
			node.SelectedImageIndex = 5;
			return node;
		}
	}
}
