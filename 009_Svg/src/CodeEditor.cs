using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing.Design;

namespace Svg
{
	/// <summary>
	/// RichTextBox that colours markup line by line. Painting is suppressed while colouring so the
	/// selection jumps are not visible.
	/// </summary>
	public class CodeEditor : System.Windows.Forms.RichTextBox
	{
	    
		private bool _populating = false;

		/// <summary>
		/// Fixed buffers: text with more than 40000 lines, tags or words in a line overflows them
		/// and throws.
		/// </summary>
		private LineAndPosition[] _lineBuffer = new LineAndPosition[40000];
		private TagAndPosition[] _tagBuffer = new TagAndPosition[40000];
		private WordAndPosition[] _wordBuffer = new WordAndPosition[40000];
		
		private Color CommentColor= Color.Green;
		private Color ProtectedColor= Color.Gray;
		private Color DefaultColor=Color.Blue;
		private Color ErrorColor=Color.Red;
		private Color ElementColor=Color.DeepSkyBlue;
		private Color AttributesColor=Color.Magenta;
		
		private int CurrentSelectionStart = 0;				// Backup-Variables for coderefresh
		private int CurrentSelectionLength = 0;
		private int CurrentSelectionEnd = 0;
		/// <summary>
		/// This field is static and is read by every instance's WndProc, so colouring in one editor
		/// also stops painting in the others.
		/// </summary>
		public static bool _paint = true;
		
		private const short WM_PAINT = 0X000F;
		/// <summary>
		/// Each new instance reloads this static reader, replacing the one shared by all instances.
		/// </summary>
		public static SyntaxReader _synReader;


		public CodeEditor() : base()
		{
			Multiline = true;
			WordWrap = false;
			AcceptsTab = true;
			ScrollBars = RichTextBoxScrollBars.ForcedBoth;
			SelectionFont = new Font("Courier New", 10);
			SelectionColor = Color.Black;
			ShowSelectionMargin = false;

			_synReader = new SyntaxReader("svg.syntax");
		}

		

		// Make a syntax-colored line for a given line (used if one element is changed)
		private void MakeColorSyntaxForCurrentLine()
		{
			_paint = false;
			BackupCurrentSelection();
			MakeColorSyntaxForLine(GetCurrentLine());
			RestoreCurrentSelection();
			_paint = true;
		}

		private void BackupCurrentSelection()
		{
			CurrentSelectionStart = SelectionStart;
			CurrentSelectionLength = SelectionLength;
			CurrentSelectionEnd = CurrentSelectionStart + CurrentSelectionLength;
		}

		private void RestoreCurrentSelection()
		{
			if(CurrentSelectionStart>=0)
				Select(CurrentSelectionStart, CurrentSelectionLength);
		}

		// Make a syntax-colored line for all lines (used for first load of document)
		private void MakeColorSyntaxForAllText()
		{
			_paint = false;
			BackupCurrentSelection();

			int cnt = ParseText(Text);      // parse all textlines found and return count
			for (int i = 0; i < cnt; i++)   // Make individual color-syntax for every single line
			{
				LineAndPosition lp = _lineBuffer[i];
				MakeColorSyntaxForLine(lp);
			}
			RestoreCurrentSelection();
			_paint = true;
		}

		// Is used, if the text of a SingleLine should be changed, eg. by typing in it
		private void MakeColorSyntaxForLine(LineAndPosition lp)
		{
			// The whole line is first coloured as an error; only text inside well-formed tags is
			// then recoloured.
			SetSelection(lp.Position, lp.Length, ErrorColor, false);

			int cnt = ParseLine(lp);        // Parse the line and return count of tags found
			for (int i = 0; i < cnt; i++)   // Create syntax color for each tag
			{
				TagAndPosition tp = _tagBuffer[i];
				MakeColorSyntaxForTag(tp);
			}
		}

