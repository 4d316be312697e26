/*
 * Reads and writes a control's BorderStyle property as a BorderStyle child element of a given XML
 * node, using the enum member name as the text.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms;
using RalreRix.QControls.Dialog;

namespace RalreRix.QControls.PropertyFormatter
{
	public class BorderStyleFormatter:IPropertyFormatter
	{

		public BorderStyleFormatter()
		{
		}

		#region IPropertyFormatter Members

		public void Parse(XmlNode xn, PropertyDescriptor property, object c){
			try{
				XmlNode bsNode = xn.SelectSingleNode("BorderStyle");
				if (bsNode != null){
					string bs = bsNode.InnerXml;
					// Parsing ignores case. An unknown name or a failed set is swallowed by the
					// catch and leaves the property unchanged, and a missing element also leaves
					// it alone.
					property.SetValue(c,(BorderStyle)Enum.Parse(typeof(BorderStyle),bs,true));
				}
			}
			catch{
				// do nothing
   			}
		}

		public void Format(XmlElement x1, PropertyDescriptor property, object c){
			BorderStyle v = (BorderStyle)property.GetValue(c);
			XmlElement bs = x1.OwnerDocument.CreateElement("BorderStyle");
			x1.AppendChild(bs);
			bs.InnerText=v.ToString();
		}

		#endregion
	}
}
