/*
 * Builds the application's main window and gives other threads a way to add pages to it and show
 * pages in it. The static constructor builds the shared XML properties. The instance constructor
 * runs InitInst, which creates the status strip, the CAD view service, the layout helper and the
 * standing input dialogs; if that throws, the window disposes itself. Each public Add or Show
 * method checks InvokeRequired and, when needed, calls Invoke to run its Exec counterpart on the
 * UI thread. The Exec method parses the XML, builds the page, puts it into a container with
 * ExecAddToContainer, waits for creation and hooks up its delegates. Layout edits go through
 * _MainFormLyo, and CAD views go through _cadService.
 */
using System;
using System.Windows.Forms;
using GSys; /* GSysControl, GSysSWFControl[s], GSysStatusStrip, GSysDialogPage */
using GDef; /* GMainWindow, GRichTextBox */
using GCad; /* IMainWindow, GCadEventDelegates, GQViewBox, OcMultipleTreeView */

namespace Apl
{
  public partial class GMW : GMainWindow, IMainWindow
  {
    protected override void InitInst()
    {
      // The inherited initialisation runs first, so every assignment below happens after it.
      base.InitInst();
      this.MainStatusStrip = new GStatusStrip();
    /*Form*/
      this.MinimumSize =  new System.Drawing.Size(600,450);
    /*LayoutMainWindow*/
      _DBsEvntDispatcher = new GQDBsEvntDispatcher();
      // CadEvntDispatcher, NPtViewToUse, CadDialogPage and the AddViewBox family all forward to
      // this service, so it must exist before any of them is used.
      _cadService = new GCadViewService(this);
      {
        // This bottom-docked panel is only created and stored here; nothing in this method puts it
        // into a parent control.
        var tabp = new System.Windows.Forms.Panel();
        this._ContextToolBarPanel = tabp;
        tabp.Dock = System.Windows.Forms.DockStyle.Bottom;

      }

      // This layout helper is the one object that CopyToStandardLayout, ModifyStandardLayout and
      // SaveLayout forward to.
      _MainFormLyo = new GQMainFormLyo(this);
      AnyKeyForm = new GSysAnyKey();
      YesNoForm = new GMsgBoxYesNo();
      MainTextInputBox = new GQTextInputBox();
      MainValueInputBox = new GQValueInputBox();
      MainNameInputBox = new GQNameInputBox();
      _PassWordDialog = new GQPassWordDialog();
      // The window icon comes from the module's shared icon store, looked up by a fixed key.
      this.Icon = Module1.GetIconStore().GetIcon(new GSysString("Q7"));
    }

    /// <summary>
    /// ExecAddQDBsView registers each new DBs view here, and ExecVerifyDBsViews asks this
    /// dispatcher to check them.
    /// </summary>
    public GQDBsEvntDispatcher DBsEvntDispatcher { get { return _DBsEvntDispatcher; } }
    public GCadViewService CadViewService { get { return _cadService; } }

    /**
     *** @name IMainWindow Members
     *** @{ **/
     /*  Properties  */
    public GCad.GCadEventDispatcher CadEvntDispatcher { get { return _cadService.CadEvntDispatcher; } }

    /// <summary>
    /// This is read from the CAD service on every access and is not cached here.
    /// </summary>
    public virtual bool NPtViewToUseEnabled { get { return _cadService.NPtViewToUseEnabled; } }

    public override GSysMainWindow SysMainWnd
    {
      // The window itself acts as the system main window.
      get { return this; }
    }
    /// <summary>
    /// Holds the single password dialog built in InitInst, which ExecShowPwdDialog reuses for every
    /// request.
    /// </summary>
    public GQPassWordDialog PassWordDialog { get { return _PassWordDialog; } }
    /** @} Components and Controls **/
    /** @name Components and Controls
     *** @{ **/
    public GSysAnyKey AnyKeyForm { get; set; }
    /// <summary>
    /// Built once in InitInst and reused by every YesNoEvent call.
    /// </summary>
    public GMsgBoxYesNo YesNoForm { get; set; }
    /// <summary>
    /// ExecMakeLogoBoxTopPage raises this box, and ExecAddGQPicTextBox does not add delegates to a
    /// box labelled DrareNoLogoBox.
    /// </summary>
    public GQPicTextBox DrareNoLogoBox { get; set; }
    public GRichTextBox MainQRichTextBox { get; set; }
    public GQHelpDialogPage HelpDialogPage { get; set; }
    public GQPicTextBox MainPicTextBox { get; set; }
    /// <summary>
    /// Both DisplayInfoText overloads call this box, so it must be assigned before either of them
    /// runs.
    /// </summary>
    public GQInfoBox MainInfoBox { get; set; }
    /// <summary>
    /// ExecShowStartPage creates this page on first use, and OnFormClosing checks it for null
    /// before it resumes the page.
    /// </summary>
    public GQStartPage StartPage { get; set; }
    public GQBugReportPage BugReportPage { get; set; }
    public GQValueInputBox MainValueInputBox { get; set; }
    public GQTextInputBox MainTextInputBox { get; set; }
    public GQNameInputBox MainNameInputBox { get; set; }
    /** @} Control Views **/
    public bool ShowLastError { get; set; }
    /** @name Ip Variables
     ** @{ **/
    public GMW.PhaseId IpPhaseCode { get; set; }
    /// <summary>
    /// InitMainNPtMeas, ExecShutdown and OnFormClosing call this page without a null check.
    /// </summary>
    public GQMainLSEPage MainLSE { get; set; }
    public GQCmdTreePage MainCmdTree { get; set; }
    public GQDBsSearchView MainDBsSearch { get; set; }
    /** @} **/
    /** @name Nominal Points Measurement
     ** @{ **/
    public GQNPtMeasPage MainNPtMeas { get; set; }
    public GQEvaEvalPage MainEvaEval { get; set; }
    public GQVisuEvalPage MainVisuEval { get; set; }
    public GCad.GQViewBox MainEvaView { get; set; }
    /// <summary>
    /// Both the getter and the setter forward to the CAD service, so this window keeps no view of
    /// its own.
    /// </summary>
    public virtual GCad.GQViewBox NPtViewToUse {
      get { return _cadService.NPtViewToUse; }
      set { _cadService.NPtViewToUse = value; }
    }
    /// <summary>
    /// Both the getter and the setter forward to the CAD service, like NPtViewToUse.
    /// </summary>
    public GCad.GQViewerPage CadDialogPage { get { return _cadService.CadDialogPage; } set { _cadService.CadDialogPage = value; } }
    /** @} Container Variations **/
    /** @} Private types  and   data **/
    #region Private types and data

