/*
 * A file-name property editor whose open dialog offers image file types first, with an all-files
 * choice after them.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Svg
{
	public class ImgFileNameEditor : FileNameEditor
	{
		protected override void	InitializeDialog(OpenFileDialog openFileDialog)
		{
			base.InitializeDialog(openFileDialog);
			// Replaces the filter set by the base dialog setup.
			openFileDialog.Filter = "Image-Files (*.bmp,*.gif,*.jpg,*.tif,*.wmf,*.emf)|*.bmp;*.gif;*.jpg;*.jpeg;*.tif;*.tiff;*.wmf;*.emf|All Files (*.*)|*.*";
		}
	}
}
