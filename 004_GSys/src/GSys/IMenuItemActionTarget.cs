using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GSys
{
  /// <summary>
  ///  MenuItemAction ready interface.
  /// </summary>
  public interface IMenuItemActionTarget : ISysMainWindow
  {
    /// <summary>
    /// Menu owned by this target; the action handler walks the items of this menu tree.
    /// </summary>
    GSysMainMenu MainMenu
      { get; }

    /// <summary>
    ///  Recursive handler for MenuItemActions.
    ///  This is the workhorse routine of the whole menuItem action 
    ///  utility. Give it a menuItem; it recursively processes the 
    ///  menuItem tree, looking for actions, and processing all return
    ///  codes until no more actvity is generated.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    bool HandleMenuItemAction(GSysMenuItem mi,GMenuItemActionInfo ai);

    /// <summary>
    ///  Returns true if having context is appropriate for this 
    ///  target display.
    /// </summary>
    bool StillValid
      { [return: MarshalAs(UnmanagedType.U1)] get; }

    /// <summary>
    ///  Sets user context; triggers refresh of buttons and menus.
    /// </summary>
    void SetContextTlB();

    /// <summary>
    ///  Enable/check state of an action on this target.
    /// </summary>
    ActionCode this[ActionId macid]
      { get; }

  }; // end-public-interface-IMenuItemActionTarget


}; // end-namespace-GSys
