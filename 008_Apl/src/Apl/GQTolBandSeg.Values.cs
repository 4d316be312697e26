using System;
using System.Globalization;

namespace Apl
{
    /// <summary>
    /// Text input and output of a segment's values, as the tolerance-band list edits them.
    /// </summary>
    public abstract partial class GQTolBandSeg
    {
        /// <summary>
        /// Sets position or correction of the end point from text; false for other columns and for
        /// text that is no number.
        /// </summary>
        public virtual bool SetNthValue(TypCol n, string s)
        {
            Double v;
            if (!Double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                return false;
            switch (n)
            {
                case TypCol.Pos:
                    this._P2X = v;
                    return true;
                case TypCol.Cor:
                    this._P2Y = v;
                    return true;
            }
            return false;
        }

        protected static String FormatVal(Double v)
        {
            return v.ToString("0.0000", CultureInfo.InvariantCulture);
        }
    }
}
