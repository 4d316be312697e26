using System.Windows.Forms;
using CyveRio.DsgControls;

namespace GSys
{
	public abstract partial class GBaseFileNameBox
	{
		/// <summary>
		/// Adds s at the end of the list unless it is there.
		/// </summary>
		protected void AppendItem(string s)
		{
			ApnUniqueItem(s);
		}

		/// <summary>
		/// Lets the user choose a folder or a file (save or open box, as _DialogStyle says), starting
		/// at the current text; the choice becomes the text. button tells that the dialog button
		/// asked for it (else a committed list entry did).
		/// </summary>
		protected void ShowFFDialog(bool button)
		{
			string start = Text;
			string chosen = null;
			if (_DialogStyle == FileDialogStyle.Folder)
			{
				using (FolderBrowserDialog fd = new FolderBrowserDialog())
				{
					fd.SelectedPath = start;
					fd.ShowNewFolderButton = _ShowNewFolderButton;
					if (fd.ShowDialog(this) == DialogResult.OK) chosen = fd.SelectedPath;
				}
			}
			else
			{
				FileDialog fd = (_DialogStyle == FileDialogStyle.SaveBox) ? (FileDialog)new SaveFileDialog() : new OpenFileDialog();
				using (fd)
				{
					fd.Filter = _Filter;
					fd.FilterIndex = _FilterIndex;
					fd.FileName = start;
					fd.CheckFileExists = _CheckFileExists && !(fd is SaveFileDialog);
					if (fd.ShowDialog(this) == DialogResult.OK) chosen = fd.FileName;
				}
			}
			if (chosen != null)
				SetText(chosen);
		}
	}
}
