/*
 * Wraps a record held by the base class and exposes sixteen double values of a bevel gear, such as
 * tooth number, module, angles, apex distances, width and tip and root radii. Each property reads
 * and writes one real-valued slot of the base object by a fixed integer key through GetRVal and
 * SetRVal. The constructor loads the record and, if Load throws, disposes the base object before
 * the exception propagates. Dispose adds nothing of its own and forwards the flag to the base.
 */
using System.Runtime.InteropServices;
using GSys;

using DBs;
using Apl;
using GCad;

namespace GCad
{
	public partial class GCadBevGearData : GKQDBUVS
	{
		public unsafe GCadBevGearData(KQName *n) : base( n )
		{
			// The flag becomes true only after Load returns, so a throwing Load leaves it false
			// and the finally block releases the base object.
			bool goNextStep = false;
			try {
				Load();
				goNextStep = true;
			} finally {
				if (! goNextStep)
					base.Dispose(true);
			}
		}

		void _dispose()
		{
		}

		//	Getter / setter for the atomic values.
		public virtual double		Tnbr
		{
			// A getter and its setter must use the same key, or written values would not be read
			// back.
			get { return GetRVal(24868); }
			set { SetRVal(24868,value); }
		}
		public virtual double		Modul
		{
			get { return GetRVal(25124); }
			set { SetRVal(25124,value); }
		}
		public virtual double		Ndp
		{
			get { return GetRVal(28196); }
			set { SetRVal(28196,value); }
		}
		public virtual double		Alpha
		{
			get { return GetRVal(25380); }
			set { SetRVal(25380,value); }
		}
		public virtual double		PhiP
		{
			get { return GetRVal(25636); }
			set { SetRVal(25636,value); }
		}
		public virtual double		ApexP
		{
			get { return GetRVal(25892); }
			set { SetRVal(25892,value); }
		}
		public virtual double		PhiK
		{
			get { return GetRVal(26148); }
			set { SetRVal(26148,value); }
		}
		public virtual double		ApexK
		{
			get { return GetRVal(26404); }
			set { SetRVal(26404,value); }
		}
		public virtual double		PhiF
		{
			get { return GetRVal(26660); }
			set { SetRVal(26660,value); }
		}
		public virtual double		ApexF
		{
			get { return GetRVal(26916); }
			set { SetRVal(26916,value); }
		}
		public virtual double		LengthP
		{
			get { return GetRVal(27172); }
			set { SetRVal(27172,value); }
		}
		public virtual double		Width
		{
			get { return GetRVal(27428); }
			set { SetRVal(27428,value); }
		}
		public virtual double		KopfDist
		{
			get { return GetRVal(29220); }
			set { SetRVal(29220,value); }
		}
		public virtual double		FussDist
		{
			get { return GetRVal(29732); }
			set { SetRVal(29732,value); }
		}
		public virtual double		RhoTip
		{
			get { return GetRVal(29988); }
			set { SetRVal(29988,value); }
		}
		public virtual double		RhoRoot
		{
			get { return GetRVal(30244); }
			set { SetRVal(30244,value); }
		}
		protected override void Dispose( [MarshalAs(UnmanagedType.U1)] bool a )
		{
			// Both branches pass the same flag on, because this class holds no state of its own to
			// release.
			if (a)
				base.Dispose( true );
			else
				base.Dispose( false );
		}

	}	// class GCadBevGearData
}	// namespace GCad
