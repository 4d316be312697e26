using System.Drawing;

namespace GSys
{
    /// <summary>
    /// Writes the enum member name so that it can be read back by name.
    /// </summary>
    internal class GContentAln
    {
        /// <summary>
        /// Reads the member name back; an unknown name keeps old.
        /// </summary>
        public static System.Drawing.ContentAlignment Parse(System.Drawing.ContentAlignment old, GSysString s)
        {
            System.Drawing.ContentAlignment v;
            return System.Enum.TryParse(s == null ? "" : s.Value.Trim(), true, out v) ? v : old;
        }
        public static string ToString(ContentAlignment ca)
        {
            return ca.ToString();
        }
    }
}
