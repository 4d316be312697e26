/*
 * Typed wrappers over GSysDataBuffer that accept and return GQDscData items, using 1-based
 * positions that map to 0-based slots in the underlying buffer; removals also flag the buffer as
 * changed.
 */
using System.Collections.Generic;
using GSys;

namespace Apl
{
    public class GQDscDataBuffer : GSysDataBuffer
    {
        #region NEW PROPERTIES
        /// <summary>
        /// IndexerName gives this indexer the metadata name DeleteItem; it returns the entry from
        /// get_DeleteItemAtn, or null when that entry is not a GQDscData.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("DeleteItem")]
        protected GQDscData this[uint n]
        {
            get
            {
                return get_DeleteItemAtn(n) as GQDscData;
            }
        }
        #endregion

        #region NEW METHODS
        public new uint InsertItem(int at, GQDscData r)
        {
            return base.InsertItem(at, r);

        } // InsertItem

        public new uint AddItem(GQDscData r)
        {
            return base.AddItem(r);
        }

        public void AddItemToPaste(GQDscData r)
        {
            base.AddItemToPaste(r);
        }

        public void AddItemToDelete(GQDscData r)
        {
            base.AddItemToDelete(r);
        }

        public void InsItemToMoved(GQDscData r)
        {
            base.InsItemToMoved(r);
        }

        public virtual void Remove(GQDscData o)
        {
            _DataBuffer.Remove(o);
            _DataChanged = true;

        } // Remove

        public GQDscData RemoveAtn(uint n)
        {
            GQDscData ret = get_DataItemAtn(n);
            // The item is fetched before removal so it can be returned; position n maps to slot n
            // - 1.
            _DataBuffer.RemoveAt((int)n - 1);
            _DataChanged = true;
            return ret;
        } // RemoveAtn


        public GQDscData get_DataItemAtn(uint n)
        {
            // Only 1 to Count is valid: with Count 3, n = 3 reads slot 2, while n = 0 or n = 4
            // returns null.
            if (n > 0 && n <= Count)
                return ValidObjAtn((int)n - 1) as GQDscData;
            else
                return default(GQDscData);
        }

        protected GQDscData get_PasteItem(uint n)
        {
            return get_PasteItemAtn(n) as GQDscData;
        }
        #endregion NEW METHODS
    }
}
