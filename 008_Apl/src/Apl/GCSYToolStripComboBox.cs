/*
 * A fixed-width, right-aligned tool-strip combo box used to change the active coordinate system.
 * Whenever its drop-down closes, it switches the main window's focus timer back on.
 */
using System;
using System.Windows.Forms;

using GSys;

namespace Apl
{
    public class GCSYToolStripComboBox : ToolStripComboBox
    {
        //class-specific methods

        private void InitInst()
        {
            // AutoSize must be off; otherwise the item sizes itself and the fixed 200-pixel width
            // below would not hold.
            AutoSize = false;
            Width = 200;
            Padding P = new Padding(3, 1, 3, 1);
            Margin = P;
            Alignment = ToolStripItemAlignment.Right;
            Name = Enum.GetName(typeof(GSysStatusStrip.StatusPanelId),
                GSysStatusStrip.StatusPanelId.Csy);
            AutoToolTip = false;
            ToolTipText = "Change Active CoordinateSystem";
        }
        protected override void OnDropDownClosed(EventArgs ea)
        {
            GSysMainWindow MW = Module1.GetMainWnd() as GSysMainWindow;
            MW.FocusTimerEnabled = true;
            base.OnDropDownClosed(ea);
        }
        public GCSYToolStripComboBox()
            : base()
        {
        try { InitInst();

        }catch { Dispose();  throw; }

        }
    } // GCSYToolStripComboBox
}
