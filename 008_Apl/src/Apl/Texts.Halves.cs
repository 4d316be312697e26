using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DBs;
using GSys;

namespace Apl
{
	// DB texts: the kernel's text objects are kept by the DB manager under the text's name. The text
	// editor edits one, printing prints its lines.

	public partial class GKQDBTxt
	{
		private string _Name;

		private string _Text;

		public unsafe GKQDBTxt(KQName* n)
		{
			int p = n == null ? 0 : *(int*)((byte*)n + 12 + 16);
			_Name = p == 0 ? "" : new string((sbyte*)p);
		}

		public string Text { get { return _Text; } }

		/// <summary>Reads the text; false when there is none under the name.</summary>
		public bool Load()
		{
			_Text = _Name.Length == 0 ? null : GSysDllStatic.Static.DBsMgr.LoadSysStringFromDBs(_Name);
			return !string.IsNullOrEmpty(_Text);
		}

		/// <summary>Lines of the text one by one (line counts from 0); null after the last.</summary>
		public override unsafe string NextLineToPrint(int* line, [MarshalAs(UnmanagedType.U1)] bool all)
		{
			string[] l = (_Text ?? "").Replace("\r\n", "\n").Split('\n');
			return *line < l.Length ? l[(*line)++] : null;
		}

		/// <summary>Prints the text on a printer the user chooses.</summary>
		public void Print()
		{
			using (GQPrintDocument pd = new GQPrintDocument(this, true, 0))
			{
				if (pd.SelectPrinter())
					pd.Print();
			}
		}
	}

	internal partial class GQPrintDocument
	{
		int _Line;

		/// <summary>The rest of a wrapped line that did not fit on the last page.</summary>
		string _Rest;

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			_Line = 0;
			_Rest = null;
			_LinesPrinted = 0;
			base.OnBeginPrint(e);
		}

		/// <summary>
		/// Fills the page with the printable's lines (cut into pieces of _WrapAt characters when
		/// given), starting with the rest of a line the last page cut; another page follows while
		/// a rest or a line is left.
		/// </summary>
		protected override unsafe void OnPrintPage(PrintPageEventArgs e)
		{
			if (_PrintFont == null)
				_PrintFont = new Font(FontFamily.GenericMonospace, 9f);
			float h = _PrintFont.GetHeight(e.Graphics);
			float y = e.MarginBounds.Top;
			string s = _Rest;
			int line = _Line;
			while (y + h <= e.MarginBounds.Bottom)
			{
				if (s == null)
					s = _ToPrint.NextLineToPrint(&line, _All);
				if (s == null)
					break;
				do
				{
					string piece = (_WrapAt > 0 && s.Length > _WrapAt) ? s.Substring(0, _WrapAt) : s;
					s = s.Substring(piece.Length);
					e.Graphics.DrawString(piece, _PrintFont, Brushes.Black, e.MarginBounds.Left, y);
					y += h;
					_LinesPrinted++;
				} while (s.Length > 0 && y + h <= e.MarginBounds.Bottom);
				if (s.Length == 0)
					s = null;
			}
			_Line = line;
			_Rest = s;
			int next = line;
			e.HasMorePages = s != null || _ToPrint.NextLineToPrint(&next, _All) != null;
			base.OnPrintPage(e);
		}
	}

	public partial class GQEditTextDialog
	{
		/// <summary>Edits the DB text named name; with savchs a confirmed change is stored again.</summary>
		public unsafe void EditText(KQName* name, [MarshalAs(UnmanagedType.U1)] bool savchs)
		{
			GKQDBTxt txt = new GKQDBTxt(name);
			txt.Load();
			ApplyText(txt.Text ?? "");
			int p = name == null ? 0 : *(int*)((byte*)name + 12 + 16);
			string key = p == 0 ? null : new string((sbyte*)p);
			if (ShowDialog() == DialogResult.OK && savchs && key != null)
				GSysDllStatic.Static.DBsMgr.SaveSysStringToDBs(key, getText());
		}
	}

	public partial class GQMainIpXE
	{
		/// <summary>Opens the interpreter's trace log page; its lines come through AddKTraceLine.</summary>
		public void StartIpTrace()
		{
			if (_TraceIsOn)
				return;
			GSysIOTraceLog log = new GSysIOTraceLog();
			_IpTraceLogId = GQ6Static.UIs.MainUI.TraceLogs.OpenIOTraceLog(log);
			Module1.GetMainWnd().AddToContainer("IpTrace", log, ContainerIndex.LeftWIdx);
			_TraceIsOn = true;
		}
	}
}
