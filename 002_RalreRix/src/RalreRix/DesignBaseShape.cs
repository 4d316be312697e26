using System;
using System.Drawing;
using Svg;

namespace RalreRix
{
	/// <summary>
	/// A shape of the SVG design page: hit tests take the element's region or, for lines and
	/// polygons, its points; GetPoint/SetPoint move the point grabbed at a position.
	/// </summary>
	public class DesignBaseShape : BaseShape
	{
		public DesignBaseShape(ISvgElement s) : base(s)
		{
		}

		public bool IsTouching(PointF point, Graphics g, double distance)
		{
			if (SVG == null) return false;
			if (IsTouching(point, distance)) return true;
			foreach (Point p in Points())
				if (Math.Abs(p.X - point.X) <= distance && Math.Abs(p.Y - point.Y) <= distance) return true;
			return false;
		}

		/// <summary>The point of the shape nearest to the position.</summary>
		public Point GetPoint(PointF at)
		{
			Point[] pts = Points();
			int i = Nearest(pts, at);
			return i < 0 ? Point.Round(at) : pts[i];
		}

		/// <summary>Replaces the point of the shape nearest to the position.</summary>
		public void SetPoint(PointF at, Point pt)
		{
			Point[] pts = Points();
			int i = Nearest(pts, at);
			if (i < 0) return;
			ISvgLine line = SVG as ISvgLine;
			ISvgPoly poly = SVG as ISvgPoly;
			if (line != null)
			{
				if (i == 0) line.P1 = pt;
				else line.P2 = pt;
			}
			else if (poly != null)
				poly.PointsArr[i] = pt;
		}

		private Point[] Points()
		{
			ISvgLine line = SVG as ISvgLine;
			if (line != null) return new Point[] { line.P1, line.P2 };
			ISvgPoly poly = SVG as ISvgPoly;
			if (poly != null && poly.PointsArr != null) return poly.PointsArr;
			return new Point[0];
		}

		private static int Nearest(Point[] pts, PointF at)
		{
			int best = -1;
			double bestD = double.MaxValue;
			for (int i = 0; i < pts.Length; i++)
			{
				double dx = pts[i].X - at.X, dy = pts[i].Y - at.Y;
				double d = dx * dx + dy * dy;
				if (d < bestD) { bestD = d; best = i; }
			}
			return best;
		}
	}
}
