/*
 * Keeps one mixed list of presentation objects (visual elements, AIS shapes, grouped shapes and
 * section lines) and answers typed lookups over it by casting each entry with as and skipping
 * entries of other types. Active state lives in flags on the stored objects, not in this class.
 * The Active* properties scan the whole list and report the last flagged entry. SetActiveEle and
 * FindVisu set the flag on the chosen element and clear it on every other one. Besides the list,
 * the class owns separate slots for a bounding shape (box or cylinder, plus the last removed one),
 * an intersection shape (plane or cylinder) built from GCadInterSecData, a temporary point array
 * and a trihedron; the shown code never puts these slots into the list.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using DrareNoGSys;
using OCAS;

namespace GCad {

public partial class GPrsTool {

	/// <summary>
	/// Counts every stored entry of any type, not just one kind.
	/// </summary>
	public int Count {
		get {
			int result;
			result = _myShapes.Count;
			return result;
		}
	}

    /// <summary>
    /// Returns the first entry that is a GPrsGroupedShape, or null when there is none; the loop
    /// stops as soon as the cast succeeds.
    /// </summary>
    public GPrsGroupedShape FirstGrpShape {
		get {
			GPrsGroupedShape result;
			int i;
			result = null;
			i = 0;
			while (result == null && i < _myShapes.Count) {
				result = (_myShapes[i] as GPrsGroupedShape);
				++i;
			}
			result = result;
			return result;
		}
	}
	
	/// <summary>
	/// Returns null when the entry at i is of another type. The unchecked UInt32-to-Int32 cast
	/// turns values above Int32.MaxValue negative, so those and any index at or past Count make
	/// ArrayList throw ArgumentOutOfRangeException.
	/// </summary>
	public GPrsGroupedShape get_GrpShapeAt(UInt32 i) {
		GPrsGroupedShape result;
		result = (_myShapes[(Int32)(i)] as GPrsGroupedShape);
		return result;
	}

	public GPrsVisu get_PrsVisuAt(UInt32 i) {
		GPrsVisu result;
		result = (_myShapes[(Int32)(i)] as GPrsVisu);
		return result;
	}
	
    /// <summary>
    /// Scans all entries and keeps overwriting the result, so if several visual elements are
    /// flagged active, the last one in list order wins; null when none is.
    /// </summary>
    public GCadEle ActiveCadEle {
		get {
			UInt32 i;
			UInt32 n;
			GPrsVisu tmpVisu;
			GCadEle result;
			tmpVisu = null;
			result = null;
			n = (UInt32)(_myShapes.Count);
			if (n > 0) {
				i = 0;
				while (i < n) {
					tmpVisu = this.get_PrsVisuAt(i);
					if (tmpVisu != null && tmpVisu.CadEle.isActive)
						result = tmpVisu.CadEle;
					++i;
				}
			}
			result = result;
			return result;
		}
	}

	public Boolean ActiveCadEleOk {
		get {
			Boolean result;
			if (ActiveCadEle == null)
				result = false;
			else result = true;
			return result;
		}
	}
	
    /// <summary>
    /// Delegates to FindActiveVisu, which uses the same last-active-wins scan as ActiveCadEle but
    /// returns the wrapper instead of its element.
    /// </summary>
    public GPrsVisu ActiveVisu {
        get { 
			GPrsVisu result;
			result = FindActiveVisu();
			return result;
		}
    }

	public Boolean ActiveVisuOk {
		get {
			Boolean result;
			if (ActiveVisu == null)
				result = false;
			else result = true;
			return result;
		}
	}
	
	public GPrsAisShape get_PrsAisShpAt(UInt32 i) {
		GPrsAisShape result;
		result = (_myShapes[(Int32)(i)] as GPrsAisShape);
		return result;
	}

	/// <summary>
	/// Returns the first AIS shape whose isGeoEle accepts ele. After a match the loop keeps running
	/// but stops testing entries.
	/// </summary>
	public GPrsAisShape get_GeoShape(IVisuEle ele) {
		UInt32 i;
		UInt32 n;
		GPrsAisShape tmpShp1;
		GPrsAisShape result;
		tmpShp1 = null;
		result = null;
		n = (UInt32)(_myShapes.Count);
		if (n > 0) {
			i = 0;
			while (i < n) {
				if (result == null) {
					tmpShp1 = this.get_PrsAisShpAt(i);
					if (tmpShp1 != null && tmpShp1.isGeoEle(ele))
						result = tmpShp1;
				}
				++i;
			}
		}
		result = result;
		return result;
	}
	
	/// <summary>
	/// Same first-match scan as get_GeoShape, but it tests isEvaEle instead, so geometry shapes and
	/// evaluation shapes for one element are told apart by the shape itself.
	/// </summary>
	public GPrsAisShape get_EvaShape(IVisuEle ele) {
		UInt32 i;
		UInt32 n;
		GPrsAisShape tmpShp;
		GPrsAisShape result;
		tmpShp = null;
		result = null;
		n = (UInt32)(_myShapes.Count);
		if (n > 0) {
			i = 0;
			while (i < n) {
				if (result == null) {
					tmpShp = this.get_PrsAisShpAt(i);
					if (tmpShp != null && tmpShp.isEvaEle(ele))
						result = tmpShp;
				}
				++i;
			}
		}
		result = result;
		return result;
	}

	/// <summary>
	/// The attribute exposes this indexer as PrsSecLineAt to other .NET languages. It returns null
	/// for entries that are not section lines, and bad indexes throw as in get_GrpShapeAt.
	/// </summary>
	[IndexerName("PrsSecLineAt")]
	public GPrsSecLine this[UInt32 i] {
		get {
			GPrsSecLine result;
			result = (_myShapes[(Int32)(i)] as GPrsSecLine);
			return result;
		}
	}
	
	/// <summary>
	/// Last-active-wins scan over section lines only. Every SecLine operation below acts on
	/// whatever this returns.
	/// </summary>
	public GPrsSecLine ActiveSecLine {
		get {
			UInt32 i;
			UInt32 n;
			GPrsSecLine tmpSecLine;
			GPrsSecLine result;
			tmpSecLine = null;
			result = null;
			n = (UInt32)(_myShapes.Count);
			if (n > 0) {
				i = 0;
				while (i < n) {
					tmpSecLine = this[i];
					if (tmpSecLine != null && tmpSecLine.isActive)
						result = tmpSecLine;
					++i;
				}
			}
			result = result;
			return result;
		}
	}

	public Boolean ActiveSecLineOk {
		get {
			Boolean result;
			if (ActiveSecLine == null)
				result = false;
			else result = true;
			return result;
		}
	}

	/// <summary>
	/// None of the Add methods check for duplicates, so adding the same object twice stores it
	/// twice and Count grows by two.
	/// </summary>
	public void AddVisu(GPrsVisu ele) {
		_myShapes.Add(ele);
	}
	
	public void AddGeo(GPrsAisShape shp) {
		_myShapes.Add(shp);
	}

	public void AddShape(GPrsGroupedShape shp) {
		_myShapes.Add(shp);    
	}
	
	public void AddShape(GPrsAisShape shp) {
		_myShapes.Add(shp);
	}
	
	public void AddSecLine(GPrsSecLine lin) {
		_myShapes.Add(lin);
	}
	
	/// <summary>
	/// Stops after the first entry that is ele by reference, so a duplicate added twice loses only
	/// one copy. ArrayList.Remove deletes the first occurrence of ele, which is the entry just
	/// found.
	/// </summary>
	public void RemoveVisu(GPrsVisu ele) {
		UInt32 i;
		UInt32 n;
		GPrsVisu tmpVisu;
		Boolean tmpFlag;
		tmpVisu = null;
		n = (UInt32)(_myShapes.Count);
		if (n > 0) {
			tmpFlag = true;
			i = 0;
			while (tmpFlag && i < n) {
				tmpVisu = this.get_PrsVisuAt(i);
				if (tmpVisu != null && tmpVisu == ele) {
					_myShapes.Remove(ele);
					tmpFlag = false;
				}
				++i;
			}
		}
	}
	
	/// <summary>
	/// ArrayList.Remove removes only the first occurrence and does nothing when shp is absent.
	/// </summary>
	public void RemoveShape(GPrsGroupedShape shp) {
		_myShapes.Remove(shp);
	}
	
	public void RemoveGeo(GPrsAisShape shp) {
		_myShapes.Remove(shp);
	}
	
	public void RemoveEva(GPrsAisShape shp) {
		_myShapes.Remove(shp);
	}
	
	/// <summary>
	/// Builds a fresh GCadEle and GPrsVisu up front and keeps them only when no stored visual
	/// element wraps ele. The scan keeps the last match. Either way, the chosen element becomes the
	/// only active one through SetActiveEle. So repeated calls with the same ele reuse one wrapper
	/// instead of growing the list.
	/// </summary>
	public GPrsVisu FindVisu(IVisuEle ele) {
		GPrsVisu tmpVisu;
		UInt32 i;
		UInt32 n;
		GPrsVisu rslt;
		GPrsVisu result;
		rslt = null;
		tmpVisu = null;
		result = null;
		GCadEle tmpEle;
		tmpEle = new GCadEle(ele);
		tmpVisu = new GPrsVisu(tmpEle);
		n = (UInt32)(_myShapes.Count);
		if (n > 0) {
			i = 0;
			while (i < n) {
				rslt = this.get_PrsVisuAt(i);
				if (rslt != null && rslt.VisuEle == ele)
					result = rslt;
				++i;
			}
		}
		if (result != null)
			tmpVisu = result;
		else this.AddVisu(tmpVisu);
		SetActiveEle(tmpVisu.CadEle);
		result = tmpVisu;
		return result;
	}

	/// <summary>
	/// Works like FindVisu but returns the GCadEle and leaves the active flags untouched. On a
	/// miss, the new element is stored wrapped in a new GPrsVisu, so a second call finds it.
	/// </summary>
	public GCadEle FindEle(IVisuEle ele) {
		UInt32 i;
		UInt32 n;
		GPrsVisu tmpVisu;
		GCadEle tmpEle;
		GCadEle result;
		GPrsVisu item;
		result = null;
		tmpEle = null;
		tmpVisu = null;
		tmpEle = new GCadEle(ele);
		n = (UInt32)(_myShapes.Count);
		if (n > 0) {
			i = 0;
			while (i < n) {
				tmpVisu = this.get_PrsVisuAt(i);
				if (tmpVisu != null && tmpVisu.VisuEle == ele)
					result = tmpVisu.CadEle;
				++i;
			}
		}
		if (result != null)
			tmpEle = result;
		else {
			item = new GPrsVisu(tmpEle);
			this.AddVisu(item);
		}
		result = tmpEle;
		return result;
	}

	/// <summary>
	/// Compares elements by reference: each visual element holding ele is set active and every
	/// other one is cleared. With ele null, every flag is cleared.
	/// </summary>
	public void SetActiveEle(GCadEle ele) {
		GPrsVisu tmpVisu;
		UInt32 i;
		UInt32 n;
		tmpVisu = null;
		n = (UInt32)(_myShapes.Count);
		if (n > 0) {
			i = 0;
			while (i < n) {
				tmpVisu = this.get_PrsVisuAt(i);
				if (tmpVisu != null) {
					if (tmpVisu.CadEle == ele)
						tmpVisu.CadEle.isActive = true;
					else tmpVisu.CadEle.isActive = false;
				}
				++i;
			}
		}
	}

	/// <summary>
	/// Clears the flag on ele itself, and only when some stored visual element holds that exact
	/// element; otherwise ele is left as it is.
	/// </summary>
	public void SetNotActive(GCadEle ele) {
		UInt32 i;
		UInt32 n;
		GPrsVisu tmpVisu;
		tmpVisu = null;
		n = (UInt32)(_myShapes.Count);
		if (n > 0) {
			i = 0;
			while (i < n) {
				tmpVisu = this.get_PrsVisuAt(i);
				if (tmpVisu != null && tmpVisu.CadEle == ele)
					ele.isActive = false;
				++i;
			}
		}
	}

	public void SetNoActiveEle() {
		UInt32 i;
		UInt32 n;
		GPrsVisu tmpVisu;
		tmpVisu = null;
		n = (UInt32)(_myShapes.Count);
		if (n > 0) {
			i = 0;
			while (i < n) {
				tmpVisu = this.get_PrsVisuAt(i);
				if (tmpVisu != null) {
					tmpVisu.CadEle.isActive = false;
				}
				++i;
			}
		}
	}

	/// <summary>
	/// True when at least one visual element reports isVisible; false on an empty list.
	/// </summary>
	public Boolean HasVisibleEle() {
		UInt32 i;
		UInt32 n;
		GPrsVisu tmpVisu;
		Boolean result;
		tmpVisu = null;
		result = false;
		n = (UInt32)(_myShapes.Count);
		if (n > 0) {
			i = 0;
			while (i < n) {
				tmpVisu = this.get_PrsVisuAt(i);
				if (tmpVisu != null && tmpVisu.isVisible)
					result = true;
				++i;
			}
		}
		result = result;
		return result;
	}

	public Boolean HasTmpPnts() {
		Boolean result;
		if (_tmpPnts.Count > 0)
			result = true;
		else result = false;
		return result;
	}

	/// <summary>
	/// Returns the shared array itself, so changes made by the caller change this tool's temporary
	/// points.
	/// </summary>
	public GCadPntAry GetTmpPnts() {
		GCadPntAry result;
		result = _tmpPnts;
		return result;
	}

	/// <summary>
	/// Empties the shared array in place and returns that same instance.
	/// </summary>
	public GCadPntAry DelTmpPnts() {
		_tmpPnts.ResetPnts();
		GCadPntAry result;
		result = _tmpPnts;
		return result;
	}

	/// <summary>
	/// Flips the invertDir flag in the generation settings and reverses the stored points together,
	/// so the flag keeps matching the point order. Calling it twice restores both.
	/// </summary>
	public GCadPntAry InvertDirOfTmpPnts() {
		GCadPntAry result;
		result = _tmpPnts;
		_GenPntsData.invertDir = !_GenPntsData.invertDir;
		result.InvertDirOfPnts();
		return result;
	}

	public GPrsVisu FindActiveVisu() {
		UInt32 i;
		UInt32 n;
		GPrsVisu tmpVisu;
		GPrsVisu result;
		tmpVisu = null;
		result = null;
		n = (UInt32)(_myShapes.Count);
		if (n > 0) {
			i = 0;
			while (i < n) {
				tmpVisu = this.get_PrsVisuAt(i);
				if (tmpVisu != null && tmpVisu.CadEle.isActive)
					result = tmpVisu;
				++i;
			}
		}
		result = result;
		return result;
	}

	/// <summary>
	/// Reuses the existing geometry shape for ele when there is one and rebuilds it only when
	/// IsValid fails. A new shape is built before it is added, so the list never holds an unbuilt
	/// shape.
	/// </summary>
	public GPrsAisShape CreateGeoShape(IVisuEle ele) {
		GPrsAisShape tmpShp;
		tmpShp = null;
		tmpShp = this.get_GeoShape(ele);
		if (tmpShp == null) {
			tmpShp = new GPrsAisShape();
			this.MakeGeoShape(ele, tmpShp);
			this.AddGeo(tmpShp);
		} else if (!tmpShp.IsValid())
			this.MakeGeoShape(ele, tmpShp);
		return tmpShp;
	}

	/// <summary>
	/// Rebuilds only an existing shape. It returns null and creates nothing when ele has no
	/// geometry shape yet; use CreateGeoShape for that.
	/// </summary>
	public GPrsAisShape UpdateGeoShape(IVisuEle ele) {
		GPrsAisShape tmpShp;
		GPrsAisShape result;
		tmpShp = null;
		result = null;
		tmpShp = this.get_GeoShape(ele);
		if (tmpShp != null) {
			this.MakeGeoShape(ele, tmpShp);
		}
		result = tmpShp;
		return result;
	}

	/// <summary>
	/// Takes the geometry shape out of the list but returns it, so the caller still holds the
	/// object, for example to erase it from a view.
	/// </summary>
	public GPrsAisShape ClearGeoShape(IVisuEle ele) {
		GPrsAisShape tmpShp;
		GPrsAisShape result;
		tmpShp = null;
		result = null;
		tmpShp = this.get_GeoShape(ele);
		if (tmpShp != null) {
			this.RemoveGeo(tmpShp);
		}
		result = tmpShp;
		return result;
	}

	/// <summary>
	/// Wraps a native shape pointer without checking it and stores the wrapper in the list. Nothing
	/// ties the new shape to an IVisuEle here.
	/// </summary>
	public unsafe GPrsAisShape AddShapeEval(KOCAISConstructShape *kshp) {
		GPrsAisShape tmpShp;
		tmpShp = null;
		tmpShp = new GPrsAisShape();
		tmpShp.Shape = kshp;
		this.AddShape(tmpShp);
		return tmpShp;
	}

	public GPrsAisShape ClearEvaShape(IVisuEle ele) {
		GPrsAisShape tmpShp;
		GPrsAisShape result;
		tmpShp = null;
		result = null;
		tmpShp = this.get_EvaShape(ele);
		if (tmpShp != null)
			RemoveEva(tmpShp);
		result = tmpShp;
		return result;
	}

	public GCadBoundData GetBndData() {
		GCadBoundData result;
		result = _BoundData;
		return result;
	}

	/// <summary>
	/// Returns the numeric enum value: 1 for a box, 2 for a cylinder, 0 when no bound is set.
	/// </summary>
	public Int32 GetBoundType() {
		Int32 result;
		result = (Int32)(_BoundType);
		return result;
	}

	/// <summary>
	/// Makes the box the current bound and stores it in its own slot, not in the shape list. Any
	/// earlier box in that slot is replaced without being returned.
	/// </summary>
	public unsafe GPrsAisShape CreateBndBox(K3DP *min, K3DP *max) {
		GPrsAisShape tmpShp;
		tmpShp = null;
		tmpShp = new GPrsAisShape();
		_BoundType = BoundTypeID.BoundBox;
		tmpShp.Shape = _BoundData.GenBox(min, max);
		_BoundBox = tmpShp;
		return tmpShp;
	}

	/// <summary>
	/// Same as CreateBndBox, but builds a cylinder from _BoundData and stores it in the cylinder
	/// slot.
	/// </summary>
	public unsafe GPrsAisShape CreateBndCyl(K3DP *min, K3DP *max) {
		GPrsAisShape tmpShp;
		tmpShp = null;
		tmpShp = new GPrsAisShape();
		_BoundType = BoundTypeID.BoundCyl;
		tmpShp.Shape = _BoundData.GenCyl(min, max);
		_BoundCyl = tmpShp;
		return tmpShp;
	}

	/// <summary>
	/// Returns the current bound shape and clears its slot. It remembers that shape and its type as
	/// the last bound, which GetDistFromBnd and AssureBound use afterwards. When no bound is set,
	/// it returns null and _BoundLast becomes null too.
	/// </summary>
	public GPrsAisShape RemoveBnd() {
		GPrsAisShape result;
		result = null;
		if (_BoundType == BoundTypeID.BoundCyl) {
			result = _BoundCyl;
			_BoundCyl = null;
		} else if (_BoundType == BoundTypeID.BoundBox) {
			result = _BoundBox;
			_BoundBox = null;
		}
		_BoundLastType = _BoundType;
		_BoundType = BoundTypeID.NoBndType;
		_BoundLast = result;
		return result;
	}

	/// <summary>
	/// Builds a default cylinder, with height and radius both 0.55, only when no bound is current
	/// and none was kept from RemoveBnd. A removed bound therefore blocks the default, unless
	/// RemoveBnd ran with no bound and cleared _BoundLast.
	/// </summary>
	public unsafe void AssureBound(K3DP *min, K3DP *max) {
		GPrsAisShape tmpShp;
		tmpShp = null;
		if (_BoundType != BoundTypeID.BoundCyl &&
		  _BoundType != BoundTypeID.BoundBox &&
		  _BoundLast == null) {
			_BoundData.BHeight = 0.55;
			_BoundData.BRadius = 0.55;
			tmpShp = this.CreateBndCyl(min, max);
			_BoundLast = tmpShp;
		}
	}

	/// <summary>
	/// Picks the current bound shape, or else the last removed one. It passes that shape, P, D and
	/// the clip distance from the generation settings to Module.jfn and returns the result. With no
	/// shape at all, it returns 5.0.
	/// </summary>
	public unsafe Double GetDistFromBnd(K3DP *P, KD3 *D) {
		GPrsAisShape tmpShp;
		Double result;
		Double clpDist;
		tmpShp = null;
		result = 5.0;
		if (_BoundType == BoundTypeID.BoundCyl)
			tmpShp = _BoundCyl;
		else if (_BoundType == BoundTypeID.BoundBox)
			tmpShp = _BoundBox;
		else tmpShp = _BoundLast;
		clpDist = _GenPntsData.clpPntsDist;
		if (tmpShp != null)
			result = Module.jfn((KOCAISShape *)(tmpShp.Shape), P, D, clpDist);
		return result;
	}


	public GCadInterSecData GetSecData() {
		GCadInterSecData result;
		result = _IntSecData;
		return result;
	}

	public Int32 GetIntSecType() {
		Int32 result;
		result = (Int32)(_IntSecType);
		return result;
	}

	/// <summary>
	/// Returns the native point pointer held by the intersection data, not a copy; GetIntersec
	/// copies its three coordinates when a copy is needed.
	/// </summary>
	public unsafe K3DP *GetPxyz() {
		K3DP *result;
		result = _IntSecData.Pxyz;
		return result;
	}

	public unsafe K3DP *GetPxyzA() {
		K3DP *result;
		result = _IntSecData.PxyzA;
		return result;
	}

	public UInt32 GetNumStep() {
		UInt32 result;
		result = _IntSecData.PNumStep;
		return result;
	}

	public UInt32 GetModeStep() {
		UInt32 result;
		result = _IntSecData.PModeStep;
		return result;
	}

	public Double GetMovStep() {
		Double result;
		result = _IntSecData.PMovStep;
		return result;
	}

	public Double GetRorStep() {
		Double result;
		result = _IntSecData.PRotStep;
		return result;
	}

	/// <summary>
	/// Does nothing and returns null when a plane section is already current. Otherwise it sets the
	/// plane from min and max, builds it and makes it current. A cylinder left in its slot stays
	/// there; only the type changes.
	/// </summary>
	public unsafe GPrsAisShape CreateSecPla(K3DP *min, K3DP *max) {
		GPrsAisShape tmpShp;
		tmpShp = null;
		if (_IntSecType != SecTypeID.IntSecPla) {
			tmpShp = new GPrsAisShape();
			_IntSecData.SetPla(min, max);
			tmpShp.Shape = _IntSecData.GenPla();
			_IntSecPla = tmpShp;
			_IntSecType = SecTypeID.IntSecPla;
		}
		return tmpShp;
	}

	/// <summary>
	/// Mirror of CreateSecPla for the cylinder: null when a cylinder is already current.
	/// </summary>
	public unsafe GPrsAisShape CreateSecCyl(K3DP *min, K3DP *max) {
		GPrsAisShape tmpShp;
		tmpShp = null;
		if (_IntSecType != SecTypeID.IntSecCyl) {
			tmpShp = new GPrsAisShape();
			_IntSecData.SetCyl(min, max);
			tmpShp.Shape = _IntSecData.GenCyl();
			_IntSecCyl = tmpShp;
			_IntSecType = SecTypeID.IntSecCyl;
		}
		return tmpShp;
	}

	/// <summary>
	/// Rebuilds the shape for the current section type from the existing data without new extents,
	/// replacing the stored shape. Returns null when no section is current.
	/// </summary>
	public unsafe GPrsAisShape CreateSec() {
		GPrsAisShape tmpShp;
		tmpShp = null;
		if (_IntSecType == SecTypeID.IntSecPla) {
			tmpShp = new GPrsAisShape();
			tmpShp.Shape = _IntSecData.GenPla();
			_IntSecPla = tmpShp;
		} else if (_IntSecType == SecTypeID.IntSecCyl) {
			tmpShp = new GPrsAisShape();
			tmpShp.Shape = _IntSecData.GenCyl();
			_IntSecCyl = tmpShp;
		}
		return tmpShp;
	}

	/// <summary>
	/// Drops the plane only when the plane is current; otherwise it returns null and changes
	/// nothing.
	/// </summary>
	public GPrsAisShape RemSecPla() {
		GPrsAisShape tmpShp;
		GPrsAisShape result;
		tmpShp = null;
		result = null;
		if (_IntSecType == SecTypeID.IntSecPla) {
			tmpShp = _IntSecPla;
			_IntSecPla = null;
			_IntSecType = SecTypeID.NoSecType;
		}
		result = tmpShp;
		return result;
	}

	public GPrsAisShape RemSecCyl() {
		GPrsAisShape tmpShp;
		GPrsAisShape result;
		tmpShp = null;
		result = null;
		if (_IntSecType == SecTypeID.IntSecCyl) {
			tmpShp = _IntSecCyl;
			_IntSecCyl = null;
			_IntSecType = SecTypeID.NoSecType;
		}
		result = tmpShp;
		return result;
	}

	/// <summary>
	/// Removes a current cylinder and leaves a current plane alone; with no section current, it
	/// returns null.
	/// </summary>
	public GPrsAisShape RemSecNotPla() {
		GPrsAisShape tmpShp;
		GPrsAisShape result;
		tmpShp = null;
		result = null;
		if (_IntSecType != SecTypeID.IntSecPla)
			if (_IntSecType == SecTypeID.IntSecCyl) {
				tmpShp = _IntSecCyl;
				_IntSecCyl = null;
				_IntSecType = SecTypeID.NoSecType;
			}
		result = tmpShp;
		return result;
	}

	/// <summary>
	/// Counterpart of RemSecNotPla: removes a current plane and leaves a current cylinder alone.
	/// </summary>
	public GPrsAisShape RemSecNotCyl() {
		GPrsAisShape tmpShp;
		GPrsAisShape result;
		tmpShp = null;
		result = null;
		if (_IntSecType != SecTypeID.IntSecCyl)
			if (_IntSecType == SecTypeID.IntSecPla) {
				tmpShp = _IntSecPla;
				_IntSecPla = null;
				_IntSecType = SecTypeID.NoSecType;
			}
		result = tmpShp;
		return result;
	}

	/// <summary>
	/// Moves the section data by R, P and n, then returns the stored shape for the current type so
	/// the caller can redisplay it. The data is moved even when no section is current, and the
	/// result is then null.
	/// </summary>
	public unsafe GPrsAisShape MoveIntersec(K3DP *R, K3DP *P, Int32 n) {
		GPrsAisShape tmpShp;
		GPrsAisShape result;
		tmpShp = null;
		result = null;
		_IntSecData.MoveSec(R, P, n);
		if (_IntSecType == SecTypeID.IntSecPla) {
			tmpShp = _IntSecPla;
		}
		if (_IntSecType == SecTypeID.IntSecCyl) {
			tmpShp = _IntSecCyl;
		}
		result = tmpShp;
		return result;
	}

	/// <summary>
	/// Lets the section data update the current stored shape in place through RplPla or RplCyl, and
	/// returns that same object.
	/// </summary>
	public GPrsAisShape ZoomIntersec() {
		GPrsAisShape tmpShp;
		GPrsAisShape result;
		tmpShp = null;
		result = null;
		if (_IntSecType == SecTypeID.IntSecPla) {
			_IntSecData.RplPla(_IntSecPla);
			tmpShp = _IntSecPla;
		}
		if (_IntSecType == SecTypeID.IntSecCyl) {
			_IntSecData.RplCyl(_IntSecCyl);
			tmpShp = _IntSecCyl;
		}
		result = tmpShp;
		return result;
	}

	/// <summary>
	/// Applies the zoom by dx and dy to the data first, then updates the current shape the same way
	/// as the parameterless overload.
	/// </summary>
	public unsafe GPrsAisShape ZoomIntersec(K3DP *R, K3DP *P, Double dx, Double dy) {
		GPrsAisShape tmpShp;
		GPrsAisShape result;
		tmpShp = null;
		result = null;
		_IntSecData.ZoomSec(R, P, dx, dy);
		if (_IntSecType == SecTypeID.IntSecPla) {
			_IntSecData.RplPla(_IntSecPla);
			tmpShp = _IntSecPla;
		}
		if (_IntSecType == SecTypeID.IntSecCyl) {
			_IntSecData.RplCyl(_IntSecCyl);
			tmpShp = _IntSecCyl;
		}
		result = tmpShp;
		return result;
	}

	/// <summary>
	/// Calls GetRot on the data, then returns the current section shape, or null when none is
	/// current.
	/// </summary>
	public GPrsAisShape RotIntersec() {
		GPrsAisShape tmpShp;
		GPrsAisShape result;
		tmpShp = null;
		result = null;
		_IntSecData.GetRot();
		if (_IntSecType == SecTypeID.IntSecPla) {
			tmpShp = _IntSecPla;
		}
		if (_IntSecType == SecTypeID.IntSecCyl) {
			tmpShp = _IntSecCyl;
		}
		result = tmpShp;
		return result;
	}

	/// <summary>
	/// delta is handed to RotSec as a native pointer; the method then returns the current section
	/// shape as MoveIntersec does.
	/// </summary>
	public unsafe GPrsAisShape RotIntersec(Int32 n, Double dx, Double *delta) {
		GPrsAisShape tmpShp;
		GPrsAisShape result;
		tmpShp = null;
		result = null;
		_IntSecData.RotSec(n, dx, delta);
		if (_IntSecType == SecTypeID.IntSecPla) {
			tmpShp = _IntSecPla;
		}
		if (_IntSecType == SecTypeID.IntSecCyl) {
			tmpShp = _IntSecCyl;
		}
		result = tmpShp;
		return result;
	}

	/// <summary>
	/// Copies the three coordinates of the section point into P whatever the section type. In zoom
	/// mode, the current shape is also updated through ZoomIntersec; otherwise the stored shape is
	/// returned as it is.
	/// </summary>
	public unsafe GPrsAisShape GetIntersec(K3DP *P) {
		GPrsAisShape tmpShp;
		UInt32 i;
		K3DP *pt;
		GPrsAisShape result;
		tmpShp = null;
		result = null;
		pt = _IntSecData.Pxyz;
		i = 0;
		while (i < 3) {
			P->dxyz[i] = pt->dxyz[i];
			++i;
		}
		if (_IntSecData.ZoomMode()) {
			tmpShp = this.ZoomIntersec();
		} else {
			if (_IntSecType == SecTypeID.IntSecPla)
				tmpShp = _IntSecPla;
			if (_IntSecType == SecTypeID.IntSecCyl)
				tmpShp = _IntSecCyl;
		}
		result = tmpShp;
		return result;
	}
	
	/// <summary>
	/// Advances only for steps 2 through PNumStep and returns 0 otherwise. With PNumStep 5, i=1
	/// gives 0 and i=5 calls NextStep. Because of the Int32 casts, an i above Int32.MaxValue turns
	/// negative and also gives 0.
	/// </summary>
	public UInt32 StepSec(UInt32 i) {
		Boolean tmpFlag;
		UInt32 result;
		result = 0;
		if ((Int32)(i) <= (Int32)(_IntSecData.PNumStep) &&
		  (Int32)(i) > 1)
			tmpFlag = true;
		else tmpFlag = false;
		if (tmpFlag)
			result = _IntSecData.NextStep();
		return result;
	}

	public void SetActiveSecLine(GPrsSecLine ele) {
	}

	public void SetNotActiveLine(GPrsSecLine ele) {
	}

	public void SetNoActiveLine() {
	}

	/// <summary>
	/// Only a native shape of type wire can match. Among section lines for which IsSame holds, the
	/// last one in list order is returned.
	/// </summary>
	public unsafe GPrsSecLine FindSecLine(KOCTDSShape *wire) {
		UInt32 i;
		UInt32 n;
		GPrsSecLine tmpLin;
		GPrsSecLine result;
		tmpLin = null;
		result = null;
		if (wire->mType == TypeShape.ShapeTypeWire) {
			n = (UInt32) _myShapes.Count;
			if (n > 0) {
				i = 0;
				while (i < n) {
					tmpLin = this[i];
					if (tmpLin != null && tmpLin.IsSame(wire))
						result = tmpLin;
					++i;
				}
			}
		}
		result = result;
		return result;
	}

	/// <summary>
	/// Returns null without a search when the active line already is this wire. Otherwise it flags
	/// the found line active and returns its points from UseStartEnd. This method does not clear
	/// the flag on the line that was active before.
	/// </summary>
	public unsafe GCadPntAry ActivateSecLine(KOCTDSShape *wire) {
		GPrsSecLine tmpLin;
		GCadPntAry result;
		tmpLin = null;
		result = null;
		result = null;
		tmpLin = this.ActiveSecLine;
		if (tmpLin == null || !tmpLin.IsSame(wire)) {
			tmpLin = this.FindSecLine(wire);
			if (tmpLin != null) {
				tmpLin.isActive = true;
				result = tmpLin.UseStartEnd();
			}
		}
		result = result;
		return result;
	}

	/// <summary>
	/// Acts only when the active line differs from wire: it clears that line's flag and returns the
	/// points from RemoveStartEnd; otherwise it returns null.
	/// </summary>
	public unsafe GCadPntAry DeActivateSecLine(KOCTDSShape *wire) {
		GPrsSecLine tmpLin;
		GCadPntAry result;
		tmpLin = null;
		result = null;
		result = null;
		tmpLin = this.ActiveSecLine;
		if (tmpLin != null && tmpLin.IsSame(wire) == false) {
			tmpLin.isActive = false;
			result = tmpLin.RemoveStartEnd();
		}
		result = result;
		return result;
	}

	/// <summary>
	/// Returns null when no section line is active.
	/// </summary>
	public unsafe GCadPntAry SlcStrtSecLine(K3DP *P, KD3 *D) {
		GPrsSecLine tmpLin;
		GCadPntAry result;
		tmpLin = null;
		result = null;
		result = null;
		tmpLin = this.ActiveSecLine;
		if (tmpLin != null)
			result = tmpLin.ChangeStart(P, D);
		result = result;
		return result;
	}

	/// <summary>
	/// Unlike SlcStrtSecLine, it returns a new empty point array instead of null when no line is
	/// active.
	/// </summary>
	public unsafe GCadPntAry SlcEndSecLine(K3DP *P, KD3 *D) {
		GPrsSecLine tmpLin;
		GCadPntAry result;
		tmpLin = null;
		result = new GCadPntAry();
		tmpLin = this.ActiveSecLine;
		if (tmpLin != null)
			result = tmpLin.ChangeEnd(P, D);
		result = result;
		return result;
	}

	public GCadPntAry ChangeStartEndSecLine() {
		GPrsSecLine tmpLin;
		GCadPntAry result;
		tmpLin = null;
		result = null;
		result = null;
		tmpLin = this.ActiveSecLine;
		if (tmpLin != null)
			result = tmpLin.ChangeStartEnd();
		result = result;
		return result;
	}

	public GCadPntAry ChangeStartDirSecLine() {
		GPrsSecLine tmpLin;
		GCadPntAry result;
		tmpLin = null;
		result = null;
		result = null;
		tmpLin = this.ActiveSecLine;
		if (tmpLin != null)
			result = tmpLin.ChangeStartEndDir();
		result = result;
		return result;
	}
	
	public unsafe GPrsGroupedShape AddGroupedShape(KOCXDEDoc *doc) {
		GPrsGroupedShape tmpShp;
		tmpShp = null;
		tmpShp = new GPrsGroupedShape(doc);
		this.AddShape(tmpShp);
		return tmpShp;
	}

	/// <summary>
	/// Stops at the first grouped shape for which IsSame holds and returns its native pointer;
	/// returns a null pointer when there is none.
	/// </summary>
	public unsafe KOCAISGroupedShape *GetAISShape(KOCTDSShape *shape) {
		UInt32 i;
		UInt32 n;
		GPrsGroupedShape tmpShp;
		Boolean tmpFlag;
		KOCAISGroupedShape *result;
		tmpShp = null;
		result = (KOCAISGroupedShape *)(0);
		n = (UInt32)(_myShapes.Count);
		if (n > 0) {
			i = 0;
			tmpFlag = true;
			do {
				tmpShp = (_myShapes[(Int32)(i)] as GPrsGroupedShape);
				if (tmpShp != null && tmpShp.IsSame(shape)) {
					result = tmpShp.Shape;
					tmpFlag = false;
				}
				++i;
			} while (tmpFlag && i < n);
		}
		return result;
	}

	/// <summary>
	/// Matches on the Doc pointer. The flag reset matters: after a full loop with no match, tmpShp
	/// still holds the cast of the last entry, which may be a grouped shape for a different doc.
	/// Without the reset, that shape would be removed.
	/// </summary>
	public unsafe GPrsGroupedShape RemoveGroupedShape(KOCXDEDoc *doc) {
		GPrsGroupedShape tmpShp;
		GPrsGroupedShape result;
		UInt32 i;
		UInt32 n;
		Boolean tmpFlag;
		tmpShp = null;
		result = null;
		n = (UInt32)(_myShapes.Count);
		if (n > 0) {
			i = 0;
			tmpFlag = true;
			do {
				tmpShp = (_myShapes[(Int32)(i)] as GPrsGroupedShape);
				if (tmpShp != null && tmpShp.Doc == doc)
					tmpFlag = false;
				++i;
			} while (tmpFlag && i < n);
			if (tmpFlag)
				tmpShp = null;
			if (tmpShp != null)
				this.RemoveShape(tmpShp);
		}
		result = tmpShp;
		return result;
	}

	public GCadEvaPntsData GetEvaPntsData() {
		GCadEvaPntsData result;
		result = _EvaPntsData;
		return result;
	}

	public GCadGenPntsData GetGenPntsData() {
		GCadGenPntsData result;
		result = _GenPntsData;
		return result;
	}

	/// <summary>
	/// Only records the generation mode; the point data itself is left unchanged.
	/// </summary>
	public void InitGenPntsWData() {
		_GenPntsType = GenPtsTypeID.PntsOnWire;
	}

	public void InitGenPntsSData() {
		_GenPntsType = GenPtsTypeID.PntsOnSurf;
	}

	/// <summary>
	/// Adds the points to the active visual element when one exists and returns what AppendPnts
	/// returns. Otherwise it gathers them in the shared temporary array and returns that array.
	/// </summary>
	public GCadPntAry AddPntsOnWire(GCadPntAry pts) {
		GCadPntAry tmpPnts;
		GPrsVisu tmpVisu;
		tmpPnts = null;
		tmpVisu = this.FindActiveVisu();
		tmpPnts = _tmpPnts;
		if (tmpVisu != null) {
			tmpPnts = tmpVisu.AppendPnts(pts);
		} else {
			tmpPnts = _tmpPnts;
			tmpPnts.AddCadPnts(pts);
		}
		return tmpPnts;
	}

	/// <summary>
	/// Hands the trihedron back and clears the slot, so HasTrihdr reports false afterwards.
	/// </summary>
	public GPrsObj RemoveCsy() {
		GPrsObj tmpTrih;
		tmpTrih = null;
		tmpTrih = _Trihedron;
		_Trihedron = null;
		return tmpTrih;
	}

	public Double GetTrihdrSz() {
		Double result;
		result = _TrihedronData.sz;
		return result;
	}

	public Boolean HasTrihdr() {
		Boolean result;
		if (_Trihedron == null)
			result = false;
		else result = true;
		return result;
	}

	# region default_ttd_generated_code
    /// <summary>
    /// GetBoundType exposes these numeric values, so they must stay fixed.
    /// </summary>
    public enum BoundTypeID {
		BoundCyl = 2,
		BoundBox = 1,
		NoBndType = 0
	}

    public enum GenPtsTypeID {
		PntsOnWire = 2,
		PntsOnSurf = 1,
		NoGenType = 0
	}

    public enum SecTypeID {
		IntSecCyl = 2,
		IntSecPla = 1,
		NoSecType = 0
	}
 
    /// <summary>
    /// Creates every container and data object and sets all shape slots to null and all type fields
    /// to their "none" values. _GenPntsType is not assigned here, so it starts at its default of 0,
    /// which is NoGenType.
    /// </summary>
    private void InitInst() {
	_myShapes = new System.Collections.ArrayList();
	_tmpPnts = new GCadPntAry();
	_GenPntsData = new GCadGenPntsData();
	_EvaPntsData = new GCadEvaPntsData();
	_TrihedronData = new GCadTrihdrData();
	_IntSecData = new GCadInterSecData();
	_IntSecPla = null;
	_IntSecCyl = null;
	_IntSecType = SecTypeID.NoSecType;
	_BoundData = new GCadBoundData();
	_BoundBox = null;
	_BoundCyl = null;
	_BoundLast = null;
	_BoundLastType = BoundTypeID.NoBndType;
	_BoundType = BoundTypeID.NoBndType;
    }
  
    public GPrsTool() {
	InitInst();
    }
    # endregion
    /// <summary>
    /// Holds mixed entry types; every typed lookup above relies on as-casts over this list.
    /// </summary>
    private System.Collections.ArrayList _myShapes;
    private GCadInterSecData _IntSecData;
    /// <summary>
    /// Tells which of the two section slots is current; the Create, Rem and Move methods read and
    /// write it together with those slots.
    /// </summary>
    private SecTypeID _IntSecType;
    private GPrsAisShape _IntSecPla;
    private GPrsAisShape _IntSecCyl;
    private GCadBoundData _BoundData;
    /// <summary>
    /// Chooses between the box and cylinder slots. NoBndType makes GetDistFromBnd fall back to
    /// _BoundLast.
    /// </summary>
    private BoundTypeID _BoundType;
    private GPrsAisShape _BoundBox;
    private GPrsAisShape _BoundCyl;
    private BoundTypeID _BoundLastType;
    /// <summary>
    /// Set by RemoveBnd and AssureBound; while it is not null, AssureBound builds no default bound.
    /// </summary>
    private GPrsAisShape _BoundLast;
    private GCadEvaPntsData _EvaPntsData;
    private GCadGenPntsData _GenPntsData;
    private GenPtsTypeID _GenPntsType;
    private GCadPntAry _tmpPnts;
    private GCadTrihdrData _TrihedronData;
    private GPrsObj _Trihedron;
}

} // namespace GCad
