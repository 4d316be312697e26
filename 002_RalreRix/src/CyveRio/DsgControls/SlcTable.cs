/*
 * Lays out a table of item controls described by XML on a WinForms panel, in one of two modes
 * chosen by TableStyle. In Typ0 the items are children of this panel and fill an equal grid of
 * TableCols by TableRows cells, with Distance as the gap. In the other styles a centred inner
 * panel, as wide as 80 characters of the text font, paints up to 22 text lines built from
 * TableText nodes and holds items placed by character column and line. Arrange rebuilds
 * everything. It throws away all children, creates the inner panel, parses the texts and the
 * items, then places them, and it runs on resize, on visibility change and when the style is set.
 * The grid fields that ArrangeItems computes are the ones OnPaint reads to draw the optional grid
 * lines.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;

namespace CyveRio.DsgControls
{
    public class SlcTable : Panel
    {
        #region Members

        
        private float _leftOffs;
        /// <summary>
        /// Measured size of an 80-character line in the text font; Width/80 is the width of one
        /// character, which is used to turn a character column into pixels.
        /// </summary>
        private SizeF _lineSize;
        private DsgTableStyle _tableStyle;
        private int _clickedRow;
        private int _clickedCol;
        private int _row;
        private int _col;
        /// <summary>
        /// Cell counts of the Typ0 grid; ArrangeItems divides by them, so both must be positive.
        /// </summary>
        private int _tableRows = 4;
        private int _tableCols = 6;
        /// <summary>
        /// Number of text lines the inner panel is sized for; its height is that many lines plus 7.
        /// </summary>
        private int _rows = 4;
        private int _cols = 6;
        /// <summary>
        /// Gap in pixels between neighbouring Typ0 items; half of it is applied on each side of a
        /// cell.
        /// </summary>
        private int _distance = 30;
        /// <summary>
        /// Line spacing factor shared by innerPanel_Paint and the row height in ArrangeItems, so
        /// that painted text line i and items on row i land at the same y.
        /// </summary>
        private float _lineHeightFac = 1.5f;
        private string _clickedText = "";
        private XmlNode _xnTableItems;
        private XmlNode _xnTableTexts;
        private FontFamily _itemFontFam = new FontFamily("Verdana");
        private FontFamily _textFontFam = new FontFamily("Courier New");
        private Font _textFont;
        private bool ready;
        private bool _drawGrid;
        private Keys _lastKeyCode;
        /// <summary>
        /// Grid geometry (area, cell width, row height, leftover pixels, counts) written by
        /// ArrangeItems and read by OnPaint.
        /// </summary>
        private int gw, gh;
        private int cw, rh;
        private int restW, restH;
        private int noOfColumns;
        private int noOfRows;
        /// <summary>
        /// Painted text lines indexed by row number; ParseTableTexts fills only indices 1 to 22.
        /// </summary>
        private string[] lines = new string[25];
        private Panel innerPanel;

        #endregion
        #region Constructors

        
        public SlcTable()
        {
            // Sets the culture of the whole calling thread, not just this control, so every later
            // number formatting and parsing on that thread is invariant.
            System.Threading.Thread.CurrentThread.CurrentCulture
                                = System.Globalization.CultureInfo.InvariantCulture;

            // Uses the default size from before the Size assignment below; ArrangeItems recomputes
            // these values before anything reads them.
            gw = this.Width - Padding.Left - Padding.Right;
            gh = this.Height - Padding.Top - Padding.Bottom;
            cw = gw;
            rh = gh;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            Name = "SlcTable";
            Size = new System.Drawing.Size(400, 300);
            BorderStyle = BorderStyle.FixedSingle;

            // Arrange overrides this per style, leaving scrolling on only for the non-Typ0 styles.
            AutoScroll = true;
            this.AutoScrollMargin = new Size(10, 10);
        }
        #endregion
        #region Properties

        public DsgTableStyle TableStyle
        {
            set
            {
                _tableStyle = value;
                // Changing the style rebuilds all children, because items live on this panel in
                // Typ0 and on the inner panel otherwise.
                Arrange();
            }
            get 
            {
                return _tableStyle;
            }
        }

        public string ItemDesc
        {
            get
            {
                // Joins the clicked text, _row minus one and _clickedCol with (char)255 between
                // them; for example text "Foo", _row 3 and _clickedCol 2 give "Foo", separator,
                // "2", separator, "2". It reads _row, not _clickedRow.
                return _clickedText + ((char)255) + (_row - 1) + ((char)255) + _clickedCol;
            }
        }

        public int TableRows
        {
            get
            {
                return _tableRows;
            }
            // Like the setters of TableCols, Rows and Cols, this only stores the value; it takes
            // effect at the next Arrange.
            set
            {
                _tableRows = value;
            }
        }
        public int TableCols
        {
            get
            {
                return _tableCols;
            }
            set
            {
                _tableCols = value;
            }
        }

        public int Rows
        {
            get
            {
                return _rows;
            }
            set
            {
                _rows = value;
            }
        }

        public int Cols
        {
            get
            {
                return _cols;
            }
            set
            {
                _cols = value;
            }
        }

        public bool DrawGrid
        {
            get
            {
                return _drawGrid;
            }
            set
            {
                _drawGrid = value;
                Invalidate();
            }
        }

        public int Distance
        {
            get
            {
                return _distance;
            }
            set
            {
                // Only re-places the existing items, without parsing the XML again.
                _distance = value;
                ArrangeItems();
                Invalidate();
            }
        }

        public FontFamily NewStyleFont
        {
            get
            {
                return _itemFontFam;
            }
            set
            {
                _itemFontFam = value;
            }
        }

        public FontFamily OldStyleFont
        {
            get
            {
                return _textFontFam;
            }
            set
            {
                _textFontFam = value;
            }
        }

        public float FontSize
        {
            get
            {
                // Reads _textFont, which exists only after CreateInnerPanel has got past its
                // handle and visibility check.
                return _textFont.Size;
            }
        }

        [BrowsableAttribute(false)]
        public int ClickedRow
        {
            get
            {
                return _clickedRow;
            }
            set
            { 
                _clickedRow = value;
            }

        }

        [BrowsableAttribute(false)]
        public int ClickedCol
        {
            get
            {
                return _clickedCol;
            }
            set
            {
                _clickedCol = value;
            }
        }
        [BrowsableAttribute(false)]
        public int Row
        {
            get
            {
                return _row;
            }
            set
            {
                _row =  value;
            }
        }

        [BrowsableAttribute(false)]
        public int Col
        {
            get
            {
                return _col;
            }
            set
            {
                _col = value;
            }
        }

        [BrowsableAttribute(false)]
        public string ClickedText
        {
            get
            {
                return _clickedText;
            }
            set
            {
                _clickedText = value;
            }
        }

        [BrowsableAttribute(false)]
        public XmlNode TableItems
        {
            get
            {
                return _xnTableItems;
            }
            set
            {
                _xnTableItems = value;
            }
        }
        [BrowsableAttribute(false)]
        public XmlNode TableTexts
        {
            get
            {
                return _xnTableTexts;
            }
            set
            {
                _xnTableTexts = value;
            }
        }

        #endregion
        #region methods

        protected override void Dispose(bool disposing)
        {

            base.Dispose( disposing );
        }
        
        protected override void OnResize(EventArgs e)
        {
            Arrange();
            base.OnResize(e);
        }
        protected override void OnVisibleChanged(EventArgs e)
        {
            Arrange();
            base.OnVisibleChanged(e);
        }
        /// <summary>
        /// Draws all 25 entries, each at font height times 1.5 times its index, so the line for row
        /// i sits level with items whose Row is i.
        /// </summary>
        private void innerPanel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            for (int i = 0; i < lines.Length; ++i)
            {
                g.DrawString(lines[i], _textFont, Brushes.Black, 0, _textFont.Height * _lineHeightFac * i);
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_drawGrid == false)
            {
                return;
            }

            Graphics g = e.Graphics;
            using (Pen p = new Pen(Color.Gray))
            {

                // Draws noOfRows + 1 horizontal lines and, below, noOfColumns + 1 vertical lines,
                // shifted by half of the leftover pixels so the grid is centred.
                for (int r = 0; r <= noOfRows; ++r)
                {
                    float x0 = this.Padding.Left + restW / 2;
                    float y0 = this.Padding.Top + restH / 2 + r * rh;
                    float x1 = this.Padding.Left + restW / 2 + this.noOfColumns * cw;
                    float y1 = y0;
                    g.DrawLine(p, x0, y0, x1, y1);
                }

                for (int c = 0; c <= noOfColumns; ++c)
                {
                    float x0 = this.Padding.Left + restW / 2 + c * cw;
                    float y0 = this.Padding.Top + restH / 2 ;
                    float x1 = x0;
                    float y1 = this.Padding.Top + restH / 2 + this.noOfRows  * rh;
                    g.DrawLine(p, x0, y0, x1, y1);
                }
            }
        }

        /// <summary>
        /// Picks the text font from the control width and, for non-Typ0 styles, builds the inner
        /// panel. It does nothing until a handle exists and the control is visible, and
        /// OnVisibleChanged calls Arrange again later.
        /// </summary>
        private void CreateInnerPanel()
        {
            if ((this.IsHandleCreated == false) ||
                 (this.Visible == false))
            {
                return;
            }
            int w = this.Width;
            int h = this.Height;
            float fs = 12f;
            // Font size steps up with width; for example a width of 1100 gives 16 in Typ0 but 14
            // in the other styles, and anything up to 800 gives 12.
            if(_tableStyle == DsgTableStyle.Typ0)
            {
                if (w > 800) fs = 14;
                if (w > 1000) fs = 16;
                if (w > 1200) fs = 18;
                _textFont = new Font(_itemFontFam, fs);
            }
            else
            {
                if (w > 1000) fs = 14;
                if (w > 1150) fs = 16;
                _textFont = new Font(_textFontFam, fs);
            }
            this.Font = _textFont;

            if (_tableStyle != DsgTableStyle.Typ0)
            {
                Graphics g = this.CreateGraphics();
                // Eighty characters measured at once; with a fixed-pitch font, Width/80 gives the
                // per-character width that ArrangeItems uses.
                _lineSize = g.MeasureString(
                                    "12345678901234567890" +
                                    "12345678901234567890" +
                                    "12345678901234567890" +
                                    "12345678901234567890",
                                    _textFont);

                innerPanel = new Panel();
                innerPanel.BackColor = this.BackColor;
                innerPanel.BorderStyle = BorderStyle.None;
                innerPanel.Visible = true;
                innerPanel.Font = _textFont;
                // Height allows _rows plus 7 lines; ArrangeItems later grows it if items reach
                // further down.
                innerPanel.Size = new Size((int)_lineSize.Width, (int)(_lineSize.Height * (_rows + 7)));
                // Centres the panel horizontally, 5 pixels from the top; it goes to a negative x
                // when the control is narrower than one line.
                innerPanel.Location = new Point((int)(this.Width - _lineSize.Width) / 2, 5);
                innerPanel.Paint += new PaintEventHandler(innerPanel_Paint);
                this.Controls.Add(innerPanel);
            }
        }
        /// <summary>
        /// Creates one hidden SlcTableItem per direct TableItem child, owned by this panel in Typ0
        /// and by the inner panel otherwise; Arrange has already made sure the inner panel exists
        /// for the latter.
        /// </summary>
        private void ParseTableItems()
        {
            if (_xnTableItems == null) return;
            
            XmlNodeList xl = _xnTableItems.SelectNodes("TableItem");
            foreach (XmlNode xn in xl)
            {
                SlcTableItem stip = new SlcTableItem(xn, this);
                stip.Visible = false;
                switch (_tableStyle)
                {
                    case (DsgTableStyle.Typ0):
                        {
                            this.Controls.Add(stip); 
                            break;
                        }
                    default:
                        {
                            innerPanel.Controls.Add(stip);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Builds one string per row 1 to 22 from the TableText nodes whose Row attribute matches.
        /// Each text is padded with spaces up to its Col, so Col 0 "A" followed by Col 5 "BC" gives
        /// "A" plus four spaces plus "BC". A Col that is already passed is appended directly,
        /// without spaces.
        /// </summary>
        private void ParseTableTexts()
        {
            if (_tableStyle == DsgTableStyle.Typ0) return;
            // A fresh array each time, so rows with no text from an earlier arrangement are
            // cleared.
            lines = new string[25];
            // _xnTableTexts can be null
            if (_xnTableTexts == null)
                return;
            for (int i = 1; i < 23; ++i)
            {
                XmlNodeList xl = _xnTableTexts.SelectNodes("TableText[@Row='" + i.ToString() + "']");
                if (xl.Count > 0)
                {
                    
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    foreach (XmlNode xn in xl)
                    {
                        SlcTableText stt = new SlcTableText(xn);
                        
                        int endpos = sb.Length;
                        sb.Append(new string(' ', Math.Max(0, stt.Col - endpos)));
                        sb.Append(stt.Text);
                    }

                    lines[i] = sb.ToString();
                }
            }
        }
        /// <summary>
        /// Places the parsed items and sets the grid geometry for the current style, then repaints.
        /// </summary>
        private void ArrangeItems()
        {
            switch (_tableStyle)
            {
                case (DsgTableStyle.Typ0):
                    {
                        gw = this.Width - Padding.Left - Padding.Right;
                        gh = this.Height - Padding.Top - Padding.Bottom;
                        noOfColumns = _tableCols;
                        noOfRows = _tableRows;
                        // Integer division. With width 400, height 300, no padding and the 6-by-4
                        // default, cw is 66 and rh is 75; an item at TableRow 2, TableCol 3 with
                        // Distance 30 goes to x 147, y 90 and gets size 36 by 45.
                        cw = gw / noOfColumns;
                        rh = gh / noOfRows;
                        restW = 0;
                        restH = 0;
                    
                        int tabIndex = 0;
                        foreach (Control c in this.Controls)
                        {
                            SlcTableItem stip = c as SlcTableItem;
                            if (stip != null)
                            {
                                int y = (stip.TableRow - 1) * rh + _distance/2 + this.Padding.Top;
                                int x = (stip.TableCol - 1) * cw + _distance/2 + this.Padding.Left;
                                stip.Location = new Point(x, y);
                                stip.Size = new Size(cw - _distance, rh - _distance);
                                stip.Visible = true;
                                // Tab order follows the order of the children, which is the XML
                                // order.
                                stip.TabIndex = tabIndex++;
                            }

                        }
                        break;
                    }
                case (DsgTableStyle.Typ1):
                case (DsgTableStyle.Typ2):
                    {
                        // Without the inner panel or the font there is nothing to place; Arrange
                        // stops earlier in that case anyway.
                        if (innerPanel == null || _textFont == null) break;
                        gw = innerPanel.Width;
                        gh = innerPanel.Height;
                        noOfColumns = 80;
                        noOfRows = 22;
                        cw = (int)(((float)gw - 2 * _leftOffs) / noOfColumns);
                        // Row height is the painted line spacing truncated to whole pixels; a
                        // 19-pixel font gives 28.
                        rh = (int)(_textFont.Height * _lineHeightFac);
                        restW = gw - cw * noOfColumns;
                        restH = gh - rh * noOfRows;
                        int bott = 0;
                    
                        int tabIndex = 0;
                        foreach (Control c in innerPanel.Controls)
                        {
                            SlcTableItem stip = c as SlcTableItem;
                            if (stip != null)
                            {
                                // Row is used directly as a line index here, while Typ0 subtracts
                                // one from TableRow.
                                int y = stip.Row * rh;
                                int x = (int)(_leftOffs + _lineSize.Width/80f*stip.Col);
                                stip.Location = new Point(x, y);
                                // Two characters wider than the item text and 90 percent of a row
                                // high.
                                stip.Size = new Size((int)((stip.Text.Length + 2)*_lineSize.Width/80), (int)((float)rh*0.9f));
                                // Keeps at least 50 pixels below the lowest item, growing the
                                // inner panel so that the scrolling outer panel can reach it.
                                bott = Math.Max(stip.Top + stip.Height + 50, innerPanel.Height);
                if (innerPanel.Height < bott)
                {
                    innerPanel.Height = bott;
                }

                                stip.Visible = true;
                                stip.TabIndex = tabIndex++;
                            }

                        }
                        break;
                    }
            }
            Invalidate();
        }

        /// <summary>
        /// Public entry point that rebuilds from scratch, so TableItems and TableTexts must already
        /// be set when it runs. The order matters: the inner panel has to exist before items are
        /// added to it, and the items have to exist before ArrangeItems places them.
        /// </summary>
        public void Arrange()
        {
            // Goes from the end so that indices stay valid while disposed children leave the
            // collection.
            for (int i = Controls.Count - 1; i >= 0; --i)
            {
                Controls[i].Dispose();
            }
            Controls.Clear();
            innerPanel = null;
            AutoScroll = (_tableStyle != DsgTableStyle.Typ0);
            CreateInnerPanel();
            // In non-Typ0 styles nothing can be shown until the handle exists and the control is
            // visible.
            if (_tableStyle != DsgTableStyle.Typ0 && innerPanel == null)
            {
                return;
            }
            ParseTableTexts();
            ParseTableItems();
            ArrangeItems();
        }

        /// <summary>
        /// Lets other code raise this panel's Click event, with empty event data.
        /// </summary>
        public void OnClick()
        {
            OnClick(EventArgs.Empty);
        }

        #endregion
    }
}
