using System.Windows.Forms;

public class GMsgBoxYesNo : GSys.GSysMsgBoxYesNo {
	public GMsgBoxYesNo() {
	} // GMsgBoxYesNo
	/// <summary> 显示确认对话框 </summary>
	/// <param name="u"> task/ctrl/tool 序号 </param>
	/// <param name="typ"> task/ctrl/tool 类型 </param>
	/// <param name="name"> 名称 </param>
	/// <param name="idx"> 下标 </param>
	/// <param name="title"> 标题 </param>
	/// <param name="sc"> dlg 1 else 0 </param>
	/// <return> 1 是 / 0 否 </return>
	public unsafe bool ShowYes(int u, int typ, KString* name, int idx, KString* title, int sc) {
		// True only for Yes. No, closing the dialog, or any other result gives false.
		return (Show(u, typ, name, idx, title, sc) == DialogResult.Yes);
	} // ShowYes
} // GMsgBoxYesNo
