using System;

namespace GSys
{
  /// <summary>
  ///  Event that will be triggered when the selected TreeViewNode 
  ///  change in a treeview.
  /// </summary>
  public delegate void TreeViewSelectChangedEventHandler(Object sender, TreeViewSelectChangedEventArgs ea);

}; // end-namespace-GSys
