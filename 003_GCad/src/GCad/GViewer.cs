/*
 * A partial viewer over GCtx that keeps grouped shapes in a GPrsTool, tracks one selected document
 * and switches selection modes. Adding a document makes it the selected one and displays it.
 * Erasing the selected one moves the selection to the first remaining grouped shape. Group edits
 * run only in a group mode with a picked _selGrp. Each edit then reloads every document through
 * UpdateSelectionMode. VisuDisplayPtAry closes all contexts while it redraws and restores the
 * remembered mode afterwards.
 */
using System.Runtime.InteropServices;
using GSys;

namespace GCad {
public partial class GViewer : GCtx {
public enum ClickActionID {
	NoAction			= 0,
	GenPntsOnWire		= 1,
	GenPntsSlcSecLine	= 2,
	GenPntsSlcStrtPt	= 3,
	GenPntsSlcEndPt		= 4,
	GenPntsOnSurf		= 5,
	DfnCsy				= 6,
	SelectQdsPoint		= 7,
	SelectCenterPoint	= 8,
	FndIntSecCad		= 10
};

#region Members
	/// <summary>
	/// UpdateSelectionMode loads and activates documents other than _selectedDoc in this mode
	/// instead of the requested one, but only while one of the three group modes is requested.
	/// </summary>
	private const int OtherDocSelMode = 14;
	private const int PointModeWithAttIn = 2;

	private GPrsTool _prs;
	/// <summary>
	/// This is the target of every group edit. Assigning it through SelectedDoc also clears
	/// _selGrp, so a group picked in one document is dropped when the document changes.
	/// </summary>
	private	GPrsGroupedShape _selectedDoc;
	private GShapeGroup _activated;
	private GShapeGroup _selected;
	private GShapeGroup _mainShapeGrp;
	private int _selMode;
	private int _selStatus;
	private int _bndType;
	private bool _dispCSY;
	private ClickActionID _clickAction;
	private int	_moveIdx;

