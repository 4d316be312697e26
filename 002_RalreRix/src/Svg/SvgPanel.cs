/*
 * A WinForms panel that renders SVG content, held in one SvgObject, onto its surface. The content
 * comes from a file path set through SourceFile or an XML node set through SourceXml; each change
 * invalidates the panel so OnPaint redraws it at the panel's full width and height. Dispose
 * releases the SvgObject and clears the reference, after which OnPaint draws nothing.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;


namespace Svg {
    #region SvgPanel

    [ToolboxBitmap(typeof(SvgPanel))]
    [ToolboxItem(true)]
    public class SvgPanel : Panel {

        #region private
        private bool _stopPaint;
        private SvgObject _svgObject;

        #endregion private

        #region Implementation


        public SvgPanel() {
            // Double buffering with all painting in the paint message avoids flicker, and
            // ResizeRedraw repaints on every resize so the drawing follows the new size.
            // SupportsTransparentBackColor must be set before BackColor is made Transparent,
            // because the control rejects a transparent colour otherwise.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.BackColor = Color.Transparent;
            this.BorderStyle = BorderStyle.FixedSingle;

            _svgObject = new SvgObject();
        }
        #endregion Implementation

        #region Properties
        [Category("Svg")]
        [Bindable(true)]
        [Editor(typeof(SvgFileNameEditor), typeof(UITypeEditor))]
        [Description("Path to the svg-File")]
        public String SourceFile {
            get {
                return _svgObject.SvgFileName;
            }
            // SvgFileNameChanged is raised after invalidating, on every assignment, even when the
            // path is unchanged.
            set {
                _svgObject.SvgFileName = value;
                this.Invalidate();
                // raise the event 'SvgFileNameChanged'
                if (SvgFileNameChanged != null)
                    SvgFileNameChanged(this, new EventArgs());
            }
        }

        [Category("Svg")]
        [Description("XmlNode of svg-fragment")]
        public XmlNode SourceXml {
            get {
                return _svgObject.SvgNode;
            }
            set {
                // A null node is ignored, so removing the content needs Clear instead.
                if (value != null) {
                    _svgObject.SvgNode = value;
                    this.Invalidate();
                }
            }
        }

        [Browsable(false)]
        public void Clear() {
            _svgObject.Clear();
            this.Invalidate();
        }

        #endregion Properties

        #region Event-handling
        // ################################################################################# event section #
        #region Events

        public event SvgPanelFileHandler SvgFileNameChanged;

        #endregion

        #region Overrides

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (_svgObject != null) {
                _svgObject.Draw(e.Graphics, this.Width, this.Height);
            }
        }
        #endregion

        #region From IDisposable
        protected override void Dispose(bool disposing) {
            if (_svgObject != null) {
                _svgObject.Dispose();
                _svgObject = null;
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion
    }
    #endregion SvgPanel
}
