/*
 * Represents a directory or a file as a node of a data tree and builds its children lazily from
 * the lists that GetAllDirs and GetAllFiles return. ExpandData fills a directory node once, adding
 * a child per subdirectory and then one per file. UpdateData later reconciles an expanded node
 * with fresh lists: CheckDataNodes matches existing children to current entries, invalidates
 * children that match nothing, and only unmatched entries are added. Directory nodes keep their
 * path in _Path and no full path, while file nodes keep the bare file name in _Path and the full
 * path in _FullPath. Image indices come from a shared array for directories and a per-node array
 * for files.
 */
using System;
using System.IO;
using System.Windows.Forms; 
using System.Collections;

namespace GSys {
    public partial class GDirectories : GSysTreeDataNode {
        /// <summary>
        /// Used for file nodes: p is the file name that is shown and compared, and fp is the full
        /// path.
        /// </summary>
        public GDirectories(string p, string fp) {
            _Path = p;
            _FullPath = fp;
        }
        /// <summary>
        /// Used for directory nodes; FullPath then falls back to p.
        /// </summary>
        public GDirectories(string p) { 
            _Path = p;
            _FullPath = null;
        }
        override public string Text { 
            get {
                return LastDirName(); 
            }
        }
        public string FullPath { 
            get {
                if (_FullPath == null) {
                    return _Path;
                } 
                return _FullPath;
            }
        }
        public string Path { 
            get {
                return _Path; 
            }
        }
        /// <summary>
        /// In each three-slot array, entry 0 is the normal image, 1 the expanded one and 2 the
        /// selected one. Leaves use their own file-type indices, directories the shared _Indices.
        /// </summary>
        override public int ImageIndex { 
            get {
                if (IsLeaf) 
                    return _ImgIndices[0];
                else
                    return _Indices[0];
            }
        }
        override public int XpandedImageIndex { 
            get {
                if (IsLeaf) 
                    return _ImgIndices[1]; 
                else
                    return _Indices[1];
            }
        }
        override public int SelectedImageIndex { 
            get {
                if (IsLeaf) 
                    return _ImgIndices[2]; 
                else
                    return _Indices[2];
            }
        }
        /// <summary>
        /// Calls GetAllFiles and GetAllDirs on every read, so a directory node can report children
        /// before it has been expanded.
        /// </summary>
        override public bool HasDataChildren {
            get {
                if (!IsLeaf) {
                    string[] fa = GetAllFiles();
                    if (fa != null && fa.Length != 0)
                        return true;
                    string[] da = GetAllDirs();
                    if (da != null && da.Length != 0)
                        return true;
                }
                return false;
            }
        }
        override public bool ShowInTree {
            get {
                return true;
            }
        }
        public bool IsDirectory() {
            return IsNode;  
        }
        public string LastDirName() {
            DirectoryInfo di = new DirectoryInfo(_Path); 
            if (di == null)
                return _Path;
            else
                return di.Name;
        }
        /// <summary>
        /// Only a directory node accepts a drag, and only from another GDirectories; DropData still
        /// rejects the drop.
        /// </summary>
        override public bool CanBeDropped(IDragDropSource dds, uint eff) {
            bool bo = !IsLeaf;
            if (bo)
                bo = (dds as GDirectories) != null;
            return bo;
        }
        override public bool DropData(IDragDropSource dds, uint eff) {
            return false;
        }
        override public bool DeleteData() { 
            return false;
        }
        override public void ExpandData() {
            uint i, j;
            // DataExpanded makes this run at most once per node; later changes are picked up by
            // UpdateData instead.
            if (!DataExpanded) {
                if (IsNode) {
                    string[] da = GetAllDirs();
                    if (da != null) {
                        j = (uint) da.Length;
                        if (j > 0) {
                            // InitData is called only while the node has no data, with the size of
                            // the first batch; if there are no subdirectories, ExpandFiles does
                            // the initialisation instead.
                            if (NoData)
                                InitData(j);
                            i = 0;
                            if (0 < j) {
                                do {
                                    GDirectories d = new GDirectories(da[i]);
                                    AddData(d);
                                    i += 1;
                                } while (i < j);
                            }
                        }
                    }
                    ExpandFiles();
                }
                DataExpanded = true;
            }
        }
        override public void UpdateData() {
            if (IsNode && DataExpanded) {
                uint dc = DataCount, j, l;
                string[] da = GetAllDirs();
                if (da == null) j = 0; else j = (uint) da.Length;
                if (NoData) InitData(j);
                // There is one flag per current directory entry. CheckDataNodes sets the flag of
                // each entry that an existing child already represents, so the loop below adds
                // only the entries left clear. E.g. children A and B with a listing of [B, C]: A
                // is marked invalid, B sets flags[0], and only C is added.
                BitArray flags = new BitArray((int) j);
                flags.SetAll(false);
                CheckDataNodes(da, flags, j, false);
                l = 0;
                if (0 < j) {
                    do {
                        if (!flags.Get((int) l)) {
                            GDirectories d = new GDirectories(da[l]);
                            AddData(d);
                        }
                        l += 1;
                    } while (l < j);
                }
                UpdateFiles();
            }
        }
        public string FileName(string path) {
            FileInfo fi = new FileInfo(path);
            return fi.Name; 
        }
        public string FileExt() {
            FileInfo fi = new FileInfo(_Path); 
            return fi.Extension; 
        }
        public string FileExt(string path) { 
            FileInfo fi = new FileInfo(path); 
            return fi.Extension; 
        }
        /// <summary>
        /// FileInfo.Extension includes the leading dot and the match ignores case. For _Path
        /// "a.TXT", ExtensionIs(".txt") is true but ExtensionIs("txt") is false.
        /// </summary>
        public bool ExtensionIs(string ext) {
            FileInfo fi = new FileInfo(_Path); 
            string fex = fi.Extension; 
            if (string.Compare(ext, fex, true) == 0)
                return true;
            return false;
        }
        /// <summary>
        /// Orders nodes by _Path with a culture-sensitive, case-sensitive comparison, so file nodes
        /// sort by name and directory nodes by path.
        /// </summary>
        override public int CompareTo(Object obj) {
            GDirectories dmp = obj as GDirectories;
            return string.Compare(_Path, dmp._Path);
        }
        /// <summary>
        /// Adds one leaf per listed file and returns the number of files, or 0 when the listing is
        /// null.
        /// </summary>
        uint ExpandFiles() {
            uint i, j;
            string[] fs = GetAllFiles();
            if (fs == null) j = 0; else {
                j = (uint) fs.Length;
                if (j > 0) {
                    if (NoData) InitData(j);
                    i = 0;
                    if (0 < j) {
                        do {
                            string nm = new FileInfo(fs[i]).Name; 
                            GDirectories gd = new GDirectories(nm, fs[i]);
                            gd.IsLeaf = true;
                            // The node's image indices are looked up from the file name and
                            // written into that node's own array.
                            Module1.GetImageLists().GetTVFileImgIndices(nm, gd._ImgIndices);
                            AddData(gd);
                            i += 1;
                        } while (i < j);
                    }
                }
            }
            return j;
        }
        uint UpdateFiles() {
            uint i, j;
            uint dc = DataCount; 
            string[] fs = GetAllFiles();
            if (fs == null) j = 0; else j = (uint) fs.Length;
            if (NoData) InitData(j);
            GDirectories gd;
            BitArray flags = new BitArray((int) j);
            flags.SetAll(false);
            CheckDataNodes(fs, flags, j, true);
            i = 0;
            if (0 < j) {
                do {
                    if (!flags.Get((int) i)) {
                        string nm = new FileInfo(fs[i]).Name;
                        gd = new GDirectories(nm, fs[i]);
                        gd.IsLeaf = true;
                        Module1.GetImageLists().GetTVFileImgIndices(nm, gd._ImgIndices);
                        AddData(gd);
                    }
                    i += 1;
                } while (i < j);
            }
            return j;
        }
        bool DirNotFound(string path) {
            DirectoryInfo di = new DirectoryInfo(path); 
            return di.Exists;
        }
        bool FileNotFound(string path) {
            FileInfo fi = new FileInfo(path); 
            return fi.Exists;
        }
        /// <summary>
        /// Walks the children 1..DataCount through the 1-based indexer, looking only at leaves when
        /// leafes is true and only at directories otherwise. Each child is compared with the
        /// entries not yet claimed, by file name for files and by the whole string for directories.
        /// The first match claims that entry's flag, so duplicate names pair off one to one. A
        /// child with no match is marked invalid, and the number of such children is returned.
        /// </summary>
        uint CheckDataNodes(string[] files, BitArray flags, uint ll, bool leafes) {
            uint j = 0, l, i, inv = 0;
            GDirectories d;
            bool fo;
            string pa;
            i = DataCount;
            l = 1;
            if (1 <= i) {
                do {
                    d = this[l] as GDirectories;
                    bool leaf = d.IsLeaf;
                    if ((leaf && leafes) || (!leaf && !leafes)) {
                        pa = d._Path;
                        j = 0;
                        fo = false;
                        if (0 < ll) {
                            do {
                                if (!flags.Get((int) j)) {
                                    if (leafes) {
                                        FileInfo fi = new FileInfo(files[j]);
                                        string nm = fi.Name;
                                        fo = pa.CompareTo(nm) == 0;
                                    } else
                                        fo = pa.CompareTo(files[j]) == 0;
                                    if (fo)
                                        flags.Set((int) j, true);
                                }
                                j += 1;
                            } while (!fo && j < ll);
                        } 
                        if (!fo) {
                            d.MarkDataInvalid();
                            inv += 1;
                        }
                    }
                    l += 1;
                } while (l <= i);
            }
            return inv;
        }
        string _FullPath, _Path;
        static int[] _Indices;
        static GDirectories() {
            // Filled once for all directory nodes with the indices registered for ".Dir".
            _Indices = new int[3];
            Module1.GetImageLists().GetTVImgIndices(new GSysString(".Dir"), false, _Indices);
        }
    }
}
