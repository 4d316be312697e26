/*
 * Wraps a native KQDBEle element as a GKQDBDscObj. Both constructors allocate a 944-byte block and
 * pass it to Module.tkg or Module.tkf. They store in the inherited _obj not the element pointer
 * but the address 596 bytes into it, so base-class code works on that embedded part. ReportText
 * derives an extra argument from _obj before delegating to its overload.
 */
using System.Windows.Forms;
using DBs;
using Kabel.Admin;
using GSys;

namespace Q6
{
    public partial class GKQDBEle : GKQDBDscObj
    {
        unsafe private static KTag* _OrderByTag;

        unsafe public GKQDBEle( int  u,  KString* n, int i): base()
        {
             KQDBEle* ele;
             KQDBEle* obj;

             // The local keeps the raw block if Module.tkg throws, letting the finally block
             // delete it before the exception propagates.
             ele = (KQDBEle*)Module.@new( 944u);
             bool allocatedEle = false;
            try
            {
                obj = (ele != null)
                				? Module.tkg( ele, u, n, i, 1)
                				: null;
                allocatedEle = true;
            }
            finally
            {
                if (!allocatedEle)
                {
                    Module.delete( ele);
                }
            }
            // Shifts the element pointer by 596 bytes: an element at 5000 gives _obj = 5596. A
            // null element stays null instead of becoming address 596.
            _obj = (KQDBDscObj*)((obj != null)
             				? ( (KQDBDscObj*)((byte*)obj + 596) )
             				: null);
        }

        /// <summary>
        /// Same allocation and offset as the constructor above, but the KQName is reinterpreted as
        /// KIQNamBlk* for Module.tkf.
        /// </summary>
        unsafe public GKQDBEle( KQName* n): base()
        {
             KQDBEle* ele;
             KQDBEle* obj;

             ele = (KQDBEle*)Module.@new( 944u);
             bool allocatedEle = false;
            try
            {
                 obj = (ele != null)
                 				? Module.tkf( ele, (KIQNamBlk*)n, 1)
                 				: null;
                allocatedEle = true;
            }
            finally
            {
                if (!allocatedEle)
                {
                    Module.delete( ele);
                }
            }
            _obj = (KQDBDscObj*)((obj != null)
             				? ( (KQDBDscObj*)((byte*)obj + 596) )
             				: null);
        }

        unsafe public void ReportText( KString* rpohndl, bool newrpid)
        {
             // The cast turns the address 8 bytes past _obj itself into an int. A null _obj gives
             // 0.
             int rpt = (_obj != null)
             				? (int)((byte*)_obj + 8)
             				: 0;

             ReportText( rpohndl, rpt, newrpid);
        }

        unsafe public bool NewReportId()
        {
             // Returns Module.aano's result for the element supplied by cEle().
             return Module.aano( cEle());
        }
    }
}
