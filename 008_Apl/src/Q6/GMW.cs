// Haupt Window von Quindos

using System;
using System.Drawing;
using System.Windows.Forms;


using GSys;
using GDef;
using GCad;
using KGui;

using DBs;

namespace Q6
{
	public partial class GMW : GMainWindow, IMainWindow
	{

		/// <summary>
		/// Runs once per type before any instance exists, so the shared _Props is ready for every
		/// window.
		/// </summary>
		static GMW()
		{
			InitStatic();
		}

		public GMW()
		{
			InitInst();
		}

		/// <summary>
		/// The base setup runs first; the CAD dispatcher is also stored in
		/// GCadStatic.CadEvntDispatcher, so other code reaches this same instance. The dialog forms
		/// are built once here and reused by every later YesNoEvent and TextInputEvent call.
		/// </summary>
		public override void InitInst()
		{
			base.InitInst();
			_DBsEvntDispatcher = new GQDBsEvntDispatcher();
			_CadEvntDispatcher = new GCadEventDispatcher();
			GCadStatic.CadEvntDispatcher = _CadEvntDispatcher;
			_ContextToolBarPanel = new Panel();
			_ContextToolBarPanel.Dock = DockStyle.Bottom;

			_MainFormLyo = new GQMainFormLyo(this);

			_AnyKeyForm = new GSysAnyKey();
			_YesNoForm = new GMsgBoxYesNo();
			_MainTextInputBox = new GQTextInputBox();
			_MainValueInputBox = new GQValueInputBox();
			_MainAxisInputBox = new GQAxisInputBox();
			_MainNameInputBox = new GQNameInputBox();

			Icon = Q7Static.wru().GetIcon(new GSysString("Q7"));
		}

		public GQDBsEvntDispatcher DBsEvntDispatcher
		{ get { return _DBsEvntDispatcher; } }

		public GCadEventDispatcher CadEvntDispatcher
		{ get { return _CadEvntDispatcher; } }

		/// <summary>
		/// Forwards to static state on GQEditNPtPage, so the value is shared by all instances
		/// rather than held per window.
		/// </summary>
		public override GQViewBox NPtViewToUse
		{
			get { return GQEditNPtPage.NPtViewToUse; }
			set { GQEditNPtPage.NPtViewToUse = value; }
		}

		public override bool NPtViewToUseEnabled
		{ get { return GQEditNPtPage.NPtViewToUseEnabled; } }

		/// <summary>
		/// A non-empty name is turned into its string hash code and looked up with FindControl. A
		/// null or empty name falls back to the selected page of the left tab control. In both
		/// cases the result is null when the control found is not a GQViewBox.
		/// </summary>
		public GQViewBox get_CadViewBox(string name)
		{
			GQViewBox qv;

			if (name != null && name.Length > 0)
			{
				int hc = name.GetHashCode();
				qv = FindControl(hc) as GQViewBox;
			}
			else
				qv = ((GSysTabControl)LeftW.TabControl).SelectedPage as GQViewBox;

			return qv;
		}

		public override GSysMainWindow SysMainWnd { get { return this as GSysMainWindow; } }

		public GQInfoBox MainQInfoBox { get { return _MainQInfoBox; } }
		public GQEditObjPage MainQEditBox { get { return _MainQEditObjBox; } }
		public GQPicTextBox MainQPicTextBox { get { return _MainQPicTextBox; } }

		public GQMainLSEPage MainLSE
		{ set { _MainLSE = value; } get { return _MainLSE; } }

		public GQNPtMeasPage MainNPtMeas
		{ set { _NPtMeas = value; } get { return _NPtMeas; } }

		public GQEvaEvalPage MainEvaEval
		{ set { _EvaEval = value; } get { return _EvaEval; } }

		public GQVisuEvalPage MainVisuEval
		{ set { _VisuEval = value; } get { return _VisuEval; } }

		public GQViewBox MainEvaView
		{ set { _EvaView = value; } get { return _EvaView; } }

