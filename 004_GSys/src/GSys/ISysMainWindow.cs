using System.Windows.Forms;

namespace GSys
{
  /// <summary>
  ///  An interface for sysmainwindowlinking.
  /// </summary>
  public interface ISysMainWindow
  {
    /// <summary>
    /// Main window this object is linked to; targets reach their owning window through this
    /// property.
    /// </summary>
    GSysMainWindow SysMainWnd
      { get; }

  }; // end-public-interface-ISysMainWindow


}; // end-namespace-GSys
