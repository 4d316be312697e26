// Stand-in for the native kernel functions of 008's Module1 that the start path reaches (GQ6Static.InitInst,
// the main window and its pages, StartupComplete, the start page): plain working bodies on the kernel
// layouts of stubs/Native, memory from the heap below 4 GB.
using System;
using DBs;
using OCAS;

internal unsafe partial class Module1
{
    /// <summary>A new, empty CAD session; its documents are kept by GSessionPtrX.</summary>
    internal static KOCXDESession* bidc() => (KOCXDESession*)@new((uint)sizeof(KOCXDESession));

    /// <summary>Constructs a DB string buffer (the command buffer) in its zeroed block: empty.</summary>
    internal static KQDBStr* arca(KQDBStr* a, int p1, int p2)
    {
        NativeHeap.Zero((byte*)a, (uint)sizeof(KQDBStr));
        return a;
    }

    /// <summary>Units the kernel's DB table holds read-only; the stand-in's units are all writable until one is added.</summary>
    internal static readonly System.Collections.Generic.HashSet<DBsU> ReadOnlyUnits = new System.Collections.Generic.HashSet<DBsU>();

    /// <summary>Whether DB unit u of the table is read-only (DB views ask on selection, label edit and drop).</summary>
    internal static bool bijz(KQDataBaseTable* t, DBsU u) => ReadOnlyUnits.Contains(u);

    /// <summary>Number of items in the paste buffer (an array: count at +4); none while no buffer exists.</summary>
    internal static uint bikb(int buf) => buf == 0 ? 0u : *(uint*)((uint)buf + 4);

    /// <summary>Constructs an actual-points buffer (the measuring page's visual points) in its zeroed block: empty.</summary>
    internal static K3DActPts* avdg(K3DActPts* a, uint p1, uint p2)
    {
        NativeHeap.Zero((byte*)a, (uint)sizeof(K3DActPts));
        return a;
    }
}
