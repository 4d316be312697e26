/*
 * Adds a viewer link and selection highlighting to the document tree. A shape group set through
 * SelectedShapes is passed to the abstract UpdateSelectedNode for each root node. The same update
 * runs again after a node expands and when the control becomes visible; while the control is
 * hidden, updates are skipped. Menu actions, context menus and two key characters are forwarded to
 * the view, and picking a document root raises DocumentSelected.
 */
using System;
using OCAS;

namespace GCad
{
	/// <summary>
	/// TreeView showing a <code>KOCXDEDoc</code> tree with nodes showing
	/// entities selected in the current viewer. It provides bidirectional
	/// <em>SelectNotifier</em> synchronization.
	/// </summary>
	public abstract class OcSelectTreeView : OcTreeView, GSys.IMenuItemActionTarget
	{
	    protected  IViewBox _view ;
	    protected  GShapeGroup _selectedGrp  ;
	    protected bool _updating  ;
	    /// <summary>
	    /// True from construction until Dispose(true) runs ReleaseRefs; StillValid exposes it.
	    /// </summary>
	    protected bool _StillValid  ;

		public abstract GSys.GSysMainWindow SysMainWnd {
			get;
		}

		public abstract GSys.GSysMainMenu MainMenu {
			get;
		}

		public abstract void SetContextTlB () ;

		protected abstract void UpdateSelectedNode(System.Windows.Forms.TreeNode node);

		public event GDocumentHandler DocumentSelected;

		protected OcSelectTreeView( IViewBox view)
		{
		  // If setup throws, the partly built control is disposed before the exception propagates.
		  try {

			  _StillValid = true ;
			  
			  _view = view;
			  _selectedGrp = null ;
		  }
		  catch {
			  base.Dispose(true) ;
			  throw;
		  }
		}

		private void ReleaseRefs()
		{
			_StillValid = false ;
		}

		///<summary>
		///<semantics>
		///<postconditionconjunct><code>value0</code>==
		///<code>this</code>.</postconditionconjunct>
		///<postconditionconjunct><code>value1</code>==
		///<code>doc</code>.</postconditionconjunct>
		///<postconditionconjunct><code>DocumentSelected</code>(<code>doc</code>)
		///is called.</postconditionconjunct>
		///</semantics>
		///</summary>
		protected unsafe void raise_DocumentSelected(object value0, OCAS.KOCXDEDoc * value1) {
			// Copying the delegate first means a handler removed after the null check cannot lead
			// to a null call.
			GDocumentHandler tmp = this.DocumentSelected ;
			if (tmp != null) {
				tmp(value0, value1);
			}
		}

		public virtual void CreateMenu()
		{
			// Builds the menu once, since later calls see a non-null ContextMenu; without a view
			// nothing is built, because CloneMenuItem uses the view.
			if(_view!=null&&ContextMenu==null) {
				GDef.GContextMenu /*^ gcc ^*/ cm = new GDef.GContextMenu();
				ContextMenu = cm;
				CloneMenuItem(cm, GSys.ActionId.AcIdInPla);
				CloneMenuItem(cm, GSys.ActionId.AcIdEdit);
				CloneMenuItem(cm, GSys.ActionId.AcIdReplace);
			}
		}

		public override GDef.GContextMenu LookupContextMenu()
		{
			IViewBox view = _view;
			if(view!=null) {
				// Lets the view refresh its menu state before the menu is returned.
				view.UpdateContextMenu();
			}
			return base.LookupContextMenu();
		}

		public override bool HandleMenuItemAction(GSys.GSysMenuItem /*^ gcc ^*/
		  mi, GSys.GMenuItemActionInfo ai)
		{
			// The local copy makes the null check and the call use the same reference even if
			// DisposeRefs clears the field.
			IViewBox view = _view;
			if(view!=null) {
				return view.HandleMenuItemAction(mi, ai);
			}
			return false;
		}

