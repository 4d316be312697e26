using System.Runtime.InteropServices;
using System.Text;
using DBs;
using GSys;

namespace Apl;

/// <summary>
/// The missing half of the info box: the text the kernel collects piece by piece (shown on request),
/// and the info texts of DB objects, which the DB manager keeps under the object's name.
/// </summary>
public partial class GQInfoBox
{
	private readonly StringBuilder _KText = new StringBuilder();

	private unsafe void InitInst()
	{
		_StillValid = true;
		_KInfoText = null;
		Module1.GetDBsEvntDispatcher().DBsObjChanged += OnDBsObjChanged;
	}

	private unsafe void bima()
	{
		if (_KInfoText != null)
		{
			Module1.delete(_KInfoText);
			_KInfoText = null;
		}
	}

	private static unsafe string KText(KString* s)
	{
		int p = s == null ? 0 : *(int*)((byte*)s + 16);
		return p == 0 ? "" : new string((sbyte*)p);
	}

	public unsafe void AddToKInfoText(KString* s)
	{
		lock (_KText) _KText.Append(KText(s));
	}

	public unsafe void ApnToKInfoText(KString* s)
	{
		lock (_KText) _KText.Append(KText(s)).Append("\r\n");
	}

	public void ClearKInfoText()
	{
		lock (_KText) _KText.Clear();
	}

	public void ShowKInfoText()
	{
		string text;
		lock (_KText) text = _KText.ToString();
		DisplayInfoText(text);
	}

	private void ExecShowObject(GKQName ob, System.ValueType apn)
	{
		ExecShowObject(ob, (bool)apn);
	}

	/// <summary>Shows (or with apn appends) the info text of the named object.</summary>
	protected unsafe void ExecShowObject(GKQName ob, [MarshalAs(UnmanagedType.U1)] bool apn)
	{
		string text = GetText(ob.Name());
		if (text == null)
			return;
		SetText(apn ? Text + "\r\n" + text : text);
	}

	private static string InfoText(string name)
	{
		if (string.IsNullOrEmpty(name))
			return null;
		string s = GSysDllStatic.Static.DBsMgr.LoadSysStringFromDBs(name);
		return string.IsNullOrEmpty(s) ? null : s;
	}

	protected unsafe string GetText(KQName* txtnam)
	{
		return txtnam == null ? null : InfoText(KText((KString*)((byte*)txtnam + 12)));
	}

	protected unsafe string GetText(DBsU u, TypeId.QDaTy typ, KString* n, int i)
	{
		return InfoText(KText(n));
	}
}
