/*
 * Turns a StringAlignment into its member name, such as Near or Far.
 */
using System.Drawing;

namespace GSys
{
    internal class GStrAln
    {
        public static string ToString(StringAlignment sa)
        {
            return sa.ToString();
        }
    }
}
