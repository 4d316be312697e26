using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
namespace Drareno.Dialogs
{
	public class WindowLayoutDialog : Form
	{
		System.ComponentModel.IContainer components = null;
		private ListBox visibleList;
		private ListBox hiddenList;
		private Label visibleLabel;
		private Label hiddenLabel;
		private Button okButton;
		private Button cancelButton;
		private Button toRightButton;
		private Button toLeftButton;
		private Panel middlePanel;
		private Panel rightPanel;
		private Panel topPanel;
		private Label previewLabel;
		private Panel previewPanel;
		private Label ppxLabel;
		private Label mainLabel;
		private Label propLabel;
		private Label label3;
		private Label rightLabel;
		private Label leftLabel;
		private Button applyButton;
		private Label dialogLabel;
		public WindowLayoutDialog()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region System.ComponentModel.Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.visibleList = new System.Windows.Forms.ListBox();
			this.hiddenList = new System.Windows.Forms.ListBox();
			this.visibleLabel = new System.Windows.Forms.Label();
			this.hiddenLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.toRightButton = new System.Windows.Forms.Button();
			this.toLeftButton = new System.Windows.Forms.Button();
			this.middlePanel = new System.Windows.Forms.Panel();
			this.rightPanel = new System.Windows.Forms.Panel();
			this.topPanel = new System.Windows.Forms.Panel();
			this.previewPanel = new System.Windows.Forms.Panel();
			this.previewLabel = new System.Windows.Forms.Label();
			this.ppxLabel = new System.Windows.Forms.Label();
			this.leftLabel = new System.Windows.Forms.Label();
			this.rightLabel = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.propLabel = new System.Windows.Forms.Label();
			this.mainLabel = new System.Windows.Forms.Label();
			this.dialogLabel = new System.Windows.Forms.Label();
			this.applyButton = new System.Windows.Forms.Button();
			this.middlePanel.SuspendLayout();
			this.rightPanel.SuspendLayout();
			this.topPanel.SuspendLayout();
			this.previewPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// visibleList
			// 
			this.visibleList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.visibleList.FormattingEnabled = true;
			this.visibleList.Location = new System.Drawing.Point(15, 25);
			this.visibleList.Name = "visibleList";
			this.visibleList.Size = new System.Drawing.Size(200, 145);
			this.visibleList.TabIndex = 1;
			// 
			// hiddenList
			// 
			this.hiddenList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.hiddenList.FormattingEnabled = true;
			this.hiddenList.Location = new System.Drawing.Point(288, 25);
			this.hiddenList.Name = "hiddenList";
			this.hiddenList.Size = new System.Drawing.Size(200, 145);
			this.hiddenList.TabIndex = 4;
			// 
			// visibleLabel
			// 
			this.visibleLabel.AutoSize = true;
			this.visibleLabel.Location = new System.Drawing.Point(9, 1);
			this.visibleLabel.Name = "visibleLabel";
			this.visibleLabel.Size = new System.Drawing.Size(40, 13);
			this.visibleLabel.TabIndex = 2;
			this.visibleLabel.Text = "Visible:";
			// 
			// hiddenLabel
			// 
			this.hiddenLabel.AutoSize = true;
			this.hiddenLabel.Location = new System.Drawing.Point(285, 1);
			this.hiddenLabel.Name = "hiddenLabel";
			this.hiddenLabel.Size = new System.Drawing.Size(44, 13);
			this.hiddenLabel.TabIndex = 3;
			this.hiddenLabel.Text = "Hidden:";
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.okButton.Location = new System.Drawing.Point(288, 12);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(88, 28);
			this.okButton.TabIndex = 11;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cancelButton.Location = new System.Drawing.Point(400, 12);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(88, 28);
			this.cancelButton.TabIndex = 12;
			this.cancelButton.Text = "cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// toRightButton
			// 
			this.toRightButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.toRightButton.Location = new System.Drawing.Point(232, 48);
			this.toRightButton.Name = "toRightButton";
			this.toRightButton.Size = new System.Drawing.Size(40, 40);
			this.toRightButton.TabIndex = 2;
			this.toRightButton.Text = "-->";
			this.toRightButton.UseVisualStyleBackColor = true;
			// 
			// toLeftButton
			// 
			this.toLeftButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.toLeftButton.Location = new System.Drawing.Point(232, 108);
			this.toLeftButton.Name = "toLeftButton";
			this.toLeftButton.Size = new System.Drawing.Size(40, 40);
			this.toLeftButton.TabIndex = 3;
			this.toLeftButton.Text = "<--";
			this.toLeftButton.UseVisualStyleBackColor = true;
			// 
			// middlePanel
			// 
			this.middlePanel.Controls.Add(this.visibleLabel);
			this.middlePanel.Controls.Add(this.toLeftButton);
			this.middlePanel.Controls.Add(this.visibleList);
			this.middlePanel.Controls.Add(this.toRightButton);
			this.middlePanel.Controls.Add(this.hiddenList);
			this.middlePanel.Controls.Add(this.hiddenLabel);
			this.middlePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.middlePanel.Location = new System.Drawing.Point(0, 156);
			this.middlePanel.Name = "middlePanel";
			this.middlePanel.Size = new System.Drawing.Size(504, 184);
			this.middlePanel.TabIndex = 1;
			// 
			// rightPanel
			// 
			this.rightPanel.Controls.Add(this.applyButton);
			this.rightPanel.Controls.Add(this.cancelButton);
			this.rightPanel.Controls.Add(this.okButton);
			this.rightPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.rightPanel.Location = new System.Drawing.Point(0, 340);
			this.rightPanel.Name = "rightPanel";
			this.rightPanel.Size = new System.Drawing.Size(504, 52);
			this.rightPanel.TabIndex = 9;
			// 
			// topPanel
			// 
			this.topPanel.Controls.Add(this.dialogLabel);
			this.topPanel.Controls.Add(this.previewLabel);
			this.topPanel.Controls.Add(this.previewPanel);
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.topPanel.Location = new System.Drawing.Point(0, 0);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(504, 156);
			this.topPanel.TabIndex = 0;
			// 
			// previewPanel
			// 
			this.previewPanel.BackColor = System.Drawing.Color.White;
			this.previewPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.previewPanel.Controls.Add(this.mainLabel);
			this.previewPanel.Controls.Add(this.propLabel);
			this.previewPanel.Controls.Add(this.label3);
			this.previewPanel.Controls.Add(this.rightLabel);
			this.previewPanel.Controls.Add(this.leftLabel);
			this.previewPanel.Controls.Add(this.ppxLabel);
			this.previewPanel.Location = new System.Drawing.Point(142, 12);
			this.previewPanel.Name = "previewPanel";
			this.previewPanel.Size = new System.Drawing.Size(220, 132);
			this.previewPanel.TabIndex = 0;
			// 
			// previewLabel
			// 
			this.previewLabel.AutoSize = true;
			this.previewLabel.Location = new System.Drawing.Point(12, 12);
			this.previewLabel.Name = "previewLabel";
			this.previewLabel.Size = new System.Drawing.Size(48, 13);
			this.previewLabel.TabIndex = 3;
			this.previewLabel.Text = "Preview:";
			// 
			// ppxLabel
			// 
			this.ppxLabel.BackColor = System.Drawing.Color.LightGray;
			this.ppxLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ppxLabel.Location = new System.Drawing.Point(4, 4);
			this.ppxLabel.Name = "ppxLabel";
			this.ppxLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.ppxLabel.Size = new System.Drawing.Size(48, 89);
			this.ppxLabel.TabIndex = 0;
			this.ppxLabel.Text = "Project";
			this.ppxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// leftLabel
			// 
			this.leftLabel.BackColor = System.Drawing.Color.LightGray;
			this.leftLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.leftLabel.Location = new System.Drawing.Point(58, 4);
			this.leftLabel.Name = "leftLabel";
			this.leftLabel.Size = new System.Drawing.Size(48, 58);
			this.leftLabel.TabIndex = 1;
			this.leftLabel.Text = "Left";
			this.leftLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// rightLabel
			// 
			this.rightLabel.BackColor = System.Drawing.Color.LightGray;
			this.rightLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.rightLabel.Location = new System.Drawing.Point(112, 4);
			this.rightLabel.Name = "rightLabel";
			this.rightLabel.Size = new System.Drawing.Size(48, 58);
			this.rightLabel.TabIndex = 2;
			this.rightLabel.Text = "Right";
			this.rightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.LightGray;
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label3.Location = new System.Drawing.Point(166, 4);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 122);
			this.label3.TabIndex = 3;
			this.label3.Text = "DB";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// propLabel
			// 
			this.propLabel.BackColor = System.Drawing.Color.LightGray;
			this.propLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.propLabel.Location = new System.Drawing.Point(4, 98);
			this.propLabel.Name = "propLabel";
			this.propLabel.Size = new System.Drawing.Size(48, 28);
			this.propLabel.TabIndex = 4;
			this.propLabel.Text = "Props";
			this.propLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// mainLabel
			// 
			this.mainLabel.BackColor = System.Drawing.Color.LightGray;
			this.mainLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.mainLabel.Location = new System.Drawing.Point(58, 66);
			this.mainLabel.Name = "mainLabel";
			this.mainLabel.Size = new System.Drawing.Size(102, 60);
			this.mainLabel.TabIndex = 5;
			this.mainLabel.Text = "Main";
			this.mainLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// dialogLabel
			// 
			this.dialogLabel.BackColor = System.Drawing.Color.LightGray;
			this.dialogLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dialogLabel.Location = new System.Drawing.Point(368, 12);
			this.dialogLabel.Name = "dialogLabel";
			this.dialogLabel.Size = new System.Drawing.Size(84, 63);
			this.dialogLabel.TabIndex = 6;
			this.dialogLabel.Text = "Dialog";
			this.dialogLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// applyButton
			// 
			this.applyButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.applyButton.Location = new System.Drawing.Point(15, 12);
			this.applyButton.Name = "applyButton";
			this.applyButton.Size = new System.Drawing.Size(100, 28);
			this.applyButton.TabIndex = 10;
			this.applyButton.Text = "Apply";
			this.applyButton.UseVisualStyleBackColor = true;
			// 
			// WindowLayoutDialog
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(504, 392);
			this.Controls.Add(this.topPanel);
			this.Controls.Add(this.middlePanel);
			this.Controls.Add(this.rightPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WindowLayoutDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Change Screen Layout";
			this.middlePanel.ResumeLayout(false);
			this.middlePanel.PerformLayout();
			this.rightPanel.ResumeLayout(false);
			this.topPanel.ResumeLayout(false);
			this.topPanel.PerformLayout();
			this.previewPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		}
}
