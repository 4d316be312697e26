using System.Windows.Forms;

namespace Svg.Cursors
{
	/// <summary>
	/// One shared instance per editing cursor; DesignPanel and BaseShapeArray compare them by
	/// reference. The original cursor files are not in the code, so each is a distinct object on a
	/// stock cursor shape.
	/// </summary>
	public class SCursors
	{
		private static readonly Cursor _Default = new Cursor(System.Windows.Forms.Cursors.Arrow.Handle);
		private static readonly Cursor _DefaultSelectable = new Cursor(System.Windows.Forms.Cursors.Hand.Handle);
		private static readonly Cursor _DefaultSelected = new Cursor(System.Windows.Forms.Cursors.SizeAll.Handle);
		private static readonly Cursor _New = new Cursor(System.Windows.Forms.Cursors.Cross.Handle);
		private static readonly Cursor _SizeNW = new Cursor(System.Windows.Forms.Cursors.SizeNWSE.Handle);
		private static readonly Cursor _SizeNE = new Cursor(System.Windows.Forms.Cursors.SizeNESW.Handle);
		private static readonly Cursor _SizeSE = new Cursor(System.Windows.Forms.Cursors.SizeNWSE.Handle);
		private static readonly Cursor _SizeSW = new Cursor(System.Windows.Forms.Cursors.SizeNESW.Handle);

		private SCursors() { }

		public static Cursor Default { get { return _Default; } }
		public static Cursor DefaultSelectable { get { return _DefaultSelectable; } }
		public static Cursor DefaultSelected { get { return _DefaultSelected; } }
		public static Cursor New { get { return _New; } }
		public static Cursor SizeNW { get { return _SizeNW; } }
		public static Cursor SizeNE { get { return _SizeNE; } }
		public static Cursor SizeSE { get { return _SizeSE; } }
		public static Cursor SizeSW { get { return _SizeSW; } }
	}
}
