/*
 * Track bar layer that forwards help, window and creation queries to a GSysControl supplied by a
 * derived class, keeps an action id and display text, and offers static modifier-key tests.
 */
using System.Windows.Forms;



using GSys;

using CyveRio;


/*
   TorreVia_DsgTrackBar_SysTrackBarBase.cs
*/

public abstract class SysTrackBarBase : XmlTrackBarBase, IActionId, IGSysControl
{
#region internal

	private ActionId _ActionId;
	private string _TextToShow;

	public abstract GSysControl GSysCtrl
	{
	   get;
		set;
	}

	public static bool AltDown
	{
	   get
		{
			// Keys.Alt is 0x40000, bit 18, so shifting right by 18 and masking with 1 isolates it.
			return (((int) Control.ModifierKeys >> 18) & 0x0001) != 0;
		}
	}

	public static bool CtrlDown
	{
	   get
		{
			// Bit 17 is Keys.Control.
			return (((int) Control.ModifierKeys >> 17) & 0x0001) != 0;
		}
	}

	public static bool ShiftDown
	{
	   get
		{
			// Bit 16 is Keys.Shift.
			return (((int) Control.ModifierKeys >> 16) & 0x0001) != 0;
		}
	}

	public static bool NoModifiers
	{
	   get
		{
			// True only when no modifier key at all is held.
			return (Control.ModifierKeys == Keys.None);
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
			// Every help and window query forwards to the abstract GSysCtrl, which the binding
			// base reads from its design data.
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

	public virtual bool ShowHelpForControl ()
	{
		return GSysCtrl.ShowHelpForControl ();
	}

	public virtual IGSysControl FindParentSysControl (Control inctr)
	{
	   GSysControl pctr = GSysCtrl;

		return GSysControl.FindParentSysControl (inctr);
	}

	public virtual string FindHelpFileUrl ()
	{
		return GSysCtrl.FindHelpFileUrl ();
	}

	public virtual string FindHelpKwd ()
	{
		return GSysCtrl.FindHelpKwd ();
	}

	protected override void OnCreateControl ()
	{
	   // Tells GSysCtrl that the control has been created when its handle first appears.
	   GSysCtrl.SetCreated ();
	}

	protected virtual void ExecSetText (string s)
	{
	   // base.Text skips any Text override in derived classes.
	   base.Text = s;
	}
#endregion
}
