/*
 * Stores a numeric or string property as the text of an Increment child element, and converts it
 * back according to the property's type.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;
using CyveRio.DsgControls;

namespace RalreRix.QControls.PropertyFormatter
{

	public class IncrementFormatter : IPropertyFormatter
	{

		public IncrementFormatter()
		{
		}

		#region IPropertyFormatter Members

		public void Parse(System.Xml.XmlNode xn, PropertyDescriptor property, object c)
		{
			try
			{
				XmlNode xm = xn.SelectSingleNode("Increment");
				if (xm != null) 
				{
					string s = xm.InnerXml;
					// Only string, double and Int32 properties are set; any other type is ignored,
					// and conversion errors are swallowed.
					if (property.PropertyType == typeof(string))
					{
						property.SetValue(c,s.ToString());
					}
					else if (property.PropertyType == typeof(double))
					{
						property.SetValue(c,Convert.ToDouble(s));
					}
					else if (property.PropertyType == typeof(Int32))
					{
						property.SetValue(c,Convert.ToInt32(s));
					}
				}
			}
				catch {}
		}

		public void Format(XmlElement x1, PropertyDescriptor property, object c)
		{
			object val = property.GetValue(c);
			if (val == null) return;

			try
			{
				// Every value passes through double before it is written: an Int32 of 5 writes
				// "5", which Convert.ToInt32 reads back, while a non-numeric string throws and
				// nothing is written.
				double v = Convert.ToDouble(val);
				XmlElement xel = x1.OwnerDocument.CreateElement("Increment");
				x1.AppendChild(xel);							
				xel.InnerText= v.ToString();	
			}		
			catch{}
		}	

		#endregion		
	}
}
