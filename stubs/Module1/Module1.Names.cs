// Stand-in for kernel names of the native headers that 008's Apl uses (layout choices, key codes, window
// show codes, the kernel's global status words, the grid control) and for the kernel's grid rounding.
// Plain declarations; values chosen, not recovered, except the Win32 show code.
using System;

internal static class UserSu
{
    internal enum LyoChoice { LyoHlpCenter = 3 }
    [Flags] internal enum LyoShowHidden { StandardBarShow = 1 }
}

internal enum ConstKC { KC_BackSpace = 8 }

internal static class OSU
{
    internal const int SW_SHOW = 5;
}

internal enum R8GridCtrl { Near = 0, Up = 1, Down = 2 }

/// <summary>The application object the kernel caches: the system static.</summary>
internal static class App
{
    internal static Apl.GQSysStatic CachedApp => Module1.GetSysStatic();
}

/// <summary>The kernel's global status words; all bits clear until the kernel reports a state.</summary>
internal static class GKGlb
{
    internal static long SysStat;
    internal static long CurMchConfig;
    internal static CheckResult_t CheckResult;
    internal struct CheckResult_t { internal bool IsOk; }
}

internal unsafe partial class Module1
{
    /// <summary>Rounds x onto the 1-2-2.5-5 grid of its decade, upward, downward or to the nearest step.</summary>
    internal static double OnGrid12255(double x, R8GridCtrl how)
    {
        if (x == 0 || double.IsNaN(x) || double.IsInfinity(x)) return x;
        double a = Math.Abs(x), dec = Math.Pow(10, Math.Floor(Math.Log10(a))), m = a / dec;
        double[] steps = { 1, 2, 2.5, 5, 10 };
        double r = steps[0];
        if (how == R8GridCtrl.Up) { r = 10; foreach (double s in steps) if (s >= m - 1e-9) { r = s; break; } }
        else if (how == R8GridCtrl.Down) { foreach (double s in steps) if (s <= m + 1e-9) r = s; }
        else { foreach (double s in steps) if (Math.Abs(s - m) < Math.Abs(r - m)) r = s; }
        return Math.Sign(x) * r * dec;
    }
}
