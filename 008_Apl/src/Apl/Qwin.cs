using System;
using System.Collections;
using GSys;
using GDef;
using System.Windows.Forms;
using CyveRio;
using System.IO;
using System.Data.Common;
using System.Threading;
using System.Security.Cryptography.X509Certificates;
using System.Security.Policy;

namespace Apl
{
    using int8 = System.SByte;
    using int16 = System.Int16;
    using int32 = System.Int32;
    using int64 = System.Int64;

    public partial class GQWatcher
    {
          private System.IO.FileSystemWatcher  _Watcher;
          /// <summary>
          /// Identifier the owner uses to find this watcher: SameEvfNbr compares against it, and
          /// GQMainIpXE.FindWatcher and DisposeWatcher search by it.
          /// </summary>
          private int                          _EvfNbr;
          private unsafe KQBaseIpState       * _ips;
          /// <summary>
          /// Event limit: when the shared counter reaches this value, the watcher stops raising
          /// events.
          /// </summary>
          private int                          _nbr;
          /// <summary>
          /// Count of Changed, Created, Deleted and Renamed events since construction or the last
          /// Change; OnChanged and OnRenamed both add to it.
          /// </summary>
          private int                          _cnt;
  /// <summary>
  /// Sets up the watcher, sends Changed, Created and Deleted to OnChanged and Renamed to OnRenamed,
  /// and enables events last so no event fires on a half-configured watcher. With nbr of 1 or less,
  /// the first event turns the watcher off.
  /// </summary>
  public unsafe GQWatcher( KQBaseIpState       *ips
                         , int32                evfnbr
                         , String               path
                         , String               filter
                         , NotifyFilters        notifyfilter
                         , bool                 isd
                         , int                  nbr
                         )
  {
    this._ips  = ips;
    this._nbr  = nbr;
    this._cnt  = 0;
    this._EvfNbr           = evfnbr;
    this._Watcher          = new FileSystemWatcher();
    this._Watcher.Path     = path;
    this._Watcher.Filter   = filter;
    this._Watcher.NotifyFilter      = notifyfilter;
    this._Watcher.IncludeSubdirectories  = isd;
    this._Watcher.Changed += new FileSystemEventHandler(OnChanged);
    this._Watcher.Created += new FileSystemEventHandler(OnChanged);
    this._Watcher.Deleted += new FileSystemEventHandler(OnChanged);
    this._Watcher.Renamed += new RenamedEventHandler(OnRenamed);
    this._Watcher.EnableRaisingEvents  = true;
  }
  public int EvfNbr
  {
    get
    {
      return this._EvfNbr;
    }
  }
  /// <summary>
  /// Equality test used by GQMainIpXE.FindWatcher to pick this watcher out of its list.
  /// </summary>
  public bool SameEvfNbr( int evf )
  {
    return evf == this._EvfNbr;
  }
  public void Change( String path
                    , String filter
                    , NotifyFilters notifyfilter
                    , bool isd
                    , int nbr
                    )
  {
    // The new event limit counts from zero again.
    this._nbr  = nbr;
    // This runs before any watcher property is touched, so an event raised while reconfiguring
    // counts against the new limit.
    this._cnt  = 0;
    this._Watcher.Path  =  path;
    this._Watcher.Filter  =  filter;
    this._Watcher.NotifyFilter   =   notifyfilter;
    this._Watcher.IncludeSubdirectories   =   isd;
    // Turns events back on even if OnChanged or OnRenamed had switched them off after reaching the
    // old limit.
    this._Watcher.EnableRaisingEvents     =   true;
  }

