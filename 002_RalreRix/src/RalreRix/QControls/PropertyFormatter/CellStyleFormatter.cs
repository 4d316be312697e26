/*
 * Serializes a DataGridViewCellStyle-valued property into a child element named by the constructor
 * argument and hands each supported style member to its own formatter. The constructor maps seven
 * style property names to color, enum and font formatters. Parse and Format walk the style's
 * properties and pass on only those that have a mapped formatter. Parse builds a fresh style from
 * the element and assigns it to the grid property with the same name; Format fills a detached
 * element and attaches it only when something was written.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Xml;
using System.Collections;

namespace RalreRix.QControls.PropertyFormatter
{
	public class CellStyleFormatter : IPropertyFormatter
	{
		/// <summary>
		/// Keyed by DataGridViewCellStyle property name; members without an entry, such as Format
		/// or Padding, are neither read nor written.
		/// </summary>
		private Hashtable PropFormatters;
		private string xmlNodeName;

		public CellStyleFormatter(string t)
		{
			xmlNodeName = t;
			PropFormatters = new Hashtable();
			PropFormatters.Add("BackColor", new XmlColorFormatter("BackColor"));
			PropFormatters.Add("SelectionBackColor", new XmlColorFormatter("SelectionBackColor"));
			PropFormatters.Add("SelectionForeColor", new XmlColorFormatter("SelectionForeColor"));
			PropFormatters.Add("ForeColor", new XmlColorFormatter("ForeColor"));
            PropFormatters.Add("WrapMode", new XmlEnumFormatter("WrapMode", typeof(DataGridViewTriState), "NotSet"));
            PropFormatters.Add("Alignment", new XmlEnumFormatter("Alignment", typeof(DataGridViewContentAlignment), "NotSet"));
			PropFormatters.Add("Font", new XmlFontFormatter("Font"));
		}

		public void Parse(XmlNode xn, System.ComponentModel.PropertyDescriptor property, System.Object c){
			try {
				// Only DataGridView targets are handled; for any other object, or when the element
				// is missing, the property is left unchanged.
				DataGridView dg = c as DataGridView;
				if (dg != null) {
					XmlNode x1 = xn.SelectSingleNode(xmlNodeName);
					if (x1!=null) {
						PropertyDescriptorCollection dgpdc = TypeDescriptor.GetProperties(dg.GetType());
						foreach (PropertyDescriptor pd in dgpdc) {
							// The descriptor passed in is matched by name against the grid's own
							// descriptors, and that match is the one the value is set through.
							if (pd.Name == property.Name) {
                                // A new style is built, so values in the grid's current style are
                                // not merged into the result.
                                DataGridViewCellStyle dgc = new DataGridViewCellStyle();
								PropertyDescriptorCollection dgcpdc = TypeDescriptor.GetProperties(typeof(DataGridViewCellStyle));
								foreach (PropertyDescriptor pdc in dgcpdc) {
									object o = PropFormatters[pdc.Name];
									if (o!= null) {
										IPropertyFormatter ipf = o as IPropertyFormatter;
										ipf.Parse(x1, pdc, dgc);
									}
								}
								pd.SetValue(c, dgc);
							}
						}
					}
				}
			} catch(Exception){}
		}

		public void Format(System.Xml.XmlElement x1,System.ComponentModel.PropertyDescriptor property,System.Object c){
			object o = property.GetValue(c);
			if (o != null) {
				DataGridViewCellStyle dgcs = o as DataGridViewCellStyle;
				try {
					XmlElement xtemp = x1.OwnerDocument.CreateElement(xmlNodeName);
					PropertyDescriptorCollection dgpdc = TypeDescriptor.GetProperties(typeof(DataGridViewCellStyle));
					foreach (PropertyDescriptor pd in dgpdc) {
						object o2 = PropFormatters[pd.Name];
						if (o2!= null) {
							IPropertyFormatter ipf = o2 as IPropertyFormatter;
							ipf.Format(xtemp, pd, dgcs);
						}
					}
					// An empty element is not attached, so a style whose member formatters write
					// nothing leaves no trace in the XML.
					if (xtemp.InnerXml.Length > 0) {
						x1.AppendChild(xtemp);
					}
				} catch(Exception){}
			}
		}

	}
}
