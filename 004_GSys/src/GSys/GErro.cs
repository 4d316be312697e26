/*
 * Holds one error record: a signed code, an optional id, a severity, a class and a facility. These
 * are set in the constructor or copied from another record, and are read back through getters,
 * some of them derived.
 */
using System;
using System.Runtime.InteropServices;

namespace GSys
{
	public class GErro
	{
		private int _errcod;

		private uint _errid;

		private ErrSevCode _sev;

		private DrareNoClassId _class;

		private Facility _fac;

		public GErro(GErro b)
		{
			Eql(b);
		}

		public GErro(int ec, uint eid, ErrSevCode sv, DrareNoClassId cl, Facility f)
		{
			_errcod = ec;
			_errid = eid;
			_sev = sv;
			_class = cl;
			_fac = f;
		}

		public DrareNoClassId GetClass()
		{
			return _class;
		}

		public uint GetErrId()
		{
			return _errid;
		}

		[return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool Ok()
		{
			// A record counts as Ok only when its code is zero, whatever its severity.
			return (byte)((_errcod == 0) ? 1 : 0) != 0;
		}

		public int GetErrorCode()
		{
			return _errcod;
		}

		public ErrSevCode GetSeverity()
		{
			return _sev;
		}

		public uint GetErrorId()
		{
			unchecked
			{
				// The class goes into the upper 16 bits; for example, class 2 with id 0 and code
				// -5 gives 131072 + 5 = 131077.
				uint num = (uint)((int)_class << 16);
				return (uint)((_errid == 0) ? (Math.Abs(_errcod) + (int)num) : ((int)(_errid + num)));
			}
		}

		public Facility GetFac()
		{
			Facility facility = _fac;
			if (facility == (Facility)0)
			{
				// When no facility was given, it is taken from the 0xF000 bits of the class; for
				// example, class 0x3005 yields 0x3000.
				facility = (Facility)((int)_class & 0xF000);
			}
			return facility;
		}

		private void SetErrorId(uint eid)
		{
			_errid = eid;
		}

		private void SetCode(int ec)
		{
			_errcod = ec;
		}

		private void SetSeverity(ErrSevCode s)
		{
			_sev = s;
		}

		[return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool IsSevere()
		{
			int severe;
			// A record is severe only if its code is nonzero and its severity is at least Severe.
			if ((byte)((_errcod != 0) ? 1 : 0) != 0 && _sev >= ErrSevCode.Severe)
			{
				severe = 1;
			}
			else
			{
				severe = 0;
			}
			return (byte)severe != 0;
		}

		/// <summary>
		/// Copies all five fields; the copy constructor depends on this.
		/// </summary>
		private void Eql(GErro b)
		{
			_errcod = b._errcod;
			_errid = b._errid;
			_sev = b._sev;
			_class = b._class;
			_fac = b._fac;
		}
	}
}
