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
	/// Shape of type <polyline>
	/// </summary>
	public class SvgPolylineElement:SvgElement, ISvgPoly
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
		/// Constructor of a Polyline Shape from an Xml Node
		/// </summary>
		/// <param name="xn">The Xml Node</param>
		/// <param name="inhProps">the inherited properties</param>
		public SvgPolylineElement(XmlNode xn, SvgProperties inhProps)
		:
			base(xn, inhProps)
		{
			CreateRegion();
		}

		/// <summary>
		/// Constructor of a Polyline Shape with the given points
		/// </summary>
		public SvgPolylineElement(string points) : base()
		{

			props.Set("points", points.ToString(CultureInfo.InvariantCulture));
			CreateRegion();
		}
		
		/// <summary>
		/// creates a new GraphicsPath from the Polyline-Points read
		/// in SvgAPI
		/// </summary>
		public override void CreateRegion()
		{
			string points = props.GetValue("points");
			
			pointsPath.Reset();
			
			pointsPath=GetGraphicsPath(points);
						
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
		[CategoryAttribute("SVG Element Polyline"),
		DescriptionAttribute("Pfadbeschreibung")]		
		public string Points
		{
			get
			{
				return props.GetValue("points");
			}
			// As with the polygon, the outline and region are rebuilt at once.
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
				GraphicsPath gp = GetGraphicsPath(props.GetValue("points"));
				PointF[] pf = gp.PointCount > 0 ? gp.PathPoints : new PointF[0];
				System.Collections.ArrayList al = new System.Collections.ArrayList();
				foreach(PointF p in pf)
				{
					Point pt = new Point((int)p.X, (int)p.Y);
					if(al.Count==0 || !al[al.Count-1].Equals(pt))
						al.Add(pt);
				}
				return (Point[])al.ToArray(typeof(Point));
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
			XmlElement node=xDoc.CreateElement("polyline");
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
	    public GraphicsPath GetGraphicsPath(string ps)
		{	
			GraphicsPath path =new GraphicsPath();
			
			//electing points
			string ls = ps.Trim();
			// Same separators as the polygon: whitespace, commas or both.
			Regex rx = new Regex(@"\s+,?\s*|,\s*");
			string[] a = rx.Split(ls);
			// The first pair is the start point, so fewer than two numbers throws
			// IndexOutOfRangeException.
			float x=SvgValue.GetFloat(a[0]);
			float y=SvgValue.GetFloat(a[1]);
			PointF Start = new PointF(x, y);
			
			// Each further pair adds a segment from the previous point. The figure is never
			// closed, and a dangling odd number is ignored.
			for (int i = 2; i < (a.Length/2*2); i=i+2)
			{
				//adding points and lines to path
				x=SvgValue.GetFloat(a[i]);
				y=SvgValue.GetFloat(a[i+1]);
				
 				PointF PointTo = new PointF(x, y);
				path.AddLine(Start, PointTo);
				Start = PointTo;
                
			}
			return path;
		}		

		#endregion
	}	
}
