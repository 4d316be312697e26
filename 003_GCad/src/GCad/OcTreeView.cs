/*
 * Base tree view that shows native documents as root GDocData nodes and leaves building their
 * children to a GTreeBuilder made by CreateBuilder. Add builds a document's tree and appends it,
 * and expand and collapse events go to the builder. Documents are matched by pointer among the
 * root nodes only. The default menu hooks report every action as disabled and handle nothing until
 * a subclass overrides them. A mouse press brings the enclosing tab page into focus.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DrareNoGSys;
namespace GCad
{
	public abstract class OcTreeView : TreeView
	{
		protected GTreeBuilder _builder;
    protected abstract GTreeBuilder CreateBuilder();

    public OcTreeView() {
			Dock=DockStyle.Fill;
      ImageIndex=-1;
      SelectedImageIndex=-1;
      Scrollable=true;
      BorderStyle=BorderStyle.FixedSingle;
      HideSelection=false;
      // This virtual call runs before any derived constructor body, so derived fields are still
      // unset when CreateBuilder executes.
      _builder= CreateBuilder();
    }
    /// <summary>
    /// A document that is already listed is ignored. A new one gets its tree built before it is
    /// appended, and then becomes the selected node.
    /// </summary>
    unsafe public void Add(OCAS.KOCXDEDoc *doc) {
      GDocData d=null;
      if (Find(doc)==null) {
        d=new GDocData(doc);
        _builder.CreateTree(d);
        Nodes.Add(d);
        SelectedNode=d;
      }
    }
    /// <summary>
    /// Does nothing when the document is not among the root nodes.
    /// </summary>
    unsafe public void Remove(OCAS.KOCXDEDoc *doc) {
      GDocData d=null;
      d=Find(doc);
      if (d!=null)
         Nodes.Remove(d);
    }
		public void Clear() {Nodes.Clear();}
    public virtual GDef.GContextMenu LookupContextMenu() {
      GDef.GContextMenu Value= ContextMenu as GDef.GContextMenu;
      return Value; 
    } 
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool HandleMenuItemAction(GSys.GSysMenuItem mi, GSys.GMenuItemActionInfo ai) 
    {
       bool Value=false;
       return Value;
    }
    /// <summary>
    /// Walks up from the selected node to the first GDocData ancestor, or the node itself. Returns
    /// null when nothing is selected.
    /// </summary>
    public GDocData CurrentDocument {
      get {
        TreeNode n=SelectedNode;
        GDocData d=null;
        while (n!=null) {
          d=n as GDocData;
          if (d!=null)
              return d;
          n=n.Parent;
        }
        return null;
      }
    }
    /// <summary>
    /// A null value is ignored. A document that is not listed makes Find return null, which clears
    /// the selection.
    /// </summary>
    unsafe public OCAS.KOCXDEDoc* SelectedDocument{
      set { if (value != null)  SelectedNode=Find(value); }
    }

    [IndexerName("ActionEnabled")]
    public virtual GSys.ActionCode this[GSys.MenuActionId i]{get {GSys.ActionCode ret= GSys.ActionCode.GM_Disabled; return ret;}}
	  #region overrides
		/// <summary>
		/// A linear search over the root nodes only, comparing native pointers by identity.
		/// </summary>
		protected unsafe GDocData Find(OCAS.KOCXDEDoc *doc){
			int i=0;
			GDocData n=null;
			for (i=0;i<Nodes.Count;i++) {
				n=Nodes[i] as GDocData;
        if (n!=null && doc == n.Document)
					return n;
			}
			return null;
		}

		/// <summary>
		/// Cancels every label edit before base handlers run, whatever LabelEdit is set to.
		/// </summary>
		protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e) {
			e.CancelEdit=true;
			base.OnBeforeLabelEdit (e);
		}

		protected override void OnBeforeExpand(TreeViewCancelEventArgs e) {
			_builder.ExpandNode(e.Node);
			base.OnBeforeExpand (e);
		}
		protected override void OnAfterCollapse(TreeViewEventArgs e) {
			_builder.CollapseNode(e.Node);
			base.OnAfterCollapse (e);
		}
    /// <summary>
    /// Climbs the parent chain to the nearest GSysTabPage. The loop stops when it runs out of
    /// parents.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e) {
      GSys.GSysTabPage tc=null;
      Control ctl=null;
      tc=null;
      ctl=this;
      tc=null;
      while (ctl!=null && tc == null) {
        ctl=ctl.Parent;
        tc=ctl as GSys.GSysTabPage;
      }
      if (tc!=null) {
        tc.MakeFocusPage();
      }
      base.OnMouseDown (e);
    }
    /// <summary>
    /// ContextMenu must already be set, or this line fails.
    /// </summary>
    protected void CreateMenuSeparator() {
      ContextMenu.MenuItems.Add(new GSys.GSysMenuItem("-"));
    }
		#endregion overrides
  }
}
