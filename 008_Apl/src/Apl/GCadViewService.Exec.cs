using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using GCad;
using GSys;

namespace Apl
{
	/// <summary>
	/// The UI-thread half of the CAD view service: view boxes go into the main window's containers and
	/// into the list of open views (the NPt view box stays out of it), and the service follows their
	/// removal and copy requests.
	/// </summary>
	public unsafe partial class GCadViewService
	{
		private object ExecAddViewBoxInt(GQViewBox vb, ContainerIndex ci, string label, GQEditViewer viewer, bool meas)
		{
			vb.RemoveFromParent += new GQViewEventHandler(this.OnPageRemoved);
			vb.CopyInParent += new EventHandler(this.OnViewCopied);
			this._MainWnd.AddToContainer(label, (Control) vb, ci);
			if (vb != this._NPtViewPage)
			{
				this._views.Add(vb);
				if (this._initialized)
					GCadLocalizer.SaveItemList(DBN_OPEN_VIEWS, this._views);
			}
			return vb;
		}

		/// <summary>A new view box; a file name opens that document in the session and shows it.</summary>
		private object ExecAddViewBox(string label, string fnam, ContainerIndex ci, ValueType meas)
		{
			GQViewBox vb = new GQViewBox(this._MainWnd as IMainWindow);
			this.ExecAddViewBoxInt(vb, ci, label, (GQEditViewer) null, (bool) meas);
			if (!string.IsNullOrEmpty(fnam))
			{
				KString* f = (KString*) ((byte*) GQBaseViewBox.DbName(fnam) + 12);
				vb.AddDoc(Module1.GetCadSession().AddDoc(f, f));
			}
			return vb;
		}

		/// <summary>A new view box showing the document doc.</summary>
		private object ExecAddViewBox2(string label, ValueType doc, ContainerIndex ci, ValueType meas)
		{
			GQViewBox vb = new GQViewBox(this._MainWnd as IMainWindow);
			this.ExecAddViewBoxInt(vb, ci, label, (GQEditViewer) null, (bool) meas);
			OCAS.KOCXDEDoc* d = (OCAS.KOCXDEDoc*) ((IntPtr) doc).ToPointer();
			if (d != null)
				vb.AddDoc(d);
			return vb;
		}

		private object ExecAddLegendViewBox(string label, string viewName, ContainerIndex ci, object psz, object bnds)
		{
			GQLegendViewBox lv = new GQLegendViewBox(this.get_CadViewBox(viewName), (RectangleF) psz, (RectangleF) bnds);
			this._MainWnd.AddToContainer(label, (Control) lv, ci);
			return lv;
		}

		private object ExecAddLayoutViewBox(string label, string viewName, ContainerIndex ci, object psz, object bnds)
		{
			GQLayoutViewBox lv = new GQLayoutViewBox(this.get_CadViewBox(viewName), (RectangleF) psz, (RectangleF) bnds);
			this._MainWnd.AddToContainer(label, (Control) lv, ci);
			return lv;
		}

		/// <summary>
		/// Empties every view; at shutdown the views other than the NPt view box are closed too.
		/// </summary>
		private void ExecClearViewsAndDocs(bool shutdown)
		{
			for (int n = this._views.Count - 1; n >= 0; n--)
			{
				GQViewBox vb = this._views[n] as GQViewBox;
				if (vb == null)
					continue;
				vb.ClearView();
				if (shutdown)
					this.RemovePage((Control) vb);
			}
			if (this._NPtViewPage != null)
				this._NPtViewPage.ClearView();
		}

		/// <summary>The device's coordinate system trihedron is shown in every view.</summary>
		private void ExecUpdDMECsyTriHedron(ValueType th)
		{
			KTriHedron* t = (KTriHedron*) ((IntPtr) th).ToPointer();
			foreach (object o in this._views)
			{
				GQViewBox vb = o as GQViewBox;
				if (vb != null)
					vb.UpdDMECsyTriHedron(t);
			}
			if (this._NPtViewPage != null)
				this._NPtViewPage.UpdDMECsyTriHedron(t);
		}

		/// <summary>A document the CAD kernel loaded is shown in the view in use, or in a new view.</summary>
		private void ExecLoadCadDoc(ValueType doc)
		{
			OCAS.KOCXDEDoc* d = (OCAS.KOCXDEDoc*) ((IntPtr) doc).ToPointer();
			GQViewBox vb = this.NPtViewToUse;
			if (vb != null && vb != this._NPtViewPage)
				vb.AddDoc(d);
			else
				this.ExecAddViewBox2("Cad", doc, ContainerIndex.MainWIdx, false);
		}

