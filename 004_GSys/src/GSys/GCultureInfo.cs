/*
 * Builds one CultureInfo from a numeric culture identifier once, then returns that same instance
 * on every call.
 */
using System.Globalization;

namespace GSys
{
	internal class GCultureInfo
	{
		private static CultureInfo _CultureInfo = new CultureInfo(127);

		public static CultureInfo Info()
		{
			return _CultureInfo;
		}
	}
}
