/*
 * Abstract tab page that serves the IGSysControl and IActionId contracts. Almost every member,
 * including the main window, base control and help lookups, delegates to the abstract GSysCtrl.
 * Derived classes must supply GSysCtrl before any of these are used. Static properties report
 * which modifier keys are currently held down.
 */
using System.Windows.Forms;
using GSys;

public abstract class SysTabPageBase :
  XmlTabPage,
  GSys.IActionId,
  GSys.IGSysControl
{
  public SysTabPageBase()
  {
  }
  //---------------------------------------------------------------
  public static bool AltDown
  {
    get
    {
      // ModifierKeys is the current keyboard state, and the mask tests Alt whatever other keys are
      // held.
      return (ModifierKeys & Keys.Alt) == Keys.Alt;
    }
  }
  //---------------------------------------------------------------
  public static bool CtrlDown
  {
    get
    {
      return (ModifierKeys & Keys.Control) == Keys.Control;
    }
  }
  //---------------------------------------------------------------
  public static bool ShiftDown
  {
    get
    {
      return (ModifierKeys & Keys.Shift) == Keys.Shift;
    }
  }
  //---------------------------------------------------------------
  public static bool NoModifiers
  {
    get
    {
      // True only when no modifier key at all is held.
      return ModifierKeys == Keys.None;
    }
  }
  //---------------------------------------------------------------
  ActionId _ActionId;
  public virtual ActionId ActionId
  {
    get { return _ActionId; }
    set
    {
      _ActionId = value;
    }
  }
  //---------------------------------------------------------------
  private string _TextToShow;
  public string TextToShow
  {
    get { return _TextToShow; }
    set
    {
      _TextToShow = value;
    }
  }
  //---------------------------------------------------------------
  public virtual bool CanInclude
  {
    get
    {
      // Base default: the page cannot be included.
      return false;
    }
  }
  //---------------------------------------------------------------
  public abstract GSys.GSysControl GSysCtrl
  {
    get;
    set;
  }

  public virtual GSys.GSysMainWindow SysMainWnd
  {
    // These delegating members all need GSysCtrl to be non-null.
    get { return GSysCtrl.SysMainWnd; }
  }
  //---------------------------------------------------------------
  public virtual Control BaseCtrl
  {
    get { return GSysCtrl.BaseCtrl; }
  }
  //---------------------------------------------------------------
  public virtual string HelpUrl
  {
    get { return GSysCtrl.HelpUrl; }
  }
  //---------------------------------------------------------------
  public virtual string HelpKwd
  {
    get { return GSysCtrl.HelpKwd; }
  }
  //---------------------------------------------------------------
  public virtual bool ShowHelpForControl()
  {
    return GSysCtrl.ShowHelpForControl();
  }
  //---------------------------------------------------------------
  public virtual GSys.IGSysControl FindParentSysControl(Control inctr)
  {
    GSys.GSysControl gc = GSysCtrl;
    // The static lookup depends only on inctr.
    return GSys.GSysControl.FindParentSysControl(inctr);
  }
  //---------------------------------------------------------------
  public virtual string FindHelpFileUrl()
  {
    return GSysCtrl.FindHelpFileUrl();
  }
  //---------------------------------------------------------------
  public virtual string FindHelpKwd()
  {
    return GSysCtrl.FindHelpKwd();
  }
  //---------------------------------------------------------------
  protected override void OnCreateControl()
  {
    // Creation is reported to GSysCtrl in place of the base handler.
    GSysCtrl.SetCreated();
  }
  //---------------------------------------------------------------
  protected virtual void ExecSetText(string s)
  {
    // Virtual so derived classes can change how text is set.
    Text = s;
  }
}
