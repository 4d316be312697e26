/*
 * Converts ToolBarButtonStyle values to and from XML, using the member name as the element's text.
 */
using System.Xml;
using System.Windows.Forms;

namespace GSys
{
	public class GToolBarButtonStyle
	{
		/// <summary>
		/// Reads the member name back; an unknown name gives PushButton.
		/// </summary>
		public static System.Windows.Forms.ToolBarButtonStyle Style(GSysString s) {
			System.Windows.Forms.ToolBarButtonStyle v;
			// Matching ignores case and surrounding spaces, so " dropdownbutton " gives
			// DropDownButton. Null gives PushButton.
			return System.Enum.TryParse(s == null ? "" : s.Value.Trim(), true, out v) ? v : System.Windows.Forms.ToolBarButtonStyle.PushButton;
		}
		private GToolBarButtonStyle() {}
	
		public static GXmlElement	XPort(XmlDocument doc, ToolBarButtonStyle style) {
			GXmlElement		outxml=	new GXmlElement(doc, "ToolBarButtonStyle");
			outxml.InText=			style.ToString();
			return outxml;
		}
	}
}
