using DBs;

namespace Apl
{
	// The native records the table objects wrap, the shared ParseNumOnly switch of each type, and the
	// release of the record on Dispose (the obfuscated helpers the Dispose methods call).

	public partial class GKQEva
	{
		private unsafe KQDBEva* _eva;
		private static bool _ParseNumOnly;
		private unsafe void binq() { if (_eva != null) { Module1.delete(_eva); _eva = null; } }
		/// <summary>The record is the descriptor data; its real fields are the ones the kernel lists for it.</summary>
		public override unsafe KADscData* DscData { get { return _eva != null ? (KADscData*)&_eva->Nbase : null; } }
		public override unsafe uint NumOfReal() { return Module1.DscCount(DscData, FldType.RVal); }
		public override unsafe int GetNthRDsc(uint n) { return Module1.NthDsc(DscData, FldType.RVal, n); }
	}

	public partial class GKQNPt
	{
		private unsafe KQDBNPt* _npt;
		private static bool _ParseNumOnly;
		private unsafe void biob() { if (_npt != null) { Module1.delete(_npt); _npt = null; } }
		/// <summary>The record is the descriptor data; its real fields are the ones the kernel lists for it.</summary>
		public override unsafe KADscData* DscData { get { return _npt != null ? (KADscData*)&_npt->Nbase : null; } }
		public override unsafe uint NumOfReal() { return Module1.DscCount(DscData, FldType.RVal); }
		public override unsafe int GetNthRDsc(uint n) { return Module1.NthDsc(DscData, FldType.RVal, n); }
	}

	public partial class GKQAPt
	{
		private unsafe KQDBAPt* _apt;
		private static bool _ParseNumOnly;
		private unsafe void bioc() { if (_apt != null) { Module1.delete(_apt); _apt = null; } }
	}

	public partial class GKQHis
	{
		private unsafe KQDBHis* _his;
		private static bool _ParseNumOnly;
		private unsafe void bipk() { if (_his != null) { Module1.delete(_his); _his = null; } }
	}

	public partial class GKQNam
	{
		private unsafe KQDscNamBlk* _nam;
		private static bool _ParseNumOnly;
		private unsafe void bipl() { if (_nam != null) { Module1.delete(_nam); _nam = null; } }
	}

	public partial class GKQSND
	{
		private unsafe KQDBSND* _snd;
		private static bool _ParseNumOnly;
		private unsafe void bipm() { if (_snd != null) { Module1.delete(_snd); _snd = null; } }
	}

	public partial class GKQDBDscObj
	{
		protected unsafe KQDBDscObj* _obj;
		protected GKQName _msknam;
	}
}