		public override void DisposeRefs()
		{
			// The base clears document references and drops the builder, then this level drops the
			// view and the shape group; OcTreeView.Dispose reaches this override through its
			// ReleaseRefs.
			base.DisposeRefs();
			_view = null;
			_selectedGrp = null;
		}

		public virtual GShapeGroup /*^ gcc ^*/ SelectedShapes
		{
			set {
				_selectedGrp = value;
				// With no nodes there is nothing to mark yet; the stored group is applied later,
				// on expansion or when the control becomes visible.
				if(Nodes.Count>0) {
					UpdateSelection();
				}
			}
		}

		public virtual bool StillValid
		{
			get {
				return _StillValid;
			}
		}

		/// <summary>
		/// Resets the colours of node and its whole subtree, depth first; a null node is ignored.
		/// </summary>
		protected virtual void ClearSelection(System.Windows.Forms.TreeNode node)
		{
			if(node!=null) {
				ResetColor(node);
				for(int i=0;i<node.Nodes.Count;i++) {
					System.Windows.Forms.TreeNode /*^ gcc ^*/
					  trNode = node.Nodes[i];
					ClearSelection(trNode);
				}
			}
		}

		protected void UpdateSelection(System.Windows.Forms.TreeNode node)
		{
			// Refreshes only the expanded subtree; OnAfterExpand calls this after OnBeforeExpand
			// has built the children.
			BeginUpdate();
			if(_selectedGrp!=null) {
				  UpdateSelectedNode(node);
			}
			EndUpdate();
		}

		protected void UpdateSelection()
		{
			// A hidden tree is skipped, and OnVisibleChanged repeats the update when the tree is
			// shown; _updating is true only during this loop.
			if(Visible) {
				BeginUpdate();
				_updating = true;
				for(int i=0;i<Nodes.Count;i++) {
					System.Windows.Forms.TreeNode /*^ gcc ^*/
					  node = Nodes[i];
					UpdateSelectedNode(node);
				}
				_updating = false;
				EndUpdate();
			}
		}

		protected override unsafe void OnBeforeSelect(System.Windows.Forms.TreeViewCancelEventArgs e)
		{
		  GDocData data = e.Node as GDocData ;

			// Selection is allowed only for a document root that is not already selected; clicking
			// the selected root cancels the change but still raises DocumentSelected below.
			e.Cancel = !(data!=null&&e.Node!=SelectedNode) ;

			if(data!=null) {
				raise_DocumentSelected(this, data.Document);
			}
			base.OnBeforeSelect(e);
		}

		protected override void OnAfterExpand(System.Windows.Forms.TreeViewEventArgs e)
		{
			UpdateSelection(e.Node);
			base.OnAfterExpand(e);
		}

		protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
		{
			GSys.GMenuItemActionInfo mai = new GSys.GMenuItemActionInfo();
			mai.ActionSource=MenuItemActionBy.ByOnKeyPress;
			IViewBox /*^ gcc ^*/ view  ;
			bool handled = true;
			// Only these two key characters map to actions; any other key is left unhandled.
			switch(e.KeyChar) {
				case '\x19':
					mai.ActionId=GSys.ActionId.AcIdCuDown ;
					break;
				case '\x1a':
					mai.ActionId=GSys.ActionId.AcIdCuUp ;
					break;
				default:
					handled=false;
					break;
			}
			if(handled) {
				view=_view;
				if(view!=null) {
					// The action goes to the view with no menu item; ActionSource marks it as
					// coming from a key press.
					view.HandleMenuItemAction((GSys.GSysMenuItem)null, mai);
				}
			}
			e.Handled=handled;
			base.OnKeyPress(e);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			if(Visible) {
				UpdateSelection();
			}
			base.OnVisibleChanged(e);
		}

		protected virtual void CloneMenuItem(GDef.GContextMenu menu,
		  GSys.ActionId id)
		{
			// Requires a non-null view, which CreateMenu checks before calling this.
			_view.CloneMenuItem(menu, id);
		}

		protected override void Dispose(bool disposing)
		{
			// ReleaseRefs marks the control invalid, and the finally makes base disposal run even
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
