/*
 * Draws a three-lamp traffic light whose state is an integer bit code; OnPaint reads bit 2 as red,
 * bit 1 as yellow and bit 0 as green. SetLights may be called from any thread and marshals the
 * repaint to the control's thread. Lamp rectangles are recomputed on resize from the height,
 * capped by the width. A click is mapped to a lamp code and reported to a parent that implements
 * IClickable.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using GSys;
using DBs;

namespace Apl
{

public class GTrafficLight: Control
{
/// <summary>
/// Guards CreateBounds against a nested run, since changing Height inside it triggers a resize.
/// </summary>
private bool         _SetBoundsFlag;
private int          _BitCode;
private RectangleF   _RedBounds;
private RectangleF   _YellowBounds;
private RectangleF   _GreenBounds;
public     GTrafficLight  (int hh)
{
try
	{
	InitInst(hh);
	}
finally
	{
	}
}
public void SetStop        (){SetLights(TrafficLight.Red   );}
public void SetAttnStop    (){SetLights((TrafficLight.Red | TrafficLight.Yellow) );}
public void SetAttnGo      (){SetLights(TrafficLight.Yellow   );}
public void SetGo          (){SetLights(TrafficLight.Green );}
public void SetLights(TrafficLight light)
{
// The code replaces all bits; from another thread BeginInvoke queues the refresh without waiting.
_BitCode = (int)light;
if (InvokeRequired) {BeginInvoke(new MethodInvoker(ExecRefresh));}
else {ExecRefresh();}
}
public void YellowOn  ()
{
// Both methods act only while the red bit is clear; YellowOff replaces the whole code with green.
if (((_BitCode>>2)&1)==0)
	{
	SetLights(TrafficLight.Yellow);
	}
}
public void YellowOff ()
{
if (((_BitCode>>2)&1)==0)
	{
	SetLights(TrafficLight.Green );
	}
}
	
protected override void OnResize(System.EventArgs e)
{
CreateBounds();
base.OnResize (e);
}
protected override void OnPaint (PaintEventArgs pea)
{
// Bounds are built here if a resize ran before the handle existed.
if (_RedBounds.IsEmpty){CreateBounds();}
Graphics g= pea.Graphics;
DrawLight(g,_RedBounds   ,Color.Red   ,(((_BitCode>>2)&1)!=0));
DrawLight(g,_YellowBounds,Color.Gold  ,(((_BitCode>>1)&1)!=0));
DrawLight(g,_GreenBounds ,Color.Green ,(((_BitCode>>0)&1)!=0));
}

protected override void OnClick(EventArgs e)
{
try
	{
	System.Drawing.Point mp = MousePosition;
	System.Drawing.Point cp = this.PointToClient(mp);
	// Codes are 1 red, 2 yellow, 3 green, 0 for a click outside the lamps; the parent is told even
	// for 0, and exceptions are dropped.
	uint code = 0;
	System.Drawing.PointF p2 = (PointF)cp;
	if (_RedBounds.Contains(p2))  
		{
		code=1;
		}
	else
		{
		System.Drawing.PointF p1 = (PointF)cp;
		if (_YellowBounds.Contains(p1))  
			{
			code=2;
			} 
		else
			{
			System.Drawing.PointF p = (PointF)cp;
			if (_GreenBounds.Contains(p))  
				{
				code=3;
				} 
			}
		}
	IClickable cl = this.Parent as IClickable;
	if (cl!=null)cl.ChildClicked(this,code);
	}
catch (Exception ){}
}
private void InitInst (int hh)
{
_BitCode  = (int)TrafficLight.Green;
// With hh=18 the unit is 3 and a lamp 12, so the minimum width is 3*12+4*3=48 and the minimum
// height 24.
float tl =hh/6f;
float ll = tl*4;
MinimumSize = new Size((int)(ll*3+tl*4),24);
ClientSize = new Size(200,hh);
DoubleBuffered = true;
}
private void DrawLight(Graphics g,RectangleF rect,Color color,bool enabled)
{
if (!rect.IsEmpty)
	{
	try
		{
		g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
		System.Drawing.Drawing2D.PathGradientBrush brush;
		    {
		    System.Drawing.Drawing2D.GraphicsPath path;
		    // A gray shadow offset by a twelfth of the width and a black rim grown by 1 pixel are
		    // drawn first. A lit lamp gets a gradient running from a snow-white point a third into
		    // the lamp out to its colour; an unlit one is plain white.
		    float dd = rect.Width/12;
		    RectangleF rr = rect;
		    rr.Inflate(1,1);
		    rr.X += dd;rr.Y += dd;
		    g.FillEllipse(System.Drawing.Brushes.Gray,rr);
		    rr.X -= dd;rr.Y -= dd;
		    g.FillEllipse(System.Drawing.Brushes.Black,rr);
		    if (enabled)
			    {
			    path= new System.Drawing.Drawing2D.GraphicsPath();
				path.AddEllipse(rect);
				brush= new System.Drawing.Drawing2D.PathGradientBrush(path);
				brush.CenterColor    =Color.Snow;
				brush.CenterPoint    =new System.Drawing.Point((int) (rect.X+rect.Width /3 ),(int)(rect.Y+rect.Height/3));
				brush.SurroundColors =new[] {color};
				g.FillPath(brush,path);
				if (brush!=null) ((System.IDisposable)brush).Dispose(); brush=null;
				if (path !=null) ((System.IDisposable)path ).Dispose(); path =null;
			    }
		    else
			    {
			    g.FillEllipse(System.Drawing.Brushes.White,rect);
			    }
		   }
		}
	catch (Exception ){}
	}
}
private void CreateBounds()
{

if (IsHandleCreated && !_SetBoundsFlag)
	{
	_SetBoundsFlag = true;
	float wdt2=Width*0.5f;
	// The unit is Height/6, capped at Width/16, and when capped the control is shrunk to six units
	// high. For Width 200 and Height 18 the unit is 3 and each lamp 12, giving red at x=79, yellow
	// at 94 and green at 109, all at y=3.
	float lw =Height/6f;
	float la=Width*0.0625f;
	if (lw>la) {lw=la; if (Height>(int)(la*6)) {Height = (int)(la*6);}}
	float ld = 4*lw;
    float ww = 2*lw;
	double xa= wdt2-ww;
	_RedBounds    = new RectangleF((float)(xa-lw-ld),lw,ld,ld);
	_YellowBounds = new RectangleF((float)(xa     ),lw,ld,ld);
	_GreenBounds  = new RectangleF((float)(ww+wdt2+lw),lw,ld,ld);
	_SetBoundsFlag = false;
	Invalidate(); 
	}
}
private void ExecRefresh  () 
{
Refresh();
}
}
}
