/*
 * Drives point-element visualization in a view box. Keys move the active line, and left-button
 * drags select. DisplayEle turns each visualization change code into redraws, point clearing or
 * closing the dialog. Every step reads and writes the shared QdsPtsPool, which holds the current
 * CAD element, its active line, its points and its geometry shape, and displays through Viewer and
 * ViewBox. _ShowEvaActNom makes sure the actual-to-nominal dialog is opened only once until a mode
 * change or a new collection resets it.
 */
using System.Drawing;
using System.Windows.Forms;
using OCAS;
using GSys;
using Apl;
using DBs;
namespace GCad
{
 using Brush	        = System.Drawing.Brush;
 using Font	            = System.Drawing.Font;
 using Graphics	        = System.Drawing.Graphics;
 using Icon	            = System.Drawing.Icon;
 using Matrix	        = System.Drawing.Drawing2D.Matrix	;

public partial class GVBVisuEle : GVBPnts
{
 //+++ Felder
 //--- Steuerung der Dialoge;
 private bool _ShowEvaActNom;
 /// <summary>
 /// Starts false and is written only through ShowSeq.
 /// </summary>
 private bool _showseq;

 //+++ Konstruktoren
 public GVBVisuEle(GQBaseViewBox vb)
  :base(vb)
 {
  _showseq = false;
  return;
 }

 //+++ Zusätzliche Message-Handler
public override void OnActivate()
{
 return;}

public override bool OnDeActivate()
{
 return false;}

//+++ Message Handling
//==== virtuelle Funktion von OObject: Key down
public override bool HandleKeyDown(KeyEventArgs ea)
{
 // Acts only when the event is still unhandled, the viewer has a valid active line and the pool's
 // element has points; returns true only if a handled key changed the line.
 bool retVal = false;
 int c;
 if (!ea.Handled && Viewer.ActiveLineOk)
 {
  if (QdsPtsPool.CadEle !=null && QdsPtsPool.CountCadElePoints > 0)
  {
   c = Viewer.ActiveLine;
   int lines = Viewer.Lines;
   switch (ea.KeyCode)
   {
    case Keys.End:
     ViewBox.FireLineChange(lines);
     QdsPtsPool.CadEleLine=(uint)lines;
     retVal = true;
     break;
    case Keys.Home:
     ViewBox.FireLineChange(1);
     QdsPtsPool.CadEleLine=1;
     retVal = true;
     break;
    case Keys.Up:
     {
     int c1,c2;
     c1 = (c == 0 ? lines : c - 1);
     c2 = (1 > c1 ? 1 : c1);
     ViewBox.FireLineChange(c2);
     QdsPtsPool.CadEleLine=(uint)c2;
     retVal = true;
     break;
     }
    case Keys.Down:
     if (c>0)
     {
      int c1;
      c1 = (c == lines ? 0 : c + 1);
      ViewBox.FireLineChange(c1);
      QdsPtsPool.CadEleLine=(uint)c1;
      retVal = true;
     }
     break;
   }
   // After any line change the pool points are rebuilt from the view box's evaluation data and
   // then redrawn.
   if (retVal)
   {
    GCadEvaPntsData d;
    d=ViewBox.EvaPntsData;
    QdsPtsPool.UpdatePnts(d,GenPntsData);
    DisplayQdsPts();
   }
  }
 }
 return retVal;
}



