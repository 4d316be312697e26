/*
 * Provides property formatters that move single control properties between XML and a
 * PropertyDescriptor. Parse reads a child node of xn and sets the value on component c, while
 * Format appends a child element to x1. Each formatter handles one kind of value: string arrays,
 * alignment enums, a save-box flag, process instruction commands, a date picker format or a
 * boolean flag. In most Parse methods, a missing node or unreadable value ends in an empty catch
 * and leaves the property unchanged.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using System.Xml;
using CyveRio.DsgControls;

namespace RalreRix.QControls.PropertyFormatter
{
	public class XmlStringArrFormatter : IPropertyFormatter
	{
		private string xmlNodeName;

		public XmlStringArrFormatter(string t){xmlNodeName = t;}
		public void Parse(XmlNode xn, PropertyDescriptor property, object c)
		{
			try
			{
				StringCollection strSc = new StringCollection();
				XmlNode node = xn.SelectSingleNode(xmlNodeName);
				// A missing node throws here and ends in the catch. A node with no children leaves
				// the property untouched, while one with only non-Item children sets an empty
				// array.
				if (node.ChildNodes.Count > 0)
				{
					string str;
					foreach (XmlNode n in node.ChildNodes)
					{
						if (n.Name == "Item")
						{
							// Format writes with InnerText, so the value is read back with
							// InnerText to undo the escaping.
							str = n.InnerText;
							strSc.Add(str);
						}
					}
					string[] strArr = new string[strSc.Count];
					strSc.CopyTo(strArr, 0);
					property.SetValue(c, strArr);
				}
			}
			catch(Exception)
			{}
		}
		public void Format(XmlElement x1, PropertyDescriptor property, object c)
		{
			object ov = property.GetValue(c);
			if (ov != null)
			{
				StringCollection strSc = new StringCollection();
				string[] strArr = ov as string[];
				// Item order follows array order; nothing is written for an empty array.
				foreach (string s in strArr)
				{
					strSc.Add(s);
				}
				if (strSc != null && strSc.Count > 0)
				{
					XmlElement node = x1.OwnerDocument.CreateElement(xmlNodeName);
					x1.AppendChild(node);
					
					foreach (string str in strSc)
					{
						XmlElement n = node.OwnerDocument.CreateElement("Item");
						node.AppendChild(n);
						n.InnerText = str;
					}
				}
			}
		}
	}

	public class TextAlignFormatter : IPropertyFormatter
	{
		private string xmlNodeName;

		public TextAlignFormatter(string t)
		{ xmlNodeName = t; }

		public void Parse(XmlNode xn, PropertyDescriptor property, object c)
		{
			XmlNode node = xn.SelectSingleNode(xmlNodeName);
			if (node != null)
			{
				string str = node.InnerXml;
				// The CLR property with the same name as the node picks the enum type; e.g.
				// "middlecenter" parses case-insensitively to ContentAlignment.MiddleCenter for a
				// ContentAlignment property. Any other property type is left unset.
				PropertyInfo pi = c.GetType().GetProperty(xmlNodeName);
				if (pi.PropertyType == typeof(System.Drawing.ContentAlignment))
					property.SetValue(c, (System.Drawing.ContentAlignment)Enum.Parse(typeof(System.Drawing.ContentAlignment), str, true));
				else if (pi.PropertyType == typeof(System.Windows.Forms.HorizontalAlignment))
					property.SetValue(c, (System.Windows.Forms.HorizontalAlignment)Enum.Parse(typeof(System.Windows.Forms.HorizontalAlignment), str, true));
			}
		}
		public void Format(XmlElement x1, PropertyDescriptor property, object c)
		{
			object va = property.GetValue(c);
			XmlElement node = x1.OwnerDocument.CreateElement(xmlNodeName);
			x1.AppendChild(node);
			// Writes the enum member name, which Parse reads back.
			node.InnerText = va.ToString();
		}
	}

	public class SaveBoxFormatter : IPropertyFormatter
	{
		public SaveBoxFormatter()
		{}
		public void Parse(XmlNode xn, PropertyDescriptor property, object c)
		{
			string SaveBoxValue = null;
			try
			{
				XmlNode SaveBoxNode = xn.SelectSingleNode("SaveBox");
				if (SaveBoxNode != null)
				{
					SaveBoxValue = SaveBoxNode.InnerXml;
					bool SaveBoxStyle = Util.GetBoolQ(SaveBoxValue, false);
					// Only a true value changes the style; false or an absent node leaves
					// DialogStyle as it is. The cast throws for any other control type, which the
					// catch absorbs.
					if (SaveBoxStyle)
					{
						QControls.Dialog.FileNameBox fnb = (QControls.Dialog.FileNameBox)c;
						if (fnb != null)
							fnb.DialogStyle = CyveRio.DsgControls.FileDialogStyle.SaveBox;
					}
				}
			}
			catch {}
		}
		public void Format(XmlElement x1, PropertyDescriptor property, object c)
		{}
	}

	public class ProcInstFormatter : IPropertyFormatter
	{
		public ProcInstFormatter()
		{}
		public void Parse(XmlNode xn, PropertyDescriptor property, object c)
		{
			try
			{
				StringCollection strSc = new StringCollection();
				XmlNode node = xn.SelectSingleNode("ProcInst");
				if (node != null && node.HasChildNodes)
				{
					string str;
					foreach (XmlNode n in node.ChildNodes)
					{
						if (n.Name == "Command")
						{
							// InnerXml keeps entities escaped, e.g. stored "a &lt; b" comes back
							// as "a < b". Only these three entities are undone.
							str = n.InnerXml;
							// Undoes the escaping that InnerText applies on write; &amp; is
							// replaced first, so text like "&amp;lt;" becomes "&lt;" and then "<".
							str = str.Replace("&amp;","&");
							str = str.Replace("&lt;","<");
							str = str.Replace("&gt;",">");
							strSc.Add(str);
						}
					}
					// Commands keep document order; the property is replaced only when a ProcInst
					// node with children exists.
					property.SetValue(c, strSc);
				}
			}
			catch{}
		}
		public void Format(XmlElement x1, PropertyDescriptor property, object c)
		{
			if (property.GetValue(c) != null)
			{
				StringCollection strSc = (StringCollection)property.GetValue(c);
				if (strSc != null && strSc.Count > 0)
				{
					XmlElement node = x1.OwnerDocument.CreateElement("ProcInst");
					x1.AppendChild(node);
					foreach (string str in strSc)
					{
						XmlElement n = node.OwnerDocument.CreateElement("Command");
						node.AppendChild(n);
						n.InnerText = str;
					}
				}
			}
		}
	}

	public class DateTimePickerFormatFormatter : IPropertyFormatter
	{
		public DateTimePickerFormatFormatter()
		{}
		public void Parse(XmlNode xn, PropertyDescriptor property, object c)
		{
			try
			{
				XmlNode dtpFormatNode = xn.SelectSingleNode("Format");
				string dtpFormat = dtpFormatNode.InnerXml;
				// Member names match case-insensitively; an unknown name or missing node is caught
				// and the property keeps its value.
				property.SetValue(c, (System.Windows.Forms.DateTimePickerFormat)Enum.Parse(typeof(System.Windows.Forms.DateTimePickerFormat), dtpFormat, true));
			}
			catch{}
		}
		public void Format(XmlElement x1, PropertyDescriptor property, object c)
		{
			System.Windows.Forms.DateTimePickerFormat val = (System.Windows.Forms.DateTimePickerFormat)property.GetValue(c);
			XmlElement node = x1.OwnerDocument.CreateElement("Format");
			x1.AppendChild(node);
			node.InnerText = val.ToString();
		}
	}

	public class AllowNumExprFormatter : IPropertyFormatter
	{
		public AllowNumExprFormatter()
		{}
		public void Parse(XmlNode xn, PropertyDescriptor property, object c)
		{
			string AllowNumExprValue = null;
			try
			{
				XmlNode AllowNumExprNode = xn.SelectSingleNode("AllowNumExpr");
				if (AllowNumExprNode != null)
				{
					AllowNumExprValue = AllowNumExprNode.InnerXml;
				}
			}
			catch {}
			// Runs even when the node is missing, then with a null value and default false, so the
			// property is assigned whether or not the node exists.
			property.SetValue(c, Util.GetBoolQ(AllowNumExprValue, false));
		}
		public void Format(XmlElement x1, PropertyDescriptor property, object c)
		{
			bool AllowNumExprValue = Convert.ToBoolean(property.GetValue(c));
			// False is stored by omission, which Parse then reads through its missing-node path.
			if (AllowNumExprValue)
			{
				XmlElement node = x1.OwnerDocument.CreateElement("AllowNumExpr");
				node.InnerText = AllowNumExprValue.ToString();
				x1.AppendChild(node);
			}
		}
	}

}
