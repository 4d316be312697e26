/*
 * Lays out up to seven dockable view containers inside a main form and routes UI work from other
 * threads onto the form's own thread. The set of visible views is kept as a bitmask, with bit n-1
 * standing for view n. RefreshMainWindow reads that mask, clears the old controls and builds
 * nested panels, splitters or the five shared split containers for that combination, then adds the
 * toolbars and status strip again. Most public operations check InvokeRequired and run a matching
 * Exec method synchronously on the UI thread. A 128 ms timer, started only in ExecStartupComplete,
 * drives deferred focus checks, status strip refreshes and container auto-hide. Window and
 * container sizes are written to XML through element names taken from IdProp.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Xml;
using System.Reflection;
using System.Globalization;
using CyveRio;

namespace GSys
{
public unsafe abstract partial class GSysMainWindow : XmlStringFormattedForm, IMenuItemActionTarget
	{
	// ( members static
	protected static Font _StdMonospaceFont;				//font used in all windows
	/// <summary>
	/// Loaded once in InitStatic with the same font key as the standard font, but with a size
	/// argument of -8f instead of -10f.
	/// </summary>
	protected static Font _StdSmallMonospaceFont;

	// Enumeration of specific window attributes
	private enum IdAttr
		{
		/// <summary>
		/// The only member; its name goes into _Props.Attrs.
		/// </summary>
		AIdNoOp
		};
	/// <summary>
	/// Members 0 to 6 map to views 1 to 7: GetContainerIndex accepts only 0..6, and
	/// ExecStateToXmlDoc writes PIdPPXplorer for View(1) through PIdDialogW for View(7). The last
	/// two members hold form-level state rather than a container.
	/// </summary>
	protected enum IdProp				// must correspond in number and order to Props definition
		{
		PIdPPXplorer	= 0,// width of 1st panel in main splitter
		PIdMainW,			// width of main window container
		PIdDBXplorer,		// width of data block nav. window (= original size)
		PIdLeftW,			// width of left(4) common lower panel
		PIdRightW,			// right(3) window width (to work with db current size)
		PIdPropsW,			// width of property window above right(3) panel
      PIdDialogW,			// dialog window width
      PIdDesktopBounds,		// the desktop bounds of this window
		PIdWindowState			// window state if not minimized (1 for normal, 2 for maximized)
		};


	/// <summary>
	/// Shared by every instance and filled by InitStatic from the enum names. It turns container
	/// names and XML elements into IdProp indexes.
	/// </summary>
	private static GXmlEnumProps _Props;
	// ) members static

	private System.Windows.Forms.Timer _Timer;
	/// <summary>
	/// Takes the value of _FocusUpdCount on each HandleFocusUpdate pass, so a later pass can tell
	/// whether new focus requests came in since the last one.
	/// </summary>
	private int _FocusTickCount;
	/// <summary>
	/// Counts pending focus requests. MustUpdateFocus increments it, and so does every timer pass
	/// while FocusTimerEnabled is false. HandleFocusUpdate resets it to 0 after calling
	/// VerifyFocusPage.
	/// </summary>
	private int _FocusUpdCount;
	/// <summary>
	/// Incremented on every timer tick and allowed to wrap as a uint. Its low bits decide which
	/// periodic jobs run on a given tick.
	/// </summary>
	private uint _TimerTickCount;
	/// <summary>
	/// While this is false, OnVisibleChanged forces the window to minimized each time it becomes
	/// visible.
	/// </summary>
	private bool _init;
	/// <summary>
	/// Holds the last bounds the form had in the normal window state, because UpdateDesktopBnds
	/// ignores the minimized and maximized states. SizeClientRect also sets it, and AdjustToDesktop
	/// clamps rectangles to it.
	/// </summary>
	private Rectangle _DesktopBounds;
	private int _FocusPageId;
	/// <summary>
	/// A single slot: a second SaveFocusPage overwrites the first, so saves cannot be nested.
	/// </summary>
	private int _SavedFocusPageId;

	private GSysStatusStrip statStrip;
	private GSysPopupForm popForm;
	private GSysPropGridForm propGridForm;
	private GSysFindReplaceBox findreplacebox;
	private GSysTempMsgBox tempmsgbox;
	private bool releaseFocus;
	private bool isActiveForm;
	private bool useDesktopBounds;
	private int primaryFocusPageId;
	private bool focusTimerEnabled;

	/// <summary>
	/// Created by the abstract CreateMainMenu at the start of InitInst. AddStatusControls accepts
	/// null here, but MainToolBar reads it without a check.
	/// </summary>
	protected GSysMainMenu _MainMenu;//main menu top, bottom, right 1,4,3
	/// <summary>
	/// Has Containers slots, and view n lives at index n-1. Slots can be null, which is why the
	/// loops check ViewExists.
	/// </summary>
	protected GSysFloatContainer[] _View;		//Display containers
	/// <summary>
	/// Always five entries, and each entry's role is fixed by its index (see RightSplit through
	/// PropertySplit).
	/// </summary>
	protected GSysSplitContainer[] _SplitCntnr;	//Panel containers 

	protected GSysToolBar _ContextToolBar;		// tool bar with context specific buttons
	/// <summary>
	/// NewContextToolBar adds to this panel without a null check, so it must be set before a
	/// non-empty toolbar is passed in.
	/// </summary>
	protected Panel _ContextToolBarPanel;		// panel for context toolbar


	protected GSysControl _SysCtrl;
	public abstract GSysMainWindow SysMainWnd{get;}

	public abstract void SetContextTlB();
	public abstract void StopIpExecution();
	public abstract void QueueIrpButtonClickEvent();
	protected abstract void CreateMainMenu();
	protected abstract bool SaveLayout(int tosave);
	protected abstract int RestoreLayout(int which);

	/// <summary>
	/// A manual-reset event that OnClosed sets. Once set it stays signalled, so any later
	/// WaitForFormClose returns at once.
	/// </summary>
	protected ManualResetEvent _FormCloseEvent;

	// main window state 
	protected bool _StateSaved;		//state saved during closing
	/// <summary>
	/// InitIntern sets this to true, and OnFormClosing copies it into the Cancel flag. Close
	/// requests are therefore refused until ResetCancelClose or the CancelClose setter clears it.
	/// </summary>
	protected bool _CancelClose;		//prohibit closing of window
	/// <summary>
	/// Guards the status strip updates in ExecUpdateWaitState and UpdProgBarValue, so the status
	/// strip is not touched before ExecStartupComplete.
	/// </summary>
	protected bool _StartupIsComplete;	//subsequent startup of pages are queued

	/// <summary>
	/// Uses the same bitmask format as ExecGetVisibility and is recorded at the end of
	/// RefreshMainWindow. ExecRestoreNormalLayout applies it again.
	/// </summary>
	protected uint _CurrentViews;		// Id of panels to be displayed
	protected bool _LayoutLocked;		// true prevents showing layouts - to prevent flashing
	/// <summary>
	/// Set to -1 in InitInst.
	/// </summary>
	protected int _ActiveStandardLayout;// current standard layout

	/// <summary>
	/// Runs InitStatic once before the first instance or static member is used, so the fonts and
	/// _Props are always ready.
	/// </summary>
	static GSysMainWindow()
		{
		InitStatic();
		}

	/// <summary>
	/// Leaves the form hidden, with its handle created and its timer built but not started.
	/// InitInst, which builds the menu, view slots and split containers, is a separate step that is
	/// not called here.
	/// </summary>
	public GSysMainWindow()
		{
		InitIntern();
		}

	public event System.EventHandler	MainWindowRefreshed;
	/// <summary>
	/// Raised as the last step of RefreshMainWindow, after the new layout and the tab enabling are
	/// in place.
	/// </summary>
	public virtual void OnMainWindowRefreshed()
		{
		if(MainWindowRefreshed != null)
			MainWindowRefreshed(this, System.EventArgs.Empty);
		}

	/// <summary>
	/// The upper bound, counted from 1, for every view loop, and also the length of _View.
	/// </summary>
	public static uint Containers
		{
		get {return 7;}
		}

	public static Font StdMonospaceFont
		{get {return _StdMonospaceFont;}}
	public static Font StdSmallMonospaceFont
		{get {return _StdSmallMonospaceFont;}}

	public virtual bool Minimized
		{
		get {return WindowState == FormWindowState.Minimized;}
		}


	/// <summary>
	/// Always true in this class.
	/// </summary>
	public virtual bool StillValid
		{
		get {return true;}
		}

	/// <summary>
	/// Used by WinForms when no size is set; InitIntern sets ClientSize to 1024 x 768 explicitly.
	/// </summary>
	protected override Size DefaultSize      // normal size of main window
		{
		get
			{
			int minw = 800;
			int minh = 750;
			return new Size(minw, minh);
			}
		}

	public virtual GSysMainMenu MainMenu
		{
		get {return _MainMenu;}
		}

	public virtual bool CancelClose
		{
		set {_CancelClose = value;}
		}

	public virtual GSysString DsgName
		{get {return null;}}
	public virtual string DsgNameS
		{get {return null;}}

	public virtual bool StartupIsComplete
		{ get{return _StartupIsComplete;} }

	/// <summary>
	/// Returns the ContainerIndex of the container holding the focus page, cast to int, or NotInIdx
	/// when no container holds it.
	/// </summary>
	public virtual int FocusCntnrIndex
		{ get
			{
			int a = _FocusPageId;
			return GetCntnrIndex(a);
			} }

	/// <summary>
	/// Always returns AcCodeDsb in this class, so every action is reported as disabled unless this
	/// is overridden.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("ActionEnabled")]
	public virtual ActionCode		this[ ActionId macid ]
	//
	// Condition that determines if the MenuItem is enabled or disabled.
		{ get { return ActionCode.AcCodeDsb; } }


	public GSysControl GSysCtrl { get { return _SysCtrl; } }

	public GSysToolBar ContextToolBar { get {return _ContextToolBar;} }
	/// <summary>
	/// Reads _MainMenu without a null check, so it relies on CreateMainMenu having assigned the
	/// menu.
	/// </summary>
	public GSysToolBar MainToolBar {get{return _MainMenu.ToolBar;} }

	public GSysStatusStrip MainStatusStrip		// Status strip with progress bar
		{
		get {return  statStrip;}
		set {statStrip = value;}
		}
	public GSysPopupForm PopupForm	// multi-purpose popup form for select lists et al
		{
		get {return popForm;}
		set{ popForm = value;}
		}

	public GSysPropGridForm PropGridForm	
		{
		get {return propGridForm;}
		set{ propGridForm = value;}
		}

	public GSysFindReplaceBox FindReplaceBox	
		{
		get {return findreplacebox;}
		set{ findreplacebox = value;}
		}

	public GSysTempMsgBox TempMsgBox	
		{
		get {return tempmsgbox;}
		set{ tempmsgbox = value;}
		}

	public bool ReleaseFocus	// release form focus, so that accelerator keys can work
		{
		get {return releaseFocus;}
		set {releaseFocus = value;}
		}

	public bool IsActiveForm	// true while the form is active
		{
		get {return isActiveForm;}
		set {isActiveForm = value;}
		}

	public bool UseDesktopBounds	// if true, use DesktopBounds STD Prop to get initial position
		{
		get {return useDesktopBounds;}
		set {useDesktopBounds = value;}
		}

	public int PrimaryFocusPageId	// primary default focus page
		{
		get {return primaryFocusPageId;}
		set {primaryFocusPageId = value;}
		}

	public bool FocusTimerEnabled	// if to use focus update timer
		{
		get {return focusTimerEnabled;}
		set {focusTimerEnabled = value;}
		}

	/// <summary>
	/// The setter also calls MustUpdateFocus, so the next focus timer pass will check the new page.
	/// </summary>
	public int FocusPageId
		{
		get {return _FocusPageId;}
		set {
			_FocusPageId = value;
			MustUpdateFocus();
			}
		}

	public void SaveFocusPage()
		{
		_SavedFocusPageId = FocusPageId;
		}
	public void RestoreFocusPage()
		{
		// Goes through the FocusPageId setter, so the restore also schedules a focus check.
		FocusPageId = _SavedFocusPageId;
		}

	public void UsePrimaryFocusPage()
		{
		FocusPageId = PrimaryFocusPageId;
		}

// ( isolated screen coordinate stuff

	public static Rectangle ScreenBounds
		{get
			{
			// All four values start at 0, so the result always includes the origin. For a
			// 1920x1080 screen at (0,0) and a 1280x1024 screen at (-1280,0), the result is
			// (-1280,0,3200,1080).
			int mintop = 0;
			int minleft = 0;
			int maxright = 0;
			int maxbottom = 0;

			Screen[] screens = Screen.AllScreens;
			for(int i = 0; i < screens.Length; i++)
				{
				Rectangle rect = screens[i].Bounds;
				if(minleft > rect.Left)
					minleft = rect.Left;
				if(mintop > rect.Top)
					mintop = rect.Top;
				if(maxright < rect.Right)
					maxright = rect.Right;
				if(maxbottom < rect.Bottom)
					maxbottom = rect.Bottom;
				}
			Rectangle rectscr = new Rectangle(
				minleft,
				mintop,
				maxright - minleft,
				maxbottom - mintop);
			return rectscr;
			}
		}

	/// <summary>
	/// First raises X and Y to the bounds' origin and cuts the width and height to the bounds'
	/// size. It then moves the rectangle left or up when its right or bottom edge passes the
	/// bounds. For bounds (0,0,1000,800) and toadj (900,-50,300,900): Y becomes 0, height becomes
	/// 800, and the right edge 1200 moves X to 700, giving (700,0,300,800). It always returns true.
	/// </summary>
	public static bool AdjustToBounds(ref Rectangle toadj, Rectangle bounds)
		{
		int left = bounds.X;
		int nleft = toadj.X;
		if(nleft < left)
			nleft = left;
		toadj.X = nleft;

		int jwid = bounds.Width;
		int lwid = toadj.Width;
		if(lwid >= jwid)
			lwid = jwid;
		toadj.Width = lwid;

		int top = bounds.Y;
		int ntop = toadj.Y;
		if(ntop < top)
			ntop = top;
		toadj.Y = ntop;

		int jhei = bounds.Height;
		int lhei = toadj.Height;
		if(lhei >= jhei)
			lhei = jhei;
		toadj.Height = lhei;

		int right = bounds.X + bounds.Width;
		if(toadj.X + toadj.Width > right)
			toadj.X = right - toadj.Width;

		int bottom = bounds.Y + bounds.Height;
		if(toadj.Y + toadj.Height > bottom)
			toadj.Y = bottom - toadj.Height;
		return true;
		}

	public static bool AdjustToScreen(ref Rectangle toadj)
		{
		Rectangle screen = ScreenBounds;
		return AdjustToBounds(ref toadj,screen);
		}

	/// <summary>
	/// The bounds start at (0,0) with the given size, which gives an origin-based clamp.
	/// </summary>
	public static bool AdjustToSize(ref Rectangle toadj, Size size)
		{
		Rectangle bounds = new Rectangle();
		bounds.Size = size;
		return AdjustToBounds(ref toadj,bounds);
		}
	/// <summary>
	/// Clamps to the last normal-state bounds recorded in _DesktopBounds.
	/// </summary>
	public bool AdjustToDesktop(ref Rectangle toadj)
		{
		return AdjustToBounds(ref toadj,_DesktopBounds);
		}
// ) isolated screen coordinates


	// Window control

// ( overriden behavior

	/// <summary>
	/// The base handler loads the form; without it Mono never runs the timers of the window's
	/// thread.
	/// </summary>
	protected override void	OnCreateControl()
		{
		// The base call comes first, so SetCreated, and with it the release of WaitForCreated,
		// happens only after the control is fully created.
		base.OnCreateControl();
		_SysCtrl.SetCreated();
		}

	protected override void OnClosed(EventArgs ea)
		{
		// Wakes every thread blocked in WaitForFormClose.
		_FormCloseEvent.Set();
		}
// ) overriden behavior

// ( control creation functions

	public void WaitForCreated()					// from caller not ui thread
		{
		// Blocks a non-UI thread until OnCreateControl has called SetCreated. Doing this before
		// using the Invoke-based wrappers ensures the form exists.
		_SysCtrl.WaitForCreated();
		}

	public   void WaitForFormClose()					// from caller not ui thread
		{
		_FormCloseEvent.WaitOne();
		}
// ) control creation functions


	public void AddXmlFromFile(GSysString fna)
		{
		// When parsing gives no top element, the call does nothing and reports no error.
		GSysStatic sys = Module1.GetStatic();
		GXmlElement xml = GXmlElement.TopFromFile(fna);
		if(xml != null)
			sys.AddFromXml(xml);
		}

	public void AddXmlFromString(string xmlstr)
		{
		GSysStatic sys = Module1.GetStatic();
		GXmlElement xml = GXmlElement.TopFromString(xmlstr);
		if(xml != null)
			sys.AddFromXml(xml);
		}
 
	/// <summary>
	/// Any n of 0 or less returns null. An n above Containers goes past the array and throws
	/// IndexOutOfRangeException. The result can also be null when the slot is empty.
	/// </summary>
	public GSysFloatContainer View(int n)			// index from 1
		{
		GSysFloatContainer viw;
		if(n > 0)
			viw = _View[n-1];
		else viw = null;
		return viw;
		}

	public bool ViewExists(int n)					// index from 1
		{
		// The n > 0 test runs first, so 0 and negative indexes never reach the array.
		return (n > 0 && _View[n-1] != null);
		}

	/// <summary>
	/// Returns false for an index of 0 or less and for an empty slot, so callers need no ViewExists
	/// check first.
	/// </summary>
	public bool Visi(int n)
		{
		bool vis = false;
		if (n > 0)
			{
			GSysFloatContainer[] conts = _View;
			int jn = n-1;
			if (conts[jn] != null)
				vis = conts[jn].IsVisible;
			}
		return vis;
		}

	/// <summary>
	/// Returns the earlier visibility, so true means the view was already shown and nothing
	/// changed. It relays out only when the view exists and was hidden.
	/// </summary>
	public bool AddContainer(ContainerIndex n)		// add a container
		{
		bool wasvisible = Visi((int)n);
		if(!wasvisible && ViewExists((int)n))
			{
			SetVisible((uint)n ,true);
			RefreshMainWindow();
			}
		return wasvisible;
		}

	/// <summary>
	/// Returns true when the view was already hidden, which is the opposite sense of AddContainer's
	/// result. It relays out only when a visible view was hidden.
	/// </summary>
	public bool RemContainer(ContainerIndex n)		// remove a container
		{
		bool wasvis = Visi((int)n);
		if(wasvis && ViewExists((int)n))
			{
			SetVisible((uint)n ,false);
			RefreshMainWindow();
			}
		return !wasvis;
		}

	public void RefreshMainWindow()
		{
		//
		// Main entry function for Creating the layout of the interface:
		// -> Find the panel layout which we will use
		//
		int bits;
		// Cleared by the branches that call AddStatusControls themselves, so the status controls
		// are never added twice.
		bool addstatus = true;		// status controls still to be added
		bool stdlayout = false;		// use the standard layout after the switch
		// Matched by the ResumeLayout inside AddStatusControls, which each path calls exactly
		// once, either in a branch or after the switch.
		SuspendLayout();
		// Always call to clear out existing ( removes from parent controls ).
		RemoveControls();			// discard old form controls

		Rectangle crect = ClientRectangle;
		int rcw = crect.Width;
		int rch = crect.Height;

		// Get the panel style which needs to displayed
		// ie. which panels are visible ?
		bits = ExecGetVisibility();
		// With no view visible, falls back to mask 30 (binary 11110): views 2 to 5, the standard
		// layout.
		if(bits == 0)
			{
			bits = 30;
			SetVisibility(bits);
			}

// Display all the panels now !
// ( Start Of Viewing switch
		switch(bits)	// new layout test
			{
			case 0:
			break;
			// A mask with a single bit, 2 to the power n-1, makes view n fill the whole client
			// area by itself.
			case 1:	// View(1)
			View(1).Dock = DockStyle.Fill;
			Controls.Add(View(1));
			break;

			case 2:	// View(2)
			View(2).Dock = DockStyle.Fill;
			Controls.Add(View(2));
			break;

			// Mask 3 = 1+2: views 1 and 2 side by side in RightSplit, with the split at view 1's
			// stored width.
			case 3:
			UseTwoVerticalViews(View(1),View(2));
			break;

			case 4:
			View(3).Dock = DockStyle.Fill;
			Controls.Add(View(3));
			break;

			case 5:
			UseTwoVerticalViews(View(1),View(3));
			break;

			case 6:
			UseTwoVerticalViews(View(2),View(3));
			break;

			case 7:
			// Mask 7 = 1+2+3: view 1 on the left, and a panel holding view 2 (filling) and view 3
			// (fixed on the right).
			Panel p7 = new Panel();
			AddLftRgt23(p7,View(2),View(3));
			AddLftRgt12(this,View(1),p7);
			break;

			case 8:
			View(4).Dock = DockStyle.Fill;
			Controls.Add(View(4));
			break;

			case 9:
			UseTwoVerticalViews(View(1),View(4));
			break;

			case 10:
			UseTwoHorizontalViews(View(4),View(2));
			break;

			case 11:
			Panel p11 = new Panel();
			AddTopBtm(p11,View(2),View(4));
			AddLftRgt12(this,View(1),p11);
			break;

			case 12:
			UseTwoVerticalViews(View(4),View(3));
			break;

			case 13:
			Panel p13 = new Panel();
			AddLftRgt12(p13,View(3),View(4));
			AddLftRgt12(this,View(1),p13);
			break;

			case 14:
			Panel p14 = new Panel();
			// Mask 14 = 2+4+8: the panel's width is the client width minus view 3's width. It is
			// set before docking so the inner top/bottom split starts at the right size.
			p14.Width = rcw - View(3).Width;
			p14.Height = rch;
			AddLftRgt12(this,p14,View(3));
			AddTopBtm(p14,View(4),View(2));
			break;

			case 15:
			Panel pc15 = new Panel();
			AddLftRgt12(this,View(1),pc15);
			Panel p15 = new Panel();
			AddTopBtm(p15,View(4),View(2));
			AddLftRgt12(pc15,p15,View(3));
			break;

			case 16:
			View(5).Dock = DockStyle.Fill;
			Controls.Add(View(5));
			break;

			case 17:
			UseTwoVerticalViews(View(1),View(5));
			break;

			case 18:
			UseTwoHorizontalViews(View(5),View(2));
			break;

			case 19:
			Panel p19 = new Panel();
			AddTopBtm(p19,View(2),View(5));
			AddLftRgt12(this,View(1),p19);
			break;

			case 20:
			UseTwoVerticalViews(View(5),View(3));
			break;

			case 21:
			Panel p21 = new Panel();
			AddLftRgt12(p21,View(5),View(3));
			AddLftRgt12(this,View(1),p21);
			break;

			case 22:
			Panel p22 = new Panel();
			p22.Width = rcw - View(3).Width;
			p22.Height = rch;
			AddLftRgt12(this,p22,View(3));
			AddTopBtm(p22,View(5),View(2));
			break;

			case 23:
			Panel pc23 = new Panel();
			AddLftRgt12(this,View(1),pc23);
			Panel p23 = new Panel();
			AddTopBtm(p23,View(5),View(2));
			AddLftRgt12(pc23,p23,View(3));
			break;

			case 24:
			UseTwoVerticalViews(View(4),View(5));
			break;

			case 25:
			Panel p25 = new Panel();
			AddLftRgt12(p25,View(4),View(5));
			AddLftRgt12(this,View(1),p25);
			break;

			case 26:
			Panel p26 = new Panel();
			p26.Width = rcw;
			// Mask 26 = 2+8+16: the upper panel takes the height left over after view 2, and view
			// 5 takes the width left over after view 4.
			p26.Height = rch - View(2).TheHeight;
			View(5).Width = rcw - View(4).TheWidth;
			AddLftRgt12(p26,View(4),View(5));
			AddTopBtm(this,p26,View(2));
			break;

			case 27:
			Panel pc27 = new Panel();
			AddLftRgt12(this,View(1),pc27);
			Panel p27 = new Panel();
			AddLftRgt12(p27,View(4),View(5));
			AddTopBtm(pc27,p27,View(2));
			break;

			case 28:
			Panel pc28 = new Panel();
			AddLftRgt12(pc28,View(3),View(5));
			AddLftRgt12(this,View(4),pc28);
			break;

			case 29:
			Panel p29 = new Panel();
			Panel pc29 = new Panel();
			AddLftRgt12(this,p29,pc29);
			AddTopBtm(p29,View(1),View(4));
			AddLftRgt12(pc29,View(5),View(3));
			break;

			case 30:
			stdlayout = true;
			break;

			// Mask 31 = views 1 to 5. Four shared splitters are nested: RightSplit (left part |
			// view 3), LeftSplit (view 1 | rest), MiddleSplit (upper part over view 2) and
			// UpperSplit (view 4 | view 5).
			case 31:
			Controls.Add(RightSplit);
			RightSplit.AddControlToPanel2(View(3));
			RightSplit.AddControlToPanel1(LeftSplit);
			LeftSplit.AddControlToPanel1(View(1));
			LeftSplit.AddControlToPanel2(MiddleSplit);
			MiddleSplit.AddControlToPanel2(View(2));
			MiddleSplit.AddControlToPanel1(UpperSplit);
			UpperSplit.AddControlToPanel1(View(4));
			UpperSplit.AddControlToPanel2(View(5));
			addstatus = false;
			this.AddStatusControls();

			// Split distances are set after the controls are added, so the width is real.
			// RightSplit is measured from its right edge: a width of 1024 with view 3 at 250 puts
			// the split at 774.
			int w31 = RightSplit.Width;
			RightSplit.SplitDis = w31 - View(3).TheWidth;
			LeftSplit.SplitDis = View(1).TheWidth;
			MiddleSplit.SplitDis = View(4).TheHeight;
			UpperSplit.SplitDis = View(4).TheWidth;
			break;

			case 32:
			View(6).Dock = DockStyle.Fill;
			Controls.Add(View(6));
			break;

			case 33:
			UseTwoVerticalViews(View(1),View(6));
			break;

			case 34:
			UseTwoVerticalViews(View(2),View(6));
			break;

			case 35:
			Panel p35 = new Panel();
			AddLftRgt12(this,p35,View(2));
			AddTopBtm(p35,View(1),View(6));
			break;

			case 36:
			UseTwoVerticalViews(View(6),View(3));
			break;

			case 37:
			Panel p37 = new Panel();
			AddLftRgt12(this,p37,View(3));
			AddTopBtm(p37,View(1),View(6));
			break;

			case 38:
			Panel p38 = new Panel();
			AddLftRgt23(p38,View(2),View(3));
			AddLftRgt12(this,View(6),p38);
			break;

			case 39:
			Panel p39 = new Panel();
			p39.Width = View(1).Width;
			Panel pc39 = new Panel();
			AddLftRgt12(this,p39,pc39);
			AddTopBtm(p39,View(1),View(6));
			AddLftRgt23(pc39,View(2),View(3));
			break;

			case 40:
			UseTwoVerticalViews(View(6),View(4));
			break;

			case 41:
			Panel p41 = new Panel();
			AddLftRgt12(this,p41,View(4));
			AddTopBtm(p41,View(1),View(6));
			break;

			case 42:	// Mpanel
			Panel pmd42 = new Panel();
			AddLftRgt12(this,View(6),pmd42);
			AddTopBtm(pmd42,View(4),View(2));
			break;

			case 43:	// Mpanel ( major left panel )
			// MakeLeftPanel stacks view 1 above view 6 at view 1's stored width and the full
			// client height.
			Panel pmj43 = MakeLeftPanel(rch);
			Panel pmg = new Panel();
			AddLftRgt12(this,pmj43,pmg);
			AddLftRgt12(pmg,View(2),View(4));
			break;

			case 44:	// Mpanel
			Panel pc44 = new Panel();
			AddLftRgt12(pc44,View(3),View(4));
			AddLftRgt12(this,View(6),pc44);
			break;

			case 45:
			Panel pmj45 = MakeLeftPanel(rch);
			Panel pm45 = new Panel();
			AddLftRgt12(this,pmj45,pm45);
			AddLftRgt12(pm45,View(4),View(3));
			break;

			case 46:
			Panel pc46 = new Panel();
			AddLftRgt12(this,View(6),pc46);
			Panel pmdpl = new Panel();		// minor dummy contr
			AddLftRgt12(pc46,pmdpl,View(3));
			AddTopBtm(pmdpl,View(4),View(2));
			break;

			case 47:
			Panel pmj47 = MakeLeftPanel(rch);
			Panel pm47 = new Panel();	// minor dummy contr
			Panel p47 = new Panel();
			// The container panel's size is the sum of the sizes of views 2 and 3.
			Size s3 = View(2).Size;
			Size size = View(3).Size + s3;
			p47.Size = size;
			AddLftRgt12(this,pmj47,p47);
			AddLftRgt23(p47,pm47,View(3));
			AddTopBtm(pm47,View(4),View(2));
			break;

			case 48:
			UseTwoVerticalViews(View(6),View(5));
			break;

			case 49:
			Panel p49 = new Panel();
			AddLftRgt12(this,p49,View(5));
			AddTopBtm(p49,View(1),View(6));
			break;

			case 50:
			Panel p50 = new Panel();
			AddTopBtm(p50,View(5),View(2));
			AddLftRgt12(this,View(6),p50);
			break;

			case 51:
			stdlayout = true;
			break;

			case 52:
			Panel p52 = new Panel();
			AddLftRgt12(this,View(6),p52);
			AddLftRgt12(p52,View(3),View(5));
			break;

			case 53: // major left panel( 1 + 6 )
			Panel pmj53 = MakeLeftPanel(rch);
			Panel p53 = new Panel();
			AddLftRgt12(this,pmj53,p53);
			AddLftRgt12(p53,View(5),View(3));
			break;

			case 54:
			stdlayout = true;
			break;

			case 55:
			stdlayout = true;
			break;

			case 56: // View(6),View(5) ( center ),View(4) - left
			Panel p56 = new Panel();
			AddLftRgt12(p56,View(4),View(5));
			AddLftRgt12(this,View(6),p56);
			break;

			case 57:
			Panel pmj57 = MakeLeftPanel(rch);
			Panel p57 = new Panel();
			AddLftRgt12(this,pmj57,p57);
			AddLftRgt12(p57,View(4),View(5));
			break;

			case 58:
			stdlayout = true;
			break;

			case 59: // major left panel
			Panel pmj59 = MakeLeftPanel(rch);
			Panel pm59 = new Panel();
			// MakeUpPanel puts views 4 and 5 in a row above the space left for view 2.
			Panel pu59 = MakeUpPanel(rch);
			AddLftRgt12(this,pmj59,pm59);
			AddTopBtm(pm59,pu59,View(2));
			break;

			case 60:
			stdlayout = true;
			break;

			case 61:
			stdlayout = true;
			break;

			case 62: // major left panel ( view(6)), 
			Panel fmu = MakeUpPanel(rch);
			Panel f = new Panel();
			int bw6 = View(6).Width;
			f.Width = bw6;
			f.Height = rch;
			Panel mm = new Panel();
			int mw = rcw - bw6;
			mm.Width = mw;
			mm.Height = rch;
			Panel pmd62 = new Panel();
			int bw2 = View(2).Width;
			pmd62.Width = bw2;
			pmd62.Height = rch;
			Panel pu62 = MakeUpPanel(rch);
			AddTopBtm(f,fmu,View(6));
			AddLftRgt23(mm,pmd62,View(3));
			AddTopBtm(pmd62,pu62,View(2));
			AddLftRgt12(this,f,mm);
			break;

			case 63: // major left panel ( view(1)), 
			Panel fmh = new Panel();
			int bw1 = View(1).Width;
			fmh.Width = bw1;
			fmh.Height = rch;
			Panel m = new Panel();
			int mw63 = rcw - bw1;
			m.Width = mw63;
			m.Height = rch;
			Panel pmd63 = new Panel();
			int bw63 = View(2).Width;
			pmd63.Width = bw63;
			pmd63.Height = rch;
			Panel pu63 = MakeUpPanel(rch);
			AddTopBtm(fmh,View(1),View(6));
			AddLftRgt23(m,pmd63,View(3));
			AddTopBtm(pmd63,pu63,View(2));
			AddLftRgt12(this,fmh,m);
			break;

			case 64:
			View(7).Dock = DockStyle.Fill;
			Controls.Add(View(7));
			break;

			case 65:
			UseTwoVerticalViews(View(1),View(7));
			break;

			case 66:
			UseTwoVerticalViews(View(2),View(7));
			break;

			case 67:
			stdlayout = true;
			break;

			case 68:
			UseTwoVerticalViews(View(7),View(3));
			break;

			case 69:
			stdlayout = true;
			break;

			case 70:
			stdlayout = true;
			break;

			case 71:
			stdlayout = true;
			break;

			case 72:
			UseTwoVerticalViews(View(4),View(7));
			break;

			case 73:
			stdlayout = true;
			break;

			case 74:
			Panel p74 = new Panel();
			p74.Width = rcw;
			p74.Height = rch - View(2).TheHeight;
			View(7).Width = rcw - View(4).TheWidth;
			AddLftRgt12(p74,View(4),View(7));
			AddTopBtm(this,p74,View(2));
			break;

			case 75:
			stdlayout = true;
			break;

			case 76:
			stdlayout = true;
			break;

			case 77:
			stdlayout = true;
			break;

			case 78:
			stdlayout = true;
			break;

			case 79:
			stdlayout = true;
			break;

			case 80:
			UseTwoVerticalViews(View(7),View(5));
			break;

			case 81:
			stdlayout = true;
			break;

			case 82:
			Panel p82 = new Panel();
			p82.Width = rcw;
			p82.Height = rch - View(2).TheHeight;
			View(5).Width = rcw - View(7).TheWidth;
			AddLftRgt12(p82,View(7),View(5));
			AddTopBtm(this,p82,View(2));
			break;

			case 83:
			stdlayout = true;
			break;

			case 84:
			stdlayout = true;
			break;

			case 85:
			stdlayout = true;
			break;

			case 86:
			stdlayout = true;
			break;

			case 87:
			stdlayout = true;
			break;

			case 88:
			stdlayout = true;
			break;

			case 89:
			stdlayout = true;
			break;

			case 90:
			stdlayout = true;
			break;

			case 91:
			stdlayout = true;
			break;

			case 92:
			stdlayout = true;
			break;

			case 93:
			stdlayout = true;
			break;

			case 94:
			stdlayout = true;
			break;

			case 95:
			stdlayout = true;
			break;

			case 96:
			stdlayout = true;
			break;

			case 97:
			stdlayout = true;
			break;

			case 98:
			stdlayout = true;
			break;

			case 99:
			stdlayout = true;
			break;

			case 100:
			stdlayout = true;
			break;

			// Mask 101 = 1+4+32+64: views 1, 3, 6 and 7. Each width is reset to its stored width
			// before it is docked.
			case 101:	// 1 + 6+3+7
			View(1).Width = View(1).TheWidth;
			View(7).Width = View(7).TheWidth;
			View(3).Width = View(3).TheWidth;
			Panel p101 = new Panel();
			p101.Width = View(1).TheWidth;
			Panel pc101 = new Panel();
			AddLftRgt12(this,p101,pc101);
			AddTopBtm(p101,View(1),View(6));
			AddLftRgt23(pc101,View(7),View(3));
			break;

			// Any combination without its own branch falls back to the standard layout below.
			default:
			stdlayout = true;
			break;
			}
// ) End Of Viewing Switch

		if(stdlayout)
			{
			// When Module1.TestBit reports bit 6 of the mask, only View(7) is added to fill the
			// form. The other views keep their visibility flags but are not placed.
			if(Module1.TestBit(bits, 6u))	// only view 7 possible ?
				{
				View(7).Dock = DockStyle.Fill;
				Controls.Add(View(7));
				}
			else			// standard layout with views 2 to 5
				{
				// Forces the visibility to mask 30, so the _CurrentViews recorded below matches
				// the views actually shown.
				if(bits != 30)
					SetVisibility(30);

				Controls.Add(RightSplit);
				RightSplit.AddControlToPanel2(View(3));
				RightSplit.AddControlToPanel1(MiddleSplit);
				MiddleSplit.AddControlToPanel2(View(2));
				MiddleSplit.AddControlToPanel1(UpperSplit);
				UpperSplit.AddControlToPanel1(View(4));
				UpperSplit.AddControlToPanel2(View(5));
				addstatus = false;
				this.AddStatusControls();

				// Split distances come from the stored sizes: RightSplit from the right edge using
				// view 3's width, MiddleSplit from view 4's height, and UpperSplit from view 4's
				// width.
				int w = RightSplit.Width;
				RightSplit.SplitDis = w - View(3).TheWidth;
				MiddleSplit.SplitDis = View(4).TheHeight;
				UpperSplit.SplitDis = View(4).TheWidth;
				}
			}

	 // save the current viewing state
		_CurrentViews = (uint)ExecGetVisibility();
		// add the permanent controls - menu, statusstrip
		if(addstatus)
			AddStatusControls();

// update enabled tab state
	int cind;
	// For each existing container, the selected page is enabled only if that container is visible
	// in the new layout.
	for(cind = 1; cind <= Containers; cind++)
		{
		if(!ViewExists(cind))
			continue;
		GSysTabPage page = View(cind).SelectedPage();
		if(page  != null)
			{
			bool enb = Visi(cind);
			page.Enable = enb;
			}
		}
	OnMainWindowRefreshed();
	}



	/// <summary>
	/// Empties the form and hides every view but does not rebuild anything, so the form stays blank
	/// until a later RefreshMainWindow.
	/// </summary>
	public void ClearAllVisible()
		{
		RemoveControls();		// remove them

		for(uint no = 1;no <= Containers;no++)
			SetVisible(no,false);
		}

	/// <summary>
	/// Rebuilds the layout from the current visibility flags without changing them.
	/// </summary>
	public void ShowAllVisible()
		{
		RemoveControls();		// remove them
		RefreshMainWindow();	// put them in again !
		}

	/// <summary>
	/// An index with no view is ignored.
	/// </summary>
	public void SetVisible(uint n,bool b) // change the Visibility ( index from 1 )
		{
		if(ViewExists((int)n))
			View((int)n).IsVisible = b;
		}


	/// <summary>
	/// A mask of 0 hides the whole form and returns false. Any other mask sets view visibility,
	/// shows the form, and returns true only when the mask differs from the old one. It does not
	/// rebuild the layout; callers such as ExecShowNewLayout call RefreshMainWindow afterwards.
	/// </summary>
	public bool EnableLayout(int bits)				// enable layout
		{
		bool changed;
		if(bits == 0)
			Visible = false;
		else
			{
			int oldbits = ExecGetVisibility();
			SetVisibility(bits);			
			Visible = true;
			changed = (bits != oldbits);
			return changed;
			}
		return false;
		}

	public void LockLayout(bool y)						// lock(y) / unlock layout( n )
		{
		_LayoutLocked = y;
		}

	/// <summary>
	/// Updates the stored width and height of each visible view, so the split distances and saved
	/// sizes in the next layout or XML write reflect the user's resizing.
	/// </summary>
	public void UpdCurrentViewsWH()
		{
		for(uint no = 1;no <= Containers;no++)		// traverse over all existing windows
			if(Visi((int)no))
				View((int)no).UpdateWH(false);				// ( no best effort ! )
		}

	public int GetCurrentViews()
		{
		return (int)_CurrentViews;
		}

	// super basic window shaping functions
	public void AddLftRgt12(Control c,Control l,Control r)
	//
	// add 2 Controls dockstyle Fill with splitter
	{
	// The order of the Add calls matters. WinForms docks the last-added control first, so l takes
	// the left edge, the splitter sits next to it, and r, added first, fills what is left. The
	// splitter's MinSize of 100 keeps at least 100 pixels on each side.
	Splitter s = new Splitter();

	s.MinSize = 100;
	l.Dock = DockStyle.Left;
	r.Dock = DockStyle.Fill;
	c.Controls.Add(r);
	c.Controls.Add(s);
	c.Controls.Add(l);
	}


	public void AddLftRgt23(Control c,Control l,Control r)
	//
	// add Controls
	{
	// The opposite of AddLftRgt12: r is added last and docks first on the right edge, the splitter
	// docks to its left, and l fills the remaining area. So the right control keeps a fixed width
	// when the parent is resized.
	Splitter s = new Splitter();

	s.MinSize = 100;
	s.Dock = DockStyle.Right;
	l.Dock = DockStyle.Fill;
	r.Dock = DockStyle.Right;
	c.Controls.Add(l);
	c.Controls.Add(s);
	c.Controls.Add(r);
	}	

	public void AddTopBtm(Control c,Control top,Control btm)
	//
	// add Controls
	{
	// The bottom control is added last, so it docks first at the bottom edge, the splitter sits
	// above it, and top fills the rest. This splitter keeps the default MinSize.
	Splitter s = new Splitter();

	s.Dock = DockStyle.Bottom;
	top.Dock = DockStyle.Fill;
	btm.Dock = DockStyle.Bottom;
	c.Controls.Add(top);
	c.Controls.Add(s);
	c.Controls.Add(btm);
	}	
	/// <summary>
	/// Keeps pid when it is nonzero and no container holds it. Otherwise it draws random values
	/// until one is nonzero and unused. The loop has no retry limit.
	/// </summary>
	public int NewRandomTopLevelId(int pid)	// Generate a new(!) Top Level Id
		{
		int newpid = pid;
		if(pid == 0 || ControlFound(pid))
			{
			int iii;
			do {
				newpid = Module1.GetRandomInt();		// generate a random number
				iii = (newpid == 0 || ControlFound(newpid) ? 1 : 0);
				} while(iii != 0);
			}
		return newpid;
		}

	public bool ControlFound(int pid)	// true if control alreay exists
		{
		return (FindContainer(pid) != null);
		}

	/// <summary>
	/// Gives the same outcome as NewRandomTopLevelId(pid): a nonzero unused pid is kept, and any
	/// other value is replaced with a fresh random id.
	/// </summary>
	public int VerifyTopLevelId(int pid)	// - return uniquely (pid > 0) / anyhow(pid == 0) usable Top Level Id
		{		// ( if already exists/pid == 0,NewRandomTopLevelId(0) will be done )
		int newpid;
		if(pid == 0)
			newpid = NewRandomTopLevelId(0);
		else
			{
			if(ControlFound(pid))
				newpid = NewRandomTopLevelId(0);
			else newpid = pid;
			
			}
		return newpid;
		}

    // Functions for use in initstate routines
	public int GetContainerIndex(GXmlElement xml)
		{
		// Only indexes 0 to 6, the container properties, are accepted. PIdDesktopBounds,
		// PIdWindowState and names that are not found all return -1.
		int ind;
		if(( ind =_Props.GetXmlProp(xml)) < 0 || ind > 6)
			return -1;
		return ind;
		}

	public bool SetContainerVisibility(GXmlElement xml,int bits)
		{
		int ind;
		if((ind = GetContainerIndex(xml)) < 0)
			return false;
		// Example: an element for PIdDBXplorer gives ind 2 and mask 4. Mask 30 contains 4, so the
		// Visible attribute becomes "Y". Elements that are not containers are left alone and
		// return false.
		int mask = 1 << ind;
		bool vis = ((mask & bits) != 0);
		xml.MakeSetAttrVal("Visible",vis ? "Y" : "N");
		return true;
		}

	/// <summary>
	/// Searches containers 1 to Containers in order and returns the first page found. *n receives
	/// the container number from 1 to 7, or 0 when no page is found. The caller must pass a valid
	/// pointer from an unsafe context.
	/// </summary>
	public GSysTabPage FindTabPage(int pid,uint* n)		// Find a page ( -> index containr )
		{
		*n = 0;
		do {
		*n = *n + 1;	// we start from 1 inside cntnrs ( use cntnrs[n-1] )
		uint cind = *n;
		if(ViewExists((int)cind))
			{//ok, exists
			GSysTabPage pg = View((int)cind).FindTabPage(pid);
			if(pg != null)
				return pg;
			}
		}
		while(*n < Containers);		// & not all explored
		*n = 0;
		return null;
		}

	/// <summary>
	/// Off the UI thread, this blocks in Invoke until ExecFocusTabPage has run. The as cast turns
	/// any result that is not a page into null.
	/// </summary>
	public GSysTabPage FocusTabPage()		// Get the current focus SysTabPage
		{
		object retobj;
		if(this.InvokeRequired)
			retobj = this.Invoke(new FocusTabPageDlg(this.ExecFocusTabPage));
		else
			retobj = ExecFocusTabPage();
		return retobj as GSysTabPage;
		}

	//
	// MethodInvoker to enable containers to run
	// methods in the main window thread...

	private delegate object FocusTabPageDlg();

// ( general ui functions

	protected delegate object AddToCntnrDlg(string s, string gs,ContainerIndex ci);
	protected delegate object AddDBsViewIDlg(string s, string gs,ContainerIndex ci,ValueType gto);
	protected delegate object AddDBsViewBDlg(string s, string gs,ContainerIndex ci,ValueType glnk);
	protected delegate void AddToCntnrOnlyDlg(string s, Control c,ContainerIndex ci);

	delegate object ShowMessageBoxDlg(string text,string caption,Enum mbb,Enum mbi,Enum dfb );
	delegate object ShowCommonDialogDlg(CommonDialog dlg);



	/// <summary>
	/// This and each wrapper below follow one pattern. From another thread, Control.Invoke runs the
	/// Exec method on the UI thread and blocks until it finishes. On the UI thread, the Exec method
	/// is called directly. Invoke needs the window handle, which InitIntern creates.
	/// </summary>
	public void MakeCtrlTopControl(GSysString cntnr,Control ctrl)
		{
		if(this.InvokeRequired)
			this.Invoke(new MakeCtrlTopControlDlg(ExecMakeCtrlTopControl),
				new object[] {cntnr, ctrl});
		else ExecMakeCtrlTopControl(cntnr, ctrl);
		}
	private delegate void MakeCtrlTopControlDlg(GSysString cntnr,Control ctrl);

	/// <summary>
	/// Marks startup as done and starts the periodic timer; see ExecStartupComplete.
	/// </summary>
	public void StartupComplete()
		{
		if(this.InvokeRequired)
			this.Invoke(new MethodInvoker(this.ExecStartupComplete));
		else ExecStartupComplete();
		}


	public void ActivateMainUIWnd()
		{
		if(this.InvokeRequired)
			this.Invoke(new MethodInvoker(this.ExecActivateMainUIWnd));
		else ExecActivateMainUIWnd();
		}


	public void RestoreNormalLayout()
		{
		if(this.InvokeRequired)
			this.Invoke(new MethodInvoker(this.ExecRestoreNormalLayout));
		else ExecRestoreNormalLayout();
		}

	public void StopLayout()
		{
		if(this.InvokeRequired)
			this.Invoke(new MethodInvoker(this.ExecStopLayout));
		else ExecStopLayout();
		}


	public void ContinueLayout()
		{
		if(this.InvokeRequired)
			this.Invoke(new MethodInvoker(this.ExecContinueLayout));
		else ExecContinueLayout();
		}


	public void UpdTitle(string s)
		{
		if(this.InvokeRequired)
			this.Invoke(new SimpleStringDlg(this.ExecUpdTitle),
				new object[] {s});
		else ExecUpdTitle(s);
		}

	public void ForceUpdateOfStatusStrip()	// only invoke, if must be done explicitly
		{
		if(this.InvokeRequired)
			this.Invoke(new MethodInvoker(this.ExecForceUpdateOfStatusStrip));
		else ExecForceUpdateOfStatusStrip();
		}

	/// <summary>
	/// Stops the timer and deletes all pages before closing. The close still passes through
	/// OnFormClosing and the _CancelClose flag.
	/// </summary>
	public void CloseMainWindow()
		{
		if(this.InvokeRequired)
			this.Invoke(new MethodInvoker(this.ExecCloseMainWindow));
		else ExecCloseMainWindow();
		}

	public void VerifyFocusPage(bool y)
		{
		if(this.InvokeRequired)
			this.Invoke(new SimpleBoolDlg(this.ExecVerifyFocusPage),
				new object[] {y});
		else ExecVerifyFocusPage(y);
		}

	public void SetFormEnabled(bool y)
		{
		if(this.InvokeRequired)
			this.Invoke(new SimpleBoolDlg(this.ExecSetFormEnabled),
				new object[] {y});
		else ExecSetFormEnabled(y);
		}

	public void MakeFocusPage(int v)
		{
		if(this.InvokeRequired)
			this.Invoke(new SimpleI4Dlg(this.ExecMakeFocusPage),
				new object[] {v});
		else ExecMakeFocusPage(v);
		}

	public void MakeTopPage(int v)
		{
		if(this.InvokeRequired)
			this.Invoke(new SimpleI4Dlg(this.ExecMakeTopPage),
				new object[] {v});
		else ExecMakeTopPage(v);
		}

	public void HidePage(int v)
		{
		if(this.InvokeRequired)
			this.Invoke(new SimpleI4Dlg(this.ExecHidePage),
				new object[] {v});
		else ExecHidePage(v);
		}


	public void DeletePage(int v)
		{
		if(this.InvokeRequired)
			this.Invoke(new SimpleI4Dlg(this.ExecDeletePage),
				new object[] {v});
		else ExecDeletePage(v);
		}

	public void RestoreStandardLayout(int v)
		{
		if(this.InvokeRequired)
			this.Invoke(new SimpleI4Dlg(this.ExecRestoreStandardLayout),
				new object[] {v});
		else ExecRestoreStandardLayout(v);
		}

	public void ApplyStartupLayout(GXmlElement xml)
		{
		if(this.InvokeRequired)
			this.Invoke(new SimpleGXmlEDlg(this.ExecApplyStartupLayout),
				new object[] {xml});
		else ExecApplyStartupLayout(xml);
		}

	public void CloseAllPages(int v)
		{
		if(this.InvokeRequired)
			this.Invoke(new SimpleI4Dlg(this.ExecCloseAllPages),
				new object[] {v});
		else ExecCloseAllPages(v);
		}



	public void ShowTempMsgBox(string s,int v)
		{
		if(this.InvokeRequired)
			this.Invoke(new SimpleStringIntDlg(this.ExecShowTempMsgBox),
				new object[] {s,v});
		else ExecShowTempMsgBox(s,v);
		}

	public void HideTempMsgBox()
		{
		if(this.InvokeRequired)
			this.Invoke(new MethodInvoker(this.ExecHideTempMsgBox));
		else ExecHideTempMsgBox();
		}

	public void UpdateWaitState(int v)
		{
		if(this.InvokeRequired)
			this.Invoke(new SimpleI4Dlg(this.ExecUpdateWaitState),
				new object[] {v});
		else ExecUpdateWaitState(v);
		}

// ) general ui functions

	// ( exec functions 

	protected void ExecMakeCtrlTopControl(GSysString cntnr,Control ctrl)
		{
		// GetContainerIdx always returns a value from 1 to 6, so the index is 0 to 5. The
		// container in that slot must exist, because the call dereferences it directly.
		int cnt = (int)GetContainerIdx(cntnr);
		_View[cnt - 1].MakeTopControl(ctrl); 
		}


	protected void ExecUpdateWaitState(int val)
		{
		if(StartupIsComplete)
			MainStatusStrip.UpdateWaitState(val);
		}
	/// <summary>
	/// Relays out only when EnableLayout reports that the recorded mask differs from the current
	/// visibility.
	/// </summary>
	protected void ExecRestoreNormalLayout()
		{
		if(EnableLayout((int)_CurrentViews))
			RefreshMainWindow();
		}

	protected void ExecCloseAllPages(int n)
		{
		if(ViewExists(n))
			View(n).CloseAllPages();
		}

	// Startup is complete restart timer functions etc.
	protected void ExecStartupComplete()
		{
		// Sets the flag before starting the timer, so the first tick already sees startup as
		// complete. Each existing container enables its first page before any timer work begins.
		this.Cursor = System.Windows.Forms.Cursors.Default;
		_StartupIsComplete = true;

		for(uint no = 1;no <= Containers;no++)
			if(ViewExists((int)no))
				View((int)no).EnableFirstPage();

		_Timer.Start();
		}

	/// <summary>
	/// Records only normal-state bounds, so minimizing or maximizing never replaces the bounds used
	/// for restoring.
	/// </summary>
	protected void UpdateDesktopBnds()
		{
		if(WindowState == FormWindowState.Normal)
			{
			Rectangle rect = DesktopBounds;
			_DesktopBounds = rect;
			}
		}

	/// <summary>
	/// The check runs before the base handler, so Visible listeners already see the window as
	/// minimized while _init is false.
	/// </summary>
	protected override void OnVisibleChanged(EventArgs ea)
		{
		if(Visible && !_init)
			WindowState = FormWindowState.Minimized;

		base.OnVisibleChanged(ea);
		}

	protected override void OnSizeChanged(EventArgs ea)
		{
		UpdateDesktopBnds();

		base.OnSizeChanged(ea);
		}	

	protected override void OnLocationChanged(EventArgs ea)
		{
		UpdateDesktopBnds();
		base.OnLocationChanged(ea);
		}

	protected override void ExecApplyCtxMnu(GXmlElement inxml)
		{
		GSysCtrl.StateFromXmlDoc(inxml);
		}


	// functions for HandleFocus routine (in container window ) 
	protected virtual void HandleFocusIn()
		{
		}

	protected virtual void HandleFocusOut()
		{
		}	

	/// <summary>
	/// UpdCurrentViewsWH runs before the switch, so the split distances in RefreshMainWindow use
	/// the sizes the user last set. The whole call does nothing while the layout is locked.
	/// </summary>
	protected void ExecShowNewLayout(int bits)
		{
		if(!_LayoutLocked)
			{
			UpdCurrentViewsWH();
			EnableLayout(bits);
			RefreshMainWindow();
			}
		}

	/// <summary>
	/// Casting to uint turns a negative "not found" index into a large value, which then falls back
	/// to 2 like indexes above 5. Examples: index 2 gives 3, and PIdDialogW (6) gives 2.
	/// </summary>
	protected ContainerIndex GetContainerIdx(GSysString cntnr)
		{
		int idx = _Props.GetPropA(cntnr.Value);

		if((uint)idx <= 5)
			idx += 1;
		else
			idx = 2;

		return (ContainerIndex)idx;
		}

	/// <summary>
	/// Runs only when the form has controls. Each split container's panels are cleared before the
	/// form's list, so no view stays attached to a splitter from the old layout.
	/// </summary>
	protected void RemoveControls()
		{// Clear all existing ControlLists
		if(Controls.Count > 0)
			{
			for(int i = 0; i < 5; i++)	// always try, can be empty but must be reset
				_SplitCntnr[i].ClearPanels();
			Controls.Clear();		// discard old form controls (references)
			}
		}

	protected void UnDockViews()			// set all docking styles to undocked
		{
		for(uint no = 1;no <= Containers;no++)
			if(ViewExists((int)no))
				View((int)no).DockStyleNone();
		}

	/// <summary>
	/// Activates the form after showing every existing view, but does not rebuild the layout.
	/// </summary>
	protected void MakeAllVisible()			// make everything visible
		{
		for(uint no = 1;no <= Containers;no++)
			SetVisible(no,true);
		
		Activate();
		}

	// Instance creation.
	protected virtual void InitInst()
		{
		// The menu is created first, so AddStatusControls and MainToolBar find it. The split
		// containers are created last, and the orientation and FixPanel settings that follow
		// depend on them.
		CreateMainMenu();
		// Update cursor
		this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

		MainStatusStrip = null;

		_ContextToolBar = null;
		_ContextToolBarPanel = null;
		_ActiveStandardLayout = -1;
		_SysCtrl = new GSysControl(this);
		PopupForm = new GSysPopupForm(this);	// create it here
		FindReplaceBox = new GSysFindReplaceBox();
		AddOwnedForm(FindReplaceBox);
		TempMsgBox = new GSysTempMsgBox();

		PopupForm.Visible = false;
		PropGridForm = new GSysPropGridForm(this);	// create it here
		PropGridForm.Visible = false;
		// Every slot starts as null.
		_View = new GSysFloatContainer[(int)Containers];
		//
		// Create the split panels as required
		//
		_SplitCntnr = new GSysSplitContainer[5];	// create them before use their Functions
		// The named accessors RightSplit through PropertySplit read these slots, so all five must
		// exist before the settings below.
		int splcnt = 0;
		do {
		_SplitCntnr[splcnt] = new GSysSplitContainer();
		splcnt++;
		} while(splcnt < 5);
// ( specific
		MiddleSplit.Orientation = Orientation.Horizontal;//lower
		PropertySplit.Orientation = Orientation.Horizontal;//upper
		RightSplit.FixPanel1 = false;
		MiddleSplit.FixPanel1 = false;

		UpperSplit.FixPanel1 = false;
// ) specific
		}

	/// <summary>
	/// Copies the base control's bounds into _DesktopBounds.
	/// </summary>
	protected virtual void SizeClientRect()
		{
		// Size the NcWindow and record the rectangle size
		Rectangle crec = _SysCtrl.BaseCtrl.Bounds;
		_DesktopBounds = crec;
		}


	protected virtual void SizeFloatContainers()	// floating containers for dbwindow
		{
		}

	/// <summary>
	/// Uses the shared RightSplit and places the split at the left view's stored width.
	/// </summary>
	private void UseTwoVerticalViews(GSysFloatContainer left,GSysFloatContainer right)
		{
		Controls.Add(RightSplit);
		RightSplit.AddControlToPanel1(left);
		RightSplit.AddControlToPanel2(right);
		RightSplit.SplitDis = left.TheWidth;
		}


	/// <summary>
	/// Uses MiddleSplit to stack the views, with the split at the upper view's stored height.
	/// </summary>
	private void UseTwoHorizontalViews(GSysFloatContainer upper,GSysFloatContainer lower)
		{
		Controls.Add(MiddleSplit);
		MiddleSplit.AddControlToPanel1(upper);
		MiddleSplit.AddControlToPanel2(lower);
		MiddleSplit.SplitDis = upper.TheHeight;
		}


	/// <summary>
	/// The toolbar, context panel and status strip are added after the layout content, so they dock
	/// first and take the form edges before the content fills what remains. Without a main menu,
	/// the context panel uses a height of 31. ResumeLayout here closes the SuspendLayout from
	/// RefreshMainWindow.
	/// </summary>
	private void AddStatusControls()
		{
		//
		// Add the static controls to the form again
		//
		int toolheight = 31;
		if(_MainMenu != null)
			{
			toolheight = _MainMenu.ToolBar.Height;
			Controls.Add(this._MainMenu.ToolBar);
			}
		if(_ContextToolBarPanel != null)
			{
			_ContextToolBarPanel.Height = toolheight;
			Controls.Add(this._ContextToolBarPanel);
			}
		Controls.Add(MainStatusStrip);
		ResumeLayout();
		PerformLayout();
		}

	/// <summary>
	/// Called on every second tick, about every 256 ms. While the request count is still rising
	/// below 128, the check is postponed. Once it stops rising, both counters reset and
	/// VerifyFocusPage runs. Example: one MustUpdateFocus with _FocusTickCount at 0 stores 1, and
	/// the next call finds no growth and verifies. If _FocusTickCount has climbed during idle
	/// passes, a single request is verified on the first call.
	/// </summary>
	private void HandleFocusUpdate(Object s,EventArgs ea)
		{
		if(FocusTimerEnabled)
			{
			// Only even tick counts reach this point, so the test is true on every second call,
			// about every 512 ms.
			if((_TimerTickCount & 3) == 0)	// every 8th tick
				MainStatusStrip.UpdateAllItems();	// otherwise not active when modal open form during idle

			int teststate = _FocusUpdCount;
			if(teststate > 0)
				{//something else in progress
				if(teststate > _FocusTickCount && teststate < 128)
					{
					_FocusTickCount = teststate;
					}
				else
					{
					_FocusUpdCount = 0;
					_FocusTickCount = 0;

					if(!(this.ActiveControl is ToolStripContainer))
						VerifyFocusPage(false);		// not ToolbarContainer( menu in progress )
					}
				}
			else _FocusTickCount++;

			// True every 64 ticks, about every 8.2 s. GetTotalMemory(true) forces a collection
			// before the value is read, and the result is shown in kilobytes.
			if((_TimerTickCount & 63) == 0)	// every 64th tick
				{
				long totmem = System.GC.GetTotalMemory(true) / 1024;
				MainStatusStrip.SetPanelText(GSysStatusStrip.StatusPanelId.MemUsage,totmem.ToString());
				}
			}
		else _FocusUpdCount++;
		}

	/// <summary>
	/// The tick count is incremented before the parity test, so the first tick (count 1) skips the
	/// focus pass and the second tick runs it. Auto-hide runs on every tick for each existing
	/// container.
	/// </summary>
	private void HandleTimerTick(object s,EventArgs ea)
		{
		uint  no;

		uint upd = _TimerTickCount + 1; _TimerTickCount = upd;

		if((upd & 1) == 0)		// every 2'th tick
			HandleFocusUpdate(s,ea);

		for(no = 1;no <= Containers;no++)
			if(ViewExists((int)no))
				View((int)no).HandleAutoHideTick();	// if so, hide the container
		}


	private Panel MakeLeftPanel(int rch)
		{
		Panel leftp = new Panel();
		leftp.Width = View(1).TheWidth;
		leftp.Height = rch;
		AddTopBtm(leftp,View(1),View(6));
		return leftp;
		}

	private Panel MakeUpPanel(int rch)
		{
		Panel upper = new Panel();
		upper.Width = View(2).TheWidth;
		upper.Height = rch - View(2).TheHeight;
		AddLftRgt23(upper,View(4),View(5));
		return upper;
		}

	/// <summary>
	/// Bit i-1 controls view i. For example, mask 5 shows views 1 and 3 and hides the rest. Empty
	/// slots are skipped.
	/// </summary>
	private void SetVisibility(int bits)	// invisible panels that are not in use
		{
		for(uint i = 1; i <= Containers; i++)
			{
			if(ViewExists((int)i))
				{
				bool vis = ((1 << ((int)i - 1) & bits) != 0);
				SetVisible(i, vis);
				}
			}
		}

	/// <summary>
	/// Example: views 2, 3, 4 and 5 visible give 2+4+8+16 = 30. Missing views count as hidden.
	/// </summary>
	private int ExecGetVisibility()		// get a bit mask for visible panels
		{
		int bit = 0;	// bit is indexed from 1 to 7
		for(uint no = 1;no <= Containers;no++)
			if(Visi((int)no))
				bit |= (1 << (int)(no - 1));
		return bit;
		}

	private void ExecUpdTitle(string s)
		{
		Text = s;
		}

	// create the message box
	private object ExecShowMessageBox(
		string text,string caption,Enum mbb, Enum mbi,Enum dfb )
		{
		// The three Enum arguments must be boxed MessageBoxButtons, MessageBoxIcon and
		// MessageBoxDefaultButton values, because the casts unbox them. A null dfb selects the
		// overload without a default button. The DialogResult is returned boxed.
		DialogResult dr;
		if(dfb != null)
			dr = System.Windows.Forms.MessageBox.Show(this,
				text,caption,
				(MessageBoxButtons)mbb,
				(MessageBoxIcon)mbi,
				(MessageBoxDefaultButton)dfb);		// initial button
		else dr = System.Windows.Forms.MessageBox.Show(this,
				text,caption,
				(MessageBoxButtons)mbb,
				(MessageBoxIcon)mbi);
		return dr;			// return the dialog result
		}


	// create the Common Dialog
	private object ExecShowCommonDialog(
		CommonDialog dlg)
		{
		return dlg.ShowDialog(this);			// return the dialog result
		}

	/// <summary>
	/// Changes the mask in place according to the layout index w, counted from 1. For w of 1 or 2,
	/// it clears views 1, 6 and 7 (1|32|64) and adds view 2. For w of 3 or 4, it drops view 2 and
	/// adds view 7. For w of 5, it shows only view 5 (16). For w of 6, it turns an empty mask into
	/// view 2 alone. Any other w clears view 7 and adds view 2.
	/// </summary>
	private unsafe void VerifyLayoutBits(LayoutsIdx w,int* bits)
		{
		switch((int)w-1)
			{
			case 0:
				*bits &= ~(1|32|64);
				*bits |= 2;
				break;
			case 1:
				*bits &= ~(1|32|64);
				*bits |= 2;
				break;
			case 2:
				*bits &= ~2;
				*bits |= 64;
				break;
			case 3:
				*bits &= ~2;
				*bits |= 64;
				break;
			case 4:
				*bits = 16;
				break;
			case 5:
				if(*bits == 0)
					*bits = 2;
				break;
			default:
				*bits &= ~64;
				*bits |= 2;
				break;
			}
		}

	/// <summary>
	/// Must run on the UI thread; FocusTabPage marshals the call here.
	/// </summary>
	private object ExecFocusTabPage()
		{
		int pid = FocusPageId;
		return FindTabPage(pid);
		}


	private object ExecFormNotMinimized()		// put in separate sub module
		// since this does not always work if disabled ...
		{
		return !Minimized;
		}

	// stops layouting before we create our own new GUI
	private void ExecStopLayout()
		{
		SuspendLayout();
		}

	// continues layouting
	private void ExecContinueLayout()
		{
		ResumeLayout(false);
		}


	private void ExecForceUpdateOfStatusStrip() // force update of statusstrip
		{
		MainStatusStrip.UpdateAllItems();
		}

	/// <summary>
	/// The focus flag is cleared and the timer stopped before the pages are deleted, so no tick
	/// runs against pages that are being removed.
	/// </summary>
	private void ExecCloseMainWindow()
		{
		FocusTimerEnabled = false;
		_Timer.Stop();
		DeleteAllPages();
		Close();
		}

	private void ExecActivateMainUIWnd()
		{
		Activate();
		Focus();
		}

	private void ExecSetFormEnabled(bool y)
		{
		Enabled = y;
		}


	/// <summary>
	/// The wait cursor set here is restored by ExecHideTempMsgBox, so the two calls should be
	/// paired.
	/// </summary>
	private void ExecShowTempMsgBox(string n,int ms)
		{
		this.Cursor = Cursors.WaitCursor;
		TempMsgBox.ShowBox(n,ms);
		}

	private void ExecHideTempMsgBox()
		{
		this.Cursor = Cursors.Default;
		TempMsgBox.HideBox();
		}

	private void ExecHidePage(int pid)
		{
		GSysTabPage pg = FindTabPage(pid);
		if(pg != null) pg.HidePage();
		}

// ) exec functions

	private static void InitStatic()
		{
		// Both fonts use the same key and differ only in their size argument. Because the _Props
		// names come straight from the enums, XML property names match the IdProp member names
		// exactly.
		GSysString fontkey = new GSysString("B");
		_StdMonospaceFont = Module1.GetFonts().GetFontOrDef(fontkey, -10f);
		_StdSmallMonospaceFont = Module1.GetFonts().GetFontOrDef(fontkey, -8f);
		_Props = new GXmlEnumProps();
		_Props.Props = Enum.GetNames(typeof(IdProp));
		_Props.Attrs = Enum.GetNames(typeof(IdAttr));
		}

	/// <summary>
	/// The form stays hidden and minimized, and CreateControl forces handle creation on the
	/// constructing thread so that later Invoke calls have a target. Only the current thread's
	/// culture is set to invariant. The timer is set up here but stays stopped until
	/// ExecStartupComplete.
	/// </summary>
	private void InitIntern()
		{
		Visible = false;
		WindowState = FormWindowState.Minimized;
		ClientSize = new Size(1024, 768);
		CreateControl();

		_FormCloseEvent = new ManualResetEvent(false);
		_StateSaved = false;
		_LayoutLocked = false;
		_CancelClose = true;
		IsActiveForm = false;
		UseDesktopBounds = false;
		ReleaseFocus = true;
		_StartupIsComplete = false;
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		_TimerTickCount = 0;
		FocusTimerEnabled = true;
		_FocusUpdCount = 0;
		_FocusTickCount = 0;
		_Timer = new System.Windows.Forms.Timer();
		_Timer.Interval = 128;
		_Timer.Tick += new EventHandler(HandleTimerTick);
		}


	protected override void OnFormClosing(FormClosingEventArgs ea)
		{
		// The Cancel flag is set before the base call, so FormClosing handlers see the decision
		// and can still change it.
		ea.Cancel = _CancelClose;
		base.OnFormClosing(ea);
		}


	// ( screen panel content ( in order from 1-5 )


	// minor containers ( used in diagram with only 4 containers )
	// ( Used containers )
	protected GSysSplitContainer	RightSplit	// horizontal 1 & 2+3 docking
		{get {return _SplitCntnr[0];}}

	protected GSysSplitContainer	MiddleSplit	// vertical 2 & 4+5 docking
		{get {return _SplitCntnr[1];}}

	protected GSysSplitContainer	UpperSplit	// horizontal 4 & 5 docking
		{get {return _SplitCntnr[2];}}

	protected GSysSplitContainer	LeftSplit	// vertical 1 docking
		{get {return _SplitCntnr[3];}}

	// upper container ( not normally used )
	protected GSysSplitContainer	PropertySplit	// horizontal 1 or so docking
		{get {return _SplitCntnr[4];}}
	// ) screen panel content ( used in order from 1-5 )

	protected override void ExecStateToXmlDoc(GXmlElement inxml,NumberFormat fmt)
		{
		// The system control writes its state first, and the view sizes are refreshed before any
		// container writes its state.
		_SysCtrl.StateToXmlDoc(inxml,fmt);// the Sys control

		UpdCurrentViewsWH();		// update container sizes

		GXmlElement xml;	// could use further encapsulation
		uint no;
		// A null document gives zero children, so the loop does not run.
		int n = (inxml != null) ? inxml.Childs : 0;
		for(no = 1;no <= (uint)n;no++)	// for all param childs
			{
			XmlElement xelem = inxml.NthXmlEle(no);
			xml = null;
			if(xelem != null)
				xml = new GXmlElement(xelem);

			GXmlEnumProps props = _Props;
			int k;
			// Children marked RdO get id -1, which matches no case, so read-only entries are left
			// unchanged.
			int id = (xml.GetBoolAttr("RdO",false)) ? -1 : props.GetXmlProp(xml);
			switch(id)
				{
				case (int)IdProp.PIdPPXplorer:
					if(ViewExists(1))
						View(1).StateToXmlDoc(xml,fmt);
					break;
				case (int)IdProp.PIdMainW:
					if(ViewExists(2))
						View(2).StateToXmlDoc(xml,fmt);
					break;
				case (int)IdProp.PIdDBXplorer:
					if(ViewExists(3))
						View(3).StateToXmlDoc(xml,fmt);
					break;
				case (int)IdProp.PIdLeftW:
					if(ViewExists(4))
						View(4).StateToXmlDoc(xml,fmt);
					break;
				case (int)IdProp.PIdRightW:
					if(ViewExists(5))
						View(5).StateToXmlDoc(xml,fmt);
					break;
				case (int)IdProp.PIdPropsW:
					if(ViewExists(6))
						View(6).StateToXmlDoc(xml,fmt);
					break;
				case (int)IdProp.PIdDialogW:
					if(ViewExists(7))
						View(7).StateToXmlDoc(xml,fmt);
					break;

				// The bounds come from the base control, not from _DesktopBounds.
				case (int)IdProp.PIdDesktopBounds:
					GRect grect = new GRect(_SysCtrl.BaseCtrl.Bounds);
					grect.StateToXmlDoc(xml,fmt);
					break;

				case (int)IdProp.PIdWindowState:
					// Written as the integer value of FormWindowState.
					k = (int)WindowState;
					xml.FmtInTxtVal(fmt,k);
					break;
				}
			} // endfor
		}


	/// <summary>
	/// Container focus-out handling runs before the derived hook and before the base event is
	/// raised.
	/// </summary>
	protected override void OnDeactivate(EventArgs ea)
		{
		IsActiveForm = false;
		ContainerFocusOut();
		HandleFocusOut();
		base.OnDeactivate(ea);
		}

	/// <summary>
	/// The base event fires first. The focus page check runs directly, because activation already
	/// happens on the UI thread.
	/// </summary>
	protected override void OnActivated(EventArgs ea)
		{
		base.OnActivated(ea);
		HandleFocusIn();
		IsActiveForm = true;
		ExecVerifyFocusPage(true);		// verify focus page
		}


	public void ResetCancelClose()
		{
		_CancelClose = false;
		}

// gui specific virtual functions
	public virtual bool HandleMenuItemAction(GSysMenuItem mi,GMenuItemActionInfo ai)
		{
		// In this class, every menu action is reported as not handled.
		return( false);
		}
// ) gui specific virtual functions

	public void DeleteAllPages()
		{
		for(uint no = 1;no <= Containers;no++)
			if(ViewExists((int)no))
				View((int)no).DeleteAllPages();
		}

	public void ContainerFocusOut()
		{
		for(uint no = 1;no <= Containers;no++)
			if(ViewExists((int)no))
				View((int)no).HandleFocusOut();
		}

	public void ShowFindBox(IFindReplace fr)
		{
		ShowFindReplaceBox(fr,false);
		}

	// mode: true = find & replace, false = find only
	private void ShowFindReplaceBox(IFindReplace fr,bool mode)
		{
		FindReplaceBox.UseTarget(fr,mode);
		FindReplaceBox.Activate();
		FindReplaceBox.Show();
		}

	public void ShowFindReplaceBox(IFindReplace fr)
		{
		ShowFindReplaceBox(fr,true);
		}

	/// <summary>
	/// True when some container holds the page with the current focus id.
	/// </summary>
	public bool FocusPageInContainer()
		{
		int pid = FocusPageId;
		return ControlFound(pid);
		}

	public void MustUpdateFocus()
		{
		// Only counts the request; the focus check itself happens on a later timer pass in
		// HandleFocusUpdate.
		_FocusUpdCount++;
		}

	public void ShowInStatusStrip(string s)
		{
		// Writes to the Command panel of the status strip, without a startup check.
		MainStatusStrip.SetPanelText(GSysStatusStrip.StatusPanelId.Command,s);
		}

	public void UpdProgBarValue(int val)
		{
		if(StartupIsComplete)
			MainStatusStrip.UpdProgBarValue(val);
		}


	public void NewContextToolBar(GSysToolBar tb)		// change context toolbar
		{
			SuspendLayout();		// avoid button enable crash in oldContextToolBar.dispose --> via ResumeLayout

			// The old toolbar is removed from the panel but not disposed here. A null or empty new
			// toolbar leaves the panel empty.
			GSysToolBar oldctb = _ContextToolBar;
			if(oldctb != null)
				{
				_ContextToolBarPanel.Controls.Remove(oldctb);
				_ContextToolBar = null;
				}
			if(tb != null && !tb.IsEmpty)
				{
 				_ContextToolBar = tb;//use new
				tb.Dock = DockStyle.Fill;
				_ContextToolBarPanel.Controls.Add(_ContextToolBar);
				}
			ResumeLayout(false);
			PerformLayout();
		}

	public void UpdateContextToolBar()
		{
		GSysToolBar tb = _ContextToolBar;
		if(tb != null)
			{
			GSysContextMenu cm = tb.ParentContextMenu;
			if(cm != null)
				cm.UpdateState();
			}
		}

	public  ContainerIndex	ContnrIndex(GSysString cntrnam)
		{// find container type from name as given in _Refs
		// Adds 1 without a range check, so a name that is not found (-1) gives 0, and
		// PIdDesktopBounds gives 8. Unlike GetContainerIdx, there is no fallback to 2.
		int cntind = _Props.GetPropA(cntrnam.Value);
		return (ContainerIndex)(cntind + 1);
		}

	public  int	ContnrNameOk(GSysString cntrnam)	// return prop index( <0 not found )
		{
		return _Props.GetPropA(cntrnam.Value);	// get index
		}

	//
	// find container type from id ( index in _Props )
	//
	public int GetCntnrIndex(int pid)
		{
		// A pid that no container holds gives NotInIdx.
		GSysFloatContainer cnt = FindContainer(pid);
		ContainerIndex idx;
		if(cnt == null)
			idx = ContainerIndex.NotInIdx;
		else
			idx = cnt.CntnrIndex;
		return (int)idx;
		}
	//
	// Open shut everything
	//
	public void ExpandAllPanels()
		{
		int i = 0;
		do {
			_SplitCntnr[i].ExpandBothPanels();
			i++;
			} while(i < 5);
		}

	/// <summary>
	/// Each splitter collapses a different side: both panels of PropertySplit and UpperSplit, panel
	/// 1 of LeftSplit and MiddleSplit, and panel 2 of RightSplit.
	/// </summary>
	public void CollapseAllPanels()
		{
		PropertySplit.CollapseBothPanels();
		UpperSplit.CollapseBothPanels();
		LeftSplit.CollapsePanel1();
		RightSplit.CollapsePanel2();
		MiddleSplit.CollapsePanel1();
		}

	public override void StateFromXmlString(GSysString inxmlstr)
			{
			GXmlElement xml;
			// Reads state only when the string has a top element with the keyword "Form";
			// otherwise nothing changes.
			xml = GXmlElement.TopKwdFromString(inxmlstr,"Form");
			if(xml != null)
				StateFromXmlDoc(xml);		// call Inherited
			}


	public override GSysString StateToXmlString(GSysString inxmlstr)
			{
			// Returns null when no "Form" element is found. Otherwise the state is written into
			// that element with the default number format, and the whole document is serialized.
			GSysString retstr = null;
			GXmlElement xml;
			xml = GXmlElement.TopKwdFromString(inxmlstr,"Form");
			if(xml != null)
				{
				NumberFormat fmt = Module1.GetFormatters().GetDefFormat();
				StateToXmlDoc(xml,fmt);		// call Inherited
				retstr = new GSysString(xml.ValidDocument.SaveToString(false, 16u));
				}
			return retstr;
			}
	}
}
