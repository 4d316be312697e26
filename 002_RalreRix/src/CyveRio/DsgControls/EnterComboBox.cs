/*
 * A ComboBox that intercepts three key messages, told apart by the value Util.KeyLParam returns
 * for each message, and raises them as the EnterPressed, CuupPressed and CudwPressed events.
 */
using System;
using System.Windows.Forms;

namespace CyveRio.DsgControls
{
    public class EnterComboBox : ComboBox
    {
        bool stopEnter = false;

        protected override bool ProcessKeyEventArgs(ref Message m)
        {
            switch (Util.KeyLParam(m))
            {
                case 0x11C0001:
                    // Raised unless a previous OnEnterPressed call left the flag set; the
                    // character message of the same press only clears it.
                    if (!stopEnter)
                        OnEnterPressed(null);
                    else
                        stopEnter = false;
                    // The message still reaches the base handler, but with its WParam replaced by
                    // Keys.Execute.
                    m.WParam = (System.IntPtr)Keys.Execute;
                    break;
                // Returning true marks these two messages as handled, so the base ComboBox never
                // processes them.
                case 0x1480001:
                    OnCuupPressed(null);
                    return true;
                case 0x1500001:
                    OnCudwPressed(null);
                    return true;
            }
            return base.ProcessKeyEventArgs(ref m);
        }

        public event EventHandler EnterPressed;
        protected virtual void OnEnterPressed(EventArgs ea)
        {
            // Set before the handlers run, so the next message in the first case only clears the
            // flag and does not raise the event again.
            stopEnter = true;
            if (EnterPressed != null)
                EnterPressed(this, ea);
        }

        public event EventHandler CuupPressed;
        protected virtual void OnCuupPressed(EventArgs ea)
        {
            if (CuupPressed != null)
                CuupPressed(this, ea);
        }

        public event EventHandler CudwPressed;
        protected virtual void OnCudwPressed(EventArgs ea)
        {
            if (CudwPressed != null)
                CudwPressed(this, ea);
        }
    }
}
