/*
 * Keeps a sorted map from operation names to named, system-wide manual-reset events, so that
 * processes can signal each other that an operation is done. A name is looked up in the map first.
 * If it is not there, an event of that name that already exists on the system is opened, and a new
 * one is created only when the caller asks for it. SetOperDone and EnqueueSlaveOperation set or
 * reset these events. LockCDB and UnLockCDB guard a mutex with a counter, and an event lets
 * subscribers be told to run pending operations.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Threading;

namespace Apl
{
    [DefaultMember("Item")] public partial class GQMasterSlaveMonitor : SortedList, IDisposable
    {
        /// <summary>
        /// When this is null, LockCDB and UnLockCDB do nothing.
        /// </summary>
        private Mutex _CDBLockMutex;
        /// <summary>
        /// Holds 0 or 1, since LockCDB only increments it from zero or below and UnLockCDB only
        /// decrements it from above zero.
        /// </summary>
        private int _CDBLockMutexLockCount;
        private bool _slave;
        private ExecutePendingOperationsEventHandler _executePendingOperations;

        public GQMasterSlaveMonitor([MarshalAs(UnmanagedType.U1)] bool slave)
        {
            Slave = slave;
            _CDBLockMutexLockCount = 0;
            if (Slave)
            {
                BootSlaveCDB();
            }
        }

        public bool Slave
        {
            [return : MarshalAs(UnmanagedType.U1)]
            get { return _slave; }
            [param : MarshalAs(UnmanagedType.U1)]
            set { _slave = value; }
        }

        public void LockCDB()
        {
            // Only waits when the count is zero or below, so a call while the lock is already held
            // returns without waiting and without raising the count. A wait on an abandoned mutex
            // still takes it, so it is counted and released as usual.
            if ((this._CDBLockMutex != null) && (this._CDBLockMutexLockCount <= 0))
            {
                try
                {
                    this._CDBLockMutex.WaitOne();
                }
                catch (AbandonedMutexException)
                {
                }
                this._CDBLockMutexLockCount++;
            }
        }

        /// <summary>
        /// Releases only if LockCDB took the mutex. If the release throws AbandonedMutexException,
        /// the mutex is dropped to null, so later lock and unlock calls do nothing; the count still
        /// goes back down.
        /// </summary>
        public void UnLockCDB()
        {
            if ((this._CDBLockMutex != null) && (this._CDBLockMutexLockCount > 0))
            {
                try
                {
                    this._CDBLockMutex.ReleaseMutex();
                }
                catch (AbandonedMutexException)
                {
                    this._CDBLockMutex = null;
                }
                this._CDBLockMutexLockCount--;
            }
        }

        [return : MarshalAs(UnmanagedType.U1)]
        public unsafe bool WaitForOperDone(KName* n, int timout)
        {
            return WaitForOperDone(NameToOperName(n), timout);
        }

        /// <summary>
        /// cre chooses between create-or-open and open-only. For example, with set false and cre
        /// true on an unknown name, a new unsignaled event is created and reset, and the method
        /// returns true.
        /// </summary>
        [return : MarshalAs(UnmanagedType.U1)]
        public bool SetOperDone(string go, [MarshalAs(UnmanagedType.U1)] bool set,
                                [MarshalAs(UnmanagedType.U1)] bool cre)
        {
            bool result;
            int idx = cre ? CreateOrOpenOperation(go) : OpenOperation(go);
            int opened = idx < 0 ? 0 : 1;
            if (Convert.ToBoolean(opened))
            {
                EventWaitHandle handle = WaitHandleAt(idx);
                if (set)
                {
                    handle.Set();
                }
                else
                {
                    handle.Reset();
                }
            }
            // A negative index means no event was found or created, so no event was changed and
            // false is returned.
            bool ok = Convert.ToBoolean(opened);
            if (ok)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

        [return : MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetOperDone(KName* n, [MarshalAs(UnmanagedType.U1)] bool set,
                                       [MarshalAs(UnmanagedType.U1)] bool cre)
        {
            return SetOperDone(NameToOperName(n), set, cre);
        }

        /// <summary>
        /// Returns the index after any insertion. Later additions shift positions in the
        /// SortedList, so the index is only valid until the next Add.
        /// </summary>
        public int CreateOrOpenOperation(string go)
        {
            // Looks in the local map first, then for an existing system event, and creates one
            // only if both fail.
            int idx = base.IndexOfKey(go);
            if (idx < 0)
            {
                EventWaitHandle value = this.TryOpenOperation(go);
                if (value == null)
                {
                    // A manual-reset event stays signaled until it is reset, so every waiter is
                    // released. If an event with this name already exists, this constructor opens
                    // it instead of creating a new one.
                    value = new EventWaitHandle(false, EventResetMode.ManualReset, go);
                }
                base.Add(go, value);
                // The index is looked up again because sorted insertion decides where the key
                // lands.
                idx = base.IndexOfKey(go);
            }
            return idx;
        }

        public unsafe int CreateOrOpenOperation(KName* n)
        {
            return CreateOrOpenOperation(NameToOperName(n));
        }

        /// <summary>
        /// Never creates an event. Returns a negative index when the name is neither in the map nor
        /// open anywhere on the system.
        /// </summary>
        public int OpenOperation(string go)
        {
            int idx = base.IndexOfKey(go);
            if (idx < 0)
            {
                EventWaitHandle value = this.TryOpenOperation(go);
                if (value != null)
                {
                    base.Add(go, value);
                    idx = base.IndexOfKey(go);
                }
            }
            return idx;
        }

        [return : MarshalAs(UnmanagedType.U1)]
        public unsafe bool OpenOperation(KName* n)
        {
            string opn = NameToOperName(n);
            int r = OpenOperation(opn);
            return Convert.ToBoolean(r < 0 ? 0 : 1);
        }

        /// <summary>
        /// Creates or opens the event and resets it, marking the operation as not yet done. Returns
        /// true whatever SetOperDone returns.
        /// </summary>
        [return : MarshalAs(UnmanagedType.U1)]
        public unsafe bool EnqueueSlaveOperation(KName* n)
        {
            string opn = NameToOperName(n);
            SetOperDone(opn, false, true);
            return true;
        }

        public event ExecutePendingOperationsEventHandler ExecutePendingOperations
        {
            // Synchronized accessors lock on the instance, so concurrent subscribe and unsubscribe
            // calls do not lose delegates.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _executePendingOperations = (ExecutePendingOperationsEventHandler)Delegate.Combine(_executePendingOperations, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _executePendingOperations = (ExecutePendingOperationsEventHandler)Delegate.Remove(_executePendingOperations, value);
            }
        }

        protected void raise_ExecutePendingOperations(object sender, EventArgs e)
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot make it null.
            ExecutePendingOperationsEventHandler handler = _executePendingOperations;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Returns null only when no event with this name exists. Any other exception from
        /// OpenExisting propagates to the caller.
        /// </summary>
        private EventWaitHandle TryOpenOperation(string go)
        {
            EventWaitHandle handle;
            try
            {
                handle = EventWaitHandle.OpenExisting(go);
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                handle = null;
            }
            return handle;
        }

        private EventWaitHandle WaitHandleAt(int at)
        {
            // Yields null if the stored value is not an EventWaitHandle.
            return base.GetByIndex(at) as EventWaitHandle;
        }

        private string OperNameAt(int at)
        {
            return base.GetKey(at) as string;
        }

        /// <summary>
        /// Hook for derived classes; it does nothing here.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool a)
        {
        }

        public void Dispose()
        {
            // Runs the hook with true and then suppresses finalization.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
