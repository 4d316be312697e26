using System;
using System.Drawing;
using System.Windows.Forms;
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

		/// <summary>A new, empty view box; the name is the view's, documents come later.</summary>
		private object ExecAddViewBox(string label, string fnam, ContainerIndex ci, ValueType meas)
		{
			GQViewBox vb = new GQViewBox(this._MainWnd as IMainWindow);
			return this.ExecAddViewBoxInt(vb, ci, label, (GQEditViewer) null, (bool) meas);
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
	}
}
