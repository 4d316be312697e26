/*
 * Wraps the main window as a single access point: the base class creates the window through
 * CreateMainWindow and stores it through the MainWindow override, and every page property and most
 * methods here read or write through that stored window. Calls that arrive with native KString or
 * KQName pointers are passed on to the matching page (MainLSE, the info box or the status strip).
 * The constructor opens an info log view and an error log view and keeps their ids in static
 * fields, which the log-saving methods later use. When no info box exists, the info-text methods
 * print to the console instead.
 */
using System;
using System.Runtime.InteropServices;
using DBs;
using GDef;
using GSys;
using OCAS;

namespace Apl;

public partial class GMainUI : GUI
{
	/// <summary>
	/// Holds the window object; it is assigned only by the MainWindow setter below.
	/// </summary>
	private GSysMainWindow _smw;

	public GMainUI()
	{
		// Runs during construction, after the base has stored the window through MainWindow, so
		// MainWnd already resolves here.
		CreateErrorLogs();
	}

	/// <summary>
	/// Uses "as", so this is null when no window is stored yet or the stored window is not a GMW.
	/// Most members below dereference it without a check.
	/// </summary>
	public virtual GMW MainWnd => _smw as GMW;

	public GSysStatusStrip MainStatusStrip => ((GSysMainWindow)MainWnd).MainStatusStrip;

	public GQInfoBox MainInfoBox => MainWnd.MainInfoBox;

	public GQPicTextBox MainPicTextBox => MainWnd.MainPicTextBox;

	public GQHelpDialogPage HelpDialogPage => MainWnd.HelpDialogPage;

	/// <summary>
	/// Write-only. The value is stored on GSysEditPage itself, not on a single page instance.
	/// </summary>
	public virtual int MarkerAreaBrush
	{
		set
		{
			GQMainLSEPage mainLSE = MainLSE;
			GSysEditPage.MarkerAreaBrush = value;
		}
	}

