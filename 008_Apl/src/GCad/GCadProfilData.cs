/*
 * Holds profile display settings over a native record: material, colours, transparencies, image
 * scale and property type. Colours are stored as names and converted through the colour table from
 * Module1.GetClrs in both directions. Transparency setters clamp to 0..100 and ImageScale to
 * 0.1..10; each writes the clamped value to the record and the cache. Material is exchanged
 * between its stored name and a numeric code by GetMaterial and SetMaterial. For codes 0 to 19 the
 * two methods map the same pairs, so a set followed by a get returns the same code.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Apl;
using DBs;
using GCad;
using GSys;
using Microsoft.VisualBasic;
using CyveRio;

namespace GCad
{
	public partial class GCadProfilData : GKQDBUVS
	{
		static GCadProfilData() {
			InitStatic();
		}

		public unsafe GCadProfilData(KQName* n) : base(n) {
			try {
				InitInMemory();
				InitInst();
			} catch {
				base.Dispose(true);
				throw;
			}
		}

		private void ReleaseManaged() {
		}

		public int GetMaterial() {
			// An unmatched name also yields 7, the same code as SILVER. The names must match
			// exactly.
			int result = 7;
			// This reads the cached _material, which Material's setter updates, not the stored
			// value that Material's getter returns.
			if (_material.Value == "SILVER") {
				result = 7;
			} else if (_material.Value == "BRASS") {
				result = 0;
			} else if (_material.Value == "BRONZE") {
				result = 1;
			} else if (_material.Value == "COPPER") {
				result = 2;
			} else if (_material.Value == "GOLD") {
				result = 3;
			} else if (_material.Value == "PEWTER") {
				result = 4;
			} else if (_material.Value == "PLASTER") {
				result = 5;
			} else if (_material.Value == "PLASTIC") {
				result = 6;
			} else if (_material.Value == "SHINY_PLASTIC") {
				result = 10;
			} else if (_material.Value == "STEEL") {
				result = 8;
			} else if (_material.Value == "STONE") {
				result = 9;
			} else if (_material.Value == "SATIN") {
				result = 11;
			} else if (_material.Value == "METALIZED") {
				result = 12;
			} else if (_material.Value == "CHROME") {
				result = 14;
			} else if (_material.Value == "ALUMINIUM") {
				result = 15;
			} else if (_material.Value == "NEON_PHC") {
				result = 17;
			} else if (_material.Value == "NEON_GNC") {
				result = 13;
			} else if (_material.Value == "JADE") {
				result = 18;
			} else if (_material.Value == "OBSIDIAN") {
				result = 16;
			} else if (_material.Value == "DEFAULT") {
				result = 19;
			}
			return result;
		}

		public void SetMaterial(int mat) {
			// A code outside 0 to 19 matches no case and leaves the material unchanged.
			switch (mat) {
			case 0:
				Material = new GSysString("BRASS");
				break;
			case 1:
				Material = new GSysString("BRONZE");
				break;
			case 2:
				Material = new GSysString("COPPER");
				break;
			case 3:
				Material = new GSysString("GOLD");
				break;
			case 4:
				Material = new GSysString("PEWTER");
				break;
			case 5:
				Material = new GSysString("PLASTER");
				break;
			case 6:
				Material = new GSysString("PLASTIC");
				break;
			case 7:
				Material = new GSysString("SILVER");
				break;
			case 8:
				Material = new GSysString("STEEL");
				break;
			case 9:
				Material = new GSysString("STONE");
				break;
			case 10:
				Material = new GSysString("SHINY_PLASTIC");
				break;
			case 11:
				Material = new GSysString("SATIN");
				break;
			case 12:
				Material = new GSysString("METALIZED");
				break;
			case 13:
				Material = new GSysString("NEON_GNC");
				break;
			case 14:
				Material = new GSysString("CHROME");
				break;
			case 15:
				Material = new GSysString("ALUMINIUM");
				break;
			case 16:
				Material = new GSysString("OBSIDIAN");
				break;
			case 17:
				Material = new GSysString("NEON_PHC");
				break;
			case 18:
				Material = new GSysString("JADE");
				break;
			case 19:
				Material = new GSysString("DEFAULT");
				break;
			}
		}

		public virtual ActivePropTypes PropType { get => _ActivePropType; set => _ActivePropType = value; }

		/// <summary>
		/// Read-only; no setter in this class changes it.
		/// </summary>
		public virtual ActivePropTypes ProfilType => _ActiveProfType;

		public virtual Color BackColor {
			get {
				// The getter looks up the stored colour name each time; the setter stores the name
				// from GetColorName for the chosen colour.
				return Module1.GetClrs().GetColor(_backColor);
			}
			set {
				GSysString gSysString = Module1.GetClrs().GetColorName(value);
				_backColor = gSysString;
				SetGSVal(16676, gSysString);
			}
		}

		public virtual Color BackColorPlot {
			get {
				return Module1.GetClrs().GetColor(_backColorPlot);
			}
			set {
				_backColorPlot = Module1.GetClrs().GetColorName(value);
				SetGSVal(18980, _backColorPlot);
			}
		}

		public virtual Color SelectionColor {
			get {
				return Module1.GetClrs().GetColor(_selColor);
			}
			set {
				GSysString gSysString = Module1.GetClrs().GetColorName(value);
				_selColor = gSysString;
				SetGSVal(16932, gSysString);
			}
		}

		public virtual Color HilightColor {
			get {
				return Module1.GetClrs().GetColor(_hiColor);
			}
			set {
				GSysString gSysString = Module1.GetClrs().GetColorName(value);
				_hiColor = gSysString;
				SetGSVal(17188, gSysString);
			}
		}

		public virtual Color PartColor {
			get {
				return Module1.GetClrs().GetColor(_partColor);
			}
			set {
				GSysString gSysString = Module1.GetClrs().GetColorName(value);
				_partColor = gSysString;
				SetGSVal(17956, gSysString);
			}
		}

		public virtual Color GroupColor {
			get {
				return Module1.GetClrs().GetColor(_groupColor);
			}
			set {
				GSysString gSysString = Module1.GetClrs().GetColorName(value);
				_groupColor = gSysString;
				SetGSVal(18212, gSysString);
			}
		}

		public virtual Color RemainColor {
			get {
				return Module1.GetClrs().GetColor(_remainColor);
			}
			set {
				GSysString gSysString = Module1.GetClrs().GetColorName(value);
				_remainColor = gSysString;
				SetGSVal(18468, gSysString);
			}
		}

		public virtual double PartTrnsp {
			get {
				return _partTransp;
			}
			set {
				// Values below 0 become 0 and values above 100 become 100: -5 gives 0, 150 gives
				// 100, 42 stays 42. NaN fails both comparisons and becomes 0.
				double clamped = (value > 0.0) ? ((value < 100.0) ? value : 100.0) : 0.0;
				SetRVal(24868, clamped);
				_partTransp = clamped;
			}
		}

		public virtual double GroupTrnsp {
			get {
				return _groupTransp;
			}
			set {
				double clamped = (value > 0.0) ? ((value < 100.0) ? value : 100.0) : 0.0;
				SetRVal(25124, clamped);
				_groupTransp = clamped;
			}
		}

		public virtual double RemainTrnsp {
			get {
				return _remainTransp;
			}
			set {
				double clamped = (value > 0.0) ? ((value < 100.0) ? value : 100.0) : 0.0;
				SetRVal(25380, clamped);
				_remainTransp = clamped;
			}
		}

		public virtual double ImageScale {
			get {
				return _imageScale;
			}
			set {
				// 0.05 becomes 0.1 and 25 becomes 10; NaN becomes 0.1.
				double clamped = (value > 0.1) ? ((value < 10.0) ? value : 10.0) : 0.1;
				SetRVal(25892, clamped);
				_imageScale = clamped;
			}
		}

		public virtual GSysString Material {
			get {
				// Reads the record directly, so the result can differ from the _material cache
				// that GetMaterial uses.
				return GetGSVal(17444);
			}
			set {
				_material = value;
				SetGSVal(17444, value);
			}
		}

		public virtual GSysString ProfilName {
			get {
				// Each read also refreshes the _profilName cache.
				GSysString gSVal = GetGSVal(20004);
				_profilName = gSVal;
				return gSVal;
			}
		}

		private static ActivePropTypes ActivePropType(GSysString s) {
			// The GetPropA result is cast directly to the enum.
			return (ActivePropTypes)_ActivePropTypes.GetPropA(s);
		}

		private static void InitStatic() {
			_ActivePropTypes = new GEnumProp();
			_ActivePropTypes.Prefix = "PRP";
			_ActivePropTypes.Props = Enum.GetNames(typeof(ActivePropTypes));
		}

		/// <summary>
		/// Only base cleanup is done: the finally block always calls base.Dispose(true), and a
		/// false argument goes straight to base.Dispose(false).
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool a) {
			if (a) {
				try {
					return;
				} finally {
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}
	}
}
