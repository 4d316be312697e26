/*
 * Builds error log entries and posts them to a log view. Entries come either from native error
 * records, routed by facility, or from plain strings. A static log id chooses which view of the
 * main UI receives items, and the lookup helpers and ApnToLog all index the UI by it. Each posted
 * item whose severity is above informational raises a shared severe-error counter.
 */
using GSys;
using GDef;
using CyveRio;

namespace Apl {
	public partial class GQErrorLogItm : GErrorLogItem {

		static int _LogId;
		static int _SevereErrorsCount;
		string _ErrMsgName;
		ErrSevCode _SeverityCode;

		static GQErrorLogItm() {
			LogId = 0;
			_SevereErrorsCount = 0;
		}

		unsafe public GQErrorLogItm(Facility fac, KString* emsnam, KErro* erro)
			: base() {
			InitInst();
			switch (fac) {
				case Facility.USER:
					MakeWdsLogItm(emsnam, erro);
					break;
				case Facility.APPLICATION:
                    // An application record whose error code equals the facility value gets the
                    // application format; any other code is logged as a state error, as unknown
                    // facilities are.
                    if (erro->errcd == (int)Facility.APPLICATION)
                        MakeAplLogItm(erro);
                    else MakeStateLogItm(emsnam, erro);
					break;
				case Facility.DATABASE:
					MakeDMELogItm(erro);
					break;
				case Facility.EMBEDDED:
					MakeEMBLogItm(emsnam, erro);
					break;
				default:
					MakeStateLogItm(emsnam, erro);
					break;
			}
		}

		public GQErrorLogItm(string pi, string ep, string em, string ms)
			: base(pi, ep, em, ms) {
			InitInst();
			SetIconName();
		}

		public GQErrorLogItm (int cid, int fep) : base(cid, fep) {
			InitInst();
		}

		public GQErrorLogItm() {
			InitInst();
		}

		static public int LogId {
			get { return _LogId; }
			set { _LogId = value; }
		}

		static public int SevereErrorsCount {
			get { return _SevereErrorsCount; }
		}

		static public bool LogViewOnTop() {
			return GetLogViewTabPage().IsTopPage;
		}

        static public GSysTabPage GetLogViewTabPage() {
			GLogView lv = GQ6Static.UIs.MainUI[LogId];
			return lv.HostTabPage;
		}

		static public GErrorLogItem GetLastErrorLogItem() {
			GLogView lv = GQ6Static.UIs.MainUI[LogId];
			return lv.GetLastErrorLogItem();
		}

		public bool ApnToLog(bool focin) {
			// Severity is compared by enum order, so only codes ordered after INFORM are counted.
			if (_SeverityCode > ErrSevCode.INFORM) _SevereErrorsCount++;
			GLogView lv = GQ6Static.UIs.MainUI[LogId];
			lv.AddItem(this, true);
			lv.P1Text = _ErrMsgName;
			// The item is always added; focin only decides whether the log is brought to the front
			// and redrawn.
			if (focin) {
				lv.MakeTopPage();
				lv.UpdateView();
			}
			return true;
		}

		/// <summary>
		/// Both accessors return false and never touch the string.
		/// </summary>
		unsafe public bool GetKSVal(int dsc, KString* s) {
			return false;
		}

		unsafe public bool SetKSVal(int dsc, KString* s) {
			return false;
		}
		void InitInst() {
			_ErrMsgName = "";
		}

		void MakeMesgString(string gmsgtxt, string erromsg) {
			// Joins the two texts with a dash when both are present, so "Open failed" and "no
			// file" give "Open failed - no file". A null or empty part is dropped, and the result
			// is empty if both parts are.
			if (gmsgtxt != null && gmsgtxt.Length > 0) {
				if (erromsg != null && erromsg.Length > 0)
					Emsg = gmsgtxt + " - " + erromsg;
				else	Emsg = gmsgtxt;
			}
			else {
				if (erromsg != null && erromsg.Length > 0)
					Emsg = erromsg;
				else	Emsg = "";
			}
		}
	}
}
