/*
 * Exposes the presentation manager's working data (active CAD element and visu, point generation
 * and evaluation data, intersection and bound data) and drives what the viewer shows for them.
 * Click actions are set by switching the selection mode first and then recording the click action.
 * Point operations get a GCadPntAry from the presentation manager or from a visu and pass it to
 * VisuDisplayPtAry. Methods that add, update or clear shapes save the selection mode, close the
 * contexts, change the shape through the presentation manager, and then restore the saved mode.
 */
using System.Runtime.InteropServices;
using GSys;

namespace GCad {
// Built out (b): members of the 003 generation that no 008 code calls; they need the 003-only
// visualisation, intersection and boundary types.
public partial class GViewer {
/// <summary>
/// Passes the active CAD element straight through from the presentation manager; ActiveCadEleOk
/// reports its state separately.
/// </summary>
public GCadEle ActiveCadEle {
	get {
		GCadEle	actEle = _prs.ActiveCadEle;
		return actEle;
	}
}

public bool ActiveCadEleOk {
	get {
	bool ok = _prs.ActiveCadEleOk;
		return ok;
	}
}

public GPrsVisu ActiveVisu {
	get {
	GPrsVisu vis = _prs.ActiveVisu;
		return vis;
	}
}

/// <summary>
/// The generation and evaluation point data are fetched from the presentation manager on every
/// read, and VisuDisplayPts and VisuRefreshEle read EvaPntsData several times in one call.
/// </summary>
public GCadGenPntsData GenPntsData {
	get {
	GCadGenPntsData data = _prs.GetGenPntsData();
		return data;
	}
}

public GCadEvaPntsData EvaPntsData {
	get {
	GCadEvaPntsData data = _prs.GetEvaPntsData();
		return data;
	}
}

public GCadBoundData BndData {
	get {
	GCadBoundData data = _prs.GetBndData();
		return data;
	}
}

public GCadInterSecData SecData {
	get {
	GCadInterSecData data = _prs.GetSecData();
		return data;
	}
}

/// <summary>
/// Returns the viewer's own field, which RemoveBnd resets to 0, while GetBoundType asks the
/// presentation manager instead.
/// </summary>
public int BndType {
	get {
	int t = _bndType;
		return t;
	}
}
public int SelectionStatus{
	get {
		return _selStatus;
	}
}

public GShapeGroup SelectedShapes {
	get {
		return _selected;
	}
}
public unsafe GShapeGroup MainShapeGrp {
	get {
	unsafe {
		// Built lazily on first read after a document is selected; stays null while no document is
		// selected.
		if ((_selectedDoc != null) && (_mainShapeGrp == null)) {	
			// Once built, the group stays cached even if another document is selected later,
			// because only a null field triggers a rebuild.
			_mainShapeGrp = new GShapeGroup(new Ptr<KOCXDIVOwn.KOCXDIGroup>(MainGrp).Referent);
		}
	}
		return _mainShapeGrp;
	}
}
public GShapeGroup ActiveShapes {
	get {
		return _activated;
	}
}
/// <summary>
/// Clears only the click action; the selection mode stays as it is.
/// </summary>
public void ReSetAction() {
	_clickAction = ClickActionID.NoAction;
}

/// <summary>
/// Each of these action setters picks the selection mode and then the click action the next click
/// performs; for example, SetActionSelectStrtPoint switches to vertex selection and marks the click
/// as picking a start point.
/// </summary>
public void SetActionPntsOnWire() {
	SetActionSelectWire();
	_clickAction = ClickActionID.GenPntsOnWire;
}

public void SetActionPntsOnSurf() {
	// In free compound mode the current groups are kept; otherwise group selection is switched on
	// first.
	if (SelectionMode != ViwrSelMode.SelectCompoundFree) {
		SetActionSelectGroups();
	}
	_clickAction = ClickActionID.GenPntsOnSurf;
}

/// <summary>
/// Loads and activates up to two point objects, the temporary points and the active visu's points
/// after AppendPnts; either one is skipped when its array or display object is null.
/// </summary>
public unsafe void SetActionSelectPoint() {
GCadPntAry pAry = null;
OCAS.KOCAISObj* pObj, eObj;
GPrsVisu vis = null;

	// The point mode must be set before loading so the point objects are loaded under that mode.
	SelectionMode = ViwrSelMode.SelectPoints;
	
	// Temporary points are shown first, then the active visu's points with the temporary ones
	// appended.
	pAry = _prs.GetTmpPnts();
	if (pAry != null) {
		eObj = pAry.GetObjToDsp();
		if (eObj != null) {
			Load(eObj, SelectionMode, true);
			Activate(eObj, SelectionMode);
		}
	}
	
	vis = _prs.FindActiveVisu();
	if (vis != null) {
		pAry = vis.AppendPnts(pAry);
		if (pAry != null) {
			pObj = pAry.GetObjToDsp();
			if (pObj != null) {
				Load(pObj, SelectionMode, true);
				Activate(pObj, SelectionMode);
			}
		}
	}
				
	_clickAction = ClickActionID.SelectQdsPoint;
}

public void SetActionSelectStrtPoint() {
	SetActionSelectVertex();
	_clickAction = ClickActionID.GenPntsSlcStrtPt;
}

public void SetActionSelectEndPoint() {
	SetActionSelectVertex();
	_clickAction = ClickActionID.GenPntsSlcEndPt;
}

public void SetActionSelectIntSecCad(){
	SetActionSelectFace();
	_clickAction = ClickActionID.FndIntSecCad;
}

public void SetActionSelectCenterPoint() {
	SetActionSelectVertex();
	_clickAction = ClickActionID.SelectCenterPoint;
}

/// <summary>
/// These set SelectionMode directly to a kernel shape enum without reloading the documents, unlike
/// SetActionFreeSelection, which calls UpdateSelectionMode afterwards.
/// </summary>
public void SetActionSelectShape() {
	SelectionMode = OCAS.KOCAISShapeEnum_Shape;
}

public void SetActionSelectFace() {
	SelectionMode = OCAS.KOCAISShapeEnum_Face;
}

public void SetActionSelectWire() {
	SelectionMode = OCAS.KOCAISShapeEnum_Wire;
}

public void SetActionSelectEdge() {
	SelectionMode = OCAS.KOCAISShapeEnum_Edge;
}

public void SetActionSelectVertex() {
	SelectionMode = OCAS.KOCAISShapeEnum_Vertex;
}


public void SetActionSelectCompound() {
	SelectionMode = OCAS.KOCAISShapeEnum_Compound;
}

public void SetActionFreeSelection() {
	SelectionMode = OCAS.KOCAISShapeEnum_Compound;
	_activated = null;
	// Reloads every document under the compound mode after the activated group has been cleared.
	UpdateSelectionMode();
}

public void SetActionSelectGroups() {
	UpdateSelectionMode(ViwrSelMode.SelectGroups);
}

public void ToggleSelectInGroup() {
// Toggles between sub-group and free compound selection; from any other mode it goes to sub-group
// mode.
bool toggle = (SelectionMode == ViwrSelMode.SelectSubGroups);
	UpdateSelectionMode(toggle? ViwrSelMode.SelectCompoundFree: ViwrSelMode.SelectSubGroups);
}
/// <summary>
/// Select runs and the current viewer is updated before the selected group is restored;
/// DoShiftSelect skips the viewer update.
/// </summary>
public void DoSelect() {
	Select();
	UpdateCurrentViewer();
	UpdateSelectedShapes();
}

public void DoShiftSelect() {
	ShiftSelect();
	UpdateSelectedShapes();
}

/// <summary>
/// The presentation manager moves the section shape, then its transformation is set from P before
/// it is redisplayed; a null result leaves the display unchanged.
/// </summary>
public unsafe void MoveIntersec(K3DP* R, K3DP* P, int n) {
GPrsAisShape	axs = null;
	
	// Deselect before moving so no stale selection stays on the section shape.
	Deselect();
	axs = _prs.MoveIntersec(R, P, n);
	if (axs != null) {
		SetTrsfSec((OCAS.KOCAISShape*)axs.Shape, P);
		Redisplay((OCAS.KOCAISShape*)axs.Shape);
	}
}

public unsafe void ZoomIntersec() {
GPrsAisShape	axs = null;
	
	Deselect();
	axs = _prs.ZoomIntersec();
	if (axs != null) {
		Redisplay((OCAS.KOCAISShape*)axs.Shape);
	}
}

public unsafe void ZoomIntersec(K3DP* R, K3DP* P, double dx, double dy) {
GPrsAisShape	axs = null;
	
	Deselect();
	axs = _prs.ZoomIntersec(R, P, dx, dy);
	if (axs != null) {
		Redisplay((OCAS.KOCAISShape*)axs.Shape);
	}
}

/// <summary>
/// Unlike the other section operations, rotation applies the rotation from the stored points but
/// does not redisplay the shape here.
/// </summary>
public unsafe void RotIntersec() {
GPrsAisShape	axs = null;
	
	Deselect();
	axs = _prs.RotIntersec();
	if (axs != null) {
		SetRotSec((OCAS.KOCAISShape*)axs.Shape, _prs.GetPxyz(), _prs.GetPxyzA());
	}
}

/// <summary>
/// A start or end change returns the affected point array, which is redrawn through
/// VisuDisplayPtAry.
/// </summary>
public void ChangeStartEndSecLine() {
GCadPntAry ary = null;

	ary = _prs.ChangeStartEndSecLine();
	VisuDisplayPtAry(ary);
}

public void ChangeStartDirSecLine() {
GCadPntAry ary = null;

	ary = _prs.ChangeStartDirSecLine();
	VisuDisplayPtAry(ary);
}

/// <summary>
/// For every section line, the start and end markers are removed and redrawn, and then its shape is
/// erased if it has one; nothing here removes the lines from the presentation manager.
/// </summary>
public unsafe void EraseAllSecLines() {
uint			i;
GPrsSecLine		SecLine = null;
OCAS.KOCAISConstructShape* aShp;
GCadPntAry	pAry = null;

	for (i = 0; i < _prs.Count; ++i) {
		SecLine = _prs[i];
		if (SecLine != null) {
			pAry = SecLine.RemoveStartEnd();
			VisuDisplayPtAry(pAry);
			aShp = SecLine.AISShape;
			if (aShp != null) {
				Erase((OCAS.KOCAISShape*)aShp);
			}
		}
	}	
}

public unsafe void RemoveSec() {
GPrsAisShape sec1 = null;
GPrsAisShape sec2 = null;

	// The plane section is erased before the cylinder section.
	sec1 = null;
	sec2 = _prs.RemSecPla();
	if (sec2 != null) {
		Erase((OCAS.KOCAISShape*)sec2.Shape);
	}
	sec1 = _prs.RemSecCyl();
	if (sec1 != null) {
		Erase((OCAS.KOCAISShape*)sec1.Shape);
	}
}

/// <summary>
/// Asks the presentation manager each time; GetBoundType below works the same way.
/// </summary>
public int GetIntSecType() {
int t;
	t = _prs.GetIntSecType();
	return t;
}

public int GetBoundType() {
int t;
	t = _prs.GetBoundType();
	return t;
}

public unsafe void RemoveBnd() {
GPrsAisShape bnd = null;

	// Bound type resets to 0 even when there is no bound shape to erase.
	_bndType = 0;
	bnd = _prs.RemoveBnd();
	if (bnd != null) {
		Erase((OCAS.KOCAISShape*)bnd.Shape);
	}
}

public unsafe double GetCenterOfBnd(K3DP* P) {
double z;
	z = _prs.GetCenterOfBnd(P);
	return z;
}
/// <summary>
/// The line is set on the visu before its points are updated or cleared; an element with no visu
/// does nothing.
/// </summary>
public unsafe void VisuDisplayPts(IVisuEle ele, uint line) {
GPrsVisu vis = null;
GCadPntAry ary;
GCadPntAry aryTmp = null;

	ary = null;
	vis = VisuEle(ele);
	if (vis != null) {
		vis.CadEleLine = line;
		// With no points, the display is cleared rather than updated.
		if (vis.CadElePoints > 0) {
			aryTmp = vis.UpdatePnts(EvaPntsData, GenPntsData);
			// The refresh flag is reset once the update has used it, so the next update does not
			// refresh again.
			if (EvaPntsData.IsToRefresh() == true) {
				EvaPntsData.RefreshDone();
			}
			VisuDisplayPtAry(aryTmp);
		} else {
			ary = vis.ClearPnts();
			VisuDisplayPtAry(ary);
		}
	}
}

/// <summary>
/// Refreshes the deviations from the actual values, then runs the normal display path.
/// </summary>
public void VisuDisplayPtsDev(IVisuEle ele, uint line) {
	EvaPntsData.RefreshDevFromAct();
	VisuDisplayPts(ele, line);
}

public void VisuClearPts(IVisuEle ele) {
GPrsVisu vis = null;
GCadPntAry ary = null;

	vis = VisuEle(ele);
	if (vis != null) {
		ary = vis.ClearPnts();
		VisuDisplayPtAry(ary);
		// The points are erased before the visu is dropped, and the evaluation shape is cleared
		// last.
		_prs.RemoveVisu(vis);
		ClearEvaShape(ele);
	}
}

/// <summary>
/// Sets the line and then shows the array returned by the selection.
/// </summary>
public void VisuSelectPntAtn(IVisuEle ele, uint line) {
GPrsVisu vis = null;
GCadPntAry aryTmp = null;

	vis = VisuEle(ele);
	if (vis != null) {
		vis.CadEleLine = line;
		aryTmp = vis.SelectPointAtn();
		VisuDisplayPtAry(aryTmp);
	}
}

/// <summary>
/// Like VisuSelectPntAtn, except that the replacement also takes the evaluation data.
/// </summary>
public void VisuReplacePntAtn(IVisuEle ele, uint line) {
GPrsVisu vis = null;
GCadPntAry aryTmp = null;

	vis = VisuEle(ele);
	if (vis != null) {
		vis.CadEleLine = line;
		aryTmp = vis.ReplacePointAtn(EvaPntsData);
		VisuDisplayPtAry(aryTmp);
	}
}

/// <summary>
/// Performs the same update as VisuDisplayPts, but on the active visu, without setting a line, and
/// without clearing the display when the visu has no points.
/// </summary>
public void VisuRefreshEle() {
GPrsVisu vis = null;
GCadPntAry  aryTmp = null;

	vis = ActiveVisu;
	if (vis != null) {
		if (vis.CadElePoints > 0) {
			aryTmp = vis.UpdatePnts(EvaPntsData, GenPntsData);
			if (EvaPntsData.IsToRefresh() == true) {
				EvaPntsData.RefreshDone();
			}
			VisuDisplayPtAry(aryTmp);
		}
	}
}

/// <summary>
/// Switches to normal-vector display and ensures a bound; only a visu with points has its point
/// locations updated.
/// </summary>
public void VisuDevPntsNrm() {
GPrsVisu vis = null;

	EvaPntsData.DsplTyp = DevPntsType.NormalVec;
	AssureBound();
	vis = ActiveVisu;
	if (vis != null && vis.CadElePoints > 0) {
		vis.UpdatePntsLoc();
	}
}

/// <summary>
/// Planar-section display refreshes the deviations but, unlike VisuDevPntsNrm, does not touch the
/// active visu.
/// </summary>
public void VisuDevPntsPla() {
	EvaPntsData.DsplTyp = DevPntsType.PlanarSect;
	EvaPntsData.RefreshDevFromAct();
	AssureBound();
}

public void VisuAppendTempPts() {
GPrsVisu vis = null;
GCadPntAry ary;
GCadPntAry aryTmp = null;

	ary = null;
	vis = ActiveVisu;
	if (vis != null) {
		aryTmp = _prs.GetTmpPnts();
		ary = vis.AppendPnts(aryTmp);
		// Temporary points are deleted after appending, so they are not shown twice.
		VisuDeleteTempPts();
		VisuDisplayPtAry(ary);
	}
}

public void VisuDeleteTempPts() {
GCadPntAry ary = null;

	ary = _prs.DelTmpPnts();
	VisuDisplayPtAry(ary);
}

public GPrsVisu VisuEle(IVisuEle ele) {
GPrsVisu vis;
	vis = _prs.FindVisu(ele);
	return vis;
}

/// <summary>
/// The result is PointModeWithAttIn whether or not a bound was needed.
/// </summary>
public int VisuSetSafetyPoints() {
bool nbf;
int pMod = 0;
GCadPntAry ary = null;

	pMod = 0;
	nbf = GenPntsData.NrmOrBnd;
	// A bound is needed only when points are not placed along normals.
	if (nbf != true) {
		AssureBound();
	}
	ary = _prs.AddSafetyPoints(nbf);
	VisuDisplayPtAry(ary);
	pMod = PointModeWithAttIn;
	return pMod;
}

/// <summary>
/// The selection mode is saved before the contexts are closed and restored at the end, whichever
/// branch ran, so a shape update does not leave the viewer in another mode.
/// </summary>
public unsafe void UpdateGeoShape(IVisuEle ele) {
GPrsAisShape axs = null;
int viwSelMode;

	viwSelMode = SelectionMode;
	CloseAllContexts();
	axs = _prs.UpdateGeoShape(ele);
	// A missing or invalid shape is created anew; a valid one is only redisplayed.
	if ((axs == null) || (axs.IsValid() == false)) {
		axs = _prs.CreateGeoShape(ele);
		if ((axs != null) && (axs.IsValid() == true)) {
			// A newly created shape gets its geometry mode before it is displayed.
			SetModeGeoShp((OCAS.KOCAISShape*)axs.Shape);
			DisplayShape((OCAS.KOCAISShape*)axs.Shape);
		}
	} else if (axs != null) {
		Redisplay((OCAS.KOCAISShape*)axs.Shape);
	}
	RestoreSelectionMode(viwSelMode);

}

public unsafe void ClearGeoShape(IVisuEle ele) {
GPrsAisShape axs = null;
int viwSelMode;

	viwSelMode = SelectionMode;
	CloseAllContexts();
	axs = _prs.ClearGeoShape(ele);
	if (axs != null) {
		Erase((OCAS.KOCAISShape*)axs.Shape);
	}
	RestoreSelectionMode(viwSelMode);
}

public GCadEle FindEle(IVisuEle ele) {
GCadEle	cad;
	cad = _prs.FindEle(ele);
	return cad;
}

public GCadPntAry GetCadPntAry() {
GPrsVisu vis;
GCadPntAry ary = null;

	vis = null;
	ary = null;
	vis = ActiveVisu;
	if (vis != null) {
		ary = vis.CadPntAry;
	}
	return ary;
}

/// <summary>
/// The evaluation shape is linked to the active visu's element when there is one, then displayed
/// and given its evaluation mode; unlike a new geo shape, its mode is set after display.
/// </summary>
public unsafe void AddShapeEval(OCAS.KOCAISConstructShape* shp) {
GCadEle cad;
GPrsVisu vis;
GPrsAisShape axs = null;
int viwSelMode;

	vis = null;
	cad = null;
	viwSelMode = SelectionMode;
	CloseAllContexts();
	axs = _prs.AddShapeEval(shp);
	if (axs != null) {
		vis = ActiveVisu;
		if (vis != null) {
			cad = vis.CadEle;
			if (cad != null) {
				axs.SetEvaEle(cad.VisuEle);
			}
		}
		DisplayShape((OCAS.KOCAISShape*)shp);
		SetModeEvaShp((OCAS.KOCAISShape*)shp);
	}		
	RestoreSelectionMode(viwSelMode);
}

/// <summary>
/// Clears the evaluation shape of the active visu's element; without an active visu or element,
/// nothing happens.
/// </summary>
public void ClearEvaShape() {
GCadEle cad;
GPrsVisu vis = null;
	
	cad = null;
	vis = ActiveVisu;
	if (vis != null) {
		cad = vis.CadEle;
		if (cad != null) {
			ClearEvaShape(cad.VisuEle);
		}
	}
}

public unsafe void ClearEvaShape(IVisuEle ele) {
GPrsAisShape axs = null;
int viwSelMode;

	viwSelMode = SelectionMode;
	CloseAllContexts();
	axs = _prs.ClearEvaShape(ele);
	if (axs != null) {
		Erase((OCAS.KOCAISShape*)axs.Shape);
	}
	RestoreSelectionMode(viwSelMode);
}

/// <summary>
/// Sets the path on the generation data, then refreshes the active element's points so the new path
/// shows.
/// </summary>
public void SetPath() {
	GenPntsData.SetPath();
	VisuRefreshEle();
}

public void InitGenPntsWData() {
	_prs.InitGenPntsWData();
}

public void InitGenPntsSData() {
	_prs.InitGenPntsSData();
}

/// <summary>
/// Points are generated only while the active section line is valid; the result is 0 in that case
/// and PointModeWithAttIn after points have been added and shown.
/// </summary>
public int SecGenPntsOnWire() {
int pMod;
GCadPntAry ary, aryTmp;
GPrsSecLine SecLine = null;

	aryTmp=null;
	ary = null;
	pMod = 0;
	SecLine = _prs.ActiveSecLine;
	if (_prs.ActiveSecLineOk == true) {
		aryTmp = SecLine.GenPntsOnWire(GenPntsData);
		ary = _prs.AddPntsOnWire(aryTmp);
		VisuDisplayPtAry(ary);
		pMod = PointModeWithAttIn;
	}
	return pMod;
}

/// <summary>
/// Inverts the direction of the temporary points and redraws the returned array.
/// </summary>
public void InvertDirOfTmpPnts() {
GCadPntAry ary = null;

	ary = _prs.InvertDirOfTmpPnts();
	VisuDisplayPtAry(ary);
}
}
}
