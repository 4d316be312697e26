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
	/// Shape of type <line>
	/// </summary>
	public class SvgLineElement:SvgElement, ISvgLine
	{
		/// <summary>
		/// the region where the mouse is active
		/// </summary>
		private Region reg;
		
	
		/// <summary>
		/// Holds the bare line in local coordinates; drawing uses it while the hit region is built
		/// from a widened outline.
		/// </summary>
		private GraphicsPath pointsPath=new GraphicsPath();

		
		/// <summary>
		/// Constructor of a Line Shape with a specific positions
		/// </summary>
		/// <param name="xn">The Xml Node</param>
		/// <param name="inhProps">the inherited properties</param>
		public SvgLineElement(XmlNode xn, SvgProperties inhProps)
		:
			base(xn, inhProps)
		{
			CreateRegion();
		}

		/// <summary>
		/// Constructor of a Line Shape with the given positions
		/// </summary>
		public SvgLineElement(float x1, float y1, float x2, float y2) : base()
		{
			props.Set("x1", x1.ToString(CultureInfo.InvariantCulture));
			props.Set("y1", y1.ToString(CultureInfo.InvariantCulture));
			props.Set("x2", x2.ToString(CultureInfo.InvariantCulture));
			props.Set("y2", y2.ToString(CultureInfo.InvariantCulture));
			CreateRegion();
		}
		
		/// <summary>
		/// creates a new GraphicsPath from the line points and
		/// the region around the line
		/// </summary>
		public override void CreateRegion()
		{

			float x1 = SvgValue.GetFloat(props.GetValue("x1"));
			float y1 = SvgValue.GetFloat(props.GetValue("y1"));
			float x2 = SvgValue.GetFloat(props.GetValue("x2"));
			float y2 = SvgValue.GetFloat(props.GetValue("y2"));
			
			// A non-identity transform is baked into the stored end points and the matrix is reset,
			// so the points always hold where the line is drawn. Example: translate (10,20) and the
			// line (0,0)-(30,40) become the line (10,20)-(40,60) with an identity matrix.
			if(transMatrix!=null && !transMatrix.IsIdentity)
			{
				PointF[] pts = new PointF[] { new PointF(x1,y1), new PointF(x2,y2) };
				transMatrix.TransformPoints(pts);
				transMatrix = new Matrix();
				x1=pts[0].X;
				y1=pts[0].Y;
				x2=pts[1].X;
				y2=pts[1].Y;
				props.Set("x1",x1.ToString(CultureInfo.InvariantCulture));
				props.Set("y1",y1.ToString(CultureInfo.InvariantCulture));
				props.Set("x2",x2.ToString(CultureInfo.InvariantCulture));
				props.Set("y2",y2.ToString(CultureInfo.InvariantCulture));
			}

			pointsPath.Reset();
			pointsPath.AddLine(x1, y1, x2, y2);
			
			GraphicsPath gp = new GraphicsPath();
			int strech = 3;
			// Angle of the line in degrees, sign flipped. A vertical line divides by zero and
			// gives an infinite Atan argument, which Atan maps to plus or minus 90.
			double angleL = -(Math.Atan((y2-y1)/(x2-x1)) * 360 / (2 * Math.PI));
			// Atan only covers half a turn, so lines pointing left get 180 added to keep the
			// direction.
			if (x2-x1<0)
			{
				angleL = angleL + 180;
			} 
			else 
			{
				angleL = angleL + 360;
			};
			
			// The corners lie 3 units to each side of both end points, perpendicular to the line,
			// giving a 6 unit wide band that is easy to click.
			float x1a = (float) (x1 + strech * Math.Cos((-angleL -90) * 2 * Math.PI / 360));
			float y1a = (float) (y1 + strech * Math.Sin((-angleL -90) * 2 * Math.PI / 360));
			float x1b = (float) (x1 + strech * Math.Cos((-angleL + 90) * 2 * Math.PI / 360));
			float y1b = (float) (y1 + strech * Math.Sin((-angleL + 90) * 2 * Math.PI / 360));
			float x2b = (float) (x2 + strech * Math.Cos((-angleL + 90) * 2 * Math.PI / 360));
			float y2b = (float) (y2 + strech * Math.Sin((-angleL + 90) * 2 * Math.PI / 360));
			float x2a = (float) (x2 + strech * Math.Cos((-angleL -90) * 2 * Math.PI / 360));
			float y2a = (float) (y2 + strech * Math.Sin((-angleL -90) * 2 * Math.PI / 360));
			
			
			gp.AddLine(x1a, y1a, x1b, y1b);
			gp.AddLine(x1b, y1b, x2b, y2b);
			gp.AddLine(x2b, y2b, x2a, y2a);
			gp.AddLine(x2a, y2a, x1a, y1a);
			gp.CloseFigure();
			
			// The band is transformed but pointsPath is not, so the hit region follows transMatrix
			// while drawing relies on the caller's transform.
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
		/// location for the first  point of the shape-border
		/// </summary>
		[CategoryAttribute("SVG Element Line"),
		DescriptionAttribute("Koordinaten des ersten Punktes")]		
		public Point P1
		{
			get
			{
				return new Point(
					(int) SvgValue.GetFloat(props.GetValue("x1")), 
					(int) SvgValue.GetFloat(props.GetValue("y1")));
			}
			// Each setter rebuilds the path and region, so the hit area stays in step with the
			// stored coordinates.
			set
			{
				Point val = value;
				props.Set("x1", val.X.ToString(CultureInfo.InvariantCulture));
				props.Set("y1", val.Y.ToString(CultureInfo.InvariantCulture));
				CreateRegion();
			}
		}
		
		/// <summary>
		/// location for the second point of the shape border
		/// </summary>
		[CategoryAttribute("SVG Element Line"),
		DescriptionAttribute("Koordinaten des zweiten Punktes")]
		public Point P2
		{
			get
			{
				return new Point(
					(int) SvgValue.GetFloat(props.GetValue("x2")), 
					(int) SvgValue.GetFloat(props.GetValue("y2")));
			}
			set
			{
				Point val = value;
				props.Set("x2",  val.X.ToString(CultureInfo.InvariantCulture));
				props.Set("y2", val.Y.ToString(CultureInfo.InvariantCulture));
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
			XmlElement node=xDoc.CreateElement("line");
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

			// Every brush and pen from the properties is applied in turn, fills first so that
			// strokes stay on top.
			foreach(Brush b in props.Brushes)
			{
				g.FillPath(b, pointsPath);
			}

			foreach(Pen p in props.Pens)
			{
				g.DrawPath(p, pointsPath);
			}
				
		}
	}	
	#endregion
}
