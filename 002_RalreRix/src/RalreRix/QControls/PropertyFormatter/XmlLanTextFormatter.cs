/*
 * Stores a LanguageContainer property as a child element. Parse selects the child named at
 * construction and lets a new container read it, and Format fills an existing or new child,
 * keeping it only if it ends up with text or attributes.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms;

using CyveRio.DsgControls;

namespace RalreRix.QControls.PropertyFormatter
{
	/// <summary>
	/// Summary description for XmlLanText.
	/// </summary>
	public class XmlLanTextFormatter : IPropertyFormatter
	{
		private string xmlNodeName;

		public XmlLanTextFormatter(string  t)
		{
			xmlNodeName = t;
		}
		
		#region IPropertyFormatter 成员

		public void Parse(XmlNode xn, PropertyDescriptor property, object c)
		{
			XmlNode nd = null;

			try
			{
				nd = xn.SelectSingleNode(xmlNodeName);
				LanguageContainer v = new LanguageContainer();
				v.Parse(nd);
                
				property.SetValue(c, v);
			}
			catch ( System.Exception)
			{
			}
		}

		public void Format(XmlElement xn, PropertyDescriptor property, object c)
		{
			LanguageContainer o = property.GetValue(c) as LanguageContainer ;
			if(o != null)
			{
				XmlElement nd =(XmlElement) xn.SelectSingleNode(xmlNodeName);
				if(nd == null)
				{
					nd = xn.OwnerDocument.CreateElement(xmlNodeName);
				}
				
				o.Format (nd);
				// AppendChild also moves an already present child to the end of xn.
				if(nd.InnerText.Length >0  |nd.HasAttributes)
				{
					xn.AppendChild(nd);
				}

			}
		}

		#endregion
	}
}
