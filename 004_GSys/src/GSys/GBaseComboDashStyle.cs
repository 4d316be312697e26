/*
 * Builds a static name table from the IdProp and IdAttr enums in the type initializer. It reads
 * and writes XML state by passing the element straight to the shared GSysControl that GSysCtrl
 * returns.
 */
using System;
using System.Windows.Forms;
using CyveRio.DsgControls;

namespace GSys
  {
  public abstract partial class GBaseComboDashStyle : ActionDashStyleBase
    {
      private enum IdAttr { AIdNoOp }
    private static GXmlEnumProps _Props;

    static GBaseComboDashStyle()
      {
      InitStatic();
      }

    public GBaseComboDashStyle()
      {
      }

    /// <summary>
    /// Mirror of ExecStateToXmlDoc: the shared control state is read.
    /// </summary>
    protected override void ExecStateFromXmlDoc(GXmlElement inxml)
    {
        GSysCtrl.StateFromXmlDoc(inxml);
    }
    /// <summary>
    /// Writing goes to GSysCtrl with the caller's number format, so GSysCtrl must be set before
    /// state is saved.
    /// </summary>
    protected override void ExecStateToXmlDoc( GXmlElement inxml, NumberFormat fmt )
      {
      this.GSysCtrl.StateToXmlDoc( inxml, fmt );
      }

    /// <summary>
    /// Enum.GetNames returns the declared names in value order, so Props becomes the single name
    /// PIdMaxDropDownItems and Attrs becomes AIdNoOp.
    /// </summary>
    private static void InitStatic()
      {
      _Props = new GXmlEnumProps();
      _Props.Props = Enum.GetNames( typeof( IdProp ) );
      _Props.Attrs = Enum.GetNames( typeof( IdAttr ) );
      }

    private enum IdProp
      {
      PIdMaxDropDownItems = 0
      }
    }
  }
