/*
 * Worker whose mouse-down handler returns false, reporting every press as unhandled.
 */
namespace GCad {
  using System.Windows.Forms;

  // GVBNoOperation
  public class GVBNoOperation : GVBWorker {

    #region Constructors
    public GVBNoOperation( GQBaseViewBox cvb ) : base( cvb ) {
    }
    #endregion

    #region Public Methods
    public override bool HandleMouseDown( MouseEventArgs e ) {
      return false;
    }
    #endregion
  }
}
