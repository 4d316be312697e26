/*
 * Saves a ScrollBars property as its enum name in a ScrollBars child element, and parses it back.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;
using CyveRio.DsgControls;

namespace RalreRix.QControls.PropertyFormatter
{

	public class ScrollBarsFormatter : IPropertyFormatter
	{

		public ScrollBarsFormatter()
		{
		}

		#region IPropertyFormatter Members

		public void Parse(System.Xml.XmlNode xn, PropertyDescriptor property, object c)
		{
			try
			{
				XmlNode xm = xn.SelectSingleNode("ScrollBars");
				if (xm != null) 
				{
					string s = xn.SelectSingleNode("ScrollBars").InnerXml;
					// Parsing ignores case, so "both" yields ScrollBars.Both; unknown text throws
					// and is swallowed.
					property.SetValue(c, (ScrollBars) Enum.Parse(typeof(ScrollBars), s, true));
				}
			}
				catch {}
		}

		public void Format(XmlElement x1, PropertyDescriptor property, object c)
		{
			ScrollBars s = (ScrollBars) property.GetValue(c);
			// None is never written, and Parse leaves the property untouched when the element is
			// absent, so None depends on the property's current value.
			if (s == ScrollBars.None) return;
			
			XmlElement xel = x1.OwnerDocument.CreateElement("ScrollBars");
			x1.AppendChild(xel);
			xel.InnerText = s.ToString();
		}		

		#endregion		
	}
}
