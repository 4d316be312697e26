/*
 * Group box that owns a GSysControl built in its constructor, with the base disposing the control
 * if that construction throws.
 */
using System.Windows.Forms;

using CyveRio;

namespace GSys
   {
  public class GSimpleGroupBox : GBaseGroupBox
  {
  private GSysControl _SysCtrl;

  public GSimpleGroupBox() 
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
  // GSimpleGroupBox
        }
    }
