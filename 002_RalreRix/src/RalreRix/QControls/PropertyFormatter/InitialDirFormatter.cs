/*
 * Copies a string property to and from the text of an InitialDir child element.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;
using CyveRio.DsgControls;

namespace RalreRix.QControls.PropertyFormatter
{

	public class InitialDirFormatter : IPropertyFormatter
	{

		public InitialDirFormatter()
		{
		}

		#region IPropertyFormatter Members

		public void Parse(System.Xml.XmlNode xn, PropertyDescriptor property, object c)
		{			
			string v = null;
			try
			{
				// When the element is absent, the property is left unchanged; failures while
				// setting it are swallowed.
				XmlNode xm = xn.SelectSingleNode("InitialDir");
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
				// Values that aren't strings fail the cast and write nothing, as do empty or
				// whitespace-only strings.
				string v = (string) val;
				if (v != null)
				{					
					if (v.Trim().Length > 0)
					{
						XmlElement xel = x1.OwnerDocument.CreateElement("InitialDir");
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
