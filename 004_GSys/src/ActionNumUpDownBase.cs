/*
 * Numeric up-down base that carries an action id and display text and reports the current modifier
 * keys. Every help and system-window member is forwarded to the GSysControl returned by the
 * abstract GSysCtrl, which derived classes must supply before these members are used or the
 * control is created.
 */
using System.Windows.Forms;
using GSys;

public abstract class ActionNumUpDownBase : XmlNumUpDownBase, IActionId, IGSysControl
{
  ActionId _ActionId;
  string _TextToShow;

  public abstract GSysControl GSysCtrl { get; set; }

  /// <summary>
  /// Each modifier property reads Control.ModifierKeys when it is called, so it gives the keyboard
  /// state at that moment, not when the event being handled was raised.
  /// </summary>
  public static bool AltDown { get { return (Control.ModifierKeys & Keys.Alt) != 0; } }
  public static bool CtrlDown { get { return (Control.ModifierKeys & Keys.Control) != 0; } }
  public static bool ShiftDown { get { return (Control.ModifierKeys & Keys.Shift) != 0; } }
  public static bool NoModifiers { get { return Control.ModifierKeys == Keys.None; } }

  public virtual ActionId ActionId { get { return _ActionId; } set { _ActionId = value; } }
  public string TextToShow { get { return _TextToShow; } set { _TextToShow = value; } }
  public virtual bool CanInclude { get { return false; } }

  #region System Control Interface
  public virtual GSysMainWindow SysMainWnd { get { return GSysCtrl.SysMainWnd; } }
  public virtual Control BaseCtrl { get { return GSysCtrl.BaseCtrl; } }
  public virtual string HelpUrl { get { return GSysCtrl.HelpUrl; } }
  public virtual string HelpKwd { get { return GSysCtrl.HelpKwd; } }

  public virtual bool ShowHelpForControl() { return GSysCtrl.ShowHelpForControl(); }
  /// <summary>
  /// Unlike its neighbours, this uses the static lookup on the given control and does not touch
  /// GSysCtrl.
  /// </summary>
  public virtual IGSysControl FindParentSysControl(Control inctr) { return GSysControl.FindParentSysControl(inctr); }
  public virtual string FindHelpFileUrl() { return GSysCtrl.FindHelpFileUrl(); }
  public virtual string FindHelpKwd() { return GSysCtrl.FindHelpKwd(); }
  #endregion

  protected override void OnCreateControl()
  {
    GSysCtrl.SetCreated();
  }

  protected virtual void ExecSetText(string s)
  {
    Text = s;
  }
}
