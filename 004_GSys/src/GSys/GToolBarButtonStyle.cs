using System.Xml;
using System.Windows.Forms;

namespace GSys
{
	/// <summary>
	/// Static helper only; the private constructor blocks instances.
	/// </summary>
	public class GToolBarButtonStyle
	{
		private GToolBarButtonStyle() {}
	
		/// <summary>
		/// Writes the enum name as the element text.
		/// </summary>
		public static GXmlElement	XPort(XmlDocument doc, ToolBarButtonStyle style) {
			GXmlElement		outxml=	new GXmlElement(doc, "ToolBarButtonStyle");
			outxml.InText=			style.ToString();
			return outxml;
		}
	}
}
