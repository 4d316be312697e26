/*
 * Label text box whose public calls to read and write XML state move onto the control's UI thread
 * when needed. Both paths then run the abstract Exec methods that subclasses implement.
 */
using System.Windows.Forms;
using CyveRio.DsgControls;
using GSys;


public abstract class XmlFormattedLabelTextBox : LabelTextBox, IXmlFormatted
{
	protected abstract void ExecStateFromXmlDoc(GXmlElement inxml) ;

	protected abstract void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt) ;

	public XmlFormattedLabelTextBox()
	{
	}

	public virtual void StateFromXmlDoc(GXmlElement inxml)
	{
		// Invoke waits until the UI thread has run the delegate, so the state has been fully read
		// when this method returns.
		if (this.InvokeRequired)
			this.Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc), new object[] {inxml});
		else
			ExecStateFromXmlDoc(inxml);
	}

	public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
	{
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
