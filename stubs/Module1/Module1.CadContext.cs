// Stand-in for the CAD kernel's interactive context, viewer and view (the native functions GCad's GCtx wraps):
// it records per context what is displayed, erased, highlighted and selected, each object's display mode,
// priority and activation, and the context flags; it draws nothing. Geometry queries answer false or empty.
using System;
using System.Collections.Generic;

internal unsafe partial class Module1
{
    internal sealed class CadContextRecord
    {
        public readonly HashSet<IntPtr> Displayed = new HashSet<IntPtr>(), Erased = new HashSet<IntPtr>();
        public readonly HashSet<IntPtr> Highlighted = new HashSet<IntPtr>(), Selected = new HashSet<IntPtr>();
        public readonly Dictionary<IntPtr, int> Mode = new Dictionary<IntPtr, int>(), Priority = new Dictionary<IntPtr, int>();
        public readonly Dictionary<IntPtr, int> Activation = new Dictionary<IntPtr, int>(), Shading = new Dictionary<IntPtr, int>();
        public bool Transparency, HiddenLines;
    }

    /// <summary>What a viewer's view was opened on and what it was asked (Module1.CadViews.cs).</summary>
    internal sealed class CadViewRecord
    {
        public IntPtr Viewer, Window;
        public bool On = true, Initialized;
        public int Width, Height, MouseX, MouseY;
        public uint Projection;
        public int FitAlls, Redraws, Zooms, Pans, Rotations, Selects, Captures;
        public double[] Background;
    }

    private static readonly Dictionary<IntPtr, CadContextRecord> _CadContexts = new Dictionary<IntPtr, CadContextRecord>();
    internal static readonly Dictionary<IntPtr, CadViewRecord> CadViews = new Dictionary<IntPtr, CadViewRecord>();

    internal static CadContextRecord CadContext(void* ctx)
    {
        if (!_CadContexts.TryGetValue((IntPtr)ctx, out var r)) _CadContexts[(IntPtr)ctx] = r = new CadContextRecord();
        return r;
    }

    // Display, redisplay, erase, remove.
    internal static void ContextDisplay(KContext* c, void* o, bool upd) { var r = CadContext(c); r.Erased.Remove((IntPtr)o); r.Displayed.Add((IntPtr)o); }
    internal static void ContextRedisplay(KContext* c, void* o, bool upd) { if (!CadContext(c).Erased.Contains((IntPtr)o)) ContextDisplay(c, o, upd); }
    internal static bool ContextDisplayShape(KContext* c, OCAS.KOCAISShape* s, bool upd) { ContextDisplay(c, s, upd); return true; }
    internal static void ContextErase(KContext* c, void* o)
    {
        var r = CadContext(c);
        if (!r.Displayed.Remove((IntPtr)o)) return;
        r.Erased.Add((IntPtr)o);
        r.Highlighted.Remove((IntPtr)o);
        r.Selected.Remove((IntPtr)o);
    }
    /// <summary>Erases the selected objects.</summary>
    internal static void ContextEraseSelected(KContext* c)
    {
        foreach (var o in new List<IntPtr>(CadContext(c).Selected)) ContextErase(c, (void*)o);
    }
    internal static void ContextRemove(KContext* c, void* o)
    {
        var r = CadContext(c);
        var p = (IntPtr)o;
        r.Displayed.Remove(p); r.Erased.Remove(p); r.Highlighted.Remove(p); r.Selected.Remove(p);
        r.Mode.Remove(p); r.Priority.Remove(p); r.Activation.Remove(p); r.Shading.Remove(p);
    }
    internal static void ContextEraseSelected(OCAS.KOCAISCtx* c) => ContextEraseSelected((KContext*)c);
    internal static bool ContextIsDisplayed(KContext* c, OCAS.KOCAISObj* o) => CadContext(c).Displayed.Contains((IntPtr)o);

    // Highlight and selection.
    internal static void ContextHighlight(KContext* c, OCAS.KOCAISObj* o) => CadContext(c).Highlighted.Add((IntPtr)o);
    internal static void ContextHighlightShape(KContext* c, OCAS.KOCAISShape* s) => CadContext(c).Highlighted.Add((IntPtr)s);
    internal static void ContextUnhighlight(KContext* c, OCAS.KOCAISObj* o) => CadContext(c).Highlighted.Remove((IntPtr)o);
    internal static void ContextUnhighlightShape(KContext* c, OCAS.KOCAISShape* s) => CadContext(c).Highlighted.Remove((IntPtr)s);
    internal static void ContextClearSelection(KContext* c) => CadContext(c).Selected.Clear();
    internal static void ContextDeselectFaces(KContext* c, OCAS.KOCTDSShape* face) { }
    internal static void ContextDeselectWires(KContext* c, OCAS.KOCTDSShape* wire) { }
    /// <summary>Toggles a group or shape in the selection; true when it is selected afterwards.</summary>
    internal static bool ContextAddOrRemoveSelected(KContext* c, void* o, int selMode)
    {
        var r = CadContext(c);
        if (r.Selected.Remove((IntPtr)o)) return false;
        r.Selected.Add((IntPtr)o);
        return true;
    }
    internal static void ContextRestoreSelectedFaces(KContext* c, TopoDS_Shape* s, int selMode) => CadContext(c).Selected.Add((IntPtr)s);
    internal static void ContextRestoreSelectedGroup(KContext* c, OCAS.KOCGroup* g, int selMode) => CadContext(c).Selected.Add((IntPtr)g);

