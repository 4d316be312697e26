/*
 * Base for action picture boxes: it reports modifier-key state, holds an ActionId and display
 * text, and passes IGSysControl help and lookup calls on to the GSysControl that subclasses
 * supply.
 */
using System.Windows.Forms;

using GSys;

using Kl = System.Windows.Forms.Keys;

public abstract class SysActionPictureBox
    : XmlFormattedPictureBox, IActionId, IGSysControl
{
    public SysActionPictureBox()
        : base()
    {
    }

    public static bool AltDown
    {
        get
        {
            // Keys.Alt is bit 18 of ModifierKeys, Keys.Control bit 17 and Keys.Shift bit 16.
            return ((int)Control.ModifierKeys >> 18 & 1) != 0;
        }
    }
    
    public static bool CtrlDown
    {
        get
        {
            return ((int)Control.ModifierKeys >> 17 & 1) != 0;
        }
    }

    public static bool ShiftDown
    {
        get
        {
            return ((int)Control.ModifierKeys >> 16 & 1) != 0;
        }
    }

    public static bool NoModifiers
    {
        get
        {
            return Control.ModifierKeys == Kl.None;
        }
    }

    //IActionID
    //////
    private ActionId _ActionId;
    
    public virtual ActionId ActionId { get { return _ActionId; } set { _ActionId = value; } }
    
    private string _TextToShow;

    public string TextToShow { get { return _TextToShow; } set { _TextToShow = value; } }

    //InterfaceIGSysControl

    public virtual bool CanInclude { get { return false; } }
    public virtual GSysMainWindow SysMainWnd { get { return GSysCtrl.SysMainWnd; } }
    public virtual Control BaseCtrl { get { return GSysCtrl.BaseCtrl; } }
    public virtual string HelpUrl { get { return GSysCtrl.HelpUrl; } }
    public virtual string HelpKwd { get { return GSysCtrl.HelpKwd; } }

    public virtual bool ShowHelpForControl()
    {
        return GSysCtrl.ShowHelpForControl();
    }

    public virtual IGSysControl FindParentSysControl(Control inctr)
    {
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

    /// <summary>
    /// Every help and lookup member above reads this, so it must return a non-null object before
    /// they are called.
    /// </summary>
    public abstract GSysControl GSysCtrl { get; set; }

    protected override void OnCreateControl()
    {
        // Marks the shared control object as created when the window handle is first made.
        GSysCtrl.SetCreated();
    }

    protected virtual void ExecSetText(string s)
    {
        base.Text = s;
    }
}
