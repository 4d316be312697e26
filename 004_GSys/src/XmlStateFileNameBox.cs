/*
 * File name box base that meets IXmlFormatted by forwarding state reads and writes to the abstract
 * Exec methods on the control's thread. From a worker thread the call goes through Invoke and
 * waits for the UI thread to finish. The protected Inv methods are simply the targets handed to
 * Invoke.
 */
using System.Windows.Forms;
using CyveRio.DsgControls;

using GSys;

//--------------------------------------------------------------------------
public abstract class XmlStateFileNameBox : ButtonFileNameBox, IXmlFormatted
{
//
//------------------------------------
	protected abstract void ExecStateFromXmlDoc(GXmlElement inxml);
	protected abstract void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt);	
//
//============================
	public XmlStateFileNameBox()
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
		// The arguments follow InvExecStateToXmlDoc's parameter order, element then format.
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
