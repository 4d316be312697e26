/*
 * Handles fatal errors by building an error log item from the two codes. It copies the optional
 * zero-terminated message only when that pointer is non-null, then logs the item as fatal.
 */
using GDef;
using GSys;

namespace Q6
{
    public class GQSysStatic : GSysStatic
    {
        public GQSysStatic()
        {
        }

        public override unsafe void LogFatalError(int cid, int fep, byte* s)
        {
            GQErrorLogItm item = new GQErrorLogItm(cid, fep);
            if (s != null)
            {
                item.Emsg = new string((sbyte*)s);
            }
            item.LogFatalError();
        }
    }
}
