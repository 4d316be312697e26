/*
 * Converts between FlatStyle values and keywords in a shared table, reading a style from text or
 * writing its keyword into an XML element. IdKwd numbers 1 to 4 are the table positions of Flat,
 * Popup, Standard and System. GetFlatStyle's switch and FmtStyle's mapping must both follow that
 * order.
 */
using System.Windows.Forms;
using System.Xml;

namespace GSys
{
    internal class GFlatStyle
    {
        private enum IdKwd
        {
            IdFlat = 1,
            IdPopup,
            IdStandard,
            IdSystem
        }

        private static GIdxString _kwds = new GIdxString("Flat     Popup    Standard System   ");

        public static FlatStyle GetFlatStyle(GSysString s)
        {
            // Trim and RemQuote act on s itself, since no result is kept.
            s.Trim();
            s.RemQuote(34u);
            s.Len();
            // A keyword not in the table falls through the switch and gives System.
            FlatStyle result = FlatStyle.System;
            GIdxString kwds = _kwds;
            GSysString ss = s;
            int keywordIndex = (int)kwds.Index(ss);
            switch (keywordIndex)
            {
                case 1:
                    result = FlatStyle.Flat;
                    break;
                case 2:
                    result = FlatStyle.Popup;
                    break;
                case 3:
                    result = FlatStyle.Standard;
                    break;
                case 4:
                    result = FlatStyle.System;
                    break;
            }
            return result;
        }

        public static void FmtStyle(FlatStyle style, XmlElement xml)
        {
            GFlatStyle.IdKwd idKwd = default(GFlatStyle.IdKwd);
            switch (style)
            {
                case FlatStyle.Flat:
                    idKwd = GFlatStyle.IdKwd.IdFlat;
                    break;
                case FlatStyle.Popup:
                    idKwd = GFlatStyle.IdKwd.IdPopup;
                    break;
                case FlatStyle.Standard:
                    idKwd = GFlatStyle.IdKwd.IdStandard;
                    break;
                case FlatStyle.System:
                    idKwd = GFlatStyle.IdKwd.IdSystem;
                    break;
            }
            // Replaces any existing content of the element with the single keyword; for example,
            // FlatStyle.Popup writes the keyword from slot 2.
            xml.InnerText = _kwds.NameSAt((int)idKwd);
        }
    }
}
