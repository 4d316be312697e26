/*
 * Radio button that builds its own GSysControl at construction, with base disposal if that step
 * throws.
 */
using CyveRio;

namespace GSys
   {
  public class GSimpleRadioButton : GBaseRadioButton
  {
  private GSysControl _SysCtrl;

  public GSimpleRadioButton() 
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
  // GSimpleRadioButton
        }
    }
