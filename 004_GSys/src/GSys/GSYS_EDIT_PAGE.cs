/*
 * Abstract WinForms editor surface that turns keys, mouse positions and drag-and-drop into line,
 * cell and character actions, and leaves content, painting and navigation to subclasses through
 * abstract members. Keyboard input is mapped either straight to navigation calls or to an ActionId
 * that goes to HandleMenuItemAction. Screen coordinates go through a visible-line layer
 * (VLine/EdLine offset by FirstVisibleLine) before the caret is placed. A left marker strip,
 * ArSelectBgn pixels wide and filled with a shared static brush, carries break, type, line and
 * attention markers. The active cell is saved and reloaded through SaveActiveCell/LoadActiveCell
 * whenever it changes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Drareno;
namespace GSys
{
	public abstract class GSysEditPage : GSysLineControl, IDragDropSource, IDragDropDestination
	{
	 /// <summary>
	 /// Kind of selection in progress; copy and cut store it in _LastCutCopy so that a later paste
	 /// picks the matching paste action.
	 /// </summary>
	 protected enum Selecting
	{
	IdNotSelecting,
	IdLines,
	IdCells,
	IdChars
	}
	public enum Area
{
	ArUnk,
	ArBreak,
	ArSelect,
	ArHeader,
	ArEdit
}
	/// <summary>
	/// One brush table for all instances, built by the static constructor; MarkerAreaBrush selects
	/// which entry every page uses for the marker strip.
	/// </summary>
	private static Brush[] _MarkerAreaBrushes;
	private static int _MarkerAreaBrushIndex;
	/// <summary>
	/// Pixel offset where the edit area begins; EditAreaBegin returns it.
	/// </summary>
	public static int ArEditBgn
	{
		get {
			return 25;
		}
	}
	/// <summary>
	/// Width in pixels of the marker strip at the left edge; x values below it count as the break
	/// area in GetArea.
	/// </summary>
	public static float ArSelectBgn
	{
		get {
			return 15.0F;
		}
	}
	public static int ArSelectBgnI4
	{
		get {
			return 15;
		}
	}
	private uint _ActiveCell;

	private int _ActiveCellCharPos;

	protected Caret _Caret;
	public abstract Type TypeOfItems {
		get;
	}
	public abstract int ItemsToDrop {
		get;
	}
	public abstract object FirstItemToDrop {
		get;
	}
	[System.Runtime.CompilerServices.IndexerName("NthItemToDrop")]
	public abstract object this[uint n] {
		get;
	}
	public static int MarkerAreaBrush
	{
		// Values outside 0..4 are ignored so that the index always stays inside the five-entry
		// brush table.
		set {
			if (value >= 0 && value < 5) {
				_MarkerAreaBrushIndex = value;
			}
		}
	}
	public abstract bool IsDragDropDestination {
		get;
	}
	protected Cursor _SelectCursor;
	public GSysPopupForm PopupForm
	{
		get {
			return SysMainWnd.PopupForm;
		}
	}
	public GSysPropGridForm PropGridForm
	{
		get {
			return SysMainWnd.PropGridForm;
		}
	}
	public abstract int CharColumns {
		get;
	}
	public override int EditAreaBegin
	{
		get {
			return GSysEditPage.ArEditBgn;
		}
	}
	public virtual bool IsDragDropSource {
		get {
			return true;
		}
	}
	protected GSysEditPage.Area _MouseIn;
	public abstract void GoToNextLine(KeyEventArgs ea, int dlt);
	public abstract void GoToNextLine(int dlt);
	public abstract void GoToFiLaLine(KeyEventArgs ea, bool fi);
	public virtual int MouseLine
	{
		get {
			// Takes the global mouse position, so the result depends on where the pointer is now
			// and not on any event; a line LineIsGood rejects becomes 0.
			Point p = MousePosition;
			Point q = PointToClient(p);
			int ln = CsrLine(q.Y);
			if (!LineIsGood(ln)) {
				ln = 0;
			}
			return ln;
		}
	}
	public virtual bool ActiveLineOk
	{
		get {
			return ActiveLine != 0;
		}
	}
	public abstract void ChangeActiveLine(int dlta);
	public abstract void GoToNextColumn(bool left);
	public abstract void GoToFiLaColumn(bool fi);
	public abstract void PaintAll();
	public abstract void PaintActiveLine();
	public virtual bool NotSelecting
	{
		get {
			return _Selecting == GSysEditPage.Selecting.IdNotSelecting;
		}
	}
	public virtual bool SelectingLines
	{
		get {
			return _Selecting == GSysEditPage.Selecting.IdLines;
		}
	}
	public virtual bool SelectingCells
	{
		get {
			return _Selecting == GSysEditPage.Selecting.IdCells;
		}
	}
	public virtual bool SelectingChars
	{
		get {
			return _Selecting == GSysEditPage.Selecting.IdChars;
		}
	}
	/// <summary>
	/// Maps the active cell index to its descriptor through the subclass's GetCellDsc.
	/// </summary>
	public virtual int ActiveCellDsc
	{
		get {
			int clmn = (int)ActiveCell;
			return GetCellDsc(clmn);
		}
	}
	public virtual uint ActiveCellLen
	{
		get {
			int dsc;
			int lin = (int)ActiveLine;
			dsc = ActiveCellDsc;
			return CellLen(lin, dsc);
		}
	}
	public virtual uint ActiveCellTrimLen
	{
		get {
			int dsc;
			int lin = (int)ActiveLine;
			dsc = ActiveCellDsc;
			return CellTrimLen(lin, dsc);
		}
	}
	public virtual uint ActiveCell
	{
		get {
			return _ActiveCell;
		}
		// The outgoing cell is saved and reloaded before _ActiveCell changes, because
		// ActiveCellDsc reads _ActiveCell; assigning first would save into the new cell. A value
		// of 0 loads descriptor 0.
		set {
			if (_ActiveCell != value) {
				if (ActiveLineOk && _ActiveCell != 0) {
					SaveActiveCell();
					int dsc = ActiveCellDsc;
					if (dsc > 0) {
						LoadActiveCell(dsc);
					}
					PaintActiveLine(); 
				}
				_ActiveCell = value;
				if (ActiveLineOk) {
					int dsc = 0;
					if (value > 0)
					{
						dsc = GetCellDsc((int)value);             
					}
					LoadActiveCell(dsc);
					PaintActiveLine();
				}
			}
		}
	}
	public virtual int ActiveCellCharPos
	{
		get {
			return _ActiveCellCharPos;
		}
		set {
			_ActiveCellCharPos = value;
		}
	}
	protected Brush MarkAreaBrush
	{
		get {
			return _MarkerAreaBrushes[_MarkerAreaBrushIndex];
		}
	}
	public virtual int ActiveCharPos { get { return 0; } set { } }
	public abstract bool ActiveObjOk {get;}
	public abstract int GetCellDsc(int i);
	public abstract uint CellLen(int line,int dsc);
	public abstract uint CellTrimLen(int line,int dsc);
	public virtual uint ActiveLine { get { return 0; } set { } }
	public bool ScrollLineInVArea()
{
	int lin = (int)ActiveLine;
	if (lin == 0) {
		lin = (int)Lines;
	}
	int vl = VLine(lin), vls = VisibleLines;
	bool ok;
	ok = vl < 1 || vl > vls;
	if (ok) {
		if (vl < 1) {
			FirstVisibleLine = lin - (vls / 5);
		} else {
			FirstVisibleLine = lin - ((vls * 4) / 5);
		}
	}
	return ok;
}
	/// <summary>
	/// A scroll moves every line, so it needs a full repaint; otherwise only the active line is
	/// redrawn.
	/// </summary>
	public void ScrollLinAndPaint()
{
	if (ScrollLineInVArea()) {
		PaintAll();
	} else {
		PaintActiveLine();
	}
}
	public void ShowCursorStatus()
	{
		SysMainWnd.MainStatusStrip.SetLineColumn((int)ActiveLine, ActiveCharPos,
			_CursorPinned);
	}
	public void HideCursor()
	{
		_Caret.Visible = false;
	}
	/// <summary>
	/// Converts an editor line to the caret's pixel y through its visible-line number.
	/// </summary>
	public int ELinY(int el)
	{
		int vl = VLine(el);
		return GetCsrY(vl);
	}
	public int EColX(int ec)
	{
		return GetCsrX(VColumn(ec));
	}
	public abstract uint MoveCharPosInCell(uint chapos, bool curt);
	public abstract bool CanUpdCursorPos();
	public override Font UseFont()
	{
		GSysMainWindow win = SysMainWnd;
		return GSysMainWindow.StdMonospaceFont;
	}
	public abstract void CharPosChanged(int cpo);
	public abstract void ResetSelecting();
	public virtual void UseActiveLineBrush()
	{
		_ActiveLineBrush = Brushes.Yellow;
	}
	public virtual void ExecSetBusy(bool busy)
{
}
	public abstract void SaveObjectInDB();
	public abstract uint LoadActiveCell(int dsc);
	public abstract void SaveActiveCell();

	/// <summary>
	/// Empty or null input is ignored; when called off the UI thread the parse is marshalled
	/// through Invoke.
	/// </summary>
	public void StateFromXmlString(GSysString xmls)
{
	if (xmls != null && xmls.Value.Length > 0) {
		if (InvokeRequired) 
			        Invoke(new SimpleGSysStringDlg(ExecStateFromXmlString), new object[] { xmls});
		else
			ExecStateFromXmlString(xmls);
	}
}
	public void InvExecSetBusy(bool y)
	{
		ExecSetBusy(y);
	}
	public void SetBusy(bool y)
	{
		if (InvokeRequired) Invoke(new SimpleBoolDlg(InvExecSetBusy), new object[]{y});
		else ExecSetBusy(y);
	}
	/// <summary>
	/// Writes the column and line under the mouse through the pointers even when the line is not
	/// valid, and returns whether it is.
	/// </summary>
	public unsafe bool MouseLineOk(int* line, int* col)
{
	int ln;
	Point p = MousePosition;
	Point q = PointToClient(p);
	col[0] = CsrCharPos(q.X);
	ln = CsrLine(q.Y);
	line[0] = ln;
	return LineIsGood(ln);
}
	public abstract int GetValidDragDropDst(DragEventArgs ea, IDragDropSource dds);
	/// <summary>
	/// Hides the caret and stores the object before the host tab page is told of the leave, then
	/// base handling runs.
	/// </summary>
	protected override void OnLeave(EventArgs ea)
{
	HideCursor();
	SaveObjectInDB();
	HostTabPage.HandleLeave();
	base.OnLeave(ea);
}
	protected override void OnMove(EventArgs ea)
{
	HideCursor();
	base.OnMove(ea);
}
	protected override void OnResize(EventArgs ea)
{
	HideCursor();
	base.OnResize(ea);
}
	/// <summary>
	/// Input not already handled is mapped to navigation; base.OnKeyDown is always called
	/// afterwards, whether or not a case matched.
	/// </summary>
	protected override void OnKeyDown(KeyEventArgs ea)
{
	if (!ea.Handled) {
	GMenuItemActionInfo mai;
	switch (ea.KeyCode) {
	case Keys.ShiftKey:
		ea.Handled = true;
		// Shift down records the current char position as the anchor for a character selection.
		_LastDownCharPos = ActiveCharPos;
		break;
	case Keys.PageUp: {
		// A page moves three quarters of the visible lines; with 20 visible lines PageUp moves -15
		// and PageDown +15.
		int dln = (VisibleLines * -3) / 4;
		GoToNextLine(ea, dln);
		} break;
	case Keys.PageDown: {
		int dln = (VisibleLines * 3) / 4;
		GoToNextLine(ea, dln);
		} break;
	case Keys.End:
		if (GSysSWFControl.CtrlDown)
		GoToFiLaLine(ea, false); 
		else GoToFiLaColumn(false);
		break;
	case Keys.Home:
		if (GSysSWFControl.CtrlDown) GoToFiLaLine(ea, true); 
		else GoToFiLaColumn(true);
		break;
	case Keys.Left:
		if (ActiveLine == 0) {
			GoToNextLine(ea, -1);
		} else {
			GoToNextColumn(true);
		}
		break;
	case Keys.Up:
		GoToNextLine(ea, -1);
		break;
	case Keys.Right:
		GoToNextColumn(false);
		break;
	case Keys.Down:
		GoToNextLine(ea, 1);
		break;
	case Keys.F5:
		if (!GSysSWFControl.CtrlDown) PaintAll();
		break;
	// F24 is routed to the cut-object action as if it had come from a menu.
	case Keys.F24:
		mai = new GMenuItemActionInfo(MenuItemActionBy.ByOnKeyDown);
		mai.ActionId = ActionId.AcIdCutObj;
		HandleMenuItemAction(null, mai);
		break;
	}
	}
	base.OnKeyDown(ea);
}
	protected override void OnKeyPress(KeyPressEventArgs ea)
{
	if (!ea.Handled) {
	// Handled is set first and cleared only by the default case, so just the listed control
	// characters reach HandleMenuItemAction.
	ea.Handled = true;
	GMenuItemActionInfo mai = new GMenuItemActionInfo(MenuItemActionBy.ByOnKeyPress);
	switch (ea.KeyChar) {
	// Ctrl+A selects all; Ctrl+B maps to quit.
	case '\x0001':
		mai.ActionId = ActionId.AcIdSelectAll;
		break;
	case '\x0002':
		mai.ActionId = ActionId.AcIdQuit;
		break;
	// Ctrl+C chooses copy by the current selection kind and records that kind for a later paste;
	// with no selection it copies the object.
	case '\x0003':
		GSysEditPage.Selecting seksel = _Selecting;
		_LastCutCopy = seksel;
		switch (seksel) {
			case GSysEditPage.Selecting.IdLines:
					mai.ActionId = ActionId.AcIdCopyObj;
				break;
			case GSysEditPage.Selecting.IdCells:
					mai.ActionId = ActionId.AcIdCopyCell;
				break;
			case GSysEditPage.Selecting.IdChars:
			mai.ActionId = ActionId.AcIdCopyChars;
				break;
			default:
				mai.ActionId = ActionId.AcIdCopyObj;
				break;
		}
		break;
	// Backspace and Enter are consumed and dispatched as AcIdNoAction, so base handling sees them
	// as handled.
	case '\x0008':
		mai.ActionId = ActionId.AcIdNoAction;
		break;
	case '\x000d':
		mai.ActionId = ActionId.AcIdNoAction;
		break;
	case '\x0012':
				mai.ActionId = ActionId.AcIdReLoadObj;
		break;
	case '\x0013':
			mai.ActionId = ActionId.AcIdSaveToFile;
		break;
	// Ctrl+V decides by the kind of the last copy or cut, not by the current selection.
	case '\x0016':
		GSysEditPage.Selecting seksel2 = _LastCutCopy;
		switch (seksel2) {
			case GSysEditPage.Selecting.IdLines:
					mai.ActionId = ActionId.AcIdPasteObj;
				break;
			case GSysEditPage.Selecting.IdCells:
					mai.ActionId = ActionId.AcIdPasteCell;
				break;
			case GSysEditPage.Selecting.IdChars:
			mai.ActionId = ActionId.AcIdPasteChars;
				break;
			default:
				mai.ActionId = ActionId.AcIdPasteObj;
				break;
		}
		break;
	// Ctrl+X works like Ctrl+C but picks cut actions, and also records the kind for paste.
	case '\x0018':
		GSysEditPage.Selecting seksel3 = _Selecting;
		_LastCutCopy = seksel3;
		switch (seksel3) {
			case GSysEditPage.Selecting.IdLines:
					mai.ActionId = ActionId.AcIdCutObj;
				break;
			case GSysEditPage.Selecting.IdCells:
					mai.ActionId = ActionId.AcIdCutCell;
				break;
			case GSysEditPage.Selecting.IdChars:
			mai.ActionId = ActionId.AcIdCutChars;
				break;
			default:
				mai.ActionId = ActionId.AcIdCutObj;
				break;
		}
		break;
	// Ctrl+Z maps to stop and Escape to the escape action.
	case '\x001a':
				mai.ActionId = ActionId.AcIdStop;
		break;
	case '\x001b':
		mai.ActionId = ActionId.AcIdEscape;
		break;
	default:
				ea.Handled = false;
		break;
	}// ea.KeyChar switch
	if (ea.Handled) {
		HandleMenuItemAction(null, mai);
	}
	}
base.OnKeyPress(ea);
}
	/// <summary>
	/// Default refuses every drop; subclasses override this and DropDataHere to accept data.
	/// </summary>
	public virtual bool DragDropDataValid(DragEventArgs ea, IDragDropSource dds)
	{
		return false;
	}
	public virtual bool DropDataHere(DragEventArgs ea, IDragDropSource dds, uint eff)
	{
		return false;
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
	protected void OnDragLeave(DragEventArgs ea)
{
	ea.Effect = DragDropEffects.None;
}
	/// <summary>
	/// Tests bit 1 of the allowed effects, which is DragDropEffects.Copy.
	/// </summary>
	protected bool DDCopyBitIsSet(DragEventArgs ea)
{
	return (((int)ea.AllowedEffect) & 1) != 0;
}
	/// <summary>
	/// KeyState bit 8 is the Ctrl key; when it is up, the copy bit (1) is cleared from the effects
	/// passed in.
	/// </summary>
	protected unsafe void DDCheckCtrlDown(DragEventArgs ea, uint* eff)
{
	int kwoy = ea.KeyState;
	kwoy = (kwoy >> 3) & 1;
	if (kwoy == 0) {
		eff[0] &= ~((uint)1);
	}
}
	/// <summary>
	/// The effect shown during the drag is chosen once on entry: everything allowed for an accepted
	/// source, none otherwise.
	/// </summary>
	protected override void OnDragEnter(DragEventArgs ea)
{
	IDragDropSource dds = GetDragDropSourceData(ea);
	if (dds == null) {
		ea.Effect = DragDropEffects.None;
	} else {
		ea.Effect = ea.AllowedEffect;
	}
}
	protected void ExecStateFromXmlString(GSysString xmls)
{
	if (xmls == null || xmls.Value.Length == 0) return;
	// Only the element returned by NthXmlEle(1) of the parsed top is used; if it is null, nothing
	// is applied.
	GXmlElement top = GXmlElement.TopFromString(xmls.Value);
	XmlElement docElem = top.NthXmlEle(1);
	GXmlElement tgd = null;
	if (docElem != null) {
		tgd = new GXmlElement(docElem);
	}
	if (tgd != null) {
		ExecStateFromXmlDoc(tgd);
	}
}
	protected IDragDropSource GetDragDropSource(DragEventArgs ea)
{
	IDragDropSource dds = null;
	// The source object is looked up under the format named by the IDragDropSource type's full
	// name, with auto-conversion on.
	string kw = typeof(IDragDropSource).ToString();
	object kqk = ea.Data.GetData(kw, true);
	if (kqk != null) {
		dds = kqk as IDragDropSource;
	}
	return dds;
}
	/// <summary>
	/// Returns a source only if it is present and the subclass's DragDropDataValid accepts it.
	/// </summary>
	protected IDragDropSource GetDragDropSourceData(DragEventArgs ea)
{
	IDragDropSource dds = GetDragDropSource(ea);
	if (dds != null) {
		if (!DragDropDataValid(ea, dds)) {
			dds = null;
		}
	}
	return dds;
}
	/// <summary>
	/// Returning true for every key makes arrows, Tab and similar keys reach OnKeyDown instead of
	/// being used for dialog navigation.
	/// </summary>
	protected override bool IsInputKey(Keys kc)
	{
		return true;
	}
	protected bool InsertCharCodeOk(char ch)
	{
		// The uint cast makes values below 32 wrap to large numbers, so only codes 32..126 pass;
		// the 0x7F mask means a character above 127 is judged by its low seven bits.
		return (uint)((ch & 0x7F) - 32) <= 94U;
	}
	protected bool InsertCharOk(char ch)
	{
		return ActiveLineOk && InsertCharCodeOk(ch);
	}
	/// <summary>
	/// The header test comes first, so a click in the header is never a break or select click;
	/// below it, x under ArSelectBgn is the break area and x under EditAreaLeft the select area.
	/// </summary>
	protected GSysEditPage.Area GetArea(MouseEventArgs ea)
{
	GSysEditPage.Area ar = Area.ArEdit;
	if (ea.Y >= 0 && ea.Y < EditAreaTop) {
		ar = Area.ArHeader;
	} else if ((double)ea.X < ArSelectBgn) {
	ar = Area.ArBreak;
} else if (ea.X < EditAreaLeft) {
	ar = Area.ArSelect;
}
	return ar;
}
	protected void PaintLineMarker(int oldlin, int newlin)
{
	if (oldlin != newlin) {
		Graphics gc = CreateGraphics();
		int svico;
			float lineheight = LineHeight;
		uint elin;
		if (oldlin == 0) {
			elin = Lines;
		} else {
			elin = (uint)oldlin;
		}
		// Top of a visible line is EditAreaTop + (visible line - 1) * LineHeight.
		double ds = EditAreaTop;
			float rcy = (float)((VLine((int)elin) - 1) * (double)lineheight + ds);
		float lbw = GSysEditPage.ArSelectBgn;
		RectangleF rcf = new RectangleF(0, rcy, lbw, lineheight);
		if ((int)elin > 0) {
			gc.FillRectangle(MarkAreaBrush, rcf);
				DrawBreakMarker(gc, (int)elin, rcy);
		}
		svico = 1;
		if (newlin == 0) {
			if (LinesNot0) {
				svico = VLine((int)Lines);
			}
		} else {
			svico = VLine(newlin);
		}
			rcy = (float)(EditAreaTop + (svico - 1) * (double)lineheight);
			DrawBreakMarker(gc, newlin, rcy);
		DrawLineMarker(gc, newlin, rcy);
	}
	UpdCursorPos();
}
	protected void ClearMarkerArea()
{
	Graphics gc = CreateGraphics();
	ClearMarkerArea(gc);
}
	protected void ClearMarkerArea(Graphics gc)
{
	gc.FillRectangle(MarkAreaBrush, 0, 0, ArSelectBgnI4,
		Height);
}
	protected virtual void DrawTypeMarker(Graphics gc, int line, float rcy)
	{
	}
	protected virtual void DrawAttnMarker(Graphics gc, int line, float rcy)
	{
	}
	protected virtual void DrawLineMarker(Graphics gc, int line, float rcy)
	{
	}
	protected virtual void DrawBreakMarker(Graphics gc, int line, float rcy)
	{
	}
	protected void DrawAllMarkers(Graphics gc, int line, float rcy)
	{
		DrawTypeMarker(gc, line, rcy);
		DrawBreakMarker(gc, line, rcy);
		DrawLineMarker(gc, line, rcy);
		DrawAttnMarker(gc, line, rcy);
	}
	/// <summary>
	/// Builds an eight-point arrow from x 0 to ArSelectBgn - 2, centred on the line; point 7
	/// repeats point 0. With LineHeight 16 the shaft spans centre ±3 and the head ±7, and the
	/// head's base sits at x 6.5.
	/// </summary>
	protected void DrawRightArrow(Graphics gc, float rcy, Brush brsh)
{
	PointF[] pts = new PointF[8];
	float fearn = GSysEditPage.ArSelectBgn;
	float dfv = fearn - 2.0F; float subdy;
	float ldy = LineHeight;
	subdy = (int)((ldy * 0.5) + rcy);
	double twpxl = (ldy * 3.0 * 0.0625), hpxl = ldy * 0.25F, pntdsc;
	pts[0].X = dfv;
	pts[0].Y = subdy;
	pts[1].X = (float)(dfv - fearn * 0.5 + 1.0);
	pntdsc = (double)subdy - twpxl;
	pts[1].Y = (float)(pntdsc - hpxl);
	pts[2].X = pts[1].X;
	pts[2].Y = (float)pntdsc;
	pts[3].X = 0;
	pts[3].Y = pts[2].Y;
	pts[4].X = 0;
	pntdsc = twpxl + subdy;
	float pntd = (float)pntdsc;
	pts[4].Y = pntd;
	pts[5].X = pts[1].X;
	pts[5].Y = pntd;
	pts[6].X = pts[1].X;
	pts[6].Y = (float)(hpxl + pntdsc);
	pts[7].X = dfv;
	pts[7].Y = subdy;
	gc.FillPolygon(brsh, pts);
	gc.DrawPolygon(Pens.Black, pts);
}
	protected void DrawAttnMark(Graphics gc,float rcy)
{
	DrawRightArrow(gc, rcy, Brushes.Orange);
}
	/// <summary>
	/// Diameter is the smaller of strip width and line height minus 2; passing false paints the
	/// circle in the strip brush, which erases a previous mark.
	/// </summary>
	protected void DrawBreakPointMark(Graphics gc, bool bp, float rcy)
{
	float dm, k, lea;
	int dsm;
	Rectangle rdmd = new Rectangle();
	lea = GSysEditPage.ArSelectBgn;
	k = LineHeight;
	if (lea < k) {
		dm = lea;
	} else {
		dm = k;
	}
	dm -= 2.0F;
	dsm = Module1.RoundToInt(dm);
	rdmd.X = Module1.RoundToInt((ArSelectBgn - dm) * 0.5) - 2;
	rdmd.Y = Module1.RoundToInt((LineHeight - dm) * 0.5 + rcy);
	rdmd.Width = dsm;
	rdmd.Height = dsm;
	if (bp) {
		gc.FillPie(Brushes.Red, rdmd, 0.0f, 360.0f);
	} else {
		gc.FillPie(MarkAreaBrush, rdmd, 0.0f, 360.0f);
	}
}
	/// <summary>
	/// The 6x6 square sits at x 17, just right of the marker strip, and is centred vertically: with
	/// LineHeight 16 it starts 5 pixels below rcy.
	/// </summary>
	protected void DrawTypeMarkAt(Graphics gc, Brush brsh, float rcy)
{
	Rectangle rcdm = new Rectangle();
		rcdm.X = 17;
	int lhvi = ((int)(double)LineHeight - 6) / 2;
		rcdm.Y = lhvi + (int)(double)rcy;
	rcdm.Width = 6;
	rcdm.Height = 6;
	gc.FillRectangle(brsh, rcdm);
}
	protected uint ReLoadActiveCell()
	{
		int dsc = ActiveCellDsc;
		return LoadActiveCell(dsc);
	}
	/// <summary>
	/// Sets the field directly, bypassing the save, load and repaint that the ActiveCell setter
	/// performs.
	/// </summary>
	protected void SetActiveCell(uint i)
	{
		_ActiveCell = i;
	}
	protected void SetActiveCellUdf()
	{
		_ActiveCell = 0;
	}
	protected void SetActiveCellCharPos(int i)
	{
		_ActiveCellCharPos = i;
	}
	/// <summary>
	/// Returns true only when CanUpdCursorPos allows it and the active line is above 0 and on
	/// screen; the caret is then moved, otherwise hidden.
	/// </summary>
	protected bool UpdCursorPos()
{
	bool por = CanUpdCursorPos();
	if (por) {
		int r, line;
		line = (int)ActiveLine;
		if (line > 0 && EPosVisible(line)) {
			r = 1;
		} else {
			r = 0;
		}
		por = r != 0;
		if (por) {
			MoveCursor();
		} else {
			HideCursor();
		}
	}
	return por;
}
	/// <summary>
	/// The anchor is set only when a line selection starts, so repeated calls during a drag keep
	/// the first line; values below 1 become 1.
	/// </summary>
	protected void InitSelLines(uint l)
{
	if (_Selecting != GSysEditPage.Selecting.IdLines) {
		uint ul;
		if (l > 1) {
			ul = l;
		} else {
			ul = 1;
		}
		_LastDownLine = ul;
		_Selecting = GSysEditPage.Selecting.IdLines;
	}
}
	protected void InitSelChars(int c)
{
	if (_Selecting != GSysEditPage.Selecting.IdChars) {
		_LastDownCharPos = c;
		_Selecting = GSysEditPage.Selecting.IdChars;
	}
}
	protected int CsrLine(int y)
{
	int vl = GetCsrVLine(y);
	return EdLine(vl);
}
	protected int CsrCharPos(int x)
{
	return EdColumn(GetCsrVColumn(x));
}
	/// <summary>
	/// Adds a tenth of a character width so the caret sits slightly inside the character cell
	/// rather than on its left edge.
	/// </summary>
	protected int GetCsrX(int vc)
	{
		double dx1, dx2;
		double mc = CharWidth * (float)vc;
		dx2 = EditAreaLeft + mc;
		dx1 = CharWidth * 0.1 + dx2;
		return Module1.RoundToInt(dx1);
	}
	protected int CharPosX(int cpo)
	{
		return Module1.RoundToInt(CharWidth * (float)cpo) + EditAreaLeft;
	}
	protected int GetCsrY(int vl)
	{
		double dy;
		double th = LineHeight * (double)(float)(vl - 1);
			dy = EditAreaTop + th;
		return Module1.RoundToInt(dy);
	}
	protected int VLine(int el)
	{
		return el - FirstVisibleLine + 1;
	}
	protected int VColumn(int ec)
	{
		return ec;
	}
	int EdLine(int vl)
	{
		return vl + FirstVisibleLine - 1;
	}
	int EdColumn(int vc)
	{
		return vc;
	}
	int GetCsrVLine(int y)
	{
		double dq, dy;
		double dh = (float)(y - EditAreaTop);
		dy = dh / LineHeight + 0.5;
		if (dy > 0.0) {
			dq = dy;
		} else {
			dq = 0.0;
		}
		return Module1.RoundToInt(dq);
	}
	int GetCsrVColumn(int x)
	{
		double dq;
		double xh = (float)(x - EditAreaLeft);
		dq = xh / CharWidth;
		return Module1.RoundToInt(dq);
	}
	int AlnCsrXPos(int x)
	{
		int vc = GetCsrVColumn(x);
		return GetCsrX(vc);
	}
	int AlnCsrYPos(int y)
	{
		int vl = GetCsrVLine(y);
		return GetCsrY(vl);
	}
	void MoveCursor()
	{
		int ln, cp;
		ln = (int)ActiveLine;
		cp = ActiveCharPos;
		MoveCursorTo(ln, cp);
	}
	void MoveCsr(int vl, int vc)
	{
		int cx, cy;
		cx = GetCsrX(vc);
		cy = GetCsrY(vl);
		_Caret.ChangePos(cx, cy);
	}
	void MoveCursorTo(int el, int ec)
	{
		int vl;
		vl = VLine(el);
		MoveCsr(vl, VColumn(ec));
	}
	/// <summary>
	/// Visible lines are numbered from 1 to VisibleLines.
	/// </summary>
	bool VPosVisible(int vl)
	{
		int r;
		if (vl >= 1 && vl <= VisibleLines) {
			r = 1;
		} else {
			r = 0;
		}
		return r != 0;
	}
	bool EPosVisible(int el)
	{
		int vl = VLine(el);
		return VPosVisible(vl);
	}
	/// <summary>
	/// Entry 4 (light gray) is the default strip brush.
	/// </summary>
	private static void InitStatic()
{
	_MarkerAreaBrushes = new Brush[5];
	    Color c0 = Color.FromArgb(102, 255, 102);
  _MarkerAreaBrushes[0] = new SolidBrush(c0);
    Color c1 = Color.FromArgb(102, 255, 102);
      _MarkerAreaBrushes[1] = new SolidBrush(c1);
    Color c2 = Color.FromArgb(102, 204, 255);
     _MarkerAreaBrushes[2] = new SolidBrush(c2);
      Color c3 = Color.FromArgb(0, 153, 255);
      _MarkerAreaBrushes[3] = new SolidBrush(c3);
	_MarkerAreaBrushes[4] = Brushes.LightGray;
	_MarkerAreaBrushIndex = 4;
}
	private void InitInst()
{
	// Drag-and-drop is enabled and the pointer is an I-beam; the select cursor falls back to
	// Cursors.PanEast when the named cursor file is not found.
	_Caret = new Caret(this);
	AllowDrop = true;
	UseActiveLineBrush(); 
	_LastDownLine = 1;
	_LastDownCharPos = 0;
	_CursorPinned = false;
	_ActiveCell = 0;
	_ActiveCellCharPos = 0;
	_Selecting = Selecting.IdNotSelecting;
	Cursor = Cursors.IBeam;
	Cursor svcsr;
	GSysString exs = new GSysString("ArrowNNE.cur");
	svcsr = Module1.GetCursors().GetCursor(exs);
	_SelectCursor = svcsr;
	if (svcsr == null) {
		_SelectCursor = Cursors.PanEast;
	}
}
	static GSysEditPage()
	{
		InitStatic();
	}
	/// <summary>
	/// If InitInst throws, the base control is disposed before the exception leaves the
	/// constructor.
	/// </summary>
	public GSysEditPage()
	{
		bool ok = false;
		try
		{
		InitInst();
		ok = true;
		}
		finally
		{
			if (!ok)
				base.Dispose(true);
		}
}
	protected System.Drawing.Point _ContextPoint;
	protected Brush _ActiveLineBrush;
	/// <summary>
	/// Anchors of a line or character selection, set when one starts or when Shift goes down.
	/// </summary>
	protected uint _LastDownLine;
	protected int _LastDownCharPos;
	protected bool _CursorPinned;
	protected GSysEditPage.Selecting _Selecting;
	protected GSysEditPage.Selecting _LastSelecting;
	protected GSysEditPage.Selecting _LastCutCopy;
}
}
