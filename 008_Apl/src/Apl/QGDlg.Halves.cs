using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GSys;

namespace Apl
{
	/// <summary>
	/// The missing half of the XML dialog page: the im/export variables the dialog's controls are bound
	/// to by their export names, the dialog's instructions, finding controls by their design names, and
	/// the exit handling of pages a thread waits on.
	/// </summary>
	public partial class GQDialogPage
	{
		readonly Dictionary<string, string> _ImExportVars = new Dictionary<string, string>();

		bool _DisableExit;

		/// <summary>While set the page cannot be left by its exit action.</summary>
		public bool DisableExit
		{
			get { return _DisableExit; }
			set { _DisableExit = value; }
		}

		public ToolTip TabPageToolTip { get { return HostTabPage.TabPageToolTip; } }

		public void SetEnable(bool y)
		{
			if (InvokeRequired)
				Invoke(new Action<bool>(SetEnable), y);
			else
				Enabled = y;
		}

		/// <summary>Value of an im/export variable, or null.</summary>
		public string ImExportVar(string name)
		{
			string v;
			return _ImExportVars.TryGetValue(name, out v) ? v : null;
		}

		protected void ExportToDBs(string name, Control ctrl, IBindable bnd)
		{
			_ImExportVars[name] = ctrl.Text;
		}

		protected void ImportFromDBs(string name, Control ctrl, IBindable bnd)
		{
			string v;
			if (_ImExportVars.TryGetValue(name, out v))
				bnd.SetValue(0f, v, v);
		}

		protected void ClearImExportVars()
		{
			_ImExportVars.Clear();
		}

		protected void ClearInitImExportVars()
		{
			_ImExportVars.Clear();
		}

		/// <summary>
		/// Each child element of xml is one instruction: its text is handed to the interpreter.
		/// </summary>
		protected unsafe void ExecuteInstructions(GXmlElement xml)
		{
			uint n = (uint)xml.Childs;
			for (uint i = 1; i <= n; i++)
			{
				GXmlElement ins = xml.get_XmlEleAt(i);
				if (ins == null || string.IsNullOrEmpty(ins.InText))
					continue;
				KString k = default(KString);
				Module1.GToKString(ins.InText, &k);
				Module1.IpExecDialogInstruction(&k);
			}
		}

		/// <summary>The control whose design name is dsgnam, or null.</summary>
		public Control FindNamedControl(string dsgnam)
		{
			GXmlDsgData d = FindNamedData(DsgData, dsgnam);
			return d != null ? d.BaseCtrl : null;
		}

		static GXmlDsgData FindNamedData(GXmlDsgData data, string dsgnam)
		{
			if (data == null)
				return null;
			GSysString nam = data.DsgName;
			if (nam != null && nam.Value == dsgnam)
				return data;
			for (uint k = 1; k <= data.DataCount; k++)
			{
				GXmlDsgData f = FindNamedData(data[k], dsgnam);
				if (f != null)
					return f;
			}
			return null;
		}

		/// <summary>
		/// A button whose XML says what to execute runs it; other buttons go to the base.
		/// </summary>
		public override bool HandleXmlButtonAction(GXmlElement xml, GMenuItemActionInfo ai)
		{
			return HandleExecute(xml) || base.HandleXmlButtonAction(xml, ai);
		}

		/// <summary>
		/// After the waiting thread goes on: the entries are saved into the dialog objects and the exit
		/// is enabled again.
		/// </summary>
		/// <summary>
		/// The action a button's Name attribute names and the text its ToExecute element holds; false
		/// when the name is no such action.
		/// </summary>
		protected static bool ButtonAction<T>(GXmlElement xml, out T act, out string exe) where T : struct
		{
			act = default(T);
			exe = null;
			GSysString nam = xml != null ? xml.GetSAttr("Name") : null;
			if (nam == null || nam.Value == null || !Enum.TryParse(nam.Value, out act))
				return false;
			GXmlElement x = xml.FindToExecuteXmlEle();
			exe = x != null ? x.InText : null;
			return true;
		}

		protected void HandleDialogExit()
		{
			SaveBoundData();
			_DisableExit = false;
		}

		void ExecLocalDispose()
		{
			_ImExportVars.Clear();
		}
	}

	public partial class GQBugReportPage
	{
		/// <summary>
		/// A button named after a BugReportAction ends the page with that action and the text it
		/// says to execute.
		/// </summary>
		public override bool HandleXmlButtonAction(GXmlElement xml, GMenuItemActionInfo ai)
		{
			BugReportAction act;
			string exe;
			if (!ButtonAction(xml, out act, out exe))
				return base.HandleXmlButtonAction(xml, ai);
			TerminatingAction = act;
			ToExecute = exe;
			Resume();
			return true;
		}
	}

	public partial class GQStartPage
	{
		/// <summary>
		/// A button named after a StartAction ends the page with that action and the text it says to
		/// execute.
		/// </summary>
		public override bool HandleXmlButtonAction(GXmlElement xml, GMenuItemActionInfo ai)
		{
			StartAction act;
			string exe;
			if (!ButtonAction(xml, out act, out exe))
				return base.HandleXmlButtonAction(xml, ai);
			TerminatingAction = act;
			ToExecute = exe;
			Resume();
			return true;
		}

		/// <summary>
		/// While the page is up the timer re-checks the passwords when asked to and the CMM status.
		/// </summary>
		protected override bool ExecUpdateDialog(object s, EventArgs ea)
		{
			VerifyPasswords(false);
			VerifyCmmStatus();
			return base.ExecUpdateDialog(s, ea);
		}
	}
}
