using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Svg;
using Svg.ToolBar;
using Xunit;

namespace Svg.Tests
{
	public class EditorCodeViewTests
	{
		internal static object Field(SvgEditor ed, string name)
		{
			return typeof(SvgEditor).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ed);
		}

		internal static void Mouse(Control c, string what, int x, int y)
		{
			typeof(Control).GetMethod(what, BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(MouseEventArgs) }, null)
				.Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
		}

		internal static SvgEditor Open(Form f, string svg)
		{
			string file = Path.Combine(Path.GetTempPath(), "svgeditor-codeview.svg");
			File.WriteAllText(file, svg);
			f.Size = new Size(900, 500);
			SvgEditor ed = new SvgEditor();
			ed.Dock = DockStyle.Fill;
			f.Controls.Add(ed);
			f.Show();
			ed.SourceFile = file;
			Application.DoEvents();
			return ed;
		}

		internal const string TwoShapes = "<svg viewBox='0 0 400 300'><circle cx='50' cy='50' r='20' fill='red'/><line x1='0' y1='0' x2='10' y2='10'/></svg>";

		// The code button shows the drawing's text, and pressed again shows the drawing.
		[Fact]
		public void CodeButtonShowsTheDrawingsText()
		{
			using (Form f = new Form())
			{
				SvgEditor ed = Open(f, TwoShapes);
				MyToolBarButton code = (MyToolBarButton)Field(ed, "tbbCode");
				Control editor = (Control)Field(ed, "_codeEditor");
				// An error box (the text parsed back while the code view is not open) is closed, so a
				// broken button fails here instead of waiting for the user.
				Timer t = new Timer { Interval = 2000 };
				t.Tick += delegate { foreach (Form open in Application.OpenForms) if (open != f) open.Close(); };
				t.Start();
				code.PerformClick();
				t.Stop();
				Assert.True(editor.Visible);
				Assert.Contains("<circle", editor.Text);
				Assert.Contains("<line", editor.Text);
				code.PerformClick();
				Assert.False(editor.Visible);
			}
		}

		// To Back moves the just drawn (and so selected) shape behind the others.
		[Fact]
		public void ToBackMovesTheDrawnShapeBehindTheOthers()
		{
			using (Form f = new Form())
			{
				SvgEditor ed = Open(f, TwoShapes);
				((MyToolBarButton)Field(ed, "tbbRect")).PerformClick();
				Control panel = (Control)Field(ed, "_designPanel");
				Mouse(panel, "OnMouseDown", panel.Width / 2, panel.Height / 2);
				Mouse(panel, "OnMouseMove", panel.Width / 2 + 60, panel.Height / 2 + 40);
				Mouse(panel, "OnMouseUp", panel.Width / 2 + 60, panel.Height / 2 + 40);
				((MyToolBarButton)Field(ed, "tbbToBack")).PerformClick();
				XmlNodeList shapes = ed.ResultXml.SelectNodes("circle|line|rect");
				Assert.Equal("rect circle line", shapes[0].Name + " " + shapes[1].Name + " " + shapes[2].Name);
			}
		}

		// Comment and Uncomment on the caret's line, here a short tag at the end of the text.
		[Fact]
		public void CommentButtonsTakeAShortTagAtTheEnd()
		{
			using (CodeEditor c = new CodeEditor())
			{
				c.Text = "<svg>\n<a>";
				c.Select(c.Text.Length, 0);
				c.CommentSelection(false);
				Assert.Equal("<svg>\n<a>", c.Text);
				c.CommentSelection(true);
				Assert.Equal("<svg>\n<!--a-->", c.Text);
			}
		}
	}
}
