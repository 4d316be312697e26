/*
 * A WinForms control that sits on a tab page and hands most page-level queries and commands to
 * that page, found through its direct Parent as ITabPageRef. Help, menu and main-window queries go
 * to a companion GSysControl created in InitInst. When the control is not embedded, most page
 * calls do nothing or return defaults, but a few use HostTabPage directly. A 50 ms Forms timer
 * sends ticks through InvTriggerRefresh and TriggerRefresh to the overridable ExecTriggerRefresh.
 * XML state calls are moved onto the UI thread with Invoke. A vertical scroll bar subclass keeps
 * its Value within the reachable range.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Microsoft.VisualC;
using CyveRio;
using System.Xml;

namespace GSys
{
	public partial class GSysSWFControl: Control, IHasPId, IGSysControl, ISelectableControl, IMenuItemActionTarget, IXmlFormatted
	{
	/// <summary>
	/// Shared by all instances and built once by the static constructor. Its names are those of
	/// IdProp in declaration order, so PIdText is entry 0, which ExecStateFromXmlDoc tests for.
	/// </summary>
	private static GXmlEnumProps _Props;

	private enum IdProp
	{
		PIdText

	}

	private int _PId;

	private int _TabOrder;

	/// <summary>
	/// Created and started in InitInst, stopped by BeforeDeletePage, and unhooked and disposed in
	/// DisposeManaged.
	/// </summary>
	private Timer _RefreshTimer;

	private int _TickCount;

	/// <summary>
	/// Bumped by IncUpdateCount and compared with _TickCount in UpdateRefreshCount.
	/// </summary>
	protected int _UpdCount;

	protected bool _EventsEnabled;

	/// <summary>
	/// Set true in InitInst and false at the start of DisposeManaged. EventsEnabled reads false
	/// once this is cleared.
	/// </summary>
	protected bool _StillValid;

	/// <summary>
	/// Counts every tick that reaches InvTriggerRefresh, including ticks that TriggerRefresh then
	/// skips.
	/// </summary>
	protected uint _TriggerCount;

	private GSysControl _GSysCtrl;


	static GSysSWFControl()
	{
		InitStatic();
		return;
	}

	/// <summary>
	/// If InitInst throws, only the base Control is disposed before the exception propagates;
	/// DisposeManaged is not run.
	/// </summary>
	public GSysSWFControl() : base( )
	{
		bool ok = false;
		try
		{
			InitInst();
			ok = true;
		}
		finally
		{
			if( !ok ) { base.Dispose( true ); }
		}
		return;
	}


	/// <summary>
	/// Clearing _StillValid comes first so EventsEnabled reads false during teardown. The timer is
	/// stopped and unhooked before it is disposed, so it cannot fire into a half-disposed control.
	/// </summary>
	private void DisposeManaged()
	{
		_StillValid = false;
		RegisterEmbMouseDown( this, false );
		if( _RefreshTimer != null )
		{
			_RefreshTimer.Stop();
			_RefreshTimer.Tick -= new EventHandler( InvTriggerRefresh );
		}
		IDisposable pxdis;
		pxdis = ( IDisposable )_RefreshTimer;
		if( pxdis != null ) { pxdis.Dispose(); }
		_RefreshTimer = null;
		if( GSysCtrl != null ) { pxdis = GSysCtrl; if( pxdis != null ) { pxdis.Dispose(); } }
		GSysCtrl = null;
		return;
	}

	public virtual GSysControl GSysCtrl
	{
		get
		{
			return _GSysCtrl;
		}
		set
		{
			_GSysCtrl = value;
			return;
		}
	}

	/// <summary>
	/// These forwarders read GSysCtrl without a null check, so they throw once DisposeManaged has
	/// cleared it.
	/// </summary>
	public virtual GSysMainWindow SysMainWnd
	{
		get
		{
			return GSysCtrl.SysMainWnd;
		}
	}

	public virtual GSysMainMenu MainMenu
	{
		get
		{
			return GSysCtrl.MainMenu;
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


	/// <summary>
	/// Always false here; subclasses may override it.
	/// </summary>
	public virtual bool CanInclude
	{
		get
		{
			bool b = false;
			return b;
		}
	}

	/// <summary>
	/// Uses HostTabPage without an embedded check, so the control must be on a tab page.
	/// </summary>
	public virtual bool IsTheFocusPage
	{
		get
		{
			return HostTabPage.IsTheFocusPage;
		}
	}

	public virtual bool IsNotTheFocusPage
	{
		get
		{
			return !( IsTheFocusPage );
		}
	}

	/// <summary>
	/// Found again on each call, and only from the direct Parent. The result is null when there is
	/// no parent or the parent is not an ITabPageRef.
	/// </summary>
	public GSysTabPage HostTabPage
	{
		get
		{
			ITabPageRef cntwith9;
			cntwith9 = Parent as ITabPageRef;
			if( cntwith9 != null )
			{
				return cntwith9.TabPage;
			}
			return null;
		}
	}

	public virtual bool IsEmbedded
	{
		get
		{
			return HostTabPage != null;
		}
	}

	/// <summary>
	/// Hides Control.Container with new. Returns the host page's Cntnr, or null when not embedded.
	/// </summary>
	public new GSysFloatContainer Container
	{
		get
		{
			if( IsEmbedded )
			{
				return HostTabPage.Cntnr;
			}
			return null;
		}
	}

	public virtual bool StillValid
	{
		get
		{
			bool b = false;
			b = _StillValid;
			return b;
		}
	}

	/// <summary>
	/// These state queries return false, or NotInIdx, when not embedded, rather than failing.
	/// </summary>
	public virtual bool IsInContainer
	{
		get
		{
			bool b = false;
			if( IsEmbedded && HostTabPage.IsInContainer ) { b = true; }
			return b;
		}
	}

	public virtual ContainerIndex ContainerIndex
	{
		get
		{
			ContainerIndex rslt;
			if( IsEmbedded )
			{
				rslt = HostTabPage.ContainerIndex;
			}
			else
			{
				rslt = ContainerIndex.NotInIdx;
			}
			return rslt;
		}
	}

	public virtual bool IsSelectedPage
	{
		get
		{
			bool b = false;
			if( IsEmbedded && HostTabPage.IsSelectedPage ) { b = true; }
			return b;
		}
	}

	public virtual bool IsTopPage
	{
		get
		{
			bool b = false;
			if( IsEmbedded && HostTabPage.IsTopPage ) { b = true; }
			return b;
		}
	}

	public virtual bool IsHidden
	{
		get
		{
			bool b = false;
			if( IsEmbedded && HostTabPage.IsHidden ) { b = true; }
			return b;
		}
	}

	public virtual bool WaitingForUser
	{
		get
		{
			bool b = false;
			if( IsEmbedded && HostTabPage.WaitingForUser ) { b = true; }
			return b;
		}
	}

	/// <summary>
	/// Exposed under the indexer name ActionEnabled. Only Escape, Quit and Exit are enabled; every
	/// other action gets AcCodeDsb unless a subclass overrides this.
	/// </summary>
	[IndexerName( "ActionEnabled" )]
	public virtual ActionCode this[ ActionId macid ]
	{
		get
		{
			ActionCode cod = ActionCode.AcCodeDsb;
			switch( macid )
			{
			case ActionId.AcIdEscape:
				cod = ActionCode.AcCodeEnb;
				break;
			case ActionId.AcIdQuit:
			case ActionId.AcIdExit:
				cod = ActionCode.AcCodeEnb;
				break;
			}
			return cod;
		}
	}

	/// <summary>
	/// Returns default(IpKeyCode) when not embedded, and the setter then drops the value.
	/// </summary>
	public virtual IpKeyCode TermKey
	{
		get
		{
			IpKeyCode rslt = default( IpKeyCode );
			if( IsEmbedded )
			{
				rslt = HostTabPage.TermKey;
			}
			return rslt;
		}
		set
		{
			if( IsEmbedded )
			{
				HostTabPage.TermKey = value;
			}
			return;
		}
	}


	public virtual bool ShowHelpForControl()
	{
		return GSysCtrl.ShowHelpForControl();
	}

	public virtual IGSysControl FindParentSysControl( Control inctr )
	{
		return GSysControl.FindParentSysControl( inctr );
	}

	public virtual string FindHelpFileUrl()
	{
		return GSysCtrl.FindHelpFileUrl();
	}

	public virtual string FindHelpKwd()
	{
		return GSysCtrl.FindHelpKwd();
	}

	public virtual void SetContextTlB()
	{
		GSysCtrl.SetContextTlB();
		return;
	}

	public virtual int PageId
	{
		get
		{
			return _PId;
		}
		set
		{
			_PId = value;
			return;
		}
	}

	public virtual int TabOrder
	{
		get
		{
			return _TabOrder;
		}
		set
		{
			_TabOrder = value;
			return;
		}
	}

	/// <summary>
	/// True only while both the stored flag and _StillValid are set, so setting it true after
	/// disposal has no effect on the getter.
	/// </summary>
	public virtual bool EventsEnabled
	{
		get
		{
			bool b = false;
			if( _EventsEnabled && _StillValid )
			{
				b = true;
			}
			return b;
		}
		set
		{
			_EventsEnabled = value;
		}
	}

	/// <summary>
	/// Page texts are kept on the host page. They read as null when not embedded, and writes are
	/// then dropped.
	/// </summary>
	public virtual string P1Text
	{
		get
		{
			if( IsEmbedded )
			{
				return HostTabPage.P1Text;
			}
			return null;
		}
		set
		{
			if( IsEmbedded )
			{
				HostTabPage.P1Text = value;
			}
			return;
		}
	}

	public virtual string P10Text
	{
		get
		{
			if( IsEmbedded )
			{
				return HostTabPage.P10Text;
			}
			return null;
		}
		set
		{
			if( IsEmbedded )
			{
				HostTabPage.P10Text = value;
			}
			return;
		}
	}

	public virtual string P11Text
	{
		get
		{
			if( IsEmbedded )
			{
				return HostTabPage.P11Text;
			}
			return null;
		}
		set
		{
			if( IsEmbedded )
			{
				HostTabPage.P11Text = value;
			}
			return;
		}
	}

	public virtual void UpdContainerHeader()
	{
		if( IsEmbedded )
		{
			HostTabPage.UpdContainerHeader();
		}
		return;
	}

	public virtual void MakeFocusPage()
	{
		if( IsEmbedded )
		{
			HostTabPage.MakeFocusPage();
		}
		return;
	}

	public virtual void MakeTopPage()
	{
		if( IsEmbedded )
		{
			HostTabPage.MakeTopPage();
		}
		return;
	}

	public virtual void HidePage()
	{
		if( IsEmbedded )
		{
			HostTabPage.HidePage();
		}
		return;
	}

	/// <summary>
	/// Measures 80 and then 120 dashes. Dividing the width difference by 40 gives a per-character
	/// width that cancels any fixed padding MeasureString adds. For example, widths 410 and 610
	/// give (610-410)/40 = 5, and *extraw = 410/(5*80) = 1.025. The returned height comes from the
	/// 120-dash measure. The caller must pass a valid pointer.
	/// </summary>
	public static unsafe SizeF GetCharBox( Graphics gc, Font font, float* extraw )
	{
		float e1;
		SizeF tb;
		tb = gc.MeasureString( "--------------------------------------------------------------------------------", font );
		e1 = tb.Width;
		tb = gc.MeasureString( "------------------------------------------------------------------------------------------------------------------------", font );
		tb.Width = ( float )( ( ( double )( tb.Width - e1 ) ) / 40.0D );
		*extraw = ( float )( ( ( double )( e1 ) ) / ( ( ( double )( tb.Width ) ) * 80.0D ) );
		return tb;
	}

	/// <summary>
	/// Keys.Alt is 0x40000, bit 18; the Control and Shift tests below use bits 17 and 16.
	/// </summary>
	public static bool AltDown
	{
		get
		{
			return ( ( ( uint )( Control.ModifierKeys ) >> 18 ) & ( 1u ) ) != 0;
		}
	}

	public static bool CtrlDown
	{
		get
		{
			return ( ( ( uint )( Control.ModifierKeys ) >> 17 ) & ( 1u ) ) != 0;
		}
	}

	public static bool ShiftDown
	{
		get
		{
			return ( ( ( uint )( Control.ModifierKeys ) >> 16 ) & ( 1u ) ) != 0;
		}
	}

	/// <summary>
	/// True only when none of Shift, Control or Alt is held.
	/// </summary>
	public static bool NoModifiers
	{
		get
		{
			return ( Control.ModifierKeys ) == Keys.None;
		}
	}

	/// <summary>
	/// MarshalAs U1 marshals the bool as a single byte.
	/// </summary>
	public void SetDirty( [MarshalAs( UnmanagedType.U1 )] bool dirty )
	{
		if( IsEmbedded )
		{
			HostTabPage.SetDirty( dirty );
		}
		return;
	}

	public void SetReadOnly( [MarshalAs( UnmanagedType.U1 )] bool ronly )
	{
		if( IsEmbedded )
		{
			HostTabPage.SetReadOnly( ronly );
		}
		return;
	}

	public void SetDocked( [MarshalAs( UnmanagedType.U1 )] bool dock )
	{
		if( IsEmbedded )
		{
			HostTabPage.SetDocked( dock );
		}
		return;
	}

	public void SetPanelStatus( PanelName panel, ActionCode code )
	{
		if( IsEmbedded )
		{
			HostTabPage.SetPanelStatus( panel, code );
		}
		return;
	}

	/// <summary>
	/// Suspend, Resume and WaitForResume have no embedded check and need a host page.
	/// </summary>
	public void Suspend()
	{
		HostTabPage.Suspend();
		return;
	}

	public void Resume()
	{
		HostTabPage.Resume();
		return;
	}

	public void WaitForResume()
	{
		HostTabPage.WaitForResume();
		return;
	}

	public void Increase()
	{
		if( IsEmbedded )
		{
			HostTabPage.Increase();
		}
		return;
	}

	public void Decrease()
	{
		if( IsEmbedded )
		{
			HostTabPage.Decrease();
		}
		return;
	}

	/// <summary>
	/// These thin wrappers exist as targets for the delegates passed to Invoke.
	/// </summary>
	protected void InvExecStateFromXmlDoc( GXmlElement inxml )
	{
		ExecStateFromXmlDoc( inxml );
		return;
	}

	protected void InvExecStateToXmlDoc( GXmlElement inxml, NumberFormat fmt )
	{
		ExecStateToXmlDoc( inxml, fmt );
		return;
	}

	protected void ExecApplyCtxMnu( GXmlElement inxml )
	{
		GSysCtrl.StateFromXmlDoc( inxml );
		return;
	}

	/// <summary>
	/// From a non-UI thread, Invoke blocks until the UI thread has run ExecStateFromXmlDoc.
	/// </summary>
	public virtual void StateFromXmlDoc( GXmlElement inxml )
	{
		if( InvokeRequired ) { Invoke( new SimpleGXmlEDlg( InvExecStateFromXmlDoc ), new object[] { inxml } ); }
		else { ExecStateFromXmlDoc( inxml ); }
		return;
	}

	public virtual void StateToXmlDoc( GXmlElement inxml, NumberFormat fmt )
	{
		if( InvokeRequired ) { Invoke( new GXmlEFormatDlg( InvExecStateToXmlDoc ), new object[] { inxml, fmt } ); }
		else { ExecStateToXmlDoc( inxml, fmt ); }
		return;
	}

	/// <summary>
	/// Does nothing for a null or empty string, or when parsing yields null. Only GSysCtrl's state
	/// is applied here, not this control's Text.
	/// </summary>
	public void ApplyCtxMnu( String xmlstr )
	{
		GXmlElement xml;
		if( xmlstr != null && xmlstr.Length > 0 )
		{
			xml = GXmlElement.TopFromString( xmlstr );
			if( xml != null ) { if( InvokeRequired ) { Invoke( new SimpleGXmlEDlg( ExecApplyCtxMnu ), new object[] { xml } ); } else { ExecApplyCtxMnu( xml ); } }
		}
		return;
	}

	/// <summary>
	/// Quit and Exit resume the host page and report handled. Every other action returns false, so
	/// the caller can route it elsewhere.
	/// </summary>
	public virtual bool HandleMenuItemAction( GSysMenuItem mi, GMenuItemActionInfo ai )
	{
		bool rval = true;
		switch( ai.ActionId )
		{
		case ActionId.AcIdQuit:
		case ActionId.AcIdExit:
			Resume();
			break;
		default:
			rval = false;
			break;
		}
		return rval;
	}

	/// <summary>
	/// GSysCtrl applies its state first, even when inxml is null. Children are then read from
	/// 1-based index 1 to Childs, and a child matching PIdText becomes this control's Text.
	/// </summary>
	public virtual void ExecStateFromXmlDoc( GXmlElement inxml )
	{
		uint i;
		int e0;
		XmlElement txp;
		GXmlElement child;
		GSysString str;
		GSysCtrl.StateFromXmlDoc( inxml );
		if( inxml == null )
		{
			e0 = 0;
		}
		else
		{
			e0 = inxml.Childs;
		}
		for( i = 1; i <= ( uint )e0; i++ )
		{
			txp = inxml.NthXmlEle( i );
			child = null;
			if( txp != null ) { child = new GXmlElement( txp ); }
			if( _Props.GetXmlProp( child ) == 0 )
			{
				str = new GLanString( child );
				Text = str.Value;
			}
		}
		return;
	}

	/// <summary>
	/// The writing is done by GSysCtrl.StateToXmlDoc. The loop walks the same 1-based children as
	/// the read path.
	/// </summary>
	public virtual void ExecStateToXmlDoc( GXmlElement inxml, NumberFormat fmt )
	{
		uint i;
		int e0;
		XmlElement txp;
		GXmlElement child;
		GSysCtrl.StateToXmlDoc( inxml, fmt );
		if( inxml == null )
		{
			e0 = 0;
		}
		else
		{
			e0 = inxml.Childs;
		}
		for( i = 1; i <= ( uint )e0; i++ )
		{
			txp = inxml.NthXmlEle( i );
			child = null;
			if( txp != null ) { child = new GXmlElement( txp ); }
			_Props.GetXmlProp( child );
		}
		return;
	}

	public void EnableUserInput()
	{
		if( InvokeRequired ) { Invoke( new MethodInvoker( ExecEnableUserInput ) ); }
		else { ExecEnableUserInput(); }
		return;
	}

	/// <summary>
	/// Stops ticks before the page is removed. The handler stays attached until DisposeManaged.
	/// </summary>
	public virtual void BeforeDeletePage()
	{
		_RefreshTimer.Stop();
		return;
	}

	public virtual void OnPageSelected()
	{
		return;
	}

	public virtual void OnPageDeselected()
	{
		return;
	}

	public virtual bool ClosePage()
	{
		return false;
	}

	/// <summary>
	/// FilterEnterKey gets the message first. When it returns true, the base preprocessing is
	/// skipped.
	/// </summary>
	public override bool PreProcessMessage( ref Message m )
	{
		bool rval = false;
		rval = Module1.FilterEnterKey( ref m );
		if( !( rval ) ) { rval = base.PreProcessMessage( ref m ); }
		return rval;
	}

	/// <summary>
	/// Returns false without a call when the host page is already the focus page. Needs a host
	/// page.
	/// </summary>
	public bool FocusInOnPage()
	{
		bool rval = false;
		if( HostTabPage.IsNotTheFocusPage )
		{
			rval = HostTabPage.FocusInOnPage();
		}
		return rval;
	}

	public void WaitForCreated()
	{
		GSysCtrl.WaitForCreated();
		return;
	}

	public bool SignalKeyDown( KeyEventArgs ea )
	{
		return ( Module1.GetStatic().SignalKeyDown( ea ) );
	}

	/// <summary>
	/// Hooks this control and every control currently under it. Controls added later are not
	/// covered unless this is called again.
	/// </summary>
	public void RegisterMouseDown()
	{
		RegisterEmbMouseDown( this, true );
		return;
	}

	public void IncUpdateCount()
	{
		_UpdCount++;
		return;
	}

	/// <summary>
	/// The host page sees the press before the base class raises MouseDown.
	/// </summary>
	protected override void OnMouseDown( MouseEventArgs ea )
	{
		if( HostTabPage != null ) { HostTabPage.HandleMiddleButtonDown( ea ); }
		base.OnMouseDown( ea );
		return;
	}

	/// <summary>
	/// Ctrl+F5 checks the focus page and then refreshes the main window. An event already marked
	/// Handled also skips the base handler.
	/// </summary>
	protected override void OnKeyDown( KeyEventArgs ea )
	{
		if( !( ea.Handled ) )
		{
			if( CtrlDown && ea.KeyCode == Keys.F5 )
			{
				SysMainWnd.VerifyFocusPage( true );
				SysMainWnd.RefreshMainWindow();
			}
			base.OnKeyDown( ea );
		}
		return;
	}

	/// <summary>
	/// Increase on enter and Decrease on leave are paired on the host page.
	/// </summary>
	protected override void OnMouseEnter( EventArgs ea )
	{
		Increase();
		base.OnMouseEnter( ea );
		return;
	}

	protected override void OnMouseLeave( EventArgs ea )
	{
		Decrease();
		base.OnMouseLeave( ea );
		return;
	}

	/// <summary>
	/// Subtracting Keys.D1 maps the top-row keys D1..D9 to 0..8. For example, Alt+3 gives 2, so
	/// mcode is 3 and AcIdSelectConfig is sent with param 3. Any other key leaves mcode at 0 and
	/// nothing is sent. The base handler runs in every case.
	/// </summary>
	protected override void OnKeyUp( KeyEventArgs ea )
	{
		int mcode;
		GMenuItemActionInfo ai;
		if( !( ea.Handled ) )
		{
			if( ea.Alt )
			{
				switch( ea.KeyCode - Keys.D1 )
				{
				case 0:
					mcode = 1;
					break;
				case 1:
					mcode = 2;
					break;
				case 2:
					mcode = 3;
					break;
				case 3:
					mcode = 4;
					break;
				case 4:
					mcode = 5;
					break;
				case 5:
					mcode = 6;
					break;
				case 6:
					mcode = 7;
					break;
				case 7:
					mcode = 8;
					break;
				case 8:
					mcode = 9;
					break;
				default:
					mcode = 0;
					break;
				}
				if( mcode > 0 )
				{
					ea.Handled = true;
					ai = new GMenuItemActionInfo();
					ai.ActionSource = MenuItemActionBy.ByOnKeyDown;
					ai.ActionParam = mcode;
					ai.ActionId = ActionId.AcIdSelectConfig;
					SysMainWnd.HandleMenuItemAction( null, ai );
				}
			}
		}
		base.OnKeyUp( ea );
		return;
	}

	/// <summary>
	/// Skips the refresh while the control is disposing or has no window handle.
	/// </summary>
	protected virtual void TriggerRefresh( object s, EventArgs ea )
	{
		if( !IsDisposed && !Disposing && IsHandleCreated ) { ExecTriggerRefresh(); }
		return;
	}

	/// <summary>
	/// Does nothing here; subclasses override it to do their periodic work.
	/// </summary>
	protected virtual void ExecTriggerRefresh()
	{
		return;
	}

	/// <summary>
	/// Order: focus the page, enable the host TabPage and this control, then Suspend the host page.
	/// Suspend needs a host page even when IsEmbedded is false.
	/// </summary>
	protected virtual void ExecEnableUserInput()
	{
		MakeFocusPage();
		if( IsEmbedded ) { ( ( TabPage )HostTabPage ).Enabled = true; }
		Enabled = true;
		Suspend();
		return;
	}

	protected void InvEnableUserInput()
	{
		ExecEnableUserInput();
		return;
	}

	/// <summary>
	/// Returns true when updates have settled or jumped. With _TickCount 0, a count of 1 is
	/// recorded and gives false. If the next call still sees 1, both counters reset and it gives
	/// true. A jump of 3 or more, such as tick 1 to count 5, also resets and gives true. A count of
	/// 0 always gives false.
	/// </summary>
	protected bool UpdateRefreshCount()
	{
		int upd;
		int t;
		bool rfrsh = false;
		upd = _UpdCount;
		if( upd > 0 )
		{
			t = _TickCount;
			if( upd > t && upd < t + 3 )
			{
				_TickCount = upd;
			}
			else
			{
				_UpdCount = 0;
				_TickCount = 0;
				rfrsh = true;
			}
		}
		return rfrsh;
	}

	/// <summary>
	/// Each call adds another Tick handler. _RefreshTimer must already exist.
	/// </summary>
	protected void StartRefreshTimer( int interval )
	{
		Timer cntwith9;
		cntwith9 = _RefreshTimer;
		cntwith9.Interval = interval;
		cntwith9.Tick += new EventHandler( InvTriggerRefresh );
		cntwith9.Start();
		return;
	}

	protected void InvTriggerRefresh( object s, EventArgs ea )
	{
		_TriggerCount++;
		TriggerRefresh( s, ea );
		return;
	}

	protected SizeF MeasureString( Graphics gc, string s )
	{
		return gc.MeasureString( s, Font );
	}

	/// <summary>
	/// GSysCtrl is created before the timer starts, so a tick never finds it missing. Forms timer
	/// ticks run on this thread's message loop.
	/// </summary>
	protected void InitInst()
	{
		Color bc;
		_EventsEnabled = true;
		_StillValid = true;
		bc = Color.White;
		BackColor = bc;
		GSysCtrl = new GSysControl( ( Control )this, ( IMenuItemActionTarget )this );
		_RefreshTimer = new Timer();
		StartRefreshTimer( 50 );
	}

	/// <summary>
	/// Walks the whole child tree depth-first and adds or removes the same handler at every level.
	/// </summary>
	private void RegisterEmbMouseDown( Control child, [MarshalAs( UnmanagedType.U1 )] bool add )
	{
		int i;
		Control ch;
		if( add )
		{
			child.MouseDown += new MouseEventHandler( WhenEmbMouseDown );
		}
		else
		{
			child.MouseDown -= new MouseEventHandler( WhenEmbMouseDown );
		}
		for( i = 0; i < child.Controls.Count; i++ )
		{
			ch = child.Controls[ i ];
			RegisterEmbMouseDown( ch, add );
		}
		return;
	}

	/// <summary>
	/// A press anywhere in the hooked tree pulls the host page into focus.
	/// </summary>
	private void WhenEmbMouseDown( object sender, MouseEventArgs e )
	{
		FocusInOnPage();
		return;
	}

	private static void InitStatic()
	{
		_Props = new GXmlEnumProps();
		_Props.Props = Enum.GetNames( typeof( IdProp ) );
	}

	/// <summary>
	/// With disposing true, the base Dispose still runs in finally even if DisposeManaged throws.
	/// </summary>
	protected override void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposing )
	{
		if( disposing )
		{
			try
			{
				DisposeManaged();
			}
			finally
			{
				base.Dispose( true );
			}
		}
		else
		{
			base.Dispose( false );
		}
		return;
	}

	} // end of GSysSWFControl

	/// <summary>
	/// A scroll bar docked right and hidden until UpdateRange finds more content than fits. Its
	/// Minimum is 1.
	/// </summary>
	public class GSysVScrollBar: VScrollBar
	{
	public GSysVScrollBar() : base( )
	{
		bool ok = false;
		try
		{
			InitInst();
			ok = true;
		}
		finally
		{
			if( !ok ) { Dispose( true ); }
		}
		return;
	}

	/// <summary>
	/// Clamps first to Minimum..Maximum-LargeChange+1, the highest value a user can scroll to, and
	/// then to Minimum..Maximum. With 1, 100 and 8, the cap is 93, so 120 becomes 93 and -5 becomes
	/// 1. The second clamp matters when LargeChange exceeds Maximum: with Maximum 5 and LargeChange
	/// 8, the cap is -2, and the value ends at 1.
	/// </summary>
	public virtual int Val
	{
		set
		{
			int rslt;
			int i;
			int sv;
			int mn;
			int mx;
			int imx;
			imx = this.Maximum - ( this.LargeChange - 1 );
			mn = this.Minimum;
			if( value > mn ) { i = value; } else { i = mn; }
			if( i < imx ) { mx = i; } else { mx = imx; }
			sv = this.Maximum;
			mn = this.Minimum;
			if( mx > mn ) { i = mx; } else { i = mn; }
			if( i < sv ) { rslt = i; } else { rslt = sv; }
			this.Value = rslt;
		}
	}

	/// <summary>
	/// Moves relative to the current Value, with the same clamping as Val.
	/// </summary>
	public void IncVal( int dlt )
	{
		int i;
		i = this.Value + dlt;
		Val = i;
		return;
	}

	/// <summary>
	/// Shows the bar only when mx exceeds the page size lc. When it does not, Maximum and
	/// LargeChange keep their old values.
	/// </summary>
	public bool UpdateRange( uint mx, uint lc )
	{
		bool rslt;
		rslt = mx > lc;
		this.Visible = rslt;
		if( rslt )
		{
			this.Maximum = ( int )mx;
			this.LargeChange = ( int )lc;
		}
		return rslt;
	}

	/// <summary>
	/// Defaults used until UpdateRange sets the real range.
	/// </summary>
	private void InitInst()
	{
		this.Visible = false;
		this.Minimum = 1;
		this.Maximum = 100;
		this.SmallChange = 1;
		this.LargeChange = 8;
		this.Cursor = Cursors.Default;
		this.Dock = DockStyle.Right;
	}

	} // end of GSysVScrollBar

} // end of root namespace
