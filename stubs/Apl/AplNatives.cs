// Stand-in for the native kernel functions that 008's Apl classes call and that the kernel/Module1 stand-in does not
// declare: bound to the absent kernel library like the rest of the undeclared natives (the DB trees' lists and the
// DB objects' load and save have bodies in stubs/Module1/Module1.DBsViews.cs).
using System.Runtime.InteropServices;
internal unsafe partial class Module1
{
    /// <summary>The idx-th (from 0) name matching the wildcard name, into name; false past the last.</summary>
    [DllImport("NativeKernel")] internal static extern bool WldNameAt(DBs.KQWldName* wld, int idx, KString* name);
}
internal unsafe partial class Module1
{
    /// <summary>How much of its tolerance an evaluation uses, in percent (negative below the lower limit).</summary>
    [DllImport("NativeKernel")] internal static extern double EvaTolUtil(DBs.KQDBEva* eva);
    /// <summary>The text of an evaluation's X field into s; false when it has none.</summary>
    [DllImport("NativeKernel")] internal static extern bool EvaXText(DBs.KQDBEva* eva, KString* s);
}
internal unsafe partial class Module1
{
    /// <summary>True while the element needs more measured points than the buffer holds.</summary>
    [DllImport("NativeKernel")] internal static extern bool EleMorePtsRequired(K3DEle* ele, K3DActPts* pts);
    /// <summary>Calculates the actual element from the measured points; false when that failed.</summary>
    [DllImport("NativeKernel")] internal static extern bool EleCalculateAct(K3DEle* ele, K3DActPts* pts);
}
internal unsafe partial class Module1
{
    /// <summary>Number of points in a points buffer.</summary>
    [DllImport("NativeKernel")] internal static extern int PtsCount(DBs.KQPtsRAB* pts);
    /// <summary>Position (x) and deviation (y) of point n (from 1) of a points buffer.</summary>
    [DllImport("NativeKernel")] internal static extern bool PtsGetXY(DBs.KQPtsRAB* pts, int n, double* x, double* y);
    /// <summary>Empties a points buffer.</summary>
    [DllImport("NativeKernel")] internal static extern void PtsClear(DBs.KQPtsRAB* pts);
    /// <summary>Appends a point (position x, deviation y) to a points buffer.</summary>
    [DllImport("NativeKernel")] internal static extern void PtsAddXY(DBs.KQPtsRAB* pts, double x, double y);
}
