/*
 * Builds the main window around seven floating containers that hold tabbed views. A public Add
 * method can be called from any thread: it re-runs itself on the UI thread through Invoke when
 * needed. Its Exec variant builds the control, often from a named element of an XML string, wraps
 * it in a tab page and adds it to the container chosen by a ContainerIndex. InitInst creates and
 * sizes the containers after the base setup. Loading state walks the saved XML children, hands the
 * main-menu element to the main menu, then refreshes the window.
 */
namespace GDef {
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;

using GSys;

public abstract partial class GMainWindow : GSysMainWindow {
	public GMainWindow () {}

	/// <summary>
	/// InitStatic stores the names in value order, so each value must equal its name's position;
	/// ExecStateFromXmlDoc compares GetXmlProp results against these values, e.g. 0 for
	/// PIdMainMenu.
	/// </summary>
	enum	IdProp {
		PIdMainMenu		= 0,
		PIdStatusStrip		= 1		//must be in ascend. order
	}//IdProp

	/// <summary>
	/// Shared by all instances and filled once by the static constructor, before any instance
	/// exists.
	/// </summary>
	static GXmlEnumProps	_Props;

	static GMainWindow () {
		InitStatic();
	}//GMainWindow

	public	GToolBar MainToolBar {
		get { return MainMenu.ToolBar as GToolBar; }
	}//  MainToolBar

	public	GToolBar ContextToolBar {
		get { return _ContextToolBar as GToolBar; }
	}//  ContextToolBar

// Get only indexed properties
	[IndexerName("Containr")]
	public	GSysFloatContainer this[ContainerIndex ci] { get { 
		// ContainerIndex is 1-based: a value of 1 reads _View[0]. The setters below write fixed
		// slots 0 to 6, so a getter returns what its setter stored only when that enum value
		// equals the slot plus one.
		return _View[(int)ci-1];
	} }

	public	GSysFloatContainer PPXplorer { 
		get { return this[ContainerIndex.PPXplorerWIdx]; }
		set { _View[0] = value; }
	}//PPXplorer

	public	GSysFloatContainer MainW { 
		get { return this[ContainerIndex.MainWIdx]; }
		set { _View[1] = value; }
	}//MainW

	public	GSysFloatContainer DBXplorer { 
		get { return this[ContainerIndex.DBXplorerWIdx]; }
		set { _View[2] = value; }
	}//DBXplorer


	public	GSysFloatContainer LeftW { 
		get { return this[ContainerIndex.LeftWIdx]; }
		set { _View[3] = value; }
	}//LeftW

	public	GSysFloatContainer RightW { 
		get { return this[ContainerIndex.RightWIdx]; }
		set { _View[4] = value; }
	}//RightW

	public	GSysFloatContainer PropsW { 
		get { return this[ContainerIndex.PropsWIdx]; }
		set { _View[5] = value; }
	}//PropsW

	public	GSysFloatContainer DialogW { 
		get { return this[ContainerIndex.DialogWIdx]; }
		set { _View[6] = value; }
	}//DialogW

	public	void	AddToContainer (
		  string	label
		, Control	ctr
		, ContainerIndex	i ) {
		// Controls may only be touched on the thread that created the window, so a call from
		// another thread is marshalled through Invoke, which waits until ExecAddToContainer has
		// run.
		if ( this.InvokeRequired)
			this.Invoke(
				  new AddToCntnrOnlyDlg(ExecAddToContainer)
				, new object[]{ label, ctr, i}
			);
		else
			ExecAddToContainer(label, ctr, i);
	}//AddToContainer

	public	GLogView	AddGLogView (
		  string	label
		, string	xmls
		, ContainerIndex	i ) {
		object	res;
		// Same marshalling as AddToContainer; Invoke hands back the Exec method's return value,
		// and the as cast yields null if it is not the expected type.
		if ( this.InvokeRequired)
			res = this.Invoke(
				  new AddToCntnrDlg(ExecAddGLogView)
				, new object[]{ label, xmls, i}
			);
		else
			res = ExecAddGLogView(label, xmls, i);
		return res as GLogView;
	}//AddGLogView

