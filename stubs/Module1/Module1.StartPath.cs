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
}
