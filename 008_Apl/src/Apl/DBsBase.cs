/*
 * Wraps native descriptor objects for managed callers. DscObjChangedEventArgs carries a source id,
 * a GQDscData object and a column. GQDscData is an abstract base whose integer and real accessors
 * forward to Module1 routines on its DscData, and whose optional features (dialog pages, masks,
 * XML subtypes, marking) do nothing by default. GKQDBWkP and GKQDBEle allocate and construct a
 * native object through Module1, then keep a pointer at a fixed byte offset inside it in _obj.
 * GKQDBEle also keeps a static native counter that hands out order-by tags.
 */
namespace Apl
{
    using System;
    using System.Runtime.InteropServices;
    using DBs;
    using GSys;

    /// <summary>
    /// Event data for a change to a descriptor object; the pid goes to SourcePIdEventArgs, and the
    /// object and column are stored here unchanged.
    /// </summary>
    public class DscObjChangedEventArgs : SourcePIdEventArgs
    {
        // Fields
        private GQDscData _DscObj;
        /// <summary>
        /// Column index passed in by the raiser; the constructor does not check its range.
        /// </summary>
        private int _col;

        // Constructors
        public DscObjChangedEventArgs(int pid, GQDscData pb, int col) : base(pid)
        {
            this._DscObj = pb;
            this._col = col;
        }

        // Properties
        public virtual int Column
        {
            get
            {
                return this._col;
            }
        }

        public GQDscData DscObj
        {
            get
            {
                return this._DscObj;
            }
        }
    }

    public abstract unsafe partial class GQDscData : GSysDscData
    {
        // Constructors
        public GQDscData()
        {
        }

        // Properties
        public virtual bool DscDataValid
        {
            // Marshals the bool as a single byte, matching the U1 convention on every bool member
            // of this class.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Derived classes change this result by overriding MustSaveIt rather than this property.
        /// </summary>
        public virtual bool MustBeSaved
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.MustSaveIt();
            }
        }

