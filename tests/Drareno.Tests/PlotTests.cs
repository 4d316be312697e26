/*
 * Checks the plot controls by drawing them to bitmaps and counting pixels of one colour. The quad
 * view's four plots and a histogram must lay out, draw points, and show the selection colour only
 * once a point is selected, and a dragged frame must zoom in. Small subclasses reach the protected
 * mouse handlers directly, and one test checks that a point list's Locked flag makes a second
 * thread wait until it is cleared.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Drareno.PlotControls;
using Drareno.PlotControls.Data;
using Xunit;

namespace Drareno.Tests
{
    public class PlotTests
    {
        /// <summary>
        /// Renders the control off-screen at its current size and counts pixels whose ARGB equals
        /// the colour exactly, so blended edge shades are not counted; a control of zero width or
        /// height makes the Bitmap constructor throw.
        /// </summary>
        static int Count(Control c, Color col)
        {
            using (var bmp = new Bitmap(c.Width, c.Height))
            {
                c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
                int n = 0;
                for (int y = 0; y < bmp.Height; y++)
                    for (int x = 0; x < bmp.Width; x++)
                        if (bmp.GetPixel(x, y).ToArgb() == col.ToArgb()) n++;
                return n;
            }
        }

        // The measurement plots of the quad view draw their points, unselected in one colour and selected in another.
        [Fact]
        public void QuadViewPlotsDrawTheirPointsAndSelection()
        {
            var polar = new PolarPlotControl();
            var linear = new LinearPlotControl();
            var dev = new DevControl();
            var plane = new PlaneControl();
            // The histogram sits beside the 600-wide quad, in the right third of the 900 by 600
            // form, rather than in one of the quad's slots.
            var hist = new HistControl { Bounds = new Rectangle(600, 0, 300, 300) };
            for (int i = 0; i < 12; i++)
            {
                polar.Points.Add(new Point2d(i, i * 30, (i % 3) * 0.01f));
                linear.Points.Add(new Point2d(i, i, (i % 3) * 0.01f));
                // (i % 4) * 0.01 - 0.015 cycles through -0.015, -0.005, 0.005 and 0.015, so the
                // deviations lie on both sides of zero.
                dev.Deviations.Add(new Deviation(i, (i % 4) * 0.01f - 0.015f));
                hist.Deviations.Add(new Deviation(i, (i % 4) * 0.01f - 0.015f));
                // i % 4 and i / 4 spread the twelve points over a four by three grid.
                plane.Points.Add(new Point3d(i, i % 4, i / 4, (i % 3) * 0.01f));
            }
            var quad = new QuadControl { Size = new Size(600, 600) };
            quad.TopLeft = polar; quad.TopRight = linear; quad.BottomLeft = dev; quad.BottomRight = plane;
            using (var form = new Form { ClientSize = new Size(900, 600) })
            {
                form.Controls.Add(quad);
                form.Controls.Add(hist);
                form.Show();
                Assert.True(Count(hist, hist.UnselectedColor) > 0, "the histogram draws no bar");
                foreach (ControlBase c in new ControlBase[] { polar, linear, dev, plane })
                {
                    // Lime as the selection colour keeps selected pixels apart from the Blue the
                    // test expects for unselected points.
                    c.SelectedColor = Color.Lime;
                    Assert.True(c.Width > 250 && c.Height > 250, c.GetType().Name + " not laid out: " + c.Size);
                    Assert.True(Count(c, Color.Blue) > 0, c.GetType().Name + " draws no point");
                    if (c != plane) // the plane draws every arrow head in the selection colour
                        Assert.True(Count(c, Color.Lime) == 0, c.GetType().Name + " shows a selection before any");
                }
                polar.Points.SetSelected(3, true);
                linear.Points.SetSelected(3, true);
                dev.Deviations.SetSelected(3, true);
                foreach (Control c in new Control[] { polar, linear, dev })
                    Assert.True(Count(c, Color.Lime) > 0, c.GetType().Name + " does not show the selection");
            }
        }
    

        class ClickDev : DevControl
        {
            public void Click(int x, int y)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            }
        }

        // A click on the deviation plot after points came in since its last paint selects nothing and does not throw.
        [Fact]
        public void ClickOnDeviationsAddedSinceLastPaintDoesNotThrow()
        {
            // The control is never shown, so it has not painted before the click.
            var dev = new ClickDev { Size = new Size(300, 300) };
            for (int i = 0; i < 5; i++)
                dev.Deviations.Add(new Deviation(i, 0.01f));
            dev.Click(150, 150);
            Assert.False(dev.Deviations.IsSelected(0));
        }

        // While the plot holds its point list locked, a second thread that locks it waits its turn instead of throwing.
        [Fact]
        public void SecondThreadLockingAListWaitsForTheFirst()
        {
            var list = new Point2dList();
            Exception err = null;
            list.Locked = true;
            // The second thread sets Locked and clears it again, keeping any exception in err for
            // the messages below.
            var b = new Thread(() => { try { list.Locked = true; list.Locked = false; } catch (Exception e) { err = e; } }) { IsBackground = true };
            b.Start();
            // Still running after 200 ms means the thread is blocked on the lock the test thread
            // holds.
            Assert.False(b.Join(200), "the second thread did not wait: " + err);
            list.Locked = false;
            Assert.True(b.Join(5000), "the second thread never got the lock");
            Assert.Null(err);
        }

        class DragPolar : PolarPlotControl
        {
            public void Drag(int x0, int y0, int x1, int y1)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x0, y0, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x1, y1, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
            }
        }

        // Dragging a frame over a plot zooms into it, so points outside the frame leave the view.
        [Fact]
        public void DraggingAFrameZoomsIn()
        {
            var polar = new DragPolar { Size = new Size(300, 300) };
            for (int i = 0; i < 36; i++)
                polar.Points.Add(new Point2d(i, i * 10, 0.01f));
            using (var form = new Form { ClientSize = polar.Size })
            {
                form.Controls.Add(polar);
                form.Show();
                int before = Count(polar, Color.Blue);
                // The frame spans 100 by 100 pixels of the 300 by 300 plot, a ninth of its area.
                polar.Drag(160, 40, 260, 140);
                int after = Count(polar, Color.Blue);
                // Some blue pixels must remain, but fewer than half, so the zoom keeps part of the
                // points in view.
                Assert.True(after > 0 && after < before / 2, before + " -> " + after);
            }
        }
    }
}
