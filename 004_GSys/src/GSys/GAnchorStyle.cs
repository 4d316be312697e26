using System;
using System.Windows.Forms;

namespace GSys
{
/// <summary>
/// Maps AnchorStyles values to enum names using the enum's own formatting.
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
		// Combined flags are written as a comma-separated list of names.
		xml.InText = stl.ToString();
	}
	public static void InitStatic()
	{
		_AnchorStyles = new GEnumProp();
		_AnchorStyles.Props= Enum.GetNames(typeof(AnchorStyles));
	}
}
}
