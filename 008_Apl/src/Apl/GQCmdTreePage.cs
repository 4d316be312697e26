/*
 * This button page owns a hidden GQCmdExecutePage, which it creates and registers in the main
 * window's dialog container under "CmdExecute". Setting BaseLSEPage links both pages to the same
 * command page. LoadExeTree loads a tree into the execute page, and ShowExecutePage brings that
 * page to the top. The indexer reports Show as enabled and defers every other action state to the
 * linked page.
 */
using System.Windows.Forms;
using DBs;
using GSys;
using GCad;

namespace Apl
{
    public class GQCmdTreePage : GQCmdButtonsPage
    {
        public GQCmdTreePage(GXmlElement xml)
            : base(xml)
        {
            try
            {
                InitInst(xml);
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Only the setter is overridden, and the getter is inherited. The base InitInst writes the
        /// field directly, so this setter cannot run before _CmdExecutePage exists.
        /// </summary>
        public override GQBaseLSEPage BaseLSEPage
        {
            set
            {
                base.BaseLSEPage = value;
                _CmdExecutePage.BaseLSEPage = value;
            }
        }

        public override void ChildButtonDoubleClicked(IActionId but)
        {
            // The counter goes back to 0 before the base class runs the button's action.
            _CurrentLine = 0;
            base.ChildButtonDoubleClicked(but);
        }

        public override ActionCode this[ActionId macid]
        {
            get
            {
                // A disabled page gives AcCodeUnknown for every id. An enabled page without a
                // linked page gives AcCodeEnb for AcIdShow and AcCodeUnknown for anything else.
                ActionCode acd = ActionCode.AcCodeUnknown;
                if (this.Enabled)
                {
                    switch (macid)
                    {
                        case ActionId.AcIdShow:
                            acd = ActionCode.AcCodeEnb;
                            break;
                        default:
                            if (BaseLSEPageOk) acd = BaseLSEPage[macid];
                            break;
                    }
                }
                return acd;
            }
        }

        public unsafe bool LoadExeTree(KQName* treenam)
        {
            // The tree is always loaded with 0 as the second argument.
            return _CmdExecutePage.LoadCmdTree(treenam, 0);
        }

        public void ShowExecutePage()
        {
            _CmdExecutePage.MakeTopPage();
        }

        public void ZeroCurrentLine()
        {
            _CurrentLine = 0;
        }

        void InitInst(GXmlElement xml)
        {
            AddButtonSelectPageHeader();
            _CurrentLine = 0;
            // The execute page is built from the same xml element as this page.
            GQCmdExecutePage page = new GQCmdExecutePage(xml);
            _CmdExecutePage = page;
            Module1.GetMainWnd().AddToContainer("CmdExecute", page, ContainerIndex.DialogWIdx);
            // The page waits for creation before HidePage runs, so it stays hidden until
            // ShowExecutePage is called.
            _CmdExecutePage.WaitForCreated();
            _CmdExecutePage.HidePage();
        }

        #region Private variables
        GQCmdExecutePage _CmdExecutePage;
        int _CurrentLine;
        #endregion
    }
}
