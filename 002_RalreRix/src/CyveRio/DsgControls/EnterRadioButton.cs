/*
 * A radio button that raises its own events for certain key messages and keeps arrow keys as
 * input. ProcessKeyEventArgs compares a value from Util.KeyLParam against fixed constants, raises
 * EnterPressed, CuupPressed or CudwPressed, and then hands the message to the base class.
 * IsInputKey marks the arrow keys as input keys so they reach that path.
 */
using System;
using System.Windows.Forms;

namespace CyveRio.DsgControls {
    public class EnterRadioButton : RadioButton {
        /// <summary>
        /// Set when EnterPressed is raised. The next matching message clears it instead of raising
        /// the event again, so the event fires on every other match.
        /// </summary>
        private bool stopEnter;
        protected override bool ProcessKeyEventArgs(ref Message m) {
            int a=Util.KeyLParam(m);
            if(a==18612225) {// keypad enter
                if(!stopEnter) {
                    OnEnterPressed(null);
                }else {
                    stopEnter=false;
                }
                // Both alternating cases rewrite WParam to Keys.Execute before base processing.
                m.WParam=(IntPtr)Keys.Execute;
            }else if(a==1835009) {// enter key down event-stop it
            }else if(a==21495809) {// up arrow
                OnCuupPressed(null);
            }else if(a==22020097) {// down arrow
                OnCudwPressed(null);
            }
            return base.ProcessKeyEventArgs(ref m);
        }
        public event EventHandler EnterPressed;
        protected virtual void OnEnterPressed(EventArgs ea) {
            stopEnter=true;
            if(EnterPressed!=null) {
                EnterPressed(this,ea);
            }
        }
        public event EventHandler CuupPressed;
        protected virtual void OnCuupPressed(EventArgs ea) {
            if(CuupPressed!=null) {
                CuupPressed(this,ea);
            }
        }
        public event EventHandler CudwPressed;
        protected virtual void OnCudwPressed(EventArgs ea) {
            if(CudwPressed!=null) {
                CudwPressed(this,ea);
            }
        }
        protected override bool IsInputKey(Keys keyData) {
            bool a=true;
            switch(keyData) {
            case Keys.Left:
            case Keys.Up:
            case Keys.Right:
            case Keys.Down:
                break;
            default:
                a=base.IsInputKey(keyData);
                break;
            }
            return a;
        }
    }
}
