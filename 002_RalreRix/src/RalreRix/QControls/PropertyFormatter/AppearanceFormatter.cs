/*
 * Reads and writes an Appearance enum property as an "Appearance" child element. Parse matches
 * case-insensitively, and when the text does not match, the exception is caught and the property
 * keeps its value. Format leaves out Normal, and a missing element leaves the property untouched
 * when read.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;

namespace RalreRix.QControls.PropertyFormatter
{
	/// <summary>
	/// Summary description for AppearanceFormatter.
	/// </summary>
	public class AppearanceFormatter : IPropertyFormatter
	{
		#region constructor
		public AppearanceFormatter() {}
		#endregion
		#region IPropertyFormatter Members

		public void Parse(System.Xml.XmlNode xn, System.ComponentModel.PropertyDescriptor property, object c)
		{
			try
			{
				XmlNode xn1 = xn.SelectSingleNode("Appearance");
				if(xn1 != null)
				{
					string ss = xn1.InnerXml;
					property.SetValue(c, (Appearance)Enum.Parse(typeof(Appearance), ss, true));
				}
			}
			catch {}
		}

		public void Format(System.Xml.XmlElement x1, System.ComponentModel.PropertyDescriptor property, object c)
		{
			Appearance ap = (Appearance)property.GetValue(c);
			if(ap != Appearance.Normal)
			{
				XmlElement xe1 = x1.OwnerDocument.CreateElement("Appearance");
				x1.AppendChild(xe1);
				xe1.InnerText = ap.ToString();
			}
		}
		#endregion
	}
}
