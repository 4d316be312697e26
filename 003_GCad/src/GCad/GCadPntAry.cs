/*
 * Keeps the ordered GCadPnt entries of one element on top of ArrayList, plus a whole-set display
 * object that uses the same dirty two-slot scheme as each point. Each entry's nbr is its one-based
 * position, and InsertCadPnt keeps this true by renumbering the entries after an insert. Lookups
 * go by unique key: the expected position is tried first, then a linear scan follows. The bulk
 * helpers flag all points as reset or detach the display objects of chosen point kinds, returning
 * how many points they touched. The selection helpers rebuild the object data and push each
 * changed point back through UpdateCadPnt.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

using GSys;
using GXml;
using Flags = System.Int32;

namespace GCad
{
/// <summary>
/// Summary description for GCadPntAry.
/// </summary>
public partial class GCadPntAry : ArrayList
{
	// Data :
	unsafe private OCAS.KOCAISQdsPnts * _obj;
	unsafe private OCAS.KOCAISQdsPnts * _ersobj;
	private bool _dirty;
	
	// Constructor
	unsafe public GCadPntAry() : base()
	{
		this._obj = null;
		this._ersobj = null;
		_dirty = false;
	}

	// Specific methods
	[System.Runtime.CompilerServices.IndexerName("CadPnt")]
	public GCadPnt this[uint i]
	{
		get { 
			// An entry that is not a GCadPnt comes back as null from the as cast, and an index at
			// or past Count makes ArrayList throw.
			GCadPnt ret = base[(int)i] as GCadPnt;
			return ret; 
		}
		set { base[(int)i] = value; }
	}
	unsafe public OCAS.KOCAISObj * GetObjToDsp()
	{
		OCAS.KOCAISObj * ret = (OCAS.KOCAISObj *)_obj; 
		return ret; 
	}
	unsafe public OCAS.KOCAISObj * GetObjToDsp(uint i)
	{
		OCAS.KOCAISObj * ret = this[i].GetObjToDsp();
		return ret; 
	}
	unsafe public OCAS.KOCAISObj * GetObjToErs()
	{
		OCAS.KOCAISObj * ret = (OCAS.KOCAISObj *)_ersobj; 
		return ret; 
	}
	unsafe public OCAS.KOCAISObj * GetObjToErs(uint i)
	{
		OCAS.KOCAISObj * ret = this[i].GetObjToErs();
		return ret; 
	}
	public void SetDirty()
	{
		_dirty = true;
	}
	unsafe public void RemObjToDsp()
	{
		// Same rule as GCadPnt.SetObjToDsp: only the first removal after a clean state keeps the
		// old object for erasing.
		if (!_dirty){
			_ersobj = _obj;
		}
		_obj = null;
		_dirty = true;
	}
	unsafe public void  ReSetObjToDsp()
	{
		if (_dirty){
			_obj = _ersobj;
			_ersobj = null;
		}
		_dirty = false;
	}
	unsafe public void IsDone(uint i)
	{
	    this[i].IsDone();
	}
	unsafe public void IsDone()
	{
	    // Clears the erase slot and the dirty flag after processing any saved object, and leaves
	    // _obj as it is.
	    if (_ersobj != null){ 
		    Module.gsb(_ersobj);
		    Module.delete(_ersobj);
	    }
	    _ersobj = null;
	    _dirty = false;
	}
	unsafe public void UpdateObj()
	{
		if (_obj != null){
			Module.jdh(_obj->_myHd);
		}
	}
	public void noCLP([MarshalAs(UnmanagedType.U1)]bool hideCLP)
	{
		UpdateCLP(hideCLP);
	}
	unsafe public void ResetAll()
	{
		uint i, N;
		N = (uint)this.Count;
		for (i = 0; i < N; i++){
			// UpdatePnts clears this flag again on each point it matches.
			this[i].ResetPnt(true);
		}
	}
	unsafe public uint ResetAllAPt()
	{
		uint i;
		uint n = 0;
		GCadPnt cp = null;
		uint N = (uint)this.Count;
		for (i = 0; i < N; i++){
			cp = this[i];
			// Points not in PntDir mode get a null display object, and the returned count is the
			// number of such points.
			if (! (cp.IsPntDir()) ){ 
				cp.SetObjToDsp(null);
				n++;
			}
		}
		return n;
	}
	unsafe public uint ResetAllCLp()
	{
		uint i;
		uint n = 0;
		GCadPnt cp = null;
		uint N = (uint)this.Count;
		for (i = 0; i < N; i++){
			cp = this[i];
			if (cp.IsPntDir()){ 
				// Only PntDir points of type 26 are affected.
				if (cp.GetPtType() == 26){ 
					cp.SetObjToDsp(null);
					n++;
				}
			}
		}
		return n;
	}
	unsafe public void SelectPointAtn(uint i, [MarshalAs(UnmanagedType.U1)]bool ismarked)
	{
		uint j;
		GCadPnt cp = null;
	  	uint N = (uint)this.Count;
		for (j = 0; j < N; j++) {
			cp = this[j];
			// Line points other than i are rebuilt with false, and a non-line point is rebuilt
			// with true only at i. For example, with three entries, i 1 and entry 0 a line: entry
			// 0 is rebuilt with false, entry 1 with true, and entry 2 is skipped.
			if (cp.isLine){
				if (j != i){
					bool b;
					b = false;
					cp.CreateObjData(b, ismarked);
					UpdateCadPnt(j, cp);
				}
			}else
				if (j == i){
					bool b;
					b = true;
					cp.CreateObjData(b, ismarked);
					UpdateCadPnt(j, cp);
				}
		}
	}
	unsafe public void MarkPointAtn(uint i, [MarshalAs(UnmanagedType.U1)]bool ismarked)
	{
		GCadPnt cp = null;
		cp = this[i];
		bool b;
		b = false;
		cp.CreateObjData(b, ismarked);
		UpdateCadPnt(i, cp);
 	}
	public int FindPntIdx(IUniqueKey qPnt, uint i)
	{
		int ret = -1;
		// i is one-based, so the entry at i-1 is tried first and a miss falls back to a full scan.
		// For example, i 3 checks entry 2 and, if its key differs, returns the scan's result or
		// -1.
		if ((this.Count > 0)&&((int)i <= this.Count)){
			if (this[i-1].HasSameKey(qPnt)){
				ret = ((int)i) -1 ;
			}else{
				ret = FindPntIdx(qPnt);
			}
		}
		return ret;
	}
	public int FindPntIdx(IUniqueKey qPnt)
	{
		int i = 0;
		int ret = -1;
		bool b = (Count > 0);
		// The first match wins, so later duplicates are never returned, and an empty list gives
		// -1.
		while (b){
			if (this[(uint)i].HasSameKey(qPnt)){
				ret = i;
				b = false;
			}else{
				i = i + 1;
				b = (i < Count);
			}
		}
		return ret;
	}
	unsafe public void InsertCadPnt(uint i, GCadPnt cp)
	{
		uint j, N;
		GCadPnt mp = null;

		N = (uint)Count;
		// i is zero-based here. The new point gets nbr i+1, and each later entry gets its new
		// index plus 1. For example, with Count 3 and i 1, the new point gets 2 and the old
		// entries 1 and 2 become 3 and 4.
		if ((i >= 0)&&(i < N)){
			cp.nbr = (int)i + 1;
			Insert((int)i, cp);
			for (j = i + 1; j <= N; j++){
				mp = this[j];
				mp.nbr = (int)j + 1;
			}
		}else if (i >= N){
			// Past the end, the point is appended with nbr Count+1 whatever i was.
			cp.nbr = (int)N + 1;
			Add(cp);
		}
		// When the whole-set object exists, it is also given this point's display data at index i.
		if (_obj != null){
			Module.jlp(_obj, (int)i, cp.dspPnt, cp.dspDir, cp.dspDev,
					  cp.dspText, cp.dspText2, (int)cp.visuMode, cp.dspPType, (int)cp.dspMode);
		}
	}
	public void ResetPnts()
	{
		// The whole-set object is kept for erasing before the points are dropped.
		this.RemObjToDsp();
		this.Clear();
	}
	public uint GetNbrOfMarkedPnts()
	{
		uint ret = 0;
		GCadPnt cp = null;
		uint i, N;
		N = (uint)Count;
		for (i = 0; i < N;i++){
			cp = this[i];
			// Line points count even when they are not marked.
			if (cp.Marked || cp.isLine ){
				ret++;
			}
		}
		return ret;
	}
}
}
