/*
 * Shows a bitmap picture, an SVG drawing or neither inside a parent control, optionally with a
 * resizable text box and always with a Cancel button. ExecUsePicAndText is the main entry point:
 * it loads SVG from XML or a picture from a byte stream, then shows or hides the text box and
 * moves the Cancel button near the parent's bottom-right corner. Each layout method clears the
 * parent's controls, re-adds the Cancel button and docks the wanted children. Each one records the
 * shown view in _Active, which Empty and HideText later read. The constructor builds every child
 * control through InitInst, so all members expect them to exist.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace GSys
{
    public class GPicTextBoxBase : IDisposable
    {
        Control _Parent = null;
        Button _CancelBut = null;

        GPictureTextBox _TextBox = null;
        GSysAutoSizePicBox _PictureBox = null;
        private GSysSVGPanel _SVGPanelBox = null;
        /// <summary>
        /// Holds _PictureBox, _SVGPanelBox or null when only the text box is laid out.
        /// </summary>
        Object _Active = null;
        Splitter _Splitter = null;

        #region "construction"
        public GPicTextBoxBase(Control p) 
        {
            _Parent = p;
            InitInst();
        }
        /// <summary>
        /// Disposes the picture box and SVG panel and nulls their fields, so a second call skips
        /// them.
        /// </summary>
        void DisposeBoxes()
        {
            GSysAutoSizePicBox pb = _PictureBox;
            if (pb != null)
            {
                pb.Dispose();
            }
            _PictureBox = null;
            GSysSVGPanel sp = _SVGPanelBox;
            if (sp != null)
            {
                sp.Dispose();
            }
            _SVGPanelBox = null;

        }
        #endregion

        #region "properties"

        public Boolean TextBoxVisible { 
            get { return _TextBox.BoxVisible; }
            set { _TextBox.BoxVisible = value; } 
        }

        public Boolean TextBoxAutoSize
        {
            get { return _TextBox.BoxAutoSize; }
            set { _TextBox.BoxAutoSize = value; }
        }

        /// <summary>
        /// True only when no picture or SVG view is active and the text box also reports empty.
        /// </summary>
        public Boolean Empty { get { return _Active == null && _TextBox.Empty; } }

        public Boolean PicAutoSize
        {
            set { _PictureBox.AutoSize = value; }
        }
        
        #endregion

        #region "interface"
        /// <summary>
        /// The layout switches to the picture view only when loading succeeds; on failure the
        /// current layout stays.
        /// </summary>
        public Boolean PicFromByteStream(GSysByteStream bts)
        {
            Boolean ok = _PictureBox.PicFromByteStream(bts);
            if (ok)
            {
                UsePic();
            }
            return ok;
        }

        public void ClearText()
        {
            _TextBox.ClearText();
        }

        public Boolean ApplyNativeFont(string fna, string style, string us,
            Double fsz)
        {
          return  _TextBox.ApplyNativeFont(fna,style,us,fsz);
        }

        public void ApplyFont(int fid)
        {
            _TextBox.ApplyFont(fid);
        }
        public void ApplyFonts()
        {
            _TextBox.ApplyFonts();
        }

        /// <summary>
        /// SVG wins over the byte stream. A non-null top means bts is ignored, even when no svg
        /// element is found. Example: info "x" with top and bts both null shows the text box alone;
        /// info null with nothing loaded returns false without moving the button.
        /// </summary>
        public Boolean ExecUsePicAndText(string info,GSysByteStream bts,
            GXmlElement top)
        {
           Boolean op = false;
           if (top != null)
           {
               GXmlElement svg = top.FindNamedXmlEle("svg");
               if (svg != null)
               {
                   op = true;
                   _SVGPanelBox.SourceXml = svg.XmlEle;
                   UseSVG();
               }
           }
           else if (bts != null)
           {
                op = true;
                // op is already true here, so the picture layout is used even if loading fails.
                if (_PictureBox.PicFromByteStream(bts))
                {
                    UsePic();
                }
                _PictureBox.AutoSize = true;
                // After a successful load this second call does nothing, because the guard in
                // UsePic sees the picture already active with a visible text box.
                UsePic();
           }
            if (info != null)
            {
                AddTextBox();
                _TextBox.ResizeBox(info);
                // With text but no loaded content, the layout falls back to the text box filling
                // the parent.
                if (!op)
                {
                    ClearPic();
                }
            }
            else if (op)
            {
                HideText();
            }
            else
            {
                return false;
            }

            {
               int w = _Parent.Width;
               int h = _Parent.Height;
               // Uses the parent's current size. For a 400×300 parent the button lands at (300,
               // 260). BringToFront keeps it above the docked children.
               Point pp = new Point(w - 100, h -40);
               _CancelBut.Location = pp;

                _CancelBut.BringToFront();
            }
            return true;
        }
        #endregion

        #region "implementation"
        /// <summary>
        /// Resets to a layout with only the Cancel button and a text box that fills the parent.
        /// </summary>
        protected void ClearPic()
        {
            _Parent.Controls.Clear();
            _Parent.Controls.Add(_CancelBut);

            _TextBox.Dock = DockStyle.Fill;
            AddTextBox();
            _Active = null;

        }

        protected void UsePic()
        {

            // Rebuilds only when the text box is hidden or another view is active. Otherwise the
            // existing layout is kept as is.
            if (!_TextBox.BoxVisible || _Active != _PictureBox)
            {
                _Parent.Controls.Clear();
                _Parent.Controls.Add(_CancelBut);
                _Splitter.Dock = DockStyle.Bottom;
                _PictureBox.Dock = DockStyle.Fill;
                _TextBox.Dock = DockStyle.Bottom;

                // Adding the picture, then the splitter, then the text box sets how WinForms docks
                // them, so keep this sequence.
                _Parent.Controls.Add(_PictureBox);
                _Parent.Controls.Add(_Splitter);
                AddTextBox();
                _Active = _PictureBox;
            }

        }

        protected void UseSVG()
        {

            // Same guard and add order as UsePic, but for the SVG panel.
            if (!_TextBox.BoxVisible || _Active != _SVGPanelBox)
            {
                _Parent.Controls.Clear();
                _Parent.Controls.Add(_CancelBut);
                _Splitter.Dock = DockStyle.Bottom;
                _SVGPanelBox.Dock = DockStyle.Fill;
                _TextBox.Dock = DockStyle.Bottom;

                _Parent.Controls.Add(_SVGPanelBox);
                _Parent.Controls.Add(_Splitter);
                AddTextBox();
                _Active = _SVGPanelBox;
            }

        }

        /// <summary>
        /// When neither view is active, nothing changes.
        /// </summary>
        protected void HideText()
        {
            
            Object activ = _Active;
            if (activ == _SVGPanelBox)
            {
                UseSVGOnly();
            }
            else if (activ == _PictureBox)
            {
                UsePicOnly();
            }
        }
        /// <summary>
        /// Climbs the parent chain to the first GSysTabPage and asks it to hide its info box. With
        /// no such ancestor, the click has no effect.
        /// </summary>
        protected void WhenCancelClick(Object sender, EventArgs ea)
        {
            Control cp = _Parent;
            Control cnn;
            while ((cnn = cp.Parent) != null)
            {
                cp = cnn;
                GSysTabPage ftabpg = cnn as GSysTabPage;
                if (ftabpg != null)
                {
                    ftabpg.HideInfoBox();
                    break;
                }
            }
        }
        protected void ResizeTextBox(string s)
        {
            _TextBox.ResizeBox(s);
        }
        void InitInst()
        {
            _TextBox = new GPictureTextBox();
            _TextBox.Font = Module1.GetFonts().GetFontOrDef(
                new GSysString("AB"), -10);
            _SVGPanelBox = new GSysSVGPanel();
            _PictureBox = new GSysAutoSizePicBox();
            _Splitter = new Splitter();
            // Anchor None keeps the button from following resizes. ExecUsePicAndText positions it
            // explicitly instead.
            GStdButton but = (GStdButton)(_CancelBut = new GStdButton());
            but.Anchor = AnchorStyles.None;
            but.Text = "Cancel";
            but.Click += new EventHandler(WhenCancelClick);
            // Builds the starting layout, so _Parent must already be set.
            ClearPic();
        }
        #endregion

        private void UseSVGOnly()
        {
            _Parent.Controls.Clear();
            _Parent.Controls.Add(_CancelBut);
            // The text box is hidden and left out of Controls; a later AddTextBox re-adds it.
            _TextBox.BoxVisible = false;
            _SVGPanelBox.Dock = DockStyle.Fill;
            _Parent.Controls.Add(_SVGPanelBox);
            _Active = _SVGPanelBox;
        }
        private void UsePicOnly()
        {
            _Parent.Controls.Clear();
            _Parent.Controls.Add(_CancelBut);
            _TextBox.BoxVisible = false;
            _PictureBox.Dock = DockStyle.Fill;
            _Parent.Controls.Add(_PictureBox);
            _Active = _PictureBox;
        }

        private void ClearParentControls()
        {
            _Parent.Controls.Clear();
            _Parent.Controls.Add(_CancelBut);
        }

        void AddTextBox()
        {
            _TextBox.BoxVisible = true;
            // The check stops the text box being added twice when the layout was not cleared
            // first.
            if (!_Parent.Controls.Contains(_TextBox))
            {
                _Parent.Controls.Add(_TextBox);
            }
        }
        protected virtual void Dispose(Boolean disposing)
        {
            // Only the picture box and SVG panel are released, and only when called through
            // Dispose.
            if (disposing)
            {
                DisposeBoxes();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
