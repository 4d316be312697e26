using System;
using System.Windows.Forms;
using GSys;

/// <summary>
/// Routes XML state calls to the thread that owns the form's handle.
/// </summary>
public abstract class XmlFormattedForm : Form, IXmlFormatted
{
    //Public Methods and Constructors
    public XmlFormattedForm()
    {
    }
    //IXmlFormatted ////////////////////////////////////////////////////////////
    //Public Methods and Constructors

    //Set  and get  the state  of  the object  as an XML  element.
    public virtual void StateFromXmlDoc(GXmlElement inxml)
    {
        // InvokeRequired is false before the handle exists, so the call then runs on the caller's
        // thread.
        if (this.InvokeRequired)
        {
            // Invoke blocks until the UI thread has run the call, so the caller sees the state
            // already applied.
            this.Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc), new Object[] { inxml });
        }
        else
        {
            ExecStateFromXmlDoc(inxml);
        }
    }

    //Set  and get  the state  of  the object  as an XML  element.
    public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
    {
        if (this.InvokeRequired)
        {
            this.Invoke(new GXmlEFormatDlg(InvExecStateToXmlDoc), new Object[] { inxml, fmt });
        }
        else
        {
            ExecStateToXmlDoc(inxml, fmt);
        }
    }

    //  Public Protected/Private methods

    protected void InvExecStateFromXmlDoc(GXmlElement inxml)
    {
        ExecStateFromXmlDoc(inxml);
    }

    protected void InvExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
    {
        ExecStateToXmlDoc(inxml, fmt);
    }

    /// <summary>
    /// Implementations run on the UI thread when reached through the public methods.
    /// </summary>
    protected abstract void ExecStateFromXmlDoc(GXmlElement inxml);

    protected abstract void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt);
}
