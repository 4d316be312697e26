/*
 * Gives a group box thread-aware XML state loading and saving: derived classes implement the two
 * Exec methods, and callers may use the public entry points from any thread.
 */
using System.Windows.Forms;



using GSys;

using CyveRio;


/*
   TorreVia_XmlGroupBoxBase.cs
*/

public abstract class XmlGroupBoxBase : GroupBox,	IXmlFormatted
{
	protected abstract void ExecStateFromXmlDoc (GXmlElement inxml);
	protected abstract void ExecStateToXmlDoc (GXmlElement inxml, NumberFormat fmt);

	public XmlGroupBoxBase ()
	{
	}

/*--------*/
	public virtual void StateFromXmlDoc (GXmlElement inxml)
	{
		if (InvokeRequired)
		{
			Invoke (new SimpleGXmlEDlg (InvExecStateFromXmlDoc),
				new object [] { inxml });
		}
		else
	   {
	   	ExecStateFromXmlDoc (inxml);
	   }
	}

	public virtual void StateToXmlDoc (GXmlElement inxml, NumberFormat fmt)
	{
		if (InvokeRequired)
		{
			// Waits for the UI thread to finish writing into inxml before returning, so the
			// element is complete when the caller reads it.
			Invoke (new GXmlEFormatDlg (InvExecStateToXmlDoc),
				new object [] { inxml, fmt });
		}
		else
	   {
	   	ExecStateToXmlDoc (inxml, fmt);
	   }
	}

	protected void InvExecStateFromXmlDoc (GXmlElement inxml)
	{
	   ExecStateFromXmlDoc (inxml);
	}

	protected void InvExecStateToXmlDoc (GXmlElement inxml, NumberFormat fmt)
	{
	   ExecStateToXmlDoc (inxml, fmt);
	}
}
