/*
 * Type converter that offers the names of the InputPatternType enum as standard values and accepts
 * only those names back from strings, returning the matched string itself rather than an enum
 * value.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Windows.Forms;
using RalreRix.QControls.Dialog;

namespace RalreRix {
	/// <summary>
	/// Summary description for InputPatternTypeConverter.
	/// </summary>
	public class InputPatternTypeConverter : TypeConverter
	{
		private ArrayList _values;

		public InputPatternTypeConverter()
		{
			string[] values = Enum.GetNames(typeof(InputPatternType));
			_values = new ArrayList(values);
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
			return(true);
		}
		

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
			return new StandardValuesCollection(_values);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType){
			if (sourceType == typeof(string))
				return true;
			return base.CanConvertFrom(context,sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value){
			if (value.GetType() == typeof(string)){
				string s = (string)value;
				// Matching is exact and case-sensitive through ArrayList.Contains; a string not in
				// the list goes to the base converter, which throws.
				if(_values.Contains(s))
					return s;
			}
			return base.ConvertFrom(context,culture,value);
		}

	}
}
