/*
 * Supplies base text-box controls that forward help, window and creation queries to a GSysControl,
 * which each subclass provides through GSysCtrl; that property must be non-null before those
 * members are used. Text can be set from any thread: SetText forwards through Invoke and ends in
 * the overridable ExecSetText. DragDropControlBase adds drag and drop. On entry and on drop it
 * reads an IDragDropSource from the drag data and checks it, and accepted drops go to the
 * subclass's DropDataHere together with the allowed effects.
 */
using System.Data;
using System.Windows.Forms;
using GSys;

public abstract class BaseSysControl : XmlFormattedTextBox, IActionId, IGSysControl
{
    private ActionId _ActionId;
    private string _TextToShow;

    public abstract GSysControl GSysCtrl { get; set; }

    /// <summary>
    /// These read the modifier keys held at the moment of the call, not at the time of any earlier
    /// event.
    /// </summary>
    public static bool AltDown => ModifierKeys.HasFlag(Keys.Alt);

    public static bool CtrlDown => ModifierKeys.HasFlag(Keys.Control);

    public static bool ShiftDown => ModifierKeys.HasFlag(Keys.Shift);

    /// <summary>
    /// True only when no modifier key at all is held.
    /// </summary>
    public static bool NoModifiers => ModifierKeys == Keys.None;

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
        get
        {
            return false;
        }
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

    public virtual bool ShowHelpForControl()
    {
        return GSysCtrl.ShowHelpForControl();
    }

    public virtual IGSysControl FindParentSysControl(Control inctr)
    {
        _ = GSysCtrl;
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

    protected override void OnCreateControl()
    {
        GSysCtrl.SetCreated();
    }

    protected virtual void ExecSetText(string s)
    {
        Text = s;
    }

    /// <summary>
    /// A call from another thread waits on the control's thread through Invoke. Both paths end in
    /// ExecSetText, so overriding that method changes how text is applied in either case.
    /// </summary>
    public void SetText(string s)
    {
        if (InvokeRequired)
        {
            Invoke(new SimpleStringDlg(InvExecSetText), s);
        }
        else
        {
            InvExecSetText(s);
        }
    }

    protected void InvExecSetText(string s)
    {
        ExecSetText(s);
    }
}

public abstract class DragDropControlBase : BaseSysControl, IDragDropDestination
{
    public abstract bool DropDataHere(DragEventArgs ea, IDragDropSource dds, uint eff);

    public virtual bool IsDragDropDestination => true;

    /// <summary>
    /// A source is accepted only if it is present and has a first item to drop.
    /// </summary>
    public virtual bool DragDropDataValid(DragEventArgs ea, IDragDropSource dds)
    {
        bool result = dds != null;
        if (result)
        {
            result = dds.FirstItemToDrop != null;
        }
        return result;
    }

    /// <summary>
    /// A drop the control accepts (GetDragDropSourceData) goes to DropDataHere with the allowed
    /// effects; without Ctrl held the copy bit is cleared.
    /// </summary>
    protected unsafe bool DoOnDragDrop(DragEventArgs ea)
    {
        IDragDropSource dds = GetDragDropSourceData(ea);
        if (dds == null)
            return false;
        uint eff = (uint)ea.AllowedEffect;
        DDCheckCtrlDown(ea, &eff);
        return DropDataHere(ea, dds, eff);
    }

    protected override void OnDragDrop(DragEventArgs ea)
    {
        DoOnDragDrop(ea);
    }

    /// <summary>
    /// In Windows Forms, bit 8 of KeyState is the Ctrl key and bit 1 of the effect mask is Copy.
    /// The mask is changed through the pointer, so the caller's local value is updated.
    /// </summary>
    protected unsafe void DDCheckCtrlDown(DragEventArgs ea, uint* eff)
    {
        if ((ea.KeyState & 0b1000u) == 0)
        {
            *eff &= ~1u;
        }
    }

    /// <summary>
    /// The cursor shows the allowed effects only for data that passes GetDragDropSourceData; any
    /// other data shows that no drop is possible.
    /// </summary>
    protected override void OnDragEnter(DragEventArgs ea)
    {
        if (GetDragDropSourceData(ea) != null)
        {
            ea.Effect = ea.AllowedEffect;
        }
        else
        {
            ea.Effect = DragDropEffects.None;
        }
    }

    /// <summary>
    /// The data format is the full name of the IDragDropSource type, so a source must store itself
    /// under that name; any object that is not an IDragDropSource gives null.
    /// </summary>
    protected IDragDropSource GetDragDropSource(DragEventArgs ea)
    {
        IDragDropSource result = null;
        string ddsType = typeof(IDragDropSource).ToString();
        object dsrc;
        dsrc = ea.Data.GetData(ddsType, autoConvert: true);
        if (dsrc != null)
        {
            result = dsrc as IDragDropSource;
        }
        return result;
    }

    protected IDragDropSource GetDragDropSourceData(DragEventArgs ea)
    {
        IDragDropSource dds = GetDragDropSource(ea);
        if (dds != null && !DragDropDataValid(ea, dds))
        {
            dds = null;
        }
        return dds;
    }
}
