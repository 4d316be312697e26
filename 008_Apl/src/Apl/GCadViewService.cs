/*
 * Manages the CAD view tabs of the main window. It creates, copies, looks up and removes view
 * boxes, and it tracks a measurement view and a preferred view. It also saves and loads view
 * profiles, models and model sets as XML in the database. Many public methods check
 * InvokeRequired: they either call their Exec counterpart directly or marshal it to the UI thread
 * through Control.Invoke, with the arguments packed into an object array, and unbox the result
 * with as. Lookups find view boxes by page id, which they compute from the view name's hash code.
 * The open view boxes are kept in _views, and that list is written to the database under
 * DBN_OPEN_VIEWS when InitFromDB first runs and whenever a view box is removed.
 */
namespace Apl
{
	using System;
	using System.Xml;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections;
	using System.Runtime.CompilerServices;
	using GSys;
	using GDef;
	using GCad;
	
	
	public unsafe partial class GCadViewService
	{
		/// <summary>
		/// Measurement view created by ExecAddNptViewBox under the name "MeasNPTView". It is the
		/// fallback whenever the preferred view is unset or no longer found.
		/// </summary>
		private GQViewBox _NPtViewPage;
		
		/// <summary>
		/// Preferred view chosen by callers. It is read through NPtViewToUse, which checks that it
		/// still exists before using it.
		/// </summary>
		private GQViewBox _NPtViewToUse;
		
		/// <summary>
		/// Default database key used by the model set load and save methods when they get a null
		/// name.
		/// </summary>
		private static GSysString DBN_DEF_MODEL_SET = new GSysString("XML:Cad$DefModelSet");
		
		/// <summary>
		/// Database key under which the list in _views is stored.
		/// </summary>
		private static GSysString DBN_OPEN_VIEWS = new GSysString("XML:Cad$OpenViews");

		/// <summary>
		/// Also published through GCadStatic.CadEvntDispatcher in the constructor, so both
		/// references share one instance.
		/// </summary>
		private GCadEventDispatcher _CadEvntDispatcher;
		
		private GMainWindow _MainWnd;
		
		/// <summary>
		/// When true, OnCadDocLoad drops loaded documents instead of opening a view for them.
		/// </summary>
		private bool _ignoreNewDocs;
		
		/// <summary>
		/// Guard that lets InitFromDB do its work only once.
		/// </summary>
		private bool _initialized;
		
		/// <summary>
		/// Open view boxes in the order they were added. ActiveModelName treats the last entry as
		/// the most recent view.
		/// </summary>
		private IList _views;
		
		private GQViewerPage _cadDialogPage;
		
		/// <summary>
		/// Each new service replaces the static dispatcher with its own, so code reading GCadStatic
		/// after construction sees this instance's dispatcher.
		/// </summary>
		public GCadViewService(GMainWindow main)
		{
			this._MainWnd = main;
			this._views = new ArrayList();
			GCadEventDispatcher ged = new GCadEventDispatcher();
			this._CadEvntDispatcher = ged;
			GCadStatic.CadEvntDispatcher = ged;
		}
		
		public GCadEventDispatcher CadEvntDispatcher
		{
			get
			{
				return this._CadEvntDispatcher;
			}
		}
		
		/// <summary>
		/// Forwards a static setting of the point edit page. It does not depend on this instance's
		/// state.
		/// </summary>
		public virtual bool NPtViewToUseEnabled
		{
			get
			{
				return GQEditNPtPage.NPtViewToUseEnabled;
			}
		}
		
		/// <summary>
		/// With a name, this is a plain lookup by name. Without one, it tries three sources in
		/// turn: the selected tab of the left window if that tab is a view box, then the view named
		/// by ActiveModelName, then whichever of the preferred and measurement views has a PageId
		/// equal to that name's hash. The last step can find those two views even when the name
		/// lookup returns nothing for them.
		/// </summary>
		public GQViewBox get_CadViewBox(string name)
		{
			GQViewBox view;
			if (name != null && name.Length > 0)
			{
				view = this[name];
			}
			else
			{
				view = (((GSysTabControl) this._MainWnd.LeftW.TabControl).SelectedPage
						as GQViewBox);
						
				if (view == null)
				{
					string nnm = this.ActiveModelName;
					view = this[nnm];
					
					if (view == null && nnm != null)
					{
						int nnmId = nnm.GetHashCode();
						GQViewBox n2 = this._NPtViewToUse;
						
						if (n2 != null && n2.PageId == nnmId)
						{
							view = this._NPtViewToUse;
						}
						else
						{
							GQViewBox cv = this._NPtViewPage;
							
							if (cv != null && cv.PageId == nnmId)
							{
								view = this._NPtViewPage;
							}
						}
					}
				}
			}
			return view;
		}
		
		/// <summary>
		/// Returns null for a null or empty name, and also when the found page is not a GQViewBox.
		/// Otherwise the page id searched for is name.GetHashCode(), so the name must be the one
		/// whose hash the page was registered under.
		/// </summary>
		[IndexerName("NamedCadViewBox")]
		public GQViewBox this[string name]
		{
			get
			{
				GQViewBox view = (GQViewBox)null;
				if (name != null && name.Length > 0)
				{
					int pId = name.GetHashCode();
					view = (((GSysMainWindow) this._MainWnd).FindTabPage(pId)
					as GQViewBox);
				}
				return view;
			}
		}
		
