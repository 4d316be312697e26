/*
 * Same thread-aware XML state exchange for a track bar: on another thread, each call is marshalled
 * through Invoke and blocks until the abstract Exec method has run on the UI thread.
 */
using System.Windows.Forms;
using GSys;

public abstract class XmlTrackBarBase : TrackBar, IXmlFormatted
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
  /// Delegate targets for the Invoke calls above.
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
