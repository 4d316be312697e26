namespace GCad {

  // The workers GVBWorkers creates whose classes were missing. Each is a state of the view box with
  // the base behaviour of GVBWorker; the view pushes them as its current state.
  public class GVBIntersections : GVBWorker {
    public GVBIntersections( GQBaseViewBox cvb ) : base( cvb ) { }
  }
  public class GVBPntsOnWire : GVBWorker {
    public GVBPntsOnWire( GQBaseViewBox cvb ) : base( cvb ) { }
  }
  public class GVBPntsOnSurf : GVBWorker {
    public GVBPntsOnSurf( GQBaseViewBox cvb ) : base( cvb ) { }
    // Set when the surface points are generated for a single point (the view's single-point action).
    private bool _sngl ;
    public bool IsSngl { get { return _sngl ; } }
    public void OpenAsSngl() { _sngl = true ; }
    public override void Clear() { _sngl = false ; base.Clear() ; }
  }
  public class GVBPntsOnCir : GVBWorker {
    public GVBPntsOnCir( GQBaseViewBox cvb ) : base( cvb ) { }
  }
  public class GVBPntsOnCyl : GVBWorker {
    public GVBPntsOnCyl( GQBaseViewBox cvb ) : base( cvb ) { }
  }
  public class GVBShtMtl : GVBWorker {
    public GVBShtMtl( GQBaseViewBox cvb ) : base( cvb ) { }
  }
  public class GVBAcno2d : GVBWorker {
    public GVBAcno2d( GQBaseViewBox cvb ) : base( cvb ) { }
  }
  public class GVBSelectPnts : GVBWorker {
    public GVBSelectPnts( GQBaseViewBox cvb ) : base( cvb ) { }
  }
  public class GVBNavigateGroups : GVBWorker {
    public GVBNavigateGroups( GQBaseViewBox cvb ) : base( cvb ) { }
  }
  public class GVBMockupModel : GVBWorker {
    public GVBMockupModel( GQBaseViewBox cvb ) : base( cvb ) { }
  }
}