		private void MakeColorSyntaxForTag(TagAndPosition tp)
		{
			string s = tp.Tag.Trim();

			// Check for a comment
			if(s.StartsWith("<!--") && s.EndsWith("-->") && s.Length>=7)
			{
				SetSelection(tp.Position, tp.Length, CommentColor, false);
				return;
			}

			// Check for a protected element
			if(s.StartsWith("<?xml") && s.EndsWith("?>") && s.Length>=7)
			{
				// The XML declaration is coloured and protected against editing.
				SetSelection(tp.Position, tp.Length, ProtectedColor, true);
				return;
			}

			// Check for valid syntax <....> and ignore it if not valid
			if(s.StartsWith("<") && s.EndsWith(">"))
			{
				SetSelection(tp.Position, 1, DefaultColor, false);
				SetSelection(tp.Position + tp.Length - 1, 1, DefaultColor, false);

				int cnt = ParseTag(tp);     // Get the words separated by whitespaces and return count
				for (int i = 0; i < cnt; i++)
				{
					WordAndPosition wp = _wordBuffer[i];
					Color C = Lookup(wp.Word);       // Return the wordcolor or default color if not found
					SetSelection(wp.Position, wp.Length, C, false);
				}
			}
			else
			{
				SetSelection(tp.Position, tp.Length, ErrorColor, false);
			}
		}

		// Encapsulated steps to make the color syntax easier
		private void SetSelection(int start, int length, Color C, bool protect)
		{
			// Under Mono, Select keeps the last selection's length while it moves the start: the line
			// after the longer declaration came out as an empty selection and its colour change threw.
			Select(start, 0);
			Select(start, length);
			// Protection is cleared first, because a protected range refuses the colour change.
			SelectionProtected = false;
			SelectionColor = C;
			SelectionProtected = protect;
		}

		// Sets the complete text into edit-mode 
		public override string Text
		{
			get { return base.Text; }
			set 
			{ 
				// _populating stops OnTextChanged from recolouring each line while the whole text
				// is coloured in one pass.
				_populating = true;
				base.Text = value;
				MakeColorSyntaxForAllText();
				_populating = false;
			}
		}
		
		// Comment a selected line
		public void CommentSelection(bool b)
		{
			BackupCurrentSelection();
			LineAndPosition lp = GetCurrentLine();
			SetComment(lp, b);
			RestoreCurrentSelection();
		}

		// The internal structure used to replace code for commenting/uncommenting
		private void SetComment(LineAndPosition lp, bool b)
		{
			int l = lp.Line.IndexOf("<");
			int r = lp.Line.LastIndexOf(">");

			// Nothing to do for a line without a tag
			if(l < 0 || r < 0)
				return;
			
			if(b)
			{
				// Reads up to 3 characters after "<" and up to 2 before ">"; fewer are read near
				// the start or end of the text.
				string tL = Text.Substring(lp.Position + l + 1, Math.Min(3, Text.Length - (lp.Position + l + 1)));
				string tR = Text.Substring(Math.Max(lp.Position + r -2, 0), Math.Min(2, lp.Position + r));

				// Add "!--" to the left of a tag
				if(tL != "!--")
				{
					Select(lp.Position + l + 1, 0);
					if(!SelectionProtected)
					{
						SelectedText = "!--";
						lp.Length = lp.Length +3;
						// The insertion on the left shifts the position of ">" right by 3.
						r += 3;
					}
				}
				// Add "--" to the right of a tag
				if(tR != "--")
				{
					Select(lp.Position + r, 0);
					if(!SelectionProtected)
					{
						SelectedText = "--";
						lp.Length = lp.Length +2;
					}
				}
			}
			else
				// Remove Comment-Tags again
			{
				string tL = Text.Substring(lp.Position + l + 1, Math.Min(3, Text.Length - (lp.Position + l + 1)));
				string tR = Text.Substring(Math.Max(lp.Position + r -2, 0), Math.Min(2, lp.Position + r));

				// Remove "!--" from the left of a tag
				if(tL == "!--")
				{
					Select(lp.Position + l + 1, 3);
					if(!SelectionProtected)
					{
						SelectedText = "";
						lp.Length = lp.Length -3;
						r -= 3;
					}
				}
				// Remove "--" from the right of a tag
				if(tR == "--")
				{
					Select(lp.Position + r -2, 2);
					if(!SelectionProtected)
					{
						SelectedText = "";
						lp.Length = lp.Length -2;
					}
				}
			}
		}
		
		#region Overrides to protect from modifying
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged (e);
			if (_populating) return;
			MakeColorSyntaxForCurrentLine();
		}
		
		protected override void WndProc(ref Message m)
		{
			// While _paint is false, WM_PAINT is swallowed, which hides the flicker from the
			// selection changes.
			if (m.Msg == WM_PAINT)
			{
				if (_paint)
					base.WndProc (ref m);
				else
					m.Result = IntPtr.Zero;
			}
			else
				base.WndProc (ref m);
		}
		#endregion Overrides
		
