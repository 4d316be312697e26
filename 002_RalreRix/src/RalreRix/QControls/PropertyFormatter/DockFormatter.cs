/*
 * Reads and writes a control's Dock property as a Dock child element of its XML node.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;


namespace RalreRix.QControls.PropertyFormatter
{
	/// <summary>
	/// Zusammenfassung für DockFormatter.
	/// </summary>
	public class DockFormatter : IPropertyFormatter
	{
		public DockFormatter()
		{
		}

		#region IPropertyFormatter Member

		public void Parse(XmlNode xn, PropertyDescriptor property, object c)
		{
			try
			{
				// Parsing ignores case; a missing element or an unknown name leaves the property
				// unchanged, as the exception is swallowed.
				XmlNode xDock = xn.SelectSingleNode("Dock");
				if (xDock != null)
				{
					string val = xDock.InnerXml;
					property.SetValue(c, (DockStyle)Enum.Parse(typeof(DockStyle), val, true));
				}
			}
			catch
			{}
		}

		public void Format(XmlElement x1, PropertyDescriptor property, object c)
		{
			DockStyle dock = (DockStyle)property.GetValue(c);
			// None is not written, so reading the node back leaves the property as it was.
			if (dock != DockStyle.None)
			{
				XmlElement xDock = x1.OwnerDocument.CreateElement("Dock");
				x1.AppendChild(xDock);
				xDock.InnerText = dock.ToString();
			}
		}
		#endregion
	}
}
