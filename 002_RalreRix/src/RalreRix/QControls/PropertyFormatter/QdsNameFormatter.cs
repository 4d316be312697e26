using System.Xml;
using System.ComponentModel;

namespace RalreRix.QControls.PropertyFormatter
{
	/// <summary>
	/// Maps a QdsName attribute on an XML element to and from a string property.
	/// </summary>
	public class QdsNameFormatter:IPropertyFormatter
	{
        public QdsNameFormatter()
    {
    }

      /// <summary>
      /// The attribute value is used when present; if the attribute is missing, or reading the
      /// attributes throws, the element's own name is stored instead, so Parse always sets the
      /// property.
      /// </summary>
      public void Parse(XmlNode xn,PropertyDescriptor property,object c)
        {
          string n=null;

          try
            {
            if (xn.Attributes!=null)
                {
                  XmlNode a = xn.Attributes.GetNamedItem("QdsName");  
                  if(a!=null)
                    {
                      n=a.Value;
                    }
              }
            }
          catch
            {}

          if(n==null)
            {
              n=xn.Name;
            }

          property.SetValue(c,n);
        }

      public void Format(XmlElement x1,PropertyDescriptor property,object c)
        {
          object ov = property.GetValue(c);
          
          string stype=ov as string;
        
          // Short names are not written: "Item" (4 characters) adds no attribute, while "Items"
          // (5) does; a non-string value is also skipped.
          if(stype!=null&&stype.Length>4)
            {
              x1.SetAttribute("QdsName",ov.ToString());
            }
        }
    }
}
