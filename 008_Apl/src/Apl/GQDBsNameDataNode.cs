using System;
using System.Collections;
using System.Runtime.InteropServices;
using DBs;
using GSys;

namespace Apl
{
    /// <summary>
    /// One stored name under a type node of a DB tree (taken over from Q6's GQMainUI.cs). Unit and data
    /// type come from the parent type node.
    /// </summary>
    public partial class GQDBsNameDataNode : GSysTreeDataNode
    {
        private GKName _Name;

        private bool _EnbEdit;

        private bool _EnbShow;

        /// <summary>
        /// The name is copied, so later changes to the caller's GKName do not affect this node.
        /// </summary>
        public GQDBsNameDataNode(GKName name, GQDBsTypeNameDataNode p)
        {
            _Name = new GKName(name);
            Parent = p;
            _EnbEdit = true;
            _EnbShow = true;
        }

        public override bool HasDataChildren { get { return false; } }
        public override bool ShowInTree { get { return true; } }

        public TypeId.QDaTy QDaTyId { get { return TypeNameNode.QDaTyId; } }
        public DBsU Unit { get { return TypeNameNode.Unit; } }
        public GQDBsTypeNameDataNode TypeNameNode { get { return Parent as GQDBsTypeNameDataNode; } }
        public GKName Name { get { return _Name; } }

        /// <summary>Whether the object may be opened in an editor page.</summary>
        public bool EnbEdit { get { return _EnbEdit; } set { _EnbEdit = value; } }

        /// <summary>Whether the object may be shown in an info box.</summary>
        public bool EnbShow { get { return _EnbShow; } set { _EnbShow = value; } }

        public override string Text { get { return _Name.ToString(); } }
        public string DBsTypeAndName { get { return TypeNameNode.Text + ":" + Text; } }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool DropData(IDragDropSource dds, uint eff) { return false; }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CanBeDropped(IDragDropSource dds, uint eff) { return false; }

        /// <summary>The qualified name: the name with the unit and data type of its type node.</summary>
        public unsafe GKQName ToGKQName()
        {
            GKQName kn = new GKQName(_Name.Name);
            Module1.Initialize(kn.Name(), QDaTyId);
            Module1.SetUsage(kn.Name(), Unit);
            return kn;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool SameName(GKName nam) { return _Name.CompareTo(nam) == 0; }

        /// <summary>
        /// Queues the name when the node is marked; true when it was queued.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool AddSelectedName(KQDBQue* que)
        {
            if (!Marked)
                return false;
            GKQName kn = ToGKQName();
            return Module1.AddNameIfAvailable(que, (KIQNamBlk*)kn.Name());
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool DeleteData() { return false; }

        public override void ExpandData() { DataExpanded = true; }
        public override void UpdateData() { }

        public override int CompareTo(object obj)
        {
            GQDBsNameDataNode dn = obj as GQDBsNameDataNode;
            return string.Compare(Text, dn.Text);
        }
    }

    public partial class GQDBsRootDataNode
    {
        private Func<TypeId.QDaTy, string, bool> _Match;

        /// <summary>When set, only the types and names it accepts are listed (a search's matches).</summary>
        public Func<TypeId.QDaTy, string, bool> Match { get { return _Match; } set { _Match = value; } }

        unsafe bool AnyMatch(TypeId.QDaTy t)
        {
            KName* nam = (KName*)Module1.@new(64u);
            try
            {
                for (int i = 0; Module1.DBsNameAt(_Unit, t, i, nam); i++)
                    using (GKName gn = new GKName(nam))
                        if (_Match(t, gn.ToString()))
                            return true;
                return false;
            }
            finally
            {
                Module1.delete(nam);
            }
        }

        /// <summary>The type nodes are made the first time they are asked for.</summary>
        public override void ExpandData()
        {
            if (DataExpanded)
                return;
            DataExpanded = true;
            UpdateData();
        }

        /// <summary>
        /// Brings the type nodes in line with the data types the unit holds: known types stay, new
        /// ones are added, types no longer held are removed.
        /// </summary>
        public override unsafe void UpdateData()
        {
            uint dll = DataCount;
            BitArray flags = new BitArray((int)dll);
            TypeId.QDaTy t;
            uint n;
            for (int i = 0; Module1.DBsTypeAt(_Unit, i, &t); i++)
            {
                string dts = t.ToString();
                if (_Match != null && !AnyMatch(t))
                    continue;
                if (!InData(dts, flags, dll, &n))
                {
                    GQDBsTypeNameDataNode tn = new GQDBsTypeNameDataNode(dts, _Unit, t);
                    tn.Parent = this;
                    tn.Match = _Match;
                    AddData(tn);
                }
            }
            for (n = dll; n >= 1; n--)
                if (!flags.Get((int)(n - 1)))
                    RmvDataAtn(n);
        }

        /// <summary>
        /// Brings the type nodes and the names under each of them in line with what the unit holds
        /// (the kernel's verify call); the names of a type are read here when they were not yet.
        /// </summary>
        public void UpdateAllData()
        {
            UpdateData();
            for (uint n = 1; n <= DataCount; n++)
                if (this[n].DataExpanded)
                    this[n].UpdateData();
                else
                    this[n].ExpandData();
        }
    }

    public partial class GQDBsTypeNameDataNode
    {
        private Func<TypeId.QDaTy, string, bool> _Match;

        /// <summary>When set, only the names it accepts are listed.</summary>
        public Func<TypeId.QDaTy, string, bool> Match { get { return _Match; } set { _Match = value; } }

        /// <summary>An expandable type node offers its names before they are read (they are read on expanding).</summary>
        public override bool HasDataChildren { get { return _Expandable; } }

        /// <summary>The name nodes are made the first time they are asked for.</summary>
        public override void ExpandData()
        {
            if (DataExpanded)
                return;
            DataExpanded = true;
            UpdateData();
        }

        /// <summary>
        /// Brings the name nodes in line with the names of this type in the unit: known names stay,
        /// new ones are added, names no longer there are removed.
        /// </summary>
        public override unsafe void UpdateData()
        {
            uint ll = DataCount;
            BitArray flags = new BitArray((int)ll);
            KName* nam = (KName*)Module1.@new(64u);
            try
            {
                for (int i = 0; Module1.DBsNameAt(_u, _datyid, i, nam); i++)
                {
                    using (GKName gn = new GKName(nam))
                    {
                        if (_Match != null && !_Match(_datyid, gn.ToString()))
                            continue;
                        if (!InData(gn, flags, ll))
                            AddData(new GQDBsNameDataNode(gn, this));
                    }
                }
            }
            finally
            {
                Module1.delete(nam);
            }
            for (uint n = ll; n >= 1; n--)
                if (!flags.Get((int)(n - 1)))
                    RmvDataAtn(n);
        }
    }
}
