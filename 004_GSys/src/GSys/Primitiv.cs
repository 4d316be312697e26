/*
 * Provides thread-coordination wrappers, a blocking queue, reader/writer-locked collections, a
 * fixed-width name table, multi-language strings read from XML, and text and XML value
 * conversions. A GLock pairs a mutex that guards data with a manual-reset event that signals
 * state. GFifo builds a producer/consumer queue on that pair: Enqueue sets the event when the
 * queue leaves empty, and Dequeue waits on it and resets it once the queue drains. GLanString
 * keeps static state shared by every instance (active language, default language and the
 * GIdxString code table), and it consults that state whenever it picks an XML child to read. Item,
 * entry and attribute positions in the list, table and XML helpers are 1-based.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using System.Threading;
using System.Xml;
using System.Runtime.InteropServices;

namespace GSys {
  /////====MSCLR Entity: standard class GMutex
  public unsafe class GMutex: GState {

  /////====MC++ PrivateMscmem
    Mutex _Mu;
  ////==MSCMem specific constructors
    public
    GMutex(GSysString name) {
      // The mutex is created unowned, so constructing it never blocks. A name makes every GMutex
      // built with that name share one operating-system mutex, including across processes.
      _Mu = new Mutex(false,name.Value);
    }

    public
    GMutex() {
      _Mu = new Mutex(false);
    }
    public
    void UnLock() {
      // ReleaseMutex throws unless the calling thread owns the mutex. Ownership nests, so each
      // successful Lock needs exactly one UnLock.
      _Mu.ReleaseMutex();
    }
    public
    void Lock(int to) {
      // A timeout throws, so the caller never continues without owning the mutex.
      if( !_Mu.WaitOne(to,false) ) {
        throw new TimeoutException();
      }
    }
    public
    void Lock() {
      // This waits with no timeout.
      _Mu.WaitOne();
    }
  };
  
  //////////////////////////////////////////////////////////////////
  /////====MSCLR Entity: standard class GEvent
  public
  unsafe
  class GEvent {

  /////====MC++ PrivateMscmem
    ManualResetEvent _Ev;
  ////==MSCMem specific constructors
    public
    GEvent() {
      // This is a manual-reset event that starts unsignaled. Once Set, it stays signaled and
      // releases every waiter until Reset is called.
      _Ev = new ManualResetEvent(false);
    }
    
    public
    bool IsSet() {
      // A zero timeout polls the current state without blocking.
      return _Ev.WaitOne(0,false);
    }

    public
    void Set() {
      if( !_Ev.Set() ) {
        // A failed Set is logged as fatal under the GEvent class id with code 1. Reset uses code
        // 2.
        Module1.LogFatalError(DrareNoClassId.ClsGEvent,1,0);
      }
    }

    public
    void Reset() {
      if( !_Ev.Reset() ) {
        Module1.LogFatalError(DrareNoClassId.ClsGEvent,2,0);
      }
    }

    public
    WaitHandle Handle() {
      // This returns the event itself, so a caller can wait on it together with other wait
      // handles.
      return _Ev;
    }

    public
    bool Wait() {
      return _Ev.WaitOne();
    }
    public
    bool Wait(int millisec) {
      // Returns false when the timeout elapses before the event is set.
      return _Ev.WaitOne(millisec,false);
    }
  };
  
  //////////////////////////////////////////////////////////////////
  /////====MSCLR Entity: standard class GLock
  public unsafe class GLock {

  /////====MC++ PrivateMscmem
    GEvent _evn;
    /// <summary>
    /// The mutex and the event are independent, so waiting on the event never releases the mutex.
    /// GFifo.Dequeue waits before locking, because a thread that waited while holding the mutex
    /// would block Enqueue, which needs the mutex to set the event.
    /// </summary>
    GMutex _mtx;

  /////====MSCLR RegularConstructors
  public
  GLock( ) {
    _evn = new GEvent();
    _mtx = new GMutex( );
  }

  public
  GLock Lock() {
    _mtx.Lock();
    // Returning this lets calls be chained, for example Lock().SetEvn().UnLock().
    return this;
  }

  public
  GLock UnLock() {
    _mtx.UnLock();
    return this;
  }

  public
  GLock SetEvn() {
    _evn.Set();
    return this;
  }

  public
  GLock ResetEvn() {
    _evn.Reset();
    return this;
  }

  public
  bool Wait() {
    return _evn.Wait();
  }

  public
  bool Wait(int millisec) {
    return _evn.Wait(millisec);
  }

  public
  void CancelWait() {
    // This sets the event and wakes every waiter. A GFifo.Dequeue() woken this way on an empty
    // queue returns null.
    _evn.Set();
  }
};
  
  //////////////////////////////////////////////////////////////////
  /////====MSCLR Entity: standard class GFifo
  public unsafe class GFifo : GLock {

  /////====MC++ PrivateMscmem
    Queue _Queue;
    /// <summary>
    /// While true, Enqueue adds items without setting the event, so consumers stay blocked until
    /// Resume.
    /// </summary>
    bool _suspended;

    ////==MSCMem specific constructors
    public
    GFifo(
      [MarshalAs(UnmanagedType.U1)]
      bool suspend
    ) {
      // A FIFO constructed with suspend true queues items but releases no consumer until Resume is
      // called.
      _suspended = suspend;
      _Queue = new  Queue();
    }
    public
    GFifo() {
      _suspended = false;
      _Queue = new  Queue();
    }

    public
    void Suspend() {
      _suspended = true;
      // The event is reset even if items are queued, so waiting consumers block from now on.
      ResetEvn();
    }

    public
    void Resume() {
      _suspended = false;
      Lock();
      int na = _Queue.Count;
      UnLock();
      // Suspended Enqueue calls skipped the signal, so Resume must set the event itself when items
      // are waiting.
      if( na > 0) {
        SetEvn();
      }
    }

    public
    int Count() {
      int na;
      Lock();
      na = _Queue.Count;
      UnLock();
      return na;
    }

    public
    bool Empty()    {
      int na;
      Lock();
      na = _Queue.Count;
      UnLock();
      return (na == 0);
    }

    public
    bool NotEmpty()    {
      int na;
      Lock();
      na = _Queue.Count;
      UnLock();
      return (na > 0);
    }

    public
    void Enqueue(Object s) {
      Lock();
      bool het;
      int na;
      // The mutex is reentrant, so this second Lock on the same thread succeeds at once. The inner
      // UnLock leaves the mutex held by the outer Lock.
      Lock();
      na = _Queue.Count;
      UnLock();
      het = (na == 0);
      _Queue.Enqueue(s);
      // The event is set only when the queue goes from empty to non-empty. For example, Enqueue A
      // on an empty queue sets it. Enqueue B then finds count 1 and leaves the event set. Two
      // Dequeue calls return A and then B, and the second one resets the event.
      if( het && !_suspended ) {
        SetEvn();
      }
      UnLock();
    }

    public
    Object Dequeue(int millisec) {
      Object ob = null;
      // After the timed wait the item is taken under the lock without waiting again; if another
      // consumer emptied the queue first, null is returned.
      if( Wait(millisec) == true) {
        Lock();
        if( _Queue.Count > 0) {
          ob =  _Queue.Dequeue();
        }
        if( _Queue.Count == 0) {
          // The event is reset once the queue is drained, so the next Dequeue blocks until an
          // Enqueue sets it again.
          ResetEvn();
        }
        UnLock();
      }
      return ob;
    }

    public
    Object Dequeue() {
      Object ob = null;
      // This waits before taking the mutex. The nested Lock/UnLock pairs inside rely on the mutex
      // being reentrant.
      Wait();
      Lock();
      int na;
      Lock();
      na = _Queue.Count;
      UnLock();
      if( na > 0) {
         ob =  _Queue.Dequeue();
      }
      Lock();
      na = _Queue.Count;
      UnLock();
      if( na == 0) {
        ResetEvn();
      }
      UnLock();
      return ob;
    }

    public
    void Clear() {
      Lock(); 
      _Queue.Clear();
      // Reset under the lock, so consumers block on the emptied queue instead of waking to find
      // nothing.
      ResetEvn();
      UnLock();
    }

  };
  //////////////////////////////////////////////////////////////////
  /////====MSCLR Entity: standard class GRWLock
  /////

  public unsafe class GRWLock {

  /////====MC++ PrivateMscmem
    ReaderWriterLock _RWLock;
    /// <summary>
    /// Counts reader locks requested by a thread that already holds the writer lock.
    /// ReaderWriterLock records such a request as another writer-lock level, so it must be released
    /// as a writer lock.
    /// </summary>
    int _Converts;
    bool _lcValid;
    /// <summary>
    /// Cookie from the last upgrade. It is valid only while _lcValid is true.
    /// </summary>
    LockCookie _lc;

  /////====MSCLR RegularConstructors
  public
      GRWLock() {
    _RWLock = new ReaderWriterLock();
    _Converts = 0;
    _lcValid = false;
}

    public
    void LockR() {
      if( _RWLock.IsWriterLockHeld ) {
        // The AcquireReaderLock below is counted as a nested writer lock here, which UnLockR pairs
        // with ReleaseWriterLock.
        _Converts++;
      }
      // A timeout of -1 waits indefinitely.
      _RWLock.AcquireReaderLock(-1);
    }
    public
    void UnLockR() {
      if( _Converts  >  0) {
        _RWLock.ReleaseWriterLock();
        _Converts--;
      } else {
        _RWLock.ReleaseReaderLock();
      }
    }

    public
    void LockW() {
      if( _RWLock.IsReaderLockHeld ) {
        LockCookie lc;
        // Upgrading keeps the reader's claim. The returned cookie lets UnLockW return to the
        // reader lock instead of dropping it.
        lc = _RWLock.UpgradeToWriterLock(-1);
        _lc = lc;
        _lcValid = true;
      }
      else {
        _RWLock.AcquireWriterLock(-1);
      }
    }
    public
    void UnLockW() {
      if( _lcValid ) {
        // This restores the reader lock held before LockW, so the caller still needs its own
        // UnLockR.
        _RWLock.DowngradeFromWriterLock(ref _lc);
        _lcValid = false;
      }
      else {
        _RWLock.ReleaseWriterLock();
      }
    }
};
  //////////////////////////////////////////////////////////////////
  /////====MSCLR Entity: standard class GLockedSortedList
  /////

  public unsafe class GLockedSortedList : GRWLock {

    /////====MC++ PrivateMscmem
    SortedList _SL;

    /////====MSCLR RegularConstructors
    public
    GLockedSortedList() {
      _SL = new SortedList();
    }

    //////////////////////////////////////////////////////////////////
    /////====MSCLR ExplicitAccessorMethodsRead ////
    public
    int Count {
      get {
        // Count reads the list without taking any lock.
        return _SL.Count;
      }
    }

    protected
    void LockAndAddKeyObjPair(
      Object key,
      Object v
    ) {
      // Only this member locks by itself. The other protected members do no locking, so callers
      // must hold LockR or LockW around them.
      LockW();
      _SL.Add(key,v);
      UnLockW();
    }

    protected
    void AddKeyObjPair(
      Object key,
      Object v
    ) {
      // SortedList.Add throws ArgumentException for a key that is already present.
      _SL.Add(key,v);
    }

    protected
    void SetByIndex(
      int at,Object v
    ) {
      // Unlike GRWLockedArrayList, these index-based members are 0-based, as SortedList is.
      _SL.SetByIndex(at,v);
    }
    protected
    void RemoveAt(
      int at
    ) {
      _SL.RemoveAt(at);
    }

    protected
    Object GetByIndex(
      int at
    ) {
      return _SL.GetByIndex(at);
    }

    protected
    int IndexOfKey(
      Object key
    ) {
      // Returns -1 when the key is absent.
      return _SL.IndexOfKey(key);
    }}
  //////////////////////////////////////////////////////////////////
  /////====MSCLR Entity: standard class GRWLockedArrayList
  public
  unsafe
  class GRWLockedArrayList : GRWLock {

    /////====MC++ PrivateMscmem
    GArrayList _Buffer;
    /// <summary>
    /// This type is only stored and returned here. Nothing in this class checks items against it.
    /// </summary>
    Type _TypeOfItems;

    /////====MC++ BlankedFields
    [MarshalAs(UnmanagedType.U1)]
    bool _changed;
  /////====MSCLR RegularConstructors
  public
  GRWLockedArrayList( ):base() {
    // _changed starts false. Each mutating method sets it, and only the Changed setter clears it.
    _Buffer = new GArrayList();
  }

  /////====MC++ AccessorBlanked property
    public
    bool
    Changed {
      [return: MarshalAs(UnmanagedType.U1)]
      get {return _changed;}
      [param: MarshalAs(UnmanagedType.U1)]
      set {_changed = value;}
    }
    public
    int Count {
      get {
        // The read lock keeps a concurrent writer from changing the list while the count is read.
        LockR();
        int na = _Buffer.Count;
        UnLockR();
        return na;
      }
    } 

    public
    bool Empty {
      [return:MarshalAs(UnmanagedType.U1)]
      get {
        LockR();
        int na = _Buffer.Count;
        UnLockR();
        return (na == 0);
      }
    } 
    [System.Runtime.CompilerServices.IndexerName("ItemAtn")]
    public
    Object this[uint n] {
      get {
        LockR();
        // The index is 1-based, so this[1] is the first item and this[Count] is the last.
        Object ob = _Buffer[(int)n - 1];
        UnLockR();
        return ob;
      }
    } 

    public
    Type TypeOfItems {
      get {
        return _TypeOfItems;
      }
      set {
        _TypeOfItems = value;
      }
    }  
    public
    void SortItems() {
      LockW();
      // Under the writer lock, LockR increments _Converts and UnLockR releases one writer level,
      // so the writer lock stays held through the sort. The sort runs only for two or more items.
      LockR();
      int na = _Buffer.Count;
      UnLockR();
      if( na > 1) {
        _Buffer.Sort();
      }
      UnLockW();
    } 

    public
    void Swap(
      uint i,
      uint j
    ) {
      LockW();
      // Both positions are 1-based.
      _Buffer.SwapObjs(i-1,j-1);
      UnLockW();
    } 

    public
    bool LLessThanR(
      [MarshalAs(UnmanagedType.U4)]
      uint l,
      [MarshalAs(UnmanagedType.U4)]
      uint r
    ) {
      IComparable lc,rc;
      // This reads without any lock. An item that is not IComparable gives null here, and the
      // CompareTo call below then throws.
      lc = _Buffer[(int)l -1] as IComparable;
      rc = _Buffer[(int)r -1] as IComparable;
      return (lc.CompareTo(rc) < 0);
    }

    public
    Object RemoveItemAtn(
    [MarshalAs(UnmanagedType.SysInt)]
    int n
    ) {
      LockW();
      _changed = true;
      // n is passed through unchanged to RemoveObjAtn, and the removed object is returned.
      Object ob = _Buffer.RemoveObjAtn(n);
      UnLockW();
      return ob;
    }  

    public
    void Add(Object o) {
      LockW();
      _changed = true;
      _Buffer.Add(o);
      UnLockW();
    } 

    public
    void InsTop(Object o) {
      LockW();
      _changed = true;
      // Insert at 0 places o before every existing item.
      _Buffer.Insert(0,o);
      UnLockW();
    }

    public
    void InsBefore(
      Object o,
      [MarshalAs(UnmanagedType.SysInt)]
      int at
    ) {
      LockW();
      _changed = true;
      // at is 1-based, so InsBefore(o,1) has the same effect as InsTop(o).
      _Buffer.Insert(at - 1,o);
      UnLockW();
    }

    /////====MSCLR ExplicitBlankProcedures
    public
    void 
    Clear() {
      LockW();
      _changed = true;
      _Buffer.Clear();
      UnLockW();
    }
  } ;
  //////////////////////////////////////////////////////////////////
  /////====MSCLR Entity: standard class GIdxString
  public
  unsafe
  class GIdxString : GSysString {

    /////====MC++ PrivateMscmem
    int _l;

    /////====MSCLR RegularConstructors
    public
    GIdxString(
      string b
    ): base(b) {
      // Init derives the fixed entry width from the content, so the string must contain a space
      // after its first entry.
      Init();
    }
    public
    GIdxString(
      byte* b
    ): base(b) {
      Init();
    }

    /////====MSCLR RegularCSConverter
    public
    static
    implicit
      operator
      string(
        GIdxString val
      ) {
      // A null GIdxString converts to a null string.
      string ret = null;
      if( val != null ) {
        ret = val.Value;
      }
      return ret;
    }

    public
    uint Index(
      GSysString b
    ) {
        int l=_l;
        // The search uses the entry width as its step and starts at 1. ParseLanguage treats a
        // result of 0 as not found.
        return Index(b,(uint)l,1);
    }

    public
    virtual
    int Items {
      [return: MarshalAs(UnmanagedType.SysInt)]
      get {
        // Items is the total length divided by the width. With the 42-character language table and
        // width 3, it gives 14.
        return (int)Len()/_l;
      }
    }

    public
    uint DscPos(
    [MarshalAs(UnmanagedType.SysInt)]
    int dsc
    ) {
      uint pos,i;
      int ilen;
      bool ok;
      // Each entry starts with a two-character code, read low character first: characters 65 and
      // 66 give 65 + 66*256 = 16961. Returns the 1-based number of the first matching entry, or 0
      // when none matches.
      uint itms = Len()/(uint)_l;
      for (i = 0; ;) {
        i++;
        ilen = _l *((int)i-1);
        ok = (Value[ilen] + (Value[ilen+1]*256) ==  dsc);
        if( ok ) { break;}
        if( i >= itms ) { i = 0; break;}
      } ;
      pos =  i;
      return pos;
    }

    public
    int ReadDsc(
    [MarshalAs(UnmanagedType.SysInt)]
    int at
    ) {
      int dsc = 0;
      uint j = (uint)(_l*(at-1));
      // Returns 0 when the entry's two code characters would not lie inside the string.
      if( j+2 < Len() ) {
        int x = Value[(int)j+1] *256;
        dsc = Value[(int)j] + x;
      }
      return dsc;
    }

    public
    GSysString NameAt(
    [MarshalAs(UnmanagedType.SysInt)]
    int at
    ) {
      string s;
      int l;
      if( at > 0 ) {
        l = _l;
        // Entries are padded to width l, so Trim drops the padding. at of 0 or less gives an empty
        // string.
        s = Value.Substring((at-1)*l,l).Trim();
      }
      else {
        s = "";
      }
      GSysString ss = new GSysString();
      ss.Value = s;
      return  ss;
    }

    public
    String NameSAt(
    [MarshalAs(UnmanagedType.SysInt)]
    int at
    ) {
      string s;
      if( at > 0 ) {
        int l = _l;
        s = Value.Substring((at-1)*l,l).Trim();
      }
      else {
        s = "";
      }
      return  s;
    }

    void
    Init() {
      // The width is the first space's position advanced to just before the next non-space
      // character. Entries therefore include their trailing spaces, and a string without a space,
      // or with a width that comes out as 0, is logged as fatal.
      int l = (int)FindChar(' ',1);
      if( l > 0) {
        l = (int)FindCharNot(' ',(uint)l)-1;
      }
      if( l <= 0) {
        Module1.LogFatalError(DrareNoClassId.ClsGIdxString,1,0);
      }
      _l = l; 
    }
  };

  //////////////////////////////////////////////////////////////////
  /////====MSCLR Entity: standard class GLanString
  public
  unsafe
  partial class GLanString : GSysString {
    /// <summary>
    /// Each value equals the 1-based position of its code in _Lans: IdGer = 1 matches the first
    /// entry and IdBul = 14 the last.
    /// </summary>
    public enum LanguageId {
      IdBul = 14,IdRus = 13,IdPol = 12,IdChi = 11,
      IdKor = 10,IdJap = 9,IdHun = 8,IdSpa = 7,
      IdPor = 6,IdSwe = 5,IdIta = 4,IdFra = 3,
      IdEng = 2,IdGer = 1};

    /////====MC++ PrivateMscmem
    static
    LanguageId _ActiveLanId,_DefaultLanId;

    /// <summary>
    /// This table is shared by every instance. It maps child-element names to LanguageId through
    /// Index.
    /// </summary>
    static
    GIdxString _Lans;

    /////====MC++ CstrBody
    static 
    GLanString(){ 
      // Runs once before first use, so _Lans and both language ids are set before any instance
      // parses XML.
      InitStatic();
    }

    /////====MSCLR RegularConstructors
    public
    GLanString(
      GXmlElement inxml,
      String nmdxml
    ) {
      // Value becomes empty when inxml is null or has no child named nmdxml.
      Make(inxml,nmdxml);
    }

    public
    GLanString(
      GXmlElement inxml
    ) {
      // The success flag from InitInst is discarded. On failure, Value holds whatever the fallback
      // chain left.
      InitInst(inxml);
    }

    public
    GLanString() {
    }

    /////====MSCLR RegularCSConverter
      public
      static
      implicit
      operator
      string(
        GLanString val
      ) {
      string ret = null;
      if( val != null ) {
        ret = val.Value;
      }
      return ret;
    }

    public
    String Make(
      GXmlElement inxml,
      String nmdxml
    ) {
      Value = "";
      if( inxml != null ) {
        GXmlElement from = inxml.FindNamedXmlEle(nmdxml);
        if( from != null ) {
          InitInst(from);
        }
      }
      return Value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    bool
    ParseLanguage(
      GXmlElement inxml,
      LanguageId lan
    ) {
      // The fallback order is: requested language, then _DefaultLanId, then IdEng, then IdGer. If
      // all four fail, the element's own InText is used and false is returned.
      bool ok = FindLanText(lan,inxml);
      if( !ok ) {
        LanguageId lanid = _DefaultLanId;
        ok = FindLanText(lanid,inxml);
        if( !ok ) {
         ok = FindLanText(LanguageId.IdEng,inxml);
          if( !ok ) {
           ok = FindLanText(LanguageId.IdGer,inxml);
          if( !ok ) {
           Value = inxml.InText;
         }}}
      }
      return ok;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public
    bool ParseLanguage(
      GXmlElement inxml,
      GSysString ls
    ) {
      bool ok;
      LanguageId lid;
      // Index returns the entry number, which is cast straight to LanguageId. A code not in the
      // table gives 0 and fails.
      lid = (LanguageId)_Lans.Index(ls);
      ok = ((int)lid > 0);
      if( ok ) {
        ok = ParseLanguage(inxml,lid);
      }
      return ok;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public
    bool ParseLanguage(
      GXmlElement inxml
    ) {
      return ParseLanguage(inxml,_ActiveLanId);
    }

    //////////////////////////////////////////////////////////////////
    /////====MSCLR StaticMembers ////
    public
    static
    LanguageId DefaultLanId {
      get {
        return _DefaultLanId;
      }
    }

    public
    static
    String ActiveLanIdS {
      get {
        LanguageId lid = _ActiveLanId;
        // Looks the active id up as an entry number in _Lans and returns its trimmed code.
        return _Lans.NameAt((int)lid).Value;
      }
    }
    public
    static
    LanguageId ActiveLanId {
      get {
        return _ActiveLanId;
      }
      set {
        _ActiveLanId = value;
      }
    }

    public
    static
    void FmtLanString(
      GXmlElement inxml,
      String s
    ) {
      if( inxml != null ) {
        int n = inxml.Childs;
        if( n > 0) {
          int i;
          // The loop sets the text of the default-language child when it meets it, and stops at
          // the active-language child or after the last child. For example, with children en then
          // de, active IdGer and default IdEng, en is set on step 1 and de is set after the loop.
          LanguageId lid=new LanguageId();
          XmlElement se;
          for (i = 0; ;){
            i++;
            se = inxml.NthXmlEle((uint)i);
            if( se != null) {
              GSysString ss = new GSysString(se.Name);
              lid = (LanguageId)_Lans.Index(ss);
              if( lid == _DefaultLanId) {
                se.InnerText = s;
              }
            }
            // lid keeps its previous value when a child is not an element, so that step can still
            // end the loop.
            if( lid == _ActiveLanId || i >= n) {
              break;
            }
          }
          if( lid == _ActiveLanId && se != null) {
            se.InnerText = s;
          }
        }
      }
    }

      public
      static
    void SetActiveLanguage(
    [MarshalAs(UnmanagedType.SysInt)]
    int id
    ) {
      LanguageId lid;
      // 0 selects the default language. Any other value is cast unchecked.
      if( id == 0) {
        lid = DefaultLanId;
      } else {
        lid = (LanguageId)id;
      }
      _ActiveLanId = lid;
    }

    public
    static
    void SetActiveLanguage(
      GSysString l
    ) {
      // A name not in the table yields 0, which is stored as the active id.
      int lid = (int)_Lans.Index(l);
      if( l != null ) {
        _ActiveLanId = (LanguageId)lid;
      }
    }

    public
    static
    String GetLanString(
        LanguageId lan
        ) {
        return _Lans.NameAt((int)lan).Value;
    }

    static
    LanguageId
    GetXmlLanId(
      XmlElement x
    ) {
    GSysString ss = new GSysString(x.Name);
    return (LanguageId)_Lans.Index(ss);} 

    ////==MSCMem specific procedures
    static
    void InitStatic() {
      _ActiveLanId = LanguageId.IdGer ; 
      _DefaultLanId = LanguageId.IdEng;
      // Entries are 3 characters wide, the code plus one space. Their order must stay aligned with
      // the LanguageId values.
      _Lans = new GIdxString("de en fr it sv po es hu ja ko zh pl ru bg ");
    }

    [return: MarshalAs(UnmanagedType.U1)]
    bool
    FindLanText(
        LanguageId lanid,
        GXmlElement inxml
        ) {
      bool ok = ( inxml != null);
      // An element with no children counts as found and leaves Value unchanged.
      if( ok && inxml.Childs > 0) {
        ok = false;
        int i;
        XmlElement se = null;
        for (i = 0; ;) {
          i++;
          se = inxml.NthXmlEle((uint)i);
          if( se != null) {
            GSysString ss = new GSysString(se.Name);
            // The child's element name is looked up in _Lans and compared with the wanted id.
            ok = ( _Lans.Index(ss) == (uint)lanid);
            if( ok) {
              break;
            }
          }
          // Stops after the last child. ok is then false unless a match broke out earlier.
          if( i >= inxml.Childs) {
            break;
          }
        } ;
        if( ok && se != null) {
          Value = se.InnerText;
        }
      }
      return ok;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    bool
    InitInst(
      GXmlElement inxml
    ) {
      String fr;
      fr = inxml.GetStringAttr("From");
       String fn = inxml.GetStringAttr("Node");
      bool ok0; 
      // Both "From" and "Node" must be non-empty before the external language XML is loaded.
      if( fr != null && fr.Length > 0 ) { 
          ok0 = true; 
      } else 
      { ok0 = false; }  
      if( ok0) {
        if( fn != null && fn.Length > 0 ) { 
          ok0 = true; 
      } else 
      { ok0 = false; }  
        if( ok0) {
          GXmlElement gxe = Module1.GetDbsManager().LoadLanguageXml(fr,fn);
          if( gxe != null) {
            // Text from the loaded XML wins. If loading or parsing fails, parsing falls back to
            // inxml itself below.
            bool ok = ParseLanguage(gxe,_ActiveLanId);
            if(ok) return true;
          }
        }
      }
        if( !ParseLanguage(inxml,_ActiveLanId)) {
        return false;
      }
      return true;
    }

  };

  //////////////////////////////////////////////////////////////////
  /////====MSCLR Entity: standard class TextConverter
  public
  unsafe
  class TextConverter {
    //////////////////////////////////////////////////////////////////
    /////====MSCLR StaticMembers ////

    public
    static
    int ParseDsc(string s, [MarshalAs(UnmanagedType.U1)] bool* ok) {
      *ok = true; int v = 0;
      // Only the first two characters are used, the first as the low part: "AB" gives 65 + 256*66
      // = 16961. An empty string returns 0 with ok false.
      switch( s.Length) {
      case 0:  *ok = false; break;
      case 1:  v = s[0];break;
      default: v = s[0]+ 256 * s[1];break;
      }
      return v;
    }

    public
    static
    int ParseI4Ok(
      string s, [MarshalAs(UnmanagedType.U1)] bool* ok
    ) {
      // MaybeNumeric screens the string first, and parsing uses the culture from
      // GCultureInfo.Info(). When the screen fails, int.Parse is not attempted and 0 is returned.
      int v = 0;
      *ok = GSysString.MaybeNumeric(s);
      if( *ok ) {
        try {
          v =  int.Parse(s,(IFormatProvider)GCultureInfo.Info());
        }
        catch (OverflowException) {
          // Overflow in either direction returns int.MaxValue with ok false.
          v = int.MaxValue;
          *ok = false;
        }
        catch (FormatException) {
          *ok = false;
        }
      }
      return v;
    }
    public
    static
    int ParseHexI4(
      string s, [MarshalAs(UnmanagedType.U1)] bool* ok
    ) {
      int v = 0;
      *ok = ((s != null)&&(s.Length > 0));
      if( *ok ) {
        try {
          // HexNumber accepts hex digits with surrounding white space but no "0x" prefix.
          v =  int.Parse(s,NumberStyles.HexNumber);
        }
        catch (OverflowException) {
          v = int.MaxValue;
          *ok = false;
        }
        catch (FormatException) {
          *ok = false;
        }
      }
      return v;
    }

    public
    static
    uint ParseUIOk(
      string s, [MarshalAs(UnmanagedType.U1)] bool* ok
    ) {
      uint v = 0;
      *ok  = GSysString.MaybeNumeric(s);
      if( *ok ) {
        try {
          v =  uint.Parse(s,(IFormatProvider)GCultureInfo.Info());
        }
        catch (OverflowException) {
          v = uint.MaxValue;
          *ok = false;
        }
        catch (FormatException) {
          *ok = false;
        }
      }
      return v;
    }

    public
    static
    uint ParseHexUI(
      string s, [MarshalAs(UnmanagedType.U1)] bool* ok
    ) {
      uint v = 0;
      *ok = ((s != null)&&(s.Length > 0));
      if( *ok ) {
        try {
          // The text is parsed as a signed int and then reinterpreted: "FFFFFFFF" parses to -1 and
          // casts to 4294967295. Nine or more significant digits overflow, giving uint.MaxValue
          // with ok false.
          v =  (uint)int.Parse(s,NumberStyles.HexNumber);
        }
        catch (OverflowException) {
          v = uint.MaxValue;
          *ok = false;
        }
        catch (FormatException) {
          *ok = false;
        }
      }
      return v;
    }
    

    public
    static
    float ParseR4Ok(
      string s, [MarshalAs(UnmanagedType.U1)] bool* ok
    ) {
      float v = 0;
      *ok = GSysString.MaybeNumeric(s);
      if( *ok ) {
        try {
          v =  (float)float.Parse(s,(IFormatProvider)GCultureInfo.Info());
        }
        catch (OverflowException) {
          // On overflow the value is clamped to 1e30f and ok is cleared.
          v = 1e30f;
          *ok = false;
        }
        catch (FormatException) {
          *ok = false;
        }
      }
      return v;
    }

    public
    static
    double ParseR8Ok(
      string s, [MarshalAs(UnmanagedType.U1)] bool* ok
    ) {
      double v = 0;
      *ok = GSysString.MaybeNumeric(s);
      if( *ok ) {
        try {
          v =  double.Parse(s, (IFormatProvider)GCultureInfo.Info());
        }
        catch (OverflowException) {
          v = 1e306;
          *ok = false;
        }
        catch (FormatException) {
          *ok = false;
        }
      }
      return v;
    }

    public
    static
    String R8ToString(
      [MarshalAs(UnmanagedType.R8)]
      double v
    ) {
      // Formatting uses the invariant culture while the Parse methods use GCultureInfo.Info(). The
      // two agree only when that culture formats numbers the same way.
      return  Convert.ToString(v,(IFormatProvider)CultureInfo.InvariantCulture);
    }

    public
    static
    String I4ToString(
      [MarshalAs(UnmanagedType.SysInt)]
      int v
    ) {
      return  Convert.ToString(v,(IFormatProvider)CultureInfo.InvariantCulture);
    }

  };

  //////////////////////////////////////////////////////////////////
  /////====MSCLR Entity: standard class GXmlUtil
  public
  unsafe
  class GXmlUtil {
    //////////////////////////////////////////////////////////////////
    /////====MSCLR ExplicitMethodsProcedures

    public
    void FmtInTxtVal(
      XmlElement xml,
    [MarshalAs(UnmanagedType.SysInt)]
      int v
    ) {
      GSysString ss = new GSysString();
      ss.FormatAt(1,v,0,false);
      xml.InnerText = ss.Value;
    }

    public
    void FmtInTxtVal(
      XmlElement xml,
    [MarshalAs(UnmanagedType.R8)]
      float v
    ) {
      // Uses the application's default number format rather than a caller-supplied one.
      String ss = Module1.GetFormatters().GetDefFormat().FormatR8(v,false);
      xml.InnerText = ss;
    }
    public
    void FmtInTxtVal(
      XmlElement xml, NumberFormat fmt,
    [MarshalAs(UnmanagedType.R8)]
      float v
    ) {
      String s = fmt.FormatR8(v,false);
      xml.InnerText = s;
    }
    public
    void FmtInTxtVal(
      XmlElement xml, NumberFormat fmt,
    [MarshalAs(UnmanagedType.SysInt)]
      int v
    ) {
      xml.InnerText = fmt.FormatI4(v);
    }

    /////===== GetAttrVal on XmlElement

    public
    GSysString GetSAttr(
      XmlElement xml,
      GSysString att
    ) {
      return new GSysString(xml.GetAttribute(att.Value),true);
    }

    public
    GSysString GetSAttr(
      XmlElement xml,
      byte* att
    ) {
      // att is read as a null-terminated 8-bit string in the system's default code page.
      string s = new string((sbyte*)att);
      return new GSysString(xml.GetAttribute(s),true);
    }

   [return: MarshalAs(UnmanagedType.U1)]
    public
    bool GetBoolAttr(
      XmlElement xml,
      byte* att,
      [MarshalAs(UnmanagedType.U1)]
      bool def
    ) {
       string s = new string((sbyte*)att);
      GSysString gs = new GSysString(xml.GetAttribute(s),true);
      bool b = def;
      // A missing or empty attribute returns def. Otherwise only a first non-space character of Y
      // or y gives true, so "1" or "true" read as false.
      if( gs.Len() != 0) {
        switch (gs.FirstNot(32,1)) {
          case 'Y':
          case 'y':
          b = true;
          break;
          default:
          b = false;
          break;
         }
      }
      return b;
    }


    /////=====  Read from selected element
    public
    String ParseLanStr(
      GXmlElement x
    ) {
      return new GLanString(x).Value;
    }
    public
    GSysString ParseInTxtStr(
      XmlElement xml
    ) {
      return new GSysString(xml.InnerText,true);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public
    bool ParseInTxtTrue(
      XmlElement xml
    ) {
      // The first character other than a space decides. ParseInTxtTrue and ParseInTxtFalse are not
      // complements: text such as "x" gives false from both.
      uint c = new GSysString(xml.InnerText,true).FirstNot(32,1);
      switch(c) {
      case '1':
      case 'Y':
      case 'y':
      case 'T':
      case 't':
        return true;
        default:
        return false;
      }
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public
    bool ParseInTxtFalse(
      XmlElement xml
    ) {
      uint c = new GSysString(xml.InnerText,true).FirstNot(32,1);
      switch(c) {
      case '0':
      case 'N':
      case 'n':
      case 'F':
      case 'f':
        return true;
        default:
        return false;
      }
    }

    /////=====  Iterate thru Childs
    public
    XmlElement GetNthChild(
    [MarshalAs(UnmanagedType.SysInt)]
      int n,
      XmlElement x
    ) {
      // n is 1-based. The as cast returns null when that child is a text or comment node rather
      // than an element.
      return x.ChildNodes.Item(n-1) as XmlElement;
    }

    public
    XmlAttribute GetNthAttr(
    [MarshalAs(UnmanagedType.SysInt)]
      int n,
      XmlElement x
    ) {
      return x.Attributes[n-1];
    }

    public
    GXmlElement NthChild(
    [MarshalAs(UnmanagedType.SysInt)]
      int n,
      XmlElement x
    ) {
      return new GXmlElement(x.ChildNodes.Item(n-1) as XmlElement);
    }

    public
    GXmlAttribute NthAttr(
    [MarshalAs(UnmanagedType.SysInt)]
      int n,
      
      XmlElement x
    ) {
      return new GXmlAttribute((XmlAttribute)x.Attributes[n-1]);
    }

    public
    GSysString NthAttrName(
    [MarshalAs(UnmanagedType.SysInt)]
      int n,
      XmlElement x
    ) {
      return new GSysString(x.Attributes[n-1].Name,true);
    }

    public
    GSysString NthAttrValue(
    [MarshalAs(UnmanagedType.SysInt)]
      int n,
      XmlElement x
    ) {
      return new GSysString(x.Attributes[n-1].Value,true);
    }

    public
    void SetNthAttr(
    [MarshalAs(UnmanagedType.SysInt)]
      int n,
      XmlElement x,
    [MarshalAs(UnmanagedType.SysInt)]
      int v
    ) {
      GSysString ss = new GSysString();
      ss.FormatAt(1,v,0,false);
      string js = ss.Value;
      x.Attributes[n-1].Value = js;
    }

    public
    void SetNthAttr(
    [MarshalAs(UnmanagedType.SysInt)]
      int n,
      XmlElement x,
    [MarshalAs(UnmanagedType.U1)]
      bool b
    ) {
      string js;
      if( b) {
        // GetBoolAttr reads "Yes" back as true and "No" as false from their first characters.
        js = "Yes";
      } else {
        js = "No";
      }
      x.Attributes[n-1].Value = js;
    }

    public
    void SetNthAttr(
    [MarshalAs(UnmanagedType.SysInt)]
      int n,
      XmlElement x,
      GSysString s
    ) {
      string js = s.Value;
      x.Attributes[n-1].Value = js;
    }

    public
    void SetNthAttr(
      int n,
      XmlElement x,
      String s
    ) {
      x.Attributes[n-1].Value = s;
    }
  };
}//namespace GSys
