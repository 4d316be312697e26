using System.Windows.Forms;

namespace GSys
{
    /// <summary>
    /// Writes the enum member name so that it can be read back by name.
    /// </summary>
    internal class GScrollBars
    {
        /// <summary>
        /// Reads the member name back; an unknown name gives None.
        /// </summary>
        public static ScrollBars Parse(GSysString s)
        {
            ScrollBars v;
            return System.Enum.TryParse(s == null ? "" : s.Value.Trim(), true, out v) ? v : ScrollBars.None;
        }
        public static string ToString(ScrollBars ha)
        {
            return ha.ToString();
        }
    }
}
