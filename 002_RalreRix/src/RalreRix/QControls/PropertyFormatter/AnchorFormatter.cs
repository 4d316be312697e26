/*
 * Maps a control's AnchorStyles property to and from an Anchor child element and omits the
 * Top|Left value.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;

namespace RalreRix.QControls.PropertyFormatter
{
	public class AnchorFormatter : IPropertyFormatter
	{
		public AnchorFormatter()
		{
		}

		public void Parse(XmlNode xn, System.ComponentModel.PropertyDescriptor property, System.Object c){
			try {
				XmlNode x1 = xn.SelectSingleNode("Anchor");
				if (x1!=null) {
					string s = x1.InnerXml;
					// Enum.Parse ignores case and accepts the comma-separated form that ToString
					// writes, such as "Top, Bottom"; text it cannot parse is swallowed and leaves
					// the property as it was.
					property.SetValue(c, (AnchorStyles)Enum.Parse(typeof(AnchorStyles), s, true));
				}
			} 
			catch {};
		}

		public void Format(XmlElement x1,System.ComponentModel.PropertyDescriptor property,System.Object c){

			AnchorStyles a = (AnchorStyles)property.GetValue(c);
			// Top|Left is not written, and Parse leaves the property untouched when the element is
			// missing.
			if (a != (AnchorStyles.Top | AnchorStyles.Left)){
				XmlElement xsh = x1.OwnerDocument.CreateElement("Anchor");
				x1.AppendChild(xsh);
				xsh.InnerText=a.ToString();
			}
		}
	}
}
