/*
 * Wraps a pointer to a native KQDBStr and exposes its fields and Module1 routines as managed
 * members. The parameterless constructor allocates and constructs the native object itself and
 * sets the delete flag, while the pointer constructor only stores the pointer given and leaves the
 * flag false. Count, NextDBA and Requeue pass the sub-structure at byte offset 92 of the native
 * object to Module1 routines. FrsDBA, LstDBA and AccFirst read or write int fields at offsets 104,
 * 108 and 100.
 */
namespace Apl
{
    using System;
    using System.Runtime.InteropServices;
    using DBs;

    public unsafe partial class GKQDBStr : IDisposable
    {
        // Fields
        private KQDBStr* _DBStr;
        private bool binr;

        // Methods
        public GKQDBStr(KQDBStr* str)
        {
            this._DBStr = str;
            // The flag stays false for a caller-supplied pointer; DelByDestructor can change it
            // later.
            this.binr = false;
        }
        public GKQDBStr()
        {
            KQDBStr* a; bool c; KQDBStr* b;
            // Raw block of 0x98 bytes, constructed in place below; c marks success so the finally
            // frees the block only if KQDBStr_Construct throws.
            a = (KQDBStr*) Module1.@new(0x98);
            c = false;
            try
            {
                if (a != null)
                {
                    b = Module1.KQDBStr_Construct(a, 0, 1);
                    c = true;
                }
                else
                {
                    // A failed allocation leaves _DBStr null, and members that dereference it then
                    // fail.
                    b = null;
                    c = true;
                }
            }
            finally
            {
                if (!c)
                    Module1.delete(a);
            }

            this._DBStr = b;
            this.binr = true;
        }

        // Properties
        public bool DelByDestructor
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.binr;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.binr = value;
            }
        }
        public uint Count
        {
            get
            {
                return Module1.RabCount((KQRAB*) ((byte*) this._DBStr + 92));
            }
        }
        public uint FrsDBA
        {
            get
            {
                // The int is reinterpreted as uint, so a stored -1 reads as 0xFFFFFFFF.
                return (uint) (*(int*) ((byte*) this._DBStr + 104));
            }
        }
        public uint LstDBA
        {
            get
            {
                return (uint) (*(int*) ((byte*) this._DBStr + 108));
            }
        }

        // Methods
        [return: MarshalAs(UnmanagedType.U1)]
        public bool NextDBA()
        {
            return Module1.RabNext((KQRAB*) ((byte*) this._DBStr + 92));
        }

        public unsafe void Requeue(KDBAAry* newdbas)
        {
            Module1.RabRequeue((KQRAB*) ((byte*) this._DBStr + 92), (KDBAAry*) newdbas);
        }
        public void AccFirst()
        {
            *(int*) ((byte*) this._DBStr + 100) = -1;
        }

        public unsafe void UpdStringInDB(uint adr, KString* s, [MarshalAs(UnmanagedType.U1)] bool bs)
        {
            Module1.DBStrWriteLine(this._DBStr, adr, s, bs);
        }
        public int DscObjectType()
        {
            // Constant 0x13, independent of the object's state.
            return 0x13;
        }

        public unsafe void SetRAB(KQDataBase* dbs, uint frs, uint lst, uint ths)
        {
            // The pointer is cast to KQDBSqO* because DBStrSetAddresses takes that type.
            Module1.DBStrSetAddresses((KQDBSqO*) this._DBStr, (KQDataBase*) dbs, frs, lst, ths);
        }

        private void InitInst()
        {
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool a)
        {
            // Only the disposing path calls bins; Dispose(false) does nothing.
            if (a)
            {
                this.bins();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
