/*
 * Moves bytes between native KString buffers and the managed array of GSysByteArray, adding
 * compression and ASCII encoding. Zip loads a KString into a temporary array and compresses it
 * into this one, while UnZip expands this array into a KString. The static helpers pair
 * ToZippedKBytes with KOps.abin2ascii, or KOps.aascii2bin with unzipping.
 */
using System;
using System.Runtime.InteropServices;
using System.IO.Compression;

using GSys;
using KGui;
using DBs;

namespace Q6
{
	public partial class GQByteAry : GSysByteArray
	{
		public GQByteAry(int cmp) : base(cmp)
		{}

		public unsafe GQByteAry(KString* s) 
		{
			LoadFromStr(s);
		}

		public GQByteAry()
		{}

		public unsafe UInt32 Zip(KString* zs)
		{
			GQByteAry gqa = new GQByteAry(zs);
			base.Zip((GSysByteArray)gqa);
			return (UInt32)_Bytes.Length;
		}
		
		public UInt32 Zip(string s)
		{
			return base.Zip(s);
		}

		public unsafe UInt32 UnZip(KString* zs)
		{
			GQByteAry gqa = new GQByteAry();
			if (_Bytes != null)
			{
				gqa._Bytes = base.UnZipthisToByte();
			}
			gqa.ToBytes(zs);

			return (UInt32)zs->_l;
		}

		public string UnZipFromAscii()
		{
			char[] c = base.UnZipthisToChar();
			string s = new string(c, 0, c.Length);
			return s;
		}

		public static unsafe bool ZipAndBinEncode(string s, KString* ks)
		{
			bool b;
			b = ToZippedKBytes(s, ks);
			if (b)
				KOps.abin2ascii(ks);
			return b;
		}

		public static unsafe string BinDencodeAndUnzip(KString* zs)
		{
			// zs is converted back to binary in place before its bytes are read.
			KOps.aascii2bin(zs);
			GQByteAry gqa = new GQByteAry(zs);
			return gqa.UnZipToSysString();
		}

		public static unsafe bool ToZippedKBytes( GSysString s, KString* ks)
		{
			return ToZippedKBytes(s.S, ks);
		}

		public static unsafe bool ToZippedKBytes(GString s, KString* ks)
		{
			return ToZippedKBytes(s.S, ks);
		}

		private unsafe void LoadFromStr(KString* s)
		{
			// Exactly _l bytes are copied from _p; a length of zero leaves _Bytes null.
			_Bytes = null;
			uint l = (uint)s->_l;

			if (l > 0)
			{
				byte[] b = new byte[l];
				b.Initialize();
				_Bytes = b;
				IntPtr ip;
				ip = new IntPtr(s->_p);
				Marshal.Copy(ip, _Bytes, 0, (int)l);
			}
		}

	}
}