		public GQViewerPage MainViewer
		{ set { _MainViewer = value; } get { return _MainViewer; } }

		public GQValueInputBox MainValueInputBox { get { return _MainValueInputBox; } }
		public GQNameInputBox MainNameInputBox { get { return _MainNameInputBox; } }
		public GQTextInputBox MainTextInputBox { get { return _MainTextInputBox; } }

		protected delegate object AddCadViewDlg(string label, ref int gi);
		/// <summary>
		/// Calls from another thread are marshalled to the UI thread through Invoke. The container
		/// index is passed as an int so it fits the delegate's object arguments. The result is cast
		/// with as, so any other return type gives null.
		/// </summary>
		public GQDBsView AddQDBsView(string label, GSysString xmls, CntnrIdx i, int to)
		{
			object os;
			if (InvokeRequired)
			{
				OSGOODlg oagdl = new OSGOODlg(ExecAddQDBsView);
				object[] oargs = { label, xmls, (int)i, to };
				os = (object)Invoke(oagdl, oargs);
			}
			else
				os = ExecAddQDBsView(label, xmls, (int)i, to);

			return os as GQDBsView;
		}

		/// <summary>
		/// Same UI-thread marshalling and null-on-wrong-type result as AddQDBsView.
		/// </summary>
		public GQEditObjPage AddQEditObjPage(string label, GSysString xmls, CntnrIdx i, bool lnk)
		{
			object os;
			if (InvokeRequired)
			{
				OSGOODlg oagdl = new OSGOODlg(ExecAddQEditObjPage);
				object[] oargs = { label, xmls, (int)i, (bool)lnk };
				os = (object)Invoke(oagdl, oargs);
			}
			else
				os = ExecAddQEditObjPage(label, xmls, (int)i, lnk);

			return os as GQEditObjPage;
		}

		/// <summary>
		/// Same UI-thread marshalling and null-on-wrong-type result as AddQDBsView.
		/// </summary>
		public GQViewAttrPage AddQViewAttrPage(string label, GSysString xmls, CntnrIdx i, bool lnk)
		{
			object os;
			if (InvokeRequired)
			{
				OSGOODlg oagdl = new OSGOODlg(ExecAddQViewAttrPage);
				object[] oargs = { label, xmls, (int)i, lnk };
				os = (object)Invoke(oagdl, oargs);
			}
			else
				os = ExecAddQViewAttrPage(label, xmls, (int)i, lnk);

			return os as GQViewAttrPage;
		}

		/// <summary>
		/// MainLSE, MainEvaEval and MainNPtMeas must already have been set through their setters,
		/// or the first call that uses a missing page fails. The measure page is hidden after its
		/// idle delegate is registered.
		/// </summary>
		public unsafe void InitMainNPtMeas()
		{
			MainLSE.AddDMEIdleDelegate();
			MainEvaEval.AddDMEIdleDelegate();
			MainNPtMeas.AddDMEIdleDelegate();
			MainNPtMeas.HidePage();

		}

		public void AddDefPages()
		{
			if (InvokeRequired)
			{
				SimpleDlg sdl = new SimpleDlg(ExecAddDefPages);
				Invoke(sdl);
			}
			else
				ExecAddDefPages();
		}

		// SimpleDlg uses also in ExecVerifyDBsViews
		public void VerifyDBsViews()
		{
			if (InvokeRequired)
			{
				SimpleDlg sdl = new SimpleDlg(ExecVerifyDBsViews);
				Invoke(sdl);
			}
			else
				ExecVerifyDBsViews();
		}

		public delegate object AddQBaseLSEPageDlg(string label, GSysString xmls,
												  GKQDBStr buf, ref int gi);

		public delegate object AddViewBoxDlg(string label, string fnam,
											 object idx, object meas);
		/// <summary>
		/// The index and flag are boxed before the branch, so the Invoke path and the direct path
		/// hand identical object arguments to ExecAddViewBox.
		/// </summary>
		public GQViewBox AddViewBox(string label, string fnam, CntnrIdx idx, bool meas)
		{
			object oc = (int)idx;
			object om = meas;
			object os;
			if (InvokeRequired)
			{
				AddViewBoxDlg avbdl = new AddViewBoxDlg(ExecAddViewBox);
				object[] oargs = { label, fnam, oc, om };

				os = (object)Invoke(avbdl, oargs);
			}
			else
				os = ExecAddViewBox(label, fnam, oc, om);

			return os as GQViewBox;
		}

