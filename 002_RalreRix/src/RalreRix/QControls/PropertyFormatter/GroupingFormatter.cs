/*
 * Three property formatters copy one property of an object to and from XML through a
 * PropertyDescriptor: Parse reads the value from a node and sets it, and Format reads it and
 * writes it onto an element. SizeModeFormatter and LabelWidthFormatter use a child element, and
 * ContentFormatter uses an attribute. Parse errors are swallowed and leave the property unchanged,
 * except in ContentFormatter, whose Parse always assigns.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace RalreRix.QControls.PropertyFormatter
{
	/// <summary>
	/// Summary description for SizeModeFormatter.
	/// </summary>
    public class SizeModeFormatter : IPropertyFormatter
    {
        public SizeModeFormatter()
        {
        }

        public void Parse(XmlNode xn, PropertyDescriptor property, object c)
        {
            try
            {
                XmlNode n = xn.SelectSingleNode("SizeMode");
                string modeText = n.InnerXml;
                // Enum.Parse ignores case, so "zoom" and "Zoom" parse alike; a missing node or an
                // unknown name throws, and the exception is ignored.
                property.SetValue(c, (System.Windows.Forms.PictureBoxSizeMode)System.Enum.Parse(typeof(System.Windows.Forms.PictureBoxSizeMode), modeText, true));
            }
            catch { }
        }

        public void Format(XmlElement x1, PropertyDescriptor property, object c)
        {
            System.Windows.Forms.PictureBoxSizeMode pSizeMode =
                (System.Windows.Forms.PictureBoxSizeMode)property.GetValue(c);
            XmlElement SizeMode = x1.OwnerDocument.CreateElement("SizeMode");
            x1.AppendChild(SizeMode);
            // Writes the enum member name, which Parse reads back.
            SizeMode.InnerText = pSizeMode.ToString();
        }
    }

    public class LabelWidthFormatter : IPropertyFormatter
    {
        public LabelWidthFormatter()
        {
        }

        public void Parse(XmlNode xn, PropertyDescriptor property, object c)
        {
            try
            {
                XmlNode n = xn.SelectSingleNode("LabelWidth");
                string lblWidth = n.InnerXml;
                // Convert.ToInt32 on a string rejects fractions, so "120.5" throws and the
                // property keeps its value.
                property.SetValue(c, Convert.ToInt32(lblWidth));
            }
            catch (Exception)
            {}
        }

        public void Format(XmlElement x1, PropertyDescriptor property, object c)
        {
            object pLabelWidth = property.GetValue(c);
            if (pLabelWidth != null)
            {
                try
                {
                    // A value that does not convert throws before the element is created, so
                    // nothing is written.
                    double lWidth = Convert.ToDouble(pLabelWidth);

                    XmlElement LabelWidth = x1.OwnerDocument.CreateElement("LabelWidth");
                    x1.AppendChild(LabelWidth);
                    // Formats the number with the current culture.
                    LabelWidth.InnerText = lWidth.ToString();
                }
                catch { }
            }
        }
    }

    public class ContentFormatter : IPropertyFormatter
    {
        public ContentFormatter()
        {
        }

        public void Parse(XmlNode xn, PropertyDescriptor property, object c)
        {
            string cont = null;

            try
            {
                if (xn.Attributes != null)
                {
                    XmlNode n = xn.Attributes.GetNamedItem("Content");
                    if (n != null)
                    {
                        cont = n.Value;
                    }
                }
            }
            catch { }

            // Runs even when no attribute was found, so a missing Content attribute sets the
            // property to null.
            property.SetValue(c, cont);
        }

        public void Format(XmlElement x1, PropertyDescriptor property, object c)
        {
            object pContent = property.GetValue(c);
            string cont = pContent as string;
            // Only non-empty strings are written; null, empty or non-string values leave no
            // attribute, which Parse reads back as null.
            if (cont != null && cont.Length > 0)
            {
                x1.SetAttribute("Content", pContent.ToString());
            }
        }
    }
}
