/*
 * Hosts one child control, usually a property grid, in a modal dialog that reopens where it was
 * last left. OnDeactivate saves the desktop location and size, and OnActivated moves the form back
 * there, pulling it left or up so it ends inside the screen margin. EndDialog saves the size
 * before setting DialogResult, which closes the modal form.
 */
using System;

namespace GSys
{
    using System.Windows.Forms;
    using System.Drawing;

    public class GSysPropGridForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.IWin32Window _Parent;
        private System.Drawing.Point _Loc;
        private System.Drawing.Size _Size;

        public GSysPropGridForm(System.Windows.Forms.IWin32Window parent)
        {
            InitInst();
            _Parent = parent;
        }

        public System.Windows.Forms.DialogResult ShowBoxAt(System.Drawing.Point p)
        {
            _Loc = p;
            return ShowDialog(_Parent);
        }

        public System.Windows.Forms.DialogResult ShowBoxAt(System.Windows.Forms.Control box, System.Drawing.Point p)
        {
            _Loc = p;
            UseControl(box);
            return ShowDialog(_Parent);
        }

        public System.Windows.Forms.DialogResult ShowBox()
        {
            return ShowDialog(_Parent);
        }

        public void EndDialog(System.Windows.Forms.DialogResult drs)
        {
            _Size = DesktopBounds.Size;
            DialogResult = drs;
        }

        public GSysPropertyGrid RecyclePropGrid()
        {
            GSysPropertyGrid c;
            // The grid already hosted is reused, so repeated calls keep its state; a new one is
            // created only for an empty form.
            if (Controls.Count > 0)
            {
                c = Controls[0] as GSysPropertyGrid;
            }
            else
            {
                c = new GSysPropertyGrid();
                UseControl(c);
            }
            c.Focus();
            return c;
        }

        protected void UseControl(Control ctr)
        {
            // Clearing first keeps exactly one child, which Fill docking stretches over the client
            // area.
            Controls.Clear();
            ctr.Dock = DockStyle.Fill;
            Controls.Add(ctr);
        }

        protected override void OnActivated(System.EventArgs ea)
        {
            base.OnActivated(ea);
            // Example: with a margin width of 1000, _Loc.X of 900 and a saved width of 200, 1100
            // >= 1000 moves X to 800. Before the first deactivate _Size is empty, so only the
            // location itself is tested.
            if (_Loc.X + _Size.Width >= Module1.GetScreenWidthWithMargin())
            {
                _Loc.X = Module1.GetScreenWidthWithMargin() - _Size.Width;
            }
            if (_Loc.Y + _Size.Height >= Module1.GetScreenHeightWithMargin())
            {
                _Loc.Y = Module1.GetScreenHeightWithMargin() - _Size.Height; 
            }
            DesktopLocation = _Loc;
            Size rs = DesktopBounds.Size;
            rs = _Size;
        }

        protected override void OnDeactivate(System.EventArgs ea)
        {
            _Loc = DesktopLocation;
            _Size = DesktopBounds.Size;
            base.OnDeactivate(ea);
        }

        private void InitInst()
        {
            Text = "PropertyGrid";
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
        }
    }

}
