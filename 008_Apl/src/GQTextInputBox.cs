using System.Windows.Forms;
using Apl;

/// <summary> 字符输入对话框 </summary>
public class GQTextInputBox : GSys.GSysTextInputBox {
	public GQTextInputBox() {
	} // GQTextInputBox
	/// <summary> 标题 </summary>
	public virtual string Title { set { Text = value; } }
	/// <summary> 消息框内容 </summary>
	public virtual string Info { set { _InfoText.Text = value; } }
	/// <summary> 取得输入框字符 </summary>
	/// <returns> 字符长度 </returns>
	public unsafe uint GetInputString(KString* text) {
		// Copies the input text into the caller's buffer, and returns the length that buffer
		// reports afterwards.
		GString.ToKString(IOText, text);
		return (uint)text->len;
	} // GetInputString
	public unsafe bool ShowOk(KString* info, KString* title) {
		// Only OK counts as confirmation; cancel or close returns false.
		return (Show(info, title) == DialogResult.OK);
	} // ShowOk
	/// <summary> 显示确认对话框 </summary>
	/// <param name="u"> task/ctrl/tool 序号 </param>
	/// <param name="typ"> task/ctrl/tool 类型 </param>
	/// <param name="name"> 名称 </param>
	/// <param name="idx"> 下标 </param>
	/// <param name="title"> 标题 </param>
	/// <return> 1 确定 / 0 否 </return>
	public unsafe bool ShowOk(int u, int typ, KString* name, int idx, KString* title, KString* def) {
		// def is dereferenced here, so it must point to a valid KString.
		GString s = new GString(def->str);
		IOText = s.Value;
		return ShowOk(u, typ, name, idx, title);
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
	/// <summary> Shows info and title with def as the preset input; true on OK. </summary>
	public unsafe bool ShowOk(KString* info, KString* title, KString* def) {
		IOText = new GString(def->str).Value;
		return ShowOk(info, title);
	} // ShowOk
	public unsafe bool ShowOk(DBs.DBsU u, DBs.TypeId.QDaTy typ, KString* name, int idx, KString* title) {
		return ShowOk((int)u, (int)typ, name, idx, title);
	} // ShowOk
} // GQTextInputBox
