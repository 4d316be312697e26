/*
 * Reads and writes a boolean property as an AllowRecentList child element whose text is the value,
 * with true as the default.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;
using CyveRio.DsgControls;

namespace RalreRix.QControls.PropertyFormatter
{
	public class AllowRecentListFormatter : IPropertyFormatter
	{
		public AllowRecentListFormatter()
		{
		}

		public void Parse(XmlNode xn, System.ComponentModel.PropertyDescriptor property, System.Object c){
			string txt = null;
			// Errors while looking up the node are swallowed, so txt stays null, just as it does
			// when the element is absent.
			try {
				XmlNode x1 = xn.SelectSingleNode("AllowRecentList");
				if (x1!=null) {
					txt = x1.InnerXml;
				}	
			} catch {};
          // The property is always set, even when nothing was read; def is passed along with the
          // text.
          property.SetValue(c, Util.GetBoolQ(txt, def));
		}

		public void Format(XmlElement x1,System.ComponentModel.PropertyDescriptor property,System.Object c)
		{
          bool b = Convert.ToBoolean(property.GetValue(c));
          // Only a value that differs from def is written, so true is never stored.
          if (b != def) {
				XmlElement xsh = x1.OwnerDocument.CreateElement("AllowRecentList");
				x1.AppendChild(xsh);
				xsh.InnerText = b.ToString();
			}
		}
       private static bool def = true;
	}
}
