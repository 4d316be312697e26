/*
 * ComboBox base that implements IXmlFormatted by sending both state calls to the abstract Exec
 * methods, always on the control's own thread. A call from another thread is marshalled with
 * Invoke, which blocks until the UI thread has finished it. The protected Inv methods exist only
 * as delegate targets.
 */
using System.Windows.Forms;

using GSys;

//--------------------------------------------------------------------------
public abstract class XmlStateComboBox : ComboBox, IXmlFormatted
{
//
//--------------------------------------------------------------------------
	protected abstract void ExecStateFromXmlDoc(GXmlElement inxml);
	protected abstract void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt);	
//
//============================
	public XmlStateComboBox()
	{
	}
// ============================
// IXmlFormatted.
    public virtual void StateFromXmlDoc(GXmlElement inxml)
	{
		if (InvokeRequired)
		{
		object[] 	args = new object[1];
			args[0] = inxml;
            Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc), args);	   	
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
		// The argument order matches InvExecStateToXmlDoc's parameters: element first, format
		// second.
		object[] 	args = new object[2];
			args[0] = inxml;
			args[1] = fmt;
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
//----------------------------------------------------------------------------
