/*
 * Runs XML state reading and writing for the combo colour picker on the control's own thread. Each
 * public entry point checks InvokeRequired. From another thread it calls Invoke with a delegate to
 * an Inv wrapper, which blocks until that wrapper has run the abstract Exec method, and on the
 * owning thread it calls Exec directly. Subclasses implement only the two Exec methods.
 */
#pragma warning disable CS0108
using System.Windows.Forms;

using CyveRio.DsgControls;

using GSys;

public abstract class XmlStateComboColorPicker : ComboColorPicker, IXmlFormatted
	{
	protected abstract void ExecStateFromXmlDoc (GXmlElement inxml);

	public virtual void StateFromXmlDoc(GXmlElement inxml)
		{
		if (InvokeRequired)
				Invoke (new SimpleGXmlEDlg (InvExecStateFromXmlDoc),new object [] {inxml});
		else
				ExecStateFromXmlDoc (inxml);
		}

	/// <summary>
	/// Gives the delegate a method of matching shape to run on the UI thread.
	/// </summary>
	protected void InvExecStateFromXmlDoc (GXmlElement inxml) {
		ExecStateFromXmlDoc (inxml);
		}

	protected abstract void ExecStateToXmlDoc(GXmlElement inxml,
									NumberFormat fmt);

	public virtual void StateToXmlDoc (GXmlElement inxml,
										NumberFormat fmt)
		{
		if (InvokeRequired)
				Invoke (new GXmlEFormatDlg (InvExecStateToXmlDoc),new object [] {inxml,fmt});
		else
				ExecStateToXmlDoc (inxml,fmt);
		}

	protected void InvExecStateToXmlDoc (GXmlElement inxml,
														NumberFormat fmt) {
		ExecStateToXmlDoc (inxml, fmt);
		}
	}
#pragma warning restore CS0108
