/*
 * Exercises the SVG editor control and its toolbar button on their own. The editor test opens a
 * temporary file and picks the rectangle tool from the editor's private toolbar field. It drags on
 * the nested DesignPanel through its protected mouse handlers, then checks ResultXml for the
 * original circle, the viewBox and a new rect.
 */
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
	public class EditorTests
	{
		/// <summary>
		/// GetMethod is given the MouseEventArgs parameter type to pick that handler overload; each
		/// event is a left-button single click at x, y.
		/// </summary>
		static void Mouse(Control c, string what, int x, int y)
		{
			typeof(Control).GetMethod(what, BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(MouseEventArgs) }, null)
				.Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
		}

		/// <summary>
		/// Depth-first search by class name alone, returning the first match or null.
		/// </summary>
		static Control Find(Control c, string typeName)
		{
			foreach (Control k in c.Controls)
			{
				if (k.GetType().Name == typeName) return k;
				Control f = Find(k, typeName);
				if (f != null) return f;
			}
			return null;
		}

		// Open a file, draw a rectangle with the rectangle tool, get the drawing back.
		[Fact]
		public void EditorOpensAddsAShapeAndWritesBack()
		{
			// A fixed name in the temp folder, so the file is overwritten on every run.
			string file = Path.Combine(Path.GetTempPath(), "svgeditor-test.svg");
			File.WriteAllText(file, "<svg viewBox='0 0 400 300'><circle cx='50' cy='50' r='20' fill='red'/></svg>");
			using (Form f = new Form())
			{
				f.Size = new Size(900, 500);
				SvgEditor ed = new SvgEditor();
				ed.Dock = DockStyle.Fill;
				f.Controls.Add(ed);
				f.Show();
				ed.SourceFile = file;
				// Processes pending window messages after SourceFile is set, before the tools are
				// used.
				Application.DoEvents();

				MyToolBarButton rect = (MyToolBarButton)typeof(SvgEditor).GetField("tbbRect", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ed);
				rect.PerformClick();
				Control panel = Find(ed, "DesignPanel");
				// Drags from the panel's centre 60 right and 40 down, so the rectangle gets a
				// non-zero size.
				Mouse(panel, "OnMouseDown", panel.Width / 2, panel.Height / 2);
				Mouse(panel, "OnMouseMove", panel.Width / 2 + 60, panel.Height / 2 + 40);
				Mouse(panel, "OnMouseUp", panel.Width / 2 + 60, panel.Height / 2 + 40);

				XmlNode result = ed.ResultXml;
				Assert.Equal("0 0 400 300", result.Attributes["viewBox"].Value);
				Assert.NotNull(result.SelectSingleNode("circle"));
				XmlElement r = (XmlElement)result.SelectSingleNode("rect");
				Assert.NotNull(r);
				// Parsed with the invariant culture because SVG numbers use a dot whatever the
				// current culture.
				Assert.True(float.Parse(r.GetAttribute("width"), System.Globalization.CultureInfo.InvariantCulture) > 0);
			}
		}

		// Slip: a disabled toolbar button paints its disabled look instead of throwing.
		[Fact]
		public void DisabledToolbarButtonPaints()
		{
			using (MyToolBarButton b = new MyToolBarButton())
			using (Bitmap bmp = new Bitmap(24, 24))
			{
				b.Image = Svg.Icons.IconLoader.LoadIcon("paste.ico");
				b.Enabled = false;
				b.DrawToBitmap(bmp, new Rectangle(0, 0, 24, 24));
				// The centre pixel must be exactly this colour once the button is disabled.
				Assert.Equal(Color.FromArgb(236, 235, 230).ToArgb(), bmp.GetPixel(12, 12).ToArgb());
			}
		}
	}
}
