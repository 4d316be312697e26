  /*
   * Reads and writes a FileDialogStyle property as a DialogStyle child element. Format stores the
   * enum name as text, and Parse reads it back case-insensitively.
   */
  using System;
  using System.Xml;
  using System.ComponentModel;
  using System.Drawing.Design;
  using System.Resources;
  using System.Windows.Forms;
  using System.Windows.Forms.Design;
  using CyveRio.DsgControls;

  namespace RalreRix.QControls.PropertyFormatter
  {
	  public class DialogStyleFormatter:IPropertyFormatter
	  {
      public DialogStyleFormatter() { }
      public void Parse(System.Xml.XmlNode xn,System.ComponentModel.PropertyDescriptor property,object c)
		  {
			  // Any failure here is swallowed and leaves the property unchanged. That includes a
			  // missing DialogStyle node, which makes n null, and a name that is not a
			  // FileDialogStyle member.
			  try 
			  {
		      XmlNode n = xn.SelectSingleNode("DialogStyle");
			    string rs = n.InnerXml;
			    property.SetValue(c,(FileDialogStyle)System.Enum.Parse(typeof(FileDialogStyle),rs,true));
			  }
		    catch{}
		  }
      public void Format(System.Xml.XmlElement x1,System.ComponentModel.PropertyDescriptor property,object c)
		  {
		    FileDialogStyle pv = (FileDialogStyle)property.GetValue(c);
			  XmlElement e = x1.OwnerDocument.CreateElement("DialogStyle");   
			  x1.AppendChild(e);
			  e.InnerText = pv.ToString();
		  }    
	  }
  }
