/*
 * Creates native KQDBWkP records and exposes them through GKQDBDscObj. Each of the three
 * constructors allocates a 220-byte block and hands it to a different Module call, chosen by the
 * type of name argument: a byte pointer goes to tmj, a KString to tmi and a KQName to tmh. Unlike
 * GKQDBEle, the resulting pointer is stored in _obj directly, with no offset.
 */
using System.Windows.Forms;
using DBs;
using Kabel.Admin;
using GSys;

namespace Q6
{
    public class GKQDBWkP : GKQDBDscObj
    {
        unsafe public GKQDBWkP( int  u,  byte* n, int i ): base()
        {
            KQDBWkP* wkp;

             // The local keeps the raw block until Module.tmj returns; if that call throws,
             // createdObject stays false and the finally deletes it.
             wkp = (KQDBWkP*)Module.@new(220u);
            bool createdObject = false;
            try
            {
                wkp = (wkp != null)
                				? Module.tmj( wkp, u, n, i, 1)
                				: null;
                createdObject = true;
            }
            finally
            {
                if (!createdObject)
                {
                    Module.delete( wkp);
                }
            }
             // A null allocation leaves _obj null.
             _obj = (KQDBDscObj*)wkp;
        }

        /// <summary>
        /// Same guarded pattern, with the name given as KString* and passed to Module.tmi.
        /// </summary>
        unsafe public GKQDBWkP( int  u,  KString* n, int i): base()
        {
            KQDBWkP* wkp;

             wkp = (KQDBWkP*)Module.@new(220u);
            bool createdObject = false;
            try
            {
                wkp = (wkp != null)
                				? Module.tmi( wkp, u, n, i, 1)
                				: null;
                createdObject = true;
            }
            finally
            {
                if (!createdObject)
                {
                    Module.delete( wkp);
                }
            }
            _obj = (KQDBDscObj*)wkp;
        }

        /// <summary>
        /// Same guarded pattern, with only a KQName passed to Module.tmh.
        /// </summary>
        unsafe public GKQDBWkP( KQName* n): base()
        {
            KQDBWkP* wkp;

             wkp = (KQDBWkP*)Module.@new(220u);
            bool createdObject = false;
            try
            {
                wkp = (wkp != null)
                   				? Module.tmh( wkp, n, 1)
                   				: null;
                createdObject = true;
            }
            finally
            {
                if (!createdObject)
                {
                    Module.delete( wkp);
                }
            }
            _obj = (KQDBDscObj*)wkp;
        }
    }
}
