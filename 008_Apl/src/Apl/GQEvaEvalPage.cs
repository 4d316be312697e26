using System;
using GSys;

namespace Apl
{
    /// <summary>
    /// The evaluation page: the evaluation table with the visual evaluation page it creates and shares
    /// with the other evaluation pages.
    /// </summary>
    public class GQEvaEvalPage : GQEditEvaPage
    {
        private UnsolMsgFromDMEEventHandler _UnsolMsgDlg;

        public GQEvaEvalPage(GXmlElement xml) : base(xml)
        {
        }

        /// <summary>
        /// Creates the visual evaluation page from the same XML as this page, in the right container.
        /// </summary>
        public void CreateVisuEvalPage(GXmlElement xml)
        {
            if (_VisuEvalPage == null)
            {
                _VisuEvalPage = new GQVisuEvalPage(xml);
                Module1.GetMainWnd().AddToContainer("VisuEval", _VisuEvalPage, ContainerIndex.RightWIdx);
                _VisuEvalPage.EditEvaPage = this;
                _VisuEvalPage.HidePage();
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
                BeginInvoke(new Action(ReEvaluate));
        }

        public override void BeforeDeletePage()
        {
            if (_UnsolMsgDlg != null)
            {
                GQ6Static.DMEIdle.UnsolMsgFromDME -= _UnsolMsgDlg;
                _UnsolMsgDlg = null;
            }
            base.BeforeDeletePage();
        }
    }
}
