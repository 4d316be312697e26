/*
 * Lets XML state be read or written from any thread by marshalling the call onto the control's UI
 * thread with a synchronous Invoke.
 */
using System.Windows.Forms;


using GSys;

public abstract class XmlFormattedPictureBox
    : PictureBox, IXmlFormatted
{
    public XmlFormattedPictureBox()
    {
    }

    public virtual void StateFromXmlDoc(GXmlElement inxml)
    {
        if (InvokeRequired)
        {
            object[] parms = new object[1];
            parms[0] = inxml;

            // Invoke blocks until the UI thread has run the call, so the caller sees its effects
            // when this returns.
            this.Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc), parms);
        }
        else
        {
            ExecStateFromXmlDoc(inxml);
        }
    }

    public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
    {
        if (InvokeRequired)
        {
            object[] parms = new object[2];
            parms[0] = inxml;
            parms[1] = fmt;

            this.Invoke(new GXmlEFormatDlg(InvExecStateToXmlDoc), parms);
        }
        else
        {
            ExecStateToXmlDoc(inxml, fmt);
        }
    }

    protected void InvExecStateFromXmlDoc(GXmlElement inxml)
    {
        ExecStateFromXmlDoc(inxml);
    }

    protected void InvExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
    {
        ExecStateToXmlDoc(inxml, fmt);
    }

    /// <summary>
    /// Subclasses do the actual work here, and it always runs on the UI thread.
    /// </summary>
    protected abstract void ExecStateFromXmlDoc(GXmlElement inxml);
    protected abstract void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt);

}
