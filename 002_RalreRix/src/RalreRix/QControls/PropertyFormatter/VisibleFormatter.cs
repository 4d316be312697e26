/*
 * Reads and writes a control's visibility as a child element named Visible, but writes that
 * element only when the value is not true.
 */
using System.Xml;
using System.ComponentModel;
using CyveRio.DsgControls;


namespace RalreRix.QControls.PropertyFormatter
{
	public class VisibleFormatter:IPropertyFormatter
    {
        public VisibleFormatter()
        {
        }

      public void Parse(XmlNode xn,PropertyDescriptor property,object c)
        {
          
          try
            {
              // A missing Visible child leaves the property unchanged, and any exception while
              // parsing or setting it is ignored.
              XmlNode n = xn.SelectSingleNode("Visible");
              if (n != null)
                {
                  string v=n.InnerXml;
                  // The inner XML goes to Util.GetBoolQ with true as the second argument, and the
                  // bool that comes back is stored.
                  property.SetValue(c,Util.GetBoolQ(v,true));
                }
            }
          catch
            {}
        }

      public void Format(XmlElement x1,PropertyDescriptor property,object c)
        {
          object ov = property.GetValue(c);
          string s=ov.ToString();

          // ToString of the property value is passed to Util.GetBoolQ; the element is appended
          // only when that returns false, so a visible control adds nothing to the XML.
          if(s!=null && !Util.GetBoolQ(s,true))
            {
              XmlElement xe = x1.OwnerDocument.CreateElement("Visible");
              x1.AppendChild(xe);
              xe.InnerText = s;
            }
        }
    }
}
