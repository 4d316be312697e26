/*
 * Declares two settings classes. GCadGenSurfPntsData exposes surface point generation settings as
 * read-only views of _Active* fields, and maps names to ActiveGenTypes with a GEnumProp table
 * prefixed "SRF". GCadMockupModelData keeps its string settings in the base store under numeric
 * ids through GetGSVal and SetGSVal. It fills defaults in InitInst, and getCode packs the eight
 * face flags into one bit mask.
 */
using System;

using _GGUID = System.IntPtr;

namespace GCad
{
	public partial class GCadGenSurfPntsData : GCadGenSnglPtData
	{
		static GCadGenSurfPntsData()
		{
			InitStatic();
		}

		/// <summary>
		/// Runs InitInst after the base constructor and calls Dispose(true) if it throws, so a
		/// failed object is released before the exception leaves.
		/// </summary>
		public unsafe GCadGenSurfPntsData(DBs.KQName* n)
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

		public virtual ActiveGenTypes GenType => _ActiveGenType;

		public virtual bool ShowSafPla
			=> _ActiveShowSafPla;

		public virtual bool ShowAdjPla
			=> _ActiveShowAdjPla;

		public virtual bool ShowPts
			=> _ActiveShowPts;

		public virtual bool ShowLns
			=> _ActiveShowLns;

		public virtual bool Meander
			=> _ActiveMeander;

		public virtual bool CClockwise
			=> _ActiveCClockwise;

		public virtual int NbrOfLin => _ActiveNbrOfLin;

		public virtual int NbrOfPnts => _ActiveNbrOfPnts;

		public virtual double BtmDist => _ActiveBtmDist;

		public virtual double TopDist => _ActiveTopDist;

		public virtual bool ClpFrsLst
			=> _ActiveClpFrsLst;

		public virtual double TransStep => _ActiveTransStep;

		public virtual double AngleStep => _ActiveAngleStep;

		public virtual double DistClpSE => _ActiveDistClpSE;

		static ActiveGenTypes ActiveGenType(GSys.GSysString s)
		{
			return (ActiveGenTypes)_ActiveGenTypes.GetPropA(s);
		}

		/// <summary>
		/// The static constructor builds this once, and ActiveGenType depends on it.
		/// </summary>
		static void InitStatic()
		{
			_ActiveGenTypes = new GSys.GEnumProp();
			_ActiveGenTypes.Prefix = "SRF";
			_ActiveGenTypes.Props = Enum.GetNames(typeof(ActiveGenTypes));
		}
	}

}   /* GCad */

namespace GCad
{
	public partial class GCadMockupModelData : Apl.GKQDBUVS
	{
		#region Data Access

		/// <summary>
		/// InitInMemory runs before InitInst, whose property setters write through SetGSVal.
		/// </summary>
		public unsafe GCadMockupModelData(DBs.KQName* n)
			: base(n)
		{
			bool initialized = false;
			try
			{
				InitInMemory();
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

		public GSys.GSysString Task
		{
			// No field backs these properties; every get and set goes through the store under the
			// property's id.
			get { return (GSys.GSysString)GetGSVal(16676); }
			set { SetGSVal(16676, value); }
		}
		public GSys.GSysString GroupName
		{
			get { return (GSys.GSysString)GetGSVal(16932); }
			set { SetGSVal(16932, value); }
		}
		public GSys.GSysString GroupType
		{
			get { return (GSys.GSysString)GetGSVal(17188); }
			set { SetGSVal(17188, value); }
		}

		public GSys.GSysString FaceCyl
		{
			get { return (GSys.GSysString)GetGSVal(20772); }
			set { SetGSVal(20772, value); }
		}

		public GSys.GSysString FacePla
		{
			get { return (GSys.GSysString)GetGSVal(20516); }
			set { SetGSVal(20516, value); }
		}
		public GSys.GSysString FaceCon
		{
			get { return (GSys.GSysString)GetGSVal(21028); }
			set { SetGSVal(21028, value); }
		}
		public GSys.GSysString FaceTor
		{
			get { return (GSys.GSysString)GetGSVal(21540); }
			set { SetGSVal(21540, value); }
		}
		public GSys.GSysString FaceSph
		{
			get { return (GSys.GSysString)GetGSVal(21284); }
			set { SetGSVal(21284, value); }
		}

		public GSys.GSysString FaceSrf
		{
			get { return (GSys.GSysString)GetGSVal(20260); }
			set { SetGSVal(20260, value); }
		}

		public GSys.GSysString FaceGroup
		{
			get { return (GSys.GSysString)GetGSVal(20004); }
			set { SetGSVal(20004, value); }
		}
		public GSys.GSysString FaceSame
		{
			get { return (GSys.GSysString)GetGSVal(19748); }
			set { SetGSVal(19748, value); }
		}

		/// <summary>
		/// Clears the target first, then ORs in one bit for each face flag that answers yes,
		/// writing through an int view of the uint. With the InitInst defaults, FaceGroup and
		/// FaceSame are N and the six others Y, giving 4+8+16+32+64+128 = 252.
		/// </summary>
		public unsafe void getCode(uint* code)
		{
			*((int*)code) = 0;
			if (FaceGroup.IsYes())
				*((int*)code) |= 1;
			if (FaceSame.IsYes())
				*((int*)code) |= 2;
			if (FacePla.IsYes())
				*((int*)code) |= 4;
			if (FaceCyl.IsYes())
				*((int*)code) |= 8;
			if (FaceCon.IsYes())
				*((int*)code) |= 16;
			if (FaceSph.IsYes())
				*((int*)code) |= 32;
			if (FaceTor.IsYes())
				*((int*)code) |= 64;
			if (FaceSrf.IsYes())
				*((int*)code) |= 128;
		}
		#endregion

		#region Initialize

		/// <summary>
		/// Sets the defaults: task GRP, an empty group name, type Udf, FaceGroup and FaceSame N,
		/// and the six face kinds Y.
		/// </summary>
		void InitInst()
		{
			Task = new GSys.GSysString("GRP");
			GroupName = new GSys.GSysString();
			GroupType = new GSys.GSysString("Udf");

			FaceGroup = new GSys.GSysString("N");
			FaceSame = new GSys.GSysString("N");
			FacePla = new GSys.GSysString("Y");
			FaceCyl = new GSys.GSysString("Y");
			FaceCon = new GSys.GSysString("Y");
			FaceSph = new GSys.GSysString("Y");
			FaceTor = new GSys.GSysString("Y");
			FaceSrf = new GSys.GSysString("Y");
		}

		#endregion

		#region Internal Members

		/// <summary>
		/// Both branches forward the flag unchanged to the base class.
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
