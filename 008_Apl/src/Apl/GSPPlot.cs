/*
 * Defines tic, axis and plot types that map values between a model range and a pixel range and
 * draw linear 2D plot axes, plus a dialog page that follows table-object change events. GSPTic
 * stores the settings for one order of tics. GSPPlotAxis holds the model range m1..m2, the pixel
 * range p1..p2, a reversal sign and up to three tic orders. GSPLinAxis adds the linear mapping,
 * and GSPLinPlot pairs an X and a Y axis to draw axes, lines and parabola arcs. SetM and SetP must
 * both succeed on an axis before its ScaleOk is true, and DrawAxes draws nothing until both axes
 * report it.
 */
namespace Apl
{
    using GSys;
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Collections;
    using System.Runtime.CompilerServices;

    public partial class GSPTic
    {
        /// <summary>
        /// Tic length handed to the drawing code; the constructor sets it to 2 and SetLen replaces
        /// it.
        /// </summary>
        private float _TicLen;
        private float _Raster;
        private float _LabelOfs;
        private float _GridDis;
        /// <summary>
        /// Number of decimals for labels; the constructor sets -1, and after SetLabel it is always
        /// 0 or more.
        /// </summary>
        private int _NachKomma;
        private bool _RemTraZ;
        private int _LabelEach;
        /// <summary>
        /// Number of intervals AutoRaster divides the model range into; 0 or less leaves the raster
        /// unchanged.
        /// </summary>
        private int _AutoRaster;
        /// <summary>
        /// Own tic pen; while it is null, Tics returns -1 and GetPen falls back to the pool's
        /// default pen.
        /// </summary>
        private Pen _Pen;
        private Pen _GridPen;
        private SolidBrush _StrBrush;
        private Font _Font;
        private float _LabelDir;

        /// <summary>
        /// Raster starts at 0, so TicsOk is false until SetRaster or AutoRaster stores a positive
        /// step.
        /// </summary>
        public GSPTic()
            : base()
        {
            this._Pen = null;
            this._Raster = 0f;
            this._AutoRaster = 0;
            this._TicLen = 2f;
            this._GridDis = 0f;
            this._LabelEach = 0;
            this._LabelOfs = -1f;
            this._NachKomma = -1;
            this._RemTraZ = true;
            this._StrBrush = null;
            this._Font = null;
            this._LabelDir = 0f;
        }

        /// <summary>
        /// Checks only the raster; the pen is tested separately by PenOk and by Tics.
        /// </summary>
        public bool TicsOk()
        {
            return this._Raster > 0f;
        }

        public bool PenOk()
        {
            return this._Pen != null;
        }

        public float Raster()
        {
            return this._Raster;
        }

        public float Length()
        {
            return this._TicLen;
        }

        public float GridDis()
        {
            return this._GridDis;
        }

        public Pen GridPen()
        {
            return this._GridPen;
        }

        public int LabelEach()
        {
            return this._LabelEach;
        }

        public float LabelOfs()
        {
            return this._LabelOfs;
        }

        public bool RemTraZ()
        {
            return this._RemTraZ;
        }

        /// <summary>
        /// Returns the pen set by SetPen, or the pool's default pen when none was set, so drawing
        /// code always gets a pen even though PenOk may be false.
        /// </summary>
        public Pen GetPen()
        {
            Pen pen = this._Pen;
            if (pen == null)
            {
                pen = Module1.GetPns().GetPen();
            }
            return pen;
        }

        /// <summary>
        /// Falls back to the default font from the font pool when SetStrAtt stored null.
        /// </summary>
        public Font GetFont()
        {
            Font font = this._Font;
            if (font == null)
            {
                font = Module1.GetFnts().GetDefFont();
            }
            return font;
        }

        /// <summary>
        /// Falls back to the black brush from the brush pool when SetStrAtt stored null.
        /// </summary>
        public SolidBrush GetBrush()
        {
            SolidBrush strBrush = this._StrBrush;
            if (strBrush == null)
            {
                strBrush = Module1.GetBrshs().GetBlackBrush();
            }
            return strBrush;
        }

        /// <summary>
        /// Only stores the interval count; the raster is recomputed when AutoRaster is called with
        /// a model range width.
        /// </summary>
        public void SetAutoRaster(int aur)
        {
            this._AutoRaster = aur;
        }

        public void SetRaster(float ras)
        {
            this._Raster = ras;
        }

        /// <summary>
        /// Reads the byte pointer stored at offset 0x10 inside the KString block, wraps it as a
        /// GSysString and looks the pen up by that name; if the lookup yields null, tics count as
        /// not drawable.
        /// </summary>
        public unsafe void SetPen(KString* pen)
        {
            byte* ptrRef = (byte*)*((int*)(((uint)pen) + 0x10));
            this._Pen = Module1.GetPns().GetPenOrNil(new GSysString(ptrRef));
        }

        public void SetLen(float len)
        {
            this._TicLen = len;
        }

        public void SetEach(int each)
        {
            this._LabelEach = each;
        }

        /// <summary>
        /// Stores the grid distance and looks up the grid pen the same way SetPen does, through the
        /// pointer at offset 0x10 of the KString block.
        /// </summary>
        public unsafe void SetGrid(float dis, KString* pen)
        {
            this._GridDis = dis;
            byte* ptrRef = (byte*)*((int*)(((uint)pen) + 0x10));
            this._GridPen = Module1.GetPns().GetPenOrNil(new GSysString(ptrRef));
        }

