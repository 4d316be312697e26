using System;
using System.Xml;

namespace RalreRix.QControls.PropertyFormatter {
	/// <summary>
	/// Summary description for MaximumFormatter.
	/// </summary>
	public class MaximumFormatter : IPropertyFormatter {
	
	
		public MaximumFormatter() {}

		public void Parse(XmlNode xn, System.ComponentModel.PropertyDescriptor property, object c) {
			string text = null;
			try {
				XmlNode node = xn.SelectSingleNode("Maximum");
				text = node.InnerXml;
				// The parsed number is not kept; the call only rejects non-numeric text by
				// throwing, so the original string is stored.
				Convert.ToDouble(text);
				property.SetValue(c, text.ToString());
			}
			catch {
			}
		}

		public void Format(XmlElement x1, System.ComponentModel.PropertyDescriptor property, object c) {
		
			// Gets the value of the maximum. ie. "8760"
			object o = property.GetValue(c);

			if (o != null)
			{	try{
				double d = Convert.ToDouble(o);
				XmlElement xe = x1.OwnerDocument.CreateElement("Maximum");
				x1.AppendChild(xe);
				xe.InnerText = d.ToString();

			}catch{}
			}
		}

	}
}
