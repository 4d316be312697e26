/*
 * Abstract tab control base that passes reading and writing of its XML state to its GSysCtrl and
 * keeps a static property list built from the IdProp names.
 */
#region Using directives

using System;
using System.Windows.Forms;

#endregion

namespace GSys {
  // ====================
  // GBaseTabControl
  // Base class for all concrete. formatted Tab controls
  public abstract class GBaseTabControl : SysControlBase2 {

    private static GXmlEnumProps _Props;

    private enum IdProp { PIdReadOnly };

    static GBaseTabControl() {
      InitStatic();
    }

    public GBaseTabControl() : base() { }

    protected override void ExecStateFromXmlDoc(GXmlElement inxml) {
      this.GSysCtrl.StateFromXmlDoc(inxml);
    }

    protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt) {
      this.GSysCtrl.StateToXmlDoc(inxml, fmt);
    }

    static void InitStatic() {
      _Props = new GXmlEnumProps();
      // Filled once by the static constructor; with a single IdProp member, the list holds just
      // that one name.
      _Props.Props = System.Enum.GetNames(typeof(GBaseTabControl.IdProp));
    }
  }
}
