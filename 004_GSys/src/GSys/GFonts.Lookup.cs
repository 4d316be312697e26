using System;
using System.Drawing;

namespace GSys
{
    public partial class GFonts
    {
        /// <summary>
        /// Font of id fna (registered by AddFont as "Family&amp;Style") in size |fsz| points; an unknown
        /// id uses the id itself as family. Fonts are kept per id and size, and the last one asked
        /// for stays the active font.
        /// </summary>
        public Font GetFont(GSysString fna, float fsz)
        {
            float size = Math.Abs(fsz);
            if (size == 0.0f)
                size = 3.0f;
            if (_ActiveFont != null && GSysString.AreEqual(_ActiveFontName, fna) && _ActiveFontSize == size)
                return _ActiveFont;
            string key = fna.Value + "|" + size.ToString(System.Globalization.CultureInfo.InvariantCulture);
            Font font = this[key] as Font;
            if (font == null)
            {
                int i = _FontNames.IndexOfKey(fna);
                string spec = (i >= 0) ? (_FontNames.GetByIndex(i) as GSysString).Value : fna.Value;
                int amp = spec.IndexOf('&');
                string family = (amp >= 0) ? spec.Substring(0, amp) : spec;
                font = new Font(family.Trim(), size, GetFontStyle(spec), GraphicsUnit.Point);
                this[key] = font;
            }
            _ActiveFont = font;
            _ActiveFontName = fna;
            _ActiveFontSize = size;
            _ActiveFontLineSpa = font.GetHeight();
            return font;
        }

        /// <summary>
        /// Font of family name with style words (Bold, Italic, Underline) and unit (a GraphicsUnit
        /// name, default Point).
        /// </summary>
        public Font GetNativeFont(string name, string style, string unit, float size)
        {
            GraphicsUnit gu;
            if (!Enum.TryParse(unit ?? "", true, out gu))
                gu = GraphicsUnit.Point;
            return new Font(string.IsNullOrEmpty(name) ? "Microsoft Sans Serif" : name, size, GetFontStyle(style ?? ""), gu);
        }
    }
}
