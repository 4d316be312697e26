using System;
using System.Collections;
using System.Text;

namespace GSys.BoolExpr
{
	#region Declarations

	//--------------------------------------------------------------------
	/// <summary>
	/// Token Base Class
	/// </summary>
	public class Token
	{
		private int _pos;

		/// <summary>Constructor</summary>
		public Token(int pos)
		{
			_pos = pos;
		}

		/// <summary>Get Token Position(start index)</summary>
		public int Position
		{
			get { return _pos; }
		}	

		/// <summary>Output token description</summary>
		public override string ToString()
		{
			return string.Format("[{0}] pos={1}",
				this.GetType().Name,
				_pos);
		}
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// End Of Line Token
	/// </summary>
	class EndOfLineToken: Token
	{
		/// <summary>Constructor</summary>
		public EndOfLineToken(int pos) : base(pos)
		{
		}
	}

	//--------------------------------------------------------------------
	/// <summary> Left Parenthese Token </summary>
	class LeftParToken: Token
	{
		/// <summary>Constructor</summary>
		public LeftParToken(int pos) : base(pos)
		{
		}
	}
	
	//--------------------------------------------------------------------
	/// <summary> Right Parenthese Token </summary>
	class RightParToken: Token
	{
		/// <summary>Constructor</summary>
		public RightParToken(int pos) : base(pos)
		{
		}
	}
	
	//--------------------------------------------------------------------
	/// <summary> Left Bracket Token </summary>
	class LeftBracketToken: Token
	{
		/// <summary>Constructor</summary>
		public LeftBracketToken(int pos) : base(pos)
		{
		}
	}
	
	//--------------------------------------------------------------------
	/// <summary> Right Bracket Token </summary>
	class RightBracketToken: Token
	{
		/// <summary>Constructor</summary>
		public RightBracketToken(int pos) : base(pos)
		{
		}
	}
	
	//--------------------------------------------------------------------
	/// <summary> Comma Token </summary>
	class CommaToken: Token
	{
		/// <summary>Constructor</summary>
		public CommaToken(int pos) : base(pos)
		{
		}
	}

	//--------------------------------------------------------------------
	/// <summary> Operand Token Base Class</summary>
	class OperandToken: Token
	{
		protected string _value;		// operand value

		/// <summary>Constructor</summary>
		public OperandToken(int pos, string val) : base(pos)
		{
			_value = val;
		}

		/// <summary>operand value</summary>
		public string Value
		{
			get { return _value; }
		}	

		/// <summary>Output token description</summary>
		public override string ToString()
		{
			return string.Format("{0}, val=\"{1}\"",
				base.ToString(),
				_value);
		}
	}

	/// <summary> Literal String Token </summary>
	class Literal: OperandToken
	{
		/// <summary>Constructor</summary>
		public Literal(int pos, string val) : base(pos, val)
		{
		}
	}

	/// <summary> Len(string) Token </summary>
	class LenToken: OperandToken
	{
		/// <summary>Constructor</summary>
		public LenToken(int pos, string val) : base(pos, val)
		{
		}
	}

	/// <summary> Variable Token </summary>
	class VarToken: OperandToken
	{
		/// <summary>Constructor</summary>
		public VarToken(int pos, string val) : base(pos, val)
		{
		}
	}

	/// <summary> Indexed Variable Token </summary>
	class IndexedVarToken: OperandToken
	{
		/// <summary>Constructor</summary>
		public IndexedVarToken(int pos, string val, int index) : base(pos, val)
		{
			// An index outside the string, or a null string, yields the single character "\0"
			// instead of throwing, so comparisons against it simply fail to match.
			if ((val != null) && (index >= 0) && (index < val.Length))
			{
				// The operand keeps only the one character at the index, not the whole variable
				// text.
				_value = val[index].ToString();
			}
			else
			{
				_value = "\0";
			}
		}
	}

