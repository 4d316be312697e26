using System;
using System.Drawing;
using System.Windows.Forms;

namespace GSys
{
public abstract partial class GSysLineControl : GSysSWFControl
{	// All line counting starts with 1, not 0. This is intentional
  // Line counter is a uint, not an int, because it's never negative.

//--- Member functions --------------------------------------------------------

  private void Dtor()
  {
    Controls.Clear();
    // Detaches the handler before disposing, so a late ValueChanged cannot reach a half-torn-down
    // control.
    _VScB.ValueChanged -= VerticalScroll;
    _VScB?.Dispose();  _VScB = null;
  }


  protected override void Dispose(bool disposing)
  {
    if (disposing)
    {
      try
      {
        Dtor();
      } finally
      { base.Dispose(true);
      }
    }
    else
      base.Dispose(false);
  }


  static GSysLineControl()
  {
    InitStatic();
  }


  public GSysLineControl()
  {
    bool gotCtor = false;
    try
    {
      InitInst();  gotCtor = true;
    } finally
    { if (!gotCtor) Dispose(true);
    }
  }


  public virtual int VisibleLines
  {
    get { var s = this.ClientSize;
	  // Truncates to whole lines. With a client height of 400, EditAreaTop 40 and LineHeight 18:
	  // 360 / 18 = 20 lines.
	  return (int)((s.Height - EditAreaTop) / LineHeight);
    }
  }


  public virtual bool LinesNot0 {get {return Lines != 0;}}
  public virtual bool NoLines   {get {return Lines == 0;}}

  public virtual float CharWidth  {get {return _CharBox.Width;}}
  public virtual float CharHeight {get {return _CharBox.Height;}}
  public virtual float LineHeight {get {return CharHeight * 0.9f;}}


  public virtual int LastVisibleLine
  {
    get { var fvl1 = FirstVisibleLine - 1;
		return VisibleLines + fvl1;}
  }


  public virtual float EditAreaHeight
  {
    get { float vl = VisibleLines;
	  return LineHeight * vl;}
  }


  public virtual int VScBWidth
  {
    get{return _VScB.Visible ? _VScB.Width : 0;}
  }


  public    abstract int  EditAreaBegin {get;}
  public    abstract int  EditAreaLeft  {get;}
  public    abstract int  EditAreaTop   {get;}
  public    abstract uint Lines         {get;}
  public    int	  MaxLineLen  {get {return zMaxLineLen;} set {zMaxLineLen = value;}}
  private   int	  zMaxLineLen = 0;


  public virtual int FirstVisibleLine
  {
    get{return VScBValue;}
    set{VScBValue = value;}
  }


  public virtual int VScBValue
  {
    // A hidden bar means everything fits, so the first visible line is 1.
    get{int vv = 1;
	if(_VScB.Visible)
	  vv = _VScB.Value;
	return vv;
	}
    // The range is refreshed from Lines and VisibleLines before the assignment, so the value is
    // applied against the current document size.
    set{SetVScroll();
	_VScB.Val = value;
	}
  }


  public virtual Font UseFont()
  {var mw = SysMainWnd;
	return GSysMainWindow.StdMonospaceFont;
  }


  public void VScroll(object _, EventArgs ea)
  {
    IncUpdateCount();
  }


  public void ResetMaxLineLen()
  {
    MaxLineLen = 0;
  }


  public   int AdjustWidthToMaxLineLen()
  {
    int mllen = MaxLineLen;
	return AdjustWidthToColumns(mllen);
  }

  public   int AdjustWidthToColumns(int columns )
  {
	// Two extra columns of margin. With 80 columns and CharWidth 8 this gives 82 * 8 = 656 pixels.
	var w = CharWidth * (columns + 2);
	return AdjustWidth((int)w);
  }


  public int AdjustWidth(int w)
  {
    var old = Width;
    // The total covers the area left of the text, the text and the scroll bar. It is then raised
    // to at least the tab page's client width, so the control never leaves a gap. For example, 30
    // + 500 + 17 = 547 becomes 600 in a 600-wide page.
    var wnew = EditAreaBegin + w + VScBWidth;
    var gtp = HostTabPage;
    if (gtp != null)  {
	var tob 	      = gtp.ClientSize;
	var tobw	      = tob.Width;
	wnew = tobw > wnew ? tobw : wnew;  //maximum
	  }
    if (old != wnew) Width   = wnew;
    return	   wnew;
  }


