/*
 * An information log entry, carrying the icon name "IError", that is added to the log view the
 * static LogId selects. TraceInfo filters each message by level against a shared threshold, which
 * starts at 100 and is changed through LogLev. When a message passes, TraceInfo creates the item
 * from two native strings and adds it to the view.
 */
using GDef;
using GSys;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Q6
{
	internal class GQInfoLogItm : GInfoLogItem
    {
        private static int _LogId;
        private static int _LogLevel;

        static GQInfoLogItm()
        {
            _LogLevel = 100;
        }

        public unsafe GQInfoLogItm(KString* n, KString* i)
        {
            // Reads an int at byte offset 16 of each KString and treats it as the address of a
            // zero-terminated byte string, which is copied into Name and InfoText.
            int num = *(int*)((byte*)n + 16);
            base.Name = new string((sbyte*)num);
            int num2 = *(int*)((byte*)i + 16);
            base.InfoText = new string((sbyte*)num2);
            InitInst();
        }

        public GQInfoLogItm(GSysString n, GSysString i) : base(n, i)
        {
            InitInst();
        }

        public GQInfoLogItm()
        {
            InitInst();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool ApnToLog()
        {
            Module.wrj(_LogId).AddItem(this);
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool TraceInfo(int level, KString* n, KString* i)
        {
            // Only levels strictly below the threshold are logged: with the default of 100, level
            // 99 is added and level 100 is dropped. A negative level also refreshes the view at
            // once. The return value tells whether the item was logged.
            bool flag = level < _LogLevel;
            if (flag)
            {
                GQInfoLogItm item = new GQInfoLogItm(n, i);
                GLogView logv = Module.wrj(_LogId);
                logv.AddItem(item, true);
                if (level < 0)
                {
                    logv.UpdateView();
                }
            }
            return flag;
        }

        public static int LogId
        {
            get
            {
                return _LogId;
            }
            set
            {
                _LogId = value;
            }
        }

        public static int LogLev
        {
            set
            {
                _LogLevel = value;
            }
        }

        public static int PId
        {
            get
            {
                return Module.wrj(_LogId).PId;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetKSVal(int dsc, KString* s)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetKSVal(int dsc, KString* s)
        {
            return false;
        }

        private void InitInst()
        {
            base.IconName = "IError";
        }
    }
}
