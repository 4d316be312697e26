using System;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace Svg.Icons
{
	/// <summary>
	/// Toolbar images of the SVG editor. An icon embedded as "Svg.Icons.&lt;name&gt;" is loaded;
	/// the original icons are not in the code, so a missing one is a blank 16x16 placeholder.
	/// Never returns null.
	/// </summary>
	public class IconLoader
	{
		private IconLoader() { }

		public static Image LoadIcon(string name)
		{
			Assembly asm = typeof(IconLoader).Assembly;
			using (Stream s = asm.GetManifestResourceStream("Svg.Icons." + name))
			{
				if (s != null)
				{
					using (Icon ico = new Icon(s, 16, 16))
					{
						return ico.ToBitmap();
					}
				}
			}
			Bitmap blank = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(blank))
			{
				g.Clear(Color.Transparent);
			}
			return blank;
		}
	}
}
