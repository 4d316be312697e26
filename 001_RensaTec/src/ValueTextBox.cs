/*
 * Numeric text box that accepts an optional leading minus, digits and one decimal point, and
 * clamps values written through Value to Minimum..Maximum. Keys are filtered one character at a
 * time; if the whole text then fails the pattern, e.g. a second dot, OnTextChanged restores the
 * text saved at the last key press and the selection saved at the last key down.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Globalization;

namespace RensaTec	{
	public class ValueTextBox : TextBox	{
		double _minimum;
		double _maximum;
		int _decimalPlaces;

		string _oldText;
		int _oldStart;
		int _oldLength;
		bool _stopTextChanged;

		/// <summary>
		/// Allowed single keys: backspace, digits, dot and minus.
		/// </summary>
		Regex rxk = new Regex("^[\u00080-9.-]$");
		Regex rx = new Regex("^[-]?[\u00080-9]*\\.?[0-9]*$");

		public ValueTextBox()	{
		}

		public double Value	{
			set {
				// Minimum and Maximum both default to 0, so until they are set every assigned
				// value becomes 0; with range -10..10, 12.5 is written as "10.000".
				double v = Math.Max(_minimum, Math.Min(_maximum, value));
				// Suppresses validation and the TextChanged event while the formatted text is
				// written.
				_stopTextChanged = true;
				this.Text = v.ToString("F3", CultureInfo.InvariantCulture);
				_stopTextChanged = false;
			}
			get	{
				double dv = 0;
				if(this.Text.Length > 0) {
					// Unparseable text such as "-" or "." reads as 0.
					try {
						dv = Convert.ToDouble(this.Text, CultureInfo.InvariantCulture);
					}
					catch {};
				}
				return dv;
			}
		}

		public double Minimum	{
			set	{
				_minimum = value;
			}
			get	{
				return _minimum;
			}
		}

		public double Maximum	{
			set	{
				_maximum = value;
			}
			get	{
				return _maximum;
			}
		}

		public int DecimalPlaces	{
			set	{
				_decimalPlaces = value;
			}
			get	{
				return _decimalPlaces;
			}
		}

		protected override void OnKeyPress(KeyPressEventArgs e)	{
			_oldText = this.Text;
			string s = new string(e.KeyChar, 1);
			Match m = rxk.Match(s);
			e.Handled = !m.Success;
			base.OnKeyPress(e);
		}
		protected override void OnTextChanged(EventArgs e)	{
			if(!_stopTextChanged) {
				Match m = rx.Match(this.Text);
				if(!m.Success){
					this.Text = _oldText;
					this.SelectionStart = _oldStart;
					this.SelectionLength = _oldLength;
				}
				base.OnTextChanged(e);
			}
		}
		protected override void OnKeyDown(KeyEventArgs e){
			_oldStart = this.SelectionStart;
			_oldLength = this.SelectionLength;
			base.OnKeyDown(e);
		}
	}
}
