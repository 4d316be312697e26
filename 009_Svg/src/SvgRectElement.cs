using System;
using System.Xml;
using System.Globalization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace Svg
{
	#region V6 Shape
	/// <summary>
	/// Shape of type <rect>
	/// </summary>
	public class SvgRectElement:SvgElement
	{
		/// <summary>
		/// the region where the mouse is active
		/// </summary>
		private Region reg;
		
		/// <summary>
		/// points of the GraphicsPath which will be converted into a GraphicsPath and
		///  then to the Region reg
		/// </summary>
		private GraphicsPath pointsPath=new GraphicsPath();
		
		/// <summary>
		/// Constructor of a Rectangle Shape from an Xml Node
		/// </summary>
		/// <param name="xn">The Xml Node</param>
		/// <param name="inhProps">the inherited properties</param>
		public SvgRectElement(XmlNode xn, SvgProperties inhProps)
		:
			base(xn, inhProps)
		{
			CreateRegion();
		}

		/// <summary>
		/// Constructor of a Rectangle Shape with the given bounds
		/// </summary>
		public SvgRectElement(Rectangle r) : base()
		{
			props.Set("x", r.X.ToString(CultureInfo.InvariantCulture));
			props.Set("y", r.Y.ToString(CultureInfo.InvariantCulture));
			props.Set("width", r.Width.ToString(CultureInfo.InvariantCulture));
			props.Set("height",r.Height.ToString(CultureInfo.InvariantCulture));
			CreateRegion();	
		}
		
		/// <summary>
		/// creates a new GraphicsPath from the rectangle values read
		/// in SvgAPI
		/// </summary>
		public override void CreateRegion()
		{

			float x = SvgValue.GetFloat(props.GetValue("x"));
			float y = SvgValue.GetFloat(props.GetValue("y"));
			float width = SvgValue.GetFloat(props.GetValue("width"));
			float height = SvgValue.GetFloat(props.GetValue("height"));
			float rx = SvgValue.GetFloat(props.GetValue("rx"));
			float ry = SvgValue.GetFloat(props.GetValue("ry"));
			// A corner off the origin is moved into transMatrix and x,y become 0. Example: x=10,
			// y=20 becomes a translate of (10,20) with the rectangle at (0,0).
			if(x+y!=0)
			{
				transMatrix.Translate(x,y);
				props.Set("x","0");
				props.Set("y","0");
				x=0;
				y=0;
			}
			
			
			pointsPath.Reset();
			RectangleF rect =new RectangleF(x,y,width,height);
			// If either radius is nonzero the corners are rounded. A missing radius takes the
			// value of the other one in AddRoundedRect.
			if (rx != 0 || ry != 0)
			{
				AddRoundedRect(pointsPath, rect, rx, ry);
			} else {
				pointsPath.AddRectangle(rect);
			}
			
			GraphicsPath gp = new GraphicsPath();
			gp.AddPath(pointsPath, false);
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
		/// width and height of the shape
		/// </summary>
		[CategoryAttribute("SVG Element Rectangle"),
		DescriptionAttribute("Breite und Höhe des Rechtecks")]		
		public Size Size
		{
			get
			{
				return new Size(
					(int) SvgValue.GetFloat(props.GetValue("width")), 
					(int) SvgValue.GetFloat(props.GetValue("height")));
			}
			set
			{
				Size val = value;
				// Width and height are written with the current culture here, unlike the invariant
				// culture used elsewhere.
				props.Set("width", val.Width.ToString());
				props.Set("height", val.Height.ToString());
				CreateRegion();
			}
		}
		/// <summary>
		/// radius of the shape
		/// </summary>
		[CategoryAttribute("SVG Element Rectangle"),
		DescriptionAttribute("Eckenradius waagerecht")]		
		public float RadiusX
		{
			get
			{
				return SvgValue.GetFloat(props.GetValue("rx"));
			}
			set
			{
				props.Set("rx", value.ToString(CultureInfo.InvariantCulture));
				CreateRegion();
			}
		}
		
		/// <summary>
		/// radius of the shape
		/// </summary>
		[CategoryAttribute("SVG Element Rectangle"),
		DescriptionAttribute("Eckenradius senkrecht")]		
		public float RadiusY
		{
			get
			{
				return SvgValue.GetFloat(props.GetValue("ry"));
			}
			set
			{
				props.Set("ry", value.ToString(CultureInfo.InvariantCulture));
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
			XmlElement node=xDoc.CreateElement("rect");
			xn.AppendChild(base.FormatMe(node));
			return xn;			
		}		
		
		/// <summary>
		/// draws the shape
		/// </summary>
		/// <param name="g">Graphics for drawing</param>
		public override void DrawMe(Graphics g, bool selected)
		{
			base.DrawMe(g, selected);

			foreach(Brush b in props.Brushes)
			{
				g.FillPath(b, pointsPath);
			}

			foreach(Pen p in props.Pens)
			{
				g.DrawPath(p, pointsPath);
			}
				
		}

		/// <summary>
		/// adds a rounded rectangle to the given GraphicsPath
		/// </summary>
		/// <param name="graphicsPath">The GraphicsPath</param>
		/// <param name="rect">The rectangle</param>
		/// <param name="rx">cornerroundness</param>
		/// <param name="ry">cornerroundness</param>
		private void AddRoundedRect(
			GraphicsPath graphicsPath, RectangleF rect, float rx, float ry) 
		{
			// A zero radius copies the other one, following the SVG rule for rect.
			if (rx == 0) 
			{
				rx = ry;
			} 
			else 
			{
				if (ry == 0) 
				{
					ry = rx;
				}
			}
			// Each radius is capped at half the side. Example: width 10 with rx 8 gives rx 5, so
			// opposite corners meet and do not overlap.
			rx = (float)System.Math.Min(rect.Width / 2.0, rx);
			ry = (float)System.Math.Min(rect.Height / 2.0, ry);
			float right = rect.X + rect.Width - rx;

			// The edges and quarter arcs go clockwise from the top edge, starting at 270 degrees
			// for the upper right corner.
			graphicsPath.AddLine(rect.X + rx, rect.Y, right, rect.Y); //upper segment
			graphicsPath.AddArc(right - rx, rect.Y, rx * 2, ry * 2, 270, 90f); //upper-right corner
			float lowerboundary = rect.Y + rect.Height - ry;
			graphicsPath.AddLine( //rightside line
				rect.X + rect.Width, rect.Y + ry, 
				rect.X + rect.Width, lowerboundary);
			graphicsPath.AddArc( //lower-right corner
				rect.X + rect.Width - (rx * 2), lowerboundary - ry,
				rx * 2, ry * 2, 0, 90);
			graphicsPath.AddLine( //lowersegment
				rect.X + rect.Width - rx, rect.Y + rect.Height, 
				rect.X + rx, rect.Y + rect.Height);
			graphicsPath.AddArc( //lowerleft corner
				rect.X, lowerboundary - ry,
				rx * 2, ry * 2, 90, 90);
			graphicsPath.AddLine( //leftside line
				rect.X, lowerboundary, 
				rect.X, rect.Y + ry);
			graphicsPath.AddArc( //upper-left corner
				rect.X, rect.Y,
				rx * 2, ry * 2, 180, 90);
		}
	}	
	#endregion
}
