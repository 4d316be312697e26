/*
 * Text box whose XML state load and save are delegated to derived classes. Calls from other
 * threads are forwarded to the UI thread with Invoke, which blocks the caller until the work has
 * finished there.
 */
using System.Windows.Forms;

using GSys;


public abstract class XmlFormattedTextBox : TextBox, GSys.IXmlFormatted
{
  public XmlFormattedTextBox(){}

  protected abstract void ExecStateFromXmlDoc(GXmlElement inxml);
  protected abstract void ExecStateToXmlDoc(	GXmlElement inxml, NumberFormat fmt);
  public    virtual void StateFromXmlDoc(GXmlElement inxml)
  { 
    if (this.InvokeRequired)
      this.Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc),new object[]{inxml});
    else
      ExecStateFromXmlDoc(inxml);
  }

  public    virtual void StateToXmlDoc(	GXmlElement inxml, NumberFormat fmt)
  {
    if (this.InvokeRequired)
      this.Invoke(new GXmlEFormatDlg(InvExecStateToXmlDoc),  new object[]{inxml,fmt});
    else
      ExecStateToXmlDoc(inxml, fmt);
  }

  /// <summary>
  /// These wrappers serve as delegate targets, so the protected abstract methods run on the UI
  /// thread.
  /// </summary>
  protected    void InvExecStateFromXmlDoc(GXmlElement inxml)
  {
    ExecStateFromXmlDoc(inxml);
  }


  protected void InvExecStateToXmlDoc(	GXmlElement inxml, NumberFormat fmt)
  { 
    ExecStateToXmlDoc(inxml, fmt);
  }
}
