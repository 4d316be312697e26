/*
 * Process-wide holder for CAD state, reached only through static members. The static constructor
 * creates the single session and the single GCadEnv. The event dispatcher, main viewer and tree
 * views start null, and the rest of the program assigns them through the properties. The native
 * pointer accessors forward to the shared GCadEnv, so they return null until SetCadEnv has been
 * called.
 */
using DrareNoGSys;
using DrareNoGPrs;
using OCAS;
using OPrim;

namespace GCad
{
	public class GCadStatic
	{       
		static GSession            _Session;
    static GCadEventDispatcher _CadEventDispatcher;
    static GQViewerPage        _MainViewer;
    static OcMultipleTreeView  _treeViews;
    static GCadEnv             _CadEnv;
		/// <summary>
		/// The runtime runs this once, before the first static member is used. Session() and
		/// CadEnv() therefore never return null.
		/// </summary>
		static GCadStatic() { 
			_Session= new GSession(); 
      _CadEventDispatcher= null;
      _MainViewer = null;
      _treeViews = null;
      _CadEnv = new GCadEnv();
		}
		/// <summary>
		/// Creating an instance gives no separate state, because every field is static.
		/// </summary>
		public GCadStatic() {
		}

    //
    // static properties
    //
    public static GCadEventDispatcher CadEvntDispatcher {
      get { GCadEventDispatcher Value = _CadEventDispatcher; return Value; }
      set { _CadEventDispatcher = value; }
    }
    public static GQViewerPage MainViewer {
      get { GQViewerPage Value = _MainViewer; return Value; }
      set { _MainViewer = value; }
    }

    public static OcMultipleTreeView CadTreeViews {
      get { OcMultipleTreeView Value = _treeViews; return Value; }
      set { _treeViews = value; }
    }
    
    public unsafe static void SetCadEnv(KBaseEnv *e, KBaseCmm *c, KBaseSys *s) { 
      _CadEnv.SetCadEnv(e,c,s);
		}
    public unsafe static KBaseEnv *BaseEnv() {KBaseEnv *Value= _CadEnv.BaseEnv(); return Value;}
		public unsafe static KBaseCmm *BaseCmm() {KBaseCmm *Value= _CadEnv.BaseCmm(); return Value;}
		public unsafe static KBaseSys *BaseSys() {KBaseSys *Value= _CadEnv.BaseSys(); return Value;}
		public static GCadEnv CadEnv() {GCadEnv Value= _CadEnv; return Value;}

    public static GSession Session() {GSession Value= _Session; return Value;}
    /// <summary>
    /// Hands the native document collection to the shared session. The pointer is passed on without
    /// being checked here.
    /// </summary>
    public unsafe static void SetSessionDocs(OCAS.KOCXDESession *docs) { 
      _Session.SetSessionDocs(docs);
		}

}
}
