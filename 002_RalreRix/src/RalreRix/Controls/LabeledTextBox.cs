/*
 * User control that pairs a Label with a TextBox and lays both out itself in SetSizes whenever
 * Horizontal, TextFont or the control's size changes. Text, Label, TextFont and TextBackColor pass
 * straight through to the inner controls. Edits in the box are raised as this control's
 * TextChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static CyveRio.DsgControls.Util;

namespace RalreRix.Controls
{
	/// <summary>
	/// A text box with a caption: positive Horizontal puts the caption left of the box, that many
	/// pixels wide; zero or less puts it above.
	/// </summary>
	public class LabeledTextBox : System.Windows.Forms.UserControl, ILabeled
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.ToolTip toolTip1;
		/// <summary>
		/// Width of the caption in pixels when positive; zero, the default, stacks the caption
		/// above the box.
		/// </summary>
		private int hor;
		private string toolTipText = "";

		public LabeledTextBox()
		{
			label1 = new System.Windows.Forms.Label();
			textBox1 = new System.Windows.Forms.TextBox();
			toolTip1 = new System.Windows.Forms.ToolTip();
			Controls.Add(textBox1);
			Controls.Add(label1);
			// Forwards the inner box's changes, so subscribers to this control's TextChanged see
			// typing.
			textBox1.TextChanged += delegate { OnTextChanged(EventArgs.Empty); };
			SetSizes();
		}

		[Browsable(true)]
		public string ToolTipText
		{
			set
			{
				toolTipText = value;
				// Both inner controls get the same tip, so hovering either one shows it.
				toolTip1.SetToolTip(textBox1, toolTipText);
				toolTip1.SetToolTip(label1, toolTipText);
			}
			get { return toolTipText; }
		}

		[Browsable(true)]
		public string Label
		{
			set { label1.Text = value; }
			get { return label1.Text; }
		}

		[Browsable(true)]
		public override string Text
		{
			set { textBox1.Text = value; }
			get { return textBox1.Text; }
		}

		public int Horizontal
		{
			set { hor = value; SetSizes(); }
			get { return hor; }
		}

		public Font TextFont
		{
			set { textBox1.Font = value; SetSizes(); }
			get { return textBox1.Font; }
		}

		public Color TextBackColor
		{
			set { textBox1.BackColor = value; }
			get { return textBox1.BackColor; }
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			SetSizes();
		}

		private void SetSizes()
		{
			// Skips layout if it is called before the constructor has created the inner controls.
			if (label1 == null || textBox1 == null) return;
			// Example: Horizontal 100 on a 300-wide control gives a 98-wide caption at x 0 and a
			// box from x 105 that is 300 - 105 - 2 = 193 wide.
			if (hor > 0)
			{
				textBox1.Top = 0;
				textBox1.Left = hor + 5;
				textBox1.Width = Math.Max(0, Width - textBox1.Left - 2);
				label1.Top = 0;
				label1.Left = 0;
				label1.Width = hor - 2;
				// The caption is as tall as the box, so MiddleRight lines it up with the box's
				// text.
				label1.Height = textBox1.Height;
				label1.TextAlign = ContentAlignment.MiddleRight;
			}
			else
			{
				// Stacked layout: a 16-pixel caption across the full width, and the box from y 16,
				// 2 pixels narrower than the control.
				label1.Top = 0;
				label1.Left = 0;
				label1.Width = Width;
				label1.Height = 16;
				label1.TextAlign = ContentAlignment.BottomLeft;
				textBox1.Top = label1.Height;
				textBox1.Left = 0;
				textBox1.Width = Math.Max(0, Width - 2);
			}
		}
	}
}
