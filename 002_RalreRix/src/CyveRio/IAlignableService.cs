/*
 * AlignableType is an enum with Unknown as its default. IAlignableService declares two dialogs: a
 * move-and-align dialog and an align dialog. Each dialog has a Set method that takes an
 * IDMEService and an IDBsMgr, and a Show method that returns a DialogResult. Each also has value
 * accessors keyed by a control name string. The move dialog additionally exposes a
 * coordinate-system ComboBox list and a table setup call.
 */
using System.Windows.Forms;

namespace CyveRio
{
    public enum AlignableType { Unknown, NotAlignable, AlignableDuringMove, Alignable };
}

namespace Drareno.Services
{
    public interface IAlignableService
    {
        void SetToolMoveAndAlignDialog(IDMEService idmes, IDBsMgr dbmgr);
        DialogResult ShowToolMoveAndAlignDialog();
        void ToolMoveAndAlignDialogSetValue(string ctrnam, string str, double val);
        string ToolMoveAndAlignDialogGetValue(string ctrnam);
        void ToolMoveAndAlignDialogSetValues(CKPos pos, CKD3 pa, CKD3 sa);
        ComboBox.ObjectCollection ToolMoveAndAlignDialogCsyList { get; set; }
        void ToolMoveAndAlignDialogSetForTable();
        void SetToolAlignDialog(IDMEService idmes, IDBsMgr dbmgr);
        DialogResult ShowToolAlignDialog();
        void ToolAlignDialogSetValue(string ctrnam, string str, double val);
        string ToolAlignDialogGetValue(string ctrnam);
        void ToolAlignDialogSetValues(CKD3 pa, CKD3 sa);
    }
}
