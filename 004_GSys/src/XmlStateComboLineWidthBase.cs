/*
 * Gives a line-width combo the same thread-safe XML state handling. Calls made from other threads
 * are marshalled with Invoke to the control's thread, where the subclass's ExecStateFromXmlDoc or
 * ExecStateToXmlDoc does the work; calls made on that thread run it directly.
 */
using System.Windows.Forms;
using GSys;
using CyveRio.DsgControls;

public abstract class XmlStateComboLineWidthBase : ComboLineWidth, IXmlFormatted
  {
  public XmlStateComboLineWidthBase()
    {
    }

  protected abstract void ExecStateFromXmlDoc( GXmlElement inxml );
  protected abstract void ExecStateToXmlDoc( GXmlElement inxml, NumberFormat fmt );

  public virtual void StateFromXmlDoc( GXmlElement inxml )
    {
    if( InvokeRequired )
      Invoke( new SimpleGXmlEDlg( InvExecStateFromXmlDoc ), new object[] { inxml } );
    else
      ExecStateFromXmlDoc( inxml );
    }
  /// <summary>
  /// The element and format are packed into an object array for Invoke, which waits for the write
  /// to finish.
  /// </summary>
  public virtual void StateToXmlDoc( GXmlElement inxml, NumberFormat fmt )
    {
    if( InvokeRequired )
      Invoke( new GXmlEFormatDlg( InvExecStateToXmlDoc ), new object[] { inxml, fmt } );
    else
      ExecStateToXmlDoc( inxml, fmt );
    }

  /// <summary>
  /// These wrappers are delegate targets for the Invoke path and only forward to the abstract
  /// methods.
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