	public	GSysIOTraceLog	AddGSysIOTraceLog (
		  string	label
		, string	xmls
		, ContainerIndex	i ) {
		object	res;
		if ( this.InvokeRequired)
			res = this.Invoke(
				  new AddToCntnrDlg(ExecAddGSysIOTraceLog)
				, new object[]{ label, xmls, i}
			);
		else
			res = ExecAddGSysIOTraceLog(label, xmls, i);
		return res as GSysIOTraceLog;
	}//AddGSysIOTraceLog

	public	GSysShowBox	AddGSysShowBox (
		  string	label
		, string	xmls
		, ContainerIndex	i ) {
		object	res;
		if ( this.InvokeRequired)
			res = this.Invoke(
				  new AddToCntnrDlg(ExecAddGSysShowBox)
				, new object[]{ label, xmls, i}
			);
		else
			res = ExecAddGSysShowBox(label, xmls, i);
		return res as GSysShowBox;
	}//AddGSysShowBox

	public	GSysTextBox	AddGSysTextBox (
		  string	label
		, string	xmls
		, ContainerIndex	i ) {
		object	res;
		if ( this.InvokeRequired)
			res = this.Invoke(
				  new AddToCntnrDlg(ExecAddGSysTextBox)
				, new object[]{ label, xmls, i}
			);
		else
			res = ExecAddGSysTextBox(label, xmls, i);
		return res as GSysTextBox;
	}//AddGSysTextBox

	public	GRichTextBox	AddGRichTextBox (
		  string	label
		, string	s
		, ContainerIndex	i ) {
		object	res;
		if ( this.InvokeRequired)
			res = this.Invoke(
				  new AddToCntnrDlg(ExecAddGRichTextBox)
				, new object[]{ label, s, i}
			);
		else
			res = ExecAddGRichTextBox(label, s, i);
		return res as GRichTextBox;
	}//AddGRichTextBox

	public	GTreeView	AddGTreeView (
		  string	label
		, string	xmls
		, ContainerIndex	i ) {
		object	res;
		if ( this.InvokeRequired)
			res = this.Invoke(
				  new AddToCntnrDlg(ExecAddGTreeView)
				, new object[]{ label, xmls, i}
			);
		else
			res = ExecAddGTreeView(label, xmls, i);
		return res as GTreeView;
	}//AddGTreeView

	public	GListView	AddGListView (
		  string	label
		, string	xmls
		, ContainerIndex	i ) {
		object	res;
		if ( this.InvokeRequired)
			res = this.Invoke(
				  new AddToCntnrDlg(ExecAddGListView)
				, new object[]{ label, xmls, i}
			);
		else
			res = ExecAddGListView(label, xmls, i);
		return res as GListView;
	}//AddGListView

	public	GDataGrid	AddGDataGrid (
		  string	label
		, string	xmls
		, ContainerIndex	i ) {
		object	res;
		if ( this.InvokeRequired)
			res = this.Invoke(
				  new AddToCntnrDlg(ExecAddGDataGrid)
				, new object[]{ label, xmls, i}
			);
		else
			res = ExecAddGDataGrid(label, xmls, i);
		return res as GDataGrid;
	}//AddGDataGrid

	/// <summary>
	/// SizeFloatContainers needs the containers that CreateFloatContainers has just made, and
	/// MakeAllVisible runs only after they are sized.
	/// </summary>
	protected override void InitInst () {
		base.InitInst();
		SizeClientRect();
		CreateFloatContainers();
		SizeFloatContainers();
		MakeAllVisible();
	}//InitInst

	/// <summary>
	/// Virtual so a subclass can supply other containers; each one gets the ContainerIndex whose
	/// indexer slot its setter writes.
	/// </summary>
	public virtual void CreateFloatContainers () {
		PPXplorer= new GSysFloatContainer(ContainerIndex.PPXplorerWIdx);
		MainW	=  new GSysFloatContainer(ContainerIndex.MainWIdx);
		DBXplorer=  new GSysFloatContainer(ContainerIndex.DBXplorerWIdx);
		LeftW	=  new GSysFloatContainer(ContainerIndex.LeftWIdx);
		RightW	=  new GSysFloatContainer(ContainerIndex.RightWIdx);
		PropsW	=  new GSysFloatContainer(ContainerIndex.PropsWIdx);
		DialogW	=  new GSysFloatContainer(ContainerIndex.DialogWIdx);
	}//CreateFloatContainers

