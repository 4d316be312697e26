/*
 * Abstract tab control base that stores an action id and display text and forwards help, window
 * and control lookups to the GSysCtrl its subclasses provide; the static modifier properties read
 * the current keyboard state.
 */
#region Using directives

using System.Windows.Forms;
using System.Runtime.InteropServices;
using GSys;

#endregion

public abstract class SysControlBase2 : XmlStatefulTabControl, IActionId, IGSysControl {
  private ActionId _ActionId;

  private string _TextToShow;

  public SysControlBase2()
    : base() {
  }

  public static bool AltDown {
    [return: MarshalAs(UnmanagedType.U1)]
    get { return (((int)(Control.ModifierKeys) >> 18) & 1) != 0; }
  }

  public static bool CtrlDown {
    [return: MarshalAs(UnmanagedType.U1)]
    get { return (((int)(Control.ModifierKeys) >> 17) & 1) != 0; }
  }

  public static bool ShiftDown {
    [return: MarshalAs(UnmanagedType.U1)]
    get { return (((int)(Control.ModifierKeys) >> 16) & 1) != 0; }
  }

  public static bool NoModifiers {
    [return: MarshalAs(UnmanagedType.U1)]
    get { return Control.ModifierKeys == Keys.None; }
  }

  /// <summary>
  /// The delegating members below dereference this, so subclasses must return a non-null control
  /// before those members run.
  /// </summary>
  public abstract GSysControl GSysCtrl { get; set; }

  public virtual ActionId ActionId {
    get { return this._ActionId;  }
    set { this._ActionId = value; }
  }

  public string TextToShow {
    get { return this._TextToShow;  }
    set { this._TextToShow = value; }
  }

  public virtual bool CanInclude {
    [return: MarshalAs(UnmanagedType.U1)]
    get { return false; }
  }

  public virtual GSysMainWindow SysMainWnd {
    get {
      GSysControl fooAF;
      fooAF = this.GSysCtrl;
      return fooAF.SysMainWnd;
    }
  }

  public virtual Control BaseCtrl {
    get {
      GSysControl fooAD;
      fooAD = this.GSysCtrl;
      return fooAD.BaseCtrl;
    }
  }

  public virtual string HelpUrl {
    get {
      GSysControl fooAB;
      fooAB = this.GSysCtrl;
      return fooAB.HelpUrl;
    }
  }

  public virtual string HelpKwd {
    get {
      GSysControl fooAB;
      fooAB = this.GSysCtrl;
      return fooAB.HelpKwd;
    }
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public virtual bool ShowHelpForControl() {
    GSysControl fooAB;
    fooAB = this.GSysCtrl;
    return fooAB.ShowHelpForControl();
  }

  public virtual IGSysControl FindParentSysControl(Control inctr) {
    GSysControl fooAD;
    fooAD = this.GSysCtrl;
    return GSysControl.FindParentSysControl(inctr);
  }

  public virtual string FindHelpFileUrl() {
    GSysControl fooAE;
    fooAE = this.GSysCtrl;
    return fooAE.FindHelpFileUrl();
  }

  public virtual string FindHelpKwd() {
    GSysControl fooAE;
    fooAE = this.GSysCtrl;
    return fooAE.FindHelpKwd();
  }

  protected override void OnCreateControl() {
    GSysControl fooAE;
    fooAE = this.GSysCtrl;
    // Tells the GSysCtrl that this control has been created.
    fooAE.SetCreated();
  }

  protected virtual void ExecSetText(string s) {

    this.Text = s;
  }
}
