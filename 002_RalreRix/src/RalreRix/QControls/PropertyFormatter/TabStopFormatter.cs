/*
 * Reads and writes a TabStop flag as a child element. Parse always sets the property, passing null
 * to Util.GetBoolQ with default false when the element is missing. Format always writes the text
 * True or False.
 */
using System;
using System.Xml;
using System.ComponentModel;

namespace RalreRix.QControls.PropertyFormatter
{
	/// <summary>
	/// Summary description for TabStopFormatter.
	/// </summary>
	public class TabStopFormatter : IPropertyFormatter
	{
		#region constructor
		public TabStopFormatter()
		{
		}
		#endregion
		#region IPropertyFormatter Members

		public void Parse(System.Xml.XmlNode xn, System.ComponentModel.PropertyDescriptor property, object c)
		{
			string s = null;
			try
			{
				XmlNode xni = xn.SelectSingleNode("TabStop");
				if(xni != null)
					s = xni.InnerXml;
			}
			catch {}
			property.SetValue(c, CyveRio.DsgControls.Util.GetBoolQ(s, false));
		}

		public void Format(System.Xml.XmlElement x1, System.ComponentModel.PropertyDescriptor property, object c)
		{
			bool b = Convert.ToBoolean(property.GetValue(c));
			XmlElement xe1 = x1.OwnerDocument.CreateElement("TabStop");
			xe1.InnerText = b.ToString();
			x1.AppendChild(xe1);
		}
		#endregion
	}
}