		public GQViewerPage CadDialogPage
		{
			get
			{
				return this._cadDialogPage;
			}
			set
			{
				this._cadDialogPage = value;
			}
		}
		
		/// <summary>
		/// Priority is the preferred view's text, then the last entry in _views, then the
		/// measurement view's text. It is null when none of them exists.
		/// </summary>
		public virtual string ActiveModelName
		{
			get
			{
				string modelNam = ((string) null);
				
				int nv = ((this._views != null ? this._views.Count : 0));
				GQViewBox vb = this._NPtViewToUse;
				
				if (vb != null)
				{
					modelNam = vb.Text;
				}
				else if (nv > 0)
				{
					GQViewBox qv = (this._views[nv - 1] as GQViewBox);
					modelNam = qv.Text;
				}
				else
				{
					GQViewBox cv = this._NPtViewPage;
					if (cv != null)
					{
						modelNam = cv.Text;
					}
				}				
				return modelNam;
			}
		}
		
		/// <summary>
		/// The getter returns the stored preferred view only while the main window still finds a
		/// control with its PageId; otherwise it returns _NPtViewPage. The setter stores any value
		/// without checking it.
		/// </summary>
		public GQViewBox NPtViewToUse
		{
			get
			{
				GQViewBox syb = (GQViewBox) null;
				GQViewBox nnt = this._NPtViewToUse;
				if (nnt != null)
				{
					GQViewBox n;
					if (this._MainWnd.ControlFound(nnt.PageId))
					{
						n = this._NPtViewToUse;
					}
					else
					{
						n = (GQViewBox) null;
					}
					syb = n;
				}
				if (syb == null)
				{
					syb = this._NPtViewPage;
				}
				return syb;
			}
			set
			{
				this._NPtViewToUse = value;
			}
		}
		
		/// <summary>
		/// The document pointer cannot go into an object array, so it is wrapped in an IntPtr for
		/// both the direct call and the marshalled one.
		/// </summary>
		public unsafe GQViewBox AddViewBox(string label, OCAS.KOCXDEDoc* doc, 
			ContainerIndex idx, bool meas)
		{
			object obj;
			if (this._MainWnd.InvokeRequired)
			{
				object[] args = new object[4];
				args[0] = label;
				args[1] = new IntPtr((void*) doc);
				args[2] = idx;
				args[3] = meas;
				// The args array must match the delegate's parameters in count and order. The bool
				// travels boxed and lands in the delegate's ValueType parameter.
				obj = this._MainWnd.Invoke(new AddViewBoxDlg2(this.ExecAddViewBox2), args);
			}
			else
			{
				obj = this.ExecAddViewBox2(label, new IntPtr((void*) doc), idx, meas);
			}
			// The as cast turns any result that is not a GQViewBox into null.
			return obj as GQViewBox;
		}
		
		public GQViewBox AddViewBox(string label, string fileName, ContainerIndex idx, bool meas)
		{
			object obj;
			if (this._MainWnd.InvokeRequired)
			{
				object[] args = new object[4];
				args[0] = label;
				args[1] = fileName;
				args[2] = idx;
				args[3] = meas;
				obj = this._MainWnd.Invoke(new AddViewBoxDlg(this.ExecAddViewBox), args);
			}
			else
			{
				obj = this.ExecAddViewBox(label, fileName, idx, meas);
			}
			return obj as GQViewBox;
		}
		
		/// <summary>
		/// Creates the measurement view on the UI thread. The result is whatever _NPtViewPage holds
		/// afterwards.
		/// </summary>
		public GQViewBox AddNptViewBox(ContainerIndex idx)
		{
			object obj;
			if (this._MainWnd.InvokeRequired)
			{
				object[] args = new object[1];
				args[0] = idx;
				obj = this._MainWnd.Invoke(new NptViewBoxDlg(this.ExecAddNptViewBox), args);
			}
			else
			{
				obj = this.ExecAddNptViewBox(idx);
			}
			return obj as GQViewBox;
		}
		
		/// <summary>
		/// Uses the layout delegate type because both methods share the same parameter list. The
		/// RectangleF values are boxed into its object parameters.
		/// </summary>
		public GQLegendViewBox AddLegendViewBox(string label, string viewName, ContainerIndex idx,RectangleF psz, RectangleF bnds )
		{
			object obj;
			if (this._MainWnd.InvokeRequired)
			{
				object[] args = new object[5];
				args[0] = label;
				args[1] = viewName;
				args[2] = idx;
				args[3] = psz;
				args[4] = bnds;
				obj = this._MainWnd.Invoke(new AddLayoutViewBoxDlg(this.ExecAddLegendViewBox), args);
			}
			else
			{
				obj = this.ExecAddLegendViewBox(label, viewName, idx, psz, bnds);
			}
			return obj as GQLegendViewBox;
		}
		
		public GQLayoutViewBox AddLayoutViewBox(string label, string viewName, ContainerIndex idx, 
			RectangleF psz, RectangleF bnds)
		{
			object obj;
			if (this._MainWnd.InvokeRequired)
			{
				object[] args = new object[5];
				args[0] = label;
				args[1] = viewName;
				args[2] = idx;
				args[3] = psz;
				args[4] = bnds;
				obj = this._MainWnd.Invoke(new AddLayoutViewBoxDlg(this.ExecAddLayoutViewBox), args);
			}
			else
			{
				obj = this.ExecAddLayoutViewBox(label, viewName, idx, psz, bnds);
			}
			return obj as GQLayoutViewBox;
		}
		
