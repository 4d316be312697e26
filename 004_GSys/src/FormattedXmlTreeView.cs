/*
 * Abstract tree view that reads and writes its state from XML. The public entry points marshal
 * calls made from other threads onto the control's thread before running the derived class's Exec
 * methods.
 */
using System.Windows.Forms;
using GSys;

public abstract class FormattedXmlTreeView : CyveRio.DsgControls.XmlTreeView, GSys.IXmlFormatted {
  protected abstract void ExecStateFromXmlDoc(GSys.GXmlElement inxml);
  protected abstract void ExecStateToXmlDoc(GSys.GXmlElement inxml, NumberFormat fmt);

  public FormattedXmlTreeView() {
  }

  public virtual void StateFromXmlDoc(GSys.GXmlElement inxml) {
    if (InvokeRequired) {
      // Invoke blocks until the delegate has run on the UI thread.
      Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc), inxml);
    }
    else {
      ExecStateFromXmlDoc(inxml);
    }
  }

  public virtual void StateToXmlDoc(GSys.GXmlElement inxml, NumberFormat fmt) {
    if (InvokeRequired) {
      Invoke(new GXmlEFormatDlg(InvExecStateToXmlDoc), inxml, fmt);
    }
    else {
      ExecStateToXmlDoc(inxml, fmt);
    }
  }

  /// <summary>
  /// These wrappers are the delegate targets used by Invoke.
  /// </summary>
  protected void InvExecStateFromXmlDoc(GSys.GXmlElement inxml) {
    ExecStateFromXmlDoc(inxml);
  }

  protected void InvExecStateToXmlDoc(GSys.GXmlElement inxml, NumberFormat fmt) {
    ExecStateToXmlDoc(inxml, fmt);
  }
}
