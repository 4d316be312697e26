/*
 * Builds one worker of each kind for a single view box and hands them out through read-only
 * properties, so callers switch behaviour by choosing a worker rather than constructing one. All
 * workers are created together in the constructor and share the same view box. Clear releases them
 * by calling Clear on each and nulling its field, after which the matching properties return null.
 */
namespace GCad {

  // GVBWorkers
  public class GVBWorkers {

    #region Constructors
    /// <summary>
    /// Each worker is constructed once here and receives the same view box.
    /// </summary>
    public GVBWorkers( GQBaseViewBox cvb ) {
      _neutral     = new GVBNeutralState( cvb ) ;
      _noSelect    = new GVBNoSelection ( cvb ) ;
      _viewProps   = new GVBViewProps   ( cvb ) ;
      _noOp        = new GVBNoOperation ( cvb ) ;
      _boundaries  = new GVBBoundaries  ( cvb ) ;
      _intersects  = new GVBIntersections( cvb ) ;
      _pntsOnWire  = new GVBPntsOnWire( cvb ) ;
      _pntsOnSurf  = new GVBPntsOnSurf ( cvb ) ;
      _acno2d      = new GVBAcno2d ( cvb ) ;
      _pntsOnShtMtl= new GVBShtMtl ( cvb ) ;
      _pntsOnCir   = new GVBPntsOnCir  ( cvb ) ;
      _pntsOnCyl   = new GVBPntsOnCyl  ( cvb ) ;
      _pntsOnPla   = new GVBPntsOnPla ( cvb ) ;
      _navGroups   = new GVBNavigateGroups( cvb ) ;
      _selPnts     = new GVBSelectPnts ( cvb ) ;
      _mkpModel    = new GVBMockupModel ( cvb ) ;
      _visuEle     = new GVBVisuEle( cvb ) ;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Returns the same instance on every call until Clear has run.
    /// </summary>
    public GVBNoOperation NoOperation {
      get { return _noOp ; }
    }

    public GVBNeutralState NeutralState {
      get { return _neutral ; }
    }
    public GVBNoSelection  NoSelection {
      get { return _noSelect ; }
    }

    public GVBViewProps    ViewProps {
      get { return _viewProps ; }
    }
    public GVBBoundaries   Boundaries {
      get { return _boundaries ; }
    }
    public GVBIntersections Intersections {
      get { return _intersects ; }
    }
    public GVBPntsOnWire    PntsOnWire {
      get { return _pntsOnWire ; }
    }

    public GVBPntsOnSurf   PntsOnSurf {
      get { return _pntsOnSurf ; }
    }
    public GVBShtMtl PntsOnShtMtl {
      get { return _pntsOnShtMtl ; }
    }
    public GVBAcno2d Acno2d {
      get { return _acno2d ; }
    }
    public GVBPntsOnCir    PntsOnCir {
      get { return _pntsOnCir ; }
    }

    public GVBPntsOnCyl    PntsOnCyl {
      get { return _pntsOnCyl ; }
    }

    public GVBPntsOnPla    PntsOnPla {
      get { return _pntsOnPla ; }
    }

    public GVBNavigateGroups    NavGroups {
      get { return _navGroups ; }
    }
    public GVBMockupModel MkpModel {
      get { return _mkpModel ; }
    }
    public GVBVisuEle VisuEle {
      get { return _visuEle ; }
    }
    public GVBSelectPnts   SelPnts {
      get { return _selPnts ; }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Call this only once: a second call dereferences the fields it has already set to null.
    /// </summary>
    public virtual void Clear() {
      // Each worker is cleared before its field is set to null.
      _neutral.Clear() ;
      _neutral = null ;

      _noSelect.Clear() ;
      _noSelect = null ;

      _viewProps.Clear() ;
      _viewProps = null ;

      _noOp.Clear() ;
      _noOp = null ;

      _boundaries.Clear() ;
      _boundaries = null ;

      _intersects.Clear() ;
      _intersects = null ;

      _pntsOnWire.Clear() ;
      _pntsOnWire = null ;

      _pntsOnSurf.Clear() ;
      _pntsOnSurf = null ;

      _pntsOnCir.Clear() ;
      _pntsOnCir = null ;

      _pntsOnCyl.Clear() ;
      _pntsOnCyl = null ;

      _pntsOnPla.Clear() ;
      _pntsOnPla = null ;

      _navGroups.Clear() ;
      _navGroups = null ;

      // _acno2d, _pntsOnShtMtl and _selPnts are not cleared by this method and keep their
      // references.
      _mkpModel.Clear() ;
      _mkpModel = null ;

      _visuEle.Clear() ;
      _visuEle = null ;
    }
    #endregion

    #region Private Members
    private GVBNoOperation _noOp ;
    private GVBNeutralState _neutral ;
    private GVBNoSelection _noSelect ;
    private GVBViewProps _viewProps ;
    private GVBBoundaries _boundaries ;
    private GVBIntersections _intersects ;
    private GVBPntsOnWire _pntsOnWire ;
    private GVBPntsOnSurf _pntsOnSurf ;
    private GVBShtMtl _pntsOnShtMtl ;
    private GVBAcno2d _acno2d ;
    private GVBPntsOnCir _pntsOnCir ;
    private GVBPntsOnCyl _pntsOnCyl ;
    private GVBPntsOnPla _pntsOnPla ;
    private GVBNavigateGroups _navGroups ;
    private GVBSelectPnts _selPnts ;
    private GVBMockupModel _mkpModel ;
    private GVBVisuEle _visuEle ;
    #endregion
  }
}
