using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using GSys;
namespace GCad
{
	// using clauses


/// <summary>
/// A panel receives its view box and worker through Init, separately from construction.
/// </summary>
public interface IDialogPanel
{
/// <summary>
 /// gets or sets the title of the dialog panel
 /// </summary>
 string Title { get; set; }
 /// <summary>
 /// initializes the dialog panel - passes the view box and the worker to the panel
 /// </summary>
 /// <param name="view">the view box</param>
 /// <param name="state">the worker</param>
 void Init(GQViewBox view, GVBWorker state);
 /// <summary>
 /// sets the visibility of the dialog panel
 /// </summary>
 /// <param name="v">bool visibility</param>
 void SetVisible(bool v);
}


public interface IPaintableTreeView
{
 /// <summary>
 /// do the painting here !
 /// </summary>
 /// <param name="e">PaintEventArgs</param>
 void DoPaint(PaintEventArgs e);
 /// <summary>
 /// call DoDefWndProc at end of treeview's wndProc
 /// </summary>
 /// <param name="msg">Message</param>
 void DoDefWndProc(ref Message msg);
 /// <summary>
 /// treeview's wnd handle
 /// </summary>
 IntPtr Handle {get;}
 /// <summary>
 /// treeview's size
 /// </summary>
 Size MSize {get;}
}

/// <summary>
/// The view is settable, but whether it may be used is read-only.
/// </summary>
public interface IMainWindow
{
 GQViewBox NPtViewToUse {get; set;}
 bool NPtViewToUseEnabled {get;}
}

public interface IDocTreeView
{
 unsafe void Add(OCAS.KOCXDEDoc* doc);
 unsafe void Remove(OCAS.KOCXDEDoc* doc);
 void Clear();
 GDocData CurrentDocument{get;}
 unsafe OCAS.KOCXDEDoc* SelectedDocument {set;}
}

public interface IViewPageHandler
{
 /// <summary>
 /// loads a document model into the current viewbox
 /// </summary>
 bool LoadModel();
 /// <summary>
 /// saves a document model and updates it from the current viewbox
 /// </summary>
 void SaveModel();
 IViewBox CurrentView{get;}
}

/// <summary>
/// Project reads a native point, so it needs an unsafe context, and Legends and Frames are untyped
/// lists whose items need casting.
/// </summary>
public interface IQProjection
{
 bool SnapToGrid {get;}
 bool AutoLayout {get;}
 float ScaleFactor {get;}
 PointF PaperOffset {get;}
 RectangleF ViewBounds {get;}
 RectangleF ClrTBounds {get;}
 IList Legends {get;}
 IList Frames {get;}
 Image ClrTblImg {get;}
 unsafe PointF Project(K3DP* pt);
 RectangleF RectToScreen(RectangleF rect);
 PointF PointToScreen(PointF pt);
 PointF PointToPaper(PointF pt);
}

/// <summary>
/// Document and group members take or return native pointers and need an unsafe context.
/// </summary>
public interface IViewBox : GSys.IMenuItemActionTarget
{
 IDocTreeView ShapeView {get;}
 IDocTreeView GroupView {get;}
 GViewer Viewer {get;}
 unsafe OCAS.KView* View {get;}
 bool AllowSelect {get;}
 unsafe void AddDoc(OCAS.KOCXDEDoc* doc);
 unsafe void RemoveDoc(OCAS.KOCXDEDoc* doc);
 unsafe void ViewDoc(OCAS.KOCXDEDoc* doc);
 void RemoveView();
 void CopyView();
 void ClearView();
 unsafe OCAS.KOCGroup* AddGroup(string name, KBaseGeoEle.GeoTyp typ);
 unsafe OCAS.KOCGroup* MergeGroup(string name, KBaseGeoEle.GeoTyp typ);
 void RemoveGroup();
 void SelectSubGroup(bool @in);
 /// <summary>
 /// fitall chooses whether the view is refitted as well as redrawn.
 /// </summary>
 void ReFresh(bool fitall);
 /// <summary>
 /// updates the context menu based on the selection mode
 /// do not use for full re-creation
 /// </summary>
 void UpdateContextMenu();
 void CloneMenuItem(GDef.GContextMenu menu, GSys.ActionId action);
}
/// <summary>
/// Center is 0, and the others run clockwise around the border from TopLeft as 1 to MiddleLeft as
/// 8.
/// </summary>
public enum Anchors:int {
  Center,
  TopLeft, 
  TopCenter, 
  TopRight, 
  MiddleRight, 
  BottomRight, 
  BottomCenter, 
  BottomLeft, 
  MiddleLeft
  
 }
}
