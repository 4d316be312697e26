/*
 * Wraps a pointer to a native DBs.KQRAB structure, reading fields at fixed byte offsets and
 * passing iteration and requeue calls to Module1 functions. The biof flag records whether this
 * wrapper owns the structure. When it is set, biog, NewRAB and Dispose free the structure with
 * Module1.delete and null the pointer. KeepKObject and NewRAB clear the flag, leaving the caller
 * responsible for freeing.
 */
using System;
using System.Runtime.InteropServices;
namespace Apl
{
    public partial class GKQRAB : IDisposable
    {
        private unsafe DBs.KQRAB* _RAB;

        private bool biof;

        /// <summary>
        /// Takes ownership of sqo, so disposal frees it unless DelByDestructor is cleared or
        /// KeepKObject is called first.
        /// </summary>
        public unsafe GKQRAB(DBs.KQRAB* sqo)
        {
            this._RAB = sqo;
            this.biof = true;
        }

        public GKQRAB()
        {
            this.NewRAB();
        }

        /// <summary>
        /// Frees and nulls the pointer only when owned; an unowned pointer is left in place.
        /// </summary>
        private unsafe void biog()
        {
            if (this.biof)
            {
                DBs.KQRAB* rAB = this._RAB;
                if (rAB != null)
                {
                    Module1.delete((void*)rAB);
                }
                this._RAB = null;
            }
        }

        public bool DelByDestructor
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.biof;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.biof = value;
            }
        }

        public unsafe uint FrsDBA
        {
            get
            {
                // Reads the 32-bit int at byte offset 12 and reinterprets it as unsigned, so a
                // stored -1 comes back as 4294967295.
                return (uint)(*(int*)((byte*)this._RAB + 12 / sizeof(byte)));
            }
        }

        public unsafe uint LstDBA
        {
            get
            {
                return (uint)(*(int*)((byte*)this._RAB + 16 / sizeof(byte)));
            }
        }

        /// <summary>
        /// Writes -1 into the int at byte offset 8, leaving the fields at offsets 12 and 16
        /// unchanged.
        /// </summary>
        public unsafe void AccFirst()
        {
            *(int*)((byte*)this._RAB + 8 / sizeof(byte)) = -1;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool NextDBA()
        {
            return Module1.RabNext(this._RAB);
        }

        public unsafe void Requeue(KDBAAry* newdbas)
        {
            Module1.RabRequeue(this._RAB, newdbas);
        }

        public void KeepKObject()
        {
            this.biof = false;
        }

        /// <summary>
        /// Releases the current structure if owned, then adopts list without owning it, so the
        /// caller must still free list.
        /// </summary>
        public unsafe void NewRAB(DBs.KQRAB* list)
        {
            if (this.biof)
            {
                DBs.KQRAB* rAB = this._RAB;
                if (rAB != null)
                {
                    Module1.delete((void*)rAB);
                }
                this._RAB = null;
            }
            this._RAB = list;
            this.biof = false;
        }

        private void InitInst()
        {
            this.biof = true;
        }

        /// <summary>
        /// Nothing is freed when disposing is false or the pointer is unowned.
        /// </summary>
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                if (this.biof)
                {
                    DBs.KQRAB* rAB = this._RAB;
                    if (rAB != null)
                    {
                        Module1.delete((void*)rAB);
                    }
                    this._RAB = null;
                    return;
                }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
