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

		/// <summary>
		/// The pointer is kept as given and is not copied.
		/// </summary>
		public unsafe GKQNam( DBs.KQDscNamBlk *n)
		{
			_nam = n;
		}
		public unsafe GKQNam()
		{
			_nam = (KQDscNamBlk *)Marshal.AllocHGlobal( sizeof(KQDscNamBlk));
			// Init may return a different address, so its result replaces the pointer.
			_nam = (KQDscNamBlk *)_nam->Init( 1u, 1);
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
