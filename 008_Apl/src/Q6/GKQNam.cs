using System.Runtime.InteropServices;
using Rtns;
using DBs;
using GSys;

namespace Q6
{
	/// <summary>
	/// Wraps a native name block, either supplied by the caller or allocated empty.
	/// </summary>
	public class GKQNam : GQTblObj
	{
		private unsafe DBs.KQDscNamBlk * _nam;
		private unsafe DBs.KQDscNamBlk * _mem;

		/// <summary>
		/// The pointer is kept as given and is not copied.
		/// </summary>
		public unsafe GKQNam( DBs.KQDscNamBlk *n)
		{
			_nam = n;
		}
		public unsafe GKQNam()
		{
			_mem = (KQDscNamBlk *)Marshal.AllocHGlobal( sizeof(KQDscNamBlk));
			// Init may return a different address, so its result becomes the pointer; the
			// allocated block is kept in _mem and freed when the object is destroyed.
			_nam = (KQDscNamBlk *)_mem->Init( 1u, 1);
		}
		unsafe ~GKQNam()
		{
			if( _mem != null) Marshal.FreeHGlobal( (System.IntPtr)_mem);
		}
		public override uint DBA
		{
			get
			{
				unsafe
				{
					return (uint)_nam->DBA;
				}
			}
		}
		public override unsafe KADscData * DscData
		{
			// The descriptor data starts 8 bytes into the name block. A null block yields null.
			get{return _nam != null ? (KADscData *)((byte *)_nam +8) : null;}
		}
		public override unsafe uint SaveObjInDB(KQDataBase *dbs)
		{
			return _nam->Save( dbs);
		}
		public override string GetAttrListXml()
		{
			return GQDscData.GetTypeAttrListXml( (int)QDscT.Nam);
		}
		public override unsafe GSysDscData Clone()
		{
			return new GKQNam( _nam->Duplicate( 1));
		}
		private void InitInst()
		{
		}
	}
}
