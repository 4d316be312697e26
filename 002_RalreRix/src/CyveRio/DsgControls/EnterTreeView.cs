using System;
using System.Windows.Forms;

namespace CyveRio.DsgControls {
    /// <summary>
    /// A TreeView that raises EnterPressed, CuupPressed and CudwPressed from the raw key message,
    /// before the base class handles it.
    /// </summary>
    public class EnterTreeView : TreeView {
        private bool stopEnter;

        public EnterTreeView() {

        }

        //This evil stuff finds the 'Enter' Keystroke on the key-down message
        //and sends a custom event so the UI can start reading the text box
        //Unfortunately, the only way find this message so early is the super-class method;
        //    Intercepting the LParam values here so we can call the custom event

        protected override bool ProcessKeyEventArgs(ref Message m) {
            // The whole LParam (repeat count, scan code and flags) must match exactly, so an
            // auto-repeated key or one with different flags does not match.
            int lp = Util.KeyLParam(m);
            if (lp == 18612225) {   //ENTER!
                // OnEnterPressed sets stopEnter, so the character message of the same press,
                // which carries the same data, only clears it.
                if (!stopEnter) { OnEnterPressed(null); }
                else stopEnter = false;
                // The base class then sees Keys.Execute instead of Enter.
                m.WParam = (System.IntPtr)Keys.Execute;
            }

            else if (lp == 1835009) { }
            else if (lp == 21495809) { OnCuupPressed(null); }
            else if (lp == 22020097) { OnCudwPressed(null); }

            return base.ProcessKeyEventArgs(ref m);

        }//ProcessKeyEventArgs

        //################################################################################# event section #

        //ENTER PRESSED
        public event EventHandler EnterPressed;

        protected virtual void OnEnterPressed(EventArgs ea) {
            stopEnter = true;
            if (EnterPressed != null) { EnterPressed(this, ea); }
        }

        //UP CTRL PRESSED
        public event EventHandler CuupPressed;

        protected virtual void OnCuupPressed(EventArgs ea) {
            if (CuupPressed != null) { CuupPressed(this, ea); }
        }


        //DOWN CTRL PRESSED
        public event EventHandler CudwPressed;

        protected virtual void OnCudwPressed(EventArgs ea) {
            if (CudwPressed != null) { CudwPressed(this, ea); }
        }


        //################################################################################# event section #
        #region Overrides..
        protected override bool IsInputKey(Keys keyData) {
            // Returning true for the arrow keys makes the control receive them itself instead of
            // having them used for dialog navigation.
            bool res = true;

            switch (keyData) {
                case Keys.Left: break;
                case Keys.Up: break;
                case Keys.Right: break;
                case Keys.Down: break;
                default:
            	    res = base.IsInputKey(keyData);
                break;
            }
            return res;            
        }
        #endregion

    }//Class
}
