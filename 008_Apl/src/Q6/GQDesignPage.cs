/*
 * Design page accepting drag-and-drop from anything its base page accepts, and also from database
 * name nodes of two type ids.
 */
using System.Windows.Forms;
using GDef;
using GSys;

namespace Q6
{
    public class GQDesignPage : GDesignPage, IDragDropDestination
    {
        public GQDesignPage(string xmls): base( xmls)
        {
        }

        public override bool ValidDragDropSource( DragEventArgs ea, IDragDropSource dds)
        {
             // A null source is rejected before the base page is consulted.
             bool ok = ( dds != null );

             if (ok)
            {
                ok = base.ValidDragDropSource( ea, dds);
                if (! ok)
                {
                     // Only the first item to drop is checked; if it is not a GQDBsNameDataNode,
                     // ok stays false.
                     GQDBsNameDataNode node = dds.FirstItemToDrop as GQDBsNameDataNode;

                    if (node != null)
                    {
                         int typeId = node.QDaTyId;

                        // Only ids 65 and 58 are accepted here.
                        ok = ( typeId == 65 ) || ( typeId == 58 );
                    }
                }
            }
             return ok;
        }
    }
}
