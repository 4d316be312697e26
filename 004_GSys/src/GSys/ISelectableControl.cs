using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GSys
{
  /// <summary>
  ///  Interface to implement selectable controls.
  /// </summary>
  public interface ISelectableControl
  {
    /// <summary>
    ///  Returns true if this guy is being shown on its page.
    /// </summary>
    bool IsSelectedPage
      { [return:MarshalAs(UnmanagedType.U1)] get;}

    /// <summary>
    ///  Returns true if this guy is 'toppage' on windows manager.
    /// </summary>
    bool IsTopPage
      { [return: MarshalAs(UnmanagedType.U1)] get; }

    /// <summary>
    ///  Returns true if this guy is excluded from list by either
    ///  settings or surrounding page.
    /// </summary>
    bool IsHidden
      { [return: MarshalAs(UnmanagedType.U1)] get; }

    /// <summary>
    ///  Force pagemaker to make this guy the selected option.
    /// </summary>
    void MakeFocusPage();

    /// <summary>
    ///  Force pagemaker to make this guy the topmost option,
    ///  i.e., use this button to force guy forward
    /// </summary>
    void MakeTopPage();

    /// <summary>
    ///  Force pagemaker to drop this guy from the list of controls.
    ///  Hidden controls are still shown on the visiblelist, but not on 
    ///  the selectionlist
    /// </summary>
    void HidePage();

  }; // end-public-interface-ISelectableControl


}; // end-namespace-GSys
