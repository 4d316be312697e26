using System;
using GSys;

namespace Apl
{
    /// <summary>
    /// Mask page of the active statement of the main command buffer, for statements that support a mask.
    /// </summary>
    public class GQStmMaskPage : GQMaskPage
    {
        private GQMainLSEPage _LSEPage;

        public GQStmMaskPage(GXmlElement xml) : base(xml)
        {
            _TypeOfItems = typeof(GKQStatement);
        }

        public void AddDelegates(GQMainLSEPage page)
        {
            _LSEPage = page;
            page.LSEActiveLineChanged += new LSEActiveLineChangedEventHandler(OnLSEActiveLineChanged);
        }

        public void OnLSEActiveLineChanged(object sender, LSEActiveLineChangedEventArgs ea)
        {
            GKQStatement stm = ea._Statement;
            ActiveObj = (stm != null && stm.SupportsMask) ? stm : null;
            if (InvokeRequired)
                BeginInvoke(new Action(PaintAll));
            else
                PaintAll();
        }

        /// <summary>
        /// The statement lives in the command buffer: reloading takes the buffer's active line again.
        /// </summary>
        public override void ReLoadObjectFromDB()
        {
            if (_LSEPage != null)
                OnLSEActiveLineChanged(this, new LSEActiveLineChangedEventArgs(_LSEPage.ActiveLineOk ? _LSEPage.ActiveStatement : null));
        }

        public override void DscObjectChanged()
        {
            PaintAll();
        }
    }
}
