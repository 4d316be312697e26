/*
 * An error log entry that is built either from native string and error data or from managed
 * strings, and that appends itself to the log view chosen by the static LogId. ApnToLog adds the
 * item, sets the view's P1Text to the stored message name and updates the container header. When
 * asked, it also brings the view to the front and refreshes it.
 */
using GDef;
using GSys;
using System.Runtime.InteropServices;

namespace Q6
{
	internal partial class GQErrorLogItm : GErrorLogItem
    {
        /// <summary>
        /// Shared by every instance. It must be set before ApnToLog is called, because it selects
        /// the log view that receives the item.
        /// </summary>
        private static int _LogId;
        private string _ErrMsgName;

        public unsafe GQErrorLogItm(int __unnamed000, KString *emsnam, KErro *erro)
        {
            InitInst();
            // The first argument picks the builder: 65535 and 61440 each have their own path, and
            // every other value builds a state entry.
            if (__unnamed000 == 65535)
            {
                MakeEMBLogItm(65535, emsnam, erro);
            }
            else if (__unnamed000 == 61440)
            {
                MakeWdsLogItm(emsnam, erro);
            }
            else
            {
                MakeStateLogItm(emsnam, erro);
            }
        }

        public GQErrorLogItm(string pi, string ep, string em, string ms) : base(pi, ep, em, ms)
        {
            InitInst();
            SetIconName();
        }

        public GQErrorLogItm(int cid, int fep) : base(cid, fep)
        {
        }

        public GQErrorLogItm()
        {
            InitInst();
        }

        public static int LogId
        {
            get { return _LogId; }
            set { _LogId = value; }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool ApnToLog([MarshalAs(UnmanagedType.U1)] bool focin)
        {
            GLogView logv = Module.wrj(_LogId);
            logv.AddItem(this, true);
            logv.P1Text = _ErrMsgName;
            int pt = logv.HostTabPage.PId;
            logv.UpdContainerHeader();
            if (focin)
            {
                logv.MakeTopPage();
                logv.UpdateView();
            }
            return true;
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
    }
}
