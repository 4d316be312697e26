/*
 * Abstract tab control base whose public state methods run the subclass Exec methods on the
 * control's own thread, marshalling calls made from other threads.
 */
#region Using directives

using System;
using System.Windows.Forms;
using CyveRio.DsgControls;
using GSys;

#endregion

// ===========
// Base ("pure virtual-ish") class control for all GSys TabControls 
public abstract class XmlStatefulTabControl : FlatTabControl, IXmlFormatted {
  protected abstract void ExecStateFromXmlDoc(GXmlElement inxml);
  protected abstract void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt);

  public XmlStatefulTabControl() {
  }

  public virtual void StateFromXmlDoc(GXmlElement inxml) {
    // When called from another thread, Invoke runs the wrapper on the control's thread and blocks
    // until it finishes; the argument array must match the delegate's parameters in order.
    if (this.InvokeRequired) {
      Object[] p = { inxml };
      this.Invoke(new SimpleGXmlEDlg(this.InvExecStateFromXmlDoc), p);
    }
    else {
      this.ExecStateFromXmlDoc(inxml);
    }
  }

  public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt) {
    if (this.InvokeRequired) {
      Object[] p = { inxml, fmt };
      this.Invoke(new GXmlEFormatDlg(this.InvExecStateToXmlDoc), p);
    }
    else {
      this.ExecStateToXmlDoc(inxml, fmt);
    }
  }

  protected void InvExecStateFromXmlDoc(GXmlElement inxml) {
    this.ExecStateFromXmlDoc(inxml);
  }

  protected void InvExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt) {
    this.ExecStateToXmlDoc(inxml, fmt);
  }
}
