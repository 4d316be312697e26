/*
 * A designer page that hands most of its work to a GSysControl built in its constructor and to the
 * host tab page reached through its parent. When the page has no host tab page, the page-state
 * properties give defaults: false, null or ContainerIndex.NotInIdx. Loading and saving state first
 * call the system control, then walk the element's attributes and children against a static name
 * table built from the two private enums. The exit menu action and a key-down of Enter with lParam
 * bit 24 set both call Resume on the host, while enabling user input focuses the page and then
 * suspends the host. Disposal clears _StillValid, so EventsEnabled reads false afterwards.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.CompilerServices;
using CyveRio;
using Drareno;
using Drareno.Services;


namespace GSys
{
public class GSysEditSvgPage : RalreRix.Designer, IHasPId, IGSysControl, IXmlFormatted, IMenuItemActionTarget
{
	/// <summary>
	/// Shared by every instance and filled once by the static constructor; each enum's names are
	/// stored in declaration order.
	/// </summary>
	private static GXmlEnumProps _Props;
		
	private int _PId ;
	private int _TabOrder ;

	protected GSysControl _SysCtrl ;

	protected bool _EventsEnabled ;
	/// <summary>
	/// Set by InitInst and cleared by MarkInvalid during disposal; it gates EventsEnabled.
	/// </summary>
	protected bool _StillValid ;

	private enum IdProp
	{	PIdText, }

	private enum IdAttr
	{	AIdDsgName, }

/* <PublicMembers> */

	public GSysEditSvgPage(IDBsMgr mgr) : base(mgr)
	{	
		// If InitInst throws, the finally block disposes the base before the exception leaves the
		// constructor.
		bool ok = false ;
		try 
		{	InitInst() ;
			ok = true ;
		}
		finally 
		{	if (!ok)
				base.Dispose(true) ;	}	}

	public virtual GSysControl GSysCtrl
	{	get => _SysCtrl ;
		set => _SysCtrl = value ;	}

	public virtual bool StillValid => _StillValid ;

	public virtual bool CanInclude => false ;

	/// <summary>
	/// This is null when the parent is missing or does not implement ITabPageRef, and every
	/// IsEmbedded check rests on it.
	/// </summary>
	public GSysTabPage HostTabPage => ((Parent as ITabPageRef) ?.TabPage) ;
	public virtual bool IsEmbedded => (HostTabPage != null) ;

	public GSysFloatContainer Container => (IsEmbedded) ? HostTabPage.Cntnr : null ;

	public virtual bool IsInContainer => IsEmbedded && HostTabPage.IsInContainer ;
	public virtual ContainerIndex ContainerIndex => (IsEmbedded) ? HostTabPage.ContainerIndex : ContainerIndex.NotInIdx ;
	public virtual bool IsSelectedPage => IsEmbedded && HostTabPage.IsSelectedPage ;
	public virtual bool IsTopPage => IsEmbedded && HostTabPage.IsTopPage ;
	public virtual bool IsHidden => IsEmbedded && HostTabPage.IsHidden ;
	public virtual bool WaitingForUser => IsEmbedded && HostTabPage.WaitingForUser ;

	public virtual GSysMainWindow SysMainWnd => GSysCtrl.SysMainWnd ;
	public virtual GSysMainMenu MainMenu => GSysCtrl.MainMenu ;
	public virtual Control BaseCtrl => GSysCtrl.BaseCtrl ;

	public virtual string HelpUrl => GSysCtrl.HelpUrl ;
	public virtual string HelpKwd => GSysCtrl.HelpKwd ;

	/// <summary>
	/// Only AcIdExit reports AcCodeEnb; every other action id is disabled.
	/// </summary>
	[IndexerName("ActionEnabled")]
	public virtual ActionCode this [ActionId macid]
	{	get
		{	
			ActionCode result = ActionCode.AcCodeDsb ;
			if (macid == ActionId.AcIdExit)
				result = ActionCode.AcCodeEnb ;
			return result ; }	}

	public virtual void MakeFocusPage()
	{	if (IsEmbedded)
			HostTabPage.MakeFocusPage() ;	}

	public virtual void MakeTopPage()
	{	if (IsEmbedded)
			HostTabPage.MakeTopPage() ;	}

	public virtual void HidePage()
	{	if (IsEmbedded)
			HostTabPage.HidePage() ;	}


	/// <summary>
	/// From a non-UI thread, Invoke runs the work on the control's thread and waits for it to
	/// finish.
	/// </summary>
	public void EnableUserInput()
	{	if (InvokeRequired)
			Invoke (new MethodInvoker(ExecEnableUserInput)) ;
		else ExecEnableUserInput() ;	}

	/// <summary>
	/// Because of short-circuiting, the host is asked to focus only when the page is embedded and
	/// not already the focus page.
	/// </summary>
	public override bool FocusInOnPage()
	{	return IsEmbedded && HostTabPage.IsNotTheFocusPage && HostTabPage.FocusInOnPage() ; }

	public virtual void OnPageSelected() {}
	public virtual void OnPageDeselected() {}
	public virtual bool ClosePage() { return false ; }

	public void WaitForCreated()
	{	GSysCtrl.WaitForCreated() ;	}

	/// <summary>
	/// These masks match Keys.Alt (bit 18), Keys.Control (bit 17) and Keys.Shift (bit 16) in the
	/// ModifierKeys value.
	/// </summary>
	public static bool AltDown => ((((int)ModifierKeys >> 18) & 1) != 0) ;
	public static bool CtrlDown => ((((int)ModifierKeys >> 17) & 1) != 0) ;
	public static bool ShiftDown => ((((int)ModifierKeys >> 16) & 1) != 0) ;
	public static bool NoModifiers => (ModifierKeys == System.Windows.Forms.Keys.None) ;

	public virtual bool ShowHelpForControl() { return GSysCtrl.ShowHelpForControl(); }

	/// <summary>
	/// The answer comes from the static GSysControl lookup on inctr.
	/// </summary>
	public  virtual IGSysControl FindParentSysControl (Control inctr)
	{	IGSysControl result = GSysCtrl as IGSysControl ; 
		return GSysControl.FindParentSysControl(inctr) ;	}

	public virtual string FindHelpFileUrl() { return GSysCtrl.FindHelpFileUrl(); }
	public virtual string FindHelpKwd() { return GSysCtrl.FindHelpKwd(); }

	public virtual void SetContextTlB() { GSysCtrl.SetContextTlB() ; }

	public virtual void BeforeDeletePage()
	{	
	}