	public virtual bool CancelClose
	{
		// Marshals the bool as one byte for native callers; the other U1 attributes in this file
		// do the same.
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			((GSysMainWindow)MainWnd).CancelClose = value;
		}
	}

	public GSysMainWindow SMW
	{
		get
		{
			return _smw;
		}
	}

	/// <summary>
	/// GSysUI stores the window it creates on the "MainWindow" thread through this override.
	/// </summary>
	protected override GSysMainWindow MainWindow
	{
		get
		{
			return _smw;
		}
		set
		{
			_smw = value;
		}
	}

	/// <summary>
	/// This property and the page properties after it keep no state of their own; each get and set
	/// goes to the window, so they throw while MainWnd is null.
	/// </summary>
	public GQMainLSEPage MainLSE
	{
		get
		{
			return MainWnd.MainLSE;
		}
		private set
		{
			MainWnd.MainLSE = value;
		}
	}

	public GQCmdTreePage MainCmdTree
	{
		get
		{
			return MainWnd.MainCmdTree;
		}
		private set
		{
			MainWnd.MainCmdTree = value;
		}
	}

	public GQDBsSearchView MainDBsSearch
	{
		get
		{
			return MainWnd.MainDBsSearch;
		}
		private set
		{
			MainWnd.MainDBsSearch = value;
		}
	}

	public GQNPtMeasPage MainNPtMeas
	{
		get
		{
			return MainWnd.MainNPtMeas;
		}
		private set
		{
			MainWnd.MainNPtMeas = value;
		}
	}

	public GQEvaEvalPage MainEvaEval
	{
		get
		{
			return MainWnd.MainEvaEval;
		}
		private set
		{
			MainWnd.MainEvaEval = value;
		}
	}

	public GCad.GQViewerPage CadDialogPage
	{
		get
		{
			return MainWnd.CadDialogPage;
		}
		private set
		{
			MainWnd.CadDialogPage = value;
		}
	}

	public void UpdateMainLSEState(GQIpXE state)
	{
		MainLSE.UpdateMainLSEState(state);
	}

	public void UpdateMainIpState(GQIpXE state)
	{
		MainLSE.UpdateMainIpState(state);
	}

	public void StartupComplete()
	{
		((GSysMainWindow)MainWnd).StartupComplete();
	}

	public void ShowMainLSE()
	{
		// PageId is read through the GSysSWFControl view of the page before the base MakeTopPage
		// is called.
		MakeTopPage(((GSysSWFControl)MainLSE).PageId);
	}

	public void ShowMainCmdTree()
	{
		MakeTopPage(MainCmdTree.PageId);
	}

	public void Disable()
	{
		SMW.SetFormEnabled(false);
	}

	public void RestoreNormalLayout()
	{
		((GSysMainWindow)MainWnd).RestoreNormalLayout();
	}

	public void RestoreStandardLayout(int which)
	{
		((GSysMainWindow)MainWnd).RestoreStandardLayout(which);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool NoMoreToExecute()
	{
		// A true result is trusted only if it still holds after a pause. For example, true then
		// false after the Sleep(400) returns false, and a first false returns at once without
		// waiting.
		bool done = MainLSE.NoMoreToExecute();
		if (done)
		{
			Module1.Sleep(400u);
			done = MainLSE.NoMoreToExecute();
		}
		return done;
	}

	public int KeyCmd()
	{
		return MainLSE.KeyCmd();
	}

	public int EnterMainUIThread()
	{
		return MainLSE.EnterMainUIThread();
	}

	public void ClearStopped([MarshalAs(UnmanagedType.U1)] bool y)
	{
		MainStatusStrip.ClearStopped(y);
	}

	public void ShutdownMainUI()
	{
		// The window is shut down first, and then the error log is written out as text.
		MainWnd.Shutdown();
		SaveErrorLogAsText();
	}

	public void ForceUpdateOfStatusStrip()
	{
		((GSysMainWindow)MainWnd).ForceUpdateOfStatusStrip();
	}

	public unsafe void ShowInfoBoxObject(KQName* name, [MarshalAs(UnmanagedType.U1)] bool apn)
	{
		MainInfoBox.ShowObject(name, apn);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool GetImdCommand(KString* s)
	{
		return MainLSE.GetImdCommand(s);
	}

	public unsafe void ShowInStatusStrip(KString* s)
	{
		// Reads the address of the character buffer as a 32-bit value at offset 16 of the KString.
		// It then builds a managed string from those zero-terminated bytes and shows it through
		// the main UI returned by Module1, not through this instance.
		string text = new string((sbyte*)(checked((nint)(*(int*)unchecked((nint)s + 16L)))));
		((GSysUI)Module1.GetMainUI()).ShowInStatusStrip(text);
	}

	public void ShowLastError([MarshalAs(UnmanagedType.U1)] bool y)
	{
		MainWnd.ShowLastError = y;
	}

	public void ShowLastErrorMessage([MarshalAs(UnmanagedType.U1)] bool y)
	{
		MainWnd.ShowLastErrorMessage(y);
	}

	public void MakeLogoBoxTopPage([MarshalAs(UnmanagedType.U1)] bool force)
	{
		MainWnd.MakeLogoBoxTopPage(force);
	}

	public void ShowStartPage()
	{
		MainWnd.ShowStartPage();
	}

	public void ShowBugReportPage()
	{
		MainWnd.ShowBugReportPage();
	}

	public void VerifyDBsViews()
	{
		MainWnd.VerifyDBsViews();
	}

	public void VerifyFocusPage([MarshalAs(UnmanagedType.U1)] bool force)
	{
		((GSysMainWindow)MainWnd).VerifyFocusPage(force);
	}

	/// <summary>
	/// Selects the error log by the id that CreateErrorLogs stored in GQErrorLogItm.LogId.
	/// </summary>
	public unsafe void SaveErrorLogAsText(KString* filnam, [MarshalAs(UnmanagedType.U1)] bool newfile)
	{
		int logId = GQErrorLogItm.LogId;
		SaveLogAsText(filnam, logId, newfile);
	}

	public unsafe void SaveInfoLogAsText(KString* filnam, [MarshalAs(UnmanagedType.U1)] bool newfile)
	{
		int logId = GQInfoLogItm.LogId;
		SaveLogAsText(filnam, logId, newfile);
	}

	public unsafe void AddToKInfoText(KString* s)
	{
		// Without an info box, the same text goes to the console with no newline. ApnToKInfoText
		// below adds a newline, while Clear and Show do nothing in that case.
		if (MainWnd.MainInfoBox != null)
		{
			MainWnd.MainInfoBox.AddToKInfoText(s);
		}
		else
		{
			Console.Write(new string((sbyte*)(checked((nint)(*(int*)unchecked((nint)s + 16L))))));
		}
	}

	public unsafe void ApnToKInfoText(KString* s)
	{
		if (MainWnd.MainInfoBox != null)
		{
			MainWnd.MainInfoBox.ApnToKInfoText(s);
		}
		else
		{
			Console.WriteLine(new string((sbyte*)(checked((nint)(*(int*)unchecked((nint)s + 16L))))));
		}
	}

	public void ClearKInfoText()
	{
		if (MainWnd.MainInfoBox != null)
		{
			MainWnd.MainInfoBox.ClearKInfoText();
		}
	}

	public void ShowKInfoText()
	{
		if (MainWnd.MainInfoBox != null)
		{
			MainWnd.MainInfoBox.ShowKInfoText();
		}
	}

	public void HandleUnsolErrorFromDME(UnsolMsgFromDMEEventArgs ea)
	{
		MainWnd.HandleUnsolErrorFromDME(ea);
	}

	public unsafe HWND__* GetWndHandle()
	{
		return MainWnd.GetWndHandle();
	}

	public void SwitchToThisWindow()
	{
		MainWnd.SwitchToThisWindow();
	}

	public GCad.GPrsGroupedShape NPtMeasPageGroupedShape()
	{
		GQNPtMeasPage mainNPtMeas = MainNPtMeas;
		// The result comes from the static viewer of GQEditNPtPage and may be null.
		return GQEditNPtPage.NPtViewToUse.Viewer.SelectedDoc;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool NPtMeasPageGroupedShapeLabel(KString* label)
	{
		GCad.GPrsGroupedShape groupedShape = NPtMeasPageGroupedShape();
		bool hasShape = groupedShape != null;
		if (hasShape)
		{
			KOCXDEDoc* doc = groupedShape.Doc;
			checked
			{
				Module1.StringAssign(label, (KString*)(unchecked((nint)doc) + 8L));
			}
		}
		return hasShape;
	}

	protected override GSysMainWindow CreateMainWindow()
	{
		// Returning a GMW is what lets the MainWnd cast succeed.
		return new GMW();
	}

	/// <summary>
	/// Creates two log views in container 4 and registers each one with base.ErrorLogs. The ids
	/// returned are stored in the static LogId fields, so these views must be opened before either
	/// SaveLogAsText wrapper runs.
	/// </summary>
	private void CreateErrorLogs()
	{
		GLogView gLogView = MainWnd.AddGLogView("InfoLog", null, (ContainerIndex)4);
		GQInfoLogItm.LogId = base.ErrorLogs.OpenLogView(gLogView);
		gLogView.LayoutId = "InfoLog";
		gLogView.TypeOfItems = typeof(GInfoLogItem);
		((GSysBaseListView)gLogView).P10Text = "Quindos Startup And Runtime Information";
		GLogView gLogView2 = MainWnd.AddGLogView("ErrorLog", null, (ContainerIndex)4);
		GQErrorLogItm.LogId = base.ErrorLogs.OpenLogView(gLogView2);
		gLogView2.LayoutId = "ErrorLog";
		gLogView2.TypeOfItems = typeof(GErrorLogItem);
		((GSysBaseListView)gLogView2).P10Text = "Quindos Error Log Entries";
	}
}
