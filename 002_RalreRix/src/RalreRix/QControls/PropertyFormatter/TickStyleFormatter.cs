/*
 * Reads and writes a TickStyle property as an XML element. The element name is passed to the
 * constructor and is also the property name looked up on the control.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace RalreRix.QControls.PropertyFormatter
{
	public class TickStyleFormatter : IPropertyFormatter
	{
		private string xmlNodeName;

		public TickStyleFormatter(string t)
		{
			xmlNodeName = t;
		}
		
		
		public void Parse(XmlNode xn, PropertyDescriptor property, object c)
		{
			// Parsing ignores case. A missing element or property, a property that is not a
			// TickStyle, or an unknown name is swallowed and leaves the value as it was.
			try
			{
				XmlNode xnn = xn.SelectSingleNode(xmlNodeName);
				string o = xnn.InnerXml;
				PropertyInfo p = c.GetType().GetProperty(xmlNodeName);
				if(p.PropertyType == typeof(TickStyle))
				{
					property.SetValue(c, (TickStyle)Enum.Parse(typeof(TickStyle), o, true));
				}
			}
			catch
			{}
		}

		public void Format(System.Xml.XmlElement x1, PropertyDescriptor property, object c)
		{
			object o = property.GetValue(c);
			XmlElement xmlEl = x1.OwnerDocument.CreateElement(xmlNodeName);
			x1.AppendChild(xmlEl);
			xmlEl.InnerText = o.ToString();
		}	
	}
}
