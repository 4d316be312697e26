/*
 * Locked registry of IO trace logs under random nonzero int keys. It uses the same open, lookup
 * and close scheme as GLogs, but has no refresh pass.
 */
namespace GDef {
    using GSys;

    public class GTraceLogs: GLockedSortedList 
    {
	static GTraceLogs() {
	}
        public GTraceLogs() 
        {
        }

	public int OpenIOTraceLog(GSysIOTraceLog log) {
	    int res;
	    LockW();
	    res = 0;
	    while (res == 0) {
		while (res == 0) res = Module1.GetRandomInt();
		if (IndexOfKey(res) >= 0) res = 0;
	    }
	    AddKeyObjPair(res, log);
	    UnLockW();
	    return res;
	}
	public GSysIOTraceLog GetNthIOTraceLog(uint n) {
	    GSysIOTraceLog lg;
	    int i;
	    LockR();
	    lg = null;
	    // n is 1-based. n = 0 makes i negative and returns null without touching the list.
	    i = (int)n - 1; //assume less than 4GB logs!
	    if (i >= 0) lg = GetByIndex(i) as GSysIOTraceLog;
	    UnLockR();
	    return lg;
	}
	public GSysIOTraceLog GetIOTraceLog(int rid) {
	    GSysIOTraceLog lg;
	    int i;
	    LockR();
	    lg = null;
	    i = IndexOfKey(rid);
	    if(i >= 0) lg = GetByIndex(i) as GSysIOTraceLog;
	    UnLockR();
	    return lg;
	} 
	/// <summary>
	/// Returns the removed log, or null when the key is unknown.
	/// </summary>
	public GSysIOTraceLog CloseIOTraceLog(int rid) {
	    GSysIOTraceLog lg;
	    int i;
	    LockW();
	    lg = null;
	    i = IndexOfKey(rid);
	    if(i >= 0) {
	        lg = GetByIndex(i) as GSysIOTraceLog;
		RemoveAt(i);
	    }
	    UnLockW();
	    return lg;
	}
    }

}
