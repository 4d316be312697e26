using System;
using System.Xml;
using System.Globalization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace Svg
{
	#region V6 Shape
	/// <summary>
	/// Shape of type <polygone>
	/// </summary>
	public class SvgPolygonElement:SvgElement, ISvgPoly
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
		/// Constructor of a Polygon Shape from an Xml Node
		/// </summary>
		/// <param name="xn">The Xml Node</param>
		/// <param name="inhProps">the inherited properties</param>
		public SvgPolygonElement(XmlNode xn, SvgProperties inhProps)
		:
			base(xn, inhProps)
		{
			CreateRegion();
		}

		/// <summary>
		/// Constructor of a Polygon Shape with the given points
		/// </summary>
		public SvgPolygonElement(string points) : base()
		{

			props.Set("points", points.ToString(CultureInfo.InvariantCulture));
			CreateRegion();
		}
		
		/// <summary>
		/// creates a new GraphicsPath from the Polygon-Points read
		/// in SvgAPI
		/// </summary>
		public override void CreateRegion()
		{
			string points = props.GetValue("points");
			
			// The path is reset and reused, and AddPolygon closes the outline from the last point
			// back to the first.
			pointsPath.Reset();
			pointsPath.AddPolygon(GetGraphicsPath(points));
			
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
		/// For a definition of the path as it will be written to the xml-file
		/// </summary>
		[CategoryAttribute("SVG Element Polygone"),
		DescriptionAttribute("Pfadbeschreibung")]		
		public string Points
		{
			get
			{
				return props.GetValue("points");
			}
			// The outline and region are rebuilt at once, so the new points show and hit-test.
			set
			{
				props.Set("points", value);
				CreateRegion();
			}
		}				
		/// <summary>
		/// The points as whole numbers, in local coordinates (before the transform).
		/// </summary>
		[Browsable(false)]
		public Point[] PointsArr
		{
			get
			{
				return GetGraphicsPath(props.GetValue("points"));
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
			XmlElement node=xDoc.CreateElement("polygon");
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
		/// determines the points of the given path 
		/// </summary>
		/// <param name="ps">the points</param>
	    public Point[] GetGraphicsPath(string ps)
		{	
			//electing points
			string ls = ps.Trim();
			// Splits on whitespace, commas or both, so "1,2 3,4" and "1 2 3 4" give the same four
			// numbers.
			Regex rx = new Regex(@"\s+,?\s*|,\s*");
			string[] a = rx.Split(ls);

			// Numbers are taken in pairs. An odd last number is dropped, and coordinates are cut
			// to whole numbers by the int cast.
			Point[] pointsA=new Point[a.Length/2];
			int j=0;
			for (int i = 0; i < (a.Length/2*2); i=i+2)
			{
				float x=SvgValue.GetFloat(a[i]);
				float y=SvgValue.GetFloat(a[i+1]);
				Point point = new Point((int)x, (int)y);
				pointsA[j++]=point;
			}
			return pointsA;
		}

		#endregion
	}	
}
