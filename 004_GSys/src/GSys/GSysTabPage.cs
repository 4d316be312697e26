/*
 * Hosts one page of the application's tabbed, floatable containers: it either wraps an embedded
 * control or stands alone with its own GSysControl. Identity, tab order and event gating are
 * forwarded to an embedded control that implements IHasPId. Header texts and panel statuses stay
 * on the page and reach the owning GSysFloatContainer through UpdContainerHeader. Public
 * operations that touch the UI check InvokeRequired and run the matching private Exec method on
 * the control's thread. A page can move its embedded control into a floating GSysDockForm and
 * back, painting a placeholder glyph while it floats, and a reset event lets another thread wait
 * in WaitForResume after EnableUserInput until a Quit action calls Resume.
 */
namespace GSys {
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Data;
using System.Runtime.InteropServices;
using System.Resources;
using System.Xml;
// ----------------
// GSysTabPage
// ----------------
public partial class GSysTabPage : MenuXmlTabPage, IHasPId, IGSysControl, ISelectableControl, IMenuItemActionTarget, IFloatHeaderClient, ITabPageRef
{
    /// <summary>
    /// Shared by every page: holds the names of IdProp and IdAttr used when visiting XML state, and
    /// is built once in the static constructor.
    /// </summary>
    private static GXmlEnumProps _Props;
    /// <summary>
    /// One shortcut toolbar instance serves all pages. Showing it on a page re-parents it, because
    /// adding a control to another Controls collection takes it out of its previous parent.
    /// </summary>
    private static GSysShortcutToolBar _ShortcutToolBar;
    /// <summary>
    /// Suspend resets it, Resume sets it, and WaitForResume blocks on it.
    /// </summary>
    private GEvent _ResumeEvent;
    private GSysPicTextInfoBox _InfoBox;
    /// <summary>
    /// True from Suspend until WaitForResume returns.
    /// </summary>
    private bool _WaitingForUser;
    protected int _PId;
    protected int _TabOrder;
    protected bool _EnableShortcutToolBar;
    protected bool _EventsEnabled;
    /// <summary>
    /// Cleared by dispose. Once it is false, EventsEnabled reports false, so focus and menu
    /// handling stop for a page being torn down.
    /// </summary>
    protected bool _StillValid;
    protected GSysDockForm _DockForm;
    /// <summary>
    /// ToggleDockState sets this guard and AfterDockChange clears it, so a second toggle that
    /// arrives during a dock change is ignored.
    /// </summary>
    protected bool _ChangeDocking;
    /// <summary>
    /// The container view the page joins in AddPageToContainer when it is in none. It is only
    /// written through the DefaultCntnrIdx setter.
    /// </summary>
    protected ContainerIndex _DefaultCntnrIdx;
    /// <summary>
    /// These four statuses are reported by GetPanelStatus and changed by SetPanelStatus.
    /// UseDockForm and RemoveDockForm also write _Dockable directly.
    /// </summary>
    protected ActionCode _CloseStatus;
    protected ActionCode _dirty;
    protected ActionCode _ReadWrite;
    protected ActionCode _Dockable;
    /// <summary>
    /// Fallback system control created in InitInst. GSysCtrl and BaseCtrl use it when no embedded
    /// control supplies its own.
    /// </summary>
    protected GSysControl _SysCtrl;
    protected string _P1Text;
    protected string _P10Text;
    protected string _P11Text;
    protected ToolTip _ToolTip;
    static GSysTabPage()
    {
        InitStatic();
    }
    /// <summary>
    /// Wraps an embedded control that is expected to implement IHasPId; a fatal error is logged
    /// when it does not. If anything throws before b is set, the finally block disposes the partly
    /// built page before the exception leaves the constructor.
    /// </summary>
    public GSysTabPage(Control embdctrl)
    {
        bool b = false;
        try
        {
            InitInst();
            
            // EmbdCtrl has to be set before EmbdPId runs, because EmbdPId reads it.
            EmbdCtrl = embdctrl;
        
            if(EmbdPId()==null) {
                Module1.LogFatalError(DrareNoClassId.GSysTabPage,1,0);
            }
            // The control starts hosted in the page. UseDockForm later moves it into the dock
            // form, and RemoveDockForm moves it back.
            Controls.Add(embdctrl);
            b = true;
        }
        finally
        {
            if(!b)
                base.Dispose( true );
        }
    }
    public GSysTabPage()
    {
        bool b = false;
        try
        {
            InitInst();
            b = true;
        }
        finally
        {
            if(!b)
                base.Dispose( true );
        }
    }
    /// <summary>
    /// Marks the page invalid first, so EventsEnabled stops reporting true. It then hides and
    /// disposes the dock form, the tooltip and the embedded control. Each is set to null, so a
    /// repeated call skips them.
    /// </summary>
    private void dispose()
    {
        _StillValid = false;
        if(_DockForm!=null)
        {
            _DockForm.Visible = false;
            _DockForm.Dispose();
            _DockForm = null;
        }
        if(_ToolTip!=null)
        {
            _ToolTip.Dispose();
        }
        _ToolTip = null;
        if(EmbdCtrl!=null) {
            this.EmbdCtrl.Dispose();
        }
        EmbdCtrl = null;
    }
    public static bool AltDown { get {
        // Keys.Alt is bit 18 (0x40000) of the modifier flags; CtrlDown and ShiftDown test bits 17
        // and 16 the same way. With Ctrl+Shift held, ModifierKeys is 0x30000, so ShiftDown and
        // CtrlDown are true and AltDown is false.
        return 0!=(((int)ModifierKeys>>18)&1);
    }}
    public static bool CtrlDown { get {
        return 0!=(((int)ModifierKeys>>17)&1);
    }}
    public static bool ShiftDown { get {
        return 0!=(((int)ModifierKeys>>16)&1);
    }}
    public static bool NoModifiers { get {
        return ModifierKeys==Keys.None;
    }}
    /// <summary>
    /// Prefers the GSysControl of an embedded control that implements IGSysControl and falls back
    /// to the page's own. The setter ignores its value.
    /// </summary>
    public virtual GSysControl GSysCtrl { 
        get {
            GSysControl sc;
            if (HasEmbdCtrl) {
                sc = (BaseCtrl as IGSysControl)?.GSysCtrl;
                if (sc == null) sc = _SysCtrl;
            } else {
                sc = _SysCtrl;
        }
        return sc;
        }
        set {
        }
    }
    /// <summary>
    /// Returns the embedded control itself when there is one; otherwise returns the base control of
    /// the page's own GSysControl.
    /// </summary>
    public virtual Control BaseCtrl { 
        get {
            Control ctr;
            if (HasEmbdCtrl) {
                ctr = EmbdCtrl;
            } else {
                ctr = _SysCtrl.BaseCtrl;
        }
        return ctr;
        }
    }
    public virtual bool CanInclude { get {
        return false;
    }}
    public virtual string HelpUrl { get {
        return GSysCtrl.HelpUrl;
    }}
    public virtual string HelpKwd { get {
        return GSysCtrl.HelpKwd;
    }}
    public virtual bool StillValid { get {
        return _StillValid;
    }}
    /// <summary>
    /// With an embedded IHasPId, reads come from it and writes go both to it and to _PId; without
    /// one, only _PId is used. TabOrder below follows the same rule.
    /// </summary>
    public virtual int PageId {
        get {
            int id = _PId;

            if(HasEmbdCtrl)
            {
                IHasPId pid =  EmbdPId() ;
                if(pid!=null)
                {
                    id = pid.PageId;
                }
            }
            return id;
        }
        set  {
            _PId = value;
            if(HasEmbdCtrl)
            {
                IHasPId pid =  EmbdPId() ;
                if(pid!=null)
                {
                    pid.PageId = value;
                }
            }
        }
    }
    public virtual int TabOrder {
        get {
            int id = _TabOrder;

            if(HasEmbdCtrl)
            {
                IHasPId pid =  EmbdPId() ;
                if(pid!=null)
                {
                    id = pid.TabOrder;
                }
            }
            return id;
        }
        set  {
            _TabOrder = value;
            if(HasEmbdCtrl)
            {
                IHasPId pid =  EmbdPId() ;
                if(pid!=null)
                {
                    pid.TabOrder = value;
                }
            }
        }
    }
    public virtual bool EventsEnabled {
        get {
            // The page's own flag and its validity must both hold before an embedded IHasPId gets
            // a say. An embedded control therefore cannot re-enable a page that is disabled or
            // disposed.
            bool ok = _EventsEnabled && _StillValid;

            if(ok && HasEmbdCtrl)
            {
                IHasPId pid =  EmbdPId();
                        
                if(pid!=null) {
                    ok = pid.EventsEnabled;
                }
            }
            return ok;
        }
        set  {
            _EventsEnabled=value;
            if(HasEmbdCtrl)
            {
                IHasPId pid =  EmbdPId() ;
                if(pid!=null)
                {
                    pid.EventsEnabled = value;
                }
            }
        }
    }
    /// <summary>
    /// Setting any of the three panel texts refreshes the container header; when called from
    /// another thread, the refresh is marshalled through UpdContainerHeader.
    /// </summary>
    public virtual string P1Text {
        get { 
            return _P1Text; 
        }
        set {
            _P1Text = value;
            UpdContainerHeader();
    }}
    public virtual string P10Text {
        get { 
            return _P10Text; 
        }
        set {
            _P10Text = value;
            UpdContainerHeader();
    }}
    public virtual string P11Text {
        get { 
            return _P11Text; 
        }
        set {
            _P11Text = value;
            UpdContainerHeader();
    }}
    public string TabLabel
    {
        get { return Text; }
        set { Text = value; }
    }
    public virtual bool IsSelectedPage { get {
        return IsTheFocusPage;
    }}
    public virtual bool IsTopPage { get {
        return CheckIfTopPage();
    }}
    /// <summary>
    /// After HideDockForm the form still exists but is invisible, so the page no longer counts as
    /// floating.
    /// </summary>
    public virtual bool IsFloating { get { 
        return _DockForm!=null && _DockForm.Visible;
    }}
    public virtual  bool IsTopOrFloating { get {
        return IsTopPage || IsFloating;
    }}
    public virtual bool IsHidden { get {
        return !Visible;
    }}
    /// <summary>
    /// Returns disabled for every action id.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("ActionEnabled")]
    public virtual ActionCode this[ActionId macid] { 
        get { return ActionCode.AcCodeDsb; }
    }
    public event  EventHandler DockingChanged;
    public virtual GSysMainMenu MainMenu { 
        get { return GSysCtrl.MainMenu; }
    }
    public virtual GSysMainWindow SysMainWnd { 
        get { return GSysCtrl.SysMainWnd; }
    }
    public virtual GSysTabPage TabPage { 
        get { return this; }
    }
    public virtual bool HostTabControlOk { get {
        return HostTabControl!=null;
    }}
    public virtual bool HasNoEmbdCtrl { get {
        return EmbdCtrl==null;
    }}
    public virtual bool HasEmbdCtrl { get {
        return EmbdCtrl!=null;
    }}
    public virtual bool IsSelectedTab { get {
        return HostTabControlOk && HostTabControl.SelectedTab==this;
    }}
    /// <summary>
    /// Only answers and never moves focus. It returns false while the page floats, and also when
    /// the page already contains focus unless force is true.
    /// </summary>
    public bool RequestFocus(bool force) {
        if (_DockForm != null) return false;
        if (ContainsFocus && !force) return false;
        return true;
    }
    public virtual ContainerIndex DefaultCntnrIdx { set { _DefaultCntnrIdx  = value; } }
    /// <summary>
    /// Only a parent GSysFloatTabControl supplies a container index. Any other parent, or no
    /// parent, yields the value 0 cast to ContainerIndex.
    /// </summary>
    public virtual ContainerIndex ContainerIndex { 
        get {
            int i = 0;
            GSysFloatTabControl ftc = Parent as GSysFloatTabControl;

            if(ftc!=null) {
                i = (int)ftc.CntnrIndex;
            }

            return (ContainerIndex)i;
        }
    }
    public virtual bool IsInContainer { get {
        return ContainerIndex!=ContainerIndex.NotInIdx;
    }}
    /// <summary>
    /// Looks up the view for the current index from the main window, or returns null when the page
    /// is in no container.
    /// </summary>
    public GSysFloatContainer Cntnr
    {
        get {
            GSysFloatContainer cntnr = null;

            if(IsInContainer) {
                cntnr = SysMainWnd.View((int)ContainerIndex);
            }
            return cntnr;
        }
    }

