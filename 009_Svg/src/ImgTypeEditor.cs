/*
 * A property-grid editor whose modal style shows an ellipsis button; clicking it opens an image
 * file dialog seeded with the current path and returns the chosen path as the new value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Svg
{
	public class ImgTypeEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) 
		{
			return UITypeEditorEditStyle.Modal;
		}


		public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context) 
		{
			return false;
		}


		/// <summary>
		/// Returns the original value when the dialog is cancelled.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Any value that is not a string, including null, opens the dialog with an empty file
			// name.
			string foldername = value as string;

			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Title = "Select a file...";
			dlg.FileName = foldername != null ? foldername : "";
			dlg.Filter = "Image-Files (*.bmp,*.gif,*.jpg,*.tif,*.wmf,*.emf)|*.bmp;*.gif;*.jpg;*.jpeg;*.tif;*.tiff;*.wmf;*.emf|All Files (*.*)|*.*";
			dlg.FilterIndex = 0;
			dlg.DefaultExt = ".svg";
			dlg.AddExtension = true;
			// Only a file that exists, in a folder that exists, can be confirmed.
			dlg.CheckFileExists = true;
			dlg.CheckPathExists = true;
			dlg.Multiselect = false;

			DialogResult res = dlg.ShowDialog();

			return res ==DialogResult.OK ? dlg.FileName : value;
		}
	}
}