    public delegate object AddQBaseLSEPageDlg(string label, string xmls, GKQDBStr buf, ContainerIndex ci);

    /// <summary>
    /// The values are explicit, from 0 to 4, so their integer casts stay the same if members are
    /// reordered.
    /// </summary>
    public enum PhaseId : int
    {
      PhaseIdIp = 0,
      PhaseIdMeas = 1,
      PhaseIdEval = 2,
      PhaseIdDialog = 3,
      PhaseIdEdit = 4,
    }

    /// <summary>
    /// This static field is shared by all instances and is set once, by InitStatic, from the static
    /// constructor.
    /// </summary>
    private static GXmlProps _Props;

    private GQDBsEvntDispatcher _DBsEvntDispatcher;

    private GQActionTriggerBox _ActionTriggerBox;

    private GQMainFormLyo _MainFormLyo;

    private GQPassWordDialog _PassWordDialog;

    private GCadViewService _cadService;
    #endregion Private types and data
    /** @} **/

    /** @name Methods
     ** @{ **/
    /** @name Instance management
     *** @{ **/
    /** @name Constructors
     *** @{ **/
    static GMW()
    {
      // This runs before the first instance is built or any static member is used, so _Props
      // exists before InitInst runs.
      InitStatic();
    }
    /** @} Destructor **/
    public GMW()
    {
      // done stays false if InitInst throws, so the finally block disposes the half-built window
      // and the exception still reaches the caller.
      bool done=false;
      try {
        InitInst();
        done = true;
      }
      finally {
        // On success done is true, so nothing is disposed.
        if(!done) Dispose(true);
      }
    }

    /** @} **/
    /** @} Object methods **/
    /** @name MWnd services
     *** @{ **/
    /* From IMainWindow */
    public GQInfoBox AddGQInfoBox(string label, string xmls, ContainerIndex ci)
    {
      // When the caller is not on the UI thread, Invoke blocks until ExecAddGQInfoBox has run
      // there, then returns its object. The as cast yields null if that object is of another type.
      if(this.InvokeRequired) {
        return  this.Invoke(new GSysMainWindow.AddToCntnrDlg(ExecAddGQInfoBox),label, xmls, ci) as GQInfoBox;
      }
      else return ExecAddGQInfoBox(label, xmls, ci) as GQInfoBox;
    }
    /// <summary>
    /// The int tab order is passed where the Exec method expects a ValueType, so it is boxed on
    /// both paths, and ExecAddQDBsView unboxes it into TabOrder.
    /// </summary>
    public GQDBsView AddQDBsView(string label, string xmls, ContainerIndex ci, int to)
    {
      if(this.InvokeRequired) {
        return  this.Invoke(new GSysMainWindow.AddDBsViewIDlg(ExecAddQDBsView),label, xmls, ci, to) as GQDBsView;
      }
      else return ExecAddQDBsView(label, xmls, ci, to) as GQDBsView;
    }
    
    /// <summary>
    /// This uses the same delegate type as AddQDBsView, but the page it builds is not registered
    /// with DBsEvntDispatcher.
    /// </summary>
    public GQDBsSearchView AddQDBsSearchView(string label, string xmls, ContainerIndex ci, int to)
    {
      if(this.InvokeRequired) {
        return  this.Invoke(new GSysMainWindow.AddDBsViewIDlg(ExecAddQDBsSearchView),label, xmls, ci, to) as GQDBsSearchView;
      }
      else return ExecAddQDBsSearchView(label, xmls, ci, to) as GQDBsSearchView;
    }
    
