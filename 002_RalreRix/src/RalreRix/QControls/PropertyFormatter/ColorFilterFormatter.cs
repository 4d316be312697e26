/*
 * Reads and writes a ColorFilter enum property as a "ColorFilter" child element. Format always
 * writes it. When the element is missing or its text does not match, Parse catches the exception
 * and leaves the property unchanged.
 */
using System;
using CyveRio.DsgControls;
using System.Xml;
using System.ComponentModel;

namespace RalreRix.QControls.PropertyFormatter
{
	/// <summary>
	/// Summary description for ColorFilterFormatter.
	/// </summary>
	public class ColorFilterFormatter : IPropertyFormatter
	{
		#region constructor
		public ColorFilterFormatter() {}
		#endregion
		#region IPropertyFormatter Members

		public void Parse(System.Xml.XmlNode xn, System.ComponentModel.PropertyDescriptor property, object c)
		{
			try
			{
				XmlNode xn1 = xn.SelectSingleNode("ColorFilter");
				string ss = xn1.InnerXml;
				property.SetValue(c, (ColorFilter)System.Enum.Parse(typeof(ColorFilter), ss, true));
			}
			catch {}
		}

		public void Format(System.Xml.XmlElement x1, System.ComponentModel.PropertyDescriptor property, object c)
		{
			ColorFilter mt = (ColorFilter)property.GetValue(c);
			XmlElement xe1 = x1.OwnerDocument.CreateElement("ColorFilter");
			x1.AppendChild(xe1);
			xe1.InnerText = mt.ToString();
		}
		#endregion
	}
}
