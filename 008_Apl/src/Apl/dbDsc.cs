/*
 * Wraps a set of native descriptor objects in managed classes derived from GKQDBDscObj. Each
 * constructor allocates a fixed-size raw block with Module1.@new, builds the native object in that
 * block with the matching Module1 *_Construct function, and stores the resulting pointer in the
 * inherited _obj field, which the base class then works on. Two layers guard this: a failed
 * construction frees the raw block, then the wrapper runs Dispose(true) on itself and the
 * exception is rethrown. Each class reports a fixed integer code through DscObjectType. GKQDBQue
 * also sets up a shared static tag and exposes a byte-offset accessor.
 */
using DBs;
namespace Apl
{
	/// <summary>
	/// Wraps a 232-byte KQDBVFR block. Its three constructors take the same steps and differ only
	/// in how the name is passed: raw bytes, KString or KQName.
	/// </summary>
	public unsafe class GKQDBVFR : GKQDBDscObj	{

		public GKQDBVFR(DBsU u, byte* n, int i)
		{
			try
			{
				// If @new returns null, the construct call is skipped, ptr stays null and _obj
				// ends up null without any exception.
				KQDBVFR* mem = (KQDBVFR*)Module1.@new(232u);
				KQDBVFR* ptr = null;
				try
				{
					if (mem != null) {
						// Builds the object inside mem. The pointer this call returns, not mem
						// itself, is what gets stored in _obj.
						ptr = Module1.KQDBVFR_Construct(mem, u, n, i, 1);
					}
				}
				catch
				{
					// Only a failure in construction reaches this catch, so the raw block is freed
					// here before the rethrow. The outer catch then deals with the wrapper.
					Module1.delete(mem);
					throw;
				}
				// _obj is assigned only after construction succeeds, so a throw above leaves it
				// unset when Dispose(true) runs.
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				// Any exception from allocation or construction first tears down this partly built
				// wrapper through Dispose(true), then is rethrown unchanged to the caller.
				this.Dispose(true);
				throw;
			}

		}

