/*
 * Shows measurement data in a list view whose 1-based lines each carry an integer discriminant,
 * and wraps that list in a box control. The box stacks the list at the top, a traffic light under
 * it and three labels along the bottom edge, and recomputes that layout on every resize. Light
 * changes and element data text reach the list through the box. Line numbers passed to the list
 * methods count from 1 and map to item index line-1; out-of-range lines are rejected rather than
 * thrown on.
 */
using System;
using GSys;
using DBs;

namespace Apl
{

public partial class GQVisuDataListView : GDDListView
{   
#pragma warning disable 1591   
/// <summary>
/// Filled once by InitStatic from the static constructor and read through the NthBaseDsc indexer;
/// it has nine entries, so valid indices are 0 to 8.
/// </summary>
private static int [] _Ele3DBaseDscs;
static GQVisuDataListView()
{
InitStatic();
}

/// <summary>
/// Entry i belongs to 1-based line i+1; GetDscAt and FindDscLine both rely on that offset.
/// </summary>
private int [] _Dscs;
#pragma warning restore 1591	
private GQVisuMeasPage _Parent;
private int            _Lines;
#pragma warning disable 1591
/// <summary>
/// Reads the child element named nam and writes its text into the column keyed by the same name, so
/// a column with that key must exist.
/// </summary>
private void UpdateHeader(GXmlElement child1, string nam)
{
var e = new GLanString (child1.FindNamedXmlEle(nam));
Columns[nam].Text = e.Value;
}
public    override Type  TypeOfItems        {get{return null;}}
public    virtual  int   Lines               {get{return _Lines;}}
#pragma warning restore 1591
public    GQVisuDataListView (GQVisuMeasPage p)
{
_Parent        = p;
InitInst ();
}	
private void   UpdateSize                ()
{
AutoResizeColumns(System.Windows.Forms.ColumnHeaderAutoResizeStyle.HeaderSize);
}
/// <summary>
/// Stammvariationsdiskriminante
/// </summary>
[System.Runtime.CompilerServices.IndexerName("NthBaseDsc")]
public   virtual int this [int i] {get {return _Ele3DBaseDscs[i];}}
/// <summary>
/// Diskriminante der Zeile am
/// </summary>
/// <param name="at">Zeile, deren Diskriminante erfragt wird</param>
public int GetDscAt          (int at)
{
// Gives 0 for any line outside 1.._Lines; for at=3 it returns _Dscs[2].
int res=0;
if ((at>=1)&&(at<=_Lines))
	{
	res =	_Dscs[at-1];	
	}
return res;
}
int _Digits;
public int  Digits
	{
	get {return _Digits;}
	set
		{
		_Digits=value;
		}
	}
public bool UpdValueAt (int lin,int col,GSysString s)
{
// Only columns 2 to 5 are writable, mapped to SubItems 1 to 4, so the first column can't be
// changed here; lin=2, col=3 writes Items[1].SubItems[2]. Out of range returns false and changes
// nothing.
bool  res = (lin>=1)&&(lin<=_Lines)&&(col>=2)&&(col<=5);
if (res)
	{
	Items[lin-1].SubItems[col-1].Text = s.Value; 
	}
return res;
}
public int FindDscLine (int dsc)
{
int res =-1;
int[] b =_Dscs;
bool ok;
do 
	{
	++res;
	ok = (dsc==b[res]);		
	} while ((!ok)&&(res<_Lines));

return ok?res+1 : 0;	
}
/// <summary>
/// The list accepts no dropped data.
/// </summary>
public override bool DropDataHere(System.Windows.Forms.DragEventArgs ea,IDragDropSource dds,uint eff)
{
return false;
}
protected override void OnVisibleChanged (EventArgs e)
{
// Columns are refitted to their headers whenever the list is shown or resized.
UpdateSize();
base.OnVisibleChanged (e);
}      
protected override void OnSizeChanged (EventArgs e)
{
UpdateSize();
base.OnSizeChanged (e);
}      

private static void InitStatic  ()
{
_Ele3DBaseDscs = new[]{22564,22820,23076,21796,22052,22308,16676,16932,17188}; 
}
#pragma warning restore 1591
}//***********************************************************************
//**************
public class GQVisuDataBox: System.Windows.Forms.Control
{
private GQVisuDataListView  _Data;
private GTrafficLight       _TrafficLight;
private System.Windows.Forms.Label         _LeftLabel;
private System.Windows.Forms.Label         _RightLabel;
private System.Windows.Forms.Label         _InOutLabel;
public GQVisuDataBox (GQVisuMeasPage p)
{
try
	{
	InitInst(p);
	}
finally
	{
	}
}
public GQVisuDataListView Data         {get {return _Data;}}
/// <summary>
/// Norm turns null or empty text into two spaces, so the auto-sized label still has text to size to
/// before the layout is redone.
/// </summary>
public string             CalcType     {set {_LeftLabel.Text  = Norm(value);UpdateSize();}}
public string             ApproxType   {set {_RightLabel.Text = Norm(value);UpdateSize();}}
public bool               IsOuter      
	{
	set
		{
		if (value) {_InOutLabel.Text="Outer";}
		else       {_InOutLabel.Text="Inner";}
		UpdateSize();
		}
	}
/// <summary>
/// The list is asked to update its data after every light change.
/// </summary>
public void              SetLights (TrafficLight light)
{
_TrafficLight.SetLights(light);
_Data.UpdateData();
}
public void              UseEleDataText (string xmlstr)
{
_Data.UseEleDataText(xmlstr);
}

protected override void OnResize(EventArgs e)
{
UpdateSize();
base.OnResize(e);
}
private              void         UpdateSize     ()
{
// Layout example: client 300x120, light height 18 gives list height 102; a label 15 high sets the
// label row to 120-3-15=102. A right label 40 wide sits at x=300-8-40=252, and an In/Out label 30
// wide sits 4 px left of it at 218. The light is centred horizontally at y=100.
var client    = ClientSize;
int middle    = client.Height-_TrafficLight.Height;
int heightB   = -3-_RightLabel.Height;              ;
int hBottom   = client.Height+heightB;
int widthR    = -8-_RightLabel.Width;
int wRight    = client.Width+widthR;
int localtionB= wRight-_InOutLabel.Width-4;
_Data.Height                       = middle;
_TrafficLight.Location             = new System.Drawing.Point((client.Width-_TrafficLight.Width)/2,middle-2);
_LeftLabel.Location                = new System.Drawing.Point(4,hBottom);
_InOutLabel.Location               = new System.Drawing.Point(localtionB,hBottom);
_RightLabel.Location               = new System.Drawing.Point(wRight,hBottom);
}
private void InitInst        (GQVisuMeasPage p)
{
// The label positions given here are temporary; UpdateSize moves them on the first resize.
_Data         = new GQVisuDataListView(p);
_Data.Dock    = System.Windows.Forms.DockStyle.Top;
// The light is built with height 18, which also fixes its lamp size.
_TrafficLight = new GTrafficLight(18);
_LeftLabel    = CreateLabel(   8,4);
_InOutLabel   = CreateLabel( 100,4);
_RightLabel   = CreateLabel( 152,4);
BackColor = System.Drawing.Color.Gainsboro;
Controls.Add(this._Data);
Controls.Add(this._LeftLabel);
Controls.Add(this._RightLabel);
Controls.Add(this._InOutLabel);                       
Controls.Add(this._TrafficLight);
}
private static   string                      Norm              (string s)
{
string res =  ((s!=null)&&(s.Length>0))
	?s
	:"  ";
return res;
}
private     System.Windows.Forms.Label       CreateLabel       (int x,int y)
{
// Labels are auto-sized with a white background and a single border; their text starts empty.
var   l                = new System.Windows.Forms.Label();
l.BackColor            = System.Drawing.Color.White;
l.BorderStyle          = System.Windows.Forms.BorderStyle.FixedSingle;
l.Location             = new System.Drawing.Point(x,y);
l.AutoSize             = true;
l.Text                 = string.Empty;
l.TextAlign            = System.Drawing.ContentAlignment.MiddleLeft;
return l;
}

}// //***********************************************************************
}