		public override unsafe void SetContextTlB()
		{
			return;
		}

		/// <summary>
		/// Every menu action id yields Activated; the id itself is not examined.
		/// </summary>
		public override ActionCode
			this[MenuActionId i]
		{
			get { return ActionCode.Activated; }
		}

		public unsafe DialogResult ShowPressKeyForm()
		{
			DialogResult dlgres;
			int pad;
			// The pause result from the status bar picks the answer: 0x100000 gives Yes, 0x200000
			// gives No, 0x400000 gives Abort, and any other value, for example 0, also gives Yes.
			pad = ((GSysStatusBar)StatusBar).SetPauseAndWait();

			if (pad == 0x100000)
				return DialogResult.Yes;
			else
				if (pad == 0x200000)
					return DialogResult.No;
				else
					if (pad == 0x400000)
						dlgres = DialogResult.Abort;
					else
						dlgres = DialogResult.Yes;

			return dlgres;
		}

		public unsafe void DisplayInfoText(int u, int typ, KString* n,
										   int i)
		{

			// The main UI window is activated before the text is handed to the info box.
			ActivateMainUIWnd();

			MainQInfoBox.DisplayInfoText(u, typ, n, i);
		}

		public unsafe bool YesNoEvent(int txtchn, int txttyp, KString* txtnam,
									  int txtidx, KString* title, int sc)
		{
			return _YesNoForm.ShowYes(txtchn, txttyp, txtnam, txtidx, title, sc);

		}

		/// <summary>
		/// The typed text is copied into intext only when the box returns ok. On cancel intext is
		/// left as the caller passed it, so the return value says whether it was filled.
		/// </summary>
		public unsafe bool TextInputEvent(KString* intext, KString* msgstr,
										   KString* title)
		{
			bool ok;
			ok = _MainTextInputBox.ShowOk(msgstr, title);
			if (ok)
				_MainTextInputBox.GetInputString(intext);
			return ok;
		}

		/// <summary>
		/// Same as the overload above, but the message is identified by channel, type, name and
		/// index instead of being passed as text.
		/// </summary>
		public unsafe bool TextInputEvent(KString* intext, int txtchn, int txttyp, 
										  KString* txtnam, int txtidx, KString* title)
		{
			bool ok;
			ok = _MainTextInputBox.ShowOk(txtchn, txttyp, txtnam, txtidx, title);
			if (ok)
				_MainTextInputBox.GetInputString(intext);
			return ok;
		}

		/*
		 *	FormClosing Event
		 */
		protected override void OnClosing(System.ComponentModel.CancelEventArgs ea)
		{
			// While _CancelClose is set, the close is refused and base.OnClosing is not run. The
			// flag is reset at once so the next close request proceeds, and MainLSE.QuitIp is
			// called instead.
			ea.Cancel = _CancelClose;
			if (!_CancelClose)
				base.OnClosing(ea);
			else
			{
				_CancelClose = false;
				MainLSE.QuitIp();
			}
		}

		protected override void LostFocus()
		{
			// Both pages are notified, so both must have been set before the window can lose
			// focus.
			MainLSE.LostFocus();
			MainEvaEval.LostFocus();
		}

		protected override void GotFocus()
		{
			Q7Static.SendFocusOutToX();
		}

		protected void ExecVerifyDBsViews()
		{
			DBsEvntDispatcher.VerifyDBsViews();
		}