		/// <summary>
		/// Takes the same steps as the byte* overload, with the name given as a KString pointer.
		/// </summary>
		public GKQDBVFR(DBsU u, KString* n, int i)
		{
			try
			{
				KQDBVFR* mem = (KQDBVFR*)Module1.@new(232u);
				KQDBVFR* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBVFR_Construct(mem, u, n, i, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		/// <summary>
		/// This overload passes only the name to the construct call, with no DBsU handle or
		/// integer.
		/// </summary>
		public GKQDBVFR(KQName* n)
		{
			try
			{
				KQDBVFR* mem = (KQDBVFR*)Module1.@new(232u);
				KQDBVFR* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBVFR_Construct(mem, n, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		/// <summary>
		/// Returns 10, the same code GKQDBARS returns, so this value alone does not tell the two
		/// wrappers apart.
		/// </summary>
		public override int DscObjectType()
		{
			return 10;
		}
	}
	/// <summary>
	/// Follows the same guarded pattern as GKQDBVFR, over a 232-byte KQDBARS block.
	/// </summary>
	public unsafe class GKQDBARS : GKQDBDscObj	{

		public GKQDBARS(DBsU u, byte* n, int i)
		{
			try
			{
				KQDBARS* mem = (KQDBARS*)Module1.@new(232u);
				KQDBARS* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBARS_Construct(mem, u, n, i, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public GKQDBARS(DBsU u, KString* n, int i)
		{
			try
			{
				KQDBARS* mem = (KQDBARS*)Module1.@new(232u);
				KQDBARS* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBARS_Construct(mem, u, n, i, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public GKQDBARS(KQName* n)
		{
			try
			{
				KQDBARS* mem = (KQDBARS*)Module1.@new(232u);
				KQDBARS* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBARS_Construct(mem, n, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		/// <summary>
		/// Returns code 10, which GKQDBVFR also uses.
		/// </summary>
		public override int DscObjectType()
		{
			return 10;
		}
	}
	/// <summary>
	/// Has only KString and KQName constructors; there is no byte* overload.
	/// </summary>
	public unsafe class GKQDBTra : GKQDBDscObj	{

		public GKQDBTra(DBsU u, KString* n, int i)
		{
			try
			{
				KQDBTra* mem = (KQDBTra*)Module1.@new(232u);
				KQDBTra* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBTra_Construct(mem, u, n, i, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public GKQDBTra(KQName* n)
		{
			try
			{
				KQDBTra* mem = (KQDBTra*)Module1.@new(232u);
				KQDBTra* ptr = null;
				try
				{
					if (mem != null) {
						// The KQName pointer is reinterpreted as a KIQNamBlk* for this construct
						// call; the address itself does not change.
						ptr = Module1.KQDBTra_Construct(mem, (KIQNamBlk*)n, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public override int DscObjectType()
		{
			return 3;
		}
	}
	/// <summary>
	/// Follows the same construction pattern, over a 232-byte KQDBPrb block.
	/// </summary>
	public unsafe class GKQDBPrb : GKQDBDscObj	{

		public GKQDBPrb(DBsU u, byte* n, int i)
		{
			try
			{
				KQDBPrb* mem = (KQDBPrb*)Module1.@new(232u);
				KQDBPrb* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBPrb_Construct(mem, u, n, i, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public GKQDBPrb(DBsU u, KString* n, int i)
		{
			try
			{
				KQDBPrb* mem = (KQDBPrb*)Module1.@new(232u);
				KQDBPrb* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBPrb_Construct(mem, u, n, i, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public GKQDBPrb(KQName* n)
		{
			try
			{
				KQDBPrb* mem = (KQDBPrb*)Module1.@new(232u);
				KQDBPrb* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBPrb_Construct(mem, n, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public override int DscObjectType()
		{
			return 20;
		}
	}
	public unsafe class GKQDBPrt : GKQDBDscObj	{

		public GKQDBPrt(DBsU u, byte* n, int i)
		{
			try
			{
				KQDBPrt* mem = (KQDBPrt*)Module1.@new(236u);
				KQDBPrt* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBPrt_Construct(mem, u, n, i, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public GKQDBPrt(DBsU u, KString* n, int i)
		{
			try
			{
				KQDBPrt* mem = (KQDBPrt*)Module1.@new(236u);
				KQDBPrt* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBPrt_Construct(mem, u, n, i, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public GKQDBPrt(KQName* n)
		{
			try
			{
				KQDBPrt* mem = (KQDBPrt*)Module1.@new(236u);
				KQDBPrt* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBPrt_Construct(mem, n, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public override int DscObjectType()
		{
			return 9;
		}
	}
	/// <summary>
	/// Builds a 236-byte KQDBPri block with the same guarded steps.
	/// </summary>
	public unsafe class GKQDBPri : GKQDBDscObj	{

		public GKQDBPri(DBsU u, byte* n, int i)
		{
			try
			{
				KQDBPri* mem = (KQDBPri*)Module1.@new(236u);
				KQDBPri* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBPri_Construct(mem, u, n, i, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public GKQDBPri(DBsU u, KString* n, int i)
		{
			try
			{
				KQDBPri* mem = (KQDBPri*)Module1.@new(236u);
				KQDBPri* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBPri_Construct(mem, u, n, i, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public GKQDBPri(KQName* n)
		{
			try
			{
				KQDBPri* mem = (KQDBPri*)Module1.@new(236u);
				KQDBPri* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBPri_Construct(mem, n, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public override int DscObjectType()
		{
			return 36;
		}
	}
	/// <summary>
	/// Builds a 236-byte KQDBRea block with the same guarded steps.
	/// </summary>
	public unsafe class GKQDBRea : GKQDBDscObj	{

		public GKQDBRea(DBsU u, byte* n, int i)
		{
			try
			{
				KQDBRea* mem = (KQDBRea*)Module1.@new(236u);
				KQDBRea* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBRea_Construct(mem, u, n, i, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public GKQDBRea(DBsU u, KString* n, int i)
		{
			try
			{
				KQDBRea* mem = (KQDBRea*)Module1.@new(236u);
				KQDBRea* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBRea_Construct(mem, u, n, i, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public GKQDBRea(KQName* n)
		{
			try
			{
				KQDBRea* mem = (KQDBRea*)Module1.@new(236u);
				KQDBRea* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBRea_Construct(mem, n, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public override int DscObjectType()
		{
			return 4;
		}
	}
	/// <summary>
	/// Builds a 236-byte KQDBXPa block with the same guarded steps.
	/// </summary>
	public unsafe class GKQDBXPa : GKQDBDscObj	{

		public GKQDBXPa(DBsU u, byte* n, int i)
		{
			try
			{
				KQDBXPa* mem = (KQDBXPa*)Module1.@new(236u);
				KQDBXPa* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBXPa_Construct(mem, u, n, i, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public GKQDBXPa(DBsU u, KString* n, int i)
		{
			try
			{
				KQDBXPa* mem = (KQDBXPa*)Module1.@new(236u);
				KQDBXPa* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBXPa_Construct(mem, u, n, i, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public GKQDBXPa(KQName* n)
		{
			try
			{
				KQDBXPa* mem = (KQDBXPa*)Module1.@new(236u);
				KQDBXPa* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBXPa_Construct(mem, n, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public override int DscObjectType()
		{
			return 48;
		}
	}
	/// <summary>
	/// Builds a 236-byte KQDBSta block with the same guarded steps.
	/// </summary>
	public unsafe class GKQDBSta : GKQDBDscObj	{

		public GKQDBSta(DBsU u, byte* n, int i)
		{
			try
			{
				KQDBSta* mem = (KQDBSta*)Module1.@new(236u);
				KQDBSta* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBSta_Construct(mem, u, n, i, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public GKQDBSta(DBsU u, KString* n, int i)
		{
			try
			{
				KQDBSta* mem = (KQDBSta*)Module1.@new(236u);
				KQDBSta* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBSta_Construct(mem, u, n, i, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public GKQDBSta(KQName* n)
		{
			try
			{
				KQDBSta* mem = (KQDBSta*)Module1.@new(236u);
				KQDBSta* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBSta_Construct(mem, n, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public override int DscObjectType()
		{
			return 19;
		}
	}
	public unsafe partial class GKQDBQue : GKQDBDscObj	{

/// <summary>
/// Runs once, before the first use of GKQDBQue, and fills the static 12-byte _OrderByTag with three
/// ints. The block starts as 0, 1, -1; the write after the assignment replaces the middle value,
/// leaving 0, 100, -1.
/// </summary>
static GKQDBQue()
		{
			KTag* tag = (KTag*)Module1.@new(12u);
			if (tag != null) {
				*(int*)tag = 0;
				*((int*)tag + 1) = 1;
				*((int*)tag + 2) = -1;
			}
			// The tag lives in a static field, so every GKQDBQue instance sees the same block.
			GKQDBQue._OrderByTag = tag;
			*((int*)GKQDBQue._OrderByTag + 1) = 100;
		}

		public GKQDBQue(DBsU u, KString* n, int i)
		{
			try
			{
				// KQDBQue needs a 400-byte block, the largest allocated by any wrapper here.
				KQDBQue* mem = (KQDBQue*)Module1.@new(400u);
				KQDBQue* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBQue_Construct(mem, u, n, i, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				// _obj is set 12 bytes past the start of the constructed object rather than at its
				// start. For example, an object at address 1000 is stored as 1012. A null result
				// stays null instead of becoming 12, so a failed allocation gives the same null
				// _obj as in the other wrappers.
				KQDBQue* ptr2;
				if (ptr != null) {
					ptr2 = (KQDBQue*)((byte*)ptr + 12);
				} else {
					ptr2 = null;
				}
				// Base-class operations on _obj therefore start at that inner address, not at the
				// start of the allocated block.
				_obj = (KQDBDscObj*)ptr2;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public GKQDBQue(KQName* n)
		{
			try
			{
				KQDBQue* mem = (KQDBQue*)Module1.@new(400u);
				KQDBQue* ptr = null;
				try
				{
					if (mem != null) {
						// As in GKQDBTra, the KQName pointer is passed reinterpreted as a
						// KIQNamBlk*.
						ptr = Module1.KQDBQue_Construct(mem, (KIQNamBlk*)n, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				KQDBQue* ptr2;
				if (ptr != null) {
					ptr2 = (KQDBQue*)((byte*)ptr + 12);
				} else {
					ptr2 = null;
				}
				_obj = (KQDBDscObj*)ptr2;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public override int DscObjectType()
		{
			return 7;
		}

		/// <summary>
		/// Returns an address 260 bytes past what Que() returns. It first adds 168 bytes and treats
		/// that address as a KQDBQue, then adds 92 more and types the result as KQRAB*. Only a null
		/// intermediate pointer yields null.
		/// </summary>
		public KQRAB* Nam()
		{
			KQDBQue* ptr = (KQDBQue*)((byte*)this.Que() + 168);
			KQRAB* ptr2;
			if (ptr != null) {
				ptr2 = (KQRAB*)((byte*)ptr + 92);
			} else {
				ptr2 = null;
			}
			return ptr2;
		}
	}
	/// <summary>
	/// Wraps a 236-byte KQDBTqd block using the same guarded three-constructor pattern.
	/// </summary>
	public unsafe class GKQDBTqd : GKQDBDscObj	{

		public GKQDBTqd(DBsU u, byte* n, int i)
		{
			try
			{
				KQDBTqd* mem = (KQDBTqd*)Module1.@new(236u);
				KQDBTqd* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBTqd_Construct(mem, u, n, i, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public GKQDBTqd(DBsU u, KString* n, int i)
		{
			try
			{
				KQDBTqd* mem = (KQDBTqd*)Module1.@new(236u);
				KQDBTqd* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBTqd_Construct(mem, u, n, i, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		public GKQDBTqd(KQName* n)
		{
			try
			{
				KQDBTqd* mem = (KQDBTqd*)Module1.@new(236u);
				KQDBTqd* ptr = null;
				try
				{
					if (mem != null) {
						ptr = Module1.KQDBTqd_Construct(mem, n, 1);
					}
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
				_obj = (KQDBDscObj*)ptr;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		/// <summary>
		/// Returns code 54, which no other wrapper here uses.
		/// </summary>
		public override int DscObjectType()
		{
			return 54;
		}
	}
}
