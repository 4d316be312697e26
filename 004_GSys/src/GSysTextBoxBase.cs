/*
 * A base text box that forwards help, window and creation calls to the GSysControl a subclass
 * supplies through GSysCtrl. It also offers static checks of the modifier keys currently held.
 * Text is set through SetText, which moves to the UI thread when needed and then calls the
 * overridable ExecSetText.
 */
using System.Windows.Forms;
using GSys;

public abstract class GSysTextBoxBase : XmlFormattedTextBox2, IActionId, IGSysControl
{
private ActionId    _ActionId;
private string      _TextToShow;

public GSysTextBoxBase() : base()
	{
	}

public abstract GSysControl GSysCtrl
	{
	get;
	set;
	}


public static bool AltDown
	{
	get
		{
		// Control.ModifierKeys is read at call time, so the result reflects the keyboard now, not
		// any particular event.
		return((ModifierKeys & Keys.Alt) != 0);
		}
	}


public static bool CtrlDown
	{
	get
		{
		return((ModifierKeys & Keys.Control) != 0);
		}
	}


public static bool ShiftDown
	{
	get
		{
		return((ModifierKeys & Keys.Shift) != 0);
		}
	}


public static bool NoModifiers
	{
	get
		{
		return(ModifierKeys == Keys.None);
		}
	}


public virtual ActionId ActionId
	{
	get
		{
		return(_ActionId);
		}
		set
		{
		_ActionId = value;
		}
	}


public string TextToShow
	{
	get
		{
		return(_TextToShow);
		}
		set
		{
		_TextToShow   = value;
		}
	}


public virtual bool CanInclude
	{
	get
		{
		return(false);
		}
	}


public virtual GSysMainWindow SysMainWnd
	{
	get
		{
		return(GSysCtrl.SysMainWnd);
		}
	}


public virtual Control BaseCtrl
	{
	get
		{
		return(GSysCtrl.BaseCtrl);
		}
	}


public virtual string HelpUrl
	{
	get
		{
		return(GSysCtrl.HelpUrl);
		}
	}


public virtual string HelpKwd
	{
	get
		{
		return(GSysCtrl.HelpKwd);
		}
	}


public virtual bool ShowHelpForControl()
	{
	return(GSysCtrl.ShowHelpForControl());
	}


public virtual IGSysControl FindParentSysControl(Control inctr)
	{
	GSysControl         ctr;

	ctr = GSysCtrl;
	// Delegates to the static lookup on GSysControl with the given control.
	return(GSysControl.FindParentSysControl(inctr));
	}


public virtual string FindHelpFileUrl()
	{
	return(GSysCtrl.FindHelpFileUrl());
	}


public virtual string FindHelpKwd()
	{
	return(GSysCtrl.FindHelpKwd());
	}


protected override void OnCreateControl()
	{
	// Tells GSysCtrl that this control has been created.
	GSysCtrl.SetCreated();
	}


protected virtual void ExecSetText(string s)
	{
	base.Text   = s;
	}

public void SetText(string s)
	{
	// Invoke blocks until the UI thread has applied the text.
	if(InvokeRequired)
		Invoke(new SimpleStringDlg(InvExecSetText), new object[] {s});
	else
		InvExecSetText(s);
	}


protected void InvExecSetText(string s)
	{
	ExecSetText(s);
	}


}// End of GSysTextBoxBase class