  /// <summary>
  /// The counter goes up before the comparison. With nbr = 2, the first event gives _cnt = 1 and
  /// events stay on; the second gives _cnt = 2, events are switched off, and that second event is
  /// still dispatched below.
  /// </summary>
  public void OnChanged(object source, FileSystemEventArgs e)
  {
    WatcherChangeTypes   wct;
    FileSystemWatcher    wtr;
    if  (  ++this._cnt
        >= this._nbr
        )
    {
      // The sender is the raising FileSystemWatcher; the as-cast yields null for any other sender,
      // and then nothing is switched off.
      wtr = source as FileSystemWatcher;
      if  (  wtr != null
          )
      {
        // Turning off EnableRaisingEvents stops further events but keeps the watcher; Change turns
        // it back on with a fresh count.
        wtr.EnableRaisingEvents  =  false;
      }
    }
    // ChangeType picks the handler. Values without a case fall out of the switch and are ignored,
    // and renames come through OnRenamed instead.
    wct = e.ChangeType;
    switch  ( wct 
            )
    {
      case WatcherChangeTypes.Created  :
        this.WatcherCreated(e);
        break;
      case WatcherChangeTypes.Deleted  :
        this.WatcherDeleted(e);
        break;
      case WatcherChangeTypes.Changed  :
        this.WatcherChanged(e);
        break;
    }
  }
  /// <summary>
  /// Shares _cnt and _nbr with OnChanged, so renames and other changes count toward one limit. The
  /// event that reaches the limit is still passed to WatcherRenamed.
  /// </summary>
  public void OnRenamed(object source, RenamedEventArgs e)
  {
    FileSystemWatcher    wtr;
    if  (  ++this._cnt
        >= this._nbr
        )
    {
      wtr = source as FileSystemWatcher;
      if  (  wtr != null
          )
      {
        wtr.EnableRaisingEvents  =  false;
      }
    }
    this.WatcherRenamed(e);
  }
}
// =========================================================================
// =========================================================================
public class GXClientMessageTimer : System.Timers.Timer
{
  /// <summary>
  /// Sets the polling period to 500 ms and leaves the timer stopped; it only ticks after
  /// GQMainIpXE.StartXClientMessageTimer.
  /// </summary>
  public GXClientMessageTimer()
  {
    this.Elapsed  +=  new System.Timers.ElapsedEventHandler(OnTimerElapsed);
    this.Interval =  500;
    this.Stop(  );
  }
  public void OnTimerElapsed(Object s, System.Timers.ElapsedEventArgs ea)
  {
    // Runs once per 500 ms tick. No SynchronizingObject is set, so System.Timers.Timer raises
    // Elapsed on a thread-pool thread.
    Module1.QwnSendClientEvent(  );
  }
}

// =========================================================================
// =========================================================================

public partial class GQMainIpXE : GQIpXE
{
  private GQIp _MainIp;
  /// <summary>
  /// Zero means no trace log is attached; AddKTraceLine writes nothing while it is zero, and
  /// StopIpTrace resets it to zero.
  /// </summary>
  private int _IpTraceLogId                         =  0;
  private bool _DeleteEnabled;
  private bool _TraceIsOn                           =  false;
  /// <summary>
  /// GQTimer objects, looked up by event number in FindTimer. Duplicate numbers are allowed, but
  /// lookups return only the first match.
  /// </summary>
  private ArrayList _Timers;
  private ArrayList _Watchers;
  /* Some controls need to poll clients for an update.  The
   * timer timed out event does this in this implemenation.
   * When Qwindows has a client, the client is polled for
   * events every 500 milliseconds.
   */
  private GXClientMessageTimer _XClientMessageTimer;
  /// <summary>
  /// InitInst creates the lists and the poll timer. AddTimer, AddWatcher and the timer start/stop
  /// methods need them.
  /// </summary>
  public GQMainIpXE(  ) : base( )
  {
    this.InitInst(  );
  }
  public bool DeleteEnabled
  {
    get
    {
      return this._DeleteEnabled;
    }
    set
    {
      this._DeleteEnabled  = value;
    }
  }
  public GQIp MainIp
  {
    get
    {
      return this._MainIp;
    }
  }
  /// <summary>
  /// Begins polling the client every 500 ms through GXClientMessageTimer.OnTimerElapsed until
  /// StopXClientMessageTimer is called.
  /// </summary>
  public void StartXClientMessageTimer()
  {
    this._XClientMessageTimer.Start(  );
  }
  public void StopXClientMessageTimer()
  {
    this._XClientMessageTimer.Stop(  );
  }
  public void AddTimer(GQTimer tmr)
  {
    this._Timers.Add(tmr);
  }
  /// <summary>
  /// Removes and disposes the first timer whose event number matches evf. Returns false, with no
  /// side effect, when no timer matches; if several share the number, only the first goes.
  /// </summary>
  public bool DisposeTimer(int evf)
  {
      GQTimer    tmr;
      bool       fnd;
      tmr  = this.FindTimer(evf);
      fnd=(tmr!=null);
      if  (  fnd==true
          )
      {
        this._Timers.Remove(tmr);
        if  (  ( tmr as IDisposable ) != null
            )
        {
          ( tmr as IDisposable ).Dispose(  );
        }
      }
      return fnd;
  }
  /// <summary>
  /// Linear scan from index 0 that returns the first timer with the event number, or null when none
  /// matches or the list is empty.
  /// </summary>
  public GQTimer FindTimer(int evf)
  {
    uint    i; 
    GQTimer tmr;
    for  (  i=0
         ;  (  i 
            <  this._Timers.Count
            )
         ;
         )
     {
       tmr  =  null;
       if  (  i+1 <= this._Timers.Count
           )
       {
         tmr  = this._Timers[(int)i] as GQTimer;
       }
       if  ( tmr.SameEvfNbr(evf)
           )
       {
         return  tmr;
       }
       ++i;
     }
    return  null;
  }
//----------- AddWatcher -------------------------------------------------- 
  public void AddWatcher(GQWatcher wtr)
  {
    this._Watchers.Add(wtr);
  }
//------------ DisposeWatcher --------------------------------------------- 
  public bool DisposeWatcher(int evf)
  {
    GQWatcher    wtr;
    bool         fnd;

    wtr   =  this.FindWatcher(evf);
    fnd   =  (wtr!=null);
    if  ( fnd==true
        )
    {
      this._Watchers.Remove(wtr);
      if  ( (wtr as IDisposable)!=null
          )
      {
        ( wtr as IDisposable ).Dispose(  );
      }
    }
    return fnd;
  }  
  /// <summary>
  /// Linear scan that returns the first watcher whose event number equals evf, or null for no match
  /// or an empty list.
  /// </summary>
  public GQWatcher FindWatcher(int evf)
  {
    uint    i;
    GQWatcher wtr;
    for  ( i=0
         ; i<this._Watchers.Count
         ;
         )
    {

      wtr  = null;
     
      if ( i+1 <= this._Watchers.Count)
      {
        wtr  = this._Watchers[(int)i] as GQWatcher;
      }
      if  ( wtr.SameEvfNbr(evf) )
      {
        return wtr;
      }
      ++i;

    }
    return null;
  }
  //-+----------- Trace Logging ----------------------------------------------- 

