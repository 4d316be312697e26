/*
 * Two tree views built on OcSelectTreeView, one for groups and one for shapes of native documents,
 * turn clicks and keys into GroupSelected and ShapeSelected events that carry native pointers and
 * an append flag. A single click appends when Ctrl is down; a Shift click reports every sibling
 * from the last clicked node to the clicked one, each with append set. Both rebuild a document's
 * subtree through the base class's _builder when asked to update, and both drop all window
 * messages while _updating is set. The group view also lets a painter see messages first and edits
 * type, hidden and color nodes through two dialog forms created once and shared by every instance.
 */
namespace GCad {
  using System;
  using System.Drawing;
  using System.Drawing.Design;
  using System.Windows.Forms;

  using OCAS;
  using GSys;

  // OcGroupTreeView
  public class OcGroupTreeView : OcSelectTreeView, IPaintableTreeView {

    #region Public Events
    /// <summary>
    /// Handlers receive the native group pointer and whether it should be added to the current
    /// selection.
    /// </summary>
    public event GroupSelectionHandler GroupSelected ;
    public event ShapeSelectionHandler ShapeSelected ;
    #endregion

    #region Static Methods
    static OcGroupTreeView() {
      InitStatic();
    }
    #endregion

    #region Constructors
    /// <summary>
    /// If any step below throws, the base control is disposed before the exception leaves, so no
    /// half-built window is left behind.
    /// </summary>
    public OcGroupTreeView( IViewBox view ) : base( view ) {
      try {
        _painter     = new OcTreeViewPainter( this );

        _previousNode = null;
        _selectedNode = null;
        _dragging     = false;
        _last         = null;
      }
      catch {
        base.Dispose( true ) ;
        throw ;
      }
    }
    #endregion

    #region Destructor
    /// <summary>
    /// Clearing _painter makes a second call, from DisposeRefs or Dispose, do nothing.
    /// </summary>
    private void Destroy() {
      OcTreeViewPainter tp = _painter ;
      if( tp != null )
        tp.Dispose() ;
      _painter = null;
    }
    #endregion

    #region Event Handlers
    #endregion

    #region Public Methods
    public unsafe void UpdateGroups( KOCXDEDoc* doc ) {
      // While _dragging is set, the tree is left as is.
      if( !_dragging ) {
        GDocData data = Find( doc ) ;
        if( data != null ) {
          BeginUpdate() ;
            // The rebuilt node is created from the old one and filled by the builder before it
            // enters the tree.
            GDocData doc2 = new GDocData( data ) ;
            _builder.CreateTree( doc2 ) ;
            // Inserting at the old node's index pushes the old node one place down, so the new one
            // takes its position.
            int pos = Nodes.IndexOf( data ) ;
            Nodes.Insert( pos, doc2 ) ;
            // Takes state such as expansion over from the old subtree onto the rebuilt one, while
            // the old one is still in the tree (a removed node reads as collapsed).
            SyncNodes( doc2, data ) ;
            data.Remove() ;
          EndUpdate() ;
	// Runs only when a document node was found and rebuilt.
	UpdateSelection();
        }
      }
    }


    /// <summary>
    /// Rebuilds every document node at the top level.
    /// </summary>
    public void UpdateGroups() {
      if( !_dragging ) {
        BeginUpdate() ;
        for( int i = 0; i < Nodes.Count; i++ ) {
          GDocData node = Nodes[i] as GDocData ;
          if( node != null ) {
            GDocData data = new GDocData( node ) ;
            _builder.CreateTree( data ) ;
            // Inserting at i moves the old node to i+1; removing it afterwards puts the list back
            // to its old count, with the new node at i, so the loop goes on to the next original
            // node.
            Nodes.Insert( i, data ) ;
            SyncNodes( data, node ) ;
            node.Remove() ;
          }
        }
      EndUpdate() ;
      }
      // Unlike the single-document overload, the selection is refreshed even while dragging.
      UpdateSelection() ;
    }
    #endregion

    #region Properties
    public virtual Size MSize {
      get { return Size ; }
    }

    /// <summary>
    /// Write-only; the value is kept for DisposeRefs to drop.
    /// </summary>
    public virtual GPrsGroupedShape SelectedDoc {
      set { _grpShape = value; }
    }

