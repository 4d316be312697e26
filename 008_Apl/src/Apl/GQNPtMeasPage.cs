using System;
using GSys;

namespace Apl
{
    /// <summary>
    /// The measuring page: the NPt table of the points being measured, with the visual measuring page
    /// beside it; device messages that arrive while it waits for the user repaint it.
    /// </summary>
    public class GQNPtMeasPage : GQEditNPtPage
    {
        private GQVisuMeasPage _VisuMeasPage;

        private UnsolMsgFromDMEEventHandler _UnsolMsgDlg;

        public GQNPtMeasPage(GXmlElement xml) : base(xml)
        {
        }

        public GQVisuMeasPage VisuMeasPage { get { return _VisuMeasPage; } }

        /// <summary>
        /// Creates the visual measuring page in the right container and links it to the CAD events.
        /// </summary>
        public void CreateVisuMeasPage()
        {
            if (_VisuMeasPage == null)
            {
                _VisuMeasPage = new GQVisuMeasPage(null);
                Module1.GetMainWnd().AddToContainer("VisuMeas", _VisuMeasPage, ContainerIndex.RightWIdx);
                _VisuMeasPage.InitControls();
                _VisuMeasPage.CadDoubleLinkVisualizeEle();
            }
        }

        public void AddDMEIdleDelegate()
        {
            if (_UnsolMsgDlg == null && GQ6Static.DMEIdle != null)
            {
                _UnsolMsgDlg = new UnsolMsgFromDMEEventHandler(OnUnsolMsgFromDME);
                GQ6Static.DMEIdle.UnsolMsgFromDME += _UnsolMsgDlg;
            }
        }

        public void OnUnsolMsgFromDME(object s, UnsolMsgFromDMEEventArgs ea)
        {
            if (WaitingForUser)
                BeginInvoke(new Action(PaintAll));
        }

        public override void BeforeDeletePage()
        {
            if (_UnsolMsgDlg != null)
            {
                GQ6Static.DMEIdle.UnsolMsgFromDME -= _UnsolMsgDlg;
                _UnsolMsgDlg = null;
            }
            if (_VisuMeasPage != null)
                _VisuMeasPage.RemVisualizeEleDlg();
            base.BeforeDeletePage();
        }
    }
}
