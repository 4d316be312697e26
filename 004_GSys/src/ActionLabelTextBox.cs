/*
 * Label text box that holds an action id and a text-to-show string, offers static modifier-key
 * checks, and forwards main-window, help and creation calls to the GSysControl returned by the
 * abstract GSysCtrl. SetText adds thread marshalling. A caller on any thread passes a string,
 * which is moved onto the control's UI thread if needed. The virtual ExecSetText then applies it,
 * so subclasses can change how text is set.
 */
using System.Windows.Forms;
using CyveRio.DsgControls;
using GSys;


public abstract class ActionLabelTextBox : XmlFormattedLabelTextBox, IActionId, IGSysControl
{
	ActionId _ActionId;
	
	string _TextToShow;
	
	public abstract GSysControl GSysCtrl { get; set; }
	
	public ActionLabelTextBox()
	{
	}
	
	public virtual ActionId ActionId
	{
		get {return _ActionId;}
		set {_ActionId = value;}
	}
	
	public string TextToShow
	{
		get {return _TextToShow;}
		set {_TextToShow = value;}
	}
	
	public static bool AltDown
	{
		get {return ((int)ModifierKeys & ((int)Keys.Alt)) != 0;}
	}
	
	public static bool CtrlDown
	{
		get {return ((int)ModifierKeys & ((int)Keys.Control)) != 0;}
	}
	
	public static bool ShiftDown
	{
		get {return ((int)ModifierKeys & ((int)Keys.Shift)) != 0;}
	}
	
	public static bool NoModifiers
	{
		get {return ModifierKeys == Keys.None;}
	}
	
	public virtual bool CanInclude
	{
		get {return false;}
	}
	
	public virtual GSysMainWindow SysMainWnd
	{
		get {return GSysCtrl.SysMainWnd;}
	}
	
	public virtual Control BaseCtrl
	{
		get {return GSysCtrl.BaseCtrl;}
	}
	
	public virtual string HelpUrl
	{
		get {return GSysCtrl.HelpUrl;}
	}
	
	public virtual string HelpKwd
	{
		get {return GSysCtrl.HelpKwd;}
	}
	
	public virtual bool ShowHelpForControl()
	{
		return GSysCtrl.ShowHelpForControl();
	}
	
	public virtual IGSysControl FindParentSysControl(Control inctr)
	{
		GSysControl s = GSysCtrl;
		return GSysControl.FindParentSysControl(inctr);
	}
	
	public virtual string FindHelpFileUrl()
	{
		return GSysCtrl.FindHelpFileUrl();
	}
	
	public virtual string FindHelpKwd()
	{
		return GSysCtrl.FindHelpKwd();
	}
	
	protected override void OnCreateControl()
	{
		GSysCtrl.SetCreated();
	}
	
	protected virtual void ExecSetText(string s)
	{
		Text = s;
	}
	
	public void SetText(string s)
	{
		// InvokeRequired is true when the caller is not on the thread that owns the control's
		// handle. Invoke blocks until the delegate has run on that thread, because WinForms
		// controls must only be touched from there.
		if (this.InvokeRequired)
			this.Invoke(new SimpleStringDlg(InvExecSetText), new object[] {s});
		else
			InvExecSetText(s);
	}
	
	protected void InvExecSetText(string s)
	{
		ExecSetText(s);
	}
}
