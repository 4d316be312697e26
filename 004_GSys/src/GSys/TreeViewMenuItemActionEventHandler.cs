using System;
using System.Windows.Forms;

namespace GSys
{
  /// <summary>
  ///  Event that will be initiate a menu action when an event is clicked for
  ///  mouse right-button event.
  /// </summary>
  public delegate void TreeViewMenuItemActionEventHandler(Object sender, TreeViewMenuItemActionEventArgs ea);


}; // end-namespace-GSys