		public OcMultipleTreeView AddCadTreeViewsPage(string label, ContainerIndex i)
		{
			object obj;
			if (this._MainWnd.InvokeRequired)
			{
				object[] args = new object[2];
				args[0] = label;
				args[1] = i;
				obj = this._MainWnd.Invoke(new AddCadViewDlg(this.ExecAddCadTreeViewsPage), 
					args);
			}
			else
			{
				obj = this.ExecAddCadTreeViewsPage(label, i);
			}
			return obj as OcMultipleTreeView;
		}
		
		public GQViewerPage AddCadDialogPage(string label, ContainerIndex i)
		{
			object obj;
			if (this._MainWnd.InvokeRequired)
			{
				object[] args = new object[2];
				args[0] = label;
				args[1] = i;
				obj = this._MainWnd.Invoke(new AddCadViewDlg(this.ExecAddCadDialogPage), 
					args);
			}
			else
			{
				obj = this.ExecAddCadDialogPage(label, i);
			}
			return obj as GQViewerPage;
		}
		
		/// <summary>
		/// Builds a new box with the GQViewBox copy constructor and adds it under the source's tab
		/// text, with no editor viewer and the measurement flag false. Off the UI thread,
		/// ExecCopyViewBox does the same, and a null box is ignored on both paths.
		/// </summary>
		public void CopyViewBox(GQViewBox vbox, ContainerIndex i)
		{
			if (this._MainWnd.InvokeRequired)
			{
				object[] args = new object[2];
				args[0] = vbox;
				args[1] = i;
				this._MainWnd.Invoke(new ViewBoxDlg(this.ExecCopyViewBox), args);
			}
			else if (vbox != null)
			{
				GQViewBox vb = new GQViewBox(vbox);
				this.ExecAddViewBoxInt(vb, i, ((TabPage) vbox).Text, (GQEditViewer) null, 
					false);
			}
		}
		
		/// <summary>
		/// The fixed name "MeasNPTView" selects the measurement view directly, without a lookup by
		/// name. It is the same name ExecAddNptViewBox registers. Any other name, including null or
		/// empty, is resolved through get_CadViewBox.
		/// </summary>
		public int SaveProfile(string viewName, GSysString dbName)
		{
			GQViewBox vb;
			
			if (viewName.Equals("MeasNPTView"))
			{
				vb = this._NPtViewPage;
			}
			else
			{
				vb = this.get_CadViewBox(viewName);
			}
			return this.SaveProfile(vb, dbName);
		}
		
		/// <summary>
		/// Resolves the view box the same way SaveProfile does before loading the profile into it.
		/// </summary>
		public int LoadProfile(string viewName, GSysString dbName)
		{
			GQViewBox vb;
			
			if (viewName.Equals("MeasNPTView"))
			{
				vb = this._NPtViewPage;
			}
			else
			{
				vb = this.get_CadViewBox(viewName);
			}
			return this.LoadProfile(vb, dbName);
		}
		
		/// <summary>
		/// Returns null when the box is null or formatting throws, as ExecGetProfile does.
		/// </summary>
		public XmlDocument GetProfile(GQViewBox vbox)
		{
			object obj;
			if (this._MainWnd.InvokeRequired)
			{
				object[] args = new object[1];
				args[0] = vbox;
				obj = this._MainWnd.Invoke(
					new GetProfileDlg(this.ExecGetProfile), args);
			}
			else
			{
				obj = this.ExecGetProfile(vbox);
			}
			return obj as XmlDocument;
		}
		
		public void SetProfile(GQViewBox vbox, XmlDocument xdoc)
		{
			if (this._MainWnd.InvokeRequired)
			{
				object[] args = new object[2];
				args[0] = vbox;
				args[1] = xdoc;
				this._MainWnd.Invoke(new SetProfileDlg(this.ExecSetProfile), args);
			}
			else
			{
				this.ExecSetProfile(vbox, xdoc);
			}
		}
		
		public void CloseEmptyViews()
		{
			if (this._MainWnd.InvokeRequired)
			{
				this._MainWnd.Invoke(new MethodInvoker(this.ExecCloseEmptyViews));
			}
			else
			{
				this.ExecCloseEmptyViews();
			}
		}
		
		public void ClearViewsAndDocs(bool shutdown)
		{
			if (this._MainWnd.InvokeRequired)
			{
				object[] args = new object[1];
				args[0] = shutdown;
				this._MainWnd.Invoke(new SimpleBoolDlg(this.ExecClearViewsAndDocs), args);
			}
			else
			{
				this.ExecClearViewsAndDocs(shutdown);
			}
		}

		/// <summary>
		/// The trihedron pointer is wrapped in an IntPtr so it can pass through Invoke.
		/// </summary>
		public unsafe void UpdDMECsyTriHedron(KTriHedron* th)
		{
			if (this._MainWnd.InvokeRequired)
			{
				object[] args = new object[1];
				args[0] = new IntPtr((void*) th);
				this._MainWnd.Invoke(new SimpleIntPtrDlg(this.ExecUpdDMECsyTriHedron), args);
			}
			else
			{
				this.ExecUpdDMECsyTriHedron(new IntPtr((void*) th));
			}
		}
		
