/*
 * Reads and writes the XML state of a dash-style combo on the control's own thread. When a caller
 * is on another thread, InvokeRequired sends the call through a delegate to the InvExec methods;
 * otherwise the abstract Exec methods that subclasses implement run directly.
 */
using System.Windows.Forms;
using GSys;
using CyveRio.DsgControls;

public abstract class XmlStateComboDashStyleBase : ComboDashStyle, IXmlFormatted
  {
  public XmlStateComboDashStyleBase()
    {
    }

  protected abstract void ExecStateFromXmlDoc( GXmlElement inxml );
  protected abstract void ExecStateToXmlDoc( GXmlElement inxml, NumberFormat fmt );

  /// <summary>
  /// Invoke blocks the calling thread until the read has finished on the control's thread.
  /// </summary>
  public virtual void StateFromXmlDoc( GXmlElement inxml )
    {
    if( InvokeRequired )
      Invoke( new SimpleGXmlEDlg( InvExecStateFromXmlDoc ), new object[] { inxml } );
    else
      ExecStateFromXmlDoc( inxml );
    }
  public virtual void StateToXmlDoc( GXmlElement inxml, NumberFormat fmt )
    {
    if( InvokeRequired )
      Invoke( new GXmlEFormatDlg( InvExecStateToXmlDoc ), new object[] { inxml, fmt } );
    else
      ExecStateToXmlDoc( inxml, fmt );
    }

  /// <summary>
  /// These wrappers exist only as delegate targets for Invoke and forward to the abstract methods.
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