        public virtual bool SupportsMask
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Marking is off by default: the getter always returns false and the setter drops the
        /// value, so a subclass must override both to support it.
        /// </summary>
        public override bool Marked
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return false;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
            }
        }

        // Methods
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool GetDialogPageName(KQName* n)
        {
            return false;
        }

        /// <summary>
        /// Like the other name getters here, returns false without writing through the pointer, so
        /// callers must treat the output as unset.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool GetDialogPageXtdName(KQName* n)
        {
            return false;
        }

        /// <summary>
        /// Returns false and leaves both m and i unwritten unless a subclass overrides it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool GetMaskName(KString* m, int* i)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool GetTypeMaskName(KQDBName* m)
        {
            return false;
        }

        public virtual void XmlXportSubType(GXmlElement parent, GXmlElement tmpl, TypeId.QDaTy subtyp)
        {
        }

        public virtual void XmlImportSubType(GXmlElement xml)
        {
        }

        /// <summary>
        /// Reads field dsc from this object's DscData through Module1; the bool result and the
        /// value written to v both come from that routine.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool GetIVal(int dsc, int* v)
        {
            return Module1.DscGetInt(this.DscData, dsc, v);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool GetRVal(int dsc, double* v)
        {
            return Module1.DscGetReal(this.DscData, dsc, v);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool SetIVal(int dsc, int v)
        {
            return Module1.DscSetInt(this.DscData, dsc, v);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool SetRVal(int dsc, double v)
        {
            return Module1.DscSetReal(this.DscData, dsc, v);
        }

        public override GSysString TypeIconName()
        {
            return null;
        }

        /// <summary>
        /// Exposes GetFldType as a plain int, e.g. for callers that cannot use the enum type.
        /// </summary>
        public override int i4FldType(int dsc)
        {
            return (int)this.GetFldType(dsc);
        }

        public override int i4XtdFldType(int dsc)
        {
            return (int)this.XtdFldType(dsc);
        }

        /// <summary>
        /// Reports string for every field index, whatever the field type.
        /// </summary>
        public override Type SysType(int dsc)
        {
            return typeof(string);
        }
    }

    /// <summary>
    /// Managed handle for a native KQDBWkP object; each constructor differs only in how the name is
    /// passed to the native constructor.
    /// </summary>
    public unsafe class GKQDBWkP : GKQDBDscObj
    {
        // Constructors
        public GKQDBWkP(DBsU u, byte* n, int i)
        {
            // Stays false until _obj is set, so any exception before that disposes the partly
            // built wrapper in the outer finally.
            bool constructed = false;
            try
            {
                // Allocates a raw 292-byte native block; the native constructor then runs on it in
                // place.
                KQDBWkP* mem = (KQDBWkP*)Module1.@new(292u);
                KQDBWkP* wkp = null;
                bool initialized = false;
                try
                {
                    if (mem != null)
                    {
                        wkp = Module1.KQDBWkP_Construct(mem, u, n, i, 1);
                    }
                    // Set only after construction returns; if KQDBWkP_Construct throws, the inner
                    // finally frees the raw block so it does not leak.
                    initialized = true;
                }
                finally
                {
                    if (!initialized)
                    {
                        Module1.delete(mem);
                    }
                }
                // Stores a pointer 12 bytes into the new object, typed as KQDBDscObj; if
                // allocation returned null, _obj is null.
                this._obj = (wkp != null) ? (KQDBDscObj*)((byte*)wkp + 12) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    base.Dispose(true);
                }
            }
        }
        /// <summary>
        /// Same allocate, construct and offset steps as the byte* overload, with the name given as
        /// a KString.
        /// </summary>
        public GKQDBWkP(DBsU u, KString* n, int i)
        {
            bool constructed = false;
            try
            {
                KQDBWkP* mem = (KQDBWkP*)Module1.@new(292u);
                KQDBWkP* wkp = null;
                bool initialized = false;
                try
                {
                    if (mem != null)
                    {
                        wkp = Module1.KQDBWkP_Construct(mem, u, n, i, 1);
                    }
                    initialized = true;
                }
                finally
                {
                    if (!initialized)
                    {
                        Module1.delete(mem);
                    }
                }
                this._obj = (wkp != null) ? (KQDBDscObj*)((byte*)wkp + 12) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    base.Dispose(true);
                }
            }
        }
        /// <summary>
        /// Builds the object from a qualified name alone, using the two-argument native
        /// constructor.
        /// </summary>
        public GKQDBWkP(KQName* n)
        {
            bool constructed = false;
            try
            {
                KQDBWkP* mem = (KQDBWkP*)Module1.@new(292u);
                KQDBWkP* wkp = null;
                bool initialized = false;
                try
                {
                    if (mem != null)
                    {
                        wkp = Module1.KQDBWkP_Construct(mem, n, 1);
                    }
                    initialized = true;
                }
                finally
                {
                    if (!initialized)
                    {
                        Module1.delete(mem);
                    }
                }
                this._obj = (wkp != null) ? (KQDBDscObj*)((byte*)wkp + 12) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    base.Dispose(true);
                }
            }
        }

        // Methods
        public override int DscObjectType()
        {
            return 0x27;
        }
    }

    public unsafe partial class GKQDBEle : GKQDBDscObj
    {
        // Fields
        private static KTag* _OrderByTag;

        // Constructors
        static GKQDBEle()
        {
            // Builds a three-int native counter: slot 0 is the running value, slot 1 the step (set
            // to 100 just below), slot 2 the modulus, -1 here.
            int* tag = (int*)Module1.@new(12u);
            if (tag != null)
            {
                tag[0] = 0;
                tag[1] = 1;
                tag[2] = -1;
            }
            _OrderByTag = (KTag*)tag;
            ((int*)_OrderByTag)[1] = 100;
        }
        /// <summary>
        /// Allocates a 1128-byte native KQDBEle and keeps a pointer 712 bytes into it as _obj,
        /// freeing the block if construction throws.
        /// </summary>
        public GKQDBEle(DBsU u, KString* n, int i)
        {
            bool constructed = false;
            try
            {
                KQDBEle* mem = (KQDBEle*)Module1.@new(1128u);
                KQDBEle* ele = null;
                bool initialized = false;
                try
                {
                    if (mem != null)
                    {
                        ele = Module1.KQDBEle_Construct(mem, u, n, i, 1);
                    }
                    initialized = true;
                }
                finally
                {
                    if (!initialized)
                    {
                        Module1.delete(mem);
                    }
                }
                this._obj = (ele != null) ? (KQDBDscObj*)((byte*)ele + 712) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    base.Dispose(true);
                }
            }
        }
        public GKQDBEle(KQName* n)
        {
            bool constructed = false;
            try
            {
                KQDBEle* mem = (KQDBEle*)Module1.@new(1128u);
                KQDBEle* ele = null;
                bool initialized = false;
                try
                {
                    if (mem != null)
                    {
                        // Passes the name as a KIQNamBlk pointer to match this native constructor
                        // overload.
                        ele = Module1.KQDBEle_Construct(mem, (KIQNamBlk*)n, 1);
                    }
                    initialized = true;
                }
                finally
                {
                    if (!initialized)
                    {
                        Module1.delete(mem);
                    }
                }
                this._obj = (ele != null) ? (KQDBDscObj*)((byte*)ele + 712) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    base.Dispose(true);
                }
            }
        }

        // Methods
        public override int DscObjectType()
        {
            return 1;
        }

        /// <summary>
        /// Reads the pointer stored 0x364 bytes into the native element; NPts and Evas read the
        /// next two 4-byte slots.
        /// </summary>
        public KQPtsRAB* APts()
        {
            return (KQPtsRAB*) *(KQPtsRAB**)(((byte*) this.Ele()) + 0x364);
        }

        /// <summary>
        /// Text form of the next tag; each call advances the shared counter.
        /// </summary>
        public static string NewOrderByTagString()
        {
            return NewOrderByTag().ToString();
        }

        public static void ReportText(KString* rpohndl, KQName* txtnam, KString* khash, [param: MarshalAs(UnmanagedType.U1)] bool newrpid)
        {
            // Forwards to the native report only when Module1.bhte is true for the current
            // environment; otherwise the call does nothing.
            if (Module1.bhte(Module1.Env()))
            {
                Module1.ReportText(rpohndl, txtnam, khash, newrpid);
            }
        }

        /// <summary>
        /// Clears the running value, so the next NewOrderByTag call returns 100 again.
        /// </summary>
        public static void ResetTagCounter()
        {
            *((int*) _OrderByTag) = 0;
        }

        /// <summary>
        /// Returns the native routine's result for this element's cEle pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool NewReportId()
        {
            return Module1.DBEleNewReportId(this.cEle());
        }

        public KQPtsRAB* NPts()
        {
            return *(KQPtsRAB**)(((byte*) this.Ele()) + 0x368);
        }

        /// <summary>
        /// Computes step + value % modulus with unsigned arithmetic; -1 becomes 4294967295, so the
        /// modulus leaves small values unchanged. From reset: 100 + 0 = 100, then 100 + 100 = 200,
        /// then 300.
        /// </summary>
        private static int NewOrderByTag()
        {
            int* tag = (int*)_OrderByTag;
            int next = (int)((uint)tag[1] + (uint)tag[0] % (uint)tag[2]);
            // Stores the result back so the next call continues from it; the counter is static, so
            // every GKQDBEle caller shares one sequence.
            tag[0] = next;
            return next;
        }

        /// <summary>
        /// Pointer in the third slot, 0x36c bytes into the native element, after APts and NPts.
        /// </summary>
        public KQPtsRAB* Evas()
        {
            return *(KQPtsRAB**)(((byte*) this.Ele()) + 0x36c);
        }
    }
}