		/// <summary>The page with the CAD document, shape and group trees.</summary>
		private object ExecAddCadTreeViewsPage(string label, ContainerIndex ci)
		{
			OcMultipleTreeView page = new OcMultipleTreeView();
			this._MainWnd.AddToContainer(label, (Control) page, ci);
			GCadStatic.CadTreeViews = page;
			return page;
		}

		/// <summary>The CAD dialog page; it becomes the service's CadDialogPage.</summary>
		private object ExecAddCadDialogPage(string label, ContainerIndex ci)
		{
			GQViewerPage page = new GQViewerPage();
			this._MainWnd.AddToContainer(label, (Control) page, ci);
			this._cadDialogPage = page;
			GCadStatic.DialogPage = page;
			return page;
		}

		/// <summary>Builds the model from its stored XML; the result code of ExecLoadModel.</summary>
		public int LoadModel(XmlDocument xdoc)
		{
			object obj;
			if (this._MainWnd.InvokeRequired)
				obj = this._MainWnd.Invoke(new CadLoadModelDlg(this.ExecLoadModel), new object[] { xdoc });
			else
				obj = this.ExecLoadModel(xdoc);
			return (int) obj;
		}

		/// <summary>
		/// Appends to ary a reference to the document for its group grp (0: the document has no
		/// groups, nothing is appended): the document's name goes into the reference.
		/// </summary>
		private void CollectDocRefs(OCAS.KOCXDEDoc* doc, int grp, OCAS.KDocRefAry* ary)
		{
			if (grp == 0)
				return;
			uint i = Module1.DocRefAryAdd((aaa*) ary);
			OCAS.KOCXDEDocRef* r = Module1.DocRefAryItem((aaa*) ary, i);
			Module1.StringAssign((KString*) ((byte*) r + 4), (KString*) ((byte*) doc + 8));
		}

		/// <summary>
		/// Saves the model of the view named mdlnam (null: the view in use) under that view's name;
		/// result codes of SaveModelIntern, 1 also when there is no view or no selected document.
		/// </summary>
		private object ExecSaveModel(string mdlnam)
		{
			GQViewBox vb = this.get_CadViewBox(mdlnam);
			if (vb == null || vb.Viewer.SelectedDoc == null)
				return 1;
			return this.SaveModelIntern(GCadLocalizer.AddXmlPrefix(vb.Text), vb.Viewer.SelectedDoc.Doc);
		}

		/// <summary>Saves the open documents as a model set; a null name selects the default set.</summary>
		public bool SaveModelSet(GSysString dbName)
		{
			object obj;
			if (this._MainWnd.InvokeRequired)
				obj = this._MainWnd.Invoke(new ModelSetDelegate(this.ExecSaveModelSet), new object[] { dbName });
			else
				obj = this.ExecSaveModelSet(dbName);
			return (bool) obj;
		}

		/// <summary>Result codes of ExecSaveProfile.</summary>
		public int SaveProfile(GQViewBox vbox, GSysString dbName)
		{
			object obj;
			if (this._MainWnd.InvokeRequired)
				obj = this._MainWnd.Invoke(new CadProfileDlg(this.ExecSaveProfile), new object[] { vbox, dbName });
			else
				obj = this.ExecSaveProfile(vbox, dbName);
			return (int) obj;
		}

		/// <summary>Result codes of ExecLoadProfile.</summary>
		public int LoadProfile(GQViewBox vbox, GSysString dbName)
		{
			object obj;
			if (this._MainWnd.InvokeRequired)
				obj = this._MainWnd.Invoke(new CadProfileDlg(this.ExecLoadProfile), new object[] { vbox, dbName });
			else
				obj = this.ExecLoadProfile(vbox, dbName);
			return (int) obj;
		}

		/// <summary>Shows the simple tool in the view in use; false when there is none.</summary>
		public bool ShowSimpleTool(KVisuTool* vt)
		{
			object obj;
			if (this._MainWnd.InvokeRequired)
				obj = this._MainWnd.Invoke(new ObjectIntPtrDlg(this.ExecShowSimpleToolPtr), new object[] { new IntPtr((void*) vt) });
			else
				obj = this.ExecShowSimpleTool(vt);
			return (bool) obj;
		}

		private object ExecShowSimpleToolPtr(ValueType vt)
		{
			return this.ExecShowSimpleTool((KVisuTool*) ((IntPtr) vt).ToPointer());
		}

		/// <summary>True while the view in use is the top page.</summary>
		public bool CadDocVisible()
		{
			object obj;
			if (this._MainWnd.InvokeRequired)
				obj = this._MainWnd.Invoke(new ObjectSimpleDlg(this.ExecCadDocVisible));
			else
				obj = this.ExecCadDocVisible();
			return (bool) obj;
		}
	}
}
