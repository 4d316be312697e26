// Stand-in for the CAD kernel's document, group and shape store (the OcasNative facade of GCad): documents,
// groups and shapes are native blocks from the kernel heap, and the membership of groups is held in memory.
using System;
using System.Collections.Generic;
using OCAS;

internal static unsafe class OcasNative
{
    // Sub-groups and shapes of each group, by the group's address.
    static readonly Dictionary<IntPtr, List<IntPtr>> _subGroups = new Dictionary<IntPtr, List<IntPtr>>();
    static readonly Dictionary<IntPtr, List<IntPtr>> _shapes = new Dictionary<IntPtr, List<IntPtr>>();

    static List<IntPtr> Of(Dictionary<IntPtr, List<IntPtr>> d, KOCGroup* g)
    {
        List<IntPtr> l;
        if (!d.TryGetValue((IntPtr)g, out l)) d[(IntPtr)g] = l = new List<IntPtr>();
        return l;
    }

    internal static IEnumerable<IntPtr> SubGroups(KOCGroup* g) => Of(_subGroups, g).ToArray();
    internal static IEnumerable<IntPtr> GroupShapes(KOCGroup* g) => Of(_shapes, g).ToArray();
    internal static void AddSubGroup(KOCGroup* parent, KOCGroup* sub) { Of(_subGroups, parent).Add((IntPtr)sub); sub->c_Composite = (KOCCompositeGroup*)parent; }
    internal static void AddShape(KOCGroup* g, TopoDS_Shape* s) => Of(_shapes, g).Add((IntPtr)s);
    internal static void RemoveFromGroups(IntPtr item)
    {
        foreach (var l in _subGroups.Values) l.Remove(item);
        foreach (var l in _shapes.Values) l.Remove(item);
    }

    // Group names: a native zero-terminated 8-bit buffer whose address and length the group holds.
    internal static void SetGroupName(KOCGroup* g, string name)
    {
        byte[] b = KStrings.Enc.GetBytes(name ?? "");
        sbyte* buf = (sbyte*)NativeHeap.Alloc((uint)b.Length + 1);
        for (int i = 0; i < b.Length; i++) buf[i] = (sbyte)b[i];
        g->NameBuffer = buf;
        g->NameLength = b.Length;
    }

    // Images the views export to the database, by name.
    static readonly Dictionary<string, byte[]> _images = new Dictionary<string, byte[]>();
    internal static void StoreImage(string name, byte[] png) => _images[name] = png;
    internal static byte[] Image(string name) { byte[] b; return _images.TryGetValue(name, out b) ? b : null; }

    // Native objects: blocks of at least 64 bytes; a presentation object holds its transient at +4.
    internal static void* New(uint size) => NativeHeap.Alloc(size < 64 ? 64 : size);
    internal static void Delete(void* p) { if (p != null) NativeHeap.Free(p); }
    internal static bool IsNull(KOCAISObj* o) => o == null || *(int*)((byte*)o + 4) == 0;
    internal static bool IsNull(KOCAISShape* o) => IsNull((KOCAISObj*)o);

    static void* Transient(void* o, uint size)
    {
        void* t = NativeHeap.Alloc(size);
        *(long*)((byte*)o + 4) = (long)t;
        return t;
    }

    // Grouped shape of a document: the transient holds the document (+8) and the root group (+20).
    internal static KOCAISGroupedShape* ConstructGroupedShape(KOCAISGroupedShape* o, KOCXDEDoc* doc)
    {
        byte* t = (byte*)Transient(o, 64);
        *(long*)(t + 8) = (long)doc;
        *(long*)((byte*)o + 20) = (long)DocRoot(doc);
        return o;
    }

    // The root group of each document.
    static readonly Dictionary<IntPtr, IntPtr> _roots = new Dictionary<IntPtr, IntPtr>();
    internal static KOCGroup* DocRoot(KOCXDEDoc* doc)
    {
        IntPtr r;
        if (!_roots.TryGetValue((IntPtr)doc, out r)) _roots[(IntPtr)doc] = r = (IntPtr)NativeHeap.Alloc((uint)sizeof(KOCGroup));
        return (KOCGroup*)r;
    }

    /// <summary>True when the item is a shape or group below g.</summary>
    internal static bool Contains(KOCGroup* g, IntPtr item)
    {
        if (Of(_shapes, g).Contains(item) || Of(_subGroups, g).Contains(item)) return true;
        foreach (IntPtr sub in Of(_subGroups, g)) if (Contains((KOCGroup*)sub, item)) return true;
        return false;
    }

