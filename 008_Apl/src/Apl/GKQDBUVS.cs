/*
 * Wraps a native KQDBUVS object. Each constructor allocates a 236-byte block with Module1.@new,
 * runs the matching native constructor on it and stores the result in the inherited _obj pointer.
 * If the native constructor throws, the raw block is freed before the exception continues. Any
 * failure also disposes the base wrapper before rethrowing.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Apl;
using DBs;
using GCad;
using GSys;
using Microsoft.VisualBasic;
using CyveRio;

namespace Apl
{
	public class GKQDBUVS : GKQDBDscObj
	{
		public unsafe GKQDBUVS(DBsU u, byte* n, int i) {
			try {
				KQDBUVS* ptr = (KQDBUVS*)Module1.@new(236u);
				KQDBUVS* obj;
				try {
					// A null allocation leaves _obj null instead of throwing.
					if (ptr != null) {
						obj = Module1.KQDBUVS_Construct(ptr, u, n, i, 1);
					} else {
						obj = null;
					}
				} catch {
					// Only the allocation is freed here, because the native constructor did not
					// finish; the outer catch then disposes the managed base.
					Module1.delete((void*)ptr);
					throw;
				}
				_obj = (KQDBDscObj*)obj;
			} catch {
				base.Dispose(true);
				throw;
			}
		}

		public unsafe GKQDBUVS(DBsU u, KString* n, int i) {
			try {
				KQDBUVS* ptr = (KQDBUVS*)Module1.@new(236u);
				KQDBUVS* obj;
				try {
					if (ptr != null) {
						obj = Module1.KQDBUVS_Construct(ptr, u, n, i, 1);
					} else {
						obj = null;
					}
				} catch {
					Module1.delete((void*)ptr);
					throw;
				}
				_obj = (KQDBDscObj*)obj;
			} catch {
				base.Dispose(true);
				throw;
			}
		}

		public unsafe GKQDBUVS(KQName* n) {
			try {
				KQDBUVS* ptr = (KQDBUVS*)Module1.@new(236u);
				KQDBUVS* obj;
				try {
					if (ptr != null) {
						obj = Module1.KQDBUVS_Construct(ptr, n, 1);
					} else {
						obj = null;
					}
				} catch {
					Module1.delete((void*)ptr);
					throw;
				}
				_obj = (KQDBDscObj*)obj;
			} catch {
				base.Dispose(true);
				throw;
			}
		}

		/// <summary>
		/// Fixed type code for this descriptor kind; the subclasses in this document do not
		/// override it.
		/// </summary>
		public override int DscObjectType() {
			return 34;
		}
	}
}
