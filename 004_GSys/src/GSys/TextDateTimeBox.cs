/*
 * Date-time picker controls that load and save their settings as XML and serve the application's
 * control interfaces. XmlFormattedDateTimeBox moves StateFromXmlDoc and StateToXmlDoc onto the UI
 * thread and leaves the work to its abstract Exec methods. SysControlDateTimeBox hands help,
 * window and creation calls to the GSysControl that a subclass supplies through GSysCtrl, and
 * marshals SetText in the same way. GBaseDateTimeBox reads custom format, up-down mode, calendar
 * font and culture from child elements after passing the element to GSysCtrl, and writes only
 * GSysCtrl state back.
 */
using System.Xml;
using System;
using System.Windows.Forms;
using CyveRio.DsgControls;
using GSys;

public abstract class XmlFormattedDateTimeBox : TextDateTimeBox, IXmlFormatted {

    public XmlFormattedDateTimeBox(){
    }

    //Our Interface

    public virtual void StateFromXmlDoc(GXmlElement inxml)
    {
        // Off the UI thread the element is boxed into an argument array and the call runs through
        // Invoke, which waits for it to finish.
        if (InvokeRequired)
        {
            Object[] list = new Object[1];
            list[0] = inxml;
            Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc), list);
        }
        else
        {
            ExecStateFromXmlDoc(inxml);
        }
    }

    public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
    {
        if (InvokeRequired)
        {
            // Both arguments go in the array in the order of the GXmlEFormatDlg signature.
            Object[] list = new Object[2];
            list[0] = inxml;
            list [1] = fmt;
            Invoke(new GXmlEFormatDlg(InvExecStateToXmlDoc), list);
        }
        else
        {
            ExecStateToXmlDoc(inxml, fmt);
        }
    }

    protected abstract void ExecStateFromXmlDoc(GXmlElement inxml);

    protected abstract void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt);

    /// <summary>
    /// These are the delegate targets of the Invoke calls above; each forwards to the abstract
    /// method.
    /// </summary>
    protected void InvExecStateFromXmlDoc(GXmlElement inxml)
    {
        ExecStateFromXmlDoc(inxml);
    }

    protected void InvExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
    {
        ExecStateToXmlDoc(inxml, fmt);
    }

}// End of XmlFormattedDateTimeBox class




