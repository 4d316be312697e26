/*
 * A button that shows a chosen color as its background and opens a color dialog when clicked. The
 * chosen value lives in the private color field. That field is set either through ColorName, which
 * converts text via ColorHelper, or through an accepted dialog choice. Both paths paint BackColor
 * and then raise ColorChanged with null event data. Whenever BackColor or ForeColor changes, the
 * text color is reset to black or white so the caption stays readable.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing;

namespace CyveRio.DsgControls{
	public class ColorPicker:Button{
		private ColorDialog colorDialog;
		private Color color = Color.Empty;
		public ColorPicker()
		{
			colorDialog = new ColorDialog();
			colorDialog.AnyColor = true;
			colorDialog.FullOpen = true;
			colorDialog.AllowFullOpen	= true;
			this.Click += new System.EventHandler(this.ColorPicker_Click);
			this.BackColorChanged+=new EventHandler(ColorPicker_BackColorChanged);
			this.ForeColorChanged+=new EventHandler(ColorPicker_ForeColorChanged);
		}

		public event ColorChangedHandler ColorChanged;
		protected virtual void OnColorChanged(EventArgs ea)
		{
			if (ColorChanged != null)
				ColorChanged(this, ea);
		}

		public string ColorName
		{
			get
			{
				return ColorHelper.FormatColor(color);
			}

			set
			{
				color = ColorHelper.GetColor(value);
				this.BackColor = color;
				this.OnColorChanged(null);
			}
		}

		/// <summary>
		/// Returns the stored field, so assigning BackColor directly does not change this value.
		/// </summary>
		public Color Color
		{
			get
			{
				return color;
			}
		}

		private void ColorPicker_ForeColorChanged(object sender, EventArgs e)
		{
			this.ForeColor = TextContrastColor(this.BackColor);
		}

		private void ColorPicker_BackColorChanged(object sender, EventArgs e)
		{
			this.ForeColor = TextContrastColor(this.BackColor);
		}

		private void ColorPicker_Click(object sender, System.EventArgs e)
		{
			// The dialog opens preset to the current background.
			colorDialog.Color = this.BackColor;
			// Only an accepted choice assigns the dialog's color and raises
			// ColorChanged.
			if (colorDialog.ShowDialog(this) != DialogResult.OK)
				return;
			color = colorDialog.Color;
			this.BackColor = color;
			OnColorChanged(null);
		}

		/// <summary>
		/// Averages the three channels and ignores alpha; e.g. (200, 100, 90) gives 130, so black
		/// text, while (100, 100, 100) gives white.
		/// </summary>
		private Color TextContrastColor(Color c)
		{
			int mean = (c.R + c.G + c.B)/3;
			return mean >= 128 ? Color.Black : Color.White;
		}
	}
}