		/// <summary>
		/// Runs on the calling thread without marshalling. Returns false when no view box resolves
		/// for the label.
		/// </summary>
		public bool HasSelectedDocRefs(string label, bool def)
		{
			GQViewBox vb;
			bool shit = false;
			
			vb = this.get_CadViewBox(label);
			
			if (vb != null)
			{
				shit = vb.HasSelectedDocRefs(def);
			}
			return shit;
		}
		
		/// <summary>
		/// On the UI thread the group of the resolved view's viewer is unwound. A label that
		/// resolves to nothing does nothing.
		/// </summary>
		public void ClearSelectedDocRef(string label)
		{
			GQViewBox vb;
			if (this._MainWnd.InvokeRequired)
			{
				object[] args = new object[1];
				args[0] = label;
				this._MainWnd.Invoke(new SimpleStringDlg(this.ExecClearSelectedDocRef), args);
			}
			else
			{
				vb = this.get_CadViewBox(label);
				if (vb != null)
				{
					vb.Viewer.UnwindGroup();
				}
			}
		}
		
		/// <summary>
		/// Only the entry of _views that is the current preferred view gets unwound (see
		/// ExecUnwindGroup).
		/// </summary>
		public void UnwindGroup()
		{
			if (this._MainWnd.InvokeRequired)
			{
				this._MainWnd.Invoke(new MethodInvoker(this.ExecUnwindGroup));
			}
			else
			{
				this.ExecUnwindGroup();
			}
		}
		
		public void HideSimpleTool()
		{
			if (this._MainWnd.InvokeRequired)
			{
				this._MainWnd.Invoke(new MethodInvoker(this.ExecHideSimpleTool));
			}
			else
			{
				GQViewBox vb = this.NPtViewToUse;
				if (vb != null)
				{
					vb.HideSimpleTool();
				}
			}
		}
		
		/// <summary>
		/// The ActionId is passed as an int through Invoke and cast back in ExecActivateDialog.
		/// </summary>
		public void ActivateDialog(ActionId macid)
		{
			GQViewBox vb;
			if (this._MainWnd.InvokeRequired)
			{
				object[] args = new object[1];
				args[0] = (int) macid;
				this._MainWnd.Invoke(new SimpleI4Dlg(this.ExecActivateDialog), args);
			}
			else
			{
				vb = this.NPtViewToUse;
				if (vb != null)
				{
					vb.ActivateDialog(macid);
				}
			}
		}
		
		/// <summary>
		/// Returns -1 when the session has no document of that name. Otherwise it zeroes the int at
		/// offset 4 of ary, hands the document and the int stored at offset 56 of the document to
		/// CollectDocRefs, and returns the int that CollectDocRefs leaves at ary offset 4. It runs
		/// on the calling thread.
		/// </summary>
		public unsafe int GetAllDocRefs(KString* label, OCAS.KDocRefAry* ary)
		{
			int shite = -1;
			OCAS.KOCXDEDoc* doc = Module1.GetCadSession().GetDocByName(label);
			
			if (doc != (OCAS.KOCXDEDoc*) null)
			{
				*(int*)((int)ary + 4) = 0;
				this.CollectDocRefs(doc, *(int*)((int)doc + 56), ary);
				shite = *(int*)((int)ary + 4);
			}
			return shite;
		}
		
		public void ShowCmmPath(ValueType rc, bool topmost)
		{
			if (this._MainWnd.InvokeRequired)
			{
				object[] args = new object[2];
				args[0] = rc;
				args[1] = topmost;
				this._MainWnd.Invoke(new SimpleDrwRectDlg(this.ExecShowCmmPath), args);
			}
			else
			{
				GQViewBox vb = this.NPtViewToUse;
				if (vb != null)
				{
					vb.ShowCmmPath(rc, topmost);
				}
			}
		}
		
		/// <summary>
		/// The first call writes the current _views list under DBN_OPEN_VIEWS. Later calls do
		/// nothing.
		/// </summary>
		private void InitFromDB()
		{
			if (!this._initialized)
			{
				this._initialized = true;
				GCadLocalizer.SaveItemList(DBN_OPEN_VIEWS, this._views);
			}
		}
		
		/// <summary>
		/// The document pointer crosses Invoke as an IntPtr and reaches ExecLoadCadDoc.
		/// </summary>
		private unsafe void OnCadDocLoad(object s, OCAS.KOCXDEDoc* doc)
		{
			if (!this._ignoreNewDocs)
			{
				if (this._MainWnd.InvokeRequired)
				{
					object[] args = new object[1];
					args[0] = new IntPtr((void*) doc);
					this._MainWnd.Invoke(new SimpleIntPtrDlg(this.ExecLoadCadDoc), args);
				}
				else
				{
					this.ExecLoadCadDoc(new IntPtr((void*) doc));
				}
			}
		}
		
		/// <summary>
		/// FindTabPage may return null or another page type. RemovePage then does nothing or takes
		/// its viewer page branch.
		/// </summary>
		private void OnPageRemoved(object s, GQViewEventArgs ea)
		{
			int pgId = ea.PageId;
			this.RemovePage((Control) this._MainWnd.FindTabPage(pgId));
		}
		
