/*
 * Draws a measured value as a bar against a nominal value with tolerance and warning limits, laid
 * out vertically or horizontally. Property setters only store values and request a repaint.
 * OnPaint then works out the absolute limits, the bar colour and the layout rectangles, and keeps
 * them in fields that the drawing helpers read. Inside a graphics container it sets a transform
 * that maps values to pixels, so DrawBar and DrawLines work in value units in either orientation.
 * After the container ends, ticks, labels, value text, remarks, overtravel arrows and the border
 * are drawn in plain pixels.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CyveRio.DsgControls
{
    /// <summary>
    /// Nearly all drawing state lives in fields. The public properties feed OnPaint, and OnPaint in
    /// turn fills the layout fields that DrawBar, DrawLines and the tick helpers read, so those
    /// helpers only give correct results when called from within a paint.
    /// </summary>
    public class ValueBar : Control
    {
        #region fields

        /// <summary>
        /// The default of 0.03 lies inside the default warn band of ±0.035 (70 % of the ±0.05
        /// tolerance around nominal 0), so a fresh control paints in the in-tolerance colour.
        /// </summary>
        private double _value = 0.03;
        private double _nomValue = 0.0;
        /// <summary>
        /// _tolUpper and _tolLower are offsets from the nominal value, not absolute limits; the
        /// lower one is expected to be negative, as its default shows.
        /// </summary>
        private double _tolUpper = 0.05;
        private double _tolLower = -0.05;
        /// <summary>
        /// These absolute limits are rebuilt by every OnPaint from nominal, tolerances and
        /// _warnValue. SetDrawingColors compares Value against them, so they must be fresh before
        /// it runs.
        /// </summary>
        private double _tolU;
        private double _tolL;
        private double _warnU;
        private double _warnL;
        /// <summary>
        /// In MidBased mode only _maxValue is kept as set; OnPaint overwrites _minValue with its
        /// mirror about the nominal value.
        /// </summary>
        private double _maxValue = 0.2;
        private double _minValue = -0.2;
        /// <summary>
        /// The warn band as a percentage of each tolerance, kept in 1..100 by the WarnValue setter.
        /// At 100 the warn limits coincide with the tolerance limits.
        /// </summary>
        private int _warnValue = 70;
        /// <summary>
        /// The tick spacing in value units, not a tick count. The default of 10 exceeds the default
        /// range of 0.4, so only the bottom tick and the closing top tick appear until it is
        /// lowered.
        /// </summary>
        private double _tickFrequency = 10;
        private Color _tickColor = Color.DarkGray;
        private int _tickLength = 2;
        private TickStyle _tickStyle;
        private TickStyle _textTickStyle;
        private Color drawingColor = Color.SlateGray;
        private Color drawingColorOutWarn = Color.Yellow;
        private Color drawingColorInTol = Color.Green;
        private Color drawingColorOutUpperTol = Color.Red;
        private Color drawingColorOutLowerTol = Color.Red;
        /// <summary>
        /// The colour picked by SetDrawingColors on each paint. The solid brush, the gradient blend
        /// and the overtravel arrows all derive from it.
        /// </summary>
        private Color actColor;
        private Orientation _orientation = Orientation.Vertical;
        /// <summary>
        /// A three-stop blend (dark, light, dark at positions 0, 0.4 and 1), applied across the
        /// width of the bar in gradient mode.
        /// </summary>
        private ColorBlend gradientBlender;
        private Color _borderColor = Color.Black;
        private BorderStyle _borderStyle;
        private DrawingModeBase drawingModeBase = DrawingModeBase.MidBased;
        private DrawingModeGradient drawingModeGradient;
        private bool drawValue = true;
        private string remarks = "";
        private SolidBrush writingBrush;
        private Font writingFont;
        private SolidBrush valueBrush;
        private Font valueFont;
        private SolidBrush remarksBrush;
        private Font remarksFont;
        private Padding barPadding;
        /// <summary>
        /// Set by OnPaint when Value lies above _maxValue or below _minValue. Each flag selects the
        /// arrow drawn at that end of the bar.
        /// </summary>
        private bool upperOvertravel;
        private bool lowerOvertravel;
        /// <summary>
        /// The number of decimals that tick labels are rounded to. This turns binary noise such as
        /// 0.30000000000000004 into 0.3.
        /// </summary>
        const int RDEC = 4;
        #endregion

        #region constructors
        public ValueBar()
        {
            // Number texts are formatted with the invariant culture, so they use '.' as the
            // decimal separator.

            //Set properties
            BackColor = System.Drawing.Color.WhiteSmoke;
            this.Name = "ValueBar";
            this.Size = new System.Drawing.Size(100, 350);

            // A padding change only needs a repaint. A resize also enforces a minimum size in
            // OnResize.
            PaddingChanged += new EventHandler(OnPaddingChanged);
            Resize += new EventHandler(OnResize);

            // The blend is created with three colour slots, which the colour setters and
            // SetDrawingColors write by index 0 to 2.
            gradientBlender = new ColorBlend(3);
            gradientBlender.Positions = new float[] { 0.0f, 0.4f, 1.0f };
            DrawingColor = Color.SlateGray;

            writingBrush = new SolidBrush(Color.Black);
            writingFont = new Font("Arial", 3, FontStyle.Bold);
            valueBrush = new SolidBrush(Color.Black);
            valueFont = new Font("Arial", 10, FontStyle.Bold);
            remarksBrush = new SolidBrush(Color.Black);
            remarksFont = new Font("Arial", 10, FontStyle.Bold);
            
            // UserPaint with AllPaintingInWmPaint and DoubleBuffer makes OnPaint do all drawing
            // into an off-screen buffer. This avoids flicker from the frequent Refresh calls made
            // by the setters.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // Lets the control accept a BackColor whose alpha is below 255.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            Refresh();
        }

        #endregion

        #region properties
        
        /// <summary>
        /// Gradient fills the bar with gradientBlender across its width; Solid fills it with the
        /// single active colour.
        /// </summary>
        public enum DrawingModeGradient
        {
            Gradient,
            Solid
        }

        /// <summary>
        /// ZeroBased fills from _minValue up to Value. MidBased fills between the nominal value and
        /// Value on a range made symmetric around nominal.
        /// </summary>
        public enum DrawingModeBase
        {
            ZeroBased,
            MidBased
        }

        /// <summary>
        /// Gets or sets the text tick style.
        /// </summary>
        [Description("Gets or sets the text tick style."),
        Category("Appearance"),
        DefaultValue(TickStyle.None)]
        public TickStyle TextTickStyle
        {
            get
            {
                return _textTickStyle;
            }
            set
            {
                if (_textTickStyle != value)
                {
                    _textTickStyle = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the tick's color of the control.
        /// </summary>
        [Description("Gets or sets the tick's color of the control."),
        Category("Appearance")]
        public Color TickColor
        {
            get
            {
                return _tickColor;
            }
            set
            {
                if (_tickColor != value)
                {
                    _tickColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value that specifies the delta between ticks drawn on the control.
        /// </summary>
        [Description("Gets or sets a value that specifies the delta between ticks drawn on the control."),
        Category("Appearance"),
        DefaultValue(1)]
        public double TickFrequency
        {
            get
            {
                return _tickFrequency;
            }
            set
            {
                if (_tickFrequency != value)
                {
                    _tickFrequency = value;
                    // Any value below 0.01, including zero and negatives, is raised to 0.01. This
                    // keeps the step count and spacing divisions in the tick helpers away from a
                    // zero divisor.
                    if (_tickFrequency < 0.01)
                    {
                        _tickFrequency = 0.01;
                    }
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the height of tick.
        /// </summary>
        [Description("Gets or sets the height of tick."),
        Category("Appearance"),
        DefaultValue(2)]
        public int TickLength
        {
            get
            {
                return _tickLength;
            }
            set
            {
                if (_tickLength != value)
                {
                    _tickLength = value;
                    // Values below 1 are stored as 1, so the tick strip always has some length.
                    if (_tickLength < 1)
                    {
                        _tickLength = 1;
                    }
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the tick style.
        /// </summary>
        [Description("Gets or sets the tick style."),
        Category("Appearance"),
        DefaultValue(TickStyle.None)]
        public TickStyle TickStyle
        {
            get
            {
                return _tickStyle;
            }
            set
            {
                if (_tickStyle != value)
                {
                    _tickStyle = value;
                    Invalidate();
                }
            }
        }
        
        [Category("Appearance"), Description("Specify if the Value has to draw")]
        public bool DrawValue
        {
            get
            {
                return this.drawValue;
            }
            set
            {
                this.drawValue = value;
                // Refresh repaints at once, unlike the Invalidate used by the tick and border
                // setters.
                this.Refresh();
            }
        }

        [Category("Appearance"), Description("Specify if the warn limits  0-100")]
        public int WarnValue
        {
            get
            {
                return _warnValue;
            }
            set
            {
                // The value is clamped to 0..100, and then 0 is turned into 100. For example, -5
                // becomes 0 and then 100, and 150 becomes 100. A warn band therefore always exists
                // and never exceeds the tolerance.
                int wert = Math.Max(Math.Min(100, value), 0);
                if (wert == 0) wert = 100;
                this._warnValue = wert;
                this.Refresh();
            }
        }

        [Category("Appearance"), Description("Specify how to display the ValueBar (horizontal/vertical)")]
        public Orientation Orientation
        {
            get
            {
                return _orientation;
            }
            set
            {
                if (_orientation != value)
                {
                    _orientation = value;
                    // The field is assigned first, so the Resize raised by ChangeOrientationValues
                    // enforces the minimum size of the new orientation.
                    ChangeOrientationValues();
                    Refresh();
                }
            }
        }

        [Category("Appearance"), Description("Specify how to display the ValueBar (gradient/solid)")]
        public DrawingModeGradient ModeGradient
        {
            get
            {
                return this.drawingModeGradient;
            }
            set
            {
                this.drawingModeGradient = value;
                this.Refresh();
            }
        }

        [Category("Appearance"), Description("Specify he zero Point of ValueBar (midBased/zeroBased)")]
        public DrawingModeBase ModeBase
        {
            get
            {
                return this.drawingModeBase;
            }
            set
            {
                this.drawingModeBase = value;
                this.Refresh();
            }
        }

        [Category("Appearance"), Description("Specify the maximum drawable value on top/(right)")]
        public double ValMaximum
        {
            get
            {
                return this._maxValue;
            }
            set
            {
                this._maxValue = value;
                this.Refresh();
            }
        }

        [Category("Appearance"), Description("Specify the minimum drawable value on bottom/(left) (zeroBased only)")]
        public double ValMinimum
        {
            get
            {
                return this._minValue;
            }
            set
            {
                // In MidBased mode this stored value is replaced at the next paint by the mirror
                // of ValMaximum about the nominal value, so the setter only has a lasting effect
                // in ZeroBased mode.
                this._minValue = value;
                this.Refresh();
            }
        }

        [Category("Appearance")]
        public double Value
        {
            get { return _value; }
            set
            {
                // Repaints only on a real change, so feeding the same reading repeatedly costs no
                // redraw.
                if (value != _value)
                {
                    _value = value;
                    Refresh();
                }
            }
        }

        [Category("Appearance")]
        public double TolUpper
        {
            get
            {
                return _tolUpper;
            }
            set
            {
                // An offset above the nominal value; the absolute limit ValNominal + TolUpper is
                // worked out at paint time.
                _tolUpper = value;
                Refresh();
            }
        }

        [Category("Appearance")]
        public double TolLower
        {
            get
            {
                return _tolLower;
            }
            set
            {
                // An offset added to the nominal value, normally negative: nominal 0 and -0.05
                // give a lower limit of -0.05.
                _tolLower = value;
                Refresh();
            }
        }

        [Category("Appearance")]
        public double ValNominal
        {
            get
            {
                return this._nomValue;
            }
            set
            {
                this._nomValue = value;
                this.Refresh();
            }
        }

        [Category("Appearance"), Description("Specify the color used to draw the progress activities")]
        public Color DrawingColor
        {
            get
            {
                return drawingColor;
            }
            set
            {
                this.drawingColor = value;
                this.Refresh();
            }
        }

        [Category("Appearance"), Description("Specify the color used to draw when inside warn limits")]
        public Color DrawingColorOutWarn
        {
            get
            {
                return this.drawingColorOutWarn;
            }
            set
            {
                this.drawingColorOutWarn = value;
                // SetDrawingColors overwrites these blend colours at the start of the next paint,
                // using whichever colour the current value selects.
                gradientBlender.Colors[0] = ControlPaint.Dark(value);
                gradientBlender.Colors[1] = ControlPaint.Light(value);
                gradientBlender.Colors[2] = ControlPaint.Dark(value);

                this.Refresh();
            }
        }

        [Category("Appearance"), Description("Specify the color used to draw when inside tolerances")]
        public Color DrawingColorInTol
        {
            get
            {
                return this.drawingColorInTol;
            }
            set
            {
                this.drawingColorInTol = value;
                gradientBlender.Colors[0] = ControlPaint.Dark(value);
                gradientBlender.Colors[1] = ControlPaint.Light(value);
                gradientBlender.Colors[2] = ControlPaint.Dark(value);
                this.Refresh();
            }
        }

        [Category("Appearance"), Description("Specify the color used to draw when value is outside upper tolerance")]
        public Color DrawingColorOutUpperTol
        {
            get
            {
                return this.drawingColorOutUpperTol;
            }
            set
            {
                this.drawingColorOutUpperTol = value;
                gradientBlender.Colors[0] = ControlPaint.Dark(value);
                gradientBlender.Colors[1] = ControlPaint.Light(value);
                gradientBlender.Colors[2] = ControlPaint.Dark(value);
                this.Refresh();
            }
        }

        [Category("Appearance"), Description("Specify the color used to draw when value is outside lower tolerance")]
        public Color DrawingColorOutLowerTol
        {
            get
            {
                return this.drawingColorOutLowerTol;
            }
            set
            {
                this.drawingColorOutLowerTol = value;
                gradientBlender.Colors[0] = ControlPaint.Dark(value);
                gradientBlender.Colors[1] = ControlPaint.Light(value);
                gradientBlender.Colors[2] = ControlPaint.Dark(value);
                this.Refresh();
            }
        }

        [Category("Appearance"), Description("Specify the color used to draw the Percentage value")]
        public override Color ForeColor
        {
            get
            {
                // ForeColor is kept in writingBrush rather than in the base property.
                // DrawTickTexts reads it back through this getter for the tick labels.
                return this.writingBrush.Color;
            }
            set
            {
                this.writingBrush.Color = value;
                // Passing false leaves child controls out of the invalidation.
                this.Invalidate(false);
            }
        }

        [Category("Appearance"), Description("Specify the color used to draw the value")]
        public Color ValueColor
        {
            get
            {
                return this.valueBrush.Color;
            }
            set
            {
                this.valueBrush.Color = value;
                this.Invalidate(false);
            }
        }

        [Category("Appearance"), Description("Specify the font used to draw the value")]
        public Font ValueFont
        {
            get
            {
                return this.valueFont;
            }
            set
            {
                this.valueFont = value;
                this.Invalidate(false);
            }
        }

        [Category("Appearance"), Description("Specify the color used to draw the remarks")]
        public Color RemarksColor
        {
            get
            {
                return this.remarksBrush.Color;
            }
            set
            {
                this.remarksBrush.Color = value;
                this.Invalidate(false);
            }
        }

        [Category("Appearance"), Description("Specify the font used to draw the remarks")]
        public Font RemarksFont
        {
            get
            {
                return this.remarksFont;
            }
            set
            {
                remarksFont = value;
                this.Invalidate(false);
            }
        }

        [Category("Appearance"), Description("Specify the remarks")]
        public string Remarks
        {
            get
            {
                return this.remarks;
            }
            set
            {
                this.remarks = value;
                this.Invalidate(false);
            }
        }

        [Category("Appearance"), Description("Specify the padding of Bar")]
        public Padding BarPadding
        {
            get
            {
                return this.barPadding;
            }
            set
            {
                // The inset of the bar inside the area left by Padding. OnPaint copies both
                // paddings into the bPadd* and Padd* fields.
                this.barPadding = value;
                this.Invalidate(false);
            }
        }


        /// <summary>
        /// Returns the bar's left inset minus the control's left padding, taken from the last
        /// paint's copies, but never less than 5.
        /// </summary>
        float GetRightTickLimit()
        {
            return (float)Math.Max(bPaddL - PaddL, 5);
        }
        /// <summary>
        /// Builds the fill brush for DrawBar. It must be called after g.Clip is set, because the
        /// gradient is stretched over the clip bounds in the current world coordinates. The
        /// Horizontal mode runs along the local x axis, which is across the bar in both
        /// orientations. The bar therefore shows dark edges with a lighter band at 40 % of its
        /// width.
        /// </summary>
        Brush ActBrush(Graphics g)
        {
            // This brush is returned unchanged only when drawingModeGradient holds a value outside
            // the two named cases.
            Brush brush = new SolidBrush(drawingColor);
            switch (drawingModeGradient)
            {
                case DrawingModeGradient.Gradient:
                    RectangleF clip = g.Clip.GetBounds(g);
                    brush = new LinearGradientBrush(clip, Color.Black, Color.White, LinearGradientMode.Horizontal);
                    ((LinearGradientBrush)brush).InterpolationColors = gradientBlender;
                    break;
                case DrawingModeGradient.Solid:
                    brush = new SolidBrush(actColor);
                    break;
            }
            return brush;
        }

        #region ------ To be shorter in code to have the some standard things in this place ------

        /// <summary>
        /// Gets or sets the border type of the trackbar control.
        /// </summary>
        [Description("Gets or sets the border type of the trackbar control."),
        Category("Appearance"),
        DefaultValue(typeof(BorderStyle), "None"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]

        public BorderStyle BorderStyle
        {
            get
            {
                return _borderStyle;
            }
            set
            {
                if (_borderStyle != value)
                {
                    _borderStyle = value;
                    Invalidate();
                }
            }
        }
            
        [Description("Gets or sets the border color of the control."),
        Category("Appearance")]
        public Color BorderColor
        {
            get
            {   
                return _borderColor;
            }
            set
            {
                if (value != _borderColor)
                {
                    _borderColor = value;
                    Invalidate();
                }
            }
        }

        #endregion

        #endregion

        #region methods
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Paints in a fixed order. It first works out the limits and colour, then lays out the
        /// rectangles, then draws the bar and limit lines inside a transformed container, and
        /// finally draws the pixel-based decorations after the container is closed. Any exception
        /// along the way is caught and ignored, so the rest of that paint is skipped and nothing
        /// reaches the caller.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                if (drawingModeBase == DrawingModeBase.MidBased)
                {
                    // For example, nominal 0.0 and maximum 0.2 give a minimum of -0.2, and nominal
                    // 1.0 with maximum 1.5 gives 0.5. The field itself is overwritten, so
                    // ValMinimum reports this value afterwards.
                    _minValue = _nomValue - (_maxValue - _nomValue);
                }

                // val is Value clamped to the drawable range; comparing it with the raw value
                // shows which side, if any, it was clipped on. With a range of ±0.2 and Value 0.3,
                // val is 0.2 and upperOvertravel is true. Since val cannot be both below and above
                // Value, the two flags are never true together.
                double val = Math.Max(Math.Min(_maxValue, _value), _minValue);

                upperOvertravel = val < _value;
                lowerOvertravel = val > _value;

                _tolL = _nomValue + _tolLower;
                _tolU = _nomValue + _tolUpper;
                // The warn limits are the given percentage of each tolerance. Nominal 0,
                // tolerances ±0.05 and WarnValue 70 give warn limits of ±0.035 and tolerance
                // limits of ±0.05.
                _warnL = _nomValue + (_tolLower * _warnValue) / 100.0;
                _warnU = _nomValue + (_tolUpper * _warnValue) / 100.0;
                // This must run after the four limits above are set, since it compares Value
                // against them.
                SetDrawingColors();

                bPaddT = barPadding.Top;
                bPaddL = barPadding.Left;
                bPaddR = barPadding.Right;
                bPaddB = barPadding.Bottom;
                PaddT = Padding.Top;
                PaddL = Padding.Left;
                PaddR = Padding.Right;
                PaddB = Padding.Bottom;
                // workRect is the client area minus Padding, and barRect is workRect further inset
                // by BarPadding. For example, a 100 × 350 control with Padding 10 and BarPadding
                // left 30, right 30, top 20, bottom 20 gives workRect (10, 10, 80, 330) and
                // barRect (40, 30, 20, 290).
                workRect = new Rectangle(PaddL, PaddT, (Width - PaddL - PaddR), (Height - PaddT - PaddB));
                barRect = new Rectangle(PaddL + bPaddL, PaddT + bPaddT, (Width - PaddL - PaddR - bPaddL - bPaddR), (Height - PaddT - PaddB - bPaddT - bPaddB));

                // Initialize transforms for drawing in ModeBase.
                Graphics g = e.Graphics;

                // The container isolates the transforms below; EndContainer restores the pixel
                // coordinate system for the tick and text drawing that follows.
                System.Drawing.Drawing2D.GraphicsContainer containerState = g.BeginContainer();
                switch (_orientation)
                {
                    case Orientation.Vertical:
                        switch (drawingModeBase)
                        {
                            case DrawingModeBase.ZeroBased:
                                // Puts the origin on the bar's bottom edge, flips y so larger
                                // values go up, then shifts so that _minValue lands on that edge.
                                // For example, a bar height of 300 and a range of ±0.2 give a
                                // scale of 750 px per unit, so a Value of 0.03 ends 172.5 px above
                                // the bottom.
                                g.TranslateTransform(workRect.X, barRect.Top + barRect.Height);
                                scale = (double)(barRect.Height) / (_maxValue - _minValue);
                                g.ScaleTransform(1, (float)(-scale));
                                g.TranslateTransform(0, (float)(-_minValue));
                                break;
                            case DrawingModeBase.MidBased:
                                // Puts the origin at the bar's vertical centre, which is where the
                                // nominal value lands. The half height is integer-divided, so a
                                // 301 px bar uses 150 px per half. With 150 px over a half range
                                // of 0.2, the scale is 750 px per unit.
                                g.TranslateTransform(workRect.X, barRect.Top + barRect.Height / 2);
                                scale = (double)(barRect.Height / 2) / (_maxValue - _nomValue);
                                g.ScaleTransform(1, (float)(-scale));
                                g.TranslateTransform(0, (float)(-_nomValue));
                                break;
                        }

                        // Draw the component's bar.
                        DrawBar(g);

                        // Draw tick lines of the component.
                        DrawLines(g);
                        break;
                    case Orientation.Horizontal:
                        switch (drawingModeBase)
                        {
                            case DrawingModeBase.ZeroBased:
                                // Rotating by 90 degrees maps local x to screen down and local y
                                // to screen left, so the negative y scale makes larger values run
                                // to the right. DrawBar and DrawLines therefore serve both
                                // orientations, with the cross-axis offset measured from
                                // workRect.Y instead of workRect.X.
                                g.TranslateTransform(barRect.X, workRect.Y);
                                g.RotateTransform(90);
                                scale = (double)(barRect.Width) / (_maxValue - _minValue);
                                g.ScaleTransform(1, (float)(-scale));
                                g.TranslateTransform(0, (float)(-_minValue));
                                break;
                            case DrawingModeBase.MidBased:
                                // The nominal value lands on the horizontal centre of the bar; the
                                // scale uses half the bar width, integer-divided.
                                g.TranslateTransform(barRect.X + barRect.Width / 2, workRect.Y);
                                g.RotateTransform(90);
                                scale = (double)(barRect.Width / 2) / (_maxValue - _nomValue);
                                g.ScaleTransform(1, (float)(-scale));
                                g.TranslateTransform(0, (float)(-_nomValue));
                                break;
                        }

                        DrawBar(g);
                        DrawLines(g);
                        break;
                }
                e.Graphics.EndContainer(containerState);

                // Draw tick lines.
                DrawTickLines(g);

                // Draw tick texts.
                DrawTickTexts(g);
                
                if (drawValue)
                {
                    // F4 always shows four decimals. The decimal separator comes from the
                    // invariant culture.
                    string str = _value.ToString("F4", System.Globalization.CultureInfo.InvariantCulture);
                    // The value text is centred horizontally with its bottom on workRect's bottom
                    // edge; BarPadding.Bottom decides whether it overlaps the lower end of the
                    // bar.
                    SizeF ss = g.MeasureString(str, valueFont);
                    g.DrawString(str, valueFont, valueBrush,
                            workRect.X + workRect.Width / 2 - ss.Width / 2,
                            workRect.Y + workRect.Height - ss.Height);
                }

                if (remarks.Length > 0)
                {
                    // Remarks are centred horizontally on the top edge of workRect, mirroring the
                    // value text at the bottom.
                    SizeF ss = g.MeasureString(remarks, remarksFont);
                    g.DrawString(remarks, remarksFont, remarksBrush,
                             workRect.X + workRect.Width / 2 - ss.Width / 2,
                            (float)workRect.Y);
                }
                if (lowerOvertravel)
                {
                    Brush mySolidBrush1 = new SolidBrush(ColorHelper.CalculateColor(Color.White, actColor, 150));
                    PointF point1start;
                    PointF point2end;
                    PointF point3;
                    if (this._orientation == Orientation.Vertical)
                    {
                        // The downward triangle's base spans the bar width one bar width above the
                        // bottom edge. Its tip sits one pixel above the bottom at the centre, so
                        // the arrow is as tall as the bar is wide. For example, barRect (40, 30,
                        // 20, 290) gives a base at y 300 and a tip at (50, 319).
                        point1start = new PointF(barRect.X, barRect.Top + barRect.Height - barRect.Width);
                        point2end = new PointF(barRect.X + barRect.Width, barRect.Top + barRect.Height - barRect.Width);
                        point3 = new PointF(barRect.X + barRect.Width / 2, barRect.Top + barRect.Height - 1);
                    }
                    else
                    {
                        // Horizontally the triangle points left: its base stands one bar height in
                        // from the left edge, and its tip is one pixel inside that edge, halfway
                        // down.
                        point1start = new PointF(barRect.X + barRect.Height, barRect.Top);
                        point2end = new PointF(barRect.X + barRect.Height, barRect.Top + barRect.Height);
                        point3 = new PointF(barRect.X + 1, barRect.Top + barRect.Height / 2);
                    }
                    PointF[] points = new PointF[3];
                    points[0] = point1start;
                    points[1] = point2end;
                    points[2] = point3;
                    g.FillPolygon(mySolidBrush1, points);
                }
                else if (upperOvertravel)
                {
                    Brush mySolidBrush1 = new SolidBrush(ColorHelper.CalculateColor(Color.White, actColor, 150));
                    PointF point1start;
                    PointF point2end;
                    PointF point3;
                    if (this._orientation == Orientation.Vertical)
                    {
                        // Mirrors the lower arrow: the base is one bar width below the top edge,
                        // and the tip is one pixel below the top at the centre.
                        point1start = new PointF(barRect.X, barRect.Top + barRect.Width);
                        point2end = new PointF(barRect.X + barRect.Width, barRect.Top + barRect.Width);
                        point3 = new PointF(barRect.X + barRect.Width / 2, barRect.Top + 1);
                    }
                    else
                    {
                        // Points right: the base is one bar height in from the right edge, and the
                        // tip is one pixel inside the right edge, halfway down.
                        point1start = new PointF(barRect.X + barRect.Width - barRect.Height, barRect.Top);
                        point2end = new PointF(barRect.X + barRect.Width - barRect.Height, barRect.Top + barRect.Height);
                        point3 = new PointF(barRect.X + barRect.Width - 1, barRect.Top + barRect.Height / 2);
                    }
                    PointF[] points = new PointF[3];
                    points[0] = point1start;
                    points[1] = point2end;
                    points[2] = point3;
                    g.FillPolygon(mySolidBrush1, points);
                }
                // Drawn last, so the border lies over the bar, ticks and texts.
                DrawBorder(e.Graphics);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Runs inside the value transform set by OnPaint, so the long axis is in value units and
        /// the cross axis in pixels from workRect's edge. It clips to the bar's footprint over the
        /// full drawable range, then fills a rectangle as wide as the control. The clip trims both
        /// the width and any part of the fill beyond the range.
        /// </summary>
        void DrawBar(Graphics g)
        {
            System.Drawing.Drawing2D.GraphicsContainer state = g.BeginContainer();
            RectangleF clip = new RectangleF();
            double dif;
            switch (drawingModeBase)
            {
                case DrawingModeBase.ZeroBased:
                    dif = Math.Abs(_maxValue - _minValue);
                    if (_orientation == Orientation.Vertical)
                    {
                        // bPaddL is the bar's offset from workRect.X, which is the local origin,
                        // so the clip's cross-axis extent matches barRect. Setting Graphics.Clip
                        // interprets this rectangle in the current world coordinates.
                        clip = new RectangleF(bPaddL, (float)(_minValue), barRect.Width, (float)(dif));
                    }
                    else
                    {
                        clip = new RectangleF(bPaddT, (float)(_minValue), barRect.Height, (float)(dif));
                    }
                    g.Clip = new Region(clip);
                    // Fills from _minValue over a length of Value - _minValue. A Value above
                    // _maxValue makes the fill longer than the range, and the clip cuts it off at
                    // the far end.
                    g.FillRectangle(ActBrush(g), 0, (float)_minValue, this.Width, (float)(_value - _minValue));
                    break;
                case DrawingModeBase.MidBased:
                    // fill is the distance between Value and nominal, and nominal is the lower end
                    // of the filled span, so the rectangle always runs from the smaller of the two
                    // to the larger. For example, with nominal 0, a Value of -0.03 gives a fill of
                    // 0.03 starting at -0.03, and a Value of 0.03 gives a fill of 0.03 starting at
                    // 0.
                    double fill = _value >= _nomValue ? _value - _nomValue : _nomValue - _value;
                    double nominal = _value >= _nomValue ? _nomValue : _nomValue - fill;
                    dif = Math.Abs(_maxValue - _nomValue);
                    if (_orientation == Orientation.Vertical)
                    {
                        // The clip spans nominal ± the half range, the same range OnPaint mapped
                        // onto the bar.
                        clip = new RectangleF(bPaddL, (float)(_nomValue - dif), barRect.Width, (float)(dif) * 2);
                    }
                    else
                    {
                        clip = new RectangleF(bPaddT, (float)(_nomValue - dif), barRect.Height, (float)(dif) * 2);
                    }
                    g.Clip = new Region(clip);
                    g.FillRectangle(ActBrush(g), 0, (float)nominal, this.Width, (float)(fill));
                    break;
            }
            g.EndContainer(state);
        }

        /// <summary>
        /// Draws the nominal, tolerance and warn lines in value coordinates, so each lands at its
        /// value on the bar. The lines reach 5 px beyond the bar on each side of the cross axis.
        /// </summary>
        void DrawLines(Graphics g)
        {
            float p1;
            float p2;
            if (_orientation == Orientation.Vertical)
            {
                p1 = bPaddL - 5;
                p2 = p1 + barRect.Width + 10;
            }
            else
            {
                p1 = bPaddT - 5;
                p2 = p1 + barRect.Height + 10;
            }
            g.DrawLine(NominalPen, p1, (float)_nomValue, p2, (float)_nomValue);
            g.DrawLine(TolerancePen, p1, (float)(_nomValue + _tolUpper), p2, (float)(_nomValue + _tolUpper));
            g.DrawLine(TolerancePen, p1, (float)(_nomValue + _tolLower), p2, (float)(_nomValue + _tolLower));
            // At 100 the warn limits equal the tolerance limits, so the warn lines are skipped and
            // the tolerance lines stay visible.
            if (_warnValue != 100)
            {
                g.DrawLine(WarnPen, p1, (float)(_nomValue + (_warnValue / 100f) * _tolLower), p2, (float)(_nomValue + (_warnValue / 100f) * _tolLower));
                g.DrawLine(WarnPen, p1, (float)(_nomValue + (_warnValue / 100f) * _tolUpper), p2, (float)(_nomValue + (_warnValue / 100f) * _tolUpper));
            }
        }

        /// <summary>
        /// Runs after the value transform is undone, so it works in pixels. The tick strips sit 8
        /// px off the bar on the chosen sides and span the bar's full length.
        /// </summary>
        void DrawTickLines(Graphics g)
        {
            RectangleF drawRect;

            // Top tick style or both.
            if (_tickStyle == TickStyle.TopLeft || _tickStyle == TickStyle.Both)
            {
                // The negative width (height) makes the rectangle extend leftward (upward) from
                // 8 px off the bar.
                drawRect = _orientation == Orientation.Vertical
                    ? new RectangleF(barRect.X - 8, barRect.Y, -_tickLength, barRect.Height)
                    : new RectangleF(barRect.X, barRect.Y - 8, barRect.Width, -_tickLength);
                // Ticks use _minValue, which OnPaint has already replaced by the mirrored minimum
                // in MidBased mode.
                DrawTickLine(g, drawRect, _tickFrequency, _minValue, _maxValue, _tickColor, _orientation);
            }

            // Bottom tick style or both.
            if (_tickStyle == TickStyle.BottomRight || _tickStyle == TickStyle.Both)
            {
                drawRect = _orientation == Orientation.Vertical
                    ? new RectangleF(barRect.X + barRect.Width + 8, barRect.Y, _tickLength, barRect.Height)
                    : new RectangleF(barRect.X, barRect.Y + barRect.Height + 8, barRect.Width, _tickLength);
                DrawTickLine(g, drawRect, _tickFrequency, _minValue, _maxValue, _tickColor, _orientation);
            }
        }

        /// <summary>
        /// Labels go into a column beside the tick strip, after an 8 px gap, the tick length and a
        /// 3 px gap, filling whatever remains up to workRect's edge. For example, barRect.X 40,
        /// workRect.X 10 and a tick length of 2 give 40 - 10 - 8 - 2 - 3 = 17 px. A column of 10 px
        /// or less gets no labels.
        /// </summary>
        void DrawTickTexts(Graphics g)
        {
            RectangleF drawRect, clipRect;

            if (_textTickStyle == TickStyle.TopLeft || _textTickStyle == TickStyle.Both)
            {
                int width = barRect.X - workRect.X - 8 - _tickLength - 3;

                if (width > 10)
                {
                    System.Drawing.Drawing2D.GraphicsContainer containerState = g.BeginContainer();

                    drawRect = new RectangleF(workRect.X, barRect.Y, width, barRect.Height);
                    // The clip spans workRect's full height, so the top and bottom labels, centred
                    // on the bar ends, can reach into the padding instead of being cut in half.
                    clipRect = new RectangleF(workRect.X, workRect.Y, width, workRect.Height);
                    g.Clip = new Region(clipRect);

                    DrawTickText(g, drawRect, _tickFrequency, _minValue, _maxValue, ForeColor, Font, _orientation);
                    g.EndContainer(containerState);
                }
            }
            if (_textTickStyle == TickStyle.BottomRight || _textTickStyle == TickStyle.Both)
            {
                int width = workRect.X + workRect.Width - barRect.X - barRect.Width - 8 - _tickLength - 3;

                if (width > 10)
                {
                    System.Drawing.Drawing2D.GraphicsContainer containerState = g.BeginContainer();

                    drawRect = new RectangleF(barRect.X + barRect.Width + 8 + _tickLength + 3, barRect.Y, width, barRect.Height);
                    clipRect = new RectangleF(barRect.X + barRect.Width + 8 + _tickLength + 3, workRect.Y, width, workRect.Height);
                    g.Clip = new Region(clipRect);

                    DrawTickText(g, drawRect, _tickFrequency, _minValue, _maxValue, ForeColor, Font, _orientation);
                    g.EndContainer(containerState);
                }
            }
        }

        /// <summary>
        /// Places labels at the same positions DrawTickLine uses for ticks, centring each label on
        /// its tick, and adds a label for the maximum at the far end. Label values start at
        /// _minValue and rise by tickFrequency per step.
        /// </summary>
        void DrawTickText(Graphics g, RectangleF drawRect, double tickFrequency, double minimum, double maximum,
            Color foreColor, Font font, Orientation orientation)
        {
            if (maximum == minimum)
            {   // no drawing if maximum is equal to minimum
                return;
            }
            // Uses the same step count as DrawTickLine, so each label lines up with a tick.
            int cycles = (int)((maximum - minimum) / tickFrequency);
            if ((maximum - minimum) % tickFrequency == 0)
            {
                cycles--;
            }

            // String format to show text.
            StringFormat format = new StringFormat();
            // NoWrap with centre alignment keeps each label on one line centred on its point; text
            // too long for its box is cut with an ellipsis.
            format.FormatFlags = StringFormatFlags.NoWrap;
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Center;
            format.Trimming = StringTrimming.EllipsisCharacter;
            format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
            Brush writingBrush = new SolidBrush(foreColor);
            string txtDraw;

            switch (orientation)
            {
                case Orientation.Horizontal:
                    {
                        // Distance between tick lines.
                        float spacing = (float)(drawRect.Width * tickFrequency / (maximum - minimum));

                        // Calculate position of all tick text.
                        for (int i = 0; i <= cycles; i++)
                        {
                            // Draw a tick text
                            txtDraw = Convert.ToString(Math.Round(_minValue + tickFrequency * i, RDEC), System.Globalization.CultureInfo.InvariantCulture);
                            g.DrawString(txtDraw, font, writingBrush, drawRect.Left + spacing * i, drawRect.Top + drawRect.Height / 2, format);
                        }
                        // Draw text at rightmost.
                        txtDraw = Convert.ToString(_maxValue, System.Globalization.CultureInfo.InvariantCulture);
                        g.DrawString(txtDraw, font, writingBrush, drawRect.Right, drawRect.Top + drawRect.Height / 2, format);

                        break;
                    }
                case Orientation.Vertical:
                    {
                        // Distance between tick lines.
                        float spacing = (float)(drawRect.Height * tickFrequency / (maximum - minimum));

                        // Calculate position of all tick text.
                        for (int i = 0; i <= cycles; i++)
                        {
                            // Draw a tick text.
                            txtDraw = Convert.ToString(Math.Round(_minValue + tickFrequency * i, RDEC), System.Globalization.CultureInfo.InvariantCulture);
                            g.DrawString(txtDraw, font, writingBrush, drawRect.Left + drawRect.Width / 2, drawRect.Bottom - spacing * i, format);
                        }
                        // Draw value of maximum.
                        txtDraw = Convert.ToString(_maxValue, System.Globalization.CultureInfo.InvariantCulture);
                        g.DrawString(txtDraw, font, writingBrush, drawRect.Left + drawRect.Width / 2, drawRect.Top, format);

                        break;
                    }
            }
        }

        /// <summary>
        /// Draws one tick per tickFrequency step from minimum, starting at the left or bottom edge
        /// of drawRect, plus a closing tick at the far edge that stands for maximum. Equal limits
        /// draw nothing, which avoids dividing by a zero range.
        /// </summary>
        void DrawTickLine(Graphics g, RectangleF drawRect, double tickFrequency, double minimum, double maximum, Color tickColor, Orientation orientation)
        {
            if (maximum == minimum)
            {   // no drawing if maximum is equal to minimum
                return;
            }

            Pen tickPen = new Pen(tickColor, 1);
            // For example, a range of 40 with tickFrequency 10 gives 4 steps, reduced to 3 because
            // 40 is an exact multiple. Ticks at steps 0 to 3 plus the closing tick make 5 ticks. A
            // range of 45 keeps 4 steps, giving ticks at 0, 10, 20, 30 and 40 plus the closing
            // tick at 45.
            int cycles = (int)((maximum - minimum) / tickFrequency);
            float interval;
            if ((maximum - minimum) % tickFrequency == 0)
            {
                cycles--;
            }

            switch (orientation)
            {
                case Orientation.Horizontal:
                    {
                        // Distance between tick lines.
                        interval = (float)(drawRect.Width * tickFrequency / (maximum - minimum));
                        // Calculate position of all tick lines (except length and width).
                        for (int i = 0; i <= cycles; i++)
                        {
                            // Draw a tick line.
                            g.DrawLine(tickPen,
                                drawRect.Left + interval * i, drawRect.Top,
                                drawRect.Left + interval * i, drawRect.Bottom);
                        }
                        // Draw last line at rightmost.
                        g.DrawLine(tickPen, drawRect.Right, drawRect.Top, drawRect.Right, drawRect.Bottom);
                        break;
                    }
                case Orientation.Vertical:
                    {
                        // Distance between tick lines.
                        interval = (float)(drawRect.Height * tickFrequency / (maximum - minimum));
                        // Calculate position of all tick lines (except length and width).
                        for (int i = 0; i <= cycles; i++)
                        {
                            // Draw a tick line.
                            g.DrawLine(tickPen,
                                drawRect.Left, drawRect.Bottom - interval * i,
                                drawRect.Right, drawRect.Bottom - interval * i);
                        }
                        // Draw last line at top.
                        g.DrawLine(tickPen, drawRect.Left, drawRect.Top, drawRect.Right, drawRect.Top);
                        break;
                    }
            }
        }

        /// <summary>
        /// FixedSingle outlines the visible clip bounds, shrunk by one pixel so the right and
        /// bottom edges fall inside. Fixed3D draws a sunken outer border around the client
        /// rectangle. Other styles draw nothing.
        /// </summary>
        void DrawBorder(Graphics g)
        {
            switch (_borderStyle)
            {
                case BorderStyle.FixedSingle:
                    using (Pen pen = new Pen(new SolidBrush(_borderColor)))
                    {
                        g.DrawRectangle(pen, g.VisibleClipBounds.X, g.VisibleClipBounds.Y, g.VisibleClipBounds.Width - 1, g.VisibleClipBounds.Height - 1);
                        break;
                    }
                case BorderStyle.Fixed3D:
                    ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.SunkenOuter);
                    break;
            }
        }

        private void OnPaddingChanged(object sender, EventArgs e)
        {
            Invalidate(false);
        }

        /// <summary>
        /// Keeps at least 15 px across the bar and 50 px along it for the current orientation.
        /// Setting Width or Height here raises Resize again, but the second pass finds the size
        /// already valid.
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
            switch (_orientation)
            {
                case Orientation.Vertical:
                    {
                        if (Width < 15)  Width = 15;
                        if (Height < 50)   Height = 50;
                        break;
                    }
                case Orientation.Horizontal:
                    {
                        if (Height < 15) Height = 15;
                        if (Width < 50)   Width = 50;
                        break;
                    }
            }
            Refresh();
        }

        /// <summary>
        /// Checks the bands from the inside out, so the first match is the tightest band containing
        /// Value, and the limits themselves count as inside. With nominal 0, tolerances ±0.05 and
        /// WarnValue 70, a Value of 0.03 gets the in-tolerance colour, 0.04 the warn colour, 0.06
        /// the upper colour and -0.06 the lower colour. A NaN Value fails every comparison and gets
        /// DrawingColor.
        /// </summary>
        private void SetDrawingColors()
        {
            if (_warnU >= _value && _value >= _warnL)
            {
                actColor = drawingColorInTol;
            }
            else if (_tolU >= _value && _value >= _tolL)
            {
                actColor = drawingColorOutWarn;
            }
            else if (_value > _tolU)
            {
                actColor = drawingColorOutUpperTol;
            }
            else if (_value < _tolL)
            {
                actColor = drawingColorOutLowerTol;
            }
            else
            {
                actColor = drawingColor;
            }
            // The gradient blend is rebuilt from the chosen colour on every paint, dark at both
            // edges and light at 40 %.
            gradientBlender.Colors[0] = ControlPaint.Dark(actColor);
            gradientBlender.Colors[1] = ControlPaint.Light(actColor);
            gradientBlender.Colors[2] = ControlPaint.Dark(actColor);
        }

        /// <summary>
        /// Acts only once the window handle exists; before that, a new orientation changes the
        /// field without swapping the size or padding. It swaps width and height and rotates
        /// Padding and BarPadding by a quarter turn. The two branches are inverse, so switching
        /// there and back restores the original values.
        /// </summary>
        void ChangeOrientationValues()
        {
            if (Created)
            {
                Size = new Size(Height, Width);
                if (_orientation == Orientation.Vertical)
                {
                    // Padding takes left, top, right, bottom, so here the old bottom becomes left,
                    // old left becomes top, old top becomes right and old right becomes bottom.
                    // For example, (1, 2, 3, 4) turned horizontal gives (2, 3, 4, 1), and turning
                    // it vertical again gives (1, 2, 3, 4) back.
                    Padding = new Padding(Padding.Bottom, Padding.Left, Padding.Top, Padding.Right);
                    BarPadding = new Padding(BarPadding.Bottom, BarPadding.Left, BarPadding.Top, BarPadding.Right);
                }
                else
                {
                    Padding = new Padding(Padding.Top, Padding.Right, Padding.Bottom, Padding.Left);
                    BarPadding = new Padding(BarPadding.Top, BarPadding.Right, BarPadding.Bottom, BarPadding.Left);
                }
            }
        }

        #endregion

        int x;
        int y;
        int w;
        int h;

        /// <summary>
        /// The number of pixels per value unit from the last paint; in MidBased mode it uses half
        /// the bar length over ValMaximum minus nominal.
        /// </summary>
        double scale;

        /// <summary>
        /// Copies of BarPadding and Padding taken at the start of each paint. DrawBar, DrawLines
        /// and the tick helpers read these rather than the properties.
        /// </summary>
        int bPaddT;
        int bPaddL;
        int bPaddR;
        int bPaddB;

        int PaddT;
        int PaddL;
        int PaddR;
        int PaddB;

        /// <summary>
        /// Both rectangles are in pixels and set by OnPaint: workRect is the client area minus
        /// Padding, and barRect is that area minus BarPadding.
        /// </summary>
        Rectangle workRect;
        Rectangle barRect;

        /// <summary>
        /// The pens DrawLines uses for the limit lines in value coordinates: green for nominal, red
        /// for tolerance and yellow for warn.
        /// </summary>
        Pen NominalPen = new Pen(Brushes.Green);
        Pen TolerancePen = new Pen(Brushes.Red);
        Pen WarnPen = new Pen(Brushes.Yellow);
        Pen TickPen = new Pen(Brushes.Black);
        Pen BlackPen = new Pen(Brushes.Black);
        Pen GrayPen = new Pen(Brushes.Gray);

        private bool ready = false;
    }
}
