/*
 * Holds sheet-metal point generation settings. Most values are read-only views of _Active* fields.
 * The six start and end point coordinates also have setters that update the field and write the
 * value through SetRVal under a fixed id. The static constructor builds three GEnumProp tables
 * once, all with the prefix "SMT", to map names to the sort, generation and sheet-metal enum
 * types.
 */
using System;
using System.Runtime.Serialization.Formatters;

using _GGUID = System.IntPtr;


namespace GCad
{
	// sheetmetal
	// ----------
	public partial class GCadShtMtlPntsData : GCadGenSnglPtData
	{
		static GCadShtMtlPntsData()
		{
			InitStatic();
		}

		/// <summary>
		/// Only InitInst runs after the base constructor; if it throws, Dispose(true) releases the
		/// partly built object before the exception leaves.
		/// </summary>
		public unsafe GCadShtMtlPntsData(DBs.KQName* n)
			: base(n)
		{
			bool initialized = false;
			try
			{
				InitInst();
				initialized = true;
			}
			finally
			{
				if (!initialized)
				{
					Dispose(true);
				}
			}
		}

		public virtual bool ShowSafPla
			=> _ActiveShowSafPla;

		public virtual bool ClpFrsLst
			=> _ActiveClpFrsLst;

		public virtual bool FindRP
			=> _ActiveFindRP;

		public virtual int NbrOfRP => _ActiveNbrOfRP;

		public virtual double CntDist => _ActiveCntDist;

		public virtual double CntDist2 => _ActiveCntDist2;

		public virtual double RefDist => _ActiveRefDist;

		public virtual double RefDist2 => _ActiveRefDist2;

		public GSys.GSysString NamSrfPnts
			=> _ActiveNamSrfPnt;

		public GSys.GSysString NamSrfList
			=> _ActiveNamSrfLst;

		public GSys.GSysString NamCntPnts
			=> _ActiveNamCntPnt;

		public GSys.GSysString NamCntList
			=> _ActiveNamCntLst;

		public GSys.GSysString NamRefPnts
			=> _ActiveNamRefPnt;

		public GSys.GSysString NamRefList
			=> _ActiveNamRefLst;

		public GSys.GSysString NamRPSPnts
			=> _ActiveNamRPSPnt;

		public GSys.GSysString NamELEPnts
			=> _ActiveNamELEPnt;

		public virtual bool DelRef
			=> _ActiveDelRef;

		public virtual bool DelCnt
			=> _ActiveDelCnt;

		public virtual bool DelSrf
			=> _ActiveDelSrf;

		public virtual ActiveSortTypes SortCnt => _ActiveSortCnt;

		public virtual ActiveSortTypes SortSrf => _ActiveSortSrf;

		public virtual ActiveGenTypes GenType => _ActiveGenType;

		public virtual ActiveGenTypes GenType2 => _ActiveGenType2;

		public virtual ActiveSMtTypes SMtType => _ActiveSMtType;

		public virtual int Size => _ActiveSize;

		public virtual int PFmt => _ActivePFmt;

		public virtual double Dense => _ActiveDense;

		public virtual double MxTurn => _ActiveMxTurn;

		public virtual double StartPX
		{
			get { return _ActiveStartPX; }
			// The field and the stored value are set together, so later reads through StartPX
			// match what SetRVal wrote. The ids of the six coordinates rise by 256 each, from
			// 28964 here up to 30244 for EndPZ.
			set { _ActiveStartPX = value; SetRVal(28964, value); }
		}

		public virtual double StartPY
		{
			get { return _ActiveStartPY; }
			set { _ActiveStartPY = value; SetRVal(29220, value); }
		}
		public virtual double StartPZ
		{
			get { return _ActiveStartPZ; }
			set { _ActiveStartPZ = value; SetRVal(29476, value); }
		}
		public virtual double EndPX
		{
			get { return _ActiveEndPX; }
			set { _ActiveEndPX = value; SetRVal(29732, value); }
		}

		public virtual double EndPY
		{
			get { return _ActiveEndPY; }
			set { _ActiveEndPY = value; SetRVal(29988, value); }
		}
		public virtual double EndPZ
		{
			get { return _ActiveEndPZ; }
			set { _ActiveEndPZ = value; SetRVal(30244, value); }
		}

		public virtual double RbgDist => _ActiveRbgDist;

		public virtual bool CreEvaRp => _ActiveCreEvaRp;

		public virtual bool CreEvaUp => _ActiveCreEvaUp;

		/// <summary>
		/// Looks the name up in the table InitStatic built and casts the GetPropA result to the
		/// enum; the two methods below do the same for their own tables.
		/// </summary>
		static ActiveSortTypes ActiveSortType(GSys.GSysString s)
		{
			return (ActiveSortTypes)_ActiveSortTypes.GetPropA(s);
		}
		static ActiveGenTypes ActiveGenType(GSys.GSysString s)
		{
			return (ActiveGenTypes)_ActiveGenTypes.GetPropA(s);
		}
		static ActiveSMtTypes ActiveSMtType(GSys.GSysString s)
		{
			return (ActiveSMtTypes)_ActiveSMtTypes.GetPropA(s);
		}

		static void InitStatic()
		{
			// Props takes Enum.GetNames, which lists the names in order of their underlying
			// values.
			_ActiveSMtTypes = new GSys.GEnumProp();
			_ActiveSMtTypes.Prefix = "SMT";
			_ActiveSMtTypes.Props = Enum.GetNames(typeof(ActiveSMtTypes));
			_ActiveSortTypes = new GSys.GEnumProp();
			_ActiveSortTypes.Prefix = "SMT";
			_ActiveSortTypes.Props = Enum.GetNames(typeof(ActiveSortTypes));
			_ActiveGenTypes = new GSys.GEnumProp();
			_ActiveGenTypes.Prefix = "SMT";
			_ActiveGenTypes.Props = Enum.GetNames(typeof(ActiveGenTypes));
		}

		#region Internal Members

		/// <summary>
		/// Both branches pass the flag on unchanged, so the base class does all the releasing.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				base.Dispose(true);
			else
				base.Dispose(false);
		}
		#endregion
	}
}   /* GCad */
