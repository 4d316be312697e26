using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;
using Svg;
using Xunit;

namespace Svg.Tests
{
	public class ModelTests
	{
		class MyShape : BaseShape { public MyShape(ISvgElement e) : base(e) { } }
		class MyShapes : BaseShapeArray
		{
			protected override BaseShape CreateBaseShape(ISvgElement elt) { return new MyShape(elt); }
		}
		class MyObject : SvgObject
		{
			protected override BaseShapeArray CreateShapeArray() { return new MyShapes(); }
			protected override Rectangle CheckBounds(Rectangle r) { r.Width = Math.Min(r.Width, 3200); return r; }
		}

		// A designer subclass gets its own shapes and bounds, and the drawing round-trips.
		[Fact]
		public void DesignerModelParsesIntoItsOwnShapesAndWritesBack()
		{
			MyObject o = new MyObject();
			o.Parse(new StringReader("<svg viewBox='0 0 5000 100'><!--note--><line x1='1' y1='2' x2='3' y2='4' stroke='red'/>" +
				"<polygon points='0,0 10,0 10,10'/><text x='1' y='20'>Hi &amp; you</text></svg>"));
			Assert.False(o.IsWrong);
			Assert.IsType<MyShapes>(o.BaseShapes);
			Assert.Equal(4, o.BaseShapes.Count);
			Assert.IsType<MyShape>(o.BaseShapes[1]);
			Assert.Equal(new Point(3, 4), ((ISvgLine)o.BaseShapes[1].SVG).P2);
			Assert.Equal(3, ((ISvgPoly)o.BaseShapes[2].SVG).PointsArr.Length);
			Assert.Equal(3200, o.SvgViewBox.Width);

			SvgObject again = new SvgObject();
			again.Parse(new StringReader(o.SvgString()));
			Assert.Equal(4, again.BaseShapes.Count);
			Assert.IsType<SvgCommentElement>(again.BaseShapes[0].SVG);
			Assert.Equal(Color.Red, ((SvgLineElement)again.BaseShapes[1].SVG).StrokeColor);
			SvgTextElement t = (SvgTextElement)again.BaseShapes[3].SVG;
			Assert.Equal("Hi & you", t.Text);
			// A bold italic font set in the property grid stays bold italic.
			t.Font = new Font("Arial", 12, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Pixel);
			Assert.Equal(FontStyle.Bold | FontStyle.Italic, t.Font.Style);
		}

		// Slip: moving both end points of a line (as the designer does) moves the line by that much.
		[Fact]
		public void LineEndPointsMoveTogether()
		{
			SvgLineElement l = new SvgLineElement(10, 20, 40, 60);
			Assert.Equal(new Point(10, 20), l.P1);
			l.P1 = new Point(15, 25);
			l.P2 = new Point(45, 65);
			Assert.Equal(new Point(45, 65), l.P2);
			Assert.True(l.Region.IsVisible(44, 64));
		}

		// Slip: setting the data of a path, polygon or polyline rebuilds what is hit and drawn.
		[Fact]
		public void ShapeDataSettersRebuildTheRegion()
		{
			SvgPathElement path = new SvgPathElement("M0,0 h10 v10 h-10 z");
			path.D = "M100,100 l10,0 0,10 -10,0 z";
			Assert.True(path.Region.IsVisible(105, 105));
			SvgPolygonElement pg = new SvgPolygonElement("0,0 10,0 10,10");
			pg.Points = "100,100 110,100 110,110";
			Assert.True(pg.Region.IsVisible(108, 102));
			SvgPolylineElement pl = new SvgPolylineElement("0,0 10,0 10,10");
			pl.Points = "100,100 110,100 110,110";
			Assert.True(pl.Region.IsVisible(108, 102));
		}

		// Rotating a selection that holds a circle turns the other shapes by each drag step
		// once.
		[Fact]
		public void RotatingASelectionWithACircleTurnsTheOtherShapesOnce()
		{
			MyShapes a = new MyShapes();
			SvgRectElement r = new SvgRectElement(new Rectangle(0, 0, 10, 10));
			a.Add(new MyShape(r) { IsSelected = true });
			a.Add(new MyShape(new SvgCircleElement(5, 5, 2)) { IsSelected = true });
			a.StartTransform(new PointF(20, 0), TransTyp.Rotate);
			a.Transform(new PointF(20, 20), 1);
			a.Transform(new PointF(20, 40), 1);
			Assert.Equal(296.6, r.RotationAngle, 1);
		}

		// The view box and the rotation typed into the property grid replace the old ones,
		// also on a drawing that has only a width and a height.
		[Fact]
		public void ViewBoxAndRotationFromThePropertyGridReplaceTheOldOnes()
		{
			SvgObject o = new SvgObject();
			o.Parse(new StringReader("<svg width='40' height='30'><rect width='5' height='5'/></svg>"));
			o.SvgViewBox = new Rectangle(0, 0, 80, 60);
			Assert.Equal(new Rectangle(0, 0, 80, 60), o.SvgViewBox);
			SvgElement r = (SvgElement)o.BaseShapes[0].SVG;
			r.RotationAngle = 30;
			r.RotationAngle = 30;
			Assert.Equal(30, r.RotationAngle, 1);
		}

		class Context : ITypeDescriptorContext, IServiceProvider, IWindowsFormsEditorService
		{
			public object Obj; public PropertyDescriptor Prop;
			public IContainer Container { get { return null; } }
			public object Instance { get { return Obj; } }
			public PropertyDescriptor PropertyDescriptor { get { return Prop; } }
			public void OnComponentChanged() { }
			public bool OnComponentChanging() { return true; }
			public object GetService(Type t) { return t == typeof(IWindowsFormsEditorService) ? this : null; }
			public void CloseDropDown() { }
			public DialogResult ShowDialog(Form f) { return DialogResult.Cancel; }
			// the user drags the slider to 40
			public void DropDownControl(Control c)
			{
				foreach (Control k in c.Controls)
					if (k is TrackBar) ((TrackBar)k).Value = 40;
			}
		}

		// The property grid's editors: the slider sets the opacity while it moves; the
		// file properties take the file-name editors.
		[Fact]
		public void PropertyGridEditors()
		{
			SvgObject o = new SvgObject();
			int changed = 0;
			o.Changed += delegate { changed++; };
			PropertyDescriptor pd = TypeDescriptor.GetProperties(o)["BackImageOpacity"];
			UITypeEditor ed = (UITypeEditor)pd.GetEditor(typeof(UITypeEditor));
			Assert.IsType<SliderEditor>(ed);
			Context ctx = new Context { Obj = o, Prop = pd };
			Assert.Equal(40, ed.EditValue(ctx, ctx, 250));
			Assert.Equal(40, o.BackImageOpacity);
			Assert.True(changed > 0);

			Assert.IsType<SvgFileNameEditor>(TypeDescriptor.GetProperties(typeof(SvgPanel))["SourceFile"].GetEditor(typeof(UITypeEditor)));
			Assert.IsType<ImgFileNameEditor>(TypeDescriptor.GetProperties(o)["DesignBackImage"].GetEditor(typeof(UITypeEditor)));
		}
	}
}
