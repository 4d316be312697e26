/*
 * Abstract XML tree view that serves the IGSysControl and IActionId contracts. Nearly all members,
 * including the main window, base control and help lookups, delegate to the abstract GSysCtrl.
 * Derived classes must provide GSysCtrl before these are used. Static properties report the
 * keyboard modifier state, and inherited XML state handling comes from FormattedXmlTreeView.
 */
using System.Windows.Forms;
using GSys;

public abstract class SysTreeViewBase: FormattedXmlTreeView,
  GSys.IActionId,
  GSys.IGSysControl
{
  public SysTreeViewBase()
  {
  }
  //---------------------------------------------------------------
  public static bool AltDown
  {
    get
    {
      // The mask tests Alt whatever other modifier keys are held.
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
      // True only when no modifier key is pressed.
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
      // Base default: the view cannot be included.
      return false;
    }
  }
  //---------------------------------------------------------------
  public abstract GSys.GSysControl GSysCtrl
  {
    // Derived classes decide where the control is stored.
    get;
    set;
  }

  public virtual GSys.GSysMainWindow SysMainWnd
  {
    // These delegating members need GSysCtrl to be non-null.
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
    // The static lookup uses only inctr.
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