    public override GSysMainMenu MainMenu {
      get { return null; }
    }
    public override GSysMainWindow SysMainWnd {
      get { return Module1.GetMainWnd(); }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// DoDefWndProc and DoPaint make the protected DefWndProc and OnPaint callable from outside the
    /// class.
    /// </summary>
    public virtual void DoDefWndProc( ref Message m ) {
      DefWndProc( ref m );
    }

    public virtual void DoPaint( PaintEventArgs e ) {
      OnPaint( e );
    }

    /// <summary>
    /// Releases the painter here as well, so it is gone before the control itself is disposed.
    /// </summary>
    public override void DisposeRefs() {
      base.DisposeRefs() ;
      _grpShape = null;
      _last     = null;
      OcTreeViewPainter tp = _painter ;
      if( tp != null )
        tp.Dispose() ;
      _painter = null;
    }
    public override void SetContextTlB() {
    }


    #endregion

    #region Protected Methods
    /// <summary>Marks the group nodes of the selected group below node; the rest lose their mark.</summary>
    protected override unsafe void UpdateSelectedNode( TreeNode node ) {
      ClearSelection( node ) ;
      if( _selectedGrp != null )
        MarkupGroup( node, _selectedGrp.Group ) ;
    }
    /// <summary>
    /// Recurses through the whole subtree and compares pointers, so every node that shows the same
    /// native group gets marked, not only the first.
    /// </summary>
    private unsafe void MarkupGroup( TreeNode node, KOCGroup* grp ) {
      GGroupData g = node as GGroupData ;
      if( g != null && g.Group == grp )
        MarkSelected( node ) ;
      for( int i=0; i<node.Nodes.Count; i++ )
        MarkupGroup( node.Nodes[i], grp ) ;
    }
    protected override GTreeBuilder CreateBuilder() {
      return new GGroupTreeBuilder() ;
    }

    /// <summary>
    /// Compares exact runtime types, so subclasses of these node types are not editable.
    /// </summary>
    protected override bool IsEditable( TreeNode node ) {
      Type type = node.GetType() ;
      if( ( type == typeof( GGroupData ) )
       || ( type == typeof( GHiddenData ) )
       || ( type == typeof( GColorData ) )
       || ( type == typeof( GTypeData ) ) )
       return true ;
     return false ;
   }

   protected override unsafe void EditNode( Point pt ) {
    GColorData  nodecol ;
    GHiddenData nodehid ;
    GTypeData   nodetyp ;

    // Edits the current selection; pt only places the dialog.
    TreeNode node = _selected;
    if( ( nodetyp = node as GTypeData ) != null ) {
      // The native field holds an int and is cast to the enum for the selector, then cast back on
      // OK; Cancel leaves it unchanged.
      KBaseGeoEle.GeoTyp typ = (KBaseGeoEle.GeoTyp) nodetyp.Group->geoTyp ;
      _typeSelector.Type     = typ ;
      if( _typeSelector.ShowAt( pt ) == DialogResult.OK ) {
        typ = _typeSelector.Type ;
        nodetyp.Group->geoTyp = (int) typ ;
        nodetyp.Refresh() ;
      }
    } else if( ( nodehid = node as GHiddenData ) != null ) {
      // Toggles: 0 becomes 1 and any nonzero value becomes 0, with no dialog.
      byte hidden = (byte) ( ( nodehid.Group->isHidden == 0 ) ? 1 : 0 ) ;
      nodehid.Group->isHidden = hidden ;
      nodehid.Refresh() ;
      // The viewer's selection mode and the view are refreshed after the native group changes.
      _view.Viewer.UpdateSelectionMode( true ) ;
      _view.ReFresh( false ) ;
    } else if( ( nodecol = node as GColorData ) != null ) {
      Color col     = nodecol.GroupColor ;
      _colorPicker.PickedColor = col ;
      if( _colorPicker.ShowAt( pt ) == DialogResult.OK ) {
        col = _colorPicker.PickedColor ;
        nodecol.GroupColor = col ;
        nodecol.Refresh() ;
        _view.Viewer.UpdateSelectionMode( true ) ;
        _view.ReFresh( false ) ;
      }
    } else {
      base.EditNode( pt ) ;
    }
  }

   /// <summary>
   /// The node comes from the current mouse position, not from e.Node.
   /// </summary>
   protected override unsafe void OnBeforeSelect( TreeViewCancelEventArgs e ) {
    TreeNode     node ;
    GGroupData   gg ;
    GShapeData   gs ;
    Point        pt, pp ;
    pp   = MousePosition ;
    pt   = PointToClient( pp ) ;
    node = GetNodeAt( pt ) ;
    // Keyboard and code-driven selections raise no events here; the base class still runs.
    if( e.Action == TreeViewAction.ByMouse ) {
      bool served = false ;
      if( GSysTabPage.ShiftDown ) {
        TreeNode last = _last ;
        // A range needs a previous click on a different node with the same parent.
        if( last != null && node != null && node != last && last.Parent == node.Parent ) {
          TreeNodeCollection p = ( node.Parent != null ) ? node.Parent.Nodes : Nodes ;
          int b = last.Index ;
          int e2 = node.Index ;
          int stride = ( b<e2 ) ? 1 : -1 ;
          // The range leaves out last, which was already reported, and includes node: last at 2
          // and node at 5 give i = 2, 3, 4 and report p[3], p[4], p[5]; last at 5 and node at 2
          // report p[4], p[3], p[2].
          for( int i = b; i != e2; i += stride ) {
            TreeNode n = p[i + stride] ;
            if( ( gg = n as GGroupData ) != null )
              OnGroupSelected( gg.Group, true ) ;
            else if( ( gs = n as GShapeData ) != null )
              OnShapeSelected( gs.Shape, true ) ;
          }
          served = true ;
        }
      }
      // Updated on every mouse selection, even when no node is under the pointer, so it becomes
      // the anchor for the next Shift click.
      _last = node;
      if( !served ) {
        if( ( ( gg = node as GGroupData ) != null ) )
          OnGroupSelected( gg.Group ) ;
        else if( ( ( gs = node as GShapeData ) != null ) )
          OnShapeSelected( gs.Shape ) ;
      }
    }
    base.OnBeforeSelect( e ) ;
  }

   /// <summary>
   /// Only the painter is told about the resize.
   /// </summary>
   protected override void OnResize( EventArgs e ) {
    OcTreeViewPainter tp = _painter ;
    if( tp != null )
      tp.Resize() ;
  }

   protected override void WndProc( ref Message m ) {
    // While _updating is set, every message is dropped, painting included.
    if( !_updating ) {
      OcTreeViewPainter tp = _painter ;
      if( tp != null ) {
        // When the painter reports a message as handled, the base window procedure does not see
        // it.
        bool handled = tp.WndProc( ref m ) ;
        if( handled )
          return ;
      }
      base.WndProc( ref m ) ;
    }
  }
   /// <summary>
   /// Only a composite group can take a drop, and only when the dragged node is neither the target
   /// nor one of its ancestors, so a node cannot be dropped into its own subtree.
   /// </summary>
   protected override bool IsTargetValid( TreeNode drag, TreeNode target ) {
    bool valid = false ;
    GGroupData   gg = target as GGroupData ;
    if( gg != null && gg.IsCompositeGroup ) {
      TreeNode node = target ;
      valid = true ;
      // Walks from target up to the root and stops at the first node equal to drag.
      while( node != null ) {
        valid = ( node != drag ) ;
        node  = node.Parent ;
        if( !valid )
          break ;
      }
    }
    return valid ;
  }


    #endregion

    #region Private Methods
    /// <summary>
    /// Calls MarkPath for target and each parent in turn, stopping at the first node that is not a
    /// group node.
    /// </summary>
    private void MarkOnPath( TreeNode node ) {
      if( node != null ) {
        do {
          GGroupData gg = node as GGroupData ;
          if( gg == null )
            break ;
          MarkPath( gg ) ;
          node = node.Parent ;
        } while( node != null ) ;
      }
    }
    #endregion

    #region Private Unsafe Methods
    /// <summary>
    /// The one-argument overloads take the append flag from the Ctrl key state.
    /// </summary>
    private unsafe void OnGroupSelected( KOCGroup* grp ) {
      OnGroupSelected( grp, GSysTabPage.CtrlDown ) ;
    }
    private unsafe void OnGroupSelected( KOCGroup* grp, bool apn ) {
      if( GroupSelected != null )
        GroupSelected( this, grp, apn ) ;
    }
    private unsafe void OnShapeSelected( TopoDS_Shape* shp ) {
      OnShapeSelected( shp, GSysTabPage.CtrlDown ) ;
    }
    private unsafe void OnShapeSelected( TopoDS_Shape* shp, bool apn ) {
      if( ShapeSelected != null )
        ShapeSelected( this, shp, apn ) ;
    }
    #endregion

    #region Private Static Methods
    /// <summary>
    /// Runs once per process from the static constructor, so all views share the same two forms.
    /// </summary>
    private static void InitStatic() {
      _typeSelector = new OcTypeSelectForm() ;
      _colorPicker  = new OcColorPickerForm() ;
    }
    #endregion

    #region IDisposable Implementation
    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        // Destroy runs in the try block so base.Dispose(true) still runs if releasing the painter
        // throws.
        try
         {
                // Releasing managed resources.
                Destroy() ;
         }
         finally
         {
                // Releasing unmanaged resources.
                base.Dispose( true ) ;
         }
      } else {
        base.Dispose( disposing ) ;
      }
    }
    #endregion

