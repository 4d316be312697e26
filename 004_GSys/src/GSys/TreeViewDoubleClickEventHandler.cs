using System;
using System.Windows.Forms;

namespace GSys
{
  /// <summary>
  ///  Event that will be triggered when a node is double-clicked
  ///  in a treeview.
  /// </summary>
  public delegate void TreeViewDoubleClickEventHandler(Object sender, TreeViewDoubleClickEventArgs ea);


}; // end-namespace-GSys
