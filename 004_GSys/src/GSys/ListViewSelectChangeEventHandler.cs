using System;

namespace GSys
{
  /// <summary>
  ///  Event that will be triggered when the selected ListViewItems 
  ///  change in a listview.
  /// </summary>
  public delegate void ListViewSelectChangeEventHandler(Object sender, ListViewSelectChangeEventArgs ea);

}; // end-namespace-GSys