        /// <summary>
        /// Counts the tic positions from FirstM to LastM at the current raster, returning -1 when
        /// the raster is not positive, no pen is set, or FirstM lies outside the model range. The
        /// range test follows the axis direction: [m1,m2] when m2 &gt; m1, otherwise [m2,m1].
        /// </summary>
        public int Tics(float m1, float m2)
        {
            float first;
            float raster = this._Raster;
            int count = -1;
            if (raster > 0f)
            {
                if (this._Pen != null)
                {
                    first = this.FirstM(m1, m2);
                    float last = this.LastM(m1, m2);
                    if (m2 > m1)
                    {
                        if ((first >= m1) && (first <= m2))
                        {
                            // Abs keeps the span positive on descending ranges; rounding absorbs
                            // float error, so first 0, last 10 and raster 2.5 give 4 steps and 5
                            // tics even if the quotient is 3.9999.
                            float span = Convert.ToSingle(Math.Abs((double)(first - last)));
                            count = Module1.RoundToInt((double)span / (double)this._Raster) + 1;
                        }
                    }
                    else if ((first <= m1) && (first >= m2))
                    {
                        float span = Convert.ToSingle(Math.Abs((double)(first - last)));
                        count = Module1.RoundToInt((double)span / (double)this._Raster) + 1;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Derives the raster from the model width: with dm -7 and 5 intervals the raw step is 1.4
        /// (the sign of dm is ignored), which OnGrid12255 then rounds upward with R8GridCtrl.Up.
        /// </summary>
        public void AutoRaster(float dm)
        {
            int intervals = this._AutoRaster;
            if (intervals > 0)
            {
                double step = Math.Abs(dm) / ((double)((float)intervals));
                this._Raster = Convert.ToSingle(Module1.OnGrid12255(step, R8GridCtrl.Up));
            }
        }

        /// <summary>
        /// Either argument may be null; the getters then fall back to the pool defaults.
        /// </summary>
        public void SetStrAtt(Font font, SolidBrush brush)
        {
            this._Font = font;
            this._StrBrush = brush;
        }

        /// <summary>
        /// Non-positive decimal counts are clamped to 0, so nkm -3 stores 0 and nkm 2 stores 2; the
        /// other three values are stored unchanged.
        /// </summary>
        public void SetLabel(int nkm, bool rtz, float ofs, float phi)
        {
            int decimals;
            if (nkm > 0)
            {
                decimals = nkm;
            }
            else
            {
                decimals = 0;
            }
            this._NachKomma = decimals;
            this._RemTraZ = rtz;
            this._LabelOfs = ofs;
            this._LabelDir = phi;
        }
    }
 
    /// <summary>
    /// One plot axis: model range m1..m2, pixel range p1..p2, reversal sign _Rev, axis pen and tic
    /// orders 1 to 3, each of which stays null until NewTics creates it.
    /// </summary>
    public class GSPPlotAxis
    {
        protected enum ScaleMode
        {
            Lin,
            Log
        }
        protected GSPTic _Tics1;
        protected GSPTic _Tics2;
        protected GSPTic _Tics3;
        protected float _m1;
        protected float _m2;
        protected float _p1;
        protected float _p2;
        /// <summary>
        /// +1 for an ascending model range, -1 for a descending one; set by SetM and SetRev.
        /// </summary>
        protected float _Rev;
        /// <summary>
        /// When false, SetM sorts the model range ascending, and SetRev sets it from its er
        /// argument.
        /// </summary>
        protected bool _AllowRev;
        /// <summary>
        /// Set from the result of the most recent SetM; a rejected range clears it even if an
        /// earlier one was accepted.
        /// </summary>
        protected bool _MScaleOk;
        protected bool _PScaleOk;
        protected float _MUnitsFac;
        protected float _MUnitsXOfs;
        protected float _MUnitsYOfs;
        protected GSPPlotAxis.ScaleMode _ScaleMode;
        protected Pen _Pen;

        /// <summary>
        /// The axis pen is looked up by the name "1" from the pen pool; the ranges start at 0 with
        /// both scale flags false, so mapping must wait until SetM and SetP succeed.
        /// </summary>
        public GSPPlotAxis()
            : base()
        {
            this._ScaleMode = GSPPlotAxis.ScaleMode.Lin;
            this._Pen = Module1.GetPns().GetPenOrNil(new GSysString("1"));
            this._MScaleOk = false;
            this._PScaleOk = false;
            this._AllowRev = true;
            this._MUnitsFac = 1f;
            this._MUnitsXOfs = 0f;
            this._MUnitsYOfs = 0f;
            this._p1 = 0f;
            this._m1 = 0f;
            this._p2 = 0f;
            this._m2 = 0f;
            this._Rev = 1f;
            GSPTic tics = null;
            this._Tics1 = tics;
            GSPTic tics2 = null;
            this._Tics2 = tics2;
            GSPTic tics3 = null;
            this._Tics3 = tics3;
        }

        public float GetM1()
        {
            return this._m1;
        }

        public float GetM2()
        {
            return this._m2;
        }

        public float P1()
        {
            return this._p1;
        }

        public float P2()
        {
            return this._p2;
        }

        public float Rev()
        {
            return this._Rev;
        }

        public bool IsRev()
        {
            return (this._Rev < 0f);
        }

        /// <summary>
        /// Inclusive test that uses _Rev to choose the bounds: with m1 10, m2 0 and _Rev -1, the
        /// value 5 is inside and 11 is not.
        /// </summary>
        public bool IsInMScale(float m)
        {
            bool inScale;
            if (!(this._Rev < 0f))
            {
                inScale = (m >= this._m1) && (m <= this._m2);
            }
            else
            {
                inScale = (m >= this._m2) && (m <= this._m1);
            }
            return inScale;
        }

        public float PMid()
        {
            return Convert.ToSingle(((double)(this._p2 + this._p1)) * 0.5);
        }

        /// <summary>
        /// Signed pixel width, negative when p2 &lt; p1; PW returns the absolute value.
        /// </summary>
        public virtual float DP()
        {
            return (this._p2 - this._p1);
        }

        public float PW()
        {
            return Convert.ToSingle(Math.Abs((double)(this._p2 - this._p1)));
        }

        public float MMid()
        {
            return Convert.ToSingle(((double)(this._m2 + this._m1)) * 0.5);
        }

        /// <summary>
        /// Signed model width, negative on a reversed axis; MW returns the absolute value.
        /// </summary>
        public float DM()
        {
            return (this._m2 - this._m1);
        }

        public float MW()
        {
            return Convert.ToSingle(Math.Abs((double)(this._m2 - this._m1)));
        }

        /// <summary>
        /// Only replaces the axis pen by name; the drawing itself is done by the Graphics overloads
        /// in the X and Y axis classes.
        /// </summary>
        public void DrawAxis(GSysString pen)
        {
            this._Pen = Module1.GetPns().GetPenOrNil(pen);
        }

        /// <summary>
        /// Empty virtual hook that subclasses may override.
        /// </summary>
        public virtual void DrawBar(Graphics gc)
        {
        }

        /// <summary>
        /// True only when the latest SetP and the latest SetM both passed their minimum-width test.
        /// </summary>
        public bool ScaleOk()
        {
            return (this._PScaleOk && this._MScaleOk);
        }

        /// <summary>
        /// Sets label font, brush and label spacing for an existing tic order; unlike the other tic
        /// setters, it does not create a missing order, so calls for an order that has not been
        /// created, or for any ord other than 1 to 3, are ignored.
        /// </summary>
        public unsafe void SetTicLabAtt(int ord, KFontInfo* fi)
        {
            GSPTic tic;
            switch (ord)
            {
                case 1:
                    tic = this._Tics1;
                    break;

                case 2:
                    tic = this._Tics2;
                    break;

                case 3:
                    tic = this._Tics3;
                    break;

                default:
                    tic = null;
                    break;
            }
            if (tic != null)
            {
                // The KFontInfo block is read by fixed offsets: the font name pointer at 0x10, the
                // size as a double at 0x18, the brush name pointer at 0x30 and the label spacing
                // int at 0x34.
                byte* ptrRef1 = (byte*)*((int*)(((uint)fi) + 0x10));
                Font font = Module1.GetFnts().GetFontOrNil(new GSysString(ptrRef1), (float)*((double*)(((uint)fi) + 0x18)));
                byte* ptrRef = (byte*)*((int*)(((uint)fi) + 0x30));
                tic.SetStrAtt(font, Module1.GetBrshs().GetBrushOrNil(new GSysString(ptrRef)));
                tic.SetEach(*((int*)(((uint)fi) + 0x34)));
            }
        }

        /// <summary>
        /// Creates the tic order on first use and then sets raster, pen, length and auto-raster
        /// count; ord must be 1, 2 or 3, because NewTics returns null for any other value.
        /// </summary>
        public unsafe void SetTicAtt(int ord, float ras, KString* pen, float len, int aur)
        {
            GSPTic tic;
            switch (ord)
            {
                case 1:
                    tic = this._Tics1;
                    break;

                case 2:
                    tic = this._Tics2;
                    break;

                case 3:
                    tic = this._Tics3;
                    break;

                default:
                    tic = null;
                    break;
            }
            if (tic == null)
            {
                tic = this.NewTics(ord);
            }
            tic.SetRaster(ras);
            tic.SetPen(pen);
            tic.SetLen(len);
            tic.SetAutoRaster(aur);
        }

        /// <summary>
        /// Creates the tic order if needed, then stores the label format; ord must be 1 to 3, as in
        /// SetTicAtt.
        /// </summary>
        public void SetTicLab(int ord, int nkm, bool rtz, float ofs, float phi)
        {
            GSPTic tic;
            switch (ord)
            {
                case 1:
                    tic = this._Tics1;
                    break;

                case 2:
                    tic = this._Tics2;
                    break;

                case 3:
                    tic = this._Tics3;
                    break;

                default:
                    tic = null;
                    break;
            }
            GSPTic tics = tic;
            if (tic == null)
            {
                tics = this.NewTics(ord);
            }
            tics.SetLabel(nkm, rtz, ofs, phi);
        }

        /// <summary>
        /// Creates the tic order if needed, then stores the grid distance and pen; ord must be 1 to
        /// 3.
        /// </summary>
        public unsafe void SetTicGrid(int ord, float dis, KString* pen)
        {
            GSPTic tic;
            switch (ord)
            {
                case 1:
                    tic = this._Tics1;
                    break;

                case 2:
                    tic = this._Tics2;
                    break;

                case 3:
                    tic = this._Tics3;
                    break;

                default:
                    tic = null;
                    break;
            }
            GSPTic tics = tic;
            if (tic == null)
            {
                tics = this.NewTics(ord);
            }
            tics.SetGrid(dis, pen);
        }

        /// <summary>
        /// Mode 0 selects Lin; any other value, including negative ones, selects Log.
        /// </summary>
        public void SetScaleMode(int mod)
        {
            GSPPlotAxis.ScaleMode mode;
            if (mod == 0)
            {
                mode = GSPPlotAxis.ScaleMode.Lin;
            }
            else
            {
                mode = GSPPlotAxis.ScaleMode.Log;
            }
            this._ScaleMode = mode;
        }

        public void SetPen(Pen pen)
        {
            this._Pen = pen;
        }

        /// <summary>
        /// Accepts the pixel range only when its width is greater than Module1.aadx; a rejected
        /// call keeps the old p1 and p2 but clears _PScaleOk. The order is kept as given, so p2
        /// &lt; p1 is allowed.
        /// </summary>
        public bool SetP(float p1, float p2)
        {
            byte ok;
            int wide;
            if (Math.Abs((float)(p1 - p2)) > Module1.aadx)
            {
                wide = 1;
            }
            else
            {
                wide = 0;
            }
            ok = Convert.ToByte(wide);
            this._PScaleOk = ok != 0;
            if (ok != 0)
            {
                this._p1 = p1;
                this._p2 = p2;
            }
            return ok != 0;
        }

        /// <summary>
        /// er 0 forbids reversal: the model range is sorted ascending and _Rev becomes 1. Otherwise
        /// mr 1 forces ascending (m1 10, m2 0 becomes 0, 10 with _Rev 1), mr 2 forces descending
        /// with _Rev -1, and any other mr leaves the range as it is. SetM overwrites the range, so
        /// the reordering holds only when this runs after SetM, while _AllowRev also affects later
        /// SetM calls.
        /// </summary>
        public void SetRev(int er, int mr)
        {
            int allowRev;
            if (er == 0)
            {
                allowRev = 0;
            }
            else
            {
                allowRev = 1;
            }
            byte allow = Convert.ToByte(allowRev);
            this._AllowRev = allow != 0;
            if (allow != 0)
            {
                if (mr == 1)
                {
                    if (this._m1 > this._m2)
                    {
                        float swap = this._m1;
                        this._m1 = this._m2;
                        this._m2 = swap;
                        this._Rev = 1f;
                    }
                }
                else if (((mr == 2) && (this._m1 < this._m2)))
                {
                    float swap = this._m1;
                    this._m1 = this._m2;
                    this._m2 = swap;
                    this._Rev = -1f;
                }
            }
            else
            {
                if (this._m1 > this._m2)
                {
                    float swap = this._m1;
                    this._m1 = this._m2;
                    this._m2 = swap;
                }
                this._Rev = 1f;
            }
        }

        /// <summary>
        /// Applies the same width test as SetP. With reversal allowed, SetM(5, 1) stores m1 5, m2 1
        /// and _Rev -1; without it, the range becomes m1 1, m2 5 with _Rev 1. A rejected call keeps
        /// the old range and sign but clears _MScaleOk.
        /// </summary>
        public bool SetM(float m1, float m2)
        {
            byte ok;
            int wide;
            float lower;
            float upper;
            float rev;
            float span = Math.Abs((float)(m1 - m2));
            if (span > Module1.aadx)
            {
                wide = 1;
            }
            else
            {
                wide = 0;
            }
            ok = Convert.ToByte(wide);
            this._MScaleOk = ok != 0;
            if (ok != 0)
            {
                if (this._AllowRev)
                {
                    this._m1 = m1;
                    this._m2 = m2;
                    if (m2 > m1)
                    {
                        rev = 1f;
                    }
                    else
                    {
                        rev = -1f;
                    }
                    this._Rev = rev;
                }
                else
                {
                    this._Rev = 1f;
                    if (m1 < m2)
                    {
                        lower = m1;
                    }
                    else
                    {
                        lower = m2;
                    }
                    this._m1 = lower;
                    if (m1 > m2)
                    {
                        upper = m1;
                    }
                    else
                    {
                        upper = m2;
                    }
                    this._m2 = upper;
                }
            }
            return ok != 0;
        }

        /// <summary>
        /// Returns null both for an ord outside 1 to 3 and for an order that has not been created
        /// yet.
        /// </summary>
        public GSPTic Order(int ord)
        {
            switch (ord)
            {
                case 1:
                    return this._Tics1;

                case 2:
                    return this._Tics2;

                case 3:
                    return this._Tics3;
            }
            return null;
        }

        /// <summary>
        /// Always replaces the slot with a fresh GSPTic that has default settings, discarding any
        /// earlier one; the setters in this class call it only when the slot is null.
        /// </summary>
        public GSPTic NewTics(int ord)
        {
            switch (ord)
            {
                case 1:
                {
                    GSPTic tics = new GSPTic();
                    this._Tics1 = tics;
                    return tics;
                }
                case 2:
                {
                    GSPTic tics2 = new GSPTic();
                    this._Tics2 = tics2;
                    return tics2;
                }
                case 3:
                {
                    GSPTic tics3 = new GSPTic();
                    this._Tics3 = tics3;
                    return tics3;
                }
            }
            return null;
        }

        /// <summary>
        /// Always returns false and does not read the label.
        /// </summary>
        public unsafe bool UnitsLabel(KString* label)
        {
            return false;
        }
    }

    /// <summary>
    /// Linear axis: p = p1 + (m - m1) * (p2 - p1) / (m2 - m1). With model 0..10 and pixels
    /// 100..300, the model value 2.5 maps to 150. The ratio uses floating-point division, so with
    /// an unset range (m1 = m2 = 0) the results are infinite or NaN instead of raising an
    /// exception; callers check ScaleOk first, as DrawAxes does.
    /// </summary>
    public class GSPLinAxis : GSPPlotAxis
    {
        public GSPLinAxis()
            : base()
        {
        }

        /// <summary>
        /// The pixel-per-model ratio is narrowed to float before it is multiplied by the double
        /// offset, and the result is converted to float.
        /// </summary>
        public virtual float P(double m)
        {
            return Convert.ToSingle(((float)(((double)(this._p2 - this._p1)) / ((double)(this._m2 - this._m1)))) * (m - this._m1) + this._p1);
        }

        /// <summary>
        /// Inverse of P: with the example scale, pixel 150 gives 100 + ... back to model 2.5,
        /// computed as m1 + (p - p1) / ratio.
        /// </summary>
        public virtual float M(double p)
        {
            return Convert.ToSingle(((p - this._p1) / ((float)(((double)(this._p2 - this._p1)) / ((double)(this._m2 - this._m1))))) + this._m1);
        }

        /// <summary>
        /// Pixel length of a model distance regardless of direction: with a ratio of 20 pixels per
        /// unit, dm -1 gives 20.
        /// </summary>
        public float PDis(double dm)
        {
            return Convert.ToSingle(Math.Abs(((float)(((double)(this._p2 - this._p1)) / ((double)(this._m2 - this._m1)))) * dm));
        }

        protected float DpDivByDm()
        {
            return Convert.ToSingle(((double)(this._p2 - this._p1)) / ((double)(this._m2 - this._m1)));
        }
    }

    public partial class GSPPlotXAxis : GSPLinAxis
    {
        /// <summary>
        /// Draws the X axis as a horizontal line from p1 to p2 at pixel row ypa; nothing is drawn
        /// when the axis pen is null.
        /// </summary>
        public void DrawAxis(Graphics gc, float ypa)
        {
            float p2 = _p2;
            Pen pen = this._Pen;
            if (pen != null)
            {
                float p1 = _p1;
                gc.DrawLine(pen, p1, ypa, p2, ypa);
            }
        }
    }

    public partial class GSPPlotYAxis : GSPLinAxis
    {
        /// <summary>
        /// Draws the Y axis as a vertical line from p1 to p2 at pixel column xpa; nothing is drawn
        /// when the axis pen is null.
        /// </summary>
        public void DrawAxis(Graphics gc, float xpa)
        {
            float p2 = _p2;
            Pen pen = this._Pen;
            if (pen != null)
            {
                float p1 = _p1;
                gc.DrawLine(pen, xpa, p1, xpa, p2);
            }
        }
    }

    /// <summary>
    /// Axis-independent plot layer: each per-axis call is routed through the abstract indexer to
    /// the concrete axis object. _YOfXAxis and _XOfYAxis are model coordinates on the other axis
    /// where each axis is placed, and DrawAxes converts them to pixels.
    /// </summary>
    public abstract class GSPBasePlot
    {
        protected float _YOfXAxis;
        protected float _XOfYAxis;
        protected bool _AutoScaleX;
        protected bool _AutoScaleY;
        protected bool _XScaleFixed;
        protected bool _YScaleFixed;
        /// <summary>
        /// Begin and end ids of a section mark; GetSecMark treats a begin id of 0 or less as no
        /// mark.
        /// </summary>
        protected int _SecMarkB;
        protected int _SecMarkE;

        public enum Ax
        {
            Xax,
            Yax
        }

        /// <summary>
        /// Subclasses map Xax and Yax to their axis objects; all of the forwarding methods below
        /// depend on it.
        /// </summary>
        [IndexerName("Axis")]
        protected abstract GSPPlotAxis this[GSPBasePlot.Ax ax] { get; }

        public GSPBasePlot()
            : base()
        {
            this._YOfXAxis = 0f;
            this._AutoScaleX = false;
            this._XOfYAxis = 0f;
            this._AutoScaleY = false;
            this._XScaleFixed = false;
            this._YScaleFixed = false;
        }

        public float PMid(GSPBasePlot.Ax a)
        {
            return this[a].PMid();
        }

        public float XPMid()
        {
            return this[GSPBasePlot.Ax.Xax].PMid();
        }

        public float YPMid()
        {
            return this[GSPBasePlot.Ax.Yax].PMid();
        }

        public float MDM(GSPBasePlot.Ax a)
        {
            return this[a].DM();
        }

        public float XDM()
        {
            return this[GSPBasePlot.Ax.Xax].DM();
        }

        public float YDM()
        {
            return this[GSPBasePlot.Ax.Yax].DM();
        }

        public void SetScaleMode(GSPBasePlot.Ax a, int mod)
        {
            this[a].SetScaleMode(mod);
        }

        /// <summary>
        /// Sets the axis pen by the name read through the pointer at offset 0x10 of the KString,
        /// then applies the reversal rules of SetRev to the current model range.
        /// </summary>
        public unsafe void SetAxisAtt(GSPBasePlot.Ax a, KString* pn, int er, int mr)
        {
            byte* ptrRef = (byte*)*((int*)(((uint)pn) + 0x10));
            this[a].SetPen(Module1.GetPns().GetPenOrNil(new GSysString(ptrRef)));
            this[a].SetRev(er, mr);
        }

        /// <summary>
        /// Xax stores where the X axis sits in Y model units; Yax stores where the Y axis sits in X
        /// model units.
        /// </summary>
        public void SetAxisPos(GSPBasePlot.Ax a, float p)
        {
            if (a == GSPBasePlot.Ax.Xax)
            {
                this._YOfXAxis = p;
            }
            else
            {
                this._XOfYAxis = p;
            }
        }

        /// <summary>
        /// Forwards to the chosen axis, which creates the tic order if it does not exist yet.
        /// </summary>
        public unsafe void SetTicAtt(GSPBasePlot.Ax a, int o, float ras, KString* pen, float len, int aur)
        {
            this[a].SetTicAtt(o, ras, pen, len, aur);
        }

        /// <summary>
        /// Forwards to the chosen axis; there, tic orders that have not been created are skipped.
        /// </summary>
        public unsafe void SetTicLabAtt(GSPBasePlot.Ax a, int o, KFontInfo* fi)
        {
            this[a].SetTicLabAtt(o, fi);
        }

        public void SetTicLab(GSPBasePlot.Ax a, int o, int nkm, bool rtz, float ofs, float phi)
        {
            this[a].SetTicLab(o, nkm, rtz, ofs, phi);
        }

        public unsafe void SetTicGrid(GSPBasePlot.Ax a, int o, float dis, KString* pen)
        {
            this[a].SetTicGrid(o, dis, pen);
        }

        public void FloatScales()
        {
            this._XScaleFixed = false;
            this._YScaleFixed = false;
        }

        public void FixXScale(bool yes)
        {
            this._XScaleFixed = yes;
        }

        public void FixYScale(bool yes)
        {
            this._YScaleFixed = yes;
        }

        public void SetSecMark(int bgnid, int endid)
        {
            this._SecMarkB = bgnid;
            this._SecMarkE = endid;
        }

        /// <summary>
        /// Both pointers must be writable; the ids are copied out, and the result is true only when
        /// the begin id is positive.
        /// </summary>
        public unsafe bool GetSecMark(int* bgnid, int* endid)
        {
            *bgnid = this._SecMarkB;
            *endid = this._SecMarkE;
            return (*((int*)bgnid) > 0);
        }

        public void SetYOfXAx(float y)
        {
            this._YOfXAxis = y;
        }

        public void SetXOfYAx(float x)
        {
            this._XOfYAxis = x;
        }

        /// <summary>
        /// Only records the flag for the chosen axis; any value other than Xax counts as Y.
        /// </summary>
        protected void SetAutoScale(GSPBasePlot.Ax a, bool @as)
        {
            if (a == GSPBasePlot.Ax.Xax)
            {
                this._AutoScaleX = @as;
            }
            else
            {
                this._AutoScaleY = @as;
            }
        }

        /// <summary>
        /// Implementations return whether the axis accepted the range, so callers can tell whether
        /// ScaleOk changed.
        /// </summary>
        public abstract bool SetM1M2(GSPBasePlot.Ax a, float m1, float m2);
        public abstract bool SetP1P2(GSPBasePlot.Ax a, float m1, float m2);
    }

    /// <summary>
    /// Concrete plot with two linear axes; the constructor creates both axes but leaves _Lines
    /// null.
    /// </summary>
    public class GSPLinPlot : GSPBasePlot
    {
        public GSPPlotXAxis _XAxis;
        public GSPPlotYAxis _YAxis;
        public SortedList _Lines;

        public GSPLinPlot()
            : base()
        {
            this._XAxis = new GSPPlotXAxis();
            this._YAxis = new GSPPlotYAxis();
        }

        public override bool SetM1M2(GSPBasePlot.Ax a, float m1, float m2)
        {
            return this[a].SetM(m1, m2);
        }

        public override bool SetP1P2(GSPBasePlot.Ax a, float m1, float m2)
        {
            return this[a].SetP(m1, m2);
        }

        /// <summary>
        /// Converts in place the doubles at byte offsets 8 and 16 of the K3DP block from model to
        /// pixel coordinates through the X and Y axes, and sets the double at offset 24 to 0. The
        /// pixel values pass through float, so precision beyond float is lost.
        /// </summary>
        public unsafe void P(K3DP* p)
        {
            *((double*)(((byte*)p) + 8)) = this._XAxis.P(*((double*)(((byte*)p) + 8)));

            *((double*)(((byte*)p) + 16)) = this._YAxis.P(*((double*)(((byte*)p) + 16)));

            *((double*)(((byte*)p) + 24)) = 0.0;
        }

        /// <summary>
        /// Runs only when both axes are scaled. The stored crossing positions are turned into
        /// pixels on the opposite axis, and each axis's tics are drawn with the other axis's pixel
        /// range and its crossing model value. Tics and labels are drawn before the axis lines, so
        /// the lines are painted over them.
        /// </summary>
        public void DrawAxes(Graphics gc)
        {
            if (this._XAxis.ScaleOk() && this._YAxis.ScaleOk())
            {
                float yOfXAxisP = this._YAxis.P(this._YOfXAxis);
                float xOfYAxisP = this._XAxis.P(this._XOfYAxis);
                GSPPlotYAxis axis = this._YAxis;
                float p1 = axis.P1();
                float p2 = axis.P2();
                this._XAxis.DrawAndLabelTics(gc, yOfXAxisP, this._XOfYAxis, p1, p2);
                GSPPlotXAxis axis2 = this._XAxis;
                p1 = axis2.P1();
                p2 = axis2.P2();
                this._YAxis.DrawAndLabelTics(gc, xOfYAxisP, this._YOfXAxis, p1, p2);
                this._XAxis.DrawAxis(gc, yOfXAxisP);
                this._YAxis.DrawAxis(gc, xOfYAxisP);
            }
        }

        /// <summary>
        /// Maps both endpoints from model to pixel coordinates before drawing, so the line follows
        /// axis reversal and the pixel direction.
        /// </summary>
        public void DrawLine(Graphics gc, Pen pen, double x1, double y1, double x2, double y2)
        {
            float px1 = this._XAxis.P(x1);
            float py1 = this._YAxis.P(y1);
            float px2 = this._XAxis.P(x2);
            float py2 = this._YAxis.P(y2);
            gc.DrawLine(pen, px1, py1, px2, py2);
        }

        /// <summary>
        /// Draws a0 + a1*t + a2*t*t as n straight segments for t from v to v + n*delta; with
        /// swapxy, t is the y value and the result is x. a must point to at least three doubles.
        /// With v 0, delta 0.5 and n 4, the segments join t = 0, 0.5, 1, 1.5 and 2, and n 0 draws
        /// nothing.
        /// </summary>
        public unsafe void DrawParabelArc(Graphics gc, Pen pen, double* a, double v, double delta, uint n, bool swapxy)
        {
            double x;
            uint i;
            double y;
            if (swapxy)
            {
                y = v;
                x = ((a[1] * v) + a[0]) + ((v * a[2]) * v);
                i = 1;
                if (1 <= n)
                {
                    do
                    {
                        // Each sample is computed from i*delta rather than by adding delta
                        // repeatedly, so rounding error does not build up along the arc.
                        double y2 = ((i * delta) + v);
                        double x2 = ((a[1] * y2) + a[0]) + ((y2 * a[2]) * y2);
                        this.DrawLine(gc, pen, x, y, x2, y2);
                        x = x2;
                        y = y2;
                        i = (i & uint.MaxValue) + 1;
                    }
                    while (i <= n);
                }
            }
            else
            {
                x = v;
                y = ((a[1] * v) + a[0]) + ((v * a[2]) * v);
                i = 1;
                if (1 <= n)
                {
                    do
                    {
                        double x2 = ((i * delta) + v);
                        double y2 = ((a[1] * x2) + a[0]) + ((x2 * a[2]) * x2);
                        this.DrawLine(gc, pen, x, y, x2, y2);
                        x = x2;
                        y = y2;
                        i = (i & uint.MaxValue) + 1;
                    }
                    while (i <= n);
                }
            }
        }

        /// <summary>
        /// Converts a fraction pos from 0 to 1 along axis axc into a model value: with m1 0, m2 10
        /// and pos 0.25 the result is 2.5. On a reversed axis the offset is subtracted from m2.
        /// Values of pos outside 0..1 are ignored.
        /// </summary>
        private void NewAxisPos(GSPBasePlot.Ax axc, float pos)
        {
            if ((pos >= 0f) && (pos <= 1f))
            {
                float m1 = this[axc].GetM1();
                float m2 = this[axc].GetM2();
                float offset = Convert.ToSingle(((double)Math.Abs((float)(m2 - m1)))*((double)pos));
                float crossing = this[axc].IsRev() ? Convert.ToSingle(m2 - offset) : Convert.ToSingle(offset + m1);
                // For axc Xax the result goes to _YOfXAxis; for Yax it goes to _XOfYAxis.
                if (axc != GSPBasePlot.Ax.Yax)
                {
                    this._YOfXAxis = crossing;
                }
                else
                {
                    this._XOfYAxis = crossing;
                }
            }
        }

        private bool ScaleOk()
        {
            return (this._XAxis.ScaleOk() && this._YAxis.ScaleOk());
        }

        /// <summary>
        /// Yax returns the Y axis; every other value, Xax included, returns the X axis.
        /// </summary>
        [IndexerName("Axis")]
        protected override GSPPlotAxis this[GSPBasePlot.Ax ax]
        {
            get
            {
                return ((ax == GSPBasePlot.Ax.Yax) ? (GSPPlotAxis)_YAxis : _XAxis);
            }
        }
    }

    public partial class GQTableObjDialogPage : GQDialogPage
    {
        /// <summary>
        /// Host that receives the focus-transfer action in OnClick; when it is null, the click
        /// skips that step.
        /// </summary>
        private IMenuItemActionTarget _HostTablePage;
        /// <summary>
        /// Together with _DialogActive and _DataSaveEnabled, decides whether OnDscObjChanged saves
        /// bound data before it switches objects.
        /// </summary>
        private bool _DataSaved;
        private bool _DataSaveEnabled;
        private bool _DialogActive;
        /// <summary>
        /// Delegate list behind the DscObjChanged event, kept by the synchronized add and remove
        /// accessors.
        /// </summary>
        private DscObjChangedEventHandler _DscObjChanged;

        /// <summary>
        /// If InitInst throws, the finally block disposes the base before the exception leaves the
        /// constructor.
        /// </summary>
        public GQTableObjDialogPage()
            : base()
        {
            bool initialized = false;
            try
            {
                this.InitInst();
                initialized = true;
            }
            finally
            {
                if (!initialized)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Same guarded initialization as the parameterless constructor, after the base has been
        /// built from xmls.
        /// </summary>
        public GQTableObjDialogPage(string xmls)
            : base(xmls)
        {
            bool initialized = false;
            try
            {
                this.InitInst();
                initialized = true;
            }
            finally
            {
                if (!initialized)
                {
                    base.Dispose(true);
                }
            }
        }

        public GQDscData ActiveTblObj
        {
            get
            {
                return this._ActiveTblObj;
            }
        }

        public virtual IMenuItemActionTarget HostTablePage
        {
            set
            {
                this._HostTablePage = value;
            }
        }

        /// <summary>
        /// Adds the dispatcher's handler to this page's own event, so that objects this page
        /// announces reach the dispatcher; InitInst already subscribes the page to the dispatcher.
        /// Each call adds one more copy of the handler.
        /// </summary>
        public void DBsDoubleLinkDscObjChanged()
        {
            this.DscObjChanged += new DscObjChangedEventHandler(Module1.GetDBsEvntDispatcher().OnDscObjChanged);
        }

        /// <summary>
        /// Both accessors lock on the instance, so concurrent subscribers cannot lose each other's
        /// updates to the combined delegate.
        /// </summary>
        public event DscObjChangedEventHandler DscObjChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._DscObjChanged = (DscObjChangedEventHandler)Delegate.Combine(this._DscObjChanged, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._DscObjChanged = (DscObjChangedEventHandler)Delegate.Remove(this._DscObjChanged, value);
            }
        }

        /// <summary>
        /// Copies the delegate into a local before testing it, so a removal on another thread
        /// between the test and the call cannot leave a null handler to invoke.
        /// </summary>
        [SpecialName]
        protected void raise_DscObjChanged(object value0, DscObjChangedEventArgs value1)
        {
            DscObjChangedEventHandler handler = this._DscObjChanged;
            if (handler != null)
            {
                handler(value0, value1);
            }
        }

        /// <summary>
        /// A disabled page that is the top page is re-enabled first. An enabled page ignores events
        /// that carry its own PId, which keeps its own announcements from coming back to it. For
        /// other events it saves pending bound data once before handling the new object. A page
        /// that stays disabled only records the object in _NewTblObj, for OnPageSelected to handle.
        /// </summary>
        public void OnDscObjChanged(object sender, DscObjChangedEventArgs ea)
        {
            if ((!base.Enabled && base.IsTopPage))
            {
                base.SetEnable(true);
            }
            if (base.Enabled)
            {
                if (ea.NotSamePId(base.PId))
                {
                    // The save runs only while the dialog is active and data is both unsaved and
                    // enabled for saving; the two flags are then reset so the same edits are not
                    // saved again.
                    if ((this._DialogActive && (!this._DataSaved && this._DataSaveEnabled)))
                    {
                        this.SaveBoundData();
                        this._DataSaved = true;
                        this._DataSaveEnabled = false;
                    }
                    this.HandleDscObjChanged(ea.DscObj as GQTblObj);
                }
            }
            else
            {
                this._DialogActive = false;
                this._ActiveTblObj = null;
                this._NewTblObj = ea.DscObj as GQTblObj;
            }
        }

        /// <summary>
        /// Drops any pending object and makes the page handle null as its current object.
        /// </summary>
        public void InvalidateActiveObj()
        {
            this._NewTblObj = null;
            this.HandleDscObjChanged(null);
        }

        /// <summary>
        /// Unsubscribes from the dispatcher before base cleanup, so the dispatcher no longer calls
        /// into a deleted page.
        /// </summary>
        public override void BeforeDeletePage()
        {
            this.RemoveDelegates();
            base.BeforeDeletePage();
        }

        /// <summary>
        /// Takes the object recorded while the page was disabled and clears the field before
        /// handling it, so it is handled only once.
        /// </summary>
        public override void OnPageSelected()
        {
            GQTblObj newTblObj = this._NewTblObj;
            this._NewTblObj = null;
            this.HandleDscObjChanged(newTblObj);
        }

        /// <summary>
        /// After a successful base update on the focus page, handles the current object again and
        /// announces it with this page's PId; OnDscObjChanged on the pages that receive it ignores
        /// events that carry their own PId.
        /// </summary>
        protected override bool ExecUpdateDialog(object s, EventArgs ea)
        {
            bool updated = base.ExecUpdateDialog(s, ea);
            if (updated && this.IsTheFocusPage)
            {
                GQTblObj activeTblObj = this.ActiveTblObj as GQTblObj;
                this.HandleDscObjChanged(activeTblObj);
                this.raise_DscObjChanged(this, new DscObjChangedEventArgs(base.PId, activeTblObj, 0));
            }
            return updated;
        }

        /// <summary>
        /// Asks the host table page to take the focus-transfer action before the page is marked for
        /// update and the base click runs.
        /// </summary>
        protected override void OnClick(EventArgs ea)
        {
            if (this._HostTablePage != null)
            {
                GMenuItemActionInfo info = new GMenuItemActionInfo(MenuItemActionBy.ByUnknown);
                info.ActionId = ActionId.AcIdTransferFocus;
                this._HostTablePage.HandleMenuItemAction(null, info);
            }
            base.MustUpdate();
            base.OnClick(ea);
        }

        /// <summary>
        /// Starts with _DataSaved true and _DataSaveEnabled false, so OnDscObjChanged saves nothing
        /// until other code changes these flags. The dispatcher subscription made here is undone by
        /// RemoveDelegates.
        /// </summary>
        private void InitInst()
        {
            base.Visible = true;
            this._HostTablePage = null;
            this._ActiveTblObj = null;
            this._NewTblObj = null;
            this._DialogActive = false;
            this._DataSaved = true;
            this._DataSaveEnabled = false;
            Module1.GetDBsEvntDispatcher().DscObjChanged += new DscObjChangedEventHandler(this.OnDscObjChanged);
        }

        /// <summary>
        /// Removal works with a new delegate because delegates for the same target and method
        /// compare equal.
        /// </summary>
        private void RemoveDelegates()
        {
            Module1.GetDBsEvntDispatcher().DscObjChanged -= new DscObjChangedEventHandler(this.OnDscObjChanged);
        }

        /// <summary>
        /// Passes the disposing flag through unchanged; the dispatcher subscription is removed in
        /// BeforeDeletePage, not here.
        /// </summary>
        protected override void Dispose(bool a)
        {
            if (a)
            {
                base.Dispose(true);
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
