/*
 * Holds the state of an intersection tool whose active type is a plane, a cylinder or a face. Its
 * position (_Pxyz), its normal (_Pijk), a second direction (_Pijk2), its sizes and its step
 * settings live in fields, and most setters also write the value into a base-object slot. The
 * static constructor builds the two enum-name tables used to map strings to the active type ids.
 * ZoomSec and RotSec resize or turn a plane or cylinder from interactive deltas, and NextStep
 * applies one step in the mode held in PModeStep. Several getter families (P*, F*, C*) read the
 * same fields.
 */
using System;
using System.Runtime.InteropServices;
using GSys;
using DBs;

using Apl;
using GCad;

namespace GCad
{
	public unsafe partial class GCadInterSecData : GKQDBUVS
	{
		/// <summary>
		/// Runs InitStatic once, before the class is first used, so the name tables exist before
		/// ActiveSecType or ActiveGenType reads them.
		/// </summary>
		static GCadInterSecData()
		{
			InitStatic();
		}

		public unsafe GCadInterSecData(KQName *n) : base( n )
		{
			bool goNextStep = false;
			try {
				// Same guard as the other data classes: if either init call throws, the base
				// object is disposed.
				InitInMemory();
				InitInst();
				goNextStep = true;
			} finally {
				if (! goNextStep)
					base.Dispose(true);
			}
		}

		private void _dispose()
		{
			// The managed dispose path only calls _endend. Dispose(false) calls _endend directly
			// instead.
			_endend();
		}

		//	Getter and setter
		public GenTypeId	GenType { get { return _ActiveGenType; } }
		public SecTypeId	SecType { get { return _ActiveSecType; } }
		/// <summary>
		/// PX, PY and PZ update both the _Pxyz field and the slot, and reads come from the field.
		/// </summary>
		public double		PX
		{
			get { return _Pxyz->X; }
			set { _Pxyz->X = value; SetRVal(28964, value); }
		}
		public double		PY
		{
			get { return _Pxyz->Y; }
			set { _Pxyz->Y = value; SetRVal(29220, value); }
		}
		public double		PZ
		{
			get { return _Pxyz->Z; }
			set { _Pxyz->Z = value; SetRVal(29476, value); }
		}
		public K3DP*		Pxyz	{	get { return _Pxyz; }	}
		/// <summary>
		/// PXA, PYA and PZA live only in _PxyzA and have no slot. RotSec adds or subtracts PRotStep
		/// to them, so they build up turn angles in degrees about each axis.
		/// </summary>
		public double		PXA
		{
			get { return _PxyzA->X; }
			set { _PxyzA->X = value; }
		}
		public double		PYA
		{
			get { return _PxyzA->Y; }
			set { _PxyzA->Y = value; }
		}
		public double		PZA
		{
			get { return _PxyzA->Z; }
			set { _PxyzA->Z = value; }
		}
		public K3DP*		PxyzA	{	get { return _PxyzA; }	}
		public void			ResetPxyzA()	{	PXA = 0.0; PYA = 0.0; PZA = 0.0;	}
		/// <summary>
		/// The getter reads _Pijk, but the setter writes only the slot. SetPIJK updates the field
		/// first and then uses these setters to store the result.
		/// </summary>
		public double		PI
		{
			get { return _Pijk->I; }
			set { SetRVal(29732, value); }
		}
		public double		PJ
		{
			get { return _Pijk->J; }
			set { SetRVal(29988, value); }
		}
		public double		PK
		{
			get { return _Pijk->K; }
			set { SetRVal(30244, value); }
		}
		public KD3*			PIJK	{	get { return _Pijk; }	}
		/// <summary>
		/// These work like PI, PJ and PK, but for _Pijk2, which SetPIJK2 keeps in step.
		/// </summary>
		public double		PI2
		{
			get { return _Pijk2->I; }
			set { SetRVal(28196, value); }
		}
		public double		PJ2
		{
			get { return _Pijk2->J; }
			set { SetRVal(28452, value); }
		}
		public double		PK2
		{
			get { return _Pijk2->K; }
			set { SetRVal(28708, value); }
		}
		public KD3*			PIJK2	{	get { return _Pijk2; }	}
		public double		PHeight
		{
			get	{ return _PHeight; }
			set { _PHeight = value; SetRVal(27684, value); }
		}
		public double		PWidth
		{
			get	{ return _PWidth; }
			set { _PWidth = value; SetRVal(27940, value); }
		}
		public double		FScale
		{
			get { return _FScale; }
			set { _FScale = value; }
		}
		public double		FDist
		{
			get { return _FDist; }
			set { _FDist = value; }
		}
		public double		CornerRad
		{
			get { return _CornerRadius; }
		}
		public KD3*			FIJK	{	get { return _Pijk; }	}
		public double		FI		{	get { return _Pijk->I; }	}
		public double		FJ		{	get { return _Pijk->J; }	}
		public double		FK		{	get { return _Pijk->K; }	}
		public double		CX { get { return _Pxyz->X; } }
		public double		CY { get { return _Pxyz->Y; } }
		public double		CZ { get { return _Pxyz->Z; } }
		public K3DP*		Cxyz	{	get { return _Pxyz; }	}
		public double		CXA { get { return _PxyzA->X; } }
		public double		CYA { get { return _PxyzA->Y; } }
		public double		CZA { get { return _PxyzA->Z; } }
		public K3DP*		CxyzA	{	get { return _PxyzA; }	}
		public double		CI { get { return _Pijk->I; } }
		public double		CJ { get { return _Pijk->J; } }
		public double		CK { get { return _Pijk->K; } }
		public KD3*			CIJK	{	get { return _Pijk; }	}
		public double		CHeight
		{
			get	{ return _CHeight; }
			set { _CHeight = value; SetRVal(27172, value); }
		}
		public double		CRadius
		{
			get	{ return _CRadius; }
			set { _CRadius = value; SetRVal(27428, value); }
		}
		public double		PRotStep
		{
			get { return _PRotStep; }
			set { _PRotStep = value; SetRVal(26148, value); }
		}
		public double		PTransStep
		{
			get { return _PTransStep; }
			set { _PTransStep = value; SetRVal(26404, value); }
		}
		public uint			PModeStep	{	get { return _PModeStep; }	}
		public uint			PNumStep
		{
			get { return _PNumStep; }
			// The uint is stored in the slot as a double.
			set { _PNumStep = value; SetRVal(26916, (double)value); }
		}

