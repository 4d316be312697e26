using System.Collections;
using GSys;

namespace GCad {
/// <summary>Selection modes of the viewer: the kernel's shape modes 0..8, then the group and point modes.</summary>
public static class ViwrSelMode {
	public const int None = -1;
	public const int ShapeEnumCompound = 0;
	public const int ShapeEnumShape = 8;
	public const int SelectCompoundFree = 10;
	public const int SelectSubGroups = 11;
	public const int SelectGroups = 12;
	public const int SelectFacesInGroups = 13;
	public const int SelectPoints = 99;
}

// The members 008's views call on the viewer, written from their callers over GPrsTool and GCtx.
public partial class GViewer {
	private unsafe OCAS.KOCGroup* _selGrp;
	private bool _ctxOpen;
	private int _refCount;
	private static GViewer _native;

	public GViewer() {
		InitInst();
	}

	public GVTempPtsPool TmpPtsPool { get { return _prs.TmpPtsPool; } }
	public GVQuindosPtsPool QdsPtsPool { get { return _prs.QdsPtsPool; } }
	public GPrsGroupedShape FirstGrpShape { get { return _prs.FirstGrpShape; } }

	/// <summary>The grouped shapes of the documents shown, in the order they were added.</summary>
	public ICollection Documents {
		get {
			ArrayList l = new ArrayList();
			for (int i = 0; i < _prs.Count; ++i) l.Add(_prs.get_GrpShapeAt((uint)i));
			return l;
		}
	}

	public unsafe GPrsGroupedShape GetGroupedShape(OCAS.KOCXDEDoc* doc) {
		return _prs.GetGroupedShape(doc);
	}

	// Copied views share one viewer; the last view that lets go disposes it.
	public int RefCount { get { return _refCount; } }
	public void IncRefCount() { ++_refCount; }
	public void DecRefCount() { --_refCount; }

	/// <summary>The viewer the kernel's context calls act on.</summary>
	public static GViewer NativeContext { get { return _native; } }
	public void SetNativeContext() { _native = this; }

	public bool ControlPntsOnly {
		set {
			QdsPtsPool.CadControlPntsOnly(value);
			TmpPtsPool.CadControlPntsOnly(value);
		}
	}

	public unsafe bool DisplaySimplePrsTool(KVisuTool* vt) {
		GPrsObj tool = _prs.CreateSimplePrsTool(vt);
		if (tool == null || tool.Obj == null) return false;
		Display(tool.Obj);
		return true;
	}

	public unsafe void DeleteSimplePrsTool() {
		GPrsObj tool = _prs.GetSimplePrsTool();
		if (tool != null && tool.Obj != null) Erase(tool.Obj);
		_prs.DeleteSimplePrsTool();
	}

	public void AddSecLine(GPrsSecLine lin) { _prs.AddSecLine(lin); }

	public unsafe void VisuDisplayLnAry(GCadLinAry lns) {
		if (lns != null) {
			OCAS.KOCAISObj* eObj = lns.GetObjToErs();
			OCAS.KOCAISObj* ndObj = lns.GetObjToDsp();
			if (eObj != null) Erase(eObj);
			if (ndObj != null) Redisplay(ndObj);
		}
	}

	public void VisuDisplayPrsLnAry() { VisuDisplayLnAry(_prs.TempLinesPool); }

	public unsafe void EraseAllShapes() {
		for (int i = 0; i < _prs.Count; ++i) {
			GPrsGroupedShape g = _prs.get_GrpShapeAt((uint)i);
			if (g != null) Erase((OCAS.KOCAISShape*)g.Shape);
		}
	}

	/// <summary>Rebuilds the groups of a shown document and redisplays it; null when it is not shown.</summary>
	public unsafe GPrsGroupedShape UpdShape(OCAS.KOCXDEDoc* doc) {
		GPrsGroupedShape g = _prs.GetGroupedShape(doc);
		if (g != null) {
			g.UpdateGroups();
			Redisplay((OCAS.KOCAISShape*)g.Shape);
		}
		return g;
	}

