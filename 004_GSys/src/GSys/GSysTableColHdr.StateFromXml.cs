/*
 * Restores a table column header from XML. Each attribute's name is looked up among the IdAttr
 * names, and its trimmed value is parsed into the matching field. Any child named Caption then
 * sets the caption text. The property and attribute name tables are static and built once.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace GSys
{
    public partial class GSysTableColHdr
    {
        private static GXmlEnumProps _Props = CreateProps();
        private static readonly string[] _AttrNames = Enum.GetNames(typeof(IdAttr));
        private int _Dsc;

        private static GXmlEnumProps CreateProps()
        {
            GXmlEnumProps p = new GXmlEnumProps();
            p.Props = Enum.GetNames(typeof(IdProp));
            p.Attrs = Enum.GetNames(typeof(IdAttr));
            return p;
        }

        /// <summary>Descriptor code of the column's field.</summary>
        public int Dsc
        {
            get { return _Dsc; }
            set { _Dsc = value; }
        }

        /// <summary>IdAttr value of attribute n (1-based) of x (named as the member), 0 when unknown.</summary>
        private int GetXmlAttr(GXmlElement x, int n)
        {
            // GetNames and GetValues list the enum in the same order, so the position of the name
            // also locates its value.
            int p = Array.IndexOf(_AttrNames, x.NthAttrName(n).Value);
            return p < 0 ? 0 : (int)Enum.GetValues(typeof(IdAttr)).GetValue(p);
        }

        /// <summary>
        /// Mirror of ExecStateToXmlDoc: every known attribute, then the Caption child.
        /// </summary>
        protected virtual void ExecStateFromXmlDoc(GXmlElement inxml)
        {
            // inxml must not be null; attribute indexes run from 1 to na.
            int na = inxml.Attrs;
            for (int n = 1; n <= na; n++)
            {
                GSysString v = inxml.NthAttrValue(n);
                if (v == null) continue;
                string s = v.Value.Trim();
                switch ((IdAttr)GetXmlAttr(inxml, n))
                {
                    case IdAttr.Dsc: _Dsc = v.IntDsc(); break;
                    // These flags are read by attribute name, with defaults of true for Visible
                    // and false for IsName.
                    case IdAttr.Visible: _Visible = inxml.GetBoolAttr("Visible", true); break;
                    case IdAttr.CaptionAlign: _CaptionAlign = ParseAlign(s, _CaptionAlign); break;
                    case IdAttr.ContentAlign: _ContentAlign = ParseAlign(s, _ContentAlign); break;
                    // Parsed with the invariant culture, so "12.5" gives 12.5 on any locale; a
                    // failed parse sets the field to 0.
                    case IdAttr.Width: float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out _Width); break;
                    case IdAttr.DcPtPos: int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out _DcPtPos); break;
                    case IdAttr.Pos: int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out _Pos); break;
                    case IdAttr.IsName: _IsName = inxml.GetBoolAttr("IsName", false); break;
                    case IdAttr.Units: _Units = NumberFormat.ParseUnits(new GSysString(s)); break;
                }
            }
            for (uint i = 1; i <= (uint)inxml.Childs; i++)
            {
                System.Xml.XmlElement xe = inxml.NthXmlEle(i);
                // Only children named exactly Caption are read; when there are several, the last
                // one wins.
                if (xe != null && xe.Name == IdProp.Caption.ToString())
                    _Caption = new GLanString(new GXmlElement(xe)).Value;
            }
        }

        private static StringAlignment ParseAlign(string s, StringAlignment def)
        {
            StringAlignment a;
            // Ignores case and also accepts numbers, so "far" gives Far and "1" gives Center;
            // anything else returns def.
            return Enum.TryParse(s, true, out a) ? a : def;
        }
    }
}
