using System;
using System.Globalization;

namespace GSys
{
	public partial class GXmlElement
	{
		/// <summary>
		/// Integer value of attribute a; def when it is missing or not a number.
		/// </summary>
		public int GetI4Attr(String a, int def)
		{
			int v;
			String s = zen.GetAttribute(a);
			return int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : def;
		}

		/// <summary>
		/// Float value of attribute a; def when it is missing or not a number.
		/// </summary>
		public float GetR4Attr(String a, float def)
		{
			float v;
			String s = zen.GetAttribute(a);
			return float.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : def;
		}

		/// <summary>
		/// Integer value of attribute a, which may be an expression the DB manager evaluates; def
		/// when it is missing or gives no number.
		/// </summary>
		public int EvalI4Attr(String a, int def)
		{
			String s = zen.GetAttribute(a);
			if (s.Length == 0)
				return def;
			int v;
			if (int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
				return v;
			int p;
			bool ok;
			double d = Module1.GetDbsManager().ParseExpr(s, out p, out ok);
			return ok ? (int)Math.Round(d) : def;
		}

		/// <summary>
		/// The element's text as an integer (rounded when it has decimals); def when it is none.
		/// </summary>
		public int InTxtI4(int def)
		{
			double v;
			return double.TryParse(InText.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? (int)Math.Round(v) : def;
		}

		/// <summary>
		/// The element's text as a float; def when it is none.
		/// </summary>
		public float InTxtR4(float def)
		{
			float v;
			return float.TryParse(InText.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : def;
		}

		public unsafe bool EvaluateBoolXpr(String s, out bool res)
		{
			bool r;
			bool ok = EvaluateBoolXpr(s, &r);
			res = r;
			return ok;
		}

		public unsafe bool EvaluateBoolXpr(GSysString s, out bool res)
		{
			bool r;
			bool ok = EvaluateBoolXpr(s, &r);
			res = r;
			return ok;
		}
	}
}
