/*
 * Reads and writes a bool property as a child element whose name and default the caller chooses.
 * Format writes the value's own text only when it differs from the default, or always if fmtAlways
 * is set. Parse sets the property only when the element is present, using Util.GetBoolQ with the
 * default.
 */
using System.Xml;
using CyveRio.DsgControls;
using System.ComponentModel;

namespace RalreRix.QControls.PropertyFormatter
{
	/// <summary>
	/// Summary description for XmlBoolFormatter.
	/// </summary>
	public class XmlBoolFormatter : IPropertyFormatter
	{
		#region members
		private string xmlNodeName;
		private bool defValue;
		private bool fmtAlways =  false;
		#endregion
		#region constructors
		public XmlBoolFormatter(string t, bool def)
		{
			xmlNodeName = t;
			defValue = def;
		}

		public XmlBoolFormatter(string t, bool def, bool fmtAlw)
		{
			xmlNodeName = t;
			defValue = def;
			fmtAlways = fmtAlw;
		}
		#endregion
		#region IPropertyFormatter Members
		public void Parse(System.Xml.XmlNode xn, System.ComponentModel.PropertyDescriptor property, object c)
		{
			try
			{
				XmlNode xn1 = xn.SelectSingleNode(xmlNodeName);
				if(xn1 != null)
				{
					string s = xn1.InnerXml;
					property.SetValue(c,Util.GetBoolQ(s, defValue));
				}
			}
			catch {}
		}

		public void Format(System.Xml.XmlElement x1, System.ComponentModel.PropertyDescriptor property, object c)
		{
			object ob = property.GetValue(c);
			string s = ob.ToString();
			if(s != null)
			{
				// Compared as a bool but written as the original text, so whatever ToString
				// produced is what ends up in the XML.
				bool b = Util.GetBoolQ(s, defValue);
				
				if (fmtAlways || b != defValue)
				{
					XmlElement xe1 = x1.OwnerDocument.CreateElement(xmlNodeName);
					x1.AppendChild(xe1);
					xe1.InnerText = s;
				}
			}
		}
		#endregion
	}
}