/* </PublicMembers> */

/* <IHasPId> */


	public virtual int PageId
	{	get => _PId ;
		set => _PId = value ;	}

	public virtual int TabOrder
	{	get => _TabOrder ;
		set => _TabOrder = value ;	}

	/// <summary>
	/// Setting true does not undo disposal, because the getter also needs _StillValid.
	/// </summary>
	public virtual bool EventsEnabled
	{	get { return _EventsEnabled && _StillValid ; }
		set { _EventsEnabled = value ; }	}

	public virtual string P1Text
	{	
		get => IsEmbedded ? HostTabPage.P1Text : null ;
		set { if (IsEmbedded) HostTabPage.P1Text = value ; }	}

	public virtual string P10Text
	{	
		get => IsEmbedded ? HostTabPage.P10Text : null ;
		set { if (IsEmbedded) HostTabPage.P10Text = value ; }	}

	public virtual string P11Text
	{	get => IsEmbedded ? HostTabPage.P11Text : null ;
		set { if (IsEmbedded) HostTabPage.P11Text = value ; }	}

	public virtual void UpdContainerHeader()
	{	if (IsEmbedded)
			HostTabPage.UpdContainerHeader() ;	}

	public void Suspend()
	{	HostTabPage.Suspend() ;	}

	public void Resume()
	{	HostTabPage.Resume() ;	}

	public void WaitForResume()
	{	HostTabPage.WaitForResume() ;	}

	/// <summary>
	/// True is returned only for the exit action, after resuming the host; any other action returns
	/// false.
	/// </summary>
	public virtual bool HandleMenuItemAction (GSysMenuItem mi, GMenuItemActionInfo ai)
	{	bool result = true ;

		switch (ai.ActionId)
		{	case ActionId.AcIdExit: { Resume() ; } break ;
			default: { result = false ; } break ;	}
		return result ;	}

