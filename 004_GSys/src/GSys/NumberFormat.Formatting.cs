using System;
using System.Globalization;

namespace GSys
{
    public partial class NumberFormat
    {
        public NumberFormat()
        {
        }

        public NumberFormat(GSysString name)
        {
            InitInst();
            _Name = name;
        }

        public NumberFormat(GXmlElement inxmle)
        {
            CreateFromXml(inxmle);
        }

        /// <summary>
        /// v with the format's precision (decimals) and width (right-aligned, 0 = free); b removes
        /// trailing zeros. Angles in DegOfSexagUn are written as degrees, minutes and seconds.
        /// </summary>
        public string FormatR8(double v, AllUnits un, bool b)
        {
            int p = Math.Max(GetP(), 0);
            string s;
            if (un == AllUnits.DegOfSexagUn)
            {
                double a = Math.Abs(v);
                int d = (int)a;
                int m = (int)((a - d) * 60.0);
                double sec = ((a - d) * 60.0 - m) * 60.0;
                s = (v < 0 ? "-" : "") + d.ToString(CultureInfo.InvariantCulture) + ":" + m.ToString("00", CultureInfo.InvariantCulture) + ":" + sec.ToString("00.###", CultureInfo.InvariantCulture);
            }
            else
            {
                s = v.ToString("F" + p.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                if (b && s.IndexOf('.') >= 0)
                    s = s.TrimEnd('0').TrimEnd('.');
            }
            uint w = GetW();
            return (w > 0 && s.Length < w) ? s.PadLeft((int)w) : s;
        }

        /// <summary>
        /// v right-aligned in the integer width (0 = free).
        /// </summary>
        public string FormatI4(int v)
        {
            string s = v.ToString(CultureInfo.InvariantCulture);
            return (_IntegerWidth > 0 && s.Length < _IntegerWidth) ? s.PadLeft((int)_IntegerWidth) : s;
        }

        /// <summary>
        /// Units (U), real width (W) and precision (P) from the attributes of xml; missing ones keep
        /// their values.
        /// </summary>
        public void CreateFromXmlAttrs(GXmlElement xml)
        {
            if (xml == null)
                return;
            if (xml.HasAttr("U"))
                _Units = xml.GetUAttr();
            if (xml.HasAttr("W"))
                _RealWidth = (uint)Math.Max(xml.GetWAttr(0), 0);
            if (xml.HasAttr("P"))
                _RealPrecision = xml.GetPAttr(_RealPrecision);
        }
    }
}
