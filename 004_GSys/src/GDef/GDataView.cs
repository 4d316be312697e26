/*
 * Builds a data view from an XML element: the base class reads its own state first, then each
 * child accepted by this class's property table is parsed into a GDataTable and assigned to Table.
 * The per-class _Props table is filled from the IdProp and IdAttr enum names in the static
 * constructor, before any instance loads.
 */
namespace GDef {
   using System;
   using System.Windows.Forms;
   using System.Xml;
   using GSys;
   
   [System.Reflection.DefaultMember("Item")]
   public class GDataView : GSysDataView {
      static GXmlEnumProps _Props;
      static GDataView() {
         InitStatic();
      }
      public GDataView() {
      }
      public GDataView(GXmlElement xmle) {
         // A failure while loading leaves ok false, so the view disposes itself before the
         // exception escapes.
         bool ok = false;
         try {
            if (xmle != null) {
               ExecStateFromXmlDoc(xmle);
            }
            ok = true;
         }
         finally {
            if (!ok) {
               this.Dispose(true);
            }
         }
      }

      public override void StateFromXmlDoc(GXmlElement inxml) {
                  ExecStateFromXmlDoc(inxml);
               }
               public override void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt) {
                  ExecStateToXmlDoc(inxml, fmt);
               }
               protected override void ExecStateFromXmlDoc(GXmlElement inxml) { 
                  base.ExecStateFromXmlDoc(inxml);
                  uint k;
                  int i = inxml == null? 0: inxml.Childs;
                  // Children are numbered from 1 up to Childs, and every qualifying child replaces
                  // Table, so the last one wins.
                  if (1u <= i) { for (k = 1u; k <= i; k++) {
                     XmlElement xe = inxml.NthXmlEle(k);
                     GXmlElement x = null;
                     if (xe != null) { x = new GXmlElement(xe); }
                     if (_Props.GetXmlProp(x) == 0) {
                        GDataTable tbl = new GDataTable(x);
                        this.Table = tbl;
                     }
                  } }
               }
               protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt) { 
                  base.ExecStateToXmlDoc(inxml, fmt);
               }

      enum IdProp {
         PIdDataTable,
      }
      enum IdAttr {
         AIdNoOp,
      }
      static void InitStatic() {
         _Props = new GXmlEnumProps();
         _Props.Props = Enum.GetNames(typeof(IdProp));
         _Props.Attrs = Enum.GetNames(typeof(IdAttr));
      }
      
   } // class: GDataView
} // module: GDef
