/*
 * Common base for buttons. It forwards window, help and parent lookups to a GSysControl that
 * subclasses supply, and it stores an action id and a caption string. Static properties test which
 * modifier keys are currently held. ShowHeaderText and ClearHeaderText copy the caption to, or
 * blank it on, a parent tab page. OnCreateControl tells GSysCtrl that the control now exists.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GSys;

public abstract class GSysButtonBase : XmlFormattedSvgButtonBase, IActionId, IGSysControl
{
    private ActionId _ActionId;

    private string _TextToShow;

    public static bool AltDown
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            // Keys.Alt is 0x40000, which is bit 18 of ModifierKeys. With Alt and Ctrl held the
            // value is 0x60000, and shifting right by 18 then masking with 1 gives 1.
            return ((int)Control.ModifierKeys >> 18 & 1) != 0;
        }
    }

    public static bool CtrlDown
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            // Keys.Control is 0x20000, which is bit 17.
            return ((int)Control.ModifierKeys >> 17 & 1) != 0;
        }
    }

    public static bool ShiftDown
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            // Keys.Shift is 0x10000, which is bit 16.
            return ((int)Control.ModifierKeys >> 16 & 1) != 0;
        }
    }

    public static bool NoModifiers
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            // True only when Alt, Ctrl and Shift are all released.
            return Control.ModifierKeys == Keys.None;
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
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Every forwarding member below dereferences this, so subclasses must supply a non-null
    /// control.
    /// </summary>
    public abstract GSysControl GSysCtrl
    {
        get;
        set;
    }

    public virtual GSysMainWindow SysMainWnd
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

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool ShowHelpForControl()
    {
        return GSysCtrl.ShowHelpForControl();
    }

    public virtual IGSysControl FindParentSysControl(Control inctr)
    {
        GSysControl gSysControl = GSysCtrl;
        // Calls the static lookup with the given control.
        return GSysControl.FindParentSysControl(inctr);
    }

    public virtual string FindHelpFileUrl()
    {
        return GSysCtrl.FindHelpFileUrl();
    }

    public virtual string FindHelpKwd()
    {
        return GSysCtrl.FindHelpKwd();
    }

    public void ShowHeaderText()
    {
        // Only a parent tab page receives the caption. Any other parent is left unchanged.
        GSysTabPage gSysTabPage = base.Parent as GSysTabPage;
        if (gSysTabPage != null)
        {
            gSysTabPage.P10Text = TextToShow;
        }
    }

    public void ClearHeaderText()
    {
        GSysTabPage gSysTabPage = base.Parent as GSysTabPage;
        if (gSysTabPage != null)
        {
            // Clears the header by setting an empty string rather than null.
            gSysTabPage.P10Text = "";
        }
    }

    /// <summary>
    /// Marks the control as created on GSysCtrl.
    /// </summary>
    protected override void OnCreateControl()
    {
        GSysCtrl.SetCreated();
    }

    protected virtual void ExecSetText(string s)
    {
        base.Text = s;
    }
}
