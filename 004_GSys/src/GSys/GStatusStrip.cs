/*
 * Runs a bottom status strip whose panels are labels named after StatusPanelId values and looked
 * up by that name. Setters such as SetPanelText, UpdateWaitState and UpdProgBarValue only store
 * values and set _Modified. UpdateAllItems later copies those values onto the items, so changes
 * show only after it runs. A ManualResetEvent lets a worker thread block in WaitForContinue until
 * Continue releases it, called from the Wait label's click or elsewhere. The label changes that go
 * with pausing are marshalled to the UI thread.
 */
namespace GSys {
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

using GDef;

public abstract class GSysStatusStrip : StatusStrip {
/// <summary>
/// MaxPanel is not a panel: it sizes _PanelText and bounds the update loop, so new ids belong
/// before it.
/// </summary>
public enum StatusPanelId {
	  Command =  0
	, Phase =  1
	, Selected =  2
	, Csy =  3
	, Tool =  4
	, StopIcon =  5
	, IrpIcon =  6
	, Wait =  7
	, LinCol =  8
	, ProgBar =  9
	, Info = 10
	, MemUsage = 11
	, WaitState = 12
	, MaxPanel = 13
}//StatusPanelId

	/// <summary>
	/// Set means running: it starts set, Pause resets it and Continue sets it again.
	/// </summary>
	ManualResetEvent	_Pause;
	ToolStripProgressBar	_ProgBar;
	
	/// <summary>
	/// One text per StatusPanelId; an empty string hides that panel on the next UpdateAllItems.
	/// </summary>
	string[]		_PanelText;

	int	_ProgBarValue;
	int	_Lin;
	int	_Col;
	bool _CursorPinned;
	bool _StopEnabled;
	int _PinnedIconIdx;
	int _BreakIconIdx;
	int _StoppedIconIdx;
	int _PeekIconIdx;
	int _ContinueIconIdx;

	int _TermButton;
	/// <summary>
	/// 0 hides the WaitState icon; 1, 2 and 3 show the stopped, peek and continue icons.
	/// </summary>
	int _WaitState;

	bool _Modified;

	public abstract bool EnableCsyAndPrbBox{ get; set; }
	public abstract bool EnableCsyBox{ set; }
	public abstract void	AddCsyBox();
	public abstract void	AddToolBox();

	public	GSysStatusStrip ()
	: base () {
		// InitInst calls the abstract AddCsyBox and AddToolBox, so derived overrides run before
		// the derived constructor body. A failure disposes the partly built strip before the
		// exception is rethrown.
		try {
			InitInst();
		} catch {
			Dispose(true);
			throw;
		}//try
	}//GSysStatusStrip

	public void SetLineColumn(
		    int	l
		,   int	c
		, bool	y ) {
		// Only stored, and _Modified is not set here, so the new Lin/Col text appears on the next
		// update that something else triggers.
		_Lin = l;
		_Col = c;
		_CursorPinned = y;
	}//SetLineColumn

	public bool		Waiting () {
		// A failed 1 ms wait means the event is reset, i.e. paused, whether or not a thread is
		// blocked in WaitForContinue.
		return !_Pause.WaitOne(1);
	}//Waiting

	public int		WaitForContinue () {
		// Shows the Wait label first, then blocks the calling thread until the event is set. The
		// Wait label's click runs on the UI thread, so it can only release a caller on another
		// thread.
		SetWaiting();
		_Pause.WaitOne();
		return _TermButton;
	}//WaitForContinue

	public void		Pause () {
		_Pause.Reset();
	}//Pause

	public bool		Continue () {
		// Reports whether the strip was paused before this call, then restores the Command label
		// and releases any waiting thread.
		bool	r = Waiting();
		SetContinue();
		_Pause.Set();
		return r;
	}//Continue

	public int		SetPauseAndWait () {
		Pause();
		return WaitForContinue();
	}//SetPauseAndWait

	public void		SetPanelText (
		  StatusPanelId	pan
		, string	s ) {
		// Each text change also steps the progress value by one, wrapping at 100, so 99 steps
		// straight to 0.
		_Modified = true;
		_PanelText[(int)pan] = s;
		if (++_ProgBarValue >= 100)
			_ProgBarValue = 0;
	}//SetPanelText