    // Modes, priority, activation, flags.
    internal static void ContextSetModeGeoShape(KContext* c, OCAS.KOCAISShape* s) => CadContext(c).Mode[(IntPtr)s] = 1;
    internal static void ContextSetModeEvaShape(KContext* c, OCAS.KOCAISShape* s) => CadContext(c).Mode[(IntPtr)s] = 2;
    internal static void ContextSetModeSafShape(KContext* c, OCAS.KOCAISShape* s) => CadContext(c).Mode[(IntPtr)s] = 3;
    internal static void ContextSetModeSection(KContext* c, OCAS.KOCAISShape* s) => CadContext(c).Mode[(IntPtr)s] = 4;
    internal static void ContextSetDisplayMode(KContext* c, void* o, int mode) => CadContext(c).Shading[(IntPtr)o] = mode;
    internal static void ContextSetDisplayPriority(KContext* c, void* o, int prio) => CadContext(c).Priority[(IntPtr)o] = prio;
    internal static void ContextActivate(KContext* c, void* o, int type) => CadContext(c).Activation[(IntPtr)o] = type;
    internal static void ContextLoad(KContext* c, void* o, int type, bool decomp) => CadContext(c).Activation[(IntPtr)o] = type;
    internal static void ContextEnableTransparency(KContext* c, bool on) => CadContext(c).Transparency = on;
    internal static void ContextEnableHiddenLines(KContext* c, bool on) => CadContext(c).HiddenLines = on;

    // Placement: nothing is drawn, so locations are not kept.
    internal static void ContextSetTranslation(KContext* c, void* o, K3DP* p) { }
    internal static void ContextSetRotation(KContext* c, OCAS.KOCAISShape* s, K3DP* p, KD3* z, KD3* x, K3DP* pa) { }
    internal static void ContextSetRotation(KContext* c, OCAS.KOCAISShape* s, K3DP* p, KD3* z, K3DP* pa) { }
    internal static void ContextSetRotation(KContext* c, OCAS.KOCAISShape* s, K3DP* p, K3DP* pa) { }
    internal static void ContextSetRotation(KContext* c, OCAS.KOCAISShape* s, K3DP* p, double delta, int n) { }
    internal static void ContextResetLocation(KContext* c, OCAS.KOCAISShape* s) { }

    // Geometry queries.
    internal static KShapePtrAry* ContextGenSectionLines(KContext* c, OCAS.KOCAISShape* s, OCAS.KOCGroup* g) => null;
    internal static bool ContextGetSelectedFace(KContext* c, OCAS.KOCTDSShape* face) => false;
    internal static bool ContextGetSelectedWire(KContext* c, OCAS.KOCTDSShape* wire) => false;
    internal static bool ContextGetSelectedWires(KContext* c, TopoDS_Compound* comp) => false;
    internal static bool ContextGetSelectedEdge(KContext* c, K3DP* p1, K3DP* p2) => false;
    internal static bool ContextGetSelectedQdsPoints(KContext* c, KIVec* idx) => false;
    internal static bool ContextGetSelectedVertex(KContext* c, K3DP* p) => false;
    internal static bool ContextGetGeoFaceMainDir(KContext* c, KD3* d, OCAS.KOCGroup* g) => false;
    internal static bool ContextGenPointOnSurface(KContext* c, K3DP* p, KD3* d, K3DP* pt, KD3* di, OCAS.KGenPntData* data) => false;
    internal static void ContextGetBounds(KContext* c, void* o, K3DP* min, K3DP* max) { }

    // Viewer and view: built in the block the caller allocated.
    internal static OCAS.KOCViewer* ViewerConstruct(OCAS.KOCViewer* mem) => mem;
    internal static void ViewerDestroy(OCAS.KOCViewer* viewer) { }
    internal static OCAS.KView* ViewConstruct(OCAS.KOCView* mem, OCAS.KOCViewer* viewer, void* window)
    {
        CadViews[(IntPtr)mem] = new CadViewRecord { Viewer = (IntPtr)viewer, Window = (IntPtr)window };
        // The view's handle at +4, and the parent and window handles the code reads beside it.
        OCAS.KView* v = (OCAS.KView*)mem;
        *(int*)((byte*)mem + 4) = v->Vpw = v->c_Parent = (int)mem;
        return v;
    }
    internal static void ViewSetOff(OCAS.KOCView* view)
    {
        if (CadViews.TryGetValue((IntPtr)view, out var v)) v.On = false;
    }
}
