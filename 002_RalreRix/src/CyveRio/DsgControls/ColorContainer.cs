/*
 * Holds three colors for the focused, unfocused and disabled states, read from a comma-separated
 * XML node and shown in a property grid as one string. SlcTableItem is a flat button for one cell
 * of a selection table. When it gains focus or is clicked, it copies its row, column, table row,
 * table column and text into the owning table, and a click then calls the table's OnClick.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace CyveRio.DsgControls
{
	/// <summary>
	/// Holds the colors for the focused, unfocused and disabled state.
	/// </summary>
	public class ColorContainer 
	{	
		public ColorContainer(Color focusColor, Color nofocusColor, Color disabledColor)
		{
			_focusColor= focusColor;
			_nofocusColor=nofocusColor;
			_disabledColor=disabledColor;
		}
		/// <summary>
		/// Reads InnerText as three comma-separated entries in focus, no-focus, disabled order,
		/// e.g. "Red,#00FF00,Gray". With fewer than three entries the indexing throws, and the
		/// catch sets all three to Gray, LightGray and DarkGray, replacing any already parsed. A
		/// null node leaves all three at Color.Empty.
		/// </summary>
		public ColorContainer(XmlNode xn){
			try
			{
				if (xn != null)
				{			
					string s = xn.InnerText;
					string[] sa = s.Split(',');				
					_focusColor=GetColor(sa[0]);
					_nofocusColor=GetColor(sa[1]);
					_disabledColor=GetColor(sa[2]);
				}					
			}
			catch
			{
				_focusColor = Color.Gray;
				_nofocusColor=Color.LightGray;
				_disabledColor=Color.DarkGray;
			}
		}
		public Color FocusColor
		{
			get{return _focusColor;}
			set{_focusColor=value;}
		}
		public Color NoFocusColor
		{
			get{return _nofocusColor;}
			set{_nofocusColor=value;}
		}
		public Color DisabledColor
		{
			get{return _disabledColor;}
			set{_disabledColor=value;}
		}
		/// <summary>
		/// Joins the three colors in the same order the XML constructor reads them.
		/// </summary>
		public String ToString()
		{
			return FocusColor.ToString() + "," + NoFocusColor.ToString() + "," + DisabledColor.ToString();
		}  
		
		private Color _focusColor;
		private Color _nofocusColor;
		private Color _disabledColor;

		/// <summary>
		/// A leading '#' selects HTML parsing, so "#FF0000" gives red; anything else goes to
		/// Color.FromName. A null string or a parse exception is caught and yields Black.
		/// </summary>
		public Color GetColor(string s)
		{
			Color cn = new Color();
			try
			{
				if (s.StartsWith("#"))
				{
					cn = ColorTranslator.FromHtml(s);
				}
				else
				{
					cn = Color.FromName(s);
				}
			}
			catch
			{
				cn = Color.Black;
			}
			return cn;
		}

	}





	public class ColorContainerConverter : ExpandableObjectConverter 
	{
		public ColorContainerConverter()  
		{
		}

		/// <summary>
		/// Only a ColorContainer source reports true; strings and every other type report false.
		/// </summary>
		public override bool CanConvertFrom(  ITypeDescriptorContext context,   System.Type sourceType)         
		{

			if( sourceType == typeof( ColorContainer ) )             
				return true;

			return false;
		} 

		public override bool CanConvertTo(  ITypeDescriptorContext context,   System.Type destinationType)         
		{
			// we can convert to a string
			return true;
		}

		public override object ConvertFrom( ITypeDescriptorContext context,  System.Globalization.CultureInfo culture,  object value)         
		{
			return base.ConvertFrom(context, culture, value);
		}     

		/// <summary>
		/// A ColorContainer becomes its comma-joined text whatever destinationType is requested;
		/// any other value goes to the base converter.
		/// </summary>
		public override object ConvertTo( ITypeDescriptorContext context,    System.Globalization.CultureInfo culture,  object value,  System.Type destinationType)
		{      
			ColorContainer cc = value as ColorContainer;
			if( cc != null )
				return cc.ToString();

			return base.ConvertTo( context, culture, value, destinationType );
		}
	}



	/// <summary>
	/// A button representing one cell of a selection table.
	/// </summary>
	public class SlcTableItem: EnterButton
	{
		/// <summary>
		/// The node must be an XmlElement, or the cast throws.
		/// </summary>
		public SlcTableItem(XmlNode xn, SlcTable tbl)
		{
			_tbl = tbl;
			XmlElement xe = (XmlElement) xn;
			_row =Convert.ToInt32(xe.GetAttribute("Row"));
			_tableRow = Convert.ToInt32(xe.GetAttribute("TableRow"));
			_col = Convert.ToInt32(xe.GetAttribute("Col"));
			_tableCol = Convert.ToInt32(xe.GetAttribute("TableCol"));
			this.Text=xe.GetAttribute("Text");
			
			this.FlatStyle=FlatStyle.Flat;
			keyLeft=true;
			keyRight=true;
		}
		protected override void OnMouseEnter(EventArgs e)
		{
			Focus();			
			base.OnMouseEnter (e);
		}
		/// <summary>
		/// The table fields are set before _tbl.OnClick() so that the table's handler sees this
		/// cell as the clicked one.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{	
			_tbl.ClickedRow=this._tableRow;
			_tbl.ClickedCol =this._tableCol;
			_tbl.Row= this._row;
			_tbl.Col = this._col;
			_tbl.ClickedText = this.Text;
			
			_tbl.OnClick();
			base.OnClick (e);
		}

		/// <summary>
		/// Records this cell in the table without raising a click. When focus arrives from the
		/// keyboard and the pointer is outside the button, the pointer is moved to the button's
		/// centre. For an 80x20 button that centre is (40,10), converted to screen coordinates.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			_tbl.ClickedRow=this._tableRow;
			_tbl.ClickedCol =this._tableCol;
			_tbl.Row= this._row;
			_tbl.Col = this._col;
			_tbl.ClickedText = this.Text;

			Point p = Cursor.Position;
			Rectangle r = new Rectangle(Point.Empty, this.Size);
			if (!this.RectangleToScreen(r).Contains(p))
			{
				Point xy = new Point(this.Width/2, this.Height/2);
				Point screenCoor = this.PointToScreen(xy);
				
				Cursor.Position = screenCoor;
			}
			base.OnGotFocus (e);
		}

		/// <summary>
		/// Enter follows the same path as a mouse click, including _tbl.OnClick().
		/// </summary>
		protected override void OnEnterPressed(EventArgs e)
		{			
			OnClick(e);
			base.OnEnterPressed (e);
		}

		private int _row;
		private int _col;
		private int _tableRow;
		private int _tableCol;
		private SlcTable _tbl;
		
		public int Row
		{
			get{return _row;}
			set{_row=value;}
		}
		public int Col
		{
			get{return _col;}
			set{_col=value;}
		}
		public int TableRow
		{
			get{return _tableRow;}
		}
		public int TableCol
		{
			get{return _tableCol;}
		}
	}

}
