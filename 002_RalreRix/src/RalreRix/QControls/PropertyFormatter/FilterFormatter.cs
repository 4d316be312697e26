/*
 * Copies a string property to and from the text of a Filter child element.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;
using CyveRio.DsgControls;

namespace RalreRix.QControls.PropertyFormatter
{

	public class FilterFormatter : IPropertyFormatter
	{

		public FilterFormatter()
		{
		}

		#region IPropertyFormatter Members

		public void Parse(System.Xml.XmlNode xn, PropertyDescriptor property, object c)
		{			
			string v = null;
			// When there is no Filter element, the property is left as it is; errors while setting
			// it are swallowed.
			try
			{
				XmlNode xm = xn.SelectSingleNode("Filter");
				if (xm != null) 
				{
					v = xm.InnerText;
					property.SetValue(c,v.ToString());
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
				// A value that isn't a string makes this cast throw, which is caught, so nothing
				// is written; empty or whitespace-only text is skipped too.
				string v = (string) val;
				if (v != null)
				{					
					if (v.Trim().Length > 0)
					{
						XmlElement xel = x1.OwnerDocument.CreateElement("Filter");
						x1.AppendChild(xel);
						xel.InnerText = v;
					}
				}
			}		
			catch{}
		}	

		#endregion		
	}
}
