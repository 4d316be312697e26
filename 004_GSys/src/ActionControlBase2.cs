/*
 * Value bar that holds an action id and a text-to-show string, and offers static checks of which
 * modifier keys are held. It forwards its main window, base control, help lookup and creation
 * notice to the GSysControl that each subclass returns from the abstract GSysCtrl property.
 * GSysCtrl must be set before the window, help and creation members run, because they call through
 * it without a null test.
 */
using System.Windows.Forms;
using CyveRio.DsgControls;
using GSys;


public abstract class ActionControlBase2 : XmlFormattedValueBar, IActionId, IGSysControl
{
	ActionId _ActionId;
	
	string _TextToShow;
	
	public abstract GSysControl GSysCtrl { get; set; }
	
	public ActionControlBase2()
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
		// ModifierKeys is the static Control property giving the modifier keys held now. Masking
		// it with Keys.Alt tests only that bit, so Alt held with Shift still reads true here.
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
		// Compares the whole modifier value rather than one bit, so this is true only when none of
		// Alt, Control or Shift is held.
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
	
	/// <summary>
	/// Only GSysCtrl.SetCreated runs when the control is created, because the base implementation
	/// is not called from this override.
	/// </summary>
	protected override void OnCreateControl()
	{
		GSysCtrl.SetCreated();
	}
	
	protected virtual void ExecSetText(string s)
	{
		this.Text = s;
	}
}
