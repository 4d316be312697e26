/*
 * Specializes the system grid so it can be rebuilt from an XML element and can serve as a drag
 * source and target for other grids holding the same item type. Loading runs the base attribute
 * and child parsing first, then turns a qualifying child into a GDataView that becomes the data
 * source. A mouse press with Shift held and rows selected starts a drag carrying the grid itself.
 * The drag handlers recover that grid and pass it to the base class's effect and drop logic.
 */
namespace GDef {
   using System;
   using System.Data;
   using System.ComponentModel;
   using System.Reflection;
   using System.Windows.Forms;
   using System.Xml;
   using GSys;
   
   [DefaultMember("Item")]
   public class GDataGrid : GSysDataGrid {
      static GXmlEnumProps _Props;

      static GDataGrid() {
         InitStatic();
      }
      /// <summary>
      /// If state loading throws, ok stays false and the finally block disposes the half-built
      /// control before the exception propagates; a null element yields an empty grid.
      /// </summary>
      public GDataGrid(GXmlElement xml) {
         bool ok = false;
         try {
            if (xml != null) {
               ExecStateFromXmlDoc(xml);
            }
            ok = true;
         }
         finally {
            if (!ok) {
               this.Dispose(true);
            }
         }
      }
      public GDataGrid() {
      }

      protected override void OnMouseDown(MouseEventArgs ea) {
         base.OnMouseDown(ea);
         if ((SelectedItems > 0u) && ShiftDown) {
            // The grid itself is the payload, so DragDropData can fetch it back by type GDataGrid.
            DataObject dobj = new DataObject(this);
            this.DoDragDrop(dobj, DragDropEffects.Copy|DragDropEffects.Move);
         }
      }

            protected GDataGrid DragDropData(DragEventArgs ea) {
               GDataGrid r = null;
               if (ea.Data.GetDataPresent(typeof(GDataGrid))) {
                  r = ea.Data.GetData(typeof(GDataGrid)) as GDataGrid;
                  // A source whose TypeOfItems differs counts as no data, so the handlers below
                  // set the effect to None.
                  if ((r == null) || (r.TypeOfItems != this.TypeOfItems)) {
                     r = null;
                  }
               }
               return r;
            }
            protected override void OnDragEnter(DragEventArgs ea) {
               GDataGrid dg = DragDropData(ea);
               DoOnDragEnter(ea, dg);
            }
            protected override void OnDragOver(DragEventArgs ea) {
               GDataGrid dg = DragDropData(ea);
               DoOnDragOver(ea, dg);
            }
            protected override void OnDragDrop(DragEventArgs ea) {
               GDataGrid dg = DragDropData(ea);
               DoOnDragDrop(ea, dg);
            }
            protected void OnDragLeave(DragEventArgs ea) 
            { ea.Effect = DragDropEffects.None;
         }

      enum IdProp {
         PIdDataView,
      }
      enum IdAttr {
         AIdNoOp,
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
                  if (1u <= i) { for (k = 1u; k <= i; k++) {
                     XmlElement xe = inxml.NthXmlEle(k);
                     GXmlElement x = null;
                     if (xe != null) { x = new GXmlElement(xe); }
                     // Only the first qualifying child creates the view; later ones are ignored
                     // once DataSource is set.
                     if (_Props.GetXmlProp(x) == 0) {
                        if (DataSource == null) {
                           GDataView dview = new GDataView(x);
                           this.DataSource = dview;
                        }
                     }
                  } }
               }
               protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt) { 
                  base.ExecStateToXmlDoc(inxml, fmt);
               }

      static void InitStatic() {
         _Props = new GXmlEnumProps();
         _Props.Props = Enum.GetNames(typeof(IdProp));
         _Props.Attrs = Enum.GetNames(typeof(IdAttr));
      }
      
   } // class: GDataGrid
} // module: GDef
