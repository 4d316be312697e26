/*
 * Hosts a set of tab pages in a bordered panel, with a tab control filling it and a header strip
 * docked along its top. Most page operations are passed straight to the tab control. The tab
 * control's selection and click events keep the header and the focused page in step, and the focus
 * handlers set both the header and the focus flag. Size, visibility and auto-hide state are read
 * from and written to XML through a static name table that maps element and attribute names to the
 * private IdProp and IdAttr enums.
 */
namespace GSys {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml;

	public partial class GSysFloatContainer : GSysPanel {
		/// <summary>
		/// Builds the shared _Props table once, before any instance can read or write XML with it.
		/// </summary>
		static GSysFloatContainer() {
			InitStatic();
		}

		public GSysFloatContainer(ContainerIndex ci) {
			// If InitInst throws, the partly built panel is disposed through the base class,
			// including any child controls already added, before the exception leaves the
			// constructor.
			bool initialized = false;
			try {
				InitInst(ci);
				initialized = true;
			} finally {
				if (!initialized) {
					base.Dispose(true);
				}
			}
		}

		// Public Properties

		//#ClkInd Member GSysFloatContainer.SysMainWnd
		public override GSysMainWindow SysMainWnd { get { return Module1.GetGuis().MainUIForm; } }

		// Public Property Interface

		bool _LockAutoHide = false;
		//#ClkInd Member GSysFloatContainer.LockAutoHide
		public bool LockAutoHide { get { return _LockAutoHide; } set { _LockAutoHide = value; } }
		bool _IsVisible = false;
		//#ClkInd Member GSysFloatContainer.IsVisible
		public bool IsVisible { get { return _IsVisible; } set { _IsVisible = value; } }
		//#ClkInd Member GSysFloatContainer.CntnrIndex$get
		public ContainerIndex CntnrIndex { get { return _TabControl.CntnrIndex; } }
		//#ClkInd Member GSysFloatContainer.TheWidth$get
		public int TheWidth { get { return _TheWidth; } }
		//#ClkInd Member GSysFloatContainer.TheHeight$get
		public int TheHeight { get { return _TheHeight; } }
		//#ClkInd Member GSysFloatContainer.TabControl$get
		public GSysFloatTabControl TabControl { get { return _TabControl; } }
		//#ClkInd Member GSysFloatContainer.Header$get
		public GSysFloatHeader Header { get { return _Header; } }
		//#ClkInd Member GSysFloatContainer.AutoHide$get
		public bool AutoHide {
			get {
				return _AutoHide;
			}
			set {
				// UpdateAWH runs before the field changes, so _AutoHide still holds the old value
				// while it works.
				UpdateAWH(value);
				_AutoHide = value;
			}
		}

		//#ClkInd Member GSysFloatContainer.SelectedPage
		public GSysTabPage SelectedPage() {
			return _TabControl.SelectedPage;
		}

		//#ClkInd Member GSysFloatContainer.AddTabPage
		public void AddTabPage(GSysTabPage tp) {
			_TabControl.AddTabPage(tp);
		}

		//#ClkInd Member GSysFloatContainer.RemoveTabPage
		public void RemoveTabPage(GSysTabPage tp) {
			_TabControl.RemoveTabPage(tp);
		}

		//#ClkInd Member GSysFloatContainer.BeforeDeleteTabPage
		public void BeforeDeleteTabPage(GSysTabPage tp) {
			_TabControl.BeforeDeleteTabPage(tp);
		}

		//#ClkInd Member GSysFloatContainer.DeleteAllPages
		public void DeleteAllPages() {
			_TabControl.DeleteAllPages();
		}

		//#ClkInd Member GSysFloatContainer.UpdateHeader
		public void UpdateHeader(IFloatHeaderClient client) {
			_Header.UpdateHeader(client);
		}

		//#ClkInd Member GSysFloatContainer.Increase
		public void Increase() {
			_Increase = true;
		}

		//#ClkInd Member GSysFloatContainer.Decrease
		public void Decrease() {
			_Increase = false;
		}

		//#ClkInd Member GSysFloatContainer.FindNthTabPageId
		public int FindNthTabPageId(int n) {
			return _TabControl.FindNthTabPageId(n);
		}

		//#ClkInd Member GSysFloatContainer.FindTabPage
		public GSysTabPage FindTabPage(int pid) {
			return _TabControl.FindTabPage(pid);
		}

		//#ClkInd Member GSysFloatContainer.ControlFound
		public bool ControlFound(int pid) { // Returns TRUE is successful.
			// FindTabPage returns null when no page has this id, which gives false.
			return FindTabPage(pid) != null; // Returns TRUE is successful.
		} // Returns TRUE is successful.

		//#ClkInd Member GSysFloatContainer.HidePage
		public virtual GSysTabPage HidePage(int pid) {
			return _TabControl.HidePage(pid);
		}

