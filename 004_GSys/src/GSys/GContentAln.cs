using System.Drawing;

namespace GSys
{
    /// <summary>
    /// Writes the enum member name so that it can be read back by name.
    /// </summary>
    internal class GContentAln
    {
        public static string ToString(ContentAlignment ca)
        {
            return ca.ToString();
        }
    }
}
