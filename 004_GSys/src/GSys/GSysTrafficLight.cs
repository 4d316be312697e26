/*
 * Draws three lamps stacked down a dark gray control, each filled in its colour when lit and white
 * when off. The four Set methods each set one combination of the three flags and repaint at once.
 * A click picks a lamp from the vertical mouse position and lights the matching single-lamp state:
 * red alone, yellow alone or green alone. It then passes 1, 2 or 3 to a parent that implements
 * IClickable, or 0 when no lamp band was hit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GSys
  {
  public class GSysTrafficLight : Control
    {
    bool _RedOn;
    bool _YellowOn;
    bool _GreenOn;

    // Constructors
    public GSysTrafficLight () {
      InitInst ();
      } //GSysTrafficLight
    //==============================


    //======================
    //Methods
    public void SetStop () {
      _RedOn = true;
      _YellowOn = false;
      _GreenOn = false;
      Refresh ();
      }
    //==========

    public void SetAttnStop () {
      _RedOn = false;
      _YellowOn = true;
      _GreenOn = false;
      Refresh ();
      }
    //==========

    public void SetAttnGo () {
      // This is the only state with two lamps lit, and no click leads to it.
      _RedOn = true;
      _YellowOn = true;
      _GreenOn = false;
      Refresh ();
      }
    //==========

    public void SetGo () {
      _RedOn = false;
      _YellowOn = false;
      _GreenOn = true;
      Refresh ();
      }
    //==========

    protected override void OnPaint (PaintEventArgs ea) {
      int x0, d;
      Graphics gc;

      Rectangle r = ClientRectangle;
      // All sizes come from the width alone. For example, a width of 60 gives x0 = 10 and d = 40,
      // so the lamps span y 10–50, 60–100 and 110–150, each at x 10–50.
      x0 = r.Width / 6;
      d = x0 << 2;
      gc = ea.Graphics;
      PaintRed (gc, x0, d);
      PaintYellow (gc, x0, d);
      PaintGreen (gc, x0, d);
      } //OnPaint
    //========

    protected override void OnClick (EventArgs ea) {
      int x0, d;
      uint ChilNo = 0;
      IClickable pp;

      Point PP = Control.MousePosition;
      Point p = PointToClient (PP);
      Rectangle r = ClientRectangle;
      x0 = r.Width / 6;
      d = x0 << 2;
      if (p.Y > 0)
        {
        int x00 = x0 / 2;
        // The limits fall halfway into the gaps between lamps. With width 60, the red band ends at
        // 5+40+10 = 55 and the yellow band at 100+5 = 105. The green band ends at the control's
        // height.
        if (p.Y < x00 + d + x0) //within red
          {
          ChilNo = 1;
          SetStop ();
          } else if (p.Y < (d + x0) * 2 + x00) //within yellow
          {
          ChilNo = 2;
          SetAttnStop ();
          } else
          {
          r = ClientRectangle;
          if (p.Y < r.Height) //within green
            {
            ChilNo = 3;
            SetGo ();
            }
          }
        }

      // The parent is notified even when ChilNo stays 0, which happens when Y is 0 or less, or at
      // or beyond the height.
      pp = Parent as IClickable;
      if (pp != null)
        {
        pp.ChildClicked (this, ChilNo);
        } //if

      } //OnClick
    //==========================




    //===========================
    void InitInst () {
      // A new light starts showing green alone.
      BackColor = Color.DarkGray;
      _RedOn = false;
      _YellowOn = false;
      _GreenOn = true;
      } //InitInst
    //==============

    void PaintRed (Graphics gc, int x0, int d) {
      Brush b;

      if (_RedOn)
        {
        b = Brushes.Red;
        } else
        {
        b = Brushes.White;
        }

      PaintLight (gc, b, x0, x0, d);

      } //PaintRed
    //==============

    void PaintYellow (Graphics gc, int x0, int d) {
      Brush b;

      int y0 = x0 * 2 + d;
      if (_YellowOn)
        {
        b = Brushes.Yellow;
        } else
        {
        b = Brushes.White;
        }

      PaintLight (gc, b, x0, y0, d);

      } //PaintYellow
    //==============

    void PaintGreen (Graphics gc, int x0, int d) {
      Brush b;

      int y0 = d * 2 + x0 * 3;
      if (_GreenOn)
        {
        b = Brushes.Green;
        } else
        {
        b = Brushes.White;
        }

      PaintLight (gc, b, x0, y0, d);

      } //PaintGreen
    //==============

    void PaintLight (Graphics gc, Brush bs, int x0, int y0, int d) {
      // The outline is drawn after the fill, so it stays visible on white unlit lamps.
      gc.FillEllipse (bs, x0, y0, d, d);
      gc.DrawEllipse (Pens.Black, x0, y0, d, d);
      } //PaintLight
    //=============

    }//GSysTrafficLight
  }//namespace GSys
