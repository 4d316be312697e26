/*
 * Paints a window of text lines held by a GSysIOTraceLog. The log owns the line data, the vertical
 * position, the vertical scroll range and locking. This control owns the character box metrics and
 * a horizontal scroll bar. Each paint locks the log, refreshes both scroll ranges, draws the
 * visible lines and then unlocks. Each line is drawn on a white strip, black when the log reports
 * it as left and blue otherwise. Mouse-wheel, key-press, key-down and mouse-down input is passed
 * to the log.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GSys
  {

  public partial class GSysTraceControl : Control
    {
    GSysIOTraceLog _IOTraceLog;

    /// <summary>
    /// SetHScroll hands this value to the scroll bar as the total column count, so it must cover
    /// the widest line for the bar to reach its end.
    /// </summary>
    uint _CharColumns; //Columns resp. lwngthh of the longest line of all

    //---------------------
    SizeF _CharBox;
    float _ExtraW;

    /// <summary>
    /// InitStatic sets only vertical centring, so each line's text sits in the middle of its strip
    /// of LineHeight.
    /// </summary>
    protected static StringFormat _SF; //Stringformat, used for alf lines
    protected GSysHScrollBar _HScB;

    static GSysTraceControl () { InitStatic (); }
    //---------------------

    public GSysTraceControl (GSysIOTraceLog tp) {
      InitInst (tp);
      }
    //=====================


    //===============
    //Properties

    public uint Lines {get{return _IOTraceLog.Lines;}}
    public uint CharColumns {
      get {return _CharColumns;}
      set {_CharColumns = value;}
      }

    public bool LinesNot0 {get{return _IOTraceLog.LinesNot0;}}
    public bool NoLines {get{return _IOTraceLog.Lines == 0;}}

    public float CharWidth {
      get {
        return _CharBox.Width;
        } //get
      } //CharWidth

    public float CharHeight {
      get {
        return _CharBox.Height;
        } //get
      } //CharHeight

    /// <summary>
    /// Rows are 90% of the character box height. For example, a CharHeight of 20 gives rows 18
    /// pixels apart.
    /// </summary>
    public float LineHeight {
      get {
        return CharHeight * 0.9f;
        } //get
      } //LineHeight

    public float EditAreaWidth {
      get {
        return VisibleColumns * CharWidth;
        } //get
      } //EditAreaWidth

    public float EditAreaHeight {
      get {
        return VisibleLines * LineHeight;
        } //get
      } //EditAreaHeight

    /// <summary>
    /// Returns 0 while the scroll bar is hidden, so the result can be subtracted from a height
    /// without checking visibility first.
    /// </summary>
    public int HScBHeight {
      get {
        int Result;

        if (_HScB.Visible)
          {
          Result = _HScB.Height;
          } else
          {
          Result = 0;
          }

        return Result;
        }
      } //HScrollBarHeight

    public int VisibleLines {
      get {
        return _IOTraceLog.VisibleLines;
        }
      }
    //======

    public int FirstVisibleLine {
      get {
        return _IOTraceLog.FirstVisibleLine;
        } //get
      set {
        _IOTraceLog.FirstVisibleLine = value;
        }
      }
    //=====

    public int VisibleColumns {
      // Only whole characters count. For example, a client width of 205 with a CharWidth of 8
      // gives 25.625, which the cast truncates to 25.
      get {
        Size wAvlblSz;

        wAvlblSz = ClientSize;
        return (int) (wAvlblSz.Width / CharWidth);
        } //get
      } //VisibleColumn

    /// <summary>
    /// Counts from 1: with the bar hidden the first column is 1, otherwise the bar's value is
    /// rounded to an int. The setter does nothing while the bar is hidden.
    /// </summary>
    public int FirstVisibleColumn {
      get {
        int Result;

        if (_HScB.Visible)
          {
          Result = Module1.RoundToInt (_HScB.Value);
          } else
          {
          Result = 1;
          }
        return Result;
        } //get
      set {
        if (_HScB.Visible)
          {
          _HScB.Val = value;
          } //if
        } //set
      } //FirstVisibleColumn
    //==============

    public void HScroll (object sender, EventArgs ea) {
      // Refresh invalidates the control and repaints it at once, so each scroll redraws the lines
      // from the new first column.
      Refresh ();
      }


    /// <summary>
    /// The first argument holds CharColumns, the total column count, not a first visible column.
    /// The second is the number of whole columns that fit.
    /// </summary>
    public void SetHScroll () {
      uint NrVisbl, FVis;

      FVis = CharColumns;
      NrVisbl = (uint) VisibleColumns;
      _HScB.SetRange (FVis, NrVisbl);
      }
    //=====



    //Event Handler
    protected override void OnPaint (PaintEventArgs ea) {
      PaintVisibleLines (ea);
      } //OnPaint
    //===============

    protected override void OnMouseWheel (MouseEventArgs ea) {
      // The base method is not called here, or in OnKeyPress and OnKeyDown. The control's own
      // MouseWheel, KeyPress and KeyDown events are therefore not raised.
      _IOTraceLog.OnMouseWheel (ea);
      }
    //========

    protected override void OnMouseDown (MouseEventArgs ea) {
      _IOTraceLog.FocusInOnPage ();
      // The log is told first. The base call then raises the MouseDown event for any subscribers.
      base.OnMouseDown (ea);
      }
    //========

    protected override void OnKeyPress (KeyPressEventArgs ea) {
      _IOTraceLog.OnKeyPress (ea);
      }
    //====

    protected override void OnKeyDown (KeyEventArgs ea) {
      _IOTraceLog.OnKeyDown (ea);
      }
    //==============

    void PaintEditAreaFrame (PaintEventArgs ea) {
      Rectangle eAr;

      // The frame covers only whole visible columns and lines, starting at the client origin.
      eAr = new Rectangle (0, 0, (int) EditAreaWidth, (int) EditAreaHeight);
      ea.Graphics.DrawRectangle (Pens.LightGreen, eAr);
      } //PaintEditAreaFrame
    //=====

    void PaintVisibleLines (PaintEventArgs ea) {

      int VLin1, NrL, TotL, cnti, wNrL;
      string wStr;
      Brush wb;

      uint bVisL;
      uint bVisC;
      int bFVis;
      float EditAreaW;
      Graphics gc;

      // The lock covers both scroll updates and all reads of line texts, and each of the two exits
      // below releases it.
      _IOTraceLog.Lock ();
      SetHScroll ();
      _IOTraceLog.SetVScroll ();
      gc = ea.Graphics;
      TotL = (int) Lines;
      // With an empty log, only the frame is drawn.
      if (TotL == 0)
        {
        PaintEditAreaFrame (ea);
        _IOTraceLog.UnLock ();
        return;
        } //if

      // Each strip is two character widths wider than the edit area.
      EditAreaW = CharWidth * 2 + EditAreaWidth;
      RectangleF wStrAr;

      wStrAr = new RectangleF (0, 0,
        EditAreaW, LineHeight);
      bVisL = (uint)VisibleLines;
      bVisC = (uint)VisibleColumns;
      bFVis = FirstVisibleColumn;
      VLin1 = FirstVisibleLine;
      // NrL is the smaller of the visible line count and the total line count.
      if ((int)bVisL < TotL) NrL = (int)bVisL;
      else NrL = TotL;
      wNrL = NrL;
      if ((VLin1 + NrL) - 1 > TotL) wNrL = TotL - VLin1 + 1;

      //Paint lines:
      Brush bw = Brushes.White;
      for (cnti = 0; cnti < wNrL; cnti++)
        {
        if (_IOTraceLog.LineIsLeft (VLin1 + cnti))
          {
          wb = Brushes.Black;
          } else
          {
          wb = Brushes.Blue;
          }
        wStr = _IOTraceLog.NthLine (true, VLin1 + cnti, bFVis, (int)bVisC);
        wStrAr.Width = EditAreaW;
        wStrAr.Y = LineHeight * cnti;

        // Filling the strip white first wipes whatever was drawn in that row before the new text
        // goes on.
        gc.FillRectangle (bw, wStrAr);
        gc.DrawString (wStr, Font, wb, wStrAr, _SF);
        } //for
      _IOTraceLog.UnLock ();
      } // PaintVisibleLines
    //========

    static void InitStatic () {
      _SF = new StringFormat ();
      _SF.LineAlignment = StringAlignment.Center;
      }


    } //GSysTraceControl
  }//namespace GSys
