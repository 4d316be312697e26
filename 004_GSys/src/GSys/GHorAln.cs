using System.Windows.Forms;

namespace GSys
{
    /// <summary>
    /// Writes the enum member name so that it can be read back by name.
    /// </summary>
    internal class GHorAln
    {
        /// <summary>
        /// Reads the member name back; an unknown name gives Left.
        /// </summary>
        public static System.Windows.Forms.HorizontalAlignment Parse(GSysString s)
        {
            System.Windows.Forms.HorizontalAlignment v;
            return System.Enum.TryParse(s == null ? "" : s.Value.Trim(), true, out v) ? v : System.Windows.Forms.HorizontalAlignment.Left;
        }
        public static string ToString(HorizontalAlignment ha)
        {
            return ha.ToString();
        }
    }
}
