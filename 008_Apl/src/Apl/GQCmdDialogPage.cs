using System;
using GSys;

namespace Apl
{
    /// <summary>
    /// Dialog page of the command buffers: it follows the active statement of the linked command buffer
    /// and holds the statement mask page.
    /// </summary>
    public class GQCmdDialogPage : GQDialogPage
    {
        private GQBaseLSEPage _LSEPage;

        private GQStmMaskPage _StmMaskPage;

        private GKQStatement _ActiveStm;

        private bool _Ready;

        public GQCmdDialogPage()
        {
        }

        public GQBaseLSEPage LSEPage { get { return _LSEPage; } set { _LSEPage = value; } }

        public bool Ready { get { return _Ready; } set { _Ready = value; } }

        public GKQStatement ActiveStm { get { return _ActiveStm; } }

        public GQStmMaskPage StmMaskPage { get { return _StmMaskPage; } }

        public void OnLSEActiveLineChanged(object sender, LSEActiveLineChangedEventArgs ea)
        {
            _ActiveStm = ea._Statement;
            if (_Ready)
                ReloadData();
        }

        public void OnLSEStmChanged(object sender, LSEStmChangedEventArgs ea)
        {
            _ActiveStm = ea._Statement;
            if (_Ready)
                MustUpdate();
        }

        public void InvalidateActiveStm()
        {
            _ActiveStm = null;
        }

        public void AddDelegates(GQMainLSEPage page)
        {
            _LSEPage = page;
        }

        /// <summary>
        /// Creates the statement mask page next to this page.
        /// </summary>
        public GQStmMaskPage CreateStmMaskPage()
        {
            if (_StmMaskPage == null)
            {
                _StmMaskPage = new GQStmMaskPage(null);
                Module1.GetMainWnd().AddToContainer("StmMask", _StmMaskPage, ContainerIndex.DialogWIdx);
                _StmMaskPage.WaitForCreated();
            }
            return _StmMaskPage;
        }
    }
}
