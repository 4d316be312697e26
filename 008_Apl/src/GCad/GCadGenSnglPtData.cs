/*
 * Holds single-point probing settings over a native record: clip distance, probe size, point and
 * position types, boundary distance, retract offset and a measuring-sequence switch. Setters that
 * call SetRVal keep the record in step with the cached field. Setters that do not call it change
 * only memory. The static constructor builds the name tables for both enum types.
 */
using System;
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
	public partial class GCadGenSnglPtData : GKQDBUVS
	{
		static GCadGenSnglPtData() {
			InitStatic();
		}

		public unsafe GCadGenSnglPtData(KQName* n) : base(n) {
			try {
				InitInMemory();
				InitInst();
			} catch {
				base.Dispose(true);
				throw;
			}
		}

		public virtual double ClpPntsDist {
			get {
				return _ActiveClpPntsDist;
			}
			set {
				_ActiveClpPntsDist = value;
				SetRVal(25636, value);
			}
		}

		public virtual double Prbrad {
			get {
				// The cached and stored value is the diameter, so a set of 1.5 stores 3.0 and a
				// read returns 3.0 * 0.5 = 1.5.
				return _ActivePrbrad * 0.5;
			}
			set {
				double diameter = value * 2.0;
				_ActivePrbrad = diameter;
				SetRVal(25380, diameter);
			}
		}

		public virtual ActivePntTypes actPntTyp { get => _ActivePntType; set => _ActivePntType = value; }

		public virtual ActivePosTypes actPntPos { get => _ActivePosType; set => _ActivePosType = value; }

		public virtual bool NrmOrBnd => _NrmOrBnd;

		public virtual double ClpBndsDist {
			get {
				return _ClpBndsDist;
			}
			set {
				_ClpBndsDist = value;
			}
		}

		public virtual double OffsRtp {
			get {
				return _ActiveOffsRtp;
			}
			set {
				_ActiveOffsRtp = value;
				SetRVal(26660, value);
			}
		}

		public virtual bool HasRtp => _ActiveHasRtp;

		public virtual bool measSeqOn {
			get {
				return _measSeqOn;
			}
			set {
				_measSeqOn = value;
			}
		}

		public void SetNrmOrBnd(ActivePntTypes pt) {
			// LPTCLN selects true, LPTCLS and LPTCLC select false; any other type leaves the
			// previous value unchanged.
			switch (pt) {
			case ActivePntTypes.LPTCLN:
				_NrmOrBnd = true;
				break;
			case ActivePntTypes.LPTCLS:
			case ActivePntTypes.LPTCLC:
				_NrmOrBnd = false;
				break;
			}
		}

		public void SetPath() {
			// Each call flips the switch, so two calls restore the starting state.
			measSeqOn = !measSeqOn;
		}

		protected static ActivePntTypes ActivePntType(GSysString s) {
			return (ActivePntTypes)_ActivePntTypes.GetPropA(s);
		}

		protected static ActivePosTypes ActivePosType(GSysString s) {
			return (ActivePosTypes)_ActivePosTypes.GetPropA(s);
		}

		/// <summary>
		/// Both tables are filled from the enum names; only their prefixes differ.
		/// </summary>
		private static void InitStatic() {
			_ActivePntTypes = new GEnumProp();
			_ActivePntTypes.Prefix = "LPT";
			_ActivePntTypes.Props = Enum.GetNames(typeof(ActivePntTypes));
			_ActivePosTypes = new GEnumProp();
			_ActivePosTypes.Prefix = "LPS";
			_ActivePosTypes.Props = Enum.GetNames(typeof(ActivePosTypes));
		}
	}
}
