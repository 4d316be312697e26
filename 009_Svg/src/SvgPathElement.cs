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
	/// Shape of type <path>
	/// </summary>
	public class SvgPathElement:SvgElement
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
		/// Constructor of a Path Shape from an Xml Node
		/// </summary>
		/// <param name="xn">The Xml Node</param>
		/// <param name="inhProps">the inherited properties</param>
		public SvgPathElement(XmlNode xn, SvgProperties inhProps)
		:
			base(xn, inhProps)
		{
			CreateRegion();
		}

		/// <summary>
		/// Constructor of a Path Shape with the given path data
		/// </summary>
		public SvgPathElement(string d) : base()
		{

			props.Set("d", d.ToString(CultureInfo.InvariantCulture));
			CreateRegion();
		}
		
		/// <summary>
		/// parses the path data and creates the GraphicsPath and the region from it
		/// <seealso cref="http://www.w3.org/TR/SVG/paths.html#DProperty"/>
		/// <seealso cref="http://www.w3.org/TR/SVG/implnote.html#PathElementImplementationNotes"/> 
		/// <seealso href="http://www.codeproject.com/useritems/SVGPathParser.asp"/> 
		/// </summary>
		public override void CreateRegion()
		{
			string d = props.GetValue("d");
			
			pointsPath.Reset();
            
			// The whole path is rebuilt from the d string each time, so pointsPath only ever
			// reflects the current d.
			SvgPathSegList pathSegList = new SvgPathSegList(d, false);
			
			pointsPath=GetGraphicsPath(pathSegList);
			
			GraphicsPath gp = new GraphicsPath();
			gp.AddPath(pointsPath, false);
			if(transMatrix!=null)
			{			
				gp.Transform(transMatrix);
			}
			reg = new Region(gp);
			
		}
		
		/// <summary>
		/// to find out, whether there is a segment by the mouse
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
		[CategoryAttribute("SVG Element Path"),
		DescriptionAttribute("Pfadbeschreibung")]		
		public string D
		{
			get
			{
				return props.GetValue("d");
			}
			// The path and region are rebuilt from the new data, so drawing and hit testing follow it.
			set
			{
				props.Set("d", value);
				CreateRegion();
			}
		}				
		#endregion
		
		#region V6 Path Methoden
		
		/// <summary>
		/// formats the node to the svgdocument
		/// </summary>
		/// <param name="xn">the node to be formatted</param>
		public override XmlNode FormatMe(XmlNode xn)
		{
			XmlDocument xDoc = xn.OwnerDocument;
			XmlElement node=xDoc.CreateElement("path");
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
		/// Converts a segment list to a GraphicsPath object
		/// </summary>
		/// <param name="pathSegList">The segment list to be converted</param>
		/// <returns>GraphicsPath object, representing segment data path</returns>
		private GraphicsPath GetGraphicsPath(SvgPathSegList pathSegList)
		{
			GraphicsPath path = new GraphicsPath();
 
			// Before any moveto both points are the origin, so a path that starts with a line
			// draws from (0,0).
			PointF FirstPoint = new PointF(0, 0);
			PointF LastPoint = new PointF(0, 0);
          
			SvgPathSegList data = pathSegList;
			int NumberOfItems = data.NumberOfItems;
          
			for (int i = 0; i < NumberOfItems; i++)
           {
               SvgPathSeg seg = data.GetItem(i);
               if (seg is SvgPathSegMoveto)
               {

            	   SvgPathSegMoveto moveto = (SvgPathSegMoveto)seg;
                    path.StartFigure();
                    // FirstPoint is kept so that a closepath can return the current point to the
                    // start of the figure.
                    LastPoint = FirstPoint = moveto.AbsXY;
                }
                else if (seg is SvgPathSegLineto)
                {
                    SvgPathSegLineto lineto = (SvgPathSegLineto)seg;
                    PointF pTo = lineto.AbsXY;
                    path.AddLine(LastPoint.X, LastPoint.Y, pTo.X, pTo.Y);
                    LastPoint = pTo;
                }
                else if (seg is SvgPathSegCurveto)
                {
                	SvgPathSegCurveto curveto = (SvgPathSegCurveto)seg;
                    PointF pTo = curveto.AbsXY;
                    PointF p1 = curveto.CubicX1Y1;
                    PointF p2 = curveto.CubicX2Y2;
                    path.AddBezier(LastPoint.X, LastPoint.Y, p1.X, p1.Y, p2.X, p2.Y, pTo.X, pTo.Y);
                    LastPoint = pTo;
                }
                else if (seg is SvgPathSegArc)
                {
                	SvgPathSegArc arc = (SvgPathSegArc)seg;
                    PointF pTo = arc.AbsXY;
					// An arc whose end point equals its start adds nothing, though the current
					// point is still updated below.
					if (!LastPoint.Equals(pTo))
					{
						// A zero radius turns the arc into a straight line to the end point.
						if (arc.R1 == 0 || arc.R2 == 0)
						{
							path.AddLine(LastPoint,pTo);
						} else {
						CalculatedArcValues cav = arc.GetCalculatedArcValues();
						GraphicsPath gp = new GraphicsPath();
						gp.StartFigure();
						gp.AddArc(cav.Cx-cav.CorrRx,cav.Cy-cav.CorrRy,cav.CorrRx*2,cav.CorrRy*2,cav.AngleStart,cav.AngleExtent);
						
						// The ellipse is built axis aligned around the centre and then rotated by
						// the arc's angle about that centre: move the centre to the origin,
						// rotate, move it back.
						Matrix matrix = new Matrix();
						matrix.Translate(-cav.Cx,-cav.Cy);
						gp.Transform(matrix);
						matrix = new Matrix();
						matrix.Rotate(arc.Angle);
						gp.Transform(matrix);
						matrix = new Matrix();
						matrix.Translate(cav.Cx,cav.Cy);
						gp.Transform(matrix);
						path.AddPath(gp,true);
						}
					}
                    LastPoint = pTo;
                }
                else if (seg is SvgPathSegClosePath)
                {
                	path.CloseFigure();
                    LastPoint = FirstPoint;
                }
            }
			// The fill rule is read from the properties: "evenodd" gives Alternate and any other
			// value, missing included, gives Winding.
			string fillRule = props.GetValue("fill-rule");
			if (fillRule == "evenodd")
			{
				path.FillMode = FillMode.Alternate;
			} else {
				path.FillMode = FillMode.Winding;
			}

			return path;
            
		}		
	}	
	#endregion
}
