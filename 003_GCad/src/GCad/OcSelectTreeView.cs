/*
 * Abstract document tree that highlights a selected shape group and hands menu state and menu
 * actions to its IViewBox. Setting SelectedShapes resets every root subtree to white and black,
 * then lets the subclass mark matching nodes through UpdateSelectedNode. Expanding a node repeats
 * this for that subtree only, so children built on expansion get highlighted too. The context menu
 * is built once by cloning the view's items. Only document nodes can be selected.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DrareNoGSys;
using DrareNoGPrs;

namespace GCad {
  public abstract class OcSelectTreeView : OcTreeView {
    protected IViewBox _view;
    protected GShapeGroup _selected;
    protected abstract override GTreeBuilder CreateBuilder();
    protected abstract void UpdateSelectedNode(TreeNode node);
    /// <summary>
    /// The base constructor has already called CreateBuilder before this body runs, so a subclass's
    /// CreateBuilder must not depend on _view. Label editing is switched on, but the base
    /// OnBeforeLabelEdit still cancels every edit.
    /// </summary>
    protected OcSelectTreeView(IViewBox view) {
      _view = view;
      _selected = null;
      LabelEdit = true;
    }

    /// <summary>
    /// There is only a setter. With no root nodes the group is stored and applied on the next
    /// UpdateSelection or expansion.
    /// </summary>
    public GShapeGroup SelectedShapes {
      set {
        _selected = value;
        if (Nodes.Count > 0)
          UpdateSelection();
      }
    }


    /// <summary>
    /// The menu is built only when ContextMenu is null, so repeated calls add no duplicates.
    /// ContextMenu must be assigned before the separators, because CreateMenuSeparator adds to that
    /// property.
    /// </summary>
    public virtual void CreateMenu() {
      GDef.GContextMenu menu = null;
      if (ContextMenu == null) {
        menu = new GDef.GContextMenu();
        ContextMenu = menu;
        CloneMenuItem(menu, GSys.MenuActionId.GA_VObjectUp);
        CloneMenuItem(menu, GSys.MenuActionId.GA_VFileProps);

        CreateMenuSeparator();
        CloneMenuItem(menu, GSys.MenuActionId.GA_PropFloor);
        CloneMenuItem(menu, GSys.MenuActionId.GA_PropSegment);
        CloneMenuItem(menu, GSys.MenuActionId.GA_PropFrame);
        CloneMenuItem(menu, GSys.MenuActionId.GA_PropGates);
        CloneMenuItem(menu, GSys.MenuActionId.GA_PropGlass);

        CreateMenuSeparator();
        CloneMenuItem(menu, GSys.MenuActionId.GA_VPropVP);
        CloneMenuItem(menu, GSys.MenuActionId.GA_VPropTop);
        CloneMenuItem(menu, GSys.MenuActionId.GA_VPropEndCut);

        CreateMenuSeparator();
        CloneMenuItem(menu, GSys.MenuActionId.GA_VPropViewer);
      }
    }

    /// <summary>
    /// The view refreshes item states first, so the menu that comes back reflects the current
    /// enablement.
    /// </summary>
    public override GDef.GContextMenu LookupContextMenu() {
      _view.UpdateContextMenu();
      GDef.GContextMenu m = base.LookupContextMenu();
      return m;
    }
    public override GSys.ActionCode this[GSys.MenuActionId i] { 
      get { 
        GSys.ActionCode value=_view[i]; return value;
      }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool HandleMenuItemAction(GSys.GSysMenuItem mi, GSys.GMenuItemActionInfo ai) {
      bool Value = _view.HandleMenuItemAction(mi, ai);
      return Value;
    }

    /// <summary>
    /// Recurses depth-first through every descendant, and a null node does nothing.
    /// </summary>
    protected void ClearSelection(TreeNode node) {
      int i;
      TreeNode n = null;
      if (node != null) {
        node.BackColor = Color.White;
        node.ForeColor = Color.Black;
        for (i = 0; i < node.Nodes.Count; i++) {
          n = node.Nodes[i];
          ClearSelection(n);
        }
      }
    }
    /// <summary>
    /// BeginUpdate and EndUpdate stop the control from repainting while the colours are reset and
    /// reapplied.
    /// </summary>
    protected void UpdateSelection(TreeNode node) {
      BeginUpdate();
      ClearSelection(node);
      if (_selected != null) {
        UpdateSelectedNode(node);
      }
      EndUpdate();
    }

    protected void UpdateSelection() {
      int i;
      TreeNode n = null;
      BeginUpdate();
      for (i = 0; i < Nodes.Count; i++) {
        n = Nodes[i];
        ClearSelection(n);
        if (_selected != null)
          UpdateSelectedNode(n);
      }
      EndUpdate();
    }

    /// <summary>
    /// Cancels selection of any node that is not a GDocData, so only document root nodes can become
    /// the selected node.
    /// </summary>
    protected override void OnBeforeSelect(TreeViewCancelEventArgs e) {
      GDocData d = null;
      d = e.Node as GDocData;
      e.Cancel = (d == null);
      base.OnBeforeSelect(e);
    }
    /// <summary>
    /// Reapplies the highlight to the expanded subtree after the builder has filled its children in
    /// OnBeforeExpand.
    /// </summary>
    protected override void OnAfterExpand(TreeViewEventArgs e) {
      UpdateSelection(e.Node);
      base.OnAfterExpand(e);
    }

    void CloneMenuItem(GDef.GContextMenu menu, GSys.MenuActionId id) {
      _view.CloneMenuItem(menu, (int)id);
    }


  }
}
