using System.Windows.Forms;

namespace GSys
{
    /// <summary>
    /// Writes the enum member name so that it can be read back by name.
    /// </summary>
    internal class GHorAln
    {
        public static string ToString(HorizontalAlignment ha)
        {
            return ha.ToString();
        }
    }
}
