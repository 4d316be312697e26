using System.Xml;
using System.Globalization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace Svg
{
	#region V6 Shape
	/// <summary>
	/// Shape of type Text
	/// </summary>
	public class SvgTextElement:SvgElement
	{
		/// <summary>
		/// the region where the mouse is active
		/// </summary>
		private Region reg;
		private float x;
		private float y;
		/// <summary>
		/// font for drawing the text
		/// </summary>
		private Font font;
		private string text;
		
		/// <summary>
		/// Constructor of a Text Shape from an Xml Node
		/// </summary>
		/// <param name="xn">The Xml Node</param>
		/// <param name="inhProps">the inherited properties</param>
		public SvgTextElement(XmlNode xn, SvgProperties inhProps)
		:
			base(xn, inhProps)
		{
			CreateRegion();
		}

		/// <summary>
		/// Constructor of a Text Shape with default positions
		/// </summary>
		public SvgTextElement() : base()
		{
			CreateRegion();
		}
		
		/// <summary>
		/// creates the region from the measured size of the text
		/// </summary>
		public override void CreateRegion()
		{
			// Position, text and font are cached in fields because DrawMe uses these values, not
			// the properties.
			x = SvgValue.GetFloat(props.GetValue("x"));
			y = SvgValue.GetFloat(props.GetValue("y"));
			text = props.GetValue("text");
			
			SvgFont svgf = new SvgFont(props);
			font = svgf.Font;
			// SVG places the baseline at y; the text is drawn from the top of its line, one
			// ascent higher.
			y -= font.Size * font.FontFamily.GetCellAscent(font.Style) / font.FontFamily.GetEmHeight(font.Style);
			
			// A small scratch bitmap only supplies a Graphics to measure the text. Its size does
			// not limit the measurement.
			Bitmap btemp = new Bitmap(10,10);
			Graphics gt = System.Drawing.Graphics.FromImage(btemp);
			SizeF siz = gt.MeasureString(text, font);
			// The clickable area is the measured text box at (x,y), with sizes cut to whole
			// pixels.
			Rectangle rect = new Rectangle((int)x, (int)y, (int)siz.Width, (int)siz.Height);
			btemp.Dispose();
			gt.Dispose();
			GraphicsPath gp = new GraphicsPath();
			gp.AddRectangle(rect);
			if(transMatrix!=null)
			{			
				gp.Transform(transMatrix);
			}
			reg = new Region(gp);
			
		}		

		/// <summary>
		/// to find out, whether there is something by the mouse
		/// </summary>
		[Browsable(false)]
		public override Region Region
		{
			get
			{
				return reg;
			}
		}	

		#endregion
		
		#region V6 SVG Properties
		/// <summary>
		/// text to be displayed
		/// </summary>
		[CategoryAttribute("SVG Element Text"),
		DescriptionAttribute("Text")]
		public string Text
		{
			get
			{
				return props.GetValue("text");
			}
			set
			{
				props.Set("text", value);
				CreateRegion();
			}
		}
		
		/// <summary>
		/// location of the text
		/// </summary>
		[CategoryAttribute("SVG Element Text"),
		DescriptionAttribute("Koordinaten des Textes")]
		public Point P1
		{
			get
			{
				return new Point(
					(int) SvgValue.GetFloat(props.GetValue("x")), 
					(int) SvgValue.GetFloat(props.GetValue("y")));
			}
			set
			{
				Point val = value;
				
				props.Set("x", val.X.ToString(CultureInfo.InvariantCulture));
				props.Set("y", val.Y.ToString(CultureInfo.InvariantCulture));
				CreateRegion();
			}
		}	
		
		/// <summary>
		/// font for drawing the text
		/// </summary>
		[CategoryAttribute("SVG Element Text"),
		DescriptionAttribute("Font")]
		public Font Font
		{
			get
			{
				return font;
			}
			set
			{
				// The font is written back as family, size, weight and style, which CreateRegion reads.
				font = value;
				props.Set("font-family", font.FontFamily.Name);
				props.Set("font-size", font.Size.ToString(CultureInfo.InvariantCulture));
				props.Set("font-weight", font.Bold ? "bold" : "normal");
				props.Set("font-style", font.Italic ? "italic" : "normal");
				CreateRegion();
			}
		}
		#endregion
		
		#region V6 Shape Methoden
		
		/// <summary>
		/// formats the node to the svgdocument
		/// </summary>
		/// <param name="xn">the node to be formatted</param>
		public override XmlNode FormatMe(XmlNode xn)
		{
			XmlDocument xDoc = xn.OwnerDocument;
			XmlElement node=xDoc.CreateElement("text");
			base.FormatMe(node);
			// The text is the element's content, not an attribute.
			node.RemoveAttribute("text");
			node.InnerText = props.GetValue("text");
			xn.AppendChild(node);
			return xn;			
		}		
		
		/// <summary>
		/// draws the shape
		/// </summary>
		/// <param name="g">Graphics for drawing</param>
		public override void DrawMe(Graphics g, bool selected)
		{
			base.DrawMe(g, selected);

			// Text is drawn once per brush. Pens are not used, so text has no outline stroke.
			foreach(Brush b in props.Brushes)
			{
				g.DrawString(text, font, b, x, y);
			}
				
		}

	}	
	#endregion
}
