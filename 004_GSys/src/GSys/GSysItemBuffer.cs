using System;
using System.Collections.Generic;

namespace GSys
{
    /// <summary>
    /// Buffer of marked items: each item is a path with an optional object (the item itself).
    /// Indices are 1-based.
    /// </summary>
    public class GSysItemBuffer : IDisposable
    {
        private readonly List<GSysString> _Paths = new List<GSysString>();
        private readonly List<object> _Tags = new List<object>();

        public int Count { get { return _Paths.Count; } }
        public bool Empty { get { return _Paths.Count == 0; } }

        /// <summary>The object of item i (1-based).</summary>
        public object this[int i] { get { return _Tags[i - 1]; } }

        public GSysString ItemPath(uint i) { return _Paths[(int)i - 1]; }

        public void Add(GSysString path, object tag) { _Paths.Add(path); _Tags.Add(tag); }
        public void InsTop(GSysString path) { _Paths.Insert(0, path); _Tags.Insert(0, null); }
        public void Clear() { _Paths.Clear(); _Tags.Clear(); }
        public void Dispose() { Clear(); }
    }
}
