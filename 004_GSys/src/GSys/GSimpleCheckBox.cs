/*
 * Check box that creates its own GSysControl at construction and disposes itself through the base
 * if that creation throws.
 */
using CyveRio;

namespace GSys
   {
  public class GSimpleCheckBox : GBaseCheckBox
  {
  private GSysControl _SysCtrl;

  public GSimpleCheckBox()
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
  // GSimpleCheckBox
        }
    }
