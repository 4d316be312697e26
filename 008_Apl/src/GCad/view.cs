using System.Windows.Forms;
using GSys;
using Apl;
namespace GCad
{

  // delegates

  //==== ShapeSelectionHandler

  public unsafe delegate void ShapeSelectionHandler (object sender,
   TopoDS_Shape* shape, bool apn);

  //==== GroupSelectionHandler
  ///<summary>
  /// delegate to catch Group Selections
  ///</summary>
  public unsafe delegate void GroupSelectionHandler(object sender,
                OCAS.KOCGroup* group, bool apn);


  //==== GDocumentHandler
  ///<summary>
  /// delegate to catch Document Events
  ///</summary>
  public unsafe delegate void GDocumentHandler (object source, OCAS.KOCXDEDoc* doc);
  //==== GQViewEventHandler
  ///<summary>
  /// delegate to catch View Events
  ///</summary>
  public delegate void GQViewEventHandler(object sender, GQViewEventArgs ea );
}
