/*
 * A panel that holds one PictureBox and keeps the image's aspect ratio inside the panel. While the
 * box stretches its image, every resize recomputes the box's bounds to the largest aspect-correct
 * rectangle that fits. That rectangle is scaled to 90% and centred. The panel creates and owns the
 * PictureBox and disposes it with itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GSys
{
    public partial class GSysAutoSizePicBox: Panel
    {
        public GSysAutoSizePicBox() {
            bool ok = false;
            try {
                InitInst();
                ok = true;
            } finally {
                if (!ok)
                    Dispose(true);
            }
        }

        /// <summary>
        /// Only the setter is overridden; reads use the inherited getter. True switches to stretch
        /// mode and lays out at once. False centres the image and fills the panel, but only when
        /// the mode actually changes.
        /// </summary>
        public override bool AutoSize {
            set {
                if (value) {
                    if (_PictureBox.SizeMode != PictureBoxSizeMode.StretchImage)
                        _PictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                    this.UpdSize();
                }
                else {
                    if (_PictureBox.SizeMode != PictureBoxSizeMode.CenterImage) {
                        _PictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
                        _PictureBox.Dock = DockStyle.Fill;
                    }
                }
            }
        }

        /// <summary>
        /// The layout is fixed before the base class raises Resize.
        /// </summary>
        protected override void OnResize(EventArgs ea) {
            this.UpdSize();
            base.OnResize(ea);
        }

        /// <summary>
        /// Does nothing in CenterImage mode or without an image. The box first fills the panel's
        /// width. If the height that gives is too tall, the box fills the height instead. For
        /// example, a 400x100 image in a 200x100 panel gives 200x50, scaled to 180x45 at Left 10
        /// and Top 27.5 before rounding. A 100x400 image gives 25x100 instead.
        /// </summary>
        protected void UpdSize() {
            if (_PictureBox.SizeMode == PictureBoxSizeMode.StretchImage) {
                Image im = _PictureBox.Image;
                if (im != null) {
                    double w0 = this.Width;
                    double h0 = this.Height;
                    double w = im.Width;
                    double h = im.Height;

                    double ratio = w/h;
                    double w_ = w0;
                    double h_ = w0/ratio;
                    if (w0/w*h > h0) {
                        h_ = h0;
                        w_ = ratio*h0;
                    }

                    double margin = 0.9;
                    w = w_*margin;
                    h = h_*margin;

                    // Docking must be off, or the explicit bounds below would be overridden.
                    _PictureBox.Dock = DockStyle.None;
                    _PictureBox.Width = Module1.RoundToInt(w);
                    _PictureBox.Height = Module1.RoundToInt(h);
                    _PictureBox.Left = Module1.RoundToInt((w0 - w)*0.5);
                    _PictureBox.Top = Module1.RoundToInt((h0 - h)*0.5);
                }
            }
        }

        private void InitInst() {
            PictureBox pc = new PictureBox();
            _PictureBox = pc;
            pc.SizeMode = PictureBoxSizeMode.StretchImage;
            _PictureBox.Dock = DockStyle.None;

            this.Controls.Add(_PictureBox);
        }

        private void DisposePictureBox() {
            if (_PictureBox != null)
                _PictureBox.Dispose();
            _PictureBox = null;
        }

        /// <summary>
        /// The picture box is disposed first; the finally block makes sure base disposal still runs
        /// if that throws.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) try {
                this.DisposePictureBox();
            } finally {
                base.Dispose(true);
            } else
                base.Dispose(false);
        }


        protected PictureBox _PictureBox;
    }
}
