/*
 * Handles XML state loading and saving and text updates on the control's UI thread, and exposes
 * help and host-window lookups delegated to a GSysCtrl object that subclasses supply.
 * StateFromXmlDoc, StateToXmlDoc and SetText check InvokeRequired. From another thread they Invoke
 * a delegate to an InvExec wrapper, which calls the overridable Exec method. On the owning thread
 * they call that method directly. Static properties test the modifier-key flags from ModifierKeys.
 */
using System.Windows.Forms;
using CyveRio.DsgControls;
using GSys;

public abstract class XmlStateTextBoxBase : MenuTextBox, IXmlFormatted
{
	protected abstract void ExecStateFromXmlDoc(GXmlElement inxml);
	protected abstract void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt);
	public XmlStateTextBoxBase()
	{
	}
	public virtual void StateFromXmlDoc(GXmlElement inxml)
	{
		// Invoke blocks until the UI thread has run the delegate, so the caller sees the state
		// fully read when this returns.
		if (InvokeRequired)
		{
			Invoke(
				new SimpleGXmlEDlg(InvExecStateFromXmlDoc),
				new object[] { inxml });
		}
		else
			ExecStateFromXmlDoc(inxml);
	}
	public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
	{
		if (InvokeRequired)
		{
			Invoke(
				new GXmlEFormatDlg(InvExecStateToXmlDoc),
				new object[] { inxml, fmt });
		}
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
public abstract class ActionControlBase3 : XmlStateTextBoxBase, IActionId, IGSysControl
{
	private ActionId _ActionId;
	private string _TextToShow;

	public abstract GSysControl GSysCtrl { get; set; }

	public ActionControlBase3()
	{
	}
	public static bool AltDown
	{
		get
		{
			// Keys.Alt is bit 18 of the Keys flags (0x40000), so shifting by 18 and masking with 1
			// tests only that flag; Control and Shift below use bits 17 and 16 the same way.
			return (((int)ModifierKeys >> 18) & 1) == 1;
		}
	}
	public static bool CtrlDown
	{
		get
		{
			return (((int)ModifierKeys >> 17) & 1) == 1;
		}
	}
	public static bool ShiftDown
	{
		get
		{
			return (((int)ModifierKeys >> 16) & 1) == 1;
		}
	}
	public static bool NoModifiers
	{
		get
		{
			return ModifierKeys == Keys.None;
		}
	}

	public virtual ActionId ActionId
	{
		get
		{
			return _ActionId;
		}
		set
		{
			_ActionId = value;
			return;
		}
	}
	public string TextToShow
	{
		get
		{
			return _TextToShow;
		}
		set
		{
			_TextToShow = value;
			return;
		}
	}
	public virtual bool CanInclude
	{
		get
		{
			return false;
		}
	}
	public virtual GSysMainWindow SysMainWnd
	{
		get
		{
			return GSysCtrl.SysMainWnd;
		}
	}
	public virtual Control BaseCtrl
	{
		get
		{
			return GSysCtrl.BaseCtrl;
		}
	}
	public virtual string HelpUrl
	{
		get
		{
			return GSysCtrl.HelpUrl;
		}
	}
	public virtual string HelpKwd
	{
		get
		{
			return GSysCtrl.HelpKwd;
		}
	}

	public virtual bool ShowHelpForControl()
	{
		return GSysCtrl.ShowHelpForControl();
	}
	/// <summary>
	/// The result comes from the static lookup on inctr, not from this control's own GSysCtrl
	/// instance.
	/// </summary>
	public virtual IGSysControl FindParentSysControl(Control inctr)
	{
		GSysControl ggs;
		IGSysControl igsc;

		ggs = GSysCtrl;
		igsc = GSysControl.FindParentSysControl(inctr);
		return igsc;
	}
	public virtual string FindHelpFileUrl()
	{
		return GSysCtrl.FindHelpFileUrl();
	}
	public virtual string FindHelpKwd()
	{
		return GSysCtrl.FindHelpKwd();
	}
	/// <summary>
	/// GSysCtrl is dereferenced here, so a subclass must have it available before the window handle
	/// is created.
	/// </summary>
	protected override void OnCreateControl()
	{
		GSysCtrl.SetCreated();
	}
	/// <summary>
	/// Override point for SetText; by the time it runs, the call has been moved onto the UI thread.
	/// </summary>
	protected virtual void ExecSetText(string s)
	{
		Text = s;
	}
	public void SetText(string s)
	{
		if (InvokeRequired)
		{
			Invoke(
				new SimpleStringDlg(InvExecSetText),
				new object[] { s });
		}
		else
			InvExecSetText(s);
	}
	protected void InvExecSetText(string s)
	{
		ExecSetText(s);
	}
}
