// Stand-in for the native kernel functions of 008's Module1 that the start path reaches (GQ6Static.InitInst,
// the main window and its pages, StartupComplete, the start page): plain working bodies on the kernel
// layouts of stubs/Native, memory from the heap below 4 GB.
using System;
using DBs;
using OCAS;

internal unsafe partial class Module1
{
    /// <summary>A new, empty CAD session; its documents are kept by GSessionPtrX.</summary>
    internal static KOCXDESession* NewCadSession() => (KOCXDESession*)@new((uint)sizeof(KOCXDESession));

    /// <summary>Constructs a DB string buffer (the command buffer) in its zeroed block: empty.</summary>
    internal static KQDBStr* KQDBStr_Construct(KQDBStr* a, int p1, int p2)
    {
        NativeHeap.Zero((byte*)a, (uint)sizeof(KQDBStr));
        return a;
    }

    /// <summary>Units the kernel's DB table holds read-only; the stand-in's units are all writable until one is added.</summary>
    internal static readonly System.Collections.Generic.HashSet<DBsU> ReadOnlyUnits = new System.Collections.Generic.HashSet<DBsU>();

    /// <summary>Whether DB unit u of the table is read-only (DB views ask on selection, label edit and drop).</summary>
    internal static bool DBsUnitIsReadOnly(KQDataBaseTable* t, DBsU u) => ReadOnlyUnits.Contains(u);

    /// <summary>Number of items in the paste buffer (an array: count at +4); none while no buffer exists.</summary>
    internal static uint PasteBufferCount(int buf) => buf == 0 ? 0u : *(uint*)((uint)buf + 4);

    /// <summary>Constructs an actual-points buffer (the measuring page's visual points) in its zeroed block: empty.</summary>
    internal static K3DActPts* ActPtsConstruct(K3DActPts* a, uint p1, uint p2)
    {
        NativeHeap.Zero((byte*)a, (uint)sizeof(K3DActPts));
        return a;
    }

    /// <summary>Constructs a DB object record (by unit and name, or by qualified name) in its zeroed block: empty.</summary>
    internal static KQDBUVS* KQDBUVS_Construct(KQDBUVS* a, DBsU u, byte* name, int i, int p4) { NativeHeap.Zero((byte*)a, (uint)sizeof(KQDBUVS)); return a; }
    internal static KQDBUVS* KQDBUVS_Construct(KQDBUVS* a, DBsU u, KString* name, int i, int p4) { NativeHeap.Zero((byte*)a, (uint)sizeof(KQDBUVS)); return a; }
    internal static KQDBUVS* KQDBUVS_Construct(KQDBUVS* a, KQName* name, int p2) { NativeHeap.Zero((byte*)a, (uint)sizeof(KQDBUVS)); return a; }

    /// <summary>Field values of descriptor records by (record, descriptor), as the kernel kept them in the record.</summary>
    static readonly System.Collections.Generic.Dictionary<(long, int), double> DscValues = new System.Collections.Generic.Dictionary<(long, int), double>();

    /// <summary>Reads an int field; false when the record holds no value for the descriptor.</summary>
    internal static bool DscGetInt(KADscData* d, int dsc, int* v)
    {
        double r;
        lock (DscValues) { if (!DscValues.TryGetValue(((long)d, dsc), out r)) return false; }
        *v = (int)r;
        return true;
    }

    /// <summary>Reads a real field; false when the record holds no value for the descriptor.</summary>
    internal static bool DscGetReal(KADscData* d, int dsc, double* v)
    {
        double r;
        double* f = RecField(d, dsc);
        if (f != null) { *v = *f; return true; }
        lock (DscValues) { if (!DscValues.TryGetValue(((long)d, dsc), out r)) return false; }
        *v = r;
        return true;
    }

    internal static bool DscSetInt(KADscData* d, int dsc, int v) { lock (DscValues) DscValues[((long)d, dsc)] = v; return true; }

    internal static bool DscSetReal(KADscData* d, int dsc, double v)
    {
        double* f = RecField(d, dsc);
        if (f != null) { *f = v; return true; }
        lock (DscValues) DscValues[((long)d, dsc)] = v;
        return true;
    }
}
