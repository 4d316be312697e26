using System;
using System.Windows.Forms;
using System.Xml;

namespace RalreRix.QControls.PropertyFormatter {
	/// <summary>
	/// Summary description for PaddingFormatter.
	/// </summary>
	public class PaddingFormatter : IPropertyFormatter {
	
	
		public PaddingFormatter() {
		}

		/// <summary>
		/// Extracts the top, left, bottom, and right paddings from the XML
		/// And sets those values into the property
		/// </summary>
		public void Parse(System.Xml.XmlNode xn, System.ComponentModel.PropertyDescriptor property, object c) {
		
			Padding padding;

			// Starts all zero. Sides absent from the XML stay 0, and with no Padding node at all
			// the property is set to all zero.
			padding = new Padding();
			// A side with non-integer text throws before the value is set, so the property keeps
			// its old padding, including any sides already read.
			try {
			
				XmlNode node = xn.SelectSingleNode("Padding");
				if (node != null)
				{
					XmlNode bLeft = node.SelectSingleNode("Left");
					if (bLeft != null)
						padding.Left = Convert.ToInt32(bLeft.InnerText);

					XmlNode bTop = node.SelectSingleNode("Top");
					if (bTop != null)
						padding.Top = Convert.ToInt32(bTop.InnerText);

					XmlNode bRight = node.SelectSingleNode("Right");
					if (bRight != null)
						padding.Right = Convert.ToInt32(bRight.InnerText);

					XmlNode bBottom = node.SelectSingleNode("Bottom");
					if (bBottom != null)
						padding.Bottom = Convert.ToInt32(bBottom.InnerText);
				}
				// Sets back into the property
				property.SetValue(c, padding);


			}
			catch {
			}
			
		}


		public void Format(System.Xml.XmlElement x1, System.ComponentModel.PropertyDescriptor property, object c) {
		
			// Get the property padding values attached to this object.
			object o = property.GetValue(c);
			// The property must hold a Padding, or the cast throws.
			Padding p = (Padding)(o);
			//
			// Create a new parent element
			//
			if ((p.Horizontal+p.Vertical) != 0)
			{
				// Reached only when Horizontal plus Vertical is non-zero. An all-zero padding
				// writes nothing, and Parse reads that back as all zero.
				XmlElement xe = x1.OwnerDocument.CreateElement("Padding"); 
				x1.AppendChild(xe);
				//
				// Create the left, top, right, and bottom child elements
				//
				XmlElement xeLeft = x1.OwnerDocument.CreateElement("Left");
				xe.AppendChild(xeLeft);
				XmlElement xeTop = x1.OwnerDocument.CreateElement("Top");
				xe.AppendChild(xeTop);
				XmlElement xeRight = x1.OwnerDocument.CreateElement("Right");
				xe.AppendChild(xeRight);
				XmlElement xeBottom = x1.OwnerDocument.CreateElement("Bottom");
				xe.AppendChild(xeBottom);

				//
				// Set values into child elements
				//
				xeLeft.InnerText = p.Left.ToString();
				xeTop.InnerText = p.Top.ToString();
				xeRight.InnerText = p.Right.ToString();
				xeBottom.InnerText = p.Bottom.ToString();
			}
			
		}

	}
}
