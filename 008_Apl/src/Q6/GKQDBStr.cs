/*
 * Wraps a native KQDBStr string-list record and forwards reads, iteration and updates to Module
 * calls. Most calls address a sub-structure 92 bytes into the record as a KQRAB. FrsDBA and LstDBA
 * read 32-bit fields at offsets 104 and 108, and AccFirst writes the field at 100. GetNext
 * advances the sub-structure with Module.thv and only then copies the current string with
 * Module.tie. The wrapper adopts an existing record or allocates its own, recording which in
 * _DelByDStruc.
 */
using System.Windows.Forms;
using DBs;
using Kabel.Admin;
using GSys;


namespace Q6
{
    public class GKQDBStr
    {
        unsafe private KQDBStr* _DBStr;
        /// <summary>
        /// True only for the record allocated by the parameterless constructor, false for an
        /// adopted pointer.
        /// </summary>
        private bool _DelByDStruc;

        unsafe public GKQDBStr( KQDBStr* str)
        {
            _DBStr = str;
            _DelByDStruc = false;
        }

        unsafe public GKQDBStr()
        {
            // The field holds the raw 152-byte block until Module.syo returns, so a throw leaves
            // it pointing at the block the finally deletes.
            _DBStr = (KQDBStr*)Module.@new( 152u);
    		bool allocatedDBStr = false;
            try
            {
                _DBStr = (_DBStr != null)
                		? Module.syo( _DBStr, null, 1)
                		: null;
                allocatedDBStr = true;
            }
            finally
            {
                if (!allocatedDBStr)
                {
                    Module.delete( _DBStr);
                }
            }
            _DelByDStruc = true;
        }

        /// <summary>
        /// None of the accessors check _DBStr for null; each adds its offset to whatever pointer is
        /// stored.
        /// </summary>
        unsafe public uint Count
        {
            get
            {
                return Module.aank( (KQRAB*)( (byte*) _DBStr + 92) );
            }
        }

        unsafe public uint FrsDBA
        {
            get
            {
                // The signed int is reinterpreted as uint, so a stored -1 reads as 4294967295.
                return (uint)( *(int*)( (byte*)_DBStr + 104 ) );
            }
        }

        unsafe public uint LstDBA
        {
            get
            {
                return (uint)( *(int*)( (byte*)_DBStr + 108 ) );
            }
        }

        unsafe public bool NextDBA()
        {
            return Module.thv( (KQRAB*)( (byte*)_DBStr + 92 ) );
        }

        unsafe public void Requeue( KDBAAry* newdbas)
        {
            Module.aanl((KQRAB*)((byte*) _DBStr + 92), newdbas);
        }

        /// <summary>
        /// Writes -1 into the 32-bit field at offset 100 of the record.
        /// </summary>
        unsafe public void AccFirst()
        {
            *(int*)( (byte*)_DBStr + 100 ) = -1;
        }

        /// <summary>
        /// When Module.thv returns false, s is left untouched and false is returned.
        /// </summary>
        unsafe public bool GetNext( KString* s)
        {
            KQDBStr* dbstr = _DBStr;
            bool found = Module.thv( (KQRAB*)((byte*)dbstr + 92) );
            if (found)
            {
                Module.tie( dbstr, s );
            }

            return found;
        }

        unsafe public void GetThs( KString* s)
        {
            Module.tie( _DBStr, s);
        }

        unsafe public void UpdStringInDB( uint adr, KString* s, bool bs)
        {
            Module.aanm( _DBStr, adr, s, bs);
        }

        /// <summary>
        /// The record is passed as a KQDBSqO*, together with the database and the three addresses
        /// unchanged.
        /// </summary>
        unsafe public void SetRAB( KQDataBase* dbs,
                     uint frs,  uint lst,  uint ths)
        {
            Module.aann(
                (KQDBSqO*)_DBStr,
                dbs, frs, lst, ths);
        }

        // Only at the end InitInst and public methods

        private void InitInst()
        {
        }
    }
}