		protected object ExecAddQBaseLSEPage(string label, GSysString xmls,
											 GKQDBStr buf, ref int gi)
		{
			// The page is built from the top element parsed out of xmls. It is added to the
			// container, with gi passed through by reference, before it is linked to the command
			// dialog page.
			GQBaseLSEPage lsep = new GQBaseLSEPage(GXmlElement.TopFromString(xmls), buf);
			ExecAddToContainer(label, lsep, ref gi);
			lsep.LinkToCmdDialogPage();
			return lsep;
		}

		protected object ExecAddQEditNPtPage(string label, GSysString xmls, ref int gi)
		{
			GQEditNPtPage nptp = new GQEditNPtPage(GXmlElement.TopFromString(xmls));
			ExecAddToContainer(label, nptp, ref gi);
			// Waiting here means the caller never receives a page whose creation is still pending;
			// the other ExecAdd methods follow the same add-then-wait order.
			nptp.WaitForCreated();
			return nptp;
		}

		protected object ExecAddQNPtMeasPage(string label, GSysString xmls, ref int gi)
		{
			GQNPtMeasPage measp = new GQNPtMeasPage(GXmlElement.TopFromString(xmls));
			ExecAddToContainer(label, measp, ref gi);
			measp.P10Text = "MeasurePhase";
			// The subpages are created only after the page itself exists. It is hidden last, after
			// all three subpages are in place.
			measp.WaitForCreated();
			measp.CreateDscObjAttrPage();
			measp.CreateNPtViewPage();
			measp.CreateVisuMeasPage();
			measp.HidePage();
			return measp;
		}

		protected object ExecAddQEditEvaPage(string label, GSysString xmls, ref int gi)
		{
			GQEditEvaPage evap = new GQEditEvaPage(GXmlElement.TopFromString(xmls));
			ExecAddToContainer(label, evap, ref gi);
			evap.WaitForCreated();
			return evap;
		}

		protected object ExecAddQEvaEvalPage(string label, GSysString xmls, ref int gi)
		{
			GQEvaEvalPage evalp = new GQEvaEvalPage(GXmlElement.TopFromString(xmls));
			ExecAddToContainer(label, evalp, ref gi);
			evalp.P10Text = "EvalPhase";
			evalp.WaitForCreated();
			evalp.CreateDscObjAttrPage();
			evalp.HidePage();
			return evalp;
		}

		protected object ExecAddQVisuEvalPage(string label, GSysString xmls, ref int gi)
		{
			GQVisuEvalPage visup = new GQVisuEvalPage(GXmlElement.TopFromString(xmls));
			ExecAddToContainer(label, visup, ref gi);
			visup.WaitForCreated();
			return visup;
		}

		protected object ExecAddQMainLSEPage(string label, GSysString xmls, ref int gi)
		{
			GQMainLSEPage lsep = new GQMainLSEPage(GXmlElement.TopFromString(xmls));
			ExecAddToContainer(label, lsep, ref gi);
			lsep.P10Text = "Main Command Buffer";

			// For each subpage the order is create, link it back to lsep, register lsep's
			// delegates, then hide it. The statement mask page is done before the command dialog
			// page.
			GQStmMaskPage stmp = lsep.CreateStmMaskPage();
			lsep.LinkToStmMaskPage();
			stmp.AddDelegates(lsep);
			stmp.HidePage();

			GQCmdDialogPage cmdp = lsep.CreateCmdDialogPage();
			lsep.LinkToCmdDialogPage();
			cmdp.AddDelegates(lsep);
			cmdp.HidePage();
			return lsep;
		}

		/// <summary>
		/// Unlike its siblings, this takes the XML as a plain string. The tree view is placed in
		/// container 1 and the property grid in container 6. Each is initialised by the design
		/// page, waited for and brought to the top, and InitDsgData runs only after both exist.
		/// </summary>
		protected object ExecAddQDesignPage(string label, string xmls, ref int gi)
		{
			GQDesignPage dsgp = new GQDesignPage(xmls);
			ExecAddToContainer(label, dsgp, ref gi);
			dsgp.WaitForCreated();

			GTreeView tv = new GTreeView((GXmlElement)null);
			AddToContainer("DesignBrowser", tv, (CntnrIdx)1);
			dsgp.InitTreeView(tv, true);
			tv.WaitForCreated();
			tv.MakeTopPage();

