/*
 * Wraps a pointer to an unmanaged DBs.KQRAB structure, exposing its FrsDBA and LstDBA fields and
 * passing iteration and requeue calls to DBs functions. The _DelByDStruc flag records whether this
 * wrapper owns the structure: the pointer constructor sets it, while KeepKObject and NewRAB clear
 * it.
 */
using System;
using DWORD = System.UInt32;
using BYTE = System.Byte;

namespace Q6
{
    public partial class GKQRAB
    {
        private unsafe DBs.KQRAB* _RAB;
        /// <summary>
        /// When true, NewRAB deallocates the current structure before replacing it.
        /// </summary>
        private bool _DelByDStruc;

        public unsafe GKQRAB(DBs.KQRAB* sqo)
        {
            _RAB = sqo;
            InitInst();
        }
        public GKQRAB()
        {
            NewRAB();
        }

        #region OverrideOperation
        public unsafe DWORD FrsDBA
        {
            get { return _RAB->FrsDBA; }
        }
        public unsafe DWORD LstDBA
        {
            get { return _RAB->LstDBA; }
        }

        /// <summary>
        /// Writes -1 into the 32-bit slot at byte offset 8 of the structure.
        /// </summary>
        public unsafe void AccFirst()
        {
            *(int*)((byte*)_RAB + 8) = -1;
        }
        public unsafe bool NextDBA()
        {
            return (DBs.iterat(_RAB));
        }

        public unsafe void Requeue(KDBAAry* newdbas)
        {
            DBs.kqrreq(_RAB, (DBs.kdba_a*)newdbas);
        }
        #endregion

        #region "new operation"
        public void KeepKObject()
        {
            _DelByDStruc = false;
        }
        #endregion

        public unsafe void NewRAB(DBs.KQRAB* list)
        {
            if (_DelByDStruc && _RAB != null)
                DBs.dealloc(_RAB);
            _RAB = list;
            _DelByDStruc = false;
        }

        private void InitInst()
        {
            _DelByDStruc = true;
        }

        /// <summary>
        /// Suppresses the finalizer, then runs Finalize explicitly through reflection.
        /// </summary>
        public void __dtor()
        {
            System.GC.SuppressFinalize(this);
            typeof(GKQRAB).GetMethod("Finalize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(this, null);
        }

    }
}