		//#ClkInd Member GSysFloatContainer.MakeFocusPage
		public virtual void MakeFocusPage(GSysTabPage tp) {
			_TabControl.MakeFocusPage(tp);
		}

		//#ClkInd Member GSysFloatContainer.MakeTopPage
		public virtual void MakeTopPage(GSysTabPage tp) {
			_TabControl.MakeTopPage(tp);
		}

		//#ClkInd Member GSysFloatContainer.ExecEnableUserInput
		public override void ExecEnableUserInput() {
		}

		//#ClkInd Member GSysFloatContainer.MakeTopControl
		public bool MakeTopControl(Control ctrl) {
			return _TabControl.MakeTopControl(ctrl);
		}

		//#ClkInd Member GSysFloatContainer.EnableFirstPage
		public void EnableFirstPage() {
			_TabControl.EnableFirstPage();
		}

		//#ClkInd Member GSysFloatContainer.CloseAllPages
		public void CloseAllPages() {
			_TabControl.CloseAllPages();
		}

		//#ClkInd Member GSysFloatContainer.HandleFocusIn
		public void HandleFocusIn(int pid) {
			// Sets the focus flag and the header's focus look, then records the page id on the
			// main window; the parameterless overload does not touch the main window.
			_HasFocus = true;
			_Header.HandleFocusIn();
			SysMainWnd.FocusPageId = pid;
		}

		//#ClkInd Member GSysFloatContainer.HandleFocusIn$2
		public void HandleFocusIn() {
			_HasFocus = true;
			_Header.HandleFocusIn();
		}

		//#ClkInd Member GSysFloatContainer.HandleFocusOut
		public void HandleFocusOut() {
			_HasFocus = false;
			_Header.HandleFocusOut();
		}

		//#ClkInd Member GSysFloatContainer.CollapseExpandPanel
		public void CollapseExpandPanel(PanelName pn) {
			GSysSplitContainer.CollapseExpandPanel(this, pn);
		}

		//#ClkInd Member GSysFloatContainer.ToggleAutoHide
		public void ToggleAutoHide() {
			// Goes through the AutoHide setter, so UpdateAWH runs as well.
			AutoHide = !AutoHide;
		}

		// IXmlFormatted ////////////////////////////////////////////////////////////

		// Public Interface

		//#ClkInd Member GSysFloatContainer.StateFromXmlDoc
		public override void StateFromXmlDoc(GXmlElement inxml) {
			ExecStateFromXmlDoc(inxml);
		}

		//#ClkInd Member GSysFloatContainer.StateToXmlDoc
		public override void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt) {
			ExecStateToXmlDoc(inxml, fmt);
		}

		//#ClkInd Member GSysFloatContainer.ExecStateFromXmlDoc
		protected override void ExecStateFromXmlDoc(GXmlElement inxml) {
			uint u;
			int v;
			XmlElement uxml;
			GXmlElement xml;

			// The base class reads its own state first. Child indexes run from 1 to Childs, and a
			// null inxml gives a count of 0, so nothing is read.
			base.ExecStateFromXmlDoc(inxml);
			for (v = (inxml == null) ? 0 : inxml.Childs, u = 1; u <= v; ++u) {
				uxml = inxml.NthXmlEle(u);
				xml = (uxml == null) ? null : new GXmlElement(uxml);
				switch ((int)_Props.GetXmlProp(xml)) {
				case (int)IdProp.PIdSize: {
						// The current Size is passed in as well, presumably as the fallback for
						// missing values, and the loaded width and height also go into _AHW and
						// _AHH.
						GSize sz = new GSize(Size, xml);
						_TheWidth = _AHW = sz.W;
						_TheHeight = _AHH = sz.H;
						break;
					}
				}
			}
			for (v = (inxml == null) ? 0 : inxml.Attrs, u = 1; u <= v; ++u) {
				switch ((int)_Props.GetXmlAttr(u, inxml)) {
				case (int)IdAttr.AIdVisible: {
						// A Visible attribute is taken as true unless the XML says otherwise, and
						// AutoHide as false.
						IsVisible = inxml.GetBoolAttr("Visible", true);
						break;
					}
				case (int)IdAttr.AIdAutoHide: {
						// Assigns the field directly, so loading skips UpdateAWH.
						_AutoHide = inxml.GetBoolAttr("AutoHide", false);
						break;
					}
				}
			}
		}