	protected override void SizeFloatContainers(){
		int	w; int h;
		Size	s = ClientSize;
		w = s.Width; h = s.Height;
		int	b;

// check width
		View(2).Width = w >> 2;
		// Integer arithmetic throughout: View(2) takes a quarter of the width (shift by 2) and a
		// third of the height, and View(1) and View(3) split the rest. E.g. 1200 x 900 gives
		// View(2) 300 x 300, View(1) and View(3) 450 each, View(4) (1200 - 900) / 2 = 150, and
		// View(6) height 300.
		b = h / 3;
		View(2).Height = b;
		View(1).Width = (w - View(2).Width)/2;
		View(3).Width = (w - View(2).Width)/2;
		View(4).Width = (w - (View(1).Width <<1))/2;

// check height
		View(6).Height = b;
	}//SizeFloatContainers

	protected override void ExecStateFromXmlDoc (GXmlElement inxml) {
		base.ExecStateFromXmlDoc(inxml);
		// Children are numbered from 1, hence 1..Childs inclusive; a null inxml gives a bound of
		// 0, so no child is read. A missing child leaves xc null, and it is still passed to
		// GetXmlProp.
		for (uint i= 1; i<= (inxml != null ? inxml.Childs : 0); i++) {
			XmlElement	xe = inxml.NthXmlEle(i);
			GXmlElement	xc = null;
			if ( xe != null)
				xc = new GXmlElement (xe);
			// A result of 0, the value of PIdMainMenu, marks the element holding the main menu's
			// state, which MainMenu then reads.
			if (_Props.GetXmlProp(xc) == 0) {
				MainMenu.StateFromXmlDoc(xc);
			}//if props found
		}//for
		// Runs once after all children are applied, so the window redraws with the loaded menu
		// state.
		RefreshMainWindow();
	}//ExecStateFromXmlDoc

	protected override void ExecStateToXmlDoc (
		  GXmlElement	inxml
		, NumberFormat	fmt ) {
		base.ExecStateToXmlDoc(inxml, fmt);
		// Same 1-based walk over the children, done after the base class has written its own
		// state.
		for (uint i= 1; i<= (inxml != null ? inxml.Childs : 0); i++) {
			XmlElement	xe = inxml.NthXmlEle(i);
			GXmlElement	xc = null;
			if ( xe != null)
				xc = new GXmlElement (xe);
			_Props.GetXmlProp(xc);
		}//for
	}//ExecStateToXmlDoc

	/// <summary>
	/// Menu and _MainMenu share one GMainMenu; MainToolBar reads that menu's ToolBar.
	/// </summary>
	protected override void CreateMainMenu () {
		GMainMenu	mnu = new GMainMenu(null);
		_MainMenu = mnu;
		Menu = mnu;
	}//CreateMainMenu

//------------ misc. bodies

	protected	GSysTabPage	InitAddToContainer (
		  string	label
		, Control	ctr
		, ContainerIndex	ci ) {
		// A ci of 0 returns null so no tab is added, since the indexer would read _View[-1]. The
		// page id comes from the label's hash (0 for a null label) through NewRandomTopLevelId. A
		// control that already is a GSysTabPage becomes the page itself instead of being wrapped.
		GSysTabPage	res = null;
		ctr.Dock = DockStyle.Fill;
		if ( ci != 0) {
			int	ch = label != null ? label.GetHashCode() : 0;
			int	pid = NewRandomTopLevelId(ch);
			res = ctr as GSysTabPage;
			if ( res == null)
				res = new GSysTabPage (ctr);
			res.PageId = pid;
			res.TabLabel = label;
		}//if
		return res;
	}//InitAddToContainer

	protected void	ExecAddToContainer (
		  string	label
		, Control	ctr
		, ContainerIndex	ci ) {
		GSysTabPage	cp = InitAddToContainer(label, ctr, ci);
		if ( cp != null) {
			this[ci].AddTabPage(cp);
		}//if
	}//ExecAddToContainer

