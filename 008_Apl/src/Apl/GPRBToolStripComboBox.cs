/*
 * A tool-strip combo box with the same layout as the coordinate-system box, used to change or set
 * the active tool. It shows "No Tool Is Active" until its text changes, and closing its drop-down
 * re-enables the main window's focus timer.
 */
using System;
using System.Windows.Forms;

using GSys;

namespace Apl
{
    public class GPRBToolStripComboBox : ToolStripComboBox
    {
        //class-specific methods

        private void InitInst()
        {
            AutoSize = false;
            Width = 200;
            Padding P = new Padding(3, 1, 3, 1);
            Margin = P;
            Alignment = ToolStripItemAlignment.Right;
            Name = Enum.GetName(typeof(GSysStatusStrip.StatusPanelId),
                GSysStatusStrip.StatusPanelId.Tool);
            AutoToolTip = false;
            ToolTipText = "Change/Set Active Tool";
                Text="No Tool Is Active";
        }
        static bool CtrlDown
        {
            // Keys.Control is bit 17 (0x20000) of ModifierKeys, so this is true while a Control
            // key is held.
            get { return (((uint)Control.ModifierKeys >> 17) & 1) == 1; }
        }

        protected override void OnDropDownClosed(EventArgs ea)
        {
            GSysMainWindow MW = Module1.GetMainWnd() as GSysMainWindow;
            MW.FocusTimerEnabled = true;
            base.OnDropDownClosed(ea);
        }
        public GPRBToolStripComboBox()
            : base()
        {
        try { InitInst();

        }catch { Dispose();  throw; }

        }
    } // GPRBToolStripComboBox
}
