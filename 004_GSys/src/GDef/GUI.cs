/*
 * Owns the UI's trace-log and error-log registries and gives access to them.
 */
namespace GDef {
    using GSys;
    public abstract partial class GUI: GSysUI 
    {
	private GTraceLogs _TraceLogs;
	private GLogs _ErrorLogs;

        public GUI() 
        {
	    // These assignments run after the GSysUI constructor has created the main window, so both
	    // registries are still null while CreateMainWindow runs.
	    _TraceLogs = new GTraceLogs();
	    _ErrorLogs = new GLogs();
        }
	/// <summary>
	/// Looks up by key, not by position.
	/// </summary>
	public GSysIOTraceLog get_NthTraceLog(int i) {
	    return _TraceLogs.GetIOTraceLog(i);
	}
	public GTraceLogs TraceLogs {
	    get {return _TraceLogs;}
	}
	[System.Runtime.CompilerServices.IndexerName("NthErrorLog")]
	public GLogView this[int i] {
	    get {return _ErrorLogs.GetLogView(i);}
	}
	public GLogs ErrorLogs {
	    get {return _ErrorLogs;}
	}
	public void RefreshErrorLogs() 
	{
	    _ErrorLogs.RefreshLogs();
	}


    }
}
