/*
 * Abstract tab page that hands XML state reading and writing to its GSysCtrl. It keeps a
 * property-name table built once from IdProp.
 */
namespace GSys {
  public abstract class GBaseTabPage : SysTabPageBase {
    enum IdProp {
      PIdReadOnly,
    }

    protected override void ExecStateFromXmlDoc(GSys.GXmlElement inxml) {
      GSysCtrl.StateFromXmlDoc(inxml);
    }

    protected override void ExecStateToXmlDoc(GSys.GXmlElement inxml, NumberFormat fmt) {
      GSysCtrl.StateToXmlDoc(inxml, fmt);
    }

    private static GXmlEnumProps _Props;

    static GBaseTabPage() {
      InitStatic();
    }

    public GBaseTabPage() {
    }

    private static void InitStatic() {
      _Props = new GXmlEnumProps();
      // Names are taken in declaration order, so index 0 is PIdReadOnly.
      _Props.Props = System.Enum.GetNames(typeof(IdProp));
    }
  }
}
