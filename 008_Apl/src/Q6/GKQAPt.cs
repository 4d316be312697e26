/*
 * Wraps a native KQDBAPt record as a table point object. A wrapper either adopts a pointer it is
 * given or allocates a 148-byte block, hands it to Module.rwu and keeps the pointer that call
 * returns. It is one of the two GQActNomPoint implementations: APt returns its record and NPt
 * returns null. DscData and GetPoint point 92 and 100 bytes into that same record, so they are
 * valid only while _apt is. Clone allocates again with the current record as source and wraps the
 * result.
 */
using DBs;
using Kabel.Admin;
using GSys;

namespace Q6
{
    public partial class GKQAPt : GQActNomPoint
    {
        /// <summary>
        /// Native record behind this wrapper. It is null when Module.@new returned null, and the
        /// offset accessors below then return null as well.
        /// </summary>
        unsafe private KQDBAPt* _apt;

        /// <summary>
        /// Adopts an existing record as given, without allocating or calling Module.rwu.
        /// </summary>
        unsafe public GKQAPt( KQDBAPt* n)
        {
            _apt = n;
        }

        unsafe public GKQAPt( KQPtsRAB* rab)
        {
             KQDBAPt* apt;

             // The local still holds the raw block if Module.rwu throws, so the finally block
             // below can delete it.
             apt = (KQDBAPt*)Module.@new( 148u);
             bool allocatedAPt = false;
            try
            {
                // A null block from Module.@new skips the call and leaves the wrapper with a null
                // record.
                apt = (apt != null)
                			? Module.rwu( apt, rab, 1)
                			: null;
                allocatedAPt = true;
            }
            finally
            {
                // allocatedAPt turns true only after Module.rwu returns, so the block is deleted
                // exactly when that call throws; the exception still leaves the constructor.
                if (!allocatedAPt)
                {
                    Module.delete( apt);
                }
            }
             _apt = apt;
        }

        /// <summary>
        /// Same guarded allocation as the KQPtsRAB constructor, passing a null source to
        /// Module.rwu.
        /// </summary>
        unsafe public GKQAPt()
        {
             KQDBAPt* apt;

             apt = (KQDBAPt*)Module.@new( 148u);
             bool allocatedAPt = false;
            try
            {
                apt = (apt != null)
                			? Module.rwu( apt, (KQPtsRAB*)null, 1)
                			: null;
                allocatedAPt = true;
            }
            finally
            {
                if (!allocatedAPt)
                {
                    Module.delete( apt);
                }
            }
             _apt = apt;
        }

        unsafe public override KQDBAPt* APt
        {
            get
            {
                return _apt;
            }
        }

        unsafe public override KQDBNPt* NPt
        {
            get
            {
                return null;
            }
        }

        unsafe public override KADscData* DscData
        {
            get
            {
                // The view starts 92 bytes into the record: a record at address 1000 yields 1092.
                // A null record gives null rather than address 92.
                return (KADscData*)((_apt != null)
                                    ? ( (byte*)_apt + 92 )
                                    : null);
            }
        }

        unsafe public override KIDBs3DPtDi* GetPoint()
        {
             // Same null handling as DscData, but the view starts 100 bytes into the record.
             return (KIDBs3DPtDi*)((_apt != null)
                                    ? ( (byte*)_apt + 100 )
                                    : null);
        }

        /// <summary>
        /// Uses the guarded allocation of the constructors, passes the current _apt to Module.rwu
        /// as the source, and wraps the returned pointer through the adopting constructor.
        /// </summary>
        unsafe public override GSysDscData Clone()
        {
             KQDBAPt* dup;
             KQDBAPt* apt;

             dup = (KQDBAPt*)Module.@new( 148u);
             bool allocatedDup = false;
            try
            {
                apt = (dup != null)
                				? Module.rwu( dup, _apt, 1)
                				: null;
                allocatedDup = true;
            }
            finally
            {
                if (!allocatedDup)
                {
                    Module.delete( dup);
                }
            }

             return new GKQAPt( apt );
        }

        public override string GetAttrListXml()
        {
             // Type code 83 is passed straight to GetTypeAttrListXml; GKQEva passes 85 instead.
             return GetTypeAttrListXml( 83);
        }

        // Only at the end InitInst and public methods

        private void InitInst()
        {
        }
    }
}
