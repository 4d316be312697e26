/*
 * Hosts a 3D viewer (a GViewer plus a native KView pointer) in a tab page, beside a shape tree and
 * a group tree, and keeps all three in step as documents are added and removed. Documents enter
 * through ViewDoc or AddDoc, which feed both trees and the viewer and record the viewer's grouped
 * shape in _documents, the list ContainsDoc scans to keep each document shown once. Menu commands
 * and key presses are routed through HandleMenuItemAction, which dispatches to projection, group,
 * selection-mode and dialog actions and then refreshes the menu and main-viewer state. Pages talk
 * to each other through the module's event hub: this page raises VisualizeEle events for line
 * moves, and acts on events from other pages only while it is the view chosen for new data.
 * Document-manager callbacks that arrive off the UI thread are marshalled back with Invoke before
 * they touch the trees.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GSys;
using GDef;
using OCAS;

namespace GCad
{
	public class GQViewBox : GSysTabPage, IViewBox
	{
		/// <summary>
		/// Cursor resource name, resolved through the shared cursor table each time SetCursorArrow
		/// runs.
		/// </summary>
		private static GSysString ARROW_CRS = new GSysString("ArrowNNE.cur");

		private IMainWindow _main;

		/// <summary>
		/// Native view handle, passed to the Module calls for shading, projection and bitmap
		/// capture.
		/// </summary>
		private unsafe KView* _View;	
		
		private GViewer _Viewer;

		private OcShapeTreeView _shapeView;
		private OcGroupTreeView _groupView;

		/// <summary>
		/// One GPrsGroupedShape per shown document, as returned by _Viewer.AddShape; ContainsDoc
		/// compares each entry's Doc pointer against a candidate document.
		/// </summary>
		private ArrayList _documents;

		private GViewerProperties _viewProps;
		private GDocProperties _docProps;

		/// <summary>
		/// Filled by LookupContextMenu on its first call; while it is null, UpdateState and
		/// ShowContextMenu skip the menu.
		/// </summary>
		private GSysContextMenu _contextMenu;
		
		/// <summary>
		/// Dialog id last passed to UpdateMainViewer; OnVisibleChanged reopens it when the page is
		/// shown, and hiding the current page sets it back to NoDlg.
		/// </summary>
		private DlgID _activDlg;

		private int _intersecType;
		private bool _autoScale;
		private bool _wireFrame;

		/// <summary>
		/// Shares _main and the same GViewer instance with org, so both pages drive one viewer; the
		/// remaining state comes from InitInst.
		/// </summary>
		public GQViewBox(GQViewBox org) : base()
		{
			this._main = org._main;
			this._Viewer = org._Viewer;

			InitInst();
		}

		public GQViewBox(IMainWindow main) : base()
		{
			this._main = main;
			this._Viewer = new GViewer();

			InitInst();
		}


		public override GViewer Viewer
		{
			get
			{
				return _Viewer;
			}
		}
		
		public override TreeView ShapeView
		{
			get
			{
				return _shapeView;
			}
		}

		public override TreeView GroupView
		{
			get
			{
				return _groupView;
			}
		}
		
		public override GViewerProperties ViewerProps
		{
			get
			{
				return _viewProps;
			}
		}
		
		public override GDocProperties DocProps
		{
			get
			{
				return _docProps;
			}
		}
		
		public ArrayList Documents
		{
			get
			{
				return _documents;
			}
		}	

		public unsafe override bool WireFrame
		{
			[return: MarshalAs(UnmanagedType.U1)] get
			{
				return _wireFrame;
			}
			[param: MarshalAs(UnmanagedType.U1)] set
			{
				// The native view is shaded exactly when wireframe is off, and the viewer drops
				// back to free selection on every set, even when the value does not change.
				_wireFrame = value;
				_Viewer.SetActionFreeSelection();
				Module.ViewSetShaded(_View,!value);
			}
		} 
		
		public override bool AutoScale
		{
			[return: MarshalAs(UnmanagedType.U1)] get
			{
				return _autoScale;
			}
			[param: MarshalAs(UnmanagedType.U1)] set
			{
				// Turning scaling on refits at once; turning it off keeps the current scale until
				// something else resizes.
				_autoScale = value;
				
				if (value)
				{
					ReSize();				
				}
			}
		}

		public int IntersecType
		{
			get
			{
				return _intersecType;
			}
			set
			{
				// Only a real change does any work. 1 adds a planar section, 2 a cylindrical one,
				// and 0 or 3 remove sections; any other value is stored and triggers a refresh but
				// changes no section.
				if (_intersecType != value)
				{
					_intersecType = value;
					
					switch (value)
					{
						case 0:
							_Viewer.RemoveSec();
							break;
						case 1:
							_Viewer.AddShapeSecPla();
							break;
						case 2:
							_Viewer.AddShapeSecCyl();
							break;
						case 3:
							_Viewer.RemoveSec();
							break;
					}
					
					ReFresh(false);
				}
			}
		}
		
		
		public unsafe override KView* View
		{
			get
			{
				return _View;
			}
		}
		
		public int Lines
		{
			get
			{
				return _Viewer.Lines;
			}
		}
		
		public bool ActiveLineOk
		{
			[return: MarshalAs(UnmanagedType.U1)] get
			{
				return _Viewer.ActiveLineOk;
			}
		}
		
		public int ActiveLine
		{
			get
			{
				return _Viewer.ActiveLine;
			}
		}

		public unsafe override Bitmap BitMap
		{
			get
			{				
				// Image.FromHbitmap builds its own GDI+ bitmap, so the native handle can be
				// deleted straight after the copy.
				HBITMAP__ * hBmp;				
				Bitmap bitmap = null;
				
				hBmp = Module.ViewGetBitmap(_View);
				
				bitmap = Bitmap.FromHbitmap(new IntPtr(hBmp));
				
				Module.DeleteObject(hBmp);

                return bitmap;
			}
		}
		
		public int SelectionMode
		{
			get
			{
				return _Viewer.SelectionMode;
			}
		}

		public void SetCursorWait()
		{
			this.Cursor = Cursors.WaitCursor;
		}
		
		public void SetCursorArrow()
		{
			GCursors sc = GSysDllStatic.Static.Csrs;
            this.Cursor = sc.GetCursor(ARROW_CRS);
		}
							
		public unsafe void ViewDoc(KString * fna)
		{
			this.AddDoc(Module.GetDocManager().GetDocByName(fna));
		}

		public unsafe override void AddDoc(KOCXDEDoc * doc)
		{
			GPrsGroupedShape gps = null;
		
			// Null documents and documents already shown are ignored. The trees are updated first;
			// the document is recorded in _documents only if the viewer returns a grouped shape
			// for it.
			if (doc != null && ! ContainsDoc(doc))
			{
				_shapeView.Add(doc);
				_groupView.Add(doc);
				
				gps = _Viewer.AddShape(doc);
				
				if (gps != null)
				{
					_documents.Add(gps);
                    UpdateState();
				}				
														
				ReSize();				
				ReFresh(true);
			}
		}
		
		public unsafe override void RemoveDoc(KOCXDEDoc * doc)
		{
			GPrsGroupedShape gps = null;
			
			// Mirrors AddDoc. The selection is cleared afterwards because the erased shape may
			// have been part of it.
			if (doc != null && ContainsDoc(doc))
			{
				_shapeView.Remove(doc);	
				_groupView.Remove(doc);
				
				gps = _Viewer.EraseShape(doc);
				
				if (gps != null)
				{
					_documents.Remove(gps);
                    UpdateState();
				}
							
				_Viewer.ClearSelected();
														
				ReSize();				
				ReFresh(true);				
			}
        }

		[return: MarshalAs(UnmanagedType.U1)] 
		public unsafe bool ContainsDoc(KOCXDEDoc * doc)
		{
            int i;
            bool b;
			GPrsGroupedShape ei = null;

            b = false;
			i = 0;
		
			// Stops at the first match. With three documents and a match at index 1, the loop runs
			// twice and returns true.
			for (;! b && i < _documents.Count;i++)
            {
                ei = _documents[i] as GPrsGroupedShape;
                b = ei.Doc == doc;
            }
		
			return b;
		}

		public override void RemoveView()
		{
			if (RemoveFromParent != null)
			{
				RemoveFromParent(this, new GQViewEventArgs(PId));
			}	
		}
		
		public unsafe void ClearView()
		{
            int i;
			GPrsGroupedShape gps = null;
						
			// Each shape is erased through its document before the list is emptied, so _documents
			// must still be filled when the loop runs.
			_shapeView.Clear();
			_groupView.Clear();
			
			for(i = 0;i < _documents.Count;i++)
			{
				gps = _documents[i] as GPrsGroupedShape;

				_Viewer.EraseShape(gps.Doc);
			}
			
			_documents.Clear();
			_Viewer.Clear();
			_Viewer.ClearSelected();
			
			ReFresh(true);	
		}
		
		public override void AddGroup()
		{
			// Each group operation follows the same order: change the viewer, redraw, then rebuild
			// the group tree so it shows the new group structure.
			_Viewer.AddGroup();
			ReFresh(false);
			_groupView.UpdateGroups();
		}
		
		public override void MergeGroup()
		{
			_Viewer.MergeGroup();
			ReFresh(false);
			_groupView.UpdateGroups();
		}
		
		public void SplitGroup()
		{
			_Viewer.SplitGroup();
			ReFresh(false);
			_groupView.UpdateGroups();
		}		
		
		public override void RemoveGroup()
		{
			_Viewer.RemoveGroup();
			ReFresh(false);
			_groupView.UpdateGroups();
		}
		
		public void DestroyGroup()
		{
			_Viewer.DestroyGroup();
			ReFresh(false);
			_groupView.UpdateGroups();
		}
		
		public override void SelectSubGroup([MarshalAs(UnmanagedType.U1)] bool @in)
		{
			_Viewer.SelectSubgroup(@in);
			ReFresh(false);
		}
		
		public override void ToggleSelectInGroup()
		{
			_Viewer.ToggleSelectInGroup();
			ReFresh(false);
		}
		
		public unsafe void UpdateGroups(KOCXDEDoc * doc)
		{
			_groupView.UpdateGroups(doc);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe override bool HandleMenuItemAction(GSysMenuItem mi, GMenuItemActionInfo ai)
		{
			// b records whether this switch handled the code; unknown codes fall through to the
			// base class. UpdateState runs in both cases.
			bool b;
		
			b = true;

			bool sd;
			sd = base.ShiftDown;
		
			MenuCode mc = (MenuCode)ai.ActionId;
			switch(mc)
			{
				case MenuCode.CloseView:
					RemoveView();
					break;
				case MenuCode.Open:
					break;
				case MenuCode.ClearView:
					ClearView();
					break;
				case MenuCode.ViewTree:
					ShowMainViewer(DlgID.NoDlg);
					break;
				case MenuCode.AutoScale:
					// Toggling AutoScale on also refits the view at once, through the AutoScale
					// setter.
					AutoScale = ! AutoScale;
					break;
				case MenuCode.ViewFront:
					SetProjection((int)MProjection.kViewFront);
					break;
				case MenuCode.ViewRight:
					SetProjection((int)MProjection.kViewRight);
					break;
				case MenuCode.ViewTop:
					SetProjection((int)MProjection.kViewTop);
					break;
				case MenuCode.ViewRear:
					SetProjection((int)MProjection.kViewRear);
					break;
				case MenuCode.ViewLeft:
					SetProjection((int)MProjection.kViewLeft);
					break;
				case MenuCode.ViewBottom:
					SetProjection((int)MProjection.kViewBottom);
					break;
				case MenuCode.ViewAxo:
					SetProjection((int)MProjection.kViewAxo);
					break;
				case MenuCode.ReDraw:
					ReFresh(false);
					break;
				case MenuCode.ReDrawAll:
					ReFresh(true);
					break;
                case MenuCode.ShowDoubleTrihedron:
                    ShowMainViewer(DlgID.DlgTrihdr);
                    break;
				case MenuCode.ShowTrihedron:
					// Flips the coordinate-system display, then redraws without a full refresh.
					_Viewer.ShowCsy = ! _Viewer.ShowCsy;
					ReFresh(false);					
					break;
				case MenuCode.SetPath:
					_Viewer.SetPath();
					ReFresh(false);					
					break;
				case MenuCode.CrossSection:
                    ShowMainViewer(DlgID.DlgInterSec);
					break;
				case MenuCode.GenPointsForSuf:
					ShowMainViewer(DlgID.DlgGenPntsS);
					break;
				case MenuCode.GenPointsForCurv:
 					ShowMainViewer(DlgID.DlgGenPntsW);
					break;
				case MenuCode.GenCyl:
					ShowMainViewer(DlgID.DlgGenCyl);
					break;
				case MenuCode.Appearance:
					ShowMainViewer(DlgID.DlgSelShpProp);
					break;
				case MenuCode.WireframeModel:
					WireFrame = true;
					ReFresh(false);
					break;
				case MenuCode.NewPointField:
					ShowMainViewer(DlgID.DlgBound);
					break;
				case MenuCode.NomCylForm:
 					ShowMainViewer(DlgID.DlgCylForm);
					break;
				case MenuCode.NomActCylForm:
					ShowMainViewer(DlgID.DlgEvaActNom);
					break;
				case MenuCode.SeqOnOff:
 					// Flips the measuring-sequence flag in the viewer's point data and redraws
 					// only the visualised elements.
 					_Viewer.GenPntsData.measSeqOn = ! _Viewer.GenPntsData.measSeqOn;
					_Viewer.VisuRefreshEle();
					break;
				case MenuCode.GeoCorOnOff:
 					_Viewer.EvaPntsData.noCLP = ! _Viewer.EvaPntsData.noCLP;
					_Viewer.VisuRefreshEle();
					break;
				case MenuCode.SetViewForNewData:
					// Makes this page the target for new data; OnVisualizeEle acts only while
					// NPtViewToUse is this page.
					_main.NPtViewToUse = this;
					break;
				case MenuCode.MakeBitmap:
					ExportImage(true);
					break;
				case MenuCode.ExportBitmap:
					ExportImage(false);
					break;
				case MenuCode.ShowNominalGeo:
					// Redraws first, then raises show_nom, which DoVisualizeEle sends even when no
					// active line is valid.
					ReFresh(false);
					DoVisualizeEle((int)VisuEvType.show_nom);
					break;
				case MenuCode.DelShape:
 					// Deletes the document of the current selection.
 					RemoveDoc(_Viewer.SelectedDoc.Doc);
					break;
				case MenuCode.AddSelGroup:
					AddGroup();
					break;
				case MenuCode.MergeSelGroup:
					MergeGroup();
					break;
				case MenuCode.SplitSelGroup:
					SplitGroup();
					break;	
				case MenuCode.RemoveSelGroup:
					RemoveGroup();
					break;	
				case MenuCode.DestroyGroup:
					DestroyGroup();
					break;
				case MenuCode.SelSubgroupIn:
					SelectSubGroup(true);
					break;						
				case MenuCode.SelSubgroupOut:
					SelectSubGroup(false);
					break;	
				case MenuCode.SelModGroup:
					// Group and face selection need shaded mode, so wireframe is switched off
					// first; that also resets the viewer to free selection before the new action
					// is set.
					WireFrame = false;
					_Viewer.SetActionSelectGroups();
					ReFresh(false);
					break;
				case MenuCode.SelModFace:
					WireFrame = false;
					_Viewer.SetActionSelectFace();
					ReFresh(false);
					break;
				case MenuCode.SelModFree:
					ResetSelectionMode();
					break;
				case MenuCode.SaveSelGroups:
					ExportGroups();					
					break;
				case MenuCode.SelInGroup:
					ToggleSelectInGroup();					
					break;
				default:
					b = false;
					break;	
			}
			
			if (! b)
			{
				b = base.HandleMenuItemAction(mi, ai);
			}
		
			UpdateState();
		
			return b;
		}

        public override void UpdateProperties()
		{
			// Both property panels write their values into this page before a single redraw.
			_docProps.Apply(this);
			_viewProps.Apply(this);
			
			ReFresh(false);
		}
		
		public override void InitProperties()
		{
			_docProps.Init(this);
			_viewProps.Init(this);
		}

		public unsafe void ProjPtsOnViewPla()
		{
			GEvPrjRawPnts prop = null;

			prop = new GEvPrjRawPnts();			
			prop.ProjPtsOnViewPla(_Viewer, _View);			
		}

		public void PtsToTriangFace()
		{
			GEvPtsToTriangFace prop = null;

			prop = new GEvPtsToTriangFace();
			prop.GenTriangFace(_Viewer);
		}
		
		public unsafe void ChangeCyvoliaDoc(double thick)
		{
			KOCAISConstructShape * shape;
			KOCXDEDoc * doc = _Viewer.SelectedDoc.Doc;
			
			// Builds a thickened shape from the selected document with the given thickness and
			// hands it to the viewer for evaluation.
			shape = Module.ConstructThickShape(doc,thick); 
			
			_Viewer.AddShapeEval(shape);		
		}

		public unsafe void ButtonCtrlP()
		{
			GMenuItemActionInfo ai = null;
		
			// Takes the same path as pressing Ctrl+P, as a key-driven ShowNominalGeo action.
			ai = new GMenuItemActionInfo(MenuItemActionBy.KEY);
			ai.ActionId = (int)MenuCode.ShowNominalGeo;
			
			this.HandleMenuItemAction(null,ai);
		}

		public void SendEvent(int code)
		{
			// Code 0 means redraw only; any other code goes through DoVisualizeEle.
			if (code == 0)
			{
				ReFresh(false);
			}
			else
			{
				DoVisualizeEle(code);
			}
		}

		public void DoVisualizeEle(int code)
		{
			// show_nom is always raised and init never is; any other code is raised only while the
			// active line is valid.
			if (code == (int)VisuEvType.show_nom)
			{
				FireChange(this.ActiveLine,code);
			}
			else if (code != (int)VisuEvType.init && ActiveLineOk)
			{
				FireChange(this.ActiveLine,code);
			}
		}

		public override void CloneMenuItem(GContextMenu menu, int action)
		{
			GSysMenuItem omi;
			GSysContextMenu cm = null;
			
			omi = null;
			GMenuItem imi = null;

			// Finds the item by action id in this page's context menu and builds a GMenuItem from
			// its XML, passing menu to the constructor; nothing is returned.
			cm = LookupContextMenu();
			
			if (cm != null)
			{
				omi = cm.FindChild(action);
				
				if (omi != null)
				{
					imi = new GMenuItem(omi.GXml, menu);
				}
			}
		}

		public override void UpdateContextMenu()
		{
			GSysContextMenu cm = null;
			
			cm = LookupContextMenu();
			
			if (cm != null)
			{
				// The context menu is aimed at this page before its item states are recalculated.
				cm.Target = this;				
				cm.UpdateState();
			}
		}

		public void UpdateMainViewerState()
		{
			Module.GetMainViewer().UpdateState(_activDlg);
		}

		public void ResetSelectionMode()
		{
			WireFrame = false;
			ReFresh(false);
		}

		public void ResetMainViewer()
		{
			_activDlg = DlgID.NoDlg;
		}

		protected override GSysContextMenu LookupContextMenu()
		{
			if (_contextMenu == null)
			{
				// The base menu is cached before ContextMenu is cleared, so Windows Forms no
				// longer shows it on its own. If the clear raises ContextMenuChanged, the override
				// below already sees the cached menu and builds the tree menus.
				_contextMenu = base.LookupContextMenu();
				ContextMenu = null;
			}

			return _contextMenu;
		}

        protected override void OnContextMenuChanged(EventArgs e)
		{
			if (_contextMenu != null)
			{
				_shapeView.CreateMenu();
				_groupView.CreateMenu();
			}
		}				
						
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			ReSize();
		}
		
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Main-viewer state is refreshed before the base handler runs, since a mouse action
			// may have changed the selection.
			UpdateMainViewerState();	
			base.OnMouseUp(e);
		}
		
		protected override void OnVisibleChanged(EventArgs e)
		{
			// When shown inside a parent, the page becomes the current view and reopens its
			// dialog. When hidden while current, it gives up that role and closes the dialog page.
			if (Visible)
			{
				if (Parent != null)
				{
					GCadStatic.CadTreeViews.CurrentView = this;
					ShowMainViewer(_activDlg);
				}
			}
			else if (GCadStatic.CadTreeViews.CurrentView == this)
			{
				GCadStatic.CadTreeViews.CurrentView = null;
				UpdateMainViewer(DlgID.NoDlg);
			}
		
			base.OnVisibleChanged(e);
		}
		
		protected override void OnParentChanged(EventArgs e)
		{
			// A page that moves to another parent stops being the current view, just as it does
			// when hidden.
			if (GCadStatic.CadTreeViews.CurrentView == this)
			{
				GCadStatic.CadTreeViews.CurrentView = null;
				UpdateMainViewer(DlgID.NoDlg);
			}
		
			base.OnParentChanged(e);
		}
		
		protected override void OnKeyPress(KeyPressEventArgs e)
		{		
			GMenuItemActionInfo ai = null;
		
			ai = new GMenuItemActionInfo(MenuItemActionBy.KEY);
			
			bool b;			
			int c = e.KeyChar;
			b = true;

            // Ctrl+P and Escape map to menu codes and are marked handled. Any other character is
            // passed to the event hub and left unhandled.
            switch (c)
			{
				case (int)GSysKey.Ctrl_P:
					ai.ActionId = (int)MenuCode.ShowNominalGeo;
					break;
				case (int)GSysKey.Escape:
					ai.ActionId = (int)MenuCode.ViewTree;
					break;
				default:
					RaiseSomeKeyPress(this,new SomeKeyPressEventArgs(this.PId,e));					
					b = false;
					break;
			}
			
			if (b)
			{
				HandleMenuItemAction(null,ai);						
			}

			e.Handled = b;			
		
			base.OnKeyPress(e);		
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{		
			if (! e.Handled)
			{
				int line;
				int al = ActiveLine;
			
				switch (e.KeyCode)
				{
					case Keys.End:
						line = Lines;
						FireLineChange(line);
						break;
					case Keys.Home:
						line = 1;
						FireLineChange(line);
						break;
					case Keys.Left:
						break;
					case Keys.Up:
						if (ActiveLineOk)
						{
							line = al == 0 ? Lines : al - 1;
							line = Math.Max(1,line);
							FireLineChange(line);
						}
						break;
					case Keys.Right:
						break;
					case Keys.Down:
						if (ActiveLineOk)
						{		
							line = al == Lines ? 0 : al + 1;
							FireLineChange(line);						
						}
						break;
					case Keys.F5:
						ReFresh(true);
						break;
					default:
						RaiseSomeKeyDown(this,new SomeKeyDownEventArgs(this.PId, e));
					   	break;
				}
			}
			
		
			base.OnKeyDown(e);		
		}
		
		private void UpdateState()
		{
			if (_contextMenu != null)
			{
				_contextMenu.UpdateState();
			}  
			
			// The main viewer is checked for null here, so this can run before it exists.
			if (Module.GetMainViewer() != null)
			{
				Module.GetMainViewer().UpdateState(_activDlg);
			}
		}

		private void ExportGroups()
		{
			GCadStatic.CadTreeViews.ExportGroups();
		}

		private void ShowContextMenu()
		{
			if (_contextMenu != null)
			{
				Point p;
				
				Point c = MousePosition;
				// MousePosition is in screen coordinates; the menu is shown at the matching client
				// point.
				p = PointToClient(c);
				
				_contextMenu.Show(this, p);
			}
		}
		
		private void ShowMainViewer(DlgID id)
		{
			// Clears the viewer's current interactive action before the main viewer switches to
			// the dialog page.
			_Viewer.ReSetAction();
			UpdateMainViewer(id);
		}
		
		private void UpdateMainViewer(DlgID id)
		{
			_activDlg = id;
			Module.GetMainViewer().UpdatePage(this, id);	
			
			ReFresh(false);
		}
		
		private void OnVisualizeEle(object sender, VisualizeEleEventArgs ea)
		{
			IVisuEle isve = null;
		
			// Events are handled only while this page is the data target, and only when they come
			// from another page.
			if (_main.NPtViewToUse == this && ea.NotSamePId(base.PId))
			{
				isve = ea._ele;
				
				if (isve != null)
				{
					uint line;
					bool b1;
					VisuEvType eventThr;
					bool b2;

					b1 = false;
					b2 = false;
					
					line = (uint) ea._line;
					
					eventThr = (VisuEvType) ea.ChangeCode();
					// Show-type events display points and set b1; hide events clear points and set
					// b2. move_cur and show_alg display points but leave the geometry shape alone.
					switch (eventThr)
					{
						case VisuEvType.show:
							_Viewer.VisuDisplayPts(isve, line);
							b1 = true;
							break;
						case VisuEvType.show_act:
							_Viewer.VisuDisplayPts(isve, line);
							b1 = true;
							break;
						case VisuEvType.show_act_mess:
							_Viewer.VisuDisplayPts(isve, line);
							b1 = true;
							break;
						case VisuEvType.hide:
							_Viewer.VisuClearPts(isve);
							b2 = true;
							break;
						case VisuEvType.hide_act:
							_Viewer.VisuClearPts(isve);
							b2 = true;
							break;					
						case VisuEvType.move_cur:
							_Viewer.VisuDisplayPts(isve, line);
							break;
						case VisuEvType.set_attien:
							_Viewer.VisuReplacePntAtn(isve,line);
							b1 = true;
							break;
						case VisuEvType.show_alg:
							_Viewer.VisuDisplayPts(isve, line);
							break;
						case VisuEvType.show_dev:
							_Viewer.VisuDisplayPtsDev(isve, line);
							b1 = true;
							break;
					}
					
					// With no document selected, the geometry shape is updated or cleared and the
					// view is refitted and fully refreshed; otherwise a light redraw is enough.
					if (_Viewer.SelectedDoc == null)
					{
						if (b1)
						{			
							_Viewer.UpdateGeoShape(isve);
						}
						if (b2)
						{			
							_Viewer.ClearGeoShape(isve);
						}

						ReSize();
						ReFresh(true);
					}
					else
					{
						ReFresh(false);
					}
				}
			}
		}

		private unsafe void AddDelegates()
		{
			// Subscriptions must be paired with RemoveDelegates. Removing with new delegate
			// instances still works, because delegates compare equal when both target and method
			// match.
			Module.GetDocManager().DocumentRemoved += new GDocumentHandler(OnDocRemoved);
			Module.GetDocManager().DocumentChanged += new GDocumentHandler(OnDocChanged);
			
			Module.GetEventHub().VisualizeEle += new VisualizeEleEventHandler(OnVisualizeEle);
		}

		private unsafe void RemoveDelegates()
		{
			Module.GetDocManager().DocumentRemoved -= new GDocumentHandler(OnDocRemoved);
			Module.GetDocManager().DocumentChanged -= new GDocumentHandler(OnDocChanged);
			
			Module.GetEventHub().VisualizeEle -= new VisualizeEleEventHandler(OnVisualizeEle);
		}

		private void FireLineChange(int line)
		{
			FireChange(line, (int)VisuEvType.move_cur);
		}		
		
		private void FireChange(int line, int code)
		{
			RaiseVisualizeEle(this, new VisualizeEleEventArgs(PId, null, line, code));
		}

		private unsafe void OnDocChanged(object source, KOCXDEDoc * doc)
		{
			object[] o = null;
		
			// Pointers cannot be boxed, so the document is wrapped in an IntPtr for Invoke, which
			// blocks until the UI thread has run the handler.
			if (this.InvokeRequired)
			{
				o = new Object[1];
				IntPtr ptr = new IntPtr(doc);
				o[0] = ptr;
				
				this.Invoke(new XdeDocDelegate(UpdateGroupsInt), o);
			}
			else
			{
				_groupView.UpdateGroups(doc);
			}
		}

		private unsafe void OnDocRemoved(object source, KOCXDEDoc * doc)
		{
			object[] o = null;
		
			// Same marshalling as OnDocChanged, so removal always runs on the UI thread.
			if (this.InvokeRequired)
			{
				o = new Object[1];
				IntPtr ptr = new IntPtr(doc);
				o[0] = ptr;
				
				this.Invoke(new XdeDocDelegate(RemoveDocInt), o);
			}
			else
			{
				RemoveDoc(doc);
			}
		}
		
		/// <summary>
		/// The ref IntPtr parameter receives the boxed pointer that OnDocChanged and OnDocRemoved
		/// place in their argument arrays.
		/// </summary>
		private unsafe delegate void XdeDocDelegate(ref IntPtr doc);
	
		private unsafe void UpdateGroupsInt(ref IntPtr ptr)
		{
			UpdateGroups((KOCXDEDoc *)ptr.ToPointer());
		}

		private unsafe void RemoveDocInt(ref IntPtr ptr)
		{
			RemoveDoc((KOCXDEDoc *)ptr.ToPointer());
		}
		
		private unsafe void UpdateSelection()
		{
			GPrsGroupedShape gi = null;
			GShapeGroup sg = null;
			
			gi = null;
			// The viewer's selection is pushed to both trees. The selected document is published
			// only when one exists, so on null the earlier document stays recorded.
			sg = _Viewer.SelectedShapes;
			
			_shapeView.SelectedShapes = sg;
			_groupView.SelectedShapes = sg;
			
			gi = _Viewer.SelectedDoc;
		
			if (gi != null)
			{
				GCadStatic.CadTreeViews.SelectedDocument = gi.Doc;
				_shapeView.SelectedDocument = gi.Doc;
				_groupView.SelectedDocument = gi.Doc;
			}

			_contextMenu.UpdateState();
		}

		private unsafe void SetProjection(int m)
		{
			// Projection changes affect the whole scene, so a full refresh follows.
			Module.ViewSetProjection((KOCView*)_View,(uint)m);		
		
			ReFresh(true);				
		}

		private void RaiseVisualizeEle(object sender, VisualizeEleEventArgs ea)
		{
			// Raising through the hub lets every subscribed page, including this one, receive the
			// event; OnVisualizeEle filters by PId.
			Module.GetEventHub().OnVisualizeEle(sender, ea);
		}

		private void RaiseSomeKeyPress(object sender, SomeKeyPressEventArgs ea)
		{
			Module.GetEventHub().OnSomeKeyPress(sender,ea);
		}
		
		private void RaiseSomeKeyDown(object sender, SomeKeyDownEventArgs ea)
		{
			Module.GetEventHub().OnSomeKeyDown(sender,ea);
		}

		/// <summary>
		/// Raised by RemoveView with this page's PId, so the owner can take the page away.
		/// </summary>
		public event GQViewEventHandler RemoveFromParent;
	}
}
