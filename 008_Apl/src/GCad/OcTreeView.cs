/*
 * Shows native documents as root nodes in a Windows Forms tree, while a builder supplied by the
 * derived class creates and updates each subtree. Add, Update and Remove find roots by document
 * pointer, the builder fills and empties subtrees on expand and collapse, and Clear drops native
 * references on the UI thread. Node state such as selection, drag source and drop target is stored
 * in node colours, which the query helpers read back. Mouse handling starts a timed middle-button
 * edit, and drag and drop moves group nodes between parents through a typed data object.
 */
using System;
using OCAS;
using GSys;

namespace GCad
{

	/// <summary>
	/// OcTreeView base implementaion. Derived classes must
	/// implement CreateBuilder.
	/// </summary>
	public abstract partial class OcTreeView : System.Windows.Forms.TreeView, IDocTreeView
	{
		/// <summary>
		/// Every drag is both started and accepted as a move.
		/// </summary>
		static System.Windows.Forms.DragDropEffects MODE = System.Windows.Forms.DragDropEffects.Move;
		/// <summary>
		/// Key under which the dragged node is stored in the data object and read back by
		/// GetDataNode.
		/// </summary>
		static string SRC_TYPE = typeof (GSys.IDragDropSource).ToString() ;

		protected  GTreeBuilder _builder ;
		protected  System.Windows.Forms.TreeNode _selected ;
		protected System.DateTime  _begin ;
		protected GDragDropTreeNode _previousNode ;
		/// <summary>
		/// _selectedNode is the node being dragged; _previousNode is the drop target currently
		/// marked during a drag.
		/// </summary>
		protected GDragDropTreeNode _selectedNode ;

		protected abstract GTreeBuilder CreateBuilder() ;

		public OcTreeView() :base()
		{
		  try {

			  Dock = System.Windows.Forms.DockStyle.Fill ;
			  BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle ;

			  ImageIndex = -1 ;
			  SelectedImageIndex = -1 ;
		  
			  Scrollable = true ;
		 	  HideSelection = false ;
			  LabelEdit = true ;
			  AllowDrop = true ;

			  // The derived override runs before the derived constructor body, so it must not
			  // depend on derived fields set there.
			  _builder = CreateBuilder() ;

			  _selected = null ;
		  }
		  catch {
			  base.Dispose(true) ;
			  throw;
		  }
		}

		private void ReleaseRefs()
		{
			// The call is virtual, so derived DisposeRefs overrides also run during Dispose.
			DisposeRefs();
		}

		public virtual void DisposeRefs()
		{
		  Clear();
		  _builder = null ;
		}

		public virtual unsafe void Add(OCAS.KOCXDEDoc * doc)
		{
			// A document already shown is ignored, so adding it twice still leaves one root.
			if(Find(doc)==null) {
				GDocData /*^ gcc ^*/ root = new GDocData(doc);
				_builder.CreateTree(root);
				Nodes.Add(root) ;
				SetSelectedNode(root);
			}
		}

		///<summary>
		///<semantics>
		///<precondition><code>doc</code> is valid.</precondition>
		///<postconditionconjunct>
		///<code>CurrentDocument</code>.<code>Document</code>
		///<relop>==</relop>
		///<code>doc</code>.</postconditionconjunct>
		///</semantics>
		///</summary>
		public virtual unsafe void Update(OCAS.KOCXDEDoc * doc)
		{
			// Rebuilds from scratch: the old root is removed and disposed, so Find returns null
			// and a fresh tree is built and selected.
			Remove(doc);
			if(Find(doc)==null) {
				GDocData /*^ gcc ^*/ root = new GDocData(doc);
				_builder.CreateTree(root);
				Nodes.Add(root) ;
				SetSelectedNode(root);
			}
		}

		///<summary>
		///<semantics>
		///<precondition><code>doc</code> is valid or the document is
		///not known to the document tree view.</precondition>
		///<postconditionconjunct><code>Find</code><code>doc</code>
		///<relop>==</relop><code>0</code></postconditionconjunct>
		///</semantics>
		///</summary>
		public virtual unsafe void Remove(OCAS.KOCXDEDoc * doc)
		{
			GDocData /*^ gcc ^*/ root = Find(doc);
			if(root!=null) {
				Nodes.Remove(root) ;
				((System.IDisposable)root).Dispose();
			}
		}

