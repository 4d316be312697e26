using System;
using System.Globalization;

namespace Svg
{
	public class SvgValue
	{
		/// <summary>
		/// en-US makes '.' the decimal separator whatever the user's locale.
		/// </summary>
		static CultureInfo enCI = new CultureInfo("en-US",true);
		public SvgValue()
		{
		}

		// Statische Methoden
		/// <summary>
		/// Übernimmt einen gültigen Float-String und setzt einen gültigen Rückgabewert.
		/// Als Besonderheit gibt es für einen %-String gleich einen Faktor.
		/// Sollte der gesetzte Wert größer 1 sein, wird er auch gleich auf einen Faktor normiert.
		/// </summary>
		/// <param name="s">float-String (i.e. 122.345in,122.345pt,122.345px,122.345cm,122.345%,"medium")</param>
		/// <returns>Float</returns>
		public static float GetFloat(string s)
		{
			// Null or empty gives 0. Text that is not a number makes Convert throw
			// FormatException.
			float retVal = 0;

			if(s==null || s=="")
				return retVal;

			if(s.EndsWith("cm"))
			{
				s = s.Replace("cm","");
				// cm, mm, px and pt are returned as the bare number with no unit conversion.
				retVal = (float)Convert.ToDouble(s,enCI);
				return retVal;
			}
			else if(s.EndsWith("%"))
			{
				s = s.Replace("%","");
				retVal = (float)Convert.ToDouble(s,enCI);
				// Values up to 1 are taken as already a fraction: "50%" gives 0.5 and "0.8%" gives
				// 0.8.
				if(retVal>1.0f) retVal/=100.0f;
				return retVal;
			}
			else if(s.EndsWith("mm"))
			{
				s = s.Replace("mm","");
				retVal = (float)Convert.ToDouble(s,enCI);
				return retVal;
			}
			else if(s.EndsWith("in"))
			{
				s = s.Replace("in","");
				retVal = (float)Convert.ToDouble(s,enCI);
				retVal/=25.4f;
				return retVal;
			}
			else if(s.EndsWith("px"))
			{
				s = s.Replace("px","");
				retVal = (float)Convert.ToDouble(s,enCI);
				return retVal;
			}
			else if(s.EndsWith("pt"))
			{
				s = s.Replace("pt","");
				retVal = (float)Convert.ToDouble(s,enCI);
				return retVal;
			}
			else if(s=="medium")
			{
				// "medium" is the initial font-size value and maps to 10.
				return 10f;
			}
			else
			{
				retVal = (float)Convert.ToDouble(s,enCI);
				return retVal;
			}
		}

		/// <summary>Writes a number with '.' as decimal separator, e.g. 1.5 gives "1.5".</summary>
		public static string Format(float f)
		{
			return f.ToString(enCI);
		}

		public static bool NotEmpty(string s)
		{
			return s!=null && s.Trim().Length>0;
		}

		/// <summary>Reads a number with '.' as decimal separator; units are handled as GetFloat does.</summary>
		public static float Parse(string s)
		{
			return GetFloat(s.Trim());
		}

	}
}