  public void StopIpTrace(  )
  {
    int pid;
    // Does nothing when tracing is already off, so repeated calls have no effect.
    if  (  this._TraceIsOn == true
        )
    {
      this._TraceIsOn = false;
      // The page id comes from the trace log entry; the page is deleted only if the main UI still
      // has that control, which covers a page the user already closed.
      pid = GQ6Static.UIs.MainUI.TraceLogs.GetIOTraceLog(this._IpTraceLogId).PageId; 
      if  (  GQ6Static.UIs.MainUI.ControlFound(pid)
          )
      {
        GQ6Static.UIs.MainUI.DeletePage(pid);
      }
      // Cleared last so that later AddKTraceLine calls stop writing to the old log id.
      this._IpTraceLogId  = 0;
    }
  }
  /// <summary>
  /// Appends the text from s-&gt;Data to the trace log only while tracing is on and a log id is
  /// set. The return value tells the caller whether the line was written.
  /// </summary>
  public unsafe bool AddKTraceLine( KString *s
                           )
  {
    bool lgi;
    lgi  =  this._TraceIsOn 
         && this._IpTraceLogId!=0;
    if  ( lgi
        )
    {
      unsafe 
      {
        GQ6Static.UIs.MainUI.get_NthTraceLog(
                this._IpTraceLogId).AddKTraceLine(
                                          new string(s->Data), true);
      }
    }
    return lgi;
  }
  public bool TraceIsOn(  
          )
  {
    return this._TraceIsOn;
  }
  /// <summary>
  /// Takes the timer out of the list without disposing it, unlike DisposeTimer. Returns false when
  /// the timer was not in the list.
  /// </summary>
  private bool RemoveTimer(GQTimer tmr)
  {
    bool Rvl;
    Rvl  = this._Timers.Contains(tmr);
    if  (  Rvl==true
        )
    {
      this._Timers.Remove(tmr);
    }
    return Rvl;
  }
  /// <summary>
  /// Position is 1-based: with three timers, i = 3 reads index 2, while i = 0 or i = 4 returns null
  /// instead of throwing.
  /// </summary>
  private GQTimer GetNthTimer(int i)
  {
    GQTimer  tmr;
    tmr  = null;
    if  (  i>=1
        && i<=this._Timers.Count
        )
    {
      tmr  = this._Timers[i-1] as GQTimer ;
    }
    return tmr;
  }
  /// <summary>
  /// Removes the watcher without disposing it; returns false when the watcher was not in the list.
  /// </summary>
  private bool RemoveWatcher(GQWatcher wtr)
  {
    bool Rvl;
    Rvl  = this._Watchers.Contains(wtr);
    if  (  Rvl==true
        )
    {
      this._Watchers.Remove(wtr);
    }
    return Rvl;
  }
  /// <summary>
  /// 1-based lookup like GetNthTimer; out-of-range positions give null.
  /// </summary>
  private GQWatcher GetNthWatcher(int i)
  {
    GQWatcher  wtr;
    wtr  = null;
    if  (  i>=1
        && i<=this._Watchers.Count
        )
    {
      wtr  = this._Watchers[i-1] as GQWatcher;
    }
    return wtr;
  }
  private void InitInst(  
          )
  {
    this._DeleteEnabled  =  true;
    this._IpTraceLogId   =  0;
    this._TraceIsOn      =  false;
    this._MainIp         =  new GQIp();
    // 16 is only the initial capacity; the ArrayList grows as timers are added.
    this._Timers         =  new ArrayList( 16  );
    this._Watchers       =  new ArrayList( 16  );
    this._XClientMessageTimer  =  new GXClientMessageTimer(  );
  }
}

// =================================== Static.cs ======================== 
public class GQSysStatic : GSys.GSysStatic
{
  public GQSysStatic(  
          )
  {
  }
  /// <summary>
  /// Builds an error item from cid and fep. A non-null s is read as a zero-terminated byte string
  /// and quoted, so "abc" becomes Emsg : "abc". The item is then logged with argument 0.
  /// </summary>
  public override unsafe 
  void LogFatalError( int     cid
                    , int     fep
                    , byte *s
                    )
  {
    GQErrorLogItm    eli;
    eli  =  new GQErrorLogItm( cid , fep );
    if  (   s != null
        )
    {
      unsafe 
      {
        eli.Emsg  = "Emsg : \"" + new string((sbyte*)s)+ "\"";
      }
    }
    eli.LogFatalError( 0 );
  }
}
// =======================================================================
// =======================================================================
//
internal class GQ6Static
{
   private static GQSysStatic           _QSysStatic;
   private static GQMainIpXE            mainipxe;
   private static GUIs                  uis;
   private static GQDMEIdle             dmeidle;
   private static GQMasterSlaveMonitor  mstslvmon;
   private static GQRelDBs              RelDBs;

/// <summary>
/// Resets the shared singletons to null; uis is not listed but is also null by default. Everything
/// stays null until InitInst or the property setters run.
/// </summary>
static GQ6Static(  
        )
{
    _QSysStatic    =  null;
    dmeidle        =  null;
    mainipxe       =  null;
    mstslvmon      =  null;
    RelDBs         =  null;
}
  public GQ6Static(    )
  {
  }
  /// <summary>
  /// Null until InitInst has run.
  /// </summary>
  public static GQSysStatic Static
  {
    get
    {
      return _QSysStatic;
    }
  }
  public static GQMainIpXE  MainIpXE
  {
    get
    {
      return mainipxe;
    }
    set
    {
      mainipxe  = value;
    }
  }
  /// <summary>
  /// Dereferences mainipxe directly, so reading this before MainIpXE is set throws
  /// NullReferenceException.
  /// </summary>
  public static GQIp MainIp
  {
    get
    {
      return mainipxe.MainIp;
    }
  }
  public static GUIs UIs
  {
    get
    {
      return uis;
    }
    set
    {
      uis  =  value;
    }
  }
  public static GQDMEIdle DMEIdle
  {
    get
    {
      return dmeidle;
    }
    set
    {
      dmeidle  =  value;
    }
  }
  public static GQRelDBs RDB
  {
    get
    {
      return RelDBs; 
    }
    set
    {
      RelDBs  =   value; 
    }
  }
  /// <summary>
  /// Only checks that a GQRelDBs object is held; CloseRDB clears it.
  /// </summary>
  public static bool RDBConnected
  {
    get
    {
      return (RelDBs!=null);
    }
  }
  /// <summary>
  /// Disposes the database object and drops the reference, so RDBConnected turns false and a second
  /// call does nothing.
  /// </summary>
  public static void CloseRDB(  )
  {
    if  ( RelDBs!=null
        )
    {
      ((IDisposable)RelDBs).Dispose();
    }
    RelDBs = null;
  }
  public static GQMasterSlaveMonitor  MasterSlaveMonitor
  {
    get
    {
      return mstslvmon;
    }
    set
    {
      mstslvmon  =  value;
    }
  }
  /// <summary>
  /// False when no monitor is set, so without a monitor both IamASlave and IamAMaster are false.
  /// </summary>
  public static bool IamASlave
  {
    get
    {
      return     mstslvmon != null
             &&  mstslvmon.Slave  == true
             ;
    }
  }
  public static bool IamAMaster
  {
    get
    {
      return     mstslvmon != null
             &&  mstslvmon.Slave  == false
             ;
    }
  }
  /// <summary>
  /// True exactly when a monitor is set, because the two checks above split on its Slave flag.
  /// </summary>
  public static bool IamAMasterOrSlave
  {
    get
    {
      return     IamAMaster == true 
              || IamASlave  == true
             ;
    }
  }
  /// <summary>
  /// Without a monitor the lock call is skipped; the same holds for UnLockCDB, so callers need not
  /// test for a monitor first.
  /// </summary>
  public static void LockCDB(    )
  {
    if  ( mstslvmon!=null
        )
    {
      mstslvmon.LockCDB(  );
    }
  }
  public static void UnLockCDB(    )
  {
    if  ( mstslvmon!=null
        )
    {
      mstslvmon.UnLockCDB(  );
    }
  }
  /// <summary>
  /// Must run before Static or UIs are used. The new GQSysStatic is registered as
  /// GSys.GSysDllStatic.Static before its own InitInst runs, and the UI set and database manager
  /// are attached after that.
  /// </summary>
  public static void InitInst( string aplnam
                             )
  {
    _QSysStatic              =  new GQSysStatic(  );
    GSys.GSysDllStatic.Static  = _QSysStatic;
    _QSysStatic.InitInst( aplnam );
    uis                      =  new GUIs(  );
    _QSysStatic.Guis          =  uis;
    _QSysStatic.DBsMgr       =  (GSys.GDBsMgr)new GDBsMgr();
  }
}
// =========================================================================
// =========================================================================
public class GOpenFileDialog : GSys.GSysOpenFileDialog
{
  /// <summary>
  /// inidir.Value is read while the base call is built, so a null inidir throws before the base
  /// dialog is constructed.
  /// </summary>
  public GOpenFileDialog( GString inidir 
                        ) : base( inidir.Value 
                                  )
  {
  }
  public GOpenFileDialog(    ) : base( )
  {
  }
}
// =========================================================================
// =========================================================================
public class GSaveFileDialog : GSys.GSysSaveFileDialog
{
  public GSaveFileDialog( GString inidir 
                        ) : base( inidir.Value 
                                 )
  {
  }
  public GSaveFileDialog(    ) : base( )
  {
  }
}
// =========================================================================
// =========================================================================
public class GQFolderBrowserDialog : GSys.GSysFolderBrowserDialog
{
}
// =========================================================================
// =========================================================================
public class GQHelpDialogPage : GQDialogPage
{
  protected delegate object UseHelpDialogDlg( 
        GKQName       gobjnam
	,GKQName       gdlpnam
        );

