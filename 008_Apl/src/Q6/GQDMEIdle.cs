/*
 * Holds a worker thread, a native engine pointer and a stop flag, and raises OnUnsolMsgFromDME to
 * subscribers; StartThread starts _Thread and StopPhase only sets _Stopped.
 */
using System.Runtime.CompilerServices;
using System.Threading;

namespace Q6
{
    public class GQDMEIdle
    {
        private System.Threading.Thread _Thread = null;
        private unsafe KQDMEXeEng* _DMEXeEng = null;
        private bool _Stopped;

        public delegate void __Delegate_OnUnsolMsgFromDME(object sender, UnsolMsgFromDMEEventArgs ea);
        public event __Delegate_OnUnsolMsgFromDME OnUnsolMsgFromDME;

        public void StartThread()
        {
            _Thread.Start();
        }

        public void StopPhase()
        {
            _Stopped = true;
        }

        /// <summary>
        /// Synchronized locks the instance so raises run one at a time, and copying the event to a
        /// local means a subscriber removed after the null check cannot cause a null call.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected void raise_OnUnsolMsgFromDME(object sender, UnsolMsgFromDMEEventArgs ea)
        {
            __Delegate_OnUnsolMsgFromDME handler = OnUnsolMsgFromDME;

            if (handler != null)
                handler(sender, ea);
        }
    };
}