/* </IHasPId> */

 /* <XmlDocument> */

	public virtual void StateFromXmlDoc (GXmlElement inxml)
	{	ExecStateFromXmlDoc(inxml) ;	}

	public virtual void StateToXmlDoc (GXmlElement inxml, NumberFormat fmt)
	{	ExecStateToXmlDoc (inxml, fmt) ;	}

	/// <summary>
	/// Attributes and children are indexed from 1 to the count inclusive, and a null element skips
	/// both loops. A child whose property index equals PIdText (0) is read as a GLanString and
	/// becomes Text; with three children, only a matching one changes Text, and a later match
	/// overwrites an earlier one.
	/// </summary>
	protected virtual void ExecStateFromXmlDoc (GXmlElement inxml)
	{	GSysCtrl.StateFromXmlDoc(inxml) ;
		uint edind ;
		if (inxml != null)
		{	uint n = (uint) inxml.Attrs, i ;
			for (i = 1 ; i <= n ; i ++)
				_Props.GetXmlAttr (i, inxml) ;	}

		int npr = (inxml == null) ? 0 : inxml.Childs ;
		for (edind = 1 ; edind <= (uint) npr ; edind ++)
		{	GXmlElement xml = null ;
			var xel = inxml.NthXmlEle(edind) ;
			if (xel != null)
				xml = new GXmlElement(xel) ;
			if (_Props.GetXmlProp(xml) == (uint)IdProp.PIdText)
			{	GSysString name = new GLanString(xml) ;
				Text = name.Value ;	}	}	}

		
	/// <summary>
	/// This uses the same traversal as loading, but the results of the property lookups are not
	/// used.
	/// </summary>
	protected virtual void ExecStateToXmlDoc (GXmlElement inxml, NumberFormat fmt)
	{	GSysCtrl.StateToXmlDoc(inxml, fmt) ;
		uint edind ;

		if (inxml != null)
		{	uint n = (uint) inxml.Attrs ;
			for (edind = 1 ; edind <= n ; edind ++)
				_Props.GetXmlAttr (edind, inxml) ;	}

		int np = inxml?.Childs ?? 0 ;
		for (edind = 1 ; edind <= (uint) np ; edind ++)
		{	GXmlElement xml = null ;
			var xel = inxml.NthXmlEle(edind) ;
			if (xel != null)
				xml = new GXmlElement(xel) ;
			_Props.GetXmlProp(xml) ;	}	}

/* </XmlDocument> */

	protected override bool ProcessKeyEventArgs (ref Message m)
	{	bool result ;

		// 13 is the Enter virtual-key code, and lParam bit 24 is the extended-key flag.
		if (m.WParam.ToInt32() == 13)
		{	bool cntrl = ((m.LParam.ToInt32() >> 24) & 1) != 0 ;
			switch (m.Msg)
			{	case 0x100:	// wm_KeyDown
				{	if (cntrl)
					{	m.WParam = new System.IntPtr (43) ;	// +
						// After the substitution and Resume, control still reaches the base
						// handler with the changed WParam.
						Resume() ;	}
				} break ;
				case 0x102:	// WM_CHAR
				{	if (cntrl)
						result = true ;
					else result = base.ProcessKeyEventArgs(ref m) ;
				} return result ;
				default: break ;	}	}
		return base.ProcessKeyEventArgs (ref m) ;   }  

	protected override void OnMouseDown(MouseEventArgs ea)
	{	this.FocusInOnPage() ;
		base.OnMouseDown(ea);   }

	/// <summary>
	/// This runs on the UI thread, either directly or through Invoke.
	/// </summary>
	protected void ExecEnableUserInput()
	{	MakeFocusPage();
		Suspend();	}
	
		
	private void InitInst()
	{	_EventsEnabled = true ;
		_StillValid = true ;

		_PId = 0 ;
		
		// Created last, after the flags are set; the page is passed as both arguments.
		_SysCtrl = new GSysControl (this, this) ;	}

	private static void InitStatic()
	{ 	_Props = new GXmlEnumProps();
		_Props.Props = Enum.GetNames(typeof(IdProp));
		_Props.Attrs = Enum.GetNames(typeof(IdAttr));	}
	
	static GSysEditSvgPage ()
	{	InitStatic() ;	}

	private void MarkInvalid()
	{	_StillValid = false ;	}

	 /// <summary>
	 /// MarkInvalid sits in a try so that base disposal runs even if it throws. The finalizer path
	 /// leaves _StillValid unchanged.
	 /// </summary>
	 protected override void Dispose (bool disposing)
	{	if (disposing)
		{	try
			{	MarkInvalid() ;	}
			finally { base.Dispose(true) ; }	}
		else { base.Dispose(false) ; }	  }
} }
