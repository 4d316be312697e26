/*
 * A composite date-time input: a free-text box with a narrow DateTimePicker beside it that shows
 * only its drop-down button. The two stay in sync both ways. Picker changes are written to the
 * text using CustomFormat and the chosen culture. Typed text reaches the picker only when it
 * parses exactly and falls within MinDate..MaxDate. The stopTextChange flag keeps one direction
 * from echoing back into the other. Mouse presses on either child are re-raised as the control's
 * own MouseDown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CyveRio.DsgControls
{
	public class TextDateTimeBox : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		/// <summary>
		/// Cleared while the calendar is open and set again on close-up; subclasses read it through
		/// _AllowLeave.
		/// </summary>
		private bool allowLeave = true;
		private bool stopTextChange;
		private System.Globalization.CultureInfo ci;

		#region Component Designer generated code
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.SuspendLayout();

			this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.textBox1.Location = new System.Drawing.Point(3, 3);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(207, 20);
			this.textBox1.TabIndex = 0;
			this.textBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBox1_MouseDown);
			this.textBox1.SizeChanged += new System.EventHandler(this.textBox1_SizeChanged);
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
     
			this.dateTimePicker1.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
			this.dateTimePicker1.DropDownAlign = System.Windows.Forms.LeftRightAlignment.Right;
			this.dateTimePicker1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker1.Location = new System.Drawing.Point(3, 38);
			this.dateTimePicker1.MaxDate = new System.DateTime(9997, 12, 31, 0, 0, 0, 0);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(207, 20);
			this.dateTimePicker1.TabIndex = 1;
			this.dateTimePicker1.TabStop = false;
			this.dateTimePicker1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dateTimePicker1_MouseDown);
			this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);

			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.dateTimePicker1);
			this.Name = "TextDateTimeBox";
			this.Size = new System.Drawing.Size(216, 81);
			this.FontChanged += new System.EventHandler(this.TextDateTimeBox_FontChanged);
			this.ForeColorChanged += new System.EventHandler(this.TextDateTimeBox_ForeColorChanged);
			this.BackColorChanged += new System.EventHandler(this.TextDateTimeBox_BackColorChanged);
			this.SizeChanged += new System.EventHandler(this.TextDateTimeBox_SizeChanged);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public TextDateTimeBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			dateTimePicker1.TabStop = false;
			// Calling the font handler directly copies the initial font to both children and runs
			// ArrangeControls, which replaces the positions set in InitializeComponent.
			this.TextDateTimeBox_FontChanged(null, null);
			this.ci = System.Globalization.CultureInfo.CurrentUICulture;
			this.dateTimePicker1.DropDown += new System.EventHandler(this.dateTimePicker1_DropDown);
			this.dateTimePicker1.CloseUp += new System.EventHandler(this.dateTimePicker1_CloseUp);
		}

		protected bool _AllowLeave{
			get{ return allowLeave;}
			set{ allowLeave = value;}
		}
		public new string Text{
			get{ return this.textBox1.Text;}
			set{this.textBox1.Text = value;}
		}
		public new string CustomFormat{
			get{ return this.dateTimePicker1.CustomFormat;}
			set{this.dateTimePicker1.CustomFormat = value;}
		}
		public new Font CalendarFont{
			get{ return this.dateTimePicker1.CalendarFont;}
			set{this.dateTimePicker1.CalendarFont = value;}
		}
		public new bool ShowUpDown{
			get{return this.dateTimePicker1.ShowUpDown;}
			set{this.dateTimePicker1.ShowUpDown = value;}
		}
		new public DateTime MinDate{
			get{return this.dateTimePicker1.MinDate;}
			set{this.dateTimePicker1.MinDate = value;}
		}
		new public DateTime MaxDate{
			get{return this.dateTimePicker1.MaxDate;}
			set{this.dateTimePicker1.MaxDate = value;}
		}
		public new  DateTimePickerFormat Format{
			get{return this.dateTimePicker1.Format;}
			set{this.dateTimePicker1.Format = value;}
		}

		public bool ReadOnly{
			get{return this.textBox1.ReadOnly;}
			set{this.textBox1.ReadOnly = value;}
		}
		public bool Modified{
			get{ return this.textBox1.Modified;}
			set{ this.textBox1.Modified = value;}
		}
		public new System.Globalization.CultureInfo Culture{
			get{ return this.ci;}
			// A neutral culture is ignored and the previous one is kept; a null value throws when
			// IsNeutralCulture is read.
			set{ if(!value.IsNeutralCulture) this.ci = value;}
		}



		#region control event handlers
		private void TextDateTimeBox_BackColorChanged(object sender, EventArgs e)
		{
			// Transparent is not copied, so the text box keeps its previous background.
			if(this.BackColor != Color.Transparent) this.textBox1.BackColor = this.BackColor;
		}

		private void TextDateTimeBox_ForeColorChanged(object sender, EventArgs e)
		{
			this.textBox1.ForeColor = this.ForeColor;
		}

		private void TextDateTimeBox_FontChanged(object sender, EventArgs e)
		{
			this.dateTimePicker1.Font = this.Font;
			this.textBox1.Font = this.Font;
			this.ArrangeControls();
		}

		private void TextDateTimeBox_SizeChanged(object sender, EventArgs e)
		{
			ArrangeControls();
		}

		private void dateTimePicker1_DropDown(object sender, EventArgs e)
		{
			allowLeave = false;
			// Raises a synthetic one-click left press at (0,0), so MouseDown listeners also see
			// the calendar opening.
			MouseEventArgs me = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 1);
			this.OnMouseDown(me);
		}

		private void dateTimePicker1_CloseUp(object sender, EventArgs e)
		{
			this.textBox1.Focus();
			// Puts the caret after the last character with nothing selected.
			textBox1.Select(this.textBox1.Text.Length, 0);
			allowLeave = true;
		}

		private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
		{
			// In spin-button mode each value change is also reported as a MouseDown, with null
			// event args.
			if(this.dateTimePicker1.ShowUpDown) this.OnMouseDown(null);
			this.stopTextChange = true;
			DateTime dt = this.dateTimePicker1.Value;
			// Because stopTextChange is set, textBox1_TextChanged skips re-parsing this text and
			// does not assign the value back to the picker.
			this.textBox1.Text = dt.ToString(dateTimePicker1.CustomFormat, this.ci);;
			this.stopTextChange = false;
		}

		private void dateTimePicker1_MouseDown(object sender, MouseEventArgs e)
		{
			OnMouseDown(e);
		}

		private void textBox1_TextChanged(object sender, EventArgs e)
		{
			if(!this.stopTextChange)
			{
				System.Globalization.CultureInfo provider = this.ci;
				DateTime result = new DateTime();
        
				// Only text matching CustomFormat exactly in the chosen culture updates the
				// picker; partial or invalid input, or a date outside MinDate and MaxDate, leaves
				// its value unchanged.
				if(DateTime.TryParseExact(textBox1.Text, dateTimePicker1.CustomFormat, provider, System.Globalization.DateTimeStyles.None, out result )
					&& result >= dateTimePicker1.MinDate && result <= dateTimePicker1.MaxDate)
				{				
					dateTimePicker1.Value = result;
				}
			}
			// Raised for every text change, including text written from the picker.
			this.OnTextChanged(e);
		}

		private void textBox1_MouseDown(object sender, MouseEventArgs e)
		{
			OnMouseDown(e);
		
		}

		private void textBox1_SizeChanged(object sender, EventArgs e)
		{
			ArrangeControls();
		}
		#endregion

		#region helper methods
		private void ArrangeControls()
		{
			textBox1.Location = new Point(0, 0);
			// The picker is 21 px wide at the right edge; for a width of 216 the text box gets 195
			// and the picker sits at x=195.
			dateTimePicker1.Location = new Point(this.Width-21, 0);
			textBox1.Width = this.Width-21;
			// The control's height follows the text box. The SizeChanged this raises calls
			// ArrangeControls again, which stops because the sizes no longer change.
			this.Height = textBox1.Height;
			dateTimePicker1.Size = new Size(21, this.Height);
		}
		#endregion
	}
}
