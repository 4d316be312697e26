/*
 * Restores this control's state from an XML element. GSysCtrl reads the element first. Then each
 * child element that matches property index 0 updates BorderStyle. An attribute that matches index
 * 0 names an XML object, which is fetched from the database manager under "TreeView" and becomes
 * SourceXml. Saving state only delegates to GSysCtrl. The static _Props maps the enum names to
 * indexes once.
 */
using System;
using System.Windows.Forms;
using System.Xml;

using CyveRio;
using GSys;


namespace GSys
   {
  public abstract class  GBaseXmlEditControl :SysControlBase3
  {

      private static GXmlEnumProps _Props;
      private enum IdProp
      {
      PIdBorderStyle=0,
      }
      private enum IdAttr
      {
      AIdXmlObj=0
      }

      static GBaseXmlEditControl() {InitStatic();}

      public GBaseXmlEditControl() {}

      protected override void ExecStateFromXmlDoc(GXmlElement inxml)
      {
      GSysCtrl.StateFromXmlDoc(inxml);
      GXmlElement sXml=null;
      // A null element gives zero children, so the loop is skipped.
      int n=inxml==null ? 0 : inxml.Childs;

      // Children and attributes are addressed from 1 up to the count.
      for(uint i=1;i<=n;i++)
           {
           XmlElement xmle=inxml.NthXmlEle(i);
           GXmlElement child=null;
           if(xmle!=null) child=new GXmlElement(xmle);
           // Index 0 is PIdBorderStyle, the only property declared in IdProp.
           if (_Props.GetXmlProp(child)==0)
               BorderStyle=GBorderStyle.Style(BorderStyle,child);
           }
      n=inxml==null ? 0 : inxml.Attrs;

      for(uint i=1;i<=n;i++)
           if(_Props.GetXmlAttr(i,inxml)==0)
               {
               // The value is read by the attribute name "XmlObj", not by the loop index i.
               GSysString bd=inxml.GetSAttr("XmlObj");
               sXml=Module1.GetDbsManager().GetXml(bd.Value, "TreeView");
               // SourceXml keeps its previous value when the lookup finds nothing.
               if (sXml!=null) SourceXml=sXml.XmlEle;
               }
}

      protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
      {
      GSysCtrl.StateToXmlDoc(inxml,fmt);
      }

      private static void InitStatic()
      {
      _Props=new GXmlEnumProps();
      _Props.Attrs=Enum.GetNames(typeof(IdAttr));
      _Props.Props=Enum.GetNames(typeof(IdProp));
      }

// GBaseXmlEditControl
      }
   }
