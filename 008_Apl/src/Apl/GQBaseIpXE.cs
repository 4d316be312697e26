/*
 * Two ManualResetEvents form a handshake between a caller and a worker thread. The caller sets
 * _ExecEv to release the worker, then blocks on _ReadyEv until the worker signals it. After that
 * signal the caller reads the _FinalExecState the worker left. GQAuxIpXE builds that worker as a
 * named STA thread running PhaseThread, but its constructor does not start it. GQLeftIpXE and
 * GQRightIpXE add only empty constructors and an empty private InitInst. ApnCmd forwards a command
 * string with BaseIpState to Module1.IpStrp.
 */
using System.Threading ;
using System.Runtime.InteropServices ;

namespace Apl
{
  /*************************************************************************
  *                                                                       *
  *   class GQBaseAuxIpXE : GQBaseIpXE.                                   *
  *                                                                       *
  *************************************************************************/
  public abstract partial class GQBaseAuxIpXE : GQBaseIpXE
  {
    protected Thread			_Thread ;
    protected ManualResetEvent 		_ExecEv ;
    protected ManualResetEvent 		_ReadyEv ;
    protected bool			_Stopped ;
    protected int			_FinalExecState ;
    protected unsafe KString *		_ErrorText ;
    public GQBaseAuxIpXE ()
    {
      InitInst() ;
    }
/**************
**
**    bool WaitingForToExec ()
**
**************/
    public bool WaitingForToExec ()
    {
      // WaitOne with a 1 ms timeout returns false while _ExecEv is unset, so true means execution
      // has not yet been requested. Because the event is manual-reset, this stays false after
      // StartExecution until something resets the event.
      return (!_ExecEv.WaitOne(1,false)) ;
    }
/**************
**
**    StartExecution ()
**
**************/
    public void StartExecution ()
    {
      // A set manual-reset event stays signalled and releases every thread waiting on it.
      _ExecEv.Set() ;
    }
/**************
**
**    int WaitForExecutionComplete ()
**
**************/
    public int WaitForExecutionComplete ()
    {
      // Waits with no timeout, so the caller blocks for as long as the worker does not set
      // _ReadyEv.
      _ReadyEv.WaitOne() ;
      // The state is read only after the ready signal, so it is the value the worker stored before
      // signalling.
      return _FinalExecState ;
    }
/**************
**
**    int StartExecutionAndWait ()
**
**************/
    public int StartExecutionAndWait ()
    {
      // Does the same as StartExecution followed by WaitForExecutionComplete, in one call.
      _ExecEv.Set() ;
      _ReadyEv.WaitOne() ;
      return _FinalExecState ;
    }
/**************
**
**    int ApnPrc ()
**
**************/
    public unsafe int ApnPrc (KString * s)
    {
      // The string is ignored and the result is always 0.
      return 0 ;
    }
/**************
**
**    int ApnCmd ()
**
**************/
    public unsafe int ApnCmd (KString * s)
    {
      // The native status from IpStrp is returned unchanged.
      return Module1.IpStrp(BaseIpState,s) ;
    }
  }
/*************************************************************************
*                                                                       *
*   class GQAuxIpXE : GQBaseAuxIpXE.			                *
*                                                                       *
*************************************************************************/
  public partial class GQAuxIpXE : GQBaseAuxIpXE
  {
    public GQAuxIpXE ()
    {
      // The thread is only created here; it runs PhaseThread once something calls Start on it.
      _Thread = new Thread(new ThreadStart(this.PhaseThread)) ;
      // The apartment state can only be set before the thread starts, and STA is what Windows
      // Forms and COM UI code on that thread need.
      _Thread.ApartmentState = ApartmentState.STA ;
      _Thread.Name = "GQAuxIpXE" ;
    }
  }
/*************************************************************************
*                                                                       *
*   class GQLeftIpXE : GQIpXE.                                          *
*                                                                       *
*************************************************************************/
  public class GQLeftIpXE : GQIpXE
  {
    public GQLeftIpXE ()
    {}
    private void InitInst () 
    {}
  }
/*************************************************************************
*                                                                       *
*   class GQRightIpXE : GQIpXE.                                         *
*                                                                       *
*************************************************************************/
  public class GQRightIpXE : GQIpXE
  {
    public GQRightIpXE ()
    {}
    private void InitInst () 
    {}
  }
}
