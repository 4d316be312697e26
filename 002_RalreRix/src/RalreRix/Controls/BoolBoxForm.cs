/*
 * A fixed modal yes/no dialog. The caller sets Title, Message and DefaultButton before showing it.
 * "Ja" closes with DialogResult.OK, and "Nein" or Escape closes with Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RalreRix.Controls {
	/// <summary>
	/// Zusammenfassung für BoolBoxForm.
	/// </summary>
	public class BoolBoxForm : System.Windows.Forms.Form {
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btmYes;
		private System.Windows.Forms.Button btmNo;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private bool defaultButton;

		public BoolBoxForm() {
			InitializeComponent();
		}

		protected override void OnActivated(EventArgs e) {
			base.OnActivated (e);
			// Runs on every activation, so whenever the dialog regains focus, focus goes back to
			// the button picked by DefaultButton, which is "Nein" unless set to true.
			if(defaultButton) this.btmYes.Focus();
			else this.btmNo.Focus();
		}

		public string Title { set { this.Text = value; } }
		public string Message { set { this.label1.Text = value; } }
		public bool DefaultButton { set { this.defaultButton = value; } }

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode f?r die Designerbenutzerung. Der Inhalt der
		/// Methode darf nicht mit dem Code-Editor ge?ndert werden.
		/// </summary>
		private void InitializeComponent() {
			this.btmYes = new System.Windows.Forms.Button();
			this.btmNo = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btmYes
			// 
			this.btmYes.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btmYes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btmYes.Location = new System.Drawing.Point(296, 48);
			this.btmYes.Name = "btmYes";
			this.btmYes.TabIndex = 0;
			this.btmYes.Text = "Ja";
			// 
			// btmNo
			// 
			this.btmNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btmNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btmNo.Location = new System.Drawing.Point(208, 48);
			this.btmNo.Name = "btmNo";
			this.btmNo.TabIndex = 1;
			this.btmNo.Text = "Nein";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(360, 32);
			this.label1.TabIndex = 3;
			// 
			// BoolBoxForm
			// 
			this.CancelButton = this.btmNo;
			this.ClientSize = new System.Drawing.Size(392, 87);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btmNo);
			this.Controls.Add(this.btmYes);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BoolBoxForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