    public System.Threading.WaitHandle ResumeHandle { 
        get {
            return _ResumeEvent.Handle();
        }
    }
    public ToolTip TabPageToolTip {
        get { return _ToolTip; }
    }
    /// <summary>
    /// Acts only when wheel scrolling is off (see MakeHorzScrollable) and a horizontal scrollbar is
    /// shown. The target is value minus three quarters of the client width, clamped at zero. With
    /// width 400 and value 500, x = 100 - 400 + 500 = 200; with value 250, x = -50, which becomes
    /// 0.
    /// </summary>
    public virtual int XScrollPos { 
        set {
            if(!MouseWheelEnabled) {
                if(HScroll) {
                    Size sz = ClientSize;
                    int w = sz.Width;
                    
                    int x = (w/4-w)+value;
                    if(x<0) {
                        x = 0;
                    }
                    Point pt = AutoScrollPosition;
                    pt.X = x;
                    AutoScrollPosition = pt;
                }
            }
       }
    }
    /// <summary>
    /// True when the recorded terminating key is Escape.
    /// </summary>
    public virtual bool Quit { 
        get {
            return TermKey==IpKeyCode.KC_Escape;
        }
    }
    public Form DockForm {
        get { return _DockForm; }
    }

    public bool MouseWheelEnabled { get; set; }

    public IpKeyCode TermKey { get; set; } 

    public ActionId TermActionId { get; set; }

    public Control EmbdCtrl { get; set; }

