/*
 * Ties a CAD element to the GCadPntAry that displays its points and keeps the two in step.
 * UpdatePnts walks the element's points with one-based indexes and matches each to an entry by
 * key. It rebuilds only the entries whose state or display changed, inserts new ones, and then
 * removes the entries that are still flagged as reset. SelectPointAtn and ReplacePointAtn act only
 * on the element's current line point and return the same array. CadEle must be set before any
 * member that reads it.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;



using GSys;
using GXml;
using Flags = System.Int32;


namespace GCad
{
/// <summary>
/// Summary description for GPrsVisu.
/// </summary>
public class GPrsVisu : GPrsObj
{
	//  Data:
	private GCadEle _CadEle;
	private GCadPntAry _CadPntAry;

	// Methods:
	public GCadEle CadEle
	{
		get { 
			GCadEle ret = _CadEle;
			return ret;
		}
		set { _CadEle = value; }
	}
	public uint CadElePoints
	{
		get { 
			uint ret = CadEle.Points;
			return ret;
		}
	}
	public uint CadEleLine
	{
		get {
			int ret = CadEle.Line;
			return  (uint) ret;
		}
		set { CadEle.Line = (int) value; }
	}
	public IVisuEle VisuEle
	{
		get { 
			IVisuEle ret = CadEle.VisuEle;
			return ret;
		}
	}
	public GCadPntAry CadPntAry
	{
		get { 
			GCadPntAry ret = _CadPntAry;
			return ret;
		}
	}
	unsafe public GCadPntAry UpdatePnts(GCadEvaPntsData Adata, GCadGenPntsData Ndata)
	{
		// Records uncahnged or updated, removes others
		uint i;
		GVisuPoint vp = null;
		GCadPnt yy = null;
		GCadPnt cp = null;
		int idx;
		uint mkind;
		bool noCLP;
		bool rejected;
		uint Mk;
		uint Ml;
		uint Ln = CadEleLine;
		Mk = CadElePoints;
		uint Mp = (uint)CadPntAry.Count;

		CadPntAry.UpdateCLP(Adata.noCLP);
		CadPntAry.UpdateConnect(Adata.cnctSpik);
		CadPntAry.UpdatePath(Ndata.measSeqOn);
		mkind = 0;
		// Every entry is flagged here, and each point matched below clears its flag, so only stale
		// entries remain flagged for RemoveReseted.
		CadPntAry.ResetAll();
		if (Mk > 0){
	     for (i = 1;i <= Mk; i++){
			vp = CadEle.get_NewVisuPoint(i);
			// The current line point gets kind 2, a marked point kind 1, and any other kind 0.
			// Only the line point is built with noCLP true.
			noCLP = (i == Ln);
			if (noCLP){
				mkind = 2;
			}else
				if (vp.Marked){
					mkind = 1;
				}else{
					mkind = 0;
				}
			//..............................................
			idx = CadPntAry.FindPntIdx(vp, i);
			if (idx >= 0){
				// The point is at its expected position, so it is rebuilt only if its stored state
				// disagrees with its kind. For example, an entry stored as a line whose point is
				// now only marked has kind 1, which is below 2, so it is rebuilt.
				if (idx + 1 == i){ 
					yy = CadPntAry[(uint)idx];
					yy.NewVisuPoint(vp);
					yy.ResetPnt(false);
					rejected = false;
					if (yy.isLine){ 
						if (mkind < 2){
							rejected = true;
						}
					}else if (yy.Marked){ 
						if (mkind != 1){
							rejected = true;
						}
					}else if (mkind > 0){ 
						rejected = true;
					}
					// visuChanged runs even when the entry is already rejected, because it also
					// refreshes the cached magnification, type and index.
					if (yy.visuChanged(Adata)){
						rejected = true;
					}
					if (rejected){ 
						yy.CreateObjData(noCLP, vp.Marked);
						CadPntAry.UpdateCadPnt((uint)idx, yy);
					}
				}else{
					// The point was found elsewhere, so it is always rebuilt where it is and not
					// moved.
					cp = CadPntAry[(uint)idx];
					cp.NewVisuPoint(vp);
					cp.ResetPnt(false);
					cp.CreateObjData(noCLP, vp.Marked);
					CadPntAry.UpdateCadPnt((uint)idx, cp);
				}
			}else{ 
				cp = new GCadPnt(vp);
				cp.ResetPnt(false);
				cp.visuChanged(Adata);
				cp.CreateObjData(noCLP, vp.Marked);
				//	Find new insert location
				Ml = (uint)CadPntAry.Count;
				// The point is appended when i is past the count; otherwise it is inserted at
				// zero-based i-1 so that it lands at position i.
				if (i > Ml){ 
					cp.nbr = (int)Ml + 1;
					CadPntAry.AddCadPnt(cp);
				}else{ 		//  cv.nbr == i
					cp.nbr = (int)i;
					CadPntAry.InsertCadPnt(i-1, cp);
				}
			}
		     }
		     // The removal of stale points runs whenever the array held points before the update.
		     if (Mp > 0){	
			CadPntAry.RemoveReseted();
		     }
		}else if (Mp > 0){
			// With no element points, every existing entry is flagged and then removed.
			CadPntAry.ResetAll();
			CadPntAry.RemoveReseted();
		}
		GCadPntAry r2 = CadPntAry;
		return r2;
	}
	public void UpdatePntsLoc()
	{
		uint i;
		GCadPnt cp = null;
		uint N = (uint)CadPntAry.Count;
		for (i = 0; i < N; i++){
			cp = CadPntAry[i];
			if (! (cp.IsPntDir()) ){ 
				// Non-PntDir points get location 1 before SetNrm and the update.
				cp.SetLoc(1);
				cp.SetNrm();
				CadPntAry.UpdateCadPnt(i, cp);
			}
		}
	}
	public GCadPntAry ClearPnts()
	{
		CadPntAry.ResetPnts();
		GCadPntAry ret = CadPntAry;
		return ret;
	}
	public void DeletePnts()
	{
		// Unlike ClearPnts, this does not keep the whole-set display object for erasing.
		_CadPntAry.Clear();
	}
	unsafe public GCadPntAry  SelectPointAtn()
	{
		uint i, n;
		IUniqueKey a = null;
		i = CadEleLine;
		n = CadElePoints;
		// A line index of 0, or one beyond the point count, changes nothing.
		if ((i > 0)&&(i <= n)){
			a = CadEle[i];
			int idx = CadPntAry.FindPntIdx(a);
			// Not-found (-1) is skipped here.
			if (idx >= 0){ 
				bool b;
				// The cast throws if the element's point does not implement IMarkable.
				b = ((IMarkable)a).Marked;
				CadPntAry.SelectPointAtn((uint)idx, b);
			}
		}
		GCadPntAry ret = CadPntAry;
	  return ret;
	}
	unsafe public GCadPntAry ReplacePointAtn(GCadEvaPntsData data)
	{
		GCadPnt cp = null;
		int idx;
		bool hideCLP;
		uint i, n;
		IUniqueKey a = null;
		
		cp = null;
		i = CadEleLine;
		n = CadElePoints;
		if ((i > 0)&&(i <= n)){
			a = CadEle[i];
			idx = CadPntAry.FindPntIdx(a);
			// Not-found (-1) is skipped here as well.
			if (idx >= 0){ 
				cp = CadPntAry[(uint)idx];
				// The replaced point is always built with hideCLP true, as the line point is in
				// UpdatePnts.
				hideCLP = true;
				cp.visuChanged(data);
				cp.CreateObjData(hideCLP, ((IMarkable)a).Marked);
				CadPntAry.UpdateCadPnt((uint)idx, cp);
			}
		}
		GCadPntAry ret = CadPntAry;
		return ret;
	}
}
}
