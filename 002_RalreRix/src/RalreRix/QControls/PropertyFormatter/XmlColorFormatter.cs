/*
 * Saves a Color property under an element whose name is passed to the constructor, so one class
 * can serve several color properties.
 */
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;
using CyveRio.DsgControls;

namespace RalreRix.QControls.PropertyFormatter
{
	public class XmlColorFormatter : IPropertyFormatter
	{
		private string xmlNodeName = null;

		public XmlColorFormatter(string t)
		{
			xmlNodeName = t;
		}

		#region IPropertyFormatter Members

		public void Parse(System.Xml.XmlNode xn, PropertyDescriptor property, object c)
		{
			try
			{
				XmlNode xc = xn.SelectSingleNode(xmlNodeName);
				if (xc != null) 
				{
					// The text is turned into a Color by Util.GetColor; any exception is swallowed
					// and the property keeps its value.
					property.SetValue(c, Util.GetColor(xc.InnerXml));
				}
			}
			catch {}
		}

		public void Format(XmlElement x1, PropertyDescriptor property, object c)
		{
			System.Drawing.Color col = (System.Drawing.Color) property.GetValue(c);
			string colname = Util.ColorToString(col);
			// When Util.ColorToString returns "none", no element is written, and Parse then leaves
			// the property as it is.
			if (colname == "none") return;
			
			XmlElement xel = x1.OwnerDocument.CreateElement(xmlNodeName);
			x1.AppendChild(xel);
			xel.InnerText = colname;
		}		

		#endregion		
	}
}
