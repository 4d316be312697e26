using System;
using System.Runtime; 
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using GSys;
using GDef;


namespace GCad {
	/** M142 enum DlgID { *;
	 */
	public enum DlgID {
		/// <summary>
		/// Dialog ids are implicit from zero, with NoDlg as 0. Inserting a member changes the id of
		/// every later dialog.
		/// </summary>
		NoDlg,
		DlgSelShpProp,
		DlgBound,
		DlgInterSec,
		DlgGenPntsW,
		DlgGenPntsS,
		DlgTrihdr,
		DlgEvaActNom,
		DlgCylForm,
		DlgLight,
		DlgGenCyl
	}

	/** M142 interface IViewBox { *;
	 */
	public interface IViewBox {

	  /** M142 get-only property ShapeView. *;
	   */
	  System.Windows.Forms.TreeView ShapeView { get; }

	  /** M142 get-only property GroupView. *;
	   */ 
	  System.Windows.Forms.TreeView GroupView { get; }

  	  /** M142 indexed property ActionEnabled. *;
  	   */
	  [IndexerName("ActionEnabled")]
	  GSys.ActionCode this[GSys.MenuActionId i] { get; }
	  
	  /** M142 get-only property Viewer. *;
	   */
	  GViewer Viewer { get; }
	  
	  /** M142 get-only property View. *;
	   */
	  unsafe OCAS.KView* View { get; }

      /** M142 get-only property ViewerProps. *;
  	   */
      GCad.GViewerProperties ViewerProps { get; }
      
      /** M142 get-only property DocProps. *;
  	   */
      GCad.GDocProperties DocProps { get; }

      /** M142 get-set property WireFrame. *;
	   */
	  bool WireFrame {   
		// Marshals the bool as a single byte so it matches a one-byte native bool. The default
		// four-byte BOOL would not match.
		[return: MarshalAs(UnmanagedType.U1)] 
		get;

		// The setter uses the same one-byte layout as the getter, so both directions agree with
		// the native side.
		[param: MarshalAs(UnmanagedType.U1)] 
		set;
	  }

      /** M142 get-set property AutoScale. *;
  	   */
	  bool AutoScale {   
		// One-byte marshaling, for the same reason as WireFrame.
		[return: MarshalAs(UnmanagedType.U1)] 
		get;

		[param: MarshalAs(UnmanagedType.U1)] 
		set;
	  }

	  /** M142 void AddDoc(OCAS.KOCXDEDoc* doc);
   	   */
	  unsafe void AddDoc(OCAS.KOCXDEDoc* doc);
	  
	  /** M142 void RemoveDoc(OCAS.KOCXDEDoc* doc);
   	   */
	  unsafe void RemoveDoc(OCAS.KOCXDEDoc* doc);
	  
	  /** M142 void RemoveView();
   	   */
	  void RemoveView();
	  
	  /** M142 void InitProperties();
  	   */
	  void InitProperties();
  	    
	  /** M142 void UpdateProperties();
  	   */
	  void UpdateProperties();
  	    
	  /** M142 void AddGroup();
  	   */
	  void AddGroup();
	  
	  /** M142 void MergeGroup();
	   */
	  void MergeGroup();
	  
	  /** M142 void RemoveGroup();
	   */
	  void RemoveGroup();
	  
	  /** M142 void SelectSubGroup(bool);
	   */
	  void SelectSubGroup([MarshalAs(UnmanagedType.U1)] bool @in);
	  
	  /** M142 void ToggleSelectInGroup();
	   */
	  void ToggleSelectInGroup();
	  
	  /** M142 bool HandleMenuItemAction(GSysMenuItem, GMenuItemActionInfo);
	   */
	  [return: MarshalAs(UnmanagedType.U1)]
	  bool HandleMenuItemAction(GSys.GSysMenuItem mi, GSys.GMenuItemActionInfo ai);
	  
	  /** M142 void UpdateContextMenu();
	   */
	  void UpdateContextMenu();
	  
	  /** M142 void CloneMenuItem(GContextMenu, int);
	   */
	  void CloneMenuItem(GDef.GContextMenu menu, int action); 
	}
	
	
	/** M142 interface IViewPageHandler { *;
	 */
	public interface IViewPageHandler {
		
		/** M142 get-only property CurrentView. *;
		 */
		IViewBox CurrentView { get; }
		
