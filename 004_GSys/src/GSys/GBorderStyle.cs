/*
 * Converts BorderStyle values to and from their enum names in XML element text.
 */
using System;
using System.Windows.Forms;

namespace GSys
{
internal class GBorderStyle
{
	private static GEnumProp _BorderStyles;
	static GBorderStyle()
	{
		_BorderStyles = new GEnumProp();
		_BorderStyles.Props= Enum.GetNames(typeof(BorderStyle));
	}
	public static BorderStyle Style(BorderStyle old, GXmlElement xml)
	{
		GSysString id = xml.SysInText;
		// A negative index means the text matched no name, and the old style is kept; the names
		// are in value order 0 to 2, so an index casts directly, e.g. FixedSingle gives 1.
		int idx = _BorderStyles.GetPropA(id.Value);
		BorderStyle style = old;
		if (idx>=0)
		{
			style = (BorderStyle)idx;
		}
		return style;
	}
	public static void FmtStyle(BorderStyle style, GXmlElement xml)
	{
		xml.InText = _BorderStyles[(int)style];
	}

	private static void InitStatic()
	{
		_BorderStyles = new GEnumProp();
		_BorderStyles.Props= Enum.GetNames(typeof(BorderStyle));
	}
}
}