		/// <summary>
		/// The sender is the box to copy. A sender that is not a GQViewBox becomes null and nothing
		/// is copied.
		/// </summary>
		private void OnViewCopied(object s, EventArgs ea)
		{
			this.CopyViewBox(s as GQViewBox, ContainerIndex.MainWIdx);
		}
		
		/// <summary>
		/// The box is stored in _NPtViewPage before it is added, so the field is already set while
		/// ExecAddViewBoxInt runs. It cannot be closed and is hidden once added. On an exception
		/// the error is logged and the method still returns _NPtViewPage, which holds the new box
		/// if it was assigned before the failure.
		/// </summary>
		private object ExecAddNptViewBox(ContainerIndex ci)
		{
			try
			{
				this.InitFromDB();
				GQNPtViewBox nptView = new GQNPtViewBox(this._MainWnd as IMainWindow);
				this._NPtViewPage = nptView;
				nptView.CloseEnabled = false;
				this.ExecAddViewBoxInt(this._NPtViewPage, ci, "MeasNPTView", 
					(GQEditViewer) null, true);
				this._NPtViewPage.HidePage();
			}
			catch (Exception)
			{
				string emsg = "Initialisation of CAD libraries failed! Please check the content of the environment variable CSF_GraphicShr.";
				Console.WriteLine("[GCadViewService.AddNptViewBox] {0}", emsg);
				this.RaiseError("AddNPtViewBox", "S$1", emsg);
			}
			return this._NPtViewPage;
		}
		
		/// <summary>
		/// UI-thread body of CopyViewBox for the marshalled path.
		/// </summary>
		private void ExecCopyViewBox(GQViewBox vbox, ContainerIndex ci)
		{
			if (vbox != null)
			{
				GQViewBox vb = new GQViewBox(vbox);
				this.ExecAddViewBoxInt(vb, ci, ((TabPage) vbox).Text, (GQEditViewer) null, 
					false);
			}
		}
		
		/// <summary>
		/// Result codes: 0 saved, 1 when the save returns false or throws, 2 when vbox is null.
		/// </summary>
		private object ExecSaveProfile(GQViewBox vbox, GSysString dbName)
		{
			int rc = 0;
			if (vbox != null)
			{
				try
				{
					bool rv = GPropsXmlFormat.SaveProfile(vbox, dbName.Value);
					if (!rv)
					{
						rc = 1;
					}
				}
				catch (Exception)
				{
					rc = 1;
				}
			}
			else
			{
				rc = 2;
			}
			return rc;
		}
		
		/// <summary>
		/// Result codes: 0 loaded, 3 when the load returns false, 1 when it throws, 2 when vbox is
		/// null.
		/// </summary>
		private object ExecLoadProfile(GQViewBox vbox, GSysString dbName)
		{
			int rc = 0;
			if (vbox != null)
			{
				try
				{
					bool rv = GPropsXmlFormat.LoadProfile(vbox, dbName.Value);
					if (!rv)
					{
						rc = 3;
					}
				}
				catch (Exception)
				{
					rc = 1;
				}
			}
			else
			{
				rc = 2;
			}
			return rc;
		}
		
		/// <summary>
		/// Exceptions are logged with the exception type name and lead to a null result.
		/// </summary>
		private XmlDocument ExecGetProfile(GQViewBox vbox)
		{
			XmlDocument xdoc = (XmlDocument) null;
			if (vbox != null)
			{
				try
				{
					xdoc = GPropsXmlFormat.Format(vbox);
				}
				catch (Exception exc)
				{
					this.RaiseError("GetProfile", "W$0", exc.GetType().Name);
				}
			}
			return xdoc;
		}
		
		/// <summary>
		/// Does nothing unless both the box and the document are non-null. Parse errors are logged,
		/// not rethrown.
		/// </summary>
		private void ExecSetProfile(GQViewBox vbox, XmlDocument xdoc)
		{
			if (vbox != null && xdoc != null)
			{
				try
				{
					GPropsXmlFormat.Parse(xdoc, vbox);
				}
				catch (Exception exc)
				{
					this.RaiseError("SetProfile", "W$A", exc.GetType().Name);
				}
			}
		}
		
		/// <summary>
		/// Saves the current model with ExecSaveModel(null) before loading. Returns a boxed true
		/// only when XML was found under the key and parsed into the session. Any exception yields
		/// false.
		/// </summary>
		private object ExecLoadModelSet(GSysString dbName)
		{
			XmlDocument xdoc = (XmlDocument) null;
			bool rc = false;
			try
			{
				this.ExecSaveModel(null);
				if (dbName == null)
				{
					dbName = DBN_DEF_MODEL_SET;
				}
				xdoc = GCadLocalizer.LoadFromDB(dbName);
				if (xdoc != null)
				{
					GSessionXmlFormat.Parse(Module1.GetCadSession(), xdoc);
					rc = true;
				}
			}
			catch (Exception)
			{
			}
			return rc;
		}
		
		/// <summary>
		/// A null name means DBN_DEF_MODEL_SET. Returns the boxed result of SaveToDB, or false when
		/// formatting or saving throws.
		/// </summary>
		private object ExecSaveModelSet(GSysString dbName)
		{
			bool rc = false;
			XmlDocument xdoc = (XmlDocument) null;
			try
			{
				if (dbName == null)
				{
					dbName = DBN_DEF_MODEL_SET;
				}
				xdoc = GSessionXmlFormat.Format(Module1.GetCadSession());
				rc = GCadLocalizer.SaveToDB(dbName, xdoc);
			}
			catch (Exception)
			{
			}
			return rc;
		}

