/*
 * Wraps each WinForms tree node around a data node that holds its mark state, data tag, text and
 * images, and adds recursive helpers that walk children through a 1-based indexer. Marking
 * recolours a node and can record a select count that later orders nodes for sorting and export. A
 * child-less node with null data serves as a placeholder, so a branch shows an expand box before
 * its real children are loaded. The virtual hooks VerifyNextLevel, ExpandNextLevel and
 * AddNewTreeNode are empty here and are filled by subclasses. GSysCutPasteBuffer keeps separate
 * item buffers for pasting and for moving.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;

namespace GSys
{
	/// <summary>Summary description for GSysTreeNode.</summary>
	public class GSysTreeNode : TreeNode, IComparable, IMarkable, IDisposable
	{
		//   vars  
		protected ISysTreeDataNode _NodeData;             // NodeData from derived classes
		/// <summary>
		/// Zero means the node has no order; MarkNode(y, nsc) sets it and unmarking clears it.
		/// CompareTo compares it, and MarkedNodesToItemBuffer writes it into the exported item.
		/// </summary>
		protected uint _NodeSelectCount; //sorting order
		// constructor/destructor 
		public GSysTreeNode(ISysTreeDataNode n)
		{ InitInst(n); }

		/// <summary>
		/// Clears the data node's back-reference first, so the data node no longer points at a
		/// disposed tree node. Then it disposes each direct child that is a GSysTreeNode, which
		/// recurses through the child's own _dtor, and clears the collection.
		/// </summary>
		private void _dtor()
		{
			int i;
			ISysTreeDataNode d;
			GSysTreeNode n;

			d = _NodeData;
			if(d != null)
			{
				d.TreeNode = null;
				_NodeData = null;
			}

			i = 0;
			// dispose all direct children
			if(i<Nodes.Count)
			do
			{
				n = Nodes[i] as GSysTreeNode;
				if(n != null)  n.Dispose();
			} while(++i < Nodes.Count); 
			
			Nodes.Clear();
		}

		// Methods

		// indexer
		[IndexerName("NodeAtn")]
		public GSysTreeNode this[uint n] { get { return Nodes[(int)n-1] as GSysTreeNode; } }

		// properties
		public ISysTreeDataNode NodeData { get { return _NodeData; } }

		/// <summary>
		/// A placeholder node has no data, so it yields null here.
		/// </summary>
		public object DataTag //inspired by TreeNode.Tag
		{
			get
			{
				if (DataOk) 
					return NodeData.DataTag; 
				return null;
			}
		}
		public virtual bool DataOk { get { return (NodeData != null); } }
		/// <summary>
		/// Asks the data node, not Nodes, because the children may not be loaded yet and Nodes may
		/// hold only the placeholder.
		/// </summary>
		public virtual bool HasDataChildren //not Nodes.Count>1;
		{
			get
			{
				return (DataOk && NodeData.HasDataChildren);
			}
		}
		public virtual int NodeCount { get { return Nodes.Count; } }
		public bool Sortable { get { return (_NodeSelectCount != 0); } }

		// Marking 
		public virtual bool Marked
		{
			// The mark lives in the data node, so a placeholder always reads as unmarked and
			// ignores writes.
			get { return (DataOk && NodeData.Marked); }
			set { if(DataOk) NodeData.Marked = value; }
		}

		public void SetNodeCheck(bool b)
		{ 
			Checked = b;
		}

		public void SetChildNodesCheck(bool b, bool deep)
		{ 
			uint nic, i0;
			GSysTreeNode ni;

			nic = (uint) NodeCount;

			i0 = 1;
			if(nic>0) 
				do
				{ 
					ni = this[i0];
					ni.Checked = b;
					if(deep) ni.SetChildNodesCheck(b, deep);
				} while(++i0<=nic);
		}

		/// <summary>
		/// Returns the marked children, or all marked descendants when deep, and never counts this
		/// node itself. It also adds 1 to *count0 for each marked node with no select count.
		/// Example: two marked children with counts 3 and 0 return 2 and raise *count0 by 1. The
		/// caller initialises *count0.
		/// </summary>
		public unsafe uint CountMarkedChildNodes(bool deep, uint* count0) 
		{ 
			uint cm = 0, nic, i0;
			GSysTreeNode ni;

			nic = (uint) NodeCount;

			i0 = 1;
			if(nic>0) 
				do
				{ 
					ni = this[i0];
					
					if(ni.Marked)
					{ 
						cm++;
						if(!ni.Sortable) ++*count0;
					}
					if(deep) cm += ni.CountMarkedChildNodes(deep, count0);
				} while(++i0<=nic);

			return cm;
		}

		public int ComplementMark()
		{
			return MarkNode(!Marked);
		}

		/// <summary>
		/// nsc is stored only on the change from unmarked to marked, so marking an already marked
		/// node keeps its first order number.
		/// </summary>
		public int MarkNode(bool y, uint nsc)
		{
			if(y && !Marked) _NodeSelectCount = nsc;
			return MarkNode(y);
		}

		public int MarkNode(bool y)
		{
			int rv = 0; //return value: 
						//	0 (no marking changed - Node was and remains maked or unmaked), 
						//	1 (node is currently maked, was not), or -1 (node is currently unmaked, was maked)
			Color nbc, nfc;

			if(y) 
				{ if(!Marked) 
					{ rv = 1; //currently maked and not maked
						BackColor = SystemColors.Highlight; 
						ForeColor = SystemColors.HighlightText;
					}
				}
			else 
			{
				// Unmarking always resets the colours, even on an unmarked node, and reads
				// TreeView.BackColor. So the node must already sit in a TreeView here.
				nbc = TreeView.BackColor;
				BackColor = nbc;
				nfc = SystemColors.WindowText;
				ForeColor = nfc;
				if(Marked) 
				{ 
					_NodeSelectCount = 0;
					rv = -1; //currently unmaked and maked
				}
			}
			// Assigned last because both branches above test the old mark.
			Marked = y;
			return rv;
		}
		 
		/// <summary>
		/// The sum is the net change in marked nodes. Example: marking three children, one of them
		/// already marked, returns 0+1+1 = 2.
		/// </summary>
		public int MarkChildNodes(bool y, bool deep)
		{ 
			int cm = 0;
			uint nic, i0;
			GSysTreeNode ni;

			nic = (uint) NodeCount;

			i0 = 1;
			if(nic>0) 
				do
				{ 
					ni = this[i0];
					cm = ni.MarkNode(y) + cm;
					if(deep) cm = ni.MarkChildNodes(y, deep) + cm;
				} while(++i0 <= nic);

			return cm;
		}

		/// <summary>
		/// Includes this node, so the result is zero or negative. Without deep, only this node is
		/// unmarked, though the loop still visits its children.
		/// </summary>
		public int UnMarkNodes(bool deep)
		{ 
			UInt32 nic, i0;
			GSysTreeNode ni;
			int cm = this.MarkNode(false);

			nic = (uint) NodeCount;

			i0 = 1;
			if(nic>0) 
				do
				{ 
					ni = this[i0];
					if(deep) cm = ni.UnMarkNodes(deep) + cm;
				} while(++i0 <= nic);

			return cm;
		}

		/// <summary>
		/// Pre-order export: this node first, then each child, each child getting the remaining
		/// quota tolist - nm. Example: with tolist 2 and this node marked, nm is 1, so the first
		/// child may add at most one item before the loop stops.
		/// </summary>
		public uint MarkedNodesToItemBuffer(uint tolist, GSysItemBuffer buf)
		{ 
			GSysTreeNode ni;
			UInt32 nm, nic, i0;
			uint tl;
			GSysString s;

			nm = 0;
			tl = tolist;
			if(this.Marked)
			{
				s = new GSysTaggedString(FullPath, (int)_NodeSelectCount);
				buf.Add(s, NodeData);
				nm=1;
				tl = tolist -1;
			}
			
			nic = (uint) NodeCount;
			if(nic>0)
			{
				i0 = 0;
				if(nm<tolist) 
					while(i0<nic)
					{
						++i0;
						nm = this[i0].MarkedNodesToItemBuffer(tolist - nm, buf) + nm;
						if(nm>=tolist) break;
					}
			}
			return nm;
		}

		/// <summary>
		/// Pre-order search that stops at the first hit; it returns null when nothing in the
		/// subtree is marked.
		/// </summary>
		public GSysTreeNode FirstMarkedNode()
		{
			GSysTreeNode rn = null;
			GSysTreeNode ri;
			UInt32 nic, i0;

			if(this.Marked)
			{
				rn = this;
			}
			else
			{
				nic = (uint) NodeCount;
				if(nic>0)
				{
					i0 = 0;
					do
					{
						++i0;
						ri = this[i0];
						if(ri.Marked)
							rn = ri;
						else
							rn = ri.FirstMarkedNode();
					} while(rn == null && i0<nic);
				}
			}
			return rn;
		}

		/// <summary>
		/// Returns 1 for a marked node so FocusChange can total them. On focus loss it uses the
		/// Control colours, and on gain it uses the Highlight colours.
		/// </summary>
		public int FocusChanged(bool lost)
		{
			int rv = 0;

			if(Marked) 
			{
				rv = 1;
				if(lost) 
					{ 
						BackColor = SystemColors.Control; 
						ForeColor = SystemColors.ControlText;
					}
				else
					{ 
						BackColor = SystemColors.Highlight; 
						ForeColor = SystemColors.HighlightText;
					} 
			}
			return rv;
		}
		
		/// <summary>
		/// Result is the number of marked nodes in the whole subtree.
		/// </summary>
		public int FocusChange(bool lost)
		{
			uint nic, i0;
			int rv = this.FocusChanged(lost);

				nic = (uint) NodeCount;
				i0=0;
				if(nic>0)
					while(++i0<=nic)
						rv = this[i0].FocusChange(lost) + rv;

			return rv;
		}

		/// <summary>
		/// Reads FullPath as a file path; FileInfo.Exists is false for directories.
		/// </summary>
		public unsafe GSysString FileNameFromNode(bool* exists)
		{
			GSysString sn = new GSysString();
			 sn.Value = FullPath;
			FileInfo di = new FileInfo(sn.Value);
			*exists = di.Exists;
			return sn;
		}

		public unsafe GSysString FileNameFromNodeCheckExt(bool* ok, GSysString ext)
		{
			*ok = false;
			GSysString ees, sn = new GSysString();
			sn.Value = FullPath;
			FileInfo di = new FileInfo(sn.Value);
			ees = new GSysString(di.Extension);
			// FileInfo.Extension includes the leading dot and is uppercased before comparing. A
			// name with no extension leaves *ok false.
			if(ees.Len()!=0)
			{
				ees.MakeUpper();
				*ok = GSysString.AreEqual(ees, ext);
			}
			return sn;
		}

		/// <summary>
		/// Compares tags by reference. Each child's own tag is tested before its subtree is
		/// searched, and the whole subtree is searched before the next sibling. A null dtag matches
		/// the first node without data.
		/// </summary>
		public GSysTreeNode FindTaggedNode(Object dtag, bool deep)
		{
			UInt32 nic, i0;
			GSysTreeNode rv=null,nn;

			if (dtag == DataTag) rv = this;
			else
			{
				nic = (uint) NodeCount;

				i0=0;
				while(i0<nic)
				{
					++i0;
					nn = this[i0];
					if (dtag == nn.DataTag)  { rv = nn; break; }
					if(deep)
					{
						rv = nn.FindTaggedNode(dtag, deep);
						if(rv != null) break;
					}
				}
			}
			return rv;
		}

		/// <summary>
		/// Always recurses, whatever the depth, matching FullPath exactly.
		/// </summary>
		public GSysTreeNode FindNode(string path)
		{
			UInt32 nic, i0;
			GSysTreeNode nr = null;

			if(path == FullPath) nr = this;
			else
			{
				nic = (uint) Nodes.Count;

				i0=0;
				if(nr == null) while(i0<nic)
				{
					++i0;
					nr = this[i0].FindNode(path);
					if(nr != null) break;
				}
			}
			return nr;
		}

		// build
		public virtual void VerifyNextLevel()   //GetNextLevelNodes
		{
		}
		
		public virtual void ExpandNextLevel()
		{
		}

		public virtual GSysTreeNode AddNewTreeNode(ISysTreeDataNode tn)
		{
			return (GSysTreeNode) null;
		}

		// visible 
		public void VerifyAllNodes()      //GetAllNodes; recursive
		{ 
			UInt32 nic, i;

			// A branch holding only the placeholder is left unloaded. Otherwise the subclass hook
			// verifies this level, and then every child is visited.
			if(!DummyNodeOnly())
			{
				VerifyNextLevel();
				nic = (uint) NodeCount;
				i = 1;
				if(nic>0) do
					{ 
						this[i].VerifyAllNodes(); // recursive
					} while(++i <= nic);
			}
		}
		
		/// <summary>
		/// The placeholder makes the TreeView show an expand box before real children exist.
		/// </summary>
		public void PrepareNextLevel()
		{  if(HasDataChildren) AddDummyNode();
		}

		public void ExpandAllNodes()
		{ 
			UInt32 nic, i;

			ExpandNextLevel();
			// Nodes.Count is read after the hook, so children it just added are expanded too.
			nic = (uint) Nodes.Count;
			i = 1;
			if(nic>0) do
				{ 
					this[i].ExpandAllNodes();
				} while(++i <= nic);
		}

		public void EnterTreeNode(ISysTreeDataNode tn)
		{
			Boolean m;

			if(tn!=null)
			{
				if(tn.TreeNodeOk)
					{
						// The mark is read before adding and reapplied through MarkNode, so the
						// colours follow it; a data node without a tree node goes to the
						// AddNewTreeNode hook.
						m = tn.Marked;
						Nodes.Add(tn.TreeNode);
						tn.TreeNode.MarkNode(m);
					}
				else AddNewTreeNode(tn);
			}
		}

		// internal
		public bool DummyNodeOnly()
		{ 
			// Placeholder test: exactly one child, and that child has no data.
			return (Nodes.Count == 1 && !this[1].DataOk);
		}

		public void RmvDummyNode()
		{ 
			if(DummyNodeOnly()) 
				Nodes.Clear();
		}

		// 
		public virtual int CompareTo(Object b)
		{
			// Orders by select count, lowest first, so nodes without a count sort before counted
			// ones.
			int rv=0;
			UInt32 m, bs;
			
			m = this._NodeSelectCount;
			bs = (b as GSysTreeNode)._NodeSelectCount;

			if(m>bs) rv = 1;
			else if(m<bs) rv = -1;
			return rv;
		}

		// private
		private void AddDummyNode()
		{
			GSysTreeNode t = new GSysTreeNode(null);
			
			this.Nodes.Add(t);
		}

		// initialization
		private void InitInst(ISysTreeDataNode n)
		{
			// Null data makes a placeholder with fixed text and no images taken from data.
			_NodeData = n;
			_NodeSelectCount = 0;
			if(n == null) // dummy node
				Text = "DummyNode";
			else
			{
				ImageIndex = n.ImageIndex;
				SelectedImageIndex = n.SelectedImageIndex;
				Text = n.Text;
			}
		}

		// cleanup 
		protected virtual void Dispose(bool a)
		{ if(a) _dtor();
		}

		public void Dispose()
		{ Dispose(true); GC.SuppressFinalize(this); 
		}
	} // GSysTreeNode

	/// <summary>Buffer for cut (to be moved) and paste items */
	/// into GSys Tree Views </summary>
	public class GSysCutPasteBuffer : IDisposable
	{
		private GSysItemBuffer _PasteBuffer; 
		/// <summary>
		/// Filled through InsTop, separately from the paste buffer.
		/// </summary>
		private GSysItemBuffer _MoveBuffer; 
		private Type _TypeOfItems;

		// constructor/destructor
		public GSysCutPasteBuffer()
		{
			_PasteBuffer = new GSysItemBuffer();
			_MoveBuffer = new GSysItemBuffer();
		}

		/// <summary>
		/// Disposes both buffers and nulls the fields, so members that read a buffer must not be
		/// called afterwards.
		/// </summary>
		void _dtor()
		{
			GSysItemBuffer dummy;

			dummy = _PasteBuffer; if(dummy!=null) dummy.Dispose();
			_PasteBuffer = null;
			dummy = _MoveBuffer; if(dummy!=null) dummy.Dispose();
			_MoveBuffer = null;
			_TypeOfItems = null;
		}

		// Methods

		// properties
		public virtual bool PasteEmpty { get { return _PasteBuffer.Empty; } }
		public Type TypeOfItems { get { return _TypeOfItems; }
								set { _TypeOfItems = value; }}

		// access to copy buffer
		[IndexerName("PasteItem")]
		protected GSysString this[uint i] { get { return _PasteBuffer.ItemPath(i); } }

		public void AddToPaste(GSysString p) 
		{ _PasteBuffer.Add(p, null); }
		public void AddToPaste(GSysString p, Object tag) 
		{ _PasteBuffer.Add(p, tag); }

		// transfer clipboard items for move-operation
		public void InsToMoved(GSysString p) 
		{ _MoveBuffer.InsTop(p); }

		/// <summary>
		/// Empties only the paste buffer and leaves the move buffer as it is.
		/// </summary>
		public void ClearPaste() { _PasteBuffer.Clear(); }

		// cleanup 
		protected virtual void Dispose(bool a)
		{ if(a) _dtor();
		}

		public void Dispose()
		{ Dispose(true); GC.SuppressFinalize(this); 
		}
	} // GSysCutPasteBuffer

}
