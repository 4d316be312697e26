// Stand-in for the native facades of the CAD kernel that GCad calls by their own names: the session's document
// list (GSessionPtrX, KDocPtrAryX), geometry helpers (OGeom, OMath, OcGeom, GEDTopoBase), the kernel allocator
// (KOCUTL, NativeMethods) and the system-service facade (DrarenoSyssrv). Plain bodies: documents are native
// blocks of 128 bytes (name as a KString at +8, file name pointer at +44, editable flag at +112; the KOCXDEDoc
// fields: name and file as UTF-16 text, the root group, named as the document) kept in a managed list per session; nothing is read
// from CAD files.
using System;
using System.Collections.Generic;
using OCAS;

internal static unsafe class GSessionPtrX
{
    internal sealed class Docs { internal readonly List<IntPtr> List = new List<IntPtr>(); internal IntPtr Selected; }
    static readonly Dictionary<IntPtr, Docs> _sessions = new Dictionary<IntPtr, Docs>();

    internal static Docs Of(KOCXDESession* s)
    {
        Docs d;
        if (!_sessions.TryGetValue((IntPtr)s, out d)) _sessions[(IntPtr)s] = d = new Docs();
        return d;
    }
    internal static int GetItemNum(KOCXDESession* s) => Of(s).List.Count;
    internal static KOCXDEDoc* GetSelDoc(KOCXDESession* s) => (KOCXDEDoc*)Of(s).Selected;
    internal static void SetSelDoc(KOCXDESession* s, KOCXDEDoc* doc) => Of(s).Selected = (IntPtr)doc;

    /// <summary>A new document block named name (and file), appended to the session.</summary>
    internal static KOCXDEDoc* AddDoc(KOCXDESession* s, KString* name, KString* file)
    {
        byte* doc = (byte*)NativeHeap.Alloc(128);
        KStrings.Assign((KString*)(doc + 8), name);
        KString* f = (KString*)NativeHeap.Alloc((uint)sizeof(KString));
        KStrings.Assign(f, file != null ? file : name);
        *(int*)(doc + 44) = (int)f->c_Text;
        KOCXDEDoc* d = (KOCXDEDoc*)doc;
        d->name = Wide(KStrings.Text(name));
        d->file = Wide(KStrings.Text(f));
        d->m_NumGr = OcasNative.DocRoot(d);
        OcasNative.SetGroupName(d->m_NumGr, KStrings.Text(name));
        Of(s).List.Add((IntPtr)doc);
        return d;
    }

    // A zero-terminated UTF-16 copy of the text on the kernel heap.
    static char* Wide(string t)
    {
        char* buf = (char*)NativeHeap.Alloc((uint)(t.Length + 1) * 2);
        for (int i = 0; i < t.Length; i++) buf[i] = t[i];
        return buf;
    }

    internal static bool RemoveDoc(KOCXDESession* s, KString* name)
    {
        KOCXDEDoc* doc = KDocPtrAryX.GetDocByName(s, name);
        if (doc == null) return false;
        Docs d = Of(s);
        d.List.Remove((IntPtr)doc);
        if (d.Selected == (IntPtr)doc) d.Selected = IntPtr.Zero;
        return true;
    }
}

internal static unsafe class KDocPtrAryX
{
    internal static KOCXDEDoc* GetDocByName(KOCXDESession* s, KString* name)
    {
        string n = KStrings.Text(name);
        foreach (IntPtr p in GSessionPtrX.Of(s).List)
            if (KStrings.Text((KString*)((byte*)p + 8)) == n) return (KOCXDEDoc*)p;
        return null;
    }
    // Indices are 1-based.
    internal static KOCXDEDoc* GetDocByIndex(KOCXDESession* s, uint idx)
    {
        List<IntPtr> l = GSessionPtrX.Of(s).List;
        return (idx >= 1 && idx <= l.Count) ? (KOCXDEDoc*)l[(int)idx - 1] : null;
    }
}

internal static unsafe class OGeom
{
    /// <summary>Copies a 3D direction.</summary>
    internal static void CopyDir(KD3* a, KD3* b) { *a = *b; }
    /// <summary>Builds the simple presentation tool in place; the stand-in keeps the block as it is.</summary>
    internal static KOCAISSimpleTool* SimpleToolConstruct(KOCAISSimpleTool* tool, KVisuTool* vt) => tool;
}

internal static unsafe class OMath
{
    /// <summary>Builds a trihedron in place; the stand-in leaves the zeroed block at the origin.</summary>
    internal static KTriHedron* steri(KTriHedron* tri, int n, bool b) => tri;
}

internal static unsafe class OcGeom
{
    internal static int IsSame(TopoDS_Shape* a, TopoDS_Shape* b) => a == b ? 1 : 0;
}

internal static unsafe class GEDTopoBase
{
    /// <summary>Shape hash from the shape's address.</summary>
    internal static long HashCode(TopoDS_Shape* s, bool full) => ((long)s >> 3) & 0x7fffffff;
}

internal static unsafe class KOCUTL
{
    internal static void* @new(int size) => NativeHeap.Alloc((uint)size);
    internal static void delete(void* p) => NativeHeap.Free(p);
}

internal static unsafe class NativeMethods
{
    internal static void* New(uint size) => NativeHeap.Alloc(size);
    internal static void Delete(void* p) => NativeHeap.Free(p);
    internal static KString* CopyKString(KString* dst, KString* src) => KStrings.Assign(dst, src);
}

/// <summary>The system-service facade: the DB manager that holds the system strings.</summary>
internal static class DrarenoSyssrv
{
    internal static GSys.GDBsMgr GetSysSrv() => Module1.GetDBsMgr();
    internal static bool StringNotEmpty(GSys.GSysString s) => Module1.StringNotEmpty(s);
}
