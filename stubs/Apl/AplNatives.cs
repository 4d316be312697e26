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
