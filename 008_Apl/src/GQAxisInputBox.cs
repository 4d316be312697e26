using System.Windows.Forms;
using Apl;

using GSys;

/// <summary> 坐标系名输入对话框 </summary>
public class GQAxisInputBox : GQTextInputBox {
	public GQAxisInputBox() {
	} // GQAxisInputBox
	/// <summary> 标题 </summary>
	public new GString Title { set { Text = value.Value; } }
	/// <summary> 消息框内容 </summary>
	public new GString Info { set { _InfoText.Text = value.Value; } }
	public new unsafe bool ShowOk(KString* info, KString* title) {
		return (Show(info, title) == DialogResult.OK);
	} // ShowOk
	/// <summary> 显示确认对话框 </summary>
	/// <param name="u"> task/ctrl/tool 序号 </param>
	/// <param name="typ"> task/ctrl/tool 类型 </param>
	/// <param name="name"> 名称 </param>
	/// <param name="idx"> 下标 </param>
	/// <param name="title"> 标题 </param>
	/// <return> 1 确定 / 0 否 </return>
	public new unsafe bool ShowOk(int u, int typ, KString* name, int idx, KString* title) {
		return (Show(u, typ, name, idx, title) == DialogResult.OK);
	} // ShowOk
	// information message box show
	public unsafe DialogResult Show(KString* info, KString* title) {
		// info and title are read through pointers that must stay valid until this point. Info is
		// set before Title.
		Info = new GString(info->str);
		Title = new GString(title->str);
		// Blocks until the dialog closes, then returns its result.
		return ShowDialog();
	} // Show
} // GQAxisInputBox
