/*
 * Holds the settings for drawing a color legend: a reference to the XML color table plus size,
 * five numeric thresholds, layout flags, colors, font size and number formatting. Every property
 * is a plain get/set pair over a backing field, with no validation or change notification, so a
 * reader sees whatever was last assigned. The constructor only takes the table. Everything else
 * starts at the field defaults, such as a 300 by 50 size, font size 10 and two decimal places.
 */
using System.Drawing;

using System.ComponentModel;
using System.Xml;

namespace CyveRio.DsgControls
{
	/// <summary>
	/// Summary description for ColorLgdInfo.
	/// </summary>
	public class ColorLgdInfo
	{
		/// <summary>
		/// Stored by reference, so later edits to the passed XmlDocument are visible through Xml;
		/// null is accepted.
		/// </summary>
		private XmlDocument _colorTbl;
		private int _width = 300;
		private int _height = 50;
		private double _lowerTol;
		private double _lowerWrn;
		private double _upperWrn;
		private double _upperTol;
		private double _middleVal;
		private bool _drawBorder;
		private int _drawValueMode;
		private bool _drawTextVertical;
		private bool _drawVertical;
		/// <summary>
		/// On by default, unlike the other bool flags, which start as false.
		/// </summary>
		private bool _rmvTrailingZeros = true;
		private bool _drawSeparator;
		private Color _backgroundColor = Color.White;
		private Color _borderColor = Color.Gray;
		private Color _separatorColor = Color.Black;
		private float _fontSize = 10;
		private int _decimalPlaces = 2;

		
		/// <summary>
		/// Hidden from property grids, so the designer does not list the XML table among the
		/// editable settings.
		/// </summary>
		[Browsable(false)]
		public System.Xml.XmlDocument Xml
		{
			get { return _colorTbl; }
			set { _colorTbl = value; }
		}

		public ColorLgdInfo(XmlDocument colorTable)
		{
			_colorTbl = colorTable;
		}

		#region properities

		/// <summary>
		/// Any int is accepted, zero or negative included; the 300 default applies only until this
		/// is set.
		/// </summary>
		public int Width
		{
			get { return _width; }
			set { _width = value; }
		}
		
		public int Height
		{
			get { return _height; }
			set { _height = value; }
		}

        /// <summary>
        /// The thresholds start at 0 and are stored as given; nothing here orders them relative to
        /// each other or to MiddleVal.
        /// </summary>
        public double LowerTol
        {
            get { return _lowerTol; }
            set { _lowerTol = value; }
        }
        public double LowerWrn
        {
            get { return _lowerWrn; }
            set { _lowerWrn = value; }
        }
        public double UpperTol
        {
            get { return _upperTol; }
            set { _upperTol = value; }
        }
        public double UpperWrn
        {
            get { return _upperWrn; }
            set { _upperWrn = value; }
        }
        public double MiddleVal
        {
            get { return _middleVal; }
            set { _middleVal = value; }
        }
        public int DrawValueMode
        {
            get { return _drawValueMode; }
            set { _drawValueMode = value; }
        }
		public bool DrawBorder
        {
            get { return  _drawBorder; }
            set { _drawBorder = value; }
        }
        public bool DrawTextVertical
        {
            get { return _drawTextVertical; }
            set { _drawTextVertical = value;}
        }
        public bool DrawVertical
        {
            get { return _drawVertical; }
            set { _drawVertical = value; }
        }
        public bool RmvTrailingZeros
        {
            get { return _rmvTrailingZeros; }
            set { _rmvTrailingZeros = value; }
        }
        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set { _backgroundColor = value; }
        }
        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; }
        }
        public Color SeparatorColor
        {
            get { return _separatorColor; }
            set { _separatorColor = value; }
        }
        public float FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }
        public int DecimalPlaces
        {
            get { return _decimalPlaces; }
            set { _decimalPlaces = value; }
        }
        public bool DrawSeparator
        {
            get { return _drawSeparator; }
            set { _drawSeparator = value; }
        }
        #endregion
	}
}