	/// <summary> Set Token </summary>
	class SetToken: Token
	{
		private ArrayList _list;		// element

		/// <summary>Constructor</summary>
		public SetToken(int pos) : base(pos)
		{
			_list = new ArrayList();
		}

		/// <summary>Add an element to the set</summary>
		public void Add(string ele)
		{
			// Duplicates are dropped, so the list holds each distinct string once and the
			// membership test is unaffected by repeats.
			if(!Contains(ele))
			{
				_list.Add(ele);
			}
		}

		/// <summary>Test if an element is in set</summary>
		public bool Contains(string ele)
		{
			// A null element is never a member, even though ArrayList itself would accept a null
			// lookup.
			return (ele!=null) && _list.Contains(ele);
		}

		/// <summary>Output token description</summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(base.ToString());
			// Elements are written with no separator, so {a,b} prints as "{.ab.}".
			sb.Append(", elt={.");
			for(int i=0; i<_list.Count; i++)
			{
				sb.Append(_list[i]);
			}
			sb.Append(".}");

			return sb.ToString();
		}
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// Boolean Token Base Class
	/// </summary>
	public class BoolToken: Token
	{
		private bool _value;		// boolean value

		/// <summary>Constructor</summary>
		public BoolToken(int pos, bool val) : base(pos)
		{
			_value = val;
		}

		/// <summary>BoolToken constructor</summary>
		public BoolToken(int pos) : base(pos)
		{
			_value = false;
		}

		/// <summary>Get/Set value of this token</summary>
		public bool Value
		{
			get { return _value;  }
			set { _value = value; }
		}

		/// <summary>Return if this token is valid</summary>
		public virtual bool IsValid
		{
			get { return true; }
		}

		/// <summary>Output token description</summary>
		public override string ToString()
		{
			return string.Format("{0}, value={1}",
				base.ToString(),
				_value);
		}
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// Invalid Token
	/// </summary>
	class InvalidToken: BoolToken
	{
		/// <summary>
		/// Offset where the unrecognised text ends; Position holds where it starts.
		/// </summary>
		int _end;	// end offset

		/// <summary>Constructor</summary>
		/// <param name=" start">start offset</param>
		/// <param name=" end">end offset</param>
		public InvalidToken(int start, int end) : base (start)
		{
			_end = end;
		}

		/// <summary>end offset</summary>
		public int End
		{
			get { return _end; }
		}

		/// <summary>Indicates this token is invalid</summary>
		public override bool IsValid
		{
			// Callers check this rather than the type to detect a parse failure.
			get { return false; }
		}

		/// <summary>
		/// Output token description
		/// </summary>
		public override string ToString()
		{
			int start = Position;
			return string.Format("[InvalidToken] pos=[{0}..{1}]",
				start,
				_end);
		}
	}
	#endregion

	#region Boolean Token
	//--------------------------------------------------------------------
	/// <summary>
	/// AND Token
	/// </summary>
	class AndToken: BoolToken
	{
		/// <summary>/// Constructor ///</summary>
		public AndToken(int pos) : base(pos) { }
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// XOR Token
	/// </summary>
	class XorToken: BoolToken
	{
		/// <summary>/// Constructor ///</summary>
		public XorToken(int pos) : base(pos) { }
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// OR Token
	/// </summary>
	class OrToken: BoolToken
	{
		/// <summary>/// Constructor ///</summary>
		public OrToken(int pos) : base(pos) { }
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// NOT Token
	/// </summary>
	class NotToken: BoolToken
	{
		/// <summary>/// Constructor ///</summary>
		public NotToken(int pos) : base(pos) { }
	}
	
	#endregion

	#region Operation Token
	//====================================================================
	/// <summary>
	/// Operator Token Base Class
	/// </summary>
	abstract class OpToken: Token
	{
		/// <summary>
		/// Holds the result of the last Evaluate call and stays false until one is made.
		/// </summary>
		protected bool _value;		// boolean value

