/*
 * Builds a small dialog in code that asks for a database name in one text box. Entry reads and
 * writes that box directly, so a caller can preset a default before showing the dialog and read
 * the result afterwards. The OK and cancel buttons set DialogResult, and through AcceptButton and
 * CancelButton the Enter and Escape keys trigger them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GCad
{
	public partial class OcEnterNameDialog : Form
	{
		/// <summary>
		/// These two are fields because Entry and the layout code use them, while the label and
		/// cancel button exist only as locals in Init.
		/// </summary>
		private TextBox entryBox;
		private Button okButton;
		
		public OcEnterNameDialog()
		{
			Init();
		}
		
		public string Entry
		{
			get
			{
				return entryBox.Text;
			}
			set
			{
				entryBox.Text = value;
			}
		}
		
		private void Init()
		{
			Label entryLabel;
			Button cancelButton;
			entryLabel=null;
			cancelButton=null;
			
			entryLabel = new Label();
			this.entryBox = new TextBox();
			this.okButton = new Button();
			cancelButton = new Button();
			// Layout is suspended while the controls are configured and resumed at the end without
			// forcing an immediate relayout.
			this.SuspendLayout();
			// 
			// entryLabel
			// 
			entryLabel.Location = new System.Drawing.Point(8, 16);
			entryLabel.Name = "entryLabel";
			entryLabel.Size = new System.Drawing.Size(48, 20);
			entryLabel.TabIndex = 0x01;
			entryLabel.Text = "Name:";
			entryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// okButton
			// 
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(32, 56);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 28);
			this.okButton.TabIndex = 10;
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
			cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cancelButton.Location = new System.Drawing.Point(144, 56);
			cancelButton.Name = "cancelButton";
			cancelButton.Size = new System.Drawing.Size(80, 28);
			cancelButton.TabIndex = 11;
			cancelButton.Text = "cancel";
			// 
			// entryBox
			// 
			this.entryBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.entryBox.Location = new System.Drawing.Point(56, 16);
			this.entryBox.Size = new System.Drawing.Size(182, 20);
			this.entryBox.TabIndex = 2;
			this.entryBox.Text = "";
			this.entryBox.TextChanged += new System.EventHandler(this.OnEntryChanged);
			// 
			// OcEnterNameDialog
			// 
			this.Controls.Add(entryLabel);
			this.Controls.Add(entryBox);
			this.Controls.Add(cancelButton);
			this.Controls.Add(okButton);
			this.AcceptButton = okButton;
			this.CancelButton = cancelButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(256, 96);
			// The minimum and maximum heights are both 120, which locks the height so only the
			// width can be resized.
			this.MinimumSize = new System.Drawing.Size(264, 120);
			this.MaximumSize = new System.Drawing.Size(800, 120);
			// The title bar has no close button, so the OK and cancel buttons close the dialog.
			this.ControlBox = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.Name = "OcEnterNameDialog";
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Enter Database Name...";
			this.ResumeLayout(false);
		}
	}//End of class
}
