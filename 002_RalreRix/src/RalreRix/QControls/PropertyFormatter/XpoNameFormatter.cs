/*
 * Stores the XpoName property as an attribute of the same name on the element, not as a child.
 * Format writes it only when it is non-empty, and Parse sets the property only when the attribute
 * exists.
 */
using System.Xml;
using System.ComponentModel;

namespace RalreRix.QControls.PropertyFormatter
{
	/// <summary>
	/// Summary description for XpoNameFormatter.
	/// </summary>
	public class XpoNameFormatter : IPropertyFormatter
	{
		#region constructor
		public XpoNameFormatter()
		{
		}
		#endregion
		#region IPropertyFormatter Members

		public void Parse(System.Xml.XmlNode xn, System.ComponentModel.PropertyDescriptor property, object c)
		{
			string s1 = null;
			try
			{
				if(xn.Attributes != null)
				{
					XmlNode xno = xn.Attributes.GetNamedItem("XpoName");
					if(xno != null)
					{
						s1 = xno.Value;
						property.SetValue(c,s1);
					}
				}
			}
			catch {}
		}

		public void Format(System.Xml.XmlElement x1, System.ComponentModel.PropertyDescriptor property, object c)
		{
			string s1 = property.GetValue(c) as string;
			if((s1 != null) && (s1.Length>0))
			{
				x1.SetAttribute("XpoName",s1.ToString());
			}
		}
		#endregion
	}
}
