/*
 * Forms the base of the table controls for GSys. It implements IActionId and IGSysControl by
 * forwarding window, help and lookup queries to the GSysControl that subclasses provide through
 * the abstract GSysCtrl. It also stores an action id and a display text of its own. Static helpers
 * report the current modifier keys. OnCreateControl tells the shared control once the control has
 * been created.
 */
#pragma warning disable CS0108
using System.Windows.Forms;

using GSys;
using CyveRio.DsgControls;

/// <summary>
/// Names Item as the default member, matching the derived table classes.
/// </summary>
[System.Reflection.DefaultMember ("Item")]
public abstract class SysTableControlBase : XmlStateTable, IActionId, IGSysControl
	{
	#region instance fields

	private ActionId _ActionId;
	private string _TextToShow;

	#endregion

	#region abstract instance properties

	public abstract GSysControl GSysCtrl
		{
		get;
		set;
		}

	#endregion


	#region instance properties & methods

	/// <summary>
	/// Each helper masks one bit of ModifierKeys. For example, with Ctrl held alone, CtrlDown is
	/// true and AltDown and ShiftDown are false.
	/// </summary>
	public static bool AltDown	{ get { return ((ModifierKeys & Keys.Alt) != 0); } }
	public static bool CtrlDown	{ get { return ((ModifierKeys & Keys.Control) != 0); } }
	public static bool ShiftDown{ get { return ((ModifierKeys & Keys.Shift) != 0); } }

	/// <summary>
	/// True only when no modifier key is held.
	/// </summary>
	public static bool NoModifiers { get { return ModifierKeys == Keys.None; } }

	//--- virtual instance properties & methods

	public virtual ActionId ActionId
		{
		get { return _ActionId; }
		set { _ActionId = value; }
		}

	public string TextToShow
		{
		get { return _TextToShow; }
		set { _TextToShow = value; }
		}

	public virtual bool CanInclude
			{
			// Defaults to false; subclasses may override it.
			get { return false; }
			}

	public virtual GSysMainWindow SysMainWnd
		{
		// All forwarding members require GSysCtrl to be set.
		get { return GSysCtrl.SysMainWnd; }
		}

	public virtual Control BaseCtrl
		{
		get { return GSysCtrl.BaseCtrl; }
		}

	public virtual string HelpUrl
		{
		get { return GSysCtrl.HelpUrl; }
		}

	public virtual string HelpKwd
		{
		get { return GSysCtrl.HelpKwd; }
		}

	public virtual bool ShowHelpForControl()
		{
		return GSysCtrl.ShowHelpForControl();
		}

	public virtual IGSysControl FindParentSysControl
							(Control inctr)
			{
			GSysControl g = GSysCtrl;

			// The parent is looked up from the control passed in, through the static method on
			// GSysControl.
			return GSys.GSysControl.FindParentSysControl (inctr);
			}

	public virtual string FindHelpFileUrl()
		{
		return GSysCtrl.FindHelpFileUrl();
		}

	public virtual string FindHelpKwd()
		{
		return GSysCtrl.FindHelpKwd();
		}

	protected override void OnCreateControl ()
		{
		// Tells the shared control that this control's window has been created.
		GSysCtrl.SetCreated ();
		}

	#endregion

	//--- virtual public methods

	protected virtual void ExecSetText(string s) {
		// Writes Text directly; subclasses can override this to change how text is applied.
		Text = s;
		}

	}
#pragma warning restore CS0108
