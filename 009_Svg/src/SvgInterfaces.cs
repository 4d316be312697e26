using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Svg
{
	/// <summary>
	/// What designers need of any element: its hit region, its transform and a way to rebuild the
	/// region after a change.
	/// </summary>
	public interface ISvgElement
	{
		Region Region { get; }
		Matrix TransMatrix { get; set; }
		void CreateRegion();
	}

	/// <summary>An element with two end points (line).</summary>
	public interface ISvgLine : ISvgElement
	{
		Point P1 { get; set; }
		Point P2 { get; set; }
	}

	/// <summary>An element given by a list of points (polyline, polygon).</summary>
	public interface ISvgPoly : ISvgElement
	{
		Point[] PointsArr { get; }
	}

	/// <summary>Raised by SvgPanel when its source file changes.</summary>
	public delegate void SvgPanelFileHandler(object sender, EventArgs e);
}
