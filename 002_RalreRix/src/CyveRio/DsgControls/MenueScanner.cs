using System;
using System.Collections;

namespace CyveRio.DsgControls
{
	/// <summary>
	/// Character cursor over a text; _col is the position of the next character.
	/// </summary>
	internal abstract class MenueScannerBase
	{
		protected string _text;
		protected int _col;

		protected MenueScannerBase(string text)
		{
			_text = (text == null) ? String.Empty : text;
			_col = 0;
		}

		protected MenueScannerBase(MenueScannerBase orig)
		{
			_text = orig._text;
			_col = orig._col;
		}

		protected abstract MenueScannerBase Copy();

		protected virtual void Set(MenueScannerBase orig)
		{
			_text = orig._text;
			_col = orig._col;
		}

		/// <summary>
		/// Returns the next character and moves past it; at the end of the text it returns '\n'.
		/// </summary>
		public char ReadChar()
		{
			if (_col >= _text.Length)
				return '\n';
			return _text[_col++];
		}
	}

	/// <summary>
	/// Scanner of a menu text ($TEXT ... $TXTEND). Line ends "\r\n" are read as "\n".
	/// </summary>
	internal class MenueTextScanner : MenueScannerBase
	{
		public MenueTextScanner(string text) : base(text == null ? null : text.Replace("\r\n", "\n"))
		{
		}

		public MenueTextScanner(MenueTextScanner orig) : base(orig)
		{
		}

		protected override MenueScannerBase Copy()
		{
			return new MenueTextScanner(this);
		}

		/// <summary>
		/// Line number of the next character, from 1.
		/// </summary>
		public int Row
		{
			get
			{
				int row = 1;
				for (int i = 0; i < _col && i < _text.Length; i++)
					if (_text[i] == '\n') row++;
				return row;
			}
		}

		/// <summary>
		/// Column of the next character in its line, from 0.
		/// </summary>
		public int Col
		{
			get { return _col - (_text.LastIndexOf('\n', Math.Max(_col - 1, 0)) + 1); }
		}

		/// <summary>
		/// True while anything but blanks and line ends is left.
		/// </summary>
		public bool HasMore
		{
			get { return _text.Substring(Math.Min(_col, _text.Length)).Trim().Length > 0; }
		}

		/// <summary>
		/// Moves past s if the text goes on with it.
		/// </summary>
		public bool Match(string s)
		{
			if (String.CompareOrdinal(_text, _col, s, 0, s.Length) == 0 && _col + s.Length <= _text.Length)
			{
				_col += s.Length;
				return true;
			}
			return false;
		}

		/// <summary>
		/// The next character, not consumed.
		/// </summary>
		public char NextChar()
		{
			return (_col < _text.Length) ? _text[_col] : '\n';
		}

		/// <summary>
		/// Skips blanks and tabs, not line ends.
		/// </summary>
		public void SkipWhiteSpace()
		{
			while (_col < _text.Length && (_text[_col] == ' ' || _text[_col] == '\t'))
				_col++;
		}

		/// <summary>
		/// Reads the text up to the first of the characters in seps and moves past that separator
		/// (a line end stays, so the caller sees it). Null, and nothing consumed, if the line ends
		/// first (unless '\n' is one of the separators) or the text ends.
		/// </summary>
		public string ReadToSep(string seps)
		{
			for (int i = _col; i < _text.Length; i++)
			{
				char c = _text[i];
				if (seps.IndexOf(c) >= 0)
				{
					string res = _text.Substring(_col, i - _col);
					_col = (c == '\n') ? i : i + 1;
					return res;
				}
				if (c == '\n')
					break;
			}
			return null;
		}

		/// <summary>
		/// Skips blanks and empty lines, then reads a tag up to a comma, blank or line end; null if
		/// no tag is left.
		/// </summary>
		public string ReadTag()
		{
			while (_col < _text.Length && Char.IsWhiteSpace(_text[_col]))
				_col++;
			int start = _col;
			while (_col < _text.Length && _text[_col] != ',' && !Char.IsWhiteSpace(_text[_col]))
				_col++;
			return (_col > start) ? _text.Substring(start, _col - start) : null;
		}
	}

	/// <summary>
	/// A parsed menu text: its header items and its lines.
	/// </summary>
	internal class MenueText
	{
		private SortedList _header = new SortedList();
		private ArrayList _lines = new ArrayList();

		/// <summary>
		/// False (and nothing added) for a name given twice.
		/// </summary>
		public bool AddHeaderItem(string name, string value)
		{
			name = name.Trim();
			if (name.Length == 0 || _header.ContainsKey(name))
				return false;
			_header.Add(name, value.Trim());
			return true;
		}

		public void AddLine(TextLine line)
		{
			_lines.Add(line);
		}
	}
}
