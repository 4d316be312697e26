using System.Windows.Forms;
using Apl;

/// <summary> 数值输入对话框 </summary>
public class GQValueInputBox : GSys.GSysValueInputBox {
	public GQValueInputBox() {
	} // GQValueInputBox
	/// <summary> 标题 </summary>
	public string Title { set { Text = value; } }
	/// <summary> 消息框内容 </summary>
	public string Info { set { _InfoText.Text = value; } }
	public unsafe bool ShowOk(KString* info, KString* title) {
		return (Show(info, title) == DialogResult.OK);
	} // ShowOk
	/// <summary> 显示确认对话框 </summary>
	/// <param name="u"> task/ctrl/tool 序号 </param>
	/// <param name="typ"> task/ctrl/tool 类型 </param>
	/// <param name="name"> 名称 </param>
	/// <param name="idx"> 下标 </param>
	/// <param name="title"> 标题 </param>
	/// <return> 1 确定 / 0 否 </return>
	public unsafe bool ShowOk(int u, int typ, KString* name, int idx, KString* title) {
		return (Show(u, typ, name, idx, title) == DialogResult.OK);
	} // ShowOk
	// information message box show
	public unsafe DialogResult Show(KString* info, KString* title) {
		// info and title must be valid pointers. Their text is copied into managed strings before
		// the modal dialog opens.
		Info = new string(info->str);
		Title = new string(title->str);
		// Blocks until the dialog closes, then returns its result.
		return ShowDialog();
	} // Show
} // GQValueInputBox
