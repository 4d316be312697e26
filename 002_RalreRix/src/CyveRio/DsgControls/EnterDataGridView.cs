using System;
using System.Windows.Forms;
namespace CyveRio.DsgControls {

 public class EnterDataGridView : DataGridView
 {

  bool stopEnter=false;
  // process our events
  protected override bool ProcessKeyEventArgs(ref Message m)
   {
    int key=Util.KeyLParam(m);
    switch(key)
     {
      case 0x11c0001: // enter (2)
       // The character message of the same press only clears the flag.
       if(!stopEnter) OnEnterPressed(null);
       else stopEnter=false;
       // WParam is rewritten before the grid's base handling sees the message.
       m.WParam = (IntPtr)Keys.Execute;
      break;
      case 0x1c0001: // del
      break;
      case 0x1480001: // cuup (3061)
       OnCuupPressed(null);
      break;
      case 0x1500001: // cudw (3062)
       OnCudwPressed(null);
      break;
     }
    // The grid still gets its normal key handling after these events.
    return base.ProcessKeyEventArgs(ref m);
   }
  public event EventHandler
    EnterPressed;
    protected virtual void OnEnterPressed(EventArgs ea)
     {
      stopEnter=true;
      if (EnterPressed != null) EnterPressed(this,ea);
     }
    public event EventHandler
    CuupPressed;
    protected virtual void OnCuupPressed(EventArgs ea)
     {
      if (CuupPressed != null) CuupPressed(this,ea);
     }
    public event EventHandler
    CudwPressed;
    protected virtual void OnCudwPressed(EventArgs ea)
     {
      if (CudwPressed != null) CudwPressed(this,ea);
     }
  // this sort of keyboard events get consumed by
  // the form if we don't catch these
  protected override bool IsInputKey(Keys keyData)
   {
    // All four arrow keys always stay with the grid, unlike EnterButton, which can hand them to
    // the form.
    bool ret=true;
    switch(keyData)
     {        
      case Keys.Left:
      break;
      case Keys.Up:
      break;
      case Keys.Right:
      break;
      case Keys.Down:
      break;
      default: 
       ret=base.IsInputKey (keyData); // preprocess all other keys for inputing
      break;
     }
    return ret;
   }
 }
}
