using System.Windows.Forms;

namespace GSys
{
    /// <summary>
    /// Writes the enum member name so that it can be read back by name.
    /// </summary>
    internal class GAppearance
    {
        /// <summary>
        /// Reads the member name back; an unknown name gives Normal.
        /// </summary>
        public static System.Windows.Forms.Appearance Parse(GSysString s)
        {
            System.Windows.Forms.Appearance v;
            return System.Enum.TryParse(s == null ? "" : s.Value.Trim(), true, out v) ? v : System.Windows.Forms.Appearance.Normal;
        }
        public static string ToString(Appearance ap)
        {
            return ap.ToString();
        }
    }
}
