/*
 * SVG panel that creates its own GSysControl at construction, disposing through the base if
 * creation fails.
 */
using CyveRio;

namespace GSys
   {
  public class GSimpleSVGPanel : GBaseSVGPanel
  {
  private GSysControl _SysCtrl;

  public GSimpleSVGPanel()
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
  // GSimpleSVGPanel
        }
    }
