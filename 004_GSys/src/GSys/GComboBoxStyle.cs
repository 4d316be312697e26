/*
 * Maps combo-box style keywords to ComboBoxStyle and back through one keyword table. Positions 1
 * to 3 in that table stand for DropDown, DropDownList and Simple.
 */
using System.Windows.Forms;

namespace GSys
{
    internal class GComboBoxStyle
    {
        private static GIdxString _kwds = new GIdxString("DropDown     DropDownList Simple       ");

        public static ComboBoxStyle GetStyle(GSysString s)
        {
            // Trim and RemQuote act on s itself, since their results are not kept; a null s throws
            // here.
            s.Trim();
            s.RemQuote(34u);
            s.Len();
            // Any index other than 1 or 2, including no match, leaves Simple.
            ComboBoxStyle result = ComboBoxStyle.Simple;
            GIdxString kwds = _kwds;
            GSysString ss = s;
            int keywordIndex = (int)kwds.Index(ss);
            switch (keywordIndex)
            {
                case 1:
                    result = ComboBoxStyle.DropDown;
                    break;
                case 2:
                    result = ComboBoxStyle.DropDownList;
                    break;
                default:
                    if (keywordIndex == 3)
                    {
                        result = ComboBoxStyle.Simple;
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Inverse of GetStyle: n is the same position that the lookup returns.
        /// </summary>
        public static string FmtKwd(int n)
        {
            return _kwds.NameSAt(n);
        }
    }
}