    /// <summary>
    /// ExecAddGQDialogPage may pick a tab label other than the one given; see its label rules.
    /// </summary>
    public GQDialogPage AddGQDialogPage(string label, string xmls, ContainerIndex ci)
    {
      if(this.InvokeRequired) {
        return  this.Invoke(new GSysMainWindow.AddToCntnrDlg(ExecAddGQDialogPage),label, xmls, ci) as GQDialogPage;
      }
      else return ExecAddGQDialogPage(label, xmls, ci) as GQDialogPage;
    }
    /// <summary>
    /// The page built here becomes the window's primary focus page and brings two hidden child
    /// pages with it.
    /// </summary>
    public GQMainLSEPage AddGQMainLSEPage(string label, string xmls, ContainerIndex ci)
    {
      if(this.InvokeRequired) {
        return  this.Invoke(new GSysMainWindow.AddToCntnrDlg(ExecAddGQMainLSEPage),label, xmls, ci) as GQMainLSEPage;
      }
      else return ExecAddGQMainLSEPage(label, xmls, ci) as GQMainLSEPage;
    }
    public GQCmdTreePage AddGQCmdTreePage(string label, string xmls, ContainerIndex ci)
    {
      if(this.InvokeRequired) {
        return  this.Invoke(new GSysMainWindow.AddToCntnrDlg(ExecAddGQCmdTreePage),label, xmls, ci) as GQCmdTreePage;
      }
      else return ExecAddGQCmdTreePage(label, xmls, ci) as GQCmdTreePage;
    }
    /// <summary>
    /// lnk is boxed into a ValueType, and the Exec method unboxes it to decide whether to add
    /// delegates.
    /// </summary>
    public GQEditObjPage AddQEditObjPage(string label, string xmls, ContainerIndex ci, bool lnk)
    {
      if(this.InvokeRequired) {
        return  this.Invoke(new GSysMainWindow.AddDBsViewBDlg(ExecAddQEditObjPage),label, xmls, ci, lnk) as GQEditObjPage;
      }
      else return ExecAddQEditObjPage(label, xmls, ci, lnk) as GQEditObjPage;
    }
    public GQViewAttrPage AddQViewAttrPage(string label, string xmls, ContainerIndex ci, bool lnk)
    {
      if(this.InvokeRequired) {
        return  this.Invoke(new GSysMainWindow.AddDBsViewBDlg(ExecAddQViewAttrPage),label, xmls, ci, lnk) as GQViewAttrPage;
      }
      else return ExecAddQViewAttrPage(label, xmls, ci, lnk) as GQViewAttrPage;
    }
    public GQTablePage AddGQTablePage(string label, string xmls, ContainerIndex ci)
    {
      if(this.InvokeRequired) {
        return  this.Invoke(new GSysMainWindow.AddToCntnrDlg(ExecAddGQTablePage),label, xmls, ci) as GQTablePage;
      }
      else return ExecAddGQTablePage(label, xmls, ci) as GQTablePage;
    }
    public GQPicTextBox AddGQPicTextBox(string label, string xmls, ContainerIndex ci)
    {
      if(this.InvokeRequired) {
        return  this.Invoke(new GSysMainWindow.AddToCntnrDlg(ExecAddGQPicTextBox),label, xmls, ci) as GQPicTextBox;
      }
      else return ExecAddGQPicTextBox(label, xmls, ci) as GQPicTextBox;
    }
    public GQHelpDialogPage AddGQHelpDialogPage(string label, string xmls, ContainerIndex ci)
    {
      if(this.InvokeRequired) {
        return  this.Invoke(new GSysMainWindow.AddToCntnrDlg(ExecAddGQHelpDialogPage),label, xmls, ci) as GQHelpDialogPage;
      }
      else return ExecAddGQHelpDialogPage(label, xmls, ci) as GQHelpDialogPage;
    }
    public GQEditButtonPage AddGQEditButtonPage(string label, string xmls, ContainerIndex ci)
    {
      if(this.InvokeRequired) {
        return  this.Invoke(new GSysMainWindow.AddToCntnrDlg( ExecAddGQEditButtonPage),label, xmls, ci) as GQEditButtonPage;
      }
      else return ExecAddGQEditButtonPage(label, xmls, ci) as GQEditButtonPage;
    }
    public GQToolCollectionView AddGQToolCollectionView(string label, string xmls, ContainerIndex ci)
    {
      if(this.InvokeRequired) {
        return  this.Invoke(new GSysMainWindow.AddToCntnrDlg( ExecAddGQToolCollectionView),label, xmls, ci) as GQToolCollectionView;
      }
      else return ExecAddGQToolCollectionView(label, xmls, ci) as GQToolCollectionView;
    }
    public GQFeatureTreePage AddGQFeatureTreePage(string label, string xmls, ContainerIndex ci)
    {
      if(this.InvokeRequired) {
        return  this.Invoke(new GSysMainWindow.AddToCntnrDlg( ExecAddGQFeatureTreePage),label, xmls, ci) as GQFeatureTreePage;
      }
      else return ExecAddGQFeatureTreePage(label, xmls, ci) as GQFeatureTreePage;
    }
    public GQEditTolBandPage AddGQEditTolBandPage(string label, string xmls, ContainerIndex ci)
    {
      if(this.InvokeRequired) {
        return  this.Invoke(new GSysMainWindow.AddToCntnrDlg( ExecAddGQEditTolBandPage),label, xmls, ci) as GQEditTolBandPage;
      }
      else return ExecAddGQEditTolBandPage(label, xmls, ci) as GQEditTolBandPage;
    }

