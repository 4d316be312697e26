/*
 * Locked registry of open log views, each filed under a random nonzero int key that callers keep
 * as a handle. Writes run between LockW and UnLockW, reads between LockR and UnLockR. Views are
 * found by key or by 1-based position, and RefreshLogs asks each stored view to update.
 */
namespace GDef {
    using GSys;

    public class GLogs: GLockedSortedList 
    {
	static GLogs() {
	}
        public GLogs() 
        {
        }

	public int OpenLogView(GLogView log) {
	    int res;
	    LockW();
	    res = 0;
	    // Draws again until the key is nonzero and not already present, so 0 is never issued and
	    // keys stay unique.
	    while (res == 0) {
		while (res == 0) res = Module1.GetRandomInt();
		if (IndexOfKey(res) >= 0) res = 0;
	    }
	    AddKeyObjPair(res, log);
	    UnLockW();
	    return res;
	}
	public GLogView GetNthLogView(uint n) {
	    GLogView lg;
	    int i;
	    LockR();
	    lg = null;
	    i = (int)n - 1; //assume less than 4GB logs!
	    if (i >= 0) lg = GetByIndex(i) as GLogView;
	    UnLockR();
	    return lg;
	}
	public GLogView GetLogView(int rid) {
	    GLogView lg;
	    int i;
	    LockR();
	    lg = null;
	    i = IndexOfKey(rid);
	    if(i >= 0) lg = GetByIndex(i) as GLogView;
	    UnLockR();
	    return lg;
	} 
	public GLogView CloseLogView(int rid) {
	    GLogView lg;
	    int i;
	    LockW();
	    lg = null;
	    i = IndexOfKey(rid);
	    if(i >= 0) {
	        lg = GetByIndex(i) as GLogView;
		RemoveAt(i);
	    }
	    UnLockW();
	    return lg;
	}
	public void RefreshLogs() {
	    uint i;
	    uint n;
	    GLogView lg;
	    LockR();
	    n = (uint)Count;
	    for (i = 0; i < n; ++i) {
		lg = GetByIndex((int)i) as GLogView;
		// LockR is held for the whole loop, and each entry is cast to GLogView before UpdateView
		// is called.
		lg.UpdateView();
	    }
	    UnLockR();
	}



    }

}
