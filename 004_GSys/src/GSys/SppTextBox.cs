/*
 * Text box that edits a set of file extensions. Setting Extensions stores the distinct GSysString
 * entries and rewrites the text as a quoted list separated by semicolons. On validation the text
 * is parsed back into lowercase entries, and on success the list is redisplayed and Changed is
 * raised. Parse errors cancel validation, turn the text red and move the caret to the failing
 * position.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace GSys
{
	internal class SppTextBox : TextBox
	{
		private ToolTip _tooltip;
		private ArrayList _extensions;

		public SppTextBox(ToolTip tooltip) : base()
		{
			try
			{
				_tooltip = tooltip;
				_extensions = new ArrayList();
			}
			catch
			{
				( this as IDisposable ).Dispose();
				throw;
			}
		}

		public event EventHandler	Changed;

		/// <summary>
		/// True unless the character appears in Path.InvalidPathChars.
		/// </summary>
		private static bool IsValidChar(char ch)
		{
			bool valid = true;
			foreach (char badChar in Path.InvalidPathChars)
			{
				if (ch == badChar)
				{
					valid = false;
				}
				if (!valid)
					break;
			}
			return valid;
		}

		public IList Extensions
		{
			// Returns the internal list itself rather than a copy.
			get
			{
				return _extensions;
			}
			set
			{
				// Rebuilds the list from the value, skipping non-GSysString items and duplicates;
				// the value must not be null because it is enumerated directly.
				_extensions.Clear();
				foreach (object o in value)
				{
					GSysString s = o as GSysString;
					if (s != null)
					{
						if (!IsContained(s))
						{
							_extensions.Add(s);
						}
					}
				}
				ShowExtensions();
			}
		}

		/// <summary>
		/// Parses the text with a state machine. State 0 is between entries, which may be separated
		/// by whitespace, commas or semicolons; 1 is just after an opening quote; 2 is inside a
		/// quoted entry; 3 is inside an unquoted entry that began with a dot; and 99 is an error. A
		/// quoted entry gets a leading dot if it lacks one, so txt in quotes and .txt both yield
		/// .txt.
		/// </summary>
		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			string s = base.Text;
			int j = 0;
			int state = 0;
			StringBuilder buf = new StringBuilder();
			// The list is cleared before parsing, so after an error it holds only the entries
			// parsed before the failure.
			_extensions.Clear();
			while (j < s.Length)
			{
				char ch = s[j++];
				switch (state)
				{
					case 0 /* initial state */: 
						if (Char.IsWhiteSpace(ch)) continue;
						if (ch == ',') continue;
						if (ch == ';') continue;
						if (ch == '"')
						{
							state = 1;
							continue;
						}
						if (ch == '.')
						{
							buf.Length = 0;
							buf.Append('.');
							state = 3;
							continue;
						}
						state = 99;
						break;
					case 1:
						if (ch == '.')
						{
							buf.Length = 0;
							buf.Append('.');
							state = 2;
							continue;
						}
						if (ch == '"')
						{
							state = 99;
							break;
						}
						buf.Length = 0;
						buf.Append('.');
						buf.Append(ch);
						state = 2;
						continue;
					case 2:
						if (ch == '"')
						{
							state = InsertExt(buf);
							break;
						}
						if (IsValidChar(ch))
						{
							buf.Append(ch);
							continue;
						}
						state = 99;
						break;
					case 3: 
						if (Char.IsWhiteSpace(ch) || ch == ';' || ch == ',')
						{
							state = InsertExt(buf);
							break;
						}
						if (IsValidChar(ch))
						{
							buf.Append(ch);
							continue;
						}
						state = 99;
						break;
				}
				if (state == 99)
				{
					break;
				}
			}
			// Text that ends inside an unquoted entry completes that entry here, while text that
			// ends after an opening quote or inside a quoted entry is an error.
			if (state == 3)
			{
				state = InsertExt(buf);
			}
			bool error = ( state == 0 )
				? false : true;
			e.Cancel = error;
			if (error)
			{
				Color errorColor = Color.Red;
				this.ForeColor = errorColor;
				// After a failing character, j is one past it, so the caret lands just before that
				// character.
				this.SelectionStart = j - 1;
				this.SelectionLength = 0;
			}
			else
			{
				Color sysColor = SystemColors.WindowText;
				this.ForeColor = sysColor;
				ShowExtensions();
				OnChanged();
			}
			base.OnValidating (e);
		}

		private bool IsContained(GSysString ext)
		{
			bool f = false;
			foreach (GSysString e in _extensions)
			{
				if (e != null && e.Compare(ext) == 0)
				{
					f = true;
				}
				if (f)
					break;
			}
			return f;
		}

		/// <summary>
		/// Lowercases the collected text and accepts it only if it has at least two characters, the
		/// dot plus one more; a lone dot returns error state 99. A duplicate counts as success but
		/// is not added twice.
		/// </summary>
		private int InsertExt(StringBuilder buf)
		{
			GSysString ext = new GSysString(buf.ToString().ToLower());
			bool valid = (ext.Length >= 2);
			if (valid)
			{
				if (!IsContained(ext))
				{
					_extensions.Add(ext);
				}
				return 0;
			}
			return( 99 );
		}

		/// <summary>
		/// Rewrites the text as each entry in double quotes, joined by a semicolon and a space, a
		/// form the parser reads back unchanged, and mirrors it in the tooltip.
		/// </summary>
		private void ShowExtensions()
		{
			StringBuilder buf = new StringBuilder();
			foreach (GSysString e in _extensions)
			{
				if (buf.Length > 0)
				{
					buf.Append("; ");
				}
				buf.Append('"');
				buf.Append(e.Value);
				buf.Append('"');
			}
			base.Text = buf.ToString();
			_tooltip.SetToolTip(this, base.Text);
		}

		private void OnChanged()
		{
			if (this.Changed != null)
				this.Changed(this, EventArgs.Empty);
		}
	}
}