    public GQEditNPtPage AddGQEditNPtPage(string label, string xmls, ContainerIndex ci)
    {
      if(this.InvokeRequired) {
        return  this.Invoke(new GSysMainWindow.AddToCntnrDlg( ExecAddGQEditNPtPage),label, xmls, ci) as GQEditNPtPage;
      }
      else return ExecAddGQEditNPtPage(label, xmls, ci) as GQEditNPtPage;
    }
    public GQEditEvaPage AddGQEditEvaPage(string label, string xmls, ContainerIndex ci)
    {
      if(this.InvokeRequired) {
        return  this.Invoke(new GSysMainWindow.AddToCntnrDlg( ExecAddGQEditEvaPage),label, xmls, ci) as GQEditEvaPage;
      }
      else return ExecAddGQEditEvaPage(label, xmls, ci) as GQEditEvaPage;
    }
    /// <summary>
    /// The extra buffer argument does not fit GSysMainWindow's delegate types, so this call uses
    /// the AddQBaseLSEPageDlg delegate declared in this class.
    /// </summary>
    public GQBaseLSEPage AddQBaseLSEPage(string label, string xmls, GKQDBStr buf, ContainerIndex ci)
    {
      if(this.InvokeRequired) {
        return  this.Invoke(new AddQBaseLSEPageDlg(ExecAddQBaseLSEPage),label, xmls, buf, ci) as GQBaseLSEPage;
      }
      else return ExecAddQBaseLSEPage(label, xmls, buf, ci) as GQBaseLSEPage;
    }
    /// <summary>
    /// The page built here starts hidden and also creates the NPt view box through the CAD service.
    /// </summary>
    public GQNPtMeasPage AddGQNPtMeasPage(string label, string xmls, ContainerIndex ci)
    {
      if(this.InvokeRequired) {
        return  this.Invoke(new GSysMainWindow.AddToCntnrDlg(ExecAddGQNPtMeasPage),label, xmls, ci) as GQNPtMeasPage;
      }
      else return ExecAddGQNPtMeasPage(label, xmls, ci) as GQNPtMeasPage;
    }
    #region NPt Pages
    /// <summary>
    /// Unlike the methods around it, this one does not check InvokeRequired. MainLSE, MainEvaEval
    /// and MainNPtMeas must all be assigned first, or a NullReferenceException follows.
    /// </summary>
    public void InitMainNPtMeas()
    {
      MainLSE.AddDMEIdleDelegate();
      MainEvaEval.AddDMEIdleDelegate();
      MainNPtMeas.AddDMEIdleDelegate();
      MainNPtMeas.HidePage();
    }
    /// <summary>
    /// The page built here starts hidden, and its visual evaluation page is built from the same
    /// parsed XML.
    /// </summary>
    public GQEvaEvalPage AddGQEvaEvalPage(string label, string xmls, ContainerIndex ci)
    {
      if(this.InvokeRequired) {
        return  this.Invoke(new GSysMainWindow.AddToCntnrDlg(ExecAddGQEvaEvalPage),label, xmls, ci) as GQEvaEvalPage;
      }
      else return ExecAddGQEvaEvalPage(label, xmls, ci) as GQEvaEvalPage;
    }
    public GQVisuEvalPage AddGQVisuEvalPage(string label, string xmls, ContainerIndex ci)
    {
      if(this.InvokeRequired) {
        return  this.Invoke(new GSysMainWindow.AddToCntnrDlg(ExecAddGQVisuEvalPage),label, xmls, ci) as GQVisuEvalPage;
      }
      else return ExecAddGQVisuEvalPage(label, xmls, ci) as GQVisuEvalPage;
    }
    #endregion NPt Pages
    /// <summary>
    /// MethodInvoker wraps the parameterless Exec method; Invoke waits for it to finish and
    /// discards its result.
    /// </summary>
    public void AddDefPages()
    {
      if(this.InvokeRequired) {
        this.Invoke(new MethodInvoker(ExecAddDefPages));
      }
      else ExecAddDefPages();
    }
    public void VerifyDBsViews()
    {
      if(this.InvokeRequired) {
        this.Invoke(new MethodInvoker(ExecVerifyDBsViews));
      }
      else ExecVerifyDBsViews();
    }
    /// <summary>
    /// SimpleBoolDlg carries the single flag through to ExecMakeLogoBoxTopPage when Invoke is used.
    /// </summary>
    public void MakeLogoBoxTopPage(bool y)
    {
      if(this.InvokeRequired) {
        this.Invoke(new SimpleBoolDlg(ExecMakeLogoBoxTopPage),y);
      }
      else ExecMakeLogoBoxTopPage(y);
    }
    /// <summary>
    /// The Exec counterpart saves layout 0 before it prepares the four main pages for deletion.
    /// </summary>
    public void Shutdown()
    {
      if(this.InvokeRequired) {
        this.Invoke(new MethodInvoker(ExecShutdown));
      }
      else ExecShutdown();
    }

    public void ResetMainWindow()
    {
      if(this.InvokeRequired) {
        this.Invoke(new MethodInvoker(ExecResetMainWindow));
      }
      else ExecResetMainWindow();
    }
    public void ShowStartPage()
    {
      if(this.InvokeRequired) {
        this.Invoke(new MethodInvoker(ExecShowStartPage));
      }
      else ExecShowStartPage();
    }
    public void ShowBugReportPage()
    {
      if(this.InvokeRequired) {
        this.Invoke(new MethodInvoker(ExecShowBugReportPage));
      }
      else ExecShowBugReportPage();
    }
    public void HideBrowserPages()
    {
      if(this.InvokeRequired) {
        this.Invoke(new MethodInvoker(ExecHideBrowserPages));
      }
      else ExecHideBrowserPages();
    }
    #region View Services
    /* From IMainWindow */
    public GCad.GQViewBox AddViewBox(string label, string fnam, ContainerIndex cidx, bool meas)
    {
      // The CAD view methods forward straight to _cadService, without the InvokeRequired check the
      // page methods use.
      return _cadService.AddViewBox(label, fnam, cidx, meas);
    }
    public GCad.GQLegendViewBox AddLegendViewBox(string label, string fnam, ContainerIndex cidx, System.Drawing.RectangleF psz, System.Drawing.RectangleF imgBnds)
    {
      return _cadService.AddLegendViewBox(label, fnam, cidx, psz, imgBnds);
    }
    #endregion View Services
    public GCad.OcMultipleTreeView AddCadTreeViewsPage(string label, ContainerIndex ci)
    {
      return _cadService.AddCadTreeViewsPage(label, ci);
    }
    public GCad.GQViewerPage AddCadDialogPage(string label, ContainerIndex ci)
    {
      return _cadService.AddCadDialogPage(label, ci);
    } /* End QMWnd services */
    /// <summary>
    /// Overridden with an empty body, so calling it on this window has no effect.
    /// </summary>
    public override void SetContextTlB()
    {
    }
    /// <summary>
    /// The handle from GetI4WndHandle is returned as a native window pointer, which is why the
    /// method is unsafe.
    /// </summary>
    public unsafe HWND__* GetWndHandle()
    {
      return GetI4WndHandle();
    }
    /// <summary>
    /// Switching the foreground window goes through the same UI-thread marshalling as the page
    /// methods.
    /// </summary>
    public void SwitchToThisWindow()
    {
      if(this.InvokeRequired) {
        this.Invoke(new MethodInvoker(ExecSwitchToThisWindow));
      }
      else ExecSwitchToThisWindow();
    }