		/// <summary>
		/// Returns 9 only when parsing a non-null document yields a null pointer. A null document
		/// gives 0.
		/// </summary>
		private unsafe object ExecLoadModel(XmlDocument xdoc)
		{
			int rc = 0;
			if (xdoc != null && GGroupXmlFormat.Parse(xdoc) == (int*) null)
			{
				rc = 9;
			}
			return rc;
		}
		
		/// <summary>
		/// Walks _views from the end because RemovePage removes the current entry from the list.
		/// Going backwards keeps the indices still to be visited valid. The measurement view and
		/// views whose viewer has a first group shape are kept.
		/// </summary>
		private void ExecCloseEmptyViews()
		{
			int n = this._views.Count - 1;
			if (n >= 0)
			{
				while (true)
				{
					GQViewBox vb = (this._views[n] as GQViewBox);
					if (vb != null && vb != this._NPtViewPage && vb.Viewer.FirstGrpShape == null)
					{
						this.RemovePage((Control) vb);
					}
					n = (n - 1);
					if (n < 0)
					{
						break;
					}
				}
			}
		}
		
		private void ExecActivateDialog(int macid)
		{
			GQViewBox vb = this.NPtViewToUse;
			if (vb != null)
			{
				vb.ActivateDialog((ActionId) macid);
			}
		}
		
		/// <summary>
		/// Result codes: 0 saved, 1 for a null document or when SaveToDB returns false, 2 when
		/// formatting or saving throws (also logged).
		/// </summary>
		private unsafe int SaveModelIntern(string dbName, OCAS.KOCXDEDoc* doc)
		{
			int rc = 0;
			if (doc != (OCAS.KOCXDEDoc*) null)
			{
				GSysString nam = new GSysString(dbName);
				try
				{
					XmlDocument xdoc = GGroupXmlFormat.Format(doc);
					
					bool rv = GCadLocalizer.SaveToDB(nam, xdoc);
					if (!rv)
					{
						rc = 1;
					}
				}
				catch (Exception exc)
				{
					this.RaiseError("CadSaveModel", "W$B", exc.GetType().Name);
					rc = 2;
				}
			}
			else
			{
				rc = 1;
			}
			return rc;
		}
		
		private void ExecClearSelectedDocRef(string label)
		{
			GQViewBox vb = this.get_CadViewBox(label);
			if (vb != null)
			{
				vb.Viewer.UnwindGroup();
			}
		}
		
		/// <summary>
		/// Reads the _NPtViewToUse field, not the checked property. If that view is not in _views,
		/// nothing is unwound.
		/// </summary>
		private void ExecUnwindGroup()
		{
			int n = this._views.Count - 1;
			if (n < 0)
			{
				return;
			}
			while (true)
			{
				GQViewBox vb = (this._views[n] as GQViewBox);
				if (vb != null)
				{
					GQViewBox vb2 = this._NPtViewToUse;
					if (vb == vb2)
					{
						vb.Viewer.UnwindGroup();
					}
				}
				n = (n - 1);
				if (n < 0)
				{
					break;
				}
			}
		}
		
		/// <summary>
		/// Boxed true only when a view resolves and it is the top page.
		/// </summary>
		private object ExecCadDocVisible()
		{
			bool rc = false;
			GQViewBox vb = this.NPtViewToUse;
			if (vb != null)
			{
				rc = vb.IsTopPage;
			}
			return rc;
		}
		
		private void ExecHideSimpleTool()
		{
			GQViewBox vb = this.NPtViewToUse;
			if (vb != null)
			{
				vb.HideSimpleTool();
			}
		}
		
		private void ExecShowCmmPath(ValueType rc, bool topmost)
		{
			GQViewBox vb = this.NPtViewToUse;
			if (vb != null)
			{
				vb.ShowCmmPath(rc, topmost);
			}
		}

		/// <summary>
		/// A missing root element or a null obj leaves the state unchanged. On an exception, the
		/// characters the name points to are read as a narrow C string so the name appears in the
		/// logged message.
		/// </summary>
		private unsafe void SetXmlState(KString* name, IXmlFormatted obj)
		{
			try
			{
				GXmlElement rootElem = Module1.DBsXmlElement(name, 0);
				if (obj != null && rootElem != null)
				{
					obj.StateFromXmlDoc(rootElem);
				}
				return;
			}
			catch (Exception)
			{
				byte* ptr = (byte*) *(((int*)name) + 4);
				string msg = string.Format("name={0}", new string((sbyte*) ptr));
				this.RaiseError("SetXmlState", "W$1", msg);
			}
		}
		
