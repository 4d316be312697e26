using System.Windows.Forms;

namespace GSys {
    public abstract partial class GSysFileDialog {
	/// <summary>
	/// Shows the dialog with filter entry fi (1-based), through the main window when there is
	/// one; restore keeps the current directory. True when the user chose a file.
	/// </summary>
	public bool ShowIt(int fi, bool restore) {
	    dialog.FilterIndex = fi;
	    dialog.RestoreDirectory = restore;
	    GuiHost guis = Module1.GetGuis();
	    GSysMainWindow mw = (guis != null) ? guis.MainUIForm : null;
	    _res = (mw != null) ? mw.ShowCommonDialog(dialog) : dialog.ShowDialog();
	    return _res == System.Windows.Forms.DialogResult.OK;
	}
    }
}
