using System;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;



namespace RalreRix.QControls.PropertyFormatter {
	/// <summary>
	/// Summary description for SvgSizeFormatter.
	/// </summary>
	public class SvgSizeFormatter : IPropertyFormatter {
		/// <summary>
		/// Initializes a new instance of the <see cref="SvgSizeFormatter"/> class.
		/// Erstellt eine neue Instanz der Klasse SvgSizeFormatter.
		/// </summary>
		public SvgSizeFormatter() {
		}

		/// <summary>
		/// Read the size from an XML-Node and write it to the proberty of the objekt.
		/// Lies Breite und Höhe aus dem XML-Node und lege Sie im gegebenen Objekt ab.
		/// </summary>
		/// <param name="xn">The XmlNode that contains the size-data.</param>
		/// <param name="property">The PropertyDescriptor to use.</param>
		/// <param name="c">The object with the attribute to change.</param>
		public void Parse(XmlNode xn, PropertyDescriptor property, object c) {
			// A missing node or non-integer text leaves w or h at 0.
			System.Xml.XmlNode node = null;
			System.Xml.XmlNode width, height;
			int w=0, h=0;
			try {
				node = xn.SelectSingleNode("SvgSize"); //get the size node
				width = node.SelectSingleNode("Width"); //get the width node
				height = node.SelectSingleNode("Height"); //get the height node
				w = Convert.ToInt32(width.InnerXml); //extract and parse the width
				h = Convert.ToInt32(height.InnerXml); //extract and parse the height
			}
			catch { //This is in the case where there's no size node
			}

			// Only a positive width and height are applied. Width 40 with Height 0 leaves the
			// property unchanged.
			if(w>0 && h>0)
				property.SetValue(c, new System.Drawing.Size(w,h)); //set the size property at the object
		}

		/// <summary>
		/// Write the property of an object to an XML-Element.
		/// Schreibe das gegebene Attribut des Objektes in das gegebene XML-Element.
		/// </summary>
		/// <param name="x1">The XmlElement to write to.</param>
		/// <param name="property">The property of the object to read.</param>
		/// <param name="c">The object with the attribute to read.</param>
		public void Format(XmlElement x1, PropertyDescriptor property, object c) {
			//read the contents of the given property of the given object
			System.Drawing.Size s = (System.Drawing.Size)property.GetValue(c);
			//create a new Element
			XmlElement xe = x1.OwnerDocument.CreateElement("SvgSize"); //the size is contained in a sepparate Node called "SvgSize"
			// The property must hold a Size. The size is written as is, even 0 by 0, and Parse
			// ignores such a size when it is read back.
			XmlElement xeWidth = x1.OwnerDocument.CreateElement("Width");
			XmlElement xeHeight = x1.OwnerDocument.CreateElement("Height");

			x1.AppendChild(xe);
			xe.AppendChild(xeWidth);
			xe.AppendChild(xeHeight);
			xeWidth.InnerText = s.Width.ToString();
			xeHeight.InnerText = s.Height.ToString();
		}

	}
}
