/*
 * Abstract XML tree view that loads its state from XML. It first hands the element to GSysCtrl,
 * then applies the border style from child elements. It also fetches the tree's source XML named
 * by the XmlObj attribute.
 */
namespace GSys {
  public abstract class GBaseXmlTreeView : SysTreeViewBase {
    enum IdAttr {
      AIdXmlObj
    }

    enum IdProp {
      PIdBorderStyle,
    }

    protected override void ExecStateFromXmlDoc(GSys.GXmlElement inxml) {
      GSysCtrl.StateFromXmlDoc(inxml);
      // Children are numbered from 1 up to Childs inclusive; a null element skips both loops.
      for(uint i = 1; inxml != null && i <= inxml.Childs; i++) {
        System.Xml.XmlElement x = inxml.NthXmlEle(i);
        GSys.GXmlElement E = x != null ? new GSys.GXmlElement(x) : null;
        // Index 0 is PIdBorderStyle, the only entry in IdProp.
        if(_Props.GetXmlProp(E) == 0) {
          BorderStyle = GBorderStyle.Style(BorderStyle,E);
        }
      }
      for(uint j = 1; inxml != null && j <= inxml.Attrs; j++) {
        // Index 0 is AIdXmlObj. SourceXml is replaced only when the lookup finds a document.
        if(_Props.GetXmlAttr(j,inxml) == 0) {
          GSysString s = inxml.GetSAttr("XmlObj");
          GSys.GXmlElement e = Module1.GetDbsManager().GetXml(s.Value,"TreeView");
          if(e!=null) {
            SourceXml = e.XmlEle;
          }
        }
      }
    }

    protected override void ExecStateToXmlDoc(GSys.GXmlElement inxml, NumberFormat fmt) {
      GSysCtrl.StateToXmlDoc(inxml, fmt);
    }

    private static GXmlEnumProps _Props;

    static GBaseXmlTreeView() {
      InitStatic();
    }

    public GBaseXmlTreeView() {
    }

    private static void InitStatic() {
      _Props = new GXmlEnumProps();
      _Props.Attrs = System.Enum.GetNames(typeof(IdAttr));
      _Props.Props = System.Enum.GetNames(typeof(IdProp));
    }
  }
}
