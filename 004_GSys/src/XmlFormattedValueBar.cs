/*
 * Value bar whose public state-from-XML and state-to-XML calls are marshalled onto the UI thread
 * when made from another thread, and otherwise run directly. Both paths end in the abstract Exec
 * methods of subclasses.
 */
using System.Windows.Forms;
using CyveRio.DsgControls;
using GSys;

public abstract class XmlFormattedValueBar : ValueBar, IXmlFormatted
{
    protected abstract void ExecStateFromXmlDoc(GXmlElement inxml) ;

    protected abstract void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt) ;

    public XmlFormattedValueBar()
    {
    }

    public virtual void StateFromXmlDoc(GXmlElement inxml)
    {
        if (this.InvokeRequired)
            this.Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc), new object[] {inxml});
        else
            ExecStateFromXmlDoc(inxml);
    }

    public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
    {
        // The element and format go into an object array matching the delegate's two parameters.
        // Invoke blocks until the write has finished on the UI thread.
        if (this.InvokeRequired)
            this.Invoke(new GXmlEFormatDlg(InvExecStateToXmlDoc), new object[] {inxml, fmt});
        else
           ExecStateToXmlDoc(inxml, fmt);
    }

    protected void InvExecStateFromXmlDoc(GXmlElement inxml)
    {
        ExecStateFromXmlDoc(inxml);
    }

    protected void InvExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
    {
        ExecStateToXmlDoc(inxml, fmt);
    }
}
