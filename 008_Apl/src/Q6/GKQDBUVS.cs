/*
 * Managed wrappers around native database objects. Each GKQDB class allocates its native struct
 * with mem.@new and passes the constructor arguments plus a trailing 1 to an initializing member
 * of that struct. It stores the returned pointer in the inherited _obj, and if allocation yields
 * null, _obj is set to null with no exception. The name-only constructors of GKQDBAln, GKQDBCsy
 * and GKQDBTra reinterpret the KQName* as a KIQNamBlk* before the call. GKQDBSqO holds its own
 * KQDBSqO pointer, either supplied or allocated, and forwards its calls to that object and its
 * embedded _RAB.
 */
using System;
using System.Reflection;
using DBs;

namespace Q6
{
    public unsafe class GKQDBUVS : GKQDBDscObj
    {
        /// <summary>
        /// The byte* form and the KString* form call different initializers on the same struct
        /// type; the null check guards only the allocation, and whatever the initializer returns is
        /// stored as is.
        /// </summary>
        public unsafe GKQDBUVS(int u, byte* n, int i)
        {
            KQDBUVS* p = (KQDBUVS*)mem.@new(sizeof(KQDBUVS));

            _obj = (KQDBDscObj*)((p != null) ? p->xlm(u, n, i, 1) : null);
        }

        public unsafe GKQDBUVS(int u, KString* n, int i)
        {
            KQDBUVS* p = (KQDBUVS*)mem.@new(sizeof(KQDBUVS));

            _obj = (KQDBDscObj*)((p != null) ? p->xll(u, n, i, 1) : null);
        }

        /// <summary>
        /// Built from a name alone, without the two ints that the other constructors take.
        /// </summary>
        public unsafe GKQDBUVS(KQName* n)
        {
            KQDBUVS* p = (KQDBUVS*)mem.@new(sizeof(KQDBUVS));

            _obj = (KQDBDscObj*)((p != null) ? p->xlk(n, 1) : null);
        }

        private unsafe void InitInst()
        { }