	public unsafe void ClearSelected() {
		_selGrp = null;
		Deselect();
	}

	public void ClearGroups() {
		ClearSelected();
		UpdateSelectionMode(ViwrSelMode.SelectGroups);
	}

	public unsafe void RemoveEmptyGroups() {
		if (_selectedDoc != null) _selectedDoc.UpdateGroups();
	}

	/// <summary>Leaves the group modes: the selection is dropped and the documents return to the compound mode.</summary>
	public void UnwindGroup() {
		ClearSelected();
		UpdateSelectionMode(ViwrSelMode.ShapeEnumCompound);
	}

	public void SelectSubgroup(bool sub) {
		UpdateSelectionMode(sub ? ViwrSelMode.SelectSubGroups : ViwrSelMode.SelectGroups);
	}

	/// <summary>Makes the group the selected one; false for no group.</summary>
	public unsafe bool SelectSubgroup(OCAS.KOCGroup* grp) {
		if (grp == null) return false;
		_selGrp = grp;
		return AddOrRemoveSelected(grp);
	}

	public unsafe void CreateLoadedWires(TopTools_SequenceOfShape* wires) {
		if (_selectedDoc != null) Redisplay((OCAS.KOCAISShape*)_selectedDoc.Shape);
	}

	public unsafe void DisplayCsy(KTriHedron* th) {
		_prs.SetTrihdrTr(th);
		DisplayCsy();
	}

	private unsafe void DisplayCsy() {
		GPrsObj tri = _prs.GetTrihdr();
		if (tri != null && tri.Obj != null) {
			if (_dispCSY) Display(tri.Obj); else Erase(tri.Obj);
		}
	}

	public void SetActionSelectGroupsAndFaces() { UpdateSelectionMode(ViwrSelMode.SelectGroups); }
	public void SetActionSelectFacesInGroups() { UpdateSelectionMode(ViwrSelMode.SelectFacesInGroups); }
	private void SetActionSelectPoint() { UpdateSelectionMode(ViwrSelMode.SelectPoints); }
	private void SetActionSelectGroups() { UpdateSelectionMode(ViwrSelMode.SelectGroups); }

	// The local selection context of the viewer: opened by a mode change, closed around redisplays.
	private void CloseAllContexts() { _ctxOpen = false; }
	private void OpenLocalContext() { _ctxOpen = true; }
	private bool HasOpenedContext() { return _ctxOpen; }

	private unsafe void ActivateStandardMode(int mode) {
		for (int i = 0; i < _prs.Count; ++i) {
			GPrsGroupedShape g = _prs.get_GrpShapeAt((uint)i);
			if (g != null) Activate((OCAS.KOCAISShape*)g.Shape, mode);
		}
	}

	private unsafe void UpdateSelectedShapes() {
		if (_selGrp != null) RestoreSelectedGroup(_selGrp);
	}

	// A new or merged group takes the name and geometry type the user gave.
	private unsafe void NameGroup(OCAS.KOCGroup* grp, string name, KBaseGeoEle.GeoTyp typ) {
		if (grp == null) return;
		grp->GeoType = (int)typ;
		OcasNative.SetGroupName(grp, name);
	}

	/// <summary>The group selected in the viewer, for the trees to mark; null without one.</summary>
	public unsafe GShapeGroup SelectedShapes {
		get { return (_selGrp != null) ? new GShapeGroup(_selGrp) : null; }
	}

	/// <summary>Makes the shown document the selected one.</summary>
	public unsafe void SelectDoc(OCAS.KOCXDEDoc* doc) {
		GPrsGroupedShape g = _prs.GetGroupedShape(doc);
		if (g != null && g != _selectedDoc) SelectedDoc = g;
	}
}
}
