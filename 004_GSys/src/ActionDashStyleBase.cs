/*
 * Adds an action id, display text and modifier-key queries to a dash-style combo. Help lookups are
 * forwarded to the GSysControl that the abstract GSysCtrl property returns, so that control must
 * be non-null before any of those members run.
 */
using System.Windows.Forms;
using GSys;

public abstract class ActionDashStyleBase : XmlStateComboDashStyleBase, IActionId, IGSysControl
  {
  private ActionId _ActionId;
  private string _TextToShow;
  public abstract GSysControl GSysCtrl { get; set; }

  public ActionDashStyleBase()
    {
    }

  public virtual ActionId ActionId
    { get { return _ActionId; } set { _ActionId = value; } }

  public string TextToShow
    { get { return _TextToShow; } set { _TextToShow = value; } }

  public virtual bool CanInclude { get { return false; } }

  /// <summary>
  /// These test single bits of Control.ModifierKeys: Alt is bit 18, Control is bit 17 and Shift is
  /// bit 16. For example, Ctrl+Shift gives 0x30000, and shifting that right by 17 leaves a low bit
  /// of 1, so CtrlDown is true.
  /// </summary>
  public static bool AltDown { get { return ((uint)( Control.ModifierKeys ) >> 18 & 1) != 0; } }
  public static bool CtrlDown { get { return ((uint)( Control.ModifierKeys ) >> 17 & 1) != 0; } }
  public static bool ShiftDown { get { return ((uint)( Control.ModifierKeys ) >> 16 & 1) != 0; } }
  public static bool NoModifiers
    { get { return ( Control.ModifierKeys == Keys.None ); } }

  public virtual GSysMainWindow SysMainWnd { get { return GSysCtrl.SysMainWnd; } }
  public virtual Control BaseCtrl { get { return GSysCtrl.BaseCtrl; } }

  public virtual string HelpUrl { get { return GSysCtrl.HelpUrl; } }
  public virtual string HelpKwd { get { return GSysCtrl.HelpKwd; } }
  public virtual bool ShowHelpForControl() { return GSysCtrl.ShowHelpForControl(); }

  /// <summary>
  /// The result comes from the static GSysControl.FindParentSysControl called with inctr; the
  /// instance control plays no part in it.
  /// </summary>
  public virtual IGSysControl FindParentSysControl( Control inctr )
    {
    GSysControl x = GSysCtrl;
    return GSysControl.FindParentSysControl( inctr );
    }

  public virtual string FindHelpFileUrl() { return GSysCtrl.FindHelpFileUrl(); }
  public virtual string FindHelpKwd() { return GSysCtrl.FindHelpKwd(); }

  /// <summary>
  /// Marks the shared GSysControl as created once the window control exists.
  /// </summary>
  protected override void OnCreateControl() { GSysCtrl.SetCreated(); }

  protected virtual void ExecSetText( string s ) { this.Text = s; }
  }