    public void HideErrorLog()
    {
      // The logo box is requested only when the error log view is on top. The call passes false,
      // so the logo box is raised only if it is already in its container.
      if(GQErrorLogItm.LogViewOnTop()) {
        MakeLogoBoxTopPage(false);
      }
    }
    public DialogResult ShowPressKeyForm()
    {
      DialogResult vl;
      // SetPauseAndWait returns a severity code as an int, and the switch turns it into a dialog
      // result.
      int  ty=MainStatusStrip.SetPauseAndWait();
      switch(ty) {
      // default shares the PauseAndContinue branch, so any unknown code gives Yes. For example,
      // PauseAndAbort gives No and PauseAndShutdown gives Abort.
      default:
      case (int)GSys.ErrorSeverity.PauseAndContinue :
        vl = DialogResult.Yes;
        break;
      case (int)GSys.ErrorSeverity.PauseAndAbort :
        vl = DialogResult.No;
        break;
      case (int)GSys.ErrorSeverity.PauseAndShutdown :
        vl = DialogResult.Abort;
        break;
      }
      return vl;
    }
    /* QWidgets.QMainWindow Necessities
     */
    public unsafe void DisplayInfoText(DBs.KQName* txn)
    {
      // The main UI window is activated first so that the info text appears in a visible window.
      ActivateMainUIWnd();
      MainInfoBox.DisplayInfoText(txn);
    }
    public unsafe void DisplayInfoText(DBs.DBsU u, DBs.TypeId.QDaTy typ, KString* n, int i)
    {
      ActivateMainUIWnd();
      MainInfoBox.DisplayInfoText(u, typ, n, i);
    }
    public void ShowLastErrorMessage(bool force)
    {
      // The flag is cleared before the lookup, so a pending request is used up even when no error
      // item exists.
      if(force || ShowLastError) {
        ShowLastError = false;
        GDef.GErrorLogItem err = GQErrorLogItm.GetLastErrorLogItem();
        if(err != null) {
          System.Windows.Forms.MessageBoxIcon icn;
          string ttl = "Error From Quindos or IppServer";
          System.Text.StringBuilder stb = new System.Text.StringBuilder();
          string msg ;
          stb.Append("Timestamp : ");
          // The timestamp is the moment the box is shown, not when the error was logged; the
          // 24-hour format with milliseconds gives, for example, 14:05:09.123.
          DateTime t = DateTime.Now;
          stb.Append(t.ToString("HH:mm:ss.fff"));
          stb.AppendLine();
          stb.Append("Error Severity Classification : ");
          // Each severity letter chooses both an icon and a label, for example 'W' gives the
          // warning icon and "Warning". Any other letter falls to the error icon and "Severe".
          switch(err.SevCodeChar) {
            case 'F' : icn = MessageBoxIcon.Error; stb.Append("Fatal"); break;
            case 'I' : icn = MessageBoxIcon.Information; stb.Append("Infomation"); break;
            case 'U' : icn = MessageBoxIcon.Error; stb.Append("User Interaction required"); break;
            case 'W' : icn = MessageBoxIcon.Warning; stb.Append("Warning"); break;
            default : icn = MessageBoxIcon.Error; stb.Append("Severe"); break;
          }
          stb.AppendLine();
          stb.Append("ProgramId  : "); stb.Append(err.Pide); stb.AppendLine();
          stb.Append("ErrorPosId : "); stb.Append(err.ErrPosId); stb.AppendLine();
          stb.Append("ErrorMsgId : "); stb.Append(err.CdHNam); stb.AppendLine();
          stb.Append("Error Text : "); stb.Append(err.Emsg); stb.AppendLine();
          msg = stb.ToString();
          // The message box has only an OK button, so its result carries no choice and is not
          // read.
          ShowMessageBox(msg, ttl, MessageBoxButtons.OK, icn, null);
        }
      }
    }
    public unsafe bool YesNoEvent(DBs.DBsU txc, DBs.TypeId.QDaTy txy, KString *txn, int txi, KString* title, ErrSevCode sc)
    {
      return YesNoForm.ShowYes(txc, txy, txn, txi, title, sc);
    }
    public unsafe bool TextInputEvent(KString* intext, KString* msgstr, KString* title)
    {
      // intext is both the input to the dialog and its output. It is overwritten only when ShowOk
      // returns true, so a cancel leaves the caller's buffer as it was.
      bool rt = MainTextInputBox.ShowOk(msgstr, title, intext);
      if(rt) MainTextInputBox.GetInputString(intext);
      return rt;
    }
    public unsafe bool TextInputEvent(KString* intext, DBs.DBsU txc, DBs.TypeId.QDaTy txy, KString* txn, int txi, KString* title)
    {
      // This overload does not pass intext to ShowOk, so the dialog does not get the buffer's
      // current contents, but an accepted input is still copied back into it.
      bool rt = MainTextInputBox.ShowOk(txc, txy, txn, txi, title);
      if(rt) MainTextInputBox.GetInputString(intext);
      return rt;
    }
    public string ShowFileSelectDialogOnly()
    {
      Object dlst;
      if(this.InvokeRequired) {
        dlst = this.Invoke(new ObjectSimpleDlg(ExecShowFileSelectDialogOnly));
      }
      else dlst = ExecShowFileSelectDialogOnly();
      // The object returned by the Exec method is cast with as, so a result that is not a string
      // comes back as null.
      return dlst as string;
    }
    #region Copy layouts to buffer
    public unsafe bool CopyToStandardLayout(DBs.KQName* name, int which)
    {
      // When the slot being overwritten is the active one, the active index is set to -1 because
      // the shown layout no longer matches the slot. For example, with which 2 and active slot 2,
      // the active slot becomes -1 before the copy.
      if(which == this._ActiveStandardLayout)
        this._ActiveStandardLayout = -1;
      return _MainFormLyo.CopyToStandardLayout(name, which);
    }
    #endregion Copy layouts to buffer
    #region Display Layout
    public void ModifyStandardLayout(int which, int bits)
    {
      // The same rule as CopyToStandardLayout: changing the active slot clears the active index to
      // -1 first.
      if(which == this._ActiveStandardLayout)
        this._ActiveStandardLayout = -1;
      _MainFormLyo.ModifyStandardLayout(which, bits);
    }
    public unsafe void ShowLayout(int which, int bits)
    {
      // The steps run in order: edit the slot, turn off deferred link and editable table use,
      // bring the window to the front and activate it, then apply the edited layout.
      ModifyStandardLayout(which, bits);
      Module1.EnableDeferredLinkUsage(Module1.Env(),false);
      Module1.EnableEditableTableUsage(Module1.Env(),false);
      SwitchToThisWindow();
      ActivateMainUIWnd();
      RestoreStandardLayout(which);
    }
    #endregion Display Layout
    public void ActivatePositionDisplayForm()
    {
    }

