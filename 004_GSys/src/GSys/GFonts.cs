/*
 * Keeps a sorted table of short font aliases, each mapped to a Family&Style spec, and hands out
 * Font objects for an alias and a size. The constructor seeds eight aliases. AddFont never
 * replaces an existing alias, so these built-in entries win over later registrations of the same
 * key. An empty alias yields null or falls back to alias B at the requested size. The KString
 * pointer overloads only read the text pointer stored 16 bytes into the structure and forward to
 * the GSysString versions.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;

namespace GSys
{
    [DefaultMember("Item")]
    public partial class GFonts : SortedList
    {
        /// <summary>
        /// Alias-to-spec map filled by AddFont; each spec holds a family and style words, such as
        /// Arial&amp;Bold.
        /// </summary>
        private SortedList _FontNames;

        private Font _ActiveFont;

        private GSysString _ActiveFontName;

        private float _ActiveFontSize;

        private float _ActiveFontLineSpa;

        public GFonts()
        {
            _ActiveFontName = new GSysString("!@#$%^&*()");
            _FontNames = new SortedList();
            AddFont(new GSysString("A"), new GSysString("Arial&Regular"));
            AddFont(new GSysString("AB"), new GSysString("Arial&Bold"));
            AddFont(new GSysString("B"), new GSysString("Courier New&Regular"));
            AddFont(new GSysString("BB"), new GSysString("Courier New&Bold"));
            AddFont(new GSysString("C"), new GSysString("Letter Gothic&Regular"));
            AddFont(new GSysString("CB"), new GSysString("Letter Gothic&Bold"));
            AddFont(new GSysString("MS "), new GSysString("Microsoft Sans Serif&Regular"));
            AddFont(new GSysString("MSSB"), new GSysString("Microsoft Sans Serif&Bold"));
        }

        public Font GetFont(float fsz)
        {
            GSysString fna = new GSysString("B");
            return GetFont(fna, fsz);
        }

        public Font GetDefFont()
        {
            // Size 3 under alias B, which is seeded as Courier New Regular.
            return GetFont(3f);
        }

        public unsafe Font GetFontOrNil(KString* fna, float fsz)
        {
            // Reads the text pointer at byte offset 16 of the KString, so fna must point to a live
            // structure with that layout.
            byte* text = *(byte**)((byte*)fna + 16);
            return GetFontOrNil(new GSysString(text), fsz);
        }

        public Font GetFontOrNil(GSysString fna, float fsz)
        {
            Font result = null;
            // An empty alias returns null without a lookup.
            if (fna.Len() != 0u)
            {
                result = GetFont(fna, fsz);
            }
            return result;
        }

        public unsafe Font GetFontOrDef(KString* fna, float fsz)
        {
            byte* text = *(byte**)((byte*)fna + 16);
            return GetFontOrDef(new GSysString(text), fsz);
        }

        public Font GetFontOrDef(GSysString fna, float fsz)
        {
            Font font = GetFontOrNil(fna, fsz);
            if (font == null)
            {
                font = GetFont(fsz);
            }
            return font;
        }

        public unsafe void AddFont(KString* fna, KString* fam)
        {
            byte* famText = *(byte**)((byte*)fam + 16);
            byte* fnaText = *(byte**)((byte*)fna + 16);
            AddFont(new GSysString(fnaText), new GSysString(famText));
        }

        public void AddFont(GSysString fna, GSysString fam)
        {
            if (_FontNames.IndexOfKey(fna) < 0)
            {
                _FontNames.Add(fna, fam);
            }
        }

        /// <summary>
        /// Collects the words Bold, Italic and Underline from a spec, matching them
        /// case-insensitively. Anything else, such as the family name, is ignored, and a spec with
        /// none of these words gives Regular.
        /// </summary>
        private FontStyle GetFontStyle(string style)
        {
            FontStyle fontStyle = FontStyle.Regular;
            bool more = true;
            int start = 0;
            do
            {
                string rest = style.Substring(start);
                // A '&' is searched for first, and a comma only when no '&' remains. So
                // "Arial&Bold,Italic" reads Arial, then splits "Bold,Italic" at the comma into
                // Bold and Italic, giving Bold|Italic.
                int pos = rest.IndexOf("&");
                string word;
                if (pos < 0)
                {
                    pos = rest.IndexOf(",");
                }
                if (pos < 0)
                {
                    word = rest.Trim();
                    more = false;
                }
                else
                {
                    // start moves past the separator, so the next pass begins at the following
                    // word.
                    start += pos + 1;
                    int length = rest.Length - pos;
                    // Removing from pos to the end keeps only the text before the separator.
                    word = rest.Remove(pos, length).Trim();
                }
                if (string.Compare(word, "Bold", true) == 0)
                {
                    fontStyle |= FontStyle.Bold;
                }
                else if (string.Compare(word, "Italic", true) == 0)
                {
                    fontStyle |= FontStyle.Italic;
                }
                else if (string.Compare(word, "Underline", true) == 0)
                {
                    fontStyle |= FontStyle.Underline;
                }
            } while (more);
            return fontStyle;
        }
    }
}
