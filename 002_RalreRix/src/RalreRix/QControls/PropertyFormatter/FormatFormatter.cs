/*
 * Reads and writes a DateTimePickerFormat property as a "Format" child element. Format leaves out
 * Long, and Parse matches case-insensitively. A missing element or text that does not match is
 * caught, and the property keeps its value.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using CyveRio;
using System.ComponentModel;

namespace RalreRix.QControls.PropertyFormatter
{
	/// <summary>
	/// Summary description for FormatFormatter.
	/// </summary>
	public class FormatFormatter : IPropertyFormatter
	{
		#region constructor
		public FormatFormatter()
		{
		}
		#endregion
		#region IPropertyFormatter Members

		public void Parse(System.Xml.XmlNode xn, System.ComponentModel.PropertyDescriptor property, object c)
		{
			try
			{
				XmlNode xni = xn.SelectSingleNode("Format");
				string s = xni.InnerXml;
				property.SetValue(c, (DateTimePickerFormat)Enum.Parse(typeof(DateTimePickerFormat), s, true));

			}
			catch {}
		}

		public void Format(System.Xml.XmlElement x1, System.ComponentModel.PropertyDescriptor property, object c)
		{
			DateTimePickerFormat dtp = (DateTimePickerFormat)property.GetValue(c);
			if(dtp != DateTimePickerFormat.Long)
			{
				XmlElement xe1 = x1.OwnerDocument.CreateElement("Format");
				x1.AppendChild(xe1);
				xe1.InnerText = dtp.ToString();
			}
		}
		#endregion
	}
}
