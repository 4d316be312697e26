/*
 * Managed wrappers over native interpreter state. GQIp owns one native command buffer, and
 * GQBaseIpXE and GQIpXE read and write KQBaseIpState fields through fixed int and bool offsets.
 * Static flags record user interrupts and aborts, which Step reports. GQTimer arms a
 * System.Threading.Timer tied to an event number. The state pointer given to the constructors is
 * dereferenced without checks, so it must stay valid while these objects use it.
 */
using System.Runtime.InteropServices;
using ValteTec;
using GSys;
using CyveRio;
using GDef;
using Apl;
using DBs;


namespace Apl
{
	// Bring in class declarations:

	public unsafe class GQIp
	{
		// Privates:
		private DBs.KQRAB*	_CmdRAB;

		// Privates:

		public GQIp()
		{
			_CmdRAB = null;
		}

		// Publics:

		public void UpdateCmdBuf(DBs.KQRAB* rab)
		{
			// The old buffer is freed and the field nulled first, so a failure below leaves
			// _CmdRAB null instead of pointing at freed memory.
			if (_CmdRAB != null)
			{
				Module1.delete(_CmdRAB); 
				_CmdRAB = null;
			}
            DBs.KQRAB *tmpRAB = (DBs.KQRAB *) 
							 Module1.@new((uint) sizeof(DBs.KQRAB));
			try
			{
                // If allocation returned null, the field stays null. If RabConstruct throws, the
                // raw block is freed and the exception is rethrown.
                if (tmpRAB != null)
				    _CmdRAB = Module1.RabConstruct(tmpRAB, rab, 1);
				else
					_CmdRAB = null;
			}
			catch
			{
				Module1.delete(tmpRAB);
				throw;
			}
		}
		// Privates:
		private void InitInst()
		{
			_CmdRAB = null;
		}
	} // class GQIp

	public abstract unsafe class GQBaseIpXE
	{
		protected KQDMEXeEng*	_DMEXeEng;
		private KQBaseIpState*
							_BaseIpState;
		public KQBaseIpState*
							BaseIpState
		{
			get { return _BaseIpState; }
			set { _BaseIpState = value; }
		}
		// Constructors:

		public GQBaseIpXE(KQBaseIpState* state)
		{
			_DMEXeEng = null;
			BaseIpState = state;
		}
		public GQBaseIpXE()
		{
			_DMEXeEng = null;
			BaseIpState = null;
		}
		public int	IpCount() { return *((int *) BaseIpState + 20); }
		public int IncIpCount()
		{
			// The count wraps modulo 2^30, so 1073741823 plus 1 gives 0 and the stored value never
			// turns negative.
			int		ipn = (*((int *) BaseIpState + 20) + 1 ) % 1073741824;
			*((int *) BaseIpState + 20) = ipn;
			return ipn;
		}
		public void ResetIpCount()
		{
			*((int *) BaseIpState + 20) = 0;
		}
		public void SetIpCount(int n)
		{
			*((int *) BaseIpState + 20) = n;
		}

		//privates
		private void InitInst()
		{
			_DMEXeEng = null;
		}

	} // class GQBaseIpXE
	public unsafe class GQIpXE : GQBaseIpXE
	{
		private static string _SymbolName;
		private int		_ErrorFromIp;
		private static bool _UsrInteruptFlag = false;
		private static bool _UsrAbortFlag = false;
		public GQIpXE(KQBaseIpState* ips) : base(ips)
		{
			_ErrorFromIp = 0;
		}
		public GQIpXE() : base()
		{
			_ErrorFromIp = 0;
		}
		public uint	CmdRABFrs
		{
			get { return (uint) *((int *) BaseIpState + 144);
			}
			set { *((int *) BaseIpState + 144) = (int) value;
			}
		}
		public uint CmdRABLst
		{
			get { return (uint) *((int *) BaseIpState + 145);
			}
			set { *((int *) BaseIpState + 145) = (int) value;
			}
		}
        public uint CmdRABThs
		{
			get { return (uint) *((int *) BaseIpState + 146);
			}
			set { *((int *) BaseIpState + 146) = (int) value;
				// The three command-range ints sit next to each other. After the third is stored,
				// the range starting at the first is passed to the native setter.
				Module1.IpSetCmdRange((Cq_rab *) ((int *) BaseIpState + 144), (DBs.DBsU) 81);
			}
		}
		public bool IpError
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return _ErrorFromIp != 0;
			}
		}
		public static string SymbolName
		{
			get { return _SymbolName; }
			set { _SymbolName = value;}
		}
		public int ErrorFromIp
		{
			get { return _ErrorFromIp; }
			set { _ErrorFromIp = value;}
		}

		// Privates:
		public void InitInst()
		{
			_ErrorFromIp = 0;
		}

		// Impl:
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Step()
		{
			KQIpStateVar			ikst = (KQIpStateVar)(*((int *) BaseIpState + 154));
			// Returns true when the user interrupted or the native state is paused;
			// SetUsrAbortFlag also sets the interrupt flag, so aborts count too.
			if (_UsrInteruptFlag || ikst == KQIpStateVar.IpStaPaused)
				return true;
			return false;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool BufferChanged()
		{
			KQBaseIpState	*bis = BaseIpState;
			// Read-and-clear: each change is reported once, and later calls return false until the
			// native side sets the byte again.
			bool			bufChg = *((bool *) bis + 34);
			*((bool *) bis + 34) = false;
			return bufChg;
		}
		public static void SetUsrInteruptFlag()
		{
			KSys	*ks = Module1.Sys();
			// One byte in the native system block is copied into its neighbour. The static flag is
			// set only when that byte is true, so a false value never clears a flag that is
			// already set.
			bool	usrIp = *((bool *) ks + 110);
			*((bool *) ks + 109) = usrIp;
			if (usrIp)
				_UsrInteruptFlag = true;
		}
		public static void ClearUsrInteruptFlag()
		{
			*((bool *) Module1.Sys() + 109) = false;
			// Clears the native byte and both static flags, so a pending abort is dropped as well;
			// ClearUsrAbortFlag leaves the interrupt flag set.
			_UsrInteruptFlag = false;
			_UsrAbortFlag = false;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool UsrInteruptFlagSet()
		{
			return _UsrInteruptFlag;
		}
		public static void SetUsrAbortFlag()
		{
			_UsrAbortFlag = true;
			_UsrInteruptFlag = true;
		}
		public static void ClearUsrAbortFlag()
		{
			_UsrAbortFlag = false;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool UsrAbortFlagSet()
		{
			return _UsrAbortFlag;
		}
	} // class GQIpXE

	public unsafe partial class GQTimer
	{
		private System.Threading.Timer _Timer;
		private int _EvfNbr;
		private KQBaseIpState *_ips;
		public GQTimer(KQBaseIpState *ips, int evfnbr, int duetim, int period)
		{
			_ips = ips;
			_EvfNbr = evfnbr;
			_Timer = new System.Threading.Timer(new System.Threading.TimerCallback(TimerElapsed));
			// The due time is given in seconds and converted to milliseconds. A period of -1
			// disables repeating, so each Change arms exactly one callback.
			_Timer.Change(duetim * 1000, -1);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool SameEvfNbr(int evf)
		{
			return evf == _EvfNbr;
		}
		public void Change(int duetim, int period)
		{
			_Timer.Change(duetim * 1000, -1);
		}
	} // class GQTimer
} // namespace Apl
