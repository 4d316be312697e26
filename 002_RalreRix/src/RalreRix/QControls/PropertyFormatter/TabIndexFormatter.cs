/*
 * Reads and writes TabIndex as a child element. Parse uses -1 to mean no value, so a missing
 * element, text that is not a number, or a stored -1 all leave the property untouched. Format
 * writes any non-null value as text and ignores failures.
 */
using System;
using System.Xml;
using System.ComponentModel;

namespace RalreRix.QControls.PropertyFormatter
{
	/// <summary>
	/// Summary description for TabIndexFormatter.
	/// </summary>
	public class TabIndexFormatter : IPropertyFormatter
	{
		#region constructor
		public TabIndexFormatter()
		{
		}
		#endregion
		#region IPropertyFormatter Members

		public void Parse(System.Xml.XmlNode xn, System.ComponentModel.PropertyDescriptor property, object c)
		{
			int ti = -1;
			try
			{
				XmlNode xni = xn.SelectSingleNode("TabIndex");
				if(xni != null)
					ti = Convert.ToInt32(xni.InnerXml);
			}
			catch  {}
			// Neither TabPage.TabIndex, nor DataGridPanel.TabIndex is writeable
			if(ti != -1)
				property.SetValue(c,ti);
		}

		public void Format(System.Xml.XmlElement x1, System.ComponentModel.PropertyDescriptor property, object c)
		{
			object ob = property.GetValue(c);
			if(ob != null)
			{
				XmlElement xe1 = null;
				try
				{
					xe1 = x1.OwnerDocument.CreateElement("TabIndex");
					xe1.InnerText = ob.ToString();
					x1.AppendChild(xe1);
				}
				catch{}
			}
		}
		#endregion
	}
}
