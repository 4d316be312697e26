using System.Drawing;
using System.Windows.Forms;

namespace GSys
  {
  public partial class GSysTraceControl
    {
    /// <summary>
    /// The control paints the lines of trace page tp in the page's font, with a horizontal scroll
    /// bar at the bottom.
    /// </summary>
    void InitInst (GSysIOTraceLog tp) {
      _IOTraceLog = tp;
      Font = GSysMainWindow.StdMonospaceFont ?? Font;
      using (Graphics gc = CreateGraphics ())
        {
        float extra;
        unsafe { _CharBox = GSysSWFControl.GetCharBox (gc, Font, &extra); }
        _ExtraW = extra;
        }
      _HScB = new GSysHScrollBar ();
      _HScB.Scroll += (s, ea) => HScroll (s, ea);
      Controls.Add (_HScB);
      SetStyle (ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
      }
    }
  }