		/// <summary>/// Constructor ///</summary>
		public OpToken(int pos) : base(pos)
		{
			_value = false;
		}

		/// <summary>evaluate with left and right operand</summary>
		abstract public void Evaluate(Token left, Token right);

		/// <summary>get boolean value</summary>
		public bool Value
		{
			get { return _value; }
		}

		/// <summary>output token info</summary>
		public override string ToString()
		{
			return string.Format("{0}; value={1}",
				base.ToString(), _value);
		}
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// Prefix Operation Token
	/// </summary>
	class PrefToken: OpToken
	{
		/// <summary>/// Constructor ///</summary>
		public PrefToken(int pos) : base(pos) { }

		/// <summary>compare operands</summary>
		public override void Evaluate(Token left, Token right)
		{
			OperandToken opl =  left as OperandToken;
			OperandToken opr = right as OperandToken;

			// The left operand is the prefix searched for in the right one, so "ab" pref "abc" is
			// true. An empty left value always matches. StartsWith uses culture-sensitive
			// comparison.
			_value = (opl!=null) && (opr!=null) && opr.Value.StartsWith(opl.Value);
		}
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// Suffix Operation Token
	/// </summary>
	class SuffToken: OpToken
	{
		/// <summary>/// Constructor ///</summary>
		public SuffToken(int pos) : base(pos) { }

		/// <summary>compare operands</summary>
		public override void Evaluate(Token left, Token right)
		{
			OperandToken opl =  left as OperandToken;
			OperandToken opr = right as OperandToken;

			// The left operand is the suffix sought at the end of the right one; an empty left
			// value always matches. Comparison is culture-sensitive.
			_value = (opl!=null) && (opr!=null) && opr.Value.EndsWith(opl.Value);
		}
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// Substring Operator Token
	/// </summary>
	class SubstToken: OpToken
	{
		/// <summary>/// Constructor ///</summary>
		public SubstToken(int pos) : base(pos) { }

		/// <summary>compare operands</summary>
		public override void Evaluate(Token left, Token right)
		{
			OperandToken opl =  left as OperandToken;
			OperandToken opr = right as OperandToken;
			// True when the left text occurs anywhere in the right text, e.g. "bc" in "abcd" is at
			// index 1. IndexOf(string) is culture-sensitive and matches an empty left value at
			// index 0.
			_value = (opl!=null) && (opr!=null) && opr.Value.IndexOf(opl.Value) >= 0;
		}
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// Element of set Operator Token
	/// </summary>
	class EleToken: OpToken
	{
		/// <summary>/// Constructor ///</summary>
		public EleToken(int pos) : base(pos) { }

		/// <summary>compare operands</summary>
		public override void Evaluate(Token left, Token right)
		{
			OperandToken opl =  left as OperandToken;
			// Membership needs a set on the right; any other right token gives false.
			SetToken opr = right as SetToken;

			// A left operand whose Value is null is never found, because Contains rejects null.
			_value = (opl!=null) && (opr!=null) && opr.Contains(opl.Value);
		}
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// Arithmetic operation token base
	/// </summary>
	abstract class ArithOpToken: OpToken
	{
		/// <summary>/// Constructor ///</summary>
		public ArithOpToken(int pos) : base(pos) { }

		/// evaluate with integer and arithOp
		abstract public void Evaluate(int len, int arg);
	}
	
	//--------------------------------------------------------------------
	/// <summary>
	/// Equal Operator Token
	/// </summary>
	class EqToken: ArithOpToken
	{
		/// <summary>/// Constructor ///</summary>
		public EqToken(int pos) : base(pos) { }

		/// evaluate with integer and Num(operand)
		override public void Evaluate(int len, int arg)
		{
			// Integer form compares len to arg; the string form below compares operand text.
			_value = (len == arg);
		}

