/*
 * Button that always uses the flat style, set when it is constructed.
 */
using System.Windows.Forms; 

namespace GSys {
    public class GStdButton : Button {        
        public GStdButton() {
            InitInst();
        }
        void InitInst() {
            FlatStyle = FlatStyle.Flat;
        }
    }
}
