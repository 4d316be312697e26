namespace GSys
{
public abstract partial class GSysLineControl
{
  // The constructor's own initialisation: the vertical bar that the line members scroll and place.
  private void InitInst()
  {
    _VScB = new GSysVScrollBar();
    _VScB.ValueChanged += VerticalScroll;
    Controls.Add(_VScB);
  }
}
}