		/// compare operands
		public override void Evaluate(Token left, Token right)
		{
			OperandToken opl =  left as OperandToken;
			OperandToken opr = right as OperandToken;

			// String.CompareTo is culture-sensitive, so equality here follows culture rules rather
			// than ordinal bytes. A null left Value throws.
			_value = (opl!=null) && (opr!=null) && opl.Value.CompareTo(opr.Value) == 0;
		}
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// Not Equal Operator Token
	/// </summary>
	class NeqToken: ArithOpToken
	{
		/// <summary>/// Constructor ///</summary>
		public NeqToken(int pos) : base(pos) { }

		/// evaluate with integer and Num(operand)
		override public void Evaluate(int len, int arg)
		{
			_value = (len != arg);
		}

		/// compare operands
		public override void Evaluate(Token left, Token right)
		{
			OperandToken opl =  left as OperandToken;
			OperandToken opr = right as OperandToken;

			// True whenever both are operands and differ; a missing operand gives false, not true.
			_value = (opl!=null) && (opr!=null) && opl.Value.CompareTo(opr.Value) != 0;
		}
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// Greater Than Operator Token
	/// </summary>
	class GtToken: ArithOpToken
	{
		/// <summary>/// Constructor ///</summary>
		public GtToken(int pos) : base(pos) { }

		/// evaluate with integer and Num(operand)
		override public void Evaluate(int len, int arg)
		{
			_value = (len > arg);
		}

		/// compare operands
		public override void Evaluate(Token left, Token right)
		{
			OperandToken opl =  left as OperandToken;
			OperandToken opr = right as OperandToken;

			// Ordering is lexical, not numeric: "10" compares below "9".
			_value = (opl!=null) && (opr!=null) && opl.Value.CompareTo(opr.Value) > 0;
		}
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// Greater Than Or Equal To Operator Token
	/// </summary>
	class GeToken: ArithOpToken
	{
		/// <summary>/// Constructor ///</summary>
		public GeToken(int pos) : base(pos) { }

		/// evaluate with integer and Num(operand)
		override public void Evaluate(int len, int arg)
		{
			_value = (len >= arg);
		}

		/// compare operands
		public override void Evaluate(Token left, Token right)
		{
			OperandToken opl =  left as OperandToken;
			OperandToken opr = right as OperandToken;

			// Lexical, culture-sensitive ordering; equal text also satisfies this test.
			_value = (opl!=null) && (opr!=null) && opl.Value.CompareTo(opr.Value) >= 0;
		}
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// Less Than Operator Token
	/// </summary>
	class LtToken: ArithOpToken
	{
		/// <summary>/// Constructor ///</summary>
		public LtToken(int pos) : base(pos) { }

		/// evaluate with integer and Num(operand)
		override public void Evaluate(int len, int arg)
		{
			_value = (len < arg);
		}

		/// compare operands
		public override void Evaluate(Token left, Token right)
		{
			OperandToken opl =  left as OperandToken;
			OperandToken opr = right as OperandToken;

			// Lexical comparison, so "abc" is less than "abd" and "B" vs "a" depends on culture
			// rules.
			_value = (opl!=null) && (opr!=null) && opl.Value.CompareTo(opr.Value) < 0;
		}
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// Less Than Or Equal To Operator Token
	/// </summary>
	class LeToken: ArithOpToken
	{
		/// <summary>/// Constructor ///</summary>
		public LeToken(int pos) : base(pos) { }

		/// evaluate with integer and Num(operand)
		override public void Evaluate(int len, int arg)
		{
			_value = (len <= arg);
		}

		/// compare operands
		public override void Evaluate(Token left, Token right)
		{
			OperandToken opl =  left as OperandToken;
			OperandToken opr = right as OperandToken;

			// Lexical, culture-sensitive ordering; a missing operand on either side gives false.
			_value = (opl!=null) && (opr!=null) && opl.Value.CompareTo(opr.Value) <= 0;
		}
	}

	#endregion
}
