/*
 * Reads and writes a control's Point location as a Location element with X and Y children.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Drawing;

namespace RalreRix.QControls.PropertyFormatter
{
	public class LocationFormatter : IPropertyFormatter
	{
		public LocationFormatter()
		{
		}
		
		
		public void Parse(XmlNode xn, PropertyDescriptor property, object c)
		{
			XmlNode xnn = null;
			XmlNode xnx, xny;
			int x=0, y=0;
			// Any missing node or non-integer text ends the read, and the catch leaves x and y at
			// whatever had already been converted.
			try
			{
				xnn = xn.SelectSingleNode("Location");
				xnx = xnn.SelectSingleNode("X");
				xny = xnn.SelectSingleNode("Y");
				x = Convert.ToInt32(xnx.InnerXml);
				y = Convert.ToInt32(xny.InnerXml);

			}
			catch
			{}
			// The origin is never written back, so <X>0</X><Y>0</Y> leaves the current location
			// unchanged.
			if(x!=0 || y!=0)
            {
				property.SetValue(c, new Point(x,y));
			}
		}

		public void Format(System.Xml.XmlElement x1, PropertyDescriptor property, object c)
		{
			Point p = (Point)property.GetValue(c);
			XmlElement xel = x1.OwnerDocument.CreateElement("Location");
			XmlElement xelX = x1.OwnerDocument.CreateElement("X");
			XmlElement xelY = x1.OwnerDocument.CreateElement("Y");
			x1.AppendChild(xel);
			xel.AppendChild(xelX);
			xel.AppendChild(xelY);
			xelX.InnerText = p.X.ToString();
			xelY.InnerText = p.Y.ToString();
		}	
	}
}