  bool          _DialogActive;
  bool          _DataSaved;
  bool          _DataSaveEnabled;
  bool          _Ready;
  /// <summary>
  /// If InitInst throws, the partly built page is disposed and the same exception is rethrown with
  /// its stack intact.
  /// </summary>
  public GQHelpDialogPage( 
          ) : base( )
  {
    try 
    {
      this.InitInst(  );
    }
    catch
    {
      this.Dispose( true );
      throw;
    }
  }
  /// <summary>
  /// Reports every action id as unknown, so this page enables no actions of its own.
  /// </summary>
  public override GSys.ActionCode this[ GSys.ActionId macid ] 
  {
    get
    {
      return ActionCode.AcCodeUnknown;
    }
  }
  /// <summary>
  /// Handles no menu item; false tells the caller the action was not taken.
  /// </summary>
  public override bool HandleMenuItemAction(
                      GSys.GSysMenuItem mi 
		    , GMenuItemActionInfo ai
		    )
  {
    return false;
  }
  public virtual bool Ready
  {
    set
    {
      this._Ready  = value;
    }
  }
  /// <summary>
  /// Saves bound data at most once: after the save, _DataSaved stays true and later calls skip it.
  /// </summary>
  public void ResetDialogActive(    )
  {
    if  ( this._DialogActive == true
        && this._DataSaved   == false
        )
    {
      this.SaveBoundData(    );
      this._DataSaved        = true;
      this._DataSaveEnabled  = false;
    }
  }
  /// <summary>
  /// The page starts visible but disabled, with every state flag cleared.
  /// </summary>
  private void InitInst(    )
  {
    this.Enabled           = false;
    this.Visible           = true;
    this._DialogActive     = false;
    this._DataSaved        = false;
    this._DataSaveEnabled  = false;
    this._Ready            = false;
  }
}
public partial class GQWaitWatcher
{
    private System.IO.FileSystemWatcher _Watcher;
    private System.Threading.AutoResetEvent _AutoEvent;
    private bool  _Found;
    private String    _fullFile;
    /// <summary>
    /// _fullFile joins the folder and filter into one path. Events stay off until Wait turns them
    /// on, and only Changed is wired to a handler here.
    /// </summary>
    public GQWaitWatcher( String path
                        , String filter
                        , NotifyFilters notifyfilter)
    {
        _fullFile = Path.Combine(path,filter);
        _Found = false;
        _Watcher = new FileSystemWatcher();
        _Watcher.Path=path;
        _Watcher.Filter=filter;
        _Watcher.NotifyFilter=notifyfilter;
        _Watcher.IncludeSubdirectories=false;
        _Watcher.Changed+=new FileSystemEventHandler(OnChanged);
        _AutoEvent = new AutoResetEvent(false);
    }
    /// <summary>
    /// Switches off the sending watcher, records the hit and signals the event so that Wait returns
    /// before its timeout.
    /// </summary>
    public void OnRenamed(object source, RenamedEventArgs e)
    {
        FileSystemWatcher wtr;
        wtr = source as FileSystemWatcher;
        if ( wtr != null)
        {
            wtr.EnableRaisingEvents = false;
        }
        _Found=true;
        _AutoEvent.Set();
    }