		public virtual bool		GenLines
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return _ActiveGenLins; } }
		public double			DistPoE	{	get { return _DistPoE; }	}
		public double			DistBnd	{	get { return _DistBnd; }	}
		public bool				RotPla
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return _RotPla;
			}
		}
		public KT33*			Tra	{	get { return _tra; }	}
		public string			NameLine	{	get { return _ActiveNamLine; }	}
		//	Methods
		public unsafe void SetTra( KTriHedron *th )
		{
			// Builds the _tra matrix from the trihedron's ul, du and dv members.
			Module1.GetTratK3(_tra, &th->ul, &th->du, &th->dv);
		}
		public unsafe void ZoomSec(K3DP* R, K3DP* P, double dx, double dy)
		{
			// Only a plane or a cylinder is resized. For other types the call does nothing.
			if (IsPlaOrCyl()) {
				// This is the smallest positive normal double. It serves as a "strictly positive"
				// threshold for sizes and vector length.
				const double dblMin = 2.2250738585072014e-308;
				double a, s; double n, m;
				double dX = P->X - R->X, dY = P->Y - R->Y, dZ = P->Z - R->Z;

				// The step is PTransStep, or one third of the distance from R to P when PTransStep
				// is zero. For example, R=(0,0,0) and P=(3,0,4) give a distance of 5 and a=5/3.
				a = PTransStep;
				if (System.Math.Abs(a) < dblMin) { a = System.Math.Sqrt(dY * dY + dX * dX + dZ * dZ) / 3.0; };
				// The larger of dx and dy picks the dimension. A horizontal drag changes the width
				// (plane) or radius (cylinder), and a vertical drag changes the height. A change
				// that would not leave the size above dblMin is ignored: PWidth=1 with a=-2 stays
				// 1.
				if (System.Math.Abs(dx) > System.Math.Abs(dy)) {
					// Abs(1) is 1, so m is only +1 or -1 and carries the sign of dx.
					m = System.Math.Abs(1);			if (dx < 0) m = -m;			a = m * a;
					if (IsPlaType()) {
						if ((PWidth + a) > dblMin)	{	PWidth = PWidth + a;	};
					} else if ((IsCylType()) && ((CRadius + a) > dblMin)) {	CRadius = CRadius + a;	};
				} else {
					n = System.Math.Abs(1);			if (dy < 0) n = -n;			a=n*a;
					if (IsPlaType()) {
						if ((PHeight + a) > dblMin)	PHeight = PHeight + a;
					} else if ((IsCylType()) && ((CHeight + a) > dblMin)) {	CHeight = CHeight + a;	};
				}
			}
		}
		public unsafe void RotSec(int n, double dx, double *delta)
		{
			if (IsPlaOrCyl()) {
				const double dblMin = 2.2250738585072014e-308;
				double a, c, C, S, t, T, u, U, w;
				double s, q;
				double b;
				double y;
				int m;

				// PRotStep is in degrees and is converted to radians. The sign of n*dx sets the
				// sign of delta. Example: PRotStep=90, n=-3, dx=1 give b=-3 and *delta=-π/2.
				y = PRotStep*System.Math.PI/180.0;
				*delta = y;	b = n*dx;
				if (b < 0) *delta = -y;

				t = PXA;	a = PYA;	c = PZA;
				C = PI;	S = PJ;	T = PK;
				// |n| picks the axis: 1 turns about X, 2 turns about Y, and any other value turns
				// about Z. The matching accumulated angle also moves by PRotStep.
				m = System.Math.Abs(n);
				if (m == 1) {
					if (b < 0) { t = t - PRotStep; } else { t = PRotStep + t; };
					// Turning about X changes J and K and leaves I. Example: (0,1,0) turned by
					// +90° becomes (0,0,1). For a plane, the second direction is turned the same
					// way.
					U = C;	s = System.Math.Cos(*delta);	q = System.Math.Sin(*delta);
					u = s * S - q * T;	w = q * S + s * T;
					if (IsPlaType()) SetPIJK2(PI2, PJ2 * s - PK2 * q, PJ2 * q + PK2 * s);
				} else if (m == 2) {
					if (b < 0) { a = a - PRotStep; } else { a = PRotStep + a; };
					// From here on b holds the sine and no longer n*dx. Its sign was already used
					// on the lines above.
					b = System.Math.Sin(*delta);	q = System.Math.Cos(*delta);
					U = (b) * T + (q) * C;	u = S;	w = (q) * T - (b) * C;
					if (IsPlaType()) SetPIJK2(PK2 * b + PI2 * q, PJ2, PK2 * q - PI2 * b);
				} else {
					if (b < 0) { c = c - PRotStep; } else { c = (PRotStep)+c; };
					s = System.Math.Cos(*delta);	q = System.Math.Sin(*delta);
					// Turning about Z: I'=cos·I−sin·J and J'=sin·I+cos·J, while K is unchanged.
					U = s * C - q * S;	u = q * C + s * S;	w = T;
					if (IsPlaType()) SetPIJK2(PI2 * s - PJ2 * q, PI2 * q + PJ2 * s, PK2);
				};

				// The normal is replaced only if the turned vector has a positive length. The
				// accumulated angles are written back in every case.
				if (Module1.Sqrt(u * u + U * U + w * w) > dblMin) SetPIJK(U, u, w);
				PXA = t;	PYA = a;	PZA = c;
			};
		}
		/// <summary>
		/// Returns 0 when nothing stepped, 1 for a translation step and 2 for a rotation step. fwd
		/// chooses the sign of the step.
		/// </summary>
		public uint NextStep([MarshalAs(UnmanagedType.U1)] bool fwd)
		{
			double a;
			uint stepKind = 0;

			// When both steps are zero, nothing moves and the method returns 0.
			if (PTransStep != 0.0 || PRotStep != 0.0) {
				if (fwd) a = 1.0; else a = -1.0;
				switch (PModeStep) {
					case 1:
						if (PTransStep != 0) {
							// Mode 1 moves a plane or cylinder along X, or moves a face by
							// changing FDist. stepKind is set whenever PTransStep is nonzero, even
							// for a type that none of these branches moves.
							if (IsPlaOrCyl())	PX = (PTransStep) * (a) + PX;
							else if (IsFaceType())	FDist = (PTransStep) * (a) + FDist;
							stepKind = 1;
						}
						break;
					case 2:
						if (PTransStep != 0) {
							if (IsPlaOrCyl()) PY = (PTransStep) * (a) + PY;						
							stepKind = 1;
						}
						break;
					case 3:
						if (PTransStep != 0) {
							if (IsPlaOrCyl()) PZ = (PTransStep) * (a) + PZ;				
							stepKind = 1;
						}
						break;
					case 4:
					case 5:
					case 6:
						if (PRotStep != 0) {
							// Modes 4, 5 and 6 all pass only the direction flag to StepRotSec.
							if (IsPlaOrCyl()) StepRotSec(fwd);			
							stepKind = 2;
						}
						break;
					case 7:
						if (PTransStep != 0) {
							// Modes 7 and 8 resize without setting stepKind, so they return 0.
							// ZoomMode reports exactly these two modes.
							if (IsPlaType())		{	PHeight = (PTransStep) * (a) + PHeight;		}
							else if (IsCylType())	{	CHeight = (PTransStep) * (a) + CHeight;		}
						}
						break;
					case 8:
						if (PTransStep != 0) {
							if (IsPlaType())		{	PWidth = (PTransStep) * (a) + PWidth;		}
							else if (IsCylType())	{	CRadius = (PTransStep) * (a) + CRadius;		}
						}
						break;
					case 9:
						if (PTransStep != 0) {
							if (IsPlaType()) {
								// Mode 9 moves a plane along its normal. Example: normal (0,0,1),
								// PTransStep 2 and fwd true raise PZ by 2.
								PX = PI*(a)*((PTransStep))+PX;
								PY = PJ*(a)*((PTransStep))+PY;
								PZ = PK*(a)*((PTransStep))+PZ;
							}
							stepKind = 1;
						}
						break;
				}
			}

			return stepKind;
		}	// NextStep
		[return: MarshalAs(UnmanagedType.U1)]
		public bool ZoomMode()
		{
			return (PModeStep >= 7 && PModeStep <= 8);
		}
		//	Handling of IJK
		public void GetPIJK1(KD3* di)
		{
			// The result does not depend on the object's state: it is always (0,0,1).
			di->I = 0.0;	di->J = 0.0;	di->K = 0.0;
			di->K = 1.0;
		}
		public void SetPIJK(double i, double j, double k )
		{
			KD3	*p = _Pijk;
			p->I = i;		p->J = j;		p->K = k;
			// The field is passed to XYZnormalize in place, and the setters then copy the adjusted
			// components into the slots.
			Module1.XYZnormalize(p);
			PI = _Pijk->I;		PJ = _Pijk->J;		PK = _Pijk->K;
		}
		public void SetPIJK2(double i, double j, double k )
		{
			KD3	*d = _Pijk2;
			d->I = i;		d->J = j;		d->K = k;
			Module1.XYZnormalize(d);
			PI2 = _Pijk2->I;		PJ2 = _Pijk2->J;		PK2 = _Pijk2->K;
		}
		/// <summary>
		/// These predicates only compare the active ids. IsPlaOrCyl gates ZoomSec, RotSec and most
		/// of the NextStep modes.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsSection()
			{	return (_ActiveGenType == GenTypeId.GENSEC);	}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsContour()
			{	return (_ActiveGenType == GenTypeId.GENCNT);	}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsCnctLin()
			{	return (_ActiveGenType == GenTypeId.GENMDL);	}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsNoType()
			{	return (_ActiveSecType == SecTypeId.SECNON);	}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsPlaType()
			{	return (_ActiveSecType == SecTypeId.SECPLA);	}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsCylType()
			{	return (_ActiveSecType == SecTypeId.SECCYL);	}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsFaceType()
			{	return (_ActiveSecType == SecTypeId.SECFAC);	}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsPlaOrCyl()
			{	return (_ActiveSecType == SecTypeId.SECPLA || _ActiveSecType == SecTypeId.SECCYL);	}

		//	some functions
		private static SecTypeId ActiveSecType(GSysString s)
			{	return (SecTypeId)_ActiveSecTypes.GetPropA( s );	}
		/// <summary>
		/// Both lookups cast the GetPropA result from the tables built in InitStatic to the
		/// matching enum.
		/// </summary>
		private static GenTypeId ActiveGenType(GSysString s)
			{	return (GenTypeId)_ActiveGenTypes.GetPropA( s );	}

		private static void InitStatic()
		{
			// Each table is given a prefix and the enum's member names as its property list.
			_ActiveSecTypes = new GEnumProp();
			_ActiveSecTypes.Prefix = "SEC";
			_ActiveSecTypes.Props = Enum.GetNames( typeof( SecTypeId ) );
			_ActiveGenTypes = new GEnumProp();
			_ActiveGenTypes.Prefix = "GEN";
			_ActiveGenTypes.Props = Enum.GetNames( typeof( GenTypeId ) );
		}
		protected override void Dispose( [MarshalAs(UnmanagedType.U1)] bool a )
		{
			// Each try/finally disposes the base object even if _dispose or _endend throws.
			if (a)
				try {	_dispose();	} finally {	base.Dispose( true );	}
			else
				try {	_endend();	} finally {	base.Dispose( false );	}
		}

	}	// class GCadInterSecData
}	// namespace GCad
