using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalreRix.Editors
{
	/// <summary>
	/// Text view of a designed object's XML. A change typed by the user raises DirtyChanged(true);
	/// text set through Text does not. CommentSelection puts the current line's element into an XML
	/// comment or takes it out of one.
	/// </summary>
	public class CodeEditor : RichTextBox
	{
		public delegate void DirtyChangeHandler(bool dirty);
		public event DirtyChangeHandler DirtyChanged;

		private string syntax;
		private bool populating;

		public CodeEditor(string syntax)
		{
			this.syntax = syntax;
			Multiline = true;
			WordWrap = false;
			AcceptsTab = true;
			ScrollBars = RichTextBoxScrollBars.ForcedBoth;
			Font = new Font("Courier New", 10);
		}

		public override string Text
		{
			get { return base.Text; }
			set
			{
				populating = true;
				base.Text = value;
				populating = false;
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (!populating && DirtyChanged != null) DirtyChanged(true);
		}

		public void CommentSelection(bool comment)
		{
			int lineIdx = GetLineFromCharIndex(SelectionStart);
			string[] lines = Lines;
			if (lineIdx < 0 || lineIdx >= lines.Length) return;
			string line = lines[lineIdx];
			int l = line.IndexOf("<");
			int r = line.LastIndexOf(">");
			if (l < 0 || r < l) return;
			string inner = line.Substring(l + 1, r - l - 1);
			bool commented = inner.StartsWith("!--") && inner.EndsWith("--");
			if (comment == commented) return;
			string element = comment ? "<!--" + inner + "-->" : "<" + inner.Substring(3, inner.Length - 5) + ">";
			int start = GetFirstCharIndexFromLine(lineIdx);
			Select(start + l, r - l + 1);
			SelectedText = element;
		}
	}
}
