using System;
using System.Collections;

namespace GSys
{
    /// <summary>
    /// Locked list of data records shown by data tables and grids, with the side lists of a
    /// cut/copy/paste (paste, delete, moved). get_*Atn take 1-based positions, ValidObjAtn a 0-based
    /// index; both give null outside the list.
    /// </summary>
    public class GSysDataBuffer : GRWLock
    {
        protected ArrayList _DataBuffer = new ArrayList();
        protected ArrayList _PasteBuffer = new ArrayList();
        protected ArrayList _DeleteBuffer = new ArrayList();
        protected ArrayList _MovedBuffer = new ArrayList();
        protected bool _DataChanged;

        public Type TypeOfItems { get; set; }
        public uint Count { get { return (uint)_DataBuffer.Count; } }

        /// <summary>True once after the list changed; reading it clears the flag.</summary>
        public bool Changed
        {
            get { bool c = _DataChanged; _DataChanged = false; return c; }
        }

        public object ValidObjAtn(int i) { return (i >= 0 && i < _DataBuffer.Count) ? _DataBuffer[i] : null; }
        public object get_DataItemAtn(uint n) { return ValidObjAtn((int)n - 1); }
        public object get_PasteItemAtn(uint n) { return (n >= 1 && n <= _PasteBuffer.Count) ? _PasteBuffer[(int)n - 1] : null; }
        public object get_DeleteItemAtn(uint n) { return (n >= 1 && n <= _DeleteBuffer.Count) ? _DeleteBuffer[(int)n - 1] : null; }

        /// <summary>Appends r; returns the new count.</summary>
        public uint AddItem(GSysDscData r)
        {
            _DataBuffer.Add(r);
            _DataChanged = true;
            return Count;
        }

        /// <summary>Inserts r before index at (0-based; past the end appends); returns the new count.</summary>
        public uint InsertItem(int at, GSysDscData r)
        {
            _DataBuffer.Insert(Math.Max(0, Math.Min(at, _DataBuffer.Count)), r);
            _DataChanged = true;
            return Count;
        }

        public GSysDscData RemoveAtn(uint n)
        {
            GSysDscData r = get_DataItemAtn(n) as GSysDscData;
            if (r != null) { _DataBuffer.RemoveAt((int)n - 1); _DataChanged = true; }
            return r;
        }

        public void AddItemToPaste(GSysDscData r) { _PasteBuffer.Add(r); }
        public void AddItemToDelete(GSysDscData r) { _DeleteBuffer.Add(r); }
        public void InsItemToMoved(GSysDscData r) { _MovedBuffer.Insert(0, r); }
        public void ClearPaste() { _PasteBuffer.Clear(); }
        public void ClearDelete() { _DeleteBuffer.Clear(); }

        /// <summary>Inserts clones of the paste list before index at (0-based).</summary>
        public void Paste(int at)
        {
            foreach (GSysDscData r in _PasteBuffer) InsertItem(at++, r.Clone());
        }

        /// <summary>Inserts the moved records before index at and empties the moved list.</summary>
        public void PasteMoved(int at)
        {
            foreach (GSysDscData r in _MovedBuffer) InsertItem(at++, r);
            _MovedBuffer.Clear();
        }

        /// <summary>Empties the lists, keeping the records.</summary>
        public void ClearAllObjects()
        {
            _DataBuffer.Clear();
            _PasteBuffer.Clear();
            _DeleteBuffer.Clear();
            _MovedBuffer.Clear();
            _DataChanged = true;
        }

        /// <summary>Empties the lists and disposes the records that can be disposed.</summary>
        public void DeleteAllObjects()
        {
            foreach (object o in _DataBuffer) (o as IDisposable)?.Dispose();
            ClearAllObjects();
        }
    }
}
