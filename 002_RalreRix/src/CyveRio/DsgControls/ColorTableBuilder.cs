/*
 * Edits a color table: a sorted list of numeric keys, each with a color used below it, a color
 * used above it and an optional allocation tag. It turns that table into a preview strip, an XML
 * document and a legend bitmap. The list is filled from XML by Parse, changed with the Add and
 * Remove buttons or by clicking the preview and editing colors in two pickers, and written back by
 * Format. GetColor and GetValueColors share one rule for where a number falls between keys; they
 * drive the hover readout and decide what a click edits. GetImage is static and renders a legend
 * from a ColorLgdInfo alone, apart from the control's own list.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;
using System.Collections;

using Drareno.Services;
#endregion

namespace CyveRio.DsgControls
{
    /// <summary>
    /// Summary description for ctrlColorTableBuilder.
    /// </summary>
    public class ColorTableBuilder : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Signature of DirtyChanged; the argument is the new value of Dirty.
        /// </summary>
        public delegate void DirtyChangeHandler(bool dirty);

        public event DirtyChangeHandler DirtyChanged;
        /// <summary>
        /// Raises DirtyChanged only when a handler is attached.
        /// </summary>
        private void OnDirtyChanged(bool d)
        {
            if (DirtyChanged != null)
            {
                DirtyChanged(d);
            }
        }

        /// <summary>
        /// Panel with double buffering switched on, so the preview, which repaints its whole
        /// surface in resultPanel_Paint, is drawn off screen and shown at once.
        /// </summary>
        private class DoubleBufferedPanel : System.Windows.Forms.Panel
        {
            public DoubleBufferedPanel() 
            {
                this.DoubleBuffered = true;
            }
        }

        /// <summary>
        /// Keys are the double values of the entries and values are ValueColors objects, so index
        /// order is ascending value order and there is at most one entry per value.
        /// </summary>
        private System.Collections.SortedList _valueList;
        /// <summary>
        /// Value under the mouse, set by resultPanel_MouseMove when the list has two or more keys
        /// and read by resultPanel_MouseClick.
        /// </summary>
        private double _mouseVal;
        /// <summary>
        /// True while the color pickers edit _vc1 and _vc2; gates the picker handlers, the color
        /// copy in RefreshPreview and the edit markers in resultPanel_Paint.
        /// </summary>
        private bool _inEdit;
        /// <summary>
        /// Lower end of the edited span; when its value equals that of _vc2, both name one key and
        /// the pickers edit that key's two colors.
        /// </summary>
        private ValueColors _vc1;
        /// <summary>
        /// Upper end of the edited span, paired with _vc1.
        /// </summary>
        private ValueColors _vc2;
        private bool _dirty;
        /// <summary>
        /// Receives legend images in btnSavePic_Click; set through DBsMgr, and saving is skipped
        /// while it is null.
        /// </summary>
        private IDBsMgr _dbsMgr;

        #region Member Definitions

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private ColorTableBuilder.DoubleBufferedPanel resultPanel;
        private ctrlColorPicker ctrlColorPicker1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblEdit;
        private System.Windows.Forms.Label lblPreview;
        private System.Windows.Forms.Label lblValue2;
        private System.Windows.Forms.Label lblValue1;
        private ctrlColorPicker ctrlColorPicker2;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnEditOK;
        private System.Windows.Forms.Button btn21;
        private System.Windows.Forms.Button btn12;
        private System.Windows.Forms.CheckBox chbEqual;
        private System.Windows.Forms.TextBox tbxAllo;
        private PropertyGrid propertyGrid1;
        private PictureBox pictureBox1;
        private Button btnSavePic;
        private TextBox tbxPicNam;
        private Panel pnlPicCreation;
        private Button btnBack;
        private Button btnPicCreation;

        #endregion

        //colors for drawing a value that isn't in the list
        Color _testColor = Color.Gainsboro;

        /// <summary>
        /// Legend settings shown in the property grid; replaced by btnPicCreation_Click and
        /// rendered again after each property change.
        /// </summary>
        ColorLgdInfo cli = new ColorLgdInfo(null);

        #region Constructor and Dispose

        /// <summary>
        /// Starts narrower than the designer size of 1285, so the hidden legend panel placed at x
        /// 847 lies outside the control until btnPicCreation_Click moves it.
        /// </summary>
        public ColorTableBuilder()
        {
            InitializeComponent();

            this.pnlPicCreation.Visible = false;
            this.Width = 860;

            //initialize the value list
            _valueList = new SortedList();
        }

        /// <summary>
        /// Write-only; must be set before btnSavePic_Click can save anything.
        /// </summary>
        public IDBsMgr DBsMgr
        {
            set { _dbsMgr = value; }
        }

        /// <summary>
        /// Builds a new document from the current list on each call, through Format().
        /// </summary>
        public XmlDocument GetColorTable()
        {
            return Format();
        }

        public XmlNode GetColorTableNode()
        {
            // The ColorTable element under Root, the node that SetColorTable(XmlNode) reads.
            return Format().DocumentElement.SelectSingleNode("ColorTable");
        }

        /// <summary>
        /// Leaving edit mode first matters: RefreshPreview copies the colors of _vc1 and _vc2 into
        /// matching keys only while _inEdit is true. Staying in edit would therefore write colors
        /// of the old table into the new one wherever key values coincide. Loading marks the
        /// control dirty even when the new table equals the current one.
        /// </summary>
        public void SetColorTable(XmlDocument xd)
        {
            SetInEdit(false);
            this.Dirty = true;

            //parse the xmldoc
            _valueList = Parse(xd);
            //set the combobox
            this.ExistingValues();
            this.RefreshPreview();
        }

        /// <summary>
        /// Same steps as the XmlDocument overload, for a node that is the ColorTable element
        /// itself, such as the one GetColorTableNode returns.
        /// </summary>
        public void SetColorTable(XmlNode xn)
        {
            SetInEdit(false);
            this.Dirty = true;

            //parse the xmldoc
            _valueList = Parse(xn);
            //set the combobox
            this.ExistingValues();
            this.RefreshPreview();
        }

        /// <summary>
        /// The setter raises DirtyChanged on every assignment, including one that assigns the value
        /// already held.
        /// </summary>
        public bool Dirty
        {
            get { return _dirty; }
            set
            {
                _dirty = value;
                this.OnDirtyChanged(_dirty);
            }
        }

        /// <summary>
        /// Preview positions are computed from the panel's width and height at paint time, so a
        /// resize needs a repaint.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            //force changes to preview panel to show
            resultPanel.Invalidate();
        }

        /// <summary>
        /// Preview and picker handlers are attached here rather than in InitializeComponent.
        /// SetInEdit(false) then disables the pickers and edit buttons until a key is clicked.
        /// </summary>
        private void ctrlColorTableBuilder_Load(object sender, System.EventArgs e)
        {
            resultPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.resultPanel_Paint);
            resultPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.resultPanel_MouseClick);
            resultPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.resultPanel_MouseMove);

            ctrlColorPicker1.ColorChanged += new ctrlColorPicker.ColorChangedEventHandler(ctrlColorPicker1_ColorChanged);
            ctrlColorPicker2.ColorChanged += new ctrlColorPicker.ColorChangedEventHandler(ctrlColorPicker2_ColorChanged);

            SetInEdit(false);
        }

        /// <summary>
        /// Picker 1 edits the color left of the clicked mark: the LowerColor of a single key, or
        /// the UpperColor of the lower key of a span. With the equal toggle checked, the other
        /// picker takes the same color. When _vc1 came from the list, GetByIndex returned the
        /// stored object, so the change lands in the list entry itself.
        /// </summary>
        private void ctrlColorPicker1_ColorChanged(object src, ColorChangedEventArgs args)
        {
            if (_inEdit)
            {
                if (chbEqual.Checked)
                {
                    ctrlColorPicker2.PrimaryColor = args.Color;
                }

                if (_vc1.Value == _vc2.Value)
                {
                    _vc1.LowerColor = args.Color;
                }
                else
                {
                    _vc1.UpperColor = args.Color;
                }
                this.Dirty = true;

                RefreshPreview();
            }
        }

        /// <summary>
        /// Mirror of the picker 1 handler for the right side: the UpperColor of a single key, or
        /// the LowerColor of the upper key of a span.
        /// </summary>
        private void ctrlColorPicker2_ColorChanged(object src, ColorChangedEventArgs args)
        {
            if (_inEdit)
            {
                if (chbEqual.Checked)
                {
                    ctrlColorPicker1.PrimaryColor = args.Color;
                }

                if (_vc1.Value == _vc2.Value)
                {
                    _vc2.UpperColor = args.Color;
                }
                else
                {
                    _vc2.LowerColor = args.Color;
                }
                this.Dirty = true;

                RefreshPreview();
            }
        }

        #endregion

        #region Event Handlers and Services

        /// <summary>
        /// Shows the value and color under the mouse in label2 and panel1. Keys sit between 10 %
        /// and 90 % of the width, as in resultPanel_Paint, and the x position is mapped back
        /// linearly. Example: width 1000, keys 0 and 10, x 500 gives t = (500 - 100) / 800 = 0.5
        /// and a value of 5.
        /// </summary>
        private void resultPanel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int pictureWidth = resultPanel.Width;

            //if only test color available we dont want to divide 0/0
            if (_valueList.Count == 1)
            {
                // With one key there is no span to map onto. The left half of the panel reads as
                // below the key and the right half as above, and GetColor of the key minus or plus
                // one returns its LowerColor or UpperColor. _mouseVal is not updated in this
                // branch.
                double halfwidth = 0.5f * (double)pictureWidth;

                //use the helper function to find the colors bounding the value
                ValueColors vc = (ValueColors)_valueList.GetByIndex(0);

                double d = vc.Value;

                string val = (e.X < halfwidth) ? "< " : "> ";
                val += d.ToString("N5");

                //set the string             
                label2.Text = val;
                //set the color               
                panel1.BackColor = (e.X < halfwidth) ? this.GetColor(d - 1.0f) : this.GetColor(d + 1.0f);
            }
            else if (_valueList.Count > 0)
            {
                double start = 0.1f * (double)pictureWidth;
                double end = 0.9f * (double)pictureWidth;

                ValueColors vcStart = (ValueColors)_valueList.GetByIndex(0);
                ValueColors vcEnd = (ValueColors)_valueList.GetByIndex(_valueList.Count - 1);

                double valStart = vcStart.Value;
                double valEnd = vcEnd.Value;
                // t is 0 at 10 % of the width and 1 at 90 %; in the margins it runs below 0 or
                // above 1, giving values outside the key range.
                double t = (e.X - start) / (end - start);

                _mouseVal = t * (valEnd - valStart) + valStart;

                //set the string                                              
                label2.Text = _mouseVal.ToString("N5");
                //set the color                                               
                panel1.BackColor = GetColor(_mouseVal);
            }

        }

        /// <summary>
        /// Uses the last hover value to choose what the pickers edit: either a span between two
        /// keys or the two colors of one key. It then loads the pickers with the current colors and
        /// enters edit mode.
        /// </summary>
        private void resultPanel_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            _vc1 = new ValueColors(0); //set these to zero so Refreshpreview() doesn't try to screw with them
            _vc2 = new ValueColors(0);

            GetValueColors(this._mouseVal, out _vc1, out _vc2);

            lblValue1.Text = _vc1.Value.ToString();
            lblValue2.Text = _vc2.Value.ToString();
            // Equal values mean the click was below the first key, at or above the last key, or
            // the list holds a single key.
            if (_vc1.Value == _vc2.Value)
            {
                ctrlColorPicker1.PrimaryColor = _vc1.LowerColor;
                ctrlColorPicker2.PrimaryColor = _vc1.UpperColor;
            }
            else
            {
                ctrlColorPicker1.PrimaryColor = _vc1.UpperColor;
                ctrlColorPicker2.PrimaryColor = _vc2.LowerColor;
            }

            SetInEdit(true);
            this.Dirty = true;
        }

        /// <summary>
        /// Finds the entries bounding d. Below the first key, both outputs are the first entry;
        /// from key i up to but not including key i+1, they are entries i and i+1; at or above the
        /// last key, both are the last entry. Example: keys 0, 5, 10 and d = 5 give entries 5 and
        /// 10, because d &lt; 5 fails and d &lt; 10 holds. An empty list gives two new
        /// ValueColors(0.0) that are not in the list.
        /// </summary>
        private void GetValueColors(double d, out ValueColors vc1, out ValueColors vc2)
        {
            vc1 = new ValueColors(0.0);
            vc2 = new ValueColors(0.0);

            if (_valueList.Count > 0)
            {
                // Default for d at or above the last key, and the only result for a one-entry
                // list, where the loop does not run.
                vc1 = (ValueColors)_valueList.GetByIndex(_valueList.Count - 1);
                vc2 = (ValueColors)_valueList.GetByIndex(_valueList.Count - 1);

                for (int i = 0; i < _valueList.Count - 1; i++)
                {
                    double d1 = (double)_valueList.GetKey(i);
                    double d2 = (double)_valueList.GetKey(i + 1);

                    //return the top color of the i index
                    if (d < d1)
                    {
                        vc1 = (ValueColors)_valueList.GetByIndex(i);
                        vc2 = (ValueColors)_valueList.GetByIndex(i);
                        break;
                    }
                    else if (d < d2)
                    {
                        vc1 = (ValueColors)_valueList.GetByIndex(i);
                        vc2 = (ValueColors)_valueList.GetByIndex(i + 1);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Color for value d. Below the first key it is that key's LowerColor; at or above the last
        /// key, that key's UpperColor; inside a span, a linear blend from the lower key's
        /// UpperColor to the upper key's LowerColor. An empty list yields Color.Empty. A value
        /// equal to a key other than the last falls in the span starting there, with t = 0, which
        /// gives the key's UpperColor.
        /// </summary>
        private Color GetColor(double d)
        {
            if (_valueList.Count > 0)
            {
                Color c1 = Color.Empty;

                if (_valueList.Count == 1)
                {
                    ValueColors cw = (ValueColors)_valueList.GetByIndex(0);

                    double v = (double)cw.Value;

                    if (d < v)
                    {
                        return cw.LowerColor;
                    }
                    else
                    {
                        return cw.UpperColor;
                    }
                }

                // Only i = 0 can meet d < lowValue; for any later i, the previous pass has already
                // returned for every d below lowValue.
                for (int i = 0; i < _valueList.Count - 1; i++)
                {
                    double lowValue = (double)_valueList.GetKey(i);
                    double hiValue = (double)_valueList.GetKey(i + 1);

                    //return the top color of the i index
                    if (d < lowValue)
                    {
                        ValueColors le = (ValueColors)_valueList.GetByIndex(i);

                        c1 = le.LowerColor;
                        return c1;

                    }
                    else if (d < hiValue)
                    {
                        ValueColors lo = (ValueColors)_valueList.GetByIndex(i);
                        Color c1aux = lo.UpperColor;
                        lowValue = lo.Value;

                        ValueColors hi = (ValueColors)_valueList.GetByIndex(i + 1);
                        Color c2 = hi.LowerColor;
                        hiValue = hi.Value;
                        #region Interpolation Code
                        // Per-channel blend; FromArgb(r, g, b) gives an opaque color. Example:
                        // lower UpperColor (0, 0, 0), upper LowerColor (200, 100, 50), keys 0 and
                        // 10 and d = 5 give t = 0.5 and (100, 50, 25); Floor rounds fractional
                        // channels down.
                        int r1 = c1aux.R;
                        int g1 = c1aux.G;
                        int b1 = c1aux.B;
                        int r2 = c2.R;
                        int g2 = c2.G;
                        int b2 = c2.B;
                        double t = (d - lowValue) / (hiValue - lowValue);
                        int ri = (int)Math.Floor(t * ((double)(r2 - r1)) + (double)r1);
                        int gi = (int)Math.Floor(t * ((double)(g2 - g1)) + (double)g1);
                        int bi = (int)Math.Floor(t * ((double)(b2 - b1)) + (double)b1);
                        Color cinterp = Color.FromArgb(ri, gi, bi);

                        return cinterp;
                        #endregion
                    }
                }

                // Reached only when d is at or above the last key.
                ValueColors valorMais1 = (ValueColors)_valueList.GetByIndex(_valueList.Count - 1);
                return valorMais1.UpperColor;
            }

            return Color.Empty;
        }

        #endregion

        #region Formatting Services

        /// <summary>
        /// Appends one ValueColor element per entry to colorTbl, in ascending value order; existing
        /// children of colorTbl are kept. Value is written with the invariant culture, matching the
        /// culture the Parse overloads use by default. Colors go through ColorHelper.FormatColor
        /// and are read back by ColorHelper.GetColor.
        /// </summary>
        public void Format(XmlNode colorTbl)
        {
            //save the color keys
            if (_valueList != null)
            {
                for (int i = 0; i < _valueList.Count; i++)
                {
                    //get the valuecolor object
                    ValueColors v = _valueList.GetByIndex(i) as ValueColors;
                    if (v != null)
                    {
                        XmlElement elVal = colorTbl.OwnerDocument.CreateElement("ValueColor");

                        //<ValueColor Value="0.5" LowerColor ="0xf78912" UpperColor="0xf42090" />

                        elVal.SetAttribute("Value", v.Value.ToString(CultureInfo.InvariantCulture));
                        elVal.SetAttribute("LowerColor", ColorHelper.FormatColor(v.LowerColor));
                        elVal.SetAttribute("UpperColor", ColorHelper.FormatColor(v.UpperColor));

                        // Parse reads a missing Allocation as an empty string, so leaving the
                        // attribute out reads back the same tag.
                        if (v.Allocation.Length > 0) //no need for an element when there's no allocation
                        {
                            elVal.SetAttribute("Allocation", v.Allocation);
                        }
                        colorTbl.AppendChild(elVal);
                    }
                }
            }
        }

        /// <summary>
        /// Builds Root containing ColorTable, preceded by an XML declaration. The Parse overloads
        /// taking a document look for ColorTable under the document element, so this is the layout
        /// they read.
        /// </summary>
        public XmlDocument Format()
        {
            XmlDocument xd = new XmlDocument();

            //<Root>
            System.Xml.XmlElement elRoot = xd.CreateElement("Root");
            xd.AppendChild(elRoot);

            //xml declaration <?xml version="1.0" encoding="UTF-16" standalone="yes"?>
            System.Xml.XmlDeclaration xnDecl = xd.CreateXmlDeclaration(
                "1.0",
                "UTF-16",
                "yes");
            // Inserted before Root so the declaration is the document's first node.
            xd.InsertBefore(xnDecl, elRoot);

            //fill out the document
            //<ColorTable>
            XmlElement elTable = xd.CreateElement("ColorTable");
            elRoot.AppendChild(elTable); //add the color table to the document

            Format(elTable);

            return xd;
        }

        /// <summary>
        /// Computes text layout for GetImage: fh is the room the labels need, y1 the top row of
        /// horizontal text, y2 the bottom of the color band and y3 the last pixel row, where
        /// vertical text ends. y1 never rises above row minColorHeight, which GetImage passes as
        /// its minimum text height of 20. The vc and ss arguments are overwritten as scratch
        /// values.
        /// </summary>
        private static void CalcStrings(Graphics g, ColorLgdInfo info, System.Collections.SortedList valList, Font font, ValueColors vc, int minColorHeight, ref float fh, ref float y1, ref float y2, ref float y3, ref string sv, ref SizeF ss, ref int maxDigits)
        {
            float maxStrWid = 0.0f;

            //if we draw them vertically then the maximal height will come
            //from the widest string
            if (info.DrawTextVertical)
            {
                // Vertical labels stand on end, so the widest measured label gives the height they
                // need.
                for (int i = 0; i < valList.Count; i++)
                {
                    vc = valList.GetByIndex(i) as ValueColors;
                    if (vc != null)
                    {
                        ss = g.MeasureString(vc.StringToDraw, font);
                        maxStrWid = Math.Max(maxStrWid, ss.Width);
                        maxDigits = Math.Max(maxDigits, sv.Length);
                    }
                }

                fh = maxStrWid;
                // Example: height 50 and widest label 18 give y1 = 32 and a band ending at y2 =
                // 27, leaving 5 pixels between band and text.
                y1 = Math.Max(info.Height - fh, (float)minColorHeight);
                y2 = y1 - 5;

                //if not vertical it will be from the font height
            }
            else
            {
                //FontHeight is greater than ss.Height it includes ascender, descender, and line spacing
                fh = (float)font.Height;
                // Example: height 50 and font height 14 give y1 = y2 = 36, so text starts right
                // below the band.
                y1 = Math.Max(info.Height - fh, (float)minColorHeight);
                y2 = y1;
            }

            y3 = info.Height - 1;

        }

        /// <summary>
        /// Renders a legend bitmap, info.Width by info.Height, from info.Xml. It parses the table
        /// with the invariant culture and sets each entry's label from info.DrawValueMode. It
        /// shrinks the font until the color band keeps enough height, then paints bands, labels,
        /// separators and border as resultPanel_Paint does, and rotates the image when DrawVertical
        /// is set. An empty table gives a plain background.
        /// </summary>
        public static Bitmap GetImage(ColorLgdInfo info)
        {
            Bitmap bitmap = new Bitmap(info.Width, info.Height);
            Graphics g = Graphics.FromImage(bitmap);

            RectangleF rect = new RectangleF(0, 0, info.Width, info.Height);
            SolidBrush backgroundBrush = new SolidBrush(info.BackgroundColor);
            g.FillRectangle(backgroundBrush, rect);

            //the culture for parsing
            CultureInfo ci = CultureInfo.InvariantCulture;

            SortedList valList = ColorTableBuilder.Parse(info.Xml, ci);
            if (valList != null && valList.Count > 0)
            {
                //preliminary data
                ValueColors vc1 = valList.GetByIndex(0) as ValueColors;
                ValueColors vc2 = valList.GetByIndex(valList.Count - 1) as ValueColors;
                ValueColors vc3 = null;

                bool drwVert = info.DrawTextVertical;
                int dp = info.DecimalPlaces;

                float y, y1 = 0, y2 = 0, y3 = 0;
                float x;
                // Keys are placed between 10 % and 90 % of the width, as in the preview.
                float scWid = Convert.ToInt32(info.Width);
                float scWid1 = 0.8f * scWid;
                float v1 = (float)vc1.Value;
                float v2 = (float)vc2.Value;

                // Full legend height, the figure the font-shrinking loop measures against.
                float minColorHeight = info.Height;

                float fh = 0; //font height

                int minTextHeight = 20;

                string sv = "";
                SizeF ss = new SizeF();

                //get the maximum number of digits in all StringToDraw
                int maxDigits = 0;

                Font font = new Font("Tahoma", info.FontSize);

                // With a mode of zero or less, labels stay as the parsed entries hold them.
                if (info.DrawValueMode > 0)
                {
                    //set the strings to draw according to the draw mode
                    switch (info.DrawValueMode)
                    {
                        // The allocation modes label only entries tagged LWT, UPT, LWW, UPW or
                        // MDV, using values from info rather than the entry's key; see
                        // SetMdvWrnTol.
                        case (int)DrawValueMode.MDVTolWarning:
                            ColorTableBuilder.SetMdvWrnTol(info, valList, true, true, true, ci, dp, maxDigits);
                            break;
                        case (int)DrawValueMode.MDVTol:
                            ColorTableBuilder.SetMdvWrnTol(info, valList, true, false, true, ci, dp, maxDigits);
                            break;
                        case (int)DrawValueMode.TolOnly:
                            ColorTableBuilder.SetMdvWrnTol(info, valList, false, false, true, ci, dp, maxDigits);
                            break;
                        // Jumper labels the tagged entries first. Each untagged entry then gets a
                        // value interpolated linearly between the ValueToDraw of the nearest
                        // earlier and later entries whose label parses as a number. Example: keys
                        // 0 and 10 drawing -0.05 and 0.05 give a key at 5 the label 0.
                        case (int)DrawValueMode.Jumper:
                            ColorTableBuilder.SetMdvWrnTol(info, valList, true, true, true, ci, dp, maxDigits);
                            //interpolate the values without a string between the numeric ones
                            for (int i = 0; i < valList.Count; i++)
                            {
                                vc3 = valList.GetByIndex(i) as ValueColors;
                                if (string.IsNullOrEmpty(vc3.StringToDraw))
                                {
                                    bool mxdOk = ColorTableBuilder.FindLastValue(valList, i, out double mdxX, out double mdxY);
                                    bool mndOk = ColorTableBuilder.FindNextValue(valList, i, out double mnxX, out double mnxY);
                                    // An entry lacking a numeric label on either side keeps its
                                    // empty label.
                                    if (mxdOk && mndOk)
                                    {
                                        var val = vc3.Value;
                                        var vNew = -1 * ((((mdxX - val) / (mdxX - mnxX)) * (mdxY - mnxY)) - mdxY);
                                        vc3.StringToDraw = ColorTableBuilder.ValueToString(vNew, dp, maxDigits, info.RmvTrailingZeros, ci);
                                    }
                                }
                            }
                            break;
                        case (int)DrawValueMode.AllValues:
                            for (int i = 0; i < valList.Count; i++)
                            {
                                vc3 = valList.GetByIndex(i) as ValueColors;
                                vc3.StringToDraw = ColorTableBuilder.ValueToString(vc3.Value, dp, maxDigits, info.RmvTrailingZeros, ci);
                            }
                            break;
                        // Any other positive mode clears every label.
                        default:
                            for (int i = 0; i < valList.Count; i++)
                            {
                                vc3 = valList.GetByIndex(i) as ValueColors;
                                vc3.StringToDraw = "";
                            }
                            break;
                    }
                }

                //get the height and the strings for the upper and lower values
                CalcStrings(g, info, valList, font, vc3, minTextHeight, ref fh, ref y1, ref y2, ref y3, ref sv, ref ss, ref maxDigits);
                //make the font smaller depending on the height
                if (minColorHeight - fh < minTextHeight)
                {
                    // Example: a 50 pixel legend with font height 35 leaves 15 < 20, so the font
                    // shrinks one point at a time until at least 20 pixels remain or the size
                    // reaches 1.
                    do
                    {
                        // The smaller size is written back into info, so it persists in the
                        // property grid and in later renders.
                        info.FontSize -= 1;
                        font = new Font("Tahoma", info.FontSize);
                        CalcStrings(g, info, valList,  font, vc3, minTextHeight, ref fh, ref y1, ref y2, ref y3, ref sv, ref ss, ref maxDigits);
                    }
                    while ((minColorHeight - fh < minTextHeight) && (info.FontSize > 1));
                }

                //pen to draw the separator line
                Pen sepLinePen = new Pen(info.SeparatorColor);
                //pen to draw the border
                Pen borderPen = new Pen(info.BorderColor);

                // The first entry's LowerColor fills from the left edge to its mark, and the last
                // entry's UpperColor from its mark to the right edge. Each span between marks is a
                // horizontal gradient from the lower entry's UpperColor to the upper entry's
                // LowerColor. Fills end at y2, leaving the rows below for labels.
                for (int i = 0; i < valList.Count; i++)
                {
                    Brush colorBrush;

                    vc3 = valList.GetByIndex(i) as ValueColors;
                    if (vc3 != null)
                    {
                        Color c3 = vc3.LowerColor;
                        // The mark position x is the key mapped into 10 %–90 % of the width, or
                        // the middle when first and last keys are equal. Example: width 300, keys
                        // 0 and 10, key 5 gives x = 0.5 × 240 + 30 = 150.
                        y = (float)vc3.Value;

                        sv = ValueToString(y, dp, maxDigits, info.RmvTrailingZeros, ci);

                        //calculate the x position of the value
                        x = (v2 - v1 == 0) ? scWid / 2 : (float)(((y - v1) / (v2 - v1)) * scWid1 + 0.1 * scWid);

                        //draw the first rect
                        if (i == 0)
                        {
                            colorBrush = new SolidBrush(vc3.LowerColor);
                            rect = new RectangleF(0, 0, x, y2);
                            g.FillRectangle(colorBrush, rect);
                        }

                        //if only one interval draw two rects
                        if (i == valList.Count - 1)
                        {
                            colorBrush = new SolidBrush(vc3.UpperColor);
                            // Extends one pixel past the right edge of the bitmap.
                            rect = new RectangleF(x, 0, scWid - x + 1, y2);
                            g.FillRectangle(colorBrush, rect);
                        }

                        //draw the gradient 
                        if (valList.Count > 1 && i < valList.Count - 1)
                        {
                            ValueColors vNext = valList.GetByIndex(i + 1) as ValueColors;

                            Color cw = vNext.LowerColor;
                            float nextValue = (float)vNext.Value;

                            //compute the interval bar
                            float nx = (v2 - v1 == 0) ? scWid / 2 : (float)(((nextValue - v1) / (v2 - v1)) * scWid1 + 0.1 * scWid);
                            // The extra pixel makes each gradient overlap the start of the next
                            // fill.
                            rect = new RectangleF(x, 0, nx - x + 1, y2);
                            colorBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, vc3.UpperColor, cw, 0F);
                            g.FillRectangle(colorBrush, rect);

                        }

                        //draws the string 
                        DrawMyString(g, drwVert, vc3.StringToDraw, font, Brushes.Black, x, y1, y3);

                        if (info.DrawSeparator)
                        {
                            Point[] pts = new Point[2];
                            pts[0] = new Point((int)x, 0);
                            // The separator runs from the top row to the last row of the color
                            // band.
                            pts[1] = new Point((int)x, (int)y2 - 1);
                            g.DrawLines(sepLinePen, pts);
                        }
                    }
                }

                if (info.DrawBorder)
                {
                    rect = new RectangleF(0, 0, info.Width, info.Height);
                    // DrawRectangle covers width + 1 by height + 1 pixels, so both sizes are
                    // reduced by one to keep the right and bottom edges inside the bitmap.
                    g.DrawRectangle(borderPen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                }

                if (sepLinePen != null)
                    sepLinePen.Dispose();
                if (borderPen != null)
                    borderPen.Dispose();

            }

            if (info.DrawVertical)
            {
                // Rotation swaps the sides, so the legend becomes info.Height wide and info.Width
                // tall, read from bottom to top.
                bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
            }

            return bitmap;
        }

        /// <summary>
        /// Searches backward from the entry before actI for the nearest entry whose label parses as
        /// a number, and returns its key and ValueToDraw. Returns false with zeros when none is
        /// found, including for actI = 0.
        /// </summary>
        private static bool FindLastValue(SortedList valList, int actI, out double listVal, out double drawVal)
        {           
            int end = actI - 1;
            for (int i = end; i >= 0; i--)
            {
                var tv = valList.GetByIndex(i) as ValueColors;
                if (double.TryParse(tv.StringToDraw, out double val))
                {
                    listVal = tv.Value;
                    drawVal = tv.ValueToDraw;
                    return true;
                }
            }
            listVal = 0;
            drawVal = 0;
            return false;
        }

        /// <summary>
        /// Forward counterpart of FindLastValue, starting after actI; returns false when actI is
        /// the last entry.
        /// </summary>
        private static bool FindNextValue(SortedList valList, int actI, out double listVal, out double drawVal)
        {
            int st = actI + 1;
            for (int i = st; i < valList.Count; i++)
            {
                var tv = valList.GetByIndex(i) as ValueColors;
                if (double.TryParse(tv.StringToDraw, out double val))
                {
                    listVal = tv.Value;
                    drawVal = tv.ValueToDraw;
                    return true;
                }
            }
            listVal = 0;
            drawVal = 0;
            return false;
        }
     

        /// <summary>
        /// Labels entries by their Allocation tag. LWT and UPT get info.LowerTol and info.UpperTol
        /// when drwTol; LWW and UPW get the warning limits when drwWrn; MDV gets info.MiddleVal
        /// when drwMdv. Other entries keep their label, and tags are compared case-sensitively.
        /// </summary>
        private static void SetMdvWrnTol(ColorLgdInfo info, SortedList valList, bool drwMdv, bool drwWrn, bool drwTol, CultureInfo ci, int dp, int maxDigits)
        {
            for (int i = 0; i < valList.Count; i++)
            {
                var vc3 = valList.GetByIndex(i) as ValueColors;

                //set strings for upper and lower limits
                if (drwTol)
                {
                    if (vc3.Allocation == "LWT")
                    {
                        vc3.StringToDraw = ColorTableBuilder.ValueToString(info.LowerTol, dp, maxDigits, info.RmvTrailingZeros, ci);                       
                    }
                    else if (vc3.Allocation == "UPT")
                    {
                        vc3.StringToDraw = ColorTableBuilder.ValueToString(info.UpperTol, dp, maxDigits, info.RmvTrailingZeros, ci);
                    }
                }

                //set strings for upper and lower warning values
                if (drwWrn)
                {
                    if (vc3.Allocation == "LWW")
                    {
                        vc3.StringToDraw = ColorTableBuilder.ValueToString(info.LowerWrn, dp, maxDigits, info.RmvTrailingZeros, ci);
                    }
                    else if (vc3.Allocation == "UPW")
                    {
                        vc3.StringToDraw = ColorTableBuilder.ValueToString(info.UpperWrn, dp, maxDigits, info.RmvTrailingZeros, ci);
                    }
                }

                //set the script for middle value
                if (drwMdv)
                {
                    if (vc3.Allocation == "MDV")
                    {
                        vc3.StringToDraw = ColorTableBuilder.ValueToString(info.MiddleVal, dp, maxDigits, info.RmvTrailingZeros, ci);
                    }
                }
            }
        }

        /// <summary>
        /// Centers sa horizontally on x1. Horizontal text starts at row y1. Vertical text, laid out
        /// top to bottom, ends at row y2, because its measured width is its length on the page.
        /// </summary>
        private static void DrawMyString(Graphics g, bool vertical, string sa, Font font, Brush brs, float x1, float y1, float y2)
        {
            SizeF ss = g.MeasureString(sa, font);

            if (vertical)
            {
                //Inverts rotation of the letter
                int rotAngle = (int)ss.Width;
                StringFormat sf1 = new StringFormat(StringFormatFlags.DirectionVertical);

                g.DrawString(sa, font, brs,
                    x1 - ss.Height / 2,
                    y2 - rotAngle,
                    sf1);
            }
            else
            {
                g.DrawString(sa, font, brs,
                    x1 - ss.Width / 2,
                    y1);
            }
        }

        /// <summary>
        /// Formats val with dp decimals in ci, optionally trims trailing zeros and then a trailing
        /// point, and left-pads with spaces to digits characters. Example: 1.5 with dp 3 gives
        /// "1.500", trimmed to "1.5", which becomes "   1.5" with digits 6.
        /// </summary>
        private static string ValueToString(double val, int dp, int digits, bool rtz, CultureInfo ci)
        {
            //formats the string
            string sv = val.ToString("F" + dp.ToString(), ci);
            if (rtz)
            {
                sv = sv.TrimEnd('0').TrimEnd('.');
            }
            if (sv.Length < digits)
            {
                sv = sv.PadLeft(digits);
            }

            return sv;
        }


        /// <summary>
        /// The XmlDocument overloads read the ColorTable child of the document element, as written
        /// by Format(); when that child is absent, the result is an empty list.
        /// </summary>
        private static SortedList Parse(XmlDocument xd)
        {
            XmlNode xn = xd.DocumentElement.SelectSingleNode("ColorTable");
            CultureInfo ci = CultureInfo.InvariantCulture;
            return ColorTableBuilder.Parse(xn, ci);
        }

        private static SortedList Parse(XmlDocument xd, CultureInfo ci)
        {
            XmlNode xn = xd.DocumentElement.SelectSingleNode("ColorTable");
            return ColorTableBuilder.Parse(xn, ci);
        }

        private static SortedList Parse(XmlNode xn)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            return ColorTableBuilder.Parse(xn, ci);
        }

        private static SortedList Parse(XmlNode xn, CultureInfo ci)
        {
            SortedList valueList = new SortedList();

            if (xn != null)
            {
                //get the color value mappings
                XmlNodeList vcLst = xn.SelectNodes("ValueColor");
                foreach (XmlNode vcNode in vcLst)
                {
                    XmlNode vn = vcNode.Attributes.GetNamedItem("Value");
                    XmlNode lcn = vcNode.Attributes.GetNamedItem("LowerColor");
                    XmlNode ucn = vcNode.Attributes.GetNamedItem("UpperColor");
                    XmlNode an = vcNode.Attributes.GetNamedItem("Allocation");

                    if (vn != null && lcn != null && ucn != null)
                    {
                        string s = vn.InnerText;
                        double value = Convert.ToDouble(s, ci);
                        Color lc = ColorHelper.GetColor(lcn.InnerText);
                        Color uc = ColorHelper.GetColor(ucn.InnerText);
                        string allo = "";
                        if (an != null)
                        {
                            allo = an.InnerText;
                        }

                        ValueColors vc = new ValueColors(value, lc, uc, allo);

                        //now check to see if this value already exists in the valueMapping
                        if (valueList.ContainsKey(vc.Value))
                        {
                            // A later element with the same value replaces the earlier one;
                            // SortedList.Add would throw on the duplicate key.
                            valueList.Remove(vc.Value);
                        }

                        valueList.Add(vc.Value, vc);
                    }
                }
            }
            return valueList;
        }

        /// <summary>
        /// draws the preview
        /// </summary>
        private void resultPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Paints the preview in rows: values along the top at font height ys, then the color
            // band of height scHgt1 = height - 3 ys. Below that comes one row for edit markers,
            // then allocation tags in the bottom row. Marks use the same 10 %–90 % mapping as
            // GetImage and resultPanel_MouseMove.
            Graphics g = e.Graphics;

            Pen rfPen1 = new Pen(Brushes.Black, 2F);
            // Create font and brush.
            Font stFt = new Font("Arial", 10);
            g.FillRectangle(Brushes.LightGray, e.ClipRectangle);

            //Only attempt painting when we have at least one key
            if (_valueList != null && _valueList.Count > 0)
            {
                ValueColors vc1 = _valueList.GetByIndex(0) as ValueColors;
                ValueColors vc2 = _valueList.GetByIndex(_valueList.Count - 1) as ValueColors;

                float v1 = (float)vc1.Value;
                float v2 = (float)vc2.Value;

                float scWid = resultPanel.Width;

                float scWid1 = 0.8f * scWid;

                float scHgt = resultPanel.Height;
                float ys = stFt.Height;
                float scHgt1 = scHgt - 3f * ys; //print value and allocation


                float x, y;
                RectangleF rect;
                Brush rfBrs;

                for (int i = 0; i < _valueList.Count; i++)
                {
                    ValueColors vc3 = _valueList.GetByIndex(i) as ValueColors;
                    if (vc3 != null)
                    {
                        y = (float)vc3.Value;
                        x = (v2 - v1 == 0) ? scWid / 2 : (float)(((y - v1) / (v2 - v1)) * scWid1 + 0.1 * scWid);

                        // Uses the current culture and the default float text, unlike the
                        // invariant text in the XML.
                        string sv = y.ToString();
                        SizeF ss = g.MeasureString(sv, stFt);

                        string wt = vc3.Allocation;
                        if (wt.Length > 0)
                        {
                            SizeF ss1 = g.MeasureString(wt, stFt);
                            g.DrawString(wt, stFt, Brushes.Black, x - ss1.Width / 2, scHgt - ys);
                        }

                        //draw the first rect
                        if (i == 0)
                        {
                            rfBrs = new SolidBrush(vc3.LowerColor);
                            rect = new RectangleF(0f, ys, x, scHgt1);
                            g.FillRectangle(rfBrs, rect);
                        }

                        //if only one interval draw two rects
                        if (i == _valueList.Count - 1)
                        {
                            rfBrs = new SolidBrush(vc3.UpperColor);
                            rect = new RectangleF(x, ys, scWid - x, scHgt1);
                            g.FillRectangle(rfBrs, rect);
                        }

                        if (_valueList.Count > 1 && i < _valueList.Count - 1)
                        {
                            ValueColors vNext = _valueList.GetByIndex(i + 1) as ValueColors;

                            Color cw = vNext.LowerColor;
                            float nextValue = (float)vNext.Value;

                            float nx = (v2 - v1 == 0) ? scWid / 2 : (float)(((nextValue - v1) / (v2 - v1)) * scWid1 + 0.1 * scWid);
                            rect = new RectangleF(x, ys, nx - x, scHgt1);
                            rfBrs = new System.Drawing.Drawing2D.LinearGradientBrush(rect, vc3.UpperColor, cw, 0F);
                            g.FillRectangle(rfBrs, rect);
                        }

                        g.DrawString(sv, stFt, Brushes.Black, x - ss.Width / 2, 0);

                        //check if the current round is on one of the ColorBlocksBeing Edited
                        if (_inEdit)
                        {
                            // Marks the key or keys being edited with a 2 pixel line in the row
                            // between band and tags.
                            if (_vc1.Value == _vc2.Value)
                            {
                                if (y == _vc1.Value)
                                {
                                    g.DrawLine(rfPen1,
                                    x,
                                    ys + scHgt1,
                                    x,
                                    scHgt - ys);
                                }
                            }
                            else
                            {
                                if (y == _vc1.Value)
                                {
                                    g.DrawLine(rfPen1,
                                    x,
                                    ys + scHgt1,
                                    x,
                                    scHgt - ys);
                                }

                                if (y == _vc2.Value)
                                {
                                    g.DrawLine(rfPen1,
                                    x,
                                    ys + scHgt1,
                                    x,
                                    scHgt - ys);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inserts vc, replacing any entry with the same value, then marks dirty and refreshes the
        /// combo box and preview.
        /// </summary>
        private void AddNewValue(ValueColors vc)
        {
            if (_valueList.ContainsKey(vc.Value))
            {
                _valueList.Remove(vc.Value);
            }

            _valueList.Add(vc.Value, vc);

            //set that we're dirty
            this.Dirty = true;

            this.ExistingValues();
            this.RefreshPreview();
        }

        /// <summary>
        /// Contains on a SortedList checks keys, so only an exact value match is removed; a removal
        /// marks dirty and refreshes.
        /// </summary>
        private void RemoveValue(double val)
        {
            if (_valueList.Contains(val))
            {
                _valueList.Remove(val);
                this.Dirty = true;

                //refresh the combobox keys
                this.ExistingValues();
                this.RefreshPreview();
            }
        }

        /// <summary>
        /// In edit mode, copies the UpperColor of _vc1 and the LowerColor of _vc2 into the list
        /// entries with the same values. Lookup by key means nothing is added when a value is
        /// absent. When _vc1 and _vc2 came from the list, they are those entries and the copy
        /// changes nothing. Redraws only when the list has at least one key.
        /// </summary>
        private void RefreshPreview()
        {
            if (_valueList != null && _valueList.Count >= 1)
            {
                if (_inEdit)
                {
                    //these checks are here only because we dont want to add kvp's with default colors if they don't exist
                    int idx = _valueList.IndexOfKey(_vc1.Value);
                    if (idx >= 0)
                    {
                        ValueColors val1 = (ValueColors)_valueList.GetByIndex(idx);
                        val1.UpperColor = _vc1.UpperColor;
                    }

                    idx = _valueList.IndexOfKey(_vc2.Value);
                    if (idx >= 0)
                    {
                        ValueColors val2 = (ValueColors)_valueList.GetByIndex(idx);
                        val2.LowerColor = _vc2.LowerColor;
                    }
                }

                resultPanel.Invalidate();
            }
        }

        /// <summary>
        /// Fills the combo box with the keys in ascending order and returns them. With an empty
        /// list the box is not cleared, so it keeps the previous values.
        /// </summary>
        private object[] ExistingValues()
        {
            object[] vals = new object[_valueList.Count];
            for (int i = 0; i < _valueList.Count; i++)
            {
                double d = (double)_valueList.GetKey(i);
                vals[i] = d;
            }

            if (vals.Length > 0)
            {
                this.comboBox1.Items.Clear();
                comboBox1.Items.AddRange(vals);
            }

            return vals;
        }

        /// <summary>
        /// Adds the typed value, parsed with the current culture, with the tag from tbxAllo.
        /// GetValueColors returns the matching entry as vc1 when the value exists, so an existing
        /// key keeps its colors and only its tag changes. A new key starts with the colors
        /// ValueColors(double) gives it.
        /// </summary>
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            if (comboBox1.Text.Length > 0 && double.TryParse(comboBox1.Text, out double v))
            {
                ValueColors vc1 = new ValueColors(0.0);
                ValueColors vc2 = new ValueColors(0.0);

                this.GetValueColors(v, out vc1, out vc2);

                if (vc1.Value == v)
                {
                    //existing value, set the allocation and replace it
                    vc1.Allocation = tbxAllo.Text;
                    AddNewValue(vc1);
                }
                else
                {
                    //new value with default colors
                    ValueColors vc3 = new ValueColors(0.0);
                    vc3.Value = v;
                    vc3.Allocation = tbxAllo.Text;
                    AddNewValue(vc3);
                }
            }
        }

        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            if (comboBox1.Text.Length > 0 && double.TryParse(comboBox1.Text, out double d))
            {
                this.RemoveValue(d);
            }
        }

        private void btnEditOK_Click(object sender, System.EventArgs e)
        {
            SetInEdit(false);
        }

        /// <summary>
        /// Switches edit mode. Leaving it clears the value labels, greys both pickers and unchecks
        /// the equal toggle. In either mode, the pickers, toggle, copy buttons and Edit OK button
        /// are enabled or disabled to match.
        /// </summary>
        private void SetInEdit(bool cbo)
        {
            // Set before the pickers are greyed, so any ColorChanged raised by that is ignored by
            // the handlers.
            _inEdit = cbo;

            if (!_inEdit)
            {
                //clear the label boxes
                lblValue1.Text = ""; lblValue2.Text = "";

                //clear the color pickers
                ctrlColorPicker1.PrimaryColor = Color.Gray;
                ctrlColorPicker2.PrimaryColor = Color.Gray;

                chbEqual.Checked = false;
            }

            //enable or disable the color pickers
            ctrlColorPicker1.Enabled = cbo;
            ctrlColorPicker2.Enabled = cbo;
            chbEqual.Enabled = cbo;
            btn12.Enabled = cbo;
            btn21.Enabled = cbo;
            btnEditOK.Enabled = cbo;

            //refresh the preview
            this.RefreshPreview();
        }

        private void btn21_Click(object sender, System.EventArgs e)
        {
            ctrlColorPicker1.PrimaryColor = ctrlColorPicker2.PrimaryColor;
        }

        private void btn12_Click(object sender, System.EventArgs e)
        {
            ctrlColorPicker2.PrimaryColor = ctrlColorPicker1.PrimaryColor;
        }

        /// <summary>
        /// Shows the tag of the selected key. The items are the keys themselves, so GetValueColors
        /// returns that key as vc1. Parsing uses the current culture, as the items' text does.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            double v = Convert.ToDouble(comboBox1.Text);
            ValueColors vc1 = new ValueColors(0.0);
            ValueColors vc2 = new ValueColors(0.0);

            this.GetValueColors(v, out vc1, out vc2);
            tbxAllo.Text = vc1.Allocation;
        }

        /// <summary>
        /// Opens the legend panel over the editor with a ColorLgdInfo built from the current table
        /// and fixed starting values: tolerance ±0.05, warning ±0.03, 300 by 50 pixels. Does
        /// nothing for an empty list.
        /// </summary>
        private void btnPicCreation_Click(object sender, System.EventArgs e)
        {
            if (_valueList.Count > 0)
            {
                cli = new ColorLgdInfo(this.Format());
                cli.UpperTol = 0.05;
                cli.LowerTol = -0.05;
                cli.UpperWrn = 0.03;
                cli.LowerWrn = -0.03;
                cli.Width = 300;
                cli.Height = 50;

                pnlPicCreation.Location = new System.Drawing.Point(14, 44);
                pnlPicCreation.Visible = true;
                propertyGrid1.SelectedObject = cli;
                pictureBox1.Image = ColorTableBuilder.GetImage(cli);
            }
        }

        private void btnBack_Click(object sender, System.EventArgs e)
        {
            pnlPicCreation.Visible = false;
        }

        /// <summary>
        /// Any edit in the grid re-renders the legend from cli.
        /// </summary>
        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            pictureBox1.Image = ColorTableBuilder.GetImage(cli);
        }

        /// <summary>
        /// Stores the shown legend under the name in tbxPicNam; nothing happens until DBsMgr has
        /// been set.
        /// </summary>
        private void btnSavePic_Click(object sender, System.EventArgs e)
        {
            if (_dbsMgr != null)
            {
                _dbsMgr.SaveImgToDBs(this.tbxPicNam.Text, this.pictureBox1.Image);
            }
        }

        #endregion

        #region Dispose Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.resultPanel = new ColorTableBuilder.DoubleBufferedPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.ctrlColorPicker1 = new CyveRio.DsgControls.ctrlColorPicker();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tbxAllo = new System.Windows.Forms.TextBox();
            this.btnEditOK = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lblPreview = new System.Windows.Forms.Label();
            this.lblEdit = new System.Windows.Forms.Label();
            this.lblValue2 = new System.Windows.Forms.Label();
            this.lblValue1 = new System.Windows.Forms.Label();
            this.ctrlColorPicker2 = new CyveRio.DsgControls.ctrlColorPicker();
            this.btn21 = new System.Windows.Forms.Button();
            this.btn12 = new System.Windows.Forms.Button();
            this.chbEqual = new System.Windows.Forms.CheckBox();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnSavePic = new System.Windows.Forms.Button();
            this.tbxPicNam = new System.Windows.Forms.TextBox();
            this.pnlPicCreation = new System.Windows.Forms.Panel();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnPicCreation = new System.Windows.Forms.Button();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlPicCreation.SuspendLayout();
            this.SuspendLayout();

            this.resultPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.resultPanel.Location = new System.Drawing.Point(14, 115);
            this.resultPanel.Name = "resultPanel";
            this.resultPanel.Size = new System.Drawing.Size(827, 102);
            this.resultPanel.TabIndex = 0;

            this.label1.BackColor = System.Drawing.Color.OrangeRed;
            this.label1.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(14, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(827, 32);
            this.label1.TabIndex = 1;
            this.label1.Text = "ColorTableBuilder";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.panel1.Location = new System.Drawing.Point(656, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(153, 33);
            this.panel1.TabIndex = 9;

            this.label2.Location = new System.Drawing.Point(729, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 18);
            this.label2.TabIndex = 12;
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.ctrlColorPicker1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ctrlColorPicker1.DrawStyle = CyveRio.DsgControls.ctrlColorPicker.eDrawStyle.Red;
            this.ctrlColorPicker1.Enabled = false;
            this.ctrlColorPicker1.Location = new System.Drawing.Point(14, 223);
            this.ctrlColorPicker1.Name = "ctrlColorPicker1";
            this.ctrlColorPicker1.PrimaryColor = System.Drawing.Color.Gainsboro;
            this.ctrlColorPicker1.Size = new System.Drawing.Size(391, 219);
            this.ctrlColorPicker1.TabIndex = 13;

            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(12, 30);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(100, 21);
            this.comboBox1.TabIndex = 14;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);

            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.tbxAllo);
            this.panel2.Controls.Add(this.btnEditOK);
            this.panel2.Controls.Add(this.btnRemove);
            this.panel2.Controls.Add(this.btnAdd);
            this.panel2.Controls.Add(this.lblPreview);
            this.panel2.Controls.Add(this.lblEdit);
            this.panel2.Controls.Add(this.comboBox1);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Location = new System.Drawing.Point(14, 44);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(827, 65);
            this.panel2.TabIndex = 15;

            this.tbxAllo.Location = new System.Drawing.Point(119, 30);
            this.tbxAllo.Name = "tbxAllo";
            this.tbxAllo.Size = new System.Drawing.Size(103, 20);
            this.tbxAllo.TabIndex = 21;

            this.btnEditOK.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnEditOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEditOK.Location = new System.Drawing.Point(460, 30);
            this.btnEditOK.Name = "btnEditOK";
            this.btnEditOK.Size = new System.Drawing.Size(110, 23);
            this.btnEditOK.TabIndex = 20;
            this.btnEditOK.Text = "Edit OK";
            this.btnEditOK.UseVisualStyleBackColor = true;
            this.btnEditOK.Click += new System.EventHandler(this.btnEditOK_Click);

            this.btnRemove.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemove.Location = new System.Drawing.Point(309, 30);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 19;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);

            this.btnAdd.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.Location = new System.Drawing.Point(228, 30);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 17;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);

            this.lblPreview.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblPreview.Location = new System.Drawing.Point(653, 2);
            this.lblPreview.Name = "lblPreview";
            this.lblPreview.Size = new System.Drawing.Size(70, 20);
            this.lblPreview.TabIndex = 16;
            this.lblPreview.Text = "Preview:";

            this.lblEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblEdit.Location = new System.Drawing.Point(9, 7);
            this.lblEdit.Name = "lblEdit";
            this.lblEdit.Size = new System.Drawing.Size(260, 20);
            this.lblEdit.TabIndex = 15;
            this.lblEdit.Text = "Edit:";

            this.lblValue2.BackColor = System.Drawing.Color.Gainsboro;
            this.lblValue2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblValue2.Location = new System.Drawing.Point(606, 227);
            this.lblValue2.Name = "lblValue2";
            this.lblValue2.Size = new System.Drawing.Size(86, 20);
            this.lblValue2.TabIndex = 18;
            this.lblValue2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.lblValue1.BackColor = System.Drawing.Color.Gainsboro;
            this.lblValue1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblValue1.Location = new System.Drawing.Point(170, 227);
            this.lblValue1.Name = "lblValue1";
            this.lblValue1.Size = new System.Drawing.Size(86, 20);
            this.lblValue1.TabIndex = 17;
            this.lblValue1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.ctrlColorPicker2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ctrlColorPicker2.DrawStyle = CyveRio.DsgControls.ctrlColorPicker.eDrawStyle.Red;
            this.ctrlColorPicker2.Enabled = false;
            this.ctrlColorPicker2.Location = new System.Drawing.Point(450, 223);
            this.ctrlColorPicker2.Name = "ctrlColorPicker2";
            this.ctrlColorPicker2.PrimaryColor = System.Drawing.Color.Gainsboro;
            this.ctrlColorPicker2.Size = new System.Drawing.Size(391, 219);
            this.ctrlColorPicker2.TabIndex = 16;

            this.btn21.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn21.Location = new System.Drawing.Point(412, 269);
            this.btn21.Name = "btn21";
            this.btn21.Size = new System.Drawing.Size(32, 23);
            this.btn21.TabIndex = 19;
            this.btn21.Text = "<-";
            this.btn21.UseVisualStyleBackColor = true;
            this.btn21.Click += new System.EventHandler(this.btn21_Click);

            this.btn12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn12.Location = new System.Drawing.Point(412, 298);
            this.btn12.Name = "btn12";
            this.btn12.Size = new System.Drawing.Size(32, 23);
            this.btn12.TabIndex = 20;
            this.btn12.Text = "->";
            this.btn12.UseVisualStyleBackColor = true;
           
            this.btn12.Click += new System.EventHandler(this.btn12_Click);

            this.chbEqual.Appearance = System.Windows.Forms.Appearance.Button;
            this.chbEqual.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chbEqual.Location = new System.Drawing.Point(412, 328);
            this.chbEqual.Name = "chbEqual";
            this.chbEqual.Size = new System.Drawing.Size(32, 24);
            this.chbEqual.TabIndex = 21;
            this.chbEqual.Text = "==";
            this.chbEqual.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chbEqual.UseVisualStyleBackColor = true;

            this.propertyGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.propertyGrid1.Location = new System.Drawing.Point(22, 101);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(289, 639);
            this.propertyGrid1.TabIndex = 22;
            this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);

            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pictureBox1.Location = new System.Drawing.Point(317, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(493, 732);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 23;
            this.pictureBox1.TabStop = false;

            this.btnSavePic.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSavePic.Location = new System.Drawing.Point(22, 34);
            this.btnSavePic.Name = "btnSavePic";
            this.btnSavePic.Size = new System.Drawing.Size(165, 23);
            this.btnSavePic.TabIndex = 24;
            this.btnSavePic.Text = "Save as Img in DataBase";
            this.btnSavePic.UseVisualStyleBackColor = true;
            this.btnSavePic.Click += new System.EventHandler(this.btnSavePic_Click);

            this.tbxPicNam.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxPicNam.Location = new System.Drawing.Point(22, 8);
            this.tbxPicNam.Name = "tbxPicNam";
            this.tbxPicNam.Size = new System.Drawing.Size(165, 20);
            this.tbxPicNam.TabIndex = 25;
            this.tbxPicNam.Text = "ColorTable";

            this.pnlPicCreation.Controls.Add(this.btnBack);
            this.pnlPicCreation.Controls.Add(this.pictureBox1);
            this.pnlPicCreation.Controls.Add(this.tbxPicNam);
            this.pnlPicCreation.Controls.Add(this.btnSavePic);
            this.pnlPicCreation.Controls.Add(this.propertyGrid1);
            this.pnlPicCreation.Location = new System.Drawing.Point(847, 44);
            this.pnlPicCreation.Name = "pnlPicCreation";
            this.pnlPicCreation.Size = new System.Drawing.Size(827, 754);
            this.pnlPicCreation.TabIndex = 26;

            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBack.Location = new System.Drawing.Point(22, 60);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(165, 23);
            this.btnBack.TabIndex = 26;
            this.btnBack.Text = "Cancel";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);

            this.btnPicCreation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPicCreation.Location = new System.Drawing.Point(14, 494);
            this.btnPicCreation.Name = "btnPicCreation";
            this.btnPicCreation.Size = new System.Drawing.Size(135, 23);
            this.btnPicCreation.TabIndex = 27;
            this.btnPicCreation.Text = "Create an Image";
            this.btnPicCreation.UseVisualStyleBackColor = true;
            this.btnPicCreation.Click += new System.EventHandler(this.btnPicCreation_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlPicCreation);
            this.Controls.Add(this.chbEqual);
            this.Controls.Add(this.btn12);
            this.Controls.Add(this.btn21);
            this.Controls.Add(this.lblValue2);
            this.Controls.Add(this.ctrlColorPicker2);
            this.Controls.Add(this.lblValue1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.ctrlColorPicker1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.resultPanel);
            this.Controls.Add(this.btnPicCreation);
            this.Name = "ColorTableBuilder";
            this.Size = new System.Drawing.Size(1285, 801);
            this.Load += new System.EventHandler(this.ctrlColorTableBuilder_Load);
         
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlPicCreation.ResumeLayout(false);
            this.pnlPicCreation.PerformLayout();
            this.ResumeLayout(false);
        }
      
        #endregion
    }
}
