/*
 * Turns path data text into a list of linked segments using a small hand-written scanner. Parse
 * moves a cursor (_pos over _d) that SkipSeparators, Num and Flag share. At each step it reads a
 * command letter if one is there and otherwise repeats the last command, and CreateSeg then reads
 * that command's numbers and builds its segment. Add links each new segment to the one before it,
 * so relative coordinates resolve against the previous end point, and malformed text raises
 * FormatException.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;

namespace Svg
{
	/// <summary>
	/// Parses SVG path data ("M10,10 l20,0 c..z") into a list of segments. Each segment knows its
	/// predecessor, so relative coordinates resolve against the previous end point.
	/// </summary>
	public class SvgPathSegList
	{
		/// <summary>
		/// Segments are kept in path order, and the first one has a null PreviousSeg.
		/// </summary>
		private ArrayList _segs = new ArrayList();

		/// <summary>
		/// Parses d; a null d gives an empty list. The list is only read after parsing, so the
		/// read-only flag changes nothing.
		/// </summary>
		public SvgPathSegList(string d, bool readOnly)
		{
			if (d != null)
				Parse(d);
		}

		public int NumberOfItems
		{
			get { return _segs.Count; }
		}

		public SvgPathSeg GetItem(int index)
		{
			return (SvgPathSeg)_segs[index];
		}

		/// <summary>
		/// The cursor and the text being parsed, set by Parse and meaningful only while it runs.
		/// </summary>
		private int _pos;
		private string _d;

		private void Parse(string d)
		{
			_d = d;
			_pos = 0;
			char cmd = '\0';
			while (true)
			{
				SkipSeparators();
				if (_pos >= _d.Length)
					break;
				char c = _d[_pos];
				// e and E are not treated as commands, because inside a number they mark an
				// exponent.
				if (char.IsLetter(c) && c != 'e' && c != 'E')
				{
					cmd = c;
					_pos++;
				}
				else if (cmd == '\0')
				{
					// Numbers are only allowed after a command, and a number after z is also
					// rejected, since closepath takes no arguments.
					throw new FormatException("Path data must start with a command: " + d);
				}
				else if (cmd == 'z' || cmd == 'Z')
				{
					throw new FormatException("Unexpected number after closepath: " + d);
				}
				// Without a new letter the previous command repeats, so "L0,0 5,5" gives two
				// linetos.
				Add(CreateSeg(cmd));
				// after a moveto, further coordinate pairs are implicit linetos
				if (cmd == 'M') cmd = 'L';
				else if (cmd == 'm') cmd = 'l';
			}
		}

		private void Add(SvgPathSeg seg)
		{
			seg.PreviousSeg = _segs.Count > 0 ? (SvgPathSeg)_segs[_segs.Count - 1] : null;
			_segs.Add(seg);
		}

		/// <summary>
		/// Each case reads exactly the numbers its command needs, and an unknown letter throws.
		/// </summary>
		private SvgPathSeg CreateSeg(char cmd)
		{
			switch (cmd)
			{
				case 'M': return new SvgPathSegMovetoAbs(Num(), Num());
				case 'm': return new SvgPathSegMovetoRel(Num(), Num());
				case 'L': return new SvgPathSegLinetoAbs(Num(), Num());
				case 'l': return new SvgPathSegLinetoRel(Num(), Num());
				case 'H': return new SvgPathSegLinetoHorizontalAbs(Num());
				case 'h': return new SvgPathSegLinetoHorizontalRel(Num());
				case 'V': return new SvgPathSegLinetoVerticalAbs(Num());
				case 'v': return new SvgPathSegLinetoVerticalRel(Num());
				case 'C':
				{
					// Path text lists the control points before the end point, but the
					// constructors take the end point first, so the control points are read into
					// locals before the end point's Num calls.
					float x1 = Num(), y1 = Num(), x2 = Num(), y2 = Num();
					return new SvgPathSegCurvetoCubicAbs(Num(), Num(), x1, y1, x2, y2);
				}
				case 'c':
				{
					float x1 = Num(), y1 = Num(), x2 = Num(), y2 = Num();
					return new SvgPathSegCurvetoCubicRel(Num(), Num(), x1, y1, x2, y2);
				}
				case 'S':
				{
					float x2 = Num(), y2 = Num();
					return new SvgPathSegCurvetoCubicSmoothAbs(Num(), Num(), x2, y2);
				}
				case 's':
				{
					float x2 = Num(), y2 = Num();
					return new SvgPathSegCurvetoCubicSmoothRel(Num(), Num(), x2, y2);
				}
				case 'Q':
				{
					float x1 = Num(), y1 = Num();
					return new SvgPathSegCurvetoQuadraticAbs(Num(), Num(), x1, y1);
				}
				case 'q':
				{
					float x1 = Num(), y1 = Num();
					return new SvgPathSegCurvetoQuadraticRel(Num(), Num(), x1, y1);
				}
				case 'T': return new SvgPathSegCurvetoQuadraticSmoothAbs(Num(), Num());
				case 't': return new SvgPathSegCurvetoQuadraticSmoothRel(Num(), Num());
				case 'A':
				case 'a':
				{
					float r1 = Num(), r2 = Num(), angle = Num();
					// Each flag is read as a single character, so "a5,5 0 115,5" yields flags 1
					// and 1 and the end point 5,5.
					bool large = Flag(), sweep = Flag();
					float x = Num(), y = Num();
					return new SvgPathSegArc(cmd == 'a', x, y, r1, r2, angle, large, sweep);
				}
				case 'Z':
				case 'z':
					return new SvgPathSegClosePath();
				default:
					throw new FormatException("Unknown path command '" + cmd + "'");
			}
		}

		private void SkipSeparators()
		{
			// Whitespace and commas work the same as separators, and any number of them may appear
			// in a row.
			while (_pos < _d.Length && (char.IsWhiteSpace(_d[_pos]) || _d[_pos] == ','))
				_pos++;
		}

		private bool Flag()
		{
			SkipSeparators();
			if (_pos < _d.Length && (_d[_pos] == '0' || _d[_pos] == '1'))
				return _d[_pos++] == '1';
			throw new FormatException("Arc flag expected at " + _pos + ": " + _d);
		}

		private float Num()
		{
			SkipSeparators();
			int start = _pos;
			if (_pos < _d.Length && (_d[_pos] == '+' || _d[_pos] == '-'))
				_pos++;
			bool dot = false;
			// A second dot ends the number, so "0.5.5" is read as 0.5 followed by .5.
			while (_pos < _d.Length && (char.IsDigit(_d[_pos]) || (_d[_pos] == '.' && !dot)))
			{
				if (_d[_pos] == '.') dot = true;
				_pos++;
			}
			if (_pos < _d.Length && (_d[_pos] == 'e' || _d[_pos] == 'E'))
			{
				_pos++;
				if (_pos < _d.Length && (_d[_pos] == '+' || _d[_pos] == '-'))
					_pos++;
				while (_pos < _d.Length && char.IsDigit(_d[_pos]))
					_pos++;
			}
			// If the cursor has not moved, there is no number at this point.
			if (_pos == start)
				throw new FormatException("Number expected at " + start + ": " + _d);
			// The invariant culture keeps '.' as the decimal point whatever the machine's locale
			// is.
			return float.Parse(_d.Substring(start, _pos - start), NumberStyles.Float, CultureInfo.InvariantCulture);
		}
	}
}