    public virtual bool EnableShortcutToolBar { set { _EnableShortcutToolBar = value; } }
    /// <summary>
    /// Captures the window into a GDI bitmap handle and wraps it with Image.FromHbitmap, which
    /// makes its own managed copy. The GDI handle is then deleted, so the caller owns only the
    /// returned Bitmap.
    /// </summary>
    public virtual System.Drawing.Bitmap BitMap {
        get { 
            unsafe {
                void* p = Module1.MakeHBitMapFromHWND((WindowHandle*)Handle.ToPointer());
                Bitmap returnBitMap = Image.FromHbitmap(new IntPtr(p));
                Module1.DeleteObject(p);
                return returnBitMap;
            }
        }
    }
    public virtual bool Enable { set { SetEnable(value); } }
    /// <summary>
    /// ToggleDockState sets FocusPageId to -1 when a page starts floating, so no page matches until
    /// focus is given again.
    /// </summary>
    public virtual bool IsTheFocusPage { get {
        return SysMainWnd.FocusPageId==PageId;
    }}
    public virtual bool IsNotTheFocusPage { get {
        return !IsTheFocusPage;
    }}
    public virtual bool WaitingForUser { get { return _WaitingForUser; } }
    public virtual bool ShowHelpForControl() {
        return GSysCtrl.ShowHelpForControl();
    }
    public virtual IGSysControl FindParentSysControl(Control inctr) {
        GSysControl gsys = GSysCtrl;
        return GSysControl.FindParentSysControl(inctr);
    }
    public virtual string FindHelpFileUrl() {
        return GSysCtrl.FindHelpFileUrl();
    }
    public virtual string FindHelpKwd() {
        return GSysCtrl.FindHelpKwd();
    }
    public virtual  void OnPageSelected() {
        IHasPId pid = EmbdPId();
        if(pid!=null)
            pid.OnPageSelected();
    }
    public virtual void OnPageDeselected() {
        IHasPId pid = EmbdPId(); 
        if(pid!=null)
            pid.OnPageDeselected();
    }
    /// <summary>
    /// Only an embedded IHasPId can approve closing; without one the result is false and the page
    /// stays. On approval the dock form is hidden and the page leaves its container. Closing a dock
    /// form reaches here through WhenDockFormClosed.
    /// </summary>
    public virtual bool ClosePage() {
        bool ok = false;

        IHasPId pid = EmbdPId();
        if(pid!=null) {
            ok = pid.ClosePage();

            if(ok) {
                HideDockForm();
                HidePage();
            }
        }
        return ok;
    }
    public virtual void BeforeDeletePage() {
        IHasPId pid = EmbdPId(); 
        if(pid!=null) 
            pid.BeforeDeletePage();
    }
    /// <summary>
    /// Invoke runs the work synchronously on the thread that owns the handle, so the caller waits
    /// until it is done. MakeFocusPage, MakeTopPage, HidePage and the setters further down use the
    /// same pattern.
    /// </summary>
    public virtual void UpdContainerHeader()
    {
        if(InvokeRequired)
        {
            object rv = Invoke(new MethodInvoker(this.ExecUpdContainerHeader));
        }
        else
            this.ExecUpdContainerHeader();    
    }
    public virtual  void MakeFocusPage()
    {
        if(InvokeRequired)
        {
            object rv = Invoke(new MethodInvoker(this.ExecMakeFocusPage));
        }
        else
            this.ExecMakeFocusPage();
    }
    public virtual void MakeTopPage()
    {
        if(InvokeRequired)
        {
            object rv = Invoke(new MethodInvoker(this.ExecMakeTopPage));
        }
        else
            this.ExecMakeTopPage();
    }
    public virtual void HidePage()  {
        if(InvokeRequired)
        {
            object rv = Invoke(new MethodInvoker(this.ExecHidePage));
        }
        else
            this.ExecHidePage();
    }
    public virtual void SetContextTlB() {
        GSysCtrl.SetContextTlB();
    }
    /// <summary>
    /// Only AcIdQuit is handled here: it calls Resume, which releases a thread waiting in
    /// WaitForResume, and returns true. Every other action returns false.
    /// </summary>
    public virtual bool HandleMenuItemAction(GSysMenuItem mi, GMenuItemActionInfo ai)
    {
        ActionId mId = ai.ActionId;
        bool rv = true;
        if(mId==ActionId.AcIdQuit)
            Resume();
        else
            rv = false;
        return rv;
    }
    /// <summary>
    /// Any panel other than the three text panels yields null.
    /// </summary>
    public virtual string GetPanelText(PanelName panel) {
        string s = null;

        switch(panel)
        {
        case PanelName.P1Text:	s = _P1Text;	break;
        case PanelName.P10Text:	s = _P10Text;	break;
        case PanelName.P11Text:	s = _P11Text;	break;
        }
        return s;
    }
    /// <summary>
    /// Collapse, Expand and AutoHide always report enabled. The other panels come from fields set
    /// through SetPanelStatus, and any panel not listed reports AcCodeUnknown.
    /// </summary>
    public virtual  ActionCode GetPanelStatus(PanelName panel) {
        ActionCode sts = ActionCode.AcCodeUnknown;

        switch(panel) {
        case PanelName.Dirty:			sts = _dirty;			break;
        case PanelName.ReadWrite:		sts = _ReadWrite;		break;
        case PanelName.Docked:			sts = _Dockable;		break;
        case PanelName.Collapse:	sts = ActionCode.AcCodeEnb;	break;
        case PanelName.Expand:	sts = ActionCode.AcCodeEnb;	break;
        case PanelName.AutoHide:	sts = ActionCode.AcCodeEnb;	break;
        case PanelName.ClosePanel:		sts = _CloseStatus;		break;
        }
        return sts;
    }
    /// <summary>
    /// Shows the bar only for a middle click with no modifier keys, on a page with the shortcut
    /// toolbar enabled and events enabled. HandleFocusEnter also retargets the menus and returns
    /// the context toolbar that is handed to UpdateButtons. Returns true once the bar is shown.
    /// </summary>
    public bool HandleMiddleButtonDown(MouseEventArgs ea) {
        bool onTop = false;
        if(ea.Button==MouseButtons.Middle&&NoModifiers) {
            if(_EnableShortcutToolBar) {
                GSysToolBar tlb = HandleFocusEnter();

                if(tlb!=null) {
                    _ShortcutToolBar.UpdateButtons(tlb);

                    int x,y;
                    Point pt;
                    // The mouse position is converted to client coordinates of the page, or of the
                    // dock form while floating, because ShowShortCutToolBar adds the bar to that
                    // same parent.
                    if(_DockForm==null) {
                        Point sscp = Control.MousePosition;
                        pt = PointToClient(sscp);
                    } else {
                        Point sscp = Control.MousePosition;
                        pt = _DockForm.PointToClient(sscp);
                    }


                    // The bar is centred on the mouse, pulled back 32 pixels inside the right or
                    // bottom edge when it would overflow, and finally clamped at 0. With a 200 by
                    // 40 bar on a 300 wide page and a click at x 250: x = 150, and 150 + 200 >
                    // 300, so x = 300 - 32 - 200 = 68.
                    x = pt.X - _ShortcutToolBar.Width/2;
                    y = pt.Y - _ShortcutToolBar.Height/2;

                    if(x+_ShortcutToolBar.Width>Width) {
                        x = Width-32-_ShortcutToolBar.Width;
                    }
                    if(y+_ShortcutToolBar.Height>Height) {
                        y = Height-32-_ShortcutToolBar.Height;
                    }
                    _ShortcutToolBar.Left = x<0?0:x;
                    _ShortcutToolBar.Top = y<0?0:y;
                    
                    onTop = ShowShortCutToolBar();
                }
            }
        }
        return onTop;
    }
    /// <summary>
    /// Hooks the page and every child control present at the time of the call. Controls added
    /// afterwards are not hooked, and each call adds one more handler to each control.
    /// </summary>
    public void RegisterMouseDown() {
        RegisterEmbMouseDown(this);
    }
    /// <summary>
    /// OnMouseWheel then drops wheel events, and AutoScroll lets XScrollPos take effect.
    /// </summary>
    public void MakeHorzScrollable() { 
        MouseWheelEnabled = false;
        AutoScroll = true; 
    }
    /// <summary>
    /// Module1.FilterEnterKey sees the message first; when it returns true, base processing is
    /// skipped.
    /// </summary>
    public override bool PreProcessMessage(ref Message m)
    {
        bool rv = Module1.FilterEnterKey(ref m);
        if(!rv) {
            rv = base.PreProcessMessage(ref m);
        }
        return rv;
    }
    /// <summary>
    /// On the UI thread, this makes the page the focus page and then calls Suspend. Suspend resets
    /// the resume event, so it has to happen before another thread calls WaitForResume.
    /// </summary>
    public void EnableUserInput() {
        if(InvokeRequired) {
            Invoke(new MethodInvoker(this.InvExecEnableUserInput));
        }
        else
            this.InvExecEnableUserInput();
    }
    public void HandleEnter() {
        if(InvokeRequired) {
            Invoke(new MethodInvoker(this.ExecHandleEnter));
        }
        else
            this.ExecHandleEnter();
    }
    /// <summary>
    /// The text goes to the embedded control when there is one, otherwise to the page's Text, which
    /// is also its tab label. SetTabLabel below always sets the page's Text.
    /// </summary>
    public void SetText(string s)
    {
        if(InvokeRequired)
        {
            Object[] parms = new Object[] { s };
            this.Invoke(new SimpleStringDlg(ExecSetText),parms);
        }
        else
            ExecSetText(s);
    }
    public void SetTabLabel(string s) {
        if(InvokeRequired)
        {
            Object[] parms = new Object[] { s };
            this.Invoke(new SimpleStringDlg(ExecSetTabLabel),parms);
        }
        else
            ExecSetTabLabel(s);
    }
    /// <summary>
    /// Sets Enabled without calling OnEnableChanged. SetEnable below calls that hook, and only when
    /// the value actually changes.
    /// </summary>
    public void SetPageEnabled(bool y) {
        if(InvokeRequired) {
            Object[] parms = new Object[] { y };
            this.Invoke(new SimpleBoolDlg(ExecSetPageEnabled),parms);
        } else
            ExecSetPageEnabled(y);
    }
    public void SetEnable(bool y) {
        if(InvokeRequired) {
            Object[] parms = new Object[] { y };
            this.Invoke(new SimpleBoolDlg(ExecSetEnable),parms);
        } else
            ExecSetEnable(y);
    }
    public void HideInfoBox() {
        if(InvokeRequired) {
            Invoke(new MethodInvoker(this.ExecHideInfoBox));
        }
        else
            this.ExecHideInfoBox();
    }
    public void ApplyCtxMnu(string s) {
        base.ApplyCtxMnu(s);
    }
    /// <summary>
    /// Both string state methods do nothing: no state is read, and StateToXmlString returns null.
    /// </summary>
    public override void StateFromXmlString(GSysString inxmlstr) {
    }
    public override GSysString StateToXmlString(GSysString inxmlstr) {
        return null;
    }
    public void SetDefaultCursor() {
        Cursor = Cursors.Default;
    }
    public void SetWaitCursor() {
        Cursor = Cursors.WaitCursor;
    }
    public void SetArrowCursor() {
        Cursor = Cursors.Arrow;
    }
    public void SetHandCursor() {
        Cursor = Cursors.Hand;
    }
    public void SetSizeNESWCursor() {
        Cursor = Cursors.SizeNESW;
    }
    public void SetSizeNWSECursor() {
        Cursor = Cursors.SizeNWSE;
    }
    public void SetSizeNSCursor() {
        Cursor = Cursors.SizeNS;
    }
    /// <summary>
    /// Goes through the Enable property, so the change is marshalled and OnEnableChanged fires when
    /// the value changes.
    /// </summary>
    public void MakeFrontPage() {
        Enable = true;
    }
    public void WaitForCreated() { GSysCtrl.WaitForCreated(); }
    /// <summary>
    /// Does nothing when the page is already in a container or the default view does not exist.
    /// Otherwise it adds the page to view _DefaultCntnrIdx and returns true.
    /// </summary>
    public bool AddPageToContainer() {
        bool ok = false;
        if(ContainerIndex==ContainerIndex.NotInIdx)
        {
            int i =  (int)_DefaultCntnrIdx;
            if(SysMainWnd.ViewExists(i)) {
                SysMainWnd.View(i).AddTabPage(this);
                ok = true;
            }
        }
        return ok;
    }
    public bool SignalKeyDown(KeyEventArgs ea) {
        return Module1.GetStatic().SignalKeyDown(ea);
    }
    public void SignalNoAction() {
        Module1.GetStatic().PlaySoundA(SoundId.SIdBeep);
    }
    /// <summary>
    /// Works only with an embedded control, and only when no dock form exists yet. It marks the
    /// docked status enabled-checked and hooks close and minimise, so closing the form closes the
    /// page and minimising it re-docks. It then moves the embedded control into the form, which
    /// takes it out of the page.
    /// </summary>
    public virtual void UseDockForm(bool topmost)
    {
        if(HasEmbdCtrl) {
            if(_DockForm==null) {
                _Dockable = ActionCode.AcCodeEnbCheck;
                _DockForm = new GSysDockForm(this);
                _DockForm.FormClosed += new FormClosedEventHandler(WhenDockFormClosed);
                _DockForm.Minimized += new EventHandler(this.WhenDockFormMinimized);

                _DockForm.Controls.Add(EmbdCtrl);

                _DockForm.TopMost = topmost;
                _DockForm.Show();
            }
        }
    }
    /// <summary>
    /// Reverses UseDockForm: hides the form, unhooks its events, moves the embedded control back
    /// into the page and returns the now empty form for the caller to dispose. Returns null when
    /// nothing floats.
    /// </summary>
    public virtual Form RemoveDockForm() {
        Form form = null;
        if(HasEmbdCtrl) {
            GSysDockForm df = this._DockForm;
            if(df!=null) {
                _Dockable = ActionCode.AcCodeEnb;
                df.Visible = false;
                //----
                // to avoid the cyclical call on close
                //----
                _DockForm.FormClosed -= new FormClosedEventHandler(WhenDockFormClosed);
                _DockForm.Minimized -= new EventHandler(this.WhenDockFormMinimized);
                Controls.Add(EmbdCtrl);
                BringToFront();
                form = _DockForm;
                _DockForm = null;
            }
        }
        return form;
    }
    /// <summary>
    /// Lays the dock form over the page's screen area: the client origin is mapped to screen
    /// coordinates and the client size is reused.
    /// </summary>
    public void SetDockFormBounds()
    {
        if(_DockForm!=null) {
            Point pt = new Point(0, 0);
            Point scpt = this.PointToScreen(pt);
            Size sz = ClientSize;
            _DockForm.SetDesktopBounds(scpt.X, scpt.Y, sz.Width, sz.Height);
        }
    }
    /// <summary>
    /// The re-entrance guard is cleared before DockingChanged is raised, so a handler may start
    /// another toggle. The header is then refreshed directly on the current thread.
    /// </summary>
    public void AfterDockChange() {
        if(HasEmbdCtrl) {
            _ChangeDocking = false;
            EventHandler hdlr = DockingChanged;
            if(hdlr!=null)
            {
                hdlr(this, EventArgs.Empty );
            }
            ExecUpdContainerHeader();
        }
    }

