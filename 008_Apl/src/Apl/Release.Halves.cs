using System;
using System.Runtime.InteropServices;
using DBs;

namespace Apl
{
	// The release helpers the Dispose methods call (obfuscated names kept) and the Dispose(bool) that
	// the public Dispose() of these name and record wrappers calls: each frees the native block it owns.

	public partial class GKName
	{
		protected virtual unsafe void Dispose(bool disposing)
		{
			if (_Name != null)
			{
				Module1.delete(_Name);
				_Name = null;
			}
		}
	}

	public partial class GKQName
	{
		protected virtual unsafe void Dispose(bool disposing)
		{
			if (_Name != null)
			{
				Module1.QNameDestroy(_Name);
				Module1.delete(_Name);
				_Name = null;
			}
		}
	}

	public partial class GQSaveStat
	{
		protected virtual unsafe void Dispose(bool disposing)
		{
			if (_fildfq != null)
			{
				Module1.delete(_fildfq);
				_fildfq = null;
			}
		}
	}

	public partial class GKQDBDscObj
	{
		private bool binb;

		/// <summary>Frees the DB object when this wrapper owns it.</summary>
		private unsafe void binc()
		{
			if (binb && _obj != null)
				Module1.delete(_obj);
			_obj = null;
		}
	}

	public unsafe partial class GKQDBStr
	{
		private void bins()
		{
			if (binr && _DBStr != null)
				Module1.delete(_DBStr);
			_DBStr = null;
		}
	}

	public partial class GKQFed
	{
		private unsafe void bivf() { if (_Fed != null) { Module1.delete(_Fed); _Fed = null; } }
	}

	public partial class GKQPcd
	{
		private unsafe void bivg() { if (_Pcd != null) { Module1.delete(_Pcd); _Pcd = null; } }
	}

	public partial class GKQSad
	{
		private unsafe void bivc() { if (_Sad != null) { Module1.delete(_Sad); _Sad = null; } }
	}

	public partial class GQDBXmlObj
	{
		/// <summary>An XML object has no kernel descriptors: its descriptor blocks are empty.</summary>
		private static readonly unsafe byte* EmptyDscs = (byte*)Module1.@new(16);

		private unsafe byte* _IDscs { get { return EmptyDscs; } }
		private unsafe byte* _RDscs { get { return EmptyDscs; } }
		private unsafe byte* _SDscs { get { return EmptyDscs; } }

		private void biqj()
		{
		}
	}

	public partial class DeamonMsgFromDMEEventArgs
	{
		/// <summary>The message belongs to the device thread; the arguments only let go of it.</summary>
		private unsafe void ReleaseResources() { _msg = null; }
	}

	public partial class UnsolMsgFromDMEEventArgs
	{
		private unsafe void ReleaseResources() { _msg = null; }
	}

	public partial class GKQDBHrc
	{
		/// <summary>Ordering of the hierarchy's entries: by tag, set up once for all instances.</summary>
		private static unsafe KTag* _OrderByTag;

		/// <summary>The hierarchy record, which sits 12 bytes before the DB object part.</summary>
		public unsafe KQDBHrc* Hrc()
		{
			return _obj == null ? null : (KQDBHrc*)((byte*)_obj - 12);
		}
	}
}
