/*
 * Provides the design-time behavior of a WizardControl. AssociatedComponents reports the wizard's
 * pages as part of the control, and the design grid is turned off. WndProc intercepts left-button
 * down and double-click messages while the primary selection is a WizardControl. It converts the
 * mouse position from the wizard's client coordinates to the client coordinates of its TabControl,
 * so that the tab control can hit-test clicks. A double click that the tab control claims is
 * consumed and never reaches the base designer; every other message is passed on. The selection
 * service is looked up once and then cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace CyveRio.MagicLibrary.Controls
{
    public class WizardControlDesigner : ParentControlDesigner
    {
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONDBLCLK = 0x0203;

        private ISelectionService _selectionService = null;

        #region public method
        public override ICollection AssociatedComponents
        {
            get
            {
                // Returns the wizard's pages only when the designed control is a WizardControl;
                // otherwise the base collection is returned.
                if (Control is WizardControl)
                    return ((WizardControl)Control).WizardPages;
                return base.AssociatedComponents;
            }
        }
        #endregion

        protected override bool DrawGrid
        {
            get { return false; }
        }

        public ISelectionService SelectionService
        {
            get
            {
                // Fetched from the design host on first use and reused on every later access.
                if (_selectionService == null)
                    _selectionService = (ISelectionService)this.GetService(typeof(ISelectionService));
                return _selectionService;
            }
        }

        protected override void WndProc(ref Message msg)
        {
            if (msg.Msg == WM_LBUTTONDOWN)
            {
                // The checks use the selected component, which is not necessarily the control this
                // designer is attached to.
                WizardControl wiz = SelectionService.PrimarySelection as WizardControl;
                if (wiz != null)
                {
                    TabControl tc = wiz.TabControl;
                    if (tc != null)
                    {
                        // Get the x & y cordinates of the mouse...
                        int x = (short)((int)((IntPtr)msg.LParam) & 0xFFFF);
                        // The high word holds y. The short cast sign-extends it just as it does x,
                        // so 0xFFFF becomes -1 and positions left of or above the wizard stay
                        // negative.
                        int y = (short)(((int)((IntPtr)msg.LParam) & 0xFFFF0000) >> 16);

                        // Build a Point out of the x & ys..
                        Point screenPoint = wiz.PointToScreen(new Point(x, y));

                        // Build a client point from the screenPoint...
                        Point clientPoint = tc.PointToClient(screenPoint);

                        // Perform an external hit test
                        tc.ExternalMouseTest(msg.HWnd, clientPoint);
                    }
                }
            }
            else if (msg.Msg == WM_LBUTTONDBLCLK)
            {
                // Uses the same coordinate conversion as the button-down branch. When
                // WantDoubleClick returns true, the method returns before base.WndProc, so the
                // designer never sees that double click.
                WizardControl wiz = SelectionService.PrimarySelection as WizardControl;
                if (wiz != null)
                {
                    TabControl tc = wiz.TabControl;
                    if (tc != null)
                    {
                        // Get the x & y cordinates of the mouse...
                        int x = (short)((int)((IntPtr)msg.LParam) & 0xFFFF);
                        int y = (short)(((int)((IntPtr)msg.LParam) & 0xFFFF0000) >> 16);

                        // Build a Point out of the x & ys..
                        Point screenPoint = wiz.PointToScreen(new Point(x, y));

                        // Build a client point from the screenPoint...
                        Point clientPoint = tc.PointToClient(screenPoint);

                        // Test if the control wants this doubleclick
                        if (tc.WantDoubleClick(msg.HWnd, clientPoint))
                            return;
                    }
                }
            }

            // Reached by every message that was not consumed above.
            base.WndProc(ref msg);
        }

    }
}
