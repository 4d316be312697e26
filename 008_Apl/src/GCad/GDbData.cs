/*
 * A tree node that carries a GCadItem and shows its name, or "<null>" when built without one; the
 * item cannot be replaced afterwards.
 */
using System.Windows.Forms ;

namespace GCad
{
  /*************************************************************************
  *                                                                       *
  *   class GDbData.                                                      *
  *                                                                       *
  *************************************************************************/
  public class GDbData : TreeNode
  {
    GCadItem		_item ;

    public GDbData (GCadItem item)
    {
      _item = item ;
      // The text is copied once, so renaming the item later does not change the node's label.
      Text = (item != null) ? item.Name : "<null>" ;
    }
    public GCadItem Item
    {
      get { return _item ; }
    }
  }
}
