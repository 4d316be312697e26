/*
 * Draws the drawing held by a DesignSvgObject and turns left mouse press, drag and release into
 * selection, transformation or insertion through its DesignBaseShapes array. A press does one of
 * three things: it inserts the pending element type, starts a size or point move when
 * FindEdgeNodes reports a handle under the mouse, or selects a shape and starts a move. While a
 * transform runs, mouse moves feed Transform; otherwise they set the cursor. The release applies
 * the last position, ends the transform and marks the page dirty. Every mouse position passes
 * through ToSvg, so the view box offset and optional snapping apply alike to each step.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Svg;
using RalreRix.Cursors;

namespace RalreRix
{
	/// <summary>
	/// Drawing surface of the SVG design page: shows the drawing at its view box size with an
	/// optional grid, selects shapes with the mouse, moves and sizes them through the shape array's
	/// transforms and inserts a new element chosen by NewSvgElement at the next click.
	/// </summary>
	public class DesignPanel : Panel
	{
		/// <summary>
		/// Tolerance in drawing units handed to FindSelected and FindSelectable when a press is hit
		/// tested.
		/// </summary>
		private const double pointDistance = 3.0;
		private SvgEditPage page;
		private DesignSvgObject svgObject;
		private Panel outerPanel;
		private bool grid = true;
		private bool snap;
		private int gridSize = 5;
		/// <summary>
		/// When not null, the next left press inserts an element of this type, and the value is
		/// then cleared.
		/// </summary>
		private string newElementTyp;

		public DesignPanel(SvgEditPage page, DesignSvgObject svgO)
		{
			// User painting with double buffering redraws the whole surface in one pass while
			// dragging, and ResizeRedraw repaints after SetSize changes the size.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.DoubleBuffer, true);
			this.page = page;
			svgObject = svgO;
			BackColor = Color.White;
			TabStop = true;
			SetSize();
		}

		public DesignSvgObject DesignSvgObject
		{
			get { return svgObject; }
		}

		public Panel OuterPanel
		{
			get { return outerPanel; }
			set { outerPanel = value; }
		}

		public bool Grid
		{
			get { return grid; }
			set { grid = value; Invalidate(); }
		}

		public bool Snap
		{
			get { return snap; }
			set { snap = value; }
		}

		public int GridSize
		{
			get { return gridSize; }
			// The value is kept at least 1, so the snap division in ToSvg and the paint loop step
			// of gridSize * 2 are never zero.
			set { gridSize = Math.Max(1, value); Invalidate(); }
		}

		/// <summary>The next click inserts an element of this type (rect, circle, line ...).</summary>
		public void NewSvgElement(string typ)
		{
			newElementTyp = typ;
			// This cursor stays until the inserting press in OnMouseDown sets it back to the
			// default.
			Cursor = SCursors.New;
		}

		/// <summary>The elements of the selected shapes.</summary>
		public object[] SelectedObjects
		{
			get
			{
				// A new array is built on each read, and OnMouseDown and OnMouseUp pass it to the
				// page's property display.
				ArrayList al = new ArrayList();
				foreach (DesignBaseShape dbs in svgObject.DesignBaseShapes.SelectedShapes)
					al.Add(dbs.SVG);
				return al.ToArray();
			}
		}

		public override void Refresh()
		{
			// The view box may have changed, so the panel is resized before painting.
			SetSize();
			base.Refresh();
		}

		private void SetSize()
		{
			Rectangle vb = svgObject.SvgViewBox;
			// A view box with zero or negative width or height leaves the current size unchanged.
			if (vb.Width > 0 && vb.Height > 0) Size = vb.Size;
		}

		/// <summary>Panel position to drawing coordinates (the view box origin lies at 0,0).</summary>
		private PointF ToSvg(Point p)
		{
			Rectangle vb = svgObject.SvgViewBox;
			// The view box origin is added. With vb at (100,50), panel point (10,10) becomes
			// (110,60). With snapping and gridSize 5, x 112 gives 22.4, which rounds to 22, giving
			// 110; x 113 gives 22.6, which rounds to 23, giving 115.
			PointF pf = new PointF(p.X + vb.X, p.Y + vb.Y);
			if (snap)
				pf = new PointF((float)Math.Round(pf.X / gridSize) * gridSize, (float)Math.Round(pf.Y / gridSize) * gridSize);
			return pf;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			// The object's HideGrid suppresses the dots even when Grid is on. Dots are drawn in
			// panel pixels before the translation, so they do not move with the view box offset.
			if (grid && !svgObject.HideGrid)
			{
				// Each dot is one pixel, spaced gridSize * 2 apart: with the default of 5, dots
				// fall at 0, 10, 20 and so on.
				using (Brush b = new SolidBrush(Color.LightGray))
					for (int x = 0; x < Width; x += gridSize * 2)
						for (int y = 0; y < Height; y += gridSize * 2)
							g.FillRectangle(b, x, y, 1, 1);
			}
			Rectangle vb = svgObject.SvgViewBox;
			// This undoes the view box offset that ToSvg adds, so drawing coordinates land on the
			// panel pixels they came from. The selection frame is drawn last so it lies over the
			// shapes.
			g.TranslateTransform(-vb.X, -vb.Y);
			svgObject.Draw(g);
			svgObject.DesignBaseShapes.DrawSelectionFrame(g);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// The panel takes focus on any button, but only the left button goes on.
			Focus();
			if (e.Button != MouseButtons.Left) return;
			PointF p = ToSvg(e.Location);
			DesignBaseShapeArray shapes = svgObject.DesignBaseShapes;
			// A pending insertion takes precedence over selection and handles. The element is
			// placed at the possibly snapped point.
			if (newElementTyp != null)
			{
				InsertElement(newElementTyp, Point.Round(p));
				newElementTyp = null;
				Cursor = SCursors.Default;
				page.Dirty = true;
				Invalidate();
				return;
			}
			Point sp = Point.Round(p);
			// The cursor returned by FindEdgeNodes is compared by reference with the SCursors
			// handles to choose the transform type. Any other cursor falls through to selection.
			Cursor c = shapes.FindEdgeNodes(sp);
			if (c == SCursors.SizeNW) shapes.StartTransform(p, TransTyp.SizeNW);
			else if (c == SCursors.SizeNE) shapes.StartTransform(p, TransTyp.SizeNE);
			else if (c == SCursors.SizeSE) shapes.StartTransform(p, TransTyp.SizeSE);
			else if (c == SCursors.SizeSW) shapes.StartTransform(p, TransTyp.SizeSW);
			else if (c == SCursors.MovePoint) shapes.StartTransform(p, TransTyp.MovePoint);
			else
			{
				using (Graphics g = CreateGraphics())
				{
					// A press on an already selected shape keeps the whole selection, so a drag
					// moves all selected shapes. Otherwise the selection is replaced, or added to
					// while Ctrl is held. A press on empty space without Ctrl clears it.
					if (shapes.FindSelected(p, g, pointDistance) == null)
					{
						DesignBaseShape dbs = shapes.FindSelectable(p, g, pointDistance);
						if ((ModifierKeys & Keys.Control) == 0) shapes.DeselectAll();
						if (dbs != null) dbs.IsSelected = true;
					}
				}
				// A move starts whenever anything remains selected, including a selection kept by
				// Ctrl on an empty press.
				if (shapes.SelectedShapes.Count > 0) shapes.StartTransform(p, TransTyp.Move);
			}
			page.SetSelectedObjects(SelectedObjects);
			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			DesignBaseShapeArray shapes = svgObject.DesignBaseShapes;
			if (shapes.IsTransforming)
			{
				// During a drag, each move applies the transform at the current position. Without
				// a drag, the cursor previews the handle under the mouse, except while an
				// insertion is pending, so the New cursor stays.
				shapes.Transform(ToSvg(e.Location), 1.0);
				Invalidate();
			}
			else if (newElementTyp == null)
			{
				Cursor = shapes.FindEdgeNodes(Point.Round(ToSvg(e.Location)));
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			DesignBaseShapeArray shapes = svgObject.DesignBaseShapes;
			if (shapes.IsTransforming)
			{
				// The release position is applied before EndTransform, so a final step that no
				// move event reported is not lost.
				shapes.Transform(ToSvg(e.Location), 1.0);
				shapes.EndTransform();
				// The page is marked dirty after every drag, even one that ends where it started.
				page.Dirty = true;
				page.SetSelectedObjects(SelectedObjects);
				Invalidate();
			}
		}

		/// <summary>Adds an element of the type with a default size at the point.</summary>
		private void InsertElement(string typ, Point p)
		{
			// The element is created in the drawing's own XmlDocument when there is an svg node,
			// otherwise in a new document.
			XmlDocument xd = svgObject.SvgNode != null ? svgObject.SvgNode.OwnerDocument : new XmlDocument();
			// A markerline is written as a plain line element and gets the line geometry below.
			XmlElement el = xd.CreateElement(typ == "markerline" ? "line" : typ);
			el.SetAttribute("style", "fill:none;stroke:black");
			ISvgElement svgE = null;
			// The default geometry is anchored at the press point. For a press at (100,50): rect
			// is 40x20 at 100,50; line runs to (140,50); polygon points are (100,50), (140,50) and
			// (120,70). An unknown type leaves svgE null, and nothing is added.
			switch (typ)
			{
				case "rect":
					Set(el, "x", p.X, "y", p.Y, "width", 40, "height", 20);
					svgE = new SvgRectElement(el, new SvgProperties());
					break;
				case "circle":
					Set(el, "cx", p.X, "cy", p.Y, "r", 10);
					svgE = new SvgCircleElement(el, new SvgProperties());
					break;
				case "ellipse":
					Set(el, "cx", p.X, "cy", p.Y, "rx", 20, "ry", 10);
					svgE = new SvgEllipseElement(el, new SvgProperties());
					break;
				case "line":
				case "markerline":
					Set(el, "x1", p.X, "y1", p.Y, "x2", p.X + 40, "y2", p.Y);
					svgE = new SvgLineElement(el, new SvgProperties());
					break;
				case "polyline":
				case "polygon":
					el.SetAttribute("points", p.X + "," + p.Y + " " + (p.X + 40) + "," + p.Y + " " + (p.X + 20) + "," + (p.Y + 20));
					svgE = typ == "polygon" ? (ISvgElement)new SvgPolygonElement(el, new SvgProperties()) : new SvgPolylineElement(el, new SvgProperties());
					break;
				case "path":
					el.SetAttribute("d", "M " + p.X + " " + p.Y + " L " + (p.X + 40) + " " + (p.Y + 20));
					svgE = new SvgPathElement(el, new SvgProperties());
					break;
				case "text":
					Set(el, "x", p.X, "y", p.Y);
					el.InnerText = "Text";
					svgE = new SvgTextElement(el, new SvgProperties());
					break;
				case "image":
					Set(el, "x", p.X, "y", p.Y, "width", 40, "height", 40);
					svgE = new SvgImageElement(el, new SvgProperties());
					break;
			}
			if (svgE != null) svgObject.DesignBaseShapes.Add(svgE);
		}

		private static void Set(XmlElement el, params object[] nameValues)
		{
			// Arguments are read as alternating name and value pairs, and each value is written
			// with ToString.
			for (int i = 0; i < nameValues.Length; i += 2)
				el.SetAttribute((string)nameValues[i], nameValues[i + 1].ToString());
		}
	}
}
