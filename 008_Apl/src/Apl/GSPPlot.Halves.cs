using System;
using System.Drawing;
using System.Globalization;

namespace Apl
{
    /// <summary>
    /// The missing half of the plot ticks: the first and last multiple of the raster inside a range,
    /// and drawing the ticks, grid lines and labels of an axis.
    /// </summary>
    public partial class GSPTic
    {
        /// <summary>First multiple of the raster from m1 towards m2.</summary>
        public float FirstM(float m1, float m2)
        {
            double r = _Raster;
            return (float)((m2 >= m1 ? Math.Ceiling(m1 / r) : Math.Floor(m1 / r)) * r);
        }

        /// <summary>Last multiple of the raster before m2 (seen from m1).</summary>
        public float LastM(float m1, float m2)
        {
            double r = _Raster;
            return (float)((m2 >= m1 ? Math.Floor(m2 / r) : Math.Ceiling(m2 / r)) * r);
        }

        string Label(float m)
        {
            string s = m.ToString("F" + Math.Max(0, _NachKomma), CultureInfo.InvariantCulture);
            if (_RemTraZ && s.Contains("."))
                s = s.TrimEnd('0').TrimEnd('.');
            return s;
        }

        /// <summary>
        /// Draws the ticks of range m1..m2 on an axis at screen position pa, placed by pos; grid lines
        /// run from o1 to o2 across the plot. vertical is true for the y axis.
        /// </summary>
        public void Draw(Graphics gc, Func<double, float> pos, bool vertical, float m1, float m2, float pa, float o1, float o2)
        {
            int n = Tics(m1, m2);
            if (n <= 0)
                return;
            float step = (m2 >= m1 ? 1f : -1f) * _Raster;
            float first = FirstM(m1, m2);
            Pen pen = GetPen();
            for (int k = 0; k < n; k++)
            {
                float m = first + k * step;
                float p = pos(m);
                if (vertical)
                    gc.DrawLine(pen, pa, p, pa - _TicLen, p);
                else
                    gc.DrawLine(pen, p, pa, p, pa + _TicLen);
                if (_GridDis > 0f && _GridPen != null)
                {
                    if (vertical)
                        gc.DrawLine(_GridPen, o1, p, o2, p);
                    else
                        gc.DrawLine(_GridPen, p, o1, p, o2);
                }
                if (_LabelEach > 0 && k % _LabelEach == 0)
                {
                    float ofs = _LabelOfs < 0 ? _TicLen : _LabelOfs;
                    if (vertical)
                        gc.DrawString(Label(m), GetFont(), GetBrush(), pa - ofs - 30f, p);
                    else
                        gc.DrawString(Label(m), GetFont(), GetBrush(), p, pa + ofs);
                }
            }
        }
    }

    public partial class GSPPlotXAxis
    {
        public void DrawAndLabelTics(Graphics gc, float pa, float cross, float o1, float o2)
        {
            foreach (GSPTic t in new[] { _Tics1, _Tics2, _Tics3 })
                if (t != null)
                    t.Draw(gc, m => P(m), false, _m1, _m2, pa, o1, o2);
        }
    }

    public partial class GSPPlotYAxis
    {
        public void DrawAndLabelTics(Graphics gc, float pa, float cross, float o1, float o2)
        {
            foreach (GSPTic t in new[] { _Tics1, _Tics2, _Tics3 })
                if (t != null)
                    t.Draw(gc, m => P(m), true, _m1, _m2, pa, o1, o2);
        }
    }
}
