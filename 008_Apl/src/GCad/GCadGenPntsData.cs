/*
 * Extends the single-point settings with point-generation parameters: angle, density, maximum
 * turn, centre, start and end coordinates, clip spacing, size, generation type and scan values.
 * Coordinate and clip-distance setters update the cached field and also write to the record
 * through SetRVal. Properties without a setter only expose the cached field. PoWSelectMode and
 * PoWScanStopType keep no cache and read or write the stored string on every access.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Apl;
using DBs;
using GCad;
using GSys;
using Microsoft.VisualBasic;
using CyveRio;

namespace GCad
{
	public partial class GCadGenPntsData : GCadGenSnglPtData
	{
		static GCadGenPntsData() {
			InitStatic();
		}

		/// <summary>
		/// InitInMemory is not called again here, because the base constructor already calls it
		/// before its own InitInst.
		/// </summary>
		public unsafe GCadGenPntsData(KQName* n) : base(n) {
			try {
				InitInst();
			} catch {
				base.Dispose(true);
				throw;
			}
		}

		public virtual double Angle => _ActiveAngle;

		/// <summary>
		/// Dense, MxTurn, Size and GenType change only the cached field and write nothing to the
		/// record.
		/// </summary>
		public virtual double Dense {
			get {
				return _ActiveDense;
			}
			set {
				_ActiveDense = value;
			}
		}

		public virtual double MxTurn {
			get {
				return _ActiveMxTurn;
			}
			set {
				_ActiveMxTurn = value;
			}
		}

		public virtual double CenterPX {
			get {
				return _ActiveCenterPX;
			}
			set {
				_ActiveCenterPX = value;
				SetRVal(26916, value);
			}
		}

		public virtual double CenterPY {
			get {
				return _ActiveCenterPY;
			}
			set {
				_ActiveCenterPY = value;
				SetRVal(27172, value);
			}
		}

		public virtual double CenterPZ {
			get {
				return _ActiveCenterPZ;
			}
			set {
				_ActiveCenterPZ = value;
				SetRVal(27428, value);
			}
		}

		public virtual double StartPX {
			get {
				return _ActiveStartPX;
			}
			set {
				_ActiveStartPX = value;
				SetRVal(28452, value);
			}
		}

		public virtual double StartPY {
			get {
				return _ActiveStartPY;
			}
			set {
				_ActiveStartPY = value;
				SetRVal(28708, value);
			}
		}

		public virtual double StartPZ {
			get {
				return _ActiveStartPZ;
			}
			set {
				_ActiveStartPZ = value;
				SetRVal(28964, value);
			}
		}

		public virtual double EndPX {
			get {
				return _ActiveEndPX;
			}
			set {
				_ActiveEndPX = value;
				SetRVal(29220, value);
			}
		}

		public virtual double EndPY {
			get {
				return _ActiveEndPY;
			}
			set {
				_ActiveEndPY = value;
				SetRVal(29476, value);
			}
		}

		public virtual double EndPZ {
			get {
				return _ActiveEndPZ;
			}
			set {
				_ActiveEndPZ = value;
				SetRVal(29732, value);
			}
		}

		/// <summary>
		/// Only the getter is overridden, so assignments still run the base setter.
		/// </summary>
		public override double ClpPntsDist => _ActiveClpPntsDist;

		public virtual int ClpPntsNbr => _ActiveClpPntsNbr;

		public virtual int Size {
			get {
				return _ActiveSize;
			}
			set {
				_ActiveSize = value;
			}
		}

		public virtual double DistClpSE {
			get {
				return _ActiveDistClpSE;
			}
			set {
				_ActiveDistClpSE = value;
				SetRVal(25892, value);
			}
		}

		public virtual bool GenImmediately => _ActiveGenImmediately;

		public virtual ActiveGenTypes GenType {
			get {
				return _ActiveGenType;
			}
			set {
				_ActiveGenType = value;
			}
		}

		public GSysString PoWSelectMode {
			// Nothing is cached, so a read after SetGSVal returns whatever the record now holds.
			get {
				return GetGSVal(17700);
			}
			set {
				SetGSVal(17700, value);
			}
		}

		public GSysString PoWScanStopType {
			get {
				return GetGSVal(21284);
			}
			set {
				SetGSVal(21284, value);
			}
		}

		public virtual double ScanSpeed => _ActiveScaSpeed;

		public virtual double ScanDensity => _ActiveScaDens;

		public virtual int ScanPer => _ActiveScaPer;

		private static ActiveGenTypes ActiveGenType(GSysString s) {
			// The GetPropA result is cast directly to the enum, without mapping it through the
			// enum's values array.
			return (ActiveGenTypes)_ActiveGenTypes.GetPropA(s);
		}

		private static void InitStatic() {
			_ActiveGenTypes = new GEnumProp();
			_ActiveGenTypes.Prefix = "LGT";
			_ActiveGenTypes.Props = Enum.GetNames(typeof(ActiveGenTypes));
		}
	}
}
