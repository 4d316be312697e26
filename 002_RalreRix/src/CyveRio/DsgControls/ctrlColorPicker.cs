/*
 * Draws a colour picker whose layout is worked out from ClientSize on every paint and hit test: a
 * square field, a 20-pixel bar to its right and a sample to the right of that. Channel, AxisX,
 * AxisY and Compose map between a colour and (bar, x, y) for the current DrawStyle, so painting
 * and Pick use one mapping. The field bitmap is cached for one bar value and dropped by
 * ResetField. Only Pick raises ColorChanged; setting PrimaryColor does not.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyveRio.DsgControls
{
	/// <summary>
	/// Colour picker: a field over two channels and a bar for the channel of DrawStyle (for Red:
	/// the bar sets red, the field green upwards and blue to the right), with the picked colour
	/// shown on the right. Clicking or dragging sets PrimaryColor and raises ColorChanged.
	/// </summary>
	public class ctrlColorPicker : UserControl
	{
		public enum eDrawStyle
		{
			Red,
			Green,
			Blue,
		}

		public delegate void ColorChangedEventHandler(object src, ColorChangedEventArgs args);

		public event ColorChangedEventHandler ColorChanged;

		private Color primaryColor = Color.Black;
		private eDrawStyle drawStyle = eDrawStyle.Red;
		private Bitmap field;

		public ctrlColorPicker()
		{
			// ResizeRedraw matters because all three rectangles are derived from ClientSize.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		public Color PrimaryColor
		{
			get { return primaryColor; }
			set { primaryColor = value; ResetField(); }
		}

		public eDrawStyle DrawStyle
		{
			get { return drawStyle; }
			set { drawStyle = value; ResetField(); }
		}

		private Rectangle FieldRect
		{
			// Example: a 300x200 client gives a side of min(200, 210) - 8 = 192, so the field
			// spans 4..196, the bar 204..224 and the sample 232..296.
			get { int s = Math.Max(Math.Min(ClientSize.Height, ClientSize.Width - 90) - 8, 1); return new Rectangle(4, 4, s, s); }
		}

		private Rectangle BarRect
		{
			get { Rectangle f = FieldRect; return new Rectangle(f.Right + 8, f.Top, 20, f.Height); }
		}

		private Rectangle SampleRect
		{
			get { Rectangle b = BarRect; return new Rectangle(b.Right + 8, b.Top, Math.Max(ClientSize.Width - b.Right - 12, 1), 40); }
		}

		/// <summary>
		/// The channel of the bar, and the channels of the field's x and y axes.
		/// </summary>
		private int Channel(Color c) { return drawStyle == eDrawStyle.Red ? c.R : drawStyle == eDrawStyle.Green ? c.G : c.B; }
		private int AxisX(Color c) { return drawStyle == eDrawStyle.Blue ? c.R : c.B; }
		private int AxisY(Color c) { return drawStyle == eDrawStyle.Green ? c.R : c.G; }

		/// <summary>
		/// Inverse of Channel, AxisX and AxisY: for Green, x is blue and y is red.
		/// </summary>
		private Color Compose(int channel, int x, int y)
		{
			switch (drawStyle)
			{
				case eDrawStyle.Green: return Color.FromArgb(y, channel, x);
				case eDrawStyle.Blue: return Color.FromArgb(x, y, channel);
				default: return Color.FromArgb(channel, y, x);
			}
		}

		private void ResetField()
		{
			if (field != null) field.Dispose();
			field = null;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			int ch = Channel(primaryColor);
			if (field == null)
			{
				// Built at 64x64 and stretched bilinearly; writing row 63 - y puts axis value 0 at
				// the bottom.
				field = new Bitmap(64, 64);
				for (int x = 0; x < 64; x++)
					for (int y = 0; y < 64; y++)
						field.SetPixel(x, 63 - y, Compose(ch, x * 255 / 63, y * 255 / 63));
			}
			Rectangle f = FieldRect, b = BarRect;
			g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bilinear;
			g.DrawImage(field, f);
			// Bar rows run from 255 at the top to 0 at the bottom, with the other two channels
			// fixed by the current colour.
			for (int y = 0; y < b.Height; y++)
				using (Pen p = new Pen(Compose(255 - y * 255 / Math.Max(b.Height - 1, 1), AxisX(primaryColor), AxisY(primaryColor))))
					g.DrawLine(p, b.Left, b.Top + y, b.Right, b.Top + y);
			using (Brush br = new SolidBrush(primaryColor))
				g.FillRectangle(br, SampleRect);
			g.DrawRectangle(Pens.Black, SampleRect);
			// White ring on the field at the current two axis channels, then a frame on the bar at
			// the bar channel.
			int mx = f.Left + AxisX(primaryColor) * (f.Width - 1) / 255;
			int my = f.Bottom - 1 - AxisY(primaryColor) * (f.Height - 1) / 255;
			g.DrawEllipse(Pens.White, mx - 4, my - 4, 8, 8);
			int by = b.Top + (255 - ch) * (b.Height - 1) / 255;
			g.DrawRectangle(Pens.Black, b.Left - 2, by - 2, b.Width + 3, 4);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Pick(e.Location);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (e.Button == MouseButtons.Left)
				Pick(e.Location);
		}

		private static int Scale(int v, int start, int length, bool up)
		{
			// Example: with length 192, v at start + 191 gives 255, or 0 when up is set, so values
			// grow upward.
			int s = (v - start) * 255 / Math.Max(length - 1, 1);
			s = Math.Max(0, Math.Min(255, s));
			return up ? 255 - s : s;
		}

		/// <summary>
		/// A point in the field sets its two channels, a point on the bar the bar's channel.
		/// </summary>
		private void Pick(Point p)
		{
			Rectangle f = FieldRect, b = BarRect;
			Color c;
			if (f.Contains(p))
				c = Compose(Channel(primaryColor), Scale(p.X, f.Left, f.Width, false), Scale(p.Y, f.Top, f.Height, true));
			else if (b.Contains(p))
				c = Compose(Scale(p.Y, b.Top, b.Height, true), AxisX(primaryColor), AxisY(primaryColor));
			else
				return;
			// The field depends only on the bar channel, so a pick in the field only repaints
			// while a pick on the bar rebuilds the bitmap.
			bool newField = Channel(c) != Channel(primaryColor);
			primaryColor = c;
			if (newField) ResetField(); else Invalidate();
			if (ColorChanged != null)
				ColorChanged(this, new ColorChangedEventArgs(c));
		}
	}
}
