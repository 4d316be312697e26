/*
 * Two layers of drop-down button base. XmlStateDropDownButton runs XML state reads and writes on
 * the control's own thread. ActionDropDownButtonBase adds a stored action id and shown text,
 * checks of the current modifier keys, and help members. The help members forward to the
 * GSysControl returned by the abstract GSysCtrl. Subclasses must return a usable GSysCtrl before
 * the control is created or any help member is called.
 */
using System;
using System.Windows.Forms;

using CyveRio.DsgControls;
using GSys;

public abstract class XmlStateDropDownButton : DropDownButton, IXmlFormatted
{
    protected abstract void ExecStateFromXmlDoc( GXmlElement inxml );
    protected abstract void ExecStateToXmlDoc( GXmlElement inxml, NumberFormat fmt );

    public XmlStateDropDownButton()
      : base() { }

    public virtual void StateFromXmlDoc( GXmlElement inxml )
    {
      // Calls from another thread are marshalled with Invoke and wait for the result.
      if( InvokeRequired )
        Invoke( new SimpleGXmlEDlg( InvExecStateFromXmlDoc ),
            new object[] {inxml} );
      else
        ExecStateFromXmlDoc( inxml );
    }

    public virtual void StateToXmlDoc( GXmlElement inxml, NumberFormat fmt )
    {
      if( InvokeRequired )
        Invoke( new GXmlEFormatDlg( InvExecStateToXmlDoc ),
            new object[] {inxml, fmt} );
      else
        ExecStateToXmlDoc( inxml, fmt );
    }

    protected void InvExecStateFromXmlDoc( GXmlElement inxml )
    {
      ExecStateFromXmlDoc( inxml );
    }

    protected void InvExecStateToXmlDoc( GXmlElement inxml, NumberFormat fmt )
    {
      ExecStateToXmlDoc( inxml, fmt );
    }
}
// XmlStateDropDownButton

public abstract class ActionDropDownButtonBase
  : XmlStateDropDownButton,
    IActionId, IGSysControl
{
    private ActionId _ActionId;
    private String _TextToShow;


    public ActionDropDownButtonBase()
      : base() { }


    /// <summary>
    /// ModifierKeys is the keyboard state at the moment of the call, not when an earlier event was
    /// raised.
    /// </summary>
    public static bool AltDown
    {
      get { return( (ModifierKeys & Keys.Alt) != 0 ); }
    }

    public static bool CtrlDown
    {
      get { return( (ModifierKeys & Keys.Control) != 0 ); }
    }

    public static bool ShiftDown
    {
      get { return( (ModifierKeys & Keys.Shift) != 0 ); }
    }

    /// <summary>
    /// True only when no Shift, Control or Alt key is held.
    /// </summary>
    public static bool NoModifiers
    {
      get { return( ModifierKeys == Keys.None ); }
    }


    public virtual ActionId ActionId
    {
      get { return _ActionId; }
      set { _ActionId = value; }
    }
    /// <summary>
    /// Only stored here. GBaseDropDownButton fills it from a TextToShow child element.
    /// </summary>
    public String TextToShow
    {
      get { return _TextToShow; }
      set { _TextToShow = value; }
    }

    public abstract GSysControl GSysCtrl
    {
      get; set;
    }

    /// <summary>
    /// Returns false by default, and subclasses may override it.
    /// </summary>
    public virtual bool CanInclude
    {
      get { return false; }
    }

    public virtual GSysMainWindow SysMainWnd
    {
      get{ return GSysCtrl.SysMainWnd; }
    }

    public virtual Control BaseCtrl
    {
      get{ return GSysCtrl.BaseCtrl; }
    }

    public virtual String HelpUrl
    {
      get { return GSysCtrl.HelpUrl; }
    }

    public virtual String HelpKwd
    {
      get { return GSysCtrl.HelpKwd; }
    }

    public virtual bool ShowHelpForControl()
    {
      return GSysCtrl.ShowHelpForControl();
    }

    /// <summary>
    /// Returns the result of the static GSysControl lookup for inctr.
    /// </summary>
    public virtual IGSysControl FindParentSysControl(Control inctr)
    {
      GSysControl sysctrl = GSysCtrl;
      return GSysControl.FindParentSysControl( inctr );
    }

    public virtual String FindHelpFileUrl()
    {
          return GSysCtrl.FindHelpFileUrl();
    }

    public virtual String FindHelpKwd()
    {
          return GSysCtrl.FindHelpKwd();
    }

    /// <summary>
    /// Informs the control wrapper that the control now exists, so GSysCtrl must be available by
    /// this point.
    /// </summary>
    protected override void OnCreateControl()
    {
      GSysCtrl.SetCreated();
    }


    /// <summary>
    /// A virtual hook that, by default, sets Text directly.
    /// </summary>
    protected virtual void ExecSetText(String s)
    {
      Text = s;
    }
}
// ActionDropDownButtonBase
