using System;
using GSys;

namespace Apl
{
    /// <summary>
    /// Page that shows a picture, an SVG drawing or a text (the logo box and the main picture-text box).
    /// Linked to the DB event dispatcher, it shows the name of the object chosen in a DB tree.
    /// </summary>
    public class GQPicTextBox : GSysSWFControl
    {
        private GPicTextBoxBase _PicText;

        private DBsObjChangedEventHandler _DBsObjChangedDlg;

        public GQPicTextBox()
        {
            _PicText = new GPicTextBoxBase(this);
        }

        public GPicTextBoxBase PicText { get { return _PicText; } }

        /// <summary>
        /// Removes picture, drawing and text.
        /// </summary>
        public void ClearPicAndText()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(ClearPicAndText));
                return;
            }
            _PicText.ClearText();
            _PicText.ExecUsePicAndText(null, null, null);
        }

        public void AddDelegates()
        {
            if (_DBsObjChangedDlg == null)
            {
                _DBsObjChangedDlg = new DBsObjChangedEventHandler(OnDBsObjChanged);
                Module1.GetDBsEvntDispatcher().DBsObjChanged += _DBsObjChangedDlg;
            }
        }

        public void RemoveDelegates()
        {
            if (_DBsObjChangedDlg != null)
            {
                Module1.GetDBsEvntDispatcher().DBsObjChanged -= _DBsObjChangedDlg;
                _DBsObjChangedDlg = null;
            }
        }

        public void OnDBsObjChanged(object s, DBsObjChangedEventArgs ea)
        {
            GQDBsNameDataNode obj = ea.DBsObj;
            if (obj != null && obj.EnbShow && IsInContainer)
            {
                if (InvokeRequired)
                    Invoke(new Action<string>(ShowText), obj.DBsTypeAndName);
                else
                    ShowText(obj.DBsTypeAndName);
            }
        }

        private void ShowText(string text)
        {
            _PicText.ExecUsePicAndText(text, null, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveDelegates();
                _PicText.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
