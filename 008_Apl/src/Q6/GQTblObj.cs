/*
 * Abstract base for table rows. It holds per-object flags (execution failure, break point, row
 * mark) and 256 per-cell marks addressed by 1-based cell numbers. The mark-bit array also serves
 * as the unique key, so keys compare by identity of that array. Several type and column queries
 * return fixed values here; derived classes supply Clone and SaveObjInDB. InitInst, run by the
 * constructor, sets every field.
 */
using System;
using System.Collections;
using DBs;
using Kabel.Admin;
using GSys;

namespace Q6
{
    public abstract class GQTblObj : GQDscData, IUniqueKey
    {
        private bool _ExecFailed;
        private bool _IsBreakPoint;
        private bool _Marked;
        /// <summary>
        /// Bit n-1 holds the mark of cell n, so valid cell numbers run from 1 to 256.
        /// </summary>
        private BitArray _MarkBits;

        private Object _Tag;

        /// <summary>
        /// True from InitInst; KeepKObj and KeepKObject both clear it.
        /// </summary>
        protected bool _DelByDStruc;

        public GQTblObj()
        {
            InitInst();
        }

        public bool ExecFailed
        {
            get
            {
                return _ExecFailed;
            }
            set
            {
                _ExecFailed = value;
            }
        }

        public bool IsBreakPoint
        {
            get
            {
                return _IsBreakPoint;
            }
            set
            {
                _IsBreakPoint = value;
            }
        }

        public override bool Marked
        {
            get
            {
                return _Marked;
            }
            set
            {
                _Marked = value;
            }
        }

        [System.Runtime.CompilerServices.IndexerName("CellMarked")]
        public override bool this[ uint n]
        {
            get
            {
                // Cell n reads bit n-1. n = 0 becomes index -1 and, like n above 256, makes
                // BitArray throw ArgumentOutOfRangeException.
                return _MarkBits[(int)n -1 ];
            }
        }

        /// <summary>
        /// Constant false; GKQEva declares its own IsBad that hides this one.
        /// </summary>
        public bool IsBad
        {
            get
            {
                return false;
            }
        }

        public bool TypeIsComment
        {
            get
            {
                return false;
            }
        }

        public bool TypeIsUnknown
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Constant answers here, not computed from _MarkBits.
        /// </summary>
        public bool NoColumnsMarked
        {
            get
            {
                return true;
            }
        }

        public bool ColumnsMarked
        {
            get
            {
                return false;
            }
        }

        public int MarkedColumns
        {
            get
            {
                return 0;
            }
        }

        unsafe public abstract uint SaveObjInDB( KQDataBase* dbs);

        public GQTblObj CloneTblObj()
        {
            // Returns null if Clone yields an object that is not a GQTblObj.
            return Clone() as GQTblObj;
        }

        public void ComplBreakPoint()
        {
            _IsBreakPoint = ! _IsBreakPoint;
        }

        public void ComplMark()
        {
            // Goes through the virtual Marked, so an override sees the change.
            Marked = ! Marked;
        }

        public void KeepKObj()
        {
            _DelByDStruc = false;
        }

        public bool UnMark()
        {
             bool  status;

             // Returns the mark as it was before clearing.
             status = Marked;
            Marked = false;
             return status;
        }

        public bool UnMarkCell( uint n)
        {
             bool  status;
             int   nn;

             nn = (int)n - 1;
             // Returns whether cell n was marked before it is cleared.
             status = _MarkBits[nn];
            _MarkBits[nn] = false;

             return status;
        }

        public bool MarkCell( uint n)
        {
             bool  status;
             int   nn;

             nn = (int)n - 1;
             // True only if the cell was unmarked before, meaning the call changed it; a second
             // MarkCell(5) returns false.
             status = ! _MarkBits[nn] ;
            _MarkBits[nn] = true;

             return status;
        }

        public bool ComplCellMark( uint n)
        {
             bool  status;
             int   nn;

             nn = (int)n - 1;
             // Returns the state before toggling, unlike MarkCell, which returns whether it
             // changed anything.
             status = _MarkBits[nn];
            _MarkBits.Set(nn, !status);

             return status;
        }

        public bool UnMarkAll()
        {
             bool  status;

             // UnMarkCells is evaluated first, so the cells are always cleared even if ||
             // short-circuits. The row mark is read and cleared through _Marked directly,
             // bypassing any Marked override.
             status = UnMarkCells() || _Marked;
             _Marked = false;

             return status;
        }

        public bool UnMarkCells()
        {
             uint  lim;
             uint  i;
             bool  isMarked;

             lim = (uint)( _MarkBits.Length );
             // Scanning stops at the first set bit: with bit 3 set, isMarked turns true at i = 3
             // and the loop exits. SetAll then clears all 256 bits regardless.
             for( i=0, isMarked=false; (!isMarked) && ( i<lim ); i++)
            {
                isMarked = _MarkBits.Get((int)i);
            }
            _MarkBits.SetAll(false);

             return isMarked;
        }

        public void KeepKObject()
        {
            _DelByDStruc = false;
        }

        public override object UniqueKey
        {
            get
            {
                // Each instance creates its own BitArray in InitInst, so the key differs per
                // instance.
                return _MarkBits;
            }
        }

        public object Tag
        {
            get
            {
                return _Tag;
            }
            set
            {
                _Tag = value;
            }
        }

        public override bool HasSameKey( IUniqueKey obj)
        {
            // Object == compares references: two arrays with equal bits but different instances
            // give false. A null obj throws NullReferenceException.
            return ( _MarkBits == obj.UniqueKey );
        }

        private void InitInst()
        {
            /* Field initialization */
            _DelByDStruc = true;
            _ExecFailed = false;
            _IsBreakPoint = false;
            _Marked = false;
            // A new BitArray of 256 bits starts with every bit false.
            _MarkBits = new BitArray(256);
            _Tag = null;
        }
    }
}
