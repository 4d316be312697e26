/*
 * Shows a table of GKQEva items whose rows come from the data buffer of a GQVisuEvaEle created in
 * AddDataBuffer. The page is kept in step with a visualization page held in a static field shared
 * by all instances. Entering the page marks the element ready, makes this page host of the dialog
 * page and brings the visualization page to the front; PrepareToExitPage undoes these steps. Items
 * are found by their ESy name string through a 1-based linear scan. AddESy refuses duplicate
 * names, and RemoveESy reports whether a name was present.
 */
using System;

using GSys;
using DBs;

namespace Apl
{

public class GQEditEvaPage : GQTablePage  
{
/// <summary>
/// Static, so every instance talks to the same visualization page; only PrepareToExitPage checks it
/// for null before use.
/// </summary>
protected static GQVisuEvalPage _VisuEvalPage;
protected GQVisuEvaEle   _VisuEvaEle;
 
public    GQEditEvaPage  (GXmlElement xml):base(xml)
{
	try
	{
	_TypeOfItems  = typeof(GKQEva);
	}
	finally
	{
	}
}

private void ReleaseResources() 
{
_VisuEvaEle  = null; 
}
public bool          VisuEvalPageCreated{get{return(_VisuEvalPage!=null);}}
public GQVisuEvaEle  VisuEvaEle        {get{return _VisuEvaEle;}}
/// <summary>
/// Forwards to _VisuEvaEle, so AddDataBuffer must have run before readiness is set.
/// </summary>
public virtual bool  VisuEvaEleReady   {set{_VisuEvaEle.VisuEleReady=value;}}
public virtual uint  CountEvas         {get{return _VisuEvaEle.CountEvas;}}

/// <summary>
/// Uses the `as` cast, so an object that is not a GKQEva comes back as null.
/// </summary>
public GKQEva get_EvaAtn (uint n)     {return  ValidObjAtn((int)n) as GKQEva;}

public override ActionCode this[ActionId macid]
	{
	get
	{
	ActionCode res;
	switch (macid)
		{
		case  ActionId.AcIdLoad:
			{
			// Load is enabled only while the active line is valid; every other action uses the
			// base rule.
			if (!ActiveLineOk) {res=ActionCode.AcCodeDsb;}
			else
				{
				res =ActionCode.AcCodeEnb;
				}
			break;
			}
		default:
			{
			res =base[macid];
			break;
			}
		}
	return res;
	}
	}
public override void BeforeDeletePage ()
{
base.BeforeDeletePage ();
}
protected override void ExecEnableUserInput()
{
// The phase and readiness are set, and the dialog page gets this host, before the base enables
// input. The visualization page is raised and its symbol list refreshed only after that.
Module1.GetMainWnd().IpPhaseCode = GMW.PhaseId.PhaseIdEval;
VisuEvaEleReady       = true;
_TableObjDialogPage.HostTablePage =this;
base.ExecEnableUserInput ();
_VisuEvalPage.MakeTopPage();
_VisuEvalPage.UpdateSymbolList();
}
public unsafe void UpdVisuEvaEle (KQDBEle* ele)
{
// Stores the element pointer and registers this page as editor on the shared visualization page.
VisuEvaEle.Ele     = ele;
_VisuEvalPage.EditEvaPage = this;
}
public void DeleteEvaEleData()
{
NewRAB();
_VisuEvaEle.DeleteEleData();
}
public virtual void ReEvaluate()
{
PaintAll();
}

public     override void UpdActiveLine()
{
UpdActiveLineFromDBA(_RAB.FrsDBA);
}
public override void  PrepareToExitPage ()
{
_TableObjDialogPage.HostTablePage =null;
if(VisuEvalPageCreated)  _VisuEvalPage.HidePage();
NewRAB();
VisuEvaEle.DeleteEvas();
ActiveLine =0;
VisuEvaEleReady=false;
}
public override void AddDataBuffer()
{
_VisuEvaEle = new GQVisuEvaEle ();
TblObjects  = VisuEvaEle.DataBuffer;
}
public unsafe bool AddESy           (KString* s)
{
bool added = (FindEva(s) == null);
if (added)
	{
	GQTblObj obj   =CreateNewObj(TypeOfItems);
	int      iTbl  =(int)Lines+1;
	InsTblObj(iTbl,obj,true);
	get_EvaAtn((uint)iTbl).SetEsyNameStr(s);
	ReEvaluate();
	}
return added;
}
public unsafe bool RemoveESy     (KString* s)
{
bool term_rem = ((FindEva(s))!=null);
if (term_rem)
	{
	// Marking and then deleting the marked lines removes just this item.
	FindEva(s).Marked = true;
	DeleteMarkedLines(false);
	PaintAll();
	}
return term_rem;
}
public unsafe GKQEva FindEva    (KString* s)
{
GKQEva term_found= null;
uint countKk = CountEvas;
if (countKk!=0) 
	{
	// Checks indices 1..CountEvas and returns the first name match; a count of 0 returns null at
	// once.
	uint i =0;do 
		{ 
		i++; 
		term_found=get_EvaAtn(i); 
		if (term_found.SameEsyNameStr(s)){break;}
		term_found=null;
		} while (i<countKk);
	}
return term_found;}
protected override void DrawTypeMarker(System.Drawing.Graphics  gc,int l,float y)
{
System.Drawing.Brush b = System.Drawing.Brushes.White;
var eva = get_EvaAtn ((uint)l);
if (eva.IsBad)
	{
	b = System.Drawing.Brushes.Black;
	}
else
	{
	// Bad items are black; otherwise the rounded value picks the colour: above 100 red, 71 to 100
	// orange, below -100 blue, anything else white. For example 85 gives orange, -150 blue and 50
	// white.
	int tol = Module1.RoundToInt (eva.TolUtilColorCode());
	if (tol>100   ) 
		{
		b = System.Drawing.Brushes.Red;
		}
	else
	if (tol>70    ) 
		{
		b = System.Drawing.Brushes.Orange;
		}
	else
	if (tol<-100   )
		{
		b=System.Drawing.Brushes.Blue;
		}
	}
DrawTypeMarkAt(gc,b,y);
}
public override bool DragDropDataValid (System.Windows.Forms.DragEventArgs ea,IDragDropSource dds)
{
bool valid = (dds!=null);
if (valid)
	{
	GQDBsNameDataNode data = dds.FirstItemToDrop as GQDBsNameDataNode;
	// A node of type PUnEq is accepted directly; anything else, including a null source, is left
	// to the base decision.
	valid = ((data!=null)&&(data.QDaTyId==TypeId.QDaTy.PUnEq));
	if (valid) {return valid;}
	}
return valid = base.DragDropDataValid(ea,dds);
}
protected void RemoveDelegates ()  
{
}
protected override void OnDoubleClick(System.EventArgs ea)
{
_VisuEvalPage.UpdateFromEvas();
base.OnDoubleClick (ea);
}
protected override void OnKeyDown       (System.Windows.Forms.KeyEventArgs ea)
{
if (!ea.Handled)
	{
	// F5 saves the active cell, and Handled is reset to false in both branches, so the base
	// handler still sees every key.
	ea.Handled = true;
	switch (ea.KeyCode)
		{
		case  System.Windows.Forms.Keys.F5:
			{
			ea.Handled=false;
			SaveActiveCell();
			break;
			}
		default:
			{
			ea.Handled=false;
			break;
			}
		}
	}
base.OnKeyDown  (ea);
}
protected override void Dispose (bool a) 
{
	if (a) 
        try        {ReleaseResources(); }
        finally    {base.Dispose(true);}
	else 
        {base.Dispose(false);}
}
}//***********************************************************************
}
