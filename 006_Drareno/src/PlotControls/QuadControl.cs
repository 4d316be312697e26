using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Drareno.PlotControls
{
    /// <summary>
    /// Quaternary splitted view. It splits view into 4 quadrants
    /// each designed for other control with variable horizontal and vertical
    /// split.
    /// </summary>
    public class QuadControl : UserControl
    {
        /// <summary>
        /// Default control's space
        /// </summary>
        public static int DefaultSpace = 1;

        Control _right;
        Control _tl, _tr, _bl, _br, _vsep, _lhsep, _rhsep;
        float _hor, _vert;

        /// <summary>
        /// Create control
        /// </summary>
        public QuadControl()
        {
            // Starts with equal halves both ways.
            _hor = _vert = 0.5f;

            // create dockable controls
            Control left = new Control();
            _tl = new Control();
            _bl = new Control();

            _right = new Control();
            _tr = new Control();
            _br = new Control();

            _vsep = new Control();
            _lhsep = new Control();
            _rhsep = new Control();

            // Fill must be added first because WinForms docks in reverse z-order: the Right-docked
            // panel and separator, added later, take their space before the fill does.
            left.Dock = DockStyle.Fill;
            left.Controls.Add(_tl);
            left.Controls.Add(_lhsep);
            left.Controls.Add(_bl);

            _vsep.Width = DefaultSpace;
            _lhsep.Height = DefaultSpace;
            _rhsep.Height = DefaultSpace;

            // In each column the Bottom-docked separator and bottom quadrant take their height;
            // the top quadrant fills what remains.
            _tl.Dock = DockStyle.Fill;
            _lhsep.Dock = DockStyle.Bottom;
            _bl.Dock = DockStyle.Bottom;

            _right.Dock = DockStyle.Right;

            _right.Controls.Add(_tr);
            _right.Controls.Add(_rhsep);
            _right.Controls.Add(_br);

            _tr.Dock = DockStyle.Fill;
            _rhsep.Dock = DockStyle.Bottom;
            _br.Dock = DockStyle.Bottom;

            _vsep.Dock = DockStyle.Right;


            // set dockable controls
            this.Controls.Add(left);
            this.Controls.Add(_vsep);
            this.Controls.Add(_right);
        }

        /// <summary>
        /// Control for top-left quadrant
        /// </summary>
        [Category("Quadrants")]
        public Control TopLeft
        {
            get { return GetFirst(_tl); }
            set { SetFirst(_tl, value); }
        }

        /// <summary>
        /// Control for top-right quadrant
        /// </summary>
        [Category("Quadrants")]
        public Control TopRight
        {
            get { return GetFirst(_tr); }
            set { SetFirst(_tr, value); }
        }

        /// <summary>
        /// Control for bottom-left quadrant
        /// </summary>
        [Category("Quadrants")]
        public Control BottomLeft
        {
            get { return GetFirst(_bl); }
            set { SetFirst(_bl, value); }
        }

        /// <summary>
        /// Control for bottom-right quadrant
        /// </summary>
        [Category("Quadrants")]
        public Control BottomRight
        {
            get { return GetFirst(_br); }
            set { SetFirst(_br, value); }
        }

        /// <summary>
        /// Horizontal split ration between left and right
        /// quadrants
        /// </summary>
        [Category("Format")]
        public float HorSplit
        {
            get { return _hor; }
            set
            {
                _hor = Math.Min(Math.Max(value, 0), 1);
                DoResize();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Vertical split ration between top and bottom
        /// quadrants
        /// </summary>
        [Category("Format")]
        public float VertSplit
        {
            get { return _vert; }
            set
            {
                _vert = Math.Min(Math.Max(value, 0), 1);
                DoResize();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Space width between quadrants
        /// </summary>
        [Category("Format")]
        public int Spacing
        {
            get { return _vsep.Width; }
            set
            {
                // One value sets all three separators; the Spacing getter reads only the vertical
                // one.
                _vsep.Width = _lhsep.Height = _rhsep.Height = Math.Max(value, 0);
                DoResize();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Get first control contained within other control
        /// or null
        /// </summary>
        /// <param name="ctrl">Controller</param>
        /// <returns>Control or null</returns>
        Control GetFirst(Control ctrl)
        {
            if (ctrl.Controls.Count > 0)
                return ctrl.Controls[0];
            return null;
        }

        /// <summary>
        /// Set first child control to member
        /// </summary>
        /// <param name="ctrl">Member</param>
        /// <param name="child">Child control</param>
        void SetFirst(Control ctrl, Control child)
        {
            // Clearing removes any previous child from this panel without disposing it; a null
            // value leaves the quadrant empty.
            if (ctrl.Controls.Count > 0)
                ctrl.Controls.Clear();
            if (child != null)
            {
                child.Dock = DockStyle.Fill;
                ctrl.Controls.Add(child);
            }
        }



        /// <summary>
        /// Called when control is resized
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            DoResize();
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Refresh control
        /// </summary>
        private void DoResize()
        {
            // Half the spacing is taken from the right and bottom panels, so the separator sits
            // across the split line. Example: height 200, VertSplit 0.5, spacing 1 gives a bottom
            // height of 99.
            float w = Spacing / 2.0f;
            _bl.Height = _br.Height = (int)(this.Height * (1.0f - _vert) - w);
            _right.Width = (int)(this.Width * (1.0f - _hor) - w);
        }
    }
}
