/*
 * Converts configuration strings into GDI+ dash settings, returning defaults instead of throwing
 * when the text is null or cannot be parsed.
 */
using System;
using System.Windows.Forms;
using Svg;

namespace CyveRio.DsgControls
{
    internal class DashStyleHelper
    {
        public static System.Drawing.Drawing2D.DashStyle GetDashStyle(string s)
        {
            // Custom is kept for null or for any text Enum.Parse rejects; matching is
            // case-sensitive.
            System.Drawing.Drawing2D.DashStyle ds = System.Drawing.Drawing2D.DashStyle.Custom;
            if (s != null)
            {
                try
                {
                    ds = (System.Drawing.Drawing2D.DashStyle)Enum.Parse(typeof(System.Drawing.Drawing2D.DashStyle), s);
                }
                catch { }
            }
            return ds;
        }

        public static float[] GetDashPattern(string s)
        {
            // If any entry fails to convert, the catch returns the partly filled array already
            // assigned, so "4,x" yields {4, 0}.
            float[] fpatt = new float[2] { 5, 5 };
            if (s != null)
            {
                try
                {
                    string[] ps = s.Split(',');
                    fpatt = new float[ps.Length];
                    for (int i = 0; i < ps.Length; ++i)
                    {
                        fpatt[i] = (float)Convert.ToDouble(ps[i]);
                    }
                }
                catch { }
            }
            return fpatt;
        }
    }
}
