/*
 * Exposes selection settings held in _Active* fields as read-only properties, and maps names to
 * ActiveSelTypes through one GEnumProp table that the static constructor builds once. The instance
 * constructor runs InitInMemory and then InitInst, and calls Dispose(true) if either throws.
 */
using System;

using _GGUID = System.IntPtr;

namespace GCad
{
	public partial class GCadSelectPntsData : Apl.GKQDBUVS
	{
		static GCadSelectPntsData()
		{
			InitStatic();
		}

		public unsafe GCadSelectPntsData(DBs.KQName* n)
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

		public virtual string EleName
			=> _ActiveElenam;
		public virtual string CpyName
			=> _ActiveCpyElenam;

		public virtual bool Apnd
			=> _ActiveApnd;

		public virtual ActiveSelTypes SelType => _ActiveSelType;

		public virtual string FbzVal
			=> _ActiveFbzVal;

		public virtual int Fbz => _ActiveFbz;

		static ActiveSelTypes ActiveSelType(GSys.GSysString s)
		{
			// Relies on InitStatic having filled the table; the GetPropA result is cast straight
			// to the enum.
			return (ActiveSelTypes)_ActiveSelTypes.GetPropA(s);
		}

		static void InitStatic()
		{
			_ActiveSelTypes = new GSys.GEnumProp();
			_ActiveSelTypes.Prefix = "SEL";
			_ActiveSelTypes.Props = Enum.GetNames(typeof(ActiveSelTypes));
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				base.Dispose(true);
			else
				base.Dispose(false);
		}

	}
}   /* GCad */
