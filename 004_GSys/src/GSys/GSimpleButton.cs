/*
 * Button that creates and owns its GSysControl in the constructor; if that fails,
 * base.Dispose(true) releases the partly built control.
 */
using CyveRio;

namespace GSys
   {
  public class GSimpleButton : GBaseButton
  {
  private GSysControl _SysCtrl;

  public GSimpleButton() 
      {
      bool success=false;
      try
        {
        _SysCtrl=new GSysControl(this);
        success=true;
        }
      finally { if(!success) base.Dispose(true); }
      }

        public override GSysControl GSysCtrl
          {get {return _SysCtrl;}
           set {_SysCtrl=value;}
          }
  // GSimpleButton
        }
    }
