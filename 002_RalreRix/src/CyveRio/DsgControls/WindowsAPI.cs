/*
 * Win32 interop for drawing text through GDI: a RECT that matches the native struct's layout, the
 * DrawText format flags, and imports of SelectObject, DeleteObject, SetBkMode and the Unicode
 * DrawTextW.
 */
using System;
using System.Runtime.InteropServices;

namespace CyveRio.DsgControls
{
	/// <summary>
	/// The sequential layout keeps the four ints in native order, so DrawText can read the
	/// rectangle through ref and write it back with DT_CALCRECT.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct RECT
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
	}

	/// <summary>
	/// These are flags, so they combine with |; DT_CALCRECT makes DrawText measure into the
	/// rectangle instead of drawing.
	/// </summary>
	[Flags]
	public enum DT_ATTRIB : uint
	{
		DT_SINGLELINE = 0x00000020,
		DT_CALCRECT = 0x00000400,
		DT_MODIFYSTRING = 0x00010000,
		DT_WORD_ELLIPSIS = 0x00040000,
	}

	/// <summary>
	/// The GDI calls of TextUtil.
	/// </summary>
	public class WindowsAPI
	{
		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);

		[DllImport("gdi32.dll")]
		public static extern int SetBkMode(IntPtr hdc, BackgroundMode mode);

		/// <summary>
		/// The EntryPoint names the wide-character export, so strings marshal as UTF-16.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "DrawTextW")]
		public static extern int DrawText(IntPtr hdc, string text, int count, ref RECT rect, DT_ATTRIB format);
	}
}
