/*
 * Wraps a WinForms FileDialog whose concrete type a subclass supplies through CreateFileDialog; a
 * save-dialog subclass is included. The constructor creates the dialog, then calls SetFilter,
 * which picks the filter list and starting index from two static ids shared by every instance.
 * SetLastOpenFileDirId or SetLastSaveFileDirId must therefore be called before a dialog is built
 * for the choice to take effect. The properties pass straight through to the wrapped dialog.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;
using GSys;

namespace GSys {
    public abstract partial class GSysFileDialog {
	protected FileDialog dialog;
	protected DialogResult _res;
	protected abstract FileDialog CreateFileDialog();
	protected abstract bool IsOpenDialog();
	/// <summary>
	/// Static, so the last setting applies to every dialog created afterwards in the process.
	/// </summary>
	protected static LastOpenFileDirId _LastOpenFileDirId;
	protected static LastSaveFileDirId _LastSaveFileDirId;
	public static void SetLastOpenFileDirId(LastOpenFileDirId id) {
	    _LastOpenFileDirId = id;
	}
	public static void SetLastSaveFileDirId(LastSaveFileDirId id) {
	    _LastSaveFileDirId = id;
	}

	public GSysFileDialog(string inidir) {
	    // CreateFileDialog is called from the base constructor, before the subclass constructor
	    // body runs. An override must not rely on subclass fields set there.
	    dialog = CreateFileDialog();
	    SetFilter();
	    dialog.InitialDirectory = inidir;
	}
	public GSysFileDialog() {
	    dialog = CreateFileDialog();
	    SetFilter();
	}
	public void SetFilter() {
	    string s;
	    int fi = 1;

	    // Open dialogs choose by _LastOpenFileDirId and save dialogs by _LastSaveFileDirId. Ids
	    // without a case fall to the default list.
	    if (IsOpenDialog()) {
		switch(_LastOpenFileDirId) {
		case LastOpenFileDirId.LastModelFileDirId:
		case LastOpenFileDirId.LastStepIgesFileDirId:
		case LastOpenFileDirId.LastBrepFileDirId:
		    s = "All Files (*.*)|*.*|Iges Files (*.iges, *.igs)|*.iges; *.igs|"+
			"Step Files (*.step, *.stp)|*.step; *.stp|"+
			"Brep Files (*.brep)|*.brep|STD Files (*.std)|*.std|"+
			"DXC Files (*.dxc)|*.dxc";
		    break;
		case LastOpenFileDirId.LastXmlFileDirId:
		    s = "XML Files (*.xml)|*.xml|All Files (*.*)|*.*";
		    break;
		case LastOpenFileDirId.LastImageFileDirId:

		    s = "All Files (*.*)|*.*|"+
			"JPEG Images (*.jpg)|*.jpg|"+
			"Bitmap Images (*.bmp)|*.bmp|"+
			"GIF Images (*.gif)|*.gif|"+
			"PNG Images (*.png)|*.png";
		    break;
		case LastOpenFileDirId.LastMeasureFileDirId:
		    s = "All Files (*.*)|*.*|"+
			"Dfq Files (*.dfq)|*.dfq|"+
			"Dfd/Dfx Files (*.dfd, *dfx)|*.dfd; *.dfx|"+
			"QML Files (*.qml)|*.qml";
		    break;
		default :
		    s = "All Files (*.*)|*.*|"+
			"Part Programs (*.wdb)|*.wdb|"+
			"Statistic Programs (*.stc)|*.stc|"+
			"Procedures (*.prc)|*.prc|"+
			"XML Files (*.xml)|*.xml";
		    break;
		}
		// FilterIndex is 1-based. The model id preselects entry 2 (Iges) and the step/iges id
		// preselects entry 3 (Step). Every other open id, and every save dialog, keeps 1, the
		// first entry.
		switch (_LastOpenFileDirId) {
		    case LastOpenFileDirId.LastModelFileDirId:
			fi = 2;
			break;
		    case LastOpenFileDirId.LastStepIgesFileDirId:
			fi = 3;
			break;
		    default:
			break;
		}
	    }
	    else {
		switch (_LastSaveFileDirId) {
		case LastSaveFileDirId.LastIgesExportFileDirId:
		    s = "All Files (*.*)|*.*|"+
			"Iges Files (*.iges, *.igs)|*.iges; *.igs|"+
			"Step Files (*.step, *.stp)|*.step; *.stp|"+
			"Brep Files (*.brep)|*.brep|VRML Files (*.vrml, *.wrl)|*.vrml; *.wrl|"+
			"IGP Files (*.igp)|*.igp";
		    break;
		case LastSaveFileDirId.LastImageFileDirId:
		    s = "All Files (*.*)|*.*|"+
			"JPEG Images (*.jpg)|*.jpg|"+
			"GIF Images (*.gif)|*.gif|"+
			"PNG Images (*.png)|*.png|"+
			"Bitmap Images (*.bmp)|*.bmp";
		    break;
		case LastSaveFileDirId.LastMeasureFileDirId:

		    s = "All Files (*.*)|*.*|"+
			"Dfq Files (*.dfq)|*.dfq|"+
			"Dfd/Dfx Files (*.dfd, *dfx)|*.dfd; *.dfx|"+
			"QML Files (*.qml)|*.qml";

		    break;

		default:
		    s = "All Files (*.*)|*.*|"+
			"Part Programs (*.wdb)|*.wdb|"+
			"Statistic Programs (*.stc)|*.stc|"+
			"Procedures (*.prc)|*.prc|"+
			"XML Files (*.xml)|*.xml";
		    break;
		}
	    }
	    dialog.Filter = s;
	    dialog.FilterIndex = fi;
	}
	public void SetTitle() {
	    dialog.Title = "Select Part Program";
	}
	public Enum DialogResult {get {return (Enum)_res;}}
	public string Filter {get {return dialog.Filter;} set {dialog.Filter = value;}}
	public string InitialDir {get {return dialog.InitialDirectory;} 
	    set {dialog.InitialDirectory = value;}}
	public bool RestoreDir {get {return dialog.RestoreDirectory;} 
	    set {dialog.RestoreDirectory = value;}}
	public string FileName {get {return dialog.FileName;} set {dialog.FileName = value;}}
	public int FilterIndex {get {return dialog.FilterIndex;} 
	    set {dialog.FilterIndex = value;}}
	public bool CheckFileExists {set {dialog.CheckFileExists = value;}}

	private void InitInst() {
	    dialog = CreateFileDialog();
	    SetFilter();
	}
    }
    /// <summary>
    /// Save variant whose constructors turn the overwrite prompt off.
    /// </summary>
    public class GSysSaveFileDialog :GSysFileDialog {
	public GSysSaveFileDialog(string inidir)
	    : base(inidir) {
	    OverwritePrompt = false;
	}
	public GSysSaveFileDialog(): base() {
	    OverwritePrompt = false;
	}
	public StreamWriter MakeTextWriter() {
	    StreamWriter fout;
	    // An existing file is appended to rather than replaced, which fits with OverwritePrompt
	    // being off; otherwise a new file is created. The caller owns the returned writer and must
	    // dispose it.
	    if (File.Exists(dialog.FileName))
		fout = File.AppendText(dialog.FileName);
	    else fout = File.CreateText(dialog.FileName);
	    return fout;
	}
	public void InitInst() {
	    OverwritePrompt = false;
	}
	public virtual bool OverwritePrompt {
	    // The cast holds because CreateFileDialog in this class returns a SaveFileDialog.
	    get {return ((SaveFileDialog)dialog).OverwritePrompt;}
	    set {((SaveFileDialog)dialog).OverwritePrompt = value;}
	}
	protected SaveFileDialog SaveDialog {
	    // Yields null instead of throwing if dialog is not a SaveFileDialog.
	    get {return dialog as SaveFileDialog;}
	}

	protected override FileDialog CreateFileDialog() {
	    return new SaveFileDialog();
	}
	protected override bool IsOpenDialog() {
	    return false;
	}

    }

}