        /// <summary>
        /// Suppresses later finalization first, then invokes Finalize through reflection on this
        /// instance, so the cleanup runs now and the garbage collector does not run it a second
        /// time.
        /// </summary>
        public void __dtor() 
        { 
            GC.SuppressFinalize(this); 
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null); 
        }
    };

    public unsafe class GKQDBVFR : GKQDBDscObj
    {
        public unsafe GKQDBVFR(int u, byte* n, int i)
        {
            KQDBVFR* p = (KQDBVFR*)mem.@new(sizeof(KQDBVFR));

            _obj = (KQDBDscObj*)((p != null) ? p->xno(u, n, i, 1) : null);
        }

        public unsafe GKQDBVFR(int u, KString* n, int i)
        {
            KQDBVFR* p = (KQDBVFR*)mem.@new(sizeof(KQDBVFR));

            _obj = (KQDBDscObj*)((p != null) ? p->xnn(u, n, i, 1) : null);
        }

        public unsafe GKQDBVFR(KQName* n)
        {
            KQDBVFR* p = (KQDBVFR*)mem.@new(sizeof(KQDBVFR));

            _obj = (KQDBDscObj*)((p != null) ? p->xnm(n, 1) : null);
        }

        public void __dtor() 
        { 
            GC.SuppressFinalize(this); 
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null); 
        }
    };

    public unsafe class GKQDBAln : GKQDBDscObj
    {
        /// <summary>
        /// GKQDBAln has no byte* constructor; only the KString* and name forms exist, as for
        /// GKQDBCsy and GKQDBTra.
        /// </summary>
        public unsafe GKQDBAln(int u, KString* n, int i)
        {
            KQDBAln* p = (KQDBAln*)mem.@new(sizeof(KQDBAln));

            _obj = (KQDBDscObj*)((p != null) ? p->xxq(u, n, i, 1) : null);
        }

        public unsafe GKQDBAln(KQName* n)
        {
            KQDBAln* p = (KQDBAln*)mem.@new(sizeof(KQDBAln));

            // Casts the name to KIQNamBlk* because xxr takes that type; GKQDBCsy and GKQDBTra do
            // the same, while the other wrappers pass KQName* directly.
            _obj = (KQDBDscObj*)((p != null) ? p->xxr((KIQNamBlk*)n, 1) : null);
        }

        public void __dtor() 
        { 
            GC.SuppressFinalize(this); 
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null); 
        }
    };

    public unsafe class GKQDBCsy : GKQDBDscObj
    {
        public unsafe GKQDBCsy(int u, KString* n, int i)
        {
            KQDBCsy* p = (KQDBCsy*)mem.@new(sizeof(KQDBCsy));

            _obj = (KQDBDscObj*)((p != null) ? p->xwm(u, n, i, 1) : null);
        }

        public unsafe GKQDBCsy(KQName* n)
        {
            KQDBCsy* p = (KQDBCsy*)mem.@new(sizeof(KQDBCsy));

            _obj = (KQDBDscObj*)((p != null) ? p->xwn((KIQNamBlk*)n, 1) : null);
        }

        public void __dtor() 
        { 
            GC.SuppressFinalize(this); 
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null); 
        }
    };

    public unsafe class GKQDBTra : GKQDBDscObj
    {
        public unsafe GKQDBTra(int u, KString* n, int i)
        {
            KQDBTra* p = (KQDBTra*)mem.@new(sizeof(KQDBTra));

            _obj = (KQDBDscObj*)((p != null) ? p->xzu(u, n, i, 1) : null);
        }

        public unsafe GKQDBTra(KQName* n)
        {
            KQDBTra* p = (KQDBTra*)mem.@new(sizeof(KQDBTra));

            _obj = (KQDBDscObj*)((p != null) ? p->xzv((KIQNamBlk*)n, 1) : null);
        }

        public void __dtor() 
        { 
            GC.SuppressFinalize(this); 
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null); 
        }
    };

    public unsafe class GKQDBPrb : GKQDBDscObj
    {
        public unsafe GKQDBPrb(int u, byte* n, int i)
        {
            KQDBPrb* p = (KQDBPrb*)mem.@new(sizeof(KQDBPrb));

            _obj = (KQDBDscObj*)((p != null) ? p->ybi(u, n, i, 1) : null);
        }

        public unsafe GKQDBPrb(int u, KString* n, int i)
        {
            KQDBPrb* p = (KQDBPrb*)mem.@new(sizeof(KQDBPrb));

            _obj = (KQDBDscObj*)((p != null) ? p->ybh(u, n, i, 1) : null);
        }

        public unsafe GKQDBPrb(KQName* n)
        {
            KQDBPrb* p = (KQDBPrb*)mem.@new(sizeof(KQDBPrb));

            _obj = (KQDBDscObj*)((p != null) ? p->ybg(n, 1) : null);
        }

        public void __dtor() 
        { 
            GC.SuppressFinalize(this); 
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null); 
        }
    };

    public unsafe class GKQDBRea : GKQDBDscObj
    {
        public unsafe GKQDBRea(int u, byte* n, int i)
        {
            KQDBRea* p = (KQDBRea*)mem.@new(sizeof(KQDBRea));

            _obj = (KQDBDscObj*)((p != null) ? p->ycm(u, n, i, 1) : null);
        }

        public unsafe GKQDBRea(int u, KString* n, int i)
        {
            KQDBRea* p = (KQDBRea*)mem.@new(sizeof(KQDBRea));

            _obj = (KQDBDscObj*)((p != null) ? p->ycl(u, n, i, 1) : null);
        }

        public unsafe GKQDBRea(KQName* n)
        {
            KQDBRea* p = (KQDBRea*)mem.@new(sizeof(KQDBRea));

            _obj = (KQDBDscObj*)((p != null) ? p->yck(n, 1) : null);
        }

        private unsafe void InitInst()
        { }

        public void __dtor() 
        { 
            GC.SuppressFinalize(this); 
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null); 
        }
    };

    public unsafe class GKQDBCmm : GKQDBDscObj
    {
        public unsafe GKQDBCmm(int u, byte* n, int i)
        {
            KQDBCmm* p = (KQDBCmm*)mem.@new(sizeof(KQDBCmm));

            _obj = (KQDBDscObj*)((p != null) ? p->ycp(u, n, i, 1) : null);
        }

        public unsafe GKQDBCmm(int u, KString* n, int i)
        {
            KQDBCmm* p = (KQDBCmm*)mem.@new(sizeof(KQDBCmm));

            _obj = (KQDBDscObj*)((p != null) ? p->yco(u, n, i, 1) : null);
        }

        public unsafe GKQDBCmm(KQName* n)
        {
            KQDBCmm* p = (KQDBCmm*)mem.@new(sizeof(KQDBCmm));

            _obj = (KQDBDscObj*)((p != null) ? p->ycn(n, 1) : null);
        }

        public void __dtor() 
        { 
            GC.SuppressFinalize(this); 
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null); 
        }
    };

    public unsafe class GKQDBXPa : GKQDBDscObj
    {
        public unsafe GKQDBXPa(int u, byte* n, int i)
        {
            KQDBXPa* p = (KQDBXPa*)mem.@new(sizeof(KQDBXPa));

            _obj = (KQDBDscObj*)((p != null) ? p->ydu(u, n, i, 1) : null);
        }

        public unsafe GKQDBXPa(int u, KString* n, int i)
        {
            KQDBXPa* p = (KQDBXPa*)mem.@new(sizeof(KQDBXPa));

            _obj = (KQDBDscObj*)((p != null) ? p->ydt(u, n, i, 1) : null);
        }

        public unsafe GKQDBXPa(KQName* n)
        {
            KQDBXPa* p = (KQDBXPa*)mem.@new(sizeof(KQDBXPa));

            _obj = (KQDBDscObj*)((p != null) ? p->yds(n, 1) : null);
        }

        public void __dtor() 
        { 
            GC.SuppressFinalize(this); 
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null); 
        }
    };

    /// <summary>
    /// Unlike the classes above, this one does not derive from GKQDBDscObj; it keeps its own
    /// pointer in _DBSqO and a flag that both constructors set through InitInst.
    /// </summary>
    public unsafe class GKQDBSqO
    {
        private KQDBSqO* _DBSqO;

        /// <summary>
        /// True after construction; only KeepKObject sets it back to false.
        /// </summary>
        private bool _DelByDStruc;

        /// <summary>
        /// Wraps an existing native object without allocating; the pointer is stored exactly as
        /// given, null included.
        /// </summary>
        public unsafe GKQDBSqO(KQDBSqO* sqo)
        {
            _DBSqO = sqo;

            InitInst();
        }

        public unsafe GKQDBSqO()
        {
            // Allocates and initializes a fresh native object with syi(0, 1); the members below
            // dereference _DBSqO without a check, so they require it to be non-null.
            KQDBSqO* p = (KQDBSqO*)mem.@new(sizeof(KQDBSqO));

            _DBSqO = (p != null) ? p->syi(0, 1) : null;

            InitInst();
        }

        /// <summary>
        /// Read straight from the native object's QryFrsDBA and QryLstDBA on each access, so they
        /// reflect its current state rather than a cached copy.
        /// </summary>
        public unsafe uint FrsDBA { get { return _DBSqO->QryFrsDBA; } }
        public unsafe uint LstDBA { get { return _DBSqO->QryLstDBA; } }

        public unsafe void AccFirst()
        {
            // Writes -1 into the native _ThExpressed field; no other state changes.
            _DBSqO->_ThExpressed = -1;
        }

        public unsafe bool NextDBA()
        {
            // Takes the address of the _RAB field inside the native object, so thv acts on that
            // embedded record in place, not on a copy; its bool is returned unchanged.
            KQRAB* r = &_DBSqO->_RAB;

            return r->thv();
        }

        public unsafe void Requeue(KDBAAry* newdbas)
        {
            // Same in-place access as NextDBA; the new address array is handed to aanl on the
            // embedded _RAB.
            KQRAB* r = &_DBSqO->_RAB;

            r->aanl(newdbas);
        }

        public void KeepKObject()
        {
            _DelByDStruc = false;
        }

        public unsafe void SetRAB(KQDataBase* dbs, uint frs, uint lst, uint ths)
        {
            // Forwards the database pointer and the three addresses to aann on the native object
            // itself rather than on _RAB.
            _DBSqO->aann(dbs, frs, lst, ths);
        }

        private void InitInst()
        {
            _DelByDStruc = true;
        }

        public void __dtor() { GC.SuppressFinalize(this); typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null); }
    };
}