			GSysPropertyGrid pg = new GSysPropertyGrid();
			AddToContainer("PropertyGrid", pg, (CntnrIdx)6);
			dsgp.InitPropGrid(pg);
			pg.WaitForCreated();
			pg.MakeTopPage();

			dsgp.InitDsgData();
			return dsgp;
		}

		protected object ExecAddQDialogPage(string label, GSysString xmls, ref int gi)
		{
			// The raw string xmls.S is handed to the page instead of a parsed GXmlElement.
			GQDialogPage dlgp = new GQDialogPage(xmls.S);
			ExecAddToContainer(label, dlgp, ref gi);
			dlgp.WaitForCreated();
			return dlgp;
		}

		protected object ExecAddQTablePage(string label, GSysString xmls, ref int gi)
		{
			GQTablePage tblp = new GQTablePage(GXmlElement.TopFromString(xmls));
			ExecAddToContainer(label, tblp, ref gi);
			tblp.WaitForCreated();
			return tblp;
		}

		protected object ExecAddQInfoBox(string label, GSysString xmls, ref int gi)
		{
			GQInfoBox ib = new GQInfoBox();
			ExecAddToContainer(label, ib, ref gi);
			ib.WaitForCreated();
			return ib;
		}

		protected object ExecAddQPicTextBox(string label, GSysString xmls, ref int gi)
		{
			GQPicTextBox ptb = new GQPicTextBox();
			ExecAddToContainer(label, ptb, ref gi);
			ptb.WaitForCreated();
			// A context menu is applied only when XML is supplied; a null xmls leaves the box
			// without one.
			if (xmls != null)
				ptb.ApplyCtxMnu(xmls.S);
			return ptb;
		}

		private static void InitStatic()
		{
			_Props = new GXmlProps();
		}

		/// <summary>
		/// State is applied only when both the element returned by Q7Static.tgp and obj are
		/// non-null. Any exception is caught and dropped, so the caller never sees a failure.
		/// </summary>
		private unsafe void SetXmlState(KString* name, IXmlFormatted obj)
		{
			try
			{
				GXmlElement xe = Q7Static.tgp(name, 0);
				if (obj != null && xe != null)
					obj.StateFromXmlDoc(xe);
			}
			catch (System.Exception)
			{
			}
		}

		// static properties
		private static GXmlProps _Props;

		// CadEvent dispatch to document state once
		private GCadEventDispatcher _CadEvntDispatcher;

		// DBsEvent dispatch to public database lists
		private GQDBsEvntDispatcher _DBsEvntDispatcher;

		// pages of a tTabControl, selectable by tabs
		private GQEditObjPage _MainQEditObjBox;

		private GQInfoBox _MainQInfoBox;

		private GQPicTextBox _MainQPicTextBox;

		// all new text in cmd container should go into this Box
		private GRichTextBox _MainQRichTextBox;

		// object which controls layout of GUI
		private GQMainFormLyo _MainFormLyo;

		// LSE == LineStructureEditor

		private GQMainLSEPage _MainLSE;

		// NPT == NewPointMeasurement
		private GQNPtMeasPage _NPtMeas;

		// EVA == Evaluation, Positive and NegativeTolerance
		private GQEvaEvalPage _EvaEval;

		// VISU = VisualEvaluation via VisuEvalPage
		private GQVisuEvalPage _VisuEval;

		// EVA == Evaluation, Positive and NegativeTolerance
		private GQViewBox _EvaView;

		private GQViewBox _lastBox;

		private GQViewerPage _MainViewer;

		// Dialog object for KeyPress

		private GSysAnyKey _AnyKeyForm;

		private GMsgBoxYesNo _YesNoForm;

		// Dialog object for Textinput
		private GQTextInputBox _MainTextInputBox;

		private GQValueInputBox _MainValueInputBox;

		private GQAxisInputBox _MainAxisInputBox;

		private GQNameInputBox _MainNameInputBox;
	}

}