		/// <summary>
		/// If the name ends in an underscore followed only by digits, after any last dot, that
		/// suffix is stripped to form the base. Example: "model_2" gives base "model". If a view
		/// "model_2" exists, the candidates "model_1", "model_2" and so on are tried until a free
		/// one is found. "part_3.stp" keeps its full name as the base because a non-digit follows
		/// the digits. If no view with the given name exists, the name is returned unchanged.
		/// </summary>
		private string GenerateViewName(string name)
		{
			string viewNam = name;
			int i = name.LastIndexOf('_');
			int j = (i + 1);
			if (j < name.Length)
			{
				// Sets i to -1 as soon as a non-digit follows the underscore, which marks the
				// suffix as not numeric.
				while (i >= 0)
				{
					if (!char.IsDigit(name[j]))
					{
						i = -1;
					}
					j = (j + 1);
					if (j >= name.Length)
					{
						break;
					}
				}
			}
			
			string vnam;
			int k = name.LastIndexOf('.');
			// Requiring i >= k stops an underscore inside the base name, before the extension dot,
			// from being treated as a suffix.
			if (i >= 0 && i >= k)
			{
				vnam = name.Substring(0, i);
			}
			else
			{
				vnam = name;
			}
			
			int n = 1;
			if (this.get_CadViewBox(name) != null)
			{
				do
				{
					viewNam = (vnam + "_" + (n++));
				}
				while (this.get_CadViewBox(viewNam) != null);
			}
			return viewNam;
		}
		
		/// <summary>
		/// Viewer pages are only deleted from the main window. View boxes are also detached from
		/// this service: if the removed box was the preferred view, the preference falls back to
		/// the measurement view. Its event handlers are unsubscribed, it leaves _views, and the
		/// open views list is saved again. A null control does nothing.
		/// </summary>
		private void RemovePage(Control ctrl)
		{
			GQViewerPage pg = (ctrl as GQViewerPage);
			if (pg != null)
			{
				this._MainWnd.DeletePage(pg.PId);
			}
			else
			{
				GQViewBox vb = (ctrl as GQViewBox);
				if (vb != null)
				{
					GQViewBox vb2 = this._NPtViewToUse;
					if (vb == vb2)
					{
						GQViewBox cp = this._NPtViewPage;
						if (vb2 != cp)
						{
							this._NPtViewToUse = cp;
						}
					}
					
					vb.RemoveFromParent -= new GQViewEventHandler(this.OnPageRemoved);
					vb.CopyInParent -= new EventHandler(this.OnViewCopied);
					this._views.Remove(vb);
					this._MainWnd.DeletePage(vb.PageId);
					GCadLocalizer.SaveItemList(DBN_OPEN_VIEWS, this._views);
				}
			}
		}
		
		private void RemovePage(int pageId)
		{
			this.RemovePage((Control) this._MainWnd.FindTabPage(pageId));
		}
		
		private void UpdateOpenViewList()
		{
			GCadLocalizer.SaveItemList(DBN_OPEN_VIEWS, this._views);
		}
		
		private unsafe void PrcGrouping(OCAS.KOCXDEDoc* kdoc)
		{
		}
		
		/// <summary>
		/// Messages are logged as "hint : ms" with source "CadViewService" and the given entry
		/// code.
		/// </summary>
		private void RaiseError(string hint, string ep, string ms)
		{
			string emsg = hint + " : " + ms;
			GQErrorLogItm eitm = new GQErrorLogItm("CadViewService", ep, "", emsg);
			eitm.ApnToLog(true);
		}
		
		/// <summary>
		/// An existing view is brought to focus instead of loading the document a second time.
		/// Otherwise the load goes through OnCadDocLoad, so _ignoreNewDocs still applies.
		/// </summary>
		private unsafe void DoOnCadDocLoad(string db, KString* docnam)
		{
			GQViewBox vb = this.get_CadViewBox(db);
			if (vb == null)
			{
				this.OnCadDocLoad(this, Module1.GetCadSession().GetDocByName(docnam));
			}
			else
			{
				vb.MakeFocusPage();
			}
		}
		
		/// <summary>
		/// Stored model XML is keyed by the model name with the XML prefix added.
		/// </summary>
		private XmlDocument FindXmlDoc(string mdlnam)
		{
			return GCadLocalizer.LoadFromDB(new GSysString(GCadLocalizer.AddXmlPrefix(mdlnam)));
		}
		
		/// <summary>
		/// The view is shown or created only when LoadModel returns 0. Any other code is passed
		/// back unchanged.
		/// </summary>
		private unsafe int TryLoadFromXml(XmlDocument xdoc, string mdlnam, KString* docnam)
		{
			int rc = this.LoadModel(xdoc);
			if (rc == 0)
			{
				GQViewBox vb = this.get_CadViewBox(mdlnam);
				if (vb == null)
				{
					this.OnCadDocLoad(this, Module1.GetCadSession().GetDocByName(docnam));
				}
				else
				{
					vb.MakeFocusPage();
				}
			}
			return rc;
		}
		
