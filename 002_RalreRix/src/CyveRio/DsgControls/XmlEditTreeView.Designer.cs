using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace CyveRio.DsgControls {
	internal partial class XmlEditTreeView {

		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XmlEditTreeView));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "ClosedFolder");
			this.imageList1.Images.SetKeyName(1, "OpenFolder");
			this.imageList1.Images.SetKeyName(2, "Unknown");
			this.imageList1.Images.SetKeyName(3, "Computer");
			this.imageList1.Images.SetKeyName(4, "RemovableDisk");
			this.imageList1.Images.SetKeyName(5, "Drive");
			this.imageList1.Images.SetKeyName(6, "NetworkDrive");
			this.imageList1.Images.SetKeyName(7, "CD");
			this.imageList1.Images.SetKeyName(8, "147.ico");
			this.imageList1.Images.SetKeyName(9, "File");
			this.imageList1.Images.SetKeyName(10, "Workplace");
			//
			// XmlTreeView
			// 
			this.Name = "XmlTreeView";
			this.Size = new System.Drawing.Size(175, 158);
			this.ResumeLayout(false);

		}

		#endregion

		protected System.Windows.Forms.ImageList imageList1;
	}
}
