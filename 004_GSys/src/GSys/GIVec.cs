using System.Collections.Generic;

namespace GSys
{
    /// <summary>Growing vector of ints with 1-based positions.</summary>
    public class GIVec
    {
        private readonly List<int> _Items = new List<int>();

        public uint Len() { return (uint)_Items.Count; }
        public void Append(int i) { _Items.Add(i); }
        public void Clear() { _Items.Clear(); }
        /// <summary>Removes the item at position n (1-based).</summary>
        public void RemoveAt(int n) { _Items.RemoveAt(n - 1); }
        public int this[int n] { get { return _Items[n - 1]; } }
    }
}
