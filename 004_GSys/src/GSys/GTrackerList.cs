/*
 * Keeps a list of trackers for wrapped controls plus a selection of them, and turns mouse input
 * and layout commands into changes to the selected controls' bounds. The base ArrayList holds the
 * trackers, which TrackControl and EnterControls add. _TrList holds the selection as 1-based
 * positions whose values are indices into that list, so removing a tracker must renumber the
 * selection through ShiftTrList. A drag runs OnMouseDown, which hit-tests, updates the selection
 * and records the grabbed knob and start point, then OnMouseDownMove for each move, then
 * OnMouseUp, which adds trackers inside a valid rubber-band box. The align, distribute and size
 * methods act only on selected controls and return the selection count.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
namespace GSys
{
	 public class GTrackerList : ArrayList
  {
    private int         _at;
    /// <summary>
    /// Mouse position at the last OnMouseDown; UpdBounds receives it together with the current
    /// point, so every move is measured from the drag start.
    /// </summary>
    private Point       _smp0;
    /// <summary>
    /// List index of the tracker whose FixDown last reported a knob; ShiftTrList renumbers it when
    /// trackers are removed.
    /// </summary>
    private int         _prim;
    /// <summary>
    /// Read from position 1 to Len(); each value is a tracker index, and Duplicate returns the
    /// position holding a given index, or -1.
    /// </summary>
    private GIVec       _TrList;
    private GSelectBox  _SelBox;

    public GTrackerList(GSysControl c)
    {
      _at = 0;                              // not at any knob
      _TrList = new GIVec();   // tracked controls list
      _SelBox = new GSelectBox(c);
    }
    
    public Control BaseCtrl {get {return _SelBox.BaseCtrl;}}
    public GSysControl GSysCtrl {get {return _SelBox.GSysCtrl;}}
    public uint TrackedControls {get {return _TrList.Len();}}
    
    public bool TrListEmpty {get {return TrackedControls==0;}}
    
    /// <summary>
    /// Frames follow the selection: unselected trackers are hidden and selected ones shown, then
    /// the rubber-band box is drawn.
    /// </summary>
    public void Paint()
    {
      uint        n = (uint)(Count);
      uint        i;
      GRectTracker
      gr;
      
      for(i = 0; i < n; ++i)
      { gr = GetTrackerAt((int)(i));
        if(NotSelected((int)(i)))
        { gr.HideFrame();
        }
        else
        { gr.ShowFrame();
        }
      }
      
      _SelBox.DrawBox();
    }
    public void RePaint()
    {
      SetAllFramesNotDrawn();
      Paint();
    }
    public void DrawSelBox()
    {
      _SelBox.DrawBox();
    }
    public void DrawSelBox(Point smp)
    {
      _SelBox.DrawBox(smp);
    }

    /// <summary>
    /// Hover feedback: frames of unselected trackers are hidden first; then the first tracker whose
    /// InAt code maps to a cursor supplies that cursor and shows its frame. With no hit the default
    /// cursor is returned.
    /// </summary>
    public Cursor OnMouseMove(Point smp)
    {
      Cursor  crs = null;
      uint    n = (uint)(Count);
      uint    i = 0;
      uint    j;
      
      for(j = 0; j < n; ++j)
      {
        if(NotSelected((int)(j)))
        {
          GetTrackerAt((int)(j)).HideFrame();
        }
      }
      
      // Stops at the first hit, so where trackers overlap, the one earlier in the list wins.
      while(crs == null && i < n)
      { GRectTracker
        gr = GetTrackerAt((int)(i));
        crs = GRectTracker.GetCursor(gr.InAt(smp));
        if(crs != null)
        { gr.ShowFrame();
        }
        ++i;
      }
      
      if(crs == null)
      { crs = Cursors.Default;
      }
      
      return crs;
    }
    public Cursor OnMouseDownMove(Point smp)
    {
      Cursor  crs = GRectTracker.GetCursor(_at);
      if(crs == null)
      { crs = Cursors.Default;
      }
      
      GRectTracker
      gr;
      uint    n;
      uint    i;
      
      n = TrackedControls;
      // Trackers that lie inside another selected tracker are skipped, so only the outermost
      // selected trackers get UpdBounds.
      for(i = 1; i <= n; ++i)
      { gr = GetMarkedTrackerAt((int)(i));
        if(!Contained(gr))
        { gr.UpdBounds(smp,_smp0,_at);
        }
      }
      
      return crs;
    }
    /// <summary>
    /// With ctrdwn, a hit on a selected tracker deselects it and a hit on an unselected one adds
    /// it. Without ctrdwn, a hit on an unselected tracker replaces the selection, a hit on a
    /// selected one keeps the selection, and a miss clears it.
    /// </summary>
    public void OnMouseDown(Point smp,bool ctrdwn)
    {
      _SelBox.SetOrig(smp);
      
      if(!AddToTrList(smp,ctrdwn) && !ctrdwn)
      {
        ClearSelected();
      }
      _at = 0;
      _prim = 0;
      _smp0 = smp;
      
      uint    n;
      uint    i;
      int
      a;
      GRectTracker
      gr;
      
      n = TrackedControls;
      // If several selected trackers report a knob under smp, the last one in selection order sets
      // _at and _prim.
      for(i = 1; i <= n; ++i)
      { 
        gr = GetMarkedTrackerAt((int)(i));
        a = gr.FixDown(smp);
        if(a != 0)
        { _at = a;
          _prim = _TrList[(int)(i)];
        }
      }
    }
    
    /// <summary>
    /// Returns true when a valid box was dragged and either a selection existed beforehand or any
    /// tracker exists. Without ctrdwn the box replaces the selection; with it the box adds to the
    /// selection, skipping trackers already selected.
    /// </summary>
    public bool OnMouseUp(bool ctrdwn)
    {
      uint        i, n;
      bool        b = false;
      
      if(_SelBox.Valid)
      {
        b = !TrListEmpty;
        
        if(!ctrdwn)
        {
          ClearSelected();
        }
        n = (uint)(Count);
        if(n > 0)
        {
          b = true;
          Rectangle
            r;
          GRectTracker
            gr;
        
          r = _SelBox.GetBox();
          for(i = 0; i < n; ++i)
          {
            gr = GetTrackerAt((int)(i));
            if(gr.IsInRect(r) && Duplicate((int)(i)) < 0)
            {
              AppendToTrList((int)(i));
            }
          }
        }
        _SelBox.DrawBox();
      }
      
      return b;
    }
    
    /// <summary>
    /// n is a 1-based selection position, not a list index.
    /// </summary>
    public GRectTracker GetMarkedTrackerAt(int n)
    {
      int j = _TrList[n];
      return GetTrackerAt(j);
    }
    
    public void ClearSelected()
    {
      HideAllFrames();
      _TrList.Clear();
    }
    /// <summary>
    /// Selects every tracker in list order, which also disables each one's control through
    /// AppendToTrList.
    /// </summary>
    public void TrackAll()
      {
    ClearSelected();

        uint        i, n;

        n = (uint)(Count);
        if(n > 0)
        {
          for(i = 0; i < n; ++i)
          {
            AppendToTrList((int)(i));
          }
        }
      }

    public void HideAllFrames()
    {
      uint    n = (uint)(Count);
      uint    i;
      
      for(i = 0; i < n; ++i)
      {
        GetTrackerAt((int)(i)).HideFrame();
      }
    }
    public void SetAllFramesNotDrawn()
    {
      uint    n = (uint)(Count);
      uint    i;
      
      for(i = 0; i < n; ++i)
      {
        GetTrackerAt((int)(i)).SetFrameNotDrawn();
      }
    }
    
    /// <summary>
    /// Acts on every tracker, selected or not, and returns the tracker count; tracking disables
    /// controls, so passing true enables them again.
    /// </summary>
    public uint EnableAllControls(bool y)
    {
      uint    n = (uint)(Count);
      uint    i;
      
      for(i = 0; i < n; ++i)
      {
        GetCtrlTrackerAt((int)(i)).GSysCtrl.BaseCtrl.Enabled = y;
      }
      
      return n;
    }
    
    /// <summary>
    /// Two passes: find the smallest Left among the selected controls, then assign it to all of
    /// them; e.g. Lefts 12 and 30 both become 12. An empty selection changes nothing and returns 0.
    /// </summary>
    public uint AlignAtLeft()
    {
      uint    n, i;
      uint    j;
      int     l = int.MaxValue;
      int     p;

      n = TrackedControls;
      for(i = 1; i <= n; ++i)
      {
        j = (uint)(_TrList[(int)(i)]);
        p = GetCtrlTrackerAt((int)(j)).GSysCtrl.BaseCtrl.Left;
        l = (p < l ? p : l);
      }
      
      for(i = 1; i <= n; ++i)
      {
        j = (uint)(_TrList[(int)(i)]);
        GetCtrlTrackerAt((int)(j)).GSysCtrl.BaseCtrl.Left = l;
      }
      
      return n;
    }
    
    /// <summary>
    /// Same two passes as AlignAtLeft, applied to Top.
    /// </summary>
    public uint AlignTop()
    {
      uint    n, i;
      uint    j;
      int     l = int.MaxValue;
      int     p;

      n = TrackedControls;
      for(i = 1; i <= n; ++i)
      {
        j = (uint)(_TrList[(int)(i)]);
        p = GetCtrlTrackerAt((int)(j)).GSysCtrl.BaseCtrl.Top;
        l = (p < l ? p : l);
      }
      
      for(i = 1; i <= n; ++i)
      {
        j = (uint)(_TrList[(int)(i)]);
        GetCtrlTrackerAt((int)(j)).GSysCtrl.BaseCtrl.Top = l;
      }
      
      return n;
    }

    /// <summary>
    /// Stacks the selected controls in Top order, each 1 pixel below the previous one's bottom;
    /// e.g. a first control at Top 10 with Height 20 puts the next at Top 31. The first keeps its
    /// Top, and with fewer than two selected, al is null and nothing moves.
    /// </summary>
    public uint AlignVertical()
    {
      int     n;
      int     i;
      ArrayList
        al = TopSorted();
      n = (int)(TrackedControls);

      if(al != null)
      {
        Control cri, crp;
        for(i = 1; i < n; ++i)
        { 
          crp = al[i - 1] as Control;
          cri = al[i] as Control;
          // crp has already been moved on the previous pass, so positions chain down the stack.
          cri.Top = crp.Height + crp.Top + 1;
        }
      }
      return (uint)(n);
    }

    /// <summary>
    /// Aligns right edges on the largest Left + Width while keeping widths; e.g. Left 10 Width 50
    /// and Left 20 Width 30 give 60, so the second moves to Left 30.
    /// </summary>
    public uint AlignAtRight()
    {
      uint        n, i;
      uint        j;
      int         l = -Int32.MaxValue;
      int         p;
      GControlTracker
        gt;
      int         t;
      
      n = TrackedControls;
      for(i = 1; i <= n; ++i)
      {
        j = (uint)(_TrList[(int)(i)]);
        gt = GetCtrlTrackerAt((int)(j)); 
        p =  gt.GSysCtrl.BaseCtrl.Width + gt.GSysCtrl.BaseCtrl.Left ;
        l = (p > l ? p : l);
      }
      
      for(i = 1; i <= n; ++i)
      {
        t = _TrList[(int)(i)];
        gt = GetCtrlTrackerAt(t);
        gt.GSysCtrl.BaseCtrl.Left = l - gt.GSysCtrl.BaseCtrl.Width;
      }
      
      return n;
    }

    /// <summary>
    /// Needs at least three selected. The topmost and bottommost stay put, and the middle controls
    /// are spaced by the free height between the first's bottom and the last's top, minus the
    /// middle heights, divided by n - 1.
    /// </summary>
    public uint DistributeVertical()
    {
      int   n = (int)(TrackedControls);

      if(n >= 3)
      {
        int     k, i, l, p;
        ArrayList
          al = TopSorted();
        Control
          c0, cv;
        c0 = al[0] as Control;
        cv = al[n - 1] as Control;
        p = c0.Top + c0.Height;
        l = cv.Top - p;
        k = 0; 
        for(i = 1; i < n - 1; ++i)
        {
          c0 = al[i] as Control;
          k += c0.Height;
        }
        // Nothing moves when the middle controls don't fit. Example: first Top 0 Height 10, last
        // Top 100, middle heights 20 and 20 give space 90, gap (90 - 40) / 3 = 16, tops 26 and 62;
        // the integer remainder lands in the last gap (18).
        if(k < l)
        {
          k = (l - k) / (n - 1);
          for(i = 1; i < n - 1; ++i)
          {
            c0 = al[i - 1] as Control;
            cv = al[i] as Control;
            cv.Top = c0.Height + (k + c0.Top);
          }
        }
      }
      return (uint)n;
    }

    /// <summary>
    /// Horizontal counterpart of DistributeVertical, using Left and Width of the left-sorted
    /// controls.
    /// </summary>
    public uint DistributeHorizontal()
    {
      int   n = (int)(TrackedControls);

      if(n >= 3)
      {
        int     k, i, l, p;
        ArrayList
          al = LeftSorted();
        Control
          c0, cv;
        c0 = al[0] as Control;
        cv = al[n - 1] as Control;
        p = c0.Width + c0.Left;
        l = cv.Left - p;
        k = 0; 
        for(i = 1; i < n - 1; ++i)
        {
          c0 = al[i] as Control;
          k += c0.Width;
        }
        if(k < l)
        {
          k = (l - k) / (n - 1);
          for(i = 1; i < n - 1; ++i)
          {
            c0 = al[i - 1] as Control;
            cv = al[i] as Control;
            cv.Left = c0.Left + (k + c0.Width);
          }
        }
      }
      return (uint)n;
    }

    /// <summary>
    /// Sets every selected control's Width to the largest selected Width; an empty selection
    /// returns 0 and changes nothing.
    /// </summary>
    public uint AdjustWidthToMax()
    {
      uint        n, i;
      uint        j;
      int         l = -Int32.MaxValue;
      int         p;
      int         t;
      
      n = TrackedControls;
      for(i = 1; i <= n; ++i)
      {
        j = (uint)(_TrList[(int)(i)]);
        p = GetCtrlTrackerAt((int)(j)).GSysCtrl.BaseCtrl.Width;
        l = (p > l ? p : l);
      }
      
      for(i = 1; i <= n; ++i)
      {
        t = _TrList[(int)(i)];
        GetCtrlTrackerAt(t).GSysCtrl.BaseCtrl.Width = l;
      }
      
      return n;
    }
    
    /// <summary>
    /// Like AdjustWidthToMax, but uses the smallest selected Width.
    /// </summary>
    public uint AdjustWidthToMin()
    {
      uint        n, i;
      uint        j;
      int         l = Int32.MaxValue;
      int         p;
      int         t;
      
      n = TrackedControls;
      for(i = 1; i <= n; ++i)
      {
        j = (uint)(_TrList[(int)(i)]);
        p = GetCtrlTrackerAt((int)(j)).GSysCtrl.BaseCtrl.Width;
        l = (p < l ? p : l);
      }
      
      for(i = 1; i <= n; ++i)
      {
        t = _TrList[(int)(i)];
        GetCtrlTrackerAt(t).GSysCtrl.BaseCtrl.Width = l;
      }

     return n;
    }

    /// <summary>
    /// Like AdjustWidthToMax, applied to Height.
    /// </summary>
    public uint AdjustHeightToMax()
    {
      uint        n, i;
      uint        j;
      int         l = -Int32.MaxValue;
      int         p;
      int         t;
      
      n = TrackedControls;
      for(i = 1; i <= n; ++i)
      {
        j = (uint)(_TrList[(int)(i)]);
        p = GetCtrlTrackerAt((int)(j)).GSysCtrl.BaseCtrl.Height;
        l = (p > l ? p : l);
      }
      
      for(i = 1; i <= n; ++i)
      {
        t = _TrList[(int)(i)];
        GetCtrlTrackerAt(t).GSysCtrl.BaseCtrl.Height = l;
      }

      return n;
    }
    
    /// <summary>
    /// Like AdjustWidthToMin, applied to Height.
    /// </summary>
    public uint AdjustHeightToMin()
    {
      uint        n, i;
      uint        j;
      int         l = Int32.MaxValue;
      int         p;
      int         t;
      
      n = TrackedControls;
      for(i = 1; i <= n; ++i)
      {
        j = (uint)(_TrList[(int)(i)]);
        p = GetCtrlTrackerAt((int)(j)).GSysCtrl.BaseCtrl.Height;
        l = (p < l ? p : l);
      }
      
      for(i = 1; i <= n; ++i)
      {
        t = _TrList[(int)(i)];
        GetCtrlTrackerAt(t).GSysCtrl.BaseCtrl.Height = l;
      }

      return n;
    }

    /// <summary>
    /// Removes only the first tracker found for c, compared by reference. The selection indices are
    /// adjusted to match.
    /// </summary>
    public bool Remove(GSysControl c)
    {
      int
      i;
      bool
      b = false;
      GControlTracker
      gt;
      int
      n = this.Count;
      for(i = 0; i < n; ++i)
      {
        gt = GetCtrlTrackerAt(i);
        if(gt != null)
        {
          b = (object)(c) == (object)(gt.GSysCtrl);
        }
        if(b)
        {
          RemoveAt(i);
          ShiftTrList(i);
          break;
        }
      }
      return b;
    }
    
    /// <summary>
    /// Drops index i from the selection and lowers larger indices by one to match RemoveAt; e.g.
    /// selection 2, 5, 3 with i = 3 becomes 2, 4. The copy in v is needed because the GIVec is
    /// cleared before it is rebuilt.
    /// </summary>
    private void ShiftTrList(int i)
    {
      uint  m = TrackedControls;
      int[] v = new int[m];
      for(uint k = 1; k <= m; ++k)
      {
        v[k - 1] = _TrList[(int)(k)];
      }
      _TrList.Clear();
      foreach(int x in v)
      {
        if(x != i)
        {
          _TrList.Append(x > i ? x - 1 : x);
        }
      }
      // _prim is renumbered the same way and is left unchanged when it equals i.
      if(_prim > i)
      {
        --_prim;
      }
    }
    
    /// <summary>
    /// Compares by reference, so only the same GSysControl object counts as tracked.
    /// </summary>
    public bool NotTracked(GSysControl c)
    {
      int
      i;
      bool
      b = false;
      GControlTracker
      gt;
      int
      n = this.Count;
      for(i = 0; !b && i < n; ++i)
      {
        gt = GetCtrlTrackerAt(i);
        if(gt != null)
        {
          b = (object)(c) == (object)(gt.GSysCtrl);
        }
      }
      return !b;
    }
    
    /// <summary>
    /// Adds c's tracker to the selection without clearing it; does nothing if c has no tracker or
    /// is already selected.
    /// </summary>
    public void SetActiveControl(GSysControl c)
    {
      uint        n = (uint)(this.Count);
      uint        i;
      bool        b;
      
      for(i = 0; i < n; ++i)
      {
        b = (object)
        (GetTrackerAt((int)(i)).GSysCtrl) == (object)(c);
        if(b)
        {
          break;
        }
      }
      
      // i equals n here when the loop found no tracker for c.
      if(i < n && Duplicate((int)(i)) < 0)
      {
        AppendToTrList((int)(i));
      }
    }
    
    /// <summary>
    /// Returns false and adds nothing if c already has a tracker; otherwise disables the control
    /// and appends a tracker for it, passing enb through.
    /// </summary>
    public bool TrackControl(GSysControl c,int enb)
    {
      bool  ret = NotTracked(c);
      
      if(ret)
      {
        c.BaseCtrl.Enabled = false;
        GControlTracker
        ct = new GControlTracker(c, enb);
        Add(ct);
      }
      
      return ret;
    }

    /// <summary>
    /// Tracks the root's control unless it is this list's own base control, then walks all
    /// descendants; returns how many trackers were added.
    /// </summary>
    public uint EnterControls(GXmlDsgData root)
    {
      uint        n = 0;
      GSysControl
        ctrl = root.GSysCtrl;
      if((object)root.BaseCtrl != (object)BaseCtrl)
      {
        if(TrackControl(ctrl,-1))
        {
          n = 1;
        }
      }
      return EnterRest(root) + n;
    }
    
    public bool NotSelected(int i)
    {
      return Duplicate(i) < 0;
    }
    
    private GRectTracker GetTrackerAt(int i)
    {
      return base[i] as GRectTracker;
    }

    private GControlTracker GetCtrlTrackerAt(int i)
    {
      return base[i] as GControlTracker;
    }
    
    /// <summary>
    /// Hit-tests trackers in list order and acts only on the first hit; returns whether any tracker
    /// was hit. rem carries the ctrdwn flag.
    /// </summary>
    private bool AddToTrList(Point mp,bool rem)
    {
      uint
      n = (uint)(Count);
      bool
      b = false;
      int
      i;
      int
      j;
      GRectTracker
      gr;
      
      for(i = 0; !b && i < n; ++i)
      {
        gr = GetTrackerAt(i);
        b = gr.InAt(mp) != 0;
        if(b)
        {
          if((j = Duplicate(i)) < 0)
          {
            if(!rem)
            {
              ClearSelected();
            }
            AppendToTrList(i);
          }
          else
          {
            if(rem)
            {
              // When the deselected tracker is Primary, the tracker at selection position 1
              // becomes primary before the removal.
              if(gr.Primary)
              {
                _prim = 0;
                if(TrackedControls > 1)
                {
                  _prim = _TrList[1];
                  GetMarkedTrackerAt(1).Primary = true;
                }
              }
              RemoveFromTrList(j);
            }
          }
        }
      }
      return b;
    }
    
    /// <summary>
    /// Returns the 1-based selection position of list index i, or -1 when absent, since
    /// uint.MaxValue cast to int gives -1; callers test &lt; 0.
    /// </summary>
    private int Duplicate(int i)
    {
      uint
      n = TrackedControls;
      bool
      b = false;
      uint
      j = 0;
      while(!b && ++j <= n)
      {
        b = _TrList[(int)(j)] == i;
      }
      if(!b)
      {
        j = uint.MaxValue;
      }
      return (int)j;
    }
    
    /// <summary>
    /// Depth-first over children read from 1 to DataCount; children are descended into even when
    /// they have no control or need no tracking.
    /// </summary>
    private uint EnterRest(GXmlDsgData innode)
    {
      uint        n = 0;
      uint
      i, j = ((GSysDataNode)innode).DataCount;
      GXmlDsgData
      xp;
      GSysControl
      c;

      for (i = 1; i <= j; ++i)
      {
        xp = innode[i];
        bool bNeedTracking = xp.MustBeTracked;
        c = xp.GSysCtrl;
        if(c != null && bNeedTracking && TrackControl(c,-1))
        {
          ++n;
        }
        n += EnterRest(xp);
      }
      
      return n;
    }
    
    /// <summary>
    /// Expects at least one selected tracker, because the do loop reads position 1 before checking
    /// n. Yields true if any other selected tracker Contains b.
    /// </summary>
    private bool Contained(GRectTracker b)
    {
      uint
      n = TrackedControls;
      uint
      i;
      bool
      y;
      GRectTracker
      a;
      
      i = 0;
      do
      {
        a = GetMarkedTrackerAt((int)(++i));
        y = a != b && a.Contains(b)? true: false;
      }
      while(!y && i < n);
      return y;
    }
    
    /// <summary>
    /// Each control is disabled as it enters the selection.
    /// </summary>
    private void AppendToTrList(int i)
    {
      if(Duplicate(i) < 0)
      {
        GetCtrlTrackerAt(i).GSysCtrl.BaseCtrl.Enabled = false;
        _TrList.Append(i);
      }
    }
    
    private void RemoveFromTrList(int i)
    {
      int
      j = _TrList[i];
      _TrList.RemoveAt(i);
    }
    
    /// <summary>
    /// Copies the selected controls into a new list and sorts it by Top: each pass swaps the first
    /// out-of-order neighbours and restarts, ending when a pass reaches i == y with no swap. Equal
    /// Tops keep their order, and null is returned when fewer than two are selected.
    /// </summary>
    private ArrayList TopSorted()
    {
      int           i;
      ArrayList     al = null;
      int           y = (int)(TrackedControls);
      if(y > 1)
      { int         j = 1;
        GControlTracker
          ct;
        int         z;
        Control     c0, c1;

        al = new ArrayList(y);
        for(; j <= y; ++j)
        {
          z = _TrList[j];
          ct = GetCtrlTrackerAt(z);
          al.Add(ct.GSysCtrl.BaseCtrl); 
        }
        
        do
        {
          for(i = 1; i < y; ++i)
          {
            c0 = al[i - 1] as Control;
            c1 = al[i] as Control;
            if(c0.Top > c1.Top)
            { al[i - 1] = c1; al[i] = c0;
              break;
            }
          }
        } while(i < y);
      }
      
      return al;
    }
    /// <summary>
    /// Same sort as TopSorted, keyed on Left.
    /// </summary>
    private ArrayList LeftSorted()
    {
      int           i;
      ArrayList     al = null;
      int           y = (int)(TrackedControls);
      if(y > 1)
      { int         j = 1;
        GControlTracker
          ct;
        int         z;
        Control     c0, c1;

        al = new ArrayList(y);
        for(; j <= y; ++j)
        {
          z = _TrList[j];
          ct = GetCtrlTrackerAt(z);
          al.Add(ct.GSysCtrl.BaseCtrl); 
        }
        
        do
        {
          for(i = 1; i < y; ++i)
          {
            c0 = al[i - 1] as Control;
            c1 = al[i] as Control;
            if(c0.Left > c1.Left)
            { al[i - 1] = c1; al[i] = c0;
              break;
            }
          }
        } while(i < y);
      }
      
      return al;
    }
    

  } // class GTrackerList
} // namespace GSys