    public DialogResult ExecShowPwdDialog(GQPassWordDialog.PwdAction todo)
    {
      // There is no thread check here, so the dialog is shown on whichever thread calls this
      // method.
      return _PassWordDialog.ShowPwdDialog(todo);
    }
    /* Interactive events
     */
    public override unsafe void StopIpExecution()
    {
      KSys* sys=Module1.Sys();
      // The assignment copies enaUsrStop into enaUsrAbort, and the interrupt flag is set only when
      // that value is non-zero. For example, with enaUsrStop 0, enaUsrAbort becomes 0 and no
      // interrupt is raised.
      if((sys->enaUsrAbort = sys->enaUsrStop) != 0) GQIpXE.SetUsrInteruptFlag();
    }
    public override unsafe void QueueIrpButtonClickEvent()
    {
      // This only sets the button-click field in the kernel system structure to 1; no event is
      // raised here.
      Module1.Sys()->IrpButtonClick = 1;
    }

    // implement overrides of MainWindow virtual methods
    #region OverrideMainWindow Virtual methods


    protected override void OnFormClosing(FormClosingEventArgs ea)
    {
      // The interpreter is told to quit only when a close is flagged to be cancelled. The base
      // handler still runs in every case. While the kernel waits on the start page, the close
      // leaves it as its Exit button does.
      if(this._CancelClose) {
        MainLSE.QuitIp();
        if(StartPage != null && StartPage.WaitingForUser) {
          StartPage.TerminatingAction = GQStartPage.StartAction.ExitQuindos;
          StartPage.Resume();
        }
      }
      base.OnFormClosing(ea);
    }


    /// <summary>
    /// Overridden with an empty body, so losing focus triggers nothing here.
    /// </summary>
    protected override void HandleFocusOut()
    {
    }

    protected override void HandleFocusIn()
    {
      // On gaining focus, this window tells Module1 to send a focus-out through SendFocusOutToX.
      Module1.SendFocusOutToX();
    }
    #endregion OverrideMainWindow Virtual methods
    /** @} **/
    /**  *** Methods **/
    /** @name Class Methods
     **  *** @{ **/
    private static void InitStatic()
    {
      // This runs once per process, through the static constructor.
      _Props = new GXmlProps();

    }
    /** @} **/
    /** @name Instance services
     **  *** @{ **/

