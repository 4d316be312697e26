/*
 * Color picker base that carries an action id and display text, and passes window, help and
 * parent-lookup queries on to the GSysControl object that a subclass supplies through GSysCtrl.
 * Static helpers read the current modifier-key state for key handling. Almost every forwarding
 * member, and control creation, reads GSysCtrl, so a subclass must set it before the control is
 * created or queried.
 */
using System.Windows.Forms;
using GSys;

/* ActionColorPicker - Is a mostly abstract class that implements a GSys-control
*/
	public abstract class ActionColorPicker : XmlFormattedColorPicker, IActionId, IGSysControl
	{

	public ActionColorPicker()
	{
	}

/* accessew */
		public abstract GSysControl GSysCtrl
		{
			get;
			set;
		}

#region IActionId
		public virtual ActionId		ActionId
		{
			get
			{
				return  _ActionId;
			}

			set
			{
				_ActionId = value;
			}
		}//ActionId
		private  ActionId		_ActionId;
		

		public string TextToShow
		{
			get
			{
				return _TextToShow;
			}
			set
			{
				 _TextToShow = value;
			}
		}//TextToShow

		private  string  _TextToShow;
#endregion

/*
	Modifiers - are useful when handling onkeypress messages
*/
	public static bool	AltDown
	{
		get
		{

			// Keys.Alt is bit 18 of ModifierKeys, so shifting right by 18 and masking with 1
			// isolates it; Ctrl and Shift below read bits 17 and 16 the same way.
			return	0 != ((((uint)Control.ModifierKeys) >> 18) & 1);
		}
	}

	public static bool CtrlDown
	{
		get
		{

			return	0 != ((((uint)Control.ModifierKeys) >> 17) & 1);
		}
	}

	public static bool ShiftDown
	{
		get
		{

			return	0 != ((((uint)Control.ModifierKeys) >> 16) & 1);
		}
	}

	public static bool NoModifiers
	{
		get
		{
			return	Control.ModifierKeys == Keys.None;
		}
	}

	public virtual bool CanInclude
	{
		get
		{
			return false;
		}
	}

	public virtual GSysMainWindow   SysMainWnd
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


	public virtual string	HelpUrl
	{
		get
		{
			return GSysCtrl.HelpUrl;
		}
	}


	public virtual string	HelpKwd
	{
		get
		{
			return GSysCtrl.HelpKwd;
		}
	}


	public virtual bool	ShowHelpForControl()
	{
		return  GSysCtrl.ShowHelpForControl();
	}


	public virtual IGSysControl FindParentSysControl(Control  inctr)
	{
		IGSysControl gsc = GSysCtrl as IGSysControl;
		return  GSysControl.FindParentSysControl(inctr);
	}

	public virtual string	FindHelpFileUrl()
	{
		return  GSysCtrl.FindHelpFileUrl();
	}

	public virtual string	FindHelpKwd()
	{
		return  GSysCtrl.FindHelpKwd();
	}

	protected override void OnCreateControl()
	{
		// Marks the shared GSysCtrl as created, so GSysCtrl must be assigned before the window
		// handle is created.
		GSysCtrl.SetCreated();
	}

	protected virtual void  ExecSetText(string  s)
	{
		Text = s;
	}
	}//ActionColorPicker