		/// <summary>
		/// The stored XML is read before branching because both paths need it. The xml flag is true
		/// when StringFindFirstNot on the string inside filnam returns 0, and then stored XML is
		/// required, giving 3 if it is missing. Otherwise the int at index 7 of filnam must be zero
		/// (else 5). With no stored XML the file is added to the session (4 on failure); with
		/// stored XML that XML is updated and used. The document name is taken at offset 12 of
		/// name, or a null pointer when name is null.
		/// </summary>
		private unsafe int TryLoadModel(string mdlnam, KFileName* filnam, DBs.KQName* name, 
			OCAS.KOCXDEDoc.CadFileReader frd)
		{
			int rc = 0;
			bool xml = Module1.StringFindFirstNot((KString*) ((int) filnam + 32), 32) == 0u;
			Module1.IsLegalFileName(filnam);
			
			XmlDocument xdoc = GCadLocalizer.LoadFromDB(new GSysString(GCadLocalizer.AddXmlPrefix(mdlnam)));
			
			if (xml)
			{
				if (xdoc == null)
				{
					rc = 3;
					this.RaiseError("CadLoadModel", "W$3", "Xml: " + mdlnam + " not found");
				}
				else
				{
					rc = this.TryLoadFromXml(xdoc, mdlnam, 
					(name != (DBs.KQName*) null) ? (KString*)((uint) name + 12) : (KString*) 0);
				}
			}
			else
			{
				// The same field is read again after the branches, where a non-zero value leads to
				// the list truncation and field reset.
				if (*(((int*)filnam) + 7) == 0)
				{
					if (xdoc == null)
					{
						byte* ptrToFnam;
						KFileName* fileNamePtr = ((KFileName*) ((int) filnam + 32));
						if (Module1.GetCadSession().AddDoc((name != (DBs.KQName*) null) ? 
							(KString*)((uint) name + 12) : (KString*) 0, 
							(KString*) fileNamePtr, frd) == (OCAS.KOCXDEDoc*) null)
						{
							rc = 4;
							ptrToFnam = (byte*) *(((int*)filnam) + 12);
							this.RaiseError("CadLoadModel", "W$4", new string((sbyte*) ptrToFnam));
						}
						else
						{
							this.DoOnCadDocLoad(mdlnam, (name != (DBs.KQName*) null) 
							? (KString*)((uint) name + 12) : (KString*) 0);
						}
					}
					else
					{
						// Stored XML exists, so the file reference is written into it and saved
						// back under the key it was read from before the model is rebuilt from that XML.
						GGroupXmlFormat.SetFile(xdoc, filnam);
						GCadLocalizer.SaveToDB(new GSysString(GCadLocalizer.AddXmlPrefix(mdlnam)), xdoc);
						
						rc = this.TryLoadFromXml(xdoc, mdlnam, 
						(name != (DBs.KQName*) null) ? (KString*)((uint) name + 12) : (KString*) 0);
					}
				}
				else
				{
					rc = 5;
					byte* filPtr = (byte*) *(((int*)filnam) + 12);
					
					this.RaiseError("CadLoadModel", "W$5", "File : " + new string((sbyte*) filPtr) + " not found");
				}
			}
			*(sbyte*)((int) filnam + 5) = 0;
			if (*(((int*)filnam) + 7) != 0)
			{
				Module1.ListTruncate((be*) ((int) filnam + 8), 0u);
				*(int*)((int) filnam + 28) = 0;
			}
			return rc;
		}
		
		/// <summary>
		/// Boxed false when no view resolves. Otherwise it returns the view's own result for the
		/// tool.
		/// </summary>
		private unsafe object ExecShowSimpleTool(KVisuTool* vt)
		{
			bool rc;
			GQViewBox vb = this.NPtViewToUse;
			rc = (vb != null);
			if (rc)
			{
				rc = vb.ShowSimpleTool(vt);
			}
			return rc;
		}
		
		/// <summary>
		/// True only for the six geometry types listed. Every other type is rejected.
		/// </summary>
		private static bool IsValidQdsType(KBaseGeoEle.GeoTyp type)
		{
			int valid;

			switch (type)
			{
				case KBaseGeoEle.GeoTyp.WpGeoScAP:
				case KBaseGeoEle.GeoTyp.WpGeoScXYZ:
				case KBaseGeoEle.GeoTyp.WpGeoUcAP:
				case KBaseGeoEle.GeoTyp.WpGeoUcXYZ:
				case KBaseGeoEle.GeoTyp.WpGeoParam:
				case KBaseGeoEle.GeoTyp.GeoParObj:
					valid = 1;
					break;
				default:
					valid = 0;
					break;
			}
			return valid != 0;
		}
		
		/// <summary>
		/// Control.Invoke calls these delegates with the object arrays built above. Each signature
		/// must match its Exec method, and the array order must match the parameter order. Pointers
		/// travel as IntPtr, and value arguments are boxed into ValueType or object parameters.
		/// </summary>
		private delegate void ViewBoxDlg(GQViewBox view, ContainerIndex ci);
		
		private delegate object NptViewBoxDlg(ContainerIndex ci);
		
		private delegate object CadModelDlg(string dbName);
		
		private delegate object ShowSmplToolDlg(ValueType xyz, ValueType dir, double dc, double ds, double ls);
		
		private delegate void SimpleDrwRectDlg(ValueType rc, bool topmost);
		
		private delegate object AddViewBoxDlg(string label, string fnam, ContainerIndex ci, ValueType meas);
		
		private delegate object AddViewBoxDlg2(string label, ValueType ptr, ContainerIndex ci, ValueType meas);
		
		private delegate object AddLayoutViewBoxDlg(string label, string fnam, ContainerIndex ci, 
			object psz, object bnds);
		
		private delegate object AddCadViewDlg(string label, ContainerIndex ci);
		
		private delegate object CadLoadModelDlg(XmlDocument xdoc);
		
		private delegate void DocRefDelegate(string label, ValueType ary, bool def);
		
		private delegate object ModelSetDelegate(GSysString dbName);
		
		private delegate object CadProfileDlg(GQViewBox view, GSysString dbName);
		
		private delegate XmlDocument GetProfileDlg(GQViewBox view);
		
		private delegate void SetProfileDlg(GQViewBox view, XmlDocument xdoc);
		
		private delegate void DoubleDlg(double v);
	}
}