    /** @name QDBs
     *** @{ **/
    protected void ExecVerifyDBsViews()
    {
      // The registered DBs views are checked first, then the shared object browser page.
      DBsEvntDispatcher.VerifyDBsViews();
      GQDBsBaseView.VerifyObjBrowserPage();
    }
    #region Main window specific
    /* From GMainWindow */
    /* From GStartWindow */
    protected void ExecResetMainWindow()
    {
      // Only the picture and text of the main pic-text box are cleared; nothing else is reset.
      MainPicTextBox.ClearPicAndText();
    }
    /* From MainWindow */
    protected void ExecShowStartPage()
    {
      // The main window is fetched through Module1 rather than using this instance for the layout
      // calls.
      GMW qmw = Module1.GetMainWnd();
      if(StartPage == null)
        CreateStartPage();
      // StartPage is checked again because CreateStartPage may still leave it null, in which case
      // nothing is shown.
      if(StartPage != null) {
        Module1.ResetDeferredLinkUsage();
        // The help-center layout is edited to show the standard bar, then applied, before the page
        // takes focus and accepts input.
        qmw.ModifyStandardLayout((int)UserSu.LyoChoice.LyoHlpCenter, (int)(UserSu.LyoShowHidden.StandardBarShow));
        qmw.RestoreStandardLayout((int)UserSu.LyoChoice.LyoHlpCenter);
        StartPage.DisableExit = true;
        StartPage.MakeFocusPage();
        StartPage.InitDialog();
        StartPage.EnableUserInput();
      }
    }
    protected void ExecShowBugReportPage()
    {
      GMW qmw = Module1.GetMainWnd();
      // The same creation steps as ExecShowStartPage, applied to the bug report page.
      if(BugReportPage == null) CreateBugReportPage();
      if(BugReportPage != null) {
        Module1.ResetDeferredLinkUsage();
        qmw.ModifyStandardLayout((int)UserSu.LyoChoice.LyoHlpCenter, (int)(UserSu.LyoShowHidden.StandardBarShow));
        qmw.RestoreStandardLayout((int)UserSu.LyoChoice.LyoHlpCenter);
        BugReportPage.DisableExit = true;
        BugReportPage.MakeFocusPage();
        BugReportPage.InitDialog();
        BugReportPage.EnableUserInput();
      }
    }
    protected void ExecHideBrowserPages()
    {
      GQDBsBaseView.HideObjBrowserPage();
    }
    protected override bool SaveLayout(int tosave)
    {
      // ExecShutdown calls this with slot 0 before the main pages are prepared for deletion.
      return _MainFormLyo.SaveLayout(tosave);
    }
    protected object ExecAddQBaseLSEPage(string label, string xmls, GKQDBStr buf, ContainerIndex ci)
    {
      // The page is added to its container before it is linked to the command dialog page and made
      // horizontally scrollable.
      GQBaseLSEPage page = new GQBaseLSEPage(GSys.GXmlElement.TopFromString(xmls),buf);
      ExecAddToContainer(label, (System.Windows.Forms.Control)page, ci);
      page.LinkToCmdDialogPage();
      page.MakeHorzScrollable();
      return page;
    }
    protected object ExecAddGQEditNPtPage(string label, string xmls, ContainerIndex ci)
    {
      GQEditNPtPage page = new GQEditNPtPage(GSys.GXmlElement.TopFromString(xmls));
      ExecAddToContainer(label, (System.Windows.Forms.Control)page, ci);
      // The page waits for its own creation only after it is in a container, and this order is
      // kept by every Exec method that waits.
      page.WaitForCreated();
      page.MakeHorzScrollable();
      return page;
    }
    protected object ExecAddGQNPtMeasPage(string label, string xmls, ContainerIndex ci)
    {
      GQNPtMeasPage page = new GQNPtMeasPage(GSys.GXmlElement.TopFromString(xmls));
      /* set up page tab */
      ExecAddToContainer(label, (System.Windows.Forms.Control)page, ci);
      // After the page and its table object page are set up, the CAD service adds the NPt view box
      // in its fixed container. Only then is the visual measurement page created, and the whole
      // page is hidden.
      page.P10Text = "MeasurePhase";
      page.WaitForCreated();
      page.MakeHorzScrollable();
      page.CreateTableObjDialogPage();
      _cadService.AddNptViewBox(GCad.CntnrIdxCad.ContainerNPtViewBox);
      page.CreateVisuMeasPage();
      page.HidePage();
      return page;
    }
    protected object ExecAddGQEditEvaPage(string label, string xmls, ContainerIndex ci)
    {
      GQEditEvaPage page = new GQEditEvaPage(GSys.GXmlElement.TopFromString(xmls));
      /* set up page tab */
      ExecAddToContainer(label, (System.Windows.Forms.Control)page, ci);
      page.WaitForCreated();
      page.MakeHorzScrollable();
      return page;
    }
    protected object ExecAddGQEvaEvalPage(string label, string xmls, ContainerIndex ci)
    {
      // The parsed element is kept so the visual evaluation page is built from the same XML
      // without parsing it again.
      var gxe = GSys.GXmlElement.TopFromString(xmls);
      GQEvaEvalPage page = new GQEvaEvalPage(gxe);
      /* set up page tab */
      ExecAddToContainer(label, (System.Windows.Forms.Control)page, ci);
      page.P10Text = "EvalPhase";
      page.WaitForCreated();
      page.MakeHorzScrollable();
      page.CreateTableObjDialogPage();
      page.CreateVisuEvalPage(gxe);
      page.HidePage();
      return page;
    }
    protected object ExecAddGQVisuEvalPage(string label, string xmls, ContainerIndex ci)
    {
      GQVisuEvalPage page = new GQVisuEvalPage(GSys.GXmlElement.TopFromString(xmls));
      /* set up page tab */
      ExecAddToContainer(label, (System.Windows.Forms.Control)page, ci);
      page.WaitForCreated();
      return page;
    }
    
    protected object ExecAddQDBsView(string label, string xmls, ContainerIndex ci, System.ValueType gto)
    {
      // The XML is parsed with the DBsView keyword, and the boxed tab order is unboxed as an int.
      // The view is registered with the dispatcher after creation and before its own delegates are
      // added.
      GQDBsView page = new GQDBsView(GSys.GXmlElement.TopKwdFromString(xmls,"DBsView"));
      page.TabOrder = (int)gto;
      /* set up page tab */
      ExecAddToContainer(label, (System.Windows.Forms.Control)page, ci);
      page.WaitForCreated();
      DBsEvntDispatcher.AddDBs(page);
      page.AddDelegates();
      return page;
    }
    protected object ExecAddQDBsSearchView(string label, string xmls, ContainerIndex ci, System.ValueType gto)
    {
      // The search view is parsed like a DBs view but is never passed to DBsEvntDispatcher, so
      // ExecVerifyDBsViews does not check it through the dispatcher.
      GQDBsSearchView page = new GQDBsSearchView(GSys.GXmlElement.TopKwdFromString(xmls,"DBsView"));
      page.TabOrder = (int)gto;
      /* set up page tab */
      ExecAddToContainer(label, (System.Windows.Forms.Control)page, ci);
      page.WaitForCreated();
      page.AddDelegates();
      return page;
    }
    protected object ExecAddGQMainLSEPage(string label, string xmls, ContainerIndex ci)
    {
      // The new page becomes the primary focus page. It then creates its command dialog page, and
      // that page creates the statement mask page. Both child pages get delegates bound to this
      // page and start hidden.
      GQMainLSEPage page =  new GQMainLSEPage(GSys.GXmlElement.TopFromString(xmls));
      ExecAddToContainer(label, (System.Windows.Forms.Control)page, ci);
      page.P10Text = "Main Command Buffer";

