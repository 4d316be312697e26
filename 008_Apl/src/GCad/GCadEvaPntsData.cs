/*
 * Holds evaluation settings on top of a native record: tolerances, frequency, warning percentage,
 * display switches, level string and colour table. Most properties read a cached _Active field.
 * Some setters also write the value to the record through SetRVal; the rest only change the cache.
 * UpdateColorTable builds the colour-table limits from the cached tolerances and warning
 * percentage. RefreshDevFromAct and RefreshDone set and clear a flag that IsToRefresh reports. The
 * static constructor prepares the text-flag name table before any instance exists.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Apl;
using DBs;
using GCad;
using GSys;
using Microsoft.VisualBasic;
using CyveRio;
using OCAS;
using static GCad.Cad.DbConstants;

namespace GCad
{
	public partial class GCadEvaPntsData : GKQDBUVS
	{
		static GCadEvaPntsData() {
			InitStatic();
		}

		public unsafe GCadEvaPntsData(KQName* n) : base(n) {
			try {
				// Runs after the base constructor has built the native object. A failure in either
				// step disposes the base and rethrows, so no half-built wrapper remains.
				InitInMemory();
				InitInst();
			} catch {
				base.Dispose(true);
				throw;
			}
		}

		/// <summary>
		/// True from a RefreshDevFromAct call until the next RefreshDone call.
		/// </summary>
		public bool IsToRefresh() {
			return _refreshDevAct;
		}

		public virtual double oTol {
			get {
				return _ActiveoTol;
			}
			set {
				_ActiveoTol = value;
				SetRVal(24868, value);
			}
		}

		public virtual double uTol {
			get {
				return _ActiveuTol;
			}
			set {
				_ActiveuTol = value;
				SetRVal(25124, value);
			}
		}

		public virtual int freq {
			get {
				return _ActiveFreq;
			}
			set {
				_ActiveFreq = value;
				SetRVal(26148, value);
			}
		}

		/// <summary>
		/// Unlike oTol, uTol and freq, these properties change only the cached field and write
		/// nothing to the record.
		/// </summary>
		public virtual int magni { get => _ActiveMagni; set => _ActiveMagni = value; }

		public virtual int warn { get => _ActiveWarn; set => _ActiveWarn = value; }

		public virtual bool SPK { get => _ActiveSPK; set => _ActiveSPK = value; }

		public virtual bool SPC { get => _ActiveSPC; set => _ActiveSPC = value; }

		public virtual bool WCT { get => _ActiveWCT; set => _ActiveWCT = value; }

		public virtual bool ASF { get => _ActiveASF; set => _ActiveASF = value; }

		/// <summary>
		/// Read-only here; nothing in this class assigns it.
		/// </summary>
		public virtual bool MSH => _ActiveMSH;

		public virtual bool LVL { get => _ActiveLVL; set => _ActiveLVL = value; }

		public virtual bool LevBlack { get => _ActiveLVB; set => _ActiveLVB = value; }

		public virtual GSysString LevStr {
			get {
				return _DevGString;
			}
			set {
				// Stores its own new GSysString built from the value, then recomputes the level
				// values from it.
				_DevGString = new GSysString(value);
				setLevVals();
			}
		}

		public virtual unsafe KVec* LevVals { get => _DevLevels; set => _DevLevels = value; }

		public void ResetLevVals() {
			// Levels are reloaded from the colour table only when the level string is empty; a
			// non-empty string leaves them as they are.
			if (_DevGString.LenIs0()) {
				getLevValsFromClrTbl();
			}
		}

		public unsafe void getLevValsFromClrTbl() {
			// The level vector is emptied first, so it stays empty when there is no colour table.
			Module1.VecClear((bk*)((byte*)_DevLevels + 4));
			KOCColorTable* devColorTbl = _DevColorTbl;
			if (devColorTbl != null) {
				Module1.ColorTableGetLevels(devColorTbl, _DevLevels);
			}
		}

		public virtual ActiveTextFlags TxtFlag {
			get {
				return _ActiveTextFlag;
			}
			set {
				_ActiveTextFlag = value;
			}
		}

		public void SetTxtFlag(int f) {
			TxtFlag = (ActiveTextFlags)f;
		}

		public virtual bool cnctSpik => SPC;

		/// <summary>
		/// True only when both SPK and SPC are false.
		/// </summary>
		public virtual bool noDev => !(SPK || SPC);

		public virtual bool noCLP {
			get {
				return _noCLP;
			}
			set {
				_noCLP = value;
			}
		}

		/// <summary>
		/// The getter builds a managed string from the native name buffer; the setter hands the
		/// value to SetClrNam.
		/// </summary>
		public virtual unsafe string ClrNam { get => new string((sbyte*)(void*)_DevColorXml->NameA); set => SetClrNam(value); }

		public virtual unsafe KOCColorTable* ColorTbl => _DevColorTbl;

		public unsafe void UpdateColorTable() {
			// The error band limit is always set to 0.
			Module1.ColorTableSetLimit(ColorTbl, (uint)ColorMap.ERR, 0.0);
			double limit = default(double);
			limit = _ActiveoTol;
			Module1.ColorTableSetLimit(ColorTbl, (uint)ColorMap.OTol, limit);
			double outL = default(double);
			outL = _ActiveuTol;
			Module1.ColorTableSetLimit(ColorTbl, (uint)ColorMap.UTol, outL);
			// Warning limits are a percentage of each tolerance: with warn 80 and oTol 0.5, the
			// OWarn limit is 80 * 0.5 / 100 = 0.4.
			limit = (double)_ActiveWarn * _ActiveoTol / 100.0;
			Module1.ColorTableSetLimit(ColorTbl, (uint)ColorMap.OWarn, limit);
			limit = (double)_ActiveWarn * _ActiveuTol / 100.0;
			Module1.ColorTableSetLimit(ColorTbl, (uint)ColorMap.UWarn, limit);
			Module1.bhmb(ColorTbl);
			Module1.bhmc(ColorTbl);
		}

		public virtual string ClrTblImg => _ClrTblImg;

		public void RefreshDevFromAct() {
			_refreshDevAct = true;
		}

		public void RefreshDone() {
			_refreshDevAct = false;
		}

		public bool CanMove() {
			// Always false for this settings object.
			return false;
		}

		private static ActiveTextFlags ActiveTextFlag(GSysString s) {
			int i = (int)_ActiveTextFlags.GetPropA(s);
			// A non-negative index selects an entry from the enum's values array in declaration
			// order; a negative result is cast straight to the enum.
			return i >= 0 ? (ActiveTextFlags)Enum.GetValues(typeof(ActiveTextFlags)).GetValue(i) : (ActiveTextFlags)i;
		}

		private static void InitStatic() {
			_ActiveTextFlags = new GEnumProp();
			_ActiveTextFlags.Prefix = "LTF";
			_ActiveTextFlags.Props = Enum.GetNames(typeof(ActiveTextFlags));
		}

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool a) {
			if (a) {
				try {
					// The finally block runs base.Dispose(true) even if biqu throws. A false
					// argument skips biqu and goes straight to the base.
					biqu();
					return;
				} finally {
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}
	}
}
