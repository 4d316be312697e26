/*
 * Gives the numeric up-down thread-aware XML state exchange: the public methods run the abstract
 * Exec methods directly on the UI thread, and otherwise through Invoke, which waits until the call
 * has finished there.
 */
using System.Windows.Forms;
using GSys;

public abstract class XmlNumUpDownBase : NumericUpDown, IXmlFormatted
{
  protected abstract void ExecStateFromXmlDoc(GXmlElement inxml);
  protected abstract void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt);

  #region State Exchange with XmlDoc
  public virtual void StateFromXmlDoc(GXmlElement inxml)
  {
    if (InvokeRequired) Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc), new object[] { inxml }); else ExecStateFromXmlDoc(inxml);
  }

  public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
  {
    if (InvokeRequired) Invoke(new GXmlEFormatDlg(InvExecStateToXmlDoc), new object[] { inxml, fmt }); else ExecStateToXmlDoc(inxml, fmt);
  }

  /// <summary>
  /// Delegate targets for those Invoke calls.
  /// </summary>
  protected void InvExecStateFromXmlDoc(GXmlElement inxml)
  {
    ExecStateFromXmlDoc(inxml);
  }

  protected void InvExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
  {
    ExecStateToXmlDoc(inxml, fmt);
  }
  #endregion
}