		#region Structs with characters, position and length

		private struct LineAndPosition
		{
			public string Line;
			public int Position;
			public int Length;

			public override string ToString()
			{
				return "Line = " + Line + ", Position = " + Position + ", Length = " + Length + "\n";
			}
		}
		
		private struct TagAndPosition
		{
			public string Tag;
			public int Position;
			public int Length;

			public override string ToString()
			{
				return "Tag = " + Tag + ", Position = " + Position + ", Length = " + Length + "\n";
			}
		}

		private struct WordAndPosition
		{
			public string Word;
			public int Position;
			public int Length;

			public override string ToString()
			{
				return "Word = " + Word + ", Position = " + Position + ", Length = " + Length + "\n";
			}
		}
		#endregion Structs

		
		// Parser for the complete text
		private int ParseText(string s)
		{
			_lineBuffer.Initialize();
			int cnt = 0;

			// Each match is one line including its "\n". The empty match at the end stops the
			// loop.
			Regex r = new Regex(@".*\n|.*", RegexOptions.Compiled);
			for (Match m = r.Match(Text); m.Success; m = m.NextMatch())
			{
				if (m.Length == 0) break;
				_lineBuffer[cnt].Line     = m.Value;
				_lineBuffer[cnt].Position = m.Index;
				_lineBuffer[cnt].Length   = m.Length;
				cnt++;
			}
			
			return cnt;
		}
		
		// returns the count of tags in LineAndPosition
		private int ParseLine(LineAndPosition lp)
		{
			string s = lp.Line;
			int position = lp.Position;

			_tagBuffer.Initialize();
            
			int cnt = 0;
			Regex r = new Regex(@"<[^>]+>", RegexOptions.Compiled | RegexOptions.IgnoreCase);
			for (Match m = r.Match(s); m.Success; m = m.NextMatch())
			{
				_tagBuffer[cnt].Tag      = m.Value;
				_tagBuffer[cnt].Position = m.Index + position;
				_tagBuffer[cnt].Length   = m.Length;
				cnt++;
			}
			return cnt;
		}

		// returns the count of words in a Tag
		private int ParseTag(TagAndPosition tp)
		{
			string s = tp.Tag;
			int position = tp.Position;

			_wordBuffer.Initialize();

			// Normal words are alphanumeric, all others are split into single chars
			// This regex does tokenize svg-tags very well...
			int cnt = 0;
			// Space, tab, form feed and vertical tab are dropped; every other non-word character,
			// such as "=" or a quote, becomes a one-character token.
			Regex r = new Regex(@"\w+|[^A-Za-z0-9_ \f\t\v]", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        
			for (Match m = r.Match(s); m.Success; m = m.NextMatch())
			{
				_wordBuffer[cnt].Word     = m.Value;
				_wordBuffer[cnt].Position = m.Index + position;
				_wordBuffer[cnt].Length   = m.Length;
				cnt++;
			}
            
			return cnt;
		}

		/// <summary>
		/// Returns the line around the caret, without its "\n", in absolute text positions.
		/// </summary>
		private LineAndPosition GetCurrentLine()
		{
			int index = SelectionStart;

			// go left until linefeed or textbegin
			for (; index>0; index--)
			{
				if (Text[index-1] == '\n')
					break;
			}
			int start = index;

			// go right until linefeed or textend
			index  = SelectionStart;
			for (; index<Text.Length; index++)
			{
				if (Text[index] == '\n')
					break;
			}

			LineAndPosition lp = new LineAndPosition();

			lp.Line     = Text.Substring(start, index-start);
			lp.Position = start;
			lp.Length   = index-start;
			return lp;
		}

		// Helper function to handle selected code
		private LineAndPosition GetNextSelectedLine(LineAndPosition lp)
		{
			// The +1 skips the newline that ends the line.
			int next = lp.Position + lp.Length + 1;
			if (next <= CurrentSelectionEnd)
			{
				Select(next, 1);
				return GetCurrentLine();
			}
			return lp;
		}

		private Color Lookup(string s)
		{
			Color C=DefaultColor;
			if (_synReader.IsElement(s))
				C = ElementColor;

			// A word that is both an element and an attribute gets the attribute colour.
			if (_synReader.IsAttribute(s))
				C = AttributesColor;

			return C;
		}
	}
}
