/*
 * Owner-drawn line-width dropdown. The constructor fills in fixed width names and hooks selection
 * changes. LineWidthName keeps the current name in a field that selection updates, and OnDrawItem
 * draws each name as a line of that pen width followed by its text.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace CyveRio.DsgControls
{
	/// <summary>
	/// Owner-drawn dropdown showing each line width as a sample line followed by its name.
	/// </summary>
	public class ComboLineWidth : ComboBoxWithoutMouseWheel
	{
		private string lineWidthName = "1";

		public ComboLineWidth()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
			DropDownStyle = ComboBoxStyle.DropDownList;
			Width = 160;
			MinimumSize = new Size(120, 0);
			Items.AddRange(new object[] { "0.25", "0.5", "1", "1.5", "2", "3", "4", "6" });
			SelectedIndexChanged += new EventHandler(this.ComboLineWidth_SelectedIndexChanged);
		}

		/// <summary>
		/// The selected width as text (invariant culture); setting a listed name selects it.
		/// </summary>
		public string LineWidthName
		{
			get { return lineWidthName; }
			set {
				lineWidthName = value;
				// A name not in the list gives IndexOf -1, which clears the selection while
				// lineWidthName keeps the value; the closed box then draws that stored name.
				SelectedIndex = Items.IndexOf(value);
			}
		}

		private static float GetWidth(string name)
		{
			float w;
			// Text that does not parse, or a width of zero or less, draws as 1: "abc" or "0" gives
			// a 1-pixel pen.
			if (!float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out w) || w <= 0)
				w = 1;
			return w;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			Graphics g = e.Graphics;
			// Index -1 is the closed box with no selection, so it shows the stored name.
			string name = (e.Index == -1) ? lineWidthName : (string)Items[e.Index];
			if (DroppedDown) e.DrawBackground();
			bool sel = DroppedDown && (e.State & DrawItemState.Selected) != 0;
			using (Brush br = new SolidBrush(sel ? Color.White : ForeColor))
			{
				using (Pen pen = new Pen(br, GetWidth(name)))
				{
					int y = e.Bounds.Top + (ItemHeight / 2);
					// The line stops 75 pixels before the right edge, leaving room for the
					// 70-pixel text area drawn after it.
					g.DrawLine(pen, 4, y, e.Bounds.Width - 75, y);
				}
				g.DrawString(name, e.Font, br, new Rectangle(e.Bounds.Width - 70, e.Bounds.Top, 70, ItemHeight));
			}
			base.OnDrawItem(e);
		}

		private void ComboLineWidth_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Skipping -1 keeps the last name when the selection is cleared.
			if (SelectedIndex >= 0)
				lineWidthName = Items[SelectedIndex].ToString();
		}
	}
}
