/*
 * Tracks a drag that inserts a new shape. The constructor stores the type string and the start
 * point, and MoveNew records the current pointer point. DesignPanel calls MoveNew on left-button
 * moves with a grid-snapped point, DrawMe while painting in SVG coordinates, and GetSvgElement on
 * mouse up. Until MoveNew runs, the current point is (0,0). Unknown type strings draw nothing and
 * yield null.
 */
using System;
using System.Drawing;


namespace Svg
{
   class NewShape
   {
      private bool moving=false;
		PointF newStart;
	   PointF newNow;
      private string typ;

      public NewShape(PointF p, string s)
      {
         moving = true;
         typ=s;
			newStart=p;
      }

         public bool IsMoving
      {
         get{ return moving; }
      }
      public void MoveNew(PointF p)
      {
         newNow=p;
      }

      public void EndNew()
      {
         moving=false;
      }

      public void DrawMe(Graphics g)
      {
			float newStartX=newStart.X;
			float newStartY=newStart.Y;
			float newNowX=newNow.X;
			float newNowY=newNow.Y;
			// Normalizes the drag to a top-left corner and a positive size; start (50,40) and now
			// (20,70) give corner (20,40) and size (30,30).
			PointF locator=new PointF(Math.Min(newStartX, newNowX),
				Math.Min(newStartY, newNowY));
			SizeF dimension=new SizeF(Math.Abs(newStartX-newNowX),
				                       Math.Abs(newStartY-newNowY));
			
			switch(typ)
			{
				case "rect":
					// A pen width of 0 draws a one-pixel outline whatever the scale transform.
					g.DrawRectangle(new Pen(Brushes.Black, 0),
						new Rectangle(Point.Round(locator), Size.Round(dimension)));
					break;

				case "circle":
					// The larger drag extent becomes the diameter, anchored at the start corner
					// facing the pointer; start (10,10) and now (4,30) give d=20 and box
					// (-10,10,20,20).
					float d=Math.Max(Math.Abs(newStartX-newNowX),
						Math.Abs(newStartY-newNowY));
					float x=(newNowX<newStartX?newStartX-d:newStartX);
					float y=(newNowY<newStartY?newStartY-d:newStartY);
					RectangleF r=new RectangleF(x, y, d, d);
					g.DrawEllipse(new Pen(Brushes.Black,0), r);
					break;
				case "ellipse":
					g.DrawEllipse(new Pen(Brushes.Black, 0),
						new Rectangle(Point.Round(locator), Size.Round(dimension)));
					break;
				case "line":
					g.DrawLine(new Pen(Brushes.Black, 0),
						newStart, newNow);
					break;
				default:
					break;
			}
      }

      public SvgElement GetSvgElement()
		{
			float newStartX=newStart.X;
			float newStartY=newStart.Y;
			float newNowX=newNow.X;
			float newNowY=newNow.Y;
			PointF locator=new PointF(Math.Min(newStartX, newNowX),
				Math.Min(newStartY, newNowY));
			SizeF dimension=new SizeF(Math.Abs(newStartX-newNowX),
				Math.Abs(newStartY-newNowY));
			
			switch(typ)
			{
				case "rect":
					SvgRectElement rect=new SvgRectElement(
						new Rectangle(Point.Round(locator), Size.Round(dimension)));
					rect.props.Set("fill", "rgb(224 224 224)");
					return rect;
				case "circle":
					float d=Math.Max(Math.Abs(newStartX-newNowX),
						Math.Abs(newStartY-newNowY));
					float x=(newNowX<newStartX?newStartX-d:newStartX);
					float y=(newNowY<newStartY?newStartY-d:newStartY);
					RectangleF r=new RectangleF(x, y, d, d);
					// The center is the middle of the square box, and the radius is half the
					// diameter.
					SvgCircleElement circ=new SvgCircleElement(x+d/2, y+d/2, d/2);
					circ.props.Set("fill", "rgb(224 224 224)");
					return circ;
				case "ellipse":
					// Same top-left corner as locator, passed with the full width and height.
					float ex=(newNowX<newStartX?newStartX-dimension.Width:newStartX);
					float ey=(newNowY<newStartY?newStartY-dimension.Height:newStartY);
					SvgEllipseElement ell=new SvgEllipseElement(ex, ey,
						dimension.Width, dimension.Height);
					ell.props.Set("fill", "rgb(224 224 224)");
					return ell;
				case "line":
					SvgLineElement lin=new SvgLineElement(
						newStartX, newStartY, newNowX, newNowY);
					lin.props.Set("stroke", "Black");
					return lin;
				case "polyline":
					// Drag points are ignored; the polyline always gets these fixed coordinates.
					string points="0,0,100,100,200,100";
					SvgPolylineElement poly=new SvgPolylineElement(points);
					poly.props.Set("stroke", "Black");
					return poly;
				default:
					return null;
			}
		}

	} // class NewShape
}