    /// <summary>
    /// tmo is in seconds: 5 waits up to 5000 ms. The watcher is disposed whether or not the event
    /// came, so each instance supports one Wait; the result says whether a hit was recorded.
    /// </summary>
    public bool Wait(int tmo)
    {
        _Watcher.EnableRaisingEvents=true;
        _AutoEvent.WaitOne(tmo*1000,false);
        _Watcher.Dispose();
        return _Found;
    }
}
internal partial class GQInfoLogItm : GInfoLogItem
{
  /// <summary>
  /// Shared by every item: selects which log view in the main UI receives items.
  /// </summary>
  private static  
  int           _LogId;
  /// <summary>
  /// Copies both native strings into managed strings before InitInst sets the icon.
  /// </summary>
  public  
  unsafe 
  GQInfoLogItm( KString * n
              , KString *i
              )
  {
    unsafe 
    {
      Name      = new string(n->Data);
      InfoText  = new string(i->Data);
    }
    this.InitInst(  );
  }
  public GQInfoLogItm(GSysString n,GSysString i) : base(n,i)
  {
    this.InitInst(  );
  }
  public GQInfoLogItm(                      
                      ) : base(           
                              )

  {
    this.InitInst(  );
  }
  /// <summary>
  /// Adds this item to the log view selected by the shared LogId and always reports success.
  /// </summary>
  public bool ApnToLog(  
          )
  {
    GQ6Static.UIs.MainUI[LogId].AddItem(this);
    return true;
  }
  /// <summary>
  /// Logs only when GQLGF accepts the category; otherwise returns false and adds nothing. The view
  /// is redrawn at once only if its page is on top.
  /// </summary>
  public static bool TraceInfo( LogEnums what 
                              , GSysString n 
                              , GSysString i
                              )
  {
    bool lgi;
    lgi  =  GQLGF(what);
    if  (  lgi == true)
    {
      GLogView lv;
      lv  = GQ6Static.UIs.MainUI[LogId];
      lv.AddItem(new GQInfoLogItm(n,i), true);
      if  (  lv.IsTopPage == true
          )
      {
        lv.UpdateView();
      }
    }
    return lgi;
  }
  /// <summary>
  /// Same as the GSysString overload, but builds the item from native KString pointers.
  /// </summary>
  public static 
  unsafe 
  bool TraceInfo( LogEnums what 
                , KString * n 
                , KString *i
                )
  {
    bool lgi;
    lgi  =  GQLGF(what);
    if  (  lgi == true)
    {
      GLogView lv;
      lv  = GQ6Static.UIs.MainUI[LogId];
      lv.AddItem(new GQInfoLogItm(n,i), true);
      if  (  lv.IsTopPage == true
          )
      {
        lv.UpdateView();
      }
    }
    return lgi;
  }
  public static int LogId
  {
    get
    {
      return _LogId;
    }
    set
    {
      _LogId  =  value;
    }
  }
  /// <summary>
  /// Reads the id from the log view selected by LogId, so it changes when LogId changes.
  /// </summary>
  public static int PId
  {
    get
    {
      return  GQ6Static.UIs.MainUI[LogId].PId;
    }
  }
  public static GSysTabPage GetLogViewTabPage(    )
  {
    return  GQ6Static.UIs.MainUI[LogId].HostTabPage;
  }
  /// <summary>
  /// Always returns false and leaves s untouched; SetKSVal below does the same.
  /// </summary>
  public 
  unsafe
  bool GetKSVal( int dsc 
               , KString *s 
               )
  {
    return false;
  }
  public 
  unsafe
  bool SetKSVal(  int dsc
               , KString *s
               )
  {
    return false;
  }
  private void InitInst(  
          )
  {
    this._IconName  =  "IError";
  }
}
public partial class GQToolCollectionView : GBaseListView
{
  protected 
  Type _TypeOfItems;
  /// <summary>
  /// XML document that ExecGetCollectionText serializes for GetCollectionText.
  /// </summary>
  protected GXmlDocument _ToolCollectionDoc;
  /// <summary>
  /// With a null top neither step runs and the view stays empty. State is read from the XML before
  /// InitInst; on failure the view is disposed and the exception rethrown.
  /// </summary>
  public GQToolCollectionView(GXmlElement top) : base()
  {
    try 
    {
      if  (top != null)
      {
        ExecStateFromXmlDoc(top);
        InitInst( top );
      }
    }
    catch
    {
      Dispose( true );
      throw;
    }
  }
  public override Type TypeOfItems
  {
    get
    {
      return _TypeOfItems;
    }
  }  
  /// <summary>
  /// Edit and Help are always enabled here; every other action falls through to the base class
  /// answer.
  /// </summary>
  public override GSys.ActionCode this[ GSys.ActionId macid ]
  {
    get
    {
      switch  ( macid
              )
      {
        case ActionId.AcIdEdit   :
        case ActionId.AcIdHelp   :
	  return ActionCode.AcCodeEnb;
      }
      return base[macid];
    }
  }  
  /// <summary>
  /// TermKey and Quit both read from the hosting tab page, so that page must be set before either
  /// is used.
  /// </summary>
  public virtual IpKeyCode TermKey
  {
    get
    {
      return HostTabPage.TermKey;
    }
  }
  public virtual bool Quit
  {
    get
    {
      return HostTabPage.Quit;
    }
  }
         /// <summary>
         /// Calls from a non-UI thread are marshalled through Invoke, which blocks until the UI
         /// thread returns the text; a result that is not a string comes back as null.
         /// </summary>
         public String GetCollectionText()
         {
           Object rvl;
           if (InvokeRequired)
           {
             rvl=Invoke(new ObjectSimpleDlg(ExecGetCollectionText));
           }
           else
           {
             rvl=ExecGetCollectionText();
	   }
           return rvl as String;
	 }
            /// <summary>
            /// ea.Label is null when the edit is cancelled, so the attribute is written only for a
            /// real new label on an item whose Tag is an XML element.
            /// </summary>
            protected
            override 
            void OnAfterLabelEdit(
                         LabelEditEventArgs ea
			 )
            {
              int      i;
              GXmlElement    e;
              i  = ea.Item;
              e  = this.Items[i].Tag as GXmlElement ;
              if  (  e != null && ea.Label != null
                  )
              {
                e.MakeSetAttrVal(  "QuindosName"
                                , ea.Label
                               );
              }
            }

            /// <summary>
            /// A view update here is just a repaint of the control.
            /// </summary>
            protected 
	    override 
            void ExecUpdateView(
                  )
            {
              Refresh();
            }

            /// <summary>
            /// Runs on the UI thread when reached through GetCollectionText, and returns the whole
            /// tool collection document as a string.
            /// </summary>
            protected 
	    Object ExecGetCollectionText(
                  )
            {
	      return 
               _ToolCollectionDoc.SaveToString( true, 16 );
	    }
}
}
