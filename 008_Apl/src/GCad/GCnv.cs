using System.Globalization;

/// <summary>
/// Invariant number conversions of the XML formats (GCad and Apl): numbers are written and read
/// with the invariant culture, so files do not depend on the user's locale.
/// </summary>
public static class GCnv
{
    public static string R8ToString(double v) { return v.ToString("R", CultureInfo.InvariantCulture); }
    public static string I4ToString(int v) { return v.ToString(CultureInfo.InvariantCulture); }
    public static int ParseI4(string s) { return int.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture); }
    public static double ParseR8(string s) { return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture); }
}