	public void		UpdateAllItems () {
		// Skipped when nothing changed, but the progress bar value at the end is copied on every
		// call.
		if ( _Modified) {
			_Modified = false;

			this[StatusPanelId.LinCol].ImageIndex
				= (_CursorPinned ? _PinnedIconIdx : -1);

			// Both numbers are right-aligned in 5 characters, so the text keeps its width up to
			// 99999.
			_PanelText[(int)StatusPanelId.LinCol]
				= "Lin "
				+ _Lin.ToString().PadLeft(5)
				+ " Col "
				+ _Col.ToString().PadLeft(5)
				;

			// Items not found by name are skipped. Wait is left out because only ExecSetWaiting
			// and ExecSetContinue set its visibility, and any other panel shows only when it has
			// text.
			for (int i= 0; i< (int)StatusPanelId.MaxPanel; i++) {
				ToolStripItem	itm = this[(StatusPanelId)i];
				if ( itm != null
				  && i != (int)StatusPanelId.Wait) {
					bool ena = (_PanelText[i].Length > 0);
					itm.Visible = ena;
					if (ena)
						 itm.Text = _PanelText[i];
				}//if
			}//for
			// These icon panels carry no text, so the loop has just hidden them; they are shown
			// again here.
			this[StatusPanelId.StopIcon].Visible = true;
			this[StatusPanelId.IrpIcon].Visible = true;
			ToolStripItem	ws = this[StatusPanelId.WaitState];
			switch (_WaitState) {
			default:
				ws.Visible = false;
				break;
			case	1:
				ws.Visible = true;
				ws.ImageIndex = _StoppedIconIdx;
				break;
			case	2:
				ws.Visible = true;
				ws.ImageIndex = _PeekIconIdx;
				break;
			case	3:
				ws.Visible = true;
				ws.ImageIndex = _ContinueIconIdx;
				break;
			}//switch
			Refresh();
		}//if
		_ProgBar.Value = _ProgBarValue;
	}//UpdateAllItems

	public void	UpdateWaitState (
		  int	v)
	{
		_WaitState = v;
		_Modified = true;
	}//UpdateWaitState

	public void	UpdProgBarValue(
		  int	v)
	{
		// Values of 100 or more become 0.
		_ProgBarValue = ( v < 100 ? v : 0);
		_Modified = true;
	}//UpdProgBarValue

	public void	HidePanel (StatusPanelId pan) {
		SetPanelText(pan, "");
	}//HidePanel

	public void		ClearStopped (bool y) {
		if ( this.InvokeRequired)
			this.Invoke(
				new SimpleBoolDlg(ExecClearStopped)
				, new object[]{ y}
			);
		else
			ExecClearStopped( y);
	}//ClearStopped

// Get only properties
	[IndexerName("Panel")]
	protected ToolStripItem	this[StatusPanelId id] {
		// Finds the item by the enum name that Create gives it. Items without such a name, like
		// the progress bar and AddSimpleLabel labels, are not found this way.
		get { ToolStripItem	res = null;
			int	idx
			= this.Items.IndexOfKey(
				Enum.GetName(typeof(StatusPanelId), id)
			);
			if (idx >= 0)
				res = this.Items[idx];
			return res;
		}
	}//indexer StatusPanelId

	protected ToolStripStatusLabel	Create (
		  StatusPanelId	id
		, string	tip ) {
		ToolStripStatusLabel	res
			= new ToolStripStatusLabel ();
		res.Margin = new Padding(3,1,3,1);
		res.BorderSides = ToolStripStatusLabelBorderSides.All;
		res.Alignment = ToolStripItemAlignment.Right;
		// This name is the indexer's key; if an id were created twice, IndexOfKey would return the
		// first.
		res.Name = Enum.GetName(typeof(StatusPanelId), id);
		res.AutoToolTip = false;
		res.ToolTipText = tip;
		this.Items.Add(res);
		return res;
	}//Create

	protected void	AddSimpleLabel(
		  string	iconam
		, string	tip ) {
		ToolStripStatusLabel	itm
			= new ToolStripStatusLabel ();
		itm.BorderSides = ToolStripStatusLabelBorderSides.All;
		// The icon is looked up only for a non-empty name; otherwise the label keeps its default
		// image index.
		if ( iconam != null
		  && iconam.Length > 0)
			itm.ImageIndex
				= Module1.GetImageLists().List16.GetImageIdx(new GSysString(iconam));
		itm.Alignment = ToolStripItemAlignment.Right;
		itm.AutoToolTip = false;
		itm.ToolTipText = tip;
		this.Items.Add(itm);
	}//AddSimpleLabel

	void	SetWaiting () {
		if ( this.InvokeRequired)
			this.Invoke(
				new MethodInvoker(ExecSetWaiting)
			);
		else
			ExecSetWaiting();
	}//SetWaiting

	void	SetContinue () {
		if ( this.InvokeRequired)
			this.Invoke(
				new MethodInvoker(ExecSetContinue)
			);
		else
			ExecSetContinue();
	}//SetContinue

