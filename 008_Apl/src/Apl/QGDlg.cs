/*
 * Binds the controls of a dialog page, described by a tree of design data, to a list of dialog
 * data objects and keeps the two in step. Named control values are exported to DBs, instruction
 * sections from the page's XML are run, the results are imported back, and the bound controls
 * reload. A 500 ms Windows Forms timer drives ForceUpdateDialog, which saves or reloads bound data
 * once the update count stops growing between two ticks. Entry points that touch controls from
 * another thread go through Invoke. Two derived pages add a wait-then-exit step and a terminating
 * action, and the start page also shows or colors named controls from security and machine state.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using GSys;
using DBs;
using GDef;

namespace Apl
{
	//-------------------------------------------------
	public partial class GQDialogPage : GDialogPage, IDragDropDestination
	{
		protected enum InternalAction
		{
			None        = 0,
			AlignTool   = 1,
			GetAlignment= 2
		}

		/// <summary>
		/// Set from the DialogInfo element in ExecUseDialogInfo, or from outside through BindInfo.
		/// </summary>
		GXmlBindInfo _BindInfo;

		/// <summary>
		/// Read 1-based through the indexer and NthDialogObject, so object 1 is element 0; a
		/// control's bind info picks one by ObjIndex.
		/// </summary>
		GArrayList _DialogObjects;

		/// <summary>
		/// These lookup flags gate the ProcInst getters: a getter only searches while its flag is
		/// set, and clears it when the section is missing or has no children, so later reads return
		/// null without searching.
		/// </summary>
		bool _ProcInstFound;
		bool _ProcInstEnabled;
		bool _InitProcInstFound;
		bool _ExitProcInstFound;
		/// <summary>
		/// Set by InitInst and AddDialogObject and cleared on dispose; ForceUpdateDialog only saves
		/// or reloads while it is true.
		/// </summary>
		bool _DialogObjsValid;

		/// <summary>
		/// Ticks call UpdateDialog; OnBeforeResume stops it and ExecEnableUserInput starts it
		/// again.
		/// </summary>
		System.Windows.Forms.Timer _WFTimer;
		/// <summary>
		/// Holds the last _UpdCount seen by a tick, so work waits until the count stops rising.
		/// </summary>
		int _TickCount;
		/// <summary>
		/// Set by ReloadData; picks the reload path instead of the save path on the next processed
		/// tick.
		/// </summary>
		bool _ReloadData;
		bool _ReadOnly;

		/// <summary>
		/// When false, ForceUpdateDialog does nothing; InitInst sets it true.
		/// </summary>
		bool _DoUpdateCounting = false;

		/// <summary>
		/// Native name built in InitInst from a block allocated through Module1.
		/// </summary>
		protected unsafe KQName	*_CurrentDialogName;

		#region Constructor
		//------------------------
		public GQDialogPage (string xmls)
			: base(xmls)
		{
			// If InitInst throws, the base is disposed before the exception leaves, so a
			// half-built page does not keep its base resources.
			bool ok = false;
			try
			{ InitInst(); ok = true; }
			finally
			{ if (!ok) base.Dispose(true); }
		}

		//------------------------
		public GQDialogPage ()
		{
			bool ok = false;
			try
			{ InitInst(); ok = true; }
			finally
			{ if (!ok) base.Dispose(true); }
		}
		#endregion Constructor



		#region Destructor
		//----------------------
		void ExecDispose()
		{
			// Marking the page invalid and disabled first makes timer ticks and ForceUpdateDialog
			// skip their work while teardown runs.
			_StillValid = false;
			Enabled = false;
			_DialogObjsValid = false;

			// kill the timer and delete
			_WFTimer.Stop();
			// The handler is removed before the timer is disposed so no Tick reaches UpdateDialog
			// afterwards.
			_WFTimer.Tick -= new EventHandler(UpdateDialog);
			if (_WFTimer != null) _WFTimer.Dispose();
			_WFTimer = null;

			// delete the list
			_DialogObjects.DeleteAllObjects();


			// Also the only cleanup run on the non-disposing path in Dispose(false).
			ExecLocalDispose();
		}
		#endregion Destructor


		#region Public
		//-------------------------
		// public method
		public GXmlBindInfo BindInfo
		{
			get { return _BindInfo; }
			set { _BindInfo = value; }
		}

		public virtual bool ReadOnly
		{
			get { return _ReadOnly; }
			set { _ReadOnly = value; }
		}

		public bool DialogObjsValid
		{
			get { return _DialogObjsValid; }
			set { _DialogObjsValid = value; }
		}

		public virtual bool Bound { get { return false; } }

		public virtual bool ActiveObjOk
		{
			// True only when at least one dialog object has been added.
			get { return DialogObjCount <= 0 ? false : true ; }
		}

		public virtual int DialogObjCount
		{
			get { return _DialogObjects.Count; }
		}

		public virtual bool ProcInstEnabled
		{
			set { _ProcInstEnabled = value; }
		}

		public virtual bool DoUpdateCounting
		{
			set { _DoUpdateCounting = value; }
		}

		/// <summary>
		/// 1-based: n = 1 returns element 0; the result is null when that element is not a
		/// GQDscData.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("DialogObjAtn")]
		public GQDscData this[uint n]
		{
			get
			{ return _DialogObjects[(int)n - 1] as GQDscData; }
		}

		public GKQDBDscObj FirstDialogObject
		{
			get
			{ return _DialogObjects[0] as GKQDBDscObj; }
		}


		/// <summary>
		/// Callers must set _InitProcInstFound true before reading, as ProcessInitInstructions
		/// does; otherwise this returns null without searching.
		/// </summary>
		public GXmlElement InitProcInstXml
		{
			get
			{
				GXmlElement xml = null;

				if (_InitProcInstFound)
				{
					GXmlElement xmlt = DsgData.GXmlEle;
					if (xmlt != null) xml = xmlt.FindNamedXmlEle("InitialProcInst");
					_InitProcInstFound = (GXmlElement.CountChildren(xml) > 0 );
				}
				return xml;
			}
		}



		/// <summary>
		/// Unlike the other instruction getters, this one searches on every read and has no flag.
		/// </summary>
		public GXmlElement VerifyProcInstXml
		{
			get
			{
				GXmlElement xml = null, xmlt = DsgData.GXmlEle;
				if (xmlt != null) xml = xmlt.FindNamedXmlEle("VerifyProcInst");
				GXmlElement.CountChildren(xml);
				return xml;
			}
		}



		/// <summary>
		/// ProcessInstructions(true) re-arms the flag; after a miss, reads with init false skip the
		/// search.
		/// </summary>
		public GXmlElement ProcInstXml
		{
			get
			{
				GXmlElement xml = null;

				if (_ProcInstFound)
				{
					GXmlElement xmlt = DsgData.GXmlEle;
					if (xmlt != null) xml = xmlt.FindNamedXmlEle("ProcInst");
					_ProcInstFound = (GXmlElement.CountChildren(xml) > 0 );
				}
				return xml;
			}
		}



		/// <summary>
		/// ProcessExitInstructions sets the flag before reading and clears it after, so this only
		/// searches during that call.
		/// </summary>
		public GXmlElement ExitProcInstXml
		{
			get
			{
				GXmlElement xml = null;

				if (_ExitProcInstFound)
				{
					GXmlElement xmlt = DsgData.GXmlEle;
					if (xmlt != null) xml = xmlt.FindNamedXmlEle("ExitProcInst");
					_ExitProcInstFound = (GXmlElement.CountChildren(xml) > 0 );
				}
				return xml;
			}
		}



		//-------------------------
		// protected method

		//---------------------
		protected virtual void LoadBoundData(GXmlDsgData data)
		{
			Control ctrl = data.BaseCtrl;
			IBindable bctrl = ctrl as IBindable;
			if (bctrl != null)
			{ if (bctrl.Bound) bctrl.LoadBoundData(); }

			uint	n, nt = data.DataCount;
			for (n = 1; n <= nt; n++)
			{
				GXmlDsgData datac = data[n];
				LoadBoundData(datac);
			}
		}

		//------------------------
		public override void LoadBoundData()
		{
			// Dirty state is cleared before every bound control in the tree reloads from the root
			// down.
			SetDirty(false);
			LoadBoundData(DsgData);
		}

		//--------------------------
		// public method
		//--------------------------
		public override bool HandleButtonAction (
			GXmlBindInfo		bi,
			GMenuItemActionInfo	ai)
		{
			bool	done = false;

			// Null bind info means nothing is handled and false is returned.
			if (bi != null)
			{
				GXmlElement	xml = bi.GXmlEle;
				done = HandleXmlButtonAction(xml, ai);
			}
			return done;
		}

		//------------------------
		public void ClearDialogObjects()
		{
			// Import/export variables are cleared together with the object list.
			ClearImExportVars();
			_DialogObjects.Clear();
		}

		//------------------------
		public void AddDialogObject(GQDscData obj)
		{
			_DialogObjsValid = true;
			_DialogObjects.Add(obj);
		}

		//------------------------
		public void ReloadFirstObjectData()
		{
			// Loads the first object, then flags a reload so the next processed tick takes the
			// reload path rather than saving control values over it.
			FirstDialogObject.Load();
			ReloadDataAndUpdate();
		}

		//---------------------
		void AttachBindData(GXmlDsgData data)
		{
			// Per node: sets a tooltip from the ToolTipText language string, clears a bound
			// control unless it has focus, then binds it to the dialog object its ObjIndex
			// selects, and recurses into children.
			Control	       ctrl = data.BaseCtrl;
			GXmlElement	xml = data.GXmlEle;

			if (xml != null)
			{
				xml = xml.FindNamedXmlEle("ToolTipText");
				if (xml != null)
				{
					string	ss = xml.ParseLanStr();
					if ((ss != null) && (ss.Length > 0))
					{
						TabPageToolTip.SetToolTip(ctrl, ss);
					}
				}
			}

			IBindable iwn = ctrl as IBindable;
			GXmlElement xmle;
			if (iwn != null)
			{
				if (iwn.Bound && (!ctrl.Focused))
				{ iwn.ClearControlData();}

				GXmlBindInfo bi = iwn.BindInfo;

				if (bi != null)
				{
					GQDscData wnd;
					wnd = null; int j, cnt;
					// ObjIndex below 1 is raised to 1; an index past the count leaves DscObj null,
					// e.g. ObjIndex 0 with two objects gives object 1, ObjIndex 3 gives null.
					if ((j = bi.ObjIndex) < 1) j = 1;
					cnt = (int)DialogObjCount;
					if (1 <= j && j <= cnt)
					{ wnd = this[((uint)j)]; }

					iwn.DscObj = wnd;

					xmle = bi.SetDscAndPosition();
					iwn.UseBindInfo(xmle);
				}
			}

			uint	n, nt = data.DataCount;
			for (n = 1; n <= nt; n++)
			{
				GXmlDsgData datac = data[n];
				AttachBindData(datac);
			}
		}

		//--------------------
		public void AttachBindData()
		{ AttachBindData(DsgData); }

		//---------------------
		public void InitializeBoundData()
		{
			// Order: init instructions, then instructions with init true (which re-arms the
			// section lookup), then load; focus then moves forward through tab stops, wrapping, if
			// the page held focus.
			bool isTheFocusPage = IsTheFocusPage;
			if (isTheFocusPage) Select();
			ProcessInitInstructions();
			ProcessInstructions(true);
			LoadBoundData();
			if (isTheFocusPage) SelectNextControl(this, true, true, true, true);
		}



		//-----------------------------
		private uint ExpoDataToDBs(GXmlDsgData data)
		{

			// Returns how many controls in the subtree have an XpoName and were exported, e.g. an
			// unnamed root with two named children gives 2; zero lets callers skip running
			// instructions.
			GSys.GSysString  xpo;
			Control          ctrl = data.BaseCtrl;
			uint             n;
			uint             k, nt = data.DataCount;

			IBindable  bnd = ctrl as IBindable;
			if (bnd != null)
			{
				xpo = bnd.XpoName;
				if (xpo != null)
				{
					ExportToDBs(xpo.Value, ctrl, bnd);
					n = 1;
				}
				else n = 0;
			}
			else n = 0;

			for (k = 1; k <= nt; k++)
			{
				GXmlDsgData datac = data[k];
				n += ExpoDataToDBs(datac);
			}

			return n;
		}
		//------------------------
		public uint ExpoDataToDBs()
		{
			return ExpoDataToDBs(DsgData);
		}


		//------------------------
		private void ImpoDataFromDBs(GXmlDsgData data)
		{

			// Mirror of ExpoDataToDBs: imports into every control in the subtree that has an
			// XpoName, without counting.
			GSys.GSysString  xpo;
			uint	k, nt = data.DataCount;

			Control	   ctrl = data.BaseCtrl;
			IBindable  bnd = ctrl as IBindable;
			if (bnd != null)
			{
				xpo = bnd.XpoName;
				if (xpo != null) ImportFromDBs(xpo.Value, ctrl, bnd);
			}

			for (k = 1; k <= nt; k++)
			{
				GXmlDsgData datac = data[k];
				ImpoDataFromDBs(datac);
			}

			return;
		}

		//-----------------------
		public void ImpoDataFromDBs()
		{
			ImpoDataFromDBs(DsgData);
			return;
		}
		//------------------------
		public bool ProcessInitInstructions()
		{
			// Runs only when the InitialProcInst section has children and the page is enabled; the
			// init variables are cleared both before and after, and the result is always false.
			_InitProcInstFound = true;
			GXmlElement	iproc = InitProcInstXml;

			if ((iproc != null) && Enabled)
			{
				ClearInitImExportVars();
				ExpoDataToDBs();
				ExecuteInstructions(iproc);
				ImpoDataFromDBs();
				_InitProcInstFound = false;
			}

			ClearInitImExportVars();
			return false;
		}


		//------------------------
		public bool ProcessInstructions(bool init)
		{
			// Instructions run only if the page is enabled, _ProcInstEnabled is set and at least
			// one control exported; the return tells whether they ran.
			if (init) _ProcInstFound = true;
			bool changed = false;
			GXmlElement	iproc = ProcInstXml;
			if (iproc != null)
			{
				if (Enabled && _ProcInstEnabled)
				{
					changed = (ExpoDataToDBs() != 0);
					if (changed)
					{
						ExecuteInstructions(iproc);
						ImpoDataFromDBs();
					}
				}
			}
			else { _ProcInstFound = false; }
			return changed;
		}



		//------------------------
		public bool ProcessExitInstructions()
		{
			// Unlike ProcessInstructions, this does not check _ProcInstEnabled.
			_ExitProcInstFound = true;
			bool changed = false;
			GXmlElement	iproc = ExitProcInstXml;

			if ((iproc != null) && Enabled)
			{
				changed = (ExpoDataToDBs() != 0);
				if (changed)
				{
					ExecuteInstructions(iproc);
					ImpoDataFromDBs();
				}
			}
			_ExitProcInstFound = false;
			return changed;
		}



		//----------------------------
		public void ReloadData()
		{ _ReloadData = true; }

		//----------------------
		public void ReloadDataAndUpdate()
		{ ReloadData(); MustUpdate(); }

		//----------------------
		public GQDscData NthDialogObject(uint n)
		{
			// An n greater than the object count yields null.
			GQDscData xwn = null;

			if (n <= _DialogObjects.Count)
				xwn = _DialogObjects[(int)n - 1] as GQDscData;

			return xwn;
		}

		//----------------------
		public string FindNamedControlText(string dsgnam)
		{
			// Returns an empty string when no control has that design name.
			Control	ctrl = FindNamedControl(dsgnam);
			return (ctrl == null) ? "" : ctrl.Text;
		}

		//-----------------------
		public void SetNamedControlValue(string dsgnam,
						string s, float val)
		{
			// Does nothing when the control is missing or not IBindable; s is passed for both
			// string arguments.
			IBindable	iwn;

			if ((iwn = FindNamedControl(dsgnam) as IBindable)
					!= null)
			{
				iwn.SetValue(val, s, s);
			}
		}


		//--------------------------
		public void UseDialogInfo (string s)
		{
			// Invoke blocks the calling thread until ExecUseDialogInfo has run on the control's
			// thread.
			if (InvokeRequired)
			{
				object[] objs = new object[]{s};
				this.Invoke(new SimpleStringDlg(ExecUseDialogInfo),
				    objs);
			}
			else ExecUseDialogInfo(s);
		}


		//----------------------
		void SaveBoundData(GXmlDsgData data)
		{
			// Only bound controls that are both enabled and visible save, but children are still
			// visited when their parent is skipped.
			Control	ctrl = data.BaseCtrl;
			IBindable bctrl = ctrl as IBindable;
			if ((bctrl != null) && bctrl.Bound &&
				ctrl.Enabled && ctrl.Visible)
			{ bctrl.SaveBoundData(); }

			uint	n, nt = data.DataCount;
			for (n = 1; n <= nt; n++)
			{
				GXmlDsgData datac = data[n];
				SaveBoundData(datac);
			}
		}

		//------------------------
		public void SaveBoundData()
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(ExecSaveBoundData),
					 null);
			}
			else ExecSaveBoundData();
		}


		//---------------
		public void InitDialog()
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(ExecInitDialog),
					 null);
			}
			else ExecInitDialog();
		}

		//----------------------
		protected override void OnMouseDown(MouseEventArgs ea)
		{
			FocusInOnPage();
			base.OnMouseDown(ea);
		}

		//------------------------
		protected override void OnLeave(EventArgs ea)
		{
			// Leaving the page marks it dirty and saves; ExecSaveBoundData clears the dirty state
			// again unless the page is ReadOnly.
			SetDirty(true);
			SaveBoundData();
			base.OnLeave(ea);
		}

		//--------------------
		protected override void OnClick(EventArgs ea)
		{
			// Passes init false, so a section found missing earlier is not searched again.
			SetDirty(true);
			ProcessInstructions(false);
			base.OnClick(ea);
		}

		//-----------------------
		// new style
		//------------------------
		protected override void ExecMakeFocusPage()
		{
			// Focus and user input both re-enable instruction processing.
			_ProcInstEnabled = true;
			base.ExecMakeFocusPage();
		}

		//----------------------
		protected override void ExecEnableUserInput()
		{
			_ProcInstEnabled = true;
			// The update timer that OnBeforeResume stopped runs again while the page waits.
			_WFTimer.Start();
			base.ExecEnableUserInput();
		}

		//------------------
		protected override void OnBeforeResume()
		{
			// No update ticks arrive between here and the restart in ExecEnableUserInput.
			_WFTimer.Stop();
		}



		//-------------------------
		protected virtual bool ExecUpdateDialog(object s, EventArgs ea)
		{
			// Virtual hook for each enabled timer tick; derived pages can replace the update.
			return ForceUpdateDialog();
		}

		//-------------------------
		protected bool ForceUpdateDialog()
		{
			// Works only after the update count has settled: if _UpdCount is 3 and _TickCount 0,
			// this tick records 3; if the next tick still sees 3, it processes and resets both to
			// 0; returns whether it processed.
			int n;
			bool updated = false;

			if (_DoUpdateCounting)
			{
				n = _UpdCount;

				if (n > 0)
				{
					if (n > _TickCount) _TickCount = n;
					else if (DialogObjsValid)
					{
						// Reload path loads, runs instructions, then loads again so imported
						// values show; the save path instead saves user values before the
						// instructions run.
						if (_ReloadData)
						{
							LoadBoundData(DsgData);
							ProcessInstructions(false);
							LoadBoundData(DsgData);
							_UpdCount = 0; _ReloadData = false;
							_TickCount = 0;
							updated = true;
						}
						else
						{
							SaveBoundData();
							ProcessInstructions(false);
							LoadBoundData(DsgData);
							_UpdCount = 0;
							_TickCount = 0;
							updated = true;
						}
					}
				}
			}

			return updated;
		}


		//---------------
		protected void ExecInitDialog()
		{
			// Current values are saved before the page is reinitialized from its instructions and
			// bound data.
			SaveBoundData();
			InitializeBoundData();
		}

		//-------------------------
		protected void UseSameDialog(GQDscData obj)
		{
			// Appends the object to the existing list rather than replacing it, then rebinds,
			// loads and initializes.
			this.MakeTopPage();
			AddDialogObject(obj);
			AttachBindData();
			LoadBoundData();
			InitializeBoundData();
		}

		//--------------------
		unsafe void InitInst() {
			_DialogObjects = new GArrayList();
			_DialogObjsValid = true;

			_InitProcInstFound =
			_ProcInstFound = false;
			_ExitProcInstFound = false;

			_ProcInstEnabled = true;

			// If ConstructKQName throws, the block is freed and the exception continues; a null
			// allocation leaves the name null.
			KQName* mem = (KQName*)Module1.@new(100);
			KQName* nam;
			bool ok = false;
			try {
				if (mem != null) {
					nam = Module1.ConstructKQName(mem, 1);
				} else {
					nam = null;
				}
				ok = true;
			} finally {
				if (!ok) Module1.delete((void*)mem);
			}
			_CurrentDialogName = nam;

			_ReloadData = false;
			_TickCount = 0;
			_DoUpdateCounting = true;
			// A Windows Forms timer raises Tick on the thread that pumps its messages, so
			// UpdateDialog runs there alongside other UI handlers.
			_WFTimer = new System.Windows.Forms.Timer();
			_WFTimer.Interval = 500;
			_WFTimer.Tick += new EventHandler(UpdateDialog);
			_WFTimer.Start();
		}
		#endregion Public


		#region Private
		//--------------------------------
		private void ExecSaveBoundData()
		{
			// ReadOnly pages neither save nor clear their dirty state.
			if (!ReadOnly)
			{
				SaveBoundData(DsgData);
				SetDirty(false);
			}
		}

		//---------------------
		unsafe void CheckDirty(GXmlDsgData data, bool  *dirty)
		{
			// Stops at the first dirty control; only controls whose ObjIndex, raised to at least
			// 1, is within the object count are checked, and the flag is shared through the
			// pointer across recursion.
			if (!*dirty)
			{
				Control	   ctrl = data.BaseCtrl;
				IBindable iwn = ctrl as IBindable;
				if (iwn != null)
				{
					GXmlBindInfo bi = iwn.BindInfo;

					if (bi != null)
					{
						int j;
						if ((j = bi.ObjIndex) < 1) j = 1;
						if (j <= DialogObjCount)
						{
							*dirty = iwn.Dirty;
						}
					}
				}

				uint	   n, nt = data.DataCount;
				if (!*dirty)
				{
					for (n = 1; n <= nt; n++)
					{
						GXmlDsgData datac = data[n];
						CheckDirty(datac, dirty);
						if (*dirty) break;
					}
				}
			}

			return;
		}

		//---------------------
		private void ExecUseDialogInfo (string xmls)
		{
			// The page is enabled first; BindInfo is only replaced when a DialogInfo element is
			// found, but AttachBindInfo is called even when it is null.
			Enabled = true;
			GXmlElement	xmldi = GXmlElement.TopKwdFromString(xmls, "DialogInfo");

			if (xmldi != null)
				BindInfo = new GXmlBindInfo(xmldi, DsgData);

			DsgData.AttachBindInfo(xmldi);
			AttachBindData();
		}


		//-------------------------
		void UpdateDialog(object s, EventArgs ea)
		{
			// Disabled pages skip the timer-driven update.
			if (Enabled) ExecUpdateDialog(s, ea);
		}



		//------------------------
		bool HandleExecute(GXmlElement inxml)
		{
			// Returns true only when an element to execute is found; after import it flags a
			// reload so the next processed tick reloads instead of saving.
			bool done = false;

			if (inxml != null)
			{
				GXmlElement	xml = inxml.FindToExecuteXmlEle();

				if (xml != null)
				{
					done = true;

					ExpoDataToDBs();
					ExecuteInstructions(xml);
					ImpoDataFromDBs();
					ReloadData();
					MustUpdate();
				}
			}

			return done;
		}
		#endregion Private


		#region Dispose
		//-----------------
		protected override void Dispose(bool fflag)
		{
			// The disposing path runs the full ExecDispose; the other path only ExecLocalDispose;
			// the base is disposed on both paths, even if cleanup throws.
			if (fflag)
			{
				try { ExecDispose(); }
				finally { base.Dispose(true); }
			}
			else
			{
				try { ExecLocalDispose(); }
				finally { base.Dispose(false); }
			}
		}
		#endregion Dispose
	}
	#region New code

	public partial class GQBugReportPage : GQDialogPage
	{
		public enum BugReportAction
		{
			None = 0,
			EditComment = 1,
			AttachFile = 2,
			SendMail = 3,
			EnterQuindos = 4
		}

		/// <summary>
		/// Converted to a native KString by CommandToExecute.
		/// </summary>
		string _ToExecute;
		BugReportAction _TerminatingAction;

		#region Constructor
		public GQBugReportPage(string xmls) 
			: base(xmls)
		{
			bool ok = false;
			try
			{ InitInst(); ok = true; }
			finally
			{ if (!ok) base.Dispose(true); }
		}
		#endregion Constructor

		#region Public
		public string ToExecute
		{
			get { return _ToExecute; }
			set { _ToExecute = value; }

		}

		public BugReportAction TerminatingAction
		{
			get	{ return _TerminatingAction; }
			set { _TerminatingAction = value; }
		}

		/// <summary>
		/// Calls WaitForResume, then HandleDialogExit, then hides the page; returns this so the
		/// call can be chained.
		/// </summary>
		public GQBugReportPage WaitForContinue()
		{
			WaitForResume();
			HandleDialogExit();
			HidePage();
			return this;
		}

		/// <summary>
		/// True when GToKString returns nonzero.
		/// </summary>
		unsafe public bool CommandToExecute(KString* ks)
		{ return (Module1.GToKString(ToExecute, ks) != 0 ? true : false); }

		#endregion Public

		#region Private
		//--------------------
		void InitInst() {}
		#endregion Private
	}

	public partial class GQStartPage : GQDialogPage
	{
		/// <summary>
		/// Static, so only the first start page constructed seeds GlobalPwdProtEnabled from
		/// GlobPwdLocked; later pages keep the current value.
		/// </summary>
		static bool GlobalPwdProtInit = true;
		static bool _GlobalPwdProtEnabled = true;
		/// <summary>
		/// Static and shared by all start pages: set by EnterPage and reset by each InitInst.
		/// </summary>
		static bool _PwdError = false;
		public enum StartAction
		{
			None = 0,
			ClearAll = 1,
			CncInit = 2,
			Continue = 3,
			Run = 4,
			ExitQuindos = 5,
			EnterQuindos = 6,
			CreLocPwd = 7,
			EnaLocPwd = 8,
			DelLocPwd = 9,
			CreGblPwd = 10,
			EnaGblPwd = 11,
			AutZer = 12,
			SetActiveTool = 13,
			ChangeTool = 14,
			CheckRotTbl = 15
		}

		/// <summary>
		/// True after construction; VerifyPasswords clears it, so later calls do nothing unless
		/// force is true.
		/// </summary>
		bool _VerifyPwds;
		string _ToExecute;
		StartAction _TerminatingAction;
		static GXmlEnumProps _Props;

		#region Constructor
		//--------------------
		public GQStartPage(string xmls) 
			: base(xmls)
		{
			bool ok = false;
			try
			{ InitInst(); ok = true; }
			finally
			{ if (!ok) base.Dispose(true); }
		}
		#endregion Constructor

		#region Public
		public static bool GlobalPwdProtEnabled
		{
			get { return _GlobalPwdProtEnabled; }
			set { _GlobalPwdProtEnabled = value; }
		}

		public static bool PwdError
		{
			get { return _PwdError; }
			set { _PwdError = value; }
		}

		public bool VerifyPwds
		{
			get { return _VerifyPwds; }
			set { _VerifyPwds = value; }
		}

		public string ToExecute
		{
			get { return _ToExecute; }
			set { _ToExecute = value; }

		}

		public StartAction TerminatingAction
		{
			get	{ return _TerminatingAction; }
			set { _TerminatingAction = value; }
		}
		public GQStartPage WaitForContinue()
		{
			WaitForResume();
			HandleDialogExit();
			HidePage();
			return this;
		}

		unsafe public bool CommandToExecute(KString* ks)
		{ return (Module1.GToKString(ToExecute, ks) != 0 ? true : false); }

		/// <summary>
		/// The flag del, which shows the first named control, follows four cases: first query and
		/// locked gives nopwdmode or GlobPwdOk; first query only gives GlobPwdOk; locked only gives
		/// nopwdmode; neither gives true.
		/// </summary>
		unsafe public void VerifyPasswords(bool force)
		{
			if (_VerifyPwds || force)
			{
				_VerifyPwds = false;
				bool quindosPrg = Module1.QuindosPrg(Module1.QSecurity());
				bool globpwdok = Module1.GlobPwdOk(Module1.QSecurity());
				bool globpwdlkd = Module1.GlobPwdLocked(Module1.QSecurity());
				bool nopwdmode = !GlobalPwdProtEnabled;

				bool del;
				if (quindosPrg)
				{
					if (globpwdlkd)
						del = nopwdmode || globpwdok;
					else
						del = globpwdok;
				}
				else if (globpwdlkd)
					del = nopwdmode;
				else
					del = true;

				Control ctrl = FindNamedControl("EnterQuindos");
				if (ctrl != null)
					ctrl.Visible = del;

				ctrl = FindNamedControl("CreLocPwd");
				if (ctrl != null)
				{
					if (quindosPrg)
						ctrl.BackColor = Color.LimeGreen;
					else
						ctrl.BackColor = SystemColors.Control;
				}

				// Shown only for the first query; LimeGreen when GlobPwdOk, Yellow otherwise.
				ctrl = FindNamedControl("EnaLocPwd");
				if (ctrl != null)
				{
					ctrl.Visible = quindosPrg;
					if (quindosPrg)
					{
						if (globpwdok)
							ctrl.BackColor = Color.LimeGreen;
						else
							ctrl.BackColor = Color.Yellow;
					}
				}

				ctrl = FindNamedControl("DelLocPwd");
				if (ctrl != null) ctrl.Visible = quindosPrg;

				ctrl = FindNamedControl("CreGblPwd");
				if (ctrl != null)
				{
					if (globpwdlkd)
						ctrl.BackColor = Color.LimeGreen;
					else
						ctrl.BackColor = SystemColors.Control;
				}

				// Shown only when locked; LimeGreen when protection is disabled, Yellow otherwise.
				ctrl = FindNamedControl("EnaGblPwd");
				if (ctrl != null)
				{
					ctrl.Visible = globpwdlkd;
					if (globpwdlkd)
						if (nopwdmode)
							ctrl.BackColor = Color.LimeGreen;
						else
							ctrl.BackColor = Color.Yellow;
				}

				ctrl = FindNamedControl("DelGblPwd");
				if (ctrl != null) ctrl.Visible = globpwdlkd;

				// ChangeTool is hidden while the DME tool list is empty.
				KQDMEXeEng * eng = Module1.DME();
				bool cutok = (eng->DMEToolList.IsEmpty());
				ctrl = FindNamedControl("ChangeTool");
				if (ctrl != null) ctrl.Visible = !cutok;
			}
		}

		/// <summary>
		/// Colors are LimeGreen or Yellow: AutZer by bit 0 of SysStat, SetActiveTool by whether the
		/// tool list has entries; the rotary box shows per bit 39 of CurMchConfig, and only then is
		/// RotaryTableOk colored from CheckResult.
		/// </summary>
		unsafe public void VerifyCmmStatus()
		{
			Control ctrl = FindNamedControl("AutZer");
			if (ctrl != null)
			{
				if (Module1.GetBit(GKGlb.SysStat, 0))
					ctrl.BackColor = Color.LimeGreen;
				else
					ctrl.BackColor = Color.Yellow;

			}

			ctrl = FindNamedControl("SetActiveTool");
			if (ctrl != null)
			{
				KQDMEXeEng* eng = Module1.DME();
				if (eng->DMEToolList.IsEmpty())
					ctrl.BackColor = Color.Yellow;
				else
					ctrl.BackColor = Color.LimeGreen;
			}

			ctrl = FindNamedControl("RotaryTableOkBox");
			if (ctrl != null)
			{
				bool visible = Module1.GetBit(GKGlb.CurMchConfig, 39);
				ctrl.Visible = visible;
				if (visible)
				{
					ctrl = FindNamedControl("RotaryTableOk");
					if (ctrl != null)
					{
						if (GKGlb.CheckResult.IsOk)
							ctrl.BackColor = Color.LimeGreen;
						else
							ctrl.BackColor = Color.Yellow;

					}
				}
			}
		}

		/// <summary>
		/// Same four cases as VerifyPasswords, so PwdError always equals the negation of del there;
		/// e.g. locked without the first query and protection enabled gives true.
		/// </summary>
		unsafe public static bool EnterPage()
		{
			bool quindosPrg = Module1.QuindosPrg(Module1.QSecurity());
			bool globpwdok = Module1.GlobPwdOk(Module1.QSecurity());
			bool globpwdlkd = Module1.GlobPwdLocked(Module1.QSecurity());
			bool nopwdmode = !GlobalPwdProtEnabled;

			PwdError = true;
			if (quindosPrg)
			{
				if (globpwdok)
					PwdError = false;
				else if (globpwdlkd)
					if (nopwdmode)
						PwdError = false;
			}
			else if (globpwdlkd)
				PwdError = !nopwdmode;
			else
				PwdError = false;

			return PwdError;
		}
		#endregion Public
		//--------------------
		unsafe void InitInst()
		{
			// Resets the shared PwdError for every start page, not just this one.
			_VerifyPwds = true;
			PwdError = false;
			if (GlobalPwdProtInit)
			{
				GlobalPwdProtInit = false;
				GlobalPwdProtEnabled = Module1.GlobPwdLocked(Module1.QSecurity());
			}
		}
	} // class GQStartPage
	#endregion New code
}
