/*
 * Models parsed lines as a row number plus a tag. TextLine adds an ordered list of string fields,
 * and MaskLine adds a mode flag and a list of MaskEntry items. Both subclasses fill their lists
 * through their Add methods and expose them as collections. Each ToString override starts with the
 * base text, such as "ab", r=03, and then appends its own details.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using Svg;

namespace CyveRio.DsgControls
{
    internal abstract class LineBase : ITagged
    {
        private int _row;
        private string _tag;
        protected LineBase(int row, string tag)
        {
            _row = row;
            _tag = tag;
        }

        public int Row { get { return _row; } }
        public string Tag { get { return _tag; } }

        public override string ToString()
        {
            StringBuilder buf = new StringBuilder();
            buf.Append('"');
            buf.Append(_tag);
            buf.Append("\", r=");
            // Pads the row to at least two digits, so 3 prints as 03 while 123 stays 123.
            buf.Append(_row.ToString("00"));
            return buf.ToString();
        }
    }

    internal class TextLine : LineBase
    {
        private List<string> _fields;
        public TextLine(int row, string tag)
            : base(row, tag)
        {
            _fields = new List<string>();
        }

        /// <summary>
        /// Only a two-character tag is valid. A first character of ^ or $ makes the line Static and
        /// any other character makes it Variable, so "^A" is Static, "AB" is Variable and "ABC" is
        /// Invalid.
        /// </summary>
        public TextLineType Type
        {
            get
            {
                TextLineType type = TextLineType.Invalid;
                if ((Tag != null) && (Tag.Length == 2))
                {
                    type = ((Tag[0] == '^') || (Tag[0] == '$')) ? TextLineType.Static : TextLineType.Variable;
                }
                return type;
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers can add or remove fields through
        /// this collection as well as through AddField.
        /// </summary>
        public ICollection<string> Fields { get { return _fields; } }

        /// <summary>
        /// An index out of range returns null instead of throwing, so it looks the same as a field
        /// that was stored as null.
        /// </summary>
        public string GetField(int index)
        {
            if ((index < 0) || (index >= _fields.Count))
                return null;
            return _fields[index];
        }

        public void AddField(string field)
        {
            _fields.Add(field);
        }

        public override string ToString()
        {
            StringBuilder buf = new StringBuilder();
            buf.Append(base.ToString());
            buf.Append(", ");
            buf.Append(Type);
            buf.Append(", ");
            bool first = true;
            foreach (string field in _fields)
            {
                if (!first)
                    buf.Append(", ");
                first = false;
                buf.Append('[');
                buf.Append(field);
                buf.Append(']');
            }
            return buf.ToString();
        }
    }

    internal class MaskLine : LineBase
    {
        private bool _ascii;
        private List<MaskEntry> _entries;
        public MaskLine(int row, string tag, bool ascii)
            : base(row, tag)
        {
            _ascii = ascii;
            _entries = new List<MaskEntry>();
        }

        public bool AsciiMode { get { return _ascii; } }

        public ICollection<MaskEntry> Entries { get { return _entries; } }

        public void AddEntry(MaskEntry entry)
        {
            _entries.Add(entry);
        }

        public override string ToString()
        {
            StringBuilder buf = new StringBuilder();
            buf.Append(base.ToString());
            buf.Append(", ");
            // Writes ASC in ASCII mode and GRA otherwise, then each entry's own ToString, with a
            // space before each entry.
            buf.Append((_ascii) ? "ASC," : "GRA,");
            foreach (MaskEntry me in _entries)
            {
                buf.Append(' ');
                buf.Append(me);
            }
            return buf.ToString();
        }
    }
}
