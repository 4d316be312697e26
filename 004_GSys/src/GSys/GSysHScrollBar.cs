/*
 * Horizontal scroll bar docked at the bottom of its parent and hidden until SetRange finds the
 * range larger than one page. All value changes go through Val, which clamps them into range.
 */
using System.Windows.Forms;

namespace GSys
{
public class GSysHScrollBar: HScrollBar
{
  /// <summary>
  /// Clamps twice. First into [Minimum, Maximum], then to at most Maximum + 1 - LargeChange, the
  /// highest value a user can reach by dragging, then back into [Minimum, Maximum]. With 1..100 and
  /// LargeChange 8, setting 200 gives 100, then min(100, 93) = 93.
  /// </summary>
  public virtual int Val { set{int mx  = Maximum;
			       int mn  = Minimum;
			       int vl  = value > mn ? value : mn;
			       int vl0 = vl < mx ? vl : mx;
			       int vl1 = 1 - LargeChange;
			       int vl2 = mx + vl1;
			       int vl3 = vl0 < vl2 ? vl0 : vl2;
			       int vl4 = Maximum;
			       int vl5 = Minimum;
			       int vl6 = vl3 > vl5 ? vl3 : vl5;
			       int vl7 = vl6 < vl4 ? vl6 : vl4;
			       Value= vl7;
			      }
		        }


  private void InitInst()
  {
      Visible   = false;
      Minimum   = 1;
      Maximum   = 100;
      SmallChange = 1;
      LargeChange = 8;
      Cursor    = Cursors.Default;
      Dock      = DockStyle.Bottom;
	return;
  }


  public GSysHScrollBar()
  {
    bool gotCtor = false;
    try
    {
      InitInst();  gotCtor = true;
    } finally
    { if (!gotCtor) Dispose(true);
    }
  }


  public void IncVal(int dlt)
  {
    int vl = Value + dlt;
    Val = vl;
  }


  public void SetRange(uint mx, uint lc)
  {
    // When mx is not above lc the bar is hidden and the old range is kept.
    Visible = mx > lc;
    if (mx > lc)
    { Maximum	  = (int)mx;
      LargeChange = (int)lc;
    }
  }
}
}
