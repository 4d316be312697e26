/*
 * Writes an invariant-culture number into a ValueTextBox; empty input changes nothing, and a zero
 * into an empty box shows "0" rather than "0.000".
 */
namespace RensaTec {
	using System;

	internal class ValueUtil {
		public static void SetDouble(ValueTextBox vtb, string s){
			if(s.Length > 0) {
				double val;
				val = Convert.ToDouble(s, System.Globalization.CultureInfo.InvariantCulture);
				if(val == 0 && vtb.Text.Length == 0) {
					vtb.Text = "0";
					return;
				}
				val = Math.Max(vtb.Minimum , Math.Min(vtb.Maximum, val));
				vtb.Value = val;
			}
		}
	}
}
