using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Svg.ToolBar
{
	/// <summary>
	/// Constants are compiled into callers, so changing them requires rebuilding those callers.
	/// </summary>
	public struct BT
	{
		/// <summary> Left Margin for Text </summary>
		public const int LeftMargin = 7;
		/// <summary> Margin (Top &amp; Bottom) for Text </summary>
		public const int TextMargin = 7;
	}
}