		/** M142 void ImportGroups();
		 */
		void ImportGroups();
	  
		/** M142 void ExportGroups();
		 */
		void ExportGroups();
	}
	
	
	/** M142 unsafe delegate void GDocumentHandler(object source, OCAS.KOCXDEDoc* doc);
	 */
	public unsafe delegate void GDocumentHandler(object source, OCAS.KOCXDEDoc* doc);


	/** M142 unsafe delegate void GroupSelectionHandler(object sender, OCAS.KOCGroup* group);
	 */
	public unsafe delegate void GroupSelectionHandler(object sender, OCAS.KOCGroup* group);

	/** M142 unsafe delegate void ShapeSelectionHandler(object sender, TopoDS_Shape* shape);
	 */
	public unsafe delegate void ShapeSelectionHandler(object sender, TopoDS_Shape* shape);


	/** M142 interface IVisuEle { *;
	 */
	public interface IVisuEle {

		/** M142 get-set property ReqMode. *;
		 */
      	GVisuPoint.VisuMode ReqMode {
      		// Both accessors are required, so implementers must accept a requested mode as well as
      		// report it.
      		get;
      		set;
      	}
      	
		/** M142 get-only property NewEle. *;
		 */
		GK3DEle NewEle { get; }

		/** M142 get-only property NewEleType. *;
		 */
		int NewEleType { get; }

		/** M142 get-only property NewEleCsy. *;
		 */
		GKT33 NewEleCsy { get; }
	  	
		/** M142 get-only property Points. *;
		 */
		uint Points { get; }
	  
	  	/** M142 indexed property NewVisuPoint. *;
	  	 */
	    GSys.GVisuPoint get_NewVisuPoint(uint n);
	  
  	  	/** M142 indexed property UniqueKey. *;
  	  	 */
	    [IndexerName("UniqueKey")]
	    GSys.IUniqueKey this[uint n] { get; }

    	/** M142 void ClearPoints();
    	 */
    	void ClearPoints();
    	
		/** M142 void RemovePointAtn(uint);
		 */
    	void RemovePointAtn(uint n);
    	
    	/** M142 void InsNewPointAtn(uint, VisuPoint);
    	 */
    	void InsNewPointAtn(uint n, GSys.GVisuPoint vp); 
    }

    
    /** M142 interface IDialogPanel { *;
     */
	public interface IDialogPanel {
	
	  	/** M142 void Init(ViewBox view);
	  	 */
		void Init(GQViewBox view);
		    
		/** M142 void SetVisible(bool);
		 */
		void SetVisible([MarshalAs(UnmanagedType.U1)] bool v);
	}
	
	/** M142 interface IMainWindow { *;
	 */
	public interface IMainWindow {

		/** M142 get-set property NPtViewToUse. *;
		 */
		GQViewBox NPtViewToUse {
			// Both accessors are required, so the main window must let callers replace the view to
			// use.
			get;
			set;
		}
		
	  /** M142 get-only property NPtViewToUseEnabled. *;
	   */
		bool NPtViewToUseEnabled {
			// Returned as a one-byte bool to match the native declaration.
			[return: MarshalAs(UnmanagedType.U1)]
			get;
		}
	}
	
	
	/// <summary>
	/// Static entry points only. The private constructor prevents instances.
	/// </summary>
	public class ManagedWrapper {
		private ManagedWrapper() {}
		
		/// <summary>
		/// Starts the C runtime of the mixed-mode module. Returns 0 on success and 1 if any
		/// exception is raised. The exception itself is not rethrown, so callers must check the
		/// result.
		/// </summary>
		public static int InitMixedModeMngdDll() {
			int back = 0;
			
			try {
				// This must run before native code in the module relies on runtime state.
				Module.__crt_dll_initialize();
			} catch (Exception) {
				back = 1;
			}
			
			return(back);
		}
		
		/// <summary>
		/// Mirrors initialization. Returns 0 on success and 1 when the call throws, and the
		/// exception is swallowed.
		/// </summary>
		public static int TermMixedModeMngdDll() {
			int back = 0;
			
			try {
				// Call this only after all use of native code in the module has ended.
				Module.__crt_dll_terminate();
			} catch (Exception) {
				back = 1;
			}
			
			return(back);
		}
	}
}
