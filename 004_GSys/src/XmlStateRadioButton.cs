/*
 * Radio button base that moves XML state loading and saving onto the thread that owns the control.
 * It uses a synchronous Invoke when needed, and otherwise calls the abstract Exec methods
 * directly.
 */
using System.Windows.Forms;
using GSys;

public abstract class XmlStateRadioButton : RadioButton, IXmlFormatted
{
    protected abstract void ExecStateFromXmlDoc( GXmlElement inxml );
    protected abstract void ExecStateToXmlDoc( GXmlElement inxml, NumberFormat fmt );

    public XmlStateRadioButton()
      : base() { }

    public virtual void StateFromXmlDoc( GXmlElement inxml )
    {
      // Invoke blocks the calling thread until ExecStateFromXmlDoc has finished on the control's
      // thread.
      if( InvokeRequired )
        Invoke( new SimpleGXmlEDlg( InvExecStateFromXmlDoc ),
            new object[] {inxml} );
      else
        ExecStateFromXmlDoc( inxml );
    }

    public virtual void StateToXmlDoc( GXmlElement inxml, NumberFormat fmt )
    {
      if( InvokeRequired )
        Invoke( new GXmlEFormatDlg( InvExecStateToXmlDoc ),
            new object[] {inxml, fmt} );
      else
        ExecStateToXmlDoc( inxml, fmt );
    }

    /// <summary>
    /// Each wrapper is a delegate target whose signature matches its delegate type.
    /// </summary>
    protected void InvExecStateFromXmlDoc( GXmlElement inxml )
    {
      ExecStateFromXmlDoc( inxml );
    }

    protected void InvExecStateToXmlDoc( GXmlElement inxml, NumberFormat fmt )
    {
      ExecStateToXmlDoc( inxml, fmt );
    }
}
// XmlStateRadioButton
