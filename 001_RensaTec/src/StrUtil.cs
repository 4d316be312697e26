/*
 * Removes or adds one enclosing pair of round brackets; null passes through unchanged.
 */
namespace RensaTec {
	using System;
	using System.Windows.Forms;

	public class StrUtil {
		public static string RemBrackets(string s){
			if(s != null && s.StartsWith("(") && s.EndsWith(")")){
				return s.Substring(1, s.Length - 2); 
			}
			return s;
		}
		/// <summary>
		/// Wraps only when neither end is bracketed and either always is set or the text has a
		/// comma: "1,2" gives "(1,2)", "5" stays "5".
		/// </summary>
		public static string AddBrackets(string s, bool always){
			if(s != null && s.StartsWith("(") == false && s.EndsWith(")") == false){
				if(always){
					return "("+s+")";
				}
				else if(s.IndexOf(',') >= 0){
					return "("+s+")";
				}
			}
			return s;
		}
	}
}