	protected void	ExecAddAndRegister (
		  string	label
		, Control	ctr
		, ContainerIndex	ci ) {

		// Same as ExecAddToContainer, except the page registers its mouse-down handling before it
		// joins the container.
		GSysTabPage	cp = InitAddToContainer(label, ctr, ci);
		if ( cp != null) {
			cp.RegisterMouseDown();
			this[ci].AddTabPage(cp);
		}//if
	}//ExecAddAndRegister

	object		ExecAddGLogView (
		  string	label
		, string	xmls
		, ContainerIndex	ci ) {
		GLogView	res;
		// Parses xmls and looks for the element named ListView. When xmls yields no top element or
		// lacks that element, the view is built from null.
		string	s = "ListView";
		GXmlElement
			xc = GXmlElement.TopFromString(xmls);
		GXmlElement	xe = null;
		if ( xc != null)
			xe = xc.FindNamedXmlEle(s);

		res = new GLogView (xe);
		ExecAddToContainer (label, res, ci);
		return res;
	}//ExecAddGLogView (

	object		ExecAddGSysIOTraceLog (
		  string	label
		, string	xmls
		, ContainerIndex	ci ) {
		GSysIOTraceLog	res = new GSysIOTraceLog ();
		ExecAddToContainer (label, res, ci);
		res.MakeHorzScrollable();
		return res;
	}//ExecAddGSysIOTraceLog

	object		ExecAddGSysShowBox (
		  string	label
		, string	xmls
		, ContainerIndex	ci ) {
		GSysShowBox	res = new GSysShowBox ();
		ExecAddToContainer (label, res, ci);
		return res;
	}//ExecAddGSysShowBox

	object		ExecAddGSysTextBox (
		  string	label
		, string	xmls
		, ContainerIndex	ci ) {
		GSysTextBox	res = new GSysTextBox ();
		ExecAddToContainer (label, res, ci);
		return res;
	}//ExecAddGSysTextBox

	object		ExecAddGRichTextBox (
		  string	label
		, string	s
		, ContainerIndex	ci ) {
		GRichTextBox	res = new GRichTextBox ();
		// Here the string is the box's initial text, not XML, and it is set before the control
		// joins its tab page.
		res.Text = s;
		ExecAddToContainer (label, res, ci);
		return res;
	}//ExecAddGRichTextBox

	object		ExecAddGTreeView (
		  string	label
		, string	xmls
		, ContainerIndex	ci ) {
		GTreeView	res;
		string	s = "TreeView";
		GXmlElement
			xc = GXmlElement.TopFromString(xmls);

		GXmlElement	xe = null;
		if ( xc != null)
			xe = xc.FindNamedXmlEle(s);

		res = new GTreeView(xe);
		ExecAddToContainer (label, res, ci);
		return res;
	}//ExecAddGTreeView (

	object		ExecAddGListView (
		  string	label
		, string	xmls
		, ContainerIndex	ci ) {
		GListView	res;
		string	s = "ListView";
		GXmlElement	xc = GXmlElement.TopFromString(xmls);
		GXmlElement	xe = null;
		if ( xc != null)
			xe = xc.FindNamedXmlEle(s);

		res = new GListView(xe);
		ExecAddToContainer (label, res, ci);
		return res;
	}//ExecAddGListView (

	object		ExecAddGDataGrid (
		  string	label
		, string	xmls
		, ContainerIndex	ci ) {
		GDataGrid	res;
		string	s = "DataGrid";
		GXmlElement	xe, xc;
		xc = GXmlElement.TopFromString(xmls);
		xe = null;
		if ( xc != null)
			xe = xc.FindNamedXmlEle(s);

		// Unlike the other views, the grid falls back to its parameterless constructor when no
		// DataGrid element is found.
		if ( xe == null)
			res = new GDataGrid();
		else
			res = new GDataGrid(xe);
		ExecAddToContainer (label, res, ci);
		return res;
	}//ExecAddGDataGrid (

	static void	InitStatic () {
		// Enum.GetNames returns names in ascending value order, so each name's array index equals
		// its IdProp value.
		_Props = new GXmlEnumProps();
		_Props.Props = Enum.GetNames(typeof(IdProp));
	}//InitStatic
}//GMainWindow

}//namespace GDef
