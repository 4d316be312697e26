using System.Globalization;

namespace GSys
{
	public partial class GSysValueBox
	{
		/// <summary>
		/// Reads the typed text as the value; _Changed tells whether it differs from the value
		/// before. Text that is no number leaves the value.
		/// </summary>
		private void	Parse() {
			double	v;
			if (double.TryParse(Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v)) {
				_Changed=			v != _Value;
				_Value=				v;
			}
		}
	}
}
