using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Svg;
using Xunit;

namespace Svg.Tests
{
	internal static class Px
	{
		public static XmlNode Node(string svg)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(svg);
			return doc.DocumentElement;
		}

		/// <summary>True when the pixel is close to the colour and opaque.</summary>
		public static bool Is(Bitmap b, int x, int y, Color c)
		{
			Color p = b.GetPixel(x, y);
			return p.A > 200 && Math.Abs(p.R - c.R) < 40 && Math.Abs(p.G - c.G) < 40 && Math.Abs(p.B - c.B) < 40;
		}
	}

	public class RenderTests
	{
		// Rects, one with a transform list, and a closed path of a cubic and a quadratic
		// curve moved down by 5.
		[Fact]
		public void SvgToImgDrawsShapesAtTheirPixels()
		{
			XmlNode svg = Px.Node("<svg viewBox='0 0 100 100'>" +
				"<rect x='10' y='10' width='30' height='20' fill='#ff0000'/>" +
				"<rect x='20' y='140' width='40' height='40' fill='lime' transform='translate(10,0) scale(0.5)'/>" +
				"<path d='M50,50 C60,40 80,40 90,50 Q90,90 50,90 z' fill='blue' transform='translate(0, 5)'/></svg>");
			using (Bitmap b = (Bitmap)SvgToImg.GetImg(svg, 200, 200))
			{
				Assert.True(Px.Is(b, 50, 40, Color.Red));
				Assert.Equal(0, b.GetPixel(90, 40).A);
				Assert.True(Px.Is(b, 140, 100, Color.Blue));   // (70,50): inside once moved down
				Assert.False(Px.Is(b, 140, 90, Color.Blue));   // (70,45): top curve lies at 47.5
				Assert.True(Px.Is(b, 76, 150, Color.Lime));    // (38,75): scaled first, then moved
				Assert.Equal(0, b.GetPixel(34, 150).A);
			}
		}

		class Db : Drareno.Services.IDBsMgr
		{
			public string LoadSysStringFromDBs(string name) { return null; }
			public void SaveSysStringToDBs(string name, string str) { }
			public Image LoadImgFromDBs(string name)
			{
				Bitmap b = new Bitmap(10, 10);
				using (Graphics g = Graphics.FromImage(b)) g.Clear(name == "Img:green" ? Color.Lime : Color.Red);
				return b;
			}
			public void SaveImgToDBs(string name, Image img) { }
			public string ActiveLanIdS { get { return "en"; } }
		}

		// An image from the database ("Img:" reference) placed by its x and y.
		[Fact]
		public void ImageElementDrawsTheDatabaseImage()
		{
			SvgObject.DBsMgr = new Db();
			try
			{
				XmlNode svg = Px.Node("<svg viewBox='0 0 40 20'><image x='20' y='0' width='20' height='20' href='Img:green'/></svg>");
				using (Bitmap b = (Bitmap)SvgToImg.GetImg(svg, 40, 20))
				{
					Assert.True(Px.Is(b, 30, 10, Color.Lime));
					Assert.Equal(0, b.GetPixel(10, 10).A);
				}
			}
			finally
			{
				SvgObject.DBsMgr = null;
			}
		}

		// The panel fits the view box into its size and centres it.
		[Fact]
		public void SvgPanelShowsTheDrawingFitted()
		{
			using (SvgPanel panel = new SvgPanel())
			{
				panel.Size = new Size(200, 100);
				panel.SourceXml = Px.Node("<svg viewBox='0 0 50 50'><rect x='0' y='0' width='25' height='50' fill='lime'/></svg>");
				using (Bitmap b = new Bitmap(200, 100))
				{
					panel.DrawToBitmap(b, new Rectangle(0, 0, 200, 100));
					Assert.True(Px.Is(b, 75, 50, Color.Lime));     // view box 100 wide, from x=50
					Assert.False(Px.Is(b, 25, 50, Color.Lime));
					Assert.False(Px.Is(b, 125, 50, Color.Lime));
				}
			}
		}

		// The button draws its SVG source as its image.
		[Fact]
		public void SvgButtonDrawsItsSource()
		{
			using (SvgButton button = new SvgButton())
			{
				button.SourceXml = Px.Node("<svg viewBox='0 0 10 10'><circle cx='5' cy='5' r='4' fill='red'/></svg>");
				button.SvgWidth = 40;
				button.SvgHeight = 40;
				Bitmap img = (Bitmap)button.Image;
				Assert.Equal(new Size(40, 40), img.Size);
				Assert.True(Px.Is(img, 20, 20, Color.Red));
				Assert.Equal(0, img.GetPixel(1, 1).A);
			}
		}

		// Icon text becomes SVG: a red line of width 2 and a blue filled polyline.
		[Fact]
		public void IcnTextBecomesSvg()
		{
			XmlDocument doc = Svg.IcnToSvg.IcnToSvg.GetSvg(
				"$ICN(:ARROW,WDT=40,HGT=20)\nS_FG 2 S_LW 2 D_LN 0,10,40,10 S_FC 4 S_FS 1 F_PL 0,0 10,0 10,8 0,8 $END");
			XmlElement svg = doc.DocumentElement;
			Assert.Equal("0 0 40 20", svg.GetAttribute("viewBox"));
			Assert.Equal("SVG:ARROW", svg.GetAttribute("QdsName"));
			using (Bitmap b = (Bitmap)SvgToImg.GetImg(svg, 80, 40))
			{
				Assert.True(Px.Is(b, 60, 20, Color.Red));
				Assert.True(Px.Is(b, 10, 8, Color.Blue));
				Assert.Equal(0, b.GetPixel(60, 30).A);
			}
		}

		// Slips: comma-separated view box; whitespace, comments and a repeated id in defs; a
		// gradient fill by url(#id); shapes inside defs are not drawn.
		[Fact]
		public void ViewBoxWithCommasAndDefsWithCommentsLoad()
		{
			XmlNode svg = Px.Node("<svg viewBox='0,0,10,10'><defs>\n <!-- fills -->\n" +
				"<linearGradient id='g'><stop offset='0' stop-color='#00ff00'/></linearGradient>" +
				"<linearGradient id='g'><stop offset='0' stop-color='#ff0000'/></linearGradient>" +
				"<rect id='r' width='10' height='10' fill='black'/></defs>" +
				"<rect x='0' y='0' width='5' height='10' fill='url(#g)'/></svg>");
			using (Bitmap b = (Bitmap)SvgToImg.GetImg(svg, 20, 20))
			{
				Assert.True(Px.Is(b, 4, 10, Color.Lime));
				Assert.Equal(0, b.GetPixel(15, 10).A);
			}
		}

		// Slip: a group's style passes to its children, not to the shapes after the group.
		[Fact]
		public void GroupStyleStaysInsideTheGroup()
		{
			XmlNode svg = Px.Node("<svg viewBox='0 0 20 10'><g fill='blue'><rect width='10' height='10'/></g>" +
				"<rect x='10' width='10' height='10'/></svg>");
			using (Bitmap b = (Bitmap)SvgToImg.GetImg(svg, 20, 10))
			{
				Assert.True(Px.Is(b, 5, 5, Color.Blue));
				Assert.True(Px.Is(b, 15, 5, Color.Black));
			}
		}
	}
}
