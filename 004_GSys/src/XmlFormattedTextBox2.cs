/*
 * Gives XML state loading and saving an entry point that works from any thread. The public methods
 * call the subclass's Exec methods directly on the UI thread, and through a blocking Invoke from
 * other threads.
 */
using System.Windows.Forms;
using GSys;

public abstract class XmlFormattedTextBox2 : CyveRio.DsgControls.ExtTextBox, IXmlFormatted
{

public XmlFormattedTextBox2() : base()
	{
	}

public virtual void StateFromXmlDoc(GXmlElement inxml)
	{
	if(InvokeRequired)
		Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc), new object[] {inxml});
	else
		ExecStateFromXmlDoc(inxml);
	}


public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
	{
	if(InvokeRequired)
		Invoke(new GXmlEFormatDlg(InvExecStateToXmlDoc), new object[] {inxml, fmt});
	else
		ExecStateToXmlDoc(inxml, fmt);
	}


protected abstract void ExecStateFromXmlDoc(GXmlElement inxml);
protected abstract void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt);

/// <summary>
/// Target of the Invoke delegate built in StateFromXmlDoc.
/// </summary>
protected void InvExecStateFromXmlDoc(GXmlElement inxml)
	{
	ExecStateFromXmlDoc(inxml);
	}


protected void InvExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
	{
	ExecStateToXmlDoc(inxml, fmt);
	}

} // End of XmlFormattedTextBox2 Class