	void	InitInst () {
		this.Dock = DockStyle.Bottom;
		this.Font = Module1.GetFonts().GetFontOrDef(new GSysString("A"), -9.0F);
		LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
		ShowItemToolTips = true;
		_TermButton = 0;
		_WaitState = 0;
		// Every text starts empty, so the update loop can read Length without a null check.
		_PanelText = new string[(int)StatusPanelId.MaxPanel];
		for (int i= 0; i< (int)StatusPanelId.MaxPanel; i++)
			_PanelText[i] = "";
		GImageList	il = Module1.GetImageLists().List16;
		this.ImageList = il.List;

		// Icon indices are resolved once by name from List16, which is also the strip's ImageList.
		_BreakIconIdx	= il.GetImageIdx(new GSysString("Stop"));
		_StoppedIconIdx	= il.GetImageIdx(new GSysString("Severe"));
		_PinnedIconIdx	= il.GetImageIdx(new GSysString("Bind"));
		_PeekIconIdx	= il.GetImageIdx(new GSysString("Show"));
		_ContinueIconIdx= il.GetImageIdx(new GSysString("Continue"));

		_ProgBar = new ToolStripProgressBar();
		_ProgBar.Style = ProgressBarStyle.Continuous;
		_ProgBar.BackColor = Color.OldLace;
		_ProgBar.Maximum = 100;
		_ProgBar.AutoSize = false;
		_ProgBar.Width = 120;
		_ProgBar.Alignment = ToolStripItemAlignment.Right;
		_ProgBar.AutoToolTip = false;
		_ProgBar.ToolTipText = "Progress Bar";
		this.Items.Add(_ProgBar);

		Create(
			  StatusPanelId.MemUsage
			, "Allocated Managed Memory"
		);
		Create(
			  StatusPanelId.LinCol
			, "Current Line And Column"
		).ImageIndex = _PinnedIconIdx;
		ToolStripStatusLabel	irp
			= Create(StatusPanelId.IrpIcon, "Push here to Trigger Interrupt Key");
		irp.ImageIndex = il.GetImageIdx(new GSysString("IrpButton"));
		irp.Click += new EventHandler(ItemClick);
		AddCsyBox();
		AddToolBox();
		Create(
			  StatusPanelId.Phase
			, "Current Phase"
		).Visible = false;
		ToolStripStatusLabel	wa
			= Create(StatusPanelId.Wait, "Push here to Exit Wait");
		wa.Text = "Press Done Button or click here to continue";
		wa.Visible = false;
		wa.Click += new EventHandler(ItemClick);
		ToolStripStatusLabel	ir
			= Create(StatusPanelId.Info, "New A/B Angles");
		ir.ImageIndex = il.GetImageIdx(new GSysString("ProbePin"));
		ir.Visible = false;
		Create(
			  StatusPanelId.Selected
			, "SelectedGroup"
		).Visible = false;

		ToolStripStatusLabel	sti
		= Create(StatusPanelId.StopIcon, "Push here to Stop Part Program");
		sti.Alignment = ToolStripItemAlignment.Left;
		sti.ImageIndex = _BreakIconIdx;
		sti.Click += new EventHandler(ItemClick);

		ToolStripStatusLabel	ws
			= Create(StatusPanelId.WaitState, "Wait State");
		ws.Alignment = ToolStripItemAlignment.Left;
		ws.ImageIndex = _BreakIconIdx;
		ws.Visible = false;

		Create(StatusPanelId.Command, "Command executing")
			.Alignment = ToolStripItemAlignment.Left;
		// Created set, so the strip starts not paused and Waiting returns false.
		_Pause = new ManualResetEvent (true);

		// Forces the first UpdateAllItems to apply the panel texts.
		_Modified = true;
	}//InitInst

	void	ExecSetWaiting () {
		_Modified = true;

		ToolStripItem	cmd = this[StatusPanelId.Command];
		cmd.Text = "";
		cmd.Visible = false;

		ToolStripItem	wa = this[StatusPanelId.Wait];
		wa.Visible = true;
		wa.BackColor = Color.Red;

		// Paints at once, since the caller blocks right after SetWaiting returns.
		Refresh();
	}//ExecSetWaiting

	void	ExecSetContinue () {
		_Modified = true;
		this[StatusPanelId.Command].Visible = true;
		this[StatusPanelId.Wait].Visible = false;
	}//ExecSetContinue

	/// <summary>
	/// A click on the stop or interrupt label goes to the main window, on the Wait label it lets
	/// the paused caller continue.
	/// </summary>
	void	ItemClick (object s, EventArgs ea) {
		// Compares the sender's Name, set by Create, with the enum names.
		string	nam = ((ToolStripItem)s).Name;
		if (nam == Enum.GetName(typeof(StatusPanelId), StatusPanelId.Wait))
			Continue();
		else if (nam == Enum.GetName(typeof(StatusPanelId), StatusPanelId.StopIcon))
			Module1.GetMainWindow().StopIpExecution();
		else
			Module1.GetMainWindow().QueueIrpButtonClickEvent();
	}//ItemClick

	void	ExecClearStopped (bool y) {
		_StopEnabled = y;
		// Puts back the break image; the UpdateAllItems switch only changes the WaitState icon,
		// not this one.
		this[StatusPanelId.StopIcon].ImageIndex = _BreakIconIdx;
	}//ExecClearStopped
}//GSysStatusStrip

}//namespace GSys
