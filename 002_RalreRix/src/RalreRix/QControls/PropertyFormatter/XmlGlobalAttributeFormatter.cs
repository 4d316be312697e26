/*
 * Maps one property to one XML attribute whose name is given at construction. Parse reads that
 * attribute and writes it into the object through its PropertyDescriptor, and Format writes the
 * property's string form back.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms;

using CyveRio.DsgControls;

namespace RalreRix.QControls.PropertyFormatter
{
	/// <summary>
	/// Summary description for XmlGlobalAttributeFormatter.
	/// </summary>
	public class XmlGlobalAttributeFormatter : IPropertyFormatter
	{
		private string  xmlAttrName;
		
		public XmlGlobalAttributeFormatter(string  t)
		{
			xmlAttrName = t;
		}

		#region IPropertyFormatter Members

		public void Parse(XmlNode xn, PropertyDescriptor property, object c)
		{
			string vT = null;
			Type pT = property.PropertyType;
			try
			{
                XmlElement xe = (XmlElement )xn;
				if(xe != null)
				{
					// A missing attribute makes GetNamedItem return null, so .Value throws and the
					// empty catch leaves the property unchanged; number strings Convert rejects
					// are swallowed the same way.
					vT = xe.Attributes.GetNamedItem(xmlAttrName).Value;

					if(vT != null)
					{
						if(pT == typeof(System.Int32))
						{
									
							int  v =Convert.ToInt32(vT);
							property.SetValue(c,v );
						}
						// Only Int32, Double and String properties are set; other property types
						// are skipped silently.
						if(pT == typeof(System.Double))
						{
									
							double  v = Convert.ToDouble(vT);
							property.SetValue(c,v);
						}
						else if (pT== typeof(System.String))
						{
							property.SetValue(c, vT);
						}
					
					}
				}
			}
			catch
			{
			}
		}

		public void Format(XmlElement x1, PropertyDescriptor property, object c)
		{
			object o =property.GetValue(c);
			if(o != null)
			{
				try
				{
					x1.SetAttribute(xmlAttrName,o.ToString());
				}
				catch
				{
				}
			}
		}

		#endregion
	}
}