  public void MakeHorzScrollable()
  {
    // The host must exist before the page can be switched to horizontal scrolling. Docking left
    // then frees the width so AdjustWidthToMaxLineLen can set it.
    WaitForCreated();
    HostTabPage.MakeHorzScrollable();
	Dock = DockStyle.Left;
    AdjustVScBPosition();
    AdjustWidthToMaxLineLen();
  }


  public void	    SetVScroll()
  {
    uint ll = Lines;
    uint vl = (uint)VisibleLines;
    SetVScBValues((int)ll, (int)vl);
  }


  public void IncVScBValue(int dl)
  {
	  _VScB.IncVal(dl);
  }


  public void SetVScBValues(int ll, int vl)
  {
	var log = _VScB.UpdateRange((uint)ll, (uint)vl);
	  // The bar is repositioned only when UpdateRange reports true.
	  if (log) AdjustVScBPosition();
  }


  public void ShowVisibleEnd()
  {var vscb = _VScB;
	if (vscb.Visible) vscb.Val = int.MaxValue;
  }


  public void VerticalScroll(object s, EventArgs e)
  {
    IncUpdateCount();
  } // VerticalScroll()


  public void	    AdjustVScBPosition()
  {
		 var vscb = _VScB;
    int vscw  = VScBWidth;
    var gtp = HostTabPage;
    if (vscw != 0 && gtp != null) {
	    var gtpx  = gtp.Width;
	    // Subtracting Left turns the page's right edge into this control's coordinates. When the
	    // control is scrolled left, Left is negative and the bar moves right by the same amount,
	    // staying pinned to the visible edge.
	    int vscbx = gtpx - vscw - Left;
	var loc = new Point(vscbx, 0);
	vscb.Location = loc;
	var gtpcs  = gtp.ClientSize;
	vscb.Height   = gtpcs.Height;
    }
  }


  protected override void OnCreateControl()
  {
    GSysCtrl.SetCreated();
  }


  protected override void OnMouseWheel(MouseEventArgs ea)
  {
    // One standard notch of 120 gives -3, so wheel up scrolls back three lines. Integer division
    // truncates, so a delta of 60 gives -1.
    int rot = ea.Delta / -40;
    IncVScBValue(rot);
    base.OnMouseWheel(ea);
	  return;
  }


  protected override void OnMove(EventArgs ea)
  {
    // The bar's location depends on Left, so every move must recompute it.
    AdjustVScBPosition();
    base.OnMove(ea);
  }


  protected bool LineIsInRange(int el)
  {
    int lc = (int)Lines;
    // With no lines every line number is rejected, including 1.
    return lc > 0 && el > 0 && el <= lc;
  }


  protected bool LineNotInRange(int el)
  {
    return !LineIsInRange(el);
  }


  protected bool LineIsGood(int el)
  {
    return el > 0 && el <= (int)Lines;
  }


  protected   int MakeLineInRange(int el)
  {int lc = (int)Lines;
    if (lc > 0) {
	int a = el > 1 ? el : 1;
	int b  = a  < lc ?  a : lc;
	return	 b;
    }
  return lc;
  }


  protected   bool LineIsVisible(int el)
  {
    return el>= FirstVisibleLine && el <= LastVisibleLine;
  }


  protected   float LineTop(int el)
  {
    double lht = LineHeight * (float)(el - FirstVisibleLine);
    return (float)(EditAreaTop + lht);
  }


//--- Static helpers ----------------------------------------------------------

  private static void InitStatic()
  {
    // One shared format for all instances, centering text vertically in its line box.
    StringFormat               = new StringFormat();
    StringFormat.LineAlignment = StringAlignment.Center;
  }
//=== Member variables ------------------------------------------------------

  protected static StringFormat StringFormat;


  private   GSysVScrollBar	  _VScB;
  private   float		  _ExtraW;
  protected SizeF		  _CharBox;
}
}
