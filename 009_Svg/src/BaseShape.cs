using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
namespace Svg
{
	/// <summary>
	/// Description of BaseShape.
	/// </summary>
	public class BaseShape
	{
		/// <summary>
		/// flag whether this shape is selected (used in DrawControl)
		/// </summary>
		bool selected=false;
			
		/// <summary>
		/// the svg that is assigned to this shape
		/// </summary>
		SvgElement svg;
		/// <summary>
		/// initializes the baseshape on creation
		/// </summary>
		/// <param name="s">the svgelement to which ths baseshape is assigned</param>
		public BaseShape(SvgElement s)
		{
			svg=s;
		}
		/// <summary>
		/// wraps an element given by its interface; elements of this library are SvgElements
		/// </summary>
		public BaseShape(ISvgElement s)
		{
			svg=s as SvgElement;
		}
		/// <summary>
		/// whether or not this baseshape is selected
		/// </summary>
		public bool IsSelected
		{
			get
			{
				return selected;
			}
			set
			{
				selected=value;
			}
		}
		/// <summary>
		/// the associated svg to this baseshape
		/// </summary>
		public SvgElement SVG
		{
			get
			{
				return svg;
			}
			set
			{
				svg=value;
			}
		}
		/// <summary>
		/// whether this region is touching the given point with the given 
		/// distance. usefull to select a baseshape
		/// </summary>
		/// <param name="point"></param>
		/// <param name="distance"></param>
		/// <returns></returns>
		public bool IsTouching(PointF point, double distance)
		{
			// Hit testing uses only the element's region. The distance argument is not used.
			if( svg !=null)
			{
				return svg.Region.IsVisible(point);
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// draws this shape with the assigned svg
		/// </summary>
		/// <param name="g"></param>
		public void DrawMe(System.Drawing.Graphics g)
		{
			if(svg != null)
			{
				// The container keeps the smoothing settings and any changes made by the element
				// from reaching later shapes.
				GraphicsContainer sav1 = g.BeginContainer();
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.SmoothingMode = SmoothingMode.AntiAlias;
				svg.DrawMe(g, selected);
				g.EndContainer(sav1);
			}
		}
		/// <summary>
		/// formats a given XmlNode to add this element
		/// </summary>
		/// <param name="xn"></param>
		/// <returns></returns>
		public XmlNode FormatMe(XmlNode xn)
		{
			// Without an element the node is returned unchanged.
			if(svg != null)
			{
				svg.FormatMe(xn);
			}

			return xn;
		}
	}
}
