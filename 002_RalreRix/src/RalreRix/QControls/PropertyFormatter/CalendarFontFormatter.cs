/*
 * Reads and writes a Font property as a CalendarFont child element with Name, Size, Style and Unit
 * attributes.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;
using CyveRio.DsgControls;
using RalreRix.QDesigner;
using RalreRix.QControls.Dialog;
using System.Drawing;

namespace RalreRix.QControls.PropertyFormatter
{

	public class CalendarFontFormatter : IPropertyFormatter
	{

		public CalendarFontFormatter()
		{
		}

		#region IPropertyFormatter Members

		public void Parse(System.Xml.XmlNode xn, PropertyDescriptor property, object c)
		{						
			Font font = null;
			// A missing element or attribute, or a value that doesn't parse, throws here and is
			// swallowed, so font stays null and the property keeps its current value.
			try
			{
				XmlNode xf = xn.SelectSingleNode("CalendarFont");
				string fontname = xf.Attributes.GetNamedItem("Name").Value;
				// Size is read with the current culture's number format, the same format that
				// ToString uses in Format.
				float size = (float) Convert.ToDouble(xf.Attributes.GetNamedItem("Size").Value);
				// Style text such as "Bold, Italic" is the combined-flag form that Enum.ToString
				// writes in Format, so it parses back to both flags.
				System.Drawing.FontStyle style = (FontStyle) FontStyle.Parse(typeof(FontStyle),xf.Attributes.GetNamedItem("Style").Value,false);
				System.Drawing.GraphicsUnit unit = (GraphicsUnit) GraphicsUnit.Parse(typeof(GraphicsUnit),xf.Attributes.GetNamedItem("Unit").Value,false);

				font =new Font(fontname,size,style,unit);
			}
			catch {}
		
			if (font != null)
			{				
				property.SetValue(c, font);
			}
		}

		public void Format(XmlElement x1, PropertyDescriptor property, object c)
		{
			
			// A null value or one that isn't a Font writes nothing.
			Font font = property.GetValue(c) as Font;

			if (font!= null)
			{
				string name = font.Name.ToString();
				string size = font.Size.ToString();
				string style = font.Style.ToString();
				string unit = font.Unit.ToString();

				XmlElement xel = x1.OwnerDocument.CreateElement("CalendarFont");
				x1.AppendChild(xel);
				xel.SetAttribute("Name", name.ToString());
				xel.SetAttribute("Size", size.ToString());
				xel.SetAttribute("Style", style.ToString());
				xel.SetAttribute("Unit", unit.ToString());

			}
		}		

		#endregion		
	}
}
