/*
 * Measures and draws single-line text through GDI on a device context borrowed from a GDI+
 * Graphics, and draws GDI+ text turned upside down. The two GDI methods use the same steps in the
 * same order: take the HDC, make an HFONT from the Font, select it into the HDC, call DrawText,
 * select the previous object back, delete the HFONT, and release the HDC.
 */
namespace CyveRio.DsgControls
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public class TextUtil
    {
        /// <summary>
        /// The private constructor blocks instances, because every member is static.
        /// </summary>
        private TextUtil() { }

        /// <summary>
        /// 获取文本大小
        /// </summary>
        public static Size GetTextSize(Graphics graphics, string text, Font font)
        {
            // Between GetHdc and ReleaseHdc the Graphics object must not be used for GDI+ drawing,
            // so the HDC is released before the method returns.
            IntPtr hdc = graphics.GetHdc();
            IntPtr fontPtr = font.ToHfont();
            // SelectObject returns the object that was selected before. It is selected back in
            // before the HFONT is deleted, because a GDI object should not be deleted while it is
            // still selected into a DC.
            IntPtr TmpObj = WindowsAPI.SelectObject(hdc, fontPtr);

            RECT rect = new RECT();
            rect.Left = rect.Right = rect.Top = rect.Bottom = 0;

            // DT_CALCRECT makes DrawText only measure and not draw. Starting from an all-zero
            // rectangle, it widens Right and Bottom to fit one line, so the size comes out as
            // Right and Bottom.
            WindowsAPI.DrawText(hdc, text, text.Length, ref rect, DT_ATTRIB.DT_CALCRECT | DT_ATTRIB.DT_SINGLELINE);

            WindowsAPI.SelectObject(hdc, TmpObj);
            WindowsAPI.DeleteObject(fontPtr);

            graphics.ReleaseHdc(hdc);

            return new Size(rect.Right - rect.Left, rect.Bottom - rect.Top);
        }

        /// <summary>
        /// 用DrawText写一段文字
        /// </summary>
        public static void DrawText(Graphics graphics, string text, Font font, Rectangle rect)
        {
            IntPtr hdc = graphics.GetHdc();
            IntPtr fontPtr = font.ToHfont();
            IntPtr TmpObj = WindowsAPI.SelectObject(hdc, fontPtr);
            // Transparent mode draws only the glyphs and leaves the area around them unfilled.
            WindowsAPI.SetBkMode(hdc,
                BackgroundMode.TRANSPARENT);

            RECT rt = new RECT();
            rt.Left = rect.Left;
            rt.Top = rect.Top;
            rt.Right = rt.Left + rect.Width;
            rt.Bottom = rt.Top + rect.Height;

            // DT_WORD_ELLIPSIS shortens text that does not fit the rectangle's width and ends it
            // with an ellipsis, on one line.
            WindowsAPI.DrawText(hdc, text, text.Length, ref rt,
                DT_ATTRIB.DT_SINGLELINE
                | DT_ATTRIB.DT_WORD_ELLIPSIS
                );

            WindowsAPI.SelectObject(hdc, TmpObj);
            WindowsAPI.DeleteObject(fontPtr);

            graphics.ReleaseHdc(hdc);
        }

        /// <summary>
        /// 上下颠倒地写字
        /// </summary>
        public static void DrawReverseString(Graphics g,
            string drawText,
            Font drawFont,
            Rectangle drawRect,
            Brush drawBrush,
            StringFormat drawFormat)
        {
            // The container keeps the translate and rotate steps local, and EndContainer restores
            // the caller's transform.
            GraphicsContainer gc = g.BeginContainer();
            // With the default prepend order, each point maps to (2L+W-x, 2T+H-y), which is
            // drawRect flipped onto itself. For example, with L=10 and W=50, x=10 maps to 60 and
            // x=60 maps to 10.
            g.TranslateTransform(drawRect.Left * 2 + drawRect.Width, drawRect.Top * 2 + drawRect.Height);
            g.RotateTransform(180.0f);
            g.DrawString(drawText, drawFont, drawBrush, drawRect, drawFormat);
            g.EndContainer(gc);
        }
    }
}