public abstract class SysControlDateTimeBox : XmlFormattedDateTimeBox, IGSysControl, IActionId {
private ActionId _ActionId;
private String _TextToShow;


public SysControlDateTimeBox () {
}

// Static properties

public static bool AltDown 
{
    get {
        // ModifierKeys carries Shift, Control and Alt as bits 16, 17 and 18 (0x10000, 0x20000,
        // 0x40000). Each property shifts its own bit down to position 0 and tests it.
        return (((int)Control.ModifierKeys >> 18) & 1) != 0;
    }
}

public static bool CtrlDown
{
    get {
        return (((int)Control.ModifierKeys >> 17) & 1) != 0;
    }
}
public static bool ShiftDown 
{
    get {
        return (((int)Control.ModifierKeys >> 16) & 1) != 0;
    }
}
public static bool NoModifiers 
{
    get {
        // True only when no modifier key is held.
        return (Control.ModifierKeys == Keys.None);
    }
}

public virtual ActionId ActionId {
    get {
        return _ActionId;
    }
    set {
        _ActionId = value;
    }
}

public String TextToShow {
    get {
        return _TextToShow ;
    }
    set {
        _TextToShow = value;
    }
}

public virtual bool CanInclude {
    get {
        return false;
    }
}
/// <summary>
/// Subclasses must supply this before any help, window or creation call, because those members
/// dereference it.
/// </summary>
public abstract GSysControl GSysCtrl {
    get;
    set;
}

public virtual GSysMainWindow SysMainWnd 
{
    get {
        return GSysCtrl.SysMainWnd;
    }
}

public virtual Control BaseCtrl
{
    get { 
        return GSysCtrl.BaseCtrl;
    }
}

public virtual String HelpUrl 
{
    get {
        return GSysCtrl.HelpUrl;
    }
}
public virtual String HelpKwd
{
    get {
        return GSysCtrl.HelpKwd;
    }
}

public virtual bool ShowHelpForControl () {
    return GSysCtrl.ShowHelpForControl ();
}

public virtual IGSysControl FindParentSysControl (System.Windows.Forms.Control inctr) {
    IGSysControl gsc;
    GSysControl ctr;
    ctr = GSysCtrl;
    // The lookup is done by the static GSysControl method on the given control, not through the
    // attached GSysCtrl.
    gsc = GSysControl.FindParentSysControl (inctr);
    return gsc;
}
public virtual String FindHelpFileUrl () {
     return GSysCtrl.FindHelpFileUrl ();
}
public virtual String FindHelpKwd () {
    return GSysCtrl.FindHelpKwd ();
}

//Overloaded Methods

protected override void OnCreateControl () {
    // Tells the attached GSysControl that the window now exists.
    GSysCtrl.SetCreated ();
}

//Other Methods : we need to uses these to invoke Control.Method from another thread

protected virtual void ExecSetText (String s) {
    Text = s;
}

public void SetText (String s) {
    // Text must be set on the UI thread, so callers on other threads go through Invoke with the
    // string in an argument array.
    if (InvokeRequired == true){
        Object[] args = new Object[1];
        args[0] = s;
        Invoke (new SimpleStringDlg (InvExecSetText), args);
    }else {
        InvExecSetText (s);
    }
}
protected void InvExecSetText (String s) {
    ExecSetText (s);
}

} // End of SysControlDateTimeBox class
namespace GSys {
using System;
using System.Windows.Forms;

public abstract class GBaseDateTimeBox : SysControlDateTimeBox 
{
//Enums

private enum IdProp {
    PIdCustomFormat,
    PIdShowUpDown,
    PIdCalendarFont,
    PIdCulture
};

//Static variables

private static GXmlEnumProps _Props;


// Static Constructors

static GBaseDateTimeBox () { InitStatic ();}

// Normal Constructor

public GBaseDateTimeBox () {
    // ok stays false if InitInst throws, and the finally block then disposes the control before
    // the exception propagates.
    bool ok = false;
    try {
        InitInst ();
        ok = true;
    } finally {
        if (!ok) {
            Dispose (true);
        }
    }
}
//IXmlFormatted interface implementation for WinForm

protected override void ExecStateFromXmlDoc (GXmlElement inxml) {
    GXmlElement prop;
    // The shared control state is read first; then each child element is matched by name against
    // IdProp through _Props.
    GSysCtrl.StateFromXmlDoc (inxml);
    System.Xml.XmlElement xe;
    // Children are read at positions 1 to Childs. A null element gives no iterations, and a child
    // that cannot be read is passed on as null.
    for (uint i = 1; i <= (inxml == null ? 0 : inxml.Childs); i++) {
        xe = inxml.NthXmlEle (i);
        prop = null;
        if (xe != null) {
            prop = new GXmlElement (xe);
        }
        switch (_Props.GetXmlProp (prop)) {
        case (int) IdProp.PIdCustomFormat:
            // A custom format string also switches Format to Custom, because the picker uses
            // CustomFormat only in that mode.
            Format = DateTimePickerFormat.Custom;
            CustomFormat = prop.InText;
            break;
        case (int) IdProp.PIdShowUpDown:
            ShowUpDown = prop.ParseInTxtTrue ();
            break;
        case (int) IdProp.PIdCalendarFont: {
            var fnt = prop.GetNativeFont ();
            if (fnt != null) {
                CalendarFont = fnt;
            }
        } break;
        case (int) IdProp.PIdCulture: {
            // CultureInfo throws for an unknown culture name, which ends the loop before the
            // remaining children are read.
            var ctr = new System.Globalization.CultureInfo (prop.InText);
            if (ctr != null) {
                Culture = ctr;
            }
        } break;
        }
    }
}

protected override void ExecStateToXmlDoc (GXmlElement inxml, NumberFormat fmt) {
    // Only the GSysControl state is written; the picker properties read in ExecStateFromXmlDoc are
    // not written back.
    GSysCtrl.StateToXmlDoc (inxml, fmt);
}

// Other regular methods

private void InitInst () {
    // Starts with a custom format showing day, abbreviated month, four-digit year and 24-hour time
    // with seconds.
    Format = DateTimePickerFormat.Custom;
    CustomFormat = "dd-MMM-yyyy HH:mm:ss";
}

//Static Initialization Method used by the Static Constructor
static void InitStatic () {
    _Props = new GXmlEnumProps();
    _Props.Props = Enum.GetNames(typeof(IdProp));
}

} // End of GBaseDateTimeBox class

} // End of Project namespace