    // Point set: the transient holds the point array at +384 (capacity at +8 of the array); the
    // points themselves are counted here.
    static readonly Dictionary<IntPtr, int> _pnts = new Dictionary<IntPtr, int>();
    internal static KOCAISQdsPnts* ConstructQdsPnts(KOCAISQdsPnts* o, double len, double wdt, bool sec)
    {
        Transient(o, 512);
        _pnts[(IntPtr)o] = 0;
        return o;
    }
    internal static AIS_QdsPntsProps* ConstructQdsPntsProps(AIS_QdsPntsProps* o) => o;
    internal static int PntCount(KOCAISQdsPnts* o) { int n; return _pnts.TryGetValue((IntPtr)o, out n) ? n : 0; }
    internal static void ResizePntArray(NCollection_AuxArray_1CadQds3DPnt* a, uint len) => *(int*)((byte*)a + 8) = (int)len;
    internal static void AppendPnt(KOCAISQdsPnts* o, KV3* p, KD3* d, double dev, KString* t1, KString* t2, int visu, int ptype, int mode, uint nbr)
        => _pnts[(IntPtr)o] = PntCount(o) + 1;
    internal static void InsertPnt(KOCAISQdsPnts* o, uint i, KV3* p, KD3* d, double dev, KString* t1, KString* t2, int visu, int ptype, int mode, uint nbr)
        => _pnts[(IntPtr)o] = PntCount(o) + 1;
    internal static void SetPntValue(KOCAISQdsPnts* o, uint i, KV3* p, KD3* d, double dev, KString* t1, KString* t2, int visu, int ptype, int mode, uint nbr) { }
    internal static void RemovePnt(KOCAISQdsPnts* o, uint i) { if (PntCount(o) > 0) _pnts[(IntPtr)o] = PntCount(o) - 1; }
    internal static void UpdatePnts(Standard_Transient* t) { }

    // Group edits on a grouped shape's group tree (the group at +20 of the shape is the root).
    internal static KOCGroup* AddGroup(void* root, KOCGroup* sel)
    {
        KOCGroup* g = (KOCGroup*)NativeHeap.Alloc((uint)sizeof(KOCGroup));
        AddSubGroup(sel != null ? sel : (KOCGroup*)root, g);
        return g;
    }
    internal static KOCGroup* MergeGroup(void* root, KOCGroup* sel)
    {
        KOCGroup* g = (KOCGroup*)NativeHeap.Alloc((uint)sizeof(KOCGroup));
        KOCGroup* parent = (sel != null && sel->c_Composite != null) ? (KOCGroup*)sel->c_Composite : (KOCGroup*)root;
        AddSubGroup(parent, g);
        if (sel != null) { RemoveFromGroups((IntPtr)sel); AddSubGroup(g, sel); }
        return g;
    }
    internal static void RemoveGroup(void* root, KOCGroup* grp) => RemoveFromGroups((IntPtr)grp);
    internal static void DestroyGroup(void* root, KOCGroup* grp)
    {
        KOCGroup* parent = grp->c_Composite != null ? (KOCGroup*)grp->c_Composite : (KOCGroup*)root;
        RemoveFromGroups((IntPtr)grp);
        foreach (IntPtr sub in SubGroups(grp)) AddSubGroup(parent, (KOCGroup*)sub);
        foreach (IntPtr shp in GroupShapes(grp)) AddShape(parent, (TopoDS_Shape*)shp);
        _subGroups.Remove((IntPtr)grp); _shapes.Remove((IntPtr)grp);
    }
    internal static void SplitGroup(AIS_GroupedShape* shape, KOCGroup* grp)
    {
        KOCGroup* parent = (KOCGroup*)grp->c_Composite;
        if (parent == null) return;
        foreach (IntPtr sub in SubGroups(grp)) { RemoveFromGroups(sub); AddSubGroup(parent, (KOCGroup*)sub); }
    }
    internal static void UpdateRoot(AIS_GroupedShape* s) { }
    internal static void UpdateGroups(AIS_GroupedShape* s) { }

    // Section lines shown as one object: the wires it holds.
    static readonly Dictionary<IntPtr, List<IntPtr>> _wires = new Dictionary<IntPtr, List<IntPtr>>();
    internal static KOCAISQdsLines* ConstructQdsLines(KOCAISQdsLines* o) { Transient(o, 64); _wires[(IntPtr)o] = new List<IntPtr>(); return o; }
    internal static void AddWire(KOCAISQdsLines* o, KTopoDSShape* w) => _wires[(IntPtr)o].Add((IntPtr)w);
    internal static void RemoveWire(KOCAISQdsLines* o, KTopoDSShape* w) => _wires[(IntPtr)o].Remove((IntPtr)w);
    internal static int WireCount(KOCAISQdsLines* o) { List<IntPtr> l; return _wires.TryGetValue((IntPtr)o, out l) ? l.Count : 0; }

    internal static bool HasContent(KOCGroup* g) => Of(_shapes, g).Count > 0 || Of(_subGroups, g).Count > 0;
    internal static KOCAISConstructShape* ConstructShape(KOCAISConstructShape* o) { Transient(o, 64); return o; }
}
