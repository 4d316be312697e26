using System.Windows.Forms;

namespace GSys
{
    /// <summary>
    /// Writes the enum member name so that it can be read back by name.
    /// </summary>
    internal class GAppearance
    {
        public static string ToString(Appearance ap)
        {
            return ap.ToString();
        }
    }
}