      page.MakeHorzScrollable();
      this.PrimaryFocusPageId = page.PageId;
      /*  Child Tab Pages  */
      GQCmdDialogPage cdlg = page.CreateCmdDialogPage();
      page.LinkToCmdDialogPage();
      cdlg.AddDelegates(page);
      cdlg.HidePage();
      GQStmMaskPage stmk = cdlg.CreateStmMaskPage();
      stmk.AddDelegates(page);
      stmk.HidePage();
      return page;
    }
    protected object ExecAddGQDialogPage(string label, string xmls, ContainerIndex ci)
    {
      string pnam;
      // An empty or null XML string is passed to the page as null.
      GQDialogPage dlgp =  new GQDialogPage(xmls!=null && xmls.Length > 0 ? xmls : null);
      pnam = dlgp.TabLabel;
      // A non-empty label wins; otherwise the page's own tab label is used, or "Dialog" if that is
      // empty too. For example, an empty label with a null tab label gives "Dialog".
      if(label == null || label.Length == 0) {
        if(pnam == null || pnam.Length == 0) {
          pnam = "Dialog";
        }
      } else {
        pnam = label;
      }
      ExecAddToContainer(pnam, (System.Windows.Forms.Control)dlgp, ci);
      // This page is raised to the top before it waits for creation, the reverse of the other Exec
      // methods.
      dlgp.MakeTopPage();
      dlgp.WaitForCreated();
      return dlgp;
    }
    protected object ExecAddQEditObjPage(string label, string xmls, ContainerIndex ci, System.ValueType glnk)
    {
      GQEditObjPage page =  new GQEditObjPage(GSys.GXmlElement.TopFromString(xmls));
      ExecAddToContainer(label, (System.Windows.Forms.Control)page, ci);
      page.WaitForCreated();
      // The boxed flag is unboxed to bool, and delegates are added only when it is true.
      if((bool)glnk) page.AddDelegates();
      return page;
    }
    protected object ExecAddGQTablePage(string label, string xmls, ContainerIndex ci)
    {
      GQTablePage page =  new GQTablePage(GSys.GXmlElement.TopFromString(xmls));
      ExecAddToContainer(label, (System.Windows.Forms.Control)page, ci);
      page.WaitForCreated();
      page.MakeHorzScrollable();
      return page;
    }
    protected object ExecAddQViewAttrPage(string label, string xmls, ContainerIndex ci, System.ValueType glnk)
    {
      // The XML is parsed with the AttrView keyword, unlike the DBs views.
      GQViewAttrPage page =  new GQViewAttrPage(GSys.GXmlElement.TopKwdFromString(xmls,"AttrView"));
      ExecAddToContainer(label, (System.Windows.Forms.Control)page, ci);
      page.WaitForCreated();
      if((bool)glnk) page.AddDelegates();
      return page;
    }
    protected object ExecAddGQInfoBox(string label, string xmls, ContainerIndex ci)
    {
      // The XML is ignored, and the new box is hidden right after creation until DisplayInfoText
      // shows it.
      GQInfoBox page =  new GQInfoBox();
      ExecAddToContainer(label, (System.Windows.Forms.Control)page, ci);
      page.WaitForCreated();
      page.HidePage();
      return page;
    }
    protected object ExecAddGQPicTextBox(string label, string xmls, ContainerIndex ci)
    {
      GQPicTextBox pictx =  new GQPicTextBox();
      ExecAddToContainer(label, (System.Windows.Forms.Control)pictx, ci);
      pictx.WaitForCreated();
      // A context menu is applied only when XML is given. label must not be null, since CompareTo
      // is called on it.
      if(xmls != null) {pictx.ApplyCtxMnu(xmls);}
      /* Don't morph main logo box */
      if(label.CompareTo("DrareNoLogoBox") != 0 ) {
        pictx.AddDelegates();
      }
      return pictx;
    }
    protected object ExecAddGQHelpDialogPage(string label, string xmls, ContainerIndex ci)
    {
      // The XML is ignored, and this page does not wait for creation after it is added.
      GQHelpDialogPage page =  new GQHelpDialogPage();
      ExecAddToContainer(label, (System.Windows.Forms.Control)page, ci);
      return page;
    }
    private void ExecMakeLogoBoxTopPage(bool y)
    {
      // The logo box is raised when y is true or when it is already in its container.
      if(y || DrareNoLogoBox.IsInContainer) {
        DrareNoLogoBox.MakeTopPage();
      }
    }
    private void ExecShutdown()
    {
      // Layout slot 0 is saved first; then each of the four main pages gets BeforeDeletePage, so
      // all four must be assigned.
      SaveLayout(0);
      MainEvaEval.BeforeDeletePage();
      MainNPtMeas.BeforeDeletePage();
      MainLSE.BeforeDeletePage();
      MainCmdTree.BeforeDeletePage();
    }
    private unsafe void ExecSwitchToThisWindow()
    {
      // The handle from GetI4WndHandle is passed to Module1.SetForegroundWindow to bring this
      // window to the front.
      Module1.SetForegroundWindow(GetI4WndHandle());
    }
    private int GetI4Handle()
    {
      // Reading Handle creates the native window if it does not exist yet. On a 64-bit process,
      // ToInt32 throws OverflowException if the handle value is outside the int range.
      IntPtr hnd = this.Handle;
      return hnd.ToInt32();
    }
    #endregion Main window specific
    /** @} **/
  }
}