 //+++ UI-Handler
//==== virtuelle Funktionen von OObectTracker
public override bool HandleMouseMove(MouseEventArgs e)
{
 bool retVal = false;
 int x,y;
 x = e.X;
 y = e.Y;
 // Ctrl-drag calls ShiftSelect and a drag with no modifier calls Select; Shift alone or any Alt
 // drag returns false.
 if (e.Button==MouseButtons.Left && !GSysTabPage.AltDown)
 {
  if (GSysTabPage.CtrlDown)
  {
   ViewBox.ShiftSelect(false,x,y);
   retVal = true;
  }
  else if (!GSysTabPage.ShiftDown)
  {
   ViewBox.Select(false,x,y);
   retVal = true;
  }
 }
 return retVal;
}

public unsafe void DisplayEle(VisualizeEleEventArgs ea)
{
 GQVisuPtsEle ele;
 ele = ea._ele;
 // A null element is ignored. disppts and update record which follow-up steps below run.
 if (ele!=null)
 {
  uint line;
  bool disppts;
  bool update;
  disppts = false;
  update = false;
  line = (uint)ea._line;
  switch(ea.ChangeCode())
  {
   case VisuCC.VisuModeChanged:
    DisplayPts(ele,line);
    disppts=true;
    update=true;
    // A mode change clears the flag, so the actual-to-nominal dialog may open again.
    _ShowEvaActNom = false;
    break;
   case VisuCC.VisuNewEle:
    {
    DisplayPts(ele,line);
    disppts=true;
    break;
    }
   case VisuCC.VisuNewEleAndMode:
    DisplayPts(ele,line);
    disppts=true;
    update=true;
    break;
   case VisuCC.VisuDestroy:
    // The bitmap is saved and the points cleared while the pool still holds the element; only then
    // is it detached and the dialog closed.
    SaveBitmap();
    ClearPts(ele);
    QdsPtsPool.CadEle=null;
    ViewBox.CloseDialog();
    break;
   case VisuCC.VisuDestroyEle:
    {
    SaveBitmap();
    ClearPts(ele);
    QdsPtsPool.CadEle=null;
    ViewBox.CloseDialog();
    break;
    }
   case VisuCC.VisuLineChanged:
    DisplayPts(ele,line);
    break;

   case VisuCC.VisuAtnReplaced:
    ReplacePntAtn(ele,line);
    break;
   case VisuCC.VisuPntChanged:
    DisplayPts(ele,line);
    break;
   // Deviation changes trigger nothing until VisuDevReCalculated arrives.
   case VisuCC.VisuDevChanged:
    break;
   case VisuCC.VisuDevReCalculated:
    DisplayPtsDev(ele,line);
    disppts=true;
    break;
  }

  bool sete,setnom,empty;
  // Rebuilds the shape when points were shown and either no document is selected, or the selected
  // document requests a nominal-surface update and the element has no valid nominal shape id.
  sete = disppts && Viewer.SelectedDoc==null;
  setnom = disppts
   && Viewer.SelectedDoc!=null && Viewer.SelectedDoc.Doc->bNomSrfUpd
   && !ele.NomShapeIdOk();
  empty = disppts && Viewer.SelectedDoc != null && Viewer.SelectedDoc.IsEmpty();
  if (sete || setnom)
  {
   if (ele.ActDataValid) UpdateGeoShape(ele);
  }
  
  // Resize and fit happen only for VisuModeChanged or VisuNewEleAndMode, and only with no selected
  // document or an empty one.
  if ((sete || empty) && update)
  {
  ViewBox.ReSize();
  ViewBox.ReFresh(true);
  }
  
  if (QdsPtsPool.IsActDev()
   && !_ShowEvaActNom)
  {
   _ShowEvaActNom = true;
   ViewBox.ActivateDialog(ActionId.AcIdEvaActToNom);
  }

 }
}


 //+++ gekapselte Funktionen

public void RefreshEle()
{
 // Surfaces are updated before the points are rebuilt and drawn.
 UpdSrf();
 GCadEvaPntsData d;
 d=ViewBox.EvaPntsData;
 QdsPtsPool.UpdatePnts(d,GenPntsData);
 DisplayQdsPts();
}

 //+++ Properties

public bool ShowSeq
{
 set
 {_showseq = value;}
}

