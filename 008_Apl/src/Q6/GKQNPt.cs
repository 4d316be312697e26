/*
 * Wraps a native KQDBNPt record, the counterpart of GKQAPt under GQActNomPoint: NPt returns the
 * record and APt returns null. Records are adopted as given, or created by allocating 156 bytes.
 * The block goes to Module.aany with a database, message and id, or to Module.rxj with a KQPtsRAB
 * source, null, or in Clone the current record. DscData and MayHaveAPts use the part 92 bytes into
 * the record, and GetPoint the part at 100. ReloadOnAPts reloads from the database only when
 * MayHaveAPts is true.
 */
using DBs;
using IppDME;
using Kabel.Admin;
using GSys;

namespace Q6
{
    public partial class GKQNPt : GQActNomPoint
    {
        /// <summary>
        /// Null when Module.@new returned null; DscData and GetPoint then return null.
        /// </summary>
        unsafe private KQDBNPt* _npt;

        unsafe public GKQNPt( KQDataBase* dbs, KDMEMsg* msg, int id)
        {
             KQDBNPt* npt;

             // The local keeps the raw block until Module.aany returns, so a throw lets the
             // finally delete it.
             npt = (KQDBNPt*)Module.@new( 156u);
             bool allocatedNPt = false;
            try
            {
                npt = (npt != null)
                			? Module.aany( npt, dbs, msg, id, 1)
                			: null;
                allocatedNPt = true;
            }
            finally
            {
                if (!allocatedNPt)
                {
                    Module.delete( npt);
                }
            }
             _npt = npt;
        }

        /// <summary>
        /// Adopts an existing record as given, without allocating.
        /// </summary>
        unsafe public GKQNPt( KQDBNPt* n)
        {
            _npt = n;
        }

        unsafe public GKQNPt( KQPtsRAB* rab)
        {
             KQDBNPt* npt;

             // Same guarded allocation as above, but the block goes to Module.rxj with the
             // KQPtsRAB source.
             npt = (KQDBNPt*)Module.@new( 156u);
             bool allocatedNPt = false;
            try
            {
                npt = (npt != null)
                			? Module.rxj( npt, rab, 1)
                			: null;
                allocatedNPt = true;
            }
            finally
            {
                if (!allocatedNPt)
                {
                    Module.delete( npt);
                }
            }
             _npt = npt;
        }

        /// <summary>
        /// Passes a null source to Module.rxj.
        /// </summary>
        unsafe public GKQNPt()
        {
             KQDBNPt* npt;

             npt = (KQDBNPt*)Module.@new( 156u);
             bool allocatedNPt = false;
            try
            {
                npt = (npt != null)
                			? Module.rxj( npt, (KQPtsRAB*)null, 1)
                			: null;
                allocatedNPt = true;
            }
            finally
            {
                if (!allocatedNPt)
                {
                    Module.delete( npt);
                }
            }
             _npt = npt;
        }

        unsafe public override KQDBNPt* NPt
        {
            get
            {
                return _npt;
            }
        }

        unsafe public override KQDBAPt* APt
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
                return (KADscData*)((_npt != null)
                                    ? ( (byte*)_npt + 92 )
                                    : null);
            }
        }

        unsafe public bool MayHaveAPts
        {
            get
            {
                // Unlike DscData, this does not test _npt for null before adding the offset.
                return Module.aanv( (KQBaseNPt*)( (byte*)_npt + 92) );
            }
        }

        /// <summary>
        /// Calls the inherited ReloadFromDB only when MayHaveAPts is true; otherwise it does
        /// nothing.
        /// </summary>
        public void ReloadOnAPts()
        {
             if (MayHaveAPts)
            {
                ReloadFromDB();
            }
        }

        unsafe public uint DeleteEmbdApts()
        {
             // Returns Module.aanw's result for the whole record, not for the part at offset 92.
             return Module.aanw( _npt);
        }

        unsafe public override KIDBs3DPtDi* GetPoint()
        {
             // A record at 4000 yields 4100; a null record yields null.
             return (KIDBs3DPtDi*)((_npt != null)
                                    ? ( (byte*)_npt + 100 )
                                    : null);
        }

        unsafe public override GSysDscData Clone()
        {
             KQDBNPt* dup;
             KQDBNPt* npt;

             dup = (KQDBNPt*)Module.@new( 156u);
             bool allocatedDup = false;
            try
            {
                // Passes the current _npt to Module.rxj as the source; the new wrapper adopts the
                // returned pointer.
                npt = (dup != null)
                				? Module.rxj( dup, _npt, 1)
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

             return new GKQNPt( npt );
        }

        // Only at the end InitInst and public methods

        private void InitInst()
        {
        }
    }
}
