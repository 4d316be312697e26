/*
 * A property-grid editor whose modal style shows an ellipsis button; clicking it opens a dialog
 * for one existing SVG file, seeded with the current value, and returns the chosen path.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Svg
{
	public class SvgTypeEditor : UITypeEditor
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
			dlg.Filter = "SVG-File (*.svg)|*.svg|All Files (*.*)|*.*";
			dlg.FilterIndex = 0;
			dlg.DefaultExt = ".svg";
			dlg.AddExtension = true;
			dlg.CheckFileExists = true;
			dlg.CheckPathExists = true;
			// With multiselect off, dlg.FileName holds a single path.
			dlg.Multiselect = false;

			// ShowDialog blocks until the dialog closes, which matches the Modal edit style.
			DialogResult res = dlg.ShowDialog();

			return res ==DialogResult.OK ? dlg.FileName : value;
		}
	}
}