		public virtual void Clear()
		{
			// A call from another thread is marshalled to the control's thread, and Invoke waits
			// until ExecClear finishes.
			if(InvokeRequired) {
				Invoke(new System.Windows.Forms.MethodInvoker(this.ExecClear));
			}
			else {
				ExecClear();
			}
		}

		public virtual GDef.GContextMenu LookupContextMenu()
		{
			return ContextMenu as GDef.GContextMenu;
		}

		public virtual bool HandleMenuItemAction(GSys.GSysMenuItem /*^ gcc ^*/
		  mi, GSys.GMenuItemActionInfo ai)
		{
			return false;
		}

		public virtual GDocData /*^ gcc ^*/ CurrentDocument
		{
			get {
				// Walks from the selected node up to the nearest document root; the result is null
				// when nothing is selected or no ancestor is a document.
				for(System.Windows.Forms.TreeNode /*^ gcc ^*/
				  node = SelectedNode;
				  node!=null;
				  node = node.Parent) {
					GDocData /*^ gcc ^*/
					  data = node as GDocData;
					if(data!=null) {
						return data;
					}
				}
				return null;
			}
		}

		public virtual unsafe KOCXDEDoc * SelectedDocument
		{
			set {
				// A null document is ignored; an unknown one makes Find return null, which clears
				// the selection.
				if(value!=null) {
					SetSelectedNode(Find(value));
				}
			}
		}

		[System.Runtime.CompilerServices.IndexerName("ActionEnabled")]
		public virtual GSys.ActionCode this[ GSys.ActionId macid ]
		{
			get {
				// The base reports code 0 for every action id.
				return 0;
			}
		}

		public static bool IsParentSelected(System.Windows.Forms.TreeNode node)
		{
			bool selected = false;
			if(node!=null) {
				System.Windows.Forms.TreeNode parent = node.Parent;
				// True if any ancestor is marked selected. For a node whose grandparent is blue,
				// the recursion goes through the parent to the grandparent and returns true; a
				// root always yields false.
				selected = IsParentSelected(parent)|IsMarkedSelected(parent);
			}
			return selected;
		}

		protected unsafe GDocData /*^ gcc ^*/ Find(KOCXDEDoc * doc)
		{
			// Searches only top-level nodes and compares document pointers by identity.
			for(int i=0;i<Nodes.Count;i++) {
				GDocData /*^ gcc ^*/
				  node = IthNode(i);
				if(node!=null&&doc==node.Document) {
					return node;
				}
			}
			return null;
		}

		/// <summary>Returns true, if <code>node</code> is editable,
		/// otherwise false.</summary>
		protected virtual bool IsEditable(System.Windows.Forms.TreeNode node)
		{
			// Because the base allows no editing, the mouse handlers start an edit only when a
			// derived class overrides this.
			return false;
		}

		protected virtual void EditNode(System.Drawing.Point pt)
		{
			_selected.BeginEdit() ;
		}

		protected override void OnBeforeExpand(System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			_builder.ExpandNode(e.Node);
			base.OnBeforeExpand(e);
		}

		protected override void OnAfterCollapse(System.Windows.Forms.TreeViewEventArgs e)
		{
			_builder.CollapseNode(e.Node);
			base.OnAfterCollapse(e);
		}

		protected override unsafe void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			GSys.GSysTabPage /*^ gcc ^*/ gts = null;
			// Finds the nearest enclosing tab page, so that a click in the tree makes that page
			// the focused one.
			for(System.Windows.Forms.Control c = this; c != null; c = c.Parent) {
				if ((gts = c as GSys.GSysTabPage)!=null) break;
			}
			if (gts!=null) gts.MakeFocusPage();
			System.Drawing.Point /*^ gcc ^*/
			  pt = new System.Drawing.Point(e.X, e.Y);
			System.Windows.Forms.TreeNode node
			  = GetNodeAt(pt);

			if(node!=null&&IsEditable(node)) {
				GDocData data = node
				  as GDocData;

				if(data!=null) {
					SelectedDocument = data.Document;
				}
				// A middle-button press on an editable node records the node and the start time
				// for the hold test in OnMouseUp.
				if(e.Button==System.Windows.Forms.MouseButtons.Middle) {
					_selected = node;
					System.DateTime
						  now  = System.DateTime.Now ;
					_begin = now ;
				}
			}

