/*
 * An ArrayList that removes items by one-based position and disposes removed items that implement
 * IDisposable, one at a time or all at once. Removal goes through RemoveObjAt, which returns null
 * for an out-of-range index instead of throwing, so DeleteListObjAtn then reports false. SwapObjs
 * exchanges two zero-based slots. The list's own Dispose leaves its items alone unless a subclass
 * overrides Dispose(bool).
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;

namespace GSys
{
    [DefaultMember("Item")]
    public class GArrayList : ArrayList, IDisposable
    {
        public GArrayList(uint ll)
            : base((int)ll)
        {
        }

        public GArrayList()
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool DeleteListObjAtn(int n)
        {
            // A null element stored at n is removed but still reports false.
            object removedItem = RemoveObjAtn(n);
            bool removed = removedItem != null;
            if (removed)
            {
                IDisposable disposable = removedItem as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            return removed;
        }

        public object RemoveObjAtn(int n)
        {
            // Converts the one-based n to zero-based: n=1 removes index 0, while n=0 becomes -1
            // and yields null.
            return RemoveObjAt(n - 1);
        }

        public int DeleteAllObjects()
        {
            int count = Count;
            // Walks from the last index down, so each RemoveAt shifts no element still to be
            // visited; an empty list returns 0.
            int index = count - 1;
            if (index >= 0)
            {
                do
                {
                    object item = this[index];
                    RemoveAt(index);
                    IDisposable disposable = item as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                    index--;
                }
                while (index >= 0);
            }
            return count;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool SwapObjs(uint i, uint j)
        {
            // Equal indexes report false even when in range: i=j=0 changes nothing.
            bool swapped = i != j;
            if (swapped)
            {
                uint count = (uint)Count;
                swapped = i < count && j < count;
                if (swapped)
                {
                    object item = this[(int)i];
                    this[(int)i] = this[(int)j];
                    this[(int)j] = item;
                }
            }
            return swapped;
        }

        protected object RemoveObjAt(int n)
        {
            object item = null;
            // ArrayList.RemoveAt would throw here; this check returns null instead.
            if (n >= 0 && n < Count)
            {
                item = this[n];
                RemoveAt(n);
            }
            return item;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
