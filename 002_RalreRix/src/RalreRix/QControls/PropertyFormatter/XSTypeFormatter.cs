/*
 * Maps an XSType property to an "XSType" element as one letter. Format writes "X" for Real and "S"
 * for every other value. Parse turns "X" into Real and any other text into String, so any other
 * type comes back as String. A missing element is caught and leaves the property unchanged.
 */
using System;
using System.Xml;
using CyveRio;
using CyveRio.Common;
using System.ComponentModel;

namespace RalreRix.QControls.PropertyFormatter
{
	/// <summary>
	/// Summary description for XSTypeFormatter.
	/// </summary>
	public class XSTypeFormatter : IPropertyFormatter
	{
		#region constructor
		public XSTypeFormatter()
		{
		}
		#endregion
		#region IPropertyFormatter Members

		public void Parse(System.Xml.XmlNode xn, System.ComponentModel.PropertyDescriptor property, object c)
		{
			try
			{
				XmlNode xn1 = xn.SelectSingleNode("XSType");
				string ss = xn1.InnerXml;
				if(ss==("X"))
					ss = "Real";
				else
					ss = "String";
				property.SetValue(c, (CyveRio.Common.XSType)Enum.Parse(typeof(CyveRio.Common.XSType), ss, true));
			}
			catch {}
		}

		public void Format(System.Xml.XmlElement x1, System.ComponentModel.PropertyDescriptor property, object c)
		{
			object sv = property.GetValue(c);
			CyveRio.Common.XSType mt = (CyveRio.Common.XSType)sv;
			if (mt == CyveRio.Common.XSType.Real)
				sv = "X";
			else
				sv = "S";
			XmlElement xe1 = x1.OwnerDocument.CreateElement("XSType");
			x1.AppendChild(xe1);
			xe1.InnerText = sv.ToString();
		}
		#endregion
	}
}
