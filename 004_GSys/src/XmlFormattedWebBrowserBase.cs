/*
 * Routes XML state reads and writes onto the control's UI thread. StateFromXmlDoc and
 * StateToXmlDoc check InvokeRequired. From another thread they Invoke an Inv* wrapper, blocking
 * until it finishes; on the UI thread they call the abstract Exec* methods directly. Subclasses
 * implement only the Exec* pair.
 */
using GSys;

public abstract class XmlFormattedWebBrowserBase : CyveRio.DsgControls.WebBrowser, IXmlFormatted
{
    protected abstract void ExecStateFromXmlDoc(GXmlElement inxml);

    protected abstract void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt);

    public virtual void StateFromXmlDoc(GXmlElement inxml)
    {
        if (base.InvokeRequired)
        {
            // The argument array must match the delegate's parameter list in count and order.
            object[] args = new object[1] { inxml };
            Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc), args);
        }
        else
        {
            ExecStateFromXmlDoc(inxml);
        }
    }

    public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
    {
        if (base.InvokeRequired)
        {
            // The element goes first and the format second, matching InvExecStateToXmlDoc's
            // parameters.
            object[] args = new object[2] { inxml, fmt };
            Invoke(new GXmlEFormatDlg(InvExecStateToXmlDoc), args);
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
}
