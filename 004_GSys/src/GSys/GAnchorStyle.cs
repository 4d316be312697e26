using System;
using System.Windows.Forms;

namespace GSys
{
/// <summary>
/// Maps AnchorStyles values to enum names by casting the value to an index into the name list.
/// </summary>
internal class GAnchorStyle
{
	private static GEnumProp _AnchorStyles;
	static GAnchorStyle()
	{
		_AnchorStyles = new GEnumProp();
		_AnchorStyles.Props= Enum.GetNames(typeof(AnchorStyles));
	}
	public static void FmtStyle(System.Windows.Forms.AnchorStyles stl, GXmlElement xml)
	{
		// Combined flags or values that are not consecutive do not match a name position.
		xml.InText = _AnchorStyles[(int)stl];
	}
	public static void InitStatic()
	{
		_AnchorStyles = new GEnumProp();
		_AnchorStyles.Props= Enum.GetNames(typeof(AnchorStyles));
	}
}
}
