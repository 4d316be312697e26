using System.Windows.Forms;

namespace GSys
{
    /// <summary>
    /// Writes the enum member name so that it can be read back by name.
    /// </summary>
    internal class GScrollBars
    {
        public static string ToString(ScrollBars ha)
        {
            return ha.ToString();
        }
    }
}