    #region Private Static Fields
    private static OcTypeSelectForm _typeSelector ;
    private static OcColorPickerForm _colorPicker ;
    #endregion

    #region Private Fields
    private OcTreeViewPainter _painter ;
    private GPrsGroupedShape _grpShape ;
    /// <summary>
    /// Anchor for Shift-click ranges; holds the node last clicked by mouse.
    /// </summary>
    private TreeNode _last;
    /// <summary>
    /// Set to false in the constructor; while true, both UpdateGroups overloads skip the rebuild.
    /// </summary>
    private bool _dragging;
    #endregion
  }

  // OcShapeTreeView
  public class OcShapeTreeView : OcSelectTreeView {

    #region Public Events
    public event ShapeSelectionHandler ShapeSelected ;
    #endregion

    #region Constructors
    /// <summary>
    /// Same rule as the group view: on failure the base is disposed and the exception is rethrown.
    /// </summary>
    public OcShapeTreeView( IViewBox view ) : base( view ) {
      try {
        _last = null ;
      }
      catch {
        base.Dispose( true ) ;
        throw ;
      }
    }
    #endregion

    #region Destructor
    private void Destroy() {
      _last = null ;
    }
    #endregion

    #region Event Handlers
    #endregion

    #region Public Methods
    #endregion

    #region Properties
    public override GSysMainWindow SysMainWnd {
      get { return Module1.GetMainWnd(); }
    }
    public override GSysMainMenu MainMenu {
      get { return null; }
    }

    public override void DisposeRefs() {
      base.DisposeRefs();
      _last = null;
    }
    public override void SetContextTlB() {
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Does nothing when no node exists for doc.
    /// </summary>
    public unsafe void UpdateShapes( KOCXDEDoc* doc ) {
      GDocData data = Find( doc ) ;
      if( data != null ) {
        // The old node is removed and disposed before the new one is built, so nothing points to
        // it afterwards.
        Nodes.Remove( data ) ;
        data.Dispose();
        // Built from the native document pointer, not copied from the old node as in the group
        // view.
        GDocData doc2 = new GDocData( doc ) ;
        _builder.CreateTree( doc2 ) ;
        // Appended at the end, so the document may move below others after an update.
        Nodes.Add( doc2 );
        SetSelectedNode( doc2 );
      }
    }
    #endregion

    #region Protected Methods
    /// <summary>Marks the shape nodes of the selected group below node; the rest lose their mark.</summary>
    protected override unsafe void UpdateSelectedNode( TreeNode node ) {
      ClearSelection( node ) ;
      if( _selectedGrp != null )
        foreach( IntPtr s in OcasNative.GroupShapes( _selectedGrp.Group ) )
          MarkupShape( node, (TopoDS_Shape*)s, true ) ;
    }
    protected override GTreeBuilder CreateBuilder() {
      return new GShapeTreeBuilder() ;
    }
   protected override unsafe void OnBeforeSelect( TreeViewCancelEventArgs e ) {
    TreeNode     node ;
    GShapeData   sd ;
    Point        pt, pp ;
    pp   = MousePosition ;
    pt   = PointToClient( pp ) ;
    node = GetNodeAt( pt ) ;
    if( e.Action == TreeViewAction.ByMouse ) {
      bool served = false ;
      if( GSysTabPage.ShiftDown ) {
        if( _last != null && node != null && node != _last && _last.Parent == node.Parent ) {
          TreeNodeCollection p = ( node.Parent != null ) ? node.Parent.Nodes : Nodes ;
          int b = _last.Index ;
          int e2 = node.Index ;
          int stride = ( b<e2 ) ? 1 : -1 ;
          // Walks from the neighbour of _last up to and including node, in either direction: last
          // at 5 and node at 2 give i = 4, 3, 2; only shape nodes are reported.
          for( int i=b + stride; i != e2 + stride; i += stride ) {
            sd = p[i] as GShapeData ;
            if( sd != null )
              OnShapeSelected( sd.Shape, true ) ;
          }
          served = true ;
        }
      }
      _last = node;
      if( !served ) {
        // Nodes other than shape nodes update _last but raise no event.
        if( node != null && ( sd = node as GShapeData ) != null )
          OnShapeSelected( sd.Shape ) ;
      }
    }
    base.OnBeforeSelect( e ) ;
  }
   protected override unsafe void OnKeyDown( KeyEventArgs e ) {
    TreeNode node ;
    GShapeData sd ;
    switch( e.KeyCode ) {
      // Space reports the last clicked node again, with the append flag from Ctrl.
      case Keys.Space:
        node = _last;
        if( node != null )
          if( ( sd = node as GShapeData ) != null )
            OnShapeSelected( sd.Shape ) ;
        e.Handled = true;
        break;
      case Keys.Up:
        node = _last;
        // Up and Down move _last among siblings only; at the first or last sibling nothing
        // changes, and a non-shape node becomes _last without an event.
        if( node != null && node.PrevNode != null ) {
          TreeNode next = _last.PrevNode ;
          _last = next ;
          if( next != null ) {
            if( ( sd = next as GShapeData ) != null )
              OnShapeSelected( sd.Shape ) ;
          }
        }
        e.Handled = true;
        break;
      case Keys.Down:
        node = _last;
        if( node != null && node.NextNode != null ) {
          TreeNode next = _last.NextNode ;
          _last = next ;
          if( next != null ) {
            if( ( sd = next as GShapeData ) != null )
              OnShapeSelected( sd.Shape ) ;
          }
        }
        e.Handled = true;
        break;
      default:
        break;
    }
    // The base handler still runs after Handled is set.
    base.OnKeyDown( e ) ;
  }

  /// <summary>
  /// While _updating is set, every message is dropped.
  /// </summary>
  protected override void WndProc( ref Message m ) {
    if( !_updating ) {
      base.WndProc( ref m ) ;
    }
  }

  /// <summary>
  /// Depth-first search that stops at the first match in pre-order, so only that node is marked;
  /// with select false it only reports whether the shape occurs.
  /// </summary>
  private unsafe bool MarkupShape( TreeNode node, TopoDS_Shape* shape, bool select ) {
    bool found = false ;
    GShapeData shp = node as GShapeData ;
    if( shp != null ) {
      TopoDS_Shape* m = shp.Shape ;
      // OcGeom.IsSame returns an int, and any nonzero value counts as the same shape.
      if( ( OcGeom.IsSame( shape, m ) != 0 ) ) {
        if( select )
          MarkSelected( node ) ;
        found = true ;
      }
    }
    for( int i=0; !found && i<node.Nodes.Count; i++ ) {
      TreeNode child = node.Nodes[i] ;
      // The loop condition stops at the first child subtree that finds the shape.
      found = MarkupShape( child, shape, select ) || found ;
    }
    return found ;
  }


    #endregion

    #region Private Methods
    #endregion

    #region Private Methods
    private unsafe void OnShapeSelected( TopoDS_Shape* shp ) {
      OnShapeSelected( shp, GSysTabPage.CtrlDown ) ;
    }
    private unsafe void OnShapeSelected( TopoDS_Shape* shp, bool apn ) {
      if( ShapeSelected != null )
        ShapeSelected( this, shp, apn ) ;
    }
    #endregion

    #region IDisposable Implementation
    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        try {
          // Releasing managed resources.
          Destroy() ;
        }
        finally {
          // Releasing unmanaged resources.
          base.Dispose( true ) ;
        }
      } else {
        base.Dispose( disposing ) ;
      }
    }
    #endregion

    #region Private Fields
    /// <summary>
    /// Anchor for Shift ranges and arrow-key movement.
    /// </summary>
    private TreeNode _last ;
    #endregion
  }
}
