/*
 * Moves and resizes a host control with the mouse through eight square handles placed around its
 * bounds. HitTestHandle turns a screen point into a handle code. FixDown records the bounds at
 * mouse-down along with that code, and UpdBounds then applies each mouse delta relative to those
 * recorded bounds, so FixDown must come before the first UpdBounds of a drag. A reversible frame
 * can be drawn around the control and erased again by a matching second draw. Subclasses supply
 * the control through HostControl, and every position or size change goes through the virtual
 * Left, Top, Width and Height.
 */
using System;
using System.Drawing;
using System.Windows.Forms; 

namespace GSys {
    public abstract class GRectTracker {
        /// <summary>
        /// enb enables handles by bit: bit k turns on the handle whose ...Cr constant is k. Bits 1
        /// to 8 (enb = 510) enable all eight, and bit 0 is not read.
        /// </summary>
        public GRectTracker(int enb) {
            _primary = true; 
            _enb = enb;
            _RevFrameDrawn = false;
        }
        public virtual int BorderWidth {
            get { 
                return _BW; 
            }
        } 
        public virtual bool Primary {
            set {
                _primary = value; 
            }
            get { 
                return _primary; 
            }
        }
        public virtual Control Ctrl { 
            get { 
                return HostControl.BaseCtrl;
            }
        }
        public Control ParentCtrl {
            get { 
                return Ctrl.Parent; 
            }
        }
        public virtual int Left {
            set { 
                Ctrl.Left = value;
            }
            get { 
                return Ctrl.Left; 
            }
        }
        public virtual int Top {
            set { 
                Ctrl.Top = value;
            }
            get { 
                return Ctrl.Top; 
            }
        }
        public virtual int Width {
            set { 
                Ctrl.Width = value;
            }
            get { 
                return Ctrl.Width; 
            }
        }
        public virtual int Height {
            set { 
                Ctrl.Height = value;
            }
            get { 
                return Ctrl.Height; 
            }
        }
        /// <summary>
        /// smp is in screen coordinates.
        /// </summary>
        public Cursor GetCursor(Point smp) {
            return GetCursor(HitTestHandle(smp)); 
        }
        /// <summary>
        /// Corners TL and BR share the NW-SE cursor and TR and BL the NE-SW one. The top and bottom
        /// middles use the vertical cursor, the left and right middles the horizontal one, and code
        /// 9 the move cursor; 0 or any other value gives null.
        /// </summary>
        public static Cursor GetCursor(int at) {
            Cursor cur = null;
            switch (at) {
            case 1: cur = Module1.GetCursors().NwSe; break;
            case 2: cur = Module1.GetCursors().NeSw; break;
            case 3: cur = Module1.GetCursors().NwSe; break;
            case 4: cur = Module1.GetCursors().NeSw; break;
            case 5: cur = Module1.GetCursors().NoSo; break;
            case 6: cur = Module1.GetCursors().WeEa; break;
            case 7: cur = Module1.GetCursors().NoSo; break;
            case 8: cur = Module1.GetCursors().WeEa; break;
            case 9: cur = Module1.GetCursors().All; break;
            }
            return cur;
        }
        /// <summary>
        /// True when any of the control's four corners, taken in screen coordinates, lies in r, so
        /// r must be in screen coordinates too. Rectangle.Contains excludes r's right and bottom
        /// edges, and a control that overlaps r with no corner inside it gives false.
        /// </summary>
        public bool IsInRect(Rectangle r) {
            bool bo;
            int h, w;
            Point p;
            w = Ctrl.Width;
            h = Ctrl.Height; 
            Point l = Ctrl.Location;
            Point pmom = Ctrl.Parent.PointToScreen(l);
            Point dp = pmom;
            p = pmom;
            bo = r.Contains(pmom);
            if (!bo) {
                p.X = dp.X + w;
                bo = r.Contains(p);
                if (!bo) {
                    p.Y = dp.Y + h;
                    bo = r.Contains(p);
                    if (!bo) {
                        p.X = dp.X;
                        bo = r.Contains(p);
                    }
                }
            }
            return bo;
        }
        /// <summary>
        /// Applies the same corner test to t's corners against this control's Bounds. Left and Top
        /// are parent-relative, so the result only means something when both controls share a
        /// parent.
        /// </summary>
        public bool Contains(GRectTracker t) {
            bool bo;
            Point p;
            Rectangle r = Ctrl.Bounds;
            p = new Point(t.Left, t.Top);
            bo = r.Contains(p);
            if (!bo) {                                  // top right
                p.X = t.Left + t.Width;
                bo = r.Contains(p);
                if (!bo) {                              // bottom right
                    p.Y = t.Top + t.Height;
                    bo = r.Contains(p);
                    if (!bo) {                          // bottom left
                        p.X = t.Left;
                        bo = r.Contains(p);
                    }
                }
            }
            return bo;
        }
        public Rectangle Bounds() {
            return Ctrl.Bounds; 
        }
        public Color BColor() { 
            return Ctrl.Parent.BackColor; 
        }
        /// <summary>
        /// Returns 0 when the point is inside the control or beyond the outer band, 1 to 8 for an
        /// enabled handle, and 9 for the rest of the band; corners are tested before middles. E.g.
        /// with Bounds (100,50,200,80) and BorderWidth 6, the band spans x 94 to 305 and y 44 to
        /// 135. A parent point (96,46) gives 1 if top-left is enabled, and (150,46) gives 9.
        /// </summary>
        public int HitTestHandle(Point smp) { 
            Point p; 
            int at = 0; 
            p = Ctrl.Parent.PointToClient(smp); 
            Rectangle r = Ctrl.Bounds;
            if (!r.Contains(p)) {
                Rectangle outr = Outer(); 
                if (outr.Contains(p)) {
                    at = NoIn;
                    if (IsEnb(TLCr) && TopLeft().Contains(p))
                        at = InTL;
                    else if (IsEnb(TRCr) && TopRight().Contains(p))
                        at = InTR;
                    else if (IsEnb(BRCr) && BtmRight().Contains(p))
                        at = InBR;
                    else if (IsEnb(BLCr) && BtmLeft().Contains(p))
                        at = InBL;
                    else if (IsEnb(TMCr) && TopMiddle().Contains(p))
                        at = InTM;
                    else if (IsEnb(MRCr) && MdlRight().Contains(p))
                        at = InMR;
                    else if (IsEnb(BMCr) && BtmMiddle().Contains(p))
                        at = InBM;
                    else if (IsEnb(MLCr) && MdlLeft().Contains(p))
                        at = InML;
                }
            } 
            return at;
        }
        /// <summary>
        /// smp0 is the mouse-down point and _down the bounds saved by FixDown. W and H are the
        /// sizes for dragging the right or bottom edge; dx and dy are reused for the left or top
        /// edge, where the origin moves and the size shrinks by the same amount. A dimension
        /// changes only if its new size exceeds 5. E.g. _down (100,50,200,80) dragged at the
        /// top-left handle by (10,20) gives Top 70, Height 60, Left 110 and Width 190, with the
        /// bottom-right corner kept at (300,130).
        /// </summary>
        public void UpdBounds(Point smp, Point smp0, int at) {
            int L, T, W, H, dx, dy;
            dx = smp.X - smp0.X; 
            dy = smp.Y - smp0.Y; 
            L = _down.X + dx;
            T = _down.Y + dy;
            W = _down.Width + dx; 
            H = _down.Height + dy;
            dx = _down.Width - dx; 
            dy = _down.Height - dy;
            switch (at) {
            case InTL: 
                if (dy > 5) { Top  = T; Height = dy; } 
                if (dx > 5) { Left = L; Width  = dx; } 
                break;
            case InTR:
                if (dy > 5) { Top    = T; Height = dy; } 
                if (W  > 5) { Width  = W; } 
                break;
            case InBR:
                if (W  > 5) { Width  = W; }
                if (H  > 5) { Height = H; } 
                break;
            case InBL:
                if (H  > 5) { Height = H; } 
                if (dx > 5) { Left   = L; Width  = dx; } 
                break;
            case InTM:
                if (dy > 5) { Top    = T; Height = dy; } 
                break;
            case InMR:
                if (W  > 5) { Width  = W; } 
                break;
            case InBM:
                if (H  > 5) { Height = H; } 
                break;
            case InML:
                if (dx > 5) { Left   = L; Width  = dx; } 
                break;
            // Codes 0 and 9, a press inside the control or on the band away from any handle, move
            // the control without resizing it.
            default: 
                Left = L; 
                Top  = T;
                break;
            }
        }
        /// <summary>
        /// Must precede UpdBounds in a drag. Primary becomes true exactly when the press hit the
        /// band or a handle.
        /// </summary>
        public int FixDown(Point smp) {
            int at, j; 
            Rectangle r = Ctrl.Bounds; 
            _down = r; 
            at = HitTestHandle(smp);
            j = (at == 0) ? 0 : 1; 
            _primary = j != 0; 
            return at;
        }
        /// <summary>
        /// DrawReversibleFrame inverts screen pixels, so drawing the same rectangle a second time
        /// erases the first. _RevFrameDrawn pairs each ShowFrame with one HideFrame, and the frame
        /// sits in screen coordinates 2 pixels outside the bounds.
        /// </summary>
        public void ShowFrame() {
            if (!_RevFrameDrawn) {
                Rectangle r; 
                Point p;
                Color c;
                _RevFrameDrawn = true;
                r = Ctrl.Bounds; 
                p = r.Location; 
                p = Ctrl.Parent.PointToScreen(p); 
                r.Location = p; 
                r.X -= 2;       r.Width += 4; 
                r.Y -= 2;       r.Height += 4; 
                c = Ctrl.Parent.BackColor;
                ControlPaint.DrawReversibleFrame(r, c, FrameStyle.Thick);
            }
        }
        /// <summary>
        /// Draws at the control's current bounds, so it erases ShowFrame's frame only if the
        /// control has not moved since.
        /// </summary>
        public void HideFrame() {
            if (_RevFrameDrawn) {
                Rectangle r; 
                Color c;
                Point p;
                _RevFrameDrawn = false;
                r = Ctrl.Bounds; 
                p = r.Location;
                p = Ctrl.Parent.PointToScreen(p); 
                r.Location = p; 
                r.X -= 2;       r.Width += 4; 
                r.Y -= 2;       r.Height += 4; 
                c  = Ctrl.Parent.BackColor;
                ControlPaint.DrawReversibleFrame(r, c, FrameStyle.Thick);
            }
        }
        /// <summary>
        /// Clears the flag without drawing, so the next HideFrame does nothing and the next
        /// ShowFrame draws again.
        /// </summary>
        public void SetFrameNotDrawn() {
            _RevFrameDrawn = false; 
        }
        static void InitStatic() {
            // Handles are 8 pixels when the screen height with margin is exactly 1200, and 6
            // otherwise.
            if (Module1.GetScreenHeightWithMargin() != 1200) 
                _BW = 6; 
            else 
                _BW = 8;
        }
        /// <summary>
        /// bit is one of the ...Cr constants; e.g. BRCr = 3 tests _enb &amp; 8.
        /// </summary>
        bool IsEnb(int bit) {
            return ((_enb >> bit) & 1) != 0;
        }
        bool InSide(Point mp) {
            Rectangle r = Ctrl.Bounds;
            return r.Contains(mp);
        }
        bool OutSide(Point mp) {
            Rectangle r = Outer();
            return !r.Contains(mp);
        }
        Point PointToParent(Point smp) {
            return Ctrl.Parent.PointToClient(smp);
        }
        /// <summary>
        /// Bounds grown by BorderWidth on every side; handles and code 9 live in this band.
        /// </summary>
        Rectangle Outer() {
            int i, j;
            Rectangle r = Ctrl.Bounds;
            r.X -= BorderWidth;
            r.Y -= BorderWidth;
            j = BorderWidth * 2;
            r.Width += j;
            i = BorderWidth * 2;
            r.Height += i;
            return r;
        }
        Rectangle TopLeft() {
            Rectangle r = Ctrl.Bounds; 
            r.X -= BorderWidth; r.Y -= BorderWidth; r.Width = BorderWidth; r.Height = BorderWidth; 
            return r;
        }
        /// <summary>
        /// Centred along the top edge: with width 200 and BorderWidth 6, it starts 97 pixels right
        /// of the left edge.
        /// </summary>
        Rectangle TopMiddle() {
            Rectangle r = Ctrl.Bounds; 
            int i, j = r.Width;
            i = (int) ((j - BorderWidth) / 2);
            r.X += i; r.Y -= BorderWidth; r.Width = BorderWidth; r.Height = BorderWidth; 
            return r;
        }
        /// <summary>
        /// Corner squares sit just outside the bounds and touch them only diagonally.
        /// </summary>
        Rectangle TopRight() {
            Rectangle r = Ctrl.Bounds; 
            r.X += r.Width; r.Y -= BorderWidth; r.Width = BorderWidth; r.Height = BorderWidth; 
            return r;
        }
        Rectangle BtmLeft() {
            Rectangle r = Ctrl.Bounds; 
            r.X -= BorderWidth; r.Y += r.Height; r.Width = BorderWidth; r.Height = BorderWidth; 
            return r;
        }
        Rectangle BtmMiddle() {
            Rectangle r = Ctrl.Bounds; 
            int i, j = r.Width;
            i = (int) ((j - BorderWidth) / 2);
            r.X += i; r.Y += r.Height; r.Width = BorderWidth; r.Height = BorderWidth; 
            return r;
        }
        Rectangle BtmRight() {
            Rectangle r = Ctrl.Bounds; 
            r.X += r.Width; r.Y += r.Height; r.Width = BorderWidth; r.Height = BorderWidth; 
            return r;
        }
        Rectangle MdlLeft() {
            Rectangle r = Ctrl.Bounds; 
            r.X -= BorderWidth; 
            int i, j = r.Height;
            i = (int) ((j - BorderWidth) / 2);
            r.Y += i; r.Width = BorderWidth; r.Height = BorderWidth; 
            return r;
        }
        Rectangle MdlRight() {
            Rectangle r = Ctrl.Bounds; 
            r.X += r.Width; 
            int i, j = r.Height;
            i = (int) ((j - BorderWidth) / 2);
            r.Y += i; r.Width = BorderWidth; r.Height = BorderWidth; 
            return r;
        }
        /// <summary>
        /// Handle codes from HitTestHandle; NoIn means on the band but on no enabled handle.
        /// </summary>
        const int InTL = 1, InTR = 2, InBR = 3, InBL = 4, InTM = 5, InMR = 6, InBM = 7, InML = 8, NoIn = 9;
        /// <summary>
        /// Bit positions in _enb, matching the handle codes one to one.
        /// </summary>
        const int TLCr = 1, TRCr = 2, BRCr = 3, BLCr = 4, TMCr = 5, MRCr = 6, BMCr = 7, MLCr = 8;
        static int _BW;
        Rectangle _down;
        bool _primary;
        int _enb;
        bool _RevFrameDrawn;
        /// <summary>
        /// Its BaseCtrl is the control that every geometry call reads and changes.
        /// </summary>
        public abstract GSysControl HostControl {
            get;
        }
        /// <summary>
        /// The control this tracker moves and sizes.
        /// </summary>
        public GSysControl GSysCtrl {
            get { return HostControl; }
        }
        /// <summary>
        /// Handle code of screen point smp on this tracker (see HitTestHandle).
        /// </summary>
        public int InAt(Point smp) {
            return HitTestHandle(smp);
        }
        static GRectTracker() {
            InitStatic();
        }
    }
}
