/*
 * A file-name property editor whose open dialog lists SVG files first, with an all-files fallback.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;


namespace Svg
{
	public class SvgFileNameEditor : FileNameEditor
	{
		protected override void	InitializeDialog(OpenFileDialog openFileDialog)
		{
			base.InitializeDialog(openFileDialog);
			openFileDialog.Filter = "SVG-File (*.svg)|*.svg|All Files (*.*)|*.*";
		}
	}
}
