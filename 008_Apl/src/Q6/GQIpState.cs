/*
 * Wraps a native KQBaseIpState through a raw pointer, reading and writing three integer fields at
 * fixed byte offsets and testing a fourth in Step. Static flags, shared by all instances, carry
 * user interrupt and abort requests to the running state. Setting abort also sets interrupt, and
 * clearing interrupt clears both. An error code from the interpreter is kept per instance and
 * reset to zero on construction.
 */
using GDef;
using System.Runtime.InteropServices;

namespace Q6
{
    public class GQIpState
    {
        /// <summary>
        /// Nothing in this class frees this pointer. It must stay valid for as long as the
        /// properties or Step are used.
        /// </summary>
        private unsafe KQBaseIpState* _BaseIpState;
        private static bool _UsrInteruptFlag;
        private static bool _UsrAbortFlag;
        private int _ErrorFromIp;
        private static string _SymbolName;

        static GQIpState()
        {
            _UsrInteruptFlag = false;
            _UsrAbortFlag = false;
        }

        public unsafe GQIpState(KQBaseIpState* state)
        {
            InitInst();
            _BaseIpState = state;
        }

        public unsafe uint CmdRABFrs
        {
            get
            {
                return (uint)*(int*)((byte*)_BaseIpState + 36);
            }
            set
            {
                *(int*)((byte*)_BaseIpState + 36) = (int)value;
            }
        }

        public unsafe uint CmdRABLst
        {
            get
            {
                return (uint)*(int*)((byte*)_BaseIpState + 40);
            }
            set
            {
                *(int*)((byte*)_BaseIpState + 40) = (int)value;
            }
        }

        public unsafe uint CmdRABThs
        {
            get
            {
                return (uint)*(int*)((byte*)_BaseIpState + 44);
            }
            // Writing CmdRABThs also passes the block that starts at offset 36, which holds all
            // three fields, to Module.aaio with 81. The other two setters only store their value.
            set
            {
                *(int*)((byte*)_BaseIpState + 44) = (int)value;
                Module.aaio((Cq_rab*)((byte*)_BaseIpState + 36), 81);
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

        public int ErrorFromIp
        {
            get
            {
                return _ErrorFromIp;
            }
            set
            {
                _ErrorFromIp = value;
            }
        }

        public static string SymbolName
        {
            get
            {
                return _SymbolName;
            }
            set
            {
                _SymbolName = value;
            }
        }

        public void InitInst()
        {
            _ErrorFromIp = 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Step()
        {
            // A pending user interrupt forces true, whatever the native state holds.
            return _UsrInteruptFlag || *(int*)((byte*)_BaseIpState + 76) == 1;
        }

        public static void SetUsrInteruptFlag()
        {
            _UsrInteruptFlag = true;
        }

        public static void ClearUsrInteruptFlag()
        {
            // Clearing interrupt also clears abort, which keeps the rule that abort is never set
            // while interrupt is clear.
            _UsrAbortFlag = false;
            _UsrInteruptFlag = false;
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
    }
}