    protected virtual void OnEnableChanged() {}
    /// <summary>
    /// The event counts as handled when help was shown; the base handler still runs.
    /// </summary>
    protected override void OnHelpRequested(HelpEventArgs ea) {
        ea.Handled = ShowHelpForControl();
        base.OnHelpRequested(ea);
    }
    /// <summary>
    /// Reports the control's creation to GSysCtrl.
    /// </summary>
    protected override void OnCreateControl () { GSysCtrl.SetCreated(); }
    protected override void OnEnter(EventArgs ea) {
        base.OnEnter(ea);
        ExecHandleEnter();
    }
    /// <summary>
    /// Ctrl+letter arrives as control characters 1 to 26 (Ctrl+A is 1, Ctrl+Z is 26) and Esc as 27.
    /// Each recognised character becomes an action id, with Shift choosing the database variant of
    /// copy, cut and paste. Inside this branch ea.Handled is false, so an unrecognised character
    /// leaves rCode false and the page beeps.
    /// </summary>
    protected override void OnKeyPress(KeyPressEventArgs ea) {
        if(!ea.Handled) {
            GMenuItemActionInfo info = new GMenuItemActionInfo();
            
            info.ActionSource = MenuItemActionBy.ByOnKeyPress;

            bool rCode = true;

            switch(ea.KeyChar) {
            case '\x01': info.ActionId = ActionId.AcIdSelectAll; break;	// ctrl-a
            case '\x02': info.ActionId = ActionId.AcIdQuit; break;	// ctrl-b
            case '\x03': 
                info.ActionId = ShiftDown?ActionId.AcIdCopyFromDB:ActionId.AcIdCopyObj;
                break;	// ctrl-c
            case '\x08': info.ActionId = ActionId.AcIdDeleteObj; break;	// ctrl-h
            case '\x13': info.ActionId = ActionId.AcIdSaveToFile; break;	// ctrl-s
            case '\x16': 
                info.ActionId = ShiftDown?ActionId.AcIdPasteFromDB:ActionId.AcIdPasteObj;
                break;	// ctrl-v
            case '\x18':	// ctrl-x
                info.ActionId = ShiftDown?ActionId.AcIdCutToDB:ActionId.AcIdCutObj;
                break;
            case '\x19': info.ActionId = ActionId.AcIdRedo; break;	// ctrl-y
            case '\x1a': info.ActionId = ActionId.AcIdUndo; break;	// ctrl-z
            case '\x1b': info.ActionId = ActionId.AcIdEscape; break;	// esc
            default:	rCode = ea.Handled; break;
            }
            if(rCode) {
                // Sends the action to this page's handler, which in this class acts only on
                // AcIdQuit (Ctrl+B).
                this.HandleMenuItemAction(null, info);
            }
            else {
                SignalNoAction();
            }
            ea.Handled = rCode;
        }
        base.OnKeyPress(ea);
    }
    /// <summary>
    /// Ctrl plus a top-row digit from 1 to 9 asks the main window to select the configuration with
    /// that number. F4 sends AcIdExit to the page's own handler, and F11 switches to the primary
    /// focus page. Every key reaching this branch is marked handled, whether or not it matched.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs ea) {
        if(!ea.Handled) {
            GMenuItemActionInfo info = new GMenuItemActionInfo();

            info.ActionSource = MenuItemActionBy.ByOnKeyDown;

            switch(ea.KeyCode) {
            case Keys.D1:	// select configuration
                if(ea.Control) {
	                info.ActionParam = 1;
	                info.ActionId = ActionId.AcIdSelectConfig;
	                SysMainWnd.HandleMenuItemAction(null, info);
                }
                break;
            case Keys.D2:	// select configuration
                if(ea.Control) {
	                info.ActionParam = 2;
	                info.ActionId = ActionId.AcIdSelectConfig;
	                SysMainWnd.HandleMenuItemAction(null, info);
                }
                break;
            case Keys.D3:	// select configuration
                if(ea.Control) {
	                info.ActionParam = 3;
	                info.ActionId = ActionId.AcIdSelectConfig;
	                SysMainWnd.HandleMenuItemAction(null, info);
                }
                break;
            case Keys.D4:	// select configuration
                if(ea.Control) {
	                info.ActionParam = 4;
	                info.ActionId = ActionId.AcIdSelectConfig;
	                SysMainWnd.HandleMenuItemAction(null, info);
                }
                break;
            case Keys.D5:	// select configuration
                if(ea.Control) {
	                info.ActionParam = 5;
	                info.ActionId = ActionId.AcIdSelectConfig;
	                SysMainWnd.HandleMenuItemAction(null, info);
                }
                break;
            case Keys.D6:	// select configuration
                if(ea.Control) {
	                info.ActionParam = 6;
	                info.ActionId = ActionId.AcIdSelectConfig;
	                SysMainWnd.HandleMenuItemAction(null, info);
                }
                break;
            case Keys.D7:	// select configuration
                if(ea.Control) {
	                info.ActionParam = 7;
	                info.ActionId = ActionId.AcIdSelectConfig;
	                SysMainWnd.HandleMenuItemAction(null, info);
                }
                break;
            case Keys.D8:	// select configuration
                if(ea.Control) {
	                info.ActionParam = 8;
	                info.ActionId = ActionId.AcIdSelectConfig;
	                SysMainWnd.HandleMenuItemAction(null, info);
                }
                break;
            case Keys.D9:	// select configuration
                if(ea.Control) {
	                info.ActionParam = 9;
	                info.ActionId = ActionId.AcIdSelectConfig;
	                SysMainWnd.HandleMenuItemAction(null, info);
                }
                break;
            case Keys.F4:	// exit
                info.ActionId = ActionId.AcIdExit;
                HandleMenuItemAction(null, info);
                break;
            case Keys.F11:	// toggle focus
                SysMainWnd.UsePrimaryFocusPage();
                break;
            }
            ea.Handled = true;
        }
        base.OnKeyDown(ea);
    }
    protected override void OnLeave(EventArgs ea) {
        HandleLeave();
        base.OnLeave(ea);
    }
    /// <summary>
    /// While floating, the page only shows a placeholder: a click inside a rectangle near the
    /// middle brings the dock form forward, and any other click refocuses this page. Docked pages
    /// pass the click to HandleMiddleButtonDown, which ignores other buttons. For a 640 by 480
    /// page, hw 320, hh 240, small 15 and smaller 30 give the rectangle x 260 to 440, y 165 to 315.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs ea) {
        if(_DockForm!=null) {
            Size sz = Size;
            int hw = sz.Width/2;
            int hh = sz.Height/2;
            int small = Math.Min(hw, hh)/16;
            int smaller = small<<1;
            Rectangle r = new Rectangle(hw-2*smaller,hh-2*smaller-small,6*smaller,5*smaller);
            if(r.Contains(ea.X, ea.Y)) {
                _DockForm.BringToFront();
            } else {
                if(IsNotTheFocusPage) {
                    FocusInOnPage();
                }
            }
        }
        else
            HandleMiddleButtonDown(ea);
        base.OnMouseDown(ea);
    }
    /// <summary>
    /// Each mouse enter and leave is passed to the container's Increase and Decrease, but only
    /// while the page is in a container.
    /// </summary>
    protected override void OnMouseEnter(EventArgs ea) {
        Increase();
        base.OnMouseEnter(ea);
    }
    protected override void OnMouseLeave(EventArgs ea) {
        Decrease();
        base.OnMouseLeave(ea);
    }
    /// <summary>
    /// Docked pages paint normally. While floating, the page fills itself with a 45 degree gradient
    /// from white to BackColor, skipped when either dimension is zero. It then draws a 12 point
    /// glyph whose sizes scale with one sixteenth of the smaller half dimension.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs ea) {
        if(_DockForm==null) base.OnPaintBackground(ea);
        else
        {
            Size sz1 = Size;
            if(sz1.Width>0) {
                Size sz2 = Size;
                if(sz2.Height>0) {
                    Size sz = Size;
                    Point pt = new Point(0, 0);
                    Rectangle r1 = new Rectangle(pt, sz);
                    Rectangle r = r1;
                    Color ct = BackColor,ct2 = Color.White;
                    LinearGradientBrush b1 = new LinearGradientBrush(r,ct2,ct,45.0f);
                    ea.Graphics.FillRectangle(b1, r);
                    if(b1!=null) b1.Dispose();
                }
            }
            Size sz3 = Size;
            int hw = sz3.Width/2;
            Size sz4 = Size;
            int hh = sz4.Height/2;
            // For a 640 by 480 page: hw 320, hh 240, small 15, smaller 30 and small3 90, so hw
            // becomes 230 and tx1 becomes 110. The glyph's left bar then spans x 110 to 230 and y
            // 225 to 255, and its right block reaches x 470.
            int small = Math.Min(hw, hh)/16;
            int smaller = small<<1;
            int small3 = smaller*3;
            hw -= small3;
            int ty = hh-small;
            int tx1 = hw - smaller*4;
            Point[] pts = new Point[12];
            Point pt1 = new Point(tx1, ty);
            pts[0] = pt1;
            Point pt2 = new Point(hw, ty);
            pts[1] = pt2;
            int small5 = smaller*5;
            int uy = hh-small5-small;
            Point pt3 = new Point(hw, uy);
            pts[2] = pt3;
            Point pt4 = new Point(hw+smaller, uy);
            pts[3] = pt4;
            int small3neg = -small3 - small;
            int sy2 = hh+small3neg;
            Point pt5 = new Point(hw+smaller, sy2);
            pts[4] = pt5;
            Point pt6 = new Point(hw+smaller*8, sy2);
            pts[5] = pt6;
            int small3ph = hh+small3+small;
            Point pt7 = new Point(hw+smaller*8, small3ph);
            pts[6] = pt7;
            Point pt8 = new Point(hw+smaller, small3ph);
            pts[7] = pt8;
            int small5ph = hh+small5+small;
            Point pt9 = new Point(hw+smaller, small5ph);
            pts[8] = pt9;
            Point pt10 = new Point(hw, small5ph);
            pts[9] = pt10;
            Point pt11 = new Point(hw, hh+small);
            pts[10] = pt11;
            Point pt12 = new Point(tx1, hh+small);
            pts[11] = pt12;
            // The polygon is drawn once in gray, shifted by half of small, and then in black at
            // its own place, which leaves a drop shadow.
            float offs = small*0.5f, offsneg = -offs;
            ea.Graphics.TranslateTransform(offs,offs);
            ea.Graphics.FillPolygon(Brushes.Gray, pts);
            ea.Graphics.TranslateTransform(offsneg,offsneg);
            ea.Graphics.FillPolygon(Brushes.Black, pts);
            // smaller is 0 once the smaller half dimension is below 16 pixels. The strip is
            // skipped then, because LinearGradientBrush rejects a rectangle of zero height.
            if(smaller>0)
            {
                int tw = smaller*6;
                int ty2 = hh-smaller-smaller-small;
                Rectangle r = new Rectangle(hw+smaller, ty2, tw, small5);
                // The brush rectangle is two thirds of the strip's height, and TileFlipX repeats
                // the gradient over the rest of the fill.
                Rectangle r1 = new Rectangle(hw+smaller, ty2, tw, smaller*10/3);
                LinearGradientBrush b2 = new LinearGradientBrush(r1, Color.White, Color.Black,LinearGradientMode.Vertical);
                b2.WrapMode = System.Drawing.Drawing2D.WrapMode.TileFlipX;
                ea.Graphics.FillRectangle(b2, r);
                if(b2!=null) b2.Dispose();
            }
        }
    }
    /// <summary>
    /// The placeholder glyph depends on the page size, so a floating page is repainted whenever it
    /// resizes.
    /// </summary>
    protected override void OnSizeChanged (EventArgs ea) { 
        base.OnSizeChanged(ea);
        if(_DockForm!=null) {
            Invalidate();
        }
    }
    /// <summary>
    /// MakeHorzScrollable turns wheel scrolling off, and wheel events are then dropped here.
    /// </summary>
    protected override void OnMouseWheel(MouseEventArgs ea) {
        if(MouseWheelEnabled) 
            base.OnMouseWheel(ea);
    }
    /// <summary>
    /// Every key except Tab counts as input, so arrow and other navigation keys reach OnKeyDown,
    /// while Tab is left to focus navigation.
    /// </summary>
    protected override bool IsInputKey(Keys keyData) {
        bool inkey = false;

        if(keyData==Keys.Tab)
            inkey = false;
        else
            inkey = true;
        return inkey;
    }
    protected virtual GSysContextMenu LookupContextMenu() {
        return this.ContextMenu as GSysContextMenu;
    }
    /// <summary>
    /// The element goes to GSysCtrl first, even when it is null. Attributes and child elements are
    /// then visited with 1-based indices through the shared _Props. A null element yields no
    /// iterations, and when a child is not returned, null is passed on in its place.
    /// </summary>
    protected override void ExecStateFromXmlDoc(GXmlElement inxml)
    {
        GSysCtrl.StateFromXmlDoc(inxml);
        int attrs;
        if(inxml==null)
            attrs = 0;
        else
            attrs = inxml.Attrs;
        for(uint i=1;i<=attrs;i++)
        {
            _Props.GetXmlAttr(i,inxml);
        }
        int kids;
        if(inxml==null)
            kids = 0;
        else
            kids = inxml.Childs;
        for(uint i=1;i<=kids;i++)
        {
            XmlElement el;
            el = inxml.NthXmlEle(i);
            GXmlElement inel = null;
            if(el!=null)
                inel = new GXmlElement(el);
            _Props.GetXmlProp(inel);
        }
    }
    /// <summary>
    /// Writes through GSysCtrl.StateToXmlDoc with the given number format, then runs the same
    /// attribute and child visits over the element as the reading method above.
    /// </summary>
    protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
    {
        GSysCtrl.StateToXmlDoc(inxml,fmt);
        int attrs;
        if(inxml==null)
            attrs = 0;
        else
            attrs = inxml.Attrs;
        for(uint i=1;i<=attrs;i++)
        {
            _Props.GetXmlAttr(i,inxml);
        }
        int kids;
        if(inxml==null)
            kids = 0;
        else
            kids = inxml.Childs;
        for(uint i=1;i<=kids;i++)
        {
            XmlElement el;
            el = inxml.NthXmlEle(i);
            GXmlElement inel = null;
            if(el!=null)
                inel = new GXmlElement(el);
            _Props.GetXmlProp(inel);
        }
    }
    /// <summary>
    /// The context menu XML is applied as control state through GSysCtrl.
    /// </summary>
    protected override void ExecApplyCtxMnu(GXmlElement inxml) {
        GSysCtrl.StateFromXmlDoc(inxml);
    }
    protected void InvExecEnableUserInput() {
        ExecEnableUserInput();
    }
    /// <summary>
    /// The page is brought to the top and focused before Suspend marks it as waiting for the user.
    /// </summary>
    protected virtual void ExecEnableUserInput() { 
        ExecMakeFocusPage();
        Suspend();
    }
    /// <summary>
    /// The page is first made top page in its container, which may add it to a container, and only
    /// then given focus.
    /// </summary>
    protected virtual void ExecMakeFocusPage() {
        ExecMakeTopPage();
        FocusInOnPage();
    }
    protected virtual void OnBeforeResume() { }
    public virtual bool DragDropDataValid(DragEventArgs ea, IDragDropSource dds) {
        return false;
    }
    public virtual bool DropDataHere(DragEventArgs ea, IDragDropSource dds, uint eff) {
        return false;
    }
    /// <summary>
    /// A drop the control accepts (GetDragDropSourceData) goes to DropDataHere with the allowed
    /// effects; without Ctrl held the copy bit is cleared.
    /// </summary>
    protected unsafe bool DoOnDragDrop(System.Windows.Forms.DragEventArgs ea)
    {
        IDragDropSource dds = GetDragDropSourceData(ea);
        if (dds == null)
            return false;
        uint eff = (uint)ea.AllowedEffect;
        DDCheckCtrlDown(ea, &eff);
        return DropDataHere(ea, dds, eff);
    }

    protected override void OnDragDrop(DragEventArgs ea) {
        DoOnDragDrop(ea);
    }
    protected void OnDragLeave(DragEventArgs ea) {
        ea.Effect = DragDropEffects.None;
    }
    protected bool DDCopyBitIsSet(DragEventArgs ea) {
        return 0!=(ea.AllowedEffect&DragDropEffects.Copy);
    }
    /// <summary>
    /// Bit 3 (value 8) of KeyState is the Ctrl key. When it is clear, bit 0, which is
    /// DragDropEffects.Copy, is removed from *eff. With Copy|Move allowed (3) and Ctrl up, eff
    /// becomes 2, Move only.
    /// </summary>
    unsafe protected void DDCheckCtrlDown(DragEventArgs ea, uint* eff) {
        if(0==((ea.KeyState>>3)&1)) {
            (*eff)&=~1u;
        }
    }
    protected override void OnDragEnter(DragEventArgs ea) {
        // This event is raised when an item is dragged within the boundaries of the control   
        // In case we found the registered format we set the drop info   
        ea.Effect = (GetDragDropSourceData(ea) != null) ?   
            ea.AllowedEffect : DragDropEffects.None; 
    }
    ////////////////////////////
    // helpers
    ////////////////////////////
    protected IDragDropSource GetDragDropSource(DragEventArgs ea) {
        IDragDropSource dds = null;

        // The data format name is the full type name of IDragDropSource, with autoConvert on. A
        // payload of any other type yields null through the as cast.
        String frmt = typeof(IDragDropSource).ToString();
        Object source = ea.Data.GetData(frmt, true);

        // If there were no registered objects here we just pass null   
        if(source != null) {   
            dds = source as IDragDropSource;
        }
        return dds;
    }
    /// <summary>
    /// Filters through the virtual DragDropDataValid, which rejects everything in this class.
    /// Unless it is overridden, OnDragEnter shows no effect and drops are ignored.
    /// </summary>
    protected IDragDropSource GetDragDropSourceData(DragEventArgs ea) {
        IDragDropSource dds = GetDragDropSource(ea);
        if(dds!=null && !DragDropDataValid(ea, dds)) {
            dds = null;
        }
        return dds;
    }
    /// <summary>
    /// Null whenever the parent is not a TabControl, which also makes HostTabControlOk and
    /// IsSelectedTab false.
    /// </summary>
    private System.Windows.Forms.TabControl HostTabControl {
        get {
            return Parent as System.Windows.Forms.TabControl;
        }
    }
    /// <summary>
    /// Binds the context menu to the embedded control only when it offers both an action target and
    /// a GSysContextMenu. Otherwise the page itself becomes its target with its own context menu; the
    /// main menu targets an embedded control that is an action target in either case. It does
    /// nothing while events are disabled or the page is no longer valid.
    /// </summary>
    private GSysToolBar HandleFocusEnter() {
        GSysToolBar tlb = null;

        if(EventsEnabled) {
            GSysMainWindow msw = SysMainWnd;
            GSysMainMenu mm = msw.MainMenu;
            IMenuItemActionTarget owner = null;
            GSysContextMenu cm = null;
            if(HasEmbdCtrl) {
                owner = EmbdCtrl as IMenuItemActionTarget;
                cm = EmbdCtrl.ContextMenu as GSysContextMenu;
            }
            if(owner==null || cm==null) {
                cm = LookupContextMenu();
                owner = this;
            }
            if(cm!=null) {
                cm.Target = owner;
                tlb = cm.ToolBar;
                cm.UpdateState();
            }
            // The main window gets the new context toolbar even when it is null because no context
            // menu was found.
            msw.NewContextToolBar(tlb);

            mm.Target = EmbdCtrl as IMenuItemActionTarget ?? owner;
            mm.UpdateState();
        }
        return tlb;
    }
    private void ExecHandleEnter() {
        HandleFocusEnter();
    }
    /// <summary>
    /// A page already on top is only enabled. Otherwise the info box is hidden, the page joins its
    /// default container if it is in none, and it is enabled and selected when it sits in a
    /// container under a TabControl. The header is refreshed in both cases.
    /// </summary>
    private void ExecMakeTopPage()
    {
        if(IsTopPage) {
            Enable = true;
        } else {
            HideInfoBox();
            AddPageToContainer();

            if(IsInContainer && HostTabControlOk) {
                Enable = true;
                HostTabControl.SelectTab(this);
            }
        }
        UpdContainerHeader();
    }
    /// <summary>
    /// Only removes the page from its container; the page itself is not disposed.
    /// </summary>
    private void ExecHidePage()
    {
        if(IsInContainer) {
            HideInfoBox();
            Cntnr.RemoveTabPage(this);
        }
    }

    private void ExecSetEnable(bool y) {
        if(Enabled!=y) {
            Enabled = y;
            OnEnableChanged();
        }
    }
    /// <summary>
    /// Skipped when the page is in no container or the main window is missing.
    /// </summary>
    private void ExecUpdContainerHeader() {
        if(IsInContainer && SysMainWnd!=null) {
            Cntnr.UpdateHeader(this);
        }
    }
    private void ExecSetPageEnabled(bool y)
    {
        Enabled = y;
    }
    private void ExecSetText(String s)
    {
        if(HasEmbdCtrl)
            EmbdCtrl.Text = s;
        else
            Text = s;
    }
    private void ExecSetTabLabel(String s)
    {
        this.Text = s;
    }
    /// <summary>
    /// Creates the info box on first use, docked to fill the page. The box is added and brought to
    /// the front only when its content loads; a failure hides any box already shown.
    /// </summary>
    private object ExecShowInfoBox(String info, GSysByteStream bts, GXmlElement top) {
        if(_InfoBox==null) {
            _InfoBox = new GSysPicTextInfoBox(this);
            _InfoBox.Dock = DockStyle.Fill;
        }
        bool ok = _InfoBox.ExecShowInfoBox(info, bts, top);
        if(ok) {
            if(!Controls.Contains(_InfoBox)) {
                Controls.Add(_InfoBox);
                _InfoBox.BringToFront();
            }
        } else {
            this.ExecHideInfoBox();
        }
        return ok;
    }
    private void ExecHideInfoBox() {
        if(_InfoBox!=null) {
            if(Controls.Contains(_InfoBox)) {
                Controls.Remove(_InfoBox);
            }
        }
    }
    /// <summary>
    /// Reports whether the page is the selected tab of a parent TabControl.
    /// </summary>
    private object ExecCheckIfTopPage() { return IsSelectedTab; }
    private void RegisterEmbMouseDown(System.Windows.Forms.Control child) {
        child.MouseDown += new MouseEventHandler(this.WhenEmbMouseDown);
        int kidn;
        for(kidn=0;kidn<child.Controls.Count;kidn++) {
            System.Windows.Forms.Control kid = child.Controls[kidn];
            RegisterEmbMouseDown(kid);
        }
    }
    /// <summary>
    /// A mouse press anywhere in the hooked children makes this page the focus page.
    /// </summary>
    private void WhenEmbMouseDown(object s, MouseEventArgs e) {
        if(IsNotTheFocusPage) {
            FocusInOnPage();
        }
    }
    /// <summary>
    /// Closing the floating form asks the page to close. RemoveDockForm unhooks this handler before
    /// it takes the form away.
    /// </summary>
    private void WhenDockFormClosed(object s, FormClosedEventArgs e) {
        ClosePage();
    }
    /// <summary>
    /// Minimising the dock form re-docks the page through ToggleDockState.
    /// </summary>
    private void WhenDockFormMinimized(object s, EventArgs e) {
        if(_DockForm!=null) {
            
            this.ToggleDockState();
        }
    }
    /// <summary>
    /// Parents the shared bar to the dock form while floating and to the page otherwise, matching
    /// the coordinate space chosen in HandleMiddleButtonDown. Always returns true.
    /// </summary>
    private bool ShowShortCutToolBar() {
        bool rv = false;
        if(_DockForm!=null) {
            _DockForm.Controls.Add(_ShortcutToolBar);
        } else {
            Controls.Add(_ShortcutToolBar);
        }
        _ShortcutToolBar.BringToFront();
        
        rv = true;

        return rv;
    }
    private void HideDockForm() {
        if(_DockForm!=null)
            _DockForm.Visible=false;
    }
    /// <summary>
    /// Only a managed dispose runs dispose(). The finally block makes sure the base is disposed
    /// even if tearing down the children throws.
    /// </summary>
    protected override void Dispose(bool a) {
        if(a) {
            try {
                dispose();
            }
            finally {
                base.Dispose(true);
            }
        }
        else
             base.Dispose(false);
    }
    /// <summary>
    /// Both constructors call this first. Pages start disabled, valid, event-enabled, with the
    /// shortcut toolbar and wheel scrolling on. Panel statuses start unknown, except close, which
    /// starts enabled.
    /// </summary>
    void InitInst()
    {
        BackColor = SystemColors.Control;
        Enabled = false;
        _PId = 0;
        _TabOrder = 0;
        _EventsEnabled = true;
        _StillValid = true;
        _EnableShortcutToolBar = true;
        MouseWheelEnabled = true;
        _CloseStatus = ActionCode.AcCodeEnb;
        _dirty = ActionCode.AcCodeUnknown;
        _ReadWrite = ActionCode.AcCodeUnknown;
        _Dockable = ActionCode.AcCodeUnknown;

        EmbdCtrl = null;
        TermKey = IpKeyCode.KC_Null;
        TermActionId = ActionId.AcIdNoAction;
        _InfoBox = null;
        _ToolTip = new ToolTip();

        _ResumeEvent = new GEvent();
        _SysCtrl = new GSysControl(this, this);
    }
    /// <summary>
    /// Null when there is no embedded control or it does not implement IHasPId; every forwarding
    /// member falls back to the page's own fields in that case.
    /// </summary>
    IHasPId EmbdPId() {
        IHasPId pid = null;
        if(HasEmbdCtrl) {
            pid = EmbdCtrl as IHasPId;
        }
        return pid;
    }
    /// <summary>
    /// Runs once for the type, so every page shares the same property names and the same shortcut
    /// toolbar.
    /// </summary>
    static void InitStatic()
    {
        _Props = new GXmlEnumProps();
        _Props.Props = Enum.GetNames(typeof(IdProp));
        _Props.Attrs = Enum.GetNames(typeof(IdAttr));
        _ShortcutToolBar = new GSysShortcutToolBar();
    }
    /// <summary>
    /// Collapse, Expand and AutoHide are not stored, since GetPanelStatus always reports them as
    /// enabled. The header is refreshed on every call, whether or not a value was stored.
    /// </summary>
    public void SetPanelStatus(PanelName panel, ActionCode code) {
        switch(panel) {
        case PanelName.Dirty:			_dirty = code;			break;
        case PanelName.ReadWrite:		_ReadWrite = code;		break;
        case PanelName.Docked:			_Dockable = code;		break;
        case PanelName.ClosePanel:		_CloseStatus = code;	break;
        }
        UpdContainerHeader();
    }
    public virtual void SetDirty() {
        SetDirty(true);
    }
    public void SetDirty(bool dirty) {
        ActionCode code = dirty?ActionCode.AcCodeEnb:ActionCode.AcCodeDsb;
        SetPanelStatus(PanelName.Dirty, code);
    }
    public void SetReadOnly(bool ronly) {
        ActionCode code = ronly?ActionCode.AcCodeEnb:ActionCode.AcCodeDsb;
        SetPanelStatus(PanelName.ReadWrite, code);
    }
    /// <summary>
    /// The mapping is inverted: dock true stores AcCodeDsb and dock false stores AcCodeEnb.
    /// </summary>
    public void SetDocked(bool dock) {
        ActionCode code = dock?ActionCode.AcCodeDsb:ActionCode.AcCodeEnb;
        SetPanelStatus(PanelName.Docked, code);
    }
    public virtual void HandleTabLabelClick() { }
    /// <summary>
    /// Resets the resume event and marks the page as waiting, so a later WaitForResume blocks until
    /// Resume.
    /// </summary>
    public void Suspend() { 
        _ResumeEvent.Reset();
        _WaitingForUser = true;
    }
    /// <summary>
    /// OnBeforeResume runs before the event is set, so its work is done before the waiting thread
    /// wakes.
    /// </summary>
    public void Resume() { 
        OnBeforeResume();
        _ResumeEvent.Set(); 
    }
    /// <summary>
    /// Blocks the calling thread until Resume. Resume is reached from the page's key and menu
    /// handling, which run on the UI thread.
    /// </summary>
    public void WaitForResume() {
        _ResumeEvent.Wait();
        _WaitingForUser = false;
    }
    /// <summary>
    /// Floats or re-docks the embedded control. Floating creates a non-topmost form over the page's
    /// current screen area and sets the main window's focus page id to -1; re-docking disposes the
    /// old form. The guard stays set until AfterDockChange clears it.
    /// </summary>
    public void ToggleDockState() {
        if(HasEmbdCtrl) {
            if(!_ChangeDocking) {
                _ChangeDocking = true;

                if(_DockForm==null) {
                    UseDockForm(false);
                    SetDockFormBounds();
                    SysMainWnd.FocusPageId = -1;
                } else {
                    Form oldForm = RemoveDockForm();
                    if(oldForm!=null) oldForm.Dispose();
                }

                AfterDockChange();
            }
        }
    }
    /// <summary>
    /// Tells the main window that focus has to be re-evaluated after the page loses it.
    /// </summary>
    public void HandleLeave() {
        SysMainWnd.MustUpdateFocus();
    }
    /// <summary>
    /// Returns true only when the page was not already the focus page; in that case focus is taken
    /// from the containers and handed to this page's container. Unless the page already contains
    /// focus, keyboard focus moves to it and then to its next tab-stop child, wrapping around.
    /// </summary>
    public bool FocusInOnPage() {
        bool rv = IsNotTheFocusPage;
        if(rv) {
            SysMainWnd.ContainerFocusOut();
            GSysFloatContainer con = Cntnr;
            if(con!=null) {
                con.HandleFocusIn(PageId);
            }
        }
        if(!ContainsFocus) {
            Focus();
            SelectNextControl(this, true, true, true, true);
        }
        return rv;
    }
    public void Increase() {
        if(IsInContainer) {
            Cntnr.Increase();
        }
    }
    public void Decrease() {
        if(IsInContainer)
            Cntnr.Decrease();
    }
    /// <summary>
    /// InitStatic passes the names of this enum and of IdAttr to _Props as its property and
    /// attribute lists.
    /// </summary>
    enum IdProp : int {
        PIdText = 0,			// 0
    }

    enum IdAttr : int {
    AIdDsgName = 0,	// 0
    }
    delegate object ShowInfoBoxDlg(String info, GSysByteStream bts, GXmlElement top);
}
}