 //##### private
 //+++ Properties
private GCadEvaPntsData EvaPntsData
{
 get
 {return ViewBox.EvaPntsData;}
}

private GQVisuPtsEle VisuEle
{
 get
 {
  GVQuindosPtsPool x;
  x = QdsPtsPool;
  // Yields null while the pool has no CAD element.
  return x.CadEle !=null ? x.CadEle.VisuEle : null;
 }
}

private GCadEle CadEle
{
 get
 {return QdsPtsPool.CadEle;}
 
 set
 {QdsPtsPool.CadEle = value;}
}

private uint CountCadElePoints
{
 get
 {return QdsPtsPool.CountCadElePoints;}
}

private uint CadEleLine
{
 get
 {return QdsPtsPool.CadEleLine;}
 set
 {QdsPtsPool.CadEleLine=value;}
}

// Routinen für die Dialogverwaltung

private void OnNewColl()
{
 _ShowEvaActNom = false;
}

private void OnLeaveColl()
{
 ViewBox.CloseDialog();
}

// Routinen für das erzeugen des Shapes

private bool UseCadEle(GQVisuPtsEle ele)
{
 return QdsPtsPool.UseCadEle(ele);
}

private void ClearPts(GQVisuPtsEle ele)
{
 // Runs only if the element belongs to the pool and there are points; the geometry shape is
 // removed with them.
 if (QdsPtsPool.UseCadEle(ele) && QdsPtsPool.QdsPntAry.Count>0)
 {
  QdsPtsPool.QdsPntAry.ClearPnts();
  DisplayQdsPts();
  RemoveGeoShape();
 }
}

private void SetNoPts()
{
 QdsPtsPool.CadEle = null;
}

private void ReplacePntAtn(GQVisuPtsEle ele, uint line)
{
 if (QdsPtsPool.UseCadEle(ele))
 {
  // The pool's line is set before ReplacePointAtn, which receives only the evaluation data.
  QdsPtsPool.CadEleLine = line;
  GCadEvaPntsData d;
  d = ViewBox.EvaPntsData;
  QdsPtsPool.ReplacePointAtn(d);
  DisplayQdsPts();
 }
}

private void DisplayPtsDev(GQVisuPtsEle ele, uint line)
{
 if (QdsPtsPool.UseCadEle(ele))
 {
  // Deviations are recomputed from actual data before the points are redrawn.
  ViewBox.EvaPntsData.RefreshDevFromAct();
  DisplayPts(ele,line);
 }
}

private unsafe void UpdateGeoShape(GQVisuPtsEle ele)
{
 if (QdsPtsPool.UseCadEle(ele) )
 {
  if (QdsPtsPool.CountCadElePoints > 0)
  {
   KOCAISConstructShape* shape = null;
   // A missing shape is built, displayed and made the viewer's geo-shape mode, followed by a full
   // refresh; an existing one is only redisplayed.
   if (QdsPtsPool.GeoShape == null)
   {
    shape = QdsPtsPool.UpdateGeoShape() ;
    if (shape != null)
    {
     Viewer.SetNativeContext();
     Viewer.DisplayShape((KOCAISShape*)shape, false);
     Viewer.SetModeGeoShp((KOCAISShape*)shape);
     DisplayQdsPts();
     ViewBox.ReFresh(true);
    }
   }
   else
   {
    shape = QdsPtsPool.UpdateGeoShape();
    if (shape != null)
    {
     Viewer.Redisplay((KOCAISShape*)shape);
    }
   }

  }
  // Set whenever the element belongs to the pool, even when it has no points.
  Viewer.SelectionMode = 13;
 }
}

private unsafe void RemoveGeoShape()
{
 if(QdsPtsPool.GeoShape!=null && QdsPtsPool.GeoShape.Shape != null)
 {
  // The native shape is erased only if present, but the pool reference is cleared in every case.
  Viewer.Erase((KOCAISShape*)QdsPtsPool.GeoShape.Shape);
 }
 QdsPtsPool.GeoShape = null;
}

 private unsafe void UpdSrf()
 {
  KBaseGeoEle.GeoTyp gt;
  K3DEle* ke;
  bool useSrf = Module1.EnvUseNomSurfaces(Module1.Env());
  // Runs only with no selected document or one requesting a nominal-surface update, and only for
  // block or path elements. With nominal surfaces off the shape is removed; otherwise it is built
  // if missing and the view refreshed.
  if( Viewer.SelectedDoc == null  
    || (Viewer.SelectedDoc != null && Viewer.SelectedDoc.Doc->bNomSrfUpd) )
 {
  GVQuindosPtsPool x;
  x=QdsPtsPool;
  if(x.CadEle!=null && x.CadEle.VisuEle != null)
  {
   x=QdsPtsPool;
   ke =  x.CadEle != null ? x.CadEle.VisuEle.Ele : null;
   if(ke!=null)
   {
    gt = (KBaseGeoEle.GeoTyp)ke->iGlsTyp;
    if( gt == KBaseGeoEle.GeoTyp.K3DEIsBlock || gt == KBaseGeoEle.GeoTyp.K3DEIsPath)
    {
    if(!useSrf)
    {
     RemoveGeoShape();
    }
    else
    {
     if(QdsPtsPool.GeoShape==null)
      UpdateGeoShape(QdsPtsPool.VisuEle);
     ViewBox.ReFresh(true);
    }
   }
  }
 }
 }
}
}
}
