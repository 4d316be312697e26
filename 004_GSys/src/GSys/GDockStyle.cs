/*
 * Converts DockStyle values to and from their enum names in XML element text.
 */
using System;
using System.Windows.Forms;

namespace GSys
{
internal class GDockStyle
{
	private static GEnumProp _DockStyles;
	static GDockStyle()
	{
		_DockStyles = new GEnumProp();
		_DockStyles.Props= Enum.GetNames(typeof(DockStyle));
	}
	public static DockStyle Style(DockStyle old, GXmlElement xml)
	{
		GSysString id = xml.SysInText;
		// An unmatched name leaves the old style; DockStyle values run 0 to 5 in name order, so
		// Fill at index 5 casts to DockStyle.Fill.
		int idx = _DockStyles.GetPropA(id.Value);
		DockStyle style = old;
		if (idx>=0)
		{
			style = (DockStyle)idx;
		}
		return style;
	}
	public static void FmtStyle(DockStyle style, GXmlElement xml)
	{
		xml.InText = _DockStyles[(int)style];
	}

	private static void InitStatic()
	{
		_DockStyles = new GEnumProp();
		_DockStyles.Props= Enum.GetNames(typeof(DockStyle));
	}
}
}