			base.OnMouseDown (e) ;
		}

		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			if(_selected!=null) {
				System.DateTime
				  end = System.DateTime.Now ;
				// Ticks are 100 ns, so dividing by 10000 gives milliseconds. A 150 ms hold is
				// 1,500,000 ticks, or 150 ms, which is over 100 and starts an edit; a shorter hold
				// only clears _selected.
				if((int)((end.Ticks-_begin.Ticks)/10000)>100) {
					System.Drawing.Point /*^ gcc ^*/
					  pt  = new System.Drawing.Point(e.X, e.Y);
					System.Drawing.Point /*^ gcc ^*/
					  screen = PointToScreen(pt);
					EditNode(screen);
				}
				_selected = null;
			}

			base.OnMouseUp(e);
		}

		protected virtual bool IsTargetValid(System.Windows.Forms.TreeNode drag, System.Windows.Forms.TreeNode target)
		{
			return false;
		}

		protected virtual bool IsSourceValid(System.Windows.Forms.TreeNode drag)
		{
			// Only a drag-and-drop node flagged as a source qualifies; null fails the type test.
			return(drag is GDragDropTreeNode &&
				 (( GDragDropTreeNode )drag).IsDragDropSource) ;
		}

		protected virtual void OnDragStart(GDragDropTreeNode node)
		{
		}

		protected virtual void OnDragCancel(GDragDropTreeNode node)
		{
		}

		protected virtual void OnDragComplete(GDragDropTreeNode drag, GDragDropTreeNode trg)
		{
		}

		protected override void OnItemDrag(System.Windows.Forms.ItemDragEventArgs e)
		{
			GDragDropTreeNode /*^ gcc ^*/
			  node = e.Item as GDragDropTreeNode;
			if(IsSourceValid(node)) {
				_selectedNode = node;
				OnDragStart(node);
				// Clears the colour of a target that an earlier drag left marked.
				ResetColor(_previousNode) ;
				System.Windows.Forms.DataObject /*^ gcc ^*/
				  data = new System.Windows.Forms.DataObject();
				// Storing the node under SRC_TYPE lets GetDataNode retrieve it in the drag
				// handlers.
				data.SetData(SRC_TYPE, true, node);
				DoDragDrop(data, MODE) ;
			}
		}

		protected override void OnDragLeave(System.EventArgs e)
		{
			// Restores the dragged node's colours, marks the last hovered target again and reports
			// the cancellation to the derived class.
			ResetColor(_selectedNode);
			MarkTarget(_previousNode);
			OnDragCancel(_selectedNode);
		}

		protected override void OnDragOver(System.Windows.Forms.DragEventArgs e)
		{
			System.Drawing.Point /*^ gcc ^*/
			  drag = new System.Drawing.Point(e.X, e.Y);
			System.Drawing.Point /*^ gcc ^*/
			  tree = PointToClient(drag);
			// yPos is the distance from the pointer to the bottom edge. With Height 200 and
			// pointer Y 150, yPos is 50, which falls in the lower half, so the next visible node
			// is scrolled into view; in the upper half the previous node is.
			int /*^ gcc ^*/
			  yPos  = Height-tree.Y;

			if(yPos<Height/2&&yPos>0) {
				System.Windows.Forms.TreeNode node
				  = GetNodeAt(tree);
				if(node!=null&&node.NextVisibleNode!=null) {
					node.NextVisibleNode.EnsureVisible();
				}
			}

			if(yPos>Height/2&&yPos<Height) {
				System.Windows.Forms.TreeNode node
				  = GetNodeAt(tree);
				if(node!=null&&node.PrevVisibleNode!=null) {
					node.PrevVisibleNode.EnsureVisible();
				}
			}

			// On every move the old target is unmarked, and a node is marked again only if the
			// node under the pointer is a valid target.
			ResetColor(_previousNode) ;
			_previousNode = null ;
		  GGroupData target;
			GGroupData /*^ gcc ^*/
			  data = GetDataNode(e) as GGroupData;
			if(data!=null) {
				target = GetNodeAt(tree) as GGroupData;
				// Only group nodes take part; GetNodeAt may return null or a node that is not a
				// group, which IsTargetValid receives as a null target.
				if(IsTargetValid(data, target)) {
					_previousNode = target;
					MarkTarget(target);
				}
			}
		}

		protected override void OnDragEnter(System.Windows.Forms.DragEventArgs e)
		{
			// Tracking state starts fresh each time a drag enters the tree, and the source node is
			// highlighted.
			e.Effect = MODE ;
			_previousNode = null ;
			_selectedNode = null ;
			MarkSource(GetDataNode(e)) ;
		}

		protected override void OnDragDrop(System.Windows.Forms.DragEventArgs e)
		{
		  GGroupData target;
			GGroupData /*^ gcc ^*/
			  data = GetDataNode(e) as GGroupData;

			if(data!=null) {
				GGroupData /*^ gcc ^*/
				  copy  ;
				System.Drawing.Point /*^ gcc ^*/
				  drag = new System.Drawing.Point(e.X, e.Y);
				System.Drawing.Point /*^ gcc ^*/
				  tree = PointToClient(drag);
				target = GetNodeAt(tree) as GGroupData;
				ResetColor(target);
				ResetColor(data);
				// The base rejects every target, so a drop happens only when a derived class
				// accepts one, and that target must be non-null because its Nodes are used.
				if(IsTargetValid(data, target)) {
					// The copy is added and the target expanded before the original is removed;
					// the derived class is notified last.
					copy = data.Copy();
					target.Nodes.Add(copy);
					_builder.ExpandNode(target);
					target.Expand();
					data.Remove();
					OnDragComplete(data, target);
				}
			}
		}

		protected void ResetColor(System.Windows.Forms.TreeNode node)
		{
			if(node!=null) {
				// The background is set first, so the node is no longer blue when
				// SetForegroundColor checks it, and its foreground is always updated.
				node.BackColor = System.Drawing.SystemColors.HighlightText;
				SetForegroundColor(node, System.Drawing.SystemColors.ControlText) ;
			}
		}

		/// <summary>
		/// True for a node that MarkSelected coloured.
		/// </summary>
		public static bool IsMarkedSelected(System.Windows.Forms.TreeNode node)
		{
			// Selection is stored only as colour: in this class only MarkSelected paints nodes
			// blue, and the selection queries read that colour back.
			return node != null && node.BackColor == System.Drawing.Color.Blue;
		}

		protected void MarkSelected(System.Windows.Forms.TreeNode node)
		{
			if(node!=null) {
				node.BackColor = System.Drawing.Color.Blue;
				node.ForeColor = System.Drawing.SystemColors.HighlightText;
			}
		}

		protected void MarkPath(System.Windows.Forms.TreeNode node)
		{
			if(node!=null) {
				node.BackColor = System.Drawing.Color.Gainsboro;
				SetForegroundColor(node, System.Drawing.SystemColors.ControlText) ;
			}
		}

		protected void MarkSource(System.Windows.Forms.TreeNode node)
		{
			if(node!=null) {
				node.BackColor = System.Drawing.SystemColors.Highlight;
				node.ForeColor = System.Drawing.SystemColors.HighlightText;
			}
		}

		protected void MarkTarget(System.Windows.Forms.TreeNode node)
		{
			if(node!=null) {
				node.BackColor = System.Drawing.SystemColors.GrayText;
				node.ForeColor = System.Drawing.SystemColors.HighlightText;
			}
		}

		///<summary>
		///<semantics>
		///<precondition><code>node</code> is valid.</precondition>
		///<precondition><code>node.IsVisible</code>.</precondition>
		///<postconditionconjunct><code>SelectedNode</code>==
		///<code>node</code>.</postconditionconjunct>
		///</semantics>
		///</summary>
		protected void SetSelectedNode(System.Windows.Forms.TreeNode node)
		{
			// Assigns only when the node differs; a null node clears the selection.
			if(SelectedNode!=node) {
				SelectedNode = node;
			}
		}

		///<summary>
		///<semantics>
		///<postconditionconjunct><code>result</code> is the first
		///(smallest index value) selected treenode</postconditionconjunct>
		///</semantics>
		///</summary>
		protected System.Windows.Forms.TreeNode GetFirstSelected()
		{
			return GetFirstSelectedRec(Nodes);
		}

		protected System.Windows.Forms.TreeNode /*^ gcc ^*/
		  GetNextSelected(System.Windows.Forms.TreeNode node)
		{
			// Scans the later siblings of node for the next one marked selected; a root or the
			// last sibling gives null. With siblings a, b and c where only c is blue, starting
			// from a skips b and returns c.
			System.Windows.Forms.TreeNode next = null ;
			System.Windows.Forms.TreeNode /*^ gcc ^*/
			  parent = node.Parent;
			if(parent!=null) {
				int /*^ gcc ^*/
				  i = node.Index+1;
				if(i<parent.Nodes.Count) {
					while(next==null) {
						next = parent.Nodes[i];
						i++;
						if(!IsMarkedSelected(next)) {
							next = null;
						}
						if(i>=parent.Nodes.Count) {
							break;
						}
					}
				}
			}
			return next;
		}

		protected void SyncNodes(System.Windows.Forms.TreeNode nNode, System.Windows.Forms.TreeNode oNode)
		{
			// Copies expansion state from the old tree to the new one, pairing children by exact
			// text; every old child with matching text is visited, so all duplicate names are
			// applied.
			if(oNode.IsExpanded) {
				nNode.Expand() ;
			}
			for(int ni=0;ni<nNode.Nodes.Count;ni++) {
				System.Windows.Forms.TreeNode /*^ gcc ^*/
				  nTr = nNode.Nodes[ni];
				for(int oi=0;oi<oNode.Nodes.Count;oi++) {
					System.Windows.Forms.TreeNode /*^ gcc ^*/
					  oTr = oNode.Nodes[oi];
					if(String.Compare(nTr.Text, oTr.Text)==0) {
						SyncNodes(nTr, oTr) ;
					}
				}
			}
		}

		private GDragDropTreeNode GetDataNode(System.Windows.Forms.DragEventArgs e)
		{
			GDragDropTreeNode /*^ gcc ^*/
			  data = null;
			// Null when the drag carries nothing under SRC_TYPE or the object is not a
			// drag-and-drop node.
			if(e.Data.GetDataPresent(SRC_TYPE, false)) {
				data = e.Data.GetData(SRC_TYPE) as GDragDropTreeNode;
			}
			return data;
		}

		private System.Windows.Forms.TreeNode /*^ gcc ^*/
		  GetFirstSelectedRec(System.Windows.Forms.TreeNodeCollection nodes)
		{
			System.Windows.Forms.TreeNode /*^ gcc ^*/
			  node = null;
			// Checks every node on this level for a blue one before descending child by child, so
			// a blue second root wins over a blue grandchild of the first root.
			for(System.Collections.IEnumerator /*^ gcc ^*/
			  it = nodes.GetEnumerator() ;
			  node==null&&it.MoveNext();) {
				node = it.Current as System.Windows.Forms.TreeNode;
				if(!IsMarkedSelected(node)) {
					node = null;
				}
			}
			if(node==null) {
				for(System.Collections.IEnumerator /*^ gcc ^*/
				  it = nodes.GetEnumerator() ;
				  it.MoveNext();) {
					System.Windows.Forms.TreeNode /*^ gcc ^*/
					  trNode = it.Current as System.Windows.Forms.TreeNode;
					node = GetFirstSelectedRec(trNode.Nodes);
					if(node!=null) break;
				}
			}
			return node;
		}

		void SetForegroundColor(System.Windows.Forms.TreeNode node, System.Drawing.Color color)
		{
			// Selected nodes keep their colours, and group nodes refresh themselves instead of
			// taking the given colour.
			if(!IsMarkedSelected(node)) {
				GGroupData group = node as GGroupData;
				if(group!=null) {
					group.Refresh() ;
				}
				else {
					node.ForeColor = color;
				}
			}
		}

		private void ExecClear()
		{
			// Nodes stay in the tree; only their native document references and tags are cleared,
			// and the edit and drag fields are reset.
			int count = Nodes.Count;
			for(int i=0;i<count;i++) {
				GDocData /*^ gcc ^*/
				  node = IthNode(i);
				if(node!=null) {
					node.NullifyKOCXDocRef();
				}
			}
			GDragDropTreeNode.NullifyTags(Nodes);
			_selected = null;
			_previousNode = null;
			_selectedNode = null;
		}

		private GDocData /*^ gcc ^*/ IthNode(int i)
		{
			// Null for a top-level node that is not a document root.
			return Nodes[i] as GDocData;
		}

		protected override void Dispose(bool disposing)
		{
			// ReleaseRefs runs DisposeRefs, including any overrides, and base disposal runs even
			// if that throws.
			if(disposing) {
				try {
					ReleaseRefs();
				}
				finally {
					base.Dispose(true);
				}
			}
			else {
				base.Dispose(false);
			}
		}
	}
}
