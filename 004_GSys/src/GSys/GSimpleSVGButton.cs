/*
 * SVG button that owns its GSysControl. The constructor creates it, and explicit disposal releases
 * it before the base disposes.
 */
using System.Runtime.InteropServices;

using CyveRio;

namespace GSys
   {
  public class GSimpleSVGButton : GBaseSVGButton
  {
  private GSysControl _SysCtrl;

  public GSimpleSVGButton()
      {
      bool success=false;
      try
        {
        _SysCtrl=new GSysControl(this);
        success=true;
        }
      finally { if(!success) base.Dispose(true); }
      }

      /// <summary>
      /// Setting the field to null leaves GSysCtrl null after release.
      /// </summary>
      private void ReleaseSysCtrl()
      {
        if(_SysCtrl!=null) _SysCtrl.Dispose();
        _SysCtrl=null;
      }

        public override GSysControl GSysCtrl
          {get {return _SysCtrl;}
           set {_SysCtrl=value;}
          }

      protected override void Dispose ([MarshalAs(UnmanagedType.U1)] bool disposing)
{
// The finally block ensures the base disposes even if releasing GSysControl throws.
if(disposing)
   try
      {
      ReleaseSysCtrl();
      }
   finally
      {base.Dispose(disposing);}
else
   base.Dispose(disposing);
}
  // GSimpleSVGButton
        }
    }
