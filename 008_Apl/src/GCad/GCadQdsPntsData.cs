/*
 * Holds display settings for points and for a coordinate-axis trihedron: lengths, widths, text
 * size, colors and two flags. Each value is cached in a field and, apart from the flags, also
 * written to a base-object slot, with numbers through SetRVal and color names through SetGSVal.
 * Colors are kept as names and converted to and from Color through Module1's color getter on every
 * access. The point length and the axis size are read scaled by a decade factor, which SetPntLen
 * and SetCSYLen move between 1 and 3 while rescaling the stored value.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using GSys;
using DBs;
using Apl;
using GCad;

namespace GCad
{
	public partial class GCadQdsPntsData : GKQDBUVS
	{
		public unsafe GCadQdsPntsData(KQName *n) : base( n )
		{
			bool goNextStep = false;
			try {
				// If either init call throws, the base object is disposed, as in the other data
				// classes.
				InitInMemory();
				InitInst();
				goNextStep = true;
			} finally {
				if (! goNextStep)
					base.Dispose(true);
			}
		}
		void _dispose()
		{
		}

		public virtual double qdsPntLen
		{
			get
			{
				double retVal;

				// Factor 3 multiplies the stored value by 100, factor 2 by 10, and any other
				// factor by 1. Example: stored 2.5 with factor 3 reads as 250. The setter stores
				// the value unscaled.
				switch (_deciFacP)
				{
					case 3:
						retVal = _QdsPntLen * 100;
						break;
					case 2:
						retVal = _QdsPntLen * 10;
						break;
					default:
						retVal = _QdsPntLen;
						break;
				}

				return retVal;
			}
			set
			{
				_QdsPntLen = value;
				SetRVal(24868, value);
			}
		}	// qdsPntLen
		public virtual double qdsPntWdt
		{
			get
			{
				return _QdsPntWdt;
			}
			set
			{
				_QdsPntWdt = value;
				SetRVal(25124, value);
			}
		}	// qdsPntWdt
		public virtual double qdsTxtSze
		{
			get
			{
				return _QdsTxtSze;
			}
			set
			{
				_QdsTxtSze = value;
				SetRVal(26148, value);
			}
		}	// qdsTxtSze
		public virtual uint qdsPntArr
		{
			get
			{
				return _QdsPntArr;
			}
			set
			{
				_QdsPntArr = value;
				// The uint is stored in the slot as a double.
				SetRVal(25380, (double)value);
			}
		}	// qdsPntArr
		public virtual Color qdsPntColor
		{
			get
			{
				// The color is kept as a name, and this getter looks up the Color on every read.
				return Module1.GetColorGetter().GetColor( _QdsPntColor );
			}
			set
			{
				// The Color is turned into a name, which is cached and written to the string slot.
				GSysString colName = Module1.GetColorGetter().GetColorName( value );
				_QdsPntColor = colName;
				SetGSVal(16676, colName);
			}
		}
		public virtual Color tmpPntColor
		{
			get
			{
				return Module1.GetColorGetter().GetColor( _TmpPntColor );
			}
			set
			{
				GSysString colName = Module1.GetColorGetter().GetColorName( value );
				_TmpPntColor = colName;
				SetGSVal(16932, colName);
			}
		}

		//	Koordinatensystem
		public virtual Color	CsyXColor
		{
			get	{ return Module1.GetColorGetter().GetColor( _CsyXColor ); }
			set
			{
				GSysString colName = Module1.GetColorGetter().GetColorName( value );
				_CsyXColor = colName;
				SetGSVal(17700,colName);
			}
		}
		public virtual Color	CsyYColor
		{
			get	{ return Module1.GetColorGetter().GetColor( _CsyYColor ); }
			set
			{
				GSysString colName = Module1.GetColorGetter().GetColorName( value );
				_CsyYColor = colName;
				SetGSVal(17956, colName);
			}
		}
		public virtual Color	CsyZColor
		{
			get	{ return Module1.GetColorGetter().GetColor( _CsyZColor ); }
			set
			{
				GSysString colName = Module1.GetColorGetter().GetColorName( value );
				_CsyZColor = colName;
				SetGSVal(18212, colName);
			}
		}
		public virtual double	CsyAxiSize
		{
			get
			{
				double retVal;

				switch (_deciFacC)
				{
					case 3:
						retVal = _TrihedronSize * 100;
						break;
					case 2:
						retVal = _TrihedronSize * 10;
						break;
					default:
						retVal = _TrihedronSize;
						break;
				}

				return retVal;
			}
			// The setter stores the raw size, while the getter applies _deciFacC.
			set { _TrihedronSize = value;	SetRVal(25892, value); }
		}
		public virtual bool CsyFitUse
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return _CsyFitUse; }
			// These flags live only in fields and are not written to any slot.
			set { _CsyFitUse = value; }
		}
		public virtual bool CsyTxtUse
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return _CsyTxtUse; }
			set { _CsyTxtUse = value; }
		}
		public virtual Color PrsLinColor
		{
			get
			{
				return Module1.GetColorGetter().GetColor( _PrsLinColor );
			}
			set
			{
				GSysString colName = Module1.GetColorGetter().GetColorName( value );
				_PrsLinColor = colName;
				SetGSVal(18468, colName);
			}
		}
		public virtual	double	PrsLinWdt
		{
			get	{ return _PrsLinWdt; }
			set { _PrsLinWdt = value;	SetRVal(26660, value); }
		}

		//	System functions
		public void SetPntLen( [MarshalAs(UnmanagedType.U1)] bool incr )
		{
			// Increasing moves the factor up (1→2, 2→3) and divides the stored length by 10, with
			// a floor of 1.0. Decreasing moves it down (3→2, 2→1) and multiplies by 10, capped at
			// 100.0. At either end nothing changes. Example: stored 40 at factor 1 becomes 4 at
			// factor 2, so the getter still reads 40. Stored 5 at factor 2 is clamped to 1.0 at
			// factor 3 and reads as 100.
			double l = _QdsPntLen;

			if (incr) {
				switch (_deciFacP) {
					case 1:
					case 2:
						_deciFacP++;
						l = l / 10.0;
						qdsPntLen = (1.0 > l ? 1.0 : l );
						break;
				}
			} else {
				switch (_deciFacP) {
					case 2:
					case 3:
						_deciFacP--;
						l = l * 10.0;
						qdsPntLen = (100.0 < l ? 100.0 : l);
						break;
				}
			}
		}
		public void SetCSYLen( [MarshalAs(UnmanagedType.U1)] bool incr )
		{
		    // Uses the same stepping and clamping as SetPntLen, applied to _TrihedronSize with
		    // _deciFacC.
		    double l = _TrihedronSize;

			if (incr) {
				switch (_deciFacC) {
					case 1:
					case 2:
						_deciFacC++;
						l = l / 10.0;
						CsyAxiSize = (1.0 > l ? 1.0 : l);
						break;
				}
			} else {
				switch (_deciFacC) {
					case 2:
					case 3:
						_deciFacC--;
						l = l * 10.0;
						CsyAxiSize = (100.0 < l ? 100.0 : l);
						break;
				}
			}
		}
		protected override void Dispose( [MarshalAs(UnmanagedType.U1)] bool a )
		{
			// Forwards the flag to the base, because this class has no state of its own to
			// release.
			if (a)
				base.Dispose( true );
			else
				base.Dispose( false );
		}

   	}	// class GCadQdsPntsData
}	// namespace GCad
