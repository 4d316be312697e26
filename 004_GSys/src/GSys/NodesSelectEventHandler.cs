using System;

namespace GSys
{
  /// <summary>
  ///  Event that will be triggered when the selected TreeViewNodes 
  ///  change in a listview.
  /// </summary>
  public delegate void NodesSelectEventHandler(Object sender, NodesSelectEventArgs ea);

}; // end-namespace-GSys
