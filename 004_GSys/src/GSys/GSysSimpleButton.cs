/*
 * Button that reports its clicks to the nearest enclosing button container and carries an action
 * id.
 */
using System;
using System.Windows.Forms;

namespace GSys {
    public class GSysSimpleButton : GStdButton, IActionId {
        /// <summary>
        /// Walks up from inctrl itself through Parent and returns the first IButtonContainer. A
        /// TabPage is checked but ends the search, and null comes back if nothing matches.
        /// </summary>
        public static IButtonContainer LookupButtonContainer(Control inctrl) {
            Control pp = inctrl; 
            IButtonContainer ibc = null;
            if (ibc == null) {
                while (pp != null) {
                    ibc = pp as IButtonContainer;
                    if (ibc != null)
                        break;
                    if (pp is TabPage)
                        pp = null;
                    else
                        pp = pp.Parent; 
                }
            } 
            return ibc;
        }
        public GSysSimpleButton(int w) : base() {
            Width = w;
        }
        public GSysSimpleButton() : base() {
        }
        public virtual ActionId ActionId { 
            set {
                _ActionId = value; 
            }
            get { 
                return _ActionId; 
            }
        }
        override protected void OnClick(EventArgs ea) {
            base.OnClick(ea);
            // The search starts at Parent, so the button is never its own container, and Click
            // handlers run before the container is told.
            IButtonContainer ibo = LookupButtonContainer(Parent);
            if (ibo != null) {
                ibo.ChildButtonClicked(this); 
            }
        }
        void InitInst() {
        }
        ActionId _ActionId;
    }
}
