/*
 * Evaluates a boolean expression string while parsing it by recursive descent, reading tokens from
 * a Scanner built from the expression and a variable string. ParseS handles Or, ParseE handles
 * Xor, ParseF handles And, and ParseT handles parentheses, Not and comparisons, so And binds
 * tightest and Or loosest. Each level saves the scanner position on entry. When its first token
 * cannot start that level, it returns whatever Scanner.Skip yields for that position. Results are
 * folded into the BoolToken of the first operand instead of being built into a tree.
 */
using System;

namespace GSys.BoolExpr
{
	public class Parser
	{
		/// <summary>
		/// Each call builds a new parser and scanner, so no state carries over between expressions.
		/// </summary>
		public static BoolToken Parse(string expr, string var)
		{
			return new Parser(expr, var).ParseS();
		}

		static bool IsOfType(object obj, Type type)
		{
			return obj!=null && type.IsAssignableFrom(obj.GetType());
		}

		/// <summary>
		/// These are the tokens that can begin a term in ParseT: an opening parenthesis, Not, or an
		/// operand.
		/// </summary>
		static bool IsFirstT(Token token)
		{
			return IsOfType(token, typeof(LeftParToken)) ||
				IsOfType(token, typeof(NotToken)) ||
				IsOfType(token, typeof(OperandToken));
		}

		private Parser(string expr, string var)
		{
			_scanner = new Scanner(expr, var);
		}

		BoolToken ParseS()
		{
			Token nt;
			BoolToken val, tval;

			int p = _scanner.Pos;
			nt = _scanner.NextToken;

			if (!IsOfType(nt, typeof(EndOfLineToken)))
			{
				// Tokens that cannot start a term are dropped one by one. If the line ends first,
				// the start position is handed to Skip.
				while(!IsFirstT(nt))
				{
					_scanner.ClearToken();

					nt = _scanner.NextToken;

					if (IsOfType(nt, typeof(EndOfLineToken)))
						return _scanner.Skip(p);
				}

				val = ParseE();

				nt = _scanner.NextToken;

				if (IsOfType(nt, typeof(OrToken)))
				{
					do
					{
						_scanner.ClearToken();

						tval = ParseE();

						// Each further operand is folded into val, so for a | b | c with b true
						// the running value becomes true and stays true.
						if (tval != null)
							val.Value = tval.Value || val.Value;

						nt = _scanner.NextToken;

					}
					while(IsOfType(nt, typeof(OrToken)));
				}

				return val;
			}

			return _scanner.Skip(p);
		}

		BoolToken ParseE()
		{
			Token nt;
			BoolToken val, tval;

			int p = _scanner.Pos;

			nt = _scanner.NextToken;

			if (IsFirstT(nt))
			{
				val = ParseF();

				nt = _scanner.NextToken;

				if (IsOfType(nt, typeof(XorToken)))
				{
					do
					{
						_scanner.ClearToken();
						
						tval = ParseF();
						
						if (tval != null)
							val.Value = tval.Value ^ val.Value;
						
						nt = _scanner.NextToken;
						
					}
					while(IsOfType(nt, typeof(XorToken)));
				}

				return val;
			}

			return _scanner.Skip(p);
		}

		BoolToken ParseF()
		{
			Token nt;
			BoolToken val, tval;

			int p = _scanner.Pos;

			nt = _scanner.NextToken;

			if (IsFirstT(nt))
			{
				val = ParseT();

				nt = _scanner.NextToken;

				if (IsOfType(nt, typeof(AndToken)))
				{
					do
					{
						_scanner.ClearToken();

						tval = ParseT();

						if (tval != null)
							val.Value = tval.Value && val.Value;

						nt = _scanner.NextToken;
						
					}
					while(IsOfType(nt, typeof(AndToken)));
				}

				return val;
			}

			return _scanner.Skip(p);
		}

		BoolToken ParseT()
		{
			BoolToken val;
			Token nt;
			OpToken opt;

			int p = _scanner.Pos;

			nt = _scanner.NextToken;

			if (IsOfType(nt, typeof(LeftParToken)))
			{
				_scanner.ClearToken();

				val = ParseS();

				// The closing parenthesis is matched only after the inner expression has been
				// parsed.
				_scanner.MatchToken(typeof(RightParToken));

				return val;
			}

			if (IsOfType(nt, typeof(NotToken)))
			{
				_scanner.ClearToken();

				// Not negates the value that ParseS returns for the input after it.
				val = ParseS();

				val.Value = !val.Value;

				return val;
			}

			if (IsOfType(nt, typeof(OperandToken)))
			{
				// The comparison result travels in the OpToken's Value and is rewrapped as a
				// BoolToken at the start position.
				opt = ParseC() as OpToken;

				if (opt != null)
					return new BoolToken(p, opt.Value);
			}

			return _scanner.Skip(p);
		}

		Token ParseC()
		{
			OperandToken tk1;
			OpToken opt;
			ArithOpToken opa;
			EleToken ele;

			OperandToken tk2;

			SetToken tk3;

			int opv;

			int p = _scanner.Pos;

			tk1 = _scanner.MatchToken(typeof(OperandToken)) as OperandToken;

			// A length operand compares the length of its value with an integer through an
			// arithmetic operator, for example a value of length 5 against 3.
			if (IsOfType(tk1, typeof(LenToken)))
			{
				opa = _scanner.MatchToken(typeof(ArithOpToken)) as ArithOpToken;

				if (opa==null) return _scanner.Skip(p);

				opv = _scanner.MatchInt();

				opa.Evaluate(tk1.Value.Length, opv);

				return opa;
			}

			if (tk1!=null)
			{
				opt = _scanner.MatchToken(typeof(OpToken)) as OpToken;

				if (opt != null)
				{
					ele = opt as EleToken;

					// An element operator tests membership in a bracketed literal set; any other
					// operator compares against a second operand.
					if (ele != null)
					{
						tk3 = ParseB();

						ele.Evaluate(tk1, tk3);
					}
					else
					{
						tk2 = ParseA() as OperandToken;
						
						opt.Evaluate(tk1, tk2);
					}

					return opt;
				}
			}

			return _scanner.Skip(p);
		}
		
		SetToken ParseB()
		{
			SetToken set;
			Literal num;

			set = new SetToken(_scanner.Pos);

			_scanner.MatchToken(typeof(LeftBracketToken));

			// Literals are collected until a non-literal token appears. A comma between them is
			// consumed if present, so "[1,2 3]" adds 1, 2 and 3.
			num = _scanner.NextToken as Literal;

			if (num != null)
			{
				do
				{
					set.Add(num.Value);

					_scanner.ClearToken();

					if (_scanner.NextToken is CommaToken)
						_scanner.ClearToken();

					num = _scanner.NextToken as Literal;

				}while(num != null);
			}

			_scanner.MatchToken(typeof(RightBracketToken));

			return set;
		}

		Token ParseA()
		{
			OperandToken tk = _scanner.MatchToken(typeof(OperandToken)) as OperandToken;

			return tk;
		}
		
		Scanner _scanner;
	}
}
