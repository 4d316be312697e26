/*
 * Abstract base for table objects tied to one native point record. The implementations shown
 * return their record from either NPt or APt and null from the other, and return a view into the
 * record from GetPoint.
 */
using DBs;
using Kabel.Admin;
using GSys;

namespace Q6
{
    public abstract class GQActNomPoint : GQTblObj
    {
        public GQActNomPoint()
        {
        }

        unsafe public abstract KQDBNPt* NPt
        {
            get;
        }

        unsafe public abstract KQDBAPt* APt
        {
            get;
        }

        unsafe public abstract KIDBs3DPtDi* GetPoint();

        /// <summary>
        /// Both accessors only forward to GQTblObj, so marking behaves as for any table object.
        /// </summary>
        public override bool Marked
        {
            get
            {
                return base.Marked;
            }
            set
            {
                base.Marked = value;
            }
        }
    }
}
