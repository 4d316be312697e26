/*
 * Shows a view inside a scaled paper layout, with an overlay drawn on top of it; a subclass adds
 * legend editing, and two helpers handle alias XML, profiles and an apply dialog. PerformLayout
 * fits the paper into the host control and sets the scale that every paper-to-screen conversion
 * uses. Mouse events from both panels go to the overlay first, and reach the base view only when
 * the overlay declines them. InvalidateView starts a timer. Once the view has been quiet for 200
 * ms, the timer runs three stages on successive ticks: redraw the view, capture it as a bitmap,
 * then paint the overlay.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using C = Module1;
using Apl;
using DBs;
using GModel = Apl.GMW;
using GSys;
using OCAS;

namespace GCad
{
    /// <summary>
    /// Page that puts a view on a paper sheet and exposes the paper offset, scale, legends and
    /// frames through IQProjection.
    /// </summary>
    public class GQLayoutViewBox : GQViewBox, IQProjection
    {
        #region fields
        /// <summary>
        /// The paper rectangle on screen. It hosts _viewPanel as a child, so the view panel's
        /// bounds are relative to it.
        /// </summary>
        private LayoutPanel _layoutPanel;
        /// <summary>
        /// The panel whose handle is returned by CreateViewHandle and captured by GetImage.
        /// </summary>
        private ViewPanel _viewPanel;
        /// <summary>
        /// Created at the end of CreateViewHandle. The Padding, Spacing, EdgeColor and EdgeLength
        /// properties forward to it, so they need it to exist.
        /// </summary>
        protected GQOverlayForm _overlay;
        /// <summary>
        /// Snapshot of the view panel taken in timer stage 1. The old one is disposed on each
        /// capture, on ClosePage and on release.
        /// </summary>
        protected Image _image;
        /// <summary>
        /// Screen pixels per paper unit, set by PerformLayout and read by every coordinate
        /// conversion.
        /// </summary>
        protected float _pscale;
        /// <summary>
        /// Fraction of the host size kept as margin around the paper. BorderWidth holds it between
        /// 0 and 0.1.
        /// </summary>
        protected float _border;
        /// <summary>
        /// Paper rectangle in paper units. Its Location is added to coordinates before they are
        /// scaled.
        /// </summary>
        protected RectangleF _paperSize;
        /// <summary>
        /// Area the view covers, in paper units measured from the paper offset.
        /// </summary>
        protected RectangleF _imgBounds;
        protected RectangleF _clrBounds;
        /// <summary>
        /// Colour table image. The page disposes whatever image is stored here when it releases its
        /// resources.
        /// </summary>
        protected Image _clrTbl;
        protected bool _autoLayout;
        protected bool _snapToGrid;
        protected GArrayList _legends;
        protected GArrayList _frames;
        protected Timer _refreshTimer;
        /// <summary>
        /// DateTime ticks of the last InvalidateView, which starts the 200 ms wait in OnTick.
        /// </summary>
        protected Int64 _timerStart;
        /// <summary>
        /// Refresh stage: 0 redraws the view, 1 captures it, 2 paints the overlay, and 3 or more
        /// means done.
        /// </summary>
        protected int _timerState;
        #endregion

        #region construct
        /// <summary>
        /// Defaults are a 5% border, snapping on and auto layout off. If any step throws, done
        /// stays false and the finally block disposes the half-built page.
        /// </summary>
        public GQLayoutViewBox(GQViewBox view, RectangleF psz, RectangleF bnds)
            : base(view)
        {
            bool done = false;

            try
            {
                _border = .05f;

                _paperSize = psz;
                _imgBounds = bnds;
                _autoLayout = false;
                _snapToGrid = true;

                _legends = new GArrayList();
                _frames = new GArrayList();

                // The page cannot be closed through the close panel.
                this.SetPanelStatus(PanelName.ClosePanel,
                    ActionCode.AcCodeDsb);

                // The timer ticks every 50 ms, but it stays off until InvalidateView enables it.
                Timer timer = _refreshTimer = new Timer();
                timer.Interval = 50;
                _refreshTimer.Enabled = false;
                _refreshTimer.Tick += new EventHandler(OnTick);

                unsafe
                {
                    // Sets the view background to white (RGB 255, 255, 255) through the native
                    // view.
                    C.ViewSetBackground(this.View->Vpw, Quantity_TypeOfColor.Quantity_TOC_RGB, 255, 255, 255);
                }
                // PerformLayout sets both panels' bounds, so the panels made by CreateViewHandle
                // must already exist here.
                this.PerformLayout();

                done = true;
            }
            finally
            {
                if (!done)
                {
                    base.Dispose(true);
                }
            }
        }
        /// <summary>
        /// Called from Dispose(true). It drops the panel and overlay references, disposes both
        /// images and the timer, and empties the lists without replacing them.
        /// </summary>
        private void ReleaseResources()
        {
            _layoutPanel = null;
            _viewPanel = null;
            _overlay = null;

            if (_image != null)
            {
                _image.Dispose();
            }
            _image = null;

            if (_clrTbl != null)
            {
                _clrTbl.Dispose();
            }
            _clrTbl = null;

            _legends.Clear();
            _frames.Clear();

            if (_refreshTimer != null)
            {
                _refreshTimer.Stop();

                // The timer is stopped before disposal so no further OnTick runs.
                IDisposable timerAsIDisposable = _refreshTimer;
                if (timerAsIDisposable != null)
                {
                    timerAsIDisposable.Dispose();
                }

                _refreshTimer = null;
            }

            return;
        }
        #endregion

        #region IQProjection
        /// <summary>
        /// Lets AddFrame marshal its single argument through Control.Invoke.
        /// </summary>
        delegate void FrameDlg(object rect);

        public virtual System.Drawing.PointF PaperOffset
        {
            get
            {
                return _paperSize.Location;
            }
        }

        public virtual float ScaleFactor
        {
            get
            {
                return _pscale;
            }
        }

        /// <summary>
        /// The list itself is returned. Changes made through it skip InvalidateView, unlike
        /// AddFrame and AddLegend.
        /// </summary>
        public virtual System.Collections.IList Legends
        {
            get
            {
                return _legends;
            }
        }

        public virtual System.Collections.IList Frames
        {
            get
            {
                return _frames;
            }
        }
        #endregion

        #region properties
        /// <summary>
        /// Selection is off on this page.
        /// </summary>
        public override bool AllowSelect
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Only actions whose ids fall between AcIdLgdSnapToGrid and AcIdVertDecr inclusive are enabled on
        /// this page. Every other action reports as disabled.
        /// </summary>
        public override ActionCode this[ActionId macid]
        {
            get
            {
                ActionCode mastate = ActionCode.AcCodeDsb;

                if (macid >= ActionId.AcIdLgdSnapToGrid &&
                    macid <= ActionId.AcIdVertDecr)
                {
                    mastate = ActionCode.AcCodeEnb;
                }

                return mastate;
            }
        }

        /// <summary>
        /// Any set re-runs PerformLayout with the clamped value.
        /// </summary>
        public float BorderWidth
        {
            get
            {
                return _border;
            }

            set
            {
                // Clamped into [0, 0.1]: -1 becomes 0, 0.03 stays 0.03, and 0.25 becomes 0.1.
                float b = value;

                if (b > 0)
                {
                    b = b;
                }
                else
                {
                    b = 0;
                }

                if (b < 0.1f)
                {
                    b = b;
                }
                else
                {
                    b = 0.1f;
                }

                _border = b;

                this.PerformLayout();
            }
        }

        /// <summary>
        /// Setting the paper re-runs PerformLayout, which changes the scale and both panels'
        /// bounds.
        /// </summary>
        public RectangleF PaperBounds
        {
            get
            {
                return _paperSize;
            }

            set
            {
                _paperSize = value;

                this.PerformLayout();
            }
        }

        /// <summary>
        /// Setting the view area re-runs PerformLayout, which moves and resizes the view panel.
        /// </summary>
        public virtual RectangleF ViewBounds
        {
            get
            {
                return _imgBounds;
            }

            set
            {
                _imgBounds = value;

                this.PerformLayout();
            }
        }

        /// <summary>
        /// Stored only. Unlike the paper and view bounds, setting this causes no relayout.
        /// </summary>
        public virtual RectangleF ClrTBounds
        {
            get
            {
                return _clrBounds;
            }

            set
            {
                _clrBounds = value;
            }
        }

        /// <summary>
        /// The setter keeps the caller's image, and ReleaseResources disposes it later, so the page
        /// owns it from then on.
        /// </summary>
        public virtual Image ClrTblImg
        {
            get
            {
                return _clrTbl;
            }

            set
            {
                _clrTbl = value;
            }
        }

        /// <summary>
        /// Padding, Spacing, EdgeColor and EdgeLength live on the overlay, not on this page.
        /// </summary>
        public System.Drawing.SizeF Padding
        {
            get
            {
                return _overlay.Padding;
            }

            set
            {
                _overlay.Padding = value;
            }
        }

        public System.Drawing.SizeF Spacing
        {
            get
            {
                return _overlay.Spacing;
            }

            set
            {
                _overlay.Spacing = value;
            }
        }

        public System.Drawing.Color EdgeColor
        {
            get
            {
                return _overlay.EdgeColor;
            }

            set
            {
                _overlay.EdgeColor = value;
            }
        }

        public float EdgeLength
        {
            get
            {
                return _overlay.EdgeLength;
            }

            set
            {
                _overlay.EdgeLength = value;
            }
        }

        /// <summary>
        /// Only a real change repaints the layout panel.
        /// </summary>
        public virtual bool SnapToGrid
        {
            get
            {
                return _snapToGrid;
            }

            set
            {
                if (value != _snapToGrid)
                {
                    _snapToGrid = value;

                    this.InvalidateLayoutPanel();
                }
            }
        }

        /// <summary>
        /// On a change, DoLayout re-lays the legends only when the new value is true, then a timed
        /// refresh is scheduled.
        /// </summary>
        public virtual bool AutoLayout
        {
            get
            {
                return _autoLayout;
            }

            set
            {
                if (value != _autoLayout)
                {
                    _autoLayout = value;
                    this.DoLayout();
                    this.InvalidateView();
                }
            }
        }
        #endregion

        /// <summary>
        /// Calls from other threads are marshalled with Invoke, which blocks until ExecAddFrame has
        /// run on the UI thread.
        /// </summary>
        public void AddFrame(object rect)
        {
            if (this.InvokeRequired)
            {
                // Need to run on the GUI thread since updating views.
                FrameDlg method = new FrameDlg(this.ExecAddFrame);

                object[] args = new object[] { rect };

                this.Invoke(method, args);
            }
            else
            {
                this.ExecAddFrame(rect);
            }
        }

        public override void OnPageSelected()
        {
        }

        public override void OnPageDeselected()
        {
        }

        /// <summary>
        /// Setting _timerStart to Int64.MaxValue makes the elapsed time negative, so no stage can
        /// run. After this the timer is null and InvalidateView does nothing. The method always
        /// returns true.
        /// </summary>
        public override bool ClosePage()
        {
            if (_refreshTimer != null)
            {
                _timerStart = Int64.MaxValue;
                _refreshTimer.Enabled = false;

                IDisposable timerAsIDisposable = _refreshTimer;
                if (timerAsIDisposable != null)
                {
                    timerAsIDisposable.Dispose();
                }

                _refreshTimer = null;
            }

            if (_image != null)
            {
                _image.Dispose();
            }
            _image = null;

            _layoutPanel.Enabled = false;
            _viewPanel.Enabled = false;
            this.Enable = false;
            // Runs only after the panels and the page have been disabled.
            this.Resume();

            return true;
        }

        /// <summary>
        /// Adds the paper offset, then scales. With a paper X of 10 and a scale of 2, a rect X of 5
        /// maps to (5+10)*2 = 30.
        /// </summary>
        public virtual RectangleF RectToScreen(RectangleF rect)
        {
            float sf = this.ScaleFactor;
            RectangleF scr = new System.Drawing.RectangleF(
                (float)((rect.X + _paperSize.X) * sf),
                (float)((rect.Y + _paperSize.Y) * sf),
                (float)(rect.Width * sf),
                (float)(rect.Height * sf));

            return scr;
        }

        /// <summary>
        /// Same mapping as RectToScreen, applied to a single point.
        /// </summary>
        public virtual PointF PointToScreen(PointF pt)
        {
            float sf = this.ScaleFactor;
            PointF scr = new System.Drawing.PointF(
                (float)((pt.X + _paperSize.X) * sf),
                (float)((pt.Y + _paperSize.Y) * sf));

            return scr;
        }

        /// <summary>
        /// Inverse of PointToScreen: divide by the scale, then subtract the offset. So 30/2 - 10 =
        /// 5.
        /// </summary>
        public virtual PointF PointToPaper(PointF pt)
        {
            float sf = this.ScaleFactor;
            PointF dwg = new System.Drawing.PointF(
                (float)((pt.X / sf) - _paperSize.X),
                (float)((pt.Y / sf) - _paperSize.Y));

            return dwg;
        }

        /// <summary>
        /// A model point on the paper: the view's pixel position of the point, turned to paper units.
        /// </summary>
        public virtual unsafe PointF Project(K3DP* pt)
        {
            int x = 0, y = 0;
            OCAS.KView* v = this.View;
            // With no view, x and y stay 0, so the result is the paper point of pixel (0,0).
            if (v != null)
                Module1.ConvertToPixel((OCAS.KOCView*)v, pt, &x, &y);
            return PointToPaper(new PointF(x, y));
        }

        protected override GVBWorker StartState
        {
            get
            {
                return Workers.NoSelection;
            }
        }

        /// <summary>
        /// Builds the two panels and wires the same three mouse handlers to both. Only the layout
        /// panel paints the overlay through its Paint event.
        /// </summary>
        protected override IntPtr CreateViewHandle()
        {
            _viewPanel = new ViewPanel();
            _viewPanel.MouseDown += new MouseEventHandler(this.WhenInnerMouseDown);
            _viewPanel.MouseMove += new MouseEventHandler(this.WhenInnerMouseMove);
            _viewPanel.MouseUp += new MouseEventHandler(this.WhenInnerMouseUp);

            _layoutPanel = new LayoutPanel();

            _layoutPanel.BorderStyle = BorderStyle.FixedSingle;

            Color color = System.Drawing.Color.White;
            _layoutPanel.BackColor = color;

            _layoutPanel.MouseDown += new MouseEventHandler(this.WhenInnerMouseDown);
            _layoutPanel.MouseMove += new MouseEventHandler(this.WhenInnerMouseMove);
            _layoutPanel.MouseUp += new MouseEventHandler(this.WhenInnerMouseUp);
            _layoutPanel.Paint += new PaintEventHandler(this.WhenPaintLayout);

            this.EmbdCtrl.Controls.Add(_layoutPanel);
            // Nesting the view panel inside the layout panel is why mouse positions on it need the
            // Left/Top offset added.
            _layoutPanel.Controls.Add(_viewPanel);

            _overlay = new GQOverlayForm(this);

            return _viewPanel.Handle;
        }

        /// <summary>
        /// Only schedules the timed refresh. The real redraw is base.RedrawView in stage 0 of
        /// OnTick.
        /// </summary>
        protected override bool RedrawView()
        {
            this.InvalidateView();
            return false;
        }

        protected override void RestoreDefaultProfile()
        {
        }

        protected override Control GetViewControl()
        {
            return _viewPanel;
        }

        /// <summary>
        /// Schedules a refresh before the base class handles the release.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            InvalidateView();
            base.OnMouseUp(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            InvalidateView();
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Empty hook, run after every mouse-up.
        /// </summary>
        protected virtual void DoAutoLayout()
        {
        }

        /// <summary>
        /// Empty here. GQLegendViewBox forwards it to the overlay.
        /// </summary>
        protected virtual void CreateGridBounds()
        {
        }

        /// <summary>
        /// Host 1000x800 with a 0.05 border gives 950x760. A 297x210 paper gives scales of 3.199
        /// and 3.619, so _pscale is 3.199. The paper becomes 950x671.8, placed at (25, 64.1).
        /// </summary>
        protected override void PerformLayout()
        {
            this.SuspendLayout();

            Size sz = this.EmbdCtrl.Size;
            float w = sz.Width * (1 - _border);
            float h = sz.Height * (1 - _border);

            float sf1 = (float)(w / _paperSize.Width);
            float sf2 = (float)(h / _paperSize.Height);

            // The smaller scale is taken so the paper fits both across and down.
            _pscale = (sf1 > sf2) ? sf2 : sf1;

            float scrw = (float)(_paperSize.Width * _pscale);
            float scrh = (float)(_paperSize.Height * _pscale);

            // Half the leftover space on each side centres the paper in the host.
            float xbeg = (float)(0.5*(sz.Width - scrw));
            float ybeg = (float)(0.5*(sz.Height - scrh));

            {
                // Adjust Viewer panel.

                float x = (float)((_paperSize.X + _imgBounds.X) * _pscale);
                float y = (float)((_paperSize.Y + _imgBounds.Y) * _pscale);

                // Same mapping as RectToScreen on _imgBounds. The result is relative to the layout
                // panel because the view panel is its child.
                float wdth = (float)(_imgBounds.Width * _pscale);
                float hgth = (float)(_imgBounds.Height * _pscale);

                RectangleF scrnp = new RectangleF(xbeg, ybeg, scrw, scrh);
                // Bounds are rounded to whole pixels, so the panels can be up to half a pixel off
                // the float rectangle.
                Rectangle r1 = Rectangle.Round(scrnp);
                _layoutPanel.Bounds = r1;

                RectangleF scrnv = new RectangleF(x, y, wdth, hgth);
                Rectangle r2 = Rectangle.Round(scrnv);
                _viewPanel.Bounds = r2;
            }

            // Runs after both panels have their new bounds.
            this.CreateGridBounds();

            this.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Legends are laid out only while auto layout is on.
        /// </summary>
        protected void DoLayout()
        {
            if (_autoLayout)
            {
                _overlay.LayoutLegends();
            }
        }

        /// <summary>
        /// Each call resets the start time and the stage. Calls that keep coming within 200 ms
        /// therefore keep postponing the redraw.
        /// </summary>
        protected void InvalidateView()
        {
            if (_refreshTimer != null)
            {
                DateTime now = DateTime.Now;
                _timerStart = now.Ticks;
                _timerState = 0;
                _refreshTimer.Enabled = true;
            }
        }

        protected void InvalidateLayoutPanel() { _layoutPanel.Invalidate(); }

        /// <summary>
        /// Paints the last captured view image on the view panel, then invalidates the layout panel
        /// and draws the overlay again. This updates the overlay without waiting for the timed
        /// refresh.
        /// </summary>
        protected void RedrawOverlay()
        {
            if (_image != null)
            {
                Graphics g = _viewPanel.CreateGraphics();
                g.DrawImage(_image, 0, 0);
                g.Dispose();
            }

            _layoutPanel.Invalidate();

            this.DrawViewOverlay();
        }

        /// <summary>
        /// Works only while Interactive. Positions from the view panel are moved into layout-panel
        /// space for the overlay, so a view panel at (40,30) turns a click at (5,5) into (45,35).
        /// </summary>
        private void WhenInnerMouseDown(object s, MouseEventArgs e)
        {
            if (this.Interactive)
            {
                MouseEventArgs me = e;

                if (s == _viewPanel)
                {
                    me = new MouseEventArgs(e.Button, e.Clicks,
                        _viewPanel.Left + e.X,
                        _viewPanel.Top + e.Y,
                        e.Delta);
                }

                if (!_overlay.HandleMouseDown(me))
                {
                    // The base handler gets the event with its original, unshifted position.
                    this.PerformMouseDown(e);
                    return;
                }

                unsafe
                {
                    KView* v1 = this.View;

                    if (v1 != null)
                    {
                        // The native view stores the event's own position, not the shifted one.
                        int my = e.Y;

                        v1->AppMousePosX = e.X;
                        v1->AppMousePosY = my;
                    }
                }

                this.RedrawOverlay();
            }
        }

        /// <summary>
        /// Uses the same coordinate shift as mouse-down. The overlay is redrawn only when it
        /// handled the move.
        /// </summary>
        private void WhenInnerMouseMove(object s, MouseEventArgs e)
        {
            if (this.Interactive)
            {
                MouseEventArgs me = e;

                if (s == _viewPanel)
                {
                    me = new MouseEventArgs(e.Button, e.Clicks,
                        _viewPanel.Left + e.X,
                        _viewPanel.Top + e.Y,
                        e.Delta);
                }

                if (!_overlay.HandleMouseMove(me))
                {
                    this.PerformMouseMove(e);
                    return;
                }

                this.RedrawOverlay();
            }
        }

        /// <summary>
        /// The base class also gets releases with no button pressed. Every release runs
        /// DoAutoLayout and schedules a refresh.
        /// </summary>
        private void WhenInnerMouseUp(object s, MouseEventArgs e)
        {
            if (this.Interactive)
            {
                MouseEventArgs me = e;

                if (s == _viewPanel)
                {
                    me = new MouseEventArgs(e.Button, e.Clicks,
                        _viewPanel.Left + e.X,
                        _viewPanel.Top + e.Y,
                        e.Delta);
                }

                if (!_overlay.HandleMouseUp(me) || e.Button == MouseButtons.None)
                {
                    this.PerformMouseUp(e);
                }

                this.DoAutoLayout();
                this.InvalidateView();
            }
        }

        /// <summary>
        /// Laying out before drawing keeps auto-layout legends current on each paint of the layout
        /// panel.
        /// </summary>
        private void WhenPaintLayout(object s, PaintEventArgs e)
        {
            this.DoLayout();

            _overlay.Draw(e.Graphics);
        }

        /// <summary>
        /// DateTime ticks are 100 ns, so dividing by 10000 gives milliseconds. After 200 ms, each
        /// 50 ms tick advances one stage: about 200 ms redraw, 250 capture, 300 overlay, then stop.
        /// </summary>
        void OnTick(object s, EventArgs e)
        {
            {
                DateTime now = DateTime.Now;
                Int64 tick;

                tick = (now.Ticks - _timerStart) / 10000;

                if (this.Enabled)
                {
                    if (tick >= 200)
                    {
                        try
                        {
                            switch (_timerState)
                            {
                                case 0:
                                    {
                                        // Redraw View.

                                        base.RedrawView();
                                        break;
                                    }
                                case 1:
                                    {
                                        // Get Image.

                                        this.GetImage();

                                        _layoutPanel.Invalidate();

                                        break;
                                    }
                                case 2:
                                    {
                                        // Render Overlay.

                                        this.DrawViewOverlay();
                                        break;
                                    }
                            }

                            // After stage 2 this reaches 3, and the block below stops the timer.
                            ++_timerState;
                        }
                        catch (Exception)
                        {
                            // Any failure ends the sequence, and the timer stops below.
                            _timerState = 3;
                        }
                    }
                }
                else
                {
                    _timerState = 3;
                }
            }

            // The timer stops and SignalMonitor runs when the page is disabled or all stages are
            // done.
            if (!this.Enabled || _timerState >= 3)
            {
                _refreshTimer.Enabled = false;
                this.SignalMonitor();
            }
        }

        /// <summary>
        /// Shifting by -Left/-Top lets the overlay, which works in layout-panel coordinates, land
        /// right on the view panel. Any exception is swallowed.
        /// </summary>
        private void DrawViewOverlay()
        {
            if (this.Enabled)
            {
                if (_viewPanel != null && !_viewPanel.IsDisposed)
                {
                    try
                    {
                        Graphics g = _viewPanel.CreateGraphics();

                        g.TranslateTransform(-_viewPanel.Left, -_viewPanel.Top);

                        _overlay.Draw(g);

                        // The using block disposes the Graphics after drawing.
                        using (g)
                        {
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// The old image is disposed first. Image.FromHbitmap makes its own copy of the GDI bitmap,
        /// so the native bitmap is deleted right away.
        /// </summary>
        private void GetImage()
        {
            unsafe
            {
                if (_image != null)
                {
                    _image.Dispose();
                }
                _image = null;

                HBITMAP__* hbmp = C.MakeHBitMapFromHWND(_viewPanel.Handle.ToInt32());
                IntPtr hbmp32 = new System.IntPtr(hbmp);

                _image = Image.FromHbitmap(hbmp32);
                C.DeleteObject(hbmp);
            }
        }

        /// <summary>
        /// Frames have no duplicate check, unlike legends. Each add schedules a refresh.
        /// </summary>
        private void ExecAddFrame(object rect)
        {
            _frames.Add(rect);

            this.InvalidateView();
        }

        /// <summary>
        /// Managed resources are released only when disposing. Base disposal runs even if the
        /// release throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.ReleaseResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }

    /// <summary>
    /// Layout page that edits legends: it toggles snap and auto layout, changes grid spacing, and
    /// adds or removes legends on the UI thread.
    /// </summary>
    public class GQLegendViewBox : GQLayoutViewBox
    {
        #region construction
        public GQLegendViewBox(GQViewBox view, RectangleF psz, RectangleF bnds) :
            base(view, psz, bnds)
        {
        }
        #endregion

        #region Action Manager
        /// <summary>
        /// Actions not matched here go to the base class and return at once. Handled ones also call
        /// UpdateState when a Viewer exists.
        /// </summary>
        public override bool HandleMenuItemAction(GSysMenuItem mi, GMenuItemActionInfo ai)
        {
            bool handled = true;

            switch ((int)ai.ActionId)
            {
                case (int)QAction.SnapToGrid:
                    {
                        bool snap = this.SnapToGrid;
                        // u8 is 1 when snap is off, so this simply flips SnapToGrid.
                        byte u8 = (byte)(!snap ? 1 : 0);

                        this.SnapToGrid = (u8 != 0);

                        break;
                    }
                case (int)QAction.AutoLayout:
                    {
                        bool auto = this.AutoLayout;
                        // Same flip as above, for AutoLayout.
                        byte u8 = (byte)(!auto ? 1 : 0);

                        this.AutoLayout = (u8 != 0);

                        break;
                    }
                // Grid spacing moves in steps of 5: horizontal for the H actions, vertical for the
                // V actions.
                case (int)QAction.IncGridH:
                    {
                        this.AdjustSpacing(5, 0);

                        break;
                    }
                case (int)QAction.DecGridH:
                    {
                        this.AdjustSpacing(-5, 0);

                        break;
                    }
                case (int)QAction.IncGridV:
                    {
                        this.AdjustSpacing(0, 5);

                        break;
                    }
                case (int)QAction.DecGridV:
                    {
                        this.AdjustSpacing(0, -5);

                        break;
                    }
                default:
                    {
                        handled = base.HandleMenuItemAction(mi, ai);

                        return handled;
                    }
            }

            if (this.Viewer != null)
            {
                this.UpdateState();
            }

            return handled;
        }
        #endregion

        #region public methods
        delegate void LegendDlg(GQLegend lgd);

        /// <summary>
        /// Marshalled with Invoke when called off the UI thread, which blocks until ExecAddLegend
        /// has run.
        /// </summary>
        public void AddLegend(GQLegend lgd)
        {
            if (this.InvokeRequired)
            {
                // Need to run on the GUI thread since updating views.
                LegendDlg method = new LegendDlg(this.ExecAddLegend);
                object[] args = new object[] { lgd };

                this.Invoke(method, args);
            }
            else
            {
                this.ExecAddLegend(lgd);
            }
        }

        /// <summary>
        /// Marshalled like AddLegend, blocking until ExecRemLegend has run.
        /// </summary>
        public void RemLegend(GQLegend lgd)
        {
            if (this.InvokeRequired)
            {
                // Need to run on the GUI thread since updating views.
                LegendDlg method = new LegendDlg(this.ExecRemLegend);
                object[] args = new object[] { lgd };

                this.Invoke(method, args);
            }
            else
            {
                this.ExecRemLegend(lgd);
            }
        }

        /// <summary>
        /// Uses MethodInvoker because there is no argument to pass.
        /// </summary>
        public void ClearLegends()
        {
            if (this.InvokeRequired)
            {
                // Need to run on the GUI thread since updating views.
                MethodInvoker method = new MethodInvoker(this.ExecClrLegends);

                this.Invoke(method);
            }
            else
            {
                this.ExecClrLegends();
            }
        }
        #endregion

        #region public properties
        protected override GVBWorker StartState
        {
            get
            {
                return Workers.NoSelection;
            }
        }
        #endregion

        #region protected methods
        /// <summary>
        /// Delete removes a line or point. Plus and minus change spacing by 5, horizontally with
        /// Ctrl held and vertically without. e.Handled mirrors the result.
        /// </summary>
        protected override bool HandleKeyDown(KeyEventArgs e)
        {
            bool handled;

            if (e.KeyCode == Keys.Delete)
            {
                this.RemoveLine();
                handled = true;
            }
            else if (e.KeyCode == Keys.Oemplus)
            {
                handled = true;

                if (e.Control)
                {
                    this.AdjustSpacing(5, 0);
                }
                else
                {
                    this.AdjustSpacing(0, 5);
                }
            }
            else if (e.KeyCode == Keys.OemMinus)
            {
                handled = true;

                if (e.Control)
                {
                    this.AdjustSpacing(-5, 0);
                }
                else
                {
                    this.AdjustSpacing(0, -5);
                }
            }
            else
            {
                handled = base.HandleKeyDown(e);
            }

            e.Handled = handled;

            return handled;
        }

        /// <summary>
        /// Grid bounds come from the overlay, and PerformLayout runs this after each relayout.
        /// </summary>
        protected override void CreateGridBounds()
        {
            _overlay.CreateGridBounds();
        }
        #endregion

        #region internal/private methods
        /// <summary>
        /// With Shift held, the selected line is cleared; otherwise the selected point is removed.
        /// The overlay is redrawn only when the overlay reports a change.
        /// </summary>
        private void RemoveLine()
        {
            bool invalidate;
            Keys kb = Control.ModifierKeys;

            if ((kb & Keys.Shift) == Keys.Shift)
            {
                invalidate = _overlay.ClearSelectedLine();
            }
            else
            {
                invalidate = _overlay.RemoveSelectedPoint();
            }

            if (invalidate)
            {
                this.RedrawOverlay();
            }
        }

        /// <summary>
        /// Offsets are added as given, so a width of 20 with hoff -5 becomes 15. The grid is then
        /// rebuilt before laying out and redrawing.
        /// </summary>
        private void AdjustSpacing(int hoff, int voff)
        {
            SizeF sp = _overlay.Spacing;

            sp.Width = (float)(sp.Width + hoff);
            sp.Height = (float)(sp.Height + voff);
            _overlay.Spacing = sp;
            _overlay.CreateGridBounds();
            this.DoLayout();
            this.RedrawOverlay();
        }

        /// <summary>
        /// A legend already in the list is ignored. The grid is rebuilt before DoLayout so legends
        /// are placed on the new grid.
        /// </summary>
        private void ExecAddLegend(GQLegend lgd)
        {
            if (!_legends.Contains(lgd))
            {
                _legends.Add(lgd);
                this.CreateGridBounds();

                this.DoLayout();
                this.InvalidateView();
            }
        }

        /// <summary>
        /// Only a legend that is in the list causes a grid rebuild, layout and refresh.
        /// </summary>
        private void ExecRemLegend(GQLegend lgd)
        {
            if (_legends.Contains(lgd))
            {
                _legends.Remove(lgd);
                this.CreateGridBounds();

                this.DoLayout();
                this.InvalidateView();
            }
        }

        /// <summary>
        /// An empty list does nothing. Unlike add and remove, no DoLayout is run here.
        /// </summary>
        private void ExecClrLegends()
        {
            if (_legends.Count > 0)
            {
                _legends.Clear();
                this.CreateGridBounds();
                this.InvalidateView();
            }
        }
        #endregion
    }

    /// <summary>
    /// Static helpers for alias XML text and view profiles. The private constructor stops instances
    /// being made.
    /// </summary>
    public class GLgdAliasXmlFormat
    {
        private GLgdAliasXmlFormat()
        {
        }

        /// <summary>
        /// Parses with the invariant culture, so "1.5" means 1.5 on any locale. Text that causes a
        /// FormatException gives 0.
        /// </summary>
        static private float ParseFloat(XmlElement elt, string attr)
        {
            float val;

            try
            {
                val = float.Parse(elt.GetAttribute(attr), CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                // if the real attr is invalid return 0
                return 0;
            }

            return val;
        }

        /// <summary>
        /// Number formatting is left to GCnv.R8ToString.
        /// </summary>
        static private void FormatDouble(StringBuilder builder, double val)
        {
            string str = GCnv.R8ToString(val);

            builder.Append(str);
        }

        /// <summary>
        /// Writes one AliasKey element holding the escaped key. The other attributes are fixed.
        /// </summary>
        static private void InsertAliasKey(StringBuilder builder, string key)
        {
            builder.Append("      <AliasKey Value=\"");
            builder.Append(SecurityElement.Escape(key));
            builder.Append("\" Comment=\"\" Src=\"\" Dsc=\"\" W=\"0\" P=\"6\" />\n");
        }

        /// <summary>
        /// Writes a full AliasEntry: the key, then the value as a StringRef. Both strings come from
        /// null-terminated byte strings and are XML-escaped.
        /// </summary>
        static unsafe private void InsertStringEntry(StringBuilder builder, KString* key, KString* val)
        {
            builder.Append("    <AliasEntry>\n");

            string str;

            unsafe
            {
                str = SecurityElement.Escape(new string(key->_string));
            }
            builder.Append("      <AliasKey Value=\"");
            builder.Append(str);
            builder.Append("\" Comment=\"\" Src=\"\" Dsc=\"\" W=\"0\" P=\"6\" />\n");

            builder.Append("      <AliasValue>\n");

            sbyte* cstr;

            unsafe
            {
                cstr = val->_string;
            }
            builder.Append("        <StringRef Text=\"");
            builder.Append(SecurityElement.Escape(new string(cstr)));
            builder.Append("\" />\n");

            builder.Append("      </AliasValue>\n");
            builder.Append("    </AliasEntry>\n");
        }

        /// <summary>
        /// An empty string is left unchanged. Otherwise StringTrimLeft runs, and then one character
        /// is deleted when StringFindChar reports '/' (47) at position 1.
        /// </summary>
        unsafe static public void RemLeadingSlaOrSpa(KString *frame)
        {
            bool slash;

            {
                unsafe
                {
                    slash = (frame->_len != 0);
                }
            }

            if (slash)
            {
                C.StringTrimLeft(frame);

                const uint slashChar = 47;

                if (C.StringFindChar(frame, slashChar, 1) == 1)
                {
                    C.StringDelete(frame, 1, 1);
                }
            }
        }

        /// <summary>
        /// Each call gets the service from the main window, and the service builds the document.
        /// </summary>
        static public XmlDocument GetProfile(GQViewBox pge)
        {
            GModel md = C.GetMainWnd();
            GCadViewService svc = md.CadViewService;
            XmlDocument xdoc = svc.GetProfile(pge);

            return xdoc;
        }

        /// <summary>
        /// Loads into a copy of the name. When the service returns a positive result, the profile
        /// is saved back under that same name.
        /// </summary>
        static public void LoadProfile(GQViewBox pge, GSysString profName)
        {
            GModel md = C.GetMainWnd();
            GCadViewService svc = md.CadViewService;

            GSysString profName2 = new GSysString(profName);

            if (svc.LoadProfile(pge, profName2) > 0)
            {
                svc.SaveProfile(pge, profName2);
            }
        }

        /// <summary>
        /// A null name does nothing.
        /// </summary>
        static public void SaveProfile(GQViewBox pge, GSysString profName)
        {
            if (profName != null)
            {
                GModel md = C.GetMainWnd();
                GCadViewService svc = md.CadViewService;

                svc.SaveProfile(pge, profName);
            }
        }

        /// <summary>
        /// The given document is handed to the service unchanged.
        /// </summary>
        static public void SetProfile(GQViewBox pge, XmlDocument old)
        {
            GModel md = C.GetMainWnd();
            GCadViewService svc = md.CadViewService;

            svc.SetProfile(pge, old);
        }
    }
}

namespace Apl
{
    /// <summary>
    /// Apply dialog. Title, Info and Name are write-only and copy a GString's Value into the
    /// matching control.
    /// </summary>
    public class GApplyBox : GSysApplyBox
    {
        #region construction
        public GApplyBox()
        {
        }
        #endregion

        #region public properties
        public virtual GString Title
        {
            set
            {
                this.Text = value.Value;
            }
        }
        public virtual GString Info
        {
            set
            {
                this.InfoText.Text = value.Value;
            }
        }
        public virtual GString Name
        {
            set
            {
                this.ObjectName.Text = value.Value;
            }
        }
        /// <summary>
        /// Reads the dialog's check box directly.
        /// </summary>
        public virtual bool IsChecked
        {
            get
            {
                return this.CheckBx.Checked;
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// True only when the dialog closes with OK.
        /// </summary>
        public unsafe bool ShowOk(DBsU u, TypeId.QDaTy typ, KString *name, int idx, GString title)
        {
            return (this.Show(u, typ, name, idx, title) == DialogResult.OK);
        }
        /// <summary>
        /// Same test as above, using ShowForm.
        /// </summary>
        public bool ShowOk()
        {
            DialogResult res;

            return ((res = this.ShowForm()) == DialogResult.OK);
        }
        #endregion
    }
}
