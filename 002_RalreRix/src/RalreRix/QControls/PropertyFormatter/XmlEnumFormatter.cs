/*
 * Stores an enum property as the text of a child element whose name is given to the constructor.
 * Parse converts that text back into the enum type without regard to case. Format writes the
 * element unless the value's text equals an optional default.
 */
using System;
using System.Xml;
using System.ComponentModel;

namespace RalreRix.QControls.PropertyFormatter
{
	public class XmlEnumFormatter:IPropertyFormatter
    {
      private string xmlNodeName;
      private Type enumType;
      /// <summary>
      /// Stays empty when the two-argument constructor is used, and then Format writes the element
      /// for every value.
      /// </summary>
      private string defvalue="";

      public XmlEnumFormatter(string t,Type ty)
        {
         	  xmlNodeName=t;        
          	enumType=ty;
        }

      public XmlEnumFormatter(string t,Type ty,string def)
        {
          xmlNodeName=t;
          enumType=ty;
          defvalue=def;
        }

      public void Parse(XmlNode xn,PropertyDescriptor property,object c)
        {
          try
            {
              XmlNode n = xn.SelectSingleNode(xmlNodeName);
              if (n != null)
                {
                  string v=n.InnerXml;
                  // Enum.Parse with ignoreCase true accepts "none" for a member named None; text
                  // that matches no member throws, the catch discards it, and the property keeps
                  // its old value.
                  property.SetValue(c, Enum.Parse(enumType,v,true));
                }

            }
          catch(Exception)
            {}
        }

      public void Format(XmlElement x1,PropertyDescriptor property,object c)
        {
          object ov = property.GetValue(c);

          bool isDef=false;

          if(defvalue.Length>0)
            {
              string s=ov.ToString();
              // String.Compare here is case-sensitive: with a default of "None", the value None is
              // skipped, but a default written as "none" would never match it.
              isDef=String.Compare(defvalue,s)==0;
            }

          if(!isDef)
            {
              // The new element is appended after any children x1 already has.
              XmlElement xe = x1.OwnerDocument.CreateElement(xmlNodeName);
              x1.AppendChild(xe);
              xe.InnerText = ov.ToString();
            }
        }
    }
}
