/*
 * Parses menu text made of $TEXT, an optional parenthesised name=value header list, a newline,
 * tagged lines of comma-separated fields and $TXTEND into a MenueText. Parse drives a
 * MenueTextScanner and records failure in Ok instead of throwing; Row and Col then give the
 * scanner position where it stopped.
 */
using System;

namespace CyveRio.DsgControls
{
	/// <summary>
	/// Parses a $TEXT(ms-text definition) - section.
	/// </summary>
	internal class MenueTextParser
	{
		#region Constructors

		public MenueTextParser(string text)
		{
			_scan = new MenueTextScanner(text);
			_ok = true;
		}

		#endregion

		#region Properties

		public int Row { get { return _scan.Row; }}

		public int Col { get { return _scan.Col;}}

		public bool Ok { get { return _ok;}}

		#endregion

		#region Methods

		public MenueText Parse()
		{
			MenueText res = new MenueText();

			_ok = _scan.Match("$TEXT");
			if (_ok)
			{
				// optional ms-text header items: $TEXT(version=23,name=grtx)
				if ( _scan.Match("("))
				{
					// For (version=23,name=grtx) the first value is read to the comma and the last
					// to the closing parenthesis, which ends the loop; with no '=' left, only ')'
					// may follow.
					for(;_ok;)
					{
						string left = _scan.ReadToSep("=");
						if ( left != null )
						{
							string right = _scan.ReadToSep(",");
							if ( right != null )
								_ok = res.AddHeaderItem(left,right);
							else
							{
								right = _scan.ReadToSep(")");
								if ( right != null )
									_ok = res.AddHeaderItem(left,right);
								else
									_ok = false;
								break;
							}
						}
						else
						{
							_ok = _scan.Match(")");
							break;
						}
					}
				}
			}

			_ok &= _scan.Match("\n");
			for(;_ok;)
			{
				bool end = _scan.Match("$TXTEND");
				if ( end )
				{
					_scan.SkipWhiteSpace();
					// Only whitespace may follow $TXTEND; any other remaining text makes Ok false.
					_ok =_scan.HasMore == false;
					break;
				}

				string tag = _scan.ReadTag();
				if ( tag != null )
				{
					TextLine textline = new TextLine(_scan.Row,tag);

					if ( _scan.Match(","))
					{
						_scan.SkipWhiteSpace();
						char ch = _scan.ReadChar();
						for(;ch != '\n';)
						{
							if ( ch == '\'')
							{
								_scan.NextChar();
								string field = _scan.ReadToSep("'");
								_scan.SkipWhiteSpace();
								_scan.Match(",");

								if ( field != null )
									textline.AddField(field);
								else
								{
									_ok = false;
									break;
								}
							}
							else if ( ch == ',')
								textline.AddField(String.Empty);
							else
							{
								// Unquoted fields run to the next comma, or to the line end for
								// the last one; the character already read is prefixed and
								// trailing spaces are trimmed.
								string field = _scan.ReadToSep(",");
								if ( field == null )
									field = _scan.ReadToSep("\r\n");

								if ( field != null )
									textline.AddField(ch + field.TrimEnd(' '));
								else
								{
									_ok = false;
									break;
								}
							}
                        
							_scan.SkipWhiteSpace();
							ch = _scan.ReadChar();
						}
					}

					res.AddLine(textline);
				}
				else
				{
					_ok = false;
					break;
				}
			}
			// The partly filled result is returned even when parsing fails, so callers must check
			// Ok.
			return res;
		}
		
		#endregion

		#region Variables

		MenueTextScanner _scan;
		bool _ok;
		#endregion

	}
}
