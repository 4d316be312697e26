/*
 * Owns a named single-threaded-apartment worker thread that runs PhaseThread against a shared
 * engine pointer. StartThread starts it, and StopPhase only sets _Stopped, without waiting for or
 * ending the thread.
 */
using System.Threading;

namespace Apl
{
    public unsafe partial class GQDMEIdle
    {
	private Thread _Thread;
    private KQDMEXeEng* _DMEXeEng;
    private bool _Stopped;
  
    public GQDMEIdle(KQDMEXeEng* cmx)
    {
        _Stopped=false;
        _DMEXeEng = cmx;
        _Thread = new Thread(new ThreadStart(this.PhaseThread));
        _Thread.ApartmentState=ApartmentState.STA; // must be set because DOM-parser needs that !!!!
        _Thread.Name = "DMEIdle";
   
    }
    /// <summary>
    /// A Thread can be started only once; a second call throws ThreadStateException.
    /// </summary>
    public void StartThread()
      {
        _Thread.Start();
    
      }

    public void StopPhase()
     {
        _Stopped = true;
     }

    public event Apl.UnsolMsgFromDMEEventHandler UnsolMsgFromDME;
    }
}
