using System;

namespace GSys
{
    public partial class GSysTableHeader
    {
        /// <summary>
        /// IdProp value named by element x (named as the member), 0 when unknown.
        /// </summary>
        private int GetXmlProp(GXmlElement x)
        {
            IdProp p;
            return (x != null && x.XmlEle != null && Enum.TryParse(x.Name.Value, false, out p)) ? (int)p : 0;
        }

        /// <summary>
        /// IdAttr value of attribute n (1-based) of x (named as the member), 0 when unknown.
        /// </summary>
        private int GetXmlAttr(GXmlElement x, int n)
        {
            IdAttr a;
            return Enum.TryParse(x.NthAttrName(n).Value, false, out a) ? (int)a : 0;
        }

        /// <summary>
        /// Lays the visible columns out side by side from the left edge (bounds[0], kept): bounds[n]
        /// is the right edge of column n. Returns the width of all columns.
        /// </summary>
        private float UpdColumnBounds()
        {
            int n = _VisiColHeaders.Count;
            float left = (_ColumnBounds != null && _ColumnBounds.Length > 0) ? _ColumnBounds[0] : 0f;
            float[] b = new float[n + 1];
            b[0] = left;
            for (int i = 1; i <= n; i++)
            {
                GSysTableColHdr h = _VisiColHeaders[i - 1] as GSysTableColHdr;
                b[i] = b[i - 1] + Math.Max(h.Width, 0f);
            }
            _ColumnBounds = b;
            return b[n] - b[0];
        }
    }
}
