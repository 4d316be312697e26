/*
 * Wraps a natively allocated KQDBLgd in a managed GKQDBDscObj: each constructor reserves 236 bytes
 * with K.@new, builds the object in place through K.awyz and keeps the result in _obj, and
 * DscObjectType reports 41.
 */
using DBs;
using Apl;
using GSys;
using OCAS;
using System.Drawing.Printing;
using K=global::Module1;
using GCad;

namespace Apl
{
	public class GKQDBLgd : GKQDBDscObj
	{
		public unsafe GKQDBLgd(DBsU u, byte* n, int i)
		{
			var isOk = false;
			try {
				// If K.awyz throws, the inner finally frees this buffer, and the outer finally
				// then disposes the half-built wrapper before the exception leaves the
				// constructor.
				var mem = (KQDBLgd*)K.@new(236u);
				KQDBLgd* lgd = null;
				if (mem != null) {
					var constructed = false;
					try {
						lgd = K.awyz(mem, u, n, i, 1);
						constructed = true;
					}
					finally {
						if (!constructed) K.delete((void*)mem);
					}
				}
				// When K.@new returns null, lgd stays null, so _obj ends up null without any
				// exception.
				_obj = (KQDBDscObj*)lgd;
				isOk = true;
			}
			finally {
				if (!isOk) Dispose(true);
			}
		}

		public unsafe GKQDBLgd(DBsU u, KString* n, int i)
		{
			var isOk = false;
			try {
				var mem = (KQDBLgd*)K.@new(236u);
				KQDBLgd* lgd = null;
				if (mem != null) {
					var constructed = false;
					try {
						lgd = K.awyz(mem, u, n, i, 1);
						constructed = true;
					}
					finally {
						if (!constructed) K.delete((void*)mem);
					}
				}
				_obj = (KQDBDscObj*)lgd;
				isOk = true;
			}
			finally {
				if (!isOk) Dispose(true);
			}
		}

		public unsafe GKQDBLgd(KQName* n)
		{
			var isOk = false;
			try {
				var mem = (KQDBLgd*)K.@new(236u);
				KQDBLgd* lgd = null;
				if (mem != null) {
					var constructed = false;
					try {
						lgd = K.awyz(mem, n, 1);
						constructed = true;
					}
					finally {
						if (!constructed) K.delete((void*)mem);
					}
				}
				_obj = (KQDBDscObj*)lgd;
				isOk = true;
			}
			finally {
				if (!isOk) Dispose(true);
			}
		}

		public override int DscObjectType() { return 41;}
	}
}
