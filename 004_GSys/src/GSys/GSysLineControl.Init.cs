using System.Drawing;

namespace GSys
{
public abstract partial class GSysLineControl
{
  // The constructor's own initialisation: the font and its character box that line heights and
  // columns come from, and the vertical bar that the line members scroll and place.
  private unsafe void InitInst()
  {
    Font = UseFont() ?? Font;
    using (Bitmap bm = new Bitmap(1, 1)) using (Graphics gc = Graphics.FromImage(bm))
      fixed (float* e = &_ExtraW) _CharBox = GetCharBox(gc, Font, e);
    _VScB = new GSysVScrollBar();
    _VScB.ValueChanged += VerticalScroll;
    Controls.Add(_VScB);
  }
}
}
