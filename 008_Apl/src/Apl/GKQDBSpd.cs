/*
 * Wraps a natively allocated KQDBSpd the same way as GKQDBLgd, with a 292-byte buffer built in
 * place by K.bbbz and a DscObjectType of 11, except that _obj does not point at the start of the
 * native object.
 */
using DBs;
using Apl;
using GSys;
using OCAS;
using System.Drawing.Printing;
using K=global::Module1;
using System;
using GCad;

namespace Apl
{
	public class GKQDBSpd : GKQDBDscObj
	{
		public unsafe GKQDBSpd(DBsU u, byte* n, int i)
		{
			var isOk = false;
			try {
				var mem = (KQDBSpd*)K.@new(292u);
				KQDBSpd* spd = null;
				if (mem != null) {
					var constructed = false;
					try {
						spd = K.bbbz(mem, u, n, i, 1);
						constructed = true;
					}
					finally {
						if (!constructed) K.delete((void*)mem);
					}
				}
				// _obj gets the address 12 bytes into the KQDBSpd, where the code places its
				// KQDBDscObj view; an object at 0x1000 gives 0x100C. The null check keeps a failed
				// allocation at null instead of turning it into address 12.
				_obj = spd != null ? (KQDBDscObj*) ((nint)spd + 12) : null;
				isOk = true;
			}
			finally {
				if (!isOk) Dispose(true);
			}
		}

		public unsafe GKQDBSpd(DBsU u, KString* n, int i)
		{
			var isOk = false;
			try {
				var mem = (KQDBSpd*)K.@new(292u);
				KQDBSpd* spd = null;
				if (mem != null) {
					var constructed = false;
					try {
						spd = K.bbbz(mem, u, n, i, 1);
						constructed = true;
					}
					finally {
						if (!constructed) K.delete((void*)mem);
					}
				}
				_obj = spd != null ? (KQDBDscObj*) ((nint)spd + 12) : null;
				isOk = true;
			}
			finally {
				if (!isOk) Dispose(true);
			}
		}

		public unsafe GKQDBSpd(KQName* n)
		{
			var isOk = false;
			try {
				var mem = (KQDBSpd*)K.@new(292u);
				KQDBSpd* spd = null;
				if (mem != null) {
					var constructed = false;
					try {
						spd = K.bbbz(mem, n, 1);
						constructed = true;
					}
					finally {
						if (!constructed) K.delete((void*)mem);
					}
				}
				_obj = spd != null ? (KQDBDscObj*) ((nint)spd + 12) : null;
				isOk = true;
			}
			finally {
				if (!isOk) Dispose(true);
			}
		}

		public override int DscObjectType() { return 11;}
	}
}
