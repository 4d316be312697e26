/*
 * Holds the display state for one viewer: grouped shapes, each tied to a native document pointer;
 * a pool of section lines; two point pools; an optional simple presentation tool; and a
 * coordinate-system trihedron with its size, colours and text settings. Most section-line calls
 * are passed straight to the GCadLinAry pool, which keeps track of the active line. Native objects
 * are built in two steps: raw memory comes from KOCUTL.@new, then a construct call fills it in
 * place, and a finally block frees the memory if that call throws. The constructor must run
 * InitInst first, because the trihedron getters and setters use the buffer it allocates.
 */
namespace GCad
{
using GSys;

public partial class GPrsTool : System.IDisposable
{
#region Members

private GPrsObj _Trihedron;
private unsafe KTriHedron* _TriHedronPosition;
private double _TrihedronSize;
private double _TrihedronWdth;
private double _TrihedronTextSize;

private bool _TrihedronUseText;
private bool _TrihedronUseForFitAll;

private System.Drawing.Color _TrihedronColX;
private System.Drawing.Color _TrihedronColY;
private System.Drawing.Color _TrihedronColZ;

private GPrsObj _SimplePrsTool;

private GVQuindosPtsPool _QuindosPointsPool;
private GVTempPtsPool _TempPointsPool;

private GCadLinAry _TempLinesPool;

private GArrayList _myGrpShapes;
#endregion

#region Methods

public GPrsTool()
{
	InitInst();
}

/// <summary>
/// The uint index is cast to int. The result is null if the element at that position is not a
/// GPrsGroupedShape.
/// </summary>
public GPrsGroupedShape get_GrpShapeAt(uint i) { return _myGrpShapes[(int) i] as GPrsGroupedShape; }

/// <summary>
/// IndexerName gives the indexer the name PrsSecLineAt in other .NET languages; C# callers still
/// write tool[i].
/// </summary>
[System.Runtime.CompilerServices.IndexerName("PrsSecLineAt")]
public GPrsSecLine this[uint i] { get { return _TempLinesPool[(int) i] as GPrsSecLine; } }

public GPrsGroupedShape FirstGrpShape
{
get
{
	int i;
	GPrsGroupedShape GrpShp = null;

	// The loop stops at the first element that casts to GPrsGroupedShape, so the getter returns
	// null for an empty list or one with no such element.
	for (i = 0; GrpShp == null && i < Count; i++) GrpShp = _myGrpShapes[i] as GPrsGroupedShape;

	return GrpShp;
}
}

public virtual int Count { get { return _myGrpShapes.Count; } }

public virtual int SecCount { get { return _TempLinesPool.Count; } }

public virtual bool ActiveSecLineOk
{
get
{
	return (_TempLinesPool.ActiveSecLine == null) ? false : true;
}
}

public GPrsSecLine ActiveSecLine { get { return _TempLinesPool.ActiveSecLine; } }

public GVQuindosPtsPool QdsPtsPool { get { return _QuindosPointsPool; } }
public GVTempPtsPool TmpPtsPool { get { return _TempPointsPool; } }
public GCadLinAry TempLinesPool { get { return _TempLinesPool; } }

public void AddShape(GPrsGroupedShape shp) { _myGrpShapes.Add(shp); }

public void AddSecLine(GPrsSecLine lin) { _TempLinesPool.AddSecLine(lin); }

public void RemoveShape(GPrsGroupedShape shp) { _myGrpShapes.Remove(shp); }

public void RemoveSecLine(GPrsSecLine lin) { _TempLinesPool.RemoveSecLine(lin); }

public GPrsSecLine LastSecLine() { return _TempLinesPool.LastSecLine(); }

public unsafe GPrsSecLine FindSecLine(OCAS.KOCTDSShape* wire) { return _TempLinesPool.FindSecLine(wire); }

public unsafe GCadPntAry ActivateSecLine(OCAS.KOCTDSShape* wire) { return _TempLinesPool.ActivateSecLine(wire); }

public unsafe GCadPntAry DeActivateSecLine(OCAS.KOCTDSShape* wire) { return _TempLinesPool.DeActivateSecLine(wire); }

public unsafe GCadPntAry SlcStrtSecLine(K3DP* P, KD3* D) { return _TempLinesPool.SlcStrtSecLine(P, D); }

public unsafe GCadPntAry SlcEndSecLine(K3DP* P, KD3* D) { return _TempLinesPool.SlcEndSecLine(P, D); }

public GCadPntAry ChangeStartEndSecLine() { return _TempLinesPool.ChangeStartEndSecLine(); }
public GCadPntAry ChangeStartDirSecLine() { return _TempLinesPool.ChangeStartDirSecLine(); }

public unsafe void GetCenterPoint(K3DP* P) { _TempLinesPool.GetCenterPoint(P); }
public unsafe void SetCenterPoint(K3DP* P) { _TempLinesPool.SetCenterPoint(P); }

/// <summary>
/// Matches documents by pointer identity and returns the first match. Returns null when doc is null
/// or nothing matches.
/// </summary>
public unsafe GPrsGroupedShape GetGroupedShape(OCAS.KOCXDEDoc* doc)
{
	GPrsGroupedShape grpshp = null;

	if (doc != null) {
		System.Collections.IEnumerator myEnumerator = _myGrpShapes.GetEnumerator();

		GPrsGroupedShape G;
		if (grpshp == null) while (myEnumerator.MoveNext()) {
			G = myEnumerator.Current as GPrsGroupedShape;
			if (G != null && G.Doc == doc) grpshp = G;
			if (grpshp != null) break;
		}
	}

	return grpshp;
}

/// <summary>
/// There is no duplicate check, so adding the same doc twice stores two entries; GetGroupedShape
/// then finds only the first of them.
/// </summary>
public unsafe GPrsGroupedShape AddGroupedShape(OCAS.KOCXDEDoc* doc)
{
	GPrsGroupedShape grpshp = new GPrsGroupedShape(doc);

	_myGrpShapes.Add(grpshp);

	return grpshp;
}

/// <summary>
/// Removes only the first entry whose Doc equals doc, and returns it, or null if none matched.
/// </summary>
public unsafe GPrsGroupedShape RemoveGroupedShape(OCAS.KOCXDEDoc* doc)
{
	GPrsGroupedShape grpshp = GetGroupedShape(doc);

	if (grpshp != null) _myGrpShapes.Remove(grpshp);

	return grpshp;
}

public unsafe OCAS.KOCAISGroupedShape* GetAISShape(OCAS.KOCTDSShape* shape)
{
	GPrsGroupedShape grpshp;

	OCAS.KOCAISGroupedShape* aisshp = null;

	System.Collections.IEnumerator myEnumerator = _myGrpShapes.GetEnumerator();
	while (myEnumerator.MoveNext()) {
		grpshp = myEnumerator.Current as GPrsGroupedShape;
		if (grpshp != null && grpshp.IsSame(shape)) aisshp = grpshp.Shape;
		// The loop breaks only once a non-null pointer is found, so a matching grouped shape whose
		// Shape is null does not end the search.
		if (aisshp != null) break;
	}

	return aisshp;
}

/// <summary>
/// Setting the field to null after disposing means a second call does nothing.
/// </summary>
public void DeleteSimplePrsTool()
{
	GPrsObj g = _SimplePrsTool;
	if (g != null) g.Dispose();
	_SimplePrsTool = null;
}

public unsafe GPrsObj CreateSimplePrsTool(KVisuTool *vt)
{
	// Any existing tool is disposed before a new one takes its place, so only one is held at a
	// time.
	DeleteSimplePrsTool();

	unsafe
	{
		OCAS.KOCAISSimpleTool* tool = (OCAS.KOCAISSimpleTool*)KOCUTL.@new(sizeof(OCAS.KOCAISSimpleTool));

		OCAS.KOCAISSimpleTool *pgo = null;
		bool constructed = false;
		try
		{
			// If SimpleToolConstruct throws, constructed stays false, finally frees the raw block,
			// and the exception propagates with _SimplePrsTool left null.
			if (tool != null) pgo = OGeom.SimpleToolConstruct(tool, vt);
			constructed = true;
		}
		finally
		{
			if (!constructed) KOCUTL.delete(tool);
		}
		// If allocation returned null, pgo is still null and a wrapper around null is stored, so
		// SimplePrsToolOk reports false.
		_SimplePrsTool = new GPrsObj((OCAS.KOCAISObj *) pgo);
	}

	return _SimplePrsTool;
}

public GPrsObj GetSimplePrsTool() { return _SimplePrsTool; }

/// <summary>
/// True only when both the wrapper and its native object exist.
/// </summary>
public unsafe bool SimplePrsToolOk()
{
	return (_SimplePrsTool != null && _SimplePrsTool.Obj != null) ? true : false;
}

public void RemoveCsy()
{
	GPrsObj g = _Trihedron;
	if (g != null) g.Dispose();
	_Trihedron = null;
}

public unsafe bool TrihdrOk()
{
	return (_Trihedron != null && _Trihedron.Obj != null) ? true : false;
}

public GPrsObj GetTrihdr() { return _Trihedron; }

/// <summary>
/// Copies the origin by value and the X and Z directions through CopyDir into the buffer made in
/// InitInst; no Y direction is copied.
/// </summary>
public unsafe void SetTrihdrTr(KTriHedron *th)
{
	KTriHedron* ath = _TriHedronPosition;

	ath->O = th->O;
	OGeom.CopyDir(&ath->X, &th->X);
	OGeom.CopyDir(&ath->Z, &th->Z);
}

public unsafe void GetTrihdrTr(KTriHedron *th)
{
	KTriHedron* ath = _TriHedronPosition;

	th->O = ath->O;
	OGeom.CopyDir(&th->X, &ath->X);
	OGeom.CopyDir(&th->Z, &ath->Z);
}

/// <summary>
/// Only stores the values in fields; this method does not rebuild or redraw the trihedron.
/// </summary>
public void UpdateCsyData(GCadQdsPntsData data)
{
	_TrihedronSize = data.CsyAxiSize;

	_TrihedronColX = data.CsyXColor;
	_TrihedronColY = data.CsyYColor;
	_TrihedronColZ = data.CsyZColor;

	_TrihedronUseForFitAll = data.CsyFitUse;
	_TrihedronUseText      = data.CsyTxtUse;
	_TrihedronTextSize     = data.qdsTxtSze;
	_TrihedronWdth         = data.qdsPntWdt;
}
#endregion

#region Implementation

private unsafe void InitInst()
{
	_SimplePrsTool = null;
	_Trihedron = null;
	// Default axis size is 100 until UpdateCsyData replaces it.
	_TrihedronSize = 100;
	_myGrpShapes = new GArrayList();
	_TempLinesPool = new GCadLinAry();
	_QuindosPointsPool = new GVQuindosPtsPool();
	_TempPointsPool = new GVTempPtsPool();
	unsafe
	{
		KTriHedron *tri = (KTriHedron*)KOCUTL.@new(sizeof(KTriHedron));
		KTriHedron *pos = null;
		bool constructed = false;
		try
		{
			// Same allocate-then-construct pattern as CreateSimplePrsTool: memory is freed only if
			// OMath.steri throws.
			if (tri != null) pos = OMath.steri(tri, 3, true);
			constructed = true;
		}
		finally
		{
			if (!constructed) KOCUTL.delete(tri);
		}
		_TriHedronPosition = pos;
	}

	// Default axis colours are pure red for X, pure green for Y, and a darker green (0, 150, 0)
	// for Z.
	_TrihedronColX = System.Drawing.Color.FromArgb(255, 0, 0);
	_TrihedronColY = System.Drawing.Color.FromArgb(0, 255, 0);
	_TrihedronColZ = System.Drawing.Color.FromArgb(0, 150, 0);
}

protected virtual void Dispose(bool disposing)
{
	// Work is done only on the explicit Dispose path, where disposing is true.
	if ( disposing == true) bisj();
}
#endregion

#region IDisposable Members

public void  Dispose()
{
	// Take yourself off of the Finalization queue to prevent finalization
	// code from executing a second time.
	Dispose(true);
	System.GC.SuppressFinalize(this);
}
#endregion
}}
