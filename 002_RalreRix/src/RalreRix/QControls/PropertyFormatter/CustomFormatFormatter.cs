/*
 * Reads and writes a string property as a CustomFormat child element of a given XML node.
 */
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms;
using RalreRix.QControls.Dialog;

namespace RalreRix.QControls.PropertyFormatter
{
	/// <summary>
	/// Summary description for CustomFormatFormatter.
	/// </summary>
	public class CustomFormatFormatter:IPropertyFormatter
	{
		#region Constructors

		public CustomFormatFormatter()
		{
		}

		#endregion Constructors

		#region Overrides

		#endregion Overrides

		#region Events

		#endregion Events

		#region Methods

		#endregion Methods

		#region IPropertyFormatter Members

		public void Parse(XmlNode xn, PropertyDescriptor property, object c){
			string cfVal = null;
			try{
				XmlNode cfNd = xn.SelectSingleNode("CustomFormat");
				// InnerText removes the escapes, so text such as "a&b" comes back as "a&b".
				cfVal = cfNd.InnerText;
			}
			catch{
				// do nothing
			}
			// SetValue runs even when the element is missing: SelectSingleNode then returns null,
			// the catch swallows the resulting exception and the property is set to null.
			property.SetValue(c,cfVal);
		}

		public void Format(XmlElement x1, PropertyDescriptor property, object c){
			XmlElement cfNd;

			object pv = property.GetValue(c);
			string p2 = pv as string;
			// Null, non-string and empty values write no element, so on reading back such a
			// property comes out null rather than empty.
			if (p2 != null && p2.Length > 0) {
				cfNd = x1.OwnerDocument.CreateElement("CustomFormat");
				x1.AppendChild(cfNd);
				cfNd.InnerText=p2;
			}
		}

		#endregion
	}
}
