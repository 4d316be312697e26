/*
 * Keeps the parameters of a bounding shape in the base object's real-valued slots: a point (BX,
 * BY, BZ), a direction (BI, BJ, BK), height and radius pairs, offsets and a cylinder-axis index.
 * The constructor first calls InitInMemory and then InitInst, which writes default values through
 * the setters, and it disposes the base object if either call throws. GetBxyz and GetBijk copy the
 * point and the direction into structs that the caller supplies. maxDir returns half of the
 * largest absolute direction component.
 */
using System;
using GSys;
using DBs;

using Apl;
using GCad;

namespace GCad
{
	public unsafe partial class GCadBoundData : GKQDBUVS
	{
		public unsafe GCadBoundData(KQName *n) : base( n )
		{
			bool goNextStep = false;
			try {
				// InitInMemory runs before InitInst writes its defaults. If either call throws,
				// goNextStep stays false and the finally block disposes the base object.
				InitInMemory();
				InitInst();
				goNextStep = true;
			} finally {
				if (! goNextStep)
					base.Dispose(true);
			}
		}
		//	Getter and setter
		public virtual double		BX
		{
			get { return GetRVal(29732); }
			set { SetRVal(29732, value); }
		}
		public virtual double		BY
		{
			get { return GetRVal(29988); }
			set { SetRVal(29988, value); }
		}
		public virtual double		BZ
		{
			get { return GetRVal(30244); }
			set { SetRVal(30244, value); }
		}
		public virtual double		BI
		{
			get { return GetRVal(26916); }
			set { SetRVal(26916, value); }
		}
		public virtual double		BJ
		{
			get { return GetRVal(27172); }
			set { SetRVal(27172, value); }
		}
		public virtual double		BK
		{
			get { return GetRVal(27428); }
			set { SetRVal(27428, value); }
		}
		public virtual double		BHght
		{
			get { return GetRVal(26404); }
			set { SetRVal(26404, value); }
		}
		public virtual double		BRad
		{
			get { return GetRVal(29476); }
			set { SetRVal(29476, value); }
		}

		public virtual double		BXt
		{
			get { return GetRVal(27684); }
			set { SetRVal(27684, value); }
		}
		public virtual double		BYt
		{
			get { return GetRVal(27940); }
			set { SetRVal(27940, value); }
		}
		public virtual double		BZt
		{
			get { return GetRVal(28196); }
			set { SetRVal(28196, value); }
		}

		public virtual double		BHeight
		{
			get { return GetRVal(26660); }
			set { SetRVal(26660, value); }
		}
		public virtual double		BRadius
		{
			get { return GetRVal(29220); }
			set { SetRVal(29220, value); }
		}
		public virtual int			BCylAxis
		{
			// Stored as a double and rounded back to an int by Module1.RoundToInt.
			get { return Module1.RoundToInt(GetRVal(24868)); }
			// The int is widened to a double for storage. For example, 2 is stored as 2.0 and
			// reads back as 2.
			set { SetRVal(24868, (double)value); }
		}
		//	Methods
		public void GetBxyz( K3DP *xyz )
		{
			// The values are read through the properties, so they come from the slots. The
			// caller's pointer is written to without a check, so it must point to valid memory.
			double X, Y, Z;

			X = BX;
			Y = BY;
			Z = BZ;

			xyz->X = X;
			xyz->Y = Y;
			xyz->Z = Z;
		}
		public void GetBijk( KV3 *xyz )
		{
			double I, J, K;

			I = BI;
			J = BJ;
			K = BK;

			xyz->X = I;
			xyz->Y = J;
			xyz->Z = K;
		}
		public double maxDir()
		{
			// Example: with BI=-3, BJ=1 and BK=2, m ends at 3 and the method returns 1.5.
			double m = System.Math.Abs(BI), n = System.Math.Abs(BJ), o = System.Math.Abs(BK);
			if (n > m) m = n;
			if (o > m) m = o;
			return m * 0.5;
		}
		//	some functions
		private void InitInst()
		{
			// Defaults: BHght and BRad are 1.0, the offsets and the second height and radius are
			// 0.5, and the axis index is 1. BX to BK are not set here.
			BHght = 1.0;
			BRad = 1.0;
			BXt = 0.5;
			BYt = 0.5;
			BZt = 0.5;
			BHeight = 0.5;
			BRadius = 0.5;
			BCylAxis = 1;
		}
	}	// class GCadBoundData
}	// namespace GCad
