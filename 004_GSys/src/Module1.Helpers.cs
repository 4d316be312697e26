/*
 * Static helpers: a null-or-empty string test, a fatal-error logger that forwards to the object
 * returned by GetStatic, and integer max and clamp wrappers over Math.
 */
using CyveRio;
using System;

using System.Windows.Forms;

using GSys;

internal partial class Module1
{
	internal static bool StringNotEmpty(GSysString s)
	{
		int notEmpty;
		if (s != null && s.Value.Length > 0)
		{
			notEmpty = 1;
		}
		else
		{
			notEmpty = 0;
		}
		return notEmpty != 0;
	}

	internal static unsafe void LogFatalError(DrareNoClassId cid, int fep, byte* s)
	{
		GetStatic().LogFatalError((int)cid, fep, s);
	}

	internal static int Max(int a, int b)
	{
		return Math.Max(a, b);
	}

	internal static int Clamp(int mi, int v, int mx)
	{
		// Raises v to mi, then caps it at mx, so Clamp(0, 15, 10) gives 10; if mi exceeds mx, mx
		// wins.
		return Math.Min(Math.Max(mi, v), mx);
	}
}
