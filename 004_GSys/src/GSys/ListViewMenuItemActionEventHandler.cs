using System;

namespace GSys
{
  /// <summary>
  ///  Event that will be initiate a menu action when an event is clicked for
  ///  mouse right-button event.
  /// </summary>
  public delegate void ListViewMenuItemActionEventHandler(Object sender, ListViewMenuItemActionEventArgs ea);


}; // end-namespace-GSys