	/// <summary>
	/// Tests the inclusive range ShapeEnumCompound..ShapeEnumShape. Only values in this range reach
	/// ActivateStandardMode.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	private static bool IsShapeEnum(int md) {
		return (md >= ViwrSelMode.ShapeEnumCompound) && (md <= ViwrSelMode.ShapeEnumShape);
	}
#endregion

#region Properties and indexers
public int Lines {
	get {
		// The points of the element the point pool is bound to.
		return (int)QdsPtsPool.CountCadElePoints;
	}
}

public bool ActiveLineOk {
	get {
		return QdsPtsPool.CadEleOk;
	}
}

public int ActiveLine {
	get {
	int			n = 0;

		// The result is 0 both when no valid element is bound and when the element's line is 0.
		if (QdsPtsPool.CadEleOk)
			n = (int)QdsPtsPool.CadEleLine;
		return n;
	}
}

public int SelectionMode {
	get {
    	return _selMode;
	}
	// The setter closes all contexts and opens a fresh local one before storing the value. Values
	// outside the shape range are stored but not activated here; RestoreSelectionMode handles
	// points and groups.
	set {
		ReOpenContext();
		_selMode = value;
		EnableTransparency(true);

		if (IsShapeEnum(value) == true) {
			ActivateStandardMode(value);
		}
	}
}


public unsafe GPrsGroupedShape SelectedDoc {
	get {
		return _selectedDoc;
	}
	private set {
		_selectedDoc = value;
		_selGrp = null;
	}
}


/// <summary>
/// Opens a local context without closing others, then reapplies md. Shape modes set _selMode
/// directly, bypassing the property so ReOpenContext is not called again. Any other unmatched value
/// leaves _selMode unchanged.
/// </summary>
private void RestoreSelectionMode(int md) {
	OpenLocalContext();
	if (IsShapeEnum(md) == true) {
		_selMode = md;
		EnableTransparency(true);
		ActivateStandardMode(md);
	} else if (md == ViwrSelMode.SelectPoints) {
		SetActionSelectPoint();
	} else if (md == ViwrSelMode.SelectGroups) {
		SetActionSelectGroups();
	} else if (md == ViwrSelMode.SelectSubGroups) {
		UpdateSelectionMode(ViwrSelMode.SelectSubGroups);
	} else if (md == ViwrSelMode.SelectCompoundFree) {
		UpdateSelectionMode(ViwrSelMode.SelectCompoundFree);
	}
}


public bool ShowCsy {
	get {
		return _dispCSY;
	}
	set {
		// Redraws only on a real change, so setting the same value twice does nothing.
		if (value != _dispCSY) {
			_dispCSY = value;
			DisplayCsy();
		}
	}
}
#endregion

public unsafe GPrsGroupedShape AddShape(OCAS.KOCXDEDoc* doc) {
GPrsGroupedShape grpShape = null;

	grpShape = null;
	// A null doc returns null and displays nothing. Otherwise the new shape becomes SelectedDoc
	// before it is displayed.
	if (doc != null) {
		grpShape = _prs.AddGroupedShape(doc);
		SelectedDoc = grpShape;
		DisplayShape((OCAS.KOCAISShape* )grpShape.Shape);
	}
	return grpShape;
}

public unsafe GPrsGroupedShape EraseShape(OCAS.KOCXDEDoc* doc) {
GPrsGroupedShape grpShape = null;

	grpShape = _prs.RemoveGroupedShape(doc);
	// A null result from RemoveGroupedShape skips both the reselection and the erase.
	if (grpShape != null) {
		if (grpShape == _selectedDoc) {
			SelectedDoc = _prs.FirstGrpShape;
		}
		Erase((OCAS.KOCAISShape* )grpShape.Shape);
	}
	return grpShape;
}


public unsafe OCAS.KOCGroup* AddGroup(string name, KBaseGeoEle.GeoTyp typ) {
GPrsGroupedShape grpShape = null;
OCAS.KOCGroup* grp = null;
	// The edit runs only in SelectGroups with a picked _selGrp and a selected document; otherwise
	// it returns null and changes nothing. Afterwards every document is reloaded in SelectGroups.
	if ((SelectionMode == ViwrSelMode.SelectGroups) &&
		(_selGrp != null)) {
		grpShape = _selectedDoc;
		if (grpShape != null) {
			grp = grpShape.AddGroup(_selGrp);
			NameGroup(grp, name, typ);
			UpdateSelectionMode(ViwrSelMode.SelectGroups);
		}
	}
	return grp;
}

public unsafe OCAS.KOCGroup* MergeGroup(string name, KBaseGeoEle.GeoTyp typ) {
GPrsGroupedShape grpShape = null;
OCAS.KOCGroup* grp = null;
	// Uses the same guards and the same null result as AddGroup; the only difference is the
	// MergeGroup call.
	if ((SelectionMode == ViwrSelMode.SelectGroups) &&
		(_selGrp != null)) {
		grpShape = _selectedDoc;
		if (grpShape != null) {
			grp = grpShape.MergeGroup(_selGrp);
			NameGroup(grp, name, typ);
			UpdateSelectionMode(ViwrSelMode.SelectGroups);
		}
	}
	return grp;
}

public unsafe void SplitGroup() {
GPrsGroupedShape grpShape = null;
	// Unlike the other edits, this one accepts the two sub-group modes, and it leaves the viewer
	// switched to SelectGroups.
	if ((SelectionMode == ViwrSelMode.SelectSubGroups) ||
		(SelectionMode == ViwrSelMode.SelectCompoundFree)) {
		if (_selGrp != null) {
			grpShape = _selectedDoc;
			if (grpShape != null) {
				grpShape.SplitGroup(_selGrp);
				UpdateSelectionMode(ViwrSelMode.SelectGroups);
			}
		}
	}
}

public unsafe void RemoveGroup() {
GPrsGroupedShape grpShape = null;
	if ((SelectionMode == ViwrSelMode.SelectGroups) &&
		(_selGrp != null)) {
		grpShape = _selectedDoc;
		if (grpShape != null) {
			grpShape.RemoveGroup(_selGrp);
			// The selection is cleared before the reload, which AddGroup and MergeGroup do not do.
			ClearSelected();
			UpdateSelectionMode(ViwrSelMode.SelectGroups);
		}
	}
}

public unsafe void DestroyGroup() {
GPrsGroupedShape grpShape = null;
	if ((SelectionMode == ViwrSelMode.SelectGroups) &&
		(_selGrp != null)) {
		grpShape = _selectedDoc;
		if (grpShape != null) {
			grpShape.DestroyGroup(_selGrp);
			ClearSelected();
			UpdateSelectionMode(ViwrSelMode.SelectGroups);
		}
	}
}

public unsafe void VisuDisplayPtAry(GCadPntAry pts) {
	// A null pts does nothing. Otherwise the current mode is remembered, because CloseAllContexts
	// drops it, and RestoreSelectionMode brings it back at the end.
	if (pts != null) {
	OCAS.KOCAISObj *eObj=null, ndObj=null;
	int viwSelMode;
	viwSelMode = SelectionMode;
	CloseAllContexts();
		ndObj = pts.GetObjToDsp();
		eObj = pts.GetObjToErs();
		if (eObj != null) {
			Erase(eObj);
		}
		if (ndObj != null) {
			Redisplay(ndObj);
		}
		// IsDone is called even when both objects were null.
		pts.IsDone();
		RestoreSelectionMode(viwSelMode);
	}
}


private void ReOpenContext() {
	CloseAllContexts();
	OpenLocalContext();
}

public void UpdateSelectionMode() {
	UpdateSelectionMode(SelectionMode);
}
// Reloads the documents in the current mode; the flag tells whether the group trees changed too.
public void UpdateSelectionMode(bool groupsChanged) {
	UpdateSelectionMode(SelectionMode);
}
private unsafe void UpdateSelectionMode(int mode) {

int i, mde;
bool resetOrds;
GPrsGroupedShape	grpShape = null;

	// The SelectionMode setter, with its context reopen, runs only when no context is open or the
	// mode differs. Otherwise the open context is reused.
	if (!HasOpenedContext() || (mode != SelectionMode)) {
		SelectionMode = mode;
	}
	// Example: in SelectGroups with document A selected and document B not, A loads with
	// SelectGroups and B with OtherDocSelMode (14). In any non-group mode, both load with mode.
	resetOrds = (mode == ViwrSelMode.SelectCompoundFree) ||
		(mode == ViwrSelMode.SelectSubGroups) || (mode == ViwrSelMode.SelectGroups);
	for (i = 0; i < _prs.Count; ++i) {
		grpShape = _prs.get_GrpShapeAt((uint)i);
		if (grpShape != null) {
			mde = (resetOrds && (grpShape != _selectedDoc))?
					OtherDocSelMode: mode;
			OCAS.KOCAISShape  *shp = (OCAS.KOCAISShape* ) grpShape.Shape;
			Load(shp, mde, true);
			Activate(shp, mde);
		}
	}
	UpdateSelectedShapes();
}

/// <summary>
/// _selMode is written directly, so, unlike through the property, no context is opened during
/// set-up.
/// </summary>
private void InitInst() {
	_prs = new GPrsTool();
	SelectedDoc = null;
	_selMode = ViwrSelMode.ShapeEnumCompound;
	_selStatus = 0;
	_bndType = 0;
	_moveIdx = 0;
	_refCount = 1;
	_dispCSY = false;
}
}
}
