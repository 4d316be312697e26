/*
 * Pairs a caption label with a combo box and exposes the combo box's text, items, style, colour
 * and font as the control's own properties. SetSizes places the label either to the left of the
 * combo box, when Horizontal is positive, or above it. Layout is redone whenever Horizontal or the
 * control's size changes. Text and selection changes on the inner combo box are raised again as
 * TextChange and SelectedIndexChanged, with this control as sender, and clicks are forwarded
 * through OnClick.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using RalreRix.Controls;
using static CyveRio.DsgControls.Util;

namespace RalreRix.Controls
{
	public class LabeledComboBox : System.Windows.Forms.UserControl, ILabeled
	{
		private System.Windows.Forms.Label label1;
		private int hor;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;
	
		public LabeledComboBox()
		{
			InitializeComponent();
			

			this.comboBox1.Text = "";
			
			this.comboBox1.Width = this.Width;
			this.label1.Width = this.Width;
			// Replaces the 30-slot array from the field initializer with an empty one, so Items
			// reads as empty until a caller assigns a list.
			this.items = new string[0];

		}
		
		private string[] items = new string[30];

		private string toolTipText = "";

		[Browsable(true)]
		public string ToolTipText
		{
			set
			{
				this.toolTipText = value;
				
				// The same tip goes on the combo box, the label and the control itself, so
				// hovering anywhere over the control shows it.
				this.toolTip1.SetToolTip(this.comboBox1,this.toolTipText);
				this.toolTip1.SetToolTip(this.label1,this.toolTipText);
				this.toolTip1.SetToolTip(this,this.toolTipText);
			}
			get
			{
				return this.toolTipText;
			}
		}

		[Browsable(true)]
		public System.Windows.Forms.ComboBoxStyle DropDownStyle
		{

			set
			{
              this.comboBox1.DropDownStyle = value;
			}
			get
			{
			  return this.comboBox1.DropDownStyle;
			}
		}

		[Browsable(true)]
		public string Label
		{
			set
			{
				this.label1.Text = value;
			}
			get
			{
				return this.label1.Text;
			}
		}

		[Browsable(true)]
		public string[] Items
		{
			set
			{
              // A null assignment is ignored and the previous items stay. Otherwise the combo box
              // list is rebuilt from the new array, and that array reference is kept for the
              // getter.
              if (value != null)
              {              
				this.items = value;
				comboBox1.Items.Clear();
				foreach(string s in this.items)
				{
					comboBox1.Items.Add(s);
				}
              }
			}
			get
			{
			  return this.items;
			}
		}



		[Browsable(true)]
		public override string Text
		{
			set
			{
				this.comboBox1.Text = value;
			}
			get
			{
				return this.comboBox1.Text;
			}
		}


		[Browsable(true)]
		public int Horizontal
		{
			set
			{

			  this.hor = value;
              this.SetSizes();
			}
			get
			{
			  return this.hor;
			}
		}

        private void SetSizes()
        {
		  if (this.hor > 0)
          {
           // Side-by-side layout, for example with Width 280 and hor 100: the combo box Left is
           // 105, its Width is 280-105-2=173, and the label is 98 wide and right-aligned.
           this.comboBox1.Top = 0;
            this.comboBox1.Left = this.hor + 5;
            this.comboBox1.Width = this.Width - this.comboBox1.Left - 2;
            this.label1.Width = this.hor - 2;
			this.label1.TextAlign = ContentAlignment.BottomRight;
			// Changing Height raises OnSizeChanged, which runs SetSizes again. That second pass
			// computes the same height, so no further size change follows.
			this.Height = this.comboBox1.Height;
          }
          else
          {
            // Stacked layout puts the combo box 4 pixels below the label. With the designer sizes,
            // the height is 16+4+21=41.
            this.comboBox1.Top = this.label1.Height+4;
            this.comboBox1.Left = this.hor;
            this.comboBox1.Width = this.Width-2;
            this.label1.Width = this.Width;
			this.label1.TextAlign = ContentAlignment.BottomLeft;
			this.Height = this.comboBox1.Top + this.comboBox1.Height;
          }
          this.Invalidate();
          this.Refresh();
        }

		[Browsable(true)]
		public System.Drawing.Color TextBackColor
		{
			set
			{
				this.comboBox1.BackColor = value;
			}
			get
			{
				return this.comboBox1.BackColor;
			}
		}

		[Browsable(true)]
		public System.Drawing.Font TextFont
		{
			set
			{
				this.comboBox1.Font = value;
			}
			get
			{

			  return this.comboBox1.Font;
            }
		}

		/// <summary>
		/// Layout is redone on every resize so the combo box width keeps tracking the control
		/// width.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			SetSizes();
		}

		public void SelectText(int start, int length)
		{
    		this.comboBox1.Select(start,length);
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the components container, which owns the tooltip, only on an explicit
			// dispose.
			if( disposing )
			{
				if	(components != null) 
				{
					components.Dispose();
				}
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
			this.label1 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "label1";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// comboBox1
			// 
			this.comboBox1.Location = new System.Drawing.Point(0, 16);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(280, 21);
			this.comboBox1.TabIndex = 2;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			this.comboBox1.TextChanged += new System.EventHandler(this.comboBox1_TextChanged);
			this.comboBox1.Click += new System.EventHandler(this.comboBox1_Click);
			// 
			// LabeledComboBox
			// 
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.label1);
			this.Name = "LabeledComboBox";
			this.Size = new System.Drawing.Size(280, 40);
			this.ResumeLayout(false);

		}
		#endregion



		/// <summary>
		/// Raises a click on the inner combo box as a Click on this control.
		/// </summary>
		private void comboBox1_Click(object sender, System.EventArgs e)
		{
		  OnClick(e);
		}

        protected override void OnClick(EventArgs e)
        {

          base.OnClick(e);
        }


		private LbcEventHandler textChangeHandler;

		public event LbcEventHandler TextChange
		{
			// Backing delegates are combined and removed by hand so the inner combo box events can
			// be raised with this control as sender.
			add { textChangeHandler = (LbcEventHandler) Delegate.Combine(textChangeHandler, value); }
			remove { textChangeHandler = (LbcEventHandler) Delegate.Remove(textChangeHandler, value); }
		}

		private void comboBox1_TextChanged(object sender, System.EventArgs e)
		{
			// With no subscribers nothing is raised. The sender passed on is this control, not the
			// inner combo box.
			if (textChangeHandler != null)
				textChangeHandler(this, e);
		}

		
		private LbcEventHandler selectedIndexChangedHandler;

		public event LbcEventHandler SelectedIndexChanged
		{
			add { selectedIndexChangedHandler = (LbcEventHandler) Delegate.Combine(selectedIndexChangedHandler, value); }
			remove { selectedIndexChangedHandler = (LbcEventHandler) Delegate.Remove(selectedIndexChangedHandler, value); }
		}

		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Relays the inner selection change the same way: it is skipped with no subscribers,
			// and this control is the sender.
			if (selectedIndexChangedHandler != null)
				selectedIndexChangedHandler(this, e);
		}


	}
}
