using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace CyveRio.DsgControls
{
	/// <summary>
	/// Caption label plus single-line text box. LabelWidth 0 stacks the label above the box; any
	/// other value puts the label to its left.
	/// </summary>
	public class LabelTextBox : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label1;
		private int labelWidth;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Constructor.
		/// </summary>
		public LabelTextBox()
		{
			InitializeComponent();
			// Runs while labelWidth is still 0, so a new control starts with the label stacked
			// above the box.
			ArrangeControls();
			textBox1.ScrollBars = ScrollBars.None;
			textBox1.Multiline=false;
			// Cleared before TextChanged is hooked below, so construction never raises TextChange.
			textBox1.Text = "";
			BackColor = SystemColors.Control;
			textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
			#region Component Designer generated code
			/// <summary> 
			/// Required method for Designer support - do not modify 
			/// the contents of this method with the code editor.
			/// </summary>
			private void InitializeComponent()
			{
				this.components = new System.ComponentModel.Container();
				this.textBox1 = new System.Windows.Forms.TextBox();
				this.label1 = new System.Windows.Forms.Label();
				this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
				this.SuspendLayout();
				// 
				// textBox1
				// 
				this.textBox1.BackColor = System.Drawing.SystemColors.Window;
				this.textBox1.Location = new System.Drawing.Point(0, 20);
				this.textBox1.Name = "textBox1";
				this.textBox1.Size = new System.Drawing.Size(268, 20);
				this.textBox1.TabIndex = 0;
				// 
				// label1
				// 
				this.label1.Location = new System.Drawing.Point(0, 0);
				this.label1.Name = "label1";
				this.label1.Size = new System.Drawing.Size(196, 20);
				this.label1.TabIndex = 1;
				this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// LabelTextBox
				// 
				this.BackColor = System.Drawing.SystemColors.Control;
				this.Controls.Add(this.label1);
				this.Controls.Add(this.textBox1);
				this.Name = "LabelTextBox";
				this.Size = new System.Drawing.Size(315, 65);
				this.SizeChanged += new System.EventHandler(this.LabelTextBox_SizeChanged);
				this.ResumeLayout(false);
				this.PerformLayout();

			}
		#endregion
		#region Properties
		/// <summary>
		/// Gets or sets the text in the textbox.
		/// </summary>
		[Browsable(true)]
		public override string Text
		{
			// Reads and writes only the inner text box. UserControl's own Text is not used.
			get
			{
				return textBox1.Text;
			}
			set
			{
				textBox1.Text = value;
			} 
		}

		/// <summary>
		/// Gets or sets the alignment of the text in the textbox.
		/// </summary>
		[Browsable(true)]
		public HorizontalAlignment TextAlign
		{
			get
			{
				return textBox1.TextAlign;
			}
			set
			{
				textBox1.TextAlign = value;
			} 
		}

		/// <summary>
		/// Gets or sets the alignment of the text in the label.
		/// </summary>
		[Browsable(true)]
		public ContentAlignment LabelTextAlign
		{
			get
			{
				return label1.TextAlign;
			}
			set
			{
				label1.TextAlign = value;
			} 
		}

		string toolTipText ="";
		/// <summary>
		/// Gets or sets the tooltip text for the textbox, label and control.
		/// </summary>
		[Browsable(true)]
		public string ToolTipText
		{
			get
			{
				return toolTipText;
			}
			set
			{
				toolTipText = value;
				// Set on all three so the tip shows wherever the pointer rests on the control.
				toolTip1.SetToolTip(textBox1, toolTipText);
				toolTip1.SetToolTip(label1, toolTipText);
				toolTip1.SetToolTip(this, toolTipText);
			} 
		} 

		/// <summary>
		/// Gets or sets the text in the label.
		/// </summary>
		[Browsable(true)]
		public string LabelText
		{
			get
			{
				return label1.Text;
			}
			set
			{
				label1.Text = value;
			} 
		}

		/// <summary>
		/// Gets or sets the read-only state of the textbox.
		/// </summary>
		[Browsable(true)]
		public bool ReadOnly
		{
			get
			{
				return textBox1.ReadOnly;
			}
			set
			{
				textBox1.ReadOnly = value;
			} 
		}

		/// <summary>
		/// Gets or sets the password masking character. Default value is 0 (no masking).
		/// </summary>
		[Browsable(true)]
		public Char PasswordChar
		{
			get
			{
				return textBox1.PasswordChar;
			}
			set
			{
				textBox1.PasswordChar = value;
			} 
		}

		/// <summary>
		/// Gets or sets the width of the label. 0 causes the label to wrap above the textbox.
		/// </summary>
		[Browsable(true)]
		public int LabelWidth
		{
			get
			{
				return labelWidth;
			}
			set
			{
				// Capped at 90% of the current Width. For example, Width 315 gives
				// Convert.ToInt32(283.5) = 284. The cap is not applied again when the control is
				// later resized.
				labelWidth = Math.Min(Convert.ToInt32(this.Width*0.9),value);
				ArrangeControls();
			} 
		}
		
		/// <summary>
		/// Gets or sets the border style of the textbox.
		/// </summary>
		[Browsable(true)]
		public BorderStyle BorderStyle
		{
			get
			{
				return textBox1.BorderStyle;
			}
			set
			{
				textBox1.BorderStyle=value;
			} 
		}

		/// <summary>
		/// Gets or sets the font of the textbox.
		/// </summary>
		[Browsable(true)]
		public Font TextFont
		{
			get
			{
				return textBox1.Font;
			}
			set
			{
				textBox1.Font=value;
				// The text box height follows its font, so the layout and the control height are
				// recomputed.
				ArrangeControls();
			} 
		}

		/// <summary>
		/// Gets or sets the font of the label.
		/// </summary>
		[Browsable(true)]
		public Font LabelFont
		{
			get
			{
				return label1.Font;
			}
			set
			{
				label1.Font=value;
				ArrangeControls();
			} 
		}

		/// <summary>
		/// Gets or sets the backcolor of the label.
		/// </summary>
		[Browsable(true)]
		public Color LabelBackColor
		{
			get
			{
				return label1.BackColor;
			}
			set
			{
				// Color.Transparent is ignored and the current color is kept.
				if(value != Color.Transparent)
				{
					label1.BackColor=value;
				}
			} 
		}

		/// <summary>
		/// Gets or sets the backcolor of the textbox.
		/// </summary>
		[Browsable(true)]
		public Color TextBackColor
		{
			get
			{
				return textBox1.BackColor;
			}
			set
			{
				if(value != Color.Transparent)
				{
					textBox1.BackColor=value;
				}
			} 
		}
		#endregion
		#region PublicMethods
		public void SelectText(int start, int length)
		{
			textBox1.Select(start,length);
		}
		#endregion

		#region Eventhandling
		/// <summary>
		/// Event handler for text changes.
		/// </summary>
		public event LtbEventHandler TextChange;
		/// <summary>
		/// Raised with this control as sender rather than the inner text box.
		/// </summary>
		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
			if(TextChange != null)
			{
				TextChange(this, e);
			}
		}
		#endregion
		
		#region PrivateMethods
		private void LabelTextBox_SizeChanged(object sender, System.EventArgs e)
		{
			ArrangeControls();
		}

		private void ArrangeControls()
		{
			// Stacked layout: a 20 px label across the full width, with the box below it. Setting
			// Height raises SizeChanged and runs this method again; that pass computes the same
			// Height, so it stops there.
			if(labelWidth == 0)
			{
				label1.Location=new Point(0,0);
				label1.Size=new Size(Width,20);
				label1.Width=Width;
				textBox1.Location=new Point(0,label1.Height);
				textBox1.Width = Width;
				Height = textBox1.Top+textBox1.Height;
			}
			else
			{
				// Side-by-side layout. With labelWidth 100, the label spans 0 to 98 and the box
				// runs from 105 to Width. label1.Height takes the old Height here; the SizeChanged
				// pass caused by the Height change then matches it to the text box.
				label1.Location=new Point(0,0);
				label1.Width=labelWidth-2;
				label1.Height=Height;
				textBox1.Location=new Point(labelWidth+5,0);
				textBox1.Width=Width-textBox1.Left;
				Height=textBox1.Height;
			}
			Invalidate();
		}
		#endregion
	}
}
