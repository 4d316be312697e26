/*
 * A top-most dialog, centred on its parent, that holds one top-docked text box above Ok and Cancel
 * buttons; callers fill it with ApplyText and read it back with getText. InitInst sizes the form
 * from the main window and builds the controls, and only then sets Ready. OnResize depends on that
 * flag: each resize sets the box to the client height minus 50, but resizes raised while the form
 * is still being built are ignored.
 */
using GSys;
using System;
using System.Windows.Forms;

namespace Apl
{
    public partial class GQEditTextDialog : GSysBaseForm
    {
        private Label _Label;
        private GSysFRTextBox _EditBox;
        private Button _Cancel;
        private Button _Ok;
        /// <summary>
        /// False until InitInst has created _EditBox, so the resize events raised by setting Width
        /// and Height in InitInst skip the box instead of touching a null field.
        /// </summary>
        private Boolean _Ready;
        public GQEditTextDialog()
        {
            try
            {
                InitInst();
            }
            catch
            {
                // If building the controls fails, the partly built form is disposed before the
                // exception is rethrown.
                base.Dispose(true);
                throw;
            }
        }

        public Boolean Ready
        {
            get { return (this._Ready); }
            set { this._Ready = value; }
        }

        public void ApplyText(String s)
        {
            this._EditBox.Text = s;
        }

        public String getText()
        {
            return (this._EditBox.getText());
        }

        protected override void OnResize(EventArgs ea)
        {
            this.ResizeToParent();
            base.OnResize(ea);
        }

        private void InitInst()
        {

            this._Ready = false;
            int w = Module1.GetMainWnd().ClientSize.Width;
            int h = Module1.GetMainWnd().ClientSize.Height;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit Dialog";
            this.TopMost = true;
            this.Width = 1250;
            // Height is 80 percent of the main window's client height in integer math, e.g. 1000
            // gives 800.
            this.Height = h * 80 / 100;

            w = this.ClientSize.Width;
            h = this.ClientSize.Height;

            _Cancel = CreateCancelButton(w, h, "Cancel");
            _Cancel.TabIndex = 1;

            _Ok = CreateOkButton(w, h, "Ok");
            _Ok.TabIndex = 2;

            this._EditBox = new GSysFRTextBox();
            this._EditBox.Font = Module1.GetFnts().GetFontOrDef(new GSysString("AB"), -15f);
            this._EditBox.Dock = System.Windows.Forms.DockStyle.Top;
            // Leaves the bottom 50 pixels of the client area below the top-docked box;
            // ResizeToParent keeps the same margin.
            this._EditBox.Height = h - 50;

            this.Controls.Add(this._EditBox);
            this.Controls.Add(this._Ok);
            this.Controls.Add(this._Cancel);

            this._Ready = true;
        }

        private void ResizeToParent()
        {
            if (this.Ready)
            {
                int h = this.ClientSize.Height;
                this._EditBox.Height = h - 50;
            }
        }




    }
}