		//#ClkInd Member GSysFloatContainer.ExecStateToXmlDoc
		protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt) {
			uint u;
			int v;
			XmlElement uxml;
			GXmlElement xml;

			base.ExecStateToXmlDoc(inxml, fmt);
			// Only attributes and child elements that already exist on inxml are updated. A
			// Visible, AutoHide or Size entry missing from the element is never created here.
			for (v = (inxml == null) ? 0 : inxml.Attrs, u = 1; u <= v; ++u) {
				switch ((int)_Props.GetXmlAttr(u, inxml)) {
				case (int)IdAttr.AIdVisible: {
						inxml.MakeSetAttrVal("Visible", IsVisible ? "Yes" : "No");
						break;
					}
				case (int)IdAttr.AIdAutoHide: {
						inxml.MakeSetAttrVal("AutoHide", AutoHide ? "Yes" : "No");
						break;
					}
				}
			}
			for (v = (inxml == null) ? 0 : inxml.Childs, u = 1; u <= v; ++u) {
				uxml = inxml.NthXmlEle(u);
				xml = (uxml == null) ? null : new GXmlElement(uxml);
				switch ((int)_Props.GetXmlProp(xml)) {
				case (int)IdProp.PIdSize: {
						// Width and height are refreshed before saving and raised to at least 25.
						// For example, a width of 10 is written as 25.
						UpdateWH(false);
						GSize sz = new GSize(
								Module1.Max(TheWidth, 25),
								Module1.Max(TheHeight, 25));
						sz.StateToXmlDoc(xml, fmt);
						break;
					}
				}
			}
		}

		//#ClkInd Member GSysFloatContainer.OnClick
		protected override void OnClick(EventArgs ea) {
			// A click on the panel itself, outside the tabs, also gives focus to the selected
			// page.
			FocusSelectedPage();
		}

		// Initialization

		//#ClkInd Member GSysFloatContainer.InitInst
		private void InitInst(ContainerIndex ci) {
			GSysFloatHeader header;

			// The Fill tab control is added before the Top header. WinForms docks the last-added
			// control first, so the header takes the top strip and the tab control fills the space
			// below it.
			GSysFloatTabControl tabctrl = new GSysFloatTabControl(ci);
			_TabControl = tabctrl;
			tabctrl.Dock = DockStyle.Fill;
			tabctrl.SelectedIndexChanged += new EventHandler(WhenSelTabPageChanged);
			tabctrl.Click += new EventHandler(WhenClickTab);
			Controls.Add(tabctrl);

			header = new GSysFloatHeader();
			_Header = header;
			header.Dock = DockStyle.Top;
			Controls.Add(_Header);
			_AutoHide = false;
			LockAutoHide = false;
			IsVisible = false;
			BorderStyle = BorderStyle.FixedSingle;
		}

		/// <summary>
		/// These member names are the XML element and attribute names stored in _Props. Their order
		/// matches the values cast in the switch statements, so renaming or reordering them changes
		/// which XML is recognised.
		/// </summary>
		private enum IdProp { PIdSize };
		private enum IdAttr { AIdVisible, AIdAutoHide };

		//#ClkInd Member GSysFloatContainer.InitStatic
		private static void InitStatic() {
			_Props = new GXmlEnumProps();
			_Props.Props = Enum.GetNames(typeof(IdProp));
			_Props.Attrs = Enum.GetNames(typeof(IdAttr));
		}
		static GXmlEnumProps _Props;

		// Member Variables

		int _TheWidth;
		int _TheHeight;
		int _AHW;
		int _AHH;

		bool _AutoHide;

		// For resizing

		bool _Increase;
		bool _Increasing;

		bool _HasFocus;

		protected GSysFloatHeader _Header;
		protected GSysFloatTabControl _TabControl;

		private void WhenSelTabPageChanged(object s, EventArgs e) {
			// Keeps the header in step with the newly selected page.
			UpdateHeader(_TabControl.SelectedPage);
		}

		private void WhenClickTab(object s, EventArgs e) {
			FocusSelectedPage();
		}

		private void FocusSelectedPage() {
			GSysTabPage tp;

			tp = SelectedPage();
			// Returns without action when no page is selected or the selected page already has
			// focus.
			if (tp != null && tp.IsNotTheFocusPage) {
				tp.MakeFocusPage();
			}
		}

		//#ClkInd Member GSysFloatContainer.Dispose
		protected override void Dispose(bool disposing) {
			// Event handlers are unhooked before the base class disposes the child controls. The
			// finally block ensures base disposal runs even if unhooking throws.
			if (disposing) {
				try {
					ReleaseMembers();
				} finally {
					base.Dispose(true);
				}
			} else {
				base.Dispose(false);
			}
		}

		private void ReleaseMembers() {
			// Also reached from Dispose(true), so it must tolerate _TabControl already being null.
			_Header = null;
			if (_TabControl != null) {
				// Removing a newly created delegate works because delegates compare equal when
				// their target and method match.
				_TabControl.SelectedIndexChanged -= new EventHandler(WhenSelTabPageChanged);
				_TabControl.Click -= new EventHandler(WhenClickTab);
				_TabControl = null;
			}
		}
	}
}
