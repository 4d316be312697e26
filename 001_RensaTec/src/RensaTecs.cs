/*
 * Acts as the alignable service by forwarding each call to one of two dialogs, a move-and-align
 * dialog and an align-only dialog. Both dialogs sit in static fields, so every caller works on the
 * same form objects. Callers hand over the DME and database services, fill values, show the dialog
 * modally and read results back by control name. Values set before ShowDialog therefore land on
 * the very form that is then shown.
 */
namespace RensaTec {
	using System.Windows.Forms;

	public class RensaTecs : Drareno.Services.IAlignableService {
		private static RensaTecs _instance = new RensaTecs();
		private static ToolMoveAndAlignDialog _toolMoveAndAlignDialog;
		private static ToolAlignDialog _toolAlignDialog;
		
		public static RensaTecs Instance {
			get { return _instance; }
		}
		/// <summary>
		/// Runs once for the static instance at type initialisation; any further construction
		/// replaces the dialogs that every existing reference then uses.
		/// </summary>
		public RensaTecs(){
			_toolMoveAndAlignDialog = new ToolMoveAndAlignDialog();
			_toolAlignDialog = new ToolAlignDialog();
		}
		public DialogResult ShowToolMoveAndAlignDialog(){
			return _toolMoveAndAlignDialog.ShowDialog();
		}
		public void SetToolMoveAndAlignDialog(Drareno.Services.IDMEService idmes, Drareno.Services.IDBsMgr dbmgr){
			_toolMoveAndAlignDialog.DME    = idmes;
			_toolMoveAndAlignDialog.DBsMgr = dbmgr;
		}
		public ComboBox.ObjectCollection ToolMoveAndAlignDialogCsyList{
			get{
				return _toolMoveAndAlignDialog.CsyList;
			}
			set{
				_toolMoveAndAlignDialog.CsyList = value;
			}
		}
		public void ToolMoveAndAlignDialogSetValues(Drareno.Services.CKPos pos, Drareno.Services.CKD3 pa, Drareno.Services.CKD3 sa){
			_toolMoveAndAlignDialog.SetValues(pos, pa, sa);
		}
		public void ToolMoveAndAlignDialogSetForTable() {
			_toolMoveAndAlignDialog.SetForTable();
		}
		public void ToolMoveAndAlignDialogSetValue(string ctrnam, string str, double val){
			_toolMoveAndAlignDialog.SetValue(ctrnam, str, val);
		}
		public string ToolMoveAndAlignDialogGetValue(string ctrnam){
			return _toolMoveAndAlignDialog.GetValue(ctrnam);
		}
		public DialogResult ShowToolAlignDialog(){
			return _toolAlignDialog.ShowDialog();
		}
		public void SetToolAlignDialog(Drareno.Services.IDMEService idmes, Drareno.Services.IDBsMgr dbmgr){
			_toolAlignDialog.DME    = idmes;
			_toolAlignDialog.DBsMgr = dbmgr;
		}
		public void ToolAlignDialogSetValues(Drareno.Services.CKD3 pa, Drareno.Services.CKD3 sa){
			_toolAlignDialog.SetValues(pa, sa);
		}
		public void ToolAlignDialogSetValue(string ctrnam, string str, double val){
			_toolAlignDialog.SetValue(ctrnam, str, val);
		}
		public string ToolAlignDialogGetValue(string ctrnam){
			return _toolAlignDialog.GetValue(ctrnam);
		}
	}
}
