/*
 * GQTblObj adds per-object table state to GQDscData: an overall mark, 256 cell mark bits addressed
 * by 1-based cell number, a breakpoint flag, an execution-failure flag, a tag and the flag behind
 * DelByDestructor. The constructor calls InitInst so these defaults hold before any use. The
 * cell-mark methods return a before-state, so callers can tell what was marked, and UnMarkAll
 * clears the cells and the overall mark together. GQActNomPoint is an abstract subclass that
 * exposes unsafe pointers of types KQDBNPt, KQDBAPt and KIDBs3DPtDi and always enables saving.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using System.Data.OracleClient;
using System.Collections;
using GSys;
using DBs;

namespace Apl
{
	public abstract partial class GQTblObj : GQDscData, IUniqueKey
    {
        /// <summary>
        /// Backs DelByDestructor; InitInst sets it true and KeepKObject clears it.
        /// </summary>
        private bool DEL;
        private bool ERR;
        private bool BP;
        private object TG;

        protected bool DelByDestructor
        {
            get {
                return DEL;
            }
            
            set {
                DEL = value;
            }
        }

        public GQTblObj ()
		{
			InitInst ();
		}
        /// <summary>
        /// Reads and writes _Marked directly; UnMarkAll also writes _Marked without going through
        /// this property.
        /// </summary>
        public override bool Marked
        {
            get {
                return _Marked;
            }
            
            set {
                _Marked = value;
            }
        }

        /// <summary>
        /// The setter discards the value, so IsReadOnly always reports false.
        /// </summary>
        public override bool IsReadOnly
        {
            get {
                return false;
            }
            
            set {
            }
        }

        public bool ExecFailed
        {
            get {
                return ERR;
            }
            
            set {
                ERR = value;
            }
        }

        public bool IsBreakPoint
        {
            get {
                return BP;
            }
            
            set {
                BP = value;
            }
        }

        public object Tag
        {
            get {
                return TG;
            }
            
            set {
                TG = value;
            }
        }

        public virtual bool UseSpecialBrush
        {
            get {
                return false;
            }
        }

        /// <summary>
        /// Cell numbers are 1-based: n = 1 reads bit 0. With n = 0 the uint subtraction wraps, and
        /// the int cast gives -1, which the BitArray indexer rejects with an exception.
        /// </summary>
        [IndexerName("CellMarked")]
        public override bool this[uint n]
        {
            get {
                return _MarkBits [(int)(n - 1)];
            }
        }

        public virtual bool IsBad
        {
            get {
                return false;
            }
        }

        public virtual bool TypeIsComment
        {
            get {
                return false;
            }
        }

        public virtual bool TypeIsUnknown
        {
            get {
                return false;
            }
        }

        public virtual bool NoColumnsMarked
        {
            get {
                return MarkedColumns <= 0;
            }
        }

        public virtual bool ColumnsMarked
        {
            get {
                return (MarkedColumns > 0);
            }
        }

        /// <summary>
        /// Counts the set bits by scanning every _MarkBits entry (256 after InitInst).
        /// ColumnsMarked and NoColumnsMarked are both derived from this count.
        /// </summary>
        public virtual int MarkedColumns
        {
            get {
                int result = 0;
                int count = _MarkBits.Length;
                int i = 0;

                if (i < count) {
                    do {
                        if (_MarkBits.Get (i))
                            result++;
                        i++;
                    }
                    while (i < count);
                }
                return result;
            }
        }

        public virtual object UniqueKey
        {
            get {
                return _MarkBits;
            }
        }

        public GQTblObj CloneTblObj ()
		{
			return (Clone () as GQTblObj);
		}
        
        /// <summary>
        /// Compares references, so this is true only when obj returns this same BitArray instance,
        /// not an equal copy.
        /// </summary>
        public virtual bool HasSameKey (IUniqueKey obj)
		{
			return ((object)_MarkBits == obj.UniqueKey);
		}
        
        public override bool StringOk (int dsc, string s)
		{
			return true;
		}
        public void SetBreakPoint (bool y)
		{
			IsBreakPoint = y;
		}
        
        public void ComplBreakPoint ()
		{
            bool tmp = (IsBreakPoint == false);
			IsBreakPoint = tmp;
		}
        
        public void ComplMark ()
		{
			bool tmp = (Marked == false);
			Marked = tmp;
		}
        
        /// <summary>
        /// Sets Marked only when at least one cell is marked; it never clears an existing mark.
        /// </summary>
        public bool MarkIfCoulumnMarked ()
		{
			bool result = ColumnsMarked;
			if (result)
				Marked = result;
			return result;
		}
        
        public void KeepKObject ()
		{
			DelByDestructor = false;
		}
        
        public bool UnMark ()
		{
			bool result = Marked;
			Marked = false;
			return result;
		}
        
        public bool UnMarkCell (uint n)
		{
			uint i = (n - 1U);
			bool result = _MarkBits[(int) i];
			_MarkBits[(int) i] = false;
			return result;
		}
        
        /// <summary>
        /// Returns true when the cell was unmarked before the call, meaning the call changed it.
        /// UnMarkCell and ComplCellMark instead return the previous value.
        /// </summary>
        public bool MarkCell (uint n)
		{
			bool result;
			uint i = (n - 1U);
			result = !_MarkBits[(int) i]; 
			_MarkBits[(int) i] = true;
			return result;
		}
        
        public bool ComplCellMark (uint n)
		{
			bool result;
			uint i = (n - 1U);
			result = _MarkBits[(int) i];
			_MarkBits[(int) i] = (result == false);
			return result;
		}
        
        /// <summary>
        /// Returns true if any cell or the overall mark was set. UnMarkCells is evaluated first, so
        /// the cells are always cleared.
        /// </summary>
        public bool UnMarkAll ()
		{
			bool result;
			if (!UnMarkCells () && !_Marked)
				result = false;
			else
				result = true;
			_Marked = false;
			return result;
		}
        
        public bool UnMarkCells ()
		{
			uint i;
			bool result;
			uint cnt = (uint) _MarkBits.Length;
			i = 0U;
			// The loop stops at the first set bit. For example, with bits 0 and 5 set it stops
			// after i = 0 with result true. The body runs once before the check, so at least one
			// bit must exist.
			do {
				if (_MarkBits[(int) i])
					result = true;
				else
					result = false;
				i = (i + 1U);
			} while (!result && i < cnt);
			// Clears all bits after the scan, whatever the scan found.
			_MarkBits.SetAll (false);
			return result;
		}

        private void InitInst ()
		{
			DelByDestructor = true;
            ExecFailed = false;
            IsBreakPoint = false;
            _Marked = false;
            // The 256 bits limit valid cell numbers to 1 through 256.
            _MarkBits = new BitArray (256);
			Tag = null;
		}
    }

	public abstract partial class GQActNomPoint : GQTblObj
    {
        public GQActNomPoint(){}

        unsafe public abstract KQDBNPt* NPt { get; }

        unsafe public abstract KQDBAPt* APt { get; }

        unsafe public abstract KIDBs3DPtDi* GetPoint();

        /// <summary>
        /// Saving is enabled for every GQActNomPoint unless a subclass overrides this.
        /// </summary>
        public override bool SaveDataEnabled
        {
            get {
                return true;
            }
        }
    }

}
